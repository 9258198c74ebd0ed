using System;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Controls.OpeningConstruction;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Views;
using Brivelin.CyMath;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using Brivelin.PlugIns.OpeningConstruction.Tools;
using Brivelin.CyGUI;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.OpeningConstruction {
	/// <summary>
	/// The output class for the PlugIn.
	/// </summary>
	public class OpeningConstruction : IPlugIn, ILicenseComponent {
		#region Declarations

		#region Constants

		private const string ID = "OpeningConstruction";
		private const int Days = 5;

		#endregion

		private static readonly ImageList CategoryAndToolsImageList = new ImageList();
		private static int _imageIndexBtnConstructionNew;
		private static int _imageIndexBtnConstructionNewWindow;
		private static int _imageIndexBtnConstructionNewDoor;
		private static int _imageIndexBtnConstructionOpen;
		private static int _imageIndexBtnConstructionSave;
		private static int _imageIndexBtnConstructionTools;
		private static int _imageIndexBtnArch;
		private static int _imageIndexBtnArchHalf;
		private static int _imageIndexBtnArchHalfPointed;
		private static int _imageIndexBtnArchPointed;
		private static int _imageIndexBtnCircle;
		private static int _imageIndexBtnPolygon;
		private static int _imageIndexBtnRectangle;
		private static int _imageIndexBtnElementMullion;
		private static int _imageIndexBtnElementTransom;
		private static int _imageIndexBtnParameter;
		private static int _imageIndexBtnParameterCentered;
		private static int _imageIndexBtnParameterFrame;
		private static int _imageIndexBtnBars;
		private static int _imageIndexBtnDoorConstruction;
		private static int _imageIndexBtnDefaultHowFree;

		/// <summary>
		/// The name of the plug-in.
		/// </summary>
		private readonly string _name = ResourceHelper.GetString("strPlugInName");

		/// <summary>
		/// The plug-in's description.
		/// </summary>
		private readonly string _description = ResourceHelper.GetString("strPlugInDescription");

		/// <summary>
		/// The developer's name.
		/// </summary>
		private readonly string _author = ResourceHelper.GetString("strPlugInAuthor");

		/// <summary>
		/// The version.
		/// </summary>
		private readonly string _version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

		private string _helpFile;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public OpeningConstruction() {

			#region CategoryAndToolsImageList initialization

			// Initialize
			CategoryAndToolsImageList.TransparentColor = System.Drawing.Color.Magenta;
			// The image list is static and shared by every instance, so it is cleared before
			// refilling. Otherwise a second construction would append duplicate bitmaps, and the
			// index fields would point past the first set.
			CategoryAndToolsImageList.Images.Clear();

			// Add images to the a list.  Save the returned image index for assignment to the Image property.
			_imageIndexBtnConstructionNew = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnConstructionNew"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnConstructionNewWindow = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnToolNewWindow"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnConstructionNewDoor = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnToolNewDoor"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnConstructionOpen = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnConstructionOpen"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnConstructionSave = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnConstructionSave"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnConstructionTools = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnConstructionTools"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnArch = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnArch"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnArchHalf = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnArchHalf"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnArchHalfPointed = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnArchHalfPointed"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnArchPointed = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnArchPointed"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnCircle = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnCircle"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnPolygon = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnPolygon"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnRectangle = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnRectangle"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnElementMullion = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnElementMullion"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnElementTransom = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnElementTransom"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnParameter = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnParameter"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnParameterCentered = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnParameterCentered"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnParameterFrame = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnParameterFrame"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnBars = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnBars"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnDoorConstruction = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnDoorConstruction"), CategoryAndToolsImageList.TransparentColor);
			_imageIndexBtnDefaultHowFree = CategoryAndToolsImageList.Images.Add(ResourceHelper.LoadBitmap("btnDefaultHowFree"), CategoryAndToolsImageList.TransparentColor);

			#endregion
		}

		#endregion

		#region IPlugIn implementation.

		/// <summary>
		/// Called by the host to initialize a plugin.
		/// </summary>
		/// <param name="plugInHost">The plugin host</param>
		public void Initialize(IPlugInHost plugInHost) {

			#region Version checks

			// The host check runs before anything is registered, so a wrong host gets no tools,
			// menu entries, object types or loaders.
			if (!Application.AppGuid.Equals(new Guid("{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}"))) {
				// We are being loaded by the wrong host application.
				throw new InvalidHostAppException();
			}

			// Add a a category entry.
			var categoryEntry = new CategoryToolsData(ResourceHelper.GetGuid("OpeningConstruction")) {
				CategoryPlugIn = this,
				CategoryAndToolsImageList = CategoryAndToolsImageList,
				CategoryImageIndex = _imageIndexBtnConstructionTools,
				CategoryName = ResourceHelper.GetString("strCategoryName"),
				CategoryToolTipText = ResourceHelper.GetString("strCategoryName"),
				CategoryTools = new ToolsDataList()
			};

			// Add a new construction
			// Whether for doors or windows
			var newConstructionTool = new ToolsData(ResourceHelper.GetGuid("ToolNew")) {
				ToolName = ResourceHelper.GetString("strToolNew"),
				ToolType = ToolsData.TypeOfTool.ActOnly,
				ToolImageIndex = _imageIndexBtnConstructionNew,
				ToolTipText = ResourceHelper.GetString("strToolNew"),
				SubOrHowTools = new ToolsDataList()
			};
			// Each category tool holds a SubOrHowTools list that must be created before children
			// are added to it. Leaf tools leave it unset.
			categoryEntry.CategoryTools.Add(newConstructionTool);

			var newConstructionWindowTool = new ToolsData(ResourceHelper.GetGuid("ToolNewWindow")) {
				ToolType = ToolsData.TypeOfTool.ActOnly,
				ToolName = ResourceHelper.GetString("strToolNewWindow"),
				ToolTipText = ResourceHelper.GetString("strToolNewWindow"),
				ToolImageIndex = _imageIndexBtnConstructionNewWindow,
				ToolClickHandler = NewConstructionWindow
			};
			// The click handler belongs to the child entry. The shown handlers still compare the
			// Guid they receive with the parent's resource Guid (here "ToolNew"), so the host is
			// expected to pass the parent tool's Guid.
			newConstructionTool.SubOrHowTools.Add(newConstructionWindowTool);

			var openConstructionTool = new ToolsData(ResourceHelper.GetGuid("ToolOpen")) {
				ToolName = ResourceHelper.GetString("strToolOpen"),
				ToolType = ToolsData.TypeOfTool.HasHowTools,
				ToolImageIndex = _imageIndexBtnConstructionOpen,
				ToolTipText = ResourceHelper.GetString("strToolOpen"),
				SubOrHowTools = new ToolsDataList()
			};
			categoryEntry.CategoryTools.Add(openConstructionTool);

			var openConstructionToolHow = new ToolsData(ResourceHelper.GetGuid("ToolOpenHow")) {
				ToolType = ToolsData.TypeOfTool.HasHowTools,
				ToolName = ResourceHelper.GetString("strToolOpen"),
				ToolTipText = ResourceHelper.GetString("strToolOpen"),
				ToolImageIndex = _imageIndexBtnConstructionOpen,
				ToolClickHandler = OpenConstruction
			};
			// The open handler tests for the "ToolOpen" Guid, the parent of this entry, not
			// "ToolOpenHow".
			openConstructionTool.SubOrHowTools.Add(openConstructionToolHow);

			var saveConstructionTool = new ToolsData(ResourceHelper.GetGuid("ToolSave")) {
				ToolName = ResourceHelper.GetString("strToolSave"),
				ToolType = ToolsData.TypeOfTool.ActOnly,
				ToolImageIndex = _imageIndexBtnConstructionSave,
				ToolTipText = ResourceHelper.GetString("strToolSave"),
				SubOrHowTools = new ToolsDataList()
			};
			categoryEntry.CategoryTools.Add(saveConstructionTool);

			var saveConstructionHow = new ToolsData(ResourceHelper.GetGuid("ToolSaveHow")) {
				ToolType = ToolsData.TypeOfTool.ActOnly,
				ToolName = ResourceHelper.GetString("strToolSave"),
				ToolTipText = ResourceHelper.GetString("strToolSave"),
				ToolImageIndex = _imageIndexBtnConstructionSave,
				ToolClickHandler = SaveConstruction,
			};
			// Save and Save As share the parent "ToolSave". They differ only in the saveAs flag
			// passed to the shared SaveConstruction helper.
			saveConstructionTool.SubOrHowTools.Add(saveConstructionHow);

			var saveConstructionAsHow = new ToolsData(ResourceHelper.GetGuid("ToolSaveAsHow")) {
				ToolType = ToolsData.TypeOfTool.ActOnly,
				ToolName = ResourceHelper.GetString("strToolSaveAs"),
				ToolTipText = ResourceHelper.GetString("strToolSaveAs"),
				ToolImageIndex = _imageIndexBtnConstructionSave,
				ToolClickHandler = SaveAsConstruction
			};
			saveConstructionTool.SubOrHowTools.Add(saveConstructionAsHow);

			var frameTools = new ToolsData(ResourceHelper.GetGuid("CasementTools"));
			frameTools.ToolName = ResourceHelper.GetString("strCasementTools");
			frameTools.ToolType = ToolsData.TypeOfTool.HasHowTools;
			frameTools.ToolImageIndex = _imageIndexBtnRectangle;
			frameTools.ToolTipText = ResourceHelper.GetString("strCasementTools");
			frameTools.SubOrHowTools = new ToolsDataList();
			categoryEntry.CategoryTools.Add(frameTools);

			var rectangleTool = new ToolsData(ResourceHelper.GetGuid("ToolRectangle"));
			rectangleTool.ToolName = ResourceHelper.GetString("strToolRectangle");
			rectangleTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			rectangleTool.ToolTipText = ResourceHelper.GetString("strToolRectangle");
			rectangleTool.ToolImageIndex = _imageIndexBtnRectangle;
			// All shape tools route through CreateCasementTool, which accepts only the parent
			// "CasementTools" Guid.
			rectangleTool.ToolClickHandler = CreateCasementRectangleTool;
			frameTools.SubOrHowTools.Add(rectangleTool);

			var polygonTool = new ToolsData(ResourceHelper.GetGuid("ToolPolygon"));
			polygonTool.ToolName = ResourceHelper.GetString("strToolPolygon");
			polygonTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			polygonTool.ToolTipText = ResourceHelper.GetString("strToolPolygon");
			polygonTool.ToolImageIndex = _imageIndexBtnPolygon;
			polygonTool.ToolClickHandler = CreateCasementPolygonTool;
			frameTools.SubOrHowTools.Add(polygonTool);

			var circleTool = new ToolsData(ResourceHelper.GetGuid("ToolCircle"));
			circleTool.ToolName = ResourceHelper.GetString("strToolCircle");
			circleTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			circleTool.ToolTipText = ResourceHelper.GetString("strToolCircle");
			circleTool.ToolImageIndex = _imageIndexBtnCircle;
			circleTool.ToolClickHandler = CreateCasementEllipseTool;
			frameTools.SubOrHowTools.Add(circleTool);

			var archTool = new ToolsData(ResourceHelper.GetGuid("ToolArch"));
			archTool.ToolName = ResourceHelper.GetString("strToolArch");
			archTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			archTool.ToolTipText = ResourceHelper.GetString("strToolArch");
			archTool.ToolImageIndex = _imageIndexBtnArch;
			archTool.ToolClickHandler = CreateCasementArchTool;
			frameTools.SubOrHowTools.Add(archTool);

			var archHalfTool = new ToolsData(ResourceHelper.GetGuid("ToolArchHalf"));
			archHalfTool.ToolName = ResourceHelper.GetString("strToolArchHalf");
			archHalfTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			archHalfTool.ToolTipText = ResourceHelper.GetString("strToolArchHalf");
			archHalfTool.ToolImageIndex = _imageIndexBtnArchHalf;
			archHalfTool.ToolClickHandler = CreateCasementHalfArchTool;
			frameTools.SubOrHowTools.Add(archHalfTool);

			var archPointedTool = new ToolsData(ResourceHelper.GetGuid("ToolArchPointed"));
			archPointedTool.ToolName = ResourceHelper.GetString("strToolArchPointed");
			archPointedTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			archPointedTool.ToolTipText = ResourceHelper.GetString("strToolArchPointed");
			archPointedTool.ToolImageIndex = _imageIndexBtnArchPointed;
			archPointedTool.ToolClickHandler = CreateCasementPointedArchTool;
			frameTools.SubOrHowTools.Add(archPointedTool);

			var archHalfPointedTool = new ToolsData(ResourceHelper.GetGuid("ToolArchHalfPointed"));
			archHalfPointedTool.ToolName = ResourceHelper.GetString("strToolArchHalfPointed");
			archHalfPointedTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			archHalfPointedTool.ToolTipText = ResourceHelper.GetString("strToolArchHalfPointed");
			archHalfPointedTool.ToolImageIndex = _imageIndexBtnArchHalfPointed;
			archHalfPointedTool.ToolClickHandler = CreateCasementHalfPointedArchTool;
			frameTools.SubOrHowTools.Add(archHalfPointedTool);

			var mullionTransomTools = new ToolsData(ResourceHelper.GetGuid("ElementTools"));
			mullionTransomTools.ToolName = ResourceHelper.GetString("strElementTool");
			mullionTransomTools.ToolType = ToolsData.TypeOfTool.HasHowTools;
			mullionTransomTools.ToolImageIndex = _imageIndexBtnElementMullion;
			mullionTransomTools.ToolTipText = mullionTransomTools.ToolName;
			mullionTransomTools.SubOrHowTools = new ToolsDataList();
			categoryEntry.CategoryTools.Add(mullionTransomTools);

			var mullionTool = new ToolsData(ResourceHelper.GetGuid("ElementMullionHowTool"));
			mullionTool.ToolName = ResourceHelper.GetString("strElementFrameMullion");
			mullionTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			mullionTool.ToolTipText = ResourceHelper.GetString("strElementFrameMullion");
			mullionTool.ToolImageIndex = _imageIndexBtnElementMullion;
			// Mullion and transom both require the parent "ElementTools" Guid in
			// CreateMullionTransom.
			mullionTool.ToolClickHandler = CreateMullion;
			mullionTransomTools.SubOrHowTools.Add(mullionTool);

			var transomTool = new ToolsData(ResourceHelper.GetGuid("ElementTransomHowTool"));
			transomTool.ToolName = ResourceHelper.GetString("strElementFrameTransom");
			transomTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			transomTool.ToolTipText = ResourceHelper.GetString("strElementFrameTransom");
			transomTool.ToolImageIndex = _imageIndexBtnElementTransom;
			transomTool.ToolClickHandler = CreateTransom;
			mullionTransomTools.SubOrHowTools.Add(transomTool);

			var parameterTools = new ToolsData(ResourceHelper.GetGuid("ParameterTools"));
			parameterTools.ToolName = ResourceHelper.GetString("strParameter");
			parameterTools.ToolType = ToolsData.TypeOfTool.HasHowTools;
			parameterTools.ToolImageIndex = _imageIndexBtnParameter;
			parameterTools.ToolTipText = ResourceHelper.GetString("strParameter");
			parameterTools.SubOrHowTools = new ToolsDataList();
			categoryEntry.CategoryTools.Add(parameterTools);

			var twoPointsTool = new ToolsData(ResourceHelper.GetGuid("ParameterTwoPoints"));
			twoPointsTool.ToolName = ResourceHelper.GetString("strParameterRaster");
			twoPointsTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			twoPointsTool.ToolTipText = ResourceHelper.GetString("strParameterRaster");
			twoPointsTool.ToolImageIndex = _imageIndexBtnParameter;
			// The three parameter entries differ only in point count and the framed flag. They all
			// require the parent "ParameterTools" Guid.
			twoPointsTool.ToolClickHandler = CreateTwoPointsParameterTool;
			parameterTools.SubOrHowTools.Add(twoPointsTool);

			var threePointsTool = new ToolsData(ResourceHelper.GetGuid("ParameterThreePoints"));
			threePointsTool.ToolName = ResourceHelper.GetString("strParameterCentered");
			threePointsTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			threePointsTool.ToolTipText = ResourceHelper.GetString("strParameterCentered");
			threePointsTool.ToolImageIndex = _imageIndexBtnParameterCentered;
			threePointsTool.ToolClickHandler = CreateThreePointsParameterTool;
			parameterTools.SubOrHowTools.Add(threePointsTool);

			var frameTool = new ToolsData(ResourceHelper.GetGuid("ParameterFrame"));
			frameTool.ToolName = ResourceHelper.GetString("strParameterFrame");
			frameTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			frameTool.ToolTipText = ResourceHelper.GetString("strParameterFrame");
			frameTool.ToolImageIndex = _imageIndexBtnParameterFrame;
			frameTool.ToolClickHandler = CreateFramedPointTool;
			parameterTools.SubOrHowTools.Add(frameTool);

			var barsTool = new ToolsData(ResourceHelper.GetGuid("ToolBars"));
			barsTool.ToolName = ResourceHelper.GetString("strToolBars");
			barsTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			barsTool.ToolImageIndex = _imageIndexBtnBars;
			barsTool.ToolTipText = ResourceHelper.GetString("strToolBars");
			barsTool.SubOrHowTools = new ToolsDataList();
			categoryEntry.CategoryTools.Add(barsTool);

			var editBarsHowTool = new ToolsData(ResourceHelper.GetGuid("ToolBarsHow"));
			editBarsHowTool.ToolType = ToolsData.TypeOfTool.HasHowTools;
			editBarsHowTool.ToolName = ResourceHelper.GetString("strToolBars");
			editBarsHowTool.ToolTipText = ResourceHelper.GetString("strToolBars");
			editBarsHowTool.ToolImageIndex = _imageIndexBtnBars;
			// OpenBarsSettings checks for the parent "ToolBars" Guid.
			editBarsHowTool.ToolClickHandler = OpenBarsSettings;
			barsTool.SubOrHowTools.Add(editBarsHowTool);

			// Add category entry
			plugInHost.CategoryAddTools(categoryEntry);

			// The help entry is added only when the host resolves a non-empty help path.
			// PlugInHelpEntryEvent relies on _helpFile being set here.
			_helpFile = plugInHost.GetHelpFilePath(ResourceHelper.GetString("strHelpFile"));
			if (!String.IsNullOrEmpty(_helpFile)) {
				var helpEntry = new PlugInMenuEntry(this,
													ResourceHelper.GetString("strPlugInName"),
													CyCore.PlugIn.MenuCategories.Help,
													SubMenuCategories.HelpPlugIns,
													PlugInHelpEntryEvent);
				plugInHost.MenuAddEntry(helpEntry);
			}

			#endregion

			#region Register custom object types

			// All object types are registered under the same category name as the tool category,
			// so they are grouped together.
			String categoryName = ResourceHelper.GetString("strCategoryName");

			Application.RegisterBaseObjectType(categoryName, typeof(CasementObject), ResourceHelper.GetString("strCasementObject"), true);
			Application.RegisterBaseObjectType(categoryName, typeof(FrameObject), ResourceHelper.GetString("strFrameObject"), true);
			Application.RegisterBaseObjectType(categoryName, typeof(RasterObject), ResourceHelper.GetString("strRasterObject"), true);
			Application.RegisterBaseObjectType(categoryName, typeof(ElementObject), ResourceHelper.GetString("strElementObject"), true);
			Application.RegisterBaseObjectType(categoryName, typeof(ParameterObject), ResourceHelper.GetString("strParameterObject"), true);

			// Assign file type loader to the existing opening construction register.
			IORegister ioRegistry = IOManager.IORegistry[AECManager.CustomOpeningConstructionFileTypeID];
			// The loader is attached only if the host already has the opening construction file
			// type registered. UpdateSupportedFileTypes must follow Add so that the open dialog
			// filters include the new loader's extensions.
			if (ioRegistry != null) {
				ioRegistry.Loaders.Add(new AfmFileLoader());
				ioRegistry.UpdateSupportedFileTypes();
			}
			#endregion
		}

		/// <summary>
		/// Disposes the PlugIn
		/// </summary>
		public void Dispose() {
			// There is nothing to dispose
		}

		/// <summary>
		/// Gets the description of the PlugIn
		/// </summary>
		public string Description {
			get { return _description; }
		}

		/// <summary>
		/// Gets the name of the PlugIn author(s).
		/// </summary>
		public string Author {
			get { return _author; }
		}

		/// <summary>
		/// Gets the name of the PlugIn.
		/// </summary>
		public string Name {
			get { return _name; }
		}

		/// <summary>
		/// Gets the version of the PlugIn.
		/// </summary>
		public string Version {
			get { return _version; }
		}

		#endregion

		#region ILicenseComponent Members

		/// <summary>
		/// This value also keys the SevLockApi calls below, so changing it separates the trial
		/// state from any earlier one.
		/// </summary>
		public string ApplicationID {
			get { return ID; }
		}

		/// <summary>
		/// Always reports licensed, independent of the trial values below.
		/// </summary>
		public bool IsLicensed {
			get { return true; }
		}

		public int TrialDaysLeft {
			// InitializeAccess is called before every query so that each property works on its
			// own, whatever the call order. With Days = 5 and 2 days used this returns 3. The
			// result goes negative once more than 5 days are used.
			get { SevLockApi.InitializeAccess(ID, Days); return Days - SevLockApi.DaysUsed(); }
		}

		public bool TrialExpired {
			// Days is passed again so that expiry is measured against the same 5-day window used
			// in TrialDaysLeft.
			get { SevLockApi.InitializeAccess(ID, Days); return SevLockApi.TrialExpired(Days); }
		}

		public int ReadLicenseFile(string path) {
			// A missing file returns the fixed code 9 without initializing the lock API.
			if (!System.IO.File.Exists(path))
				return 9;
			SevLockApi.InitializeAccess(ID, Days);
			return SevLockApi.ReadKeyFile(path, 0);
		}

		#endregion

		#region ToolClickHandlers

		/// <summary>
		/// Initializes the creation of a new construction (window version).
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void NewConstructionWindow(IView e, Guid x) {
			// A null view or document ends the call silently. A new window construction is only
			// ever added to the active document.
			if ((x.Equals(ResourceHelper.GetGuid("ToolNew")) == false) || (e == null) || (e.Document == null))
				return;

			// The steps run in a fixed order: build the construction model, open a view for it,
			// create the visual elements on its foil, then fit the zoom. Fitting before the
			// elements exist would size the view to empty content.
			var construction = CreateConstruction(false);
			var view = CreateConstructionView(e.Document, construction);
			var viewFoil = GetConstructionViewFoil(view);
			if (viewFoil != null)
				viewFoil.CreateVisualElements();
			FitConstructionView(view);
		}

		/// <summary>
		/// Initializes the creation of a new construction (door version).
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void NewConstructionDoor(IView e, Guid x) {
			if ((x.Equals(ResourceHelper.GetGuid("ToolNew")) == false) || (e == null) || (e.Document == null))
				return;

			// Same order as the window variant, with the door flag set.
			var construction = CreateConstruction(true);
			var view = CreateConstructionView(e.Document, construction);
			var viewFoil = GetConstructionViewFoil(view);
			if (viewFoil != null)
				viewFoil.CreateVisualElements();
			FitConstructionView(view);
		}

		/// <summary>
		/// Open the construction of a door or window.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void OpenConstruction(IView e, Guid x) {
			if ((x.Equals(ResourceHelper.GetGuid("ToolOpen")) == false) || (e == null) || (e.Document == null))
				return;

			// Without the registry there is no loader list for the dialog, so nothing opens.
			var constructionRegistry = IOManager.IORegistry[AECManager.CustomOpeningConstructionFileTypeID];
			if (constructionRegistry == null)
				return;
			CyOpenFileDialog dlg = new CyOpenFileDialog(AECManager.CustomOpeningConstructionFileTypeID, constructionRegistry.Loaders);
			// The first configured default path wins. With no configured path, the registry's
			// computed default is used.
			if (constructionRegistry.DefaultPaths.Count > 0)
				dlg.InitialFolder = new FileSystemFolder(constructionRegistry.DefaultPaths[0].Path);
			else
				dlg.InitialFolder = new FileSystemFolder(constructionRegistry.DefaultPaths.GetDefaultPath());
			if (DialogResult.OK == dlg.ShowDialog(Application.MDIWindow)) {
				IConstructionLoader l = dlg.ChosenLoader as IConstructionLoader;
				// Loaders that are not IConstructionLoader are ignored, and so is a null result
				// from Load. In both cases no view is created.
				if (l != null) {
					Construction construction = l.Load(dlg.ChosenFile);
					if (construction != null) {
						IView view = CreateConstructionView(e.Document, construction);
						var viewFoil = GetConstructionViewFoil(view);
						if (viewFoil != null) {
							viewFoil.Path = dlg.ChosenFile; // Include the open path so the Save As dialog shows the opened file.
							viewFoil.CreateVisualElements();
						}
						FitConstructionView(view);
					}
				}
			}
		}

		/// <summary>
		/// Save the opened construction to its current path.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void SaveConstruction(IView e, Guid x) {
			if (x.Equals(ResourceHelper.GetGuid("ToolSave")) == false)
				return;
			SaveConstruction(e, false);
		}

		/// <summary>
		/// Save the opened construction under a chosen name.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void SaveAsConstruction(IView e, Guid x) {
			if (x.Equals(ResourceHelper.GetGuid("ToolSave")) == false)
				return;
			SaveConstruction(e, true);
		}

		/// <summary>
		/// Creates a casement tool
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateCasementRectangleTool(IView e, Guid x) {
			// Each shape handler only selects the shape enum. The checks and the tool push happen
			// in CreateCasementTool.
			CreateCasementTool(e, x, CasementTool.toolTypes.drawRectangle);
		}

		/// <summary>
		/// Creates a casement tool
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateCasementPolygonTool(IView e, Guid x) {
			CreateCasementTool(e, x, CasementTool.toolTypes.drawPoygon);
		}

		/// <summary>
		/// Creates a casement tool
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateCasementEllipseTool(IView e, Guid x) {
			CreateCasementTool(e, x, CasementTool.toolTypes.drawEllipse);
		}

		/// <summary>
		/// Creates a casement tool
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateCasementArchTool(IView e, Guid x) {
			CreateCasementTool(e, x, CasementTool.toolTypes.drawArch);
		}

		/// <summary>
		/// Creates a casement tool
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateCasementHalfArchTool(IView e, Guid x) {
			CreateCasementTool(e, x, CasementTool.toolTypes.drawArchHalf);
		}

		/// <summary>
		/// Creates a casement tool
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateCasementPointedArchTool(IView e, Guid x) {
			CreateCasementTool(e, x, CasementTool.toolTypes.drawArchPointed);
		}

		/// <summary>
		/// Creates a casement tool
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateCasementHalfPointedArchTool(IView e, Guid x) {
			CreateCasementTool(e, x, CasementTool.toolTypes.drawArchHalfPointed);
		}

		/// <summary>
		/// Creates a mullion tool.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateMullion(IView e, Guid x) {
			CreateMullionTransom(e, x, ElementTool.ElementToolType.Mullion);
		}

		/// <summary>
		/// Creates a transom tool.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateTransom(IView e, Guid x) {
			CreateMullionTransom(e, x, ElementTool.ElementToolType.Transom);
		}

		/// <summary>
		/// Creates a parameter tool defined by three points.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateTwoPointsParameterTool(IView e, Guid x) {
			// The raster parameter tool uses 3 points, the centered one 4, and the framed one 3
			// with the framed flag set.
			CreateParameterTool(e, x, 3, false);
		}

		/// <summary>
		/// Creates a centered parameter tool defined by four points.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateThreePointsParameterTool(IView e, Guid x) {
			CreateParameterTool(e, x, 4, false);
		}

		/// <summary>
		/// Creates a framed parameter tool.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateFramedPointTool(IView e, Guid x) {
			CreateParameterTool(e, x, 3, true);
		}

		/// <summary>
		/// Opens the bar arrangement editor.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void OpenBarsSettings(IView e, Guid x) {
			// Each call starts from a new BarArrangementData, so the dialog never shows values
			// from a previous call.
			if (x.Equals(ResourceHelper.GetGuid("ToolBars")) == false || e == null || e.Document == null)
				return;
			BarArrangementData data = new BarArrangementData();
			BarEditorDialog dlg = new BarEditorDialog();

			if (dlg.ShowDialog(Application.MDIWindow, data) == DialogResult.OK)
				ApplyBars(GetConstructionViewFoil(e), data);
		}

		/// <summary>
		/// Gives every casement of the view's construction the bars of data and shows the view anew.
		/// </summary>
		private static void ApplyBars(BViewConstruction view, BarArrangementData data) {
			if (view == null)
				return;
			bool viewManStates = view.InitializeUpdate();
			foreach (Casement casement in view.Construction.Casements) {
				BarArrangementData bars = new BarArrangementData(casement.Filling.BarArrangement);
				bars.Columns = data.Columns;
				bars.Rows = data.Rows;
				bars.BarWidth = data.BarWidth;
				bars.Apply();
			}
			view.RepInsertAll(view);
			view.FinalizeUpdate(viewManStates);
		}

		#endregion

		#region Utility functions.

		/// <summary>
		/// The name comes from the tool resource strings, so a new construction is named like the
		/// tool that created it.
		/// </summary>
		private static Construction CreateConstruction(bool isDoor) {
			var construction = new Construction(isDoor);
			if (isDoor)
				construction.Name = ResourceHelper.GetString("strToolNewDoor");
			else
				construction.Name = ResourceHelper.GetString("strToolNewWindow");

			// Three fields of 1 in each direction give a 3 x 3 raster. The construction's size is
			// then taken from the raster, so these lines must come after the loop.
			for (var i = 0; i < 3; i++) {
				construction.Raster.FieldsX.Add(1d);
				construction.Raster.FieldsY.Add(1d);
			}
			construction.Width = construction.Raster.Width;
			construction.Height = construction.Raster.Height;

			// Runs after the raster is built so that names are checked on the final element set.
			construction.ValidateElementNames();
			
			return construction;
		}

		private static IView CreateConstructionView(Document document, Construction construction) {
			try {
				// Argument failures are thrown inside the try block, so they are logged and turned
				// into a null return like any other failure. Callers must handle null.
				if (document == null)
					throw new BaseArgumentNullException("document");
				else if (construction == null)
					throw new BaseArgumentNullException("construction");
				else if (Application.MDIParent == null)
					throw new BaseNullReferenceException("Application.MDIParent");

				ViewMan viewManager = new ViewManGraphics(document, Matrix4.identityMatrix);
				// Hides the document's other foils in the new view, so that only the construction
				// foil is displayed.
				viewManager.ViewVisibilities.SetNoFoilsVisible(document);
				var properties = new View2DProperties(false);
				properties.ObjectName = construction.Name;
				// The properties carry the construction name and a fixed scale of 20 into the new
				// foil.
				properties.Scale = 20;

				// The foil and its working plane are both named after the construction.
				var foil = new BViewConstruction(null, document, properties.ObjectName, new WorkingPlane(properties.ObjectName), construction);
				foil.Properties.Add(properties);

				// Create the view.
				Application.DocManager.NewCustomView(document, viewManager, foil, ResourceHelper.LoadIcon("icoConstructionTools", 16, 16));

				// The new view is taken as the last entry in document.Views. This depends on
				// NewCustomView appending the view it creates.
				return document.Views[document.Views.Count - 1];
			} catch (Exception ex) {
				Logging.Log(null, "CreateConstructionView", ex.Message);
			}

			return null;
		}

		/// <summary>
		/// Null views and non-2D view maps are skipped, so this may safely follow a failed view
		/// creation.
		/// </summary>
		private static void FitConstructionView(IView view) {
			if (view == null)
				return;
			var mapper = view.ViewMap as ViewMap2D;
			if (mapper == null)
				return;
			// ShowAll fits the content, and ZoomOut then leaves a margin around it.
			mapper.ShowAll();
			mapper.ZoomOut();
		}

		/// <summary>
		/// Returns null for a null view, for a foil of another type, or when the lookup throws. The
		/// throw is only logged.
		/// </summary>
		private static BViewConstruction GetConstructionViewFoil(IView view) {
			if (view == null)
				return null;
			try {
				return (view.ViewMap.ViewFoil as BViewConstruction);
			} catch (Exception ex) {
				Logging.Log(null, "GetConstructionViewFoil", ex.Message);
			}

			return null;
		}

		private static void SaveConstruction(IView e, bool saveAs) {
			var registry = IOManager.IORegistry[AECManager.CustomOpeningConstructionFileTypeID];
			// Saving needs at least one registered writer. The first writer is the default when no
			// dialog is shown.
			if (registry == null || registry.Writers == null || registry.Writers.Count == 0)
				return;

			var view = GetConstructionViewFoil(e);
			// Only a view whose foil is a construction foil can be saved. Any other view gets an
			// error message.
			if (view == null) {
				MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgNoConstructionView"), ResourceHelper.GetString("strPlugInName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			var writer = registry.Writers[0] as IConstructionWriter;
			// The construction name is handed to the writer as the "Name" option before any path
			// is chosen.
			if (writer != null)
				writer.WriterOptions["Name"] = view.Construction.Name;

			// A path is requested when none is stored, or when the stored extension is not
			// supported by the default writer. For example, a file opened with another loader's
			// extension must be saved through the dialog.
			bool needToSelectPath = String.IsNullOrEmpty(view.Path);
			if (needToSelectPath == false && writer != null && writer.SupportedFileTypes.IncludesExtension(System.IO.Path.GetExtension(view.Path)) == false)
				needToSelectPath = true;

			if (saveAs || needToSelectPath) {

				CySaveFileDialog dlg = new CySaveFileDialog(AECManager.CustomOpeningConstructionFileTypeID, registry.Writers);
				if (registry.DefaultPaths.Count > 0)
					dlg.InitialFolder = new FileSystemFolder(registry.DefaultPaths[0].Path);
				else
					dlg.InitialFolder = new FileSystemFolder(registry.DefaultPaths.GetDefaultPath());
				// On OK, the chosen writer replaces the default and the foil remembers the chosen
				// path for later saves. On cancel, both stay as they were and nothing is written.
				if (DialogResult.OK == dlg.ShowDialog(Application.MDIWindow)) {
					writer = dlg.ChosenWriter as IConstructionWriter;
					view.Path = dlg.ChosenFile;
				} else
					return;
			}
			// A false result from Write shows a warning. When no writer is available, nothing is
			// written and no message appears.
			if (writer != null && writer.Write(view.Construction, view.Path) == false)
				MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgConstructionWriteFailure"), ResourceHelper.GetString("strPlugInName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		#region Creation of construction tools

		/// <summary>
		/// Initializes the creation of a new casement tool.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		/// <param name="toolType">The casement tool shape enum.</param>
		private static void CreateCasementTool(IView e, Guid x, CasementTool.toolTypes toolType) {
			// The view checks run before the Guid check, so non-graphic views or views without a
			// document are ignored.
			if ((e == null) || (e.IsGraphicView == false) || (e.Document == null))
				return;

			if (x.Equals(ResourceHelper.GetGuid("CasementTools")) == false)
				return;

			// Tools can only be started in a view showing a construction foil. Otherwise the user
			// gets an error.
			var view = GetConstructionViewFoil(e);
			if (view == null) {
				MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgNoConstructionView"), ResourceHelper.GetString("strPlugInName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			var tool = new CasementTool(e.Document, view, toolType);

			// The tool is pushed onto the document's tool stack, which makes it the active tool.
			e.Document.ToolStack.Push(tool, true);
		}

		/// <summary>
		/// Initializes the creation of a new mullion or transom.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		/// <param name="toolType">The mullion/transom tool type enum.</param>
		private static void CreateMullionTransom(IView e, Guid x, ElementTool.ElementToolType toolType) {
			// Same checks and order as CreateCasementTool, using the "ElementTools" Guid.
			if ((e == null) || (e.IsGraphicView == false) || (e.Document == null))
				return;

			if (x.Equals(ResourceHelper.GetGuid("ElementTools")) == false)
				return;

			var view = GetConstructionViewFoil(e);
			if (view == null) {
				MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgNoConstructionView"), ResourceHelper.GetString("strPlugInName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			var tool = new ElementTool(e.Document, view, toolType);

			e.Document.ToolStack.Push(tool, true);
		}

		/// <summary>
		/// Initializes the creation of a new parameter tool.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		/// <param name="numberOfPoints">The number of points.</param>
		/// <param name="framedPoint">Whether the point is a defining point.</param>
		private static void CreateParameterTool(IView e, Guid x, int numberOfPoints, bool framedPoint) {
			// Same checks as the other creators. numberOfPoints and framedPoint go to
			// ParameterTool unchanged.
			if ((e == null) || (e.IsGraphicView == false) || (e.Document == null))
				return;

			if (x.Equals(ResourceHelper.GetGuid("ParameterTools")) == false)
				return;

			var view = GetConstructionViewFoil(e);
			if (view == null) {
				MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgNoConstructionView"), ResourceHelper.GetString("strPlugInName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			var tool = new ParameterTool(e.Document, view, numberOfPoints, framedPoint);

			e.Document.ToolStack.Push(tool, true);
		}

		#region Unused tools

		/// <summary>
		/// Checks the request for a door construction tool.
		/// </summary>
		/// <param name="e">Event view with execution info.</param>
		/// <param name="x">Event data with execution info.</param>
		private static void CreateConstructionDoorTool(IView e, Guid x) {
			if ((e == null) || (e.IsGraphicView == false) || (e.Document == null))
				return;
			if (x.Equals(ResourceHelper.GetGuid("DoorToolConstruction")) == false)
				return;
		}

		#endregion

		#endregion

		#region Event methods.

		/// <summary>
		/// The PlugIn help file event handler.
		/// </summary>
		/// <param name="view">The view the event is happening in.</param>
		/// <param name="menu">The name of the menu the event is happening in.</param>
		private void PlugInHelpEntryEvent(IView view, String menu) {
			// Opens the table of contents of the help file resolved during Initialize.
			Help.ShowHelp(Application.MDIForm, _helpFile, HelpNavigator.TableOfContents);
		}

		#endregion
		#endregion
	}
}
