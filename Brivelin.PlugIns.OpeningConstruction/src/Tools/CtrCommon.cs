/*
 * Holds a tool constraint that snaps points to raster grid positions and a cursor that previews a
 * parameter line. The constraint precomputes grid points from the first raster object in the view,
 * and each input point is then replaced by the nearest of them. The cursor XOR-draws the line
 * through the tool's first two points, shifted sideways to pass at the mouse's distance.
 */
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.OpeningConstruction.Tools {


public class ConstructionRasterToolConstraint : ToolConstraint {

  /// <summary>
  /// Filled once in the constructor; stays null when the view has no raster object, which disables
  /// snapping.
  /// </summary>
  readonly Vector3List _points;

  public ConstructionRasterToolConstraint(BViewConstruction viewFoil) {
    if (viewFoil == null) {
      throw new BaseArgumentNullException("viewFoil");
    }
    // The loop handles only the first raster object; if there is none no points are built
    // and snapping is off.
    foreach (IBaseObject bObj in viewFoil.BaseObjectList) {
      Objects.RasterObject rasterObj = bObj as Objects.RasterObject;
      if (rasterObj == null) {
        continue;
      }
      int nFieldsX = rasterObj.RasterReference.FieldsX.Count;
      int nFieldsY = rasterObj.RasterReference.FieldsY.Count;
      // The capacity matches the exact count: 1 origin, nX plus nY axis points and nX*nY interior
      // points. With 2 and 3 fields this is 1+2+3+6 = 12 = 3*4.
      _points = new Vector3List((nFieldsX + 1) * (nFieldsY + 1));
      //AXIS -----------------------------------------
      _points.Add(new Vector3(0.0, 0.0, 0.0));
      double xCoord = 0.0;
      double yCoord = 0.0;
      // Axis points are running sums of the field sizes; fields 1.0 and 0.5 give x = 1.0 and x =
      // 1.5.
      for (int i = 0; i < nFieldsX; i++) {
        xCoord += rasterObj.RasterReference.FieldsX[i];
        _points.Add(new Vector3(xCoord, 0.0, 0.0));
      }
      for (int i = 0; i < nFieldsY; i++) {
        yCoord += rasterObj.RasterReference.FieldsY[i];
        _points.Add(new Vector3(0.0, yCoord, 0.0));
      }
      //---------------------------------------------
      xCoord = 0.0;
      // Interior points cover every pairing of a cumulative X with a cumulative Y; yCoord restarts
      // at zero for each column.
      for (int i = 0; i < nFieldsX; i++) {
        xCoord += rasterObj.RasterReference.FieldsX[i];
        yCoord = 0.0;
        for (int j = 0; j < nFieldsY; j++) {
          yCoord += rasterObj.RasterReference.FieldsY[j];
          _points.Add(new Vector3(xCoord, yCoord, 0.0));
        }
      }
      break;
    }
  } // constructor

  public override bool ConstrainPoint(Tool tool, ref Vector3 point) {
    if (point != null && _points != null && _points.Count > 0) {
      Vector3 constrainedPoint = _points.GetNearestPoint(point);
      if (constrainedPoint != null) {
        // The caller's point is changed in place, and true reports that a snap happened.
        point.CopyValuesFrom(constrainedPoint);
        return true;
      }
    }
    return false;
  } // ConstrainPoint
} // class ConstructionRasterToolConstraint


/// <summary>
/// Places a parameter from a tool.
/// Parameters are drawn for naming purposes.
/// E.g. Depth of Window.
/// </summary>
public class CursorPlaceParameter : CursorStandard {
  public CursorPlaceParameter(Tool tool) : base(tool, CursorType.Vertical) {}

  public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point) {
    if (graphics == null || viewMap == null || point == null) {
      return;
    }
    ParameterTool ptool = tool as ParameterTool;
    if (ptool == null) {
      return;
    }
    if (ptool.Points.Count < 2) {
      return;
    }
    // The preview is drawn only in the view where the tool started.
    if(!ReferenceEquals(viewMap, tool.StartViewMap)) {
      return;
    }
    using (Cursor.GdiXorDrawing xorGdi = new Cursor.GdiXorDrawing(graphics, lineWidth, lineColor)) {
      ViewMap2D viewMap2D = viewMap as ViewMap2D;
      if(viewMap2D == null) {
        return;
      }
      ViewMan2D viewMan = viewMap2D.ViewMan2D;
      if(viewMan == null) {
        return;
      }
      Vector2 p1 = new Vector2(viewMan.WCtoViewManC(ptool.Points[0]));
      Vector2 p2 = new Vector2(viewMan.WCtoViewManC(ptool.Points[1]));
      // Needs at least two tool points; fewer return early above.
      Vector2 newPt = p2.SubtractNormalized(p1);
      Vector2 pt = new Vector2(viewMan.WCtoViewManC(point));
      Vector2 normal = newPt.Perpendiculared();
      normal.Normalize();
      // The p1–p2 line is moved along its unit normal by the mouse's distance from it, which gives
      // the offset preview.
      Line2 line = new Line2(p1, p2);
      double distance = line.GetDistanceTo(pt);
      line.Translate(normal * distance);
      xorGdi.DrawLine(viewMap2D.ViewManCtoDC(line.p1), viewMap2D.ViewManCtoDC(line.p2));
    }
  } // Draw

  public override void Draw3D(IViewMapGeo viewMap, Vector3 point) {}
} // class CursorPlaceParameter
} // namespace Brivelin.PlugIns.OpeningConstruction.Tools
