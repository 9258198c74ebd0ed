/*
 * Moves an existing plan child with one picked point and keeps its size. The constructor measures
 * the child's rectangle from its start and end points, draws that rectangle around the origin as
 * the cursor, and registers its corners as toggle offsets. TransferPoint then shifts the child so
 * that its centre lands on the picked point plus ToggleOffset, and makes it the active plan child
 * of its plan view.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Settings;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;

namespace Brivelin.PlugIns.PlanComposition.Tools
{
	/// <summary>
	/// Tool for setting 3D-Object.
	/// </summary>
	public class PlanChildMoveTool : ToolOnePoint
	{
		#region  Constructors/Destructor

		public PlanChildMoveTool(Document doc, BFoil foil, string undoText, BPlanChild planChild)
			: base(doc, foil, undoText, null, ExclusiveMode.Exclusive)
		{
			if (planChild == null)
				throw new BaseArgumentNullException("planChild");

			this.planChild = planChild;

			Vector3 p1 = planChild.StartPoint;
			Vector3 p2 = planChild.EndPoint;
			this.width = Brivelin.CyMath.Util.Abs(p2.x - p1.x);
			this.height = Brivelin.CyMath.Util.Abs(p2.y - p1.y);
			// For a start of (0,0,0) and an end of (40,20,0), the width is 40, the height is 20,
			// the centre is (20,10,0), and the cursor corners run from (-20,-10) to (20,10).
			this.centerOfMass = new Vector3((p1.x + p2.x) * 0.5, (p1.y + p2.y) * 0.5, p1.z);

			// construct Cursor
			Vector3 tp1 = new Vector3(-this.width * 0.5, -this.height * 0.5, p1.z);
			Vector3 tp2 = new Vector3(this.width * 0.5, -this.height * 0.5, p1.z);
			Vector3 tp3 = new Vector3(this.width * 0.5, this.height * 0.5, p1.z);
			Vector3 tp4 = new Vector3(-this.width * 0.5, this.height * 0.5, p1.z);
			this.cursor.Lines3DAddLine(new Line3(tp1, tp2));
			this.cursor.Lines3DAddLine(new Line3(tp2, tp3));
			this.cursor.Lines3DAddLine(new Line3(tp3, tp4));
			this.cursor.Lines3DAddLine(new Line3(tp4, tp1));
			base.toggleOffsets.Add(tp1);
			base.toggleOffsets.Add(tp2);
			base.toggleOffsets.Add(tp3);
			base.toggleOffsets.Add(tp4);

			CursorStandard cs = this.cursor as CursorStandard;
			if (cs != null) cs.DrawCrossWireAlways = false;
		}

		#endregion Constructors/Destructor

		#region  Properties/Indexers/Events

		#endregion Properties/Indexers/Events

		#region  Overrides

		public override bool IsContextValid(IViewMapGeo candidateViewMap)
		{
			// Only the view map the tool started in is accepted, compared by reference.
			if (candidateViewMap != null && (object)candidateViewMap == (object)this.startViewMap)
				return true;
			else return false;
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			Vector3 pTransfer = point + this.ToggleOffset;
			// The move vector is the target minus the current centre; with centre (20,10,0),
			// picked point (100,100,0) and a zero ToggleOffset, the child moves by (80,90,0).
			base.document.MoveObject(this.planChild, pTransfer - this.centerOfMass, true);
			this.planChild.PlanView.ActivePlanChild = this.planChild;
			return Tool.Result.Finished;
		}
		#endregion Overrides

		#region  Declarations

		private BPlanChild planChild;
		private double width;
		private double height;
		private Vector3 centerOfMass;
		#endregion
	}

}
