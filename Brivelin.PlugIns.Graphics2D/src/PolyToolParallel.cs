/*
 * Creates a polygon offset from one the user enters point by point, using clipped ToolPolygon
 * input. ModifyCursorOnReplace keeps a preview in parallelLine: the entered points plus the cursor
 * position, converted to the current 2D view and moved parallel by distance. When input completes,
 * whether by key, by Finish or by a point, createParallel rebuilds the polygon from the entered
 * points only. It closes the polygon if the last point repeats the first, offsets it, and inserts
 * a BasePoly in world coordinates. The points are then cleared and the tool stays active for the
 * next polygon. The distance defaults to the configured value, or 0.25.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

using Application = Brivelin.CyCore.Application;

#endregion

namespace Brivelin.PlugIns.Graphics2D
{
  public class PolyToolParallel : ToolPolygon
  {
    /// <summary>
    /// The application's stored properties for BasePoly, or a new closed-points set when none are
    /// found; they are applied to every created polygon.
    /// </summary>
    private readonly Filled2DProperties props = null;
    private const double DEF_DISTANCE = 0.25;
    private double distance = DEF_DISTANCE;
    /// <summary>
    /// Holds a polygon despite its name. It is shared by the preview and createParallel, but
    /// createParallel rebuilds it from the entered points, so the cursor position is never part of
    /// the created polygon.
    /// </summary>
    private Poly2 parallelLine = new Poly2();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="foil"></param>
    public PolyToolParallel(Document doc, BFoil foil) : base(doc, foil,
      ResourceHelper.GetString("strPoly"), null,
      ExclusiveMode.Undefined, 
      PolyType.Clipped)
    {
      restrictToWorkingPlane = false;

      props = (Filled2DProperties)Application.BaseProps.FindBaseProperties(
        typeof(Brivelin.CyCore.Graphics2D.BasePoly), 0);
      if (this.props == null)
      {
        props = new Filled2DProperties(typeof(BasePoly), 0, 
          Filled2DType.PointsClosed);
      }

      string categoryName = GlobalConfig.GetCategoryName(
        CyConfigCategoryType.Plugin, this);
      CyConfigCategory category = GlobalConfig.Categories[categoryName];
      if (category != null)
      {
        this.distance = category.GetValue<double>(
          "Distance", DEF_DISTANCE);
      }

      this.cursor = new CursorParallel(this);      
    }

    /// <summary>
    /// Properties that are used by the tool.
    /// </summary>
    public override BasePropertiesCollList Properties
    {
      get 
      {
        BasePropertiesCollList apl =
          new BasePropertiesCollList();

        apl.Add(this.props);

        return apl;
      }
    }

    public override Tool.Result OnKeyDown(Object sender,
      KeyEventArgs e, IViewMapGeo viewMap)
    {
      Tool.Result res = base.OnKeyDown(sender, e, viewMap);
      // Completion by key follows the same sequence as Finish and TransferPoint: create, drop the
      // options control, clear the points, and return Continue so input starts over.
      if (res == Tool.Result.Success)
      {
        this.createParallel();
        this.optionsControl = null;
        this.Poly.Points.Clear();
        return Tool.Result.Continue;
      }
      return res;
    }

    public override Tool.Result Finish(bool aborted)
    {
      Tool.Result res = base.Finish(aborted);
      // Only Success is turned into Continue; an aborted or other result passes through, which is
      // how the tool can actually end.
      if (res == Tool.Result.Success)
      {
        this.createParallel();
        this.optionsControl = null;
        this.Poly.Points.Clear();
        res = Tool.Result.Continue;
      }
      return res;
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      Tool.Result result = base.TransferPoint(point);
      if (result == Tool.Result.Success)
      {
        this.createParallel();
        this.optionsControl = null;
        this.Poly.Points.Clear();
        result = Tool.Result.Continue;
      }
      else if (this.Count == 1)
      {
        // The distance options appear after the first point and are removed again after each
        // polygon is created.
        this.optionsControl = new DistanceOptionsControl(this);
      }
      return result;
    }

    public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
    {
      if (viewMap != this.currentViewMap) { return; }
      ViewMan2D vm = viewMap.ViewMan as ViewMan2D;
      if (vm == null) { return; }
      // No preview is shown until at least one point has been entered.
      if (this.Poly.PointCount == 0) { return; }

      this.parallelLine = new Poly2(vm.WCtoViewManC(this.Poly));

      Vector2 cp = new Vector2(vm.WCtoViewManC(this.currentPoint));
      // The cursor position is appended only when it differs from the last entered point, so a
      // point just clicked is not doubled.
      if (!parallelLine.LastPoint.NearEqual(cp))
      {
        this.parallelLine.Points.Add(cp);
      }

      // Two coinciding points give no edge direction, so the preview stays without an offset.
      if (parallelLine.PointCount == 2
        && parallelLine.Points[0].NearEqual(parallelLine.Points[1]))
      {
        return;
      }
      this.parallelLine.MoveEdgesParallel(this.distance);
    }

    /// <summary>
    /// Gets or sets the distance for parallel creation
    /// </summary>
    public double Distance
    {
      get { return distance; }
      set
      {
        if (!Util.NearEqual(distance, value))
        {
          distance = value;
          this.UpdateAllViews(ViewUpdateReason.ToolOptionsChanged);
        }
      }
    }

    /// <summary>
    /// Gets a value indicating the line that results from the 
    /// constructed parallel object.
    /// </summary>
    public Poly2 ParallelPoly { get { return this.parallelLine; } }

    private void createParallel()
    {
      this.UpdateAllViews(ViewUpdateReason.ToolChanged);

      ViewMan2D vm = this.startViewMap.ViewMan as ViewMan2D;
      if (vm == null) { return; }

      this.parallelLine = new Poly2(vm.WCtoViewManC(this.Poly));
      // Open points A, B, C, A become the closed polygon A, B, C, so the closing edge is not
      // offset as a zero-length edge. With only A, A nothing changes, because more than two points
      // are required.
      if (!this.parallelLine.Closed && this.parallelLine.Points.Count > 2
        && this.parallelLine.FirstPoint.NearEqual(this.parallelLine.LastPoint))
      { 
        this.parallelLine.Closed = true; 
        this.parallelLine.Points.RemoveAt(this.parallelLine.PointCount - 1); 
      }

      // The offset is applied in the start view's coordinates, after closing, so a closed outline
      // is offset as a ring.
      this.parallelLine.MoveEdgesParallel(this.distance);

      Poly3 poly = vm.ViewManCtoWC(this.parallelLine);

      BasePoly bo = new Brivelin.CyCore.Graphics2D.BasePoly(document,
        vm.PrefersViewSpecific, poly, props, false, true);
      // A view-specific polygon goes only into the start view; any other polygon goes into the
      // tool's foil under the tool's undo text.
      if (bo.IsViewSpecific)
      {
        document.InsertExclusively(bo, this.startViewMap,
          this.undoText);
      }
      else
      {
        document.Insert(bo, foil, this.undoText);
      }
    }
  }
}
