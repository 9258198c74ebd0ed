/*
 * Implements a tool base whose behaviour is driven by plug-in handlers and snap helpers. The
 * constructor copies an optional list of selectable types, and every snap helper uses that list as
 * a filter. Activation, deactivation, received data and a finish that was not aborted are each
 * passed on to a matching event after the base class has run; if no handler is attached, the event
 * is logged and nothing else happens. The snap helpers turn the current snap info, or the objects
 * under the cursor in a 2D view, into a bar element, an NC element, a plane or an offset point.
 * Parent, Step, the selection settings and CalledTool are stored for callers and are not read by
 * the tool logic here.
 */
using System;
using System.Text;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.RoofConsEx;

using DortaRo.Elements;
using DortaRo.Elements.BarElements;
using FenviVan.MelvaTix.Elements;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;

namespace DortaRo.Common.Tools
{
  public partial class CadToolNestable : Brivelin.CyCore.Tools.Tool
  {
    #region Variables+Definations

    private bool isCursor=true;
    private CadToolNestable parent;
    private int step;
    /// <summary>
    /// 1 means single selection (MultiSelect false), 0 means endless selection, and any other value
    /// counts as multi-selection.
    /// </summary>
    private int selectionCount;
    private bool shiftSelectionActive;

    /// <summary>
    /// Null means no type filter: the snap helpers then accept any matching element.
    /// </summary>
    private TypeList selTypeList;
    private Tool calledTool;
    #endregion

    public CadToolNestable(Document doc, BFoil foil, string undoText, Tool calledTool, Cursor cursor, TypeList SelObjTypeList) :
      base(doc, foil, undoText, cursor, Brivelin.CyCore.Tools.Tool.ExclusiveMode.exclusive)
    {
      this.calledTool = calledTool;
      // A new TypeList is built, so later changes to the caller's list do not change this tool's
      // filter; a null argument leaves the filter null.
      if (SelObjTypeList != null)
      {
        selTypeList = new TypeList();
        foreach (Type t in SelObjTypeList)
        {
          selTypeList.Add(t);
        }
      }
      // This is an assignment, not an OR, so it replaces any flags the base constructor set.
      flags = ToolFlags.disableStipple;
      restrictToWorkingPlane = false;
    }

    /// <summary>
    /// This constructor leaves selTypeList and calledTool null, so the snap helpers run unfiltered.
    /// </summary>
    public CadToolNestable(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
      : base(doc, foil, undoText, cursor, exclusiveMode)
    {
    }

    public void FireOnSelectedObject(Object sender, ToolEventSenderArgs args)
    {
      if (OnSelectedObject != null)
      {
        OnSelectedObject(sender, args);
      }
    }

    #region eventTrigger methods

    /// <summary>
    /// TriggerOnFinish and the three triggers below follow the same pattern: a missing plug-in
    /// handler is logged and skipped instead of throwing a NullReferenceException.
    /// </summary>
    private void TriggerOnFinish(object a, ToolEventSenderArgs b)
    {
      if (onFinish == null)
      {
        Logging.Log(this, ResourceHelper.GetString("TODO: howErrorNoPluginFunction"), LoggingType.my);
        return;
      }
      else
      {
        onFinish(a, b);
      }
    }

    private void TriggerOnActivate(object a, ToolEventSenderArgs b)
    {
      if (onActivate == null)
      {
        Logging.Log(this, ResourceHelper.GetString("TODO: howErrorNoPluginFunction"), LoggingType.my);
        return;
      }
      else
      {
        onActivate(a, b);
      }
    }

    private void TriggerOnDeactivate(object a, ToolEventSenderArgs b)
    {
      if (onDeactivate == null)
      {
        Logging.Log(this, ResourceHelper.GetString("TODO: howErrorNoPluginFunction"), LoggingType.my);
        return;
      }
      else
      {
        onDeactivate(a, b);
      }
    }

    private void TriggerOnDataReceived(object a, ToolEventSenderArgs b)
    {
      if (onDataReceived == null)
      {
        Logging.Log(this, ResourceHelper.GetString("TODO: howErrorNoPluginFunction"), LoggingType.my);
        return;
      }
      else
      {
        onDataReceived(a, b);
      }
    }

    #endregion

    #region Snapping Methods
    /// <summary>
    /// In a 3D view with snap data, the first snapped object whose root resolves to an
    /// IBarNcBaseElement is returned, provided its runtime type is found in SelTypeList or there is
    /// no filter. Otherwise the active 2D view is hit-tested at the point. Any exception is logged
    /// with its stack trace and null is returned.
    /// </summary>
    public FenviVan.MelvaTix.Elements.IBarNcBaseElement SnapBarComponents(Vector3 point)
    {
      try
      {
        SnapInfo snapInfo = this.snapInfo;
        if (snapInfo != null && snapInfo.Count > 0 && CurrentViewMap is ViewMap3D)
        {
          foreach (SnapData sd in snapInfo)
          {
            if (sd.SnapObject3D != null)
            {
              // The lookup uses the root's GUID, so a hit on a sub-part resolves to the object
              // that owns it.
              FenviVan.MelvaTix.Elements.IBarNcBaseElement bce = this.Document.FindBaseObjectByGuid(sd.SnapObject3D.Root.GUID) as FenviVan.MelvaTix.Elements.IBarNcBaseElement;
              if (bce != null)
              {
                if (SelTypeList == null)
                {
                  return bce;
                }
                else
                {
                  int i = SelTypeList.IndexOf(bce.GetType());
                  if (i >= 0)
                  {
                    return bce;
                  }
                }
              }
            }
          }
          return null;
        }
        else
        {
          // This branch reads the application's active view map, not CurrentViewMap.
          ViewMap2D viewMap2D = Brivelin.CyCore.Application.ActiveViewMap as ViewMap2D;
          if (viewMap2D == null)
          {
            return null;
          }
          else
          {
            ObjectDetectionArgs args = new ObjectDetectionArgs();
            if (this.SelTypeList == null)
            {
              // With no filter, null detection args are passed, and the hits are scanned below for
              // the first bar element.
              args = null;
            }
            else
            {
              foreach (System.Type t in this.SelTypeList)
              {
                args.IncludeTypes.Add(t);
              }
            }
            BaseObjectCollList objectsUnderCursor = viewMap2D.ObjectsUnderCursor(point, args);
            if (objectsUnderCursor != null)
            {
              if (args == null)
              {
                foreach (object objectUnderCursor in objectsUnderCursor)
                {
                  if (objectUnderCursor is FenviVan.MelvaTix.Elements.IBarNcBaseElement)
                  {
                    return objectUnderCursor as FenviVan.MelvaTix.Elements.IBarNcBaseElement;
                  }
                }
              }
              else
              {
                // With a filter, only the first hit is taken; the cast yields null if it is not a
                // bar element.
                return objectsUnderCursor[0] as FenviVan.MelvaTix.Elements.IBarNcBaseElement;
              }
            }
          }
          return null;
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.debug);
      }
      return null;
    }

    /// <summary>
    /// Follows the same flow as SnapBarComponents but returns INcElement. In 2D, a missing filter
    /// falls back to BarNcBaseElement hits instead of passing null args.
    /// </summary>
    public INcElement SnapNcEleComponents(Brivelin.CyMath.Vector3 point)
    {
      try
      {
        SnapInfo snapInfo = this.snapInfo;
        if (snapInfo != null && snapInfo.Count > 0 && CurrentViewMap is ViewMap3D)
        {
          foreach (SnapData sd in snapInfo)
          {
            if (sd.SnapObject3D != null)
            {
              INcElement bce = this.Document.FindBaseObjectByGuid(sd.SnapObject3D.Root.GUID) as global::DortaRo.Elements.INcElement;
              if (bce != null)
              {
                if (SelTypeList == null)
                {
                  return bce;
                }
                else
                {
                  int i = SelTypeList.IndexOf(bce.GetType());
                  if (i >= 0)
                  {
                    return bce;
                  }
                }
              }
            }
          }
          return null;
        }
        else
        {
          ViewMap2D viewMap2D = Brivelin.CyCore.Application.ActiveViewMap as ViewMap2D;
          if (viewMap2D == null)
          {
            return null;
          }
          else
          {
            ObjectDetectionArgs args = new ObjectDetectionArgs();
            if (this.SelTypeList == null)
            {
              args.IncludeTypes.Add(typeof(BarNcBaseElement));
            }
            else
            {
              foreach (System.Type t in this.SelTypeList)
              {
                args.IncludeTypes.Add(t);
              }
            }
            BaseObjectCollList objectsUnderCursor = viewMap2D.ObjectsUnderCursor(point, args);
            if (objectsUnderCursor != null)
            {
              return objectsUnderCursor[0] as global::DortaRo.Elements.INcElement;
            }
          }
          return null;
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.debug);
      }
      return null;
    }

    /// <summary>
    /// In a 2D view, the first snap line gives a plane that contains the line and the view ray
    /// through the cursor, and parentObj receives the line. In 3D, each snap entry is tried in
    /// turn: a snap plane wins, otherwise a 3D guide gives a vertical-style plane through its start
    /// point. The first entry that qualifies decides the result.
    /// </summary>
    public virtual Brivelin.CyMath.PlanePN SnapPlanePN(out object parentObj)
    {
      parentObj = null;
      try
      {
        SnapInfo snapInfo = this.snapInfo;
        if (snapInfo == null)
        {
          return null;
        }
        if (snapInfo.ViewMap is ViewMap2D)
        {
          foreach (SnapData sd in snapInfo)
          {
            if (sd.SnapLine != null)
            {
              // The cursor's world point is projected to device coordinates so that a view ray can
              // be cast through it.
              System.Drawing.Point point = base.CurrentViewMap.WCtoDC(currentPoint);
              Ray ray = (base.CurrentViewMap as ViewMapGeo).GetViewRay(point);
              ViewMan2D viewman = snapInfo.ViewMap.ViewMan as ViewMan2D;
              if (viewman == null)
              {
                return null;
              }
              Line3 l = new Line3(new Vector3(sd.SnapLine.p1), new Vector3(sd.SnapLine.p2));
              // The snap line is in view coordinates and is mapped to world coordinates before the
              // plane is built.
              Line3 line = viewman.ViewManCtoWC(l);
              Vector3 up = null;
              Vector3 v = Vector3.Normalize(line.p2 - line.p1);
              if (up == null)
              {
                // The normal is perpendicular to both the line and the view ray. For a line along
                // (1,0,0) viewed along (0,0,-1), the normal is (0,1,0).
                up = Vector3.CrossProduct(v, ray.direction);
              }
              parentObj = line;
              return new PlanePN(line.p1, up, sd);
            }
          }
          return null;
        }
        else
        {
          foreach (SnapData sd in snapInfo)
          {
            if (sd.SnapPlane != null)
            {
              Plane plane = sd.SnapPlane;
              // Normal and point are cloned, so the returned plane does not share vectors with the
              // snap data.
              Vector3 normal = plane.Normal.Clone() as Vector3;
              Vector3 pos = sd.SnapPointWC.Clone() as Vector3;
              if (sd.SnapObject3D != null)
              {
                parentObj = this.Document.FindBaseObjectByGuid(sd.SnapObject3D.Root.GUID) as BaseObject;
              }
              return new PlanePN(pos, normal, sd);
            }

            if (sd.SnapObject3D != null)
            {
              // Unlike the plane branch, this uses the snapped object's own GUID, not its root's
              // GUID.
              BGuide3D g3d = this.Document.FindBaseObjectByGuid(sd.SnapObject3D.GUID) as BGuide3D;
              if (g3d != null)
              {
                Vector3 direction = Vector3.Normalize(g3d.P2 - g3d.P1);
                Vector3 up = null;
                if (g3d.ReferencePlane != null)
                {
                  up = Vector3.CrossProduct(direction, g3d.ReferencePlane.Normal);
                }
                else
                {
                  // Without a reference plane, the normal is the direction turned 90° in XY.
                  // Direction (1,0,0) gives (0,1,0). A vertical guide (0,0,1) gives (0,0,0), which
                  // fails the length test, so null is returned and no later snap entry is tried.
                  up = new Vector3(-direction.y, direction.x, 0);
                  if (up.Length > 0.00001)
                  {
                    up.Normalize();
                  }
                  else
                  {
                    up = null;
                  }
                }
                if (up == null)
                {
                  return null;
                }
                parentObj = g3d;
                return new PlanePN(g3d.P1, up, sd);
              }
            }
          }
          return null;
        }

      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.debug);
        return null;
      }
    }

    /// <summary>
    /// An overridable hook with an empty default; IsPlaneExsisting below likewise answers false
    /// unless a subclass overrides it.
    /// </summary>
    public virtual void SubToolCanceled() { }
    public virtual bool IsPlaneExsisting(Brivelin.CyMath.Vector3 point)
    {
      return false;
    }
    /// <summary>
    /// Builds four triangles spanning a 4 × 0.5 rectangle (x from -2 to 2, z from -0.25 to 0.25, y
    /// = 0) and places them in a frame anchored where the point drops perpendicularly onto the
    /// line.
    /// </summary>
    protected Triangle3List CreateTrianglesFromLine(Brivelin.CyMath.Geo3D.Line3 l3, Brivelin.CyMath.PlanePN plane, Vector3 point)
    {
      Triangle3List triangles = new Triangle3List();
      Vector3 linep1 = l3.PerpendicularPoint(point);

      Vector3 orthDir = Vector3.Normalize(l3.p2 - l3.p1);
      // The frame's second axis is perpendicular to both the line and the plane normal, so the
      // rectangle's long side follows the line.
      Vector3 dir = Vector3.CrossProduct(orthDir, plane.Normal);

      Matrix4 Coordinates = new Matrix4();
      Coordinates.SetCoordinateSystem(linep1, orthDir, dir, plane.Normal);
      // The frame is pre-multiplied by RotationX(0.0, 1.0) before the triangles are transformed.
      Coordinates = Matrix4.RotationX(0.0, 1.0) * Coordinates;

      Triangle3 t1 = new Triangle3(new Vector3(-2, 0, -0.25), new Vector3(2, 0, -0.25), new Vector3(2, 0, 0.25));
      Triangle3 t2 = new Triangle3(new Vector3(2, 0, 0.25), new Vector3(-2, 0, 0.25), new Vector3(-2, 0, -0.25));
      Triangle3 t3 = new Triangle3(new Vector3(-2, 0, -0.25), new Vector3(2, 0, 0.25), new Vector3(-2, 0, 0.25));
      Triangle3 t4 = new Triangle3(new Vector3(-2, 0, 0.25), new Vector3(2, 0, -0.25), new Vector3(-2, 0, -0.25));

      t1.Transform(Coordinates);
      t2.Transform(Coordinates);
      t3.Transform(Coordinates);
      t4.Transform(Coordinates);

      triangles.Add(t1);
      triangles.Add(t2);
      triangles.Add(t3);
      triangles.Add(t4);
      return triangles;
    }

    /// <summary>
    /// Uses only the first snap plane in a 3D view. The view ray through the cursor is intersected
    /// with that plane, and the hit point is moved distanceInViewdirection along the normalized
    /// ray. For a hit at (0,0,0), a ray direction of (0,0,-2) and a distance of 0.5, the result is
    /// (0,0,-0.5). In every other case a copy of currentPoint is returned.
    /// </summary>
    protected Vector3 GetInterPoint(double distanceInViewdirection)
    {
      SnapInfo snapInfo = this.snapInfo;
      if ((snapInfo != null) && (snapInfo.ViewMap is ViewMap3D))
      {
        for (int i = 0; i < snapInfo.Count; i++)
        {
          if (snapInfo[i].SnapPlane != null)
          {
            Brivelin.CyMath.Plane plane = snapInfo[i].SnapPlane;
            Vector3 normal = plane.Normal.Clone() as Vector3;
            Vector3 snapPoint = snapInfo[i].SnapPointWC.Clone() as Vector3;
            PlanePN planepn = new PlanePN(snapPoint, normal);
            System.Drawing.Point dc = base.CurrentViewMap.WCtoDC(currentPoint);
            Ray viewRay = (base.CurrentViewMap as ViewMapGeo).GetViewRay(dc);
            // The ray is passed as two points, its origin and origin plus direction.
            Vector3 intersection = planepn.Intersection(viewRay.origin, viewRay.origin + viewRay.direction);
            if (intersection != null)
            {
              return (intersection + (Vector3.Normalize(viewRay.direction) * distanceInViewdirection));
            }
            return new Vector3(currentPoint);
          }
        }
      }
      return new Vector3(currentPoint);
    }
    #endregion

    #region events
    /// <summary>
    /// In Case the Drawing Cursor is Changed - e.g. cComponent Change
    /// </summary>
    public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
    {
      base.ModifyCursorOnReplace(viewMap);
      System.Diagnostics.Trace.WriteLine("ToolNestable.ModifyCursorOnReplace");
    }

    public delegate void OnFinishEventHandler(object sender, ToolEventSenderArgs args);
    public event OnFinishEventHandler onFinish;
    /**
     * is called when active toolprocessor gets a request to finish the current operation
     */
    public override Brivelin.CyCore.Tools.Tool.Result Finish(bool aborted)
    {
      // The base finish runs first; plug-in handlers hear only about finishes that were not
      // aborted.
      Brivelin.CyCore.Tools.Tool.Result result = base.Finish(aborted);
      if (!aborted)
      {
        ToolEventSenderArgs args = new ToolEventSenderArgs(null);
        TriggerOnFinish(this, args); // triggerOnFinish
      }
      return result;
    }

    public delegate void OnActivateEventHandler(object sender, ToolEventSenderArgs args);
    public event OnActivateEventHandler onActivate;
    /**
     * called before activating the tool
     */
    public override void OnActivate()
    {
      // The base activation completes before plug-ins are notified, and the same order holds for
      // deactivation and received data below.
      base.OnActivate();
      ToolEventSenderArgs Args = new ToolEventSenderArgs(null);
      TriggerOnActivate(this, Args); // triggerOnActivate
    }

    public delegate void OnDeactivateEventHandler(object sender, ToolEventSenderArgs args);
    public event OnDeactivateEventHandler onDeactivate;
    public override void OnDeactivate(Result result)
    {
      base.OnDeactivate(result);
      ToolEventSenderArgs Args = new ToolEventSenderArgs(null);
      TriggerOnDeactivate(this, Args); // triggerOnDeactivate
    }

    public delegate void OnDataReceivedEventHandler(object sender, ToolEventSenderArgs args);
    public event OnDataReceivedEventHandler onDataReceived;
    public override void OnDataReceived(Result result)
    {
      base.OnDataReceived(result);
      ToolEventSenderArgs Args = new ToolEventSenderArgs(null);
      TriggerOnDataReceived(this, Args); // triggerOnDataReceived
    }

    /// <summary>
    /// Overrides without calling the base method and reports no result.
    /// </summary>
    public override Brivelin.CyCore.Tools.Tool.Result OnMouseLeave(object sender, EventArgs e, IViewMapGeo viewMap)
    {
      return Tool.Result.unknown;
    }

    public override Tool.Result OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap, System.Windows.Forms.ContextMenu contextMenu)
    {
      // All views are redrawn for a cursor move before the base class handles the release.
      UpdateAllViews(ViewUpdateReason.cursorMoved);
      return base.OnMouseUp(sender, e, viewMap, contextMenu);
    }

    #endregion

    /// <summary>
    /// Hands this tool back as the resulting object and signals a tool change to the caller.
    /// </summary>
    protected Tool.Result LeaveObject()
    {
      base.ResultingObject = this;
      return Tool.Result.toolChanged;
    }

    #region Properties
    public bool IsCursor
    {
      get { return isCursor; }
      set { isCursor = value; }
    }

    public int SelectionCount
    {
      get { return selectionCount; }
      set { selectionCount = value; }
    }

    public bool ShiftSelectionActive
    {
      get { return shiftSelectionActive; }
      set { shiftSelectionActive = value; }
    }

    /// <summary>
    /// True for every count except exactly 1, so endless selection (0) also counts as multi-select.
    /// </summary>
    protected bool MultiSelect
    {
      get
      {
        if (SelectionCount == 1)
          return false;
        return true;
      }
    }

    internal bool EndlessSelection
    {
      get
      {
        if (SelectionCount == 0)
          return true;
        return false;
      }
    }

    public int Step
    {
      get { return step; }
      set { step = value; }
    }

    public CadToolNestable Parent
    {
      get { return parent; }
      set { parent = value; }
    }

    public event OnSelectedObjectEventHandler OnSelectedObject;
    public delegate void OnSelectedObjectEventHandler(object sender, ToolEventSenderArgs args);

    /// <summary>
    /// Read-only: the filter can be set only through the first constructor.
    /// </summary>
    protected Brivelin.CyCore.Collections.TypeList SelTypeList
    {
      get { return selTypeList; }
    }

    /// <summary>
    /// Reference to Tool which had been active before calling the actual Tool.
    /// Necessary for finishing correctly.
    /// </summary>
    public Tool CalledTool
    {
      get { return calledTool; }
      set { calledTool = value; }
    }
    #endregion

  }
}
