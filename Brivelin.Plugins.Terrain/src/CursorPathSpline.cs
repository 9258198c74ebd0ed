/*
 * Combines the spline and width previews: the placed points plus the cursor are smoothed into a
 * Catmull-Rom curve with 8 samples per span, and the sampled centre line is extruded to PathWidth
 * with TerrainMath.ExtrudePathToPolygon. With only one placed point, a straight line to the cursor
 * and its extruded outline are shown instead. Both line sets go to the base cursor, then a cross
 * is drawn at the cursor.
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
    public class CursorPathSpline : global::Brivelin.CyCore.Cursors.Cursor
    {
        private double pathWidth = 1.0;

        public CursorPathSpline(Tool Tool, double pathWidth)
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

                // create an unclosed polygon with the catmull-rom interpolated points
                if (pTool.Poly.PointCount == 1)
                {
                    // The ghost construction below reads Points[1], so a single placed point takes
                    // this straight-segment branch instead.
                    this.Lines3DAddLine(new Line3(pTool.Poly.Points[0], point));
                    Poly3 testPoly = new Poly3();
                    testPoly.Points.Add(pTool.Poly.Points[0]);
                    testPoly.Points.Add(point);
                    this.Lines3DAddPoly(TerrainMath.ExtrudePathToPolygon(testPoly, this.pathWidth));
                }
                else
                {
                    // The start ghost is Points[0] mirrored from Points[1], and the end ghost is
                    // the cursor mirrored from the last placed point; for example, a last point of
                    // (4,0,0) and a cursor at (6,0,0) give (8,0,0).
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
                    int steps = 8;
                    double stepSize = 1.0 / steps;
                    // For n placed points i runs 1..n, one span per pass; with 3 placed points
                    // that is 3 spans and 24 samples at t = 0, 0.125 … 0.875.
                    for (int i = 1; i < catPoly.PointCount - 2; i++)
                    {
                        Vector3 p0 = catPoly.Points[i - 1];
                        Vector3 p1 = catPoly.Points[i];
                        Vector3 p2 = catPoly.Points[i + 1];
                        Vector3 p3 = catPoly.Points[i + 2];
                        double t = 0.0;
                        for (int j = 0; j < steps; j++)
                        {
                            Vector3 p = TerrainMath.CatmullRoomInterpolate(p0, p1, p2, p3, t);
                            normPoly.Points.Add(p);
                            t += stepSize;
                        }
                    }
                    // The extrusion uses the smoothed samples, so the outline follows the curve
                    // rather than the raw clicks.
                    Poly3 polyExtruded = TerrainMath.ExtrudePathToPolygon(normPoly, this.PathWidth);
                    Lines3DAddPoly(polyExtruded);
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
        public double PathWidth
        {
            get { return pathWidth; }
            set { pathWidth = value; }
        }
    }
}
