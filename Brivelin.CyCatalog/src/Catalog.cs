/*
 * Hosts a user control that switches between three views. The catalog view lists files from a
 * library folder for each category. The producer database view shows a tree of producers,
 * categories and products next to a list that mirrors the children of the node last opened. The
 * address view lists address records. Toolbar clicks change two pieces of shared state:
 * `_currentCategory` picks the library folder, file filter and context menu, and `_activeCategory`
 * picks which view is visible, how wide the grandparent container is and which tools
 * `SetActiveToolbar` shows. Double clicks, context menus and drags all resolve a file path from
 * whichever view is active, then open an editor or info dialog chosen by file type, or hand the
 * path to a drag. Producer data is read from `GlobalConfig.DatabasePath` through handlers that are
 * created on first use.
 */
namespace Brivelin.CyCatalog
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Diagnostics;
	using System.IO;
	using System.Windows.Forms;
	using Brivelin.CyCatalog.Addresses;
	using Brivelin.CyCatalog.Design;
	using Brivelin.CyCatalog.ProducerCatalog;
	using Brivelin.CyCore;
	using Brivelin.CyCore.Graphics3D;
	using Brivelin.CyGUI;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Controls.CatalogTreeView;
	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.IO;
	using ICSharpCode.SharpZipLib.Zip;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinToolbars;
	using CyApplication = Brivelin.CyCore.Application;


	/// <summary>
	/// Control implementing the Service Catalog. 
	/// </summary>
	[Designer(typeof(CatalogDesigner))]
	[ToolboxItem(true)]
	public class Catalog : UserControl, ISupportInitialize
	{
		#region events
		/// <summary>
		/// Occurs when a file is double-clicked.
		/// </summary>
		[Category("Catalog")]
		[Description("Occurs when a file is double-clicked.")]
		public event FileEventHandler FileExecuted;

		/// <summary>
		/// Occurs when a file is dragged.
		/// </summary>
		[Category("Catalog")]
		[Description("Occurs when a file is dragged.")]
		public event FileEventHandler DragStart;

		/// <summary>
		/// Occurs when the producer database visibility changes.
		/// </summary>
		[Category("Catalog")]
		[Description("Occurs when the producer database visibility changes.")]
		public event CatalogVisibilityEventHandler DatabaseVisibleChange;

		#endregion events

		#region fields
		/// <summary>
		/// Container that owns the image lists, the producer tree, the catalog list and the toolbar
		/// manager created in InitializeComponent; Dispose releases everything registered in it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Every tool is looked up by its string key (for example "DirUp" or "cmbProducerOptions"),
		/// so any key used in this class must match a tool added in InitializeComponent.
		/// </summary>
		private UltraToolbarsManager ultraToolbarsManager1;
		private UltraToolbarsDockArea _leftDockArea;
		private UltraToolbarsDockArea _rightDockArea;
		private UltraToolbarsDockArea _topDockArea;
		private UltraToolbarsDockArea _bottomDockArea;
        /// <summary>
        /// File-system list for the catalog view. UpdateListView points it at a library folder, and
        /// its path-change events keep `_absoluteLibraryPaths` and its file filter in step.
        /// </summary>
        private CatalogListView catListView;
		/// <summary>
		/// Base folder that is combined with each category's relative path. The RootDirectory
		/// setter only accepts a folder that already exists.
		/// </summary>
		private string _rootDirectory;
		/// <summary>
		/// Relative folder name for each category, indexed by the category value cast to int. The
		/// array has one slot per CatalogCategoryType value, and only the slots assigned in the
		/// constructor or by the directory properties are non-null.
		/// </summary>
		readonly string[] _relativeLibraryPaths;
		/// <summary>
		/// Last folder visited for each category, written by catalogListView1_CurrentPathChanged.
		/// UpdateListView prefers it over root plus relative path, and ResetAbsoluteLibraryPaths
		/// blanks every entry when the root changes.
		/// </summary>
		readonly string[] _absoluteLibraryPaths;
        /// <summary>
        /// Category currently shown in the catalog list. It also selects the context menu
        /// (OnCurrentFoldersChanged), the file filter (ActiveFileFilter) and the import file type
        /// (ImportCatalogFile). Selecting a product in the producer list can change it.
        /// </summary>
        private CatalogCategoryType _currentCategory;
	    /// <summary>
	    /// Catalog category saved when leaving the catalog view, so that the "Catalog" tool can
	    /// restore it after the producer view has changed `_currentCategory`.
	    /// </summary>
	    private CatalogCategoryType _indexCategory;
        /// <summary>
        /// Which of the three views is showing. SetActiveCategory switches visibility and widths;
        /// SetActiveToolbar reads it to show or hide tools.
        /// </summary>
        private ActiveCategory _activeCategory;
		/// <summary>
		/// True between BeginInit and EndInit. While it is set, the property setters skip
		/// SetActiveToolbar, and EndInit runs it once.
		/// </summary>
		private bool _isInitializing;
		private CatalogToolbarFlags _toolbarFlags;
		private SuppressedDialogFlags _suppressedDialogFlags;
		/// <summary>
		/// One menu per kind of content, created inline so they are never null. Each Popup handler
		/// clears and rebuilds its items from the current selection every time the menu opens.
		/// </summary>
		private readonly ContextMenu _catalogContextMenu = new ContextMenu();
		private readonly ContextMenu _objectContextMenu = new ContextMenu();
		private readonly ContextMenu _textureContextMenu = new ContextMenu();
		private readonly ContextMenu _materialContextMenu = new ContextMenu();
		private readonly ContextMenu _symbolContextMenu = new ContextMenu();
        private CatalogTreeView producerCatalogTreeView;
		/// <summary>
		/// File name opened inside an unzipped producer information archive by
		/// ShowProducerInformation.
		/// </summary>
		private string _indexFile = "index.htm";
		/// <summary>
		/// Producer database reader, created on first use from GlobalConfig.DatabasePath by
		/// BuildProducerCatalog and by the node-selection handlers. The two search callbacks use it
		/// as it stands, so it must already have been created by one of those paths.
		/// </summary>
		private Brivelin.Catalog.Database.XmlProcessor _producerCatalogDataHandler;
		/// <summary>
		/// Category reader, created once by GetCategoryHandler and reused for every later category
		/// listing.
		/// </summary>
		private ProducerCatalogCategoryManager _producerCatalogCategoryHandler;
		/// <summary>
		/// Filter passed to every producer database query. It is replaced when a combo option, the
		/// ShowProducer tool or a product search is chosen, and categoryNodeSelected overwrites its
		/// ID when a sub-level category is opened.
		/// </summary>
		private ProducerCatalogFilterProduct _filterProduct;
		/// <summary>
		/// Last product search filter. The "CategorySearch" combo entry replays it, and opening the
		/// producer view seeds it with the producer filter when no search has run yet.
		/// </summary>
		private ProducerCatalogFilterProduct _currentFilter;
		private Splitter splitterProductTrees;
        private ListView productViewList;

        /// <summary>
        /// The first images are the fixed icons indexed by ProducerCatImageIndex.
        /// updateTextViewList appends product previews after them and trims them off again on the
        /// next fill.
        /// </summary>
        private ImageList listImagesSmall;
        private ImageList listImagesLarge;
        /// <summary>
        /// Single "search result" entry for the producer combo. It is added the first time a search
        /// runs, and its non-null Tag marks that it has already been added.
        /// </summary>
        readonly ValueListItem _valueListSearchResult = new ValueListItem();
	    /// <summary>
	    /// Taken from the toolbar manager in the constructor by key; it stays null if no
	    /// "cmbProducerOptions" tool exists.
	    /// </summary>
	    private readonly ComboBoxTool _cmbProducerOptions;
		#endregion fields

		/// <summary>
		/// Saved widths of the producer tree [0] and product list [1]. They are stored when the
		/// database view is left and reapplied when it is entered; both start at 200.
		/// </summary>
		private int[] panelWidthProducer = new int[2];
        private AdressDataInfoControl addressDataInfo;
		/// <summary>
		/// Width of the grandparent container while the catalog view was showing, saved when that
		/// view is left.
		/// </summary>
		private int catalogWidth;
		/// <summary>
		/// Width of the grandparent container for the address view. It starts from the address
		/// control's designer width and is updated whenever the address view is left.
		/// </summary>
		private int addressWidth;
		/// <summary>
		/// Raised while SetActiveToolbar changes tool states, so that any ToolClick raised by those
		/// changes is ignored by ultraToolbarsManager1_ToolClick.
		/// </summary>
		private bool _disableClickEvent;

        /// <summary>
        /// Address filter of the last search. It is handed to a new AddressSearchForm so the form
        /// starts from that filter.
        /// </summary>
        private AddressDataFilter _currentFilterAddress;

        /// <summary>
        /// Initializes a new instance of the <see cref="Catalog"/> class.
        /// </summary>
		public Catalog()
		{
			// Must run first: it creates addressDataInfo, the list views, the image lists and the
			// toolbar tools that the lines below read.
			InitializeComponent();

            panelWidthProducer[0] = 200;
            panelWidthProducer[1] = 200;

            // Taken after InitializeComponent so the address view first opens at its designer
            // width.
            this.addressWidth = this.addressDataInfo.Width;
            
            _currentCategory = CatalogCategoryType.ProductObjects;

            // The menus are attached to their handlers only here. Each handler also checks that
            // the sender is its own menu.
            if (this._catalogContextMenu != null)
				this._catalogContextMenu.Popup += contextMenuCatalog_Popup;
			if (this._objectContextMenu != null)
				this._objectContextMenu.Popup += contextMenuObject_Popup;
			if (this._textureContextMenu != null)
				this._textureContextMenu.Popup += contextMenuTexture_Popup;
			if (this._materialContextMenu != null)
				this._materialContextMenu.Popup += contextMenuMaterial_Popup;
			if (this._symbolContextMenu != null)
				this._symbolContextMenu.Popup += contextMenuSymbol_Popup;

            // The arrays get one slot per category value, so a category cast to int must stay
            // below that count. The assignment to index 8 needs at least nine values.
            Array cats = Enum.GetValues(typeof(CatalogCategoryType));
			_relativeLibraryPaths = new string[cats.Length];
			_absoluteLibraryPaths = new string[cats.Length];

			// Matches the DefaultValue on RootDirectory. The default folder names below give, for
			// example, "C:\Objects" for the objects category.
			_rootDirectory = "C:\\";
			_relativeLibraryPaths[0] = "Objects";
			_relativeLibraryPaths[1] = "Textures";
			_relativeLibraryPaths[2] = "Materials";
			_relativeLibraryPaths[6] = "Graphics2D";
            _relativeLibraryPaths[8] = "AEC";

			_activeCategory = ActiveCategory.Catalog;

            _currentCategory = CatalogCategoryType.ProductObjects;
			// With the default false, drags from the lists and tree raise DragStart instead of
			// starting a drag from the inner control.
			internalDragDrop = false;

			// initialize listview
			this.productViewList.SmallImageList = listImagesSmall;
            this.productViewList.LargeImageList = listImagesLarge;

            // An `as` cast: if the tool is missing or of another type, the field is null and the
            // producer combo handlers cannot use it.
            this._cmbProducerOptions = ultraToolbarsManager1.Tools["cmbProducerOptions"] as ComboBoxTool;
            _currentFilterAddress = new AddressDataFilter();

            // At start no absolute path is remembered, so the first view is root plus the objects
            // folder, for example "C:\Objects". If that folder does not exist, the list is left
            // empty.
            UpdateListView();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"><c>true</c> to dispose managed resources, <c>false</c> to avoid doing so.</param>
		protected override void Dispose(bool disposing)
		{
			// Only parts registered in `components` are disposed here; base.Dispose takes care of
			// the controls in the Controls collection.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region  public properties
		/// <summary>
		/// Gets or sets the general library path of the control. 
		/// This directory should hold all the library subdirectories: Objects, Textures, Materials.
		/// </summary>
		/// <value>A relative or absolute path to the catalog general library path.</value>
		/// <remarks>
		/// <para>
		/// The value set can be a relative path to the current application running directory. 
		/// </para>
		/// </remarks>
		[Description("Base library path of this control.")]
		[Category("Catalog")]
		[DefaultValue(@"C:\")]
		public string RootDirectory
		{
			// Setting a new root clears every remembered folder, so each category reopens at root
			// plus its relative path. The list is refreshed even between BeginInit and EndInit.
			get { return _rootDirectory; }
			set
			{
				// Nothing to do here, if assignment is disregarded or unsuccesful.
				if (value == null || !Directory.Exists(value))
					return;

				// Change the property value;
				_rootDirectory = value;

				// Update general paths of the catalog categories.
				ResetAbsoluteLibraryPaths();

				this.UpdateListView();
			}
		}

		/// <summary>
		/// Gets or sets the relative path of the library for objects.
		/// </summary>
		/// <value>A relative path to the object library path.</value>
		[Category("Catalog")]
		[DefaultValue("Objects")]
		[Description("Relative library path for objects.")]
		public string ObjectsDirectory
		{
            // Reads and writes the slot for this category. A null value is ignored, and the list
            // is reloaded only when this category is the one showing.
            get { return _relativeLibraryPaths[(int)CatalogCategoryType.ProductObjects]; }
			set
			{
				if (value == null)
					return;
                // Changing the relative path does not clear `_absoluteLibraryPaths`, so a folder
                // remembered for this category stays the one shown while RootPath follows the new
                // value.
                _relativeLibraryPaths[(int)CatalogCategoryType.ProductObjects] = value;
				if (_currentCategory == CatalogCategoryType.ProductObjects)
					UpdateListView();
			}
		}

		/// <summary>
		/// Gets or sets the relative path of the library for textures.
		/// </summary>
		/// <value>A relative path to the texture library path.</value>
		[Category("Catalog")]
		[DefaultValue("Textures")]
		[Description("Relative library path for textures.")]
		public string TexturesDirectory
		{
            // Same pattern as ObjectsDirectory, for the textures slot.
            get { return _relativeLibraryPaths[(int)CatalogCategoryType.ProductTextures]; }
			set
			{
				if (value == null)
					return;
                _relativeLibraryPaths[(int)CatalogCategoryType.ProductTextures] = value;
                if (_currentCategory == CatalogCategoryType.ProductTextures)
					UpdateListView();
			}
		}

		/// <summary>
		/// Gets or sets the relative path of the library for materials.
		/// </summary>
		/// <value>A relative path to the material library path.</value>
		[Category("Catalog")]
		[DefaultValue("Materials")]
		[Description("Relative library path for materials.")]
		public string MaterialsDirectory
		{
            // Same pattern as ObjectsDirectory, for the materials slot.
            get { return _relativeLibraryPaths[(int)CatalogCategoryType.ProductMaterials]; }
			set
			{
				if (value == null)
					return;
                _relativeLibraryPaths[(int)CatalogCategoryType.ProductMaterials] = value;
                if (_currentCategory == CatalogCategoryType.ProductMaterials)
					UpdateListView();
			}
		}

		/// <summary>
		/// Gets or sets the relative path of the library for 2D graphics.
		/// </summary>
		/// <value>A relative path to the library path of 2D graphics.</value>
		[Category("Catalog")]
		[Description("Relative library path for 2D graphics.")]
		[DefaultValue("Graphics2D")]
		public string Graphics2DDirectory
		{
            // Same pattern as ObjectsDirectory, for the 2D graphics slot.
            get { return this._relativeLibraryPaths[(int)CatalogCategoryType.Product2D]; }
			set
			{
				if (value == null)
					return;
                _relativeLibraryPaths[(int)CatalogCategoryType.Product2D] = value;
                if (_currentCategory == CatalogCategoryType.Product2D)
					UpdateListView();
			}
		}

		/// <summary>
		/// Gets or sets the relative path of the library for AEC elements.
		/// </summary>
		/// <value>A relative path to the library path of AEC elements.</value>
		[Category("Catalog")]
		[Description("Relative library path for AEC elements.")]
		[DefaultValue("AEC")]
		public string AECDirectory
		{
            // Same pattern as ObjectsDirectory, for the AEC slot.
            get { return this._relativeLibraryPaths[(int)CatalogCategoryType.ProductAec]; }
			set
			{
				if (value == null)
					return;
                _relativeLibraryPaths[(int)CatalogCategoryType.ProductAec] = value;
                if (_currentCategory == CatalogCategoryType.ProductAec)
					UpdateListView();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the producer database is currently visible or not.
		/// </summary>
		/// <value>
		/// 	<see langword="true"/> if the producer database is visible; 
		/// 	<see langword="false"/> if the producer database is not visible.
		/// </value>
		[Category("Catalog")]
		[DefaultValue(ActiveCategory.Catalog)]
		[Description("Indicating whether the producer database is currently visible or not.")]
		public ActiveCategory ActiveCategory
		{
			// The setter stores the value and refreshes the toolbar only. It does not go through
			// SetActiveCategory, so view visibility and widths are not changed by it.
			get { return _activeCategory; }
			set
			{
				_activeCategory = value;
				if (!_isInitializing)
			        this.SetActiveToolbar();
			}
		}

		/// <summary>
		/// Backs InternalDragDrop; read by all three drag handlers.
		/// </summary>
		private bool internalDragDrop;

	    /// <summary>
	    /// When true, drags start from the inner list or tree with the file path as data. When
	    /// false, DragStart is raised instead. In both cases the control then starts its own
	    /// DoDragDrop with the same path.
	    /// </summary>
	    public bool InternalDragDrop
		{
			get
			{
				return internalDragDrop;
			}
			set
			{
				internalDragDrop = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value defining which of the toolbar items should not be visible.
		/// </summary>
		/// <value>
		/// A value from the <see cref="CatalogToolbarFlags"/> enumeration.
		/// </value>
		[Category("Catalog")]
		[DefaultValue(CatalogToolbarFlags.None)]
		[Description("Indicating which toolbar items should not be visible.")]
		public CatalogToolbarFlags ToolbarFlags
		{
			get { return _toolbarFlags; }
			set
			{
				// Assigning the same flags again returns early without touching the toolbar.
				if (_toolbarFlags == value)    
					return;

				_toolbarFlags = value;
				if (!_isInitializing)
                    SetActiveToolbar();
			}
		}

		/// <summary>
		/// Gets or sets the value defining which of the item dialogs should not be visible.
		/// </summary>
		/// <value>
		/// A value from the <see cref="SuppressedDialogFlags"/> enumeration.
		/// </value>
		[Category("Catalog")]
		[DefaultValue(SuppressedDialogFlags.None)]
		[Description("Indicating which item dialog should not be visible.")]
		public SuppressedDialogFlags SuppressedDialogs
		{
			get { return _suppressedDialogFlags; }
			set
			{
				// Same early return and deferred toolbar refresh as ToolbarFlags. Besides the
				// toolbar, these flags make catalogListView1_ItemDoubleClick return early for
				// suppressed file types.
				if (_suppressedDialogFlags == value)
					return;

				_suppressedDialogFlags = value;
				if (!_isInitializing)
                    SetActiveToolbar();
			}
		}

		#endregion public properties

		#region  public methods
		/// <summary>
		/// Signal the object that initialization is starting.
		/// </summary>
		public void BeginInit()
		{
			// Designer initialization sets several properties in a row; this flag makes their
			// setters skip the toolbar update until EndInit.
			_isInitializing = true;
		}

		/// <summary>
		/// Signal the object that initialization is complete.
		/// </summary>
		public void EndInit()
		{
			_isInitializing = false;
            // Applies all flag and category settings to the toolbar in one pass now that
            // initialization is over.
            SetActiveToolbar();
		}
		#endregion public methods

		#region  protected methods

		/// <summary>
		/// This is an helper method refreshing the listview according to the following properties: 
		/// <c>RootDirectory</c>, <c>_currentCategory</c> and the <c>_relativeLibraryPaths</c>.
		/// </summary>
		protected void UpdateListView()
		{
			//verify existence of relative and absolute path
			string absoluteNewPath = _absoluteLibraryPaths[(int)_currentCategory];
			// Worked case: root "C:\" with relative "Textures" gives "C:\Textures". That value
			// becomes the list's RootPath, and it is also the shown folder unless a non-empty
			// absolute path is remembered for the category.
			string relativeNewPath = Path.Combine( _rootDirectory,
				_relativeLibraryPaths[(int)_currentCategory]);

			// An empty or null remembered path falls back to root plus relative path.
			// ResetAbsoluteLibraryPaths produces exactly this empty state.
			if (absoluteNewPath == null || absoluteNewPath == String.Empty)
				absoluteNewPath = relativeNewPath;

			// A folder that does not exist leaves the list, the DirUp tool and the context menu
			// unchanged.
			if (!Directory.Exists(absoluteNewPath))
				return;

			// run the autoupdate = disable
			this.catListView.AutoUpdate = false;
			// RootPath is set while AutoUpdate is off, so the list reloads only once, when
			// CurrentPath is assigned below with AutoUpdate back on.
			this.catListView.RootPath = relativeNewPath;

			//this forces the update to show the risht view - enable
			this.catListView.AutoUpdate = true;
			// The shown folder can lie below RootPath when a remembered subfolder is used; IsRoot
			// then becomes false and DirUp is enabled.
			this.catListView.CurrentPath = absoluteNewPath;

			//enable disable dirUp button
			if (this.catListView.IsRoot)
				ultraToolbarsManager1.Tools["DirUp"].SharedProps.Enabled = false;
			else
				ultraToolbarsManager1.Tools["DirUp"].SharedProps.Enabled = true;

			// Reassigns the control's context menu to match the current category.
			this.OnCurrentFoldersChanged();
		}
        
		#endregion protected methods

		#region event handlers
        #region toolbars and indexes

        /// <summary>
        /// Handles the ToolClick event of the toolbars manager.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolClickEventArgs"/> instance containing the event data.</param>
	    private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
		{
			// Ignores clicks raised while SetActiveToolbar is changing tool states, so those
			// changes do not switch categories or views.
			if (this._disableClickEvent)
				return;
            
            // Keys are the tool keys registered in InitializeComponent. An unmatched key does
            // nothing except the SetActiveToolbar call at the end.
            switch (e.Tool.Key)
            {
                case "DirUp":
                    // Lets the list move to the parent folder; catalogListView1_CurrentPathChanged
                    // then records the new folder and updates DirUp.
                    this.catListView.InvokeDirUp();
                    break;

				// Each category tool sets `_currentCategory` and reloads the list from that
				// category's remembered or default folder. The extra Refresh runs only when
				// desktop composition is on.
				case "AECElements":
				    this._currentCategory = CatalogCategoryType.ProductAec;
				    UpdateListView();

                    if (SystemConfig.IsDwmCompositionEnabled)
                        this.Refresh();
                    break;

				case "Objects":
				    this._currentCategory = CatalogCategoryType.ProductObjects;
				    UpdateListView();

                    if (SystemConfig.IsDwmCompositionEnabled)
                        this.Refresh();
                    break;

				case "Textures":
				    this._currentCategory = CatalogCategoryType.ProductTextures;
				    UpdateListView();

                    if (SystemConfig.IsDwmCompositionEnabled)
                        this.Refresh();
                    break;

				case "Materials":
				    this._currentCategory = CatalogCategoryType.ProductMaterials;
				    UpdateListView();

                    if (SystemConfig.IsDwmCompositionEnabled)
                        this.Refresh();
                    break;

				case "Graphics2D":
				    this._currentCategory = CatalogCategoryType.Product2D;
				    UpdateListView();

                    if (SystemConfig.IsDwmCompositionEnabled)
                        this.Refresh();
                    break;

                // Reuses an open ProducerSearchForm found among the owned forms of the main
                // window; otherwise it creates one, subscribes productCatalogSearchClicked and
                // shows it. The form is focused either way, so at most one such form is created by
                // this path while one is open.
                case "btnSearchProducer":
				    // show producer catalog search options
				    ProducerSearchForm frmObj = null;

				    foreach (Form frm in CyApplication.MDIForm.OwnedForms)
				    {
				        if (frm.GetType() == typeof(ProducerSearchForm))
				        {
				            frmObj = frm as ProducerSearchForm;
				            break;
				        }
				    }

				    if (frmObj == null)
				    {
				        frmObj = new ProducerSearchForm();
                        frmObj.ProducerCatalogSearchClicked += this.productCatalogSearchClicked;

                        frmObj.Show(CyApplication.MDIWindow);
				    }

				    frmObj.Focus();

				    break;

                // Same reuse-or-create pattern for ProductSearchForm, whose results go to
                // ProducerCatalogSearchClicked.
                case "btnStartProducerSearch":
				    // show product search options
				    ProductSearchForm frmObj1 = null;

				    foreach (Form frm in CyApplication.MDIForm.OwnedForms)
				    {
				        if (frm.GetType() == typeof(ProductSearchForm))
				        {
				            frmObj1 = frm as ProductSearchForm;
				            break;
				        }
				    }

				    if (frmObj1 == null)
				    {
				        frmObj1 = new ProductSearchForm();
				        frmObj1.ProducerCatalogSearchClicked += new ProducerCatalogSearchHandler(this.ProducerCatalogSearchClicked);

                        frmObj1.Show(CyApplication.MDIWindow);
				    }

				    frmObj1.Focus();

				    break;

				// The checked state decides both lists at once: checked gives Details in the
				// catalog and small icons in the producer list, unchecked gives large icons in
				// both.
				case "smallIcons":
                    // switch between large and small icons
					if (((StateButtonTool)ultraToolbarsManager1.Tools["smallIcons"]).Checked)
					{
						this.catListView.CatalogView = CatalogViewType.Details;
                        this.productViewList.View = View.SmallIcon;
					}
					else
					{
						this.catListView.CatalogView = CatalogViewType.LargeIcon;
                        this.productViewList.View = View.LargeIcon;
					}

					if (SystemConfig.IsDwmCompositionEnabled)
						this.Refresh();
					break;

				// Opens a file dialog for the current category and starts an insertion tool with
				// the chosen file.
				case "openFile":
				    // manually start insertion tool
				    ImportCatalogFile();
				    break;

				// On first entry this saves the catalog category, resets `_filterProduct` to a
				// plain producer filter and shows producers in ascending order. `_currentFilter`
				// is only seeded when no search has run yet, so an earlier search stays
				// replayable.
				case "ShowProducer":
				    // switch to producer database

				    if (_activeCategory != ActiveCategory.DataBase)
				    {
                        SetActiveCategory(ActiveCategory.DataBase);
                        _indexCategory = _currentCategory;

                        this._filterProduct = new ProducerCatalogFilterProduct("", "",
                                                        CatalogFilterEnum.Producer, false);

				        // set filter
				        if (this._currentFilter == null)
				            this._currentFilter = this._filterProduct;
				        BuildProducerCatalog(true, false, false);
				    }

				    // Raised on every ShowProducer click, including when the database view was
				    // already showing; the argument is true whenever the database view is active.
				    if (this.DatabaseVisibleChange != null)
				        this.DatabaseVisibleChange(this,
				                                   new CatalogVisibilityEventArgs(_activeCategory == ActiveCategory.DataBase));

				    // Requires the control to have a grandparent, the same container whose width
				    // SetActiveCategory changes.
				    if (SystemConfig.IsDwmCompositionEnabled)
						this.Parent.Parent.Refresh();
				    break;

				// The category is saved only when coming from the catalog view, because in the
				// database view `_currentCategory` may have been changed by product selection and
				// no longer names a catalog folder.
				case "Architects":
				    // switch to address list
				    if (_activeCategory == ActiveCategory.Catalog)
				        _indexCategory = _currentCategory;
				    this.SetActiveCategory(ActiveCategory.Addresses);
				    break;

				case "Catalog":
					if (_activeCategory != ActiveCategory.Catalog)
					{
                        SetActiveCategory(ActiveCategory.Catalog);
						// _indexCategory is written when the producer database is opened, or when the
						// address list is opened from the catalog. The
						// folder list is not reloaded here; OnCurrentFoldersChanged only reassigns
						// the context menu.
						this._currentCategory = this._indexCategory;
                        this.OnCurrentFoldersChanged();
					}
					break;

				// Same reuse-or-create pattern; a new form gets the last address filter and
				// reports to addressCatalogSearchClicked.
				case "SearchPlaner":

				    AddressSearchForm frmObj2 = null;

				    foreach (Form frm in CyApplication.MDIForm.OwnedForms)
				    {
				        if (frm.GetType() == typeof(AddressSearchForm))
				        {
				            frmObj2 = frm as AddressSearchForm;
				            break;
				        }
				    }

				    if (frmObj2 == null)
				    {
				        frmObj2 = new AddressSearchForm(this._currentFilterAddress);
				        frmObj2.AddressSearchClicked += new AddressCatalogSearchHandler(this.addressCatalogSearchClicked);

                        frmObj2.Show(CyApplication.MDIWindow);
				    }

				    frmObj2.Focus();
				    break;

				// Loads every address record, then disables the tool until
				// addressCatalogSearchClicked enables it again after a filtered search.
				case "ShowAllAddresses":
				    AddressDataHandler adh = new AddressDataHandler();

				    List<AddressData> list = adh.ReadAddressData();
				    this.addressDataInfo.FillList(list);

				    this.ultraToolbarsManager1.Tools["ShowAllAddresses"].SharedProps.Enabled = false;

				    break;

				case "SortAddresses":
				    this.addressDataInfo.Sort();
				    break;

			}

            // Runs after every click, so the checked state of the view buttons always matches
            // `_activeCategory` afterwards.
            this.SetActiveToolbar();
		}

        
        
        /// <summary>
        /// Handles the ToolValueChanged event of the toolbars manager.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinToolbars.ToolEventArgs"/> instance containing the event data.</param>
		private void ultraToolbarsManager1_ToolValueChanged(Object sender, ToolEventArgs e)
		{
			ProducerCatalogSearchEventArgs ba;

			switch (e.Tool.Key)
			{
				case "cmbProducerOptions":
				    // The item's Tag string chooses the view. The first three tags are set in
				    // InitializeComponent; "CategorySearch" exists only after the first search has
				    // added `_valueListSearchResult`.
				    ValueListItem valueListItem = _cmbProducerOptions.SelectedItem;

				    switch (valueListItem.Tag.ToString())
				    {
				        case "AllProducer":
				            // producer view
				            producerCatalogTreeView.Focus();
				            _filterProduct = new ProducerCatalogFilterProduct("", "",
				                                            CatalogFilterEnum.Producer, false);
				            // Shows every producer; the later expansion by producerNodeSelected
				            // queries with this unrestricted producer filter.
				            this.BuildProducerCatalog(true, false, false);
				            break;

				        case "Categoriesascending":
				            // category view
				            producerCatalogTreeView.Focus();
				            _filterProduct = new ProducerCatalogFilterProduct("", "",
				                                            CatalogFilterEnum.Category, false);
				            // With only categoriesAscending set, BuildProducerCatalog lists all
				            // supported sub-categories as a flat list.
				            this.BuildProducerCatalog(false, false, true);
				            break;

                        case "CategoriesStructured":
                            // category view
                            producerCatalogTreeView.Focus();
                            _filterProduct = new ProducerCatalogFilterProduct("", "",
                                                            CatalogFilterEnum.Category, false);
                            // With only categoriesStructured set, BuildProducerCatalog lists the
                            // first-level categories, which expand on double click in
                            // categoryNodeSelected.
                            this.BuildProducerCatalog(false, true, false);
                            break;

				        case "CategorySearch":
				            // search result view
				            producerCatalogTreeView.Focus();
				            // Replays the last product search filter through the same handler a
				            // search form uses.
				            ba = new ProducerCatalogSearchEventArgs(_currentFilter);
				            ProducerCatalogSearchClicked(this, ba);
				            break;
					        
				    }
				    break;

			}
		}

		/// <summary>
		/// Sets the active category of the catalog.
		/// </summary>
		/// <param name="category">The category. Available categories: Catalog, DataBase and Addresses. </param>
		void SetActiveCategory(ActiveCategory category)
		{
			// Re-selecting the active view changes nothing, so saved widths are not overwritten
			// with the widths of a view that is already on screen.
			if (category == _activeCategory)
				return;
			
			// First saves the widths of the view being left, then applies the widths of the view
			// being entered.
			if (_activeCategory == ActiveCategory.Catalog)
			{
				catalogWidth = this.Parent.Parent.Width;
			}
			else if (_activeCategory == ActiveCategory.DataBase)
			{
				panelWidthProducer[0] = this.producerCatalogTreeView.Width;
                panelWidthProducer[1] = this.productViewList.Width;
            }
			else if (_activeCategory == ActiveCategory.Addresses)
			{
				addressWidth = this.addressDataInfo.Width;
			}

			// switch to new value
			if (category == ActiveCategory.Catalog)
			{
				this.Parent.Parent.Width = this.catalogWidth;
			}
			else if (category == ActiveCategory.DataBase)
			{
                // Worked case: with both saved widths at 200, the container becomes 200 + 200 + 31
                // = 431 wide, and the tree and list get 200 each.
                this.Parent.Parent.Width = this.panelWidthProducer[0] + this.panelWidthProducer[1] + 31;

                this.producerCatalogTreeView.Width = this.panelWidthProducer[0];
                this.productViewList.Width = this.panelWidthProducer[1];


                // Empties both panes on every entry; the caller then fills the tree again through
                // BuildProducerCatalog.
                this.producerCatalogTreeView.ClearTree();
                this.productViewList.Clear();
			}
			else if (category == ActiveCategory.Addresses)
			{
				this.Parent.Parent.Width = this.addressWidth;		   
			}

			// set flag
			_activeCategory = category;

            // Exactly one view is visible afterwards; the splitter is shown together with the
            // producer tree and list.
            this.catListView.Visible = _activeCategory == ActiveCategory.Catalog;
            this.producerCatalogTreeView.Visible = _activeCategory == ActiveCategory.DataBase;
            this.splitterProductTrees.Visible = _activeCategory == ActiveCategory.DataBase;
            this.productViewList.Visible = _activeCategory == ActiveCategory.DataBase;
            this.addressDataInfo.Visible = _activeCategory == ActiveCategory.Addresses;
            this.catListView.Visible = _activeCategory == ActiveCategory.Catalog;
		}

		/// <summary>
		/// Initializes the absolute library paths representing the actual file system layout with the actual 
		/// chosen root library directory. This method should be called every time an outside path changing is done.
		/// </summary>
		void ResetAbsoluteLibraryPaths()
		{
            // Sets every slot to empty rather than null, so UpdateListView's fallback to root plus
            // relative path applies to every category.
            Array cats = Enum.GetValues(typeof(CatalogCategoryType));
			foreach (CatalogCategoryType category in cats)
			{
				_absoluteLibraryPaths[(int)category] = String.Empty;
			}
		}

		#endregion toolbars and indexes

		#region catalog	
		/// <summary>
		/// Handles the ItemDoubleClick event of the catalogListView1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Brivelin.CyGUI.Controls.CatalogItemEventArgs"/> instance containing the event data.</param>
		private void catalogListView1_ItemDoubleClick(object sender, CatalogItemEventArgs e)
		{
			// Double clicks on folders are ignored here.
			if (e.Item.IsDir)
				return;

            // For each suppressed kind, a matching file returns before FileExecuted is raised, so
            // neither the event nor a dialog follows. Example: with the Material flag set, a
            // material file does nothing.
            if ((_suppressedDialogFlags & SuppressedDialogFlags.Material) == SuppressedDialogFlags.Material)
            {
                if (IOManager.GetTypeOfFile(e.Item.FileName) == CyFileType.Material)
                    return;
            }
            if ((_suppressedDialogFlags & SuppressedDialogFlags.Object) == SuppressedDialogFlags.Object)
            {
                if (IOManager.GetTypeOfFile(e.Item.FileName) == CyFileType.Product)
                    return;
            }
            if ((_suppressedDialogFlags & SuppressedDialogFlags.Textures) == SuppressedDialogFlags.Textures)
            {
                if (IOManager.GetTypeOfFile(e.Item.FileName) == CyFileType.Texture)
                    return;
            }

			// Listeners hear about the file before the info dialog for its type opens.
			if (FileExecuted != null)
				FileExecuted(this, new CatalogFileEventArgs(e.Item.FileName));

			tryOpenProductByFileName(e.Item.FileName, e.Item.Text);
		}

		/// <summary>
		/// Handles the CurrentPathChanging event of the catalogListView1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Brivelin.CyGUI.Controls.CatalogPathEventArgs"/> instance containing the event data.</param>
		private void catalogListView1_CurrentPathChanging(object sender,
			CatalogPathEventArgs e)
		{
			// An empty folder path leaves the filter and menu as they were.
			if (String.IsNullOrEmpty(e.Folder.Path))
				return;

            // AutoUpdate is off while the filter is replaced and back on at the end, so the list
            // reloads once with the final filter.
            this.catListView.AutoUpdate = false;

            // Starts with the category's default filter, which may be null for categories
            // ActiveFileFilter does not map.
            this.catListView.FilterList = this.ActiveFileFilter();

            // The first registered folder key that is a case-insensitive prefix of the new path
            // supplies the filter instead. If several keys match, the order in which the
            // dictionary enumerates them decides.
            foreach (var item in FileTypeCategoryFolders) 
            {
                if (e.Folder.Path.StartsWith(item.Key, StringComparison.CurrentCultureIgnoreCase))
                {
                    this.catListView.FilterList = item.Value.IORegister.LoadableFileTypes;
                    break;
                }
            }

            // In the AEC category the menu depends on the filter now in effect: a filter that
            // includes ".cyg" gives the object menu, any other gives the plain catalog menu.
            if (_currentCategory == CatalogCategoryType.ProductAec)
            {
                if (this.catListView.FilterList.IncludesExtension(@".cyg"))
                {
                    ContextMenu = this._objectContextMenu;
                }
                else
                {
                    ContextMenu = _catalogContextMenu;
                }
            }

            this.catListView.AutoUpdate = true;
		}

		/// <summary>
		/// Handles the CurrentPathChanged event of the catalogListView1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Brivelin.CyGUI.Controls.CatalogPathEventArgs"/> instance containing the event data.</param>
		private void catalogListView1_CurrentPathChanged(object sender,
			CatalogPathEventArgs e)
		{
			// no change in path. return;
			if (e.Folder.Path == null || e.Folder.Path.Length == 0)
				return;

			// Remembers this folder for the current category, so UpdateListView reopens it after a
			// category switch, until the root directory changes.
			_absoluteLibraryPaths[(int)_currentCategory] = e.Folder.Path;

            //enable disable dirUp button
            if (this.catListView.IsRoot)
                ultraToolbarsManager1.Tools["DirUp"].SharedProps.Enabled = false;
            else
                ultraToolbarsManager1.Tools["DirUp"].SharedProps.Enabled = true;
            
            if (SystemConfig.IsDwmCompositionEnabled)
				this.Refresh();
		}

		private void catalogListView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			   
			// Assumes every dragged item is a CatalogListViewItem; the cast throws otherwise.
			string path = ((CatalogListViewItem)e.Item).FileName;
			bool isDir = ((CatalogListViewItem)e.Item).IsDir;

			// is dir -> open for editing
			if (isDir)
				return;

			// Uses the unchanged file path as drag data, unlike the producer tree drag, which
			// doubles backslashes.
			if (internalDragDrop)
			{
				this.catListView.DoDragDrop(path,DragDropEffects.All);
			}
			else
			{
				if (this.DragStart != null)
					DragStart(this, new CatalogFileEventArgs(path));
			}

			// obsolete
			this.DoDragDrop(path,DragDropEffects.All);

			return;
		}

		#endregion catalog

        #region producer database

        /// <summary>
        /// Builds the producer catalog.
        /// </summary>
        /// <param name="producerAscending">if set to <c>true</c> [producer ascending].</param>
        /// <param name="categoriesStructured">if set to <c>true</c> [categories structured].</param>
        /// <param name="categoriesAscending">if set to <c>true</c> [categories ascending].</param>
        private void BuildProducerCatalog(bool producerAscending, bool categoriesStructured, bool categoriesAscending)
        {
            // Created on first use and then kept for every later query.
            if (_producerCatalogDataHandler == null)
                _producerCatalogDataHandler =
                    new Brivelin.Catalog.Database.XmlProcessor(GlobalConfig.DatabasePath);

            // Only the first flag that is true is used, in the order producer, structured,
            // ascending. With all three false, nothing is shown after the handler is created.
            if (producerAscending)
            {
                this.producerCatalogTreeView.ClearTree();
                ArrayList productProducerList = _producerCatalogDataHandler.GetProducerAscending();
                // Producers are shown as returned by GetProducerAscending.
                this.producerCatalogTreeView.ShowNodeList(productProducerList, true);
            }
            else if (categoriesStructured)
            {
                this.producerCatalogTreeView.ClearTree();
                // Shows first-level categories; double clicking one in categoryNodeSelected loads
                // its sub-categories.
                ProducerCatalogCategoryManager ch = this.GetCategoryHandler();

                ArrayList ascendingCategoryList =
                        ch.GetBrivelinFirstLevelCategoriesFiltered();

                ArrayList treeCategories =
                        createCategoriesTreeNodes(ascendingCategoryList);
                this.producerCatalogTreeView.ShowNodeList(treeCategories, true);
            }
            else if (categoriesAscending)
            {
                this.producerCatalogTreeView.ClearTree();
                // Shows all supported sub-categories at once instead of first-level entries.
                ProducerCatalogCategoryManager ch = GetCategoryHandler();

                ArrayList ascendingCategoryList =
                    ch.GetAllSupportedBrivelinSubCategories();
                ArrayList treeCategories =
                    createCategoriesTreeNodes(ascendingCategoryList);
                this.producerCatalogTreeView.ShowNodeList(
                    treeCategories, true);
            }
        }

        /// <summary>
        /// Gets the category handler.
        /// </summary>
        /// <returns></returns>
        private ProducerCatalogCategoryManager GetCategoryHandler()
        {
            // Built once from the database path and shared by every category listing.
            if (_producerCatalogCategoryHandler == null)
                _producerCatalogCategoryHandler =
                    new ProducerCatalogCategoryManager(GlobalConfig.DatabasePath);

            return _producerCatalogCategoryHandler;
        }

        /// <summary>
        /// Creates the categories tree nodes.
        /// </summary>
        /// <param name="catList">The cat list.</param>
        /// <returns></returns>
        private static ArrayList createCategoriesTreeNodes(ArrayList catList)
        {
            // A null or empty input returns an empty list, so the tree then shows no nodes.
            ArrayList treeCatArray = new ArrayList();

            if (catList != null && catList.Count > 0)
            {
                foreach (object o in catList)
                {
                    // Every element must be a ProducerCatalogCategory, otherwise the cast throws.
                    ProducerCatalogCategory pcc = (ProducerCatalogCategory)o;

                    CatalogTreeNodeCategory ctn =
                            new CatalogTreeNodeCategory();
                    // Every node is marked CategoryTopLevel, whatever level its data has.
                    // categoryNodeSelected tells the levels apart by the ItemType of the
                    // ProducerCatalogCategory kept in AdvancedDataContainer.
                    ctn.CategoryType =
                            CatalogTreeNodeCategoryType.CategoryTopLevel;
                    ctn.NodeType = CatalogTreeNodeType.Category;
                    ctn.PreviewDescription = pcc.CategoryDescription;
                    ctn.CategoryDBID = pcc.CategoryID;

                    // use it for self reference
                    ctn.AdvancedDataContainer = pcc;
                    // The node keeps the source category in AdvancedDataContainer;
                    // categoryNodeSelected casts it back to read ItemType and CategoryID.
                    treeCatArray.Add(ctn);
                }
            }
            return treeCatArray;
        }

        #endregion producer database

        #region search
        /// <summary>
        /// producer catalog search clicked
        /// </summary>
        private void ProducerCatalogSearchClicked(object sender,
            ProducerCatalogSearchEventArgs e)
        {
            // The product list is emptied before the new result is known.
            this.productViewList.Clear();

            producerCatalogTreeView.Focus();

            // A filter that is not a ProducerCatalogFilterProduct leaves `_filterProduct` null and
            // shows nothing more.
            _filterProduct = e.Filter as ProducerCatalogFilterProduct;
            if (_filterProduct != null)
            {
                // The result is a tree node whose children are the hits; a null result leaves the
                // tree as it was.
                TreeNode hitListResult =
                        _producerCatalogDataHandler.GetHitListForTextSearch(_filterProduct, false);

                if (hitListResult != null)
                {
                    if (hitListResult.Nodes.Count > 0)
                    {
                        this.producerCatalogTreeView.ShowNodeList(hitListResult, true);
                    }
                    else
                    {
                        // With no hits, a new root is built that holds one info node with the "no
                        // entries" text, so the tree shows a single info row instead of staying
                        // empty.
                        CatalogTreeNodeInfo nte = new CatalogTreeNodeInfo();
                        nte.NodeType = CatalogTreeNodeType.Info;
                        nte.PreviewDescription = ResourceHelper.GetString("strNoEntriesAvailableShort");

                        hitListResult = new TreeNode();
                        TreeNode infoNode = hitListResult.Nodes.Add(nte.PreviewDescription);
                        infoNode.Tag = nte;

                        this.producerCatalogTreeView.ShowNodeList(
                            hitListResult, true);
                    }
                }

                // The search-result entry is added to the combo only once, by the first search that
                // runs. Later searches add no further entries.
                if (_valueListSearchResult.Tag == null)
                {
                    _valueListSearchResult.DataValue = "ValueListItem4";
                    _valueListSearchResult.DisplayText = ResourceHelper.GetString("strSearchResult");
                    _valueListSearchResult.Tag = "CategorySearch";
                    _cmbProducerOptions.ValueList.ValueListItems.Add(_valueListSearchResult);
                    _cmbProducerOptions.ValueList.SortStyle = ValueListSortStyle.Ascending;
                }
                // Saved so that choosing the "CategorySearch" combo entry repeats this search.
                _currentFilter = _filterProduct;
            }
        }

        /// <summary>
        /// product catalog search clicked
        /// </summary>
        private void productCatalogSearchClicked(object sender,
            ProducerCatalogSearchEventArgs e)
        {
            // Producer searches do not update `_currentFilter`, so the "CategorySearch" combo
            // entry keeps replaying the last product search.
            producerCatalogTreeView.Focus();
            ProducerCatalogFilter filter = e.Filter;
            if (filter != null)
            {
                // The filter is cast with `as`, so any other filter type reaches
                // GetProducerFiltered as null.
                ArrayList producerHitList =
                    _producerCatalogDataHandler.GetProducerFiltered(
                    filter as ProducerCatalogFilterProducer);
                if (producerHitList != null)
                {
                    if (producerHitList.Count > 0)
                    {
                        this.producerCatalogTreeView.ShowNodeList(producerHitList, true);
                    }
                    else
                    {
                        // With no hits, the tree shows one info node carrying the "no entries"
                        // text.
                        CatalogTreeNodeInfo nte = new CatalogTreeNodeInfo();
                        nte.NodeType = CatalogTreeNodeType.Info;
                        nte.PreviewDescription = ResourceHelper.GetString("strNoEntriesAvailableShort");
                        producerHitList = new ArrayList();
                        producerHitList.Add(nte);
                        this.producerCatalogTreeView.ShowNodeList(
                            producerHitList, true);
                    }
                }
                // Adds the search-result combo entry on the first search of either kind, just as
                // ProducerCatalogSearchClicked does.
                if (_valueListSearchResult.Tag == null)
                {
                    _valueListSearchResult.DataValue = "ValueListItem4";
                    _valueListSearchResult.DisplayText = ResourceHelper.GetString("strSearchResult");
                    _valueListSearchResult.Tag = "CategorySearch";
                    _cmbProducerOptions.ValueList.ValueListItems.Add(_valueListSearchResult);
                    _cmbProducerOptions.ValueList.SortStyle = ValueListSortStyle.Ascending;
                }
            }
        }

        /// <summary>
        /// This is an pseudo event-dispatcher
        /// for manually dispatching the doubleclickevent
        /// that is not available for the catalog treeview
        /// </summary>
        private void productViewList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only double clicks on the producer list itself are handled.
            if (sender != productViewList)
                return;

            CatalogTreeViewEventArgs tre = new CatalogTreeViewEventArgs();

            if (productViewList.SelectedItems[0].Tag == null)
                return;

            // updateTextViewList stores the mirrored tree node in each item's Tag. Forwarding it
            // lets a list double click behave exactly like a double click on that node in the
            // tree.
            TreeNode nd = productViewList.SelectedItems[0].Tag as TreeNode;
            if (nd == null)
                return;

            tre.Node = nd;
            producerCatalogTreeView_TreeNodeDoubleClick(sender, tre);
        }

        /// <summary>
        /// This is an pseudo event-callback
        /// for manually dispatching the SelectionChanged event of the listview.
        /// It changes the category of the catalog according to the
        /// type of the selected product and updates the context menu.
        /// </summary>
        private void productViewList_SelectionChanged(object sender, EventArgs e)
        {

            // Returns null unless the first selected item stands for a product node.
            CatalogTreeNodeProduct node = this.getCurrentProduct();

            if (node != null)
            {
                // Products, textures and materials switch to their catalog category so that the
                // context menu and the dialogs match the selected item. Other types keep the
                // current category.
                switch (node.ProductType)
                {
                    case CyFileType.Product:
                        _currentCategory = CatalogCategoryType.ProductObjects;
                        break;
                    case CyFileType.Texture:
                        _currentCategory = CatalogCategoryType.ProductTextures;
                        break;
                    case CyFileType.Material:
                        _currentCategory = CatalogCategoryType.ProductMaterials;
                        break;
                    default:
                        break;
                }

                OnCurrentFoldersChanged();
            }
        }

        /// <summary>
        /// Onlies used for the dragdrop functionality that should 
        /// be used in an AEC editor
        /// </summary>
        private void productViewList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Each step (list item, tree node, product node) is checked with an `as` cast, and a
            // missing level ends the drag without any effect.
            ListViewItem lvi = e.Item as ListViewItem;

            if (lvi == null)
                return;

            TreeNode nd = lvi.Tag as TreeNode;

            if (nd == null)
                return;

            CatalogTreeNodeProduct node = nd.Tag as CatalogTreeNodeProduct;

            if (node == null)
                return;

            // Sent as stored, without the backslash doubling that
            // producerCatalogTreeView_TreeNodeDrag applies.
            string path = node.AssemblyDrawingPath;

            if (internalDragDrop)
            {
                productViewList.DoDragDrop(path, DragDropEffects.All);
            }
            else
            {
                if (DragStart != null)
                    DragStart(this, new CatalogFileEventArgs(path));
            }

            // obsolete
            DoDragDrop(path, DragDropEffects.All);
        }


        private void addressCatalogSearchClicked(object sender,
            AddressCatalogSearchEventArgs e)
        {
            // A new AddressDataHandler is created per search, and the filtered hits replace the
            // whole list.
            AddressDataHandler adh = new AddressDataHandler();

            List<AddressData> hitList = adh.ReadFilteredAddressData(e.Filter);
            this.addressDataInfo.FillList(hitList);

            // Stored so that the next AddressSearchForm starts from this filter.
            this._currentFilterAddress = e.Filter;

            // Lets the user return from the filtered hits to the full list.
            this.ultraToolbarsManager1.Tools["ShowAllAddresses"].SharedProps.Enabled = true;
        }

        #endregion search

        /// <summary>
        /// Forwards changed image data of a texture to the visible list view.
        /// </summary>
        private void OnTextureImageDataChanged(object sender, ImageDataEventArgs e)
        {
            // The catalog list takes precedence. The producer list is updated only when the
            // catalog list is hidden, and in both cases catListView's method is called with the
            // target list as its first argument.
            if (catListView.Visible)
            {
                catListView.OnImageDataChanged(catListView, e.FilePath, e.ImageData);
                return;
            }
            if (productViewList.Visible)
                catListView.OnImageDataChanged(productViewList, e.FilePath, e.ImageData);
        }

        #region context menu handler

        /// <summary>
        /// Handles the Popup event of the contextMenuCatalog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void contextMenuCatalog_Popup(object sender, EventArgs e)
        {
            // The menu is rebuilt on every popup. It gets only a folder-properties entry when a
            // folder is selected, and is empty for files or when nothing is selected.
            if (object.ReferenceEquals(sender, _catalogContextMenu))
            {
                _catalogContextMenu.MenuItems.Clear();

                if (this.IsContextMenuItemDirType())
                    _catalogContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuFolderProps"),
                                                      new System.EventHandler(catalogContextMenuFolderProps_Click));
                
            }
        }

        /// <summary>
        /// Handles the Popup event of the contextMenuObject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void contextMenuObject_Popup(object sender, EventArgs e)
        {
            if (object.ReferenceEquals(sender, _objectContextMenu))
            {
                _objectContextMenu.MenuItems.Clear();
                // A selected file gets the chunk, snap and properties entries. A selected folder
                // gets only folder properties. With no selection, or a non-product item in the
                // database view, the menu stays empty.
                if (this.IsContextMenuItemFileType())
                {
                    _objectContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuObjectChunkEdit"),
                                                     new System.EventHandler(
                                                     objectContextMenuChunkEdit_Click));
                    _objectContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuObjectSnapEdit"),
                                                     new System.EventHandler(
                                                     objectContextMenuSnapEdit_Click));
                    _objectContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuObjectProps"),
                                                     new System.EventHandler(objectContextMenuProps_Click));
                }
                else if (this.IsContextMenuItemDirType())
                {
                    _objectContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuFolderProps"),
                                                     new System.EventHandler(catalogContextMenuFolderProps_Click));
                }
            }
        }

        /// <summary>
        /// Handles the Popup event of the contextMenuTexture control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void contextMenuTexture_Popup(object sender, EventArgs e)
        {
            if (object.ReferenceEquals(sender, _textureContextMenu))
            {
                _textureContextMenu.MenuItems.Clear();
                // A selected texture file gets the size-assign entry, and a folder gets folder
                // properties.
                if (this.IsContextMenuItemFileType())
                {
                    _textureContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuTextureSizeAssign"),
                                                      new System.EventHandler(
                                                          textureContextMenuSizeAssign_Click));
                }
                else if (this.IsContextMenuItemDirType())
                {
                    _textureContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuFolderProps"),
                                                      new System.EventHandler(catalogContextMenuFolderProps_Click));
                }
            }
        }

        /// <summary>
        /// Handles the Popup event of the contextMenuMaterial control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void contextMenuMaterial_Popup(object sender, EventArgs e)
        {
            if (object.ReferenceEquals(sender, _materialContextMenu))
            {
                _materialContextMenu.MenuItems.Clear();
                // A selected material file gets the properties entry, which opens the same dialog
                // path as a double click.
                if (this.IsContextMenuItemFileType())
                {
                    _materialContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuMaterialProps"),
                                                       new System.EventHandler(
                                                           materialContextMenuProps_Click));
                }
                else if (this.IsContextMenuItemDirType())
                {
                    _materialContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuFolderProps"),
                                                       new System.EventHandler(catalogContextMenuFolderProps_Click));
                }
            }
        }

        /// <summary>
        /// Handles the Popup event of the contextMenuSymbol control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void contextMenuSymbol_Popup(object sender, EventArgs e)
        {
            if (object.ReferenceEquals(sender, _symbolContextMenu))
            {
                _symbolContextMenu.MenuItems.Clear();
                // A selected file gets a chunk-edit entry that opens SymbolChunkEditDialog instead
                // of ChunkEditDialog.
                if (this.IsContextMenuItemFileType())
                {
                    _symbolContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuObjectChunkEdit"),
                                                     new System.EventHandler(
                                                     symbolContextMenuChunkEdit_Click));
                }
                else if (this.IsContextMenuItemDirType())
                {
                    _symbolContextMenu.MenuItems.Add(ResourceHelper.GetString("strMenuFolderProps"),
                                                     new System.EventHandler(catalogContextMenuFolderProps_Click));
                }
            }
        }

        /// <summary>
        /// chunkEditorexecute
        /// </summary>
        private void objectContextMenuChunkEdit_Click(object sender,
            EventArgs e)
        {
            // An empty path means there is no usable file selection: a folder, nothing selected,
            // or no product in the database view.
            string ifn = this.getFilePathFromCatalog();
            if (ifn.Length == 0)
                return;
            ChunkEditDialog ch = new ChunkEditDialog(ifn);
            // Shown modally with this control as owner.
            ch.ShowDialog(this);
        }

        /// <summary>
        /// symbol chunk editorexecute
        /// </summary>
        private void symbolContextMenuChunkEdit_Click(object sender,
            EventArgs e)
        {
            string ifn = this.getFilePathFromCatalog();
            if (ifn.Length == 0)
                return;
            SymbolChunkEditDialog ch = new SymbolChunkEditDialog(ifn);
            ch.ShowDialog(this);
        }

        /// <summary>
        /// Snap editorexecute
        /// </summary>
        private void objectContextMenuSnapEdit_Click(object sender,
            EventArgs e)
        {
            // Same selection rule as chunk editing; an empty path opens no dialog.
            string ifn = this.getFilePathFromCatalog();
            if (ifn.Length == 0)
                return;
            SnapEditDialog ch = new SnapEditDialog(ifn);
            ch.ShowDialog(this);
        }

        /// <summary>
        /// objectpropertiesexecute
        /// </summary>
        private void objectContextMenuProps_Click(object sender, EventArgs e)
        {
            // Opens the same dialog a double click would.
            this.showPropertiesDialog();
        }

        /// <summary>
        /// texture size assignmentexecute
        /// </summary>
        private void textureContextMenuSizeAssign_Click(object sender,
            EventArgs e)
        {
            // The path is taken from whichever view is both active and visible. In the catalog it
            // is the first selected non-folder item; in the database view it is the selected
            // product's drawing path.
            string ifn = null;


            // Is the active Window the catalog??
            if (_activeCategory == ActiveCategory.Catalog && catListView.Visible)
            {
                if (catListView.SelectedItems.Count == 0)
                    return;
                CatalogListViewItem clv =
                    (CatalogListViewItem)catListView.SelectedItems[0];
                if (clv.IsDir)
                    return;
                ifn = clv.FileName;
            }
            // Is the active Window the producer catalog??
            else if (_activeCategory == ActiveCategory.DataBase && productViewList.Visible)
            {
                if (productViewList.SelectedItems.Count == 0)
                    return;
                TreeNode nav = productViewList.SelectedItems[0].Tag as TreeNode;
                if (nav != null)
                {
                    CatalogTreeNodeProduct ctProduct =
                        nav.Tag as CatalogTreeNodeProduct;

                    if (ctProduct != null)
                        ifn = ctProduct.AssemblyDrawingPath;
                }
            }

            // The file must exist on disk before any image data is read.
            if (!String.IsNullOrEmpty(ifn) && File.Exists(ifn))
            {
                ImageData iData = null;
                // Is the active Window the catalog??
                if (_activeCategory == ActiveCategory.Catalog && catListView.Visible)
                {
                    // The catalog takes the list's current image data for the file. The database
                    // view reads the file directly at 1441.
                    iData = catListView.GetCurrentImageData(catListView, ifn);
                }
                // Is the active Window the producer catalog??
                else if (_activeCategory == ActiveCategory.DataBase && productViewList.Visible)
                {
                    iData = ImageData.ReadImageData(ifn, true);
                }
                if (iData == null)
                    return;

                // Width and height are passed as the first and second format arguments of the
                // resource message.
                string mstr = String.Format(ResourceHelper.GetString("msgTextureSizeAssign"), iData.Width,
                                            iData.Height);
                DialogResult result = MessageBox.Show(mstr,
                                                      ResourceHelper.GetString("strMenuTextureSizeAssign"),
                                                      MessageBoxButtons.OKCancel,
                                                      MessageBoxIcon.Asterisk);
                // Only OK applies the size, through the list whose view is active, again checking
                // the same view condition.
                if (result == DialogResult.OK)
                {
                    // Is the active Window the catalog??
                    if (_activeCategory == ActiveCategory.Catalog && catListView.Visible)
                    {
                        catListView.OnImageDataAssign(catListView, ifn, iData);
                    }
                        // Is the active Window the producer catalog??
                    else if (_activeCategory == ActiveCategory.DataBase && productViewList.Visible)
                    {
                        catListView.OnImageDataAssign(productViewList, ifn, iData);
                    }
                }
            }
        }

        /// <summary>
        /// material info propertiesof
        /// </summary>
        private void materialContextMenuProps_Click(object sender,
            EventArgs e)
        {
            this.showPropertiesDialog();
        }

        /// <summary>
        /// folder info propertiesof
        /// </summary>
        private void catalogContextMenuFolderProps_Click(object sender,
            EventArgs e)
        {
            // The dialog opens even without a folder. Folder is set only when a folder is selected
            // outside the database view, and OK reloads the catalog list.
            EditFolderDialog ifp = new EditFolderDialog();
            if (_activeCategory != ActiveCategory.DataBase && catListView.SelectedItems.Count > 0)
            {
                CatalogListViewItem clv =
                    (CatalogListViewItem)catListView.SelectedItems[0];
                if (clv.IsDir)
                    ifp.Folder = clv.FileName;
            }
            if (ifp.ShowDialog(CyApplication.MDIWindow) == DialogResult.OK)
                catListView.UpdateListView();
        }


        #endregion context menu handler

        /// <summary>
        /// This is a helper function deciding what to do after a product has been found
        /// and we want to open the related file
        /// </summary>
        /// <param name="productItem"></param>
        private void tryOpenProductListViewItem(CatalogTreeNodeProduct productItem)
        {
            // Chooses the dialog by the node's ProductType: products, textures, materials and 2D
            // graphics each get their own dialog, and any other type opens nothing.
            if (productItem.ProductType == CyFileType.Product)
            {

                // OK in the object dialog reloads the catalog list.
                InfoObject iobj = new InfoObject(productItem.AssemblyDrawingPath, String.Empty);
                if (iobj.ShowDialog() == DialogResult.OK)
                    catListView.UpdateListView();
                return;
            }
            if (productItem.ProductType == CyFileType.Texture)
            {
                // Image data comes from the producer list's images, and a change made in the
                // dialog is forwarded to the visible list through OnTextureImageDataChanged.
                InfoTexture iTex = new InfoTexture(productItem.AssemblyDrawingPath, productItem, catListView.GetCurrentImageData(productViewList, productItem.AssemblyDrawingPath));
                iTex.ImageDataChanged += new ImageDataEventHandler(OnTextureImageDataChanged);
                iTex.ShowDialog();
                return;
            }
            if (productItem.ProductType == CyFileType.Material)
            {
                // The material dialog is owned by the main window; OK reloads the catalog list.
                MaterialHandler mw = new MaterialHandler(productItem.AssemblyDrawingPath);
                if (mw.ShowDialog(CyApplication.MDIWindow, DialogCreateFlags.AllOverride) == DialogResult.OK)
                    catListView.UpdateListView();
                return;
            }

            if (productItem.ProductType == CyFileType.Graphics2D)
            {
                InfoSymbol sobj = new InfoSymbol(productItem.AssemblyDrawingPath, String.Empty);
                sobj.ShowDialog();
                return;
            }
            return;
        }

        /// <summary>
        /// This is a helper function deciding what to do after an ordinary file
        /// has been found in the filesystem and we want to open the related file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="description"></param>
        private void tryOpenProductByFileName(string filename, string description)
        {
            // Same dispatch as tryOpenProductListViewItem, but the type comes from the file name
            // and the caller's description is passed into the dialogs.
            CyFileType type = IOManager.GetTypeOfFile(filename);
            if (type == CyFileType.Product)
            {
                InfoObject iobj = new InfoObject(filename, description);
                if (iobj.ShowDialog() == DialogResult.OK)
                    catListView.UpdateListView();
                return;
            }
            if (type == CyFileType.Texture)
            {
                // Image data is taken from the catalog list for this file, and changes are
                // forwarded to the visible list.
                InfoTexture iTex = new InfoTexture(filename, description, catListView.GetCurrentImageData(catListView, filename));
                iTex.ImageDataChanged += new ImageDataEventHandler(OnTextureImageDataChanged);
                iTex.ShowDialog();
                return;
            }
            if (type == CyFileType.Material)
            {
                MaterialHandler mw = new MaterialHandler(filename);
                // This material dialog is owned by the grandparent container instead of the main
                // window.
                if (mw.ShowDialog(this.Parent.Parent, DialogCreateFlags.AllOverride) == DialogResult.OK)
                    catListView.UpdateListView();
                return;
            }
            if (type == CyFileType.Graphics2D)
            {
                InfoSymbol sobj = new InfoSymbol(filename, description);
                sobj.ShowDialog();
                return;
            }
        }
        /// <summary>
        /// Shows the producer information.
        /// </summary>
        /// <param name="productItem">The product item.</param>
        private void ShowProducerInformation(CatalogTreeNodeInfo productItem)
        {
            // Acts only when the node has an info file and an AdvancedDataContainer;
            // producerNodeSelected fills the latter with the producer's description.
            string indexFile = this._indexFile;

            if (productItem.InfoFile.Length > 0)
            {
                // Unzip stuff.
                if (productItem.AdvancedDataContainer != null)
                {
                    ProducerCatalogZipFileHandler upzip = new ProducerCatalogZipFileHandler();
                    upzip.FullZipFileName = productItem.InfoFile;
                    // The archive is unpacked into TempDataPath\Unzip\<container text>. Example: a
                    // container text of "Doors" gives ...\Unzip\Doors, and the page opened is
                    // ...\Unzip\Doors\index.htm.
                    upzip.TargetDir = Path.Combine(
                        Path.Combine(GlobalConfig.TempDataPath, "Unzip"),
                        productItem.AdvancedDataContainer.ToString());

                    if (upzip.UnzipZipFile())
                    {
                        // everything will run fine if there is a file index.htm in
                        // this zipped archive file
                        string sfn = Path.Combine(upzip.TargetDir, indexFile);
                        try
                        {
                            // Opens the page with the program the shell associates with it;
                            // nothing is opened if unzipping fails.
                            Process.Start(sfn);
                        }
                        catch (System.ComponentModel.Win32Exception exc)
                        {
                            // Win32 errors with this one error code are also logged; every Win32
                            // error is shown in a message box.
                            if (exc.ErrorCode == -2147467259)
                            {
                                Logging.Log(this, "ShowProducerInformation", exc.Message, LoggingType.Error);
                            }
                            MessageBox.Show(exc.Message);
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.Message);
                            Logging.Log(this, "ShowProducerInformation", exc.Message, LoggingType.Error);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// This function is called every time a producer node is selected in the
        /// producer database
        /// </summary>
        /// <param name="producerNodeInfo"></param>
        /// <param name="realProducerNode"></param>
        private void producerNodeSelected(CatalogTreeNodeProducerInfo producerNodeInfo,
                                                TreeNode realProducerNode)
        {
            // Created on first use, as in BuildProducerCatalog.
            if (this._producerCatalogDataHandler == null)
                this._producerCatalogDataHandler =
                    new Brivelin.Catalog.Database.XmlProcessor(GlobalConfig.DatabasePath);

            // getCategoriesForProducer
            ArrayList categoryList = this._producerCatalogDataHandler.GetItemsForProducer(
                                                producerNodeInfo,
                                                this._filterProduct);

            // For non-text-phrase filters, two entries are put in front. Presentation info goes to
            // index 0 first, then producer data is inserted before it, so the final order is
            // producer data, presentation, then the items.
            if (_filterProduct.Type != CatalogFilterEnum.Textphrase)
            {
                if (producerNodeInfo.PathToHTMLInfo.Length > 0)
                {
                    CatalogTreeNodeInfo ctnInf = new CatalogTreeNodeInfo();
                    ctnInf.InfoFile = producerNodeInfo.PathToHTMLInfo;
                    ctnInf.PreviewDescription = ResourceHelper.GetString("strPresentation");
                    ctnInf.AdvancedDataContainer =
                        producerNodeInfo.PreviewDescription;
                    categoryList.Insert(0, ctnInf);
                }
                categoryList.Insert(0,
                    this._producerCatalogDataHandler.GetProducerData(
                    producerNodeInfo.RootDirectory));
            }

            // Attaches the entries under the double-clicked node, then mirrors that node's
            // children into the product list.
            this.producerCatalogTreeView.ShowNodeListForParentNode(
                categoryList, realProducerNode, false);

            this.updateTextViewList(realProducerNode.Nodes);
        }

        private void updateTextViewList(TreeNodeCollection actualNodes)
        {
            // Clears the items, then trims both image lists back to one image per
            // ProducerCatImageIndex value. Example: with five such values and eight images,
            // indices 7, 6 and 5 are removed, dropping the previews of the last fill.
            this.productViewList.Clear();
            while (this.productViewList.LargeImageList.Images.Count >
                Enum.GetValues(typeof(ProducerCatImageIndex)).Length)
            {
                this.productViewList.LargeImageList.Images.RemoveAt(
                    this.productViewList.LargeImageList.Images.Count - 1);
            }
            while (this.productViewList.SmallImageList.Images.Count >
                Enum.GetValues(typeof(ProducerCatImageIndex)).Length)
            {
                this.productViewList.SmallImageList.Images.RemoveAt(
                    this.productViewList.SmallImageList.Images.Count - 1);
            }

            // Only children whose Tag is a CatalogTreeNode become items. Each item keeps the tree
            // node in its Tag for double click, drag and selection lookups.
            for (int i = 0; i < actualNodes.Count; i++)
            {
                CatalogTreeNode node = actualNodes[i].Tag as CatalogTreeNode;
                if (node != null)
                {
                    ListViewItem li = new ListViewItem();
                    li.Text = node.PreviewDescription;
                    li.Tag = actualNodes[i];

                    // The type checks run one after another, so when a node matches several of
                    // them, the last matching check sets the icon.
                    if (node is CatalogTreeNodeCategory)
                        li.ImageIndex = (int)ProducerCatImageIndex.Category24;

                    if (node is CatalogTreeNodeProducer)
                        li.ImageIndex = (int)ProducerCatImageIndex.Info24;

                    if (node is CatalogTreeNodeProduct)
                    {
                        li.ImageIndex = (int)ProducerCatImageIndex.Product24;

                        // The loader is found by the drawing path's extension. When it can supply
                        // a preview image, that image is appended to both lists so that one index
                        // fits either size, and the item uses the last index.
                        ILoader l =
                            IOManager.FindLoaderByExtension(
                            (node as CatalogTreeNodeProduct).AssemblyDrawingPath);
                        ILoaderPreviewProvider provider = l as ILoaderPreviewProvider;
                        if (provider != null)
                        {
                            PreviewInfo pi =
                                provider.CreatePreviewInfo(
                                    (node as CatalogTreeNodeProduct).AssemblyDrawingPath);
                            if ((pi != null) && (pi.Image != null))
                            {
                                this.productViewList.LargeImageList.Images.Add(pi.Image);
                                this.productViewList.SmallImageList.Images.Add(pi.Image);
                                li.ImageIndex = this.productViewList.LargeImageList.Images.Count - 1;
                            }
                            else
                            {
                                li.ImageIndex = (int)ProducerCatImageIndex.Product24;
                            }
                        }

                    }
                    if (node is CatalogTreeNodeInfo)
                        li.ImageIndex = (int)ProducerCatImageIndex.Inet24;

                    if (node is CatalogTreeNodeProducerInfo)
                        li.ImageIndex = (int)ProducerCatImageIndex.Company24;

                    this.productViewList.Items.Add(li);
                }
            }
        }

        /// <summary>
        /// This function is called every time a category node is selected in the
        /// producer database
        /// </summary>
        /// <param name="categoryNodex"></param>
        /// <param name="realNode"></param>
        private void categoryNodeSelected(CatalogTreeNodeCategory categoryNodex,
                                                TreeNode realNode)
        {
            // Created on first use, as in BuildProducerCatalog.
            if (this._producerCatalogDataHandler == null)
                this._producerCatalogDataHandler =
                    new Brivelin.Catalog.Database.XmlProcessor(GlobalConfig.DatabasePath);

            // getCategoriesForProducer
            if (categoryNodex.CategoryType == CatalogTreeNodeCategoryType.CategoryTopLevel)
            {
                // AdvancedDataContainer must hold a ProducerCatalogCategory; the cast throws
                // otherwise.
                ProducerCatalogCategory pcc =
                    (ProducerCatalogCategory)categoryNodex.AdvancedDataContainer;

                if (pcc.ItemType == CategoryItemType.TopLevel)
                {

                    ProducerCatalogCategoryManager pth = this.GetCategoryHandler();
                    ArrayList pthLi = pth.GetAllBrivelinSubCategoriesFiltered(pcc.CategoryID);
                    ArrayList ctns = createCategoriesTreeNodes(pthLi);
                    this.producerCatalogTreeView.ShowNodeListForParentNode(
                                                ctns, realNode, true);
                }

                else if (pcc.ItemType == CategoryItemType.Sublevel)
                {
                    // Narrows later producer expansions to this category by writing its ID into
                    // the shared filter.
                    if (_filterProduct != null)
                        _filterProduct.ID = pcc.CategoryID;

                    ArrayList categoryList =
                        this._producerCatalogDataHandler.GetProducerForBrivelinCategory(
                        pcc.CategoryID, null);

                    this.producerCatalogTreeView.ShowNodeListForParentNode(
                        categoryList, realNode, true);
                }
            }
            else if (categoryNodex.CategoryType == CatalogTreeNodeCategoryType.SublevelCategory)
            {
                // Items under a sub-level category node are read with the active filter and
                // attached below it, and the node is then selected.
                ArrayList categoryList =
                    this._producerCatalogDataHandler.GetItemsForCategory(
                    categoryNodex, this._filterProduct);

                this.producerCatalogTreeView.ShowNodeListForParentNode(
                    categoryList, realNode, true);

                this.producerCatalogTreeView.SelectedNode = realNode;

            }
            // The list always mirrors the children of the node just expanded.
            this.updateTextViewList(realNode.Nodes);
        }


        /// <summary>
        /// This function is called every time a product node is selected in the
        /// producer database
        /// </summary>
        /// <param name="productNode"></param>
        /// <param name="realProducerNode"></param>
        private void productNodeSelected(CatalogTreeNodeProduct productNode,
                                            TreeNode realProducerNode)
        {
            if (this._producerCatalogDataHandler == null)
                this._producerCatalogDataHandler =
                    new Brivelin.Catalog.Database.XmlProcessor(GlobalConfig.DatabasePath);

            // getCategoriesForProducer
            ArrayList productList =
                    this._producerCatalogDataHandler.GetItemsForProduct(
                                                    productNode,
                                                    this._filterProduct);
            // A product with sub-items expands in the tree. A leaf product raises FileExecuted and
            // opens the dialog for its ProductType.
            if (productList.Count > 0)
            {
                this.producerCatalogTreeView.ShowNodeListForParentNode(
                    productList, realProducerNode, true);

            }
            else
            {
                if (FileExecuted != null)
                    FileExecuted(this, new CatalogFileEventArgs(productNode.AssemblyDrawingPath));

                tryOpenProductListViewItem(productNode);
            }
        }


        /// <summary>
        /// This function is called every time an info node is selected in the
        /// producer database
        /// </summary>
        /// <param name="infoNode"></param>
        /// <param name="realProducerNode"></param>
        private void infoNodeSelected(CatalogTreeNodeInfo infoNode,
                                        TreeNode realProducerNode)
        {
            // Info nodes open their unzipped producer information page.
            if (infoNode != null)
            {
                this.ShowProducerInformation(infoNode);
            }
        }


        /// <summary>
        /// Handles the TreeNodeDoubleClick event of the producerCatalogTreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Brivelin.CyGUI.Controls.CatalogTreeView.CatalogTreeViewEventArgs"/> instance containing the event data.</param>
        private void producerCatalogTreeView_TreeNodeDoubleClick(object sender,
            CatalogTreeViewEventArgs e)
        {
            // Also reached from productViewList_MouseDoubleClick. The node's Tag must be a
            // CatalogTreeNode, and each branch casts to the class matching NodeType.
            if (e == null)
                return;

            TreeNode realNode = e.Node;

            CatalogTreeNode actualNode = (CatalogTreeNode)realNode.Tag;

            if (actualNode.NodeType == CatalogTreeNodeType.ProducerInfo)
            {
                this.producerNodeSelected(
                    (CatalogTreeNodeProducerInfo)actualNode, realNode);
            }
            else if (actualNode.NodeType == CatalogTreeNodeType.Category)
            {
                this.categoryNodeSelected(
                    (CatalogTreeNodeCategory)actualNode, realNode);
            }
            else if (actualNode.NodeType == CatalogTreeNodeType.Product)
            {
                this.productNodeSelected(
                    (CatalogTreeNodeProduct)actualNode, realNode);
            }
            else if (actualNode.NodeType == CatalogTreeNodeType.Info)
            {
                this.infoNodeSelected(
                   (CatalogTreeNodeInfo)actualNode, realNode);
            }
            else if (actualNode.NodeType == CatalogTreeNodeType.Producer)
            {
                // Producer nodes open the producer info form instead of expanding; any node type
                // not listed here is ignored.
                this.showPropertiesDialog((CatalogTreeNodeProducer)actualNode, realNode);
            }
        }

        /// <summary>
        /// Handles the TreeNodeDrag event of the producerCatalogTreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ItemDragEventArgs"/> instance containing the event data.</param>
        private void producerCatalogTreeView_TreeNodeDrag(object sender,
            ItemDragEventArgs e)
        {
            // Only product nodes start a drag; any other node type ends here.
            TreeNode trel = (TreeNode)e.Item;
            CatalogTreeNode catNode = (CatalogTreeNode)trel.Tag;

            if (catNode.NodeType == CatalogTreeNodeType.Product)
            {
                if (internalDragDrop)
                {
                    // Backslashes are doubled before the path is handed over. Example: "C:\a\b" is
                    // sent as "C:\\a\\b", both as drag data and in the DragStart argument.
                    this.producerCatalogTreeView.DoDragDrop(
                        ((CatalogTreeNodeProduct)catNode).AssemblyDrawingPath.Replace(
                        @"\", @"\\"), DragDropEffects.All);
                }
                else
                {
                    if (this.DragStart != null)
                        this.DragStart(this, new CatalogFileEventArgs(
                            ((CatalogTreeNodeProduct)catNode).AssemblyDrawingPath.Replace(
                            @"\", @"\\")));
                }

                // obsolete
                this.DoDragDrop(
                    ((CatalogTreeNodeProduct)catNode).AssemblyDrawingPath.Replace(
                    @"\", @"\\"), DragDropEffects.All);
            }
        }

        /// <summary>
        /// Shows the information form of a producer and saves
        /// the producer data if it was changed.
        /// </summary>
        /// <param name="producerNode"></param>
        /// <param name="realProducerNode"></param>
        private void showPropertiesDialog(CatalogTreeNodeProducer producerNode,
                                                TreeNode realProducerNode)
        {
            // Shown modally; producer data is written back only when the form reports a change.
            ProducerInfoForm producerFormInfo = new ProducerInfoForm(producerNode);
            producerFormInfo.ShowDialog(this);
            if (producerFormInfo.DataChanged)
                this._producerCatalogDataHandler.SaveProducerData(producerNode);
        }

        /// <summary>
        /// Shows the properties of the selected file of the catalog or
        /// of the selected product of the producer database.
        /// </summary>
        private void showPropertiesDialog()
        {
            // Outside the database view, a selected file raises FileExecuted and opens the dialog
            // for its file type.
            if (_activeCategory != ActiveCategory.DataBase)
            {
                if (catListView.SelectedItems.Count == 0)
                    return;
                CatalogListViewItem clv =
                    (CatalogListViewItem)catListView.SelectedItems[0];
                if (clv.IsDir)
                    return;

                if (FileExecuted != null)
                    FileExecuted(this, new CatalogFileEventArgs(clv.FileName));

                tryOpenProductByFileName(clv.FileName, clv.Text);
                return;
            }

            // In the database view, the selected product's drawing path is opened by its file
            // type, and FileExecuted is not raised.
            if (productViewList.SelectedItems.Count == 0)
                return;

            ListViewItem lvi = productViewList.SelectedItems[0];
            TreeNode nd = lvi.Tag as TreeNode;
            if (nd != null)
            {
                CatalogTreeNodeProduct producerNode = nd.Tag as CatalogTreeNodeProduct;
                if (producerNode != null)
                    tryOpenProductByFileName(producerNode.AssemblyDrawingPath, producerNode.PreviewDescription);
            }
        }

        /// <summary>
        /// Assigns the context menu matching the current category.
        /// </summary>
        private void OnCurrentFoldersChanged()
        {
            // Assigns the control's context menu. AEC chooses by whether the list's current filter
            // includes ".cyg", and any category without a case here gets the plain catalog menu.
            switch (_currentCategory)
            {
                case CatalogCategoryType.ProductObjects:
                    ContextMenu = _objectContextMenu;
                    return;
                case CatalogCategoryType.ProductAec:
                    if (this.catListView.FilterList.IncludesExtension(@".cyg"))
                    {
                        ContextMenu = _objectContextMenu;
                        return;
                    }
                    ContextMenu = _catalogContextMenu;
                    return;
                case CatalogCategoryType.ProductMaterials:
                    ContextMenu = _materialContextMenu;
                    return;
                case CatalogCategoryType.ProductTextures:
                    ContextMenu = _textureContextMenu;
                    return;
                case CatalogCategoryType.Product2D:
                    ContextMenu = _symbolContextMenu;
                    return;
                default:
                    ContextMenu = _catalogContextMenu;
                    return;
            }
        }


        private void SetActiveToolbar()
        {
            // Guards ToolClick for the whole update; it is cleared at the end of this method.
            _disableClickEvent = true;
            // update toolbar states according to flags
            if (FlagSet.AnyFlagsSet(_toolbarFlags, CatalogToolbarFlags.NoAEC) || _activeCategory != ActiveCategory.Catalog)
                ultraToolbarsManager1.Tools["AECElements"].SharedProps.Visible
                                                        = false;
            else
                ultraToolbarsManager1.Tools["AECElements"].SharedProps.Visible
                                                        = true;

            if (FlagSet.AnyFlagsSet(_toolbarFlags, CatalogToolbarFlags.NoObjects) || _activeCategory != ActiveCategory.Catalog)
                ultraToolbarsManager1.Tools["Objects"].SharedProps.Visible
                                                        = false;
            else
                ultraToolbarsManager1.Tools["Objects"].SharedProps.Visible
                                                        = true;

            if (FlagSet.AnyFlagsSet(_toolbarFlags, CatalogToolbarFlags.NoTextures) || _activeCategory != ActiveCategory.Catalog)
                ultraToolbarsManager1.Tools["Textures"].SharedProps.Visible
                                                        = false;
            else
                ultraToolbarsManager1.Tools["Textures"].SharedProps.Visible
                                                        = true;

            if (FlagSet.AnyFlagsSet(_toolbarFlags, CatalogToolbarFlags.NoMaterials) || _activeCategory != ActiveCategory.Catalog)
                ultraToolbarsManager1.Tools["Materials"].SharedProps.Visible
                                                        = false;
            else
                ultraToolbarsManager1.Tools["Materials"].SharedProps.Visible
                                                        = true;

            if (FlagSet.AnyFlagsSet(_toolbarFlags, CatalogToolbarFlags.NoGraphics2D) || _activeCategory != ActiveCategory.Catalog)
                ultraToolbarsManager1.Tools["Graphics2D"].SharedProps.Visible
                                                        = false;
            else
                ultraToolbarsManager1.Tools["Graphics2D"].SharedProps.Visible
                                                        = true;



            // The producer and address tools also need the database folder to exist; if it does
            // not, both are hidden whatever the flags say.
            if (FlagSet.AnyFlagsSet(_toolbarFlags, CatalogToolbarFlags.NoProducer) ||
                !Directory.Exists(GlobalConfig.DatabasePath))
                ultraToolbarsManager1.Tools["ShowProducer"].SharedProps.Visible
                                                        = false;
            else
                ultraToolbarsManager1.Tools["ShowProducer"].SharedProps.Visible
                                                        = true;

            if (FlagSet.AnyFlagsSet(_toolbarFlags, CatalogToolbarFlags.NoArchitects) ||
                !Directory.Exists(GlobalConfig.DatabasePath))
                ultraToolbarsManager1.Tools["Architects"].SharedProps.Visible
                                                        = false;
            else
                ultraToolbarsManager1.Tools["Architects"].SharedProps.Visible
                                                        = true;


            // The "Catalog" tool is hidden when neither other view can be reached; this method
            // only ever hides it and never shows it again.
            if (!ultraToolbarsManager1.Tools["Architects"].SharedProps.Visible
                && !ultraToolbarsManager1.Tools["ShowProducer"].SharedProps.Visible)
                ultraToolbarsManager1.Tools["Catalog"].SharedProps.Visible
                                                        = false;

            ((StateButtonTool)ultraToolbarsManager1.Tools["Catalog"]).Checked =
                _activeCategory == ActiveCategory.Catalog;
            ((StateButtonTool)ultraToolbarsManager1.Tools["ShowProducer"]).Checked =
                _activeCategory == ActiveCategory.DataBase;
            ((StateButtonTool)ultraToolbarsManager1.Tools["Architects"]).Checked =
                _activeCategory == ActiveCategory.Addresses;

            // Icon size and import are available only in the catalog view, and import only for a
            // category ImportCatalogFile handles. Import is unchecked each time so that it acts
            // like a push button.
            ultraToolbarsManager1.Tools["smallIcons"].SharedProps.Enabled =
                _activeCategory == ActiveCategory.Catalog;
            ultraToolbarsManager1.Tools["openFile"].SharedProps.Enabled =
                        (_activeCategory == ActiveCategory.Catalog &&
                        this.AssertImportableResourceExists());
            ((StateButtonTool)ultraToolbarsManager1.Tools["openFile"]).Checked = false;
            // Producer search tools appear only in the database view, and address tools only in
            // the address view.
            ultraToolbarsManager1.Tools["cmbProducerOptions"].SharedProps.Visible = _activeCategory == ActiveCategory.DataBase;
            ultraToolbarsManager1.Tools["btnStartProducerSearch"].SharedProps.Visible = _activeCategory == ActiveCategory.DataBase;
            ultraToolbarsManager1.Tools["btnSearchProducer"].SharedProps.Visible = _activeCategory == ActiveCategory.DataBase;
            ultraToolbarsManager1.Tools["SearchPlaner"].SharedProps.Visible =
                        _activeCategory == ActiveCategory.Addresses;
            ultraToolbarsManager1.Tools["ShowAllAddresses"].SharedProps.Visible =
                _activeCategory == ActiveCategory.Addresses;
            ultraToolbarsManager1.Tools["SortAddresses"].SharedProps.Visible =                
                _activeCategory == ActiveCategory.Addresses;

            _disableClickEvent = false;
        }

        private void ImportCatalogFile()
        {
            // Objects and AEC import products, and 2D graphics import Graphics2D files. Every
            // other category stays Unknown, and no dialog opens.
            CyFileType fileType = CyFileType.Unknown;
            switch (_currentCategory)
            {
                case CatalogCategoryType.ProductObjects:
                case CatalogCategoryType.ProductAec:
                    fileType = CyFileType.Product;
                    break;
                case CatalogCategoryType.Product2D:
                    fileType = CyFileType.Graphics2D;
                    break;
                case CatalogCategoryType.ProductSymbol:
                    break;
            }
            switch (fileType)
            {
                case CyFileType.Product:
                case CyFileType.Graphics2D:
                    // Get filename from user
                    CyOpenFileDialog dlg = new CyOpenFileDialog(fileType, IOManager.IORegistry[fileType].Loaders);

                    if ((dlg.ShowDialog(this) == DialogResult.OK))
                    {
                        // The chosen file is passed to an insertion tool only when the active view
                        // is an IViewMapGeo; otherwise the selection is dropped.
                        IViewMapGeo cView = CyApplication.ActiveViewMap as IViewMapGeo;
                        if (cView != null)
                            cView.StartInsertionTool(dlg.ChosenFile, IOManager.GetTypeOfFile(dlg.ChosenFile), 0);
                    }
                    break;
            }
        }

        private bool AssertImportableResourceExists()
        {
            // Must name the same categories that ImportCatalogFile maps to a file type, or the
            // import tool would be enabled without any effect.
            return (_currentCategory == CatalogCategoryType.ProductObjects || _currentCategory == CatalogCategoryType.ProductAec || _currentCategory == CatalogCategoryType.Product2D);
        }


        private FileTypeDescriptionList ActiveFileFilter()
        {
            // Categories without a case here return null. Both extra texture categories share the
            // texture loaders' file types.
            FileTypeDescriptionList filterList = null;
            switch (_currentCategory)
            {
                case CatalogCategoryType.ProductObjects:
                case CatalogCategoryType.ProductAec:
                    filterList = IOManager.IORegistry[CyFileType.Product].LoadableFileTypes;
                    break;
                case CatalogCategoryType.ProductTextures:
                case CatalogCategoryType.ProductTex1d:
                case CatalogCategoryType.ProductTex2d:
                    filterList = IOManager.IORegistry[CyFileType.Texture].LoadableFileTypes;
                    break;
                case CatalogCategoryType.ProductMaterials:
                    filterList = IOManager.IORegistry[CyFileType.Material].LoadableFileTypes;
                    break;
                case CatalogCategoryType.ProductMesh:
                    filterList = IOManager.IORegistry[CyFileType.Mesh].LoadableFileTypes;
                    break;
                case CatalogCategoryType.Product2D:
                    filterList = IOManager.IORegistry[CyFileType.Graphics2D].LoadableFileTypes;
                    break;
                case CatalogCategoryType.ProductSymbol:
                    filterList = IOManager.IORegistry[CyFileType.Symbol].LoadableFileTypes;
                    break;
            }

            return filterList;
        }


        #region popup menues

        private bool IsContextMenuItemDirType()
        {
            // The database view never reports a folder, so folder entries appear only in the
            // catalog and address views.
            if (_activeCategory != ActiveCategory.DataBase)
            {
                if (catListView.SelectedItems.Count == 0)
                    return false;
                CatalogListViewItem clv =
                    (CatalogListViewItem)catListView.SelectedItems[0];
                return (clv.IsDir);
            }
                
            return false;
        }

        private bool IsContextMenuItemFileType()
        {
            // Outside the database view, the first selected item must be a file. In the database
            // view, the selected item must stand for a product node.
            if (_activeCategory != ActiveCategory.DataBase)
            {
                if (catListView.SelectedItems.Count == 0)
                    return false;
                CatalogListViewItem clv =
                    (CatalogListViewItem)catListView.SelectedItems[0];
                if (clv.IsDir)
                    return false;
                return true;
            }
            if (productViewList.SelectedItems.Count > 0)
            {
                ListViewItem lvi = this.productViewList.SelectedItems[0];
                if (lvi.Tag != null && lvi.Tag is TreeNode)
                {
                    if (this.getCurrentProduct() != null)
                        return true;
                }
            }
            return false;
        }

        private string getFilePathFromCatalog()
        {
            // Returns an empty string instead of null, so callers test Length to detect a missing
            // or folder selection.
            if (_activeCategory != ActiveCategory.DataBase)
            {
                if (catListView.SelectedItems.Count == 0)
                    return string.Empty;
                CatalogListViewItem clv =
                    (CatalogListViewItem)catListView.SelectedItems[0];
                if (clv.IsDir)
                    return string.Empty;

                return clv.FileName;
            }
            CatalogTreeNodeProduct ctnp = this.getCurrentProduct();

            if (ctnp != null)
                return ctnp.AssemblyDrawingPath;

            return string.Empty;
        }

        /// <summary>
        /// Gets the current product.
        /// </summary>
        /// <returns></returns>
        private CatalogTreeNodeProduct getCurrentProduct()
        {
            // Follows the same chain as the list handlers: first selected item, its Tag as a tree
            // node, and that node's Tag as a product. A break at any step returns null.
            if (productViewList.SelectedItems.Count == 0)
                return null;

            ListViewItem ltv = productViewList.SelectedItems[0];
            if (ltv != null)
            {
                TreeNode trv = ltv.Tag as TreeNode;

                if (trv != null)
                    return trv.Tag as CatalogTreeNodeProduct;
            }

            return null;
        }
        #endregion popup menues
        #endregion event handlers

        #region designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Catalog));
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.OptionSet optionSetEdit = new Infragistics.Win.UltraWinToolbars.OptionSet("Select");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("LibrarySelect");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonToolStepUp = new Infragistics.Win.UltraWinToolbars.ButtonTool("DirUp");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolElementView = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AECElements", "Select");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolObject = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Objects", "Select");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolTextures = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Textures", "Select");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolMaterials = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Materials", "Select");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolGraphics2D = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Graphics2D", "Select");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSearchProducer = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearchProducer");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbProducerOptions");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolStartProducerSearch = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnStartProducerSearch");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSearchPlaner = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SearchPlaner", string.Empty);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAllAddresses = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAllAddresses");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonToolSortAddresses = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortAddresses");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbarOptions = new Infragistics.Win.UltraWinToolbars.UltraToolbar("CatalogOptions");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSmallIcons = new Infragistics.Win.UltraWinToolbars.StateButtonTool("smallIcons", string.Empty);
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolImport = new Infragistics.Win.UltraWinToolbars.StateButtonTool("openFile", string.Empty);
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolCatalog = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Catalog", string.Empty);
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolProducer = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowProducer", string.Empty);
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolArchitects = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Architects", string.Empty);
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonToolStepUp1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DirUp");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolElementView1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AECElements", "Select");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolObject1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Objects", "Select");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolTextures1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Textures", "Select");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSmallIcons1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("smallIcons", string.Empty);
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolMaterials1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Materials", "Select");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolGraphics2D1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Graphics2D", "Select");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool3 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbProducerOptions");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolStartProducerSearch1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnStartProducerSearch");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSearchProducer1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSearchProducer");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSearchPlaner1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SearchPlaner", string.Empty);
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolCatalog1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Catalog", string.Empty);
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolProducer1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowProducer", string.Empty);
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolArchitects1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Architects", string.Empty);
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.TextBoxTool textBoxToolMinPLZ = new Infragistics.Win.UltraWinToolbars.TextBoxTool("PLzMin");
			Infragistics.Win.UltraWinToolbars.TextBoxTool textBoxToolMaxPLZ = new Infragistics.Win.UltraWinToolbars.TextBoxTool("PLZMax");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAllAddresses1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAllAddresses");
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolImport2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("openFile", string.Empty);
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonToolSortAddresses1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SortAddresses");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            this.splitterProductTrees = new System.Windows.Forms.Splitter();
            this.productViewList = new System.Windows.Forms.ListView();
            this.listImagesSmall = new System.Windows.Forms.ImageList(this.components);
            this.listImagesLarge = new System.Windows.Forms.ImageList(this.components);
            this.producerCatalogTreeView = new Brivelin.CyGUI.Controls.CatalogTreeView.CatalogTreeView(this.components);
            this.catListView = new Brivelin.CyGUI.Controls.CatalogListView(this.components);
            this.addressDataInfo = new Brivelin.CyCatalog.Addresses.AdressDataInfoControl();
            this._leftDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._rightDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._topDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._bottomDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.catListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.splitterProductTrees, "splitterProductTrees");
            this.splitterProductTrees.Name = "splitterProductTrees";
            this.splitterProductTrees.TabStop = false;
            resources.ApplyResources(this.productViewList, "producerListView");
            this.productViewList.Name = "producerListView";
            this.productViewList.UseCompatibleStateImageBehavior = false;
            this.productViewList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.productViewList_MouseDoubleClick);
            this.productViewList.SelectedIndexChanged += new System.EventHandler(this.productViewList_SelectionChanged);
            this.productViewList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.productViewList_ItemDrag);
            this.listImagesSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("productViewListImagesSmall.ImageStream")));
            this.listImagesSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.listImagesSmall.Images.SetKeyName(0, "category24.png");
            this.listImagesSmall.Images.SetKeyName(1, "company24.png");
            this.listImagesSmall.Images.SetKeyName(2, "inet24.png");
            this.listImagesSmall.Images.SetKeyName(3, "info24.png");
            this.listImagesSmall.Images.SetKeyName(4, "product24.png");
            this.listImagesLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("productViewListImagesLarge.ImageStream")));
            this.listImagesLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.listImagesLarge.Images.SetKeyName(0, "category48.png");
            this.listImagesLarge.Images.SetKeyName(1, "company48.png");
            this.listImagesLarge.Images.SetKeyName(2, "inet48.png");
            this.listImagesLarge.Images.SetKeyName(3, "info48.png");
            this.listImagesLarge.Images.SetKeyName(4, "product48.png");
            resources.ApplyResources(this.producerCatalogTreeView, "ctvProducerCatalogs");
            this.producerCatalogTreeView.HideSelection = false;
            this.producerCatalogTreeView.Name = "ctvProducerCatalogs";
            this.producerCatalogTreeView.CatalogTreeNodeDoubleClick += new Brivelin.CyGUI.Controls.CatalogTreeView.TreeNodeEventHandler(this.producerCatalogTreeView_TreeNodeDoubleClick);
            this.producerCatalogTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.producerCatalogTreeView_TreeNodeDrag);
            this.catListView.AutoUpdate = true;
            this.catListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.catListView.CatalogView = Brivelin.CyGUI.Controls.CatalogViewType.LargeIcon;
            resources.ApplyResources(this.catListView, "catListView");
            this.catListView.Name = "catListView";
            this.catListView.CurrenPathChanged += new Brivelin.CyGUI.Controls.CatalogPathEventHandler(this.catalogListView1_CurrentPathChanged);
            this.catListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.catalogListView_ItemDrag);
            this.catListView.ItemDoubleClick += new Brivelin.CyGUI.Controls.CatalogItemEventHandler(this.catalogListView1_ItemDoubleClick);
            this.catListView.CurrenPathChanging += new Brivelin.CyGUI.Controls.CatalogPathEventHandler(this.catalogListView1_CurrentPathChanging);
            this.addressDataInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
            this.addressDataInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.addressDataInfo, "addressDataInfo");
            this.addressDataInfo.MinimumSize = new System.Drawing.Size(282, 4);
            this.addressDataInfo.Name = "addressDataInfo";
            this._leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._leftDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(170)))), ((int)(((byte)(200)))));
            this._leftDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._leftDockArea, "catalogToolbarsDockAreaLeft");
            this._leftDockArea.Name = "catalogToolbarsDockAreaLeft";
            this._leftDockArea.ToolbarsManager = this.ultraToolbarsManager1;
            this.ultraToolbarsManager1.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(170)))), ((int)(((byte)(200)))));
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(248)))));
            appearance3.BackColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(235)))), ((int)(((byte)(242)))));
            appearance3.BackColorDisabled2 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(252)))), ((int)(((byte)(254)))));
            appearance3.BackGradientAlignment = Infragistics.Win.GradientAlignment.Client;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            this.ultraToolbarsManager1.Appearance = appearance3;
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ImageSizeLarge = new System.Drawing.Size(24, 24);
            this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(24, 24);
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.MdiMergeable = false;
            optionSetEdit.AllowAllUp = false;
            this.ultraToolbarsManager1.OptionSets.Add(optionSetEdit);
            this.ultraToolbarsManager1.ShowFullMenusDelay = 0;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            stateButtonToolObject.Checked = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonToolStepUp,
            stateButtonToolElementView,
            stateButtonToolObject,
            stateButtonToolTextures,
            stateButtonToolMaterials,
            stateButtonToolGraphics2D,
            buttonToolSearchProducer,
            comboBoxTool2,
            buttonToolStartProducerSearch,
            stateButtonToolSearchPlaner,
            buttonToolAllAddresses,
            ButtonToolSortAddresses});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            ultraToolbarOptions.DockedColumn = 0;
            ultraToolbarOptions.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            ultraToolbarOptions.DockedRow = 0;
            stateButtonToolImport.InstanceProps.IsFirstInGroup = true;
            stateButtonToolCatalog.InstanceProps.IsFirstInGroup = true;
            ultraToolbarOptions.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonToolSmallIcons,
            stateButtonToolImport,
            stateButtonToolCatalog,
            stateButtonToolProducer,
            stateButtonToolArchitects});
            ultraToolbarOptions.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarOptions.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarOptions.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarOptions.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarOptions.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarOptions.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarOptions.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbarOptions, "ultraToolbar2");
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbarOptions});
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            ButtonToolStepUp1.SharedProps.AppearancesLarge.Appearance = appearance2;
            appearance4.Image = ((object)(resources.GetObject("appearance3.Image")));
            ButtonToolStepUp1.SharedProps.AppearancesSmall.Appearance = appearance4;
            ButtonToolStepUp1.SharedProps.Caption = resources.GetString("resource.Caption");
            ButtonToolStepUp1.SharedProps.Enabled = false;
            stateButtonToolElementView1.OptionSetKey = "Select";
            appearance5.Image = ((object)(resources.GetObject("appearance4.Image")));
            stateButtonToolElementView1.SharedProps.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = ((object)(resources.GetObject("appearance5.Image")));
            stateButtonToolElementView1.SharedProps.AppearancesSmall.Appearance = appearance6;
            stateButtonToolElementView1.SharedProps.Caption = resources.GetString("resource.Caption1");
            stateButtonToolObject1.Checked = true;
            stateButtonToolObject1.OptionSetKey = "Select";
            appearance7.Image = ((object)(resources.GetObject("appearance6.Image")));
            stateButtonToolObject1.SharedProps.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = ((object)(resources.GetObject("appearance7.Image")));
            stateButtonToolObject1.SharedProps.AppearancesSmall.Appearance = appearance8;
            stateButtonToolObject1.SharedProps.Caption = resources.GetString("resource.Caption2");
            stateButtonToolTextures1.OptionSetKey = "Select";
            appearance9.Image = ((object)(resources.GetObject("appearance8.Image")));
            stateButtonToolTextures1.SharedProps.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = ((object)(resources.GetObject("appearance9.Image")));
            stateButtonToolTextures1.SharedProps.AppearancesSmall.Appearance = appearance10;
            stateButtonToolTextures1.SharedProps.Caption = resources.GetString("resource.Caption3");
            appearance11.Image = ((object)(resources.GetObject("appearance10.Image")));
            stateButtonToolSmallIcons1.SharedProps.AppearancesLarge.Appearance = appearance11;
            appearance12.Image = ((object)(resources.GetObject("appearance11.Image")));
            stateButtonToolSmallIcons1.SharedProps.AppearancesSmall.Appearance = appearance12;
            stateButtonToolSmallIcons1.SharedProps.Caption = resources.GetString("resource.Caption4");
            stateButtonToolMaterials1.OptionSetKey = "Select";
            appearance14.Image = ((object)(resources.GetObject("appearance12.Image")));
            stateButtonToolMaterials1.SharedProps.AppearancesSmall.Appearance = appearance14;
            stateButtonToolMaterials1.SharedProps.Caption = resources.GetString("resource.Caption5");
            stateButtonToolGraphics2D1.OptionSetKey = "Select";
            appearance15.Image = ((object)(resources.GetObject("appearance13.Image")));
            stateButtonToolGraphics2D1.SharedProps.AppearancesSmall.Appearance = appearance15;
            stateButtonToolGraphics2D1.SharedProps.Caption = resources.GetString("resource.Caption6");
            comboBoxTool3.MaxLength = 30;
            comboBoxTool3.SharedProps.MaxWidth = 30;
            comboBoxTool3.SharedProps.MinWidth = 20;
            comboBoxTool3.SharedProps.Width = 148;
            resources.ApplyResources(comboBoxTool3, "comboBoxTool2");
            valueList1.DropDownListWidth = 148;
            valueList1.MaxDropDownItems = 100;
            valueList1.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            valueListItem1.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem1.Tag = "AllProducer";
            valueListItem2.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem2.Tag = "Categoriesascending";
            valueListItem3.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem3, "valueListItem3");
            valueListItem3.Tag = "CategoriesStructured";
            valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            comboBoxTool3.ValueList = valueList1;
            appearance16.Image = ((object)(resources.GetObject("appearance14.Image")));
            buttonToolStartProducerSearch1.SharedProps.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = ((object)(resources.GetObject("appearance15.Image")));
            buttonToolStartProducerSearch1.SharedProps.AppearancesSmall.Appearance = appearance17;
            buttonToolStartProducerSearch1.SharedProps.Caption = resources.GetString("resource.Caption7");
            appearance18.Image = ((object)(resources.GetObject("appearance16.Image")));
            buttonToolSearchProducer1.SharedProps.AppearancesSmall.Appearance = appearance18;
            buttonToolSearchProducer1.SharedProps.Caption = resources.GetString("resource.Caption8");
            appearance19.Image = ((object)(resources.GetObject("appearance17.Image")));
            stateButtonToolSearchPlaner1.SharedProps.AppearancesSmall.Appearance = appearance19;
            stateButtonToolSearchPlaner1.SharedProps.Caption = resources.GetString("resource.Caption9");
            appearance20.Image = ((object)(resources.GetObject("appearance18.Image")));
            stateButtonToolCatalog1.SharedProps.AppearancesSmall.Appearance = appearance20;
            stateButtonToolCatalog1.SharedProps.Caption = resources.GetString("resource.Caption10");
            appearance21.Image = ((object)(resources.GetObject("appearance19.Image")));
            stateButtonToolProducer1.SharedProps.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = ((object)(resources.GetObject("appearance20.Image")));
            stateButtonToolProducer1.SharedProps.AppearancesSmall.Appearance = appearance22;
            stateButtonToolProducer1.SharedProps.Caption = resources.GetString("resource.Caption11");
            appearance23.Image = ((object)(resources.GetObject("appearance21.Image")));
            stateButtonToolArchitects1.SharedProps.AppearancesSmall.Appearance = appearance23;
            stateButtonToolArchitects1.SharedProps.Caption = resources.GetString("resource.Caption12");
            textBoxToolMinPLZ.SharedProps.Caption = resources.GetString("resource.Caption13");
            textBoxToolMinPLZ.SharedProps.Width = 30;
            textBoxToolMaxPLZ.SharedProps.Caption = resources.GetString("resource.Caption14");
            textBoxToolMaxPLZ.SharedProps.Width = 30;
            appearance24.Image = ((object)(resources.GetObject("appearance22.Image")));
            buttonToolAllAddresses1.SharedProps.AppearancesSmall.Appearance = appearance24;
            buttonToolAllAddresses1.SharedProps.Caption = resources.GetString("resource.Caption15");
            buttonToolAllAddresses1.SharedProps.Enabled = false;
            appearance25.Image = ((object)(resources.GetObject("appearance23.Image")));
            stateButtonToolImport2.SharedProps.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = ((object)(resources.GetObject("appearance24.Image")));
            stateButtonToolImport2.SharedProps.AppearancesSmall.Appearance = appearance26;
            stateButtonToolImport2.SharedProps.Caption = resources.GetString("resource.Caption16");
            appearance27.Image = ((object)(resources.GetObject("appearance25.Image")));
            ButtonToolSortAddresses1.SharedProps.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = ((object)(resources.GetObject("appearance26.Image")));
            ButtonToolSortAddresses1.SharedProps.AppearancesSmall.Appearance = appearance28;
            ButtonToolSortAddresses1.SharedProps.Caption = resources.GetString("resource.Caption17");
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonToolStepUp1,
            stateButtonToolElementView1,
            stateButtonToolObject1,
            stateButtonToolTextures1,
            stateButtonToolSmallIcons1,
            stateButtonToolMaterials1,
            stateButtonToolGraphics2D1,
            comboBoxTool3,
            buttonToolStartProducerSearch1,
            buttonToolSearchProducer1,
            stateButtonToolSearchPlaner1,
            stateButtonToolCatalog1,
            stateButtonToolProducer1,
            stateButtonToolArchitects1,
            textBoxToolMinPLZ,
            textBoxToolMaxPLZ,
            buttonToolAllAddresses1,
            stateButtonToolImport2,
            ButtonToolSortAddresses1});
            this.ultraToolbarsManager1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraToolbarsManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolClick += this.ultraToolbarsManager1_ToolClick;
            this.ultraToolbarsManager1.ToolValueChanged += this.ultraToolbarsManager1_ToolValueChanged;
            this._rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._rightDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(170)))), ((int)(((byte)(200)))));
            this._rightDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._rightDockArea, "catalogToolbarsDockAreaRight");
            this._rightDockArea.Name = "catalogToolbarsDockAreaRight";
            this._rightDockArea.ToolbarsManager = this.ultraToolbarsManager1;
            this._topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._topDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(170)))), ((int)(((byte)(200)))));
            this._topDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._topDockArea, "catalogToolbarsDockAreaTop");
            this._topDockArea.Name = "catalogToolbarsDockAreaTop";
            this._topDockArea.ToolbarsManager = this.ultraToolbarsManager1;
            this._bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._bottomDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(170)))), ((int)(((byte)(200)))));
            this._bottomDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._bottomDockArea, "catalogToolbarsDockAreaBottom");
            this._bottomDockArea.Name = "catalogToolbarsDockAreaBottom";
            this._bottomDockArea.ToolbarsManager = this.ultraToolbarsManager1;
            this.AllowDrop = true;
            this.Controls.Add(this.addressDataInfo);
            this.Controls.Add(this.productViewList);
            this.Controls.Add(this.splitterProductTrees);
            this.Controls.Add(this.producerCatalogTreeView);
            this.Controls.Add(this.catListView);
            this.Controls.Add(this._leftDockArea);
            this.Controls.Add(this._rightDockArea);
            this.Controls.Add(this._topDockArea);
            this.Controls.Add(this._bottomDockArea);
            this.Name = "Catalog";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.catListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion designer generated code

        /// <summary>
        /// Maps folder paths to the file type categories whose loadable file types are shown there.
        /// </summary>
        public static
        Dictionary<string, IFileTypeCategory> FileTypeCategoryFolders = new Dictionary<string, IFileTypeCategory>();
	}
}
