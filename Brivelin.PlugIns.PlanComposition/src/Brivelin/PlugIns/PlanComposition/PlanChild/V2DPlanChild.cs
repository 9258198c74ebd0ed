/*
 * Represents a plan child as an axis-parallel rectangle whose opposite corners are the two
 * endpoints of the stored line, and draws the owning plan child's own view inside it. Drawing goes
 * through DrawDashedRect. It paints the child view first, then either the active frame of black
 * corner squares and gray side bars, ActiveFrameWidth pixels thick, or a plain outline in the line
 * color. Snapping, selection and GetLines all use the same four corners and edges, built in the
 * order p1, (p1.x, p2.y), p2, (p2.x, p1.y). FrameHitTest repeats the active frame's pixel layout
 * so that a hit on a corner square reports a hook ID. Transformation maps the child view's
 * co-ordinates into the parent plan.
 */
#region Using Directives

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.PlanComposition.Plan;
using PlanView;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Drawing;

#endregion

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
    /// <summary>
    /// 2D plan child.
    /// </summary>
    [Serializable]
    public class V2DPlanChild : V2DObject, IV2DObjectContainer
    {
        #region Constants

        /// <summary>
        /// Width of the active plan child frame in device co-ordinates. 
        /// </summary>
        public static readonly int ActiveFrameWidth = 5;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="line">Line.</param>
        /// <param name="lineProperties">Line properties.</param>
        /// <param name="behaviorFlags">Behavior flags.</param>
        public V2DPlanChild(Line2 line, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags)
            : base(behaviorFlags) {
            this.line = new Line2(line);
            this.lineProperties = lineProperties;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="line">Line.</param>
        /// <param name="lineProperties">Line properties.</param>
        /// <param name="behaviorFlags">Behavior flags.</param>
        /// <param name="priority">Priority.</param>
        public V2DPlanChild(Line2 line, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags, int priority)
            : base(behaviorFlags, priority) {
            this.line = new Line2(line);
            this.lineProperties = lineProperties;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source.</param>
        public V2DPlanChild(V2DPlanChild source)
            : base(source) {
            line = new Line2(source.line);
            lineProperties = source.lineProperties;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected V2DPlanChild(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // The keys "Line" and "LineProperties" must match those written in GetObjectData,
            // since SerializationInfo.GetValue fails on a key it does not hold.
            line = (Line2)info.GetValue("Line", typeof(Line2));
            lineProperties = (LineProperties)info.GetValue("LineProperties", typeof(LineProperties));
        }
        #endregion

        #region IV2DObjectContainer Implementation

        /// <summary>
        /// Builds a new flat list on every read from all object lists in the child view's ViewMan2D
        /// dictionary. When the owner isn't a BPlanChild or its child view map isn't a
        /// PlanChildViewMap, the list comes back empty rather than null.
        /// </summary>
        public V2DObjectList V2DObjects {
            get {
                V2DObjectList v2DObjectList = new V2DObjectList();
                BPlanChild bplanChild = this.owner as BPlanChild;
                if (bplanChild != null) {
                    PlanChildViewMap planMap = bplanChild.ViewMapChild as PlanChildViewMap;
                    if (planMap != null) {
                        foreach (BaseObjectV2DObjectListPair baseObjectV2DObjectListPair in planMap.ViewMan2D.ObjectV2DDictionary) {
                            v2DObjectList.AddRange(baseObjectV2DObjectListPair.Value);
                        }
                    }
                }
                return v2DObjectList;
            }
        }

        #endregion

        #region Private Instance Methods

        /// <summary>
        /// Draws the plan child and its frame.
        /// </summary>
        /// <param name="viewMap">View map.</param>
        /// <param name="graphics">Graphics object.</param>
        /// <param name="lineColor">Line color.</param>
        private void DrawDashedRect(ViewMap2D viewMap, Graphics graphics, Color lineColor)
        {
            // Nothing is drawn unless the owner is a BPlanChild and the view map is a ViewMapPlan,
            // since the child view and the active-child test both come from them.
            BPlanChild bplanChild = this.owner as BPlanChild;
            if (bplanChild == null) {
                return;
            }
            Brivelin.PlugIns.PlanComposition.Plan.ViewMapPlan viewMapPlan = viewMap as Brivelin.PlugIns.PlanComposition.Plan.ViewMapPlan;
            if (viewMapPlan == null) {
                return;
            }
            Point point = viewMapPlan.ViewManCtoDC(this.line.p1);
            Point point2 = viewMapPlan.ViewManCtoDC(this.line.p2);
            // The corners can come in any order, so the device rectangle takes the smaller X and Y
            // as its location and the absolute differences as its size; corners (10, 20) and (50,
            // 5) give location (10, 5) and size 40 by 15.
            Point location = new Point(Util.Min(point.X, point2.X), Util.Min(point.Y, point2.Y));
            Size size = new Size(Math.Abs(point2.X - point.X), Math.Abs(point2.Y - point.Y));
            Rectangle rect = new Rectangle(location, size);
            PlanChildViewMap planMap = bplanChild.ViewMapChild as PlanChildViewMap;
            // The child view is painted before the frame, so the frame is drawn over the child's
            // edges.
            if (planMap != null) {
                planMap.DrawChild(graphics, rect);
            }
            bool isActive = bplanChild == viewMapPlan.ActivePlanChild;
            // The active frame lies outside the rectangle: with Left 10, Top 5, Right 50, Bottom
            // 20 and width 5, the top-left square covers x 6 to 10 and y 1 to 5, while the right
            // and bottom pieces start at Right and Bottom. FrameHitTest uses these same
            // rectangles, so the two must change together.
            if (isActive) {
                Rectangle rectangle = new Rectangle(rect.Left + 1 - V2DPlanChild.ActiveFrameWidth, rect.Top + 1 - V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth);
                graphics.FillRectangle(Brushes.Black, rectangle);
                rectangle = new Rectangle(rect.Left + 1 - V2DPlanChild.ActiveFrameWidth, rect.Bottom, V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth);
                graphics.FillRectangle(Brushes.Black, rectangle);
                rectangle = new Rectangle(rect.Right, rect.Bottom, V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth);
                graphics.FillRectangle(Brushes.Black, rectangle);
                rectangle = new Rectangle(rect.Right, rect.Top + 1 - V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth);
                graphics.FillRectangle(Brushes.Black, rectangle);
                // Side bars start one pixel inside the corner squares' inner edge and are one
                // pixel shorter than the rectangle. With the numbers above, the left bar covers y
                // 6 to 19, meeting the squares at y 5 and y 20 without overlap.
                rectangle = new Rectangle(rect.Left + 1 - V2DPlanChild.ActiveFrameWidth, rect.Top + 1, V2DPlanChild.ActiveFrameWidth, rect.Height - 1);
                graphics.FillRectangle(Brushes.Gray, rectangle);
                rectangle = new Rectangle(rect.Left + 1, rect.Bottom, rect.Width - 1, V2DPlanChild.ActiveFrameWidth);
                graphics.FillRectangle(Brushes.Gray, rectangle);
                rectangle = new Rectangle(rect.Right, rect.Top + 1, V2DPlanChild.ActiveFrameWidth, rect.Height - 1);
                graphics.FillRectangle(Brushes.Gray, rectangle);
                rectangle = new Rectangle(rect.Left + 1, rect.Top + 1 - V2DPlanChild.ActiveFrameWidth, rect.Width - 1, V2DPlanChild.ActiveFrameWidth);
                graphics.FillRectangle(Brushes.Gray, rectangle);
            }
            else if (bplanChild.DrawFrame) {
                // The passed color is set on a new LineProperties object rather than on the stored
                // field, so highlight or pale colors are not written into this object's line
                // properties.
                LineProperties lineProperties = new LineProperties(this.lineProperties);
                lineProperties.LineColor = lineColor;
                Pen pen = viewMap.CreateScaledPen(lineProperties, graphics);
                // A null pen skips the outline; otherwise the pen is disposed after the four edges
                // are drawn between the device corners.
                if (pen != null) {
                    graphics.DrawLine(pen, point.X, point.Y, point2.X, point.Y);
                    graphics.DrawLine(pen, point2.X, point.Y, point2.X, point2.Y);
                    graphics.DrawLine(pen, point2.X, point2.Y, point.X, point2.Y);
                    graphics.DrawLine(pen, point.X, point2.Y, point.X, point.Y);
                    pen.Dispose();
                }
            }
        }

        #endregion

        #region V2DObject Implementation

        /// <summary>
        /// The frame of a plan child stands for no object of its own: nothing is made from it.
        /// </summary>
        public override BaseObject CreateBaseObject(ViewMan2D viewMan2D) {
            return null;
        }

        /// <summary>
        /// Clips world co-ordinates to a rectangle.
        /// </summary>
        /// <param name="minVal">Minin value of clipping rectangle.</param>
        /// <param name="maxVal">Max value of clipping rectangle.</param>
        public override void ClipBounds(double minVal, double maxVal) {
            // Each corner is clamped on its own, and the rectangle remains the one spanned by the
            // two clamped corners.
            this.line.p1.Clamp(minVal, maxVal);
            this.line.p2.Clamp(minVal, maxVal);
        }

        /// <summary>
        /// Gets bounding box.
        /// </summary>
        /// <param name="viewMan">View man.</param>
        /// <param name="viewMap">View map.</param>
        public override V2DBoundingBox GetBoundingBox(ViewMan2D viewMan, ViewMap2D viewMap) {
            // The box of the two corners is the frame rectangle itself, with no room for pen width
            // or the active frame; GetDrawingRect adds that.
            return new V2DBoundingBox(this.line.GetBBox());
        }

        /// <summary>
        /// Gets drawing rectangle.
        /// </summary>
        /// <param name="viewMan">View man.</param>
        /// <param name="viewMap">View map.</param>
        public override V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap) {
            V2DBoundingBox v2DBoundingBox = this.GetBoundingBox(viewMan, viewMap);
            // Without a view manager, the default scale is used for the pen allowance below.
            double scale = (viewMan == null) ? ViewMan2D.DefaultScale : viewMan.Scale;
            BPlanChild bplanChild = this.owner as BPlanChild;
            // For the active plan child, the box grows by the world length of ActiveFrameWidth
            // device pixels. That length is measured between device points (0, 0) and (0, 5)
            // mapped into view-manager co-ordinates, so the frame drawn outside the rectangle lies
            // inside the returned area.
            if (bplanChild != null && bplanChild.PlanView != null && bplanChild.PlanView.ActivePlanChild == this.owner) {
                Vector2 vector = bplanChild.PlanView.DCtoViewManC(default(Point));
                Vector2 vector2 = bplanChild.PlanView.DCtoViewManC(new Point(0, V2DPlanChild.ActiveFrameWidth));
                double distanceTo = vector.GetDistanceTo(vector2);
                v2DBoundingBox.Inflate(distanceTo);
                return v2DBoundingBox;
            }
            // Otherwise the box grows by scale times line width over 1000; for example, scale 100
            // and width 0.5 give 0.05.
            v2DBoundingBox.Inflate(scale * this.lineProperties.Width / 1000.0);
            return v2DBoundingBox;
        }

        /// <summary>
        /// Gets lines.
        /// </summary>
        public override Line2List GetLines() {
            // Returns null, not an empty list, when the object is neither visible nor drawn in
            // selected-only mode.
            if (!Visible && !DrawSelectedOnly) {
                return null;
            }
            Line2List line2List = new Line2List();
            // The four edges run p1, (p1.x, p2.y), p2, (p2.x, p1.y) and back to p1, closing the
            // rectangle.
            line2List.Add(new Line2(this.line.p1, new Vector2(this.line.p1.x, this.line.p2.y)));
            line2List.Add(new Line2(new Vector2(this.line.p1.x, this.line.p2.y), this.line.p2));
            line2List.Add(new Line2(this.line.p2, new Vector2(this.line.p2.x, this.line.p1.y)));
            line2List.Add(new Line2(new Vector2(this.line.p2.x, this.line.p1.y), this.line.p1));
            return line2List;
        }

        /// <summary>
        /// Draws the paper space plan child.
        /// </summary>
        /// <param name="viewMap">View map.</param>
        /// <param name="graphics">Graphics object.</param>
        /// <param name="drawingFlags">Drawing flags.</param>
        public override void Draw(ViewMap2D viewMap, Graphics graphics, V2DObjectDrawingFlags drawingFlags) {
            // Ordinary drawing is skipped in selected-only mode; DrawSelected handles that case.
            if (!Visible || this.DrawSelectedOnly) {
                return;
            }
            Color color = this.lineProperties.LineColor;
            // Highlighting replaces the line color, then Pale is applied to whichever color was
            // chosen, so both flags together give a pale highlight color.
            if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Highlighted)) {
                color = DrawUtil.HighlightColor;
            }
            if (FlagSet.AllFlagsSet(drawingFlags, V2DObjectDrawingFlags.Pale)) {
                color = DrawUtil.PaleColorFrom(color);
            }
            this.DrawDashedRect(viewMap, graphics, color);
        }

        /// <summary>
        /// Draws the selected plan child.
        /// </summary>
        /// <param name="viewMap">View map.</param>
        /// <param name="graphics">Graphics object.</param>
        public override void DrawSelected(ViewMap2D viewMap, Graphics graphics) {
            // Unlike Draw, this runs when DrawSelectedOnly is set even if the object is hidden,
            // and it always uses the stored line color.
            if (!Visible && !DrawSelectedOnly) {
                return;
            }
            this.DrawDashedRect(viewMap, graphics, this.lineProperties.LineColor);
        }

        /// <summary>
        /// Snaps to point.
        /// </summary>
        /// <param name="viewMap">View map.</param>
        /// <param name="point">Location to snap.</param>
        /// <param name="snapPoint">The snap point.</param>
        /// <param name="distance">Maximum distance.</param>
        public override bool SnapToPoint(ViewMap2D viewMap, Vector2 point, Vector2 snapPoint, double distance) {
            bool found = false;
            double nearestDistance = 0.0;
            double distanceTo = 0.0;
            Vector2 vector = null;
            // Candidates are the four corners, in the same order as the edges in GetLines.
            Vector2List vector2List = new Vector2List(4)
            {
                new Vector2(this.line.p1),
                new Vector2(this.line.p1.x, this.line.p2.y),
                new Vector2(this.line.p2),
                new Vector2(this.line.p2.x, this.line.p1.y)
            };
            foreach (Vector2 snapPoint2 in vector2List) {
                distanceTo = point.GetDistanceTo(snapPoint2);
                // A corner exactly at the maximum distance still counts. With corners (0, 0) and
                // (10, 5), point (9, 4) and distance 2, only (10, 5), about 1.41 away, qualifies
                // and becomes the snap point.
                if (distance >= distanceTo) {
                    if (!found) {
                        nearestDistance = distanceTo;
                        vector = snapPoint2;
                        found = true;
                    }
                    else if (distanceTo < nearestDistance) {
                        nearestDistance = distanceTo;
                        vector = snapPoint2;
                    }
                }
            }
            if (found) {
                // A null snapPoint is allowed; the result is still true.
                if (snapPoint != null) {
                    snapPoint.CopyValuesFrom(vector);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Snaps to line segment.
        /// </summary>
        /// <param name="viewMap">View map.</param>
        /// <param name="point">Location to snap.</param>
        /// <param name="snapLine">The snap line.</param>
        /// <param name="snapPoint">The snap point.</param>
        /// <param name="distance">Maximum distance.</param>
        public override bool SnapToLine(ViewMap2D viewMap, Vector2 point, Line2 snapLine, Vector2 snapPoint, double distance) {
            bool found = false;
            double nearestDistance = 0.0;
            double distanceTo = 0.0;
            Vector2 vector = null;
            Line2 line = null;
            Line2List line2List = new Line2List(4)
            {
                new Line2(this.line.p1, new Vector2(this.line.p1.x, this.line.p2.y)),
                new Line2(new Vector2(this.line.p1.x, this.line.p2.y), this.line.p2),
                new Line2(this.line.p2, new Vector2(this.line.p2.x, this.line.p1.y)),
                new Line2(new Vector2(this.line.p2.x, this.line.p1.y), this.line.p1)
            };
            foreach (Line2 line2 in line2List) {
                // Edges shorter than about 1e-10 are skipped, which drops two edges when the
                // rectangle has zero width or height.
                if (!(line2.Length < 1.0000000000000002E-10)) {
                    Vector2 perpendicularPoint = line2.PerpendicularPoint(point);
                    // Only perpendicular feet that fall within an edge count. With corners (0, 0)
                    // and (10, 5), point (4, 6) and distance 2, the foot (4, 5) on the edge at y
                    // 5, 1 away, is chosen. Point (11, 6) projects to (11, 5) and (10, 6), both
                    // off their segments, so nothing is snapped even though a corner is near.
                    if (line2.OnLineSegment(perpendicularPoint)) {
                        distanceTo = point.GetDistanceTo(perpendicularPoint);
                        if (distance >= distanceTo) {
                            if (!found) {
                                nearestDistance = distanceTo;
                                vector = perpendicularPoint;
                                line = line2;
                                found = true;
                            }
                            else if (nearestDistance > distanceTo) {
                                nearestDistance = distanceTo;
                                vector = perpendicularPoint;
                                line = line2;
                            }
                        }
                    }
                }
            }
            if (found) {
                if (snapPoint != null) {
                    snapPoint.CopyValuesFrom(vector);
                }
                if (snapLine != null) {
                    // The chosen edge is written into snapLine through CopyValuesTo, and each
                    // output is filled only when it is not null.
                    line.CopyValuesTo(snapLine);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects object by a point.
        /// </summary>
        /// <param name="viewMap">View map.</param>
        /// <param name="point">Location to test.</param>
        /// <param name="distance">Maximum distance, and on output distance to selected object.</param>
        public override bool SelectByPoint(ViewMap2D viewMap, Vector2 point, ref double distance) {
            // Fresh outputs are passed so that SnapToLine reports the snap point; on a miss, false
            // is returned and distance is left unchanged.
            Line2 line = new Line2();
            Vector2 snapPoint = new Vector2();
            if (!this.SnapToLine(viewMap, point, line, snapPoint, distance)) {
                return false;
            }
            // On a hit, distance is replaced by the actual distance to the nearest edge point,
            // which is never more than the input limit.
            distance = point.GetDistanceTo(snapPoint);
            return true;
        }

        /// <summary>
        /// Selects object by a rectangle.
        /// </summary>
        /// <param name="viewMap">View map.</param>
        /// <param name="rect">Bounding rectangle.</param>
        /// <param name="distance">Maximum distance, and on output distance to selected object.</param>
        public override bool SelectByRect(ViewMap2D viewMap, BBox2 rect, ref double distance) {
            // Rectangle selection never picks this object; it is selected only by a point near one
            // of its edges.
            return false;
        }
        #endregion

        /// <summary>
        /// Performs hit test on plan child frame.
        /// </summary>
        /// <param name="viewMap">View map.</param>
        /// <param name="point">Device coordinates.</param>
        /// <param name="hookID">Hook ID of the hit hook, -1 if not hit any hooks.</param>
        public bool FrameHitTest(ViewMap2D viewMap, Point point, ref int hookID) {
            // A null view map returns false before hookID is reset, so the caller's value is left
            // as it was.
            if (viewMap == null) {
                return false;
            }
            hookID = -1;
            Point p = viewMap.ViewManCtoDC(this.line.p1);
            Point p2 = viewMap.ViewManCtoDC(this.line.p2);
            Point location = new Point(Util.Min(p.X, p2.X), Util.Min(p.Y, p2.Y));
            Size size = new Size(Math.Abs(p2.X - p.X), Math.Abs(p2.Y - p.Y));
            Rectangle bounds = new Rectangle(location, size);
            // Points outside the rectangle grown by the frame width on every side can't hit the
            // frame and are rejected at once.
            Rectangle rect = new Rectangle(bounds.Left + 1 - V2DPlanChild.ActiveFrameWidth, bounds.Top + 1 - V2DPlanChild.ActiveFrameWidth, bounds.Width + 2 * V2DPlanChild.ActiveFrameWidth, bounds.Height + 2 * V2DPlanChild.ActiveFrameWidth);
            if (!rect.Contains(point)) {
                return false;
            }
            // Corner squares are tested first and give hook IDs by device position: top-left 1,
            // bottom-left 0, bottom-right 3, top-right 2.
            rect = new Rectangle(bounds.Left + 1 - V2DPlanChild.ActiveFrameWidth, bounds.Top + 1 - V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth);
            if (rect.Contains(point)) {
                hookID = 1;
                return true;
            }
            rect = new Rectangle(bounds.Left + 1 - V2DPlanChild.ActiveFrameWidth, bounds.Bottom, V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth);
            if (rect.Contains(point)) {
                hookID = 0;
                return true;
            }
            rect = new Rectangle(bounds.Right, bounds.Bottom, V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth);
            if (rect.Contains(point)) {
                hookID = 3;
                return true;
            }
            rect = new Rectangle(bounds.Right, bounds.Top + 1 - V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth, V2DPlanChild.ActiveFrameWidth);
            if (rect.Contains(point)) {
                hookID = 2;
                return true;
            }
            // Side bars count as hits with hookID still -1. A point inside the rectangle, such as
            // (30, 10) for a rectangle from (10, 5) to (50, 20), passes the first test but matches
            // no piece and returns false.
            rect = new Rectangle(bounds.Left + 1 - V2DPlanChild.ActiveFrameWidth, bounds.Top + 1, V2DPlanChild.ActiveFrameWidth, bounds.Height - 1);
            if (rect.Contains(point)) {
                return true;
            }
            rect = new Rectangle(bounds.Left + 1, bounds.Bottom, bounds.Width - 1, V2DPlanChild.ActiveFrameWidth);
            if (rect.Contains(point)) {
                return true;
            }
            rect = new Rectangle(bounds.Right, bounds.Top + 1, V2DPlanChild.ActiveFrameWidth, bounds.Height - 1);
            if (rect.Contains(point)) {
                return true;
            }
            rect = new Rectangle(bounds.Left + 1, bounds.Top + 1 - V2DPlanChild.ActiveFrameWidth, bounds.Width - 1, V2DPlanChild.ActiveFrameWidth);
            return rect.Contains(point);
        }

        #region Public Instance Members

        /// <summary>
        /// Gets a transformation matrix for transforming 2D plan child from child view to parent view.
        /// </summary>
        public Matrix4 Transformation {
            // Maps child view co-ordinates into the parent plan by a uniform scale followed by a
            // translation to the first corner.
            get {
                BPlanChild2D bplanChild2D = this.owner as BPlanChild2D;
                if (bplanChild2D != null) {
                    PlanChildViewMap planMap = bplanChild2D.ViewMapChild as PlanChildViewMap;
                    // The base scale is the parent view manager's scale over the child view
                    // manager's; for example, 200 over 100 gives 2.
                    double scale = (double)bplanChild2D.PlanView.ViewMan2D.Scale / ((ViewMan2D)bplanChild2D.ViewMapChild.ViewMan).Scale;
                    // Unless the scale is fixed, the ratio of the child view map's X scale to the
                    // parent's is also applied; with 3 and 1.5, the scale above becomes 4.
                    if (!bplanChild2D.FixedScale && planMap != null) {
                        scale *= planMap.CoordinateTransform.ScaleX / bplanChild2D.PlanView.CoordTransform.ScaleX;
                    }
                    Matrix4 matrix = Matrix4.Scaling(scale, scale, 1.0);
                    Vector3 v = new Vector3(this.line.p1.x, this.line.p1.y, 0.0);
                    // The child map's offsets are converted with the parent's scales, with X added
                    // and Y subtracted. With p1 (10, 20), offsets 30 and 15 and parent scales 1.5,
                    // the translation is (30, 10).
                    if (planMap != null) {
                        v.x += planMap.CoordinateTransform.OffsetX / bplanChild2D.PlanView.CoordTransform.ScaleX;
                        v.y -= planMap.CoordinateTransform.OffsetY / bplanChild2D.PlanView.CoordTransform.ScaleY;
                    }
                    matrix.PostTranslate(v);
                    return matrix;
                }
                // Owners that are not a BPlanChild2D get a plain translation to p1 with no
                // scaling.
                return Matrix4.Translation(this.line.p1.x, this.line.p1.y, 0.0);
            }
        }

        /// <summary>
        /// Clones the object.
        /// </summary>
        public override object Clone() {
            return new V2DPlanChild(this);
        }

        /// <summary>
        /// Transforms the object.
        /// </summary>
        /// <param name="matrix">Transformation matrix.</param>
        public override void Transform(Matrix4 matrix) {
            // Edges and corners are rebuilt axis-parallel from the two endpoints wherever they are
            // used, so after a rotation the object is the axis-parallel rectangle spanned by the
            // transformed corners.
            this.line.Transform(matrix);
        }

        /// <summary>
        /// Gets the serialized data.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Base data is written first; the two keys must match those read in the serialization
            // constructor.
            base.GetObjectData(info, context);
            info.AddValue("Line", this.line);
            info.AddValue("LineProperties", this.lineProperties);
        }
        #endregion

        #region Protected Instance Fields

        /// <summary>
        /// The line.
        /// </summary>
        protected Line2 line;

        /// <summary>
        /// The line properties.
        /// </summary>
        protected LineProperties lineProperties;
        #endregion
    }
}
