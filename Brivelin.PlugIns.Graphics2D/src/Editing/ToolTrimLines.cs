/*
 * Trims or extends one 2D line or polyline object against a cutting line picked in a 2D view. On
 * the first click, the snapped line held by CursorTrimLines becomes the cutting line, and the side
 * of it the click lies on becomes the picked side. UpdateTrimInfo then fills the cursor's
 * SegmentsToAdd and SegmentsToDel lists as a preview and sets mResultState. A pure extension is
 * applied at once, while a clip waits for a second click; until then, moving the mouse across the
 * cutting line flips the side and rebuilds the preview. DoAction recomputes the same geometry and
 * writes it to the document under undo entries. All geometry is worked out in view manager
 * coordinates and converted back to world coordinates only when stored.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
  public class ToolTrimLines : Tool
  {
    /// <summary>
    /// 0 while the cutting line is being picked; 1 once a clip is pending, so that the next click
    /// applies it.
    /// </summary>
    private int mActStep;
    private BaseObject mSourceObject;
    private ViewMan2D mViewManBase2D;
    private Line2 mClipLine;
    /// <summary>
    /// True when the picked side is left of mClipLine; segments on the picked side are the ones
    /// removed. For a polyline lying wholly on one side, UpdateTrimInfo overrides it with the empty
    /// side.
    /// </summary>
    private bool mToLeftSide;
    private TrimResultState mResultState;
    /// <summary>
    /// For a line this holds its single intersection result. For a polyline it holds only crossings
    /// that add an extension or split an edge. DoAction does nothing while it is empty.
    /// </summary>
    private readonly List<IntersectionResult> mIntersectionResults = new List<IntersectionResult>(2);

    public ToolTrimLines(Document doc, BFoil foil, BaseObject sourceObject)
      : base(doc, foil, (string) null, (Brivelin.CyCore.Cursors.Cursor) null, Tool.ExclusiveMode.DefaultOn)
    {
      this.restrictToWorkingPlane = false;
      this.restrictToStartViewMap = true;
      this.mViewManBase2D = this.startViewMap.ViewMan as ViewMan2D;
      if (this.mViewManBase2D == null)
        throw new BaseNotSupportedException("The trim lines tool only supports 2D-views.");
      // A null source leaves the tool with no source and no trim cursor; OnDataReceived replaces
      // the source with a picked object.
      if (!(sourceObject is BaseObject))
        return;
      this.mSourceObject = sourceObject;
      this.InitTool();
    }

    public override void OnActivate()
    {
      base.OnActivate();
      // The view map is taken again on every activation that happens in a 2D view, because the
      // tool can be reactivated in a different view.
      ViewMan2D activeViewMan2D = Brivelin.CyCore.Application.ActiveViewMap.ViewMan as ViewMan2D;
      if (activeViewMan2D != null)
      {
        this.startViewMap = Brivelin.CyCore.Application.ActiveViewMap;
        this.currentViewMap = this.startViewMap;
        this.mViewManBase2D = activeViewMan2D;
      }
      this.UpdateAllViews(ViewUpdateReason.Repaint);
    }

    private void InitTool()
    {
      // Only exact type matches count, so an object whose type derives from BaseLine or BasePoly
      // is rejected.
      Type objectType = this.mSourceObject.GetType();
      bool supported = false;
      foreach (Type supportedType in ToolTrimLines.SupportedObjectTypes)
      {
        if (objectType == supportedType)
        {
          supported = true;
          break;
        }
      }
      if (!supported)
        throw new BaseNotSupportedException("Selected object is not supported by the trim tool.");
      this.cursor = new CursorTrimLines(this);
    }

    public override void OnDataReceived(Tool.Result result)
    {
      // A picked object handed over by the base tool becomes the new source, and the type check
      // and cursor are redone for it.
      if (this.resultingObject is BaseObject)
      {
        this.mSourceObject = (BaseObject) this.resultingObject;
        this.InitTool();
        this.UpdateAllViews(ViewUpdateReason.Repaint);
      }
      base.OnDataReceived(result);
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      this.UpdateAllViews(ViewUpdateReason.Notify);
      this.currentPoint = point;
      CursorTrimLines cursor = this.cursor as CursorTrimLines;
      if (cursor == null)
        return Tool.Result.Success;
      if (this.mActStep == 0)
      {
        if (cursor.ClipLine != (Line2) null)
        {
          // A copy of the snapped line is kept, so mClipLine does not share the instance held by
          // the cursor's snap data.
          this.mClipLine = new Line2(cursor.ClipLine);
          cursor.ClipLine = this.mClipLine;
          // The side of the click relative to the cutting line picks which part is trimmed.
          this.mToLeftSide = this.mClipLine.OnLeftSide(new Vector2(this.mViewManBase2D.WCtoViewManC(this.currentPoint)));
          this.UpdateTrimInfo();
          switch (this.mResultState)
          {
            case TrimResultState.Clipping:
            case TrimResultState.ClipAndExtend:
              // A clip needs a second click to confirm, so the step advances and the next
              // TransferPoint runs DoAction.
              ++this.mActStep;
              return Tool.Result.Failed;
            // An extension removes nothing, so it is applied on this same click.
            case TrimResultState.Extension:
              this.DoAction();
              return Tool.Result.Success;
            case TrimResultState.NothingToDo:
              return Tool.Result.Success;
          }
        }
      }
      else if (this.mActStep == 1 && (this.mResultState == TrimResultState.Clipping || this.mResultState == TrimResultState.ClipAndExtend))
      {
        this.DoAction();
        return Tool.Result.Success;
      }
      // Also reached for NoIntersection, when no cutting line is snapped, and for a step 1 click
      // with no clip pending.
      return Tool.Result.Failed;
    }

    public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
    {
      if (viewMap != this.currentViewMap)
        return;
      ViewMap2D viewMap2D = viewMap as ViewMap2D;
      if (viewMap2D == null)
        return;
      CursorTrimLines cursor = this.cursor as CursorTrimLines;
      if (cursor == null)
        return;
      if (this.mActStep == 0)
      {
        // During step 0 the cursor shows whichever line is snapped under it, or none.
        if (this.snapInfo != null && this.snapInfo.Count > 0 && this.snapInfo[0].Type == SnapData.SnapType.Line)
          cursor.ClipLine = this.snapInfo[0].SnapLine;
        else
          cursor.ClipLine = (Line2) null;
      }
      if (!(this.mClipLine != (Line2) null))
        return;
      // Only a change of side needs a new preview, so the recomputation is skipped while the mouse
      // stays on one side.
      bool mToLeftSide = this.mToLeftSide;
      this.mToLeftSide = this.mClipLine.OnLeftSide(new Vector2(this.mViewManBase2D.WCtoViewManC(this.currentPoint)));
      if (this.mToLeftSide == mToLeftSide)
        return;
      this.UpdateTrimInfo();
    }

    public override void SetStatusbarText()
    {
      if (this.mActStep == 0)
        Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strToolTrimStep1");
      else if (this.mActStep >= 1)
        Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strToolTrimStep2");
      else
        Brivelin.CyCore.Application.StatusbarText = string.Empty;
    }

    private void UpdateTrimInfo()
    {
      if (this.mClipLine == (Line2) null)
        return;
      CursorTrimLines cursor = this.cursor as CursorTrimLines;
      if (cursor == null)
        return;
      // The preview lists and the recorded intersections are rebuilt from scratch on every call.
      cursor.SegmentsToAdd.Clear();
      cursor.SegmentsToDel.Clear();
      this.mIntersectionResults.Clear();
      BaseLine sourceLine = this.mSourceObject as BaseLine;
      if (sourceLine != null)
      {
        Line2 line = new Line2(new Vector2(this.mViewManBase2D.WCtoViewManC(sourceLine.StartPoint)), new Vector2(this.mViewManBase2D.WCtoViewManC(sourceLine.EndPoint)));
        IntersectionResult intersectionResult = line.Intersection(this.mClipLine);
        this.mIntersectionResults.Add(intersectionResult);
        // LambdaA is read as the position along the source line, with 0 at p1 and 1 at p2. An
        // intersection already at an end needs no change and returns before any preview is built.
        // Example: for the line (0,0)-(10,0), a cutting line x=4 gives 0.4 and Clipping, while
        // x=15 gives 1.5 and Extension.
        if (!intersectionResult.IsIntersecting)
          this.mResultState = TrimResultState.NoIntersection;
        else if (Util.NearEqual(intersectionResult.LambdaA, 0.0) && line.p1.NearEqual(intersectionResult.Intersection2) || Util.NearEqual(intersectionResult.LambdaA, 1.0) && line.p2.NearEqual(intersectionResult.Intersection2))
        {
          this.mResultState = TrimResultState.NothingToDo;
          return;
        }
        else if (intersectionResult.LambdaA < 0.0 || intersectionResult.LambdaA > 1.0)
          this.mResultState = TrimResultState.Extension;
        else
          this.mResultState = TrimResultState.Clipping;
        if (this.mResultState == TrimResultState.Clipping)
        {
          bool startOnLeft = this.mClipLine.OnLeftSide(line.p1);
          // The part from the intersection to the end lying on the picked side is deleted. In the
          // example, clicking on p1's side of x=4 deletes (0,0)-(4,0).
          Line2 segment = !(startOnLeft && this.mToLeftSide || !startOnLeft && !this.mToLeftSide) ? new Line2(intersectionResult.Intersection2, line.p2) : new Line2(line.p1, intersectionResult.Intersection2);
          cursor.SegmentsToDel.Add(segment);
        }
        else if (this.mResultState == TrimResultState.Extension)
        {
          // A negative LambdaA lies before p1, so the new piece runs from the intersection to p1.
          // Otherwise it continues on from p2, as (10,0)-(15,0) does in the example.
          Line2 segment = intersectionResult.LambdaA >= 0.0 ? new Line2(line.p2, intersectionResult.Intersection2) : new Line2(intersectionResult.Intersection2, line.p1);
          cursor.SegmentsToAdd.Add(segment);
        }
      }
      BasePoly sourcePoly = this.mSourceObject as BasePoly;
      // A BaseLine source ends here.
      if (sourcePoly == null)
        return;
      Poly2 contour = new Poly2(this.mViewManBase2D.WCtoViewManC(sourcePoly.Polygon));
      // If every vertex lies on one side, the picked side is forced to the other, empty side, so
      // no edge is deleted just for lying on the picked side.
      bool allOnOneSide = true;
      bool firstOnLeft = this.mClipLine.OnLeftSide(contour.Points[0]);
      for (int index = 1; index < contour.Points.Count; ++index)
      {
        if (this.mClipLine.OnLeftSide(contour.Points[index]) != firstOnLeft)
        {
          allOnOneSide = false;
          break;
        }
      }
      if (allOnOneSide)
        this.mToLeftSide = !firstOnLeft;
      Line2List edges = contour.GetEdges();
      for (int index = 0; index < edges.Count; ++index)
      {
        Line2 edge = edges[index];
        IntersectionResult intersectionResult = edge.Intersection(this.mClipLine);
        if (intersectionResult.IsIntersecting && !(intersectionResult.Intersection2 == null))
        {
          // When the first edge of an open contour meets the cutting line before its start, that
          // edge can grow back to the line. The piece is added when the start vertex is off the
          // picked side; otherwise the whole edge is deleted.
          if (!contour.Closed && index == 0 && intersectionResult.LambdaA < 0.0)
          {
            Line2 extension = new Line2(intersectionResult.Intersection2, edge.p1);
            bool pointOnLeft = this.mClipLine.OnLeftSide(edge.p1);
            if (pointOnLeft && !this.mToLeftSide || !pointOnLeft && this.mToLeftSide)
            {
              cursor.SegmentsToAdd.Add(extension);
              this.mIntersectionResults.Add(intersectionResult);
            }
            else
              cursor.SegmentsToDel.Add(edge);
          }
          else if (!contour.Closed && index == edges.Count - 1 && intersectionResult.LambdaA > 1.0)
          {
            Line2 extension = new Line2(edge.p2, intersectionResult.Intersection2);
            bool pointOnLeft = this.mClipLine.OnLeftSide(edge.p2);
            if (pointOnLeft && !this.mToLeftSide || !pointOnLeft && this.mToLeftSide)
            {
              cursor.SegmentsToAdd.Add(extension);
              this.mIntersectionResults.Add(intersectionResult);
            }
            else
              cursor.SegmentsToDel.Add(edge);
          }
          else if (intersectionResult.LambdaA > 0.0 && intersectionResult.LambdaA < 1.0)
          {
            Line2 firstPart = new Line2(edge.p1, intersectionResult.Intersection2);
            Line2 secondPart = new Line2(intersectionResult.Intersection2, edge.p2);
            bool pointOnLeft = this.mClipLine.OnLeftSide(firstPart.p1);
            if (pointOnLeft && this.mToLeftSide || !pointOnLeft && !this.mToLeftSide)
              cursor.SegmentsToDel.Add(firstPart);
            else
              cursor.SegmentsToDel.Add(secondPart);
            this.mIntersectionResults.Add(intersectionResult);
          }
          else
          {
            // The intersection is on the edge's extension or at a vertex. The endpoint away from
            // it decides, and the whole edge is deleted when that end is on the picked side. Such
            // results are not recorded.
            bool pointOnLeft = this.mClipLine.OnLeftSide(intersectionResult.LambdaA > 0.0 ? edge.p1 : edge.p2);
            if (pointOnLeft && this.mToLeftSide || !pointOnLeft && !this.mToLeftSide)
              cursor.SegmentsToDel.Add(edge);
          }
        }
        else if (this.mClipLine.OnLeftSide(edge.p1) == this.mToLeftSide)
        {
          // An edge parallel to the cutting line has no intersection; on the picked side it goes.
          cursor.SegmentsToDel.Add(edge);
        }
      }
      // Without recorded intersections or preview segments, there is nothing to apply.
      if (this.mIntersectionResults.Count == 0 || cursor.SegmentsToAdd.Count == 0 && cursor.SegmentsToDel.Count == 0)
      {
        this.mResultState = TrimResultState.NoIntersection;
      }
      else
      {
        // Crossings that fall only on edge ends, either one at 0 or 1 or a pair at 0 and 1, change
        // nothing.
        if (this.mIntersectionResults.Count == 2 && Util.NearZero(this.mIntersectionResults[0].LambdaA) && Util.NearEqual(this.mIntersectionResults[1].LambdaA, 1.0) || this.mIntersectionResults.Count == 1 && (Util.NearZero(this.mIntersectionResults[0].LambdaA) || Util.NearEqual(this.mIntersectionResults[0].LambdaA, 1.0)))
        {
          this.mResultState = TrimResultState.NothingToDo;
        }
        else
        {
          // The state follows the preview lists: only additions give Extension, only deletions
          // give Clipping, and both give ClipAndExtend.
          if (cursor.SegmentsToAdd.Count > 0 && cursor.SegmentsToDel.Count == 0)
          {
            this.mResultState = TrimResultState.Extension;
          }
          else
          {
            if (cursor.SegmentsToAdd.Count == 0 && cursor.SegmentsToDel.Count > 0)
            {
              this.mResultState = TrimResultState.Clipping;
            }
            else
            {
              this.mResultState = TrimResultState.ClipAndExtend;
            }
          }
        }
      }
    }

    private void DoAction()
    {
      if (this.mIntersectionResults.Count == 0)
        return;
      // View updates and snapping are paused during the edit. The finally block re-enables them
      // only when this call disabled them, including when an exception escapes.
      bool viewMansDisabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.Visible | ViewManEnableToggleFlags.Snap);
      try
      {
        BaseLine sourceLine = this.mSourceObject as BaseLine;
        if (sourceLine != null && this.mIntersectionResults.Count >= 1)
        {
          Line2 line = new Line2(new Vector2(this.mViewManBase2D.WCtoViewManC(sourceLine.StartPoint)), new Vector2(this.mViewManBase2D.WCtoViewManC(sourceLine.EndPoint)));
          // The line is registered with undo before it changes, and it is taken out of the view
          // managers while its points move.
          this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Obj, ResourceHelper.GetString("strToolTrimLinesUndo"), null, false);
          this.document.DocUndoManager.AddElement(sourceLine);
          this.document.ViewManRemove(sourceLine, false);
          IntersectionResult intersectionResult = this.mIntersectionResults[0];
          // The intersection is converted back to world coordinates before being written into the
          // object's points.
          Vector3 point = this.mViewManBase2D.ViewManCtoWC(intersectionResult.Intersection2);
          if (this.mResultState == TrimResultState.Clipping)
          {
            bool startOnLeft = this.mClipLine.OnLeftSide(line.p1);
            // This uses the same side rule as the preview: the end on the picked side moves onto
            // the intersection.
            if (startOnLeft && this.mToLeftSide || !startOnLeft && !this.mToLeftSide)
              sourceLine.StartPoint.CopyValuesFrom(point);
            else
              sourceLine.EndPoint.CopyValuesFrom(point);
          }
          else if (this.mResultState == TrimResultState.Extension)
          {
            // A negative LambdaA means the new point lies before the start, so the start point is
            // moved; otherwise the end point is moved.
            if (intersectionResult.LambdaA < 0.0)
              sourceLine.StartPoint.CopyValuesFrom(point);
            else
              sourceLine.EndPoint.CopyValuesFrom(point);
          }
          this.document.ViewManInsert(sourceLine, false);
          this.document.DocUndoManager.CloseEntry();
        }
        BasePoly sourcePoly = this.mSourceObject as BasePoly;
        if (sourcePoly == null)
          return;
        // The polyline is rebuilt from the edges it keeps, using the same rules as the preview but
        // choosing the kept part instead of the deleted one.
        Poly2 contour = new Poly2(this.mViewManBase2D.WCtoViewManC(sourcePoly.Polygon));
        Line2List remainingEdges = new Line2List();
        Line2List edges = contour.GetEdges();
        for (int index = 0; index < edges.Count; ++index)
        {
          Line2 edge = edges[index];
          IntersectionResult intersectionResult = edge.Intersection(this.mClipLine);
          // Each edge is recomputed with the same side rules as UpdateTrimInfo, so the kept edges
          // match the preview. An edge parallel to the cutting line is kept unchanged when it lies
          // on the side that is not picked.
          if (!intersectionResult.IsIntersecting || intersectionResult.Intersection2 == null)
          {
            if (this.mClipLine.OnLeftSide(edge.p1) != this.mToLeftSide)
              remainingEdges.Add(edge);
          }
          else
          {
            if (!contour.Closed && index == 0 && intersectionResult.LambdaA < 0.0)
            {
              Line2 extendedEdge = new Line2(intersectionResult.Intersection2, edge.p2);
              bool pointOnLeft = this.mClipLine.OnLeftSide(edge.p1);
              if (pointOnLeft && !this.mToLeftSide || !pointOnLeft && this.mToLeftSide)
                remainingEdges.Add(extendedEdge);
            }
            else
            {
              if (!contour.Closed && index == edges.Count - 1 && intersectionResult.LambdaA > 1.0)
              {
                Line2 extendedEdge = new Line2(edge.p1, intersectionResult.Intersection2);
                bool pointOnLeft = this.mClipLine.OnLeftSide(edge.p2);
                if (pointOnLeft && !this.mToLeftSide || !pointOnLeft && this.mToLeftSide)
                  remainingEdges.Add(extendedEdge);
              }
              else
              {
                if (intersectionResult.LambdaA > 0.0 && intersectionResult.LambdaA < 1.0)
                {
                  Line2 firstPart = new Line2(edge.p1, intersectionResult.Intersection2);
                  Line2 secondPart = new Line2(intersectionResult.Intersection2, edge.p2);
                  if (this.mClipLine.OnLeftSide(firstPart.p1) && this.mToLeftSide || !this.mClipLine.OnLeftSide(firstPart.p1) && !this.mToLeftSide)
                    remainingEdges.Add(secondPart);
                  else
                    remainingEdges.Add(firstPart);
                }
                else
                {
                  bool pointOnLeft = this.mClipLine.OnLeftSide(intersectionResult.LambdaA > 0.0 ? edge.p1 : edge.p2);
                  if (pointOnLeft && !this.mToLeftSide || !pointOnLeft && this.mToLeftSide)
                    remainingEdges.Add(edge);
                }
              }
            }
          }
        }
        // The kept edges are chained into polygons with the source's closedness and winding, and a
        // cut can leave several pieces. Example: an open U-shape whose cutting line crosses both
        // legs, with its base picked, leaves the two legs as two polygons.
        Poly2List polygons = remainingEdges.CreatePolygons(contour.Closed, contour.Winding);
        string undoText = ResourceHelper.GetString("strToolTrimLinesUndo");
        string stepText = ResourceHelper.GetString("strToolStep");
        // The undo text is numbered as two steps only when the cut leaves more than one piece.
        string firstUndoText = polygons.Count > 1 ? string.Format("{0} ({1} 1//2)", undoText, stepText) : undoText;
        this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Obj, firstUndoText, null, false);
        this.document.DocUndoManager.AddElement(sourcePoly);
        this.document.ViewManRemove(sourcePoly, false);
        // The first piece replaces the source's geometry in place, so the source object itself
        // stays in the document.
        sourcePoly.Polygon.CopyValuesFrom(this.mViewManBase2D.ViewManCtoWC(polygons[0]));
        this.document.ViewManInsert(sourcePoly, false);
        this.document.DocUndoManager.CloseEntry();
        if (polygons.Count <= 1)
          return;
        this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.None, string.Format("{0} ({1} 2//2)", undoText, stepText), null, false);
        for (int index = 1; index < polygons.Count; ++index)
        {
          // Every further piece is a clone of the source carrying that piece's points, inserted on
          // the tool's foil under the second undo entry.
          BasePoly basePoly = (BasePoly) this.mSourceObject.Clone();
          basePoly.Polygon.CopyValuesFrom(this.mViewManBase2D.ViewManCtoWC(polygons[index]));
          this.document.Insert(basePoly, this.foil, Document.UndoMode.GroupContdClipboard);
        }
        this.document.DocUndoManager.CloseEntry();
      }
      finally
      {
        if (viewMansDisabled)
          this.document.EnableAllViewMans(true);
      }
    }

    /// <summary>
    /// These are the exact types InitTool accepts as a source.
    /// </summary>
    public static Type[] SupportedObjectTypes = new Type[2]
    {
      typeof (BaseLine),
      typeof (BasePoly)
    };
  }
}
