/*
 * Draws the cursor for a point tool. When the tool is a ToolNPoints with at least one point, it
 * rebuilds a single 3D line from the first point to the current point and lets the base cursor
 * draw it. It then draws an XOR crosshair at the current point in every case.
 */
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.Plugins.Terrain
{
    public class TerrainFormDrainCursor : Cursor
    {
        public TerrainFormDrainCursor(Tool Tool)
            :
            base(Tool)
        {
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            Point pt = viewMap.WCtoDC(point);

            ToolNPoints tool = Tool as ToolNPoints;
            if (tool != null && tool.Points.Count > 0)
            {
                // Clear 3D lines
                this.Lines3D.Clear();

                Lines3DAddLine(new Line3(tool.Points[0], point));

                base.Draw(graphics, viewMap, new Vector3()); 
            }

            using (GdiXorDrawing xorg = new GdiXorDrawing(graphics))
            {
                // Draw the two cross mark
                Point tmp2 = new Point(pt.X, pt.Y - 10);
                // Each crosshair arm reaches 10 device units either side of pt, and the same two
                // Point values are reused for the horizontal arm.
                Point tmp = new Point(pt.X, pt.Y + 10);
                xorg.DrawLine(tmp2, tmp);

                tmp2.X = pt.X - 10;
                tmp2.Y = pt.Y;
                tmp.X = pt.X + 10;
                tmp.Y = pt.Y;
                xorg.DrawLine(tmp2, tmp);
            }
        }
    }
}
