/*
 * Lets a nested tool pick the crossing of two snapped lines as a point. While the cursor moves,
 * ModifyCursorOnReplace keeps the cursor's snap line up to date. Once the first line is fixed, it
 * also keeps the intersection with that line. TransferPoint fixes the first line on the first
 * click and, on a later click with an intersection present, returns it as Result.Point. The count
 * field and the cursor's state drive the steps.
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
	/// Given two snap lines, the intersection point will be used.
	/// </summary>
	public class ToolIntersectionPoint : ToolTwoPoints
	{
		#region Private fields

		/// <summary>
		/// Tool passed in by the creator; it is only returned by ParentTool.
		/// </summary>
		private Tool parentTool;

		#endregion

		#region Public constructor and destructor

		/// <summary>
		/// Constructs a ToolIntersectionPoint.
		/// </summary>
		public ToolIntersectionPoint(Tool tool, Document doc, BFoil foil, string undoText)
			:
			base(doc, foil, undoText, null, Tool.ExclusiveMode.Nestable)
		{
			this.restrictToWorkingPlane = false;
			this.parentTool = tool;

			this.cursor = new CursorIntersectionPoint(this, CursorStandard.CursorType.CrossWire);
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

			CursorIntersectionPoint cltp = this.cursor as CursorIntersectionPoint;
			if (cltp == null)
				return Tool.Result.Done;

			// Step 0 always returns GoOn; a click without a snap line leaves count at 0.
			if( count == 0 )
			{
				if( cltp.CurrentSnapLine != null )
				{
					cltp.FirstIntersectionLine = cltp.CurrentSnapLine;
					count++;
				}

				return Tool.Result.GoOn;
			}
			else if (count == 1 && cltp.IntersectionPoint != null)
			{
				// The intersection replaces the clicked point, so it is the point Pop hands to the
				// tool below.
				currentPoint = cltp.IntersectionPoint;
				return Tool.Result.Point;
			}

			return Tool.Result.GoOn;
		}

		/// <summary>
		/// Updates the snap line and the intersection point of the cursor.
		/// </summary>
		/// <param name="viewMap"></param>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// Only the view the tool currently works in updates the cursor.
			if (!object.ReferenceEquals(viewMap, currentViewMap))
				return;

			ViewMap2D vm2D = viewMap as ViewMap2D;
			if (vm2D == null) 
				return;

			CursorIntersectionPoint cltp = this.cursor as CursorIntersectionPoint;

			if (snapInfo != null && snapInfo.Count > 0 && snapInfo[0].Type == SnapData.SnapType.Line)
			{
				if( count == 0 )
				{
					cltp.CurrentSnapLine = snapInfo[0].SnapLine;
				}
				else if( cltp.FirstIntersectionLine != null )
				{
					Vector2 p = new Vector2();
					// Crosses the newly snapped line with the first line within a small tolerance.
					// p receives the 2D crossing, and vm2D.Ve turns it into the point stored on
					// the cursor.
					Line2.IntersectLineResult lir = snapInfo[0].SnapLine.IntersectLine(cltp.FirstIntersectionLine, 1.0000000000000002e-10, p);

					// Any result but NoIntersection counts. A second line with no crossing clears
					// both the line and the point, so TransferPoint keeps waiting.
					if( lir != Line2.IntersectLineResult.NoIntersection )
					{
						cltp.CurrentSnapLine = snapInfo[0].SnapLine;
						cltp.IntersectionPoint = vm2D.Ve(p);
					}
					else
					{
						cltp.CurrentSnapLine = null;
						cltp.IntersectionPoint = null;
					}
				}
				return;
			}
			else if (cltp.CurrentSnapLine != null)
			{
				cltp.CurrentSnapLine = null;
				cltp.IntersectionPoint = null;
				return;
			}
		}

		/// <summary>
		/// Sets the status bar text for the current step.
		/// </summary>
		public override void SetStatusbarText()
		{
			if (count == 0)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolIntersection1");
			}
			else if (count >= 1)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolIntersection2");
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
		#endregion
	}
}
