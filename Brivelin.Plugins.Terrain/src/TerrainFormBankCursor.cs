/*
 * Draws a 20-pixel crosshair at the mouse position for a point-picking tool. Once the tool has at
 * least one point, it also draws a 3D rubber-band line from the first point to the cursor.
 */
using System.Drawing;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.Plugins.Terrain {
  public class TerrainFormBankCursor : CyCore.Cursors.Cursor {
    public TerrainFormBankCursor(Tool Tool)
      : base(Tool) {
    }

    public override void Draw(Graphics graphics, CyCore.IViewMapGeo viewMap, Vector3 point) {
      Point mousePos = viewMap.WCtoDC(point);
      ToolNPoints tool = Tool as ToolNPoints;
      if (tool != null && tool.Points.Count > 0) {
        // draw 3D line
        Lines3D.Clear();
        Lines3DAddLine(new Line3(tool.Points[0], point));
        // The base class renders the line set built above. It is passed a zero vector, not the
        // mouse point.
        base.Draw(graphics, viewMap, new Vector3());
      }
      // draw mouse cursor
      using (Cursor.GdiXorDrawing drawing = new Cursor.GdiXorDrawing(graphics)) {
        // Each arm reaches 10 device pixels from the mouse. For example, a mouse at (50,40) gives
        // a vertical line from (50,30) to (50,50), then a horizontal one from (40,40) to (60,40).
        Point begin = new Point(mousePos.X, mousePos.Y - 10); Point end = new Point(mousePos.X, mousePos.Y + 10);
        drawing.DrawLine(begin, end);
        begin.X = mousePos.X - 10; begin.Y = mousePos.Y;
        end.X = mousePos.X + 10; end.Y = mousePos.Y;
        drawing.DrawLine(begin, end);
      }
    }
  }
}
