using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;
using Brivelin.PlugIns.PlanComposition.Tools;
using PlanTools;
using PlanView;

namespace Brivelin.PlugIns.PlanComposition
{
  /// <summary>
  /// Plug-in that offers the tools to compose plans out of child views
  /// </summary>
  public class PlanComposition : IPlugIn, ILicenseComponent
  {
    #region "Fields"
    /// <summary>
    /// Identifier of the plug-in used for licensing
    /// </summary>
    private const string ApplicationIdentifier = "CACAD|PlanComposition";

    /// <summary>
    /// Number of trial days
    /// </summary>
    private const int TrialDays = 5;

    /// <summary>
    /// Images of the category and its tools
    /// </summary>
    private static readonly ImageList _imageList = new ImageList();

    private static int _planImageIndex;
    private static int _planToolImageIndex;
    private static int _planChild2DToolImageIndex;
    private static int _planChildSelectToolImageIndex;
    private static int _planChildDeleteToolImageIndex;

    private static readonly string _name = ResourceHelper.GetString("PlugInName");
    private static readonly string _description = ResourceHelper.GetString("PlugInDescription");
    private static readonly string _author = ResourceHelper.GetString("PlugInAuthor");
    private static readonly string _version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

    private static readonly Guid _planChild2DToolId = ResourceHelper.GetGuid("PlanChild2DTool");
    private static readonly Guid _planChildSelectToolId = ResourceHelper.GetGuid("PlanChildSelectTool");
    private static readonly Guid _planChildDeleteToolId = ResourceHelper.GetGuid("PlanChildDeleteTool");

    /// <summary>
    /// Category with all tools of the plug-in
    /// </summary>
    private CategoryToolsData _categoryTools;

    /// <summary>
    /// Path of the help file
    /// </summary>
    private string _helpFilePath;
    #endregion Fields

    #region "Constructors"
    /// <summary>
    /// Default-Constructor: loads the images of the plug-in
    /// </summary>
    public PlanComposition()
    {
      // The image list is static and shared by every instance, so it is cleared before reloading;
      // without the clear a second construction would append duplicate images and shift the stored
      // indices away from the ones registered with the host.
      _imageList.TransparentColor = Color.Magenta;
      _imageList.Images.Clear();
      _planImageIndex = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlan"), _imageList.TransparentColor);
      _planToolImageIndex = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlanTool"), _imageList.TransparentColor);
      _planChild2DToolImageIndex = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlanChild2DTool"), _imageList.TransparentColor);
      _planChildSelectToolImageIndex = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlanChildSelectTool"), _imageList.TransparentColor);
      _planChildDeleteToolImageIndex = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgPlanChildDeleteTool"), _imageList.TransparentColor);
    }
    #endregion Constructors

    #region "IPlugIn"
    /// <summary>
    /// Registers the category, the tools and the menu entry in the host
    /// </summary>
    /// <param name="plugInHost">Host of the plug-in</param>
    public void Initialize(IPlugInHost plugInHost)
    {
      // The plug-in only runs inside the host application with this fixed identifier; any other
      // host makes initialization fail before events are subscribed or tools are registered.
      if (!CyCore.Application.AppGuid.Equals(new Guid("{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}")))
      {
        throw new InvalidHostAppException();
      }

      // Subscriptions are made once per Initialize call; calling Initialize again would attach the
      // handlers a second time.
      plugInHost.ApplicationClosing += new ApplicationClosingEventHandler(OnApplicationClosing);
      CyCore.Application.DocManager.ActiveViewChanged += new ViewEventHandler(OnActiveViewChanged);

      _categoryTools = new CategoryToolsData(ResourceHelper.GetGuid("PlanComposition"));
      _categoryTools.CategoryPlugIn = this;
      _categoryTools.CategoryAndToolsImageList = _imageList;
      _categoryTools.CategoryImageIndex = _planImageIndex;
      _categoryTools.CategoryName = ResourceHelper.GetString("CategoryName");
      _categoryTools.CategoryToolTipText = _categoryTools.CategoryName;
      _categoryTools.CategoryTools = new ToolsDataList();
      _categoryTools.CategoryToolClickHandler += OnCategoryToolClick;

      var planTool = new ToolsData(ResourceHelper.GetGuid("PlanTool"));
      planTool.ToolName = ResourceHelper.GetString("strPlanTool");
      planTool.ToolType = ToolsData.TypeOfTool.CheckButton;
      planTool.ToolImageIndex = _planToolImageIndex;
      planTool.ToolTipText = planTool.ToolName;
      planTool.SubOrHowTools = new ToolsDataList();
      planTool.ToolClickHandler += OnPlanTool;
      _categoryTools.CategoryTools.Add(planTool);

      // The three child tools are registered with identifiers held in static fields, because the
      // enable and disable calls in UpdateToolStates and OnActivePlanChildChanged address them by
      // those same identifiers.
      var tool = new ToolsData(_planChild2DToolId);
      tool.ToolName = ResourceHelper.GetString("strPlanChild2DTool");
      tool.ToolType = ToolsData.TypeOfTool.CheckButton;
      tool.ToolImageIndex = _planChild2DToolImageIndex;
      tool.ToolTipText = tool.ToolName;
      tool.SubOrHowTools = new ToolsDataList();
      tool.ToolClickHandler += OnPlanChild2DTool;
      _categoryTools.CategoryTools.Add(tool);

      tool = new ToolsData(_planChildSelectToolId);
      tool.ToolName = ResourceHelper.GetString("strPlanChildSelectTool");
      tool.ToolType = ToolsData.TypeOfTool.CheckButton;
      tool.ToolImageIndex = _planChildSelectToolImageIndex;
      tool.ToolTipText = tool.ToolName;
      tool.SubOrHowTools = new ToolsDataList();
      tool.ToolClickHandler += OnPlanChildSelectTool;
      _categoryTools.CategoryTools.Add(tool);

      tool = new ToolsData(_planChildDeleteToolId);
      tool.ToolName = ResourceHelper.GetString("strPlanChildDeleteTool");
      // Delete acts at once on the current child instead of staying checked like the other tools,
      // so it is a plain button rather than a check button.
      tool.ToolType = ToolsData.TypeOfTool.Button;
      tool.ToolImageIndex = _planChildDeleteToolImageIndex;
      tool.ToolTipText = tool.ToolName;
      tool.SubOrHowTools = new ToolsDataList();
      tool.ToolClickHandler += OnPlanChildDeleteTool;
      _categoryTools.CategoryTools.Add(tool);

      plugInHost.CategoryAddTools(_categoryTools);

      // The help menu entry is added only when the host resolves a help file path; OnHelpMenu
      // therefore never runs with a null path.
      _helpFilePath = plugInHost.GetHelpFilePath(ResourceHelper.GetString("strHelpFile"));
      if (_helpFilePath != null)
      {
        var menuEntry = new PlugInMenuEntry(this, ResourceHelper.GetString("PlugInName"), MenuCategories.Help, SubMenuCategories.HelpPlugIns, new MenuEntryEventHandler(OnHelpMenu));
        plugInHost.MenuAddEntry(menuEntry);
      }

      // Both element types are registered with the application so that documents containing plans
      // and 2D plan children can be handled by the host.
      CyCore.Application.RegisterInternalBaseObjectType(typeof(BPlanChild2D), null);
      CyCore.Application.RegisterInternalBaseObjectType(typeof(BViewPlan), null);
    }

    /// <summary>
    /// Releases the plug-in
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Description of the plug-in
    /// </summary>
    public string Description
    {
      get { return _description; }
    }

    /// <summary>
    /// Author of the plug-in
    /// </summary>
    public string Author
    {
      get { return _author; }
    }

    /// <summary>
    /// Name of the plug-in
    /// </summary>
    public string Name
    {
      get { return _name; }
    }

    /// <summary>
    /// Version of the plug-in
    /// </summary>
    public string Version
    {
      get { return _version; }
    }
    #endregion IPlugIn

    #region "ILicenseComponent"
    /// <summary>
    /// Identifier of the plug-in used for licensing
    /// </summary>
    public string ApplicationID
    {
      get { return ApplicationIdentifier; }
    }

    /// <summary>
    /// The plug-in is always licensed
    /// </summary>
    public bool IsLicensed
    {
      get { return true; }
    }

    /// <summary>
    /// Remaining days of the trial
    /// </summary>
    public int TrialDaysLeft
    {
      get
      {
        // Access is initialized before every trial query because each property can be read on its
        // own without any earlier call having prepared the licensing API.
        SevLockApi.InitializeAccess(ApplicationIdentifier, TrialDays);
        // Example: with 5 trial days and 2 days used this returns 3; the value can go below zero
        // once more days than the trial length have been used.
        return TrialDays - SevLockApi.DaysUsed();
      }
    }

    /// <summary>
    /// Whether the trial has expired
    /// </summary>
    public bool TrialExpired
    {
      get
      {
        SevLockApi.InitializeAccess(ApplicationIdentifier, TrialDays);
        return SevLockApi.TrialExpired(TrialDays);
      }
    }

    /// <summary>
    /// Reads a license file
    /// </summary>
    /// <param name="path">Path of the license file</param>
    /// <returns>Result code of the license check</returns>
    public int ReadLicenseFile(string path)
    {
      // A missing file returns 9 without touching the licensing API.
      if (!System.IO.File.Exists(path))
      {
        return 9;
      }
      SevLockApi.InitializeAccess(ApplicationIdentifier, TrialDays);
      return SevLockApi.ReadKeyFile(path, 0);
    }
    #endregion ILicenseComponent

    #region "CreatePlanView"
    /// <summary>
    /// Creates a new plan view out of the given properties
    /// </summary>
    /// <param name="document">Document the view is created in</param>
    /// <param name="viewFoilProps">Properties of the plan and its sheet</param>
    /// <returns>The new view or null, if something went wrong</returns>
    public static IView CreatePlanView(CyCore.Document document, BasePropertiesCollList viewFoilProps)
    {
      IView view;
      try
      {
        //Pre-Test
        if (document == null) { throw new BaseArgumentNullException("document"); }
        if (viewFoilProps == null) { throw new BaseArgumentNullException("viewFoilProps"); }

        // The list must hold both a ViewPlanProperties and a ViewPlanSheetProperties entry; a
        // missing one is raised here and handled by the catch below, so the caller gets null
        // instead of an exception.
        var planProps = viewFoilProps.GetTypedObject(typeof(ViewPlanProperties)) as ViewPlanProperties;
        if (planProps == null) { throw new BaseArgumentException("No 'ViewPlanProperties' found in list.", "viewFoilProps"); }

        var sheetProps = viewFoilProps.GetTypedObject(typeof(ViewPlanSheetProperties)) as ViewPlanSheetProperties;
        if (sheetProps == null) { throw new BaseArgumentException("No 'ViewPlanSheetProperties' found in list.", "viewFoilProps"); }

        if (CyCore.Application.MDIParent == null) { throw new BaseNullReferenceException("Application.MDIParent"); }

        var viewManPlan = new ViewManPlan(document, Matrix4.identityMatrix);
        viewManPlan.Scale = planProps.Scale;
        // The view map is built later by the ViewMan through this callback, which also wires the
        // active-child event that drives the tool states.
        viewManPlan.ViewMapCreator = new ViewManPlan.ViewMapCreationCallback(CreateViewMapPlan);
        viewManPlan.FrozenStateChange = new ViewManPlan.FrozenStateChangeCallback(FrozenStateChanged);

        var viewPlan = new BViewPlan(null, document, planProps.ObjectName, new WorkingPlane(planProps.ObjectName), viewFoilProps);
        CyCore.Application.DocManager.NewCustomView(document, viewManPlan, viewPlan, ResourceHelper.LoadIcon("symPlanSmall", 16, 16));
        view = viewPlan.View;

        // Terrain and estate objects are excluded so they never appear on a plan sheet; the
        // exclusions must be added before InitializeVisibilities reads them.
        Visibility visibility = viewManPlan.ViewVisibilities;
        if (visibility != null)
        {
          visibility.ExcludedBaseObjectTypes.Add(typeof(BaseTerrain));
          visibility.ExcludedBaseObjectTypes.Add(typeof(BaseTerrainElement));
          visibility.ExcludedBaseObjectTypes.Add(typeof(BaseTerrainShaper));
          visibility.ExcludedBaseObjectTypes.Add(typeof(BEstate));
        }
        viewManPlan.InitializeVisibilities();
      }
      catch (Exception ex)
      {
        // Every failure, including the argument checks above, is logged and shown to the user, and
        // null is returned.
        Logging.Log(null, "CreatePlanView(Document, BasePropertiesCollList)", ex, LoggingType.Error);
        MessageBox.Show(ex.Message);
        view = null;
      }
      return view;
    }

    /// <summary>
    /// Creates a new plan view after asking the user for its properties
    /// </summary>
    /// <param name="document">Document the view is created in</param>
    /// <param name="viewName">Name of the view or null for a default name</param>
    /// <returns>The new view or null</returns>
    public static IView CreatePlanView(CyCore.Document document, string viewName)
    {
      return CreatePlanView(document, viewName, null);
    }

    /// <summary>
    /// Creates a new plan view after asking the user for its properties
    /// </summary>
    /// <param name="document">Document the view is created in</param>
    /// <param name="viewName">Name of the view or null for a default name</param>
    /// <param name="additionalProps">Further properties shown in the dialog or null</param>
    /// <returns>The new view or null</returns>
    public static IView CreatePlanView(CyCore.Document document, string viewName, BasePropertiesCollList additionalProps)
    {
      IView view = null;
      try
      {
        //Pre-Test
        if (document == null) { throw new BaseNullReferenceException("document"); }
        if (CyCore.Application.MDIParent == null) { throw new BaseNullReferenceException("Application.MDIParent"); }

        if (string.IsNullOrEmpty(viewName))
        {
          // The count starts at 1 and adds one per existing plan, so with two plans already in the
          // document the default name ends in 3; names can repeat if plans were deleted or
          // renamed.
          int planCount = 1;
          foreach (ViewMan viewMan in document.ViewManContainer)
          {
            var viewManPlan = viewMan as ViewManPlan;
            if (viewManPlan != null)
            {
              planCount++;
            }
          }
          viewName = ResourceHelper.GetString("strPlan");
          viewName = viewName + " " + planCount;
        }

        // The plan and sheet properties are always added first, so the dialog and the overload
        // that reads them always find both types.
        var props = new BasePropertiesCollList(null, 2);
        var planProps = new ViewPlanProperties();
        planProps.ObjectName = viewName;
        props.Add(planProps);

        var sheetProps = new ViewPlanSheetProperties();
        props.Add(sheetProps);
        if (additionalProps != null)
        {
          props.AddRange(additionalProps);
        }

        // Cancelling the dialog leaves the view null without creating anything.
        if (props.ShowDialog(CyCore.Application.MDIWindow) == DialogResult.OK)
        {
          view = CreatePlanView(document, props);
        }
      }
      catch (Exception ex)
      {
        Logging.Log(null, "CreatePlanView", ex.Message, LoggingType.Error);
      }
      return view;
    }
    #endregion CreatePlanView

    #region "CreatePlanChild"
    /// <summary>
    /// Creates a new 2D plan child inside of a plan view
    /// </summary>
    /// <param name="planView">Plan view the child is placed in</param>
    /// <param name="childViewMan">ViewMan of the child view</param>
    /// <param name="p1">Start point of the child's worldspace</param>
    /// <param name="p2">End point of the child's worldspace</param>
    /// <param name="viewPortMin">Start point of the viewport inside of the plan</param>
    /// <param name="viewPortMax">End point of the viewport inside of the plan</param>
    /// <param name="activeFoil">Active foil</param>
    /// <returns>The new plan child</returns>
    public static BPlanChild2D CreatePlanChild(IView planView, ViewMan2D childViewMan, Vector3 p1, Vector3 p2, Vector3 viewPortMin, Vector3 viewPortMax, BFoil activeFoil)
    {
      //Pre-Test
      if (planView == null) { throw new BaseArgumentNullException("planView"); }
      if (childViewMan == null) { throw new BaseArgumentNullException("childViewMan"); }
      // Vector3 is compared with null here, so the points are treated as references that may be
      // missing.
      if (p1 == null || p2 == null) { throw new BaseArgumentNullException("Child-Position not specified!"); }
      if (viewPortMin == null || viewPortMax == null) { throw new BaseArgumentNullException("Child-ViewPort not specified!"); }

      var planMap = planView.ViewMap as ViewMapPlan;
      if (planMap == null) { throw new BaseInvalidOperationException("View is no Plan-View"); }

      CyCore.Document document = planView.Document;
      if (document == null) { throw new BaseNullReferenceException("document"); }

      var planChild = new BPlanChild2D(document, childViewMan, planMap, p1, p2, viewPortMin, viewPortMax, activeFoil);
      // The child is inserted without undo, so creating it through this method cannot be undone by
      // the user.
      document.InsertExclusively(planChild, planMap, CyCore.Document.UndoMode.NoUndo);
      return planChild;
    }
    #endregion CreatePlanChild

    #region "Tool handlers"
    private static void OnCategoryToolClick(IView activeView, Guid toolId)
    {
      UpdateToolStates(activeView);
    }

    private void OnPlanTool(IView activeView, Guid toolId)
    {
      if (activeView == null) { throw new BaseArgumentNullException("activeView"); }

      try
      {
        CreatePlanView(activeView.Document, (string)null);
      }
      catch (Exception ex)
      {
        Logging.Log(this, "OnPlanTool", ex.Message, LoggingType.Error);
      }
      // Selection mode is restored even when creating the plan failed or was cancelled.
      CyCore.Application.MDIParent.SetSelectionMode(true);
    }

    private static void OnPlanChild2DTool(IView activeView, Guid toolId)
    {
      // Both child tools work only when the active view is a plan; in other views the click does
      // nothing.
      if (activeView != null && activeView.ViewMap is ViewMapPlan && activeView.Document != null)
      {
        Tool tool = new PlanChildRectangleTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPlanChild2DSingular"), true);
        activeView.Document.ToolStack.Push(tool, true);
      }
    }

    private static void OnPlanChildSelectTool(IView activeView, Guid toolId)
    {
      if (activeView != null && activeView.ViewMap is ViewMapPlan && activeView.Document != null)
      {
        var dialog = new SelectViewDialog();
        dialog.CurrentDocument = activeView.Document;
        if (dialog.ShowDialog(CyCore.Application.MDIWindow) == DialogResult.OK)
        {
          IViewMap selectedMap = dialog.SelectedViewMap;
          // A dialog confirmed without a selection is treated like a cancel.
          if (selectedMap == null) { return; }

          // A 2D view is placed by an existing-view tool, a 3D view needs a rectangle drawn first;
          // any other map type is ignored.
          var map2D = selectedMap as ViewMap2D;
          if (map2D != null)
          {
            Tool placeTool = new PlanChildPlaceTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPlanChild2DSingular"), map2D);
            activeView.Document.ToolStack.Push(placeTool, true);
            return;
          }

          var map3D = selectedMap as ViewMap3D;
          if (map3D != null)
          {
            Tool rectangleTool = new PlanChildRectangleTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPlanChild3DSingular"), false, selectedMap);
            activeView.Document.ToolStack.Push(rectangleTool, true);
          }
        }
      }
    }

    private static void OnPlanChildDeleteTool(IView activeView, Guid toolId)
    {
      if (activeView != null && activeView.Document != null)
      {
        // Delete works only while the active view is a plan child's own view; clicked from a plan
        // sheet it does nothing even though the button can be enabled there.
        var childMap = activeView.ViewMap as PlanChildViewMap;
        if (childMap != null)
        {
          BPlanChild planChild = childMap.PlanChild;
          if (planChild != null)
          {
            ViewMapPlan planMap = planChild.PlanView;
            if (planMap != null)
            {
              // The active child is cleared before removal so the plan does not keep pointing at a
              // deleted child; this also raises ActivePlanChildChanged, which updates the tool
              // states.
              planMap.ActivePlanChild = null;
            }
            // Opening and closing the entry around the removal groups it into one undo step with a
            // readable name.
            activeView.Document.DocUndoManager.OpenEntry(UndoManager.UndoType.Delete, ResourceHelper.GetString("strUndoPlanChildDelete"));
            activeView.Document.Remove(planChild, CyCore.Document.UndoMode.WithUndo);
            activeView.Document.DocUndoManager.CloseEntry();
          }
        }
      }
    }
    #endregion Tool handlers

    #region "Event handlers"
    private static void OnApplicationClosing(CancelEventArgs e)
    {
    }

    /// <summary>
    /// While a child is active, the tools that add children are disabled and only delete is
    /// enabled; with no active child it is the other way round.
    /// </summary>
    private static void OnActivePlanChildChanged(ViewMapPlan planMap, BPlanChild planChild)
    {
      bool hasPlanChild = planChild != null;
      CyCore.Application.MDIParent.CategoryEnableTool(_planChild2DToolId, !hasPlanChild);
      CyCore.Application.MDIParent.CategoryEnableTool(_planChildSelectToolId, !hasPlanChild);
      CyCore.Application.MDIParent.CategoryEnableTool(_planChildDeleteToolId, hasPlanChild);
    }

    private static void OnActiveViewChanged(ViewEventArgs e)
    {
      IView view = e != null ? e.View : null;
      UpdateToolStates(view);
    }

    /// <summary>
    /// Enables the tools that can be used in the given view
    /// </summary>
    /// <param name="view">Active view or null</param>
    private static void UpdateToolStates(IView view)
    {
      bool isPlan = false;
      bool canDelete = false;
      if (view != null)
      {
        var planMap = view.ViewMap as ViewMapPlan;
        var childMap = view.ViewMap as PlanChildViewMap;
        isPlan = planMap != null;
        // Delete is enabled either on a plan that has an active child or inside a child's own
        // view.
        canDelete = (planMap != null && planMap.ActivePlanChild != null) || childMap != null;
      }
      // A null view disables all three tools.
      CyCore.Application.MDIParent.CategoryEnableTool(_planChild2DToolId, isPlan);
      CyCore.Application.MDIParent.CategoryEnableTool(_planChildSelectToolId, isPlan);
      CyCore.Application.MDIParent.CategoryEnableTool(_planChildDeleteToolId, canDelete);
    }

    private void OnHelpMenu(IView view, string entry)
    {
      Help.ShowHelp(CyCore.Application.MDIForm, _helpFilePath, HelpNavigator.TableOfContents);
    }
    #endregion Event handlers

    #region "ViewMan callbacks"
    /// <summary>
    /// Creates the view map of a plan view
    /// </summary>
    /// <param name="view">View of the plan</param>
    /// <param name="viewMan">ViewMan of the plan</param>
    /// <returns>The new view map</returns>
    public static IViewMap CreateViewMapPlan(IView view, ViewMan viewMan)
    {
      //Pre-Test
      if (view == null) { throw new BaseArgumentNullException("view"); }
      if (viewMan == null) { throw new BaseArgumentNullException("viewMan"); }

      var viewManPlan = viewMan as ViewManPlan;
      if (viewManPlan == null) { throw new BaseInvalidOperationException("viewMan is not of the expected type!"); }

      var planMap = new ViewMapPlan(view, viewManPlan);
      planMap.ActivePlanChildChanged += new ViewMapPlan.ActivePlanChildChangedHandler(OnActivePlanChildChanged);
      return planMap;
    }

    /// <summary>
    /// Freezes or unfreezes the child views of a plan
    /// </summary>
    /// <param name="viewMan">ViewMan of the plan</param>
    /// <param name="toFrozen">True to freeze, false to unfreeze</param>
    public static void FrozenStateChanged(ViewMan viewMan, bool toFrozen)
    {
      //Pre-Test
      var viewManPlan = viewMan as ViewManPlan;
      // Only plan ViewMans are expected; the callback is set only on ViewManPlan instances in
      // CreatePlanView.
      if (viewManPlan == null) { throw new BaseInvalidOperationException("viewMan is not of the expected type!"); }
      var planMap = viewManPlan.ViewMap as ViewMapPlan;
      if (planMap == null) { throw new BaseInvalidOperationException("viewMap is not of the expected type!"); }

      // The plan's foil is assumed to be a group; its direct members are scanned and only plan
      // children with a ViewMan are frozen or unfrozen, so children nested deeper are not reached.
      foreach (IBaseObject viewObject in planMap.ViewFoil.BaseObjectList)
      {
        var planChild = viewObject as BPlanChild;
        if (planChild == null) { continue; }
        ViewMan childViewMan = planChild.ViewManChild;
        if (childViewMan == null) { continue; }

        if (toFrozen)
          childViewMan.Freeze();
        else
          childViewMan.UnFreeze();
      }
    }
    #endregion ViewMan callbacks
  }
}
