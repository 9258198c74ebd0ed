/*
 * Draws the cursor for a polygon tool as a rubber-band outline made of the points collected so far
 * plus the current cursor point. In 2D the outline goes into the base overlay lines, and a
 * 20-pixel XOR cross marks the cursor. In 3D the same outline is drawn as a polygon turned toward
 * the camera. The show3D constructor flag either creates the default 3D cursor or clears the draw
 * flags, and cleared flags make Draw3D stop right after clearing its geometry.
 */
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    public class CursorPolygon : Cursor
    {
        public CursorPolygon(Tool tool)
            : this(tool, false)
        { }
        public CursorPolygon(Tool tool, bool show3D)
            : base(tool)
        {
            if (show3D)
            {
                CreateDefaultCursor3D();
            }
            else
            {
                drawFlags = CursorDrawingFlags.None;
            }
        }
        
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            Point PtDC = viewMap.WCtoDC(point);
            ToolPolygon tp = Tool as ToolPolygon;
            if (tp != null && tp.Poly.PointCount > 0)
            {
                Lines3D.Clear();
                // The cursor point is appended to a new Poly3 built from the tool's polygon, not
                // to the tool's polygon itself.
                Poly3 poly = new Poly3(tp.Poly);
                poly.Points.Add(point);
                Lines3DAddPoly(poly);
                base.Draw(graphics, viewMap, new Vector3());
            }
            // Cross arms reach 10 pixels on each side of the point WCtoDC gave for the cursor,
            // making a 20×20 pixel cross.
            using (GdiXorDrawing gxd = new GdiXorDrawing(graphics, lineWidth, lineColor))
            {
                Point a, b;
                a = new Point(PtDC.X, PtDC.Y - 10);
                b = new Point(PtDC.X, PtDC.Y + 10);
                gxd.DrawLine(a, b);
                a.X = PtDC.X - 10;
                a.Y = PtDC.Y;
                b.X = PtDC.X + 10;
                b.Y = PtDC.Y;
                gxd.DrawLine(a, b);
            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            ViewMap3D vm3d = viewMap as ViewMap3D;
            if (vm3d == null)
            {
                return;
            }
            if (visuObject == null)
            {
                return;
            }

            visuObject.Lines3D.Clear();
            // Geometry is cleared before the flag check, so a cursor without DrawCursor3D keeps
            // nothing from earlier calls.
            visuFaces.ClearGeometry();
            if (FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D) == false)
            {
                return;
            }
            DrawCrosswire3D(point, null);
            ToolPolygon tp = tool as ToolPolygon;
            if (tp != null && tp.Poly.PointCount > 0)
            {
                Poly3 poly = (Poly3)tp.Poly.Clone();
                poly.Points.Add(point);
                Vector3 normal = null;
                // A plane needs at least three points. With fewer points, or when GetPolygonPlane
                // returns null, the polygon falls back to +Z as its normal.
                if (poly.PointCount >= 3)
                {
                    Plane p = poly.GetPolygonPlane();
                    if (p != null)
                    {
                        normal = p.Normal;
                        // A positive dot product with the camera direction means the normal points
                        // away from the viewer, so it is inverted. For example, camera direction
                        // (0,0,-1) and normal (0,0,1) give -1, so the normal is kept.
                        if (vm3d.Camera.Direction.DotProduct(normal) > 0.0)
                        {
                            normal.Invert();
                        }
                    }
                }
                DrawPolygon3D(poly, normal != null ? normal : Vector3.unitZ, (Color4)null);
            }
            vm3d.AddVisuObject(visuObject);
        }
    }
}
