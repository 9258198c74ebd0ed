using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Printing;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Serialization;
using Brivelin.PrilaZo.Threading;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Global structure for holding various static extents for the application. 
    /// Utilized as a central point for communication between core and the rest of the application. 
    /// Private members of this class are primarily declared readonly as no reason for reassigning them exists.
    /// While the classes own members are still accessible to changes it is adviced to abstain from these.
    /// </summary>
    public sealed class Application
    {
        #region Members
         
        /// <summary>
        /// These collections are created once with the class. Code that reads them through
        /// properties gets the same live instances and changes them in place.
        /// </summary>
        private static readonly IDocumentManager documentManager = new DocumentManager();
        private static readonly ArrayList documents = new ArrayList();

        private static IMDIParent mdiParent;
        private static readonly BasePropertiesCollection baseProperties = new BasePropertiesCollection();
        
        private static readonly CyPlugInHost plugInHost = new CyPlugInHost();
        private static AppSettings appSettings;

        private static readonly Categories categories = new Categories();
        private static readonly List<Type> invisibleTypes = new List<Type>();
        private static readonly BaseDictionary<Type, Type> internalDict = new BaseDictionary<Type, Type>();
        private static VisuSettings visuSettings;
        private static V2DGridRadial radialGrid;

        private static readonly CommonSettings commonSettings = new CommonSettings();
        private static UnitSettings unitSettings;

        private static readonly BaseDictionary<Type, string> optionsControlTools = new BaseDictionary<Type, string>();
        private static ToolOptionsWindow toolOptionsWindow = null;

        private static readonly BaseList<EditToolsData> editTools = new BaseList<EditToolsData>(4);
        private static readonly BaseDictionary<string, string> appMessages = new BaseDictionary<string, string>();
        /// <summary>
        /// A limit of 0 for a type means the type is not limited.
        /// </summary>
        private static readonly BaseDictionary<Type, int> baseObjectLimits = new BaseDictionary<Type, int>();
        private static readonly BaseObjectCollList copyBuffer = new BaseObjectCollList();

        private static Document activeDocument;
        private static readonly ThreadController threadController = new ThreadController();
        private static readonly Guid appGuid = new Guid("{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}");
        private static readonly ImageList coreToolImages = new ImageList();
        
       #endregion
        #region Properties

      

        /// <summary>
        /// Gets the Guid for the current application. Could be useful is a singleinstance wants to be 
        /// realized or if its usefull in some communication scenario
        /// </summary>
        public static Guid AppGuid
        {
            get { return appGuid; }
        }

        /// <summary>
        /// Private constructor: every member is static, so no instance is ever created.
        /// </summary>
        private Application()
        {
        }
        /// <summary>
        /// Gets the application wide document manager, responsible for handling the creatation of new documents and views, as well as serializing documents.
        /// </summary>
        public static IDocumentManager DocManager
        {
            get { return documentManager; }
        }

        /// <summary>
        /// Gets a list of all loaded documents.
        /// </summary>
        public static ArrayList DocList
        {
            get { return documents; }
        }

        /// <summary>
        /// Gets the centralized Buffer to use for copy Operations inside the application.
        /// </summary>
        public static BaseObjectCollList CopyBuffer
        {
            get { return copyBuffer; }
        }

        /// <summary>
        /// Gets a collection of BaseProperty objects.
        /// </summary>
        public static BasePropertiesCollection BaseProps
        {
            get { return baseProperties; }
        }

        /// <summary>
        /// Gets the global categories collection which holds a list of all registered and localized actual Category objects.
        /// </summary>
        public static Categories Categories
        {
            get { return categories; }
        }

        /// <summary>
        /// Gets a dictionary with key/value pair of internal used object types specifying its paretn object.
        /// </summary>
        public static BaseDictionary<Type, Type> InternalDict
        {
            get { return internalDict; }
        }

        /// <summary>
        /// Gets the application MDI parent form.
        /// </summary>
        public static IMDIParent MDIParent
        {
            get { return mdiParent; }
            set
            {
                // MDIParent may be assigned only once. A second assignment throws even when the
                // value is the same form or null.
                if (mdiParent != null)
                {
                    throw new BaseInvalidOperationException(
                        string.Format(ResourceHelper.GetString("strExcAlreadySet"), "Application.MDIParent"));
                }
                // Assigning null while still unset leaves it unset, so a later assignment is still
                // allowed.
                mdiParent = value;
            }
        }

        /// <summary>
        /// Gets the application MDI parent window.
        /// </summary>
        public static IWin32Window MDIWindow
        {
            get { return mdiParent; }
        }

        /// <summary>
        /// Gets the application MDI parent form.
        /// </summary>
        public static Form MDIForm
        {
            get { return mdiParent as Form; }
        }

        /// <summary>
        /// Gets the PlugIn host.
        /// </summary>
        public static CyPlugInHost PlugInHost
        {
            get { return plugInHost; }
        }

        /// <summary>
        /// Gets the active view.
        /// </summary>
        public static IView ActiveView
        {
            get
            {
                // Null is returned when there is no MDI parent, when the parent is not a Form, or
                // when the active child does not implement IView.
                if (mdiParent == null)
                    return null;

                Form f = MDIForm;

                if (f == null)
                    return null;


                Form childform = f.ActiveMdiChild;
                return childform as IView;
            }
        }

        /// <summary>
        /// Gets the active viewmap.
        /// </summary>
        public static IViewMap ActiveViewMap
        {
            get
            {
                IView iview = ActiveView;

                if (iview == null)
                    return null;

                return iview.ViewMap;
            }
        }

        /// <summary>
        /// Gets the active viewman.
        /// </summary>
        public static ViewMan ActiveViewMan
        {
            get
            {
                IViewMap ivmap = ActiveViewMap;

                if (ivmap == null)
                    return null;

                return ivmap.ViewMan;
            }
        }

        /// <summary>
        /// Gets the active foil.
        /// </summary>
        public static BFoil ActiveFoil
        {
            get
            {
                IViewMap ivmap = ActiveViewMap;

                if (ivmap == null)
                    return null;

                return ivmap.ActiveFoil;
            }
        }

        /// <summary>
        /// Gets the active document.
        /// </summary>
        public static Document ActiveDocument
        {
            get
            {
                // The document cached by OnMdiChildActivate wins over the active MDI child. The
                // child form is used only when nothing is cached, for example after the last view
                // of a document has closed.
                if (activeDocument != null)
                    return activeDocument;

                // With no loaded documents there is no active document, even if an MDI child is
                // still shown.
                if (documents.Count == 0)
                    return null;

                IView iview = ActiveView;

                if (iview == null)
                    return null;

                return iview.Document;
            }
        }

        /// <summary>
        /// Gets or sets the statusbar text inside the MDI parent window.
        /// </summary>
        public static string StatusbarText
        {
            get
            {
                if (mdiParent == null)
                    return "";

                return mdiParent.StatusText;
            }
            set
            {
                if (mdiParent == null)
                    return;

                mdiParent.StatusText = value;
            }
        }

        /// <summary>
        /// Gets or sets the statusbar coordiante text inside the MDI parent window.
        /// </summary>
        public static string StatusbarCoord
        {
            get
            {
                if (mdiParent == null)
                    return "";

                return mdiParent.StatusCoord;
            }
            set
            {
                if (mdiParent == null)
                    return;

                mdiParent.StatusCoord = value;
            }
        }

        #region Printing

        /// <summary>
        /// Gets the printing document object used during print jobs.
        /// </summary>
        public static PrintDocument PrintDocument
        {
            get
            {
                if (mdiParent == null)
                    return null;

                return mdiParent.PrintDocument;
            }
        }

        /// <summary>
        /// Gets whether a print job is currently running.
        /// </summary>
        public static bool IsPrinting
        {
            get
            {
                // Printing counts as running only when both the MDI parent and its print document
                // exist.
                if (MDIParent == null || MDIParent.PrintDocument == null)
                    return false;

                return MDIParent.PrintDocument.IsPrinting;
            }
        }

        #endregion

        /// <summary>
        /// Gets whether a tool option window is already shown.
        /// </summary>
        public static bool ShowingToolOptionsWindow
        {
            // A window that is in the middle of closing counts as not shown.
            get { return toolOptionsWindow != null && !toolOptionsWindow.BeingClosed; }
        }

        /// <summary>
        /// Gets a dictionary with a list of tool types and their localized description strings.
        /// </summary>
        public static BaseDictionary<Type, string> OptionsControlTools
        {
            get { return optionsControlTools; }
        }

        /// <summary>
        /// Gets the registered edit tools data.
        /// </summary>
        public static BaseList<EditToolsData> RegisteredEditTools
        {
            get { return editTools; }
        }

        /// <summary>
        /// Gets a list of all registered messages.
        /// </summary>
        public static BaseDictionary<string, string> AppMessages
        {
            get { return appMessages; }
        }

        /// <summary>
        /// Gets the int limit for each base object type.
        /// </summary>
        /// <remarks>A value of 0 means this object type is not limited.</remarks>
        public static BaseDictionary<Type, int> BaseObjectLimits
        {
            get { return baseObjectLimits; }
        }

        /// <summary>
        /// Gets the core types which should not be shown in the object manager.
        /// </summary>
        public static List<Type> InvisibleTypes
        {
            get { return invisibleTypes; }
        }

        /// <summary>
        /// Gets the application settings.
        /// </summary>
        public static AppSettings Settings
        {
            get { return appSettings; }
        }

        /// <summary>
        /// Gets the visu settings.
        /// </summary>
        public static VisuSettings VisuSettings
        {
            get { return visuSettings; }
        }

        /// <summary>
        /// Gets the radial/gridlines object.
        /// </summary>
        public static V2DGridRadial RadialGrid
        {
            get { return radialGrid; }
        }

        /// <summary>
        /// Gets the default unit length.
        /// </summary>
        public static Unit DefaultLengthUnit
        {
            get
            {
                try
                {
                    Unit unit;
                    
                    // Index 1 of the units array is used as the default length unit, from the
                    // settings when they hold at least two units, otherwise from GlobalConfig.
                    if (appSettings.Unit != null && appSettings.Unit.Units != null && appSettings.Unit.Units.Length > 1)
                        unit = appSettings.Unit.Units[(int)UnitType.Length];
                    else
                        unit = GlobalConfig.Units[(int)UnitType.Length];
                    
                    return unit;
                }
                catch (Exception ex)
                {
                    // Any failure is logged and null is returned instead of throwing.
                    Logging.Log(null, "Application.DefaultLengthUnit", ex, LoggingType.Error);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the application wide thread controller.
        /// </summary>
        public static ThreadController ThreadController
        {
            get { return threadController; }
        }

        #endregion

        #region Initialization
        
        /// <summary>
        /// Initializes this object.
        /// </summary>
        public static void Initialize()
        {
            appSettings = new AppSettings();
            visuSettings = new VisuSettings();
            
            RegisterCoreTextVariables();

            // Set the right types for special tool classes
            ToolPlaceObject.SpecializedToolTypes[FileTypeCategory.Unspecified] = typeof(ToolPlaceObject);

            // App: Register core options control tools
            RegisterOptionsControlTool(typeof(ToolPlaceSymbol), ResourceHelper.GetString("strToolPlaceSymbolDescription"));
            // Initialize may run once only, because registering a tool type a second time throws.
            RegisterOptionsControlTool(typeof(ToolPlaceObject), ResourceHelper.GetString("strToolPlaceObjectDescription"));
        }

        /// <summary>
        /// Initializes the core tools.
        /// </summary>
        public static void InitializeCoreTools()
        {
            coreToolImages.ColorDepth = ColorDepth.Depth32Bit;
            coreToolImages.TransparentColor = Color.Transparent;

            // The category image and the wizard images share coreToolImages. The indices returned
            // here refer to that list and are passed on with it.
            int editingImageIndex = coreToolImages.Images.Add(ResourceHelper.LoadBitmap("btnEditingToolbar"), Color.Transparent);

            int selectWizardImageIndex = coreToolImages.Images.Add(ResourceHelper.LoadBitmap("btnSelectWizard"), Color.Transparent);
            int deleteWizardImageIndex = coreToolImages.Images.Add(ResourceHelper.LoadBitmap("btnDeleteWizard"), Color.Transparent);
            int closeViewsImageIndex = coreToolImages.Images.Add(ResourceHelper.LoadBitmap("btnCloseViewsWizard"), Color.Transparent);

            // Editing
            ToolsData tdSelectWizard = new ToolsData(ResourceHelper.GetGuid("SelectWizard"));
            tdSelectWizard.ToolType = ToolsData.TypeOfTool.PushButton;
            tdSelectWizard.ToolName = ResourceHelper.GetString("strEditingSelectWizard");
            tdSelectWizard.ToolTipText = tdSelectWizard.ToolName;
            tdSelectWizard.ToolImageIndex = selectWizardImageIndex;
            tdSelectWizard.ToolClickHandler = new ToolClickEventHandler(Editing.Wizards.SelectWizard.OnSelectWizard);
            // All three wizards use the same localized toolbar name, so they end up in one editing
            // category.
            ModificationToolbarAddTool(ResourceHelper.GetString("strEditingToolbar"), editingImageIndex, coreToolImages, tdSelectWizard);

            ToolsData tdDeleteWizard = new ToolsData(ResourceHelper.GetGuid("DeleteWizard"));
            tdDeleteWizard.ToolType = ToolsData.TypeOfTool.PushButton;
            tdDeleteWizard.ToolName = ResourceHelper.GetString("strEditingDeleteWizard");
            tdDeleteWizard.ToolTipText = tdDeleteWizard.ToolName;
            tdDeleteWizard.ToolImageIndex = deleteWizardImageIndex;
            tdDeleteWizard.ToolClickHandler = new ToolClickEventHandler(Editing.Wizards.DeleteWizard.OnDeleteWizard);
            ModificationToolbarAddTool(ResourceHelper.GetString("strEditingToolbar"), editingImageIndex, coreToolImages, tdDeleteWizard);

            ToolsData tdCloseViewsWizard = new ToolsData(ResourceHelper.GetGuid("CloseViewsWizard"));
            tdCloseViewsWizard.ToolType = ToolsData.TypeOfTool.PushButton;
            tdCloseViewsWizard.ToolName = ResourceHelper.GetString("strEditingCloseViewsWizard");
            tdCloseViewsWizard.ToolTipText = tdCloseViewsWizard.ToolName;
            tdCloseViewsWizard.ToolImageIndex = closeViewsImageIndex;
            tdCloseViewsWizard.ToolClickHandler = new ToolClickEventHandler(Editing.Wizards.CloseViewsWizard.OnCloseViewsWizard);
            ModificationToolbarAddTool(ResourceHelper.GetString("strEditingToolbar"), editingImageIndex, coreToolImages, tdCloseViewsWizard);

            // Window

            // CreateGraphicsView
            ToolsData tdCreateGraphicsView = new ToolsData(ResourceHelper.GetGuid("CreateGraphicsView"));
            tdCreateGraphicsView.ToolType = ToolsData.TypeOfTool.PushButton;
            tdCreateGraphicsView.ToolName = ResourceHelper.GetString("strCreateGraphicsView");
            tdCreateGraphicsView.ToolTipText = tdCreateGraphicsView.ToolName;
            // An image index of -1 means no image from an image list is used. The bitmap is passed
            // separately below.
            tdCreateGraphicsView.ToolImageIndex = -1;
            tdCreateGraphicsView.ToolClickHandler = new ToolClickEventHandler(documentManager.NewGraphicsView);

            List<Image> bml = new List<Image>();
            bml.Add(ResourceHelper.LoadBitmap("imgCreateGraphicsView"));
            // The last argument places the button in the window toolbar; the perspective-view
            // button below uses 4. InitializeCoreTools needs MDIParent set before it runs, because
            // this call is not guarded.
            mdiParent.ToolbarAddTool(ApplicationToolbars.Window, bml, tdCreateGraphicsView, 3);

            // CreatePerspectiveView
            ToolsData tdCreatePerspectiveView = new ToolsData(ResourceHelper.GetGuid("CreatePerspectiveView"));
            tdCreatePerspectiveView.ToolType = ToolsData.TypeOfTool.PushButton;
            tdCreatePerspectiveView.ToolName = ResourceHelper.GetString("strCreatePerspectiveView");
            tdCreatePerspectiveView.ToolTipText = tdCreatePerspectiveView.ToolName;
            tdCreatePerspectiveView.ToolImageIndex = -1;
            tdCreatePerspectiveView.ToolClickHandler = new ToolClickEventHandler(documentManager.NewPerspectiveView);

            List<Image> lb = new List<Image>();
            lb.Add(ResourceHelper.LoadBitmap("imgCreatePerspectiveView"));
            mdiParent.ToolbarAddTool(ApplicationToolbars.Window, lb, tdCreatePerspectiveView, 4);
        }

        /// <summary>
        /// Called when the application is fully initialized.
        /// </summary>
        public static void OnAppInitialized()
        {
            try
            {
                // A failure while initializing class versions is logged and does not stop
                // start-up.
                CyUtil.Serialization.Util.InitializeApplicationClassVersions();
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex);
            }
        }

        /// <summary>
        /// Used to reanimate the graphics objects, editings and controls in the application.
        /// </summary>
        public static void Reanimate()
        {
            foreach (Document doc in documents)
            {
                // Null entries in the document list are skipped. Every other document gets its
                // viewmans enabled.
                if (doc != null)
                    doc.EnableAllViewMans(true);
            }                    

            Document activeDoc = ActiveDocument;
            if (activeDoc != null)
            {
                // All tools of the active document are aborted and selection mode is switched on,
                // which needs MDIParent. Nothing happens when there is no active document.
                activeDoc.ToolStack.AbortAllTools();
                MDIParent.SetSelectionMode(true);
            }
        }

        /// <summary>
        /// Registers the base object type to the core system.
        /// </summary>
        /// <param name="baseObjectCategory">Category this base object belongs to.</param>
        /// <param name="baseObjectType">BaseObject type to register.</param>
        /// <param name="baseObjectName">BaseObject descriptive name. Limited to 31 characters for MFC compability!</param>
        /// <param name="isVisible">Should the type be visible in the left pane of the object manager.</param>
        public static void RegisterBaseObjectType(
            BaseObjectCategory baseObjectCategory, 
            Type baseObjectType, 
            string baseObjectName, 
            bool isVisible = true)
        {
            if (baseObjectCategory == null)
            {
                throw new BaseArgumentNullException("baseObjectCategory");
            }

            if (baseObjectType == null)
            {
                throw new BaseArgumentNullException("baseObjectType");
            }

            if (baseObjectName == null)
            {
                throw new BaseArgumentNullException("baseObjectName");
            }

            // The type is added to the category before the category is added to the global
            // collection. An already registered category only gains the new type.
            baseObjectCategory.BaseObjectTypes.Add(baseObjectType, baseObjectName);
            
            if (!categories.ContainsCategory(baseObjectCategory))
            {
                categories.AddCategory(baseObjectCategory);
            }

            if (!isVisible)
            {
                // A type registered twice as invisible appears twice in the list.
                invisibleTypes.Add(baseObjectType);
            }
        }

        /// <summary>
        /// Registers the base object type to the core system.
        /// </summary>
        /// <param name="category">Category this base object belongs to.</param>
        /// <param name="baseObjectType">BaseObject type to register.</param>
        /// <param name="baseObjectName">BaseObject descriptive name. Limited to 31 characters for MFC compability!</param>
        /// <param name="isVisible">Should the type be visible in the left pane of the object manager.</param>
        public static void RegisterBaseObjectType(
            string category, 
            Type baseObjectType, 
            string baseObjectName, 
            bool isVisible = true)
        {
            if (category == null)
            {
                throw new BaseArgumentNullException("category");
            }

            if (baseObjectType == null)
            {
                throw new BaseArgumentNullException("baseObjectType");
            }

            if (baseObjectName == null)
            {
                throw new BaseArgumentNullException("baseObjectName");
            }

            BaseObjectCategory baseObjectCategory = categories.FindCategoryByName(category, false);

            // A category missing from the collection is created under the given name and
            // registered. Later calls with the same name reuse it.
            if (baseObjectCategory == null)
            {
                baseObjectCategory = new BaseObjectCategory(category);
                categories.AddCategory(baseObjectCategory);                
            }

            baseObjectCategory.BaseObjectTypes.Add(baseObjectType, baseObjectName);
            if (!isVisible)
                invisibleTypes.Add(baseObjectType);
        }

        /// <summary>
        /// Registers the internal used base object type to the core system. It will not be visible to the user, since there is
        /// no localized versions of its name.
        /// </summary>
        /// <param name="baseObjectType">BaseObject type to register.</param>
        /// <param name="parentObjectType">Parent object type.</param>
        public static void RegisterInternalBaseObjectType(Type baseObjectType, Type parentObjectType)
        {
            if (baseObjectType == null)
            {
                throw new BaseArgumentNullException("baseObjectType");
            }

            // Each internal type may be registered once only. The parent type is stored as given
            // and may be null.
            if (internalDict.ContainsKey(baseObjectType))
            {
                throw new BaseArgumentException(
                    "Trying to register an internal baseObjectType twice.", "baseObjectType");
            }

            internalDict.Add(baseObjectType, parentObjectType);
        }

        /// <summary>
        /// Registers all core base object types.
        /// </summary>
        public static void RegisterCoreBaseObjectTypes()
        {
            // Create core categories
            BaseObjectCategory categoryGraphics2D = new BaseObjectCategory(ResourceHelper.GetString("strCatGraphics2D"));
            BaseObjectCategory categoryGraphics3D = new BaseObjectCategory(ResourceHelper.GetString("strCatGraphics3D"));
            BaseObjectCategory categoryConstrAid = new BaseObjectCategory(ResourceHelper.GetString("strCatConstrAid"));
            BaseObjectCategory categoryMeasurement = new BaseObjectCategory(ResourceHelper.GetString("strCatMeasurement"));

            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BaseArc), ResourceHelper.GetString("strArcPlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BaseCircle), ResourceHelper.GetString("strCirclePlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BaseEllipse), ResourceHelper.GetString("strEllipsePlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BaseImage), ResourceHelper.GetString("strImages"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BaseLine), ResourceHelper.GetString("strLinePlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BaseMultiLines), ResourceHelper.GetString("strMultiLinesPlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BasePoint), ResourceHelper.GetString("strPointPlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BasePoly), ResourceHelper.GetString("strPolyPlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BasePolyEx), ResourceHelper.GetString("strPolyExPlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BasePolyExList), ResourceHelper.GetString("strPolyListPlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BaseRect), ResourceHelper.GetString("strRectPlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Graphics2D.BSymbol), ResourceHelper.GetString("strSymbolPlural"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Text.BText), ResourceHelper.GetString("strTexts"), true);
            RegisterBaseObjectType(categoryGraphics2D, typeof(Text.BChildTextLabel), ResourceHelper.GetString("strChildTextLabelPlural"), true);

            RegisterBaseObjectType(categoryGraphics3D, typeof(Graphics3D.BMeshObject), ResourceHelper.GetString("strMeshObjects"), true);

            RegisterBaseObjectType(categoryConstrAid, typeof(Guides.BGuide), ResourceHelper.GetString("strGuides"), true);
            RegisterBaseObjectType(categoryConstrAid, typeof(BGridRectangular), ResourceHelper.GetString("strGridRect"), true);
            RegisterBaseObjectType(categoryConstrAid, typeof(Sections.BSection), ResourceHelper.GetString("strSectionSymbols"), true);
            RegisterBaseObjectType(categoryConstrAid, typeof(Sections.BSectionText), ResourceHelper.GetString("strSectionTextPlural"), true);
            RegisterBaseObjectType(categoryConstrAid, typeof(BOrigin), ResourceHelper.GetString("strOrigin"), true);
            RegisterBaseObjectType(categoryConstrAid, typeof(BNorthArrow), ResourceHelper.GetString("strNorthArrowSingular"), true);
            RegisterBaseObjectType(categoryConstrAid, typeof(Guides.BGuide3D), ResourceHelper.GetString("strGuides3D"), true);
            
            RegisterBaseObjectType(categoryMeasurement, typeof(Measurement.BMeasure), ResourceHelper.GetString("strMeasure"), true);
            RegisterBaseObjectType(categoryMeasurement, typeof(Measurement.BMeasure3D), ResourceHelper.GetString("strMeasure3D"), true);
            RegisterBaseObjectType(categoryMeasurement, typeof(Measurement.BMeasureText), ResourceHelper.GetString("strMeasureTextSingular"), true);
            // The measure line is registered as internal with the measure as parent, so it has no
            // category and no localized name.
            RegisterInternalBaseObjectType(typeof(Measurement.BMeasureLine), typeof(Measurement.BMeasure));
        }

        /// <summary>
        /// Gets the localized string for the specified type identifier.
        /// </summary>
        /// <param name="baseObjectType">Type identifier.</param>
        /// <returns>Localized string, could be empty or null if type isnt found.</returns>
        public static string GetRegisteredBaseObjectName(Type baseObjectType)
        {
            return categories.FindBaseObjectTypeName(baseObjectType);
        }

        #endregion

        #region BaseProperties Stuff

        /// <summary>
        /// Registers the specified BaseProperties object with the core collection.
        /// All available BaseProperties objects will be enumarated to display the BaseProperties collection in Options/Settings.
        /// </summary>
        /// <param name="baseProps">BaseProperties object to register.</param>
        public static void RegisterBasePropertiesObject(BaseProperties baseProps)
        {
            if (baseProps == null)
            {
                throw new BaseArgumentNullException("baseProps");
            }

            // Check for ICyDialogDefaultsProvider and load defaults for newly generated objects
            ICyDialogDefaultsProvider defaultsProv = baseProps as ICyDialogDefaultsProvider;

            if (defaultsProv != null)
            {
                // A first attempt is made with the second argument false. Only if that reports
                // failure is the single-argument overload used, so a provider that succeeds on the
                // first attempt is never read twice.
                if (!defaultsProv.ReadDefaults(new CyDialogDefaultsEventArgs(baseProps, false)))
                    defaultsProv.ReadDefaults(new CyDialogDefaultsEventArgs(baseProps));
            }

            // The object is added after its defaults are read, so the collection never holds an
            // object with unread defaults.
            BaseProps.Add(baseProps);
        }

        /// <summary>
        /// Registers all core base properties.
        /// </summary>
        public static void RegisterCoreBaseProperties()
        {
            // Guides
            RegisterBasePropertiesObject(new Guides.GuideProperties());

            // Measure1D
            RegisterBasePropertiesObject(
                new Measurement.MeasureProperties(Measurement.MeasureType.Single));
            RegisterBasePropertiesObject(
                new Measurement.MeasureProperties(Measurement.MeasureType.MultiAuto));
            RegisterBasePropertiesObject(
                new Measurement.MeasureProperties(Measurement.MeasureType.MultiNPoints));
            RegisterBasePropertiesObject(
                new Measurement.MeasureProperties(Measurement.MeasureType.Height1));
            RegisterBasePropertiesObject(
                new Measurement.MeasureProperties(Measurement.MeasureType.Height2));
            RegisterBasePropertiesObject(
                new Measurement.MeasureProperties(Measurement.MeasureType.Angle));
            RegisterBasePropertiesObject(
                new Measurement.MeasureCumulativeProperties(Measurement.MeasureType.CumulativeAuto));
            RegisterBasePropertiesObject(
                new Measurement.MeasureCumulativeProperties(Measurement.MeasureType.CumulativeNPoints));
            RegisterBasePropertiesObject(new Measuring.MeasuringProperties());

            // Texts
            RegisterBasePropertiesObject(
                new Text.TextProperties(typeof(Text.BText), 0));

            // TextLabels
            RegisterBasePropertiesObject(
                new Text.ChildTextLabelProperties());
            RegisterBasePropertiesObject(
                new Text.TextProperties(typeof(Text.BChildTextLabel), 0));

            // Sections
            RegisterBasePropertiesObject(
                new Sections.SectionProperties(typeof(Sections.BSection), 0));
        }

        #endregion

        #region Tool Stuff
                
        /// <summary>
        /// Registers a tool type with its localized name for the tool options.
        /// </summary>
        /// <param name="toolType">Type of the tool.</param>
        /// <param name="localizedName">Localized name of the tool.</param>
        public static void RegisterOptionsControlTool(Type toolType, string localizedName)
        {
            if (toolType == null)
            {
                throw new BaseArgumentNullException("toolType");
            }

            if (optionsControlTools.ContainsKey(toolType))
            {
                throw new BaseArgumentException("Trying to register a toolType twice.", "toolType");
            }
            optionsControlTools.Add(toolType, localizedName);
        }

        /// <summary>
        /// Registers a core application message.
        /// </summary>
        /// <param name="identifier">Message identifier.</param>
        /// <param name="localizedName">Localized message name.</param>
        public static void RegisterAppMessage(string identifier, string localizedName)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                throw new BaseArgumentNullException("appSetting");
            }

            // Each identifier may be registered once only. A second call throws even when the
            // localized name is identical.
            if (appMessages.ContainsKey(identifier))
            {
                throw new BaseArgumentException("Trying to register an app-message twice.", "identifier");
            }
            appMessages.Add(identifier, localizedName);

            // A message state that already exists in the settings is kept. New messages start as
            // true. This needs Initialize to have created appSettings first.
            if (!appSettings.Message.MessageStates.ContainsKey(identifier))
                appSettings.Message.MessageStates.Add(identifier, true);
        }

        #endregion
        #region Toolbar/Menu

        /// <summary>
        /// Adds a PlugIn tool to the toolbar inside the MDI parent form.
        /// </summary>
        /// <param name="categoryName">Category name for this toolbar. Localized!</param>
        /// <param name="categoryImageIndex">Index of the category image in the category image list.</param>
        /// <param name="categoryImages">Category image list object. Images will later be transfered into only one single image list.</param>
        /// <param name="tool">Navigationbar tool to add.</param>
        public static void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool)
        {
            // Without an MDI parent the tool is silently dropped, not queued for later.
            if (mdiParent != null)
            {
                mdiParent.ModificationToolbarAddTool(categoryName, categoryImageIndex, categoryImages, tool);
            }
        }

        /// <summary>
        /// Selects specified category inside the MDI parent window
        /// </summary>
        /// <param name="categoryName">Category name for this toolbar.</param>
        public static void ModificationToolbarSelectCategory(string categoryName)
        {
            if (mdiParent != null)
            {
                mdiParent.ModificationToolbarSelectCategory(categoryName);
            }
        }
   
        #endregion
        #region Editing

        /// <summary>
        /// Registers a new EditToolsData object to the core collection which will be queried on every creator menu invokation
        /// to add server menu options.
        /// </summary>
        /// <param name="editToolsData">New editing tools data struct.</param>
        public static void RegisterEditToolsData(EditToolsData editToolsData)
        {
            if (editToolsData == null)
            {
                throw new BaseArgumentNullException("editToolsData");
            }

            // Duplicates are detected by Contains on the list, which uses the list's equality for
            // EditToolsData.
            if (editTools.Contains(editToolsData))
            {
                throw new BaseArgumentException("Argument already registered.", "editToolsData");
            }

            // An edit tools entry must include or ignore at least one type. A filter with neither
            // is rejected.
            if (!editToolsData.TypeFilter.HasIgnoreTypes && !editToolsData.TypeFilter.HasIncludeTypes)
            {
                throw new BaseArgumentException(
                    "Argument has empty type filter. Are you sure what you are doing?", "editToolsData");
            }

            editTools.Add(editToolsData);
        }

        #endregion
        #region PlugIns

        /// <summary>
        /// Adds a new PlugIn menu entry into the PlugIn menu container.
        /// </summary>
        /// <param name="menuID">Plug-In ID identifying this menu item.</param>
        /// <param name="menuText">Menu text.</param>
        /// <param name="menuImage">Menu image. May be null.</param>
        public static void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage)
        {
            // A menu ID must be non-empty and a text must be given. Both are checked before the
            // MDI parent, so they throw even without a window.
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            if (string.IsNullOrEmpty(menuText))
            {
                throw new BaseArgumentException("Menu-Text is missing", "menuText");
            }

            if (mdiParent != null)
            {
                mdiParent.PlugInMenubarAddMenu(menuID, menuText, menuImage);
            }
        }

        /// <summary>
        /// Removes a PlugIn menu entry from the PlugIn menu container.
        /// </summary>
        /// <param name="menuID">Plug-In ID identifying this menu item.</param>
        public static void PlugInMenubarRemoveMenu(Guid menuID)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            if (mdiParent != null)
            {
                mdiParent.PlugInMenubarRemoveMenu(menuID);
            }
        }

        /// <summary>
        /// Adds new menu-entries into the menu identified by the plug-in's identifier. The images will be transfered into one central list.
        /// </summary>
        /// <param name="menuID">Plug-In ID identifying this menu item.</param>
        /// <param name="entryImages">List of menu-entries images.</param>
        /// <param name="menuEntryList">List of menu-entries.</param>
        public static void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            // Both lists are required; the entries are passed on only when an MDI parent exists.
            if (entryImages == null)
            {
                throw new BaseArgumentNullException("entryImages");
            }

            if (menuEntryList == null)
            {
                throw new BaseArgumentNullException("menuEntryList");
            }

            if (mdiParent != null)
            {
                mdiParent.PlugInMenubarAddMenuEntries(menuID, entryImages, menuEntryList);
            }
        }

        /// <summary>
        /// Adds a new PlugIn menu entry into the navigation bar container.
        /// </summary>
        /// <param name="menuEntry">New menu entry.</param>
        public static void AddPlugInMenuEntry(PlugInMenuEntry menuEntry)
        {
            if (menuEntry == null)
            {
                throw new BaseArgumentNullException("menuEntry");
            }

            if (mdiParent != null)
            {
                mdiParent.AddPlugInMenuEntry(menuEntry);
            }
        }

        /// <summary>
        /// Removes a server menu entry from the server menu container.
        /// </summary>
        /// <param name="menuID">Plug-In ID identifying this menu item.</param>
        /// <param name="menuEntryID">The Guid of the entry to remove.</param>
        public static void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID)
        {
            // Both IDs must be non-empty; an empty one throws even without an MDI parent.
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            if (menuEntryID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");
            }

            if (mdiParent != null)
            {
                mdiParent.PlugInMenubarRemoveEntry(menuID, menuEntryID);
            }
        }

        /// <summary>
        /// Adds a new image to the main menu image list.
        /// </summary>
        /// <param name="menuImage">Image to add.</param>
        /// <param name="transparentColor">Transparent color of the image.</param>
        /// <returns>Index of the added image, or -1 if there is no MDI parent.</returns>
        public static int AddPlugInMenuImage(Image menuImage, Color transparentColor)
        {
            if (menuImage == null)
            {
                throw new BaseArgumentNullException("menuImage");
            }

            if (mdiParent != null)
            {
                return mdiParent.AddPlugInMenuImage(menuImage, transparentColor);
            }
            // A return of -1 means no MDI parent was present and no image was stored.
            return -1;
        }

        /// <summary>
        /// Enables/disables a single menu entry.
        /// </summary>
        /// <param name="menuID">Plug-In ID identifying this menu item.</param>
        /// <param name="menuEntryID">The Guid of the entry to remove.</param>
        /// <param name="enable">Should this entry be enabled or disabled.</param>
        public static void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable)
        {
            if (menuID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuID");
            }

            if (menuEntryID == Guid.Empty)
            {
                throw new BaseArgumentException("Invalid Guid (Guid is empty).", "menuEntryID");
            }

            if (mdiParent != null)
            {
                mdiParent.PlugInMenubarEnableEntry(menuID, menuEntryID, enable);
            }
        }

        /// <summary>
        /// Collects all plug-ins.
        /// </summary>
        public static void CollectPlugIns()
        {
            // plugInHost is created with the class, so these guards only skip the call if the
            // field were null.
            if (plugInHost != null)
                plugInHost.CollectPlugIns();
        }

        /// <summary>
        /// Intializes all plug-ins. This is done after all the stuff has been initialized and before the main window will be shown.
        /// </summary>
        public static void InitializePlugIns()
        {
            if (plugInHost != null)
                plugInHost.InitializePlugIns();
        }

        /// <summary>
        /// Finalizes all plug-ins. This is done just before the app closes and destroys important stuff.
        /// </summary>
        public static void FinalizePlugIns()
        {
            if (plugInHost != null)
                plugInHost.FinalizePlugIns();
        }

        /// <summary>
        /// Reports all plug-in load errors.
        /// </summary>
        public static void ReportPlugInsLoadErrors()
        {
            if (plugInHost != null)
                plugInHost.ReportPlugInsLoadErrors();
        }

        /// <summary>
        /// Calls each plug-ins ShowStartupWindow, which allows the plug-in to show a startup splash or dialog window.
        /// </summary>
        public static void ShowStartupPlugIns()
        {
            if (plugInHost != null)
                plugInHost.ShowStartupPlugIns();
        }

        /// <summary>
        /// Notifies every plug-in about the application is about to close.
        /// </summary>
        /// <param name="e">Event arguments allowing to cancel the closing.</param>
        public static void NotifyPlugInsApplicationClosing(CancelEventArgs e)
        {
            // A plug-in can cancel the application close through e.Cancel.
            if (plugInHost != null)
                plugInHost.OnApplicationClosing(e);
        }

        #endregion
        #region Menus

        /// <summary>
        /// Adds a new undo string to the "Undo" listbox, if existing.
        /// </summary>
        public static void AddToUndoListBox(string undoText)
        {
            // Undo and redo list changes without an MDI parent are ignored.
            if (mdiParent != null)
            {
                mdiParent.AddToUndoListBox(undoText);
            }
        }

        /// <summary>
        /// Adds a new redo string to the "Redo" listbox, if existing.
        /// </summary>
        public static void AddToRedoListBox(string redoText)
        {
            if (mdiParent != null)
            {
                mdiParent.AddToRedoListBox(redoText);
            }
        }

        /// <summary>
        /// Removes an item from the "Undo" listbox.
        /// </summary>
        public static void RemoveFromUndoListBox(int index)
        {
            if (mdiParent != null)
            {
                mdiParent.RemoveFromUndoListBox(index);
            }
        }

        /// <summary>
        /// Removes an item from the "Redo" listbox.
        /// </summary>
        public static void RemoveFromRedoListBox(int index)
        {
            if (mdiParent != null)
            {
                mdiParent.RemoveFromRedoListBox(index);
            }
        }

        /// <summary>
        /// Clears all items from the "Undo" listbox,
        /// </summary>
        public static void ClearUndoListBox()
        {
            if (mdiParent != null)
            {
                mdiParent.ClearUndoListBox();
            }
        }

        /// <summary>
        /// Clears all items from the "Redo" listbox.
        /// </summary>
        public static void ClearRedoListBox()
        {
            if (mdiParent != null)
            {
                mdiParent.ClearRedoListBox();
            }
        }

        /// <summary>
        /// Enables the "Edit/Undo" menuitem.
        /// </summary>
        public static void EnableUndoButton(bool enabled)
        {
            if (mdiParent != null)
            {
                mdiParent.EnableUndoButton(enabled);
            }
        }

        /// <summary>
        /// Enables the "Edit/Redo" menuitem.
        /// </summary>
        public static void EnableRedoButton(bool enabled)
        {
            if (mdiParent != null)
            {
                mdiParent.EnableRedoButton(enabled);
            }
        }

        #endregion
        #region Views

        /// <summary>
        /// Creates a new view inside the current MDI Parent.
        /// </summary>
        /// <param name="document">Document object.</param>
        /// <param name="viewMan">ViewMan of this view.</param>
        /// <param name="activeFoil">Active foil of this view.</param>
        /// <param name="fullscreen">Should the view be maximized after init.</param>
        /// <returns>The new view, or null if there is no MDI parent.</returns>
        public static IView CreateView(Document document, ViewMan viewMan, BFoil activeFoil, bool fullscreen)
        {
            if (mdiParent != null)
            {
                return mdiParent.CreateView(document, viewMan, activeFoil, fullscreen);
            }
            // A return of null means there is no MDI parent; the caller must handle it.
            return null;
        }

        /// <summary>
        /// This method should be called from the MDI parent active child form to notify the DocManager about the new active view.
        /// </summary>
        /// <param name="activeView">The new active child.</param>
        public static void OnMdiChildActivate(IView activeView)
        {
            // Views are only tracked when DocManager is the built-in DocumentManager and
            // activeView is not null; otherwise nothing is updated.
            DocumentManager docManager = DocManager as DocumentManager;
            if (docManager != null && activeView != null)
            {
                // Notify document manager about newly activated document
                if (activeDocument != activeView.Document)
                {
                    // The document-changed event fires only on a real change of document.
                    // Switching between two views of the same document raises only the
                    // view-changed event below.
                    activeDocument = activeView.Document;
                    docManager.OnActiveDocumentChanged(new DocumentEventArgs(activeDocument));
                }

                // Finally notify document manager about newly activated view
                docManager.OnActiveViewChanged(new ViewEventArgs(activeView));
            }
        }

        /// <summary>
        /// This method should be called by the IView implementation from inside the CloseView method. Sectional views
        /// are hidden instead of closed, the user is warned about view specific data and, when closing the last view
        /// of a document, asked to save it. Finally the document manager is asked whether the view may be closed.
        /// </summary>
        /// <param name="view">View being closed.</param>
        /// <param name="eventArgs">Event arguments allowing to cancel the closing.</param>
        public static void OnMdiChildClosing(IView view, CancelEventArgs eventArgs)
        {
            DocumentManager docManager = DocManager as DocumentManager;
            // A close already cancelled (by another window of the main window's closing) asks nothing.
            if (docManager != null && !eventArgs.Cancel)
            {
                // The interactive checks below run only when this view is closed on its own. They
                // are skipped while the whole application is closing, while the document manager
                // or the document loader is closing this document, while the manager is closing
                // this view, and while the close-views wizard runs. Those paths ask their own
                // questions, so the user would otherwise be asked twice. The save question further
                // down still runs in every case.
                if (MDIParent.IsApplicationClosing == false &&
                    !docManager.IsClosingDocument(view.Document) && 
                    !docManager.IsClosingView(view) &&
                    !Serialization.DocumentLoader.IsClosingDocument(view.Document) &&
                    !Editing.Wizards.CloseViewsWizard.IsClosingViews)
                {
                    // Check for sectional viewman existance, as we are not allowed to delete our only view...
                    if (view.ViewMap.ViewMan is ViewManSection &&
                        view.Document.VisibleViewCount > 1)
                    {
                        // .. instead we hide it and return
                        view.ViewMap.ViewForm.Hide();
                        // A sectional view is hidden rather than destroyed while the document has
                        // other visible views. The document manager is told it is marked closed,
                        // and the close is cancelled so the form and its viewman stay alive for
                        // later reuse.
                        docManager.OnViewVisibilityChanged(new ViewEventArgs(view));
                        eventArgs.Cancel = true;
                        return;
                    }

                    // Check whether to display a warning message box
                    if (view.ViewMap.ViewFoil.BaseObjectList.Count > 0)
                    {
                        // Objects on the view foil belong to this view only and are lost with it.
                        // The user must confirm with OK; Cancel keeps the view open and skips
                        // every later step.
                        DialogResult result = MessageBox.Show(
                            MDIWindow, 
                            ResourceHelper.GetString("msgWarningViewSpecificData"), 
                            view.ViewName, 
                            MessageBoxButtons.OKCancel, 
                            MessageBoxIcon.Warning);

                        if (result == DialogResult.Cancel)
                        {
                            eventArgs.Cancel = true;
                            return;
                        }
                    }
                }

                // Check for the last view in the current document and ask to save it if needed.
                if (view.Document.VisibleViewCount == 1)
                {
                    // This runs only when this is the last visible view, since closing it closes
                    // the document. If the save question is cancelled, the view stays open and the
                    // document manager is never queried.
                    if (DocumentManager.AskSaveChanges(MDIWindow, view.Document) == DialogResult.Cancel)
                    {
                        eventArgs.Cancel = true;
                        return;
                    }
                }

                // Last step: query the current document if this view supports closing 
                ViewCancelEventArgs cancelEventArgs = new ViewCancelEventArgs(view);
                // This is the final step, so handlers only see views that have passed the hide,
                // warning and save steps above. Any handler that sets Cancel keeps the view open.
                docManager.OnViewClosing(cancelEventArgs);
                if (cancelEventArgs.Cancel)
                    eventArgs.Cancel = true;
            }
        }

        /// <summary>
        /// This method should be called from the MDI parent when a child has been closed to notify the DocManager about it.
        /// </summary>
        /// <param name="view">The closed view.</param>
        public static void OnMdiChildClosed(IView view)
        {
            DocumentManager docManager = DocManager as DocumentManager;
            if (docManager != null)
            {
                // The view is removed from its document before listeners are told it has closed.
                // VisibleViewCount below must already exclude it, or the last view would never
                // close the document.
                view.Document.RemoveView(view);
                docManager.OnViewClosed(new ViewEventArgs(view));

                // Close the document once its last view is gone
                if (view.Document.VisibleViewCount == 0)
                {
                    // The cached active document is cleared before the closed event. Otherwise
                    // ActiveDocument would keep returning a document that no longer has any views.
                    activeDocument = null;
                    docManager.RemoveDocument(view.Document);
                }
            }
        }

        /// <summary>
        /// Should be called by the MDI parent inside the closing event handler.
        /// </summary>
        /// <param name="eventArgs">Event arguments allowing to cancel the closing.</param>
        public static void OnMdiParentClosing(CancelEventArgs eventArgs)
        {
            // Documents are asked to save one at a time in list order. The first Cancel stops the
            // loop, so documents before it may already have been saved.
            foreach (Document document in documents)
            {
                if (DocumentManager.AskSaveChanges(MDIWindow, document) == DialogResult.Cancel)
                {
                    eventArgs.Cancel = true;
                    return;
                }
            }

            /* Check for background threads */
            if (threadController.AnyRunningThreads)
            {
                DialogResult result;
                result = MessageBox.Show(ResourceHelper.GetString("msgThreadsRunning"),
                    ResourceHelper.GetString("msgThreadsTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Cancel)
                {
                    eventArgs.Cancel = true;
                    return;
                }
                // When the user confirms, all background threads are terminated, waiting up to
                // 3000 ms.
                threadController.TerminateAllThreads(3000);                
            }
        }

        /// <summary>
        /// Activates the supplied view.
        /// </summary>
        public static void ActivateView(IView view)
        {
            // Activation is skipped for null and for the view that is already active, so no
            // activation events are raised again.
            if (view == null || ActiveView == view)
                return;

            view.ViewMap.ViewForm.Activate();
        }

        #endregion
        #region Other

        /// <summary>
        /// Changes the coordinates inside the statusbar.
        /// </summary>
        /// <param name="coord">New coordinates.</param>
        public static void SetCurrentCoordinates(Vector3 coord)
        {
            // Do we have a valid MDI parent
            if (mdiParent == null)
                return;

            // Validate param
            if (coord == null)
            {
                // Coordinates are only checked once an MDI parent exists. Without one, even a null
                // coord returns quietly.
                throw new BaseArgumentNullException("coord");
            }

            // Get default length unit
            Unit unit = DefaultLengthUnit;

            // Scale up values to current length unit and format them
            StatusbarCoord = string.Format(
                "x: {0}\ty: {1}\tz: {2}", 
                unit.FormatValue(coord.x, false), 
                unit.FormatValue(coord.y, false),
                unit.FormatValue(coord.z, false));
        }

        /// <summary>
        /// Initializes the tool options floating window.
        /// </summary>
        /// <returns>The tool options window.</returns>
        public static ToolOptionsWindow InitToolOptionsWindow()
        {
            /* Create and initialize the window if we dont already have one */
            if (toolOptionsWindow == null)
            {
                // Only one tool options window exists at a time. It is owned by the MDI form so it
                // stays above it, and is dropped again in the Closed handler.
                toolOptionsWindow = new ToolOptionsWindow();
                // Set MainFormHandle (otherwise itll not be a current selection free window)
                toolOptionsWindow.Owner = MDIWindow as Form;
                // The main form reference will be removed on exit...
                toolOptionsWindow.Closed += new EventHandler(OnAppCloseToolOptionsWindow);
            }
            else
            {
                // A reused window is emptied so the caller can fill it with the controls of a new
                // tool.
                toolOptionsWindow.Controls.Clear();
            }
            return toolOptionsWindow;
        }

        /// <summary>
        /// Closes a previously initialized ToolOptionsWindow.
        /// </summary>
        public static void CloseToolOptionsWindow()
        {
            OnAppCloseToolOptionsWindow(false);
        }

        internal static void OnAppCloseToolOptionsWindow(bool isUserClosed)
        {
            // Close is skipped while the window is already closing, so a close call coming from
            // inside the closing sequence does not close it again.
            if (toolOptionsWindow != null && !toolOptionsWindow.BeingClosed)
            {
                // Records whether the user or the application caused this close.
                // CloseToolOptionsWindow always passes false.
                toolOptionsWindow.UserClosed = isUserClosed;
                toolOptionsWindow.Close();
            }
        }

        private static void OnAppCloseToolOptionsWindow(object sender, EventArgs e)
        {
            // The reference is cleared after the window has closed, so the next
            // InitToolOptionsWindow creates a fresh window instead of reusing a disposed one.
            toolOptionsWindow = null;
        }

        /// <summary>
        /// Reads the application-wide defaults.
        /// </summary>
        public static void ReadGlobalDefaults()
        {
            // ReadGlobalDefaults must run after Initialize, which creates appSettings and
            // visuSettings. It subscribes its handlers on every call, so calling it twice doubles
            // each notification.
            appSettings.ReadDefaults();
            visuSettings.ReadDefaults();

            // Each apply of the grid settings replaces the radial grid object. Holders of an
            // earlier RadialGrid reference keep the old instance.
            appSettings.Grid.AppliedToObject += new CyUpdateDialogEventHandler(OnAppliedGridSettings);
            radialGrid = new V2DGridRadial(V2DObjectBehaviorFlags.Snapable);

            // SHOW_LINEWIDTH
            commonSettings.CopyValuesFrom(appSettings.Common);
            appSettings.Common.AppliedToObject += new CyUpdateDialogEventHandler(OnAppliedCommonSettings);

            // Unit
            unitSettings = (UnitSettings)appSettings.Unit.Clone();
            appSettings.Unit.AppliedToObject += new CyUpdateDialogEventHandler(OnAppliedUnitSettings);
        }

        private static void RegisterCoreTextVariables()
        {
            TextVariableList variablesList = DrawUtil.GlobalTextVariables;
            // Core text variables are registered only when the global list exists; otherwise they
            // are silently skipped.
            if (variablesList == null) return;

            // Add core text variables
            variablesList.Add(new Text.CoreTextVariable("[$DocumentName]", ResourceHelper.GetString("strTextVarDocumentName")));
            // Each variable token is matched literally in texts, including the brackets and the
            // dollar sign.
            variablesList.Add(new Text.CoreTextVariable("[$DocumentLastEditDate]", ResourceHelper.GetString("strTextVarDocumentLastEditDate")));
            variablesList.Add(new Text.CoreTextVariable("[$DocumentLastEditUser]", ResourceHelper.GetString("strTextVarDocumentLastEditUser")));
            variablesList.Add(new Text.CoreTextVariable("[$ViewName]", ResourceHelper.GetString("strTextVarViewName")));
            variablesList.Add(new Text.CoreTextVariable("[$ViewScale]", ResourceHelper.GetString("strTextVarViewScale")));
        }

        private static void OnAppliedGridSettings(object sender, CyUpdateDialogEventArgs e)
        {
            radialGrid = new V2DGridRadial(V2DObjectBehaviorFlags.Snapable);
        }

        private static void OnAppliedCommonSettings(object sender, CyUpdateDialogEventArgs e)
        {
            CommonSettings csOld = sender as CommonSettings;
            if (csOld == null) return;

            // Both flags must be computed before CopyValuesFrom below. After the copy the cached
            // settings equal the applied ones and every comparison would read "unchanged".
            bool refreshAllViewsOnly = csOld.ShowGuides != commonSettings.ShowGuides;
            bool redrawBaseObjects = csOld.ShowLineWidth != commonSettings.ShowLineWidth;

            // Update settings
            commonSettings.CopyValuesFrom(csOld);

            // Nothing to do unless guide visibility or line-width display changed. Other common
            // settings only update the cached copy.
            if (refreshAllViewsOnly == false && redrawBaseObjects == false)
                return;

            foreach (Document doc in documents)
            {
                if (doc == null) continue;

                #region ShowLineWidth
                // A line-width change only invalidates every 2D view. The continue skips the guide
                // pass for this document, so when both settings change in one apply, only the
                // views are redrawn.
                if (redrawBaseObjects)
                {
                    // Simply redraw all viewportes
                    foreach (IView view in doc.Views)
                    {
                        ViewMap2D vm2d = view.ViewMap as ViewMap2D;
                        if (vm2d == null)
                            continue;
                        vm2d.UpdateView(ViewUpdateReason.InvalidateView, view.ViewMap);
                    }
                    continue;
                }
                #endregion
                #region ShowGuides
                // The viewmans are disabled so the remove/insert pairs below do not trigger an
                // update each. docLock is true only if this call did the disabling, and only then
                // are they enabled again in finally. This keeps a lock taken by an outer caller
                // intact.
                bool docLock = doc.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags);
                try
                {
                    // Remove then insert guide from/in viewman to have
                    // it invalidated for sure
                    foreach (BFoil foil in doc.DocumentGroup.BaseObjectList)
                    {
                        // Entries in the group list are checked for null and skipped, as are
                        // non-BaseObject entries below.
                        if (foil == null) continue;

                        foreach (IBaseObject obj in foil.BaseObjectList)
                        {
                            BaseObject bObj = obj as BaseObject;
                            if (bObj == null)
                                continue;

                            if (bObj is Guides.BGuide || bObj is Guides.BGuide3D)
                            {
                                // A guide is removed and inserted again so every viewman
                                // re-evaluates it under the new visibility setting. The order
                                // matters, because inserting without removing would leave a stale
                                // entry.
                                doc.ViewManRemove(bObj, false);
                                doc.ViewManInsert(bObj, false);
                            }
                        }
                    }
                }
                finally
                {
                    if (docLock)
                        doc.EnableAllViewMans(true);
                }
                #endregion
            }
        }

        private static void OnAppliedUnitSettings(object sender, CyUpdateDialogEventArgs e)
        {
            // The static unit format flags and precision are copied on every apply, even when the
            // length unit data below is unchanged.
            Unit.Flags = appSettings.Unit.Flags;
            Unit.Precision = appSettings.Unit.Precision;

            // Display length settings changed, update all unit parsers!!
            UnitSettings usNew = sender as UnitSettings;
            // Nothing is rebuilt when the sender is not UnitSettings or is the cached instance
            // itself. Comparison is by reference.
            if (usNew != null && usNew != unitSettings)
            {
                // Update settings first to update unit parsing
                unitSettings.CopyValuesFrom(usNew);

                // Go through all documents and update children!
                foreach (Document doc in documents)
                {
                    if (doc == null) continue;

                    // Same locking rule as for guides: only a lock taken here is released in
                    // finally, and it is released even if rebuilding throws.
                    bool docLock = doc.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags);
                    try
                    {
                        // Remove, update and insert child text from/to/in viewman
                        foreach (BFoil foil in doc.DocumentGroup.BaseObjectList)
                        {
                            if (foil == null) continue;

                            foreach (IBaseObject obj in foil.BaseObjectList)
                            {
                                BaseObject bObj = obj as BaseObject;
                                if (bObj == null)
                                    continue;

                                Text.BChildText bText = bObj as Text.BChildText;
                                if (bText != null)
                                {
                                    doc.ViewManRemove(bText, false);
                                    // A child text is taken out of the viewmans before RebuildText
                                    // and put back afterwards. This way its extents are re-indexed
                                    // from the rebuilt text under the new units rather than the
                                    // old ones.
                                    bText.RebuildText();
                                    doc.ViewManInsert(bText, false);
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (docLock)
                            doc.EnableAllViewMans(true);
                    }
                }
            }
        }
        #endregion
    }
}
