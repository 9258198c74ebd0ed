/*
 * Implements a two-click wall trimming tool. The first accepted pick, made through the base class,
 * fixes the wall to trim. Afterwards every hovered wall becomes the trimming candidate through
 * OnCurrentObjectChanged, and CreateCursorLines3D previews the result and fills the start and end
 * points the cursor reads. A click with a candidate present intersects both centre lines and moves
 * one endpoint of the trimmed wall onto the intersection, inside an undo entry. All per-session
 * fields are cleared afterwards, so the tool starts over with the first pick.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// Keeps its state in the protected fields below, which the public properties at the end expose
	/// to the cursor objects.
	/// </summary>
	public class TrimWallTool : ChooseWallTool
	{
		/// <summary>
		/// Set by the first accepted pick and cleared after a trim; null means the tool is still in
		/// its first phase.
		/// </summary>
		protected BaseWall wallToTrim;
		/// <summary>
		/// Follows the hovered wall while wallToTrim is set; it is also cleared when the walls have
		/// a fixed intersection or are parallel.
		/// </summary>
		protected BaseWall trimmingWall;
		/// <summary>
		/// Preview segment endpoints computed in CreateCursorLines3D; the end point lies on the
		/// intersection at the trimmed wall's lower level.
		/// </summary>
		protected Vector3 wallStartPoint;
		protected Vector3 wallEndPoint;
		/// <summary>
		/// Taken from the trimmed wall when it is picked and reset to null after each trim.
		/// </summary>
		protected Vector2 wallDirection;

		#region Constructors

		/// <summary>
		/// Uses the base class in object-choosing mode and replaces its choose-object constraint
		/// with the trim constraint.
		/// </summary>
		public TrimWallTool(
			Document doc,
			BFoil foil,
			string undoText)
			: base(
			doc,
			foil,
			undoText,
			CyAEC.Elements.Wall.ChooseWallTool.ChooseType.Object)
		{
			exclusivityMode = Tool.ExclusiveMode.NonExclusive;
			// Only a choose-object constraint on top of the stack is replaced; any other
			// constraint stays below the new one.
			ToolConstraint tc = ToolConstraintStack.Peek();
			if (tc is ToolConstraintChooseObject)
			{
				ToolConstraintStack.Pop();
			}

			ToolConstraintStack.Push(new ToolConstraintTrimWall());
			wallToTrim = null;
			trimmingWall = null;
			wallStartPoint = null;
			wallEndPoint = null;
			wallDirection = null;
			// Starts with the trim cursor, although ResetTrimWall later switches to the plain
			// choose cursor whenever no wall is held.
			cursor = new TrimWallCursor(this);
		} // constructor

		#endregion

		#region IStatusbarSource Member

		/// <summary>
		/// Phase one and phase two get their own texts; once both walls are set the previous text
		/// is left unchanged.
		/// </summary>
		public override void SetStatusbarText()
		{
			if (wallToTrim == null)
				CyCore.Application.StatusbarText = ResourceHelper.GetString("strStatusTrimmingWall1");

			if (wallToTrim != null && trimmingWall == null)
				CyCore.Application.StatusbarText = ResourceHelper.GetString("strStatusTrimmingWall2");
		}

		#endregion

		#region Tool methods

		/// <summary>
		/// Leaves the held wall drawn normally when the tool ends before a trim completes.
		/// </summary>
		public override void OnDeactivate(Tool.Result result)
		{
			base.OnDeactivate(result);
			UpdateAllViews(ViewUpdateReason.AllViews);

			if (wallToTrim != null)
			{
				// The wall is taken out of the view managers and inserted again around the flag
				// change, so the views rebuild it with the new visualization.
				document.ViewManRemove(wallToTrim, true);
				wallToTrim.TransparentVisualization = false;
				document.ViewManInsert(wallToTrim, true);
			}
		} // OnDeactivate

		/// <summary>
		/// First phase: delegates to the base pick and stores the chosen wall. Second phase:
		/// returns ChangeToolToNew while an undo entry is current, ignores clicks without a valid
		/// candidate, and otherwise performs the trim. Apart from that case it returns Continue.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// Erste Wand wählen
			if (wallToTrim == null)
			{
				// The pick counts only when the base reports Finished and a current wall exists;
				// otherwise the tool stays in phase one.
				Tool.Result res = base.TransferPoint(point);
				if (res == Tool.Result.Finished)
				{
					if (CurrentWall != null)
					{
						wallToTrim = CurrentWall;						
						wallDirection = new Vector2(wallToTrim.Direction);
						ResetTrimWall();
					} // if CurrentWall != null
				} // if
				return Tool.Result.Continue;
			} // if wallToTrim == null

			// Zweite Wand wählen
			if (document.DocUndoManager.CurrentEntry != null)
				return Tool.Result.ChangeToolToNew;

			if (trimmingWall != null)
			{
				// Both directions are tested, because either wall may hold the fixed intersection.
				if (wallToTrim.HasFixedIntersection(trimmingWall) ||
					trimmingWall.HasFixedIntersection(wallToTrim))
				{
					trimmingWall = null;
					return Tool.Result.Continue;
				} // if

				Line2 line1 = new Line2(wallToTrim.CenterLine);
				Line2 line2 = new Line2(trimmingWall.CenterLine);
				// The intersection is computed from the two centre lines as Line2 objects, not
				// from the drawn outlines.
				Intersection2.LineIntersectionResult liR = Intersection2.IntersectionTwoLines(line1, line2);
				// When the centre lines do not intersect nothing is changed and the selection is
				// kept.
				if (liR.Hit == true)
				{
					// The wall is added to the undo entry before any coordinate changes, so undo
					// restores its old endpoints.
					document.DocUndoManager.OpenEntry(UndoManager.UndoType.ElementChange, wallToTrim.GetTypeName(TypeNameCase.Lower));
					document.DocUndoManager.AddElement(wallToTrim);
					document.DocUndoManager.CloseEntry();

					// Triggered drawing is suspended while the wall is edited and turned back on
					// in finally, but only if this call disabled it.
					bool disabled = document.DisableAllViewMans(ViewManEnableToggleFlags.TriggeredDraw);
					try
					{
						Vector2 p1 = new Vector2(wallToTrim.CenterLine.p1);
						Vector2 p2 = new Vector2(wallToTrim.CenterLine.p2);
						double dist1 = p1.GetDistanceTo(liR.IntersectionPoint);
						double dist2 = p2.GetDistanceTo(liR.IntersectionPoint);

						// The nearer endpoint moves to the intersection. Example: p1 (0,0), p2
						// (10,0), intersection (3,0) gives dist1 3 and dist2 7, so p1 becomes
						// (3,0) and the length becomes 7. On a tie p1 moves.
						if (dist2 >= dist1)
						{
							wallToTrim.CenterLine.p1.x = liR.IntersectionPoint.x;
							wallToTrim.CenterLine.p1.y = liR.IntersectionPoint.y;
						}
						else
						{
							wallToTrim.CenterLine.p2.x = liR.IntersectionPoint.x;
							wallToTrim.CenterLine.p2.y = liR.IntersectionPoint.y;
						} // if dist2 >= dist1
						// Length is stored separately and is recomputed from the moved centre line
						// so the two agree.
						wallToTrim.Length = wallToTrim.CenterLine.p1.GetDistanceTo(wallToTrim.CenterLine.p2);
						wallToTrim.TransparentVisualization = false;
						AECManager.ChangeElement(wallToTrim, false);
					}
					catch (Exception ex)
					{
						Logging.Log(this, "TransferPoint", ex.Message, Brivelin.PrilaZo.LoggingType.Exception);
					}
					finally
					{
						// Runs after a success and after a logged exception alike, so the tool
						// always returns to the first phase.
						if (disabled)
							document.EnableAllViewMans(true);

						wallToTrim = null;
						trimmingWall = null;
						wallStartPoint = null;
						wallEndPoint = null;
						wallDirection = null;

						ResetTrimWall();
					} // finally
				} // if liR.Hit == true

			} // if trimmingWall != null

			return Tool.Result.Continue;
		} // TransferPoint

		/// <summary>
		/// Rebuilds the cursor lines on each call. Every outline is the closed four-edge top view
		/// drawn at the wall's upper level.
		/// </summary>
		protected override void CreateCursorLines3D(IViewMapGeo viewMap)
		{
			base.CreateCursorLines3D(viewMap);
			TrimWallCursor cursor = this.Cursor as TrimWallCursor;

			if (cursor == null)
				return;

			FormCursor = System.Windows.Forms.Cursors.Default;
			cursor.Lines3DClear();

			// Phase two with nothing hovered: only the held wall is outlined.
			if (wallToTrim != null && CurrentWall == null)
			{
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[0].x, wallToTrim.TopViewEdges[0].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[1].x, wallToTrim.TopViewEdges[1].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[1].x, wallToTrim.TopViewEdges[1].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[2].x, wallToTrim.TopViewEdges[2].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[2].x, wallToTrim.TopViewEdges[2].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[3].x, wallToTrim.TopViewEdges[3].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[3].x, wallToTrim.TopViewEdges[3].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[0].x, wallToTrim.TopViewEdges[0].y, wallToTrim.UpperLevel));

				return;
			}

			// Phase one: the hovered wall is outlined as a pick candidate.
			if (wallToTrim == null && CurrentWall != null)
			{
				cursor.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[0].x, CurrentWall.TopViewEdges[0].y, CurrentWall.UpperLevel, CurrentWall.TopViewEdges[1].x, CurrentWall.TopViewEdges[1].y, CurrentWall.UpperLevel));
				cursor.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[1].x, CurrentWall.TopViewEdges[1].y, CurrentWall.UpperLevel, CurrentWall.TopViewEdges[2].x, CurrentWall.TopViewEdges[2].y, CurrentWall.UpperLevel));
				cursor.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[2].x, CurrentWall.TopViewEdges[2].y, CurrentWall.UpperLevel, CurrentWall.TopViewEdges[3].x, CurrentWall.TopViewEdges[3].y, CurrentWall.UpperLevel));
				cursor.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[3].x, CurrentWall.TopViewEdges[3].y, CurrentWall.UpperLevel, CurrentWall.TopViewEdges[0].x, CurrentWall.TopViewEdges[0].y, CurrentWall.UpperLevel));

				return;
			} // if wallToTrim == null && CurrentWall != null

			if (wallToTrim == null)
				return;

			// Reached when a wall is hovered but the candidate was cleared, for example after a
			// blocked or parallel case.
			if (trimmingWall == null)
			{
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[0].x, wallToTrim.TopViewEdges[0].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[1].x, wallToTrim.TopViewEdges[1].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[1].x, wallToTrim.TopViewEdges[1].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[2].x, wallToTrim.TopViewEdges[2].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[2].x, wallToTrim.TopViewEdges[2].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[3].x, wallToTrim.TopViewEdges[3].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[3].x, wallToTrim.TopViewEdges[3].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[0].x, wallToTrim.TopViewEdges[0].y, wallToTrim.UpperLevel));

				return;
			} // if trimmingWall == null

			// The check is made in both directions, as in the click handler.
			if (wallToTrim.HasFixedIntersection(trimmingWall) ||
				trimmingWall.HasFixedIntersection(wallToTrim))
			{
				// A blocked candidate shows the No cursor with no lines, since the lines were
				// cleared above.
				FormCursor = System.Windows.Forms.Cursors.No;
				return;
			} // if

			cursor.Lines3DAddLine(new Line3(trimmingWall.TopViewEdges[0].x, trimmingWall.TopViewEdges[0].y, trimmingWall.UpperLevel, trimmingWall.TopViewEdges[1].x, trimmingWall.TopViewEdges[1].y, trimmingWall.UpperLevel));
			cursor.Lines3DAddLine(new Line3(trimmingWall.TopViewEdges[1].x, trimmingWall.TopViewEdges[1].y, trimmingWall.UpperLevel, trimmingWall.TopViewEdges[2].x, trimmingWall.TopViewEdges[2].y, trimmingWall.UpperLevel));
			cursor.Lines3DAddLine(new Line3(trimmingWall.TopViewEdges[2].x, trimmingWall.TopViewEdges[2].y, trimmingWall.UpperLevel, trimmingWall.TopViewEdges[3].x, trimmingWall.TopViewEdges[3].y, trimmingWall.UpperLevel));
			cursor.Lines3DAddLine(new Line3(trimmingWall.TopViewEdges[3].x, trimmingWall.TopViewEdges[3].y, trimmingWall.UpperLevel, trimmingWall.TopViewEdges[0].x, trimmingWall.TopViewEdges[0].y, trimmingWall.UpperLevel));

			// Überlappende Wände:
			Vector2 p1 = new Vector2(wallToTrim.CenterLine.p1);
			Vector2 p2 = new Vector2(wallToTrim.CenterLine.p2);
			Vector2 p3 = new Vector2(trimmingWall.CenterLine.p1);
			Vector2 p4 = new Vector2(trimmingWall.CenterLine.p2);
			// This overload is given the four centre-line endpoints.
			Intersection2.LineIntersectionResult liR = Intersection2.IntersectionTwoLines(p1, p2, p3, p4);

			if (liR.Hit)
			{
				Vector2 dir = new Vector2(wallToTrim.Direction);

				double dist1 = p1.GetDistanceTo(liR.IntersectionPoint);
				double dist2 = p2.GetDistanceTo(liR.IntersectionPoint);

				// If the intersection already lies on an endpoint the wall would not change, so
				// only its outline is shown.
				if (Util.NearZero(dist1) ||
					Util.NearZero(dist2))
				{
					cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[0].x, wallToTrim.TopViewEdges[0].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[1].x, wallToTrim.TopViewEdges[1].y, wallToTrim.UpperLevel));
					cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[1].x, wallToTrim.TopViewEdges[1].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[2].x, wallToTrim.TopViewEdges[2].y, wallToTrim.UpperLevel));
					cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[2].x, wallToTrim.TopViewEdges[2].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[3].x, wallToTrim.TopViewEdges[3].y, wallToTrim.UpperLevel));
					cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[3].x, wallToTrim.TopViewEdges[3].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[0].x, wallToTrim.TopViewEdges[0].y, wallToTrim.UpperLevel));

					return;
				} // if

				// The unit vectors from each endpoint toward the intersection show on which side
				// of the wall the intersection lies.
				Vector2 newDir1 = liR.IntersectionPoint.SubtractNormalized(p1);
				Vector2 newDir2 = liR.IntersectionPoint.SubtractNormalized(p2);

				// 1,2
				if (newDir1.NearEqual(newDir2) && newDir1.NearEqual(dir))
				{
					// Both vectors point along the wall direction, so the preview runs from p2 to
					// the intersection.
					wallStartPoint = new Vector3(wallToTrim.CenterLine.p2);
					wallEndPoint = new Vector3(liR.IntersectionPoint, wallToTrim.LowerLevel);
					Line3 line = new Line3(wallStartPoint, wallEndPoint);
					Poly3ExList polys = wallToTrim.CursorPolys(line, viewMap);
					if (polys != null)
					{
						cursor.Lines3DAddPolys(polys);
						return;
					}
				}
					// 1,4
					else if (newDir1.NearEqual(newDir2) && newDir1.NearEqual(dir.Inverted()))
				{
					// Both vectors point against the wall direction, so the preview runs from p1
					// to the intersection.
					wallStartPoint = new Vector3(wallToTrim.CenterLine.p1);
					wallEndPoint = new Vector3(liR.IntersectionPoint, wallToTrim.LowerLevel);
					Line3 line = new Line3(wallStartPoint, wallEndPoint);
					Poly3ExList polys = wallToTrim.CursorPolys(line, viewMap);
					if (polys != null)
					{
						cursor.Lines3DAddPolys(polys);
						return;
					}
				}
					// 2,3
					else if (newDir1.NearEqual(dir) && newDir2.NearEqual(dir.Inverted()))
				{
					// The vectors point opposite ways, meaning the intersection lies between the
					// endpoints; the preview runs from p2 to it.
					wallStartPoint = new Vector3(wallToTrim.CenterLine.p2);
					wallEndPoint = new Vector3(liR.IntersectionPoint, wallToTrim.LowerLevel);
					Line3 line = new Line3(wallStartPoint, wallEndPoint);
					Poly3ExList polys = wallToTrim.CursorPolys(line, viewMap);
					if (polys != null)
					{
						cursor.Lines3DAddPolys(polys);
						return;
					}
				}

				// If CursorPolys returns null, or no case matches, only the candidate outline
				// remains.
				return;
			} // if

			// Parallele Wände

			if (wallToTrim.Direction.NearEqual(trimmingWall.Direction) ||
				wallToTrim.Direction.NearEqual(trimmingWall.Direction.Inverted()))
			{
				// Parallel walls cannot be trimmed, so the candidate is dropped. A click then does
				// nothing until the hover changes.
				cursor.Lines3DClear();
				FormCursor = System.Windows.Forms.Cursors.No;
				trimmingWall = null;
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[0].x, wallToTrim.TopViewEdges[0].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[1].x, wallToTrim.TopViewEdges[1].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[1].x, wallToTrim.TopViewEdges[1].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[2].x, wallToTrim.TopViewEdges[2].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[2].x, wallToTrim.TopViewEdges[2].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[3].x, wallToTrim.TopViewEdges[3].y, wallToTrim.UpperLevel));
				cursor.Lines3DAddLine(new Line3(wallToTrim.TopViewEdges[3].x, wallToTrim.TopViewEdges[3].y, wallToTrim.UpperLevel, wallToTrim.TopViewEdges[0].x, wallToTrim.TopViewEdges[0].y, wallToTrim.UpperLevel));

				return;
			} // if

		} // CreateCursorLines3D

		/// <summary>
		/// In phase one the hover only feeds the base pick logic; in phase two it becomes the
		/// trimming candidate.
		/// </summary>
		protected override void OnCurrentObjectChanged()
		{
			base.OnCurrentObjectChanged();
			if (wallToTrim == null)
				return;

			trimmingWall = CurrentWall;
			if (trimmingWall == null)
			{
				wallStartPoint = null;
				wallEndPoint = null;
			} // if
		} // OnCurrentObjectChanged

		/// <summary>
		/// Views are updated before and after the swap, so the old cursor is erased and the new one
		/// is drawn.
		/// </summary>
		private void ResetTrimWall()
		{
			UpdateAllViews(ViewUpdateReason.AllViews);

			if (wallToTrim == null)
				cursor = new CursorChooseObject(this);
			else
				cursor = new TrimWallCursor(this);

			UpdateAllViews(ViewUpdateReason.TriggerEvent);
		} // ResetTrimWall

		#endregion

		#region Properties

		/// <summary>
		/// Read-only access to the session state for the cursor objects.
		/// </summary>
		public BaseWall WallToTrim
		{
			get { return wallToTrim; }
		}

		public BaseWall TrimmingWall
		{
			get { return trimmingWall; }
		}

		public Vector3 WallStartPoint
		{
			get { return wallStartPoint; }
		}

		public Vector3 WallEndPoint
		{
			get { return wallEndPoint; }
		}

		public Vector2 WallDirection
		{
			get { return wallDirection; }
		}

		#endregion
	}
} // ns Brivelin.PlugIns.ConstructionalParts.Wall
