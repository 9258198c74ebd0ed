/*
 * Draws the cursor for a rectangle tool and previews either a two-corner rectangle or a
 * three-point rectangle built on a base edge. Draw works only in 2D views: it fills the base
 * overlay lines with the preview, lets the base draw them, then adds a 20-pixel XOR cross at the
 * cursor. Draw3D adds a 3D crosswire and rectangle when DrawCursor3D is set. Both methods take the
 * rectangle's normal from a plane constraint on top of the tool's constraint stack when there is
 * one. CursorRectZoom reuses the 2D part.
 */
using System;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    public class CursorRectangle : Cursor
    {
        public CursorRectangle(Tool tool)
            : this(tool, false)
        { }
        public CursorRectangle(Tool tool, bool show3D)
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
            ViewMap2D vm2d = viewMap as ViewMap2D;
            if (vm2d == null)
            {
                return;
            }
            Point PtDC = viewMap.WCtoDC(point);

            // Lines are cleared before the point check, so a tool with no points yet shows only
            // the cross.
            Lines3DClear();
            ToolRectangle tp = Tool as ToolRectangle;
            if (tp != null && tp.Count > 0)
            {
                Vector3 normal = null;
                // Only the top of the constraint stack is checked. A non-plane constraint there
                // leaves normal null even if a plane constraint lies deeper in the stack.
                if (tool.ToolConstraintStack.IsEmpty == false)
                {
                    ToolConstraintPlane pcp = tool.ToolConstraintStack.Peek() as ToolConstraintPlane;
                    if (pcp != null)
                    {
                        normal = pcp.Plane.Normal;
                    }
                }

                switch (tp.Type)
                {
                    case ToolRectangle.RectType.TwoPoints:
                        {
                            Poly3 poly3;
                            // With a plane constraint, the rectangle is built from the first point
                            // and the cursor on that plane's normal.
                            if (normal != null)
                            {
                                poly3 = Poly3.CreateShapeRectangular(new Vector3(tp.Points[0]), new Vector3(point), normal);
                            }
                            else
                            {
                                // Without a plane constraint, the two opposite corners go through
                                // VD, the other two corners mix their coordinates, and Ve converts
                                // all four back. p1 is added again at the end to close the
                                // outline. For example, VD values (0,0) and (4,3) give corners
                                // (0,0), (4,0), (4,3), (0,3), (0,0).
                                poly3 = new Poly3();
                                Vector2 p1D = vm2d.VD(tp.Points[0]);
                                Vector2 p2D = vm2d.VD(point);
                                Vector2 p3D = new Vector2(p2D.x, p1D.y);
                                Vector2 p4D = new Vector2(p1D.x, p2D.y);
                                Vector3 p1 = vm2d.Ve(p1D);
                                Vector3 p2 = vm2d.Ve(p3D);
                                Vector3 p3 = vm2d.Ve(p2D);
                                Vector3 p4 = vm2d.Ve(p4D);
                                poly3.Points.Add(p1);
                                poly3.Points.Add(p2);
                                poly3.Points.Add(p3);
                                poly3.Points.Add(p4);
                                poly3.Points.Add(p1);
                            }
                            Lines3DAddPoly(poly3);
                        }
                        break;
                    case ToolRectangle.RectType.ThreePoints:
                        // Three-point mode shows only the base edge while the second point is
                        // pending, then the full rectangle. Any other count adds no lines.
                        switch (tp.Count)
                        {
                            case 1:
                                {
                                    Line3 l = new Line3(tp.StartPoint, point);
                                    Lines3DAddLine(l);
                                }
                                break;
                            case 2:
                                {
                                    Line3 lBase = new Line3(tp.Points[0], tp.Points[1]);
                                    // The offset from h to the cursor is added to both base points
                                    // to form the far side. For example, base (0,0,0)–(4,0,0),
                                    // cursor (2,3,0) and h = (2,0,0) give dir = (0,3,0), p3 =
                                    // (4,3,0) and p4 = (0,3,0).
                                    Vector3 h = lBase.PerpendicularPoint(point);
                                    Vector3 dir = point - h;
                                    Vector3 p3 = tp.Points[1] + dir;
                                    Vector3 p4 = tp.Points[0] + dir;

                                    Line3 l1 = new Line3(tp.Points[0], tp.Points[1]);
                                    Line3 l2 = new Line3(tp.Points[1], p3);
                                    Line3 l3 = new Line3(p3, p4);
                                    Line3 l4 = new Line3(p4, tp.Points[0]);
                                    Lines3DAddLine(l1);
                                    Lines3DAddLine(l2);
                                    Lines3DAddLine(l3);
                                    Lines3DAddLine(l4);
                                }
                                break;
                        }
                        break;
                }
            }
            base.Draw(graphics, viewMap, Vector3.zeroVector);
            // The cross is drawn after base.Draw so it lies over the preview. Its arms reach 10
            // pixels on each side of the point WCtoDC gave for the cursor.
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
        /// <summary>
        /// Draws only in a 3D view with an existing visual object. Lines and faces are cleared
        /// before the flag check, so turning DrawCursor3D off leaves nothing from earlier calls.
        /// </summary>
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
            visuFaces.ClearGeometry();
            if (FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.DrawCursor3D) == false)
            {
                return;
            }
            DrawCrosswire3D(point, null);
            Vector3 normal = null;
            if (tool.ToolConstraintStack.IsEmpty == false)
            {
                ToolConstraintPlane pcp = tool.ToolConstraintStack.Peek() as ToolConstraintPlane;
                if (pcp != null)
                {
                    normal = pcp.Plane.Normal;
                }
            }
            // Without a plane constraint, the overload without a normal is used.
            if (normal != null)
            {
                DrawRectangle3D(point, normal);
            }
            else
            {                
                DrawRectangle3D(point);
            }
            vm3d.AddVisuObject(visuObject);
        }
    }
}
