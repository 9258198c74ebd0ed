/*
 * Runs an interactive tool that joins two walls with a fixed intersection, or removes one, from
 * two successive picks. While active, it shows the top-view edges of each wall found on the
 * current view's level. On each cursor redraw it previews, in w1Edges and w2Edges, how the first
 * wall and the hovered wall would be stretched to meet. TransferPoint handles each pick. The first
 * pick is stored in wall1; the second is checked and then, inside one undo entry, either removes
 * an existing join between the two walls or copies the preview corners onto both walls, rebuilds
 * their center lines and connects them. OnUndoRedo keeps the list of walls with shown edges in
 * step with undo and redo, and OnDeactivate hides those edges again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;


namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
  /// <summary>
  /// Picks are tracked through wall1 and wall2. TransferPoint returns Tool.Result.Cancelled on most
  /// paths, so the chosen vertex is dropped and the base tool stays ready for the next pick.
  /// </summary>
  public class IntersectWallTool : ChooseWallTool
  {
    #region Member Declarations
    protected BaseWall wall1;
    protected BaseWall wall2;
    /// <summary>
    /// Reset to true on every cursor redraw. The collinear preview clears it when two walls cannot
    /// be joined, and TransferPoint only joins walls while it is true.
    /// </summary>
    protected bool wallsCanAdjust = true;
    /// <summary>
    /// Preview corners for wall1 and wall2, filled by CreateCursorLines3D from the walls'
    /// TopViewEdges. They are copied onto the walls when the second pick is applied, so a join uses
    /// the geometry last shown.
    /// </summary>
    protected Poly2 w1Edges = new Poly2();
    protected Poly2 w2Edges = new Poly2();
    /// <summary>
    /// Walls whose top-view edges are shown while the tool is active. The list is filled on
    /// activation, kept in step by OnUndoRedo and used to hide the edges again.
    /// </summary>
    protected BaseObjectCollList allWalls = new BaseObjectCollList();

    #endregion // Member Declarations

    #region Constructors
    public IntersectWallTool(Document doc, BFoil foil, string undoText)
      : base(doc, foil, undoText, ChooseType.AllExceptSelected)
    {
      exclusivityMode = ExclusiveMode.None;

      wall1 = null;
      wall2 = null;
    }
    #endregion // Constructors

    #region Properties
    public BaseWall Wall1
    {
      get { return wall1; }
    }

    public BaseWall Wall2
    {
      get { return wall2; }
    }
    #endregion // Properties

    #region Methods

    /// Overriden to remove existing intersections
    protected override Tool.Result TransferPoint(Vector3 point)
    {
      // The base tool resolves the pick first. Only an Ended result with a wall under the cursor
      // counts as a pick.
      Tool.Result result = base.TransferPoint(point);

      if (result == Tool.Result.Ended && CurrentWall != null)
      { // Check for existing FixedIntersection
        if (CurrentWall.HasFixedIntersection())
        {
          // The end of the picked wall nearest the click decides which join is offered for
          // removal. For example, a click 1 from p1 and 9 from p2 selects the beginning. Equal
          // distances, or a near end without a join, leave loc as None, and the pick then goes on
          // normally.
          double dist1 = CurrentWall.CenterLine.p1.GetDistanceTo(point);
          double dist2 = CurrentWall.CenterLine.p2.GetDistanceTo(point);

          IntersectionLocation loc = IntersectionLocation.None;

          if (dist1 < dist2 && CurrentWall.HasFixedIntersection(true))
          {
            loc = IntersectionLocation.BeginWall;
          }
          else if (dist2 < dist1 && CurrentWall.HasFixedIntersection(false))
          {
            loc = IntersectionLocation.EndWall;
          }

          if (loc != IntersectionLocation.None)
          { // ask user to remove the FixedIntersection
            // Cancelled is returned whether or not the user confirms, so clicking near a joined
            // end never picks the wall.
            if (MessageBox.Show(ResourceHelper.GetString("msgRemoveFixedIntersection"),
              ResourceHelper.GetString("strWallFixedIntersection"),
              MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
              BaseWall w = CurrentWall.GetConnectedWall(loc);

              // View managers are re-enabled in finally only when this call reported disabling
              // them.
              bool regenLocked = document.DisableAllViewMans((ViewManEnableToggleFlags)2);
              try
              {
                // Both walls are recorded in one Modify entry, which is closed before anything
                // changes. Each wall is then taken out of the views, disconnected and inserted
                // again.
                document.DocUndoManager.OpenEntry(UndoManager.UndoType.Modify,
                    ResourceHelper.GetString("strFixedIntersectionRemoved"), null, false);

                if (w != null)
                  document.DocUndoManager.AddElement(w);
                document.DocUndoManager.AddElement(CurrentWall);
                document.DocUndoManager.CloseEntry();

                if (w != null)
                  document.ViewManRemove(w, false);
                document.ViewManRemove(CurrentWall, false);

                CurrentWall.DisconnectFixedIntersection(loc);

                if (w != null)
                  document.ViewManInsert(w, false);
                document.ViewManInsert(CurrentWall, false);
              }
              catch (Exception ex)
              {
                Logging.Log(this, ex);
              }
              finally
              {
                if (regenLocked)
                  document.EnableAllViewMans(true);
              }
            }

            return Tool.Result.Cancelled;  // remove last vertice
          }
        }


        // First pick: the wall is remembered and the tool restarts for the second pick.
        if (wall1 == null)
        {
          wall1 = CurrentWall;

          return Tool.Result.Cancelled;  // remove last chosen vertice to restart
        }
        else if (wall2 == null)
        {
          // Parallel center lines have no point to meet at, so the second pick is refused and
          // wall1 stays chosen.
          if (CurrentWall.CenterLine.IsParallelTo(wall1.CenterLine))
          {
            MessageBox.Show(ResourceHelper.GetString("msgNoParallelFixedIntersections"),
              ResourceHelper.GetString("strWallFixedIntersection"),
              MessageBoxButtons.OK, MessageBoxIcon.Error);

            return Tool.Result.Cancelled; // remove last chosen vertice to restart
          }

          wall2 = CurrentWall;
        }
      }

      // wallsCanAdjust comes from the last preview, so a pair shown with the No cursor is not
      // joined.
      if (wall1 != null && wall2 != null && wallsCanAdjust)
      {
        // While another undo entry is open, the tool reports CanNotEnd and changes no wall.
        if (this.document.DocUndoManager.CurrentEntry != null)
          return Tool.Result.CanNotEnd;

        // Update Walls
        bool regenLocked = document.DisableAllViewMans((ViewManEnableToggleFlags)2);
        try
        {
          document.DocUndoManager.OpenEntry(UndoManager.UndoType.Modify, ResourceHelper.GetString("strFixedIntersectionInserted"), null, false);
          document.DocUndoManager.AddElement(wall1);
          document.DocUndoManager.AddElement(wall2);

          // Picking a pair that is already joined removes the join instead, so repeated use
          // toggles the connection.
          if (wall1.HasFixedIntersection(wall2))
          {
            wall1.DisconnectFixedIntersection(wall2);

            AECManager.ChangeElement(wall1, false);
          }
          else
          {
            BaseObjectCollList switchedWalls = new BaseObjectCollList();

            // Align later than before
            wall1.TopViewEdges.CopyValuesFrom(w1Edges);
            wall2.TopViewEdges.CopyValuesFrom(w2Edges);

            // Each wall's joining end is found relative to the other wall, using the preview
            // corners just copied on.
            IntersectionLocation wall1Loc = WallIntersector.GetIntersectionLocationW1W2(wall1, wall2, false);

            IntersectionLocation wall2Loc = WallIntersector.GetIntersectionLocationW1W2(wall2, wall1, false);

            #region Disconnect and re-align other FixedIntersection walls
            // If wall1's joining end already has a partner, that partner is recorded for undo,
            // disconnected and refreshed later. wall1 is then Reset and the preview corners copied
            // back, so the join below uses them.
            if (wall1.HasFixedIntersection(wall1Loc == IntersectionLocation.BeginWall))
            {
              BaseWall w = wall1Loc == IntersectionLocation.BeginWall ? wall1.FixedIntersectedWallBeginning : wall1.FixedIntersectedWallEnd;

              document.DocUndoManager.AddElement(w);
              wall1.DisconnectFixedIntersection(wall1Loc);

              wall1.Reset();

              switchedWalls.Add(w);

              wall1.TopViewEdges.CopyValuesFrom(w1Edges);
            }

            // The same handling for wall2's joining end.
            if (wall2.HasFixedIntersection(wall2Loc == IntersectionLocation.BeginWall))
            {
              BaseWall w = wall2Loc == IntersectionLocation.BeginWall ? wall2.FixedIntersectedWallBeginning : wall2.FixedIntersectedWallEnd;

              document.DocUndoManager.AddElement(w);
              wall2.DisconnectFixedIntersection(wall2Loc);

              wall2.Reset();

              switchedWalls.Add(w);

              wall2.TopViewEdges.CopyValuesFrom(w2Edges);
            }
            #endregion // Disconnect and re-align other FixedIntersection walls

            wall1.ConnectFixedIntersection(wall1Loc, wall2, wall2Loc);

            // Center lines are rebuilt from the midpoints of the end edges: corners 0 and 3 give
            // p1, corners 1 and 2 give p2, and each z is kept. For example, corners (0,-0.1) and
            // (0,0.1) give p1 = (0,0).
            wall1.CenterLine.p1.CopyValuesFrom(new Vector3(
                (wall1.TopViewEdges[0].MidPoint(wall1.TopViewEdges[3])), wall1.CenterLine.p1.z));

            wall1.CenterLine.p2.CopyValuesFrom(new Vector3(
                wall1.TopViewEdges[1].MidPoint(wall1.TopViewEdges[2]), wall1.CenterLine.p2.z));

            wall1.AdjustLength();


            wall2.CenterLine.p1.CopyValuesFrom(new Vector3(
                wall2.TopViewEdges[0].MidPoint(wall2.TopViewEdges[3]), wall2.CenterLine.p1.z));

            wall2.CenterLine.p2.CopyValuesFrom(new Vector3(
                wall2.TopViewEdges[1].MidPoint(wall2.TopViewEdges[2]), wall2.CenterLine.p2.z));

            wall2.AdjustLength();

            // wall1 and each disconnected former partner go through AECManager.ChangeElement.
            AECManager.ChangeElement(wall1, false);

            foreach (BaseWall sw in switchedWalls)
              AECManager.ChangeElement(sw, false);
          }

          // Picks are cleared only when the update ran without an exception. A logged failure
          // leaves both walls chosen.
          wall1 = null;
          wall2 = null;
        }
        catch (Exception ex)
        {
          Logging.Log(this, ex);
        }
        finally
        {
          // Closed in finally, so the entry opened above does not stay open after a logged
          // exception.
          document.DocUndoManager.CloseEntry();

          if (regenLocked)
            document.EnableAllViewMans(true);
        }
      }

      // Every path reaching here cancels, dropping the vertex so the base tool waits for the next
      // pick.
      return Tool.Result.Cancelled; // remove last chosen vertice to restart
    }

    /// <summary>
    /// Prompts for the first or the second wall. With both chosen, the text is left as it was.
    /// </summary>
    public override void SetStatusbarText()
    {
      if (wall1 == null)
        Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strStatusIntersectWall1");

      if (wall1 != null && wall2 == null)
        Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strStatusIntersectWall2");
    }

    /// <summary>
    /// Walls are collected before their edges are switched on, since AdjustWallsTopViewEdges only
    /// touches walls in allWalls.
    /// </summary>
    public override void OnActivate()
    {
      base.OnActivate();

      GetWalls();

      AdjustWallsTopViewEdges(true);
    }

    public override void OnDeactivate(Tool.Result result)
    {
      base.OnDeactivate(result);

      // A disposed document is skipped; one with no open views has nothing to redraw, so only
      // the view update is skipped.
      if (document.IsDisposed)
        return;
      if (document.VisibleViewCount != 0)
        this.UpdateAllViews(ViewUpdateReason.Default);

      // wall1 is taken out of the views and inserted again around the flag change, the same
      // pattern used for every visual change in this class.
      if (wall1 != null)
      {
        document.ViewManRemove(wall1, true);
        wall1.TransparentVisualization = false;
        document.ViewManInsert(wall1, true);
      }    

      // Hides the edges of every wall still listed in allWalls.
      AdjustWallsTopViewEdges(false);
    }

    /// Overriden so it'll also work when undoing and redoing (e.g. Ctrl + Z)
    public override void OnUndoRedo(UndoRedoData undoRedoData)
    {
      base.OnUndoRedo(undoRedoData);

      // ObjStack and ClonedObjStack are walked in step, and the loop stops at the end of the
      // shorter one.
      IEnumerator enumObjStack = undoRedoData.UndoRedoEntry.ObjStack.GetEnumerator();
      IEnumerator enumClonedObjStack = undoRedoData.UndoRedoEntry.ClonedObjStack.GetEnumerator();
      while (enumObjStack.MoveNext() && enumClonedObjStack.MoveNext())
      {
        switch (undoRedoData.UndoRedoEntry.TheType)
        {
          // For a modified wall listed in allWalls, the list entry is swapped for the matching
          // object from ClonedObjStack, and the shown edges move to it. Later hiding then reaches
          // the instance now in the list.
          case UndoManager.UndoType.Modify:
            BaseWall w1 = enumObjStack.Current as BaseWall;
            BaseWall w2 = enumClonedObjStack.Current as BaseWall;
            if (w1 != null && w2 != null)
            {
              int i = allWalls.IndexOf(w1);
              if (i >= 0)
              {
                w1.ShowTopViewEdges = false;

                allWalls[i] = w2;

                w2.ShowTopViewEdges = true;
              }
            }
            break;

          // Add entries: a listed wall is dropped from the list and its edges are hidden.
          case UndoManager.UndoType.Add:
            {
              BaseWall w = enumObjStack.Current as BaseWall;
              if (w != null)
              {
                int i = allWalls.IndexOf(w);
                if (i >= 0)
                {
                  w.ShowTopViewEdges = false;

                  allWalls.RemoveAt(i);
                }
              }
            }
            break;

          // Remove entries: a wall not already listed is added back with its edges shown, so the
          // list never holds it twice.
          case UndoManager.UndoType.Remove:
            {
              BaseWall w = enumObjStack.Current as BaseWall;
              if (w != null)
              {
                int i = allWalls.IndexOf(w);
                if (i < 0)
                {
                  w.ShowTopViewEdges = true;

                  allWalls.Add(w);
                }
              }
            }
            break;
        }
      }
    }

    /// Overriden to always display walls
    protected override void CreateCursorLines3D(IViewMapGeo viewMap)
    {
      // Without a CursorChooseObject cursor, the base drawing is used unchanged.
      CursorChooseObject cursor = this.Cursor as CursorChooseObject;
      if (cursor == null)
      {
        base.CreateCursorLines3D(viewMap);

        return;
      }

      FormCursor = Cursors.Default;
      // Each redraw starts with the default cursor and adjustable walls. The collinear check below
      // may change both.
      this.wallsCanAdjust = true;

      cursor.Lines3DClear();

      // Before the first pick, the hovered wall is outlined. After it, with nothing hovered, wall1
      // is outlined. Each outline joins the four corners at the wall's UpperLevel.
      if (wall1 == null && CurrentWall != null)
      {
        cursor.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[0].x, CurrentWall.TopViewEdges[0].y, CurrentWall.UpperLevel,
                                        CurrentWall.TopViewEdges[1].x, CurrentWall.TopViewEdges[1].y, CurrentWall.UpperLevel));
        cursor.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[1].x, CurrentWall.TopViewEdges[1].y, CurrentWall.UpperLevel,
                                        CurrentWall.TopViewEdges[2].x, CurrentWall.TopViewEdges[2].y, CurrentWall.UpperLevel));
        cursor.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[2].x, CurrentWall.TopViewEdges[2].y, CurrentWall.UpperLevel,
                                        CurrentWall.TopViewEdges[3].x, CurrentWall.TopViewEdges[3].y, CurrentWall.UpperLevel));
        cursor.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[3].x, CurrentWall.TopViewEdges[3].y, CurrentWall.UpperLevel,
                                        CurrentWall.TopViewEdges[0].x, CurrentWall.TopViewEdges[0].y, CurrentWall.UpperLevel));
      }
      else if (wall1 != null && CurrentWall == null)
      {
        cursor.Lines3DAddLine(new Line3(wall1.TopViewEdges[0].x, wall1.TopViewEdges[0].y, wall1.UpperLevel,
                                        wall1.TopViewEdges[1].x, wall1.TopViewEdges[1].y, wall1.UpperLevel));
        cursor.Lines3DAddLine(new Line3(wall1.TopViewEdges[1].x, wall1.TopViewEdges[1].y, wall1.UpperLevel,
                                        wall1.TopViewEdges[2].x, wall1.TopViewEdges[2].y, wall1.UpperLevel));
        cursor.Lines3DAddLine(new Line3(wall1.TopViewEdges[2].x, wall1.TopViewEdges[2].y, wall1.UpperLevel,
                                        wall1.TopViewEdges[3].x, wall1.TopViewEdges[3].y, wall1.UpperLevel));
        cursor.Lines3DAddLine(new Line3(wall1.TopViewEdges[3].x, wall1.TopViewEdges[3].y, wall1.UpperLevel,
                                        wall1.TopViewEdges[0].x, wall1.TopViewEdges[0].y, wall1.UpperLevel));
      }
      else if (wall1 != null && CurrentWall != null)
      { // display new adjusted local/world Points
        // wall2 holds the hovered wall only during this preview and is reset in finally. Outside
        // this method it is set only by TransferPoint.
        this.wall2 = CurrentWall;

        try
        {
          bool hit = false;
          // The preview works on copies, so the walls' own corners stay untouched until a pick is
          // applied.
          w1Edges.CopyValuesFrom(wall1.TopViewEdges);
          w2Edges.CopyValuesFrom(wall2.TopViewEdges);

          Vector2 w1p1 = new Vector2(wall1.CenterLine.p1);
          Vector2 w1p2 = new Vector2(wall1.CenterLine.p2);
          Vector2 w2p1 = new Vector2(wall2.CenterLine.p1);
          Vector2 w2p2 = new Vector2(wall2.CenterLine.p2);

          Vector2 inverted;
          // The two center lines are intersected, and each wall's end nearer the hit point is
          // moved onto it by shifting both corners at that end.
          Intersection2.LineIntersectionResult lineIntR = Intersection2.IntersectionTwoLines(w1p1, w1p2, w2p1, w2p2);
          if (lineIntR.Hit)
          {
            double distW11R = w1p1.GetDistanceTo(lineIntR.IntersectionPoint);
            double distW12R = w1p2.GetDistanceTo(lineIntR.IntersectionPoint);
            double distW21R = w2p1.GetDistanceTo(lineIntR.IntersectionPoint);
            double distW22R = w2p2.GetDistanceTo(lineIntR.IntersectionPoint);

            // Example: wall1 runs from (0,0) to (10,0) and wall2 from (12,2) to (12,8), meeting at
            // (12,0). wall1's p2 is nearer (2 against 12), so corners 1 and 2 move 2 along (1,0).
            // wall2's p1 is nearer (2 against 8), so corners 0 and 3 move 2 along (0,-1). On equal
            // distances the p2 end is moved.
            if (distW11R < distW12R)
            {
              inverted = lineIntR.IntersectionPoint.SubtractNormalized(w1p1);
              w1Edges[0] = w1Edges[0].AddedToPoint(distW11R, inverted);
              w1Edges[3] = w1Edges[3].AddedToPoint(distW11R, inverted);
            }
            else
            {
              inverted = lineIntR.IntersectionPoint.SubtractNormalized(w1p2);
              w1Edges[1] = w1Edges[1].AddedToPoint(distW12R, inverted);
              w1Edges[2] = w1Edges[2].AddedToPoint(distW12R, inverted);
            }

            if (distW21R < distW22R)
            {
              inverted = lineIntR.IntersectionPoint.SubtractNormalized(w2p1);
              w2Edges[0] = w2Edges[0].AddedToPoint(distW21R, inverted);
              w2Edges[3] = w2Edges[3].AddedToPoint(distW21R, inverted);
            }
            else
            {
              inverted = lineIntR.IntersectionPoint.SubtractNormalized(w2p2);
              w2Edges[1] = w2Edges[1].AddedToPoint(distW22R, inverted);
              w2Edges[2] = w2Edges[2].AddedToPoint(distW22R, inverted);
            }

            hit = true;
          }

          if (!hit)
          {
            // Without a hit, only walls running the same or the opposite way are checked further.
            // Any other case draws nothing.
            if (wall1.Direction.NearEqual(wall2.Direction) ||
                wall1.Direction.NearEqual(wall2.Direction.Inverted()))
            {
              #region Walls are lined with thickness - check for connecting edges
              hit = true;
              // Each long side of wall2 (corners 0-1 and 2-3) is intersected with each end edge of
              // wall1 (corners 3-0 and 1-2).
              Intersection2.LineIntersectionResult lineInt1_0_1 = Intersection2.IntersectionTwoLines(wall2.TopViewEdges[0], wall2.TopViewEdges[1], wall1.TopViewEdges[3], wall1.TopViewEdges[0]);
              Intersection2.LineIntersectionResult lineInt2_0_1 = Intersection2.IntersectionTwoLines(wall2.TopViewEdges[2], wall2.TopViewEdges[3], wall1.TopViewEdges[3], wall1.TopViewEdges[0]);
              Intersection2.LineIntersectionResult lineInt1_1_2 = Intersection2.IntersectionTwoLines(wall2.TopViewEdges[0], wall2.TopViewEdges[1], wall1.TopViewEdges[1], wall1.TopViewEdges[2]);
              Intersection2.LineIntersectionResult lineInt2_1_2 = Intersection2.IntersectionTwoLines(wall2.TopViewEdges[2], wall2.TopViewEdges[3], wall1.TopViewEdges[1], wall1.TopViewEdges[2]);

              // No contact at all: the pair is marked as not adjustable.
              if (!lineInt1_0_1.Hit && !lineInt2_0_1.Hit && !lineInt1_1_2.Hit && !lineInt2_1_2.Hit)
              {
                wallsCanAdjust = false;
              }
              else
              {
                Vector2 w2dir = new Vector2(wall2.Direction);

                Vector2 ip;
                // If one long side of wall2 meets both end edges of wall1, the hit nearer wall2's
                // center-line midpoint is taken. wall2's end nearer that hit is then stretched to
                // it: corners 0 and 3 move against wall2's direction, and corners 1 and 2 move
                // along it.
                if (lineInt1_0_1.Hit && lineInt1_0_1.Type != Intersection2.LineIntersectionType.None &&
                    lineInt1_1_2.Hit && lineInt1_1_2.Type != Intersection2.LineIntersectionType.None)
                {
                  if (w2p1.MidPoint(w2p2).GetDistanceTo(lineInt1_0_1.IntersectionPoint) < w2p1.MidPoint(w2p2).GetDistanceTo(lineInt1_1_2.IntersectionPoint))
                    ip = lineInt1_0_1.IntersectionPoint;
                  else
                    ip = lineInt1_1_2.IntersectionPoint;

                  double dist1ip = wall2.TopViewEdges[0].GetDistanceTo(ip);
                  double dist2ip = wall2.TopViewEdges[1].GetDistanceTo(ip);

                  if (dist1ip < dist2ip)
                  {
                    w2Edges[0] = w2Edges[0].AddedToPoint(dist1ip, w2dir.Inverted());
                    w2Edges[3] = w2Edges[3].AddedToPoint(dist1ip, w2dir.Inverted());
                  }
                  else
                  {
                    w2Edges[1] = w2Edges[1].AddedToPoint(dist2ip, w2dir);
                    w2Edges[2] = w2Edges[2].AddedToPoint(dist2ip, w2dir);
                  }
                }
                else if (lineInt2_0_1.Hit && lineInt2_0_1.Type != Intersection2.LineIntersectionType.None &&
                          lineInt2_1_2.Hit && lineInt2_1_2.Type != Intersection2.LineIntersectionType.None)
                {
                  if (w2p1.MidPoint(w2p2).GetDistanceTo(lineInt2_0_1.IntersectionPoint) < w2p1.MidPoint(w2p2).GetDistanceTo(lineInt2_1_2.IntersectionPoint))
                    ip = lineInt2_0_1.IntersectionPoint;
                  else
                    ip = lineInt2_1_2.IntersectionPoint;


                  // The same as above for the other long side, measured from corners 3 and 2.
                  double dist1ip = wall2.TopViewEdges[3].GetDistanceTo(ip);
                  double dist2ip = wall2.TopViewEdges[2].GetDistanceTo(ip);

                  if (dist1ip < dist2ip)
                  {
                    w2Edges[0] = w2Edges[0].AddedToPoint(dist1ip, w2dir.Inverted());
                    w2Edges[3] = w2Edges[3].AddedToPoint(dist1ip, w2dir.Inverted());
                  }
                  else
                  {
                    w2Edges[1] = w2Edges[1].AddedToPoint(dist2ip, w2dir);
                    w2Edges[2] = w2Edges[2].AddedToPoint(dist2ip, w2dir);
                  }
                }
                else
                {
                  // Contact that does not cover both end edges on one side cannot be adjusted.
                  wallsCanAdjust = false;
                }
              }
              #endregion // Walls are lined with thickness - check for connecting edges
            }
          }

          if (hit)
          {
            // A preview that cannot be applied is still drawn, but with the No cursor.
            if (!wallsCanAdjust)
              FormCursor = Cursors.No;

            // The stretched outlines of both walls are drawn at each wall's UpperLevel.
            cursor.Lines3DAddLine(new Line3(w1Edges[0].x, w1Edges[0].y, wall1.UpperLevel,
                                            w1Edges[1].x, w1Edges[1].y, wall1.UpperLevel));
            cursor.Lines3DAddLine(new Line3(w1Edges[1].x, w1Edges[1].y, wall1.UpperLevel,
                                            w1Edges[2].x, w1Edges[2].y, wall1.UpperLevel));
            cursor.Lines3DAddLine(new Line3(w1Edges[2].x, w1Edges[2].y, wall1.UpperLevel,
                                            w1Edges[3].x, w1Edges[3].y, wall1.UpperLevel));
            cursor.Lines3DAddLine(new Line3(w1Edges[3].x, w1Edges[3].y, wall1.UpperLevel,
                                            w1Edges[0].x, w1Edges[0].y, wall1.UpperLevel));

            cursor.Lines3DAddLine(new Line3(w2Edges[0].x, w2Edges[0].y, wall2.UpperLevel,
                                            w2Edges[1].x, w2Edges[1].y, wall2.UpperLevel));
            cursor.Lines3DAddLine(new Line3(w2Edges[1].x, w2Edges[1].y, wall2.UpperLevel,
                                            w2Edges[2].x, w2Edges[2].y, wall2.UpperLevel));
            cursor.Lines3DAddLine(new Line3(w2Edges[2].x, w2Edges[2].y, wall2.UpperLevel,
                                            w2Edges[3].x, w2Edges[3].y, wall2.UpperLevel));
            cursor.Lines3DAddLine(new Line3(w2Edges[3].x, w2Edges[3].y, wall2.UpperLevel,
                                            w2Edges[0].x, w2Edges[0].y, wall2.UpperLevel));
          }
        }
        finally
        {
          this.wall2 = null;
        }
      }
    }

    /// Retrieves all walls of the loaded document
    private void GetWalls()
    {
      // The list is cleared first, so activating again does not list walls twice. With no
      // environment it stays empty.
      allWalls.Clear();

      BEnvironment environment = AECManager.GetEnvironment(document);
      if (environment == null)
        return;

      // Only walls on the current view's level and this tool's foil are collected.
      BaseObjectCollList walls = environment.GetObjects(ObjectSearchScope.CurrentViewSameLevel, this.foil, typeof(BaseWall));
      if (walls != null)
        allWalls.AddRange(walls);
    }

    /// Changes wall visualization
    private void AdjustWallsTopViewEdges(bool display)
    {
      // View managers are disabled for the whole batch. An exception is logged and ends the loop,
      // leaving the remaining walls unchanged.
      bool regenLocked = this.document.DisableAllViewMans((ViewManEnableToggleFlags)2);
      try
      {
        foreach (BaseWall w in allWalls)
        {
          document.ViewManRemove(w, false);

          w.ShowTopViewEdges = display;

          document.ViewManInsert(w, false);
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
      }
      finally
      {
        if (regenLocked)
          document.EnableAllViewMans(true);
      }
    }
    #endregion // Methods
  }
}
