/*
 * Three-click nested tool that builds a point on a line at right angles to a snapped line. While
 * step is 0, ModifyCursorOnReplace copies a snapped line into guideLine. The first click keeps
 * that line as constraintLine and replaces guideLine with a perpendicular through the foot point,
 * lying in the 2D view plane. The second click moves the guide to the cursor and pushes it as an
 * infinite ToolConstraintLine, and the third click returns the point. step drives SetStatusbarText
 * and Count, while SnapLine and ConstraintLine give outside read and write access to the two
 * lines.
 */
namespace Brivelin.CyCore.Tools.PointConstruction
{
	public class ToolPerpendicularLinePoint : Tool
	{
		private Tool parentTool;
		/// <summary>
		/// Click stage: 0 waits for a snapped line, 1 places the perpendicular guide, and 2 accepts
		/// the final point.
		/// </summary>
		private int step;
		private Brivelin.CyMath.Geo3D.Line3 guideLine;
		private Brivelin.CyMath.Geo3D.Line3 constraintLine;

		public ToolPerpendicularLinePoint(Tool tool, Document doc, BFoil foil, string undoText)
			: base(doc, foil, undoText, null, ExclusiveMode.Nestable)
		{
			restrictToWorkingPlane = false;
			parentTool = tool;
			cursor = new Brivelin.CyCore.Cursors.PointConstruction.CursorPerpendicularLinePoint(this, Brivelin.CyCore.Cursors.CursorStandard.CursorType.CrossWire);
		}

		protected override Tool.Result TransferPoint(Brivelin.CyMath.Vector3 point)
		{
			base.TransferPoint(point);

			// A click at step 0 with no snapped line changes nothing and returns GoOn.
			if (step == 0 && guideLine != null)
			{
				var viewMap = currentViewMap as ViewMap2D;
				if (viewMap == null)
				{
					viewMap = currentViewMap as ViewMap2D;
					if (viewMap == null)
					{
						return Tool.Result.GoOn;
					}
				}
				var viewMan = viewMap.ViewMan as ViewMan2D;
				if (viewMan == null)
				{
					return Tool.Result.GoOn;
				}
				// constraintLine keeps the snapped line, while guideLine is replaced by its
				// perpendicular.
				constraintLine = guideLine;
				var viewPoint = constraintLine.PerpendicularPoint(point);
				// The cross product of the view normal and the snapped direction lies in the view
				// plane at right angles to the line, e.g. normal (0,0,1) and direction (1,0,0)
				// give (0,1,0), so the guide runs from the foot point to the foot point plus that
				// vector.
				var n2 = Brivelin.CyMath.Vector3.CrossProduct(viewMan.ViewPlane.Normal, constraintLine.GetDirection(true));
				var p2 = viewPoint + n2;
				guideLine = new Brivelin.CyMath.Geo3D.Line3(viewPoint, p2);
				this.UpdateAllViews(ViewUpdateReason.DrawCursor);
				step++;
			}

			else if (step == 1 && guideLine != null)
			{
				var viewMap = currentViewMap as ViewMap2D;
				if (viewMap == null)
				{
					viewMap = currentViewMap as ViewMap2D;
					if (viewMap == null)
					{
						return Tool.Result.GoOn;
					}
				}

				// Shifting the guide by the offset from its foot point to currentPoint makes it
				// pass through the cursor without changing its direction.
				var testPoint = guideLine.PerpendicularPoint(this.currentPoint);
				guideLine.Translate(this.currentPoint - testPoint);

				constraintLine = guideLine;
				// After the push, the infinite line constraint holds later points on the guide,
				// and ModifyCursorOnReplace no longer moves it.
				guideLine = null;
				this.ToolConstraintStack.Push(new ToolConstraintLine(constraintLine, true));
				step++;
			}
			else if (step == 2)
			{
				// The third click ends the tool with Result.Point.
				return Tool.Result.Point;
			}
			return Tool.Result.GoOn;
		}

		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// Only the view in which the tool started updates the guide.
			if (viewMap != this.startViewMap)
			{
				return;
			}
			var viewMap2 = viewMap as ViewMap2D;
			if (viewMap2 == null)
			{
				return;
			}
			if (step == 0)
			{
				// At step 0 the first snap entry must be a line; its endpoints are mapped through
				// Ve into guideLine, and losing the snap clears guideLine so that a click then
				// does nothing.
				if (snapInfo != null && snapInfo.Count > 0 && snapInfo[0].Type == SnapData.SnapType.Line)
				{
					var snapLine = snapInfo[0].SnapLine;
					guideLine = new Brivelin.CyMath.Geo3D.Line3(viewMap2.Ve(snapLine.p1), viewMap2.Ve(snapLine.p2));
				}
				else if (guideLine != null)
				{
					guideLine = null;
				}
			}
			else if (step == 1 && guideLine != null && constraintLine != null)
			{
				// At step 1 the guide follows only the cursor's motion along the snapped line: the
				// shift is the difference of the two foot points, so moving across the line leaves
				// the guide in place.
				var intersectionLast = constraintLine.PerpendicularPoint(lastCurrentPoint);
				var intersectionCurr = constraintLine.PerpendicularPoint(currentPoint);
				var d = intersectionCurr - intersectionLast;
				guideLine.Translate(d);
			}
		}

		public override void SetStatusbarText()
		{
			if (step == 0)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolPerpendicularLinePoint1");
			}
			else if (step == 1)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolPerpendicularLinePoint2");
			}
			else if (step == 2)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusHintPlacementPoint");
			}
		}

		#region Properties

		public virtual int Count
		{
			get
			{
				return step;
			}
		}

		public Brivelin.CyMath.Geo3D.Line3 SnapLine
		{
			get
			{
				return guideLine;
			}
			set
			{
				guideLine = value;
			}
		}

		public Tool ParentTool
		{
			get
			{
				return parentTool;
			}
		}

		public Brivelin.CyMath.Geo3D.Line3 ConstraintLine
		{
			get
			{
				return constraintLine;
			}
			set
			{
				constraintLine = value;
			}
		}
		#endregion Properties
	}
}
