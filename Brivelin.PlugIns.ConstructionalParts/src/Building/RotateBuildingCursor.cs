/*
 * Previews rotating a building around the rotate tool's start point, by the angle that tool
 * computes from the cursor position. In 2D it XOR-draws the building contour rotated about the
 * start point, a crosshair at the cursor, rays from the start point to the cursor and along the
 * tool's base axis, and an arc between them. In 3D it builds a group of visualization nodes once
 * and, on each call, undoes the previous rotation before applying the new one. Nothing is drawn
 * until the tool has a start point.
 */
using System;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
    public class RotateBuildingCursor : CursorBaseObject
    {
        /// <summary>
        /// Center of the rotation last applied to the 3D node; it starts at the origin, where
        /// undoing the initial zero angle has no effect.
        /// </summary>
        private readonly Vector3 _refPoint = new Vector3(0, 0, 0);
        private Poly3List contour;
        /// <summary>
        /// Angle last applied to the 3D node; it is kept because the node's transform accumulates.
        /// </summary>
        private double dAngle;

        public RotateBuildingCursor(Tool tool, BaseObjectCollList baseObjects, Poly3List contour, Vector3 refPoint)
            : base(tool, baseObjects, refPoint)
        {
            this.contour = contour;
        }

        #region Overrides

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            using (var xorDrawing = new GdiXorDrawing(graphics, lineWidth, lineColor))
            {
                var pXWorld = viewMap.WCtoDC(point);

                var tool = this.tool as RotateBuildingTool;
                if (tool != null)
                {
                    if (tool.StartPoint == null)
                    {
                        return;
                    }
                    var meanPoint = (Vector3)tool.StartPoint.Clone();

                    var dAngleX = tool.CalculateAngle(point);
                    // Translating by minus the start point before the rotation and back after it
                    // makes the rotation turn around the start point instead of the origin.
                    var mat = new Matrix4();
                    mat.InitAxisRotated(tool.Axis, dAngleX);
                    mat.PreTranslate(meanPoint.Inverted());
                    mat.PostTranslate(meanPoint);

                    // The contour's edges are turned into Lines3D only on the first draw and
                    // reused afterwards.
                    if (Lines3D.Count == 0)
                    {
                        var poly3Ex = new Poly3ExList();
                        foreach (Poly3 poly in this.contour)
                        {
                            poly3Ex.Add(new Poly3Ex(poly));
                        }
                        Lines3DAddPolys(poly3Ex);
                    }

                    var lines = new LinePixList();
                    foreach (var line3 in Lines3D)
                    {
                        var p1 = line3.p1.Transformed(mat);
                        var p2 = line3.p2.Transformed(mat);

                        var p1Pix = viewMap.WCtoDC(p1);
                        var p2Pix = viewMap.WCtoDC(p2);

                        var currentLinePix = new LinePix(p1Pix.X, p1Pix.Y, p2Pix.X, p2Pix.Y);
                        // Edges that map to the same pixel line are drawn once, since drawing a
                        // line twice in XOR mode erases it.
                        var lineExist = false;
                        foreach (var linePix in lines)
                        {
                            lineExist = linePix.Equals(currentLinePix);
                            if (lineExist)
                            {
                                break;
                            }
                        }
                        if (!lineExist)
                        {
                            lines.Add(currentLinePix);
                        }
                    }
                    foreach (var linePix in lines)
                    {
                        xorDrawing.DrawLine(linePix.p1, linePix.p2);
                    }

                    // A 20-pixel crosshair centered on the cursor.
                    var pFirst = new Point(pXWorld.X, pXWorld.Y - 10);
                    var pSecond = new Point(pXWorld.X, pXWorld.Y + 10);
                    xorDrawing.DrawLine(pFirst, pSecond);
                    pFirst.X = pXWorld.X - 10;
                    pFirst.Y = pXWorld.Y;
                    pSecond.X = pXWorld.X + 10;
                    pSecond.Y = pXWorld.Y;
                    xorDrawing.DrawLine(pFirst, pSecond);

                    var viewportStart = viewMap.WCtoDC(meanPoint);
                    xorDrawing.DrawLine(viewportStart, pXWorld);

                    // The ray along BaseAxis gets the same length as the cursor ray, so both ray
                    // ends lie on one circle around the start point.
                    var length = meanPoint.GetDistanceTo(point);
                    var viewportHorizontal = viewMap.WCtoDC(meanPoint + tool.BaseAxis*length);
                    xorDrawing.DrawLine(viewportHorizontal, viewportStart);

                    // The arc's circle has three quarters of that radius; its box corners are
                    // mapped to device coordinates, and the two ray ends are passed as the arc's
                    // end and start.
                    var arcCircle2d = new Circle2(new Vector2(meanPoint.x, meanPoint.y), length*0.75);
                    Vector2 lowerLeft = new Vector2(), upperRight = new Vector2();
                    arcCircle2d.GetCorners(ref lowerLeft, ref upperRight);
                    var pXUpperLeft = viewMap.WCtoDC(new Vector3(lowerLeft));
                    var pXLowerRight = viewMap.WCtoDC(new Vector3(upperRight));
                    var pXArcStart = viewportHorizontal;
                    var pXArcEnd = pXWorld;

                    xorDrawing.DrawArc(pXUpperLeft, pXLowerRight, pXArcEnd, pXArcStart);
                }
            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            // The preview group is built from each object's cursoring node in the 3D view manager,
            // or else from a clone of a constructional element's visualization node. An empty
            // group is not kept, so the build is retried on the next call.
            if (visuObject == null)
            {
                var visuNode = SceneManager.CreateGroupNode();
                var viewMan = viewMap.ViewMan as ViewMan3D;
                foreach (var obj in this.baseObjects)
                {
                    var baseObj = (BaseObject)obj;
                    var visuGroup = viewMan.GetCursoringObject(baseObj);
                    if (visuGroup != null)
                    {
                        visuNode.AddChild(visuGroup);
                        continue;
                    }
                    var element = baseObj as BConstructionalElement;
                    if (element != null)
                    {
                        var visuObjectNode = element.GetVisualizationObject();
                        if (visuObjectNode != null)
                        {
                            visuGroup = (ISceneNode)((ICloneable)visuObjectNode).Clone();
                            visuNode.AddChild(visuGroup);
                        }
                    }
                }
                if (visuNode.ChildCount > 0)
                {
                    visuObject = visuNode;
                }
            }
            if (visuObject == null)
            {
                return;
            }

            var mapX = viewMap as ViewMap3D;
            if (mapX != null)
            {
                var tool = this.tool as RotateBuildingTool;
                if (tool != null)
                {
                    if (tool.StartPoint == null)
                    {
                        return;
                    }
                    var meanPoint = (Vector3)tool.StartPoint.Clone();

                    var dAngleLast = dAngle;
                    dAngle = tool.CalculateAngle(point);

                    // Example: if 0.3 radians was applied last and the cursor now gives 0.5, the
                    // node is turned back by 0.3 around the old center and then by 0.5 around the
                    // start point, for a net 0.5.
                    visuObject.TransformControl.Rotate(_refPoint, tool.Axis, -dAngleLast);
                    visuObject.TransformControl.Rotate(meanPoint, tool.Axis, dAngle);

                    mapX.AddVisuObject(visuObject);
                    // Stored so the next call can undo this rotation around the same center.
                    _refPoint.CopyValuesFrom(meanPoint);
                }
            }
        }

        #endregion
    }
}
