/*
 * Interactive two-point rectangle tool for a plan view. Construction fails unless the tool starts
 * in a ViewMapPlan, and it accepts input only from that same start view. When the second corner
 * arrives, the two points are normalized into minimum and maximum corners. If generation is
 * enabled, a new BPlanChild2D spanning them is inserted into the document with the given undo
 * text.
 */
using System;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;

using Brivelin.PlugIns.PlanComposition.PlanChild;
using Brivelin.PlugIns.PlanComposition.Plan;

namespace PlanTools
{
	internal class PlanChildRectangleTool : ToolRectangle
	{
		/// <summary>
		/// When false, the tool still finishes after the second point but creates nothing.
		/// </summary>
		private bool generate;
		private IViewMap viewMap;

		/// <summary>
		/// Overload that passes a null view map.
		/// </summary>
		internal PlanChildRectangleTool(Document document, BFoil foil, String undoText, bool generate) : 
			this(document, foil, undoText, generate, null)
		{
		}

		internal PlanChildRectangleTool(Document document, BFoil foil, String undoText, bool generate, IViewMap viewMap) :
			base(document, foil, undoText, null, Tool.ExclusiveMode.FREE, 2, ToolRectangle.RectType.RECT_PARALLEL)
		{
			// Relies on the base constructor having already set StartViewMap.
			if(!(StartViewMap is ViewMapPlan))
			{
				throw new BaseInvalidOperationException("This tool is expected to be started in a Plan-View!");
			}

			this.viewMap = viewMap;
			this.generate = generate;

			CreateDefaultCursor(false);
		}
		
		public override bool IsContextValid(IViewMapGeo candidateViewMap)
		{
			if(candidateViewMap != null && candidateViewMap == startViewMap)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			Tool.Result result = base.TransferPoint (point);

			// count reaches numberOfPoints, which is 2 from the base call, only after the second
			// corner.
			if(count == numberOfPoints)
			{
				Vector3 p1 = startPoint;
				Vector3 p2 = currentPoint;

				// Component-wise min and max make the click order irrelevant: (5,1,0) and (2,4,0)
				// give pMin (2,1,0) and pMax (5,4,0).
				Vector3 pMin = new Vector3(Util.Min(p1.x, p2.x), Util.Min(p1.y, p2.y), Util.Min(p1.z, p2.z));
				Vector3 pMax = new Vector3(Util.Max(p1.x, p2.x), Util.Max(p1.y, p2.y), Util.Max(p1.z, p2.z));

				if(generate)
				{
					BPlanChild2D planChild = new BPlanChild2D(this.Document, pMin, pMax, this.startViewMap as ViewMapPlan);

					document.InsertExclusively(planChild, this.StartViewMap, this.undoText);
				}

				// Done
				return Tool.Result.DONE;
			}

			// Before the second point, the base result passes through so the tool keeps collecting
			// input.
			return result;
		}
	}
}
