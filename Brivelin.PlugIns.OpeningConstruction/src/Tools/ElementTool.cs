/*
 * A two-point tool that places frame elements between two raster nodes on a construction view. The
 * constructor creates the element properties, pushes the raster snapping constraint and switches
 * the cursor to a pencil. After each completed pair, the start and current points are mapped to
 * raster nodes and copied into the frame's two nodes. An element object is then inserted with
 * drawing suspended, and the start point and count are reset so placing can go on.
 */
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.OpeningConstruction.Tools {

public partial class ElementTool : ToolTwoPoints {

   readonly Objects.ElementProperties _elementProperties;

  public ElementTool(Document doc, BViewConstruction viewFoil, int subType) :
    base(doc, viewFoil, ResourceHelper.GetString("strElementObject"), null, ExclusiveMode.HasToBeFirst) {

    if (viewFoil == null) {
      throw new BaseArgumentNullException("viewFoil");
    }
    // One properties instance serves every placement; its nodes are overwritten before each new
    // element object is built from it.
    _elementProperties = new Objects.ElementProperties(viewFoil.Construction, subType);
    ToolConstraintStack.Push(new ConstructionRasterToolConstraint(viewFoil));
    // A cursor created earlier is kept and only switched to the pencil type.
    if (cursor == null) {
      cursor = new CursorStandard(this, CursorStandard.CursorType.Pencil);
    } else {
      CursorStandard std = cursor as CursorStandard;
      if (std != null) {
        std.TypeOfCursor = CursorStandard.CursorType.Pencil;
      }
    }
  } // constructor

  public override BasePropertiesCollList Properties {
    get {
      BasePropertiesCollList props = new BasePropertiesCollList();
      props.Add(_elementProperties);
      return props;
    }
  } // Properties

  protected override Tool.Result TransferPoint(Vector3 point) {
    Tool.Result final = base.TransferPoint(point);
    if (final == Tool.Result.Successful) {
      AddResultElement();
      // Clearing the start point and the count makes the next click begin a new element.
      startPoint = null;
      count = 0;
    }
    // Always goes on, so the tool keeps placing elements.
    return Tool.Result.Continue;
  } // TransferPoint

  private void AddResultElement() {
    ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;
    if (viewMan == null || !viewMan.PrefersViewSpecific) {
      return;
    }
    BViewConstruction viewFoil = foil as BViewConstruction;
    if (viewFoil == null) {
      return;
    }
    // Only ElementFrame elements are placed; for any other element type the pair of clicks inserts
    // nothing.
    ElementFrame elementFrame = _elementProperties.Element as ElementFrame;
    if (elementFrame == null) {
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
    if (startPoint == null || currentPoint == null) {
      return;
    }

    //Create element and insert it
    RasterNode node1 = rasterObj.RasterReference.GetRasterNode(new Vector2(startPoint));
    RasterNode node2 = rasterObj.RasterReference.GetRasterNode(new Vector2(currentPoint));
    if (node1 == null || node2 == null) {
      return;
    }
    // Unlike the casement tool, the nodes keep their click order, and two equal nodes are not
    // rejected.
    elementFrame.Node1.CopyValuesFrom(node1);
    elementFrame.Node2.CopyValuesFrom(node2);
    Objects.ElementObject rect = new Objects.ElementObject(document, _elementProperties);
    // Drawing is turned back on in finally, and only when this call returned true, so a failed
    // insert still restores it.
    bool viewMansAreEnabled = document.DisableAllViewMans(ViewManEnableToggleFlags.Drawing);
    try {
      document.InsertExclusively(rect, currentViewMap, undoText);
    } finally {
      if (viewMansAreEnabled) {
        document.EnableAllViewMans(true);
      }
    }
  } // AddResultElement
} // class ElementTool
} // namespace Brivelin.PlugIns.OpeningConstruction.Tools
