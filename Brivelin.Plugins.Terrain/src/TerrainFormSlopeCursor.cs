/*
 * A cursor for a point-collecting tool that draws an XOR crosshair at the mouse and, once corners
 * exist, a preview on the ground plane (z = 0). With one corner it draws a rubber-band rectangle
 * from that corner to the mouse. With two corners it draws the fixed rectangle plus an arrow
 * spanning it, pointing toward whichever side the mouse lies beyond. The lines are rebuilt on
 * every draw and rendered through the base cursor.
 */
namespace Brivelin.Plugins.Terrain
{
    using Brivelin.CyMath;
    using Brivelin.CyCore;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyCore.Cursors;
    using System;
    using System.Drawing;

    public class TerrainFormSlopeCursor : Cursor
    {
        public TerrainFormSlopeCursor(Tool Tool) : base(Tool)
        {
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // The device position is taken up front because the crosshair at the end needs it in
            // every case.
            Point cursorPoint = viewMap.WCtoDC(point);
            ToolNPoints points = Tool as ToolNPoints;
            // The rectangle and arrow are drawn only when the tool is a ToolNPoints with at least
            // one point. Otherwise only the crosshair appears.
            if ((points != null) && (points.Points.Count > 0))
            {
                // The lines are cleared on every draw so segments from the previous mouse position
                // do not pile up.
                base.Lines3D.Clear();
                if (points.Points.Count == 1)
                {
                    Vector3 firstCorner = points.Points[0];
                    Vector3 secondCorner = point;
                    Lines3DAddLine(new Line3(firstCorner.x, firstCorner.y, 0.0, firstCorner.x, secondCorner.y, 0.0));
                    Lines3DAddLine(new Line3(firstCorner.x, secondCorner.y, 0.0, secondCorner.x, secondCorner.y, 0.0));
                    Lines3DAddLine(new Line3(secondCorner.x, secondCorner.y, 0.0, secondCorner.x, firstCorner.y, 0.0));
                    Lines3DAddLine(new Line3(secondCorner.x, firstCorner.y, 0.0, firstCorner.x, firstCorner.y, 0.0));
                }
                else if (points.Points.Count == 2)
                {
                    Vector3 firstCorner = points.Points[0];
                    Vector3 secondCorner = points.Points[1];
                    Lines3DAddLine(new Line3(firstCorner.x, firstCorner.y, 0.0, firstCorner.x, secondCorner.y, 0.0));
                    Lines3DAddLine(new Line3(firstCorner.x, secondCorner.y, 0.0, secondCorner.x, secondCorner.y, 0.0));
                    Lines3DAddLine(new Line3(secondCorner.x, secondCorner.y, 0.0, secondCorner.x, firstCorner.y, 0.0));
                    Lines3DAddLine(new Line3(secondCorner.x, firstCorner.y, 0.0, firstCorner.x, firstCorner.y, 0.0));
                    double left = Math.Min(firstCorner.x, points.Points[1].x);
                    double bottom = Math.Min(firstCorner.y, points.Points[1].y);
                    double width = Math.Abs(secondCorner.x - points.Points[0].x);
                    double height = Math.Abs(secondCorner.y - points.Points[0].y);
                    // The arrow starts from the rectangle's centre before its start and tip are
                    // moved to opposite edges.
                    Vector3 v = new Vector3(left + (width / 2.0), bottom + (height / 2.0), 0.0);
                    Vector3 arrowTip = new Vector3();
                    // The axis with the larger mouse offset from the centre picks the arrow
                    // direction. For example, a 10×4 rectangle at (0,0) has its centre at (5,2). A
                    // mouse at (12,3) gives 7 > 1, so the arrow runs horizontally from (0,2) to
                    // (10,2).
                    if (Math.Abs(v.x - point.x) > Math.Abs(v.y - point.y))
                    {
                        arrowTip.x = (point.x > v.x) ? (left + width) : left;
                        arrowTip.y = v.y;
                        v.x = (point.x > v.x) ? left : (left + width);
                    }
                    else
                    {
                        arrowTip.x = v.x;
                        arrowTip.y = (point.y > v.y) ? (bottom + height) : bottom;
                        v.y = (point.y > v.y) ? bottom : (bottom + height);
                    }
                    Line3 line = new Line3(v, arrowTip);
                    Lines3DAddLine(line);
                    Vector3 direction = line.GetDirection(true);
                    // Crossing the direction with unit Z gives a perpendicular in the XY plane.
                    // The head base lies 0.25 world units back from the tip and 0.25 to either
                    // side, and the third line closes it into a triangle.
                    Vector3 sideOffset = direction.CrossProduct(Vector3.unitZ) * 0.25;
                    Vector3 headRight = (line.p2 - (direction * 0.25)) + sideOffset;
                    Vector3 headLeft = (line.p2 - (direction * 0.25)) - sideOffset;
                    Lines3DAddLine(new Line3(arrowTip, headRight));
                    Lines3DAddLine(new Line3(arrowTip, headLeft));
                    Lines3DAddLine(new Line3(headRight, headLeft));
                }
                base.Draw(graphics, viewMap, new Vector3());
            }
            // The XOR crosshair is 20 pixels wide and tall, drawn in device coordinates so its
            // size does not change with zoom.
            using (Cursor.GdiXorDrawing drawing = new Cursor.GdiXorDrawing(graphics))
            {
                Point pt1 = new Point(cursorPoint.X, cursorPoint.Y - 10);
                Point pt2 = new Point(cursorPoint.X, cursorPoint.Y + 10);
                drawing.DrawLine(pt1, pt2);
                pt1.X = cursorPoint.X - 10;
                pt1.Y = cursorPoint.Y;
                pt2.X = cursorPoint.X + 10;
                pt2.Y = cursorPoint.Y;
                drawing.DrawLine(pt1, pt2);
            }
        }
    }
}
