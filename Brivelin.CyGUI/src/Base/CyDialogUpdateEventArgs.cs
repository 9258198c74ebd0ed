using System;

namespace Brivelin.CyGUI.Base
{
  /// <summary>
  /// Represents parameters for the <see cref="CyDialogUpdateEventHandler"/> delegate.
  /// </summary>
  public class CyDialogUpdateEventArgs:
    EventArgs
  {
    #region Constructors

    /// <summary>
    /// Constructs a new instance of a CyDialogUpdateEventArgs type.
    /// </summary>
    public CyDialogUpdateEventArgs()
    {
      // With this constructor no page node is selected until a handler sets one.
      this._selectedPageNode = null;
      this._tag = null;
    }

    /// <summary>
    /// Constructs a new instance of a CyDialogUpdateEventArgs type.
    /// </summary>
    public CyDialogUpdateEventArgs
    (
      CyPageNode selectedPageNode
    )
    {
      // Tag always starts as null; handlers may attach their own data.
      this._selectedPageNode = selectedPageNode;
      this._tag = null;
    }
    #endregion

    #region Private Attributes

    private CyPageNode _selectedPageNode;

    private object _tag;
    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets the PageNode instance that will be displayed in a
    /// CyDialogPage.
    /// </summary>
    public CyPageNode
    SelectedPageNode
    {
      get
      {
        return this._selectedPageNode;
      }

      set
      {
        this._selectedPageNode = value;
      }
    }

    /// <summary>
    /// Gets or sets user-supplied data.
    /// </summary>
    public object
    Tag
    {
      get
      {
        return this._tag;
      }

      set
      {
        this._tag = value;
      }
    }
    #endregion


  }
}
