/*
 * Creates one line parallel to a line the user marks with two points, offset by a configurable
 * distance. While the second point is pending, ModifyCursorOnReplace rebuilds parallelLine in the
 * current 2D view's coordinates from the start point and the cursor position. When the two-point
 * input completes, createParallel maps that stored line back to world coordinates and inserts a
 * BaseLine. The tool then resets its point count and stays active for the next line. The distance
 * is read from the plugin configuration category, defaulting to 0.25.
 */
#region Using Directives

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
  public class LineToolParallel : ToolTwoPoints
  {
    /// <summary>
    /// The application's stored properties for BaseLine, or a new set when none are found;
    /// Properties returns them and every created line uses them.
    /// </summary>
    private readonly Line2DProperties props = null;
    private const double DEF_DISTANCE = 0.25;
    private double distance = DEF_DISTANCE;
    /// <summary>
    /// The offset line in view-manager coordinates, written on cursor updates and read by
    /// createParallel, so the inserted line is the last one previewed.
    /// </summary>
    private Line2 parallelLine = new Line2();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="foil"></param>
    public LineToolParallel(Document doc, BFoil foil) : 
      base(doc, foil, ResourceHelper.GetString("strLine"), null,
      ExclusiveMode.Undefined)
    {
      restrictToWorkingPlane = false;
      props = (Line2DProperties)Application.BaseProps.FindBaseProperties(
        typeof(Brivelin.CyCore.Graphics2D.BaseLine), 0);
      if (this.props == null)
      {
        props = new Line2DProperties(typeof(Brivelin.CyCore.Graphics2D.BaseLine), 
          0);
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
    protected override Tool.Result TransferPoint(Vector3 point)
    {
      // This method returns Continue on every path, so point input never ends the tool. After a
      // completed line the count is reset to 0, and the next click starts a new line.
      Tool.Result result = base.TransferPoint(point);
      if (result == Tool.Result.Success)
      {
        createParallel();
        this.optionsControl = null;
        this.count = 0;
      }
      else if (this.count == 1)
      {
        // The distance options appear once the first point is set and are removed again after the
        // line is created.
        this.optionsControl = new DistanceOptionsControl(this);
      }
      return Tool.Result.Continue;
    }

    public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
    {
      // Only the view currently under the cursor updates the preview, and only if it is a 2D view.
      if (viewMap != this.currentViewMap) { return; }
      ViewMan2D vm = viewMap.ViewMan as ViewMan2D;
      if (vm == null) { return; }

      // A preview exists only between the first and second points.
      if (this.count != 1 || this.startPoint == null) { return; }
      Vector2 line_p1 = new Vector2(vm.WCtoViewManC(this.startPoint));
      Vector2 line_p2 = new Vector2(vm.WCtoViewManC(this.currentPoint));

      Line2 l0 = new Line2(line_p1, line_p2);

      // Two coinciding points give no direction to offset along, so the preview becomes the
      // degenerate line itself.
      if (l0.p1.NearEqual(l0.p2))
      {
        this.parallelLine.CopyValuesFrom(l0);
        return;
      }
      this.parallelLine = l0.CreateParallel(this.distance);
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

    /// <summary>
    /// Gets or sets the distance for parallel creation
    /// </summary>
    public double Distance
    {
      get { return distance; }
      set
      {
        // Changes within NearEqual's tolerance are ignored; a real change updates all views with
        // ToolOptionsChanged.
        if (!Util.NearEqual(distance, value))
        {
          distance = value;
          UpdateAllViews(ViewUpdateReason.ToolOptionsChanged);
        }
      }
    }

    /// <summary>
    /// Gets a value indicating the line that results from the 
    /// constructed parallel object.
    /// </summary>
    public Line2 ParallelLine { get { return this.parallelLine; } }

    private void createParallel()
    {
      this.UpdateAllViews(ViewUpdateReason.ToolChanged);

      ViewMan2D vm = this.startViewMap.ViewMan as ViewMan2D;
      if (vm == null) { return; }

      // The previewed line is converted back to world coordinates through the start view's
      // manager.
      Line3 line3 = vm.ViewManCtoWC(this.parallelLine);

      Brivelin.CyCore.Graphics2D.BaseLine bo = new Brivelin.CyCore.Graphics2D.BaseLine(document,
        vm.PrefersViewSpecific, line3.p1, line3.p2, props, true);

      // A view-specific line goes only into the start view; any other line goes into the tool's
      // foil. Both are recorded under the tool's undo text.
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
