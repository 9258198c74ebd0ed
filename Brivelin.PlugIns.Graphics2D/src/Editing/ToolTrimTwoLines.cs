/*
 * Trims or extends two 2D lines so that they meet at their intersection. The line to trim comes
 * from the constructor or from a first ToolChooseObject pick, and the target comes from a second
 * chooser. Once both are known, Initialize checks their exact types and builds a
 * CursorTrimTwoLines. SetupTrimLine projects both lines into view coordinates, stores their
 * intersection, classifies it into a TrimResultState and fills the cursor's preview segment lists;
 * ModifyCursorOnReplace reruns it whenever the cursor crosses the target line. PerformTrim writes
 * the stored intersection into the world endpoints under one undo entry, and TransferObject and
 * TransferPoint decide whether a side click must come first.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using System;
using System.Collections.Generic;
namespace Brivelin.PlugIns.Graphics2D.Editing
{
    public class ToolTrimTwoLines : Tool
    {
        /// <summary>
        /// Used only by Initialize, which matches exact runtime types, so a subclass of BaseLine is
        /// rejected as the line to trim.
        /// </summary>
        public static Type[] SupportedObjectTypes = new Type[1] { typeof(BaseLine) };
        /// <summary>
        /// Filters both choosers and is checked by exact type in Initialize.
        /// </summary>
        public static Type[] SupportedTargetTypes = new Type[1] { typeof(BaseLine) };
        /// <summary>
        /// Guards OnActivate so the target chooser is pushed at most once, even if the tool is
        /// activated again after that chooser finishes.
        /// </summary>
        private bool isFirstActivation = true;
        private BaseObject objectToTrim;
        private BaseObject targetObject;
        private ViewMan2D viewMan;
        /// <summary>
        /// Target line in view coordinates, rebuilt by SetupTrimLine; while it is null,
        /// TransferPoint fails and ModifyCursorOnReplace does nothing.
        /// </summary>
        private Line2 targetLine;
        /// <summary>
        /// Side of targetLine the cursor was last seen on; it starts false and decides which piece
        /// is cut when a line is clipped.
        /// </summary>
        private bool onLeftSide;
        /// <summary>
        /// Holds the single intersection stored by SetupTrimLine; when it is empty, PerformTrim
        /// does nothing.
        /// </summary>
        private readonly List<IntersectionResult> intersections = new List<IntersectionResult>(2);
        /// <summary>
        /// Starts as NoIntersection, the enum's first value, until SetupTrimLine classifies the
        /// pair.
        /// </summary>
        private ToolTrimTwoLines.TrimResultState trimState;

        public ToolTrimTwoLines(Document doc, BFoil foil, BaseObject sourceObject)
          : base(doc, foil, (string)null, (Cursor)null, Tool.ExclusiveMode.Foil)
        {
            this.restrictToWorkingPlane = false;
            this.restrictToStartViewMap = true;
            // Every later calculation converts through this view manager, so a view manager that
            // is not 2D makes construction throw.
            this.viewMan = this.startViewMap.ViewMan as ViewMan2D;
            if (this.viewMan == null)
                throw new BaseNotSupportedException("The trim lines tool only supports 2D-views.");
            // With no source, objectToTrim stays null, and OnDataReceived then takes the first
            // chosen object as the line to trim.
            if (sourceObject == null)
                return;
            this.objectToTrim = sourceObject;
        }

        public override void OnActivate()
        {
            base.OnActivate();
            // Rebinds to the active view map when it is 2D; otherwise the view map from
            // construction stays in use.
            if (Application.ActiveViewMap.ViewMan is ViewMan2D)
            {
                this.startViewMap = Application.ActiveViewMap;
                this.currentViewMap = this.startViewMap;
                this.viewMan = this.startViewMap.ViewMan as ViewMan2D;
            }
            if (!this.isFirstActivation)
                return;
            this.isFirstActivation = false;
            // A chooser is needed here only when the line to trim came from the constructor;
            // otherwise OnDataReceived pushes it after the first pick.
            if (this.objectToTrim == null || this.targetObject != null)
                return;
            ToolChooseObject toolChooseObject = new ToolChooseObject(this.document, this.foil, string.Empty);
            foreach (Type supportedTargetType in ToolTrimTwoLines.SupportedTargetTypes)
                toolChooseObject.DetectionArgs.IncludeTypes.Add(supportedTargetType);
            this.document.ToolStack.Push(toolChooseObject, false);
        }

        public override void OnDataReceived(Tool.Result result)
        {
            // The chosen object is read from resultingObject, not from the result parameter; a
            // result that is not a BaseObject goes straight to base.
            BaseObject baseObject = this.resultingObject as BaseObject;
            if (baseObject != null)
            {
                // The first pick becomes the line to trim, and a chooser limited to target types
                // is pushed to get the target.
                if (this.objectToTrim == null)
                {
                    this.objectToTrim = baseObject;
                    ToolChooseObject targetChooser = new ToolChooseObject(this.document, this.foil, string.Empty);
                    foreach (Type supportedTargetType in ToolTrimTwoLines.SupportedTargetTypes)
                        targetChooser.DetectionArgs.IncludeTypes.Add(supportedTargetType);
                    this.document.ToolStack.Push(targetChooser, true);
                }
                else if (this.targetObject == null)
                {
                    // The second pick completes the pair; Initialize throws if either exact type
                    // is unsupported.
                    this.targetObject = baseObject;
                    this.Initialize();
                    this.UpdateAllViews(ViewUpdateReason.Standard);
                }
            }
            base.OnDataReceived(result);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            this.UpdateAllViews(ViewUpdateReason.NotSpecified);
            // The point is stored before any check, so ModifyCursorOnReplace always tests the
            // latest position.
            this.currentPoint = point;
            CursorTrimTwoLines cursor = this.cursor as CursorTrimTwoLines;
            if (cursor == null)
                return Tool.Result.Failed;
            // A click before both lines are chosen and targetLine exists is rejected.
            if (this.objectToTrim == null || this.targetObject == null || this.targetLine == (Line2)null)
                return Tool.Result.Failed;
            this.PerformTrim();
            return Tool.Result.Done;
        }

        public override Tool.Result TransferObject()
        {
            // Clipping needs a click to choose the side to remove, so a point is requested; pure
            // extension has one outcome and runs at once; NothingToDo finishes unchanged;
            // NoIntersection falls to base.
            if (this.trimState == ToolTrimTwoLines.TrimResultState.Clipping || this.trimState == ToolTrimTwoLines.TrimResultState.ClipAndExtend)
                return Tool.Result.NoPoint;
            if (this.trimState == ToolTrimTwoLines.TrimResultState.Extension)
            {
                this.PerformTrim();
                return Tool.Result.Done;
            }
            if (this.trimState == ToolTrimTwoLines.TrimResultState.NothingToDo)
                return Tool.Result.Done;
            return base.TransferObject();
        }

        /// <summary>
        /// Modifies the current copy of the cursor when it is replaced by the system.
        /// </summary>
        /// <param name="viewMap">The new current view map.</param>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            // Only the cursor of the current view map is refreshed.
            if (viewMap != this.currentViewMap)
                return;
            if (this.targetLine != (Line2)null)
            {
                bool right = this.onLeftSide;
                // The previous side is kept before the current point, converted to view
                // coordinates, is tested against targetLine.
                this.onLeftSide = this.targetLine.OnLeftSide(new Vector2(this.viewMan.WCtoViewManC(this.currentPoint)));
                // Rebuilding only when the side changes keeps the preview matched to what a click
                // would remove, without recomputing on every move.
                if (this.onLeftSide != right)
                    this.SetupTrimLine();
            }
        }

        /// <summary>Sets the appropriate statusbar text for this tool.</summary>
        public override void SetStatusbarText()
        {
            // The same step-two text is set whichever selection step is active.
            Application.StatusbarText = ResourceHelper.GetString("strToolTrimStep2");
        }

        /// <summary>
        /// Sets up an instance of <see cref="CursorTrimTwoLines" /> and associates it with this tool.
        /// </summary>
        private void Initialize()
        {
            Type objectType = this.objectToTrim.GetType();
            Type targetType = this.targetObject.GetType();
            bool objectSupported = false;
            bool targetSupported = false;
            // Types are compared with ==, so only exact matches pass; a mismatch throws instead of
            // building a cursor.
            foreach (Type supportedObjectType in ToolTrimTwoLines.SupportedObjectTypes)
            {
                if (objectType == supportedObjectType)
                {
                    objectSupported = true;
                    break;
                }
            }
            foreach (Type supportedTargetType in ToolTrimTwoLines.SupportedTargetTypes)
            {
                if (targetType == supportedTargetType)
                {
                    targetSupported = true;
                    break;
                }
            }
            if (!objectSupported || !targetSupported)
                throw new BaseNotSupportedException("Selected object is not supported by the trim tool.");
            // The cursor must exist before SetupTrimLine runs, because that method returns early
            // without a CursorTrimTwoLines.
            this.cursor = new CursorTrimTwoLines(this);
            this.SetupTrimLine();
        }

        /// <summary>
        /// Sets up the trim line and the additional segments.
        /// </summary>
        private void SetupTrimLine()
        {
            CursorTrimTwoLines cursor = this.cursor as CursorTrimTwoLines;
            if (cursor == null)
                return;
            // Both preview lists and the stored intersection are reset on every rebuild, so stale
            // segments never survive a side change.
            cursor.SegmentsToAdd.Clear();
            cursor.SegmentsToDel.Clear();
            this.intersections.Clear();
            BaseLine baseLine = this.targetObject as BaseLine;
            // With a target that is not a BaseLine, the method stops with empty lists and leaves
            // targetLine unchanged.
            if (baseLine == null)
                return;
            // Endpoints are projected into view coordinates, so the intersection and side tests
            // happen in the view plane.
            Vector3 v1 = this.viewMan.WCtoViewManC(baseLine.StartPoint);
            Vector3 v2 = this.viewMan.WCtoViewManC(baseLine.EndPoint);
            this.targetLine = new Line2(v1.x, v1.y, v2.x, v2.y);
            BaseLine objectTrim = this.objectToTrim as BaseLine;
            if (objectTrim != null)
            {
                Line2 line2 = new Line2(new Vector2(this.viewMan.WCtoViewManC(objectTrim.StartPoint)), new Vector2(this.viewMan.WCtoViewManC(objectTrim.EndPoint)));
                // LambdaA is measured along the line to trim (it is checked against line2's
                // points) and LambdaB along the target; values from 0 to 1 lie on the segment.
                IntersectionResult intersection = line2.Intersection(this.targetLine);
                this.intersections.Add(intersection);
                if (!intersection.IsIntersecting)
                {
                    this.trimState = ToolTrimTwoLines.TrimResultState.NoIntersection;
                    // Parallel lines do not meet: nothing is previewed, and PerformTrim finds no
                    // intersection to trim to.
                    this.intersections.Clear();
                    return;
                }
                else
                {
                    // If the intersection is already an endpoint of both lines, the lines already
                    // meet and nothing is previewed, though the intersection stays stored.
                    if (Util.NearEqual(intersection.LambdaA, 0.0) && line2.p1.NearEqual(intersection.Intersection2) || Util.NearEqual(intersection.LambdaA, 1.0) && line2.p2.NearEqual(intersection.Intersection2))
                    {
                        if (Util.NearEqual(intersection.LambdaB, 0.0) && this.targetLine.p1.NearEqual(intersection.Intersection2) || Util.NearEqual(intersection.LambdaB, 1.0) && this.targetLine.p2.NearEqual(intersection.Intersection2))
                        {
                            this.trimState = ToolTrimTwoLines.TrimResultState.NothingToDo;
                            return;
                        }
                    }
                    // Example: trimming (0,0)-(2,0) against (1,1)-(1,3) meets at (1,0) with
                    // LambdaA 0.5 and LambdaB -0.5, one inside and one outside, so the state is
                    // ClipAndExtend; both outside gives Extension and both inside gives Clipping.
                    if ((intersection.LambdaA < 0.0 || intersection.LambdaA > 1.0) && (intersection.LambdaB < 0.0 || intersection.LambdaB > 1.0))
                        this.trimState = ToolTrimTwoLines.TrimResultState.Extension;
                    else if (intersection.LambdaA >= 0.0 && intersection.LambdaA <= 1.0 && (intersection.LambdaB >= 0.0 && intersection.LambdaB <= 1.0))
                        this.trimState = ToolTrimTwoLines.TrimResultState.Clipping;
                    else
                        this.trimState = ToolTrimTwoLines.TrimResultState.ClipAndExtend;
                }
                // A parameter outside the segment adds an extension preview from the nearer end to
                // the intersection: from p2 when above 1, from p1 when below 0; in the example the
                // target gets (1,0)-(1,1).
                if (intersection.LambdaA < 0.0 || intersection.LambdaA > 1.0)
                {
                    Line2 line3 = intersection.LambdaA >= 0.0 ? new Line2(line2.p2, intersection.Intersection2) : new Line2(intersection.Intersection2, line2.p1);
                    cursor.SegmentsToAdd.Add(line3);
                }
                if (intersection.LambdaB < 0.0 || intersection.LambdaB > 1.0)
                {
                    Line2 line3 = intersection.LambdaB >= 0.0 ? new Line2(this.targetLine.p2, intersection.Intersection2) : new Line2(intersection.Intersection2, this.targetLine.p1);
                    cursor.SegmentsToAdd.Add(line3);
                }
                // When the intersection lies on the line to trim, the piece on the cursor's side
                // of targetLine is marked for deletion: p1 to the intersection if p1 shares that
                // side, otherwise the intersection to p2.
                if (intersection.LambdaA >= 0.0 && intersection.LambdaA <= 1.0)
                {
                    bool p1OnLeftSide = this.targetLine.OnLeftSide(line2.p1);
                    Line2 line3 = p1OnLeftSide && this.onLeftSide || !p1OnLeftSide && !this.onLeftSide ? new Line2(line2.p1, intersection.Intersection2) : new Line2(intersection.Intersection2, line2.p2);
                    cursor.SegmentsToDel.Add(line3);
                }
                // A target that is only extended has no piece to delete.
                if (intersection.LambdaB < 0.0 || intersection.LambdaB > 1.0)
                    return;
                // The target piece is chosen by comparing onLeftSide, which was measured against
                // targetLine, with the side of line2 that the target's start lies on.
                bool targetP1OnLeftSide = line2.OnLeftSide(this.targetLine.p1);
                Line2 targetPiece = targetP1OnLeftSide && this.onLeftSide || !targetP1OnLeftSide && !this.onLeftSide ? new Line2(this.targetLine.p1, intersection.Intersection2) : new Line2(intersection.Intersection2, this.targetLine.p2);
                cursor.SegmentsToDel.Add(targetPiece);
            }
        }

        private void PerformTrim()
        {
            // With no stored intersection, as for lines that do not meet, the click changes
            // nothing.
            if (this.intersections.Count == 0)
                return;
            // View managers are re-enabled in the finally block only if this call reports that it
            // disabled them.
            bool viewMansDisabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.AlsoCursor);
            try
            {
                BaseLine lineToTrim = this.objectToTrim as BaseLine
                  , targetBaseLine = this.targetObject as BaseLine;
                if (lineToTrim != null && targetBaseLine != null)
                {
                    if (this.intersections.Count >= 1)
                    {
                        // Side tests use the line rebuilt from the current world endpoints, while
                        // the intersection is the one stored by the last SetupTrimLine.
                        Line2 lineInView = new Line2(new Vector2(this.viewMan.WCtoViewManC(lineToTrim.StartPoint)), new Vector2(this.viewMan.WCtoViewManC(lineToTrim.EndPoint)));
                        IntersectionResult intersection = this.intersections[0];
                        // One world point, converted back from view coordinates, is copied into
                        // every endpoint that moves.
                        Vector3 intersectionPoint = this.viewMan.ViewManCtoWC(intersection.Intersection2);
                        // Both lines are recorded in one undo entry before any change and are
                        // removed from the view managers, so they can be reinserted with their new
                        // geometry.
                        this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Manipulation, ResourceHelper.GetString("strToolTrimLinesUndo"), null, false);
                        this.document.DocUndoManager.AddElement(lineToTrim);
                        this.document.DocUndoManager.AddElement(targetBaseLine);
                        this.document.ViewManRemove(lineToTrim, false);
                        this.document.ViewManRemove(targetBaseLine, false);
                        // Extension moves the endpoint nearer the intersection: the start when
                        // LambdaA is below 0, the end when it is above 1.
                        if (intersection.LambdaA < 0.0 || intersection.LambdaA > 1.0)
                        {
                            if (intersection.LambdaA < 0.0)
                                lineToTrim.StartPoint.CopyValuesFrom(intersectionPoint);
                            else
                                lineToTrim.EndPoint.CopyValuesFrom(intersectionPoint);
                        }
                        // The target is extended the same way; in the example LambdaB is -0.5, so
                        // the target start (1,1) moves to (1,0).
                        if (intersection.LambdaB < 0.0 || intersection.LambdaB > 1.0)
                        {
                            if (intersection.LambdaB < 0.0)
                                targetBaseLine.StartPoint.CopyValuesFrom(intersectionPoint);
                            else
                                targetBaseLine.EndPoint.CopyValuesFrom(intersectionPoint);
                        }
                        // Clipping moves the endpoint on the cursor's side, as previewed; in the
                        // example, with the cursor on the x<1 side, the start (0,0) moves to
                        // (1,0), leaving (1,0)-(2,0).
                        if (intersection.LambdaA >= 0.0 && intersection.LambdaA <= 1.0)
                        {
                            bool startOnLeft = this.targetLine.OnLeftSide(lineInView.p1);
                            if (startOnLeft && this.onLeftSide || !startOnLeft && !this.onLeftSide)
                                lineToTrim.StartPoint.CopyValuesFrom(intersectionPoint);
                            else
                                lineToTrim.EndPoint.CopyValuesFrom(intersectionPoint);
                        }
                        if (intersection.LambdaB >= 0.0 && intersection.LambdaB <= 1.0)
                        {
                            bool targetStartOnLeft = lineInView.OnLeftSide(this.targetLine.p1);
                            if (targetStartOnLeft && this.onLeftSide || !targetStartOnLeft && !this.onLeftSide)
                                targetBaseLine.StartPoint.CopyValuesFrom(intersectionPoint);
                            else
                                targetBaseLine.EndPoint.CopyValuesFrom(intersectionPoint);
                        }
                        // Both lines are reinserted before the undo entry closes, so the updated
                        // geometry is displayed.
                        this.document.ViewManInsert(targetBaseLine, false);
                        this.document.ViewManInsert(lineToTrim, false);
                        this.document.DocUndoManager.CloseEntry();
                    }
                }
            }
            finally
            {
                if (viewMansDisabled)
                    this.document.EnableAllViewMans(true);
            }
        }

        /// <summary>
        /// Classifies a pair by where the intersection falls: nowhere, already at an endpoint of
        /// both lines, beyond both segments, within both, or within one and beyond the other.
        /// </summary>
        private enum TrimResultState
        {
            NoIntersection,
            NothingToDo,
            Extension,
            Clipping,
            ClipAndExtend,
        }
    }
}
