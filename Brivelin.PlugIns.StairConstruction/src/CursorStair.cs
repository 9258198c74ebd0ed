/*
 * Builds a live preview of a stair while the user picks points. UpdateCursor and
 * UpdateLandingCursor take the tool's picked polygon, add a trial point derived from the cursor
 * position, and pass it with a stair model to ComputeStair. ComputeStair runs the model and
 * rejects a layout whose consecutive tread lines cross. For an accepted layout it fills Lines3D
 * with the outlines of landings and steps, the walking line and a direction arrow. It then sets
 * Cursor3D to a geometry node tagged with the GUID made at construction. Draw3D only forwards
 * visuObject to a 3D view, and a false return from any update means no preview was built.
 */
using System;
using System.Drawing;
using Brivelin.CyGUI;
using Brivelin.CyCore.Cursors;

using Brivelin.CyCore.Tools;

using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;

namespace Brivelin.PlugIns.StairConstruction
{
    /// <summary>
    /// Represents the implementation of a stair drawing cursor.
    /// </summary>
    public class CursorStair : Cursor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CursorStair"/> class.
        /// </summary>
        /// <param name="Tool">The tool with which the cursor is used.</param>
        public CursorStair(Tool Tool)
            : base(Tool)
        {
            // Created once per cursor instance and assigned to every scene node that ComputeStair
            // builds, so each rebuilt preview carries the same identity.
            mGUID3D = Guid.NewGuid();
        }

        #endregion

        #region Cursor Overrides

        /// <summary>
        /// Draws this cursor object.
        /// </summary>
        /// <param name="graphics">The drawing surface to draw on.</param>
        /// <param name="viewMap">The view map of the window in which to draw.</param>
        /// <param name="point">The point where the cursor is to be drawn.</param>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // The given point is not used; the base class is always asked to draw at the zero
            // vector.
            base.Draw(graphics, viewMap, Vector3.zeroVector);
        }

        /// <summary>
        /// Draws this cursor object in 3D.
        /// </summary>
        /// <param name="viewMap">The view map of the window in which to draw.</param>
        /// <param name="point">The point where the cursor is to be drawn.</param>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            // Nothing is drawn in 3D until visuObject has been set.
            if (visuObject == null)
                return;

            ViewMap3D vm3d = viewMap as ViewMap3D;

            // Views whose map is not a ViewMap3D are skipped without drawing anything.
            if (vm3d != null)
                vm3d.AddVisuObject(visuObject);
        }

        /// <summary>
        /// Identity stamped on each preview scene node; set in the constructor and never changed
        /// afterwards.
        /// </summary>
        Guid mGUID3D;


        /// <summary>
        /// Same flow as UpdateCursor, but it reads the picked points from a StairLandingTool and
        /// always builds a LandingStaircaseBase of type Landing instead of letting BaseStair choose
        /// the model. It returns false when the tool is not a StairLandingTool, has no picked
        /// points, or the cursor sits on the last point after two or more picks.
        /// </summary>
        public bool UpdateLandingCursor(Vector3 point)
        {
            // Clearing comes first, so every return path, false ones included, leaves no lines
            // from an earlier preview.
            Lines3D.Clear();

            StairLandingTool pWallTool = Tool as StairLandingTool;

            // At least one picked point is needed because the trial segment starts from the last
            // picked point.
            if (pWallTool != null && pWallTool.Poly.PointCount > 0)
            {
                Vector3 last = new Vector3(pWallTool.Poly.Points[pWallTool.Poly.PointCount - 1]);
                Vector3 touse = new Vector3(point);

                // Defaults registered for BaseStair must exist, because the result is cloned on
                // the next line without a check.
                BaseStairProperties _Props = CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseStair)) as BaseStairProperties;

                BaseStairProperties _CursorProps = (BaseStairProperties)_Props.Clone();

                // The trial point below is added to the polygon returned by Clone, not to
                // pWallTool.Poly itself.
                _CursorProps.InputPolygon = pWallTool.Poly.Clone() as Poly3;

                // Shortest trial segment allowed: with StairWidth 1.0, dw is 0.55.
                double dw = 0.55 * _CursorProps.StairWidth;
                double l = last.GetDistanceTo(touse);

                // A cursor farther than dw from the last point is used as is. A nearer cursor is
                // pushed out along its direction to exactly dw, e.g. width 1.0 with the cursor 0.2
                // away in +x gives last + (0.55, 0, 0). A cursor on the last point gets a +y
                // offset of 1 only when a single point exists, and otherwise nothing is built.
                if (l > dw)
                {
                    _CursorProps.InputPolygon.Points.Add(touse);
                }
                else if (l > 0.00001)
                {
                    Vector3 dir = Vector3.Normalize(touse - last) * dw;
                    _CursorProps.InputPolygon.Points.Add(last + dir);
                }
                else if (pWallTool.Poly.Points.Count == 1)
                {
                    _CursorProps.InputPolygon.Points.Add(last + new Vector3(0, 1, 0));
                }
                else
                    return false;

                // The tool's mode is passed on so the model interprets the input polygon the way
                // the tool collects it.
                _CursorProps.InputMode = pWallTool.Mode;

                LandingStaircaseBase _Model = new LandingStaircaseBase(_CursorProps, eStairType.Landing);

                return ComputeStair(_CursorProps, _Model);
            }

            return false;
        }


        /// <summary>
        /// Updates the stair input polygon and properties from the cursor point.
        /// </summary>
        /// <param name="point">The point where the cursor is to be drawn.</param>
        public bool UpdateCursor(Vector3 point)
        {
            // Clearing first means a rejected cursor position leaves no stale preview lines.
            Lines3D.Clear();

            StairTool pWallTool = Tool as StairTool;

            // The remaining steps build the same trial point as UpdateLandingCursor: use the
            // cursor beyond 0.55 × StairWidth, push it out to that distance when nearer, or step 1
            // in +y when it coincides with a single picked point.
            if (pWallTool != null && pWallTool.Poly.PointCount > 0)
            {
                Vector3 last = new Vector3(pWallTool.Poly.Points[pWallTool.Poly.PointCount - 1]);
                Vector3 touse = new Vector3(point);

                BaseStairProperties _Props = CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseStair)) as BaseStairProperties;

                BaseStairProperties _CursorProps = (BaseStairProperties)_Props.Clone();

                _CursorProps.InputPolygon = pWallTool.Poly.Clone() as Poly3;

                double dw = 0.55 * _CursorProps.StairWidth;
                double l = last.GetDistanceTo(touse);

                if (l > dw)
                {
                    _CursorProps.InputPolygon.Points.Add(touse);
                }
                else if (l > 0.00001)
                {
                    Vector3 dir = Vector3.Normalize(touse - last) * dw;
                    _CursorProps.InputPolygon.Points.Add(last + dir);
                }
                else if (pWallTool.Poly.Points.Count == 1)
                {
                    _CursorProps.InputPolygon.Points.Add(last + new Vector3(0, 1, 0));
                }
                else
                    return false;

                _CursorProps.InputMode = pWallTool.Mode;

                // BaseStair.NewStairModel picks the model class from the cloned properties; this
                // is the only difference from the landing flow.
                StaircaseBase _Model = BaseStair.NewStairModel(_CursorProps);

                return ComputeStair(_CursorProps, _Model);
            }
             
            return false;
        }

        #region Geofunctions
        /// <summary>
        /// 2D-Quader-Intersect
        /// </summary>
        private static bool IsInBox(Vector2 V, Vector2 i, Vector2 j, double dMaxError)
        {
            // Axis-aligned box test padded by dMaxError on every side. With i=(0,0), j=(2,1) and
            // error 0.01, V=(2.005, 0.5) is inside, while V=(2.02, 0.5) is outside.
            if (V.x < System.Math.Min(i.x, j.x) - dMaxError)
                return false;
            if (V.y < System.Math.Min(i.y, j.y) - dMaxError)
                return false;
            if (V.x > System.Math.Max(i.x, j.x) + dMaxError)
                return false;
            if (V.y > System.Math.Max(i.y, j.y) + dMaxError)
                return false;

            return true;
        }

        /// <summary>
        /// 2D-Contains
        /// </summary>
        private static bool IsOnLine(Vector2 V, Line2 i, double dMaxError)
        {
            // Segments of length 0.00001 or less never contain a point.
            if (i.Length > 0.00001)
            {
                // The box test keeps the check within the segment's extent; the perpendicular
                // distance that follows alone would accept points anywhere along the infinite
                // line.
                if (IsInBox(V, i.p1, i.p2, dMaxError))
                {
                    Vector2 v = i.PerpendicularPoint(V);
                    if (v != null)
                    {
                        if (v.GetDistanceTo(V) < dMaxError)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Check the selfintersection of the walking line on tread level
        /// </summary>
        private static int IntersectStepLines(Line2 L1, Line2 L2, double dMaxError)
        {
            // Return codes used by ComputeStair: -1 for parallel lines that do not touch, and 2
            // when they are parallel and L2.p1 lies on L1. It returns 0 when the crossing lies
            // outside either padded segment box or within 2 × dMaxError of an L2 endpoint, and 1
            // for a crossing inside L2. Only 1 counts as self-intersection.
            try
            {
                double d1;
                double d2;

                Vector2 isp = new Vector2();

                // When the lines do cross, IntersectLine writes the crossing point into isp, which
                // the box tests below read.
                if (L1.IntersectLine(L2, isp) == Line2.IntersectLineResult.NoIntersection)
                {
                    if (IsOnLine(L2.p1, L1, dMaxError))
                        return 2;

                    return -1;
                }

                // The crossing of the infinite lines must also fall inside L1's box, padded by
                // dMaxError, to count.
                double dMinL1X = Util.Min(L1.p1.x, L1.p2.x) - dMaxError;
                double dMinL1Y = Util.Min(L1.p1.y, L1.p2.y) - dMaxError;
                double dMaxL1X = Util.Max(L1.p1.x, L1.p2.x) + dMaxError;
                double dMaxL1Y = Util.Max(L1.p1.y, L1.p2.y) + dMaxError;

                if (isp.x < dMinL1X || isp.x > dMaxL1X || isp.y < dMinL1Y || isp.y > dMaxL1Y)
                {
                    return 0;
                }

                double dMinL2X = Util.Min(L2.p1.x, L2.p2.x) - dMaxError;
                double dMinL2Y = Util.Min(L2.p1.y, L2.p2.y) - dMaxError;
                double dMaxL2X = Util.Max(L2.p1.x, L2.p2.x) + dMaxError;
                double dMaxL2Y = Util.Max(L2.p1.y, L2.p2.y) + dMaxError;

                if (isp.x < dMinL2X || isp.x > dMaxL2X || isp.y < dMinL2Y || isp.y > dMaxL2Y)
                {
                    return 0;
                }

                double dx;
                double dy;

                // Distances from the crossing to both L2 endpoints decide whether it is a real
                // crossing or only a near-shared end.
                dx = isp.x - L2.p1.x;
                dy = isp.y - L2.p1.y;
                d1 = Util.Sqrt(dx * dx + dy * dy);

                dx = isp.x - L2.p2.x;
                dy = isp.y - L2.p2.y;
                d2 = Util.Sqrt(dx * dx + dy * dy);

                // Maximum twice the safety distance
                if (d1 > dMaxError * 2.0f && d2 > dMaxError * 2.0f)
                {
                    // With dMaxError 0.01, a crossing 0.015 from L2.p1 gives d1 < 0.02 and returns
                    // 0, so adjacent treads meeting near their ends are not rejected.
                    return 1;
                }
                return 0;
            }
            catch
            {
                // Any exception is reported as a crossing, so ComputeStair rejects the layout
                // instead of showing it.
                return 1;
            }
        }

        #endregion

        /// <summary>
        /// Computes the stair model and builds the cursor geometry.
        /// </summary>
        private bool ComputeStair(BaseStairProperties props, StaircaseBase model)
        {
            // At most two passes: i is 1, then 2. Only the first pass passes true as the third
            // CreateCurves argument. Only a CreateCurves or tangency failure leads to a second
            // pass, after the last polygon point has been removed.
            int i = 0;
            while (i <= 1)
            {
                i++;

                // Check position of last wall point

                int iLastPoint = props.InputPolygon.Points.Count - 1;

                // iLastPoint is taken again on each pass because the first failed pass shortens
                // the polygon.
                if (model.CreateCurves(true, true, i == 1)
                    && model.CurveWalkingLine.AreAllArcElementsTangential())
                {
                    model.mProps.StairLength = model.CurveWalkingLine.Lenght;
                    model.mProps.StairSteps = 0;

                    // When Compute fails, the trial point is dropped and the break below ends the
                    // loop, so the method returns false without a retry.
                    if (!model.Compute())
                    {
                        // Cursor is inside a wall

                        props.InputPolygon.Points.RemoveAt(iLastPoint);
                    }
                    else
                    {
                        StairStepBaseCollection _Steps = model.GetSteps(new StairStepBase(null, 0));

                        if (_Steps != null)
                        {
                            StairCurve line1 = model.CurveBorderLeft;
                            StairCurve line2 = model.CurveBorderRight;

                            Line2List Collection = new Line2List();

                            // One tread line per step runs from the left border point to the right
                            // border point with the same index. Both border curves must hold at
                            // least CntSteps step points.
                            for (int ix = model.CurveWalkingLine.CntSteps, j = 0; j < ix; j++)
                            {
                                StepPoint S1 = line1.Stairs[j];
                                StepPoint S2 = line2.Stairs[j];

                                Vector2 v21 = new Vector2(S1.mKoord);
                                Vector2 v22 = new Vector2(S2.mKoord);
                                Collection.Add(new Line2(v21, v22));
                            }

                            // delta line
                            double dStepH = 0.01;

                            // Fequency of selfintersection of line also its extensions
                            bool bInsideItself = false;

                            // Only neighbouring tread lines are compared; the first crossing (code
                            // 1) rejects the whole layout.
                            for (int ii = 1; ii < Collection.Count; ii++)
                            {
                                Line2 p1 = Collection[ii - 1];

                                Line2 p2 = Collection[ii];

                                int pp = IntersectStepLines(p1, p2, dStepH);

                                if (pp == 1)
                                {
                                    bInsideItself = true;
                                    break;
                                }

                            }

                            if (!bInsideItself)
                            {
                                // Compute the visualisation

                                Poly3List PolyList = new Poly3List();

                                // Walks the chain of walking-line elements from the first one
                                // through NextChainLink; only elements tagged with a
                                // LandingElement contribute an outline.
                                for (CurveBaseEle FirstElement = model.CurveWalkingLine.Elements[0]; FirstElement != null; FirstElement = FirstElement.NextChainLink)
                                {
                                    if (FirstElement.Tag is LandingElement)
                                    {
                                        Vector2 p1 = new Vector2();
                                        Vector2 p2 = new Vector2();

                                        FirstElement.GetPositionXY(FirstElement.StartX, ref p1);
                                        FirstElement.GetPositionXY(FirstElement.EndX, ref p2);

                                        LandingElement Land = FirstElement.Tag as LandingElement;

                                        Poly2 points = Land.GetPoly2(model);

                                        if (points != null)
                                        {
                                            // The landing outline is placed at the landing's own
                                            // mLevelZ height.
                                            Poly3 V = new Poly3(Land.GetPoly2(model), Land.mLevelZ);

                                            Lines3DAddPoly(V);
                                            PolyList.Add(V);
                                        }

                                    }
                                }

                                foreach (StairStepBase S in _Steps)
                                {
                                    // Steps whose outline has fewer than three points cannot form
                                    // a face and are skipped.
                                    Poly2 points = S.GetPoly2() as Poly2;

                                    if (points != null && points.Points.Count > 2)
                                    {
                                        // Step height is the step's ZLevel plus the stair's
                                        // LevelStart; e.g. ZLevel 0.34 with LevelStart 1.0 puts
                                        // the step at 1.34.
                                        double dPh = S.Parent.mProps.LevelStart;

                                        Poly3 V = new Poly3(points, S.ZLevel + dPh);

                                        // Outlines with negative signed area are reversed, so
                                        // every step polygon reaches the scene node with the same
                                        // winding.
                                        if (points.SignedArea < 0)
                                        {
                                            V.Revert();
                                        }

                                        V.Closed = true;
                                        Lines3DAddPoly(V);
                                        PolyList.Add(V);
                                    }
                                }

                                //
                                // Treads
                                //
                                Poly2 FirstLine = model.CurveWalkingLine.GetPointsXY() as Poly2;

                                // Draws the walking line as consecutive segments between its XY
                                // points.
                                for (int k = 1; k < FirstLine.Points.Count; k++)
                                {
                                    Vector3 p1 = new Vector3(FirstLine.Points[k - 1]);
                                    Vector3 p2 = new Vector3(FirstLine.Points[k]);

                                    Lines3DAddLine(new Line3(p1, p2));
                                }

                                // Last tread
                                Vector3 p = new Vector3(FirstLine.Points[FirstLine.Points.Count - 2]);
                                // The arrow sits on the last walking-line segment, so the walking
                                // line needs at least two points.
                                Vector3 p2p = new Vector3(FirstLine.Points[FirstLine.Points.Count - 1]);

                                // In the local frame of _TM, the tip lies at x = _D and the barbs
                                // sit 0.5 back and 0.25 to either side. For a segment of length 3,
                                // the points are (3,0), (2.5,0.25), (2.5,-0.25) and the tip again
                                // to close the arrow.
                                Matrix34 _TM = Matrix34.FromTwoPoints(p, p2p);
                                double _D = p.GetDistanceTo(p2p);

                                Poly3 _Arrow = new Poly3();
                                _Arrow.Points.Add(_TM.MultPoint(new Vector3(_D, 0, 0)));
                                _Arrow.Points.Add(_TM.MultPoint(new Vector3(_D - 0.5, 0.25, 0)));
                                _Arrow.Points.Add(_TM.MultPoint(new Vector3(_D - 0.5, -0.25, 0)));
                                _Arrow.Points.Add(_TM.MultPoint(new Vector3(_D, 0, 0)));

                                Lines3DAddPoly(_Arrow);

                                // Draw 3D
                                IGeometryNode sceneNode = SceneManager.CreateGeometryNode();
                                sceneNode.GUID = mGUID3D;
                                foreach (Poly3 _Poly in PolyList)
                                {
                                    // Each polygon becomes two faces: its points in order, then in
                                    // reverse, giving opposite windings. X and Y also serve as
                                    // texture coordinates.
                                    foreach (Vector3 _V in _Poly.Points)
                                        sceneNode.AddVertex(_V.x, _V.y, _V.z, _V.x, _V.y);
                                    sceneNode.AddFace();

                                    for (int k = _Poly.Points.Count - 1; k >= 0; k--)
                                    {
                                        Vector3 vp = _Poly.Points[k];
                                        sceneNode.AddVertex(vp.x, vp.y, vp.z, vp.x, vp.y);
                                    }
                                    sceneNode.AddFace();
                                }

                                // Cursor3D is replaced only on success; a false return leaves the
                                // previous node in place.
                                Cursor3D = sceneNode;
                                return true;
                            }
                        }
                    }
                    // Reached whenever the curves were valid but no preview was returned; there is
                    // no retry in that case.
                    break;
                }
                else
                {
                    // Drops the last point and tries again; on the second pass this can remove a
                    // point the user picked.
                    props.InputPolygon.Points.RemoveAt(iLastPoint);
                }
            }
            return false;
        }

        #endregion
    }
}
