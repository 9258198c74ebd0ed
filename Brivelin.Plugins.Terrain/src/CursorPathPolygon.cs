/*
 * Previews a path of fixed width while a polygon tool is active. The placed points plus the cursor
 * form a centre line, which TerrainMath.ExtrudePathToPolygon turns into an outline of PathWidth.
 * Both lines are passed to the base cursor, and then a screen-space cross is drawn at the cursor.
 */
using System.Collections.Generic;

using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
    public class CursorPathPolygon : global::Brivelin.CyCore.Cursors.Cursor
    {
        /// <summary>
        /// Holds the default width until the constructor argument replaces it; a change through
        /// PathWidth takes effect on the next Draw.
        /// </summary>
        private double pathWidth = 1.0;

        public CursorPathPolygon(Tool Tool, double pathWidth)
            : base(Tool)
        {
            this.pathWidth = pathWidth;
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // drawing 2D cross
            Point dcPos = viewMap.WCtoDC(point);

            ToolPolygon pTool = Tool as ToolPolygon;
            if (pTool != null && pTool.Poly.PointCount > 0)
            {
                Lines3D.Clear();

                // create the outline of the path with its width
                Poly3 normPoly = new Poly3();
                normPoly.Points.AddRange(pTool.Poly.Points);
                // The cursor position is appended as the last centre-line point, so even one
                // placed point gives a two-point path.
                normPoly.Points.Add(point);
                Poly3 polyExtruded = TerrainMath.ExtrudePathToPolygon(normPoly, this.PathWidth);
                Lines3DAddPoly(polyExtruded);
                Lines3DAddPoly(normPoly);

                base.Draw(graphics, viewMap, new Vector3());
            }
            using (Cursor.GdiXorDrawing g = new GdiXorDrawing(graphics))
            {
                Point ul = new Point(dcPos.X, dcPos.Y - 10);
                Point lr = new Point(dcPos.X, dcPos.Y + 10);
                g.DrawLine(ul, lr);
                ul.X = dcPos.X - 10;
                ul.Y = dcPos.Y;
                lr.X = dcPos.X + 10;
                lr.Y = dcPos.Y;
                g.DrawLine(ul, lr);
            }
        }
        public double PathWidth
        {
            get { return pathWidth; }
            set { pathWidth = value; }
        }
    }
}
