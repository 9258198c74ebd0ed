/*
 * Previews a rotation of the selected objects while the rotate tool follows the mouse. In 2D views
 * Draw builds outline lines once into Lines3D, from world bounding boxes of construction elements
 * or from 2D polygon outlines of other objects. It then rotates those lines about the tool's start
 * point by the current angle, drops pixel duplicates and XOR-draws them. In the view where the
 * rotation started it also adds a crosswire, radius lines and an arc. In 3D views Draw3D builds a
 * group node once and turns it incrementally, using zWinkel and startPoint to undo the previous
 * call's rotation before applying the new one.
 */
using System;
using System.Collections;
using System.Drawing;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Cursors
{
    public class CursorRotate : CursorBaseObject
    {
        /// <summary>
        /// Angle applied by the previous Draw3D call, starting at 0; it is turned back first so
        /// rotations do not add up between mouse moves.
        /// </summary>
        double zWinkel;

        /// <summary>
        /// Centre of the previous 3D rotation. The reference is readonly and is updated in place
        /// with CopyValuesFrom.
        /// </summary>
        readonly Vector3 startPoint = new Vector3(0.0, 0.0, 0.0);

        public CursorRotate(Tool tool, BaseObject baseObject, Vector3 refPoint) :
            base(tool, baseObject, refPoint)
        {
        }

        public CursorRotate(Tool tool, BaseObjectCollList baseObjects, Vector3 refPoint) :
            base(tool, baseObjects, refPoint)
        {
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            using (GdiXorDrawing gfxXOR = new GdiXorDrawing(graphics, lineWidth, lineColor))
            {
                Point pos = viewMap.WCtoDC(point);
                // Without a rotate tool, or before its start point is set, the XOR helper is
                // created but nothing is drawn.
                if (!(tool is ToolRotate toolRotate)) return;
                if (toolRotate.StartPoint == null) return;
                Vector3 startPointRot = (Vector3)toolRotate.StartPoint.Clone();

                // The angle turns the preview as the tool turns the selection, in plan and top views
                // as in the others.
                double rotAngle = toolRotate.CalculateAngle(point);
                    
                // The axis rotation is combined with a translation by the inverted start point and
                // one by the start point, so the outlines turn about the start point rather than
                // about the origin.
                Matrix4 m = new Matrix4();
                m.InitAxisRotated(toolRotate.Axis, rotAngle);
                m.PreTranslate(startPointRot.Inverted());
                m.PostTranslate(startPointRot);

                // Outlines are collected only on the first draw while Lines3D is empty and are
                // reused afterwards; only the matrix changes from one mouse move to the next.
                if (Lines3D.Count == 0)
                {
                    foreach (IBaseObject ibaseobject in baseObjects)
                    {
                        BaseObject baseObject = (BaseObject)ibaseobject;
                        // Construction elements contribute the twelve edges of the axis-aligned
                        // world bounds of their visualization node; elements without a node add
                        // nothing.
                        if (baseObject is BConstructionalElement)
                        {
                            BConstructionalElement constructionalElement = baseObject as BConstructionalElement;
                            ISceneNode visuObject = constructionalElement.GetVisualizationObject();
                            if (visuObject == null)
                            {
                                continue;
                            }
                            IBounds bounds = visuObject.WorldBounds;
                            Vector3 boxMin = bounds.BoxMin;
                            Vector3 boxMax = bounds.BoxMax;
                            // The first four edges lie at boxMin.z, the next four at boxMax.z, and
                            // the last four are the vertical edges joining them.
                            Lines3D.Add(new Line3(boxMin.x, boxMin.y, boxMin.z, boxMax.x, boxMin.y, boxMin.z));
                            Lines3D.Add(new Line3(boxMax.x, boxMin.y, boxMin.z, boxMax.x, boxMax.y, boxMin.z));
                            Lines3D.Add(new Line3(boxMax.x, boxMax.y, boxMin.z, boxMin.x, boxMax.y, boxMin.z));
                            Lines3D.Add(new Line3(boxMin.x, boxMax.y, boxMin.z, boxMin.x, boxMin.y, boxMin.z));
                            Lines3D.Add(new Line3(boxMin.x, boxMin.y, boxMax.z, boxMax.x, boxMin.y, boxMax.z));
                            Lines3D.Add(new Line3(boxMax.x, boxMin.y, boxMax.z, boxMax.x, boxMax.y, boxMax.z));
                            Lines3D.Add(new Line3(boxMax.x, boxMax.y, boxMax.z, boxMin.x, boxMax.y, boxMax.z));
                            Lines3D.Add(new Line3(boxMin.x, boxMax.y, boxMax.z, boxMin.x, boxMin.y, boxMax.z));
                            Lines3D.Add(new Line3(boxMin.x, boxMin.y, boxMax.z, boxMin.x, boxMin.y, boxMin.z));
                            Lines3D.Add(new Line3(boxMax.x, boxMax.y, boxMax.z, boxMax.x, boxMax.y, boxMin.z));
                            Lines3D.Add(new Line3(boxMax.x, boxMin.y, boxMax.z, boxMax.x, boxMin.y, boxMin.z));
                            Lines3D.Add(new Line3(boxMin.x, boxMax.y, boxMax.z, boxMin.x, boxMax.y, boxMin.z));
                        }
                        else if (viewMap is ViewMap2D)
                        {
                            // Other objects contribute only in 2D views, as their 2D polygon; in
                            // any other view they add no lines.
                            Poly2 poly2d = baseObject.GetPoly2D(viewMap.ViewMan as ViewMan2D);
                            if (poly2d != null)
                            {
                                for (int i = 0; i < poly2d.PointCount; i++)
                                {
                                    int next = i + 1;
                                    // Wrapping to 0 closes the outline: with 4 points, i = 3 pairs
                                    // point 3 with point 0.
                                    if (next >= poly2d.PointCount) next = 0;
                                    // Ve turns each 2D polygon point into a Vector3 so it can
                                    // share Lines3D and the rotation matrix with the box edges.
                                    Vector3 p1 = ((ViewMap2D)viewMap).Ve(poly2d.Points[i]);
                                    Vector3 p2 = ((ViewMap2D)viewMap).Ve(poly2d.Points[next]);
                                    Lines3D.Add(new Line3(p1.x, p1.y, p1.z, p2.x, p2.y, p2.z));
                                }
                            }
                        }
                    }
                }

                ArrayList lines = new ArrayList();
                foreach (Line3 line in Lines3D)
                {
                    Vector3 p1 = line.p1.Transformed(m);
                    Vector3 p2 = line.p2.Transformed(m);
                    Point p1Pix = viewMap.WCtoDC(p1);
                    Point p2Pix = viewMap.WCtoDC(p2);

                    LinePix newLine = new LinePix(p1Pix.X, p1Pix.Y, p2Pix.X, p2Pix.Y);
                    // After projection, a line with the same pixel endpoints as one already listed
                    // is drawn only once. The linear search makes the cost grow with the square of
                    // the line count.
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

                // The crosswire, radius lines and arc are drawn only in the view where the
                // rotation started.
                if (!ReferenceEquals(toolRotate.StartViewMap, viewMap)) return;

                //draw cross wire

                Point leftPix = new Point(pos.X, pos.Y - 10);
                // Vertical arm 10 pixels above and below the mouse; the same Point values are then
                // reused for the horizontal arm.
                Point rightPix = new Point(pos.X, pos.Y + 10);
                gfxXOR.DrawLine(leftPix, rightPix);

                leftPix.X = pos.X - 10;
                leftPix.Y = pos.Y;
                rightPix.X = pos.X + 10;
                rightPix.Y = pos.Y;
                gfxXOR.DrawLine(leftPix, rightPix);

                // This line from the rotation centre to the mouse shows the current radius.
                Point rotCenterPix = viewMap.WCtoDC(startPointRot);
                gfxXOR.DrawLine(rotCenterPix, pos);

                //draw start angle
                double vecRadius = startPointRot.GetDistanceTo(point);
                // Reference line of the same length as the current radius, laid from the centre
                // along BaseAxis. With centre (0,0,0) and mouse at (3,4,0) the radius is 5, so it
                // ends at the centre plus BaseAxis times 5.
                Point vecRadiusEnd = viewMap.WCtoDC(startPointRot + toolRotate.BaseAxis * vecRadius);
                gfxXOR.DrawLine(vecRadiusEnd, rotCenterPix);

                //draw arc indicator
                ViewMap2D viewMap2D = viewMap as ViewMap2D;
                // VD gives the centre in the 2D coordinates that Circle2 and ViewManCtoDC work
                // with.
                Vector2 vRotCenter2D = viewMap2D.VD(startPointRot);

                // The arc circle has three quarters of the radius, so a radius of 5 gives 3.75;
                // its two corners, in pixels, are passed as the arc's bounds.
                Circle2 c = new Circle2(vRotCenter2D, vecRadius * 0.75);
                Vector2 vCorner1 = new Vector2(), vCorner2 = new Vector2();
                c.GetCorners(ref vCorner1, ref vCorner2);

                Point corner1Pix = viewMap2D.ViewManCtoDC(vCorner1);
                Point corner2Pix = viewMap2D.ViewManCtoDC(vCorner2);
                Point startPix = pos;
                Point endPix = vecRadiusEnd;
                // The arc runs between the end of the reference line and the mouse position,
                // marking the swept angle.
                gfxXOR.DrawArc(corner1Pix, corner2Pix, endPix, startPix);
            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            // The preview group is built once. Each object uses the view manager's cursoring
            // object if it has one, otherwise a clone of a construction element's visualization
            // node; any other object is skipped.
            if (visuObject == null)
            {
                ViewMan3D viewMan3D = viewMap.ViewMan as ViewMan3D;
                if (viewMan3D == null)
                {
                    return;
                }
                IGroupNode visuObjects = SceneManager.CreateGroupNode();
                foreach (IBaseObject ibaseobject in baseObjects)
                {
                    BaseObject baseObject = (BaseObject)ibaseobject;
                    ISceneNode cursoringObject = viewMan3D.GetCursoringObject(baseObject);
                    if (cursoringObject != null)
                    {
                        visuObjects.AddChild(cursoringObject);
                    }
                    else
                    {
                        if (!(baseObject is BConstructionalElement)) continue;
                        ISceneNode visualizationObject = ((BConstructionalElement)baseObject).GetVisualizationObject();
                        if (visualizationObject == null) continue;
                        ISceneNode clone = (ISceneNode)visualizationObject.Clone();
                        visuObjects.AddChild(clone);
                    }
                }
                // An empty group is not kept, so visuObject stays null and the next call tries
                // again.
                if (visuObjects.ChildCount > 0)
                {
                    visuObject = visuObjects;
                }
            }

            if (visuObject == null)
            {
                return;
            }

            if (viewMap is ViewMap3D viewMap3D)
            {
                if (!(tool is ToolRotate toolRotate))
                {
                    return;
                }
                if (toolRotate.StartPoint == null)
                    return;

                Vector3 startPointRot = (Vector3)toolRotate.StartPoint.Clone();
                double rotAngle = toolRotate.CalculateAngle(point);
                // The previous rotation is undone about its old centre, then the full current
                // angle is applied about the current centre. Going from 30 to 45 degrees turns
                // back 30 and forward 45, giving a net 45 rather than 75.
                visuObject.TransformControl.Rotate(startPoint, toolRotate.Axis, -zWinkel);
                visuObject.TransformControl.Rotate(startPointRot, toolRotate.Axis, rotAngle);
                viewMap3D.AddVisuObject(visuObject);
                // Saved only after the new rotation has been applied, so the next call can undo
                // exactly this one.
                zWinkel = rotAngle;
                startPoint.CopyValuesFrom(startPointRot);
            }
        }
    }
}
