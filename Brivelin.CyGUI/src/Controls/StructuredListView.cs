/*
 * Shows one level of a tree of StructuredListViewItem nodes as a WinForms list: the node in
 * CurrentPath supplies the rows, and RootItem is the top of the tree. Changing RootItem,
 * CurrentPath or ViewType rebuilds the list through InternalUpdateListView when AutoUpdate is on
 * and no BeginInit/EndInit block is open; EndInit, UpdateListView and navigation rebuild
 * unconditionally. Each rebuild replaces the rows with copies made by CreateListViewItem, refills
 * the display image list with four decoration images, sorts, and is bracketed by the
 * ListViewUpdating/ListViewUpdated events and calls on the image extractor. Double-click or Enter
 * on a row moves into a child that has children or up to the parent, firing
 * CurrentItemChanging/CurrentItemChanged around the rebuild, and then raises ItemDoubleClick.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.CyGUI.Controls
{
  /// <summary>
  /// Summary description for StructuredListView.
  /// </summary>
  [ToolboxItem(true)]
  public class StructuredListView : ListView, ISupportInitialize
  {
    #region Constant Data and Types

    /// <summary>
    /// Pixel sizes of the small and large image lists; the matching decoration lists built in
    /// InitUI use the same sizes.
    /// </summary>
    public const int SmallImageWidth = 24;
    public const int SmallImageHeight = 24;

    public const int LargeImageWidth = 48;
    public const int LargeImageHeight = 48;

    /// <summary>
    /// Number of decoration images that UpdateUI puts at the start of a display image list, so
    /// images added afterwards start at this index; it matches the four bitmaps loaded into each
    /// decoration list in InitUI.
    /// </summary>
    private const int _decoImageOfs = 4;

    /// <summary>
    /// Win32 message and extended list-view style values used by OnNotifyMessage and
    /// EnableDoubleBuffering.
    /// </summary>
    private const int WM_ERASEBKGND = 0x0014;
    private const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
    private const int LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
    private const int LVS_EX_DOUBLEBUFFER = 0x00010000;

    #endregion // Constant Data and Types

    #region Static Data and Types
    #endregion // Static Data and Types

    #region Member Data

    /// <summary>
    /// True between BeginInit and EndInit; while set, the property setters store their value
    /// without rebuilding or raising events.
    /// </summary>
    private bool _initializing = false;

    /// <summary>
    /// The node whose children are the rows on display; null until it is set or until the first
    /// rebuild falls back to _rootItem.
    /// </summary>
    private StructuredListViewItem _currentPath = null;
    private StructuredListViewItem _rootItem    = null;

    /// <summary>
    /// Prepared before each rebuild, started again after it, and disposed in CleanupUI.
    /// </summary>
    private Private.ImageExtractor _imgLstRender = null;

    /// <summary>
    /// The first two lists are attached to SmallImageList and LargeImageList and are refilled on
    /// each rebuild; the other three are fixed sources of decoration images.
    /// </summary>
    private System.Windows.Forms.ImageList _sizeSmallImageList;
    private System.Windows.Forms.ImageList _sizeLargeImageList;
    private System.Windows.Forms.ImageList _imgLstSmallDeco;
    private System.Windows.Forms.ImageList _imgLstLargeDeco;
    private System.Windows.Forms.ImageList _imgLst16x16;

    /// <summary>
    /// Created in InitializeComponent; the image lists built in InitUI are registered with it and
    /// it is disposed with this control.
    /// </summary>
    private System.ComponentModel.Container _components = null;

    /// <summary>
    /// Backing field of AutoUpdate; true by default.
    /// </summary>
    private bool _useItemSorting = true;

    /// <summary>
    /// Delegate fields behind the events below, updated without locks by their add and remove
    /// accessors.
    /// </summary>
    private StructuredItemEventHandler     _eventHandlerItemDoubleClick;
    private StructuredItemEventHandler     _eventHandlerCurrentItemChanging;
    private StructuredItemEventHandler     _eventHandlerCurrentItemChanged;
    private EventHandler                   _eventHandlerListViewUpdating;
    private EventHandler                   _eventHandlerListViewUpdated;

    #endregion // Member Data

    #region Construction/Destruction

    /// <summary>
    /// Initializes a new <see cref="StructuredListView"/> instance.
    /// </summary>
    public StructuredListView() : this(null)
    { }


    /// <summary>
    /// Initializes a new <see cref="StructuredListView"/> instance.
    /// </summary>
    /// <param name="container">Added this listview to that container (assuming it's only designtime used)</param>
    public StructuredListView(IContainer container) : base()
    {
      // performance patch
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
      // Without this style WinForms does not call OnNotifyMessage, so the override below would
      // never run.
      SetStyle(ControlStyles.EnableNotifyMessage, true);

      // When a container is given, this control adds itself to it so it is disposed along with the
      // container.
      if (container != null)
      {
        container.Add(this);
      }

      // InitUI passes _components to every new ImageList, and _components is created in
      // InitializeComponent, so these two calls must stay in this order.
      InitializeComponent();
      InitUI();
    }


    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Managed cleanup runs only for an explicit Dispose; CleanupUI empties the image lists
      // before _components disposes the lists themselves.
      if (disposing)
      {
        CleanupUI();

        if (_components != null)
        {
          _components.Dispose();
        }
      }

      base.Dispose(disposing);
    }
    
    #endregion // Construction/Destruction
    
    #region Events/Event Handlers

    /// <summary>
    /// A notification message from the operating system for a <see cref="T:System.Windows.Forms.Control"/> is sent to the appropriate control.
    /// </summary>
    protected override void OnNotifyMessage(Message m)
    {
      // ignore WM_ERASEBKGND messages
      if (m.Msg != WM_ERASEBKGND)
      {
        // Only WM_ERASEBKGND notifications are dropped; every other message is passed on.
        base.OnNotifyMessage(m);
      }
    }


    /// <summary>
    /// Occurs when an item is double clicked.
    /// </summary>
    [Category("StructuredListView"), Description("Occurs when an item is double clicked.")]
    public event StructuredItemEventHandler ItemDoubleClick
    {
      // Lock-free add: combine the handler with a snapshot of the field and publish it with
      // CompareExchange; if another thread changed the field in between, CompareExchange returns
      // that newer value and the loop retries with it.
      add
      {
        StructuredItemEventHandler prev;
        StructuredItemEventHandler curr = _eventHandlerItemDoubleClick;
        do
        {
          prev = curr;
          StructuredItemEventHandler next = (StructuredItemEventHandler)Delegate.Combine(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<StructuredItemEventHandler>(ref _eventHandlerItemDoubleClick, next, prev);
        }
        while (curr != prev);
      }
      // Same retry loop as add, using Delegate.Remove; removing a handler that is not subscribed
      // leaves the list unchanged.
      remove
      {
        StructuredItemEventHandler prev;
        StructuredItemEventHandler curr = _eventHandlerItemDoubleClick;
        do
        {
          prev = curr;
          StructuredItemEventHandler next = (StructuredItemEventHandler)Delegate.Remove(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<StructuredItemEventHandler>(ref _eventHandlerItemDoubleClick, next, prev);
        }
        while (curr != prev);
      }
    }


    /// <summary>
    /// Occurs when the current item is going to change.
    /// </summary>
    [Category("StructuredListView"), Description("Occurs when the current item is going to change.")]
    public event StructuredItemEventHandler CurrentItemChanging
    {
      // Same lock-free pattern as ItemDoubleClick, for the changing event.
      add
      {
        StructuredItemEventHandler prev;
        StructuredItemEventHandler curr = _eventHandlerCurrentItemChanging;
        do
        {
          prev = curr;
          StructuredItemEventHandler next = (StructuredItemEventHandler)Delegate.Combine(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<StructuredItemEventHandler>(ref _eventHandlerCurrentItemChanging, next, prev);
        }
        while (curr != prev);
      }
      remove
      {
        StructuredItemEventHandler prev;
        StructuredItemEventHandler curr = _eventHandlerCurrentItemChanging;
        do
        {
          prev = curr;
          StructuredItemEventHandler next = (StructuredItemEventHandler)Delegate.Remove(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<StructuredItemEventHandler>(ref _eventHandlerCurrentItemChanging, next, prev);
        }
        while (curr != prev);
      }
    }


    /// <summary>
    /// Occurs when the current item has changed.
    /// </summary>
    [Category("StructuredListView"), Description("Occurs when the current item has changed.")]
    public event StructuredItemEventHandler CurrentItemChanged
    {
      // Same lock-free pattern as ItemDoubleClick, for the changed event.
      add
      {
        StructuredItemEventHandler prev;
        StructuredItemEventHandler curr = _eventHandlerCurrentItemChanged;
        do
        {
          prev = curr;
          StructuredItemEventHandler next = (StructuredItemEventHandler)Delegate.Combine(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<StructuredItemEventHandler>(ref _eventHandlerCurrentItemChanged, next, prev);
        }
        while (curr != prev);
      }
      remove
      {
        StructuredItemEventHandler prev;
        StructuredItemEventHandler curr = _eventHandlerCurrentItemChanged;
        do
        {
          prev = curr;
          StructuredItemEventHandler next = (StructuredItemEventHandler)Delegate.Remove(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<StructuredItemEventHandler>(ref _eventHandlerCurrentItemChanged, next, prev);
        }
        while (curr != prev);
      }
    }


    /// <summary>
    /// Occurs when the list view starts being rebuild/updated.
    /// </summary>
    [Category("StructuredListView"), Description("Occurs when the list view starts being rebuild/updated.")]
    public event EventHandler ListViewUpdating
    {
      // Same lock-free pattern as ItemDoubleClick, for the updating event.
      add
      {
        EventHandler prev;
        EventHandler curr = _eventHandlerListViewUpdating;
        do
        {
          prev = curr;
          EventHandler next = (EventHandler)Delegate.Combine(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _eventHandlerListViewUpdating, next, prev);
        }
        while (curr != prev);
      }
      remove
      {
        EventHandler prev;
        EventHandler curr = _eventHandlerListViewUpdating;
        do
        {
          prev = curr;
          EventHandler next = (EventHandler)Delegate.Remove(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _eventHandlerListViewUpdating, next, prev);
        }
        while (curr != prev);
      }
    }


    /// <summary>
    /// Occurs when the list view has been rebuild/updated.
    /// </summary>
    [Category("StructuredListView"), Description("Occurs when the list view has been rebuild/updated.")]
    public event EventHandler ListViewUpdated
    {
      // Same lock-free pattern as ItemDoubleClick, for the updated event.
      add
      {
        EventHandler prev;
        EventHandler curr = _eventHandlerListViewUpdated;
        do
        {
          prev = curr;
          EventHandler next = (EventHandler)Delegate.Combine(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _eventHandlerListViewUpdated, next, prev);
        }
        while (curr != prev);
      }
      remove
      {
        EventHandler prev;
        EventHandler curr = _eventHandlerListViewUpdated;
        do
        {
          prev = curr;
          EventHandler next = (EventHandler)Delegate.Remove(prev, value);
          curr = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _eventHandlerListViewUpdated, next, prev);
        }
        while (curr != prev);
      }
    }
    
    #endregion // Events/Event Handlers

    #region Public Items

    /// <summary>
    /// The current path (eigther <see cref="RootItem"/> or a child item from <see cref="RootItem"/>). 
    /// </summary>
    [Browsable(false)]
    public virtual StructuredListViewItem CurrentPath
    {
      get
      { return _currentPath; }
      set
      {
        // Only a different instance counts as a change; assigning the same node again neither
        // rebuilds nor raises events.
        if (object.ReferenceEquals(_currentPath, value))
          return;

        // The field is set before CurrentItemChanging fires, so handlers of both events already
        // see the new path in CurrentPath and in the event data.
        _currentPath = value;

        if (!_initializing)
        {
          StructuredItemEventArgs eventArgs = new StructuredItemEventArgs(_currentPath);
          FireCurrentItemChanging(eventArgs);
          // With AutoUpdate off both events still fire, but the rows keep showing the old level
          // until UpdateListView is called.
          if (AutoUpdate)
          {
            InternalUpdateListView();
          }
          FireCurrentItemChanged(eventArgs);
        }
      }
    }


    /// <summary>
    /// Gets or sets the root item.
    /// </summary>
    [Browsable(false)]
    public virtual StructuredListViewItem RootItem
    {
      get
      { return _rootItem; }
      set
      {
        if (object.ReferenceEquals(_rootItem, value))
          return;

        // No events are raised and CurrentPath is left untouched; a rebuild falls back to the new
        // root only when CurrentPath is null.
        _rootItem = value;

        if (!_initializing && AutoUpdate)
        {
          InternalUpdateListView();
        }
      }
    }


    /// <summary>
    /// Gets a value indiciating whether the root item is current.
    /// </summary>
    [Browsable(false)]
    public bool IsRoot
    {
      // Compares references, so it is also true when both are null.
      get
      { return object.ReferenceEquals(_currentPath, _rootItem); }
    }

    /// <summary>
    /// Gets or sets the view type.
    /// </summary>
    [Browsable(true),
     Category("Behaviour"), Description("The view type of this ListView.")]
    public StructuredViewType ViewType
    {
      get
      {
        // Only View.List reports SmallItems; any other View value, including Details or SmallIcon
        // set directly, reports LargeItems.
        if (View == View.List)
        {
          return StructuredViewType.SmallItems;
        }

        return StructuredViewType.LargeItems;
      }

      set
      {
        if (View == (View)value)
          return;

        // SmallItems selects List view with left alignment; every other value selects LargeIcon
        // with top alignment.
        if (value == StructuredViewType.SmallItems)
        {
          View = View.List;
          Alignment = ListViewAlignment.Left;
        }
        else
        {
          View = View.LargeIcon;
          Alignment = ListViewAlignment.Top;
        }

        // A rebuild is needed because UpdateUI copies the decoration images only into the image
        // list of the current view.
        if (!_initializing && AutoUpdate)
        {
          InternalUpdateListView();
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indiciating whether it automatically updates the list view
    /// whenever one of the properties <see cref="RootItem"/>, <see cref="CurrentPath"/>
    /// or <see cref="ViewType"/> changes.
    /// </summary>
    /// <remarks>Default value is true.</remarks>
    [Browsable(false)]
    public bool AutoUpdate
    {
      // The setter only stores the flag; switching it back on does not rebuild, so changes made
      // while it was off need UpdateListView.
      get
      { return _useItemSorting; }
      set
      {
        if (_useItemSorting == value)
          return;

        _useItemSorting = value;
      }
    }


    /// <summary>
    /// Holds only the 16x16 folder image loaded in InitUI.
    /// </summary>
    internal ImageList InternalImageList16x16
    {
      get
      { return _imgLst16x16; }
    }
    
    #endregion // Public Items

    #region Public Methods

    /// <summary>
    /// Enables the double-bufering feature. If enabled this control do not flicker anymore due to too frequently
    /// listview refreshing on changes.
    /// </summary>
    public void EnableDoubleBuffering()
    {
      // set the extended ListView style for double buffering. This enabled the built-in
      // flicker-prevention mechanism.
      // see http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/commctls/listview/usingextendedlistview.asp
      //

      int dwExStyle = User32Api.SendMessage(this.Handle, LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
      // The existing extended style is read and OR-ed with the double-buffer bit, so other
      // extended styles are kept; reading Handle creates the window handle if it does not exist
      // yet.
      dwExStyle |= LVS_EX_DOUBLEBUFFER;
      User32Api.SendMessage(this.Handle, LVM_SETEXTENDEDLISTVIEWSTYLE, 0, dwExStyle);
    }

    /// <summary>
    /// Navigates to the level _above_.
    /// </summary>
    public void InvokeDirUp()
    {
      // The level being left is remembered so it can be selected once the parent level is shown.
      StructuredListViewItem itemToSelect = _currentPath;

      // At a node without parent, or with no current path, the path stays the same, yet both
      // events still fire and the list is still rebuilt.
      if ((_currentPath != null) && (_currentPath.ParentItem != null))
      {
        _currentPath = _currentPath.ParentItem;
      }

      StructuredItemEventArgs eventArgs = new StructuredItemEventArgs(_currentPath);

      FireCurrentItemChanging(eventArgs);
      // Rebuilds regardless of AutoUpdate.
      UpdateListView();
      FireCurrentItemChanged(eventArgs);

      // Selection matches by reference among the rebuilt rows; see InternalSelectItem.
      if (itemToSelect != null)
      {
        SelectItem(itemToSelect);
      }
    }


    /// <summary>
    /// Selects the specified item in the list view item.
    /// </summary>
    /// <param name="itemToSelect">The item to be selected.</param>
    /// <returns>True, if item has been selected; otherwise false.</returns>
    public bool SelectItem(StructuredListViewItem itemToSelect)
    {
      // Level-up rows are never selected by this call, and other selected rows stay selected.
      return InternalSelectItem(itemToSelect);
    }


    /// <summary>
    /// Rebuilds (update) the list view items according to the current internal settings.
    /// </summary>
    public void UpdateListView()
    {
      // Rebuilds even when AutoUpdate is off; does nothing while RootItem is null.
      InternalUpdateListView();
    }

    #endregion // Public Methods

    #region Internal Methods

    internal int InternalGetListViewItemCount()
    {
      return Items.Count;
    }


    internal StructuredListViewItem InternalGetListViewItem(int idx)
    {
      // Out-of-range indices and rows that are not StructuredListViewItem both give null.
      if ((idx >= 0) && (idx < Items.Count))
      {
        return Items[idx] as StructuredListViewItem;
      }

      return null;
    }


    internal void InternalSetListViewItem(int idx, string text, int iconIdx)
    {
      // Out-of-range indices are ignored without error.
      if ((idx >= 0) && (idx < Items.Count))
      {
        ListViewItem item = Items[idx];
        item.Text = text;
        item.ImageIndex = iconIdx;
      }
    }


    internal int InternalAddImageToImageList(Image bitmap, bool useLargeImages)
    {
      // The caller picks the list; the returned index is the new image's position. For example, in
      // LargeIcon view right after a rebuild the large list holds the four decoration images, so
      // the first image added returns 4.
      ImageList imageList = (useLargeImages == true) ? LargeImageList : SmallImageList;
      imageList.Images.Add(bitmap);
      return imageList.Images.Count - 1;
    }
    
    #endregion // Internal Methods

    #region Implementation of ISupportInitialize

    /// <summary>
    /// Signals the object that initialization is starting.
    /// </summary>
    public void BeginInit()
    {
      _initializing = true;
    }


    /// <summary>
    /// Signals the object that initialization is complete.
    /// </summary>
    public void EndInit()
    {
      // EndInit always rebuilds once, ignoring AutoUpdate; CurrentPath changes made while
      // initializing raised no CurrentItemChanging or CurrentItemChanged events, and none are
      // raised here.
      _initializing = false;
      InternalUpdateListView();
    }

    #endregion // Implementation of ISupportInitialize
   
    #region FireXXX Methods
    
    /// <summary>
    /// Raises the <see cref="ItemDoubleClick"/> event.
    /// </summary><param name="e">Contains the event data.</param>
    protected virtual void FireItemDoubleClick(StructuredItemEventArgs e)
    {
      // Each Fire method is virtual and invokes its handlers only when at least one is attached.
      if (_eventHandlerItemDoubleClick != null)
      {
        _eventHandlerItemDoubleClick(this, e);
      }    
    }


    /// <summary>
    /// Raises the <see cref="CurrentItemChanging"/> event.
    /// </summary><param name="e">Contains the event data.</param>
    protected virtual void FireCurrentItemChanging(StructuredItemEventArgs e)
    {
      if (_eventHandlerCurrentItemChanging != null)
      {
        _eventHandlerCurrentItemChanging(this, e);
      }    
    }
    
    
    /// <summary>
    /// Raises the <see cref="CurrentItemChanged"/> event.
    /// </summary><param name="e">Contains the event data.</param>
    protected virtual void FireCurrentItemChanged(StructuredItemEventArgs e)
    {
      if (_eventHandlerCurrentItemChanged != null)
      {
        _eventHandlerCurrentItemChanged(this, e);
      }    
    }


    /// <summary>
    /// Raises the <see cref="ListViewUpdating"/> event.
    /// </summary><param name="e">Contains the event data.</param>
    protected virtual void FireListViewUpdating(EventArgs e)
    {
      // Raised by InternalUpdateListView before any rows are cleared.
      if (_eventHandlerListViewUpdating != null)
      {
        _eventHandlerListViewUpdating(this, e);
      }    
    }


    /// <summary>
    /// Raises the <see cref="ListViewUpdated"/> event.
    /// </summary><param name="e">Contains the event data.</param>
    protected virtual void FireListViewUpdated(EventArgs e)
    {
      // Raised after the new rows are added and sorted, before the image extractor is started
      // again.
      if (_eventHandlerListViewUpdated != null)
      {
        _eventHandlerListViewUpdated(this, e);
      }    
    }

    #endregion // FireXXX 
    
    #region Internal Methods
    
    private void InitUI()
    {
      // The sorter puts rows with children first, then orders by text; Sort in
      // InternalUpdateListView applies it.
      this.ListViewItemSorter = new StructuredListViewSorter();

      // The display lists start empty and are filled by UpdateUI on each rebuild; all lists here
      // use 32-bit color with magenta as the transparent color.
      _sizeSmallImageList = new System.Windows.Forms.ImageList(this._components);
      _sizeSmallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      _sizeSmallImageList.ImageSize = new System.Drawing.Size(SmallImageWidth, SmallImageHeight);
      _sizeSmallImageList.TransparentColor = System.Drawing.Color.Magenta;
      this.SmallImageList = _sizeSmallImageList;

      _sizeLargeImageList = new System.Windows.Forms.ImageList(this._components);
      _sizeLargeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      _sizeLargeImageList.ImageSize = new System.Drawing.Size(LargeImageWidth, LargeImageHeight);
      _sizeLargeImageList.TransparentColor = System.Drawing.Color.Magenta;
      this.LargeImageList = _sizeLargeImageList;

      // The four decoration images are loaded in the same order into the small and large lists:
      // folder, level-up, any document, own document; UpdateUI copies them in this order to
      // indices 0 to 3 of the display list.
      _imgLstSmallDeco = new System.Windows.Forms.ImageList(this._components);
      _imgLstSmallDeco.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      _imgLstSmallDeco.ImageSize = new System.Drawing.Size(SmallImageWidth, SmallImageHeight);
      _imgLstSmallDeco.TransparentColor = System.Drawing.Color.Magenta;
      _imgLstSmallDeco.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgFolder24x24"));
      _imgLstSmallDeco.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgDirUp24x24"));
      _imgLstSmallDeco.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgAnyDoc24x24"));
      _imgLstSmallDeco.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgOwnDoc24x24"));

      _imgLstLargeDeco = new System.Windows.Forms.ImageList(this._components);
      _imgLstLargeDeco.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      _imgLstLargeDeco.ImageSize = new System.Drawing.Size(LargeImageWidth, LargeImageHeight);
      _imgLstLargeDeco.TransparentColor = System.Drawing.Color.Magenta;
      _imgLstLargeDeco.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgFolder48x48"));
      _imgLstLargeDeco.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgDirUp48x48"));
      _imgLstLargeDeco.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgAnyDoc48x48"));
      _imgLstLargeDeco.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgOwnDoc48x48"));

      _imgLst16x16 = new System.Windows.Forms.ImageList(this._components);
      _imgLst16x16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      _imgLst16x16.ImageSize = new System.Drawing.Size(16, 16);
      _imgLst16x16.TransparentColor = System.Drawing.Color.Magenta;
      _imgLst16x16.Images.Add((System.Drawing.Image)ResourceHelper.LoadBitmap("imgFolder16x16"));

      // Created last and given this control.
      _imgLstRender = new Private.ImageExtractor(this);
    }


    private void CleanupUI()
    {
      // UpdateUI(false) empties both display lists without adding decoration images back.
      UpdateUI(false);

      // The three fixed lists are emptied only here, during Dispose; rebuilds never touch them.
      for (int i = 0; i < _imgLstSmallDeco.Images.Count; ++i)
      {
        _imgLstSmallDeco.Images[i].Dispose();
      }
      _imgLstSmallDeco.Images.Clear();

      for (int i = 0; i < _imgLstLargeDeco.Images.Count; ++i)
      {
        _imgLstLargeDeco.Images[i].Dispose();
      }
      _imgLstLargeDeco.Images.Clear();

      for (int i = 0; i < _imgLst16x16.Images.Count; ++i)
      {
        _imgLst16x16.Images[i].Dispose();
      }
      _imgLst16x16.Images.Clear();

      // The null check lets a second cleanup skip the already disposed extractor.
      if (_imgLstRender != null)
      {
        _imgLstRender.Dispose();
        _imgLstRender = null;
      }
    }
    
    
    private void UpdateUI(bool addDecoImages)
    {
      // remove old images first (4 first items are the designtime images))

      for (int i = _decoImageOfs; i < _sizeLargeImageList.Images.Count; ++i)
      {
        // Entries from _decoImageOfs onwards are disposed, then Clear drops every entry; for
        // example, with 4 decoration and 10 row images, indices 4 to 13 are disposed.
        _sizeLargeImageList.Images[i].Dispose();
      }
      _sizeLargeImageList.Images.Clear();

      for (int i = _decoImageOfs; i < _sizeSmallImageList.Images.Count; ++i)
      {
        _sizeSmallImageList.Images[i].Dispose();
      }
      _sizeSmallImageList.Images.Clear();

      // add new images

      if (addDecoImages == true)
      {
        // Decoration images go only into the list of the current view: List view fills the small
        // list, any other view the large one, so the other list stays empty until the view changes
        // and a rebuild runs.
        if (View == View.List)
        {
          _sizeSmallImageList.Images.Add(_imgLstSmallDeco.Images[0]);
          _sizeSmallImageList.Images.Add(_imgLstSmallDeco.Images[1]);
          _sizeSmallImageList.Images.Add(_imgLstSmallDeco.Images[2]);
          _sizeSmallImageList.Images.Add(_imgLstSmallDeco.Images[3]);
        }
        else
        {
          _sizeLargeImageList.Images.Add(_imgLstLargeDeco.Images[0]);
          _sizeLargeImageList.Images.Add(_imgLstLargeDeco.Images[1]);
          _sizeLargeImageList.Images.Add(_imgLstLargeDeco.Images[2]);
          _sizeLargeImageList.Images.Add(_imgLstLargeDeco.Images[3]);
        }
      } 
    }


    private void InternalUpdateListView()
    {
      // With no root nothing happens at all: no events, no cursor change, and the old rows stay.
      if (_rootItem == null)
      {
        // this is typically true when administrate the listview using the designer property grid

        return;
      }

      // A null path falls back to the root; this assignment raises no CurrentItemChanging or
      // CurrentItemChanged events.
      if (_currentPath == null)
      {
        _currentPath = _rootItem;
      }

      // The wait cursor covers the whole rebuild and is reset before the extractor is started.
      Cursor.Current = Cursors.WaitCursor;

      FireListViewUpdating(new EventArgs());

      // The extractor is prepared before rows and images are cleared and started only once the new
      // rows are in place.
      _imgLstRender.InitializeBeforeRebuildListView();

      // Clear removes the old rows; UpdateUI then resets the image lists so later images start
      // after the decoration images.
      Clear();
      UpdateUI(true);

      BeginUpdate();
      // Each row is a copy made by CreateListViewItem, sharing data, parent and children with its
      // tree node; the tree nodes themselves are not added.
      foreach (StructuredListViewItem item in _currentPath.Children)
      {
        this.Items.Add(item.CreateListViewItem());
      }
      // Sort applies the sorter set in InitUI; BeginUpdate and EndUpdate keep the control from
      // redrawing for each added row.
      Sort();
      EndUpdate();

      FireListViewUpdated(new EventArgs());

      Cursor.Current = Cursors.Default;

      _imgLstRender.StartAfterRebuildListView();
    }


    private bool InternalSelectItem(StructuredListViewItem itemToSelect)
    {
      // Matches by reference and skips level-up rows; other selected rows stay selected, and
      // EnsureVisible scrolls the match into view.
      foreach (StructuredListViewItem item in Items)
      {
        if (!(item.IsLevelUp) && object.ReferenceEquals(itemToSelect, item))
        {
          item.Selected = true;
          EnsureVisible(item.Index);
          return true;
        }
      }

      // False when no row is that same instance.
      return false;
    }


    private void List_KeyUp(object sender, KeyEventArgs e)
    {
      // Enter acts like a double-click on the first selected row, and the key is marked handled.
      if (e.KeyCode == Keys.Return)
      {
        List_DoubleClick(this, e);
        e.Handled = true;
      }
    }


    private void List_DoubleClick(object sender, EventArgs e)
    {
      // Nothing happens with no selection or when the first selected row is not a
      // StructuredListViewItem; only the first selected row counts.
      if (this.SelectedItems.Count == 0)
      {
        return;
      }

      StructuredListViewItem item = this.SelectedItems[0] as StructuredListViewItem;
      if (item == null)
      {
        return;
      }

      // Works on a fresh copy of the row, which shares the row's children list, so moving into it
      // shows the same children.
      StructuredListViewItem selItem = item.CreateListViewItem();

      StructuredListViewItem itemToSelect = null;

      // Only level-up rows and rows with children navigate; a leaf row only raises
      // ItemDoubleClick.
      if ((selItem.IsLevelUp) || 
          (selItem.HasChildren))
      {
        if (selItem.IsLevelUp)
        {
          // Going up remembers the level being left so it can be selected afterwards; at a node
          // without parent the path is kept.
          itemToSelect = _currentPath;
          if ((_currentPath != null) && (_currentPath.ParentItem != null))
          {
            _currentPath = _currentPath.ParentItem;
          }
        }
        else
        {
          // Going down makes the copy the new current path; its ParentItem is copied from the row.
          _currentPath = selItem;
        }

        StructuredItemEventArgs eventArgs = new StructuredItemEventArgs(_currentPath);

        FireCurrentItemChanging(eventArgs);
        // Rebuilds regardless of AutoUpdate, between the two events, as InvokeDirUp does.
        InternalUpdateListView();
        FireCurrentItemChanged(eventArgs);
        if (itemToSelect != null)
        {
          SelectItem(itemToSelect);
        }
      }

      // Raised last for every handled row, navigating or not, and carries the copy rather than the
      // row or the tree node.
      FireItemDoubleClick(new StructuredItemEventArgs(selItem));
    }

    #endregion // Internal Methods
    
    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this._components = new System.ComponentModel.Container();
      this.SuspendLayout();
      this.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.DoubleClick += new System.EventHandler(this.List_DoubleClick);
      this.KeyUp += new KeyEventHandler(this.List_KeyUp);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
