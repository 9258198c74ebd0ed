/*
 * Previews a rotation within the plane of a 2D view. Draw works only in the view where the tool
 * started, and only for a ToolRotateInViewPlane whose 2D start point is set. It caches the closed
 * 2D outlines of the tool's transformable objects once, then on every call rotates copies of them
 * about the start point around the z axis by the current angle. The results are mapped to pixels,
 * duplicates are dropped, and they are XOR-drawn with a crosswire, radius lines and an arc. Draw3D
 * is empty, so 3D views show no preview.
 */
using System;
using System.Drawing;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    public class CursorRotateInViewPlane : CursorStandard
    {
        /// <summary>
        /// Outline segments in view-manager 2D coordinates, filled on the first draw and kept
        /// unrotated afterwards.
        /// </summary>
        readonly Line2List transformableLine2S = new Line2List();

        public CursorRotateInViewPlane(Tool tool) : 
            base(tool, CursorType.None)
        {
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            if (graphics == null || viewMap == null || point == null)
            {
                return;
            }
            // Views other than the one the rotation started in get nothing drawn.
            if (!ReferenceEquals(viewMap, tool.StartViewMap))
            {
                return;
            }

            using (GdiXorDrawing gfxXOR = new GdiXorDrawing(graphics, lineWidth, lineColor))
            {
                Point pos = viewMap.WCtoDC(point);

                ViewMap2D viewMap2D = viewMap as ViewMap2D;
                if (viewMap2D == null)
                {
                    return;
                }
                ViewMan2D viewMan2D = viewMap2D.ViewMan2D;
                if (viewMan2D == null)
                {
                    return;
                }

                if (!(tool is ToolRotateInViewPlane toolRotate)) return;
                if (toolRotate.StartPoint2D == null) return;
                // The 2D start point is lifted to a Vector3 so it can feed the matrix
                // translations.
                Vector3 startPointRot = new Vector3(toolRotate.StartPoint2D);

                // The angle turns the preview as the tool turns the selection, in plan and top views
                // as in the others.
                double rotAngle = toolRotate.CalculateAngle(point);

                Matrix4 m = new Matrix4();
                // The rotation axis is fixed to z, so the outlines turn within the x-y plane of
                // the 2D coordinates.
                m.InitAxisRotated(new Vector3(0, 0, 1), rotAngle);
                m.PreTranslate(startPointRot.Inverted());
                m.PostTranslate(startPointRot);
                
                if (transformableLine2S.Count == 0)
                {
                    foreach (IBaseObject o in toolRotate.TransformableObjects)
                    {
                        BaseObject baseObject = (BaseObject)o;
                        Poly2 poly2d = baseObject.GetPoly2D(viewMan2D);
                        if (poly2d != null)
                        {
                            for (int i = 0; i < poly2d.PointCount; i++)
                            {
                                int next = i + 1;
                                // Wrapping to 0 closes each outline, pairing the last point with
                                // the first.
                                if (next >= poly2d.PointCount) next = 0;
                                Vector2 p1 = poly2d.Points[i];
                                Vector2 p2 = poly2d.Points[next];
                                transformableLine2S.Add(new Line2(p1.x, p1.y, p2.x, p2.y));
                            }
                        }
                    }
                }

                LinePixList lines = new LinePixList();
                foreach (Line2 line in transformableLine2S)
                {
                    // The matrix is applied to fresh copies, so the cached segments stay unrotated
                    // and each draw starts from the original outlines.
                    Vector2 p1 = new Vector2(line.p1);
                    Vector2 p2 = new Vector2(line.p2);
                    p1.Transform(m);
                    p2.Transform(m);
                    Point p1Pix = viewMap2D.ViewManCtoDC(p1);
                    Point p2Pix = viewMap2D.ViewManCtoDC(p2);

                    LinePix newLine = new LinePix(p1Pix.X, p1Pix.Y, p2Pix.X, p2Pix.Y);
                    // A segment whose pixel endpoints match one already listed is drawn only once.
                    bool equals = false;
                    foreach (LinePix existingLine in lines)
                    {
                        equals = existingLine.Equals(newLine);
                        if (equals)
                            break;
                    }
                    if (!equals)
                        lines.Add(newLine);
                }

                foreach (LinePix l in lines)
                {
                    gfxXOR.DrawLine(l.p1, l.p2);
                }

                //draw cross wire
                Point leftPix = new Point(pos.X, pos.Y - 10);
                // Arms reach 10 pixels out from the mouse, first vertically, then horizontally.
                Point rightPix = new Point(pos.X, pos.Y + 10);
                gfxXOR.DrawLine(leftPix, rightPix);

                leftPix.X = pos.X - 10;
                leftPix.Y = pos.Y;
                rightPix.X = pos.X + 10;
                rightPix.Y = pos.Y;
                gfxXOR.DrawLine(leftPix, rightPix);

                //draw start angle
                Vector2 vRotCenter2D = new Vector2(toolRotate.StartPoint2D);
                // The radius is measured in view-manager 2D coordinates between the start point
                // and the mouse mapped with VD.
                Vector2 vecRadiusPos2D = viewMap2D.VD(point);
                Point rotCenterPix = viewMap2D.ViewManCtoDC(toolRotate.StartPoint2D);
                gfxXOR.DrawLine(rotCenterPix, pos);
                double vecRadius = vRotCenter2D.GetDistanceTo(vecRadiusPos2D);
                Vector2 toolBaseAxis2D = toolRotate.BaseAxis2D;
                // End of the reference line: with centre (1,1), radius 2 and a BaseAxis2D of
                // (1,0), it lands at (3,1).
                Vector2 vecRadiusEnd2D = vRotCenter2D + toolBaseAxis2D * vecRadius;
                Point vecRadiusEnd = viewMap2D.ViewManCtoDC(vecRadiusEnd2D);
                gfxXOR.DrawLine(vecRadiusEnd, rotCenterPix);

                //draw arc indicator
                Circle2 c = new Circle2(vRotCenter2D, vecRadius * 0.75);
                Vector2 vCorner1 = new Vector2(), vCorner2 = new Vector2();
                c.GetCorners(ref vCorner1, ref vCorner2);

                Point corner1Pix = viewMap2D.ViewManCtoDC(vCorner1);
                Point corner2Pix = viewMap2D.ViewManCtoDC(vCorner2);
                Point startPix = pos;
                Point endPix = vecRadiusEnd;
                gfxXOR.DrawArc(corner1Pix, corner2Pix, endPix, startPix);
            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
        }
    }
}
