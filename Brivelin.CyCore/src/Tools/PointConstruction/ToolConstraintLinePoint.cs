/*
 * Lets a nested tool pick a point held to a snapped line, optionally after moving that line in
 * parallel through the cursor. A click on a snap line pushes a line constraint, either at once or,
 * with lineOffset, after a second click. The next click constrains the point and returns
 * Result.Point, which ToolStack.Pop hands to the tool below. The count field drives the steps
 * shared by TransferPoint, ModifyCursorOnReplace and SetStatusbarText.
 */
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Cursors.PointConstruction;

namespace Brivelin.CyCore.Tools.PointConstruction
{
	/// <summary>
	/// Given two snap lines.
	/// </summary>
	public class ToolConstraintLinePoint : ToolTwoPoints
	{
		#region Private fields

		/// <summary>
		/// Tool passed in by the creator; it is only returned by ParentTool.
		/// </summary>
		private Tool parentTool;
		/// <summary>
		/// The 3D line held by the pushed constraint; null until a snap line is taken.
		/// </summary>
		private Line3 line = null;
		/// <summary>
		/// When true, the first click only fixes the snap line, which then follows the cursor in
		/// parallel until a second click.
		/// </summary>
		private bool lineOffset = false;
		#endregion

		#region Public constructor and destructor

		/// <summary>
		/// Constructs a ToolConstraintLinePoint.
		/// </summary>
		public ToolConstraintLinePoint(Tool tool, Document doc, BFoil foil, string undoText, bool lineOffset)
			:
			base(doc, foil, undoText, null, Tool.ExclusiveMode.Nestable)
		{
			this.restrictToWorkingPlane = false;
			this.parentTool = tool;
			this.lineOffset = lineOffset;

			this.cursor = new CursorConstraintLinePoint(this, CursorStandard.CursorType.CrossWire);
		}
		#endregion


		#region Others

		/// <summary>
		/// Processes a transferred point.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			UpdateAllViews(ViewUpdateReason.ClearCursor);
			currentPoint = point;

			CursorConstraintLinePoint cltp = this.cursor as CursorConstraintLinePoint;
			if (cltp == null)
				return Tool.Result.Done;

			// Step 0: a click is taken only when the cursor holds a snap line and the view is a
			// ViewMap2D; otherwise count stays 0 and the click is ignored.
			if (count == 0)
			{
				if (cltp.CurrentSnapLine != null && this.currentViewMap != null)
				{
					ViewMap2D vm = this.currentViewMap as ViewMap2D;
					if (vm != null)
					{
						// Without lineOffset, count is raised twice, so one click goes straight
						// from 0 to 2. With it, count stops at 1 and ModifyCursorOnReplace starts
						// moving the line with the cursor.
						count++;
						if (!lineOffset)
						{
							// The snap line ends are passed through vm.Ve to build the Line3 that
							// the pushed ToolConstraintLine holds.
							Vector3 p1 = vm.Ve(cltp.CurrentSnapLine.p1);
							Vector3 p2 = vm.Ve(cltp.CurrentSnapLine.p2);
							this.line = new Line3(p1, p2);

							this.ToolConstraintStack.Push(new ToolConstraintLine(this.line, true));
							cltp.CurrentSnapLine = null;
							count++;
						}
					}
				}
			}
			else if (count == 1)
			{
				// second point in ViewMap
				if (this.currentViewMap != null)
				{
					ViewMap2D vm = this.currentViewMap as ViewMap2D;
					if (vm != null)
					{
						// Here the snap line is the one shifted by ModifyCursorOnReplace, so the
						// constraint lies at the offset position under the last cursor point.
						Vector3 p1 = vm.Ve(cltp.CurrentSnapLine.p1);
						Vector3 p2 = vm.Ve(cltp.CurrentSnapLine.p2);
						this.line = new Line3(p1, p2);

						this.ToolConstraintStack.Push(new ToolConstraintLine(this.line, true));
						cltp.CurrentSnapLine = null;
						count++;
					}
				}
			}
			else if (count == 2)
			{
				if (this.ToolConstraintStack != null)
				{
					// The click point is pulled onto the pushed line constraint before
					// Result.Point ends the tool.
					this.ToolConstraintStack.ConstrainPoint(this, ref currentPoint);
				}
				return Tool.Result.Point;
			}

			return Tool.Result.GoOn;
		}

		/// <summary>
		/// Updates the snap line of the cursor.
		/// </summary>
		/// <param name="viewMap"></param>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// Once the constraint is pushed (count 2), the snap line is no longer updated.
			if (count > 1)
				return;

			// Only the view the tool started in updates the cursor's line.
			if (!object.ReferenceEquals(viewMap, startViewMap))
				return;

			ViewMap2D vm2D = viewMap as ViewMap2D;
			if (vm2D == null)
				return;

			if (count == 0)
			{
				CursorConstraintLinePoint cltp = this.cursor as CursorConstraintLinePoint;
				// Step 0: the cursor shows the first snapped item only if it is a line; moving off
				// a line clears it.
				if (snapInfo != null && snapInfo.Count > 0 && snapInfo[0].Type == SnapData.SnapType.Line)
				{
					//set all points
					cltp.CurrentSnapLine = snapInfo[0].SnapLine;
					return;
				}
				else if (cltp.CurrentSnapLine != null)
				{
					cltp.CurrentSnapLine = null;
					return;
				}
			}
			else
			{
				CursorConstraintLinePoint cltp = this.cursor as CursorConstraintLinePoint;
				if (cltp != null && cltp.CurrentSnapLine != null)
				{
					// With the offset, p is currentPoint as given by vm2D.VD and pt is its foot on
					// the snap line. Moving the line by pd makes it pass through p with its
					// direction unchanged. Example: a line along y = 0 and p = (3, 4) give pt =
					// (3, 0) and pd = (0, 4), so the line moves to y = 4.
					Vector2 p = vm2D.VD(currentPoint);
					Vector2 pt = cltp.CurrentSnapLine.PerpendicularPoint(p);
					Vector2 pd = p - pt;
					cltp.CurrentSnapLine.Translate(pd);
				}
			}
		}

		/// <summary>
		/// Sets the status bar text for the current step.
		/// </summary>
		public override void SetStatusbarText()
		{
			// There is one resource string per value of count; any other value leaves the text
			// unchanged.
			if (count == 0)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolConstraintLinePoint1");
			}
			else if (count == 1)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolConstraintLinePoint2");
			}
			else if (count == 2)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusHintPlacementPoint");
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the parent tool.
		/// </summary>
		public Tool ParentTool
		{
			get
			{
				return parentTool;
			}
		}

		/// <summary>
		/// Setting this replaces only the field, not the constraint already pushed.
		/// </summary>
		public Line3 ConstraintLine
		{
			get
			{
				return this.line;
			}
			set
			{
				this.line = value;
			}
		}
		#endregion
	}
}
