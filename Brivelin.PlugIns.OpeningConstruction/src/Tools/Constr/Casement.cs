/*
 * A rectangle tool that places casement objects on a 2D construction view. The constructor builds
 * the casement properties from the view's construction and pushes a constraint that snaps input to
 * raster nodes. Each finished rectangle has its two corners mapped to raster nodes and ordered
 * into bottom-left and top-right. A casement is then inserted with view drawing suspended, and the
 * points are cleared so the next rectangle starts fresh.
 */
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using System;

namespace Brivelin.PlugIns.OpeningConstruction.Tools.Constr {
internal class Casement : ToolRectangle {

  private readonly Objects.CasementProperties _casementProperties;

  public Casement(Document doc, BViewConstruction viewFoil, int subType) :
    base(doc, viewFoil, ResourceHelper.GetString("strCasementObject"), null, ExclusiveMode.HasToBeFirst, 2, RectType.Repetitions) {
    if (viewFoil == null) {
      throw new BaseArgumentNullException("viewFoil");
    }
    // One properties instance serves every placement; its two corner nodes are overwritten before
    // each new casement is built from it.
    _casementProperties = new Objects.CasementProperties(viewFoil.Construction, subType);
    ToolConstraintStack.Push(new ConstructionRasterToolConstraint(viewFoil));
    CreateDefaultCursor(false);
  } // constructor

  public override BasePropertiesCollList Properties {
    get {
      BasePropertiesCollList props = new BasePropertiesCollList();
      props.Add(_casementProperties);
      return props;
    }
  } // Properties

  protected override Tool.Result TransferPoint(Vector3 point) {
    Tool.Result final = base.TransferPoint(point);
    if (final == Tool.Result.Successful) {
      AddResultCasement();
      // Resetting the points and the count makes the next click begin a new rectangle instead of
      // extending the finished one.
      Points.Clear();
      Count = 0;
    }
    // Always goes on, so the tool stays active for repeated placements.
    return Tool.Result.Continue;
  } // TransferPoint

  private void AddResultCasement() {
    // Casements are placed only in 2D views that prefer view-specific content; elsewhere the
    // rectangle is cleared without inserting anything.
    ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;
    if (viewMan == null || !viewMan.PrefersViewSpecific) {
      return;
    }
    BViewConstruction viewFoil = foil as BViewConstruction;
    if (viewFoil == null) {
      return;
    }

    //It has to be ensured that the only raster object in the construction doc, is the one of the current view
    Objects.RasterObject rasterObj = null;
    foreach (IBaseObject bObj in viewFoil.BaseObjectList) {
      rasterObj = bObj as Objects.RasterObject;
      if (rasterObj != null) {
        break;
      }
    }
    if (rasterObj == null) {
      return;
    }

    //It has to be the correct number of points
    if (Points.Count < 2) {
      return;
    }

    //Create casement and insert it
    RasterNode node1 = rasterObj.RasterReference.GetRasterNode(new Vector2(Points[0]));
    RasterNode node2 = rasterObj.RasterReference.GetRasterNode(new Vector2(Points[1]));
    if (node1 == null || node2 == null) {
      return;
    }
    // Min and Max make the click order irrelevant: nodes (3,1) and (1,4) give p1 (1,1) and p2
    // (3,4).
    RasterNode p1 = new RasterNode(rasterObj.RasterReference, Util.Min(node1.NodeX, node2.NodeX), Util.Min(node1.NodeY, node2.NodeY));
    RasterNode p2 = new RasterNode(rasterObj.RasterReference, Util.Max(node1.NodeX, node2.NodeX), Util.Max(node1.NodeY, node2.NodeY));
    // A rectangle with zero width or zero height in raster nodes is dropped.
    if (p1.NodeX == p2.NodeX || p1.NodeY == p2.NodeY) {
      return;
    }
    _casementProperties.Casement.NodeLeftBottom.CopyValuesFrom(p1);
    _casementProperties.Casement.NodeRightTop.CopyValuesFrom(p2);
    Objects.CasementObject casement = new Objects.CasementObject(document, _casementProperties);
    // Drawing is turned back on in finally, and only when this call returned true, so a failed
    // insert still restores it.
    bool viewMansAreEnabled = document.DisableAllViewMans(ViewManEnableToggleFlags.Drawing);
    try {
      document.InsertExclusively(casement, currentViewMap, undoText);
    } finally {
      if(viewMansAreEnabled) {
        document.EnableAllViewMans(true);
      }
    }
  } // AddResultCasement
} // class Casement
} // namespace Brivelin.PlugIns.OpeningConstruction.Tools.Constr
