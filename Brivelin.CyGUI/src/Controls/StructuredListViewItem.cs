using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyGUI.Controls
{
  /// <summary>
  /// Tree node and list row in one: nodes with a non-null Children list are folders, nodes made
  /// with a parent argument are level-up entries.
  /// </summary>
  public class StructuredListViewItem : ListViewItem
  {
    #region Constant Data and Types

    /// <summary>
    /// IsLevelUp compares Text with this value, so a data item whose ToString returns it is also
    /// treated as a level-up entry.
    /// </summary>
    public const string LevelUpText = "..";

    #endregion // Constant Data and Types

    #region Static Data and Types
    #endregion // Static Data and Types

    #region Member Data

    private object                      _itemData   = null;
    private StructuredListViewItem      _parent     = null;
    private StructuredListViewItemList  _children;
    private string                      _previewFile;
    private string                      _previewName = string.Empty;
    private string                      _previewDescr = string.Empty;
    private Image _previewImage = null;
    private ILoaderPreviewProvider _previewProvider = null;

    #endregion // Member Data

    #region Construction/Destruction
    
    /// <summary>
    /// Initializes a new <see cref="StructuredListViewItem"/> instance. The item acts as
    /// a container for other items only.
    /// </summary>
    public StructuredListViewItem()
    {
      _itemData = null;
      _parent   = null;
      // Has no parent, so IsRoot is true; CreateListViewItem makes another root-type item from it.
      _children = new StructuredListViewItemList();
    }


    /// <summary>
    /// Initializes a new <see cref="StructuredListViewItem"/> instance. The item will have
    /// the text <see cref="LevelUpText"/>.
    /// </summary>
    /// <param name="parentListItem">The parent listview item.</param>
    public StructuredListViewItem(StructuredListViewItem parentListItem) : base()
    {
      Text            = LevelUpText;
      _itemData       = null;
      _parent         = parentListItem;
      // Null children make HasChildren false, so the sorter puts level-up entries after folders
      // with children.
      _children       = null;
    }


    /// <summary>
    /// Initializes a new <see cref="StructuredListViewItem"/> instance.
    /// </summary>
    /// <param name="data">The item data</param>
    /// <param name="isLeaf">True, if the item data is a leaf within the tree (no subitems could be added)</param>
    public StructuredListViewItem(object data, bool isLeaf)
    {
      if (data == null)
      {
        // Needed because Text comes from data.ToString.
        throw new Brivelin.PrilaZo.BaseArgumentNullException("data");
      }

      Text      = data.ToString();
      _itemData = data;
      _parent   = null;
      // Leaves get a null list, and AddChildItem on them throws NullReferenceException.
      _children = (isLeaf == true) ? null : new StructuredListViewItemList();
    }
    
    #endregion // Construction/Destruction
    
    #region Public Items

    /// <summary>
    /// Gets the item data.
    /// </summary>
    public object ItemData
    {
      get
      { return _itemData; }
    }


    /// <summary>
    /// Gets the children.
    /// </summary>
    public StructuredListViewItemList Children
    {
      get
      { return _children; }
    }


    /// <summary>
    /// Gets a value indiciating whethter this item is a root item.
    /// </summary>
    public bool IsRoot
    {
      get
      { return _parent == null; }
    }


    /// <summary>
    /// Gets a value indiciating whether the item has children.
    /// </summary>
    public bool HasChildren
    {
      get
      { return (_children != null) && (_children.Count > 0); }
    }


    /// <summary>
    /// Gets a value indiciating whether this item is a 'level up' item.
    /// </summary>
    public bool IsLevelUp
    {
      get
      { return Text == LevelUpText; }
    }


    /// <summary>
    /// Gets or sets the pre view file.
    /// </summary>
    public string PreviewFile
    {
      get
      { return _previewFile; }
      set
      { _previewFile = value; }
    }


    /// <summary>
    /// Gets or sets the preview image.
    /// </summary>
    public Image PreviewImage
    {
      get
      { return _previewImage; }
      set
      {
        // The item owns its preview image: setting a new one disposes the old, and setting the
        // same instance again keeps it undisposed.
        if (_previewImage != null && !ReferenceEquals(_previewImage, value))
        {
          _previewImage.Dispose();
        }

        _previewImage = value;
      }
    }


    /// <summary>
    /// Gets or sets the name of the preview.
    /// </summary>
    /// <value>The name of the preview.</value>
    public string PreviewName
    {
      get
      { return _previewName; }
      set
      { _previewName = value; }
    }


    /// <summary>
    /// Gets or sets the preview description.
    /// </summary>
    /// <value>The preview description.</value>
    public string PreviewDescription
    {
      get
      { return _previewDescr; }
      set
      { _previewDescr = value; }
    }


    /// <summary>
    /// Gets or sets the preview provider.
    /// </summary>
    /// <value>The preview provider.</value>
    public ILoaderPreviewProvider PreviewProvider
    {
      get
      { return _previewProvider; }
      set
      { _previewProvider = value; }
    }


    /// <summary>
    /// Gets or sets the parent item.
    /// </summary>
    internal StructuredListViewItem ParentItem
    {
      get
      { return _parent; }
      set
      { _parent = value; }
    }

    #endregion // Public Items

    #region Public Methods

    /// <summary>
    /// Adds a child item.
    /// </summary>
    /// <param name="item">The item to be added.</param>
    public void AddChildItem(StructuredListViewItem item)
    {
      // The parent is set before the add, and an item already under another parent is not removed
      // from that parent's list.
      item._parent = this;
      _children.Add(item);
    }


    /// <summary>
    /// Creates a new list view item from the current <see cref="StructuredListViewItem"/> item.
    /// </summary>
    /// <returns>The new listview item</returns>
    public StructuredListViewItem CreateListViewItem()
    {
      StructuredListViewItem nitem = null;
      // Root is checked before level-up, so a parentless ".." item becomes a plain container copy.
      if (IsRoot)
      {
        nitem = new StructuredListViewItem();
      }
      else if (IsLevelUp)
      {
        nitem = new StructuredListViewItem(_parent);
      }
      else
      {
        nitem = new StructuredListViewItem(_itemData, (!HasChildren));
      }

      // Copied after construction so all three branches share the same data, parent and children
      // list; only the preview file goes with them, not the image, name, description or provider.
      nitem._itemData = this._itemData;
      nitem._parent   = this._parent;
      nitem._children = this._children;
      nitem._previewFile = this._previewFile;

      return nitem;
    }


    /// <summary>
    /// Find a list view item by its identifier.
    /// </summary>
    /// <typeparam name="T">Identifier type.</typeparam>
    /// <param name="identifier">The identifier to search for.</param>
    /// <returns>null if nothing found, otherwise the <see cref="StructuredListViewItem"/>.</returns>
    public StructuredListViewItem FindListViewItem<T>(T identifier)
    {
      UniqueObject<T> uo = _itemData as UniqueObject<T>;
      if (uo != null)
      {
        // Depth-first, returning the first match, this node before its children; items whose data
        // is not a UniqueObject<T> are skipped.
        if (uo.Identifier.Equals(identifier))
        {
          return this;
        }
      }

      if (_children != null)
      {
        foreach (StructuredListViewItem child in _children)
        {
          StructuredListViewItem rc = child.FindListViewItem<T>(identifier);
          if (rc != null)
            return rc;
        }
      }

      return null;
    }


    /// <summary>
    /// Find a list view item by its item's data type.
    /// </summary>
    /// <param name="itemDataType">Item data type.</param>
    /// <returns><see cref="StructuredListViewItem"/> or null, if not found.</returns>
    public StructuredListViewItem FindListViewItemByType(Type itemDataType)
    {
      if (_itemData != null)
      {
        // Exact type match; subclasses of itemDataType are not found.
        if (_itemData.GetType().Equals(itemDataType))
          return this;
      }

      if (_children != null)
      {
        foreach (StructuredListViewItem child in _children)
        {
          StructuredListViewItem rc = child.FindListViewItemByType(itemDataType);
          if (rc != null)
            return rc;
        }
      }

      return null;
    }
    
    #endregion // Public Methods
  }
}
