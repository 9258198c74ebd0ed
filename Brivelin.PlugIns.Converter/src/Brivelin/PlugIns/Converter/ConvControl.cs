/*
 * Combines a file-system browser with a 3D preview and a scene graph editor, and adds tools to
 * edit, convert and save the loaded objects. Picking a directory in the tree fills the file list
 * and records a FileView in a back/forward history. Picking a file sends it to ReadObject, which
 * picks a loader from the object IO registry and either loads the file inline or starts a worker
 * thread whose status ticks come back to ObjectLoaded on the UI thread. DataTransfer is the shared
 * last step after most actions: it enables or disables the tool buttons from the preview's current
 * object, the currentObjects selection and the model's dirty flag. Saving goes either to a native
 * .cyg file through EasySaveAs or to any registered writer through SaveAs, and whole directories
 * are converted through a dialog and a progress dialog.
 */
namespace Brivelin.PlugIns.Converter
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Collections;
	using System.ComponentModel;
	using System.IO;
	using System.Windows.Forms;
	using System.Threading;
	using Brivelin.PrilaZo.Configuration;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyVisu.Public;
	using Brivelin.CyVisu.Collections;
	using Brivelin.CyVisu.Files;
	using Brivelin.CyCore.Graphics3D;
	using Brivelin.CyMath;
	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.Threading;
	using Brivelin.CyGUI;
	using Brivelin.PrilaZo.IO;
	using Brivelin.CyGUI.Base;
	using Brivelin.Preview;
	using App.Dialogs;

	/// <summary>
	/// ConvControl is the plugin's main control. It features a three-piece view of
	/// the filesystem, a preview window and a multi-panel set of controls to do
	/// general object manipulations.
	/// </summary>
	public class ConvControl : UserControl
	{
		private TreeView treeFiles;
		private ContextMenu convDirContextMenu;
		private MenuItem mnuContextConvertTexToMat;
		private MenuItem mnuContextTreeViewDelete;
		private MenuItem mnuContextTreeViewRename;
		private Splitter splitter3;
		private Panel panelTreeAndProp;
		private Panel panelExplorer;
		private ToolBar tbExplorer;
		private ToolBarButton tb_BtnRefresh;
		private ToolBarButton tb_btnback;
		private ToolBarButton tb_btnForward;
		private ToolBarButton tb_btnDetails;
		private ToolBarButton tb_btnList;
		private ToolBarButton tb_btnLarge;
		private ImageList btnImages;
		private ToolBarButton tb_btnFilter;
		private ToolBarButton tb_btnCatalog;
		private Splitter splitter2;
		private ListView listFiles;
		private ColumnHeader columnHeaderFile;
		private ColumnHeader columnHeaderSize;
		private ColumnHeader columnHeadertime;
		private ColumnHeader columnHeaderAttr;
		private ToolBarButton btnGouroudTextured;
		private ToolBarButton btnFlatTextured;
		private ToolBarButton btnFlatShaded;
		private ToolBarButton btnHiddenWire;
		private ToolBarButton btnSeperator1;
		private ToolBarButton btnConvertFile;
		private ToolBarButton btnSaveObject;
		private ToolBarButton btnSaveObjectAs;
		private ToolBarButton btnSeperator2;
		private ToolBarButton btnShowVertexNormals;
		private ToolBarButton btnShowFaceNormals;
		private ToolBarButton btnSperator5;
		private ToolBarButton btnSeperator3;
		private ToolBarButton btnSeperator4;
		private ToolBarButton btnLightSource;
		private ContextMenu toolsBarLightSource;
		private MenuItem menuItemAmbientLight;
		private MenuItem menuItemDirectionalLight;
		private MenuItem menuItemPointLight;
		private MenuItem menuItemSpotLight;
		private ToolBarButton btnApplyTransform;
		private ToolBarButton btnCombineMaterials;
		private ToolBarButton btnCombineObjects;
		private ToolBarButton btnRotateLeft;
		private ToolBarButton btnRotateRight;
		private ContextMenu bool_File_ContextMenu;
		private MenuItem mnuContextFileViewConvertDir;
		private MenuItem menuContextFileViewConvTexToMat;
		private MenuItem menuContextTexToObj;
		private MenuItem mnuContextFileViewConvertObject;
		private MenuItem mnuContextFileViewSaveAs;
		private MenuItem menuItem3;
		private MenuItem mnuContextFileViewDelete;
		private MenuItem mnuContextFileViewRename;
		private MenuItem mnuContextTreeConvertTexToObj;
		private MenuItem mnuContextTreeConvertObj;
		private ToolBar tbAppearenceStyle;
		private ToolBarButton btnWire;
		private Panel panelPreview;
		private Panel panelButtons;
		private Panel panelSelectors;
		private ImageList treeFileImages;
		private ContextMenu convToolsContextMenu;
		private ToolBarButton btnLoadDefaults;
		private Label lblDirectoryError;
		private Label lblLoadingResult;
		private Label lblWaitLoading;
		private Panel PanelInnerPreview;
		private Panel convControlFillPanel;
		private Splitter splitter1;
		/// <summary>
		/// Written by AddFilesToView through its ref parameter. ExplorerView resets it to -1 before
		/// every fill, and the history restores it from FileView.SubDirIndex.
		/// </summary>
		private int currentDirIndex = -1;
		/// <summary>
		/// Holds the active file filter string, not a directory name. It starts as "*.*" and is
		/// replaced from the Filter settings and by the filter dialog. Wildcards exposes it.
		/// </summary>
		private string curSubDirName = "*.*";
		private IContainer components;
		/// <summary>
		/// All file-system work goes through this one handler: drive listing, subdirectory loading,
		/// list filling, renaming, deleting and launching files.
		/// </summary>
		private FileHandler fTFileHandler;
		/// <summary>
		/// Resource text of the root tree node. treeFiles_AfterSelect compares against it to
		/// recognise a click on the root.
		/// </summary>
		private string strInitial;
		/// <summary>
		/// Set by ReadObject only for an async load. ObjectLoaded and StopPreviewLoading set it
		/// back to null, which is how ObjectLoaded tells a live load from a stale one.
		/// </summary>
		private ThreadBase asyncLoader = null;
		private ThreadSink loadSink = null;
		/// <summary>
		/// Set by SaveAs for an async write. WriterRead uses it to detach its own Done handler.
		/// </summary>
		private ThreadSink writeSink = null;
		/// <summary>
		/// True from the start of an async save until the next ObjectLoaded or StopPreviewLoading,
		/// which clear it.
		/// </summary>
		private bool previewTmp;
		/// <summary>
		/// Position in currentDirHistory, counted from one. ExplorerView inserts new views at this
		/// position and then increments it.
		/// </summary>
		private int currentDir;
		/// <summary>
		/// Holds FileView entries. Back and Forward move through them without rebuilding the list
		/// of visited views.
		/// </summary>
		private ArrayList currentDirHistory = new ArrayList();
		/// <summary>
		/// Holds the two settings objects that the batch conversion dialog also shows.
		/// </summary>
		private ArrayList modelerProperties = new ArrayList();
		private bool lastActionRefreshView;
		/// <summary>
		/// Cleared while Back/Forward change the tree selection. treeFiles_AfterSelect then does
		/// nothing, so history navigation adds no new history entry.
		/// </summary>
		private bool allowTreeViewUpdate = true;
		/// <summary>
		/// Text of the selected list item, or the full path after EasySaveAs. Refreshes pass
		/// Path.GetFileName of it to reselect the same entry.
		/// </summary>
		private string actFile = string.Empty;
		/// <summary>
		/// Last non-root directory chosen in the tree, always ending with a directory separator, so
		/// a file name can be appended to it.
		/// </summary>
		private string previousValidDir = string.Empty;
		private string savedSaveAsPath = string.Empty;
		/// <summary>
		/// Directory whose files are listed, ending with a separator. It is null while the root
		/// node is selected.
		/// </summary>
		private string curDir;
		/// <summary>
		/// Marks a splitter1 drag in progress, so only its first SplitterMoving event stores the
		/// tree height.
		/// </summary>
		private bool resizelock;
		private int preservedTreeViewSize;
		private SceneGraphTree sceneGraphTree;
		/// <summary>
		/// Drive-type flags in the order local, removable, remote. The constructor and
		/// FilterCatalogDownload read and write the settings in this same order.
		/// </summary>
		private bool[] thisDrives = new bool[3];
		private BrivelinPreview brivelinPreview;
		private MenuExtender menuExtender;
		/// <summary>
		/// Scene nodes currently selected. Picking, the scene graph tree and the per-object tools
		/// all read or replace this list.
		/// </summary>
		private ISceneNodeList currentObjects;
		private ConversionDialogData conversionDialogData = new ConversionDialogData();
		private TextureTransformSelector textureTransformSelector;
		private ToolBarButton btnInvertSurface;
		private ToolBarButton btnRecalcNormals;
		private ToolBarButton btnRecalcTexcoords;
		private MenuItem mnuItem_TexPlanar;
		private MenuItem mnuItem_TexCylinder;
		private MenuItem mnuItem_TexSphere;
		private ToolBarButton btnChangeMaterial;
		/// <summary>
		/// One BatchSettings instance is shared by the Load Defaults button and the batch
		/// conversion dialog, so both show the same values.
		/// </summary>
		private readonly BatchSettings loadMatDefaultsDialog = new BatchSettings(true);

		/// <summary>
		/// Names the eight tbExplorer positions. tbExplorer_ButtonClick switches on the same
		/// numbers as plain integers.
		/// </summary>
		private enum Action
		{
			Refresh	= 0,
			Back	= 1,
			Forward	= 2,
			Details	= 3,
			List	= 4,
			LargeIcon = 5,
			Filter	= 6,
			Catalog	= 7
		}

		/// <summary>
		/// Defines the appearance modes
		/// </summary>
		private enum PreviewButton
		{
			GouroudTextured		= 0,
			FlatTextured		= 1,
			FlatShaded			= 2,
			DisplayModeWire		= 3,
			DisplayModeHiddenWire = 4,
			Seperator1			= 5,
			ShowVertexNormals	= 6,
			ShowFaceNormals		= 7,
			/// <summary>
			/// This is the position that ConvertFile also takes in tbAppearenceStyle.Buttons.
			/// </summary>
			ConvertFile			= 9,
			SaveObject			= 10,
			SaveObjectAs		= 11,
			/// <summary>
			/// Positions 12, 14 and 16 are the separators btnSeperator2, btnSeperator3 and
			/// btnSeperator4. That is why ChangeMaterial, LoadDefaults and AddLightSource skip
			/// those numbers. DataTransfer also indexes the buttons with these values.
			/// </summary>
			ChangeMaterial		= 13,
			LoadDefaults		= 15,
			AddLightSource		= 17,
			RevertFaces			= 18,
			RecalcNormals		= 19,
			RecalcTexcoords		= 20,
			ApplyTransform		= 21,
			CombineMaterials	= 22,
			CombineObjects		= 23,
			RotateLeft			= 24,
			RotateRight			= 25
		}

		/// <summary>
		/// Defines the loader types.
		/// </summary>
		private enum LoaderType
		{
			/// <summary>
			/// None means no registered loader handles the extension, Asynchrone means a worker
			/// thread was started, NotAsynchrone means the object was loaded inline, and Error
			/// means the loader threw.
			/// </summary>
			None			= 0,
			Asynchrone		= 1,
			NotAsynchrone	= 2,
			Error			= 3
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConvControl"/> class.
		/// </summary>
		/// <param name="parent">Parent Plugin.</param>
		public ConvControl(Converter parent)
		{
			// This has to run first, because every control used below, including treeFiles and
			// panelButtons, is created here.
			InitializeComponent();

			// ItemCollections auf diese Form legen
			this.currentObjects = new SceneNodeList();
			// Root Knoten einfuegen
			this.strInitial = ResourceHelper.GetString("strRootNode");
			// FilHa Objekt erzeugen
			this.fTFileHandler = new FileHandler();
			// The three drive flags decide which drive types FindDrives puts under the root node.
			this.thisDrives[0] = (bool)Converter.Settings["Drives", "Local", true];
			this.thisDrives[1] = (bool)Converter.Settings["Drives", "Removable", true];
			this.thisDrives[2] = (bool)Converter.Settings["Drives", "Remote", true];

			// The root node is added before the drives, because FindDrives fills the drive nodes
			// beneath it.
			TreeNode rootNode = this.treeFiles.Nodes.Add(this.strInitial);
			// The tree's paths are the file system's.
			this.treeFiles.PathSeparator = Path.DirectorySeparatorChar.ToString();

			rootNode.ImageIndex = 10;
			rootNode.SelectedImageIndex = rootNode.ImageIndex = 10;
			// The file tree gets two thirds of the side panel. For example, a 600 pixel panel
			// gives a 400 pixel tree.
			this.treeFiles.Height = (int)(this.panelTreeAndProp.Height / 3.0 * 2.0);
			// The drives are listed while curSubDirName still holds "*.*". The saved filter
			// replaces it only on the following lines.
			this.fTFileHandler.FindDrives(rootNode, this.curSubDirName, this.thisDrives);
			
			if ((bool)Converter.Settings["Filter", "Enabled", false])
			{
				this.curSubDirName = (string)Converter.Settings["Filter", "Wildcards", "*.*"];
			}
			// If the stored SaveAs value cannot be read as a string, the empty catch keeps
			// savedSaveAsPath empty. SaveAs then falls back to CurrentDir.
			try
			{
				this.savedSaveAsPath = (string)Converter.Settings["LastPathes", "SaveAs", ""];
			}
			catch
			{
			}
			this.modelerProperties.Add(this.conversionDialogData);
			this.modelerProperties.Add(this.loadMatDefaultsDialog);
			// deactivate the buttons until there is an object.
			this.panelButtons.Enabled = false;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the System.Windows.Forms.UserControl and optionally
		/// releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release only unmanaged
		/// resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// The async loader is detached before the components are disposed, so a load still
			// running is no longer reported to ObjectLoaded.
			StopPreviewLoading();
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvControl));
			this.treeFiles = new System.Windows.Forms.TreeView();
			this.convDirContextMenu = new System.Windows.Forms.ContextMenu();
			this.mnuContextConvertTexToMat = new System.Windows.Forms.MenuItem();
			this.mnuContextTreeViewDelete = new System.Windows.Forms.MenuItem();
			this.mnuContextTreeViewRename = new System.Windows.Forms.MenuItem();
			this.treeFileImages = new System.Windows.Forms.ImageList(this.components);
			this.panelTreeAndProp = new System.Windows.Forms.Panel();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.panelExplorer = new System.Windows.Forms.Panel();
			this.tbExplorer = new System.Windows.Forms.ToolBar();
			this.tb_BtnRefresh = new System.Windows.Forms.ToolBarButton();
			this.tb_btnback = new System.Windows.Forms.ToolBarButton();
			this.tb_btnForward = new System.Windows.Forms.ToolBarButton();
			this.tb_btnDetails = new System.Windows.Forms.ToolBarButton();
			this.tb_btnList = new System.Windows.Forms.ToolBarButton();
			this.tb_btnLarge = new System.Windows.Forms.ToolBarButton();
			this.tb_btnFilter = new System.Windows.Forms.ToolBarButton();
			this.tb_btnCatalog = new System.Windows.Forms.ToolBarButton();
			this.btnImages = new System.Windows.Forms.ImageList(this.components);
			this.convControlFillPanel = new System.Windows.Forms.Panel();
			this.lblDirectoryError = new System.Windows.Forms.Label();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.PanelInnerPreview = new System.Windows.Forms.Panel();
			this.lblWaitLoading = new System.Windows.Forms.Label();
			this.lblLoadingResult = new System.Windows.Forms.Label();
			this.brivelinPreview = new Brivelin.Preview.BrivelinPreview();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.panelSelectors = new System.Windows.Forms.Panel();
			this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.tbAppearenceStyle = new System.Windows.Forms.ToolBar();
			this.btnGouroudTextured = new System.Windows.Forms.ToolBarButton();
			this.btnFlatTextured = new System.Windows.Forms.ToolBarButton();
			this.btnFlatShaded = new System.Windows.Forms.ToolBarButton();
			this.btnWire = new System.Windows.Forms.ToolBarButton();
			this.btnHiddenWire = new System.Windows.Forms.ToolBarButton();
			this.btnSeperator1 = new System.Windows.Forms.ToolBarButton();
			this.btnShowVertexNormals = new System.Windows.Forms.ToolBarButton();
			this.btnShowFaceNormals = new System.Windows.Forms.ToolBarButton();
			this.btnSperator5 = new System.Windows.Forms.ToolBarButton();
			this.btnConvertFile = new System.Windows.Forms.ToolBarButton();
			this.btnSaveObject = new System.Windows.Forms.ToolBarButton();
			this.btnSaveObjectAs = new System.Windows.Forms.ToolBarButton();
			this.btnSeperator2 = new System.Windows.Forms.ToolBarButton();
			this.btnChangeMaterial = new System.Windows.Forms.ToolBarButton();
			this.btnSeperator3 = new System.Windows.Forms.ToolBarButton();
			this.btnLoadDefaults = new System.Windows.Forms.ToolBarButton();
			this.btnSeperator4 = new System.Windows.Forms.ToolBarButton();
			this.btnLightSource = new System.Windows.Forms.ToolBarButton();
			this.toolsBarLightSource = new System.Windows.Forms.ContextMenu();
			this.menuItemAmbientLight = new System.Windows.Forms.MenuItem();
			this.menuItemDirectionalLight = new System.Windows.Forms.MenuItem();
			this.menuItemPointLight = new System.Windows.Forms.MenuItem();
			this.menuItemSpotLight = new System.Windows.Forms.MenuItem();
			this.btnInvertSurface = new System.Windows.Forms.ToolBarButton();
			this.btnRecalcNormals = new System.Windows.Forms.ToolBarButton();
			this.btnRecalcTexcoords = new System.Windows.Forms.ToolBarButton();
			this.btnApplyTransform = new System.Windows.Forms.ToolBarButton();
			this.btnCombineMaterials = new System.Windows.Forms.ToolBarButton();
			this.btnCombineObjects = new System.Windows.Forms.ToolBarButton();
			this.btnRotateLeft = new System.Windows.Forms.ToolBarButton();
			this.btnRotateRight = new System.Windows.Forms.ToolBarButton();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.listFiles = new System.Windows.Forms.ListView();
			this.columnHeaderFile = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSize = new System.Windows.Forms.ColumnHeader();
			this.columnHeadertime = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAttr = new System.Windows.Forms.ColumnHeader();
			this.bool_File_ContextMenu = new System.Windows.Forms.ContextMenu();
			this.mnuContextFileViewConvertDir = new System.Windows.Forms.MenuItem();
			this.menuContextFileViewConvTexToMat = new System.Windows.Forms.MenuItem();
			this.menuContextTexToObj = new System.Windows.Forms.MenuItem();
			this.mnuContextFileViewConvertObject = new System.Windows.Forms.MenuItem();
			this.mnuContextFileViewSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuContextFileViewDelete = new System.Windows.Forms.MenuItem();
			this.mnuContextFileViewRename = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.mnuItem_TexPlanar = new System.Windows.Forms.MenuItem();
			this.mnuItem_TexCylinder = new System.Windows.Forms.MenuItem();
			this.mnuItem_TexSphere = new System.Windows.Forms.MenuItem();
			this.convToolsContextMenu = new System.Windows.Forms.ContextMenu();
			this.menuExtender = new Brivelin.CyGUI.Controls.MenuExtender(this.components);
			this.mnuContextTreeConvertTexToObj = new System.Windows.Forms.MenuItem();
			this.mnuContextTreeConvertObj = new System.Windows.Forms.MenuItem();
			this.sceneGraphTree = new SceneGraphTree();
			this.panelTreeAndProp.SuspendLayout();
			this.panelExplorer.SuspendLayout();
			this.convControlFillPanel.SuspendLayout();
			this.panelPreview.SuspendLayout();
			this.PanelInnerPreview.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.panelSelectors.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sceneGraphTree)).BeginInit();
			this.SuspendLayout();
			// 
			// treeFiles
			// 
			this.treeFiles.ContextMenu = this.convDirContextMenu;
			resources.ApplyResources(this.treeFiles, "treeFiles");
			this.treeFiles.HideSelection = false;
			this.treeFiles.ImageList = this.treeFileImages;
			this.treeFiles.ItemHeight = 16;
			this.treeFiles.LabelEdit = true;
			this.treeFiles.Name = "treeFiles";
			this.treeFiles.Sorted = true;
			this.treeFiles.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFiles_AfterLabelEdit);
			this.treeFiles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFiles_AfterSelect);
			this.treeFiles.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeFiles_AfterExpand);
			// 
			// convDirContextMenu
			// 
			this.convDirContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuContextTreeConvertObj,
            this.mnuContextConvertTexToMat,
            this.mnuContextTreeConvertTexToObj,
            this.mnuContextTreeViewDelete,
            this.mnuContextTreeViewRename});
			// 
			// mnuContextConvertTexToMat
			// 
			this.menuExtender.SetExtenderEnabled(this.mnuContextConvertTexToMat, true);
			this.menuExtender.SetImageIndex(this.mnuContextConvertTexToMat, 15);
			this.mnuContextConvertTexToMat.Index = 1;
			this.mnuContextConvertTexToMat.OwnerDraw = true;
			resources.ApplyResources(this.mnuContextConvertTexToMat, "mnuContextConvertTexToMat");
			this.mnuContextConvertTexToMat.Click += new System.EventHandler(this.mnuContextConvertTexToMat_Click);
			// 
			// mnuContextTreeViewDelete
			// 
			this.menuExtender.SetImageIndex(this.mnuContextTreeViewDelete, -1);
			this.mnuContextTreeViewDelete.Index = 3;
			resources.ApplyResources(this.mnuContextTreeViewDelete, "mnuContextTreeViewDelete");
			this.mnuContextTreeViewDelete.Click += new System.EventHandler(this.mnuContextTreeViewDelete_Click);
			// 
			// mnuContextTreeViewRename
			// 
			this.menuExtender.SetImageIndex(this.mnuContextTreeViewRename, -1);
			this.mnuContextTreeViewRename.Index = 4;
			resources.ApplyResources(this.mnuContextTreeViewRename, "mnuContextTreeViewRename");
			this.mnuContextTreeViewRename.Click += new System.EventHandler(this.mnuContextTreeViewRename_Click);
			// 
			// treeFileImages
			// 
			this.treeFileImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeFileImages.ImageStream")));
			this.treeFileImages.TransparentColor = System.Drawing.Color.Transparent;
			this.treeFileImages.Images.SetKeyName(0, "");
			this.treeFileImages.Images.SetKeyName(1, "");
			this.treeFileImages.Images.SetKeyName(2, "");
			this.treeFileImages.Images.SetKeyName(3, "");
			this.treeFileImages.Images.SetKeyName(4, "");
			this.treeFileImages.Images.SetKeyName(5, "");
			this.treeFileImages.Images.SetKeyName(6, "");
			this.treeFileImages.Images.SetKeyName(7, "");
			this.treeFileImages.Images.SetKeyName(8, "");
			this.treeFileImages.Images.SetKeyName(9, "");
			this.treeFileImages.Images.SetKeyName(10, "");
			// 
			// panelTreeAndProp
			// 
			this.panelTreeAndProp.Controls.Add(this.sceneGraphTree);
			this.panelTreeAndProp.Controls.Add(this.splitter3);
			this.panelTreeAndProp.Controls.Add(this.treeFiles);
			this.panelTreeAndProp.Controls.Add(this.panelExplorer);
			resources.ApplyResources(this.panelTreeAndProp, "panelTreeAndProp");
			this.panelTreeAndProp.Name = "panelTreeAndProp";
			this.panelTreeAndProp.SizeChanged += new System.EventHandler(this.panelTreeAndProp_SizeChanged);
			// 
			// splitter3
			// 
			resources.ApplyResources(this.splitter3, "splitter3");
			this.splitter3.Name = "splitter3";
			this.splitter3.TabStop = false;
			// 
			// panelExplorer
			// 
			this.panelExplorer.Controls.Add(this.tbExplorer);
			resources.ApplyResources(this.panelExplorer, "panelExplorer");
			this.panelExplorer.Name = "panelExplorer";
			// 
			// tbExplorer
			// 
			resources.ApplyResources(this.tbExplorer, "tbExplorer");
			this.tbExplorer.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tb_BtnRefresh,
            this.tb_btnback,
            this.tb_btnForward,
            this.tb_btnDetails,
            this.tb_btnList,
            this.tb_btnLarge,
            this.tb_btnFilter,
            this.tb_btnCatalog});
			this.tbExplorer.ImageList = this.btnImages;
			this.tbExplorer.Name = "tbExplorer";
			this.tbExplorer.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbExplorer_ButtonClick);
			// 
			// tb_BtnRefresh
			// 
			resources.ApplyResources(this.tb_BtnRefresh, "tb_BtnRefresh");
			this.tb_BtnRefresh.Name = "tb_BtnRefresh";
			// 
			// tb_btnback
			// 
			resources.ApplyResources(this.tb_btnback, "tb_btnback");
			this.tb_btnback.Name = "tb_btnback";
			// 
			// tb_btnForward
			// 
			resources.ApplyResources(this.tb_btnForward, "tb_btnForward");
			this.tb_btnForward.Name = "tb_btnForward";
			// 
			// tb_btnDetails
			// 
			resources.ApplyResources(this.tb_btnDetails, "tb_btnDetails");
			this.tb_btnDetails.Name = "tb_btnDetails";
			// 
			// tb_btnList
			// 
			resources.ApplyResources(this.tb_btnList, "tb_btnList");
			this.tb_btnList.Name = "tb_btnList";
			// 
			// tb_btnLarge
			// 
			resources.ApplyResources(this.tb_btnLarge, "tb_btnLarge");
			this.tb_btnLarge.Name = "tb_btnLarge";
			// 
			// tb_btnFilter
			// 
			resources.ApplyResources(this.tb_btnFilter, "tb_btnFilter");
			this.tb_btnFilter.Name = "tb_btnFilter";
			// 
			// tb_btnCatalog
			// 
			resources.ApplyResources(this.tb_btnCatalog, "tb_btnCatalog");
			this.tb_btnCatalog.Name = "tb_btnCatalog";
			// 
			// btnImages
			// 
			this.btnImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("btnImages.ImageStream")));
			this.btnImages.TransparentColor = System.Drawing.Color.Magenta;
			this.btnImages.Images.SetKeyName(0, "");
			this.btnImages.Images.SetKeyName(1, "");
			this.btnImages.Images.SetKeyName(2, "");
			this.btnImages.Images.SetKeyName(3, "");
			this.btnImages.Images.SetKeyName(4, "");
			this.btnImages.Images.SetKeyName(5, "");
			this.btnImages.Images.SetKeyName(6, "");
			this.btnImages.Images.SetKeyName(7, "");
			this.btnImages.Images.SetKeyName(8, "");
			this.btnImages.Images.SetKeyName(9, "");
			this.btnImages.Images.SetKeyName(10, "");
			this.btnImages.Images.SetKeyName(11, "");
			this.btnImages.Images.SetKeyName(12, "");
			this.btnImages.Images.SetKeyName(13, "");
			this.btnImages.Images.SetKeyName(14, "");
			this.btnImages.Images.SetKeyName(15, "");
			this.btnImages.Images.SetKeyName(16, "");
			this.btnImages.Images.SetKeyName(17, "");
			this.btnImages.Images.SetKeyName(18, "");
			this.btnImages.Images.SetKeyName(19, "");
			this.btnImages.Images.SetKeyName(20, "");
			this.btnImages.Images.SetKeyName(21, "");
			this.btnImages.Images.SetKeyName(22, "");
			this.btnImages.Images.SetKeyName(23, "");
			this.btnImages.Images.SetKeyName(24, "");
			this.btnImages.Images.SetKeyName(25, "CatalogDir.png");
			this.btnImages.Images.SetKeyName(26, "FaceNormals16.png");
			this.btnImages.Images.SetKeyName(27, "VertexNormals16.png");
			this.btnImages.Images.SetKeyName(28, "CalcNormals.png");
			this.btnImages.Images.SetKeyName(29, "CalcTexcoords.png");
			this.btnImages.Images.SetKeyName(30, "applyTransform.png");
			this.btnImages.Images.SetKeyName(31, "combineMaterials.png");
			this.btnImages.Images.SetKeyName(32, "combineObjects.png");
			this.btnImages.Images.SetKeyName(33, "rotateview_left.png");
			this.btnImages.Images.SetKeyName(34, "rotateview_right.png");
			this.btnImages.Images.SetKeyName(35, "ConvertPicture.png");
			// 
			// convControlFillPanel
			// 
			this.convControlFillPanel.Controls.Add(this.lblDirectoryError);
			this.convControlFillPanel.Controls.Add(this.panelPreview);
			this.convControlFillPanel.Controls.Add(this.splitter2);
			this.convControlFillPanel.Controls.Add(this.listFiles);
			this.convControlFillPanel.Controls.Add(this.splitter1);
			this.convControlFillPanel.Controls.Add(this.panelTreeAndProp);
			this.convControlFillPanel.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.convControlFillPanel, "convControlFillPanel");
			this.convControlFillPanel.Name = "convControlFillPanel";
			// 
			// lblDirectoryError
			// 
			resources.ApplyResources(this.lblDirectoryError, "lblDirectoryError");
			this.lblDirectoryError.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblDirectoryError.Name = "lblDirectoryError";
			this.lblDirectoryError.TextChanged += new System.EventHandler(this.lblDirectoryError_TextChanged);
			// 
			// panelPreview
			// 
			this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelPreview.Controls.Add(this.PanelInnerPreview);
			this.panelPreview.Controls.Add(this.panelButtons);
			resources.ApplyResources(this.panelPreview, "panelPreview");
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.SizeChanged += new System.EventHandler(this.panelPreview_Resize);
			// 
			// PanelInnerPreview
			// 
			this.PanelInnerPreview.Controls.Add(this.lblWaitLoading);
			this.PanelInnerPreview.Controls.Add(this.lblLoadingResult);
			this.PanelInnerPreview.Controls.Add(this.brivelinPreview);
			resources.ApplyResources(this.PanelInnerPreview, "PanelInnerPreview");
			this.PanelInnerPreview.Name = "PanelInnerPreview";
			// 
			// lblWaitLoading
			// 
			resources.ApplyResources(this.lblWaitLoading, "lblWaitLoading");
			this.lblWaitLoading.Name = "lblWaitLoading";
			// 
			// lblLoadingResult
			// 
			resources.ApplyResources(this.lblLoadingResult, "lblLoadingResult");
			this.lblLoadingResult.Name = "lblLoadingResult";
			this.lblLoadingResult.Resize += new System.EventHandler(this.lblLoadingResult_Resize);
			// 
			// brivelinPreview
			// 
			this.brivelinPreview.AllowBrivelinTransfer = false;
			this.brivelinPreview.AllowDrop = true;
			this.brivelinPreview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
			this.brivelinPreview.BackgroundBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))), ((int)(((byte)(127)))));
			this.brivelinPreview.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
			this.brivelinPreview.BackgroundHighColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))));
			this.brivelinPreview.BackgroundLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
			this.brivelinPreview.BackgroundMode = Brivelin.CyVisu.Public.BackgroundMode.BlackWhite;
			this.brivelinPreview.BackgroundTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))));
			this.brivelinPreview.BackpicURL = "";
			this.brivelinPreview.CurrentObject = null;
			this.brivelinPreview.DisplayMode = Brivelin.CyVisu.Public.DisplayMode.GouraudTextured;
			resources.ApplyResources(this.brivelinPreview, "brivelinPreview");
			this.brivelinPreview.DrawSnapGhost = true;
			this.brivelinPreview.FixedLineColor = System.Drawing.Color.Black;
			this.brivelinPreview.FixedLines = false;
			this.brivelinPreview.InternalLightsOn = true;
			this.brivelinPreview.MaterialBasePath = "";
			this.brivelinPreview.MeasurementFactor = 1;
			this.brivelinPreview.MeasurementLabel = "m";
			this.brivelinPreview.MeasurementsVisible = true;
			this.brivelinPreview.MenuEnabled = true;
			this.brivelinPreview.Name = "brivelinPreview";
			this.brivelinPreview.ObjectBasePath = "";
			this.brivelinPreview.ObjectsLightsOn = false;
			this.brivelinPreview.ObjectURL = "";
			this.brivelinPreview.Ortho = false;
			this.brivelinPreview.PhiPsiLocked = false;
			this.brivelinPreview.PickRadius = 7.5;
			this.brivelinPreview.RayAntialias = Brivelin.Preview.AntialiasMode.Supersampling;
			this.brivelinPreview.ShowFaceNormals = false;
			this.brivelinPreview.ShowVertexNormals = false;
			this.brivelinPreview.SnapEditing = false;
			this.brivelinPreview.SnapEnabled = true;
			this.brivelinPreview.SnapPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.brivelinPreview.SnapPointHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.brivelinPreview.SnapPointRadius = 16;
			this.brivelinPreview.SnapPointsVisible = false;
			this.brivelinPreview.SnapPointTransparency = 0.25;
			this.brivelinPreview.SnapRadius = 0.3;
			this.brivelinPreview.SnapsOn = ((Brivelin.CyVisu.Public.SnapFlags)(((((Brivelin.CyVisu.Public.SnapFlags.AxisEndPoints | Brivelin.CyVisu.Public.SnapFlags.VertexSnap) 
            | Brivelin.CyVisu.Public.SnapFlags.PointSnap) 
            | Brivelin.CyVisu.Public.SnapFlags.FaceMidPoints))));
			this.brivelinPreview.TextureBasePath = "";
			this.brivelinPreview.UIEnabled = true;
			this.brivelinPreview.Zoom = 100;
			this.brivelinPreview.ObjectClicked += new Brivelin.Preview.PickedEventFunc(this.brivelinPreview_ObjectClicked);
			this.brivelinPreview.DragDrop += new System.Windows.Forms.DragEventHandler(this.brivelinPreview_DragDrop);
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.panelSelectors);
			this.panelButtons.Controls.Add(this.tbAppearenceStyle);
			resources.ApplyResources(this.panelButtons, "panelButtons");
			this.panelButtons.Name = "panelButtons";
			// 
			// panelSelectors
			// 
			this.panelSelectors.Controls.Add(this.textureTransformSelector);
			resources.ApplyResources(this.panelSelectors, "panelSelectors");
			this.panelSelectors.Name = "panelSelectors";
			// 
			// textureTransformSelector
			// 
			resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
			this.textureTransformSelector.Name = "textureTransformSelector";
			this.textureTransformSelector.TextureTransform = null;
			this.textureTransformSelector.PopupClosed += new System.EventHandler(this.textureTransformSelector_PopupClosed);
			this.textureTransformSelector.TextureTransformed += new System.EventHandler(this.textureTransformSelector_TextureTransformed);
			this.textureTransformSelector.PopupOpening += new System.EventHandler(this.textureTransformSelector_PopupOpening);
			// 
			// tbAppearenceStyle
			// 
			resources.ApplyResources(this.tbAppearenceStyle, "tbAppearenceStyle");
			this.tbAppearenceStyle.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btnGouroudTextured,
            this.btnFlatTextured,
            this.btnFlatShaded,
            this.btnWire,
            this.btnHiddenWire,
            this.btnSeperator1,
            this.btnShowVertexNormals,
            this.btnShowFaceNormals,
            this.btnSperator5,
            this.btnConvertFile,
            this.btnSaveObject,
            this.btnSaveObjectAs,
            this.btnSeperator2,
            this.btnChangeMaterial,
            this.btnSeperator3,
            this.btnLoadDefaults,
            this.btnSeperator4,
            this.btnLightSource,
            this.btnInvertSurface,
            this.btnRecalcNormals,
            this.btnRecalcTexcoords,
            this.btnApplyTransform,
            this.btnCombineMaterials,
            this.btnCombineObjects,
            this.btnRotateLeft,
            this.btnRotateRight});
			this.tbAppearenceStyle.ImageList = this.btnImages;
			this.tbAppearenceStyle.Name = "tbAppearenceStyle";
			this.tbAppearenceStyle.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbAppearenceStyle_ButtonClick);
			// 
			// btnGouroudTextured
			// 
			resources.ApplyResources(this.btnGouroudTextured, "btnAppearenceGouroudTextured");
			this.btnGouroudTextured.Name = "btnAppearenceGouroudTextured";
			this.btnGouroudTextured.Pushed = true;
			// 
			// btnFlatTextured
			// 
			resources.ApplyResources(this.btnFlatTextured, "btnAppearenceFlatTextured");
			this.btnFlatTextured.Name = "btnAppearenceFlatTextured";
			// 
			// btnFlatShaded
			// 
			resources.ApplyResources(this.btnFlatShaded, "btnAppearenceFlatShaded");
			this.btnFlatShaded.Name = "btnAppearenceFlatShaded";
			// 
			// btnWire
			// 
			resources.ApplyResources(this.btnWire, "btnAppearenceWire");
			this.btnWire.Name = "btnAppearenceWire";
			// 
			// btnHiddenWire
			// 
			resources.ApplyResources(this.btnHiddenWire, "btnAppearenceHiddenWire");
			this.btnHiddenWire.Name = "btnAppearenceHiddenWire";
			// 
			// btnSeperator1
			// 
			this.btnSeperator1.Name = "tbSeperator";
			this.btnSeperator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnShowVertexNormals
			// 
			resources.ApplyResources(this.btnShowVertexNormals, "btnShowVertexNormals");
			this.btnShowVertexNormals.Name = "btnShowVertexNormals";
			// 
			// btnShowFaceNormals
			// 
			resources.ApplyResources(this.btnShowFaceNormals, "btnShowFaceNormals");
			this.btnShowFaceNormals.Name = "btnShowFaceNormals";
			// 
			// btnSperator5
			// 
			this.btnSperator5.Name = "btnSperator5";
			this.btnSperator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnConvertFile
			// 
			resources.ApplyResources(this.btnConvertFile, "tbConvertFile");
			this.btnConvertFile.Name = "tbConvertFile";
			// 
			// btnSaveObject
			// 
			resources.ApplyResources(this.btnSaveObject, "btnSaveObject");
			this.btnSaveObject.Name = "btnSaveObject";
			// 
			// btnSaveObjectAs
			// 
			resources.ApplyResources(this.btnSaveObjectAs, "tbConvertFileAndSaveUnder");
			this.btnSaveObjectAs.Name = "tbConvertFileAndSaveUnder";
			// 
			// btnSeperator2
			// 
			this.btnSeperator2.Name = "tbSeperator2";
			this.btnSeperator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnChangeMaterial
			// 
			resources.ApplyResources(this.btnChangeMaterial, "btnChangeMaterial");
			this.btnChangeMaterial.Name = "btnChangeMaterial";
			this.btnChangeMaterial.Tag = "";
			// 
			// btnSeperator3
			// 
			this.btnSeperator3.Name = "btnSeperator3";
			this.btnSeperator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnLoadDefaults
			// 
			resources.ApplyResources(this.btnLoadDefaults, "btnLoadDefaults");
			this.btnLoadDefaults.Name = "btnLoadDefaults";
			// 
			// btnSeperator4
			// 
			this.btnSeperator4.Name = "btnSeperator4";
			this.btnSeperator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnSeperator4
			// 
			resources.ApplyResources(this.btnSeperator4, "btnSeperator4");
			// 
			// btnLightSource
			// 
			this.btnLightSource.DropDownMenu = this.toolsBarLightSource;
			resources.ApplyResources(this.btnLightSource, "btnLightSource");
			this.btnLightSource.Name = "btnLightSource";
			// 
			// toolsBarLightSource
			// 
			this.toolsBarLightSource.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAmbientLight,
            this.menuItemDirectionalLight,
            this.menuItemPointLight,
            this.menuItemSpotLight});
			// 
			// menuItemAmbientLight
			// 
			this.menuExtender.SetImageIndex(this.menuItemAmbientLight, -1);
			this.menuItemAmbientLight.Index = 0;
			resources.ApplyResources(this.menuItemAmbientLight, "menuItemAmbientLight");
			this.menuItemAmbientLight.Click += new System.EventHandler(this.menuItemLight_Click);
			// 
			// menuItemDirectionalLight
			// 
			this.menuExtender.SetImageIndex(this.menuItemDirectionalLight, -1);
			this.menuItemDirectionalLight.Index = 1;
			resources.ApplyResources(this.menuItemDirectionalLight, "menuItemDirectionalLight");
			this.menuItemDirectionalLight.Click += new System.EventHandler(this.menuItemLight_Click);
			// 
			// menuItemPointLight
			// 
			this.menuExtender.SetImageIndex(this.menuItemPointLight, -1);
			this.menuItemPointLight.Index = 2;
			resources.ApplyResources(this.menuItemPointLight, "menuItemPointLight");
			this.menuItemPointLight.Click += new System.EventHandler(this.menuItemLight_Click);
			// 
			// menuItemSpotLight
			// 
			this.menuExtender.SetImageIndex(this.menuItemSpotLight, -1);
			this.menuItemSpotLight.Index = 3;
			resources.ApplyResources(this.menuItemSpotLight, "menuItemSpotLight");
			this.menuItemSpotLight.Click += new System.EventHandler(this.menuItemLight_Click);
			// 
			// btnInvertSurface
			// 
			resources.ApplyResources(this.btnInvertSurface, "btnInvertSurface");
			this.btnInvertSurface.Name = "btnInvertSurface";
			// 
			// btnRecalcNormals
			// 
			resources.ApplyResources(this.btnRecalcNormals, "btnRecalcNormals");
			this.btnRecalcNormals.Name = "btnRecalcNormals";
			// 
			// btnRecalcTexcoords
			// 
			resources.ApplyResources(this.btnRecalcTexcoords, "btnRecalcTexcoords");
			this.btnRecalcTexcoords.Name = "btnRecalcTexcoords";
			// 
			// btnApplyTransform
			// 
			resources.ApplyResources(this.btnApplyTransform, "btnApplyTransform");
			this.btnApplyTransform.Name = "btnApplyTransform";
			// 
			// btnCombineMaterials
			// 
			resources.ApplyResources(this.btnCombineMaterials, "btnCombineMaterials");
			this.btnCombineMaterials.Name = "btnCombineMaterials";
			// 
			// btnCombineObjects
			// 
			resources.ApplyResources(this.btnCombineObjects, "btnCombineObjects");
			this.btnCombineObjects.Name = "btnCombineObjects";
			// 
			// btnRotateLeft
			// 
			resources.ApplyResources(this.btnRotateLeft, "btnRotateLeft");
			this.btnRotateLeft.Name = "btnRotateLeft";
			// 
			// btnRotateRight
			// 
			resources.ApplyResources(this.btnRotateRight, "btnRotateRight");
			this.btnRotateRight.Name = "btnRotateRight";
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// listFiles
			// 
			this.listFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFile,
            this.columnHeaderSize,
            this.columnHeadertime,
            this.columnHeaderAttr});
			this.listFiles.ContextMenu = this.bool_File_ContextMenu;
			resources.ApplyResources(this.listFiles, "listFiles");
			this.listFiles.HideSelection = false;
			this.listFiles.Name = "listFiles";
			this.listFiles.UseCompatibleStateImageBehavior = false;
			this.listFiles.View = System.Windows.Forms.View.Details;
			this.listFiles.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listFiles_AfterLabelEdit);
			this.listFiles.SelectedIndexChanged += new System.EventHandler(this.listFiles_SelectedIndexChanged);
			this.listFiles.DoubleClick += new System.EventHandler(this.listFiles_DoubleClick);
			this.listFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listFiles_KeyDown);
			// 
			// columnHeaderFile
			// 
			resources.ApplyResources(this.columnHeaderFile, "columnHeaderFile");
			// 
			// columnHeaderSize
			// 
			resources.ApplyResources(this.columnHeaderSize, "columnHeaderSize");
			// 
			// columnHeadertime
			// 
			resources.ApplyResources(this.columnHeadertime, "columnHeadertime");
			// 
			// columnHeaderAttr
			// 
			resources.ApplyResources(this.columnHeaderAttr, "columnHeaderAttr");
			// 
			// bool_File_ContextMenu
			// 
			this.bool_File_ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuContextFileViewConvertDir,
            this.menuContextFileViewConvTexToMat,
            this.menuContextTexToObj,
            this.mnuContextFileViewConvertObject,
            this.mnuContextFileViewSaveAs,
            this.menuItem3,
            this.mnuContextFileViewDelete,
            this.mnuContextFileViewRename});
			// 
			// mnuContextFileViewConvertDir
			// 
			this.menuExtender.SetExtenderEnabled(this.mnuContextFileViewConvertDir, true);
			this.menuExtender.SetImageIndex(this.mnuContextFileViewConvertDir, 15);
			this.mnuContextFileViewConvertDir.Index = 0;
			this.mnuContextFileViewConvertDir.OwnerDraw = true;
			resources.ApplyResources(this.mnuContextFileViewConvertDir, "mnuContextFileViewConvertDir");
			this.mnuContextFileViewConvertDir.Click += new System.EventHandler(this.mnuContextFileViewConvertDirAndSubDirs_Click);
			// 
			// menuContextFileViewConvTexToMat
			// 
			this.menuExtender.SetImageIndex(this.menuContextFileViewConvTexToMat, 15);
			this.menuContextFileViewConvTexToMat.Index = 1;
			resources.ApplyResources(this.menuContextFileViewConvTexToMat, "mnuFileViewContextConvTexToMat");
			this.menuContextFileViewConvTexToMat.Click += new System.EventHandler(this.mnuContextConvertTexToMat_Click);
			// 
			// menuContextTexToObj
			// 
			this.menuExtender.SetImageIndex(this.menuContextTexToObj, 35);
			this.menuContextTexToObj.Index = 2;
			resources.ApplyResources(this.menuContextTexToObj, "menuContextTexToObj");
			this.menuContextTexToObj.Click += new System.EventHandler(this.mnuContextTreeConvertTexToObj_Click);
			// 
			// mnuContextFileViewConvertObject
			// 
			this.menuExtender.SetExtenderEnabled(this.mnuContextFileViewConvertObject, true);
			this.menuExtender.SetImageIndex(this.mnuContextFileViewConvertObject, 12);
			this.mnuContextFileViewConvertObject.Index = 3;
			this.mnuContextFileViewConvertObject.OwnerDraw = true;
			resources.ApplyResources(this.mnuContextFileViewConvertObject, "mnuContextFileViewConvertObject");
			this.mnuContextFileViewConvertObject.Click += new System.EventHandler(this.mnuContextFileViewConvertObject_Click);
			// 
			// mnuContextFileViewSaveAs
			// 
			this.menuExtender.SetExtenderEnabled(this.mnuContextFileViewSaveAs, true);
			this.menuExtender.SetImageIndex(this.mnuContextFileViewSaveAs, 14);
			this.mnuContextFileViewSaveAs.Index = 4;
			this.mnuContextFileViewSaveAs.OwnerDraw = true;
			resources.ApplyResources(this.mnuContextFileViewSaveAs, "mnuContextFileViewSaveAs");
			this.mnuContextFileViewSaveAs.Click += new System.EventHandler(this.mnuContextFileViewSaveAs_Click);
			// 
			// menuItem3
			// 
			this.menuExtender.SetImageIndex(this.menuItem3, -1);
			this.menuItem3.Index = 5;
			resources.ApplyResources(this.menuItem3, "menuItem3");
			// 
			// mnuContextFileViewDelete
			// 
			this.menuExtender.SetImageIndex(this.mnuContextFileViewDelete, -1);
			this.mnuContextFileViewDelete.Index = 6;
			resources.ApplyResources(this.mnuContextFileViewDelete, "mnuContextFileViewDelete");
			this.mnuContextFileViewDelete.Click += new System.EventHandler(this.mnuContextFileViewDelete_Click);
			// 
			// mnuContextFileViewRename
			// 
			this.menuExtender.SetImageIndex(this.mnuContextFileViewRename, -1);
			this.mnuContextFileViewRename.Index = 7;
			resources.ApplyResources(this.mnuContextFileViewRename, "mnuContextFileViewRename");
			this.mnuContextFileViewRename.Click += new System.EventHandler(this.mnuContextFileViewRename_Click);
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			this.splitter1.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoving);
			this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
			// 
			// mnuItem_TexPlanar
			// 
			this.menuExtender.SetImageIndex(this.mnuItem_TexPlanar, -1);
			this.mnuItem_TexPlanar.Index = 0;
			resources.ApplyResources(this.mnuItem_TexPlanar, "mnuItem_TexPlanar");
			this.mnuItem_TexPlanar.Click += new System.EventHandler(this.mnu_CalcTexCoord_Planar_Click);
			// 
			// mnuItem_TexCylinder
			// 
			this.menuExtender.SetImageIndex(this.mnuItem_TexCylinder, -1);
			this.mnuItem_TexCylinder.Index = 1;
			resources.ApplyResources(this.mnuItem_TexCylinder, "mnuItem_TexCylinder");
			this.mnuItem_TexCylinder.Click += new System.EventHandler(this.mnu_CalcTexCoord_Cylinder_Click);
			// 
			// mnuItem_TexSphere
			// 
			this.menuExtender.SetImageIndex(this.mnuItem_TexSphere, -1);
			this.mnuItem_TexSphere.Index = 2;
			resources.ApplyResources(this.mnuItem_TexSphere, "mnuItem_TexSphere");
			this.mnuItem_TexSphere.Click += new System.EventHandler(this.mnu_CalcTexCoord_Sphere_Click);
			// 
			// convToolsContextMenu
			// 
			this.convToolsContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuItem_TexPlanar,
            this.mnuItem_TexCylinder,
            this.mnuItem_TexSphere});
			// 
			// menuExtender
			// 
			this.menuExtender.ImageList = this.btnImages;
			// 
			// mnuContextTreeConvertTexToObj
			// 
			this.menuExtender.SetImageIndex(this.mnuContextTreeConvertTexToObj, 35);
			this.mnuContextTreeConvertTexToObj.Index = 2;
			resources.ApplyResources(this.mnuContextTreeConvertTexToObj, "mnuContextTreeConvertTexToObj");
			this.mnuContextTreeConvertTexToObj.Click += new System.EventHandler(this.mnuContextTreeConvertTexToObj_Click);
			// 
			// mnuContextTreeConvertObj
			// 
			this.menuExtender.SetImageIndex(this.mnuContextTreeConvertObj, -1);
			this.mnuContextTreeConvertObj.Index = 0;
			resources.ApplyResources(this.mnuContextTreeConvertObj, "mnuContextTreeConvertObj");
			this.mnuContextTreeConvertObj.Click += new System.EventHandler(this.mnuContextFileViewConvertDirAndSubDirs_Click);
			// 
			// sceneGraphTree
			// 
			resources.ApplyResources(this.sceneGraphTree, "sceneGraphTree");
			this.sceneGraphTree.Filename = null;
			this.sceneGraphTree.Name = "sceneGraphTree";
			this.sceneGraphTree.VisuPreview = null;
			this.sceneGraphTree.SelectionChanged += new global::Brivelin.PlugIns.Converter.SceneGraphTree.SelectionChangedFunc(this.SceneGraphTreeSelectionChanged);
			this.sceneGraphTree.ObjectChanged += new global::Brivelin.PlugIns.Converter.SceneGraphTree.ObjectChangedEvent(this.SceneGraphTreeObjectChanged);
			// 
			// ConvControl
			// 
			this.Controls.Add(this.convControlFillPanel);
			this.Name = "ConvControl";
			resources.ApplyResources(this, "$this");
			this.Click += new System.EventHandler(this.ConvControl_GotFocus);
			this.ParentChanged += new System.EventHandler(this.ConvControl_ParentChanged);
			this.panelTreeAndProp.ResumeLayout(false);
			this.panelExplorer.ResumeLayout(false);
			this.panelExplorer.PerformLayout();
			this.convControlFillPanel.ResumeLayout(false);
			this.convControlFillPanel.PerformLayout();
			this.panelPreview.ResumeLayout(false);
			this.PanelInnerPreview.ResumeLayout(false);
			this.PanelInnerPreview.PerformLayout();
			this.panelButtons.ResumeLayout(false);
			this.panelButtons.PerformLayout();
			this.panelSelectors.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sceneGraphTree)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gets the wildcards.
		/// </summary>
		/// <value></value>
		public string Wildcards
		{
			get
			{
				// The filter string, for example "*.*" or the wildcards saved with an active
				// filter.
				return this.curSubDirName;
			}
		}

		/// <summary>
		/// Gets a value indicating whether [preview loading].
		/// </summary>
		public bool PreviewLoading
		{
			get
			{
				// loadSink is set when ReadObject starts an async load and cleared by
				// StopPreviewLoading. ObjectLoaded does not clear it.
				if (this.loadSink == null)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets the brivelin preview.
		/// </summary>
		public BrivelinPreview BrivelinPreview
		{
			get
			{
				return this.brivelinPreview;
			}
		}

		/// <summary>
		/// Gets the current dir.
		/// </summary>
		public string CurrentDir
		{
			get
			{
				// Null while the root node is selected. Otherwise it ends with a directory
				// separator.
				return this.curDir;
			}
		}

		/// <summary>
		/// Called on each status tick of the async loader, which can come from the loader's thread.
		/// </summary>
		private void ThreadSink_Status(StatusTickEventArgs e)
		{

			switch (e.State)
			{
				case ThreadBaseState.Running:
					break;
				default:
				    // Any state other than Running ends the load. Invoke runs ObjectLoaded on the
				    // UI thread and waits for it.
				    if (InvokeRequired)
                    {
                        this.Invoke(new Converter.VoidDelegate(this.ObjectLoaded));
				    }
				    else
                    {
                        ObjectLoaded();
				    }
				    break;
			}
		}

		private void panelTreeAndProp_SizeChanged(object sender, EventArgs e)
		{
			// The event can fire during InitializeComponent, before the preview exists.
			if (this.brivelinPreview == null)
			{
				return;
			}
			if (!this.brivelinPreview.Visible)
			{
				// With no preview shown, the file tree takes the whole panel height.
				this.treeFiles.Height = this.panelTreeAndProp.Height;
			}
			// A tree taller than the control, or one collapsed to zero, is reset to two thirds of
			// the control height. Integer division applies, so a height of 100 gives 100 / 3 * 2 =
			// 66.
			if (this.treeFiles.Height >= this.Height || this.treeFiles.Height == 0)
			{
				this.treeFiles.Height = this.Height / 3 * 2;
			}
		}

		private void tbAppearenceStyle_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			int index = -1;
			// Every button is compared, so the last match wins. Each button appears once, so that
			// is its only position.
			for (int i = 0; i < this.tbAppearenceStyle.Buttons.Count; i++)
			{
				if (e.Button == this.tbAppearenceStyle.Buttons[i])
				{
					index = i;
				}
			}

			// The toolbar index is cast straight to PreviewButton, so the enum values must match
			// button positions in tbAppearenceStyle, separators included. For example, ConvertFile
			// is 9 because btnSperator5 sits at 8. If no button matches, index stays -1 and no
			// case runs.
			PreviewButton button = (PreviewButton) index;
			// Only the five display-mode buttons (0 to 4) are mutually exclusive. Clearing every
			// Pushed flag first leaves just the clicked mode pushed. The normals toggles and other
			// buttons keep their own state.
			if (button < PreviewButton.Seperator1)
			{
				for (int i = 0; i < this.tbAppearenceStyle.Buttons.Count; i++)
				{
					this.tbAppearenceStyle.Buttons[i].Pushed = false;
				}
			}
			switch (button)
			{
				case PreviewButton.GouroudTextured:
					this.brivelinPreview.DisplayMode = DisplayMode.GouraudTextured;
					e.Button.Pushed = true;
					break;
				case PreviewButton.FlatTextured:
					this.brivelinPreview.DisplayMode = DisplayMode.FlatTextured;
					e.Button.Pushed = true;
					break;
				case PreviewButton.FlatShaded:
					this.brivelinPreview.DisplayMode = DisplayMode.FlatShaded;
					e.Button.Pushed = true;
					break;
				case PreviewButton.DisplayModeWire:
					this.brivelinPreview.DisplayMode = DisplayMode.Wire;
					e.Button.Pushed = true;
					break;
				case PreviewButton.DisplayModeHiddenWire:
					this.brivelinPreview.DisplayMode = DisplayMode.HiddenWire;
					e.Button.Pushed = true;
					break;
				// The normals buttons act as toggles. Their pushed state copies the preview flag
				// after it is flipped.
				case PreviewButton.ShowFaceNormals:
					this.brivelinPreview.ShowFaceNormals = !this.brivelinPreview.ShowFaceNormals;
					e.Button.Pushed = this.brivelinPreview.ShowFaceNormals;
					break;
				case PreviewButton.ShowVertexNormals:
					this.brivelinPreview.ShowVertexNormals = !this.brivelinPreview.ShowVertexNormals;
					e.Button.Pushed = this.brivelinPreview.ShowVertexNormals;
					break;
				// Save and Convert both go through EasySaveAs, which writes a .cyg file next to
				// the model's current path.
				case PreviewButton.SaveObject:
					EasySaveAs();
					break;
				case PreviewButton.SaveObjectAs:
					SaveAs();
					break;
				case PreviewButton.ConvertFile:
					EasySaveAs();
					break;
				case PreviewButton.ChangeMaterial:
					ApplyMaterialProperties();
					break;
				case PreviewButton.LoadDefaults:
					if (this.sceneGraphTree.Model == null)
					{
						break;
					}
					if (this.loadMatDefaultsDialog.ShowDialog(this) == DialogResult.OK)
					{
						// The settings are copied into a new BatchSettings, so later edits in the
						// shared dialog object do not change the model's stored defaults.
						this.sceneGraphTree.Model.ExportSettings = new BatchSettings(this.loadMatDefaultsDialog);
					}
					break;
				case PreviewButton.AddLightSource:
					// The light menu opens just below the clicked button: same X, with Y moved
					// down by the button's height.
					this.toolsBarLightSource.Show(e.Button.Parent, new Point(e.Button.Rectangle.X, e.Button.Rectangle.Y + e.Button.Rectangle.Height));
					break;
				case PreviewButton.RevertFaces:
					RevertObject();
					break;
				case PreviewButton.RecalcNormals:
					RecalcNormalsOfObjects();
					break;
				case PreviewButton.RecalcTexcoords:
					// The texture-coordinate menu offers planar, cylindrical and spherical mapping
					// for the selected objects.
					this.convToolsContextMenu.Show(e.Button.Parent, new Point(e.Button.Rectangle.X, e.Button.Rectangle.Y + e.Button.Rectangle.Height));
					break;
				case PreviewButton.ApplyTransform:
					ApplyTransform();
					break;
				case PreviewButton.CombineMaterials:
					CombineMaterials();
					break;
				case PreviewButton.CombineObjects:
					CombineObjects();
					break;
				case PreviewButton.RotateLeft:
					// This rotates by a quarter turn (PI / 2) about Z. The object is changed in
					// place, so repeated clicks add up. It assumes CurrentObject is set, which
					// DataTransfer ensures by disabling panelButtons when it is null.
					this.brivelinPreview.CurrentObject.TransformControl.RotateZ(Math.PI / 2.0);
					this.brivelinPreview.Refresh();
					break;
				case PreviewButton.RotateRight:
					this.brivelinPreview.CurrentObject.TransformControl.RotateZ(-Math.PI / 2.0);
					this.brivelinPreview.Refresh();
					break;
			}
		}

		private void tbExplorer_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// The cases are positions in tbExplorer.Buttons and match the Action enum values, so
			// the buttons must stay in that order.
			switch (this.tbExplorer.Buttons.IndexOf(e.Button))
			{
				// Refresh rebuilds the list without a history entry and reselects the current file
				// by name.
				case 0:
					ExplorerView(false, Path.GetFileName(this.actFile));
					break;
				case 1:
					ExplorerPrior();
					break;
				case 2:
					ExplorerNext();
					break;
				case 3:
					this.listFiles.View = View.Details;
					break;
				case 4:
					this.listFiles.View = View.List;
					break;
				case 5:
					this.listFiles.View = View.LargeIcon;
					break;
				case 6:
					// The filter dialog can change both the wildcard and the visible drive types.
					FilterCatalogDownload();
					break;
				case 7:
					// The catalog button jumps to the object file type's default path, but only
					// when that directory already exists as a node under the root.
					TreeNode existingDir = this.fTFileHandler.FindDirectory(this.treeFiles.Nodes[0], IOManager.IORegistry[CyFileType.Object].DefaultPaths.GetDefaultPath());
					if (existingDir != null)
					{
						this.treeFiles.SelectedNode = existingDir;
						ExplorerView(true, string.Empty);
					}
					break;
			}
		}

		private void brivelinPreview_ObjectClicked(object sender, IObjectPickedEventArgs e)
		{
			// A plain click replaces the selection. Shift adds the picked node, and Control
			// toggles it. With any other modifier combination, neither branch of the else runs and
			// the selection stays as it was.
			if (ModifierKeys != Keys.Shift && ModifierKeys != Keys.Control)
			{
				// delete recent selection
				for (int i = 0; i < this.currentObjects.Count; i++)
				{
					this.currentObjects[i].Selected = false;
				}
				this.currentObjects.Clear();

				// A click on empty space has no SubNode, so it only clears the selection.
				if (e.SubNode != null)
				{
					this.currentObjects.Add(e.SubNode);
					e.SubNode.Selected = true;
				}
			}
			else
			{
				// multi selection allowed
				if (ModifierKeys == Keys.Shift && e.SubNode != null)
				{
					e.SubNode.Selected = true;
					this.currentObjects.Add(e.SubNode);
				}
				if (ModifierKeys == Keys.Control && e.SubNode != null)
				{
					// The list membership is decided from the old Selected state before it is
					// flipped, so the list and the flags stay in step.
					if (e.SubNode.Selected == true)
						this.currentObjects.Remove(e.SubNode);
					else
						this.currentObjects.Add(e.SubNode);

					e.SubNode.Selected = !e.SubNode.Selected;
				}
			}
			// update editors
			this.sceneGraphTree.SelectNodes(this.currentObjects);
			DataTransfer();
			this.brivelinPreview.Redraw();
		}

		private void splitter1_SplitterMoving(object sender, SplitterEventArgs e)
		{
			if (!this.resizelock)
			{
				// Only the first SplitterMoving event of a drag records the tree height.
				// SplitterMoved restores that height, so dragging splitter1 does not change the
				// file tree's share of the panel.
				this.preservedTreeViewSize = this.treeFiles.Height;
				this.resizelock = true;
			}
		}

		private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
		{
			this.resizelock = false;
			this.treeFiles.Height = this.preservedTreeViewSize;
		}

		private void listFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			// lastActionRefreshView is set while this code clears the selection itself. It stops
			// this handler from re-entering and asking the save question a second time.
			if (this.lastActionRefreshView || this.listFiles.SelectedItems.Count == 0)
			{
				return;
			}
			// An error message left over from an earlier failed load is hidden first.
			this.lblLoadingResult.Visible = false;

			// IsDirty is read as the model's unsaved-changes flag. Yes saves through ApplyAndSave(),
			// and No drops the flag. Cancel clears the list selection so the current model stays
			// loaded.
			if (this.sceneGraphTree.Model != null && this.sceneGraphTree.Model.IsDirty)
			{
				DialogResult result = MessageBox.Show(ResourceHelper.GetString("msgSaveObject"), ResourceHelper.GetString("strSaveObjectTitle"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					this.sceneGraphTree.Model.ApplyAndSave();
				}
				if (result == DialogResult.No)
				{
					this.sceneGraphTree.Model.IsDirty = false;
				}
				if (result == DialogResult.Cancel)
				{
					this.lastActionRefreshView = true;
					if (this.listFiles.SelectedItems.Count > 0)
						this.listFiles.SelectedItems.Clear();
					this.lastActionRefreshView = false;
					return;
				}
				// After saving or discarding, the buttons are refreshed before the new item is
				// loaded.
				SceneGraphRefresh();
			}
			// The old selection belongs to the object being replaced, so it is dropped.
			this.currentObjects.Clear();
			this.actFile = string.Copy(this.listFiles.SelectedItems[0].Text);
			// previousValidDir ends with a separator, so appending the item name gives a full
			// path. For example, "C:\models\" and "car.obj" give "C:\models\car.obj".
			string completePathOfFile = this.previousValidDir;
			// A selected entry can be a drive root rather than a name inside previousValidDir. In
			// that case it is used as the full path instead of being appended.
			if (!FileHandler.IsDrive(new DirectoryInfo(FileHandler.AddPathSeperator(this.actFile))))
			{
				completePathOfFile += this.actFile;
			}
			else
			{
                completePathOfFile = this.actFile;
            }

            DirectoryInfo directory = new DirectoryInfo(completePathOfFile);
			bool isDirectory = directory.Exists;
			if (!isDirectory)
			{
				// For a file, curDir stays the directory shown in the tree, and the file path is
				// curDir plus the item name.
				this.curDir = this.previousValidDir;
				PreviewSelectedFile(this.curDir + this.actFile);
			}
			else
			{
				// For a directory, curDir moves into it with a trailing separator and the preview
				// is hidden. Navigating into it is left to a double-click.
				this.curDir = completePathOfFile + Path.DirectorySeparatorChar;
				this.brivelinPreview.Visible = false;
				DataTransfer();
			}

			// The file-only and directory-only context entries are swapped so the menu matches the
			// kind of item selected.
			this.mnuContextFileViewConvertObject.Visible = !isDirectory;
			this.mnuContextFileViewSaveAs.Visible = !isDirectory;
			this.mnuContextFileViewConvertDir.Visible = isDirectory;
		}

		private void listFiles_DoubleClick(object sender, EventArgs e)
		{
			if (this.listFiles.SelectedItems.Count == 0)
			{
				return;
			}
			// The item's position in the list matters here. ".." is recognised only at index 0.
			int index = this.listFiles.SelectedItems[0].Index;

			// On a real file below the root node, a double-click opens it with its registered
			// application rather than navigating.
			if (this.treeFiles.SelectedNode.Parent != null &&
				File.Exists(this.curDir + this.listFiles.SelectedItems[0].Text))
			{
				this.fTFileHandler.LaunchRegisteredFile(Path.Combine(this.curDir, this.listFiles.SelectedItems[0].Text));
				return;
			}
			else if (index == 0 && this.listFiles.SelectedItems[0].Text == "..")
			{
				// Selecting the parent node raises treeFiles_AfterSelect, which refills the list
				// for that directory.
				this.treeFiles.SelectedNode = this.treeFiles.SelectedNode.Parent;
			}
			else
			{
				string dirName = this.listFiles.SelectedItems[0].Text;
				// currentDirIndex is set by AddFilesToView, apparently as the last index that
				// holds a directory entry. Items at or below it are matched by name against the
				// child tree nodes.
				if (index <= this.currentDirIndex)
				{
					int childCount = this.treeFiles.SelectedNode.Nodes.Count;
					for (int i = 0; i < childCount; i++)
					{
						if (this.treeFiles.SelectedNode.Nodes[i].Text == dirName)
						{
							this.treeFiles.SelectedNode = this.treeFiles.SelectedNode.Nodes[i];
							break;
						}
					}
				}
			}
			// Whatever node is now selected gets its grandchildren loaded and is expanded.
			treeFiles_GetSubDirectories(this.treeFiles.SelectedNode);

			this.treeFiles.SelectedNode.Expand();
		}

		private void listFiles_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			string oldName = this.listFiles.Items[e.Item].Text;
			string newName = e.Label;
			// A null label means the edit ended without a change.
			if (newName == null)
			{
				e.CancelEdit = true;
				return;
			}
			// RenameFile takes the new path first and the old path second.
			if (!this.fTFileHandler.RenameFile(this.curDir + newName, this.curDir + oldName))
			{
				// A failed rename cancels the edit, so the list keeps the old name.
				e.CancelEdit = true;
			}
			// The list is rebuilt and the new name reselected, whether or not the rename
			// succeeded.
			ExplorerView(false, newName);
		}

		private void listFiles_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				// Every selected item, files and directories alike, is turned into a full path
				// under curDir.
				string[] files = new string[this.listFiles.SelectedItems.Count];
				for (int i = 0; i < this.listFiles.SelectedItems.Count; i++)
				{
					files[i] = this.curDir + this.listFiles.SelectedItems[i].Text;
				}
				this.fTFileHandler.DeleteFiles(files, true);
				// After deleting, the list is rebuilt with nothing selected.
				ExplorerView(false, string.Empty);
			}
			if (e.KeyCode == Keys.F5)
			{
				// F5 does the same as the Refresh toolbar button.
				ExplorerView(false, Path.GetFileName(this.actFile));
			}
		}

		private void mnuContextFileViewDelete_Click(object sender, EventArgs e)
		{
			// Does the same as the Delete key in the list.
			string[] files = new string[this.listFiles.SelectedItems.Count];
			for (int i = 0; i < this.listFiles.SelectedItems.Count; i++)
			{
				files[i] = this.curDir + this.listFiles.SelectedItems[i].Text;
			}
			this.fTFileHandler.DeleteFiles(files, true);
			ExplorerView(false, string.Empty);
		}
		private void mnuContextFileViewRename_Click(object sender, EventArgs e)
		{
			if (this.listFiles.SelectedItems.Count == 0)
			{
				return;
			}
			// ExplorerView turns LabelEdit off at the root, so there the rename menu does nothing.
			if (this.listFiles.LabelEdit)
			{
				this.listFiles.SelectedItems[0].BeginEdit();
			}
		}

		private void mnuContextFileViewConvertObject_Click(object sender, EventArgs e)
		{
			EasySaveAs();
		}

		private void mnuContextFileViewSaveAs_Click(object sender, EventArgs e)
		{
			SaveAs();
		}

		private void mnuContextFileViewConvertDirAndSubDirs_Click(object sender, EventArgs e)
		{
			// Both the tree's convert item and the list's convert-directory item come here.
			MultipleModelerSelectionOpen();
		}

		private void mnuContextTreeViewDelete_Click(object sender, EventArgs e)
		{
			string[] directories = new string[1];
			// When curDir already contains the node's text, it is the node's own folder (as
			// selecting the node sets it) and is used as the path, without its trailing
			// separator. Otherwise the text is appended to curDir.
			if (this.curDir.IndexOf(this.treeFiles.SelectedNode.Text) == -1)
			{
				directories[0] = this.curDir + this.treeFiles.SelectedNode.Text;
			}
			else
			{
				// For example, curDir "C:\models\cars\" with node text "cars" gives
				// "C:\models\cars". When the name is not in curDir, the node's text is appended to
				// curDir instead.
				directories[0] = this.curDir.Remove(this.curDir.Length - 1, 1);
			}
			this.fTFileHandler.DeleteFiles(directories, true);
			ExplorerView(false, string.Empty);
		}

		private void mnuContextTreeViewRename_Click(object sender, EventArgs e)
		{
			if (this.treeFiles.LabelEdit)
			{
				// The actual rename happens in treeFiles_AfterLabelEdit once the edit ends.
				this.treeFiles.SelectedNode.BeginEdit();
			}
		}
        #region Texture coordinates
        private void mnu_CalcTexCoord_Cylinder_Click(object sender, EventArgs e)
        {
            foreach (ISceneNode obj in this.currentObjects)
            {
                // Each selected node gets new texture coordinates from a cylindrical mapping.
                obj.RecalcTexcoords(TextureMode.Cylinder);
            }
            // Clearing the caches makes the preview rebuild from the changed geometry on its next
            // draw.
            this.brivelinPreview.InvalidateCaches();
        }

        private void mnu_CalcTexCoord_Planar_Click(object sender, EventArgs e)
        {
            foreach (ISceneNode obj in this.currentObjects)
            {
                // Same as the cylinder handler, with a planar mapping.
                obj.RecalcTexcoords(TextureMode.Planar);
            }
            this.brivelinPreview.InvalidateCaches();
        }

        private void mnu_CalcTexCoord_Sphere_Click(object sender, EventArgs e)
        {
            foreach (ISceneNode obj in this.currentObjects)
            {
                // Same as the cylinder handler, with a spherical mapping.
                obj.RecalcTexcoords(TextureMode.Sphere);
            }
            this.brivelinPreview.InvalidateCaches();
        }
        #endregion
		
		private void treeFiles_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			string oldName = e.Node.Text;
			string newName = e.Label;

			// A null label means the edit ended without a change.
			if (newName == null)
			{
				e.CancelEdit = true;
				return;
			}
			try
			{
				// The new directory path is built by replacing the last occurrence of the old name
				// in curDir. If oldName is not found, LastIndexOf returns -1 and Substring throws,
				// which the catch turns into a cancelled edit.
				newName = this.curDir.Substring(0, this.curDir.LastIndexOf(oldName)) + newName;
			}
			catch
			{
				e.CancelEdit = true;
				return;
			}
			// For example, curDir "C:\a\old\", old name "old" and new name "new" give the path
			// "C:\a\new". curDir, with its trailing separator, is passed as the old path.
			if (!this.fTFileHandler.RenameFile(newName, this.curDir))
			{
				e.CancelEdit = true;
			}
			// newName now holds the full new path, not just the label.
			ExplorerView(false, newName);
		}

		private void treeFiles_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if (e.Node == null)
			{
				return;
			}
			// The root node's children are drives, filled by FindDrives in the constructor. Only
			// deeper nodes load their subdirectories on expand.
			if (e.Node.Parent != null)
			{
				treeFiles_GetSubDirectories(e.Node);
			}
		}

		private void treeFiles_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// This does nothing while Back/Forward set the selection themselves.
			if (this.allowTreeViewUpdate && e.Node != null)
			{
				this.lblDirectoryError.Visible = false;
				// FullPath joins the node texts with the directory separator set in the
				// constructor. LogPath is applied before the result is compared with the root
				// text.
				string logPath = FileHandler.LogPath(e.Node.FullPath + Path.DirectorySeparatorChar);
				// Selecting the root node leaves curDir null. ExplorerView then turns off label
				// editing, and MultipleModelerSelectionOpen refuses to run.
				if (logPath == this.strInitial + Path.DirectorySeparatorChar)
				{
					this.curDir = null;
				}
				else
				{
					this.previousValidDir = FileHandler.LogPath(e.Node.FullPath + Path.DirectorySeparatorChar);
					this.curDir = this.previousValidDir;
				}
				// A directory picked directly in the tree always adds a history entry.
				ExplorerView(true, string.Empty);
			}
		}

		private void lblLoadingResult_Resize(object sender, EventArgs e)
		{
			// Centres the result label in the preview panel. For example, a 400 pixel panel and a
			// 100 pixel label give Left = 200 - 50 = 150.
			this.lblLoadingResult.Left = this.panelPreview.Width / 2 - this.lblLoadingResult.Width / 2;
			this.lblLoadingResult.Top = this.panelPreview.Height / 2 - this.lblLoadingResult.Height / 2;
		}

		private void lblDirectoryError_TextChanged(object sender, EventArgs e)
		{
			// The error label is centred over the file list each time its text changes.
			this.lblDirectoryError.Left = this.listFiles.Left + this.listFiles.Width / 2 - this.lblDirectoryError.Width / 2;
			this.lblDirectoryError.Top = this.listFiles.Top + this.listFiles.Height / 2 - this.lblDirectoryError.Height / 2;
		}

		/// <summary>
		/// is called when a control gets focus.
		/// </summary>
		/// <param name="sender">
		/// sender.
		/// </param>
		/// <param name="e">
		/// Event args.
		/// </param>
		private void ConvControl_GotFocus(object sender, EventArgs e)
		{
			// This handler is attached to the control's Click event, so a click on the control's
			// own surface stops any pending preview load.
			StopPreviewLoading();
		}

		/// <summary>
		/// Enables saving when the changed object is a .cyg file.
		/// </summary>
		/// <param name="sender">
		/// Sender.
		/// </param>
		private void SceneGraphTreeObjectChanged(object sender)
		{
			// Save is enabled only when the model's file already has the native .cyg extension.
			// Other formats go through conversion first.
			if (Path.GetExtension(this.sceneGraphTree.Model.FilePath).ToLower() == ".cyg")
			{
				// DataTransfer sets this button from IsDirty again the next time it runs.
				this.tbAppearenceStyle.Buttons[(int) PreviewButton.SaveObject].Enabled = true;
			}
		}

		private void ConvControl_Closing(object sender, CancelEventArgs e)
		{
			// Only Yes and No are offered and e.Cancel is never set, so the form closes either
			// way.
			if (this.sceneGraphTree.Model != null && this.sceneGraphTree.Model.IsDirty)
			{
				DialogResult result = MessageBox.Show(ResourceHelper.GetString("msgSaveObject"), ResourceHelper.GetString("strSaveObjectTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					this.sceneGraphTree.Model.ApplyAndSave();
				}
				if (result == DialogResult.No)
				{
					this.sceneGraphTree.Model.IsDirty = false;
				}
			}
		}

		private void ConvControl_ParentChanged(object sender, EventArgs e)
		{
			// Only a direct Form parent is hooked. A ConvControl placed inside another container
			// gets no closing prompt.
			Form frm = this.Parent as Form;
			if (frm != null)
			{
				frm.Closing += new CancelEventHandler(this.ConvControl_Closing);
			}
		}

		private void textureTransformSelector_PopupClosed(object sender, EventArgs e)
		{
			// The selection is restored once the popup closes.
			foreach (ISceneNode obj in this.currentObjects)
			{
				obj.Selected = true;
			}
			this.brivelinPreview.Refresh();
		}

		private void textureTransformSelector_PopupOpening(object sender, EventArgs e)
		{
			// The selected objects are deselected while the texture popup is open, so the preview
			// redraws them unselected.
			foreach (ISceneNode obj in this.currentObjects)
			{
				obj.Selected = false;
			}
			this.brivelinPreview.Refresh();
		}

		private void textureTransformSelector_TextureTransformed(object sender, EventArgs e)
		{
			// Starting at 1, every other selected object receives the first object's texture
			// transform. The first one is the transform shown in the selector.
			for (int i = 1; i < this.currentObjects.Count; i++)
			{
				// Assigning the same values one by one keeps each object's own TextureTransform
				// instance.
				this.currentObjects[0].TextureTransform.CopyValuesTo(this.currentObjects[i].TextureTransform);
			}
			this.brivelinPreview.Refresh();
		}

		private void mnuContextConvertTexToMat_Click(object sender, EventArgs e)
		{
			TexToMatDialogData conversionDialog = new TexToMatDialogData();
			// The dialog starts in the listed directory, which is used as both its current and its
			// base directory.
			conversionDialog.CurrentDirectory = this.curDir;
			conversionDialog.BaseDirectory = this.curDir;
			if (conversionDialog.ShowDialog() == DialogResult.OK)
			{
				App.Dialogs.ImageConverter converter = new App.Dialogs.ImageConverter();
				// The conversion is called directly once the dialog is confirmed with OK.
				converter.ConvertTexturesToMaterials(conversionDialog);
			}
		}

		private void PreviewSelectedFile(string newFile)
		{
            // A load still running is detached first, so its completion cannot add an outdated
            // scene.
            StopPreviewLoading();
			// The current object is cleared and DataTransfer is run before loading. This hides the
			// preview and disables the buttons until the new object arrives.
			this.brivelinPreview.CurrentObject = null;
			DataTransfer();
			// The AppStarting cursor stays on until ObjectLoaded sets it back.
			this.Cursor = Cursors.AppStarting;
			this.brivelinPreview.ClearScene();
			this.brivelinPreview.Visible = false;
			// .aco files are added directly to the preview and skip the loader registry and the
			// async path.
			if (string.Compare(Path.GetExtension(newFile).ToLower(), ".aco", true) == 0)
			{
				this.brivelinPreview.ClearScene();
				this.brivelinPreview.CurrentObject = this.brivelinPreview.AddObject(newFile);
				this.brivelinPreview.ShowAll();
				DataTransfer();
				// The scene graph tree is given the file name and the preview here, because this
				// path never reaches ObjectLoaded.
				this.sceneGraphTree.Filename = newFile;
				this.sceneGraphTree.VisuPreview = this.brivelinPreview;
				return;
			}
			// This may load the object inline, start a thread, find no loader, or fail.
			LoaderType validModelerExists = ReadObject(newFile);
			// DoEvents lets the wait label paint while a loader runs on its own thread. The async
			// path finishes later in ObjectLoaded.
			Application.DoEvents();
			switch (validModelerExists)
			{
				// Only Error finishes here. None leaves the preview hidden, and the other results
				// already populated the scene or will do so when the thread reports.
				case LoaderType.Error:
					ObjectLoaded();
					break;
			}
		}

		private void StopPreviewLoading()
		{
			try
			{
				// Dropping asyncLoader and loadSink makes a pending ObjectLoaded take its else
				// branch, so a stale load is ignored.
				if (this.asyncLoader != null)
				{
					// delete caches
					this.asyncLoader.eventStatusTick -= new StatusTickHandler(this.ThreadSink_Status);
					this.asyncLoader = null;
					this.loadSink = null;
				}
				// Forces a full collection once the loader references have been dropped.
				GC.Collect();
				// previewTmp is set during an async save. While it is set, the scene graph keeps
				// its preview link.
				if (!this.previewTmp && this.brivelinPreview != null)
				{
					this.sceneGraphTree.VisuPreview = null;
				}
				// The wait label is hidden even if no load was running.
				this.lblWaitLoading.Visible = false;
				this.previewTmp = false;
			}
			catch (Exception exception)
			{
				Logging.Log(this, "StopPreviewLoading", exception.Message, LoggingType.Debug);
			}
        }

		private void ExplorerPrior()
		{
			// currentDir is a count of history entries, so it is one-based. Entry n lives at index
			// n-1, and 1 means the first view, where Back is disabled.
			if (this.currentDir <= 1)
			{ return; }

			this.currentDir--;
			if (this.currentDir == 1)
			{
				// Button 1 is Back and button 2 is Forward in tbExplorer.
				this.tbExplorer.Buttons[1].Enabled = false;
			}
			this.tbExplorer.Buttons[2].Enabled = true;
			// For example, moving back from 3 to 2 reads the entry at index 1.
			FileView dirView = (FileView) this.currentDirHistory[this.currentDir - 1];

			// AfterSelect must not run while the tree selection is restored from history.
			// Otherwise it would add the view again.
			this.allowTreeViewUpdate = false;
			this.treeFiles.SelectedNode = dirView.CurrentNode;
			this.currentDirIndex = dirView.SubDirIndex;
			ExplorerView(false, string.Empty);

			// The list selection saved in the FileView is restored, and a negative value means
			// nothing was selected.
			this.listFiles.SelectedIndices.Clear();
			if (dirView.SelectedIndex >= 0)
			{
				this.listFiles.SelectedIndices.Add(dirView.SelectedIndex);
			}
			this.allowTreeViewUpdate = true;
		}

		private void EasySaveAs()
		{
			// VisuPreview is set only after a successful load, so without it there is nothing to
			// save.
			if (this.sceneGraphTree.VisuPreview == null)
			{
				return;
			}

			try
			{
				this.Cursor = Cursors.WaitCursor;

				string completeFileName = this.sceneGraphTree.Model.FilePath;
				// removeLength counts the characters from the last dot to the end. For example,
				// "a.obj" gives 5 - 1 = 4, leaving "a" before ".cyg" is appended. A name with no
				// dot gives LastIndexOf = -1, so nothing is removed.
				int removeLength = completeFileName.Length - completeFileName.LastIndexOf(".");
				// FilePath is set to the .cyg name before the overwrite prompt.
				this.sceneGraphTree.Model.FilePath = completeFileName.Substring(0, completeFileName.Length - removeLength);

				this.sceneGraphTree.Model.FilePath += ".cyg";
				if (File.Exists(this.sceneGraphTree.Model.FilePath))
				{
					if (MessageBox.Show(ResourceHelper.GetString("strObjectFileExists"),
										ResourceHelper.GetString("strTitleObjectFileExists"),
										MessageBoxButtons.YesNo) == DialogResult.No)
					{
						return;
					}
				}

				bool lockerAcquired = false;
				try
				{
					// Saving holds the same lock on the preview that ReadObject takes while it
					// picks a loader and starts loading.
					Monitor.Enter(this.brivelinPreview, ref lockerAcquired);
					// The result tells success from failure. Only success refreshes the list and
					// moves actFile to the saved path.
					bool result = this.sceneGraphTree.Model.ApplyAndSave();
					if (result)
					{
						MessageBox.Show(ResourceHelper.GetString("strConvertedObjectHasBeenSaved1") + this.sceneGraphTree.Model.FilePath + ResourceHelper.GetString("strConvertedObjectHasBeenSaved2"), ResourceHelper.GetString("strConvertTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						this.actFile = this.sceneGraphTree.Model.FilePath;
						SceneGraphRefresh();
						// The list is rebuilt and the saved file selected by its name.
						ExplorerView(false, Path.GetFileName(this.actFile));
					}
                    else
                    {
						// This is thrown into the outer catch, so a failed save shows the same
						// warning as an exception.
						throw new BaseException("Saving of object failed!");
                    }
				}
				finally
				{
					if (lockerAcquired) Monitor.Exit(this.brivelinPreview);
				}
			}
			catch
			{
				MessageBox.Show(ResourceHelper.GetString("strConversionFailed"), ResourceHelper.GetString("strConvertTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void ExplorerNext()
		{
			// This returns when there is no entry after the current one. Post-increment then
			// advances the position and disables Forward once the last entry is reached.
			if (this.currentDir > this.currentDirHistory.Count - 1)
			{ return; }

			// For example, with 3 entries and currentDir 2, the entry at index 2 is shown. 2
			// equals 3 - 1, so Forward is disabled and currentDir becomes 3.
			FileView dirView = (FileView) this.currentDirHistory[this.currentDir];

			this.allowTreeViewUpdate = false;
			this.treeFiles.SelectedNode = dirView.CurrentNode;
			this.currentDirIndex = dirView.SubDirIndex;
			ExplorerView(false, string.Empty);

			this.listFiles.SelectedIndices.Clear();
			if (dirView.SelectedIndex >= 0)
			{
				this.listFiles.SelectedIndices.Add(dirView.SelectedIndex);
			}

			if (this.currentDir++ == this.currentDirHistory.Count - 1)
			{
				this.tbExplorer.Buttons[2].Enabled = false;
			}
			this.tbExplorer.Buttons[1].Enabled = true;
			this.allowTreeViewUpdate = true;
		}

		private void FilterCatalogDownload()
		{
			// A copy of the old flags is kept, because the dialog's array replaces thisDrives
			// below and the two are compared afterwards.
			bool[] oldDrives = (bool[]) this.thisDrives.Clone();
			FilterDialog filterDialog = new FilterDialog();
			DialogResult result = filterDialog.ShowDialog();
			// Cancel leaves the filter, the drives and the settings unchanged.
			if (result == DialogResult.Cancel)
			{
				return;
			}
			this.thisDrives = filterDialog.Drives;
			Converter.Settings["Drives", "Local"] = this.thisDrives[0];
			Converter.Settings["Drives", "Removable"] = this.thisDrives[1];
			Converter.Settings["Drives", "Remote"] = this.thisDrives[2];

			// The dialog's wildcards are used even when the filter is turned off. Only the stored
			// settings differ.
			this.curSubDirName = filterDialog.Wildcards;
			if (!filterDialog.FilterActive)
			{
				Converter.Settings["Filter", "Enabled"] = false;
				Converter.Settings.Configuration.PersistChanges();
			}
			else
			{
				Converter.Settings["Filter", "Enabled"] = true;
				Converter.Settings["Filter", "Name"] = filterDialog.FilterName;
				Converter.Settings["Filter", "Wildcards"] = this.curSubDirName;
				Converter.Settings.Configuration.PersistChanges();
			}
			bool newDir = false;
			bool deleteDir = false;
			// Newly enabled drive types trigger a rescan. Disabled ones are removed by
			// UpdateVisibleDrives. Both can happen in one change.
			for (int i = 0; i < oldDrives.Length; i++)
			{
				if (!oldDrives[i] && this.thisDrives[i])
				{
					newDir = true;
					break;
				}
			}
			for (int i = 0; i < oldDrives.Length; i++)
			{
				if (oldDrives[i] && !this.thisDrives[i])
				{
					deleteDir = true;
					break;
				}
			}
			if (newDir)
			{
				// The drives are scanned again with the new wildcard under the existing root node.
				this.fTFileHandler.FindDrives(this.treeFiles.Nodes[0], this.curSubDirName, this.thisDrives);
			}
			if (deleteDir)
			{
				this.fTFileHandler.UpdateVisibleDrives(this.treeFiles.Nodes[0], this.thisDrives);
			}
			// The list is rebuilt with the new filter and the current file reselected.
			ExplorerView(false, Path.GetFileName(this.actFile));
		}

		/// <summary>
		/// Tree view extends it children if parent node is expanded this menthod is creating the sub nodes and dir entries
		/// </summary>
		/// <param name="parent">Parent tree node of the directory sub nodes</param>
		private void treeFiles_GetSubDirectories(TreeNode parent)
		{
			// Loading several directories can take a while, so the wait cursor is shown during the
			// loop.
			this.Cursor = Cursors.WaitCursor;
			// This loads the grandchildren of the expanded node, so its children can show expand
			// markers.
			for (int i = 0; i < parent.Nodes.Count; i++)
			{
				this.fTFileHandler.GetSubDirs(parent.Nodes[i], false, this.curSubDirName);
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// shows and updates the fileview on the right side of the explorer
		/// </summary>
		/// <param name="addToView">if true adds an view to the historie</param>
		/// <param name="selectedItem">If not empty this string is used to select a item in the list for example the link file doesn not exist there fore the programm select this entry in the list</param>
		private void ExplorerView(bool addToView, string selectedItem)
		{
			// AddFilesToView sets the index again for the directory it lists.
			this.currentDirIndex = -1;
			if (addToView)
			{
				// AddFilesToView returns null when the directory cannot be listed, and then no
				// history entry is added.
				FileView currentFileView = this.fTFileHandler.AddFilesToView(this.treeFiles.SelectedNode, this.listFiles, ref this.currentDirIndex, this.curSubDirName, selectedItem);
				if (currentFileView != null)
				{
					// For example, history [A, B, C] with currentDir 1 after going back twice:
					// selecting D gives [A, D, B, C] with currentDir 2.
					currentFileView.CurrentNode = this.treeFiles.SelectedNode;
					// The new view is inserted at the current position and entries after it are
					// kept. Unlike a browser, forward history is not truncated.
					this.currentDirHistory.Insert(this.currentDir++, currentFileView);
				}
				else
				{
					this.lblDirectoryError.Visible = true;
					// The error text names the tree node that could not be listed.
					this.lblDirectoryError.Text = string.Format(ResourceHelper.GetString("msgDirectoryError"), this.treeFiles.SelectedNode.Text);
				}
			}
			else
			{
				if (this.treeFiles.SelectedNode == null)
				{
					return;
				}
				// Without a history entry, the subdirectories are reloaded too, so a refresh also
				// shows directories created or removed on disk.
				this.fTFileHandler.GetSubDirs(this.treeFiles.SelectedNode, false, this.curSubDirName);
				this.fTFileHandler.AddFilesToView(this.treeFiles.SelectedNode, this.listFiles, ref this.currentDirIndex, this.curSubDirName, selectedItem);
			}

            // Renaming in the list needs a real directory. curDir is null at the root.
            this.listFiles.LabelEdit = this.curDir != null;
		}

		private LoaderType ReadObject(string filename)
		{

			// The preview instance is locked for the whole loader choice and start, the same lock
			// EasySaveAs takes while saving.
			BrivelinPreview preview = this.brivelinPreview;
			bool lockerAcquired = false;
			try
			{
				Monitor.Enter(preview, ref lockerAcquired);
				string extension = Path.GetExtension(filename);
				ISceneNodeLoader loader = null;
				// The first pass prefers a loader that supports async loading for the extension.
				// The second pass accepts any loader for it. Every registered loader is cast to
				// ISceneNodeLoader.
				foreach (ILoader tempLoader in IOManager.IORegistry[CyFileType.Object].Loaders)
				{
                    var sceneLoader = (ISceneNodeLoader)tempLoader;
					if (sceneLoader.SupportedFileTypes.IncludesExtension(extension) && sceneLoader.AsynchronousSupport)
					{
						loader = sceneLoader;
						break;
					}
				}
				if (loader == null)
				{
					foreach (ILoader tempLoader in IOManager.IORegistry[CyFileType.Object].Loaders)
					{
						ISceneNodeLoader sceneNodeLoader = (ISceneNodeLoader) tempLoader;
						if (sceneNodeLoader.SupportedFileTypes.IncludesExtension(extension))
						{
							loader = sceneNodeLoader;
							break;
						}
					}
				}
                // None returns before the wait label is shown, so no label is left visible.
                if (loader == null)
                {
                    return LoaderType.None;
                }
                // The wait label is shown before a slow inline load or a thread start.
                this.lblWaitLoading.Visible = true;

                try
                {
                    if (!loader.AsynchronousSupport)
                    {
                        // An inline load blocks the UI thread while the preview lock is held.
                        this.brivelinPreview.Scene.AddObject(loader.Load(filename));
                        // The object just added becomes the current one, which relies on AddObject
                        // appending at the end of Scene.Objects.
                        this.brivelinPreview.CurrentObject = this.brivelinPreview.Scene.Objects[this.brivelinPreview.Scene.Objects.Count - 1];

                        return LoaderType.NotAsynchrone;
                    }
                    else
                    {
                        AsyncIoData data = new AsyncIoData();
                        data.FileName = filename;
                        // The async path uses the loader object itself as the thread that raises
                        // status ticks.
                        this.asyncLoader = loader as AsyncIoBase;
                        // The status handler is attached before Start, so a fast thread cannot
                        // finish before it is hooked up.
                        this.asyncLoader.eventStatusTick += new StatusTickHandler(this.ThreadSink_Status);
                        // The sink returned by AsyncLoad is kept. ObjectLoaded reads the loaded
                        // scene from its BaseThread.
                        this.loadSink = loader.AsyncLoad(data);
                        this.loadSink.Start();
                        return LoaderType.Asynchrone;
                    }

                }
                catch
				{
					// An exception from Load or from starting the thread becomes a message box and
					// the Error result. PreviewSelectedFile then finishes with ObjectLoaded.
					MessageBox.Show(ResourceHelper.GetString("strObjectInvalid"));
					return LoaderType.Error;
				}
			}
			finally
			{
				if (lockerAcquired) Monitor.Exit(preview);
			}
		}

		private void BrivelinPreview_LostFocus(object sender, EventArgs e)
		{
			// Stops a pending preview load, the same as the click handler.
			StopPreviewLoading();
		}

        private void ObjectLoaded()
		{
			try
			{
                // asyncLoader is null after an inline load, after an error, or after
                // StopPreviewLoading. In those cases only the scene graph file name is cleared.
                if (this.asyncLoader != null)
				{
					// Removing with a new delegate instance still works, because delegate equality
					// compares target and method.
					this.asyncLoader.eventStatusTick -= new StatusTickHandler(this.ThreadSink_Status);
					// During an async save, the completion is used only to clear previewTmp.
					if (!this.previewTmp)
					{
						// The loaded scene is read from the thread's data. A null scene means the
						// load failed, and the error label is shown.
						ISceneNode scene = ((AsyncIoBase) this.loadSink.BaseThread).Data.Scene;
						if (scene != null)
						{
							this.brivelinPreview.Scene.AddObject(scene);
							this.brivelinPreview.CurrentObject = this.brivelinPreview.Scene.Objects[this.brivelinPreview.Scene.Objects.Count - 1];
							// The scene graph tree gets the file path and the preview so it can
							// build its model for the loaded object.
							this.sceneGraphTree.Filename = this.curDir + this.actFile;
							this.sceneGraphTree.VisuPreview = this.brivelinPreview;
							this.sceneGraphTree.Filename = this.curDir + this.actFile;
							this.brivelinPreview.ShowAll();
							this.brivelinPreview.Refresh();
						}
						else
						{
							this.lblLoadingResult.Visible = true;
							this.lblLoadingResult.Text = ResourceHelper.GetString("strErrorLoadingObject");
							this.sceneGraphTree.Filename = null;
							this.sceneGraphTree.Model = null;
							this.brivelinPreview.Visible = false;
						}
						// DataTransfer runs after both success and failure, so the buttons match
						// the new state.
						DataTransfer();
					}
					else
					{
						this.previewTmp = false;
					}
					// Clearing asyncLoader makes a later tick or call of this method take the else
					// branch.
					this.asyncLoader = null;
					GC.Collect();
				}
				else
				{
					this.sceneGraphTree.Filename = null;
				}
				// Cursor and wait label are reset in every branch, including after the inline and
				// error paths.
				this.Cursor = Cursors.Default;
				this.lblWaitLoading.Visible = false;
			}
			catch (Exception exception)
			{
				// Exceptions are only logged, so a failed completion leaves the preview as it was.
				Logging.Log(this, "ObjectLoaded", exception.Message, LoggingType.Debug);
			}
		}

		private void ApplyMaterialProperties()
		{
			// With nothing selected, there is no material to edit.
			if (this.currentObjects.Count == 0)
			{
				return;
			}

			// The last selected object is the source. The dialog edits its material through the
			// handler, then clones are copied onto every other selected object.
			MaterialHandler copy = new MaterialHandler(this.currentObjects[this.currentObjects.Count - 1].Material);
			CyListDialog dialog = new CyListDialog(DialogCreateFlags.ApplyButton | DialogCreateFlags.Cancel | DialogCreateFlags.Defaults | DialogCreateFlags.Multiselect | DialogCreateFlags.CustomPages);
			if (dialog.ShowDialog(this, copy) == DialogResult.OK)
			{
				for (int i = 0; i < this.currentObjects.Count - 1; i++)
				{
					this.currentObjects[i].Material = (IMaterial) ((ICloneable) this.currentObjects[this.currentObjects.Count - 1].Material).Clone();
				}
				// Save is enabled by hand because the materials changed without IsDirty being set
				// here.
				this.tbAppearenceStyle.Buttons[(int) PreviewButton.SaveObject].Enabled = true;
			}
		}

		private void panelPreview_Resize(object sender, EventArgs e)
		{
			// Centres both labels in the preview panel, using the same sums as
			// lblLoadingResult_Resize.
			int halfPanelWith = this.panelPreview.Width / 2;
			this.lblLoadingResult.Left = halfPanelWith - this.lblLoadingResult.Width / 2;
			this.lblLoadingResult.Top = this.panelPreview.Height / 2 - this.lblLoadingResult.Height / 2;
			this.lblWaitLoading.Left = halfPanelWith - this.lblWaitLoading.Width / 2;
			this.lblWaitLoading.Top = this.panelPreview.Height / 2 - this.lblWaitLoading.Height / 2;
		}

		private void SceneGraphRefresh()
		{
			// Only refreshes the button states from the current object, the selection and the
			// dirty flag.
			DataTransfer();
		}

        private void SaveAs()
		{
			// VisuPreview is set only after a successful load, so without it there is nothing to
			// save.
			if (this.sceneGraphTree.VisuPreview == null)
			{
				return;
			}

			// SaveFileDialog mit
			CySaveFileDialog saveFileDialog = new CySaveFileDialog(CyFileType.Object, IOManager.IORegistry[CyFileType.Object].Writers);
			// This falls back to the current directory when there is no stored path or the stored
			// folder no longer exists.
			if (this.savedSaveAsPath == string.Empty || !Directory.Exists(this.savedSaveAsPath))
			{
				this.savedSaveAsPath = this.CurrentDir;
			}
			saveFileDialog.InitialFolder = new FileSystemFolder(this.savedSaveAsPath);
			if (saveFileDialog.ShowDialog(this.ParentForm) == DialogResult.OK)
			{
				// The model takes the chosen path before a writer is found. If no writer matches,
				// the method returns with the path already changed.
				this.sceneGraphTree.Model.FilePath = saveFileDialog.ChosenFile;
                string fileExtension = Path.GetExtension(saveFileDialog.ChosenFile);
				// The chosen folder becomes the next start folder and is stored in the LastPathes
				// settings.
				this.savedSaveAsPath = Path.GetDirectoryName(saveFileDialog.ChosenFile);
				Converter.Settings["LastPathes", "SaveAs"] = this.savedSaveAsPath;
				ISceneNodeWriter sceneWriter = null;

				foreach (IWriter writer in IOManager.IORegistry[CyFileType.Object].Writers)
				{
					ISceneNodeWriter currentSceneWriter = (ISceneNodeWriter)writer;
					// A writer with async support wins and ends the search. Otherwise the last
					// matching synchronous writer is used.
					if (currentSceneWriter.SupportedFileTypes.IncludesExtension(fileExtension))
					{
						if (!currentSceneWriter.AsynchronousSupport)
						{
							sceneWriter = currentSceneWriter;
						}
						else
						{
							sceneWriter = currentSceneWriter;
							break;
						}
					}
				}
				// No writer for the extension means nothing is written and no message is shown.
				if (sceneWriter == null)
				{
					return;
				}
				// .cyg files and synchronous writers are saved here. Without a current object the
				// whole scene is saved, with IsDirty set to the inverse of success. With one, a .cyg
				// file goes through EasySaveAs, and the chosen writer writes the object to the
				// chosen file for any other format.
				if (!sceneWriter.AsynchronousSupport || fileExtension == ".cyg")
				{
					if (this.brivelinPreview.CurrentObject == null)
					{
						// SaveAsObject returns success, so IsDirty becomes false after a
						// successful write and true after a failed one.
						this.sceneGraphTree.Model.IsDirty = !this.brivelinPreview.Scene.SaveAsObject(saveFileDialog.ChosenFile);
						this.sceneGraphTree.Model.RefreshChunks();
					}
					else if (fileExtension == ".cyg")
					{
                        this.EasySaveAs();
						return;
					}
					else
					{
						// Same rule for a single object: a successful Write clears IsDirty.
						this.sceneGraphTree.Model.IsDirty = !sceneWriter.Write(this.brivelinPreview.CurrentObject, saveFileDialog.ChosenFile);
					}
				}
				else
				{
					AsyncIoData data = new AsyncIoData();
					data.FileName = saveFileDialog.ChosenFile;
					data.Scene = this.brivelinPreview.CreateGroup();

					// The scene's top-level objects are grouped under one new node, so the async
					// writer writes them as a single scene.
					for (int i = 0; i < this.brivelinPreview.Scene.Objects.Count; i++)
					{
						data.Scene.AddChild(this.brivelinPreview.Scene.Objects[i]);
					}

					this.writeSink = sceneWriter.AsyncWrite(data);
					this.writeSink.Start();
					this.writeSink.Done += new ThreadSinkEventHandler(this.WriterRead);
					// This marks an async save in progress, so ObjectLoaded and StopPreviewLoading
					// leave the preview alone meanwhile.
					this.previewTmp = true;
				}
				// The list is rebuilt at once, before an async write has finished. WriterRead
				// rebuilds it again when the write is done.
				ExplorerView(false, Path.GetFileName(this.actFile));
			}
		}

		private void WriterRead(object sender, ThreadSinkEventArgs e)
		{
			// Done may fire on the writer's thread, and this handler touches controls directly
			// without Invoke.
			ExplorerView(false, Path.GetFileName(this.actFile));
			// Detaching here makes the handler run once for each save.
			this.writeSink.Done -= new ThreadSinkEventHandler(this.WriterRead);
		}

		private void MultipleModelerSelectionOpen()
		{
            // The root node has no directory to convert.
            if (this.CurrentDir == null)
            {
                MessageBox.Show(ResourceHelper.GetString("strPleaseChooseDir"), ResourceHelper.GetString("strCategoryName"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The dialog data gets the directory being converted before the dialog is shown.
            this.conversionDialogData.CurrentDirectory = this.curDir;

            // The dialog shows the conversion options and the material defaults as two pages.
            CyListDialog sortDialog = new CyListDialog();
            ArrayList page = new ArrayList();
			page.Add(this.conversionDialogData);
			page.Add(this.loadMatDefaultsDialog);

            if (sortDialog.ShowDialog(this, page) != DialogResult.OK)
            {
                return;
            }

            // The control is disabled while the file list is gathered, which can walk many
            // directories.
            this.Cursor = Cursors.WaitCursor;
            this.Enabled = false;
            string[] fileArray = GetObjectFileArray();
            this.Enabled = true;
            this.Cursor = Cursors.Default;

            // The progress dialog gets the file list and both settings objects and does the
            // conversion while it is shown.
            ProgressDialog progressDialog = new ProgressDialog(fileArray, true, this.loadMatDefaultsDialog, this.conversionDialogData);
            progressDialog.ShowDialog(this);
		}

		private string[] GetObjectFileArray()
		{
			string wildCard = this.Wildcards;
			// "*.*" is replaced by the default extension of every loadable type, joined with ";".
			// For example, ".obj" and ".3ds" give "*.obj;*.3ds". If no type were registered,
			// removing the trailing separator from an empty string would throw.
			if (wildCard == "*.*")
			{
				FileTypeDescriptionList descriptions = IOManager.IORegistry[CyFileType.Object].LoadableFileTypes;
				wildCard = string.Empty;
				foreach (IFileTypeDescription description in descriptions)
				{
					FileTypeDescription fileTypeDescription = (FileTypeDescription) description;
					wildCard = wildCard + "*" + fileTypeDescription.DefaultExtension + ";";
				}
                wildCard = wildCard.Remove(wildCard.Length - 1, 1);
			}

			// The subdirectory option collects matching files from the whole directory tree below
			// CurrentDir.
			if (this.conversionDialogData.WithSubDirectories)
			{
				ArrayList subDirs = new ArrayList();
				subDirs = FileHandler.SubDirsAllFiles(subDirs, wildCard, this.CurrentDir);
				return (string[]) subDirs.ToArray(typeof(string));
			}
                
			// The trailing separator is stripped from CurrentDir before it is passed to
			// GetTheFiles.
			return (string[]) FileHandler.GetTheFiles(wildCard, this.CurrentDir.Remove(this.CurrentDir.Length - 1, 1)).ToArray(typeof(string));
		}

		private void brivelinPreview_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The dropped data is read as a string path. Anything else is ignored.
			object data = e.Data.GetData(DataFormats.StringFormat);
			if (data == null)
				return;

			Vector3 A;
			ISceneNode B, sub;
			// MousePosition is in screen coordinates, so it is converted to preview coordinates
			// before picking.
			Point where = MousePosition;
			where = this.brivelinPreview.PointToClient(where);
			this.brivelinPreview.PickObject(where.X, where.Y, out A, out B, out sub);
			// A drop onto empty space changes nothing.
			if (sub == null)
				return;

			string destination = data as string;
			if (destination == null || destination == string.Empty)
				return;

			// Only material and texture files have an effect. Other file types fall through both
			// checks.
			CyFileType fileType = IOManager.GetTypeOfFile(destination);
			// Dropping onto a selected node applies the material or texture to the whole
			// selection. Dropping onto an unselected node affects only that node.
			if (sub.Selected)
			{
				foreach (ISceneNode obj in this.currentObjects)
				{
					if (fileType == CyFileType.Material)
					{
						obj.Material = SceneManager.LoadMaterial(destination);
					}

					if (fileType == CyFileType.Texture)
					{
						obj.Material.BaseTexture = SceneManager.LoadTexture(destination);
					}

				}
			}
			else
			{
				if (fileType == CyFileType.Material)
				{
					sub.Material = SceneManager.LoadMaterial(destination);
				}
				if (fileType == CyFileType.Texture)
				{
					sub.Material.BaseTexture = SceneManager.LoadTexture(destination);
				}

			}
			// Redraw shows the new materials or textures at once.
			this.brivelinPreview.Redraw();
		}

		private void menuItemLight_Click(object sender, EventArgs e)
		{
			// A light needs an object to be attached to.
			if (this.brivelinPreview.CurrentObject == null)
			{
				return;
			}
			ILightNode lightNode;

			// The menu position decides the light type, so the order of toolsBarLightSource items
			// must stay ambient, directional, point, spot.
			switch (((MenuItem) sender).Index)
			{
				case 0:
					lightNode = SceneManager.CreateAmbientLight();
					break;
				case 1:
					lightNode = SceneManager.CreateDirectionalLight();
					break;
				case 2:
					lightNode = SceneManager.CreatePositionalLight();
					break;
				case 3:
					lightNode = SceneManager.CreateSpotLight();
					break;
				default:
					return;
			}
			// The new light is enabled and gets the default name from resources before the dialog
			// copies its values.
			lightNode.Enabled = true;
			lightNode.Name = ResourceHelper.GetString("strDefaultLightName");
			LightSourceProperties dialogData = new LightSourceProperties();
			dialogData.CopyValuesFrom(lightNode);
			// The dialog previews a clone of the current object with a cloned light attached, so
			// Cancel leaves the real scene untouched. Only OK copies the values into the real
			// light.
			dialogData.ExternalPreviewNode = this.brivelinPreview.CurrentObject.Clone(false, false);
			dialogData.PreviewNode = dialogData.ExternalPreviewNode;
			ILightNode temp = (ILightNode) lightNode.Clone(false, false);
			temp.Parent = dialogData.PreviewNode;

			SceneNodeList list = new SceneNodeList();
			dialogData.ExternalPreviewNode.ExtractLights(list);
			// PreviewIndex is set to the position of the cloned light among the lights extracted
			// from the preview clone.
			dialogData.PreviewIndex = list.IndexOf(temp);

			CyListDialog lightDialog = new CyListDialog(DialogCreateFlags.ApplyButton | DialogCreateFlags.Cancel);

			if (lightDialog.ShowDialog(this, dialogData) == DialogResult.OK)
			{
				dialogData.CopyValuesTo(lightNode);
				// The light is attached to the current object only after OK.
				lightNode.Parent = this.brivelinPreview.CurrentObject;
				// Removing and re-adding the object makes the scene pick up the newly parented
				// light.
				this.brivelinPreview.Scene.RemoveObject(this.brivelinPreview.CurrentObject);
				this.brivelinPreview.Scene.AddObject(this.brivelinPreview.CurrentObject);
				this.brivelinPreview.Redraw();
				// The scene graph tree is rebuilt so it lists the new light.
				this.sceneGraphTree.BuildSceneTree();
			}
			else
			{
				// On Cancel, the light is disposed, because nothing else refers to it.
				SceneManager.DisposeSceneNode(lightNode);
			}
		}

		private void SceneGraphTreeSelectionChanged(ISceneNodeList selElement)
		{
			// The selection is copied into a new list, so later changes to the list the tree
			// passed in do not alter currentObjects.
			ISceneNodeList tempList = new SceneNodeList();
			foreach (ISceneNode node in selElement)
			{
				tempList.Add(node);
			}

			this.currentObjects = tempList;
			// The buttons are refreshed for the new selection.
			DataTransfer();
		}

		private void DataTransfer()
		{
			// Without a current object, the whole tool panel is disabled and the preview hidden,
			// whatever the selection holds.
			if (this.brivelinPreview.CurrentObject == null)
			{
				this.panelButtons.Enabled = false;
				this.brivelinPreview.Visible = false;
				return;
			}
			// Per-object tools need a selection. Whole-object tools only need CurrentObject, and
			// Save follows the model's IsDirty flag.
			bool hasSelection = this.currentObjects.Count > 0;
			this.panelButtons.Enabled = true;
			this.brivelinPreview.Visible = true;
			// The selector shows the first selected object's transform. TextureTransformed copies
			// from that same object to the others.
			this.textureTransformSelector.TextureTransform = hasSelection ? this.currentObjects[0].TextureTransform : null;
			this.textureTransformSelector.Enabled = hasSelection;
			this.tbAppearenceStyle.Buttons[(int) PreviewButton.ChangeMaterial].Enabled = hasSelection;
			this.tbAppearenceStyle.Buttons[(int) PreviewButton.RevertFaces].Enabled = hasSelection;
			this.tbAppearenceStyle.Buttons[(int) PreviewButton.RecalcNormals].Enabled = hasSelection;
			this.tbAppearenceStyle.Buttons[(int) PreviewButton.RecalcTexcoords].Enabled = hasSelection;
			this.tbAppearenceStyle.Buttons[(int) PreviewButton.ApplyTransform].Enabled = true;
			this.tbAppearenceStyle.Buttons[(int) PreviewButton.CombineMaterials].Enabled = true;
			this.tbAppearenceStyle.Buttons[(int) PreviewButton.CombineObjects].Enabled = true;
			// Save is a plain button, so any pushed state is cleared.
			this.tbAppearenceStyle.Buttons[(int) PreviewButton.SaveObject].Pushed = false;
			// Without a model, Save keeps whatever enabled state it had.
			if (this.sceneGraphTree.Model != null)
			{
				this.tbAppearenceStyle.Buttons[(int) PreviewButton.SaveObject].Enabled = this.sceneGraphTree.Model.IsDirty;
			}
		}

		private void RevertObject()
		{
			// Each selected node has its faces reversed.
			foreach (ISceneNode obj in this.currentObjects)
			{
				obj.RevertFaces();
			}
			this.brivelinPreview.InvalidateCaches();
			// These tools run only from buttons that DataTransfer enables when there is a current
			// object and a selection.
			this.sceneGraphTree.Model.IsDirty = true;
		}

		private void RecalcNormalsOfObjects()
		{
			foreach (ISceneNode obj in this.currentObjects)
			{
				// Each selected node gets new normals.
				obj.RecalcNormals();
			}
			this.brivelinPreview.InvalidateCaches();
			this.sceneGraphTree.Model.IsDirty = true;
		}

		private void ApplyTransform()
		{
			if (this.brivelinPreview.CurrentObject == null)
			{
				return;
			}
			// The object's transform is built into its geometry.
			this.brivelinPreview.CurrentObject.ApplyTransformToGeometry();
			this.sceneGraphTree.Model.IsDirty = true;
			// The scene tree is rebuilt and the caches cleared, so both views show the changed
			// object.
			this.sceneGraphTree.BuildSceneTree();
			this.brivelinPreview.InvalidateCaches();
		}

		private void CombineMaterials()
		{
			if (this.brivelinPreview.CurrentObject == null)
			{
				return;
			}
			// Materials of the current object are merged, and the object is marked changed.
			this.brivelinPreview.CurrentObject.WeldMaterials(true);
			this.sceneGraphTree.Model.IsDirty = true;
			this.sceneGraphTree.BuildSceneTree();
			this.brivelinPreview.InvalidateCaches();
		}

		private void CombineObjects()
		{
			if (this.brivelinPreview.CurrentObject == null)
			{
				return;
			}
			// Geometry of the current object is merged, and the object is marked changed.
			this.brivelinPreview.CurrentObject.WeldGeometry();
			this.sceneGraphTree.Model.IsDirty = true;
			this.sceneGraphTree.BuildSceneTree();
			this.brivelinPreview.InvalidateCaches();
		}

		private void mnuContextTreeConvertTexToObj_Click(object sender, EventArgs e)
		{
			TexToObjDialogData conversionDialog = new TexToObjDialogData();
			// Both the tree and the list menu use this handler. The dialog starts in the listed
			// directory.
			conversionDialog.CurrentDirectory = this.curDir;
			conversionDialog.BaseDirectory = this.curDir;
			if (conversionDialog.ShowDialog() == DialogResult.OK)
			{
				App.Dialogs.ImageConverter converter = new App.Dialogs.ImageConverter();
				// The conversion is called directly once the dialog is confirmed with OK.
				converter.ConvertImagesToScene(conversionDialog);
			}
		}
	}
}
