using System;

namespace Brivelin.CyGUI.Controls
{
  /// <summary>
  /// Event data carrying a <see cref="StructuredListViewItem"/>.
  /// </summary>
  public class StructuredItemEventArgs : EventArgs
  {
    /// <summary>
    /// Null when made with the parameterless constructor; handlers must allow for that.
    /// </summary>
    private StructuredListViewItem _item;

    /// <summary>
    /// Initializes a new <see cref="StructuredItemEventArgs"/> instance without an item.
    /// </summary>
    public StructuredItemEventArgs()
    {
      _item = null;
    }

    /// <summary>
    /// Initializes a new <see cref="StructuredItemEventArgs"/> instance.
    /// </summary>
    /// <param name="item">The item.</param>
    public StructuredItemEventArgs(StructuredListViewItem item)
    {
      _item = item;
    }

    /// <summary>
    /// Gets the item.
    /// </summary>
    public StructuredListViewItem Item
    {
      get
      { return _item; }
    }
  }
}
