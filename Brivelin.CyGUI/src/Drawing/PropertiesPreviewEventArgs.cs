using System;
using Brivelin.CyGUI.Base;


namespace Brivelin.CyGUI.Drawing
{
  /// <summary>
  /// Event argument class for preview events.
  /// </summary>
  public class PropertiesPreviewEventArgs : EventArgs
  {
    /// <summary>
    /// Holds the data shown in the preview; the setter lets a handler swap in a different instance.
    /// </summary>
    private CyDialogData data;


    internal PropertiesPreviewEventArgs(CyDialogData data)
    {
      this.data = data;
    }


    /// <summary>
    /// Retrieves cloned data. To get changed delegate cloned data to visualizable data.
    /// </summary>
    public CyDialogData Data
    {
      get
      {
        return data;
      }

      set
      {
        data = value;
      }
    }
  }
}
