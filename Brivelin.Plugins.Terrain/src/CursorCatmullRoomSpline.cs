/*
 * Previews a Catmull-Rom curve while a polygon tool is active. The placed points plus the cursor
 * position are padded with one mirrored ghost point at each end, and each span between them is
 * sampled at 16 steps. The samples go to the base cursor as an open polyline. A small screen-space
 * cross is then drawn at the cursor on every call, whether or not a preview was built.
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
    public class CursorCatmullRoomSpline : global::Brivelin.CyCore.Cursors.Cursor
    {
        public CursorCatmullRoomSpline(Tool Tool)
            : base(Tool)
        {
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // drawing 2D cross
            Point dcPos = viewMap.WCtoDC(point);

            // The preview is built only for a ToolPolygon with at least one placed point; any
            // other tool gets just the cross.
            ToolPolygon pTool = Tool as ToolPolygon;
            if (pTool != null && pTool.Poly.PointCount > 0)
            {
                // Cleared first so each redraw replaces the previous preview instead of adding to
                // it.
                Lines3D.Clear();

                // create an unclosed polygon with the catmull-rom interpolated points
                if (pTool.Poly.PointCount == 1)
                {
                    this.Lines3DAddLine(new Line3(pTool.Poly.Points[0], point));
                }
                else
                {
                    // Each ghost point mirrors its neighbour across the endpoint: with P0=(0,0,0)
                    // and P1=(2,0,0) the start ghost is (-2,0,0), and the end ghost mirrors the
                    // last placed point across the cursor.
                    Poly3 catPoly = new Poly3();
                    Poly3 normPoly = new Poly3();

                    // add extrapolation points for start and end
                    catPoly.Points.Add(
                        pTool.Poly.Points[0] + (pTool.Poly.Points[0] - pTool.Poly.Points[1]));
                    catPoly.Points.AddRange(pTool.Poly.Points);
                    catPoly.Points.Add(point);
                    catPoly.Points.Add(
                        point + (point - pTool.Poly.Points[pTool.Poly.Points.Count - 1]));

                    // catmull-rom interpoation
                    int steps = 16;
                    double stepSize = 1.0 / steps;
                    // catPoly holds n+3 points for n placed points, so i runs 1..n and each pass
                    // covers the span from catPoly[i] to catPoly[i+1] with its outer neighbours;
                    // for n=2 that is the spans P0-P1 and P1-cursor, giving 32 samples.
                    for (int i = 1; i < catPoly.PointCount - 2; i++)
                    {
                        Vector3 p0 = catPoly.Points[i - 1];
                        Vector3 p1 = catPoly.Points[i];
                        Vector3 p2 = catPoly.Points[i + 1];
                        Vector3 p3 = catPoly.Points[i + 2];
                        double t = 0.0;
                        // Within each span t takes the values 0, 1/16 … 15/16.
                        for (int j = 0; j < steps; j++)
                        {
                            Vector3 p = TerrainMath.CatmullRoomInterpolate(p0, p1, p2, p3, t);
                            normPoly.Points.Add(p);
                            t += stepSize;
                        }
                    }
                    this.Lines3DAddPoly(normPoly);
                }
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
    }
}
