namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	using System;
	using System.Windows.Forms;

	using Brivelin.CyAEC;
	using Brivelin.CyAEC.Elements;
	using Brivelin.CyAEC.Elements.Wall;
	using Brivelin.CyCore;
	using Brivelin.CyCore.Collections;
	using Brivelin.CyCore.Cursors;
	using Brivelin.CyCore.Tools;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Geo3D;
	using Brivelin.CyPlugIn;
	using Brivelin.PrilaZo;
	using Application = Brivelin.CyCore.Application;
	using ResourceHelper = Brivelin.PlugIns.ConstructionalParts.ResourceHelper;

	/// <summary>
	/// Summary description for ExtendWallTool.
	/// </summary>
	public class ExtendWallTool : ChooseWallTool
	{
		protected BaseWall wall = null;
		protected Vector3 wallStartPoint = null;
		protected Vector2 wallDirection = null;
		protected bool startAtP1 = false;
		private Vector3 wallPoint2 = null;
		protected BaseObjectCollList allWalls = new BaseObjectCollList();
		private readonly bool mShowOptionsControl;
		// Constructor
		public ExtendWallTool(Document doc, BFoil foil, string undoText, bool showOptionsControl)
			: base(doc, foil, undoText, ChooseWallTool.ChooseType.Target)
		{
			this.exclusivityMode = Tool.ExclusiveMode.OnlyAEC;
			this.mShowOptionsControl = showOptionsControl;

			// The generic choose-object constraint is replaced by the extend-wall constraint; any
			// other constraint on the stack stays beneath it.
			ToolConstraint tc = ToolConstraintStack.Peek();

			if (tc is ToolConstraintChooseObject)
			{
				ToolConstraintStack.Pop();
			}

			ToolConstraintStack.Push(new ToolConstraintExtendWall());

			wall = null;
			wallStartPoint = null;
			wallDirection = null;
		}
		///<summary>
		///Finish the Tool
		///</summary>
		///<remarks>
		///This method is the called when a tool is finished.   In the case of the drawline tool this 
		///means when the user double clicks on the screen a new line object will be created.   All tools should 
		///at their heart do something - so the finish should always be overridden.
		///</remarks>
		///<param name="aborted">True Indicates if the tool was aborted by the user.    For instance in the case of 
		///the DrawLine tool.   If this is true.   No object will be created.
		///</param>
		///<returns>
		///This returns a <see cref="T:Tool.Result"/> if the tool finished normally.   Normally the tool returns Result.Finish, 
		///but if there is a further stage that the tool can continue to perform this may return Result.ContinueNextTool
		///In this case the same tool will be called again.
		///</returns>
		public override Result Finish(bool aborted)
		{
			Result result = base.Finish(aborted);

			// Only a normal finish with Result.Finish applies the pending reshape; an abort drops
			// it.
			if (!aborted && result == Result.Finish)
			{
				EndTool();
			}

			return result;
		}
		// OnActivate
		public override void OnActivate()
		{
			base.OnActivate();
			SetAllWallTopEdges(true);
		}
		// OnDeactivate
		public override void OnDeactivate(Result result)
		{
			base.OnDeactivate(result);

			// if we are in an wall tool still in the wall choose mode - refresh the views so
			// the wall edges fade.
			UpdateAllViews(ViewUpdateReason.Misc);
			SetAllWallTopEdges(false);
		}

		public override void SetStatusbarText()
		{
			if (wall == null)
			{
				base.SetStatusbarText();
			}
			else
			{
				if (cursor == null)
				{
					return;
				}

				ExtendWallCursor ewc = Cursor as ExtendWallCursor;

				if (ewc == null)
				{
					return;
				}

				ewc.CurrentWallPoint1.CopyValuesFrom(wallStartPoint);
				// The pointer is projected on the centre line, so length changes only along the
				// wall, never sideways.
				ewc.CurrentWallPoint2.CopyValuesFrom(wall.CenterLine.PerpendicularPoint(currentPoint));

				double dist = ewc.CurrentWallPoint1.GetDistanceTo(ewc.CurrentWallPoint2);

				Application.StatusbarText = String.Format("{0}; {1}: {2,6:F2})", ResourceHelper.GetString("strStatusExtendWall"),
					CyCore.ResourceHelper.GetString("strStatusToolLength"), Util.Round(dist, 2));
			}
		}

		// OnMouseMove - handle the mouse move event
		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseMove(sender, e, viewMap);

			if (CurrentWall == null)
			{
				return result;
			}

			ToolExtendWallControl optionsView = null;

			if (optionsControl != null)
			{
				optionsView = optionsControl as ToolExtendWallControl;
			}

			if (optionsView != null)
			{
				Vector3 Perp = CurrentWall.CenterLine.PerpendicularPoint(currentPoint);
				// Panel length is measured from the fixed end (p1 until a wall is chosen) to the
				// pointer projected on the centre line, not to the raw pointer.
				optionsView.CurrentLength = (wallStartPoint != null ? wallStartPoint : CurrentWall.CenterLine.p1).GetDistanceTo(Perp);
			}

			double tmpLength1 = CurrentWall.CenterLine.p1.GetDistanceTo(currentPoint);
			double tmpLength2 = CurrentWall.CenterLine.p2.GetDistanceTo(currentPoint);

			Vector2 tmpWallDirection;

			// The end nearer the pointer is the one that moves; a tie goes to p2.
			if (tmpLength1 < tmpLength2)
			{
				tmpWallDirection = new Vector2(CurrentWall.Direction.Inverted());
				startAtP1 = true;
			}
			else
			{
				tmpWallDirection = new Vector2(CurrentWall.Direction);
				startAtP1 = false;
			}

			// Views are redrawn only when the moving end switches, not on every mouse move.
			if (wallDirection == null || !wallDirection.NearEqual(tmpWallDirection))
			{
				wallDirection = tmpWallDirection;
				UpdateAllViews(ViewUpdateReason.WantUpdatedHdcRenderContext);
			}

			return Result.Continue;
		}            // OnMouseMove

		// CreateCursorLines3D - create the cursor lines in 3D for the cross hairs
		protected override void CreateCursorLines3D(IViewMapGeo viewMap)
		{
			base.CreateCursorLines3D(viewMap);
			FormCursor = Cursors.Default;

			if (CurrentWall == null)
			{
				Cursor.Lines3DClear();
			}
			else
			{
				Vector2 v1; // new added end point
				Vector2 v2; // new added end point
				Vector2 wallpoint;  // a fix point from the wall edge

				bool canShow = true;

				if (startAtP1)
				{
					// A fixed intersection at the nearer end hides the arrow and shows the No
					// cursor.
					if (CurrentWall.HasFixedIntersection(true))
					{
						canShow = false;
					}

					// The two top-view edge corners at the moving end are pushed half a thickness
					// outward and joined to a tip one and a half thicknesses beyond the
					// centre-line end, drawing an arrow; e.g. thickness 0.2 puts the corners 0.1
					// and the tip 0.3 past the end.
					v1 = new Vector2(CurrentWall.TopViewEdges[3]);
					v2 = new Vector2(CurrentWall.TopViewEdges[0]);
					wallpoint = new Vector2(CurrentWall.CenterLine.p1);

					if (wallDirection == null)
					{
						wallDirection = new Vector2(CurrentWall.Direction.Inverted());
					}
				}
				else
				{
					if (CurrentWall.HasFixedIntersection(false))
					{
						canShow = false;
					}

					v1 = new Vector2(CurrentWall.TopViewEdges[1]);
					v2 = new Vector2(CurrentWall.TopViewEdges[2]);
					wallpoint = new Vector2(CurrentWall.CenterLine.p2);

					if (wallDirection == null)
					{
						wallDirection = new Vector2(CurrentWall.Direction);
					}
				}

				v1.AddToPoint(CurrentWall.Thickness * 0.5, wallDirection);
				v2.AddToPoint(CurrentWall.Thickness * 0.5, wallDirection);
				wallpoint.AddToPoint(CurrentWall.Thickness * 1.5, wallDirection);

				if (canShow)
				{
					Line3 tmp = new Line3(new Vector3(v1, CurrentWall.LowerLevel), new Vector3(wallpoint, CurrentWall.LowerLevel));
					Cursor.Lines3DAddLine(tmp);

					tmp = new Line3(new Vector3(v2, CurrentWall.LowerLevel), new Vector3(wallpoint, CurrentWall.LowerLevel));
					Cursor.Lines3DAddLine(tmp);
				}
				else
				{
					FormCursor = Cursors.No;
				}
			}
		}
		// OnCurrentObjectChanged
		protected override void OnCurrentObjectChanged()
		{
			base.OnCurrentObjectChanged();

			// update the wall view
			if (CurrentWall != null)
			{
				double tmpLength1 = CurrentWall.CenterLine.p1.GetDistanceTo(currentPoint);
				double tmpLength2 = CurrentWall.CenterLine.p2.GetDistanceTo(currentPoint);

				Vector2 tmpWallDirection;

				if (tmpLength1 < tmpLength2)
				{
					tmpWallDirection = new Vector2(CurrentWall.Direction.Inverted());
					startAtP1 = true;
				}
				else
				{
					tmpWallDirection = new Vector2(CurrentWall.Direction);
					startAtP1 = false;
				}

				if (wallDirection == null || !wallDirection.NearEqual(tmpWallDirection))
				{
					wallDirection = tmpWallDirection;
				}
			}

			UpdateAllViews(ViewUpdateReason.WantUpdatedHdcRenderContext);
		}
		// TransferPoint - transfer the point from the mouse click
		protected override Result TransferPoint(Vector3 point)
		{
			ExtendWallCursor tmpCursor = cursor as ExtendWallCursor;

			if (wall == null)
			{
				Result res = base.TransferPoint(point);

				if (res == Result.ChooseWallTool__WallChosen)
				{
					if (CurrentWall == null)
					{
						return Result.Continue;
					}

					wall = CurrentWall;

					double tmpLength1 = wall.CenterLine.p1.GetDistanceTo(point);
					double tmpLength2 = wall.CenterLine.p2.GetDistanceTo(point);

					// The projection of the click onto the centre line becomes the moving end; the
					// other end of the wall stays put as wallStartPoint.
					Vector3 tmpWallStartPointProjectionOnThePlane = wall.CenterLine.PerpendicularPoint(point);
					// point haveing the closer distance to click point will be the base point
					if (tmpLength1 < tmpLength2)
					{
						// An end with a fixed intersection cannot be moved; the choice is dropped
						// and the tool keeps waiting for another wall.
						if (wall.HasFixedIntersection(true))
						{
							wall = null;
							return Result.Continue;
						}
						startAtP1 = true;
						// Clicking nearer p1 moves p1, so the fixed start point is p2 and the
						// preview direction points away from p2 (the inverted wall direction).
						wallStartPoint = new Vector3(wall.CenterLine.p2);
						this.wallPoint2 = tmpWallStartPointProjectionOnThePlane;
						wallDirection = new Vector2(wall.Direction.Inverted());
					}
					else
					{
						if (wall.HasFixedIntersection(false))
						{
							wall = null;
							return Result.Continue;
						}
						wallStartPoint = new Vector3(wall.CenterLine.p1);
						this.wallPoint2 = tmpWallStartPointProjectionOnThePlane;
						wallDirection = new Vector2(wall.Direction);
					}

					if (this.mShowOptionsControl)
					{
						ToolExtendWallControl tmp = new ToolExtendWallControl(this);
						tmp.CurrentLength = wallStartPoint.GetDistanceTo(this.wallPoint2);
						optionsControl = tmp;
					}

					SetWallCollection(startAtP1);
					SetAllWallTopEdges(true);
					ChangeCursorAndUpdateViews();

					if (tmpCursor != null)
					{
						tmpCursor.CurrentWallPoint1.CopyValuesFrom(wallStartPoint);
						tmpCursor.CurrentWallPoint2.CopyValuesFrom(point);
					}
				}
				return Result.Continue;
			}
			else
			{
				// An undo entry already open means a reshape is in progress for this step, so the
				// click ends the tool instead of reshaping again.
				if (document.DocUndoManager.CurrentEntry != null)
				{
					return Result.Finish;
				}

				// A zero-length result (moving end on top of the fixed end) is refused; the tool
				// stays active.
				if (tmpCursor != null && tmpCursor.CurrentWallPoint1.NearEqual(tmpCursor.CurrentWallPoint2))
				{
					return Result.Continue;
				}

				// The last cursor position is used as the new end, so the wall lands where the
				// preview and status bar showed it.
				this.wallPoint2 = tmpCursor != null ? tmpCursor.CurrentWallPoint2 : null;

				EndTool();
				return Result.Continue;
			}
		}  // TransferPoint

		private void EndTool()
		{
			// Without a target point there is nothing to reshape, and the tool state is left as it
			// is.
			if (wallPoint2 == null)
			{
				return;
			}

			// View managers are hidden during the reshape and restored in finally, even if the
			// reshape throws; state is reset there too so the next click starts by choosing a
			// wall.
			bool disabled = document.DisableAllViewMans(ViewManEnableToggleFlags.TemporaryHideAndShow);

			try
			{
				Line3 original = new Line3(wall.CenterLine);
				Line3 target = new Line3(original);

				// Orientation is kept: if the drag runs the same way as the wall, the fixed end
				// stays p1; otherwise the fixed end is p2, so a wall from p1 to p2 is never
				// flipped by the reshape.
				if (ExtendDirection.NearEqual(wall.Direction))
				{
					target.p1 = new Vector3(wallStartPoint);
					target.p2 = new Vector3(wallPoint2);
				}
				else
				{
					target.p2 = new Vector3(wallStartPoint);
					target.p1 = new Vector3(wallPoint2);
				}

				BaseObjectEventDataReshaped event_data = new BaseObjectEventDataReshaped(original, target);

				document.ReshapeObject(wall, event_data, true);
				wall.TransparentVisualization = false;
			}
			finally
			{
				if (disabled)
				{
					document.EnableAllViewMans(true);
				}

				wall = null;
				wallStartPoint = null;
				wallDirection = null;
				wallPoint2 = null;
				SetAllWallTopEdges(false);
				ChangeCursorAndUpdateViews();
			}
		}

		private void SetWallCollection(bool startAtP1)
		{
			allWalls.Clear();

			if (wall == null)
			{
				return;
			}

			allWalls.Add(wall);

			// Besides the chosen wall, only walls joined at the moving end get highlighted top
			// edges; walls joined at both ends are left out.
			foreach (IntersectionWall tmp in wall.intersectedWalls)
			{
				BaseWall tmpWall = document.FindBaseObjectByGuid(tmp.WallGuid) as BaseWall;

				if (tmpWall != null && tmp.Location != IntersectionLocation.Both)
				{
					// if user clicked on point 1, then the connection point here should be 
					// the point 2 of the intersections
					if (startAtP1 && tmp.Location == IntersectionLocation.Point2)
					{
						allWalls.Add(tmpWall);
					}
					// if user clicked on point 2, then the connection point here should be 
					// the point 1 of the intersections
					if (!startAtP1 && tmp.Location == IntersectionLocation.Point1)
					{
						allWalls.Add(tmpWall);
					}
				}
			}
		}

		private void SetAllWallTopEdges(bool show)
		{
			bool disabled = document.DisableAllViewMans(ViewManEnableToggleFlags.TemporaryHideAndShow);

			try
			{
				// Each wall is taken out of and put back into the view manager so the change of
				// ShowTopViewEdges is picked up.
				foreach (BaseWall tmpWall in allWalls)
				{
					document.ViewManRemove(tmpWall, false);
					tmpWall.ShowTopViewEdges = show;
					document.ViewManInsert(tmpWall, false);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				if (disabled)
				{
					document.EnableAllViewMans(true);
				}
			}
		}

		private void ChangeCursorAndUpdateViews()
		{
			UpdateAllViews(ViewUpdateReason.Misc);

			if (wall == null)
			{
				cursor = new CursorChooseObject(this);
			}
			else
			{
				cursor = new ExtendWallCursor(this);
			}
		}

		public BaseWall Wall
		{
			get { return wall; }
		}
		public Vector3 WallStartPoint
		{
			get { return wallStartPoint; }
		}
		public Vector2 WallDirection
		{
			get { return wallDirection; }
		}
		public Vector3 ExtendDirection
		{
			get
			{
				// Unit vector from the fixed end to the new end; both points must be set.
				Vector3 tmp = wallPoint2 - wallStartPoint;
				tmp.Normalize();
				return tmp;
			}
		}
		public Vector3 WallPoint2
		{
			get { return wallPoint2; }
			set { this.wallPoint2 = value; }
		}
	}
}
