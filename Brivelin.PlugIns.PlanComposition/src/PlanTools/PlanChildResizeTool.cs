/*
 * Resizes an existing plan child by stretching a rectangle from a fixed corner to the next point
 * the user enters. The constructor feeds the fixed point to the base as the first of two rectangle
 * points, so one more point completes it. That point triggers the whole update inside a nested
 * undo entry. The plan view's view manager is disabled, the child's representation is removed and
 * rebuilt in 2D from the new endpoints, and the view is re-enabled. Finally, the child becomes the
 * view's active plan child.
 */
using System;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Cursors;
using Brivelin.PlugIns.PlanComposition;
using Brivelin.PlugIns.PlanComposition.PlanChild;
using ResourceHelper = Brivelin.PlugIns.PlanComposition.ResourceHelper;

namespace PlanTools
{
	internal class PlanChildResizeTool : ToolRectangle
	{
		private BPlanChild planChild;

		// constructor
		public PlanChildResizeTool(Document doc, BFoil foil, string undoText, Brivelin.PlugIns.PlanComposition.PlanChild.BPlanChild planChild, Vector3 fixedPoint) : base(doc, foil, String.Empty, null, Tool.ExclusiveMode.FREE, 2, ToolRectangle.RectType.RECT_PARALLEL)
		{
			// check args.
			if(planChild == null)
			{
				throw new BaseArgumentNullException("planChild");
			}
			this.planChild = planChild;
			// check and set args.
			if(fixedPoint == null)
			{
				throw new BaseArgumentNullException("fixedPoint");
			}

			CreateDefaultCursor(false);
			CursorStandard cs = cursor as CursorStandard;
			if(cs != null)
			{
				// Only a CursorStandard has its cross wire hidden; other cursor types are left
				// unchanged.
				cs.DrawCrossWireAlways = false;
			}

			// Calls the base directly rather than the override, so the fixed point counts as the
			// first corner without running the resize.
			base.TransferPoint(fixedPoint);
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

		// point-transfer
		protected override Result TransferPoint(Vector3 point)
		{
			// inherited
			base.TransferPoint(point);

			// Add Undo-information
			document.DocUndoManager.OpenEntry(UndoManager.UndoType.NESTED, 
											  ResourceHelper.GetString("strUndoPlanChildSize"));

            // The view comes from the plan child itself, not from the view the tool was started
            // in.
            ViewMapGeo viewMap = planChild.PlanView;

            // Disable the viewMap and remove the representation
            viewMap.ViewMan.Disable(true);
            planChild.RemoveRepresentation(viewMap.ViewMan, false);

            // Update planChild & insert representation
            planChild.SetEndpoints(this.StartPoint, this.CurrentPoint, true);
            // The as cast yields null if the view manager is not a ViewMan2D, and Insert2DRep then
            // receives null.
            planChild.Insert2DRep(viewMap.ViewMan as ViewMan2D);

            // Enable viewMap
            viewMap.ViewMan.Enable(true);

            // Finally, set the ActivePlanChild
            planChild.PlanView.ActivePlanChild = planChild;

			// close off
			document.DocUndoManager.CloseEntry();

			// Returns DONE regardless of the base result, so the tool ends after this single
			// point.
			return Tool.Result.DONE;
		}
	}
}
