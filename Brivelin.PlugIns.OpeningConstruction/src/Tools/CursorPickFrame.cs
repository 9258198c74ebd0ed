/*
 * A cursor that, once the tool has a first point, marks each frame contour node other than the
 * start with a small X. It then draws a rubber line from the start point toward the mouse, kept
 * horizontal or vertical. Drawing uses XOR mode and happens only in the 2D construction view where
 * the tool started.
 */
using System.Drawing;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.OpeningConstruction.Tools {
public class CursorPickFrame : CursorStandard {
  /// <summary>
  /// These offsets of ±0.02 in view-manager coordinates are the ends of the two diagonals of each
  /// node's X mark.
  /// </summary>
  static readonly Vector2 o1 = new Vector2(-0.02, 0.02);
  static readonly Vector2 o2 = new Vector2(0.02, 0.02);
  static readonly Vector2 o3 = new Vector2(0.02, -0.02);
  static readonly Vector2 o4 = new Vector2(-0.02, -0.02);

  public CursorPickFrame(Tool tool) : base(tool, CursorType.Vertical) {}

  public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point) {
    if (graphics == null || viewMap == null || point == null) {
      return;
    }
    ParameterTool ptool = tool as ParameterTool;
    if (ptool == null || ptool.Count == 0 ) {
      return;
    }
    if (!ReferenceEquals(viewMap, tool.StartViewMap)) {
      return;
    }
    BViewConstruction viewFoil = viewMap.ViewFoil as BViewConstruction;
    if (viewFoil == null) {
      return;
    }
    using (Cursor.GdiXorDrawing xorGdi = new Cursor.GdiXorDrawing(graphics, lineWidth, lineColor)) {
      ViewMap2D viewMap2D = viewMap as ViewMap2D;
      if (viewMap2D == null) {
        return;
      }
      ViewMan2D viewMan = viewMap2D.ViewMan2D;
      if (viewMan == null) {
        return;
      }
      Vector2 startPoint = new Vector2(ptool.Points[0]);
      // Contour points and the start point are used directly as view-manager coordinates, with no
      // WCtoViewManC conversion.
      foreach (Vector2 nodePoint in viewFoil.Construction.Frame.Shape.Contour.Points) {
        if (nodePoint.NearEqual(startPoint)) {
          continue;
        }
        xorGdi.DrawLine(viewMap2D.ViewManCtoDC(nodePoint + o1), viewMap2D.ViewManCtoDC(nodePoint + o3));
        xorGdi.DrawLine(viewMap2D.ViewManCtoDC(nodePoint + o4), viewMap2D.ViewManCtoDC(nodePoint + o2));
      }
      Vector2 pt = new Vector2(point);
      Vector2 dP = pt - startPoint;
      // The line follows the dominant axis. A mouse offset of (3,1) keeps y and draws
      // horizontally, while (1,3) or a tie keeps x and draws vertically.
      if (Util.Abs(dP.x) > Util.Abs(dP.y)) {
        pt.y = startPoint.y;
      } else {
        pt.x = startPoint.x;
      }
      xorGdi.DrawLine(viewMap2D.ViewManCtoDC(startPoint), viewMap2D.ViewManCtoDC(pt));
    }
  } // Draw

  public override void Draw3D(IViewMapGeo viewMap, Vector3 point) {}
} // class CursorPickFrame
} // namespace Brivelin.PlugIns.OpeningConstruction.Tools
