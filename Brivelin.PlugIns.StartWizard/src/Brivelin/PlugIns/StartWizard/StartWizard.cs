/*
 * Adds a landing dialog and a multi-page new-project wizard to the host application, and turns the
 * wizard's answers into walls, stories, a roof and view settings in the active document.
 * Initialize registers menu entries whose handlers call ShowLandingPage, OpenINWizard or
 * TrainingVideoAccess, and OnStartup shows the landing page when the stored message state allows
 * it and no document is open. OpenINWizard collects the page data and, on OK, applies grid, unit
 * and view settings, then pushes a contour placement tool that holds the plan, story and roof data
 * objects. InsertPlan takes an outline together with those same data types and builds the model
 * inside one undo entry, calling CreateTopMostRoof, CreateRoofStructure and InitSectionFromWizard
 * for the roof. The static _openingINProject flag links OpenINWizard to InsertPlan, and the static
 * carousel table is filled once and shared until Dispose frees its images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Planning;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using CyCore = Brivelin.CyCore;
using CyUtil = Brivelin.PrilaZo;
using AEC = Brivelin.CyAEC;
using IxreTia = FenviVan.MelvaTix.IxreTia;
using Application = Brivelin.CyCore.Application;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Tools; 
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyPlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Brivelin.PlugIns.StartWizard.Tools;
using Brivelin.CyAEC.Model;

namespace Brivelin.PlugIns.StartWizard
{
   public partial class StartWizard : IPlugIn, IStartupPlugIn
   {
      #region Class Variables

      /// <summary>
      /// Name, description and author are resource strings read when the instance is created; the
      /// version is the executing assembly's version, formatted with Version.ToString.
      /// </summary>
      readonly string _name = ResourceHelper.GetString("strPlugInName");
      readonly string _description = ResourceHelper.GetString("strPlugInDescription");
      readonly string _author = ResourceHelper.GetString("strPlugInAuthor");
      readonly string _version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

      /// <summary>
      /// One key serves two purposes: it registers the app message and it indexes MessageStates.
      /// The stored bool decides whether OnStartup shows the landing page, and ShowLandingPage
      /// overwrites it with the dialog's ShowAgain value.
      /// </summary>
      internal const string ShowWizardMessageKey = "Brivelin.PlugIns.StartWizard.ShowWizard";
      /// <summary>
      /// InitSectionFromWizard gives every non-gable section this crease height when hall
      /// construction is chosen. Gable sections get 0.0 instead.
      /// </summary>
      internal const double HallRoofHeight = 1.4687;

      /// <summary>
      /// Maps each carousel preview image to the path of the loadable project file beside it.
      /// FillLandingPageTable builds it on the first landing page and later calls reuse it. It is
      /// static, so every plug-in instance shares it, and Dispose frees the images.
      /// </summary>
      static Dictionary<Image, string> _carouselTable = null;
      /// <summary>
      /// Set to true when the landing page is shown and reset to false at the end of InsertPlan.
      /// </summary>
      static bool _hasOpened = false;
      /// <summary>
      /// True when the wizard started while a document was already open. OpenINWizard sets it
      /// before it may create a document. The cancel branch reads it to decide whether to close the
      /// document the wizard made, and InsertPlan reads it to decide whether a separate building is
      /// needed.
      /// </summary>
      static bool _openingINProject = false;

      #endregion

      #region IPlugIn implementation

      /// <summary>
      /// Registers two things: an entry under the general Wizards menu, and a menu-bar menu with
      /// three entries (project selection, new project, training videos). Every
      /// VersionResources.ReadValue call sits between ReadOpen and ReadClose and receives a plain
      /// resource as its second argument.
      /// </summary>
      public void Initialize(IPlugInHost plugInHost)
      {
         // Add menu entry under Project Wizard
         PlugInMenuEntry projectWizardMenuEntry = new PlugInMenuEntry(this, ResourceHelper.GetString("strProjectWizard"),
                                                                      MenuCategories.General_Wizards,
                                                                      SubMenuCategories.Wizard_Wizards,
                                                                      OnMenuEntryWizardClick);
         // AlwaysActivate on the wizard entry is paired with the handlers' own checks:
         // OpenINWizard creates a document when none is open.
         projectWizardMenuEntry.EntryIndex = 1;
         projectWizardMenuEntry.Activate = MenuEntryActivation.AlwaysActivate;
         plugInHost.MenuAddEntry(projectWizardMenuEntry);

         Application.RegisterAppMessage(ShowWizardMessageKey, ResourceHelper.GetString("strStartWizard"));

         // Set new menu bar buttons and create images
         VersionResources.ReadOpen();
         // The same "PlugInMenu" GUID is passed again to PlugInMenubarAddMenuEntries, so the
         // entries end up in this menu. Both calls must use one identifier.
         plugInHost.PlugInMenubarAddMenu(ResourceHelper.GetGuid("PlugInMenu"),
                                         VersionResources.ReadValue<string>("strWizardMenuBarMainMenu", ResourceHelper.GetString("strStartWizardMainMenu")),
                                         VersionResources.ReadValue<Bitmap>("imgWizardMenuBarMainButton", ResourceHelper.LoadBitmap("imgButtonMenuBar")));

         // Create images for the menu entries
         ImageList menuEntryImageList = new ImageList();
         // Depth and size are set before any image is added. Each entry's ImageIndex is the value
         // Images.Add returns, so the add order gives the project, new project and videos entries
         // indices 0, 1 and 2.
         menuEntryImageList.ColorDepth = ColorDepth.Depth32Bit;
         menuEntryImageList.ImageSize = new Size(16, 16);

         // Define the menu entries

         MenuEntryList menuEntries = new MenuEntryList();

         // Project Selection

         MenuEntry menuEntryProject = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSelectProjects"));
         // Entries are marked as not document related, so they sit beside document commands
         // without depending on an open plan.
         menuEntryProject.DocumentRelated = false;
         menuEntryProject.FirstInGroup = true;
         menuEntryProject.Text = VersionResources.ReadValue<string>("strWizardMenuBarProjects", ResourceHelper.GetString("strStartWizardMenuBarProjects"));
         // The menu-bar button bitmap is reused as the 16x16 entry icon, and the image list scales
         // it to ImageSize.
         menuEntryProject.ImageIndex = menuEntryImageList.Images.Add(VersionResources.ReadValue<Bitmap>("imgWizardMenuBarMainButton", ResourceHelper.LoadBitmap("imgButtonMenuBar")), Color.Transparent);
         menuEntryProject.ClickHandler = new MenuEntryClickEventHandler(OnMenuEntryProjectsClick);
         menuEntries.Add(menuEntryProject);

         // New Project

         MenuEntry menuEntryNewProject = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuLoadProject"));
         menuEntryNewProject.DocumentRelated = false;
         menuEntryNewProject.FirstInGroup = false;
         menuEntryNewProject.Text = VersionResources.ReadValue<string>("strWizardMenuBarNewProject", ResourceHelper.GetString("strStartWizardMenuBarNewProject"));
         // The new-project icon comes straight from the plug-in resources, with no
         // VersionResources lookup.
         menuEntryNewProject.ImageIndex = menuEntryImageList.Images.Add((ResourceHelper.LoadBitmap("imgNewProject16")), Color.Transparent);
         menuEntryNewProject.ClickHandler = new MenuEntryClickEventHandler(OnMenuEntryNewProjectClick);
         menuEntries.Add(menuEntryNewProject);

         // Training Videos

         MenuEntry menuEntryTrainingVideos = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuWebside"));
         menuEntryTrainingVideos.DocumentRelated = false;
         menuEntryTrainingVideos.FirstInGroup = false;
         menuEntryTrainingVideos.Text = VersionResources.ReadValue<string>("strWizardMenuBarVideos", ResourceHelper.GetString("strStartWizardMenuBarVideos"));
         // The videos icon is read like the main button, with the "imgInternet" resource bitmap as
         // the second argument.
         menuEntryTrainingVideos.ImageIndex = menuEntryImageList.Images.Add(
            VersionResources.ReadValue<Bitmap>("imgWizardMenuBarVideos", ResourceHelper.LoadBitmap("imgInternet"))
            , Color.Transparent);
         menuEntryTrainingVideos.ClickHandler = new MenuEntryClickEventHandler(OnMenuEntryTrainingVideosClick);
         menuEntries.Add(menuEntryTrainingVideos);

         // Set menubar entry
         plugInHost.PlugInMenubarAddMenuEntries(ResourceHelper.GetGuid("PlugInMenu"), menuEntryImageList, menuEntries);

         // Closes the resource source opened at the start. Any later ReadValue for these menus
         // must be added before this call.
         VersionResources.ReadClose();
      }

      /// <summary>
      /// Frees each carousel image. The path strings need no disposal, and nothing happens when the
      /// landing page was never shown and the table is still null.
      /// </summary>
      public void Dispose()
      {
         if (_carouselTable != null)
            foreach (var item in _carouselTable)
            {
               item.Key.Dispose();
            }
      }

      public string Description
      {
         get { return _description; }
      }

      public string Author
      {
         get { return _author; }
      }

      public string Name
      {
         get { return _name; }
      }

      public string Version
      {
         get { return _version; }
      }
      
      /// <summary>
      /// Handler for the classic menu entry. It has a different signature from the three menu-bar
      /// handlers, which take a view, the menu GUID and a checked flag, but it opens the same
      /// landing page.
      /// </summary>
      static void OnMenuEntryWizardClick(IView activeView, string menuEntryName)
      {
         ShowLandingPage();
      }

      void OnMenuEntryProjectsClick(IView activeView, Guid menuBarGuid, bool isChecked)
      {
         ShowLandingPage();
      }

      /// <summary>
      /// Exceptions from the wizard are logged here instead of reaching the menu system.
      /// ShowLandingPage catches its own exceptions around its call to OpenINWizard.
      /// </summary>
      void OnMenuEntryNewProjectClick(IView activeView, Guid menuBarGuid, bool isChecked)
      {
         try
         {
            OpenINWizard();
         }
         catch (System.Exception _x)
         {
            Logging.Log(null, _x);
         }
      }

      void OnMenuEntryTrainingVideosClick(IView activeView, Guid menuBarGuid, bool isChecked)
      {
         TrainingVideoAccess();
      }

      #endregion

      #region IStartupPlugIn implementation

      /// <summary>
      /// The landing page appears at startup only when the stored message state is true and no
      /// document is active. If the application started with a document, it is skipped.
      /// </summary>
      public void OnStartup()
      {
         if (Application.Settings.Message.MessageStates[ShowWizardMessageKey] && Application.ActiveDocument == null)
            ShowLandingPage();
      }

      public bool ShowOnStartup
      {
         get { return true; }
      }

      #endregion

      #region Class Methods
      /// <summary>
      /// Fills the carousel table lazily, shows the dialog modally, and acts on ClosingReason only
      /// after the dialog has closed. The project wizard or the video page therefore opens over the
      /// main window. ShowAgain is then stored, the dialog disposed, and the message defaults
      /// written to the Apps category.
      /// </summary>
      static void ShowLandingPage()
      {
         _hasOpened = true;
         try
         {
            if (_carouselTable == null)
               FillLandingPageTable();

            StartWizardDialog _wizardDialog = new StartWizardDialog(_carouselTable);
            // The carousel handler is attached only while ShowDialog runs. The removal below uses
            // a new delegate instance, which works because delegate removal compares the target
            // and the method.
            _wizardDialog.CarouselClicked += new CarouselItemClicked(_wizardDialog_CarouselClicked);
            _wizardDialog.ShowDialog(Application.MDIForm);
            _wizardDialog.CarouselClicked -= new CarouselItemClicked(_wizardDialog_CarouselClicked);

            // Only two closing reasons trigger an action. Any other reason just closes the dialog.
            if (_wizardDialog.ClosingReason == StartWizardClosingReason.ProjectWizard)
            {
               OpenINWizard();
            }
            else if (_wizardDialog.ClosingReason == StartWizardClosingReason.RunVideos)
            {
               TrainingVideoAccess();
            }

            // The ShowAgain checkbox is stored whatever the closing reason was. It is written out
            // by the WriteDefaults call after the dialog is disposed.
            Application.Settings.Message.MessageStates[ShowWizardMessageKey] = _wizardDialog.ShowAgain;
            _wizardDialog.Dispose();
            Application.Settings.Message.WriteDefaults(new CyDialogDefaultsEventArgs() { ConfigCategory = GlobalConfig.Categories[Application.Settings.Message.GetCategoryName(CyConfigCategoryType.Apps), true] });
         }
         catch (System.Exception _x)
         {
            Logging.Log(null, _x);
         }
      }

      /// <summary>
      /// Opens the "tutorials" web target in the browser. Failures are logged under the menu
      /// handler's name and do not reach the caller.
      /// </summary>
      static void TrainingVideoAccess()
      {
         try
         {
            AshInet2Api.ainet_OpenWebTargetInBrowser("tutorials");
         }
         catch (Exception _x)
         {
            Logging.Log("OnMenuEntryTrainingVideosClick", _x);
         }
      }

      /// <summary>
      /// Searches the default Start directory and all its subdirectories for .jpg files. For each
      /// image, it swaps the image's extension for each extension of each loadable Start file type
      /// and keeps the first candidate file that exists. For example, "Villa.jpg" is tested as
      /// "Villa" plus each registered extension in turn. Images with no matching project file are
      /// skipped and never loaded.
      /// </summary>
      static void FillLandingPageTable()
      {
         _carouselTable = new Dictionary<Image, string>();

         string _carouselDir = IOManager.IORegistry[CyFileType.Start].DefaultPaths.GetDefaultPath();
         string[] _resultTemp = System.IO.Directory.GetFiles(_carouselDir, "*.jpg", System.IO.SearchOption.AllDirectories);
         _carouselTable = new Dictionary<Image, string>();
         bool _found = false;
         for (int i = 0; i < _resultTemp.Length; i++)
         {
            _found = false;
            string foundFilename = string.Empty;
            // Path.ChangeExtension adds the dot itself when an extension has none. foundFilename
            // therefore always holds the last candidate tried, but it is used only when _found is
            // true.
            foreach (IFileTypeDescription _filetype in IOManager.IORegistry[CyFileType.Start].LoadableFileTypes)
            {
               foreach (string ext in _filetype.Extensions)
               {
                  // Only the extension at the end of the path is changed.
                  foundFilename = System.IO.Path.ChangeExtension(_resultTemp[i], ext);
                  if (System.IO.File.Exists(foundFilename))
                  {
                     _found = true;
                     break;
                  }
               }
               // Leaves the outer loop as well, so file types earlier in LoadableFileTypes take
               // priority when several matching files exist.
               if (_found) break;
            }

            if (_found)
            {
               // Image.FromFile keeps the jpg file open until the image is disposed, which happens
               // in Dispose. Each call returns a new Image object, so Add never sees a duplicate
               // key.
               Image _image = Image.FromFile(_resultTemp[i]);
               _carouselTable.Add(_image, foundFilename);
            }
         }
      }

      /// <summary>
      /// Builds the wizard pages in a fixed order: project, plan definition, plan data, story and
      /// roof. Then it shows the wizard. OK applies the results and may push the contour tool. Any
      /// other result restores the unit state and closes a document the wizard created. The wizard
      /// is disposed on both paths.
      /// </summary>
      static void OpenINWizard()
      {
         CyDialogDataList _wizardDialogPages = new CyDialogDataList();

         // Must be set before NewDocument. Afterwards ActiveDocument is never null, and the flag
         // would no longer show whether a project was open before.
         _openingINProject = Application.ActiveDocument != null;

         if (!_openingINProject)
            Application.DocManager.NewDocument();

         ProjectDialogData _projectDialog = new ProjectDialogData();
         _wizardDialogPages.Add(_projectDialog);

         NewProjectData _newPlanDefinitionDialog = new NewProjectData();
         _wizardDialogPages.Add(_newPlanDefinitionDialog);
         
         CyDialogDefaultsEventArgs _dialogDefaultsArg = new CyDialogDefaultsEventArgs();
         // The plan definition page reads its defaults from its own Apps category. The same
         // argument object is used later to write them back when SaveSettings is set.
         _dialogDefaultsArg.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Apps, _newPlanDefinitionDialog), true];
         _newPlanDefinitionDialog.ReadDefaults(_dialogDefaultsArg);

         // plans data
         NewPlanData _newPlanDataDialog = new NewPlanData();
         CyDialogDefaultsEventArgs _newPlanDefaultsArg = new CyDialogDefaultsEventArgs();
         // The plan data page gets a separate category and argument object, so its defaults are
         // read and written independently of the definition page.
         _newPlanDefaultsArg.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Apps, _newPlanDataDialog), true];
         _newPlanDataDialog.ReadDefaults(_newPlanDefaultsArg);

         _wizardDialogPages.Add(_newPlanDataDialog);

         NewStoryData _newStoryDataDialog = new NewStoryData();
         _wizardDialogPages.Add(_newStoryDataDialog);

         NewRoofData _newRoofDataDialog = new NewRoofData();
         _wizardDialogPages.Add(_newRoofDataDialog);

         // This stays null here and is passed unchanged to the contour tool.
         SpecialCladdingData _specialCladdingData = null;

         CyWizard _iNWizard = new CyWizard();
         // The static unit flags and the horizontal size unit are captured before the dialog
         // opens, so the cancel branch can put them back.
         CyUtil.UnitFlags _backupFlags = CyUtil.Unit.Flags;
         CyUtil.Unit _backupHorizontalUnits = new CyUtil.Unit(Application.Settings.Unit.Units[CyUtil.UnitType.HorizontalSize]);

         if (_iNWizard.ShowDialog(Application.MDIWindow, _wizardDialogPages) == DialogResult.OK)
         {
            // transfer contacts data
            ProjectOwnerAdressData _ownerData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectOwnerAdressData)) as ProjectOwnerAdressData;
            if (_ownerData != null)
               _projectDialog.OwnerData.CopyValuesTo(_ownerData);

            ProjectSiteAdressData _siteData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectSiteAdressData)) as ProjectSiteAdressData;
            if (_siteData != null)
               _projectDialog.SideData.CopyValuesTo(_siteData);

            ProjectPlannerAdressData _plannerData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectPlannerAdressData)) as ProjectPlannerAdressData;
            if (_plannerData != null)
               _projectDialog.PlannerData.CopyValuesTo(_plannerData);

            // save all settings
            if (_newPlanDataDialog.SaveSettings)
            {
               // save plan data
               _newPlanDataDialog.WriteDefaults(_newPlanDefaultsArg);
            }

            // save plan foil
            if (_newPlanDefinitionDialog.SaveSettings)
            {
               _newPlanDefinitionDialog.WriteDefaults(_dialogDefaultsArg);
            }

            AppSettings _appSettings = Application.Settings;

            _appSettings.Grid.GridSize = _newPlanDefinitionDialog.GridSize;
            _appSettings.Grid.Enabled = _newPlanDefinitionDialog.ShowGrid;

            // Sets or clears only the Imperial bit and leaves the other unit flags untouched.
            if (_newPlanDefinitionDialog.UseImperial)
            {
               _appSettings.Unit.Flags |= CyUtil.UnitFlags.Imperial;
            }
            else
            {
               _appSettings.Unit.Flags &= ~CyUtil.UnitFlags.Imperial;
            }

            // adapt view scale
            ViewMan2D _scaleViewMan2D = null;
            // The scale is applied only when the active view's foil is a BView2D whose view
            // manager is a ViewMan2D. The manager's scale is updated only when it differs from the
            // new view scale beyond the NearEqual tolerance.
            BView2D _activeView2D = Application.ActiveView.ViewMap.ViewFoil as BView2D;
            if (_activeView2D != null)
               _scaleViewMan2D = _activeView2D.View.ViewMap.ViewMan as ViewMan2D;

            if (_scaleViewMan2D != null)
            {
               _activeView2D.ViewProps.Scale = _newPlanDefinitionDialog.Scale;
               if (!Util.NearEqual((_activeView2D.ViewProps.Scale), _scaleViewMan2D.Scale))
                  _scaleViewMan2D.Scale = _activeView2D.ViewProps.Scale;
            }

            // hide given view elements
            BEnvironment _environment = AECManager.GetEnvironment(Application.ActiveDocument);

            // Hiding the terrain needs a 2D view manager. The terrain foil is added to the
            // excluded foils once, because Contains prevents duplicates, and AdjustVisibility then
            // applies the change.
            if (!_newPlanDefinitionDialog.ShowTerrain && _scaleViewMan2D != null)
            {
               // prepare environment and exclude terrain from view man
               if (!_scaleViewMan2D.ViewVisibilities.ExcludedFoils.Contains(_environment.Terrain.Foil))
                  _scaleViewMan2D.ViewVisibilities.ExcludedFoils.Add(_environment.Terrain.Foil);
               _scaleViewMan2D.AdjustVisibility();
            }

            // open 3DView if given
            if (_newPlanDefinitionDialog.Open3DView)
            {
               // Any open view whose ViewMap is a ViewMap3D counts as an existing 3D view, and in
               // that case no second one is created.
               bool _3DViewAlreadyExists = false;
               foreach (IView view in Application.ActiveDocument.Views)
               {
                  if (view.ViewMap is ViewMap3D)
                  {
                     _3DViewAlreadyExists = true;
                     break;
                  }
               }

               if (!_3DViewAlreadyExists)
               {
                  // ActiveView is read right after New3DView to reach the 3D view's foil and its
                  // ViewMan3D.
                  Application.DocManager.New3DView();

                  ViewMan3D _activeViewMan3D = null;
                  BView3D _activeView3D = Application.ActiveView.ViewMap.ViewFoil as BView3D;
                  if (_activeView3D != null)
                     _activeViewMan3D = _activeView3D.View.ViewMap.ViewMan as ViewMan3D;

                  // In 3D, the document's FoilShell is excluded when the terrain is hidden,
                  // instead of the terrain foil used for the 2D manager.
                  if (!_newPlanDefinitionDialog.ShowTerrain && _activeViewMan3D != null && !_activeViewMan3D.ViewVisibilities.ExcludedFoils.Contains(Application.ActiveDocument.FoilShell))
                  {
                     _activeViewMan3D.ViewVisibilities.ExcludedFoils.Add(Application.ActiveDocument.FoilShell);
                  }

                  // tile views
                  int _foilTiling = _3DViewAlreadyExists ? 1 : 2;
                  if (Application.MDIForm.MdiChildren.Length == _foilTiling)
                     Application.MDIForm.LayoutMdi(MdiLayout.TileVertical);
               }
            }

            // With RoomType.Free, only the settings above are applied and no tool is started.
            // Otherwise an exclusive contour placement tool receives the plan, story and roof data
            // together with the cladding data.
            if (_newPlanDefinitionDialog.RoomType != RoomType.Free)
            {
               // place wizard tool
               ToolPlaceContour _placeContourTool = new ToolPlaceContour(Application.ActiveDocument,
                                                                         Application.ActiveFoil,
                                                                         string.Empty,
                                                                         null,
                                                                         CyCore.Tools.Tool.ExclusiveMode.Exclusive,
                                                                         _newPlanDataDialog,
                                                                         _newStoryDataDialog,
                                                                         _newRoofDataDialog,
                                                                         _specialCladdingData);
               Application.ActiveDocument.ToolStack.Push(_placeContourTool, true);
            }
         }
         else
         {
            // Cancel restores the horizontal unit and the flags in both places they are held: the
            // settings and the static Unit.Flags. The document is closed only when the wizard
            // created it.
            Application.Settings.Unit.Units[CyUtil.UnitType.HorizontalSize] = _backupHorizontalUnits;
            Application.Settings.Unit.Flags = _backupFlags;
            CyUtil.Unit.Flags = _backupFlags;

            if (!_openingINProject)
               Application.DocManager.CloseDocument(Application.MDIForm);
         }

         _iNWizard.Dispose();
      }

      /// <summary>
      /// Treats the clicked item's name as a file path and opens it only if that file still exists.
      /// Otherwise the click does nothing.
      /// </summary>
      static void _wizardDialog_CarouselClicked(object sender, CarouselItemClickedEventArgs e)
      {
         if (System.IO.File.Exists(e.ItemName))
         {
            Application.DocManager.OpenDocument(e.ItemName);
         }
      }

      #region Wizard

      /// <summary>
      /// Runs in one tagged undo entry with view managers disabled. It may first create a new
      /// building, then builds one wall per outline edge, intersects and connects those walls, and
      /// adds the upper stories. Next come the roof and the attic adjustments, then the undo entry
      /// is closed, the view managers are re-enabled and the north arrow is turned. Exceptions are
      /// logged, and _hasOpened is reset either way.
      /// </summary>
      internal static void InsertPlan(Vector3 offset, Poly2 foundation, NewPlanData newPlanData,
                                      NewStoryData newStoryData, NewRoofData newRoofData,
                                      SpecialCladdingData roofCladdingData)
      {
         try
         {
            Document _document = Application.ActiveDocument;
            _document.DocUndoManager.OpenEntry(CyCore.UndoRedo.UndoManager.UndoType.TaggedDoUndo, ResourceHelper.GetString("strUndoInsertPlan"));

            bool _refreshMans = _document.DisableAllViewMans(ViewManEnableToggleFlags.Calibrate);

            BEnvironment _env = AECManager.GetEnvironment(_document);
            // Applies only when the wizard started inside an open project whose current building
            // already has walls. A new building copies the current building's properties, keeps
            // its own object name and gets the document as parent. It receives a default story at
            // its base level, and every view's active foil is switched to that story's foil.
            if (_openingINProject)
            {
               if (_env.GetObjects(ObjectSearchScope.Children, _env.CurrentBuilding, typeof(AEC.Elements.BaseWall)).Count > 0)
               {
                  BBuilding _building = new BBuilding(_document, _env);

                  BasePropertiesCollList _props = new BasePropertiesCollList();

                  // The name is saved before CopyValuesFrom and restored after it, so the copy
                  // does not give the new building the old building's name.
                  string _save = _building.Props.ObjectName;
                  _building.Props.CopyValuesFrom(_env.CurrentBuilding.Props);
                  _building.Props.Parent = _document;
                  _building.Props.ObjectName = _save;
                  _props.Add(_building.Props);

                  _document.Insert(_building, _env.Foil, Document.UndoMode.Calibrate);

                  AEC.Model.StoryProperties storyProps = new AEC.Model.StoryProperties();
                  storyProps.ObjectName = ResourceHelper.GetString("strDefaultStoryName");
                  BStory _story = new BStory(_document, _building, storyProps, _building.Props.BaseLevel, true);
                  _document.Insert(_story, _env.Foil, Document.UndoMode.Calibrate);

                  _env.AddBuilding(_building);
                  _building.AddStory(_story);

                  // activate foil of new building
                  foreach (IView _view in _document.Views)
                     _view.ViewMap.ActiveFoil = _building.CurrentStory.CurrentFoil;
               }
            }

            // All new walls and stories below go into the current story of _env.CurrentBuilding.
            BStory _currentFoil = _env.CurrentBuilding.CurrentStory;

            /// foundation
            for (int _index = 0; _index < foundation.Points.Count; _index++)
            {
               Vector2 _point = foundation.Points[_index];

               // Point i and point i+1 form one wall, and the last point wraps to index 0. For
               // example, a rectangle with 4 points gives 4 walls, and the fourth runs from point
               // 3 back to point 0.
               Line3 _wallLocationLine = new Line3(new Vector3(_point), new Vector3(foundation.Points[_index < foundation.Points.Count - 1 ? _index + 1 : 0]));

               // If the settings hold no wall properties, fresh ones are created with defaults
               // read. The first layout layer takes the wizard's wall depth, and the height comes
               // from StoryData[0], so at least one story entry is required.
               BasePropertiesCollList _searchTables = Application.BaseProps.FindBasePropertiesList(typeof(AEC.Elements.BaseWall), AppDataVersion.Settings);

               AEC.Elements.Wall.BaseWallProperties _wallProps = _searchTables.GetTypedObject(typeof(AEC.Elements.Wall.BaseWallProperties)) as AEC.Elements.Wall.BaseWallProperties;
               AEC.Elements.Layer.BaseLayoutProperties _layoutProps = new AEC.Elements.Layer.BaseLayoutProperties(typeof(AEC.Elements.BaseWall), AppDataVersion.Settings, true);
               _layoutProps.Layers[0].Width = newPlanData.WallDepth;

               if (_wallProps == null)
               {
                  _wallProps = new AEC.Elements.Wall.BaseWallProperties(typeof(AEC.Elements.BaseWall), AppDataVersion.Settings, true);
                  _wallProps.ReadDefaults(new CyDialogDefaultsEventArgs(_wallProps, false));
               }

               _wallProps.Height = newStoryData.StoryData[0].Height;

               List<BaseProperties> _propLis = new List<BaseProperties>();
               _propLis.Add(_wallProps);
               _propLis.Add(_layoutProps);

               // Each wall is added to the story's current foil and registered with the open undo
               // entry, so undoing the entry removes it.
               AEC.Elements.BaseWall _wall = new AEC.Elements.BaseWall(_document, _currentFoil, _wallLocationLine.p1, _wallLocationLine.p2, 0.0, 0.0, _propLis);
               _currentFoil.CurrentFoil.AddBaseObject(_wall);
               _document.DocUndoManager.AddElement(_wall);
            }

            // Collects every wall under the story, not only the walls just created.
            BaseObjectCollList _walls = _env.GetObjects(ObjectSearchScope.Children, _currentFoil, typeof(AEC.Elements.BaseWall));

            // AddOneWall gathers each wall into _wallsToIntersect with a 0.01 tolerance. Later
            // steps depend on this order: AddNewWall per wall, then layout intersection per foil,
            // then UpdateInnerSegmentData. Each step reads the list built here.
            BaseObjectCollList _wallsToIntersect = new BaseObjectCollList();
            foreach (var _wall in _walls)
            {
               AEC.Elements.BaseWall _baseWall = _wall as AEC.Elements.BaseWall;
               AEC.Elements.Wall.WallIntersector.AddOneWall(_baseWall, _baseWall.Foil,
                                                            AEC.Elements.IntersectionMode.LocationAndDimensions, false, true, _wallsToIntersect, 0.01);
            }

            // add and update structure of initial story
            foreach (var _wall in _walls)
            {
               AEC.Elements.BaseWall _baseWall = _wall as AEC.Elements.BaseWall;

               _currentFoil.AddNewWall(_baseWall, _wallsToIntersect);
            }

            foreach (var _foil in _currentFoil.Foils.BaseObjectList)
            {
               BFoil _boundFoil = _foil as BFoil;
               AEC.Elements.Wall.WallLayoutIntersector.IntersectAll(_boundFoil, _wallsToIntersect);
            }

            // connect
            foreach (var _wall in _walls)
            {
               AEC.Elements.BaseWall _baseWall = _wall as AEC.Elements.BaseWall;
               _baseWall.UpdateInnerSegmentData();
            }

            // The ceiling is rebuilt after all walls are connected. Then the story height is set
            // to the first story entry's height.
            _currentFoil.UpdateCeiling();
            _currentFoil.Props.Height = newStoryData.StoryData[0].Height;

            // create storys
            for (int _storyIndex = 1; _storyIndex < newStoryData.StoryData.Count; _storyIndex++)
            {
               StoryInfo _info = newStoryData.StoryData[_storyIndex];

               if (_storyIndex != 0)
               {
                  // copy story props and replace name and height from story info
                  BStory _currentStory = _env.CurrentBuilding.Stories[_env.CurrentBuilding.Stories.Count - 1];
                  StoryTransferProperties _storyProps = new StoryTransferProperties(_currentStory);

                  // update transfer props
                  _storyProps.StoryProps.Level = _currentStory.Height + _currentStory.Props.Level;
                  _storyProps.StoryProps.Height = _info.Height;
                  _storyProps.StoryProps.ObjectName = _info.Name;

                  _env.CurrentBuilding.AddStory(_storyProps);

                  // On the topmost story, if the story's top (level plus height) is below the
                  // ridge height, the story height is raised to the ridge minus the level of that
                  // story.
                  if (_storyIndex == newStoryData.StoryData.Count - 1)
                  {
                     BStory _prevStory = _env.CurrentBuilding.Stories[_env.CurrentBuilding.Stories.Count - 1];
                     // Example: the top story has level 5.5 and height 2.5, so its top is 8.0.
                     // With a ridge height of 9.0, the height becomes 9.0 - 5.5 = 3.5.
                     if (_prevStory.Props.Level + _prevStory.Height < newRoofData.RidgeHeight)
                        _prevStory.Height = newRoofData.RidgeHeight - _prevStory.Props.Level;
                  }
               }
            }

            #region Create Roof
            // A pitched roof is built only for types other than Flat and Attic. The outline is
            // inflated by half the wall depth before the roof is built: a depth of 0.3 gives
            // +0.15, or -0.15 when AttikaRoof is set.
            if (newRoofData.RoofType != RoofWizardType.Flat && newRoofData.RoofType != RoofWizardType.Attic)
            {
               foundation.Inflate(newRoofData.AttikaRoof ? -0.5 * newPlanData.WallDepth : 0.5 * newPlanData.WallDepth);

               Poly3 _edgeRoof = new Poly3(foundation);
               // The roof edge is lifted to the chosen story's level plus the wizard's roof
               // height. StoryIndex must be a valid story index.
               _edgeRoof.Translate(0, 0, _env.CurrentBuilding.Stories[newRoofData.StoryIndex].Level + newRoofData.Height);
               CreateTopMostRoof(_env.CurrentBuilding.Stories[newRoofData.StoryIndex], _edgeRoof, newRoofData, roofCladdingData, false);
            }
            #endregion

            #region AddAttikaParts
            // For Attic, or when AttikaRoof is set, every wall of the topmost story gets a bearing
            // depth of 0 and is updated. For Attic, that story's floors also lose the base texture
            // of their first material and turn dark grey, but only when that material has a visual
            // material.
            if (newRoofData.RoofType == RoofWizardType.Attic || newRoofData.AttikaRoof == true)
            {
               _walls = _env.GetObjects(ObjectSearchScope.Children, _env.CurrentBuilding.Stories[_env.CurrentBuilding.Stories.Count - 1], typeof(AEC.Elements.BaseWall));
               foreach (var _wall in _walls)
               {
                  AEC.Elements.BaseWall _baseWall = _wall as AEC.Elements.BaseWall;

                  _baseWall.Props.BearingDepth = 0;

                  AECManager.UpdateOneWall(_baseWall, false);
               }

               if (newRoofData.RoofType == RoofWizardType.Attic)
               {
                  BaseObjectCollList _floors = _env.GetObjects(ObjectSearchScope.Children, _env.CurrentBuilding.Stories[_env.CurrentBuilding.Stories.Count - 1], typeof(AEC.Elements.BaseFloor));
                  foreach (BaseObject _floordraw in _floors)
                  {
                     AEC.Elements.BaseFloor _floor = _floordraw as AEC.Elements.BaseFloor;
                     if(_floor.FloorProps.Materials.Count > 0 && _floor.FloorProps.Materials[0].VisuMaterial != null)
                     {
                        _floor.FloorProps.Materials[0].VisuMaterial.BaseTexture = null;
                        _floor.FloorProps.Materials[0].VisuMaterial.BaseColor = new Brivelin.CyVisu.Color4(System.Drawing.Color.DarkGray);
                     }
                  }
               }
            }
            #endregion

            // Clipping is enabled before the undo entry closes and updated afterwards. View
            // managers are re-enabled only when DisableAllViewMans returned true.
            AECManager.EnableClipping();
            _document.DocUndoManager.CloseEntry();
            AECManager.UpdateClipping(_document);

            if (_refreshMans)
               _document.EnableAllViewMans(true);

            // realign north arrow
            BNorthArrow _northArrow = BNorthArrow.FindNorthArrow(_document);
            _document.ViewManRemove(_northArrow, true);
            _northArrow.Rotate(_northArrow.GetVisualizationObject().GetWorldPosition(), Vector3.unitZ,
                               (Util.DegreesToRadians((double)newRoofData.Alignment)) - _northArrow.Props.Rotation, false);
            _northArrow.Props.Rotation = (Util.DegreesToRadians(newRoofData.Alignment));
            _document.ViewManInsert(_northArrow, true);
         }
         catch (System.Exception _x)
         {
            Logging.Log(null, _x);
         }

         _hasOpened = false;
      }

      /// <summary>
      /// Converts radians to rounded degrees and labels them in 45-degree sectors, starting with
      /// South below 45. For example, 0.8 rad is 45.84 degrees, rounds to 46 and gets the
      /// south-east text. Negative values fall into the South sector, and 360 or more uses the
      /// generic "strDegrees" format.
      /// </summary>
      internal static string GetCompassDirectionText(double alignment)
      {
         int _degree = Util.RoundToInt(Util.RadiansToDegrees(alignment));

         if (_degree < 45)
            return _degree + ResourceHelper.GetString("strDegreesSouth");

         if (_degree >= 45 && _degree < 90)
            return _degree + ResourceHelper.GetString("strDegreesSouthEast");

         if (_degree >= 90 && _degree < 135)
            return _degree + ResourceHelper.GetString("strDegreesEast");

         if (_degree >= 135 && _degree < 180)
            return _degree + ResourceHelper.GetString("strDegreesNorthEast");

         if (_degree >= 180 && _degree < 225)
            return _degree + ResourceHelper.GetString("strDegreesNorth");

         if (_degree >= 225 && _degree < 270)
            return _degree + ResourceHelper.GetString("strDegreesNorthWest");

         if (_degree >= 270 && _degree < 315)
            return _degree + ResourceHelper.GetString("strDegreesWest");

         if (_degree >= 315 && _degree < 360)
            return _degree + ResourceHelper.GetString("strDegreesSouthWest");

         return string.Format(ResourceHelper.GetString("strDegrees"), _degree);
      }

      /// <summary>
      /// Returns early when the roof's properties are not RoofShapeProperties. For each edge of
      /// edgeLines, a section copied from the default section is built, so SectionPropertiesList
      /// needs at least EdgeCount entries. Sections already added stay on the roof if a later step
      /// throws, because the exception is only logged at debug level.
      /// </summary>
      internal static void CreateRoofStructure(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof, Brivelin.CyMath.Geo3D.Poly3 edgeLines, NewRoofData newRoofData, SpecialCladdingData roofCladdingData)
      {
         try
         {
            FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties _shapeProps = (roof.RoofProps as FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties);
            if (_shapeProps == null)
            {
               return;
            }

            // An attika roof gets the common ceiling material at indices 1 and 11 and no gutters,
            // ridge, valley, internal or verge tiles, with cladding 0.01 thick. Materials[1] is
            // reloaded after UpdateVisuMaterials.
            if (newRoofData.AttikaRoof == true)
            {
               // ceiling for SPARREN
               _shapeProps.Materials[1] = AECManager.MaterialDatabase.FindMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatCeilingCommon")).Clone() as AECMaterial;
               AECMaterial _material = AECManager.MaterialDatabase.FindMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatCeilingCommon")).Clone() as AECMaterial;
               _shapeProps.Materials[1].CopyValuesFrom(_material);

               // outer layer (Covering)
               _shapeProps.Materials[11] = AECManager.MaterialDatabase.FindMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatCeilingCommon")).Clone() as AECMaterial;

               _shapeProps.CladdingProps.WithGuttering = false;
               _shapeProps.CladdingProps.WithRidgeTiles = false;
               _shapeProps.CladdingProps.WithValleyFlashing = false;
               _shapeProps.CladdingProps.WithInternal = false;
               _shapeProps.CladdingProps.WithVergeTiles = false;
               _shapeProps.CladdingProps.CladdingThickness = 0.01;

               roof.UpdateVisuMaterials();

               _shapeProps.Materials[1].LoadVisuMaterial();
            }

            // construct first roof section manually
            FenviVan.MelvaTix.IxreTia.Section _initialSection = _shapeProps.DefaultSection;
            // Creases of the default section are computed before any section is built from it.
            _initialSection.CalcCreases();

            for (int _edgeIndex = 0; _edgeIndex < edgeLines.EdgeCount; _edgeIndex++)
            {
               RoofCreaseSet _SectionPropsNow = newRoofData.SectionPropertiesList[_edgeIndex];
               // calc edge line
               Line3 _edgeLine = edgeLines.GetEdge(_edgeIndex);

               // create new roof section
               FenviVan.MelvaTix.IxreTia.Section _section = new FenviVan.MelvaTix.IxreTia.Section(_initialSection);
               _section.ReferenceEdge = _edgeLine.Clone() as Line3;

               // The first crease's height is read before the wizard values are applied.
               // InitSectionFromWizard uses it as the old height when it shifts the inferior
               // purlin.
               double _altRoofOverhang = _section.RoofCreases[0].Height;

               // apply extended wizard info
               _section.Type = _SectionPropsNow.SectionType;

               InitSectionFromWizard(_section, _SectionPropsNow, _altRoofOverhang, newRoofData);
               
               // add roof section to roof using visu information
               FenviVan.MelvaTix.Elements.Roof.RoofSectionProperties _sectionProps = new FenviVan.MelvaTix.Elements.Roof.RoofSectionProperties(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSection), _section, AppDataVersion.Settings);
               FenviVan.MelvaTix.Elements.Roof.BaseRoofSection _roofSection = new FenviVan.MelvaTix.Elements.Roof.BaseRoofSection(roof.Document, _sectionProps);
               roof.AddChildElement(_roofSection, false);

               // adapt wizard info to roof cladding and structure
               FenviVan.MelvaTix.IxreTia.Crease _defaultCrease = _shapeProps.DefaultCrease as FenviVan.MelvaTix.IxreTia.Crease;

               // Without cladding data, the default crease's cladding is left as it is. Otherwise
               // at most one of the three Create flags is true. For trapez cladding, the ledge
               // slope width is half the difference of the widths: lower 0.10 and upper 0.04 give
               // 0.03.
               if (roofCladdingData != null)
               {
                  // derive roof cladding type
                  _defaultCrease.TrapezCladding.Create = roofCladdingData.RoofCladdingType == RoofCladdingType.Trapez;
                  _defaultCrease.StandingSeamCladding.Create = roofCladdingData.RoofCladdingType == RoofCladdingType.StandingSeam;
                  _defaultCrease.CorrugatedSheetCladding.Create = roofCladdingData.RoofCladdingType == RoofCladdingType.CorrugatedSheet;

                  // assign roof dimensions
                  if (_defaultCrease.TrapezCladding.Create)
                  {
                     _defaultCrease.TrapezCladding.LedgeHeight = roofCladdingData.Height;
                     _defaultCrease.TrapezCladding.CntSegments = roofCladdingData.SegCount;
                     _defaultCrease.TrapezCladding.SegmentWidth = roofCladdingData.SegmentWidth;
                     _defaultCrease.TrapezCladding.LedgeWidthTop = roofCladdingData.UpperWidth;
                     _defaultCrease.TrapezCladding.LedgeWidthSlope = (roofCladdingData.LowerWidth - roofCladdingData.UpperWidth) / 2.0;
                  }
                  else if (_defaultCrease.StandingSeamCladding.Create)
                  {
                     _defaultCrease.StandingSeamCladding.LedgeHeight = roofCladdingData.Height;
                     _defaultCrease.StandingSeamCladding.SegmentWidth = roofCladdingData.SegmentWidth;
                  }
                  else if (_defaultCrease.CorrugatedSheetCladding.Create)
                  {
                     _defaultCrease.CorrugatedSheetCladding.LedgeHeight = roofCladdingData.Height;
                     _defaultCrease.CorrugatedSheetCladding.LedgeWidth = roofCladdingData.SegmentWidth;
                     _defaultCrease.CorrugatedSheetCladding.CntSegments = roofCladdingData.SegCount;
                  }

               }

               // IsHallConstruction is set on the shape properties on every edge pass, always with
               // the same wizard value.
               _shapeProps.IsHallConstruction = newRoofData.IsHallConstruction;

               // init creases
               for (int _creaseIndex = 0; _creaseIndex < _section.RoofCreases.Count; _creaseIndex++)
               {
                  // Each crease is copied into a new crease bound to the section properties' data
                  // and takes the wizard's maximum rafter distance. References are rebuilt before
                  // HallPurlins is checked.
                  FenviVan.MelvaTix.IxreTia.Crease _roofCrease = new FenviVan.MelvaTix.IxreTia.Crease(_sectionProps.Data);
                  _roofCrease.CopyValuesFrom(_section.RoofCreases[_creaseIndex]);
                  _roofCrease.Rafter.MaxDistance = newRoofData.RafterDistance;

                  _roofCrease.OnReconstructReferences();

                  // Hall purlins are configured only on creases that already own a HallPurlins
                  // object. EQ sections get a full setup, and the first crease of each section
                  // also configures the shape's default crease. ConfigureHallPurlins reads the
                  // cladding data, so hall construction requires roofCladdingData to be non-null.
                  if (_roofCrease.HallPurlins != null)
                  {
                     _roofCrease.HallPurlins.CreateHallPurlin = newRoofData.IsHallConstruction;

                     if (newRoofData.IsHallConstruction && _roofCrease.ParentSection.Type == RoofSectionType.EQ)
                     {
                        ConfigureHallPurlins(_roofCrease, roofCladdingData, _shapeProps, newRoofData.HallPitch, newRoofData.HallPurlinDistance);
                     }

                     if (_creaseIndex == 0 && newRoofData.IsHallConstruction)
                     {
                        ConfigureHallPurlins(_shapeProps.DefaultCrease as FenviVan.MelvaTix.IxreTia.Crease, roofCladdingData, _shapeProps, newRoofData.HallPitch, newRoofData.HallPurlinDistance);
                     }
                  }

                  // set roof cladding for all roof creases and adapt behavior based on defaults
                  if (roofCladdingData != null)
                  {
                     // derive roof cladding type
                     _roofCrease.TrapezCladding.Create = roofCladdingData.RoofCladdingType == RoofCladdingType.Trapez;
                     _roofCrease.StandingSeamCladding.Create = roofCladdingData.RoofCladdingType == RoofCladdingType.StandingSeam;
                     _roofCrease.CorrugatedSheetCladding.Create = roofCladdingData.RoofCladdingType == RoofCladdingType.CorrugatedSheet;

                     // assign roof dimensions
                     if (_roofCrease.TrapezCladding.Create)
                     {
                        _roofCrease.TrapezCladding.LedgeHeight = roofCladdingData.Height;
                        _roofCrease.TrapezCladding.CntSegments = roofCladdingData.SegCount;
                        _roofCrease.TrapezCladding.SegmentWidth = roofCladdingData.SegmentWidth;
                        _roofCrease.TrapezCladding.LedgeWidthTop = roofCladdingData.UpperWidth;
                        _roofCrease.TrapezCladding.LedgeWidthSlope = (roofCladdingData.LowerWidth - roofCladdingData.UpperWidth) / 2.0;
                     }
                     else if (_roofCrease.StandingSeamCladding.Create)
                     {
                        _roofCrease.StandingSeamCladding.LedgeHeight = roofCladdingData.Height;
                        _roofCrease.StandingSeamCladding.CntSegments = roofCladdingData.SegCount;
                        _roofCrease.StandingSeamCladding.SegmentWidth = roofCladdingData.SegmentWidth;
                     }
                     else if (_roofCrease.CorrugatedSheetCladding.Create)
                     {
                        _roofCrease.CorrugatedSheetCladding.LedgeHeight = roofCladdingData.Height;
                        _roofCrease.CorrugatedSheetCladding.LedgeWidth = roofCladdingData.SegmentWidth;
                        _roofCrease.CorrugatedSheetCladding.CntSegments = roofCladdingData.SegCount;
                     }
                  }

                  // For an attika roof, the crease height becomes the eaves height derived from
                  // the story's floor height preset. The inferior purlin support drops by the same
                  // change: an old 0.6 and a new 0.4 lower SuppHeight by 0.2.
                  if (newRoofData.AttikaRoof == true)
                  {
                     double tempHeight = _roofCrease.Height;
                     _roofCrease.Height = _roofCrease.ParentSection.JampSillProps.SetEavesHeightTopCladding(roof.ParentStory.Props.FloorHeightPreset);
                     _roofCrease.ParentSection.InferiorPurlin.SuppHeight = _roofCrease.ParentSection.InferiorPurlin.SuppHeight - (tempHeight - _roofCrease.Height);
                  }

                  _roofSection.AddNewCrease(_roofCrease);
               }
            }
         }
         catch (System.Exception _x)
         {
            Logging.Log(null, "CreateShapeStructureWithRoofInfo", _x, LoggingType.Debug);
         }
      }

      /// <summary>
      /// Turns a crease into a hall construction. Truss and purlin dimensions come from the
      /// cladding data, the pitch comes from the truss top edge (skipped for verges), rafters are
      /// swapped for post beams plus an inferior purlin, and retainings, ragging wall and template
      /// purlins are switched off. The crease ends up with hall purlins at the given distance,
      /// created here when missing.
      /// </summary>
      internal static void ConfigureHallPurlins(FenviVan.MelvaTix.IxreTia.Crease defaultCrease, SpecialCladdingData roofSpecCladding, FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties _shapeProps, double pitch, double purlindist)
      {
         _shapeProps.TrussWith = roofSpecCladding.TrussWidth;
         _shapeProps.TrussHeight = roofSpecCladding.TrussHeight;

         defaultCrease.Rafter.Width = roofSpecCladding.DefaultCrease.HallPurlins.PurlinWidth;
         defaultCrease.Rafter.Height = roofSpecCladding.DefaultCrease.HallPurlins.PurlinHeight;


         _shapeProps.TrussPitchTopEdge = pitch;

         if (defaultCrease.IsVerge == false)
         {
            defaultCrease.Pitch = _shapeProps.TrussPitchTopEdge;
         }
         // The order of these switches matters: rafters off, post beams on, inferior purlin on,
         // retainings and ragging wall off. Rafter width and height are still set above, because
         // the rafter settings are kept on the crease.
         defaultCrease.SetComponentUsed(RoofComponentType.Rafter, false);
         defaultCrease.SetComponentUsed(RoofComponentType.PostBeam, true);
         defaultCrease.ParentSection.InferiorPurlin.ToCreate = true;
         defaultCrease.SetComponentUsed(RoofComponentType.Retainings, false);
         defaultCrease.SetComponentUsed(RoofComponentType.RaggingWall, false);

         _shapeProps.TrussE = roofSpecCladding.TrussE;
         _shapeProps.TrussE1 = roofSpecCladding.TrussE1;

         defaultCrease.Rafter.CutType1 = eRafterCutType.Bevel;
         defaultCrease.Rafter.CutType2 = eRafterCutType.Normal;
         defaultCrease.RafterRidgeType = eRafterRidgeType.Normal;
         defaultCrease.RafterRidgeCutProjection = 0.0;

         if (defaultCrease.HallPurlins == null)
         {
            defaultCrease.HallPurlins = new IxreTia.HallPurlins(defaultCrease);
         }
         
         // The approximate and the exact purlin distance both receive the same wizard value.
         defaultCrease.HallPurlins.CircaPurlinDistance = purlindist;
         defaultCrease.HallPurlins.PurlinDistance = purlindist;

         defaultCrease.HallPurlins.TypVarValue = roofSpecCladding.DefaultCrease.HallPurlins.TypVarValue;

         foreach (Brivelin.CyAEC.Elements.Roof.TemplatePurlin _tp in defaultCrease.Purlins)
         {
            _tp.ToCreate = false;
         }

         defaultCrease.HallPurlins.CreateHallPurlin = true;
      }

      // init existing roof section from wizard parameters
      static void InitSectionFromWizard(AEC.Elements.Roof.RoofSection section, RoofCreaseSet sectionProps, double roofOverhang, NewRoofData newRoofData)
      {
         // Only the first min(crease count, info count) creases are set. For example, a section
         // with 4 creases and 3 infos leaves the fourth crease untouched. Hall construction
         // overrides the info height with 0.0 on gable sections and HallRoofHeight elsewhere,
         // while pitch and overhang always come from the info.
         for (int _creaseIndex = 0, _minCount = Util.Min(section.RoofCreases.Count, sectionProps.CreaseInfoList.Count); _creaseIndex < _minCount; _creaseIndex++)
         {
            AEC.Elements.Roof.RoofCrease _roofCrease = section.RoofCreases[_creaseIndex];
            CreaseInfo _creaseInfo = sectionProps.CreaseInfoList[_creaseIndex];

            if (newRoofData.IsHallConstruction)
            {
               _roofCrease.Height = _roofCrease.ParentSection.Type == RoofSectionType.Gable ? 0.0 : HallRoofHeight;
            }
            else
            {
               _roofCrease.Height = _creaseInfo.Height;
            }

            _roofCrease.Pitch = _creaseInfo.Pitch;
            _roofCrease.Overhang = _creaseInfo.Overhang;
         }

         if (!newRoofData.IsHallConstruction)
         {
            // Outside hall construction, the inferior purlin moves by the roof offset plus the
            // change in first crease height. For example, an offset of 0.2, a new height of 0.5
            // and an old height of 0.4 give +0.3.
            double _deltaDistance = newRoofData.RoofOffset + section.RoofCreases[0].Height - roofOverhang;
            section.InferiorPurlin.SuppHeight += _deltaDistance;
         }

         // After the crease values change, the creases are re-initialized, parents are set and the
         // creases recalculated.
         section.InitCreasesOfSection();
         section.SetParents();
         section.CalcCreases();
      }

      /// <summary>
      /// Puts the wizard's roof on the story: a roof shape over the edge outline, its sections built
      /// from the wizard's data (CreateRoofStructure), its surfaces and solids made, and it inserted
      /// into the story's foil in the open undo entry.
      /// </summary>
      internal static void CreateTopMostRoof(BStory story, Poly3 edgeLines, NewRoofData newRoofData, SpecialCladdingData roofCladdingData, bool createShapeStructure)
      {
         Document _document = story.Document;
         // The shape gets its own copy of edgeLines, while CreateRoofStructure reads the original
         // to build one section per edge. InsertPlan passes false for createShapeStructure.
         FenviVan.MelvaTix.Elements.Roof.BaseRoofShape _roof = new FenviVan.MelvaTix.Elements.Roof.BaseRoofShape(_document, story, new Poly3(edgeLines), new FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties(), createShapeStructure);
         CreateRoofStructure(_roof, edgeLines, newRoofData, roofCladdingData);
         _roof.UpdateVisuMaterials();
         _roof.RebuildSurfaces(true);
         FenviVan.MelvaTix.AECEvents.FireOnInsertBaseObject(_roof, new FenviVan.MelvaTix.AECEventArgs(null, FenviVan.MelvaTix.eAECEventArgsDescription.InsertBaseObject));
         _roof.ConstructSolidGeometryEx(true, true);
         story.AddRoof(_roof);
         _document.Insert(_roof, story.CurrentFoil, Document.UndoMode.Calibrate);
      }
      #endregion

      #endregion
   }
}
