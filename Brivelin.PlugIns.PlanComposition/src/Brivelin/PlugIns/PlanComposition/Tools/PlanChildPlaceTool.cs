/*
 * Places a new BPlanChild2D that shows a given 2D view map inside a plan view. The constructor
 * sizes a rectangle from the source view's visible area, converted to the plan view's scale, and
 * uses it as the cursor. OnActivate lets snapping hit plan views and existing 2D plan children.
 * TransferPoint builds the new child centred on the picked point and inserts it with the undo
 * text.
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
	public class PlanChildPlaceTool : ToolOnePoint
	{
		#region  Constructors/Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public PlanChildPlaceTool(Document doc, BFoil foil, string undoText, ViewMap2D viewMap)
			: base(doc, foil, undoText, null, ExclusiveMode.Exclusive)
		{
			if (viewMap == null) throw new BaseArgumentNullException("viewMap");
			// StartViewMap is already set once the base constructor has run, and it must be a plan
			// view; otherwise the tool refuses to start.
			if (!(base.StartViewMap is ViewMapPlan))
				throw new BaseInvalidOperationException("This tool is expected to be started in a Plan-View!");

			this.viewMap = viewMap;

			Vector2 viewC1, viewC2;
			viewMap.ViewPortViewManC(out viewC1, out viewC2);
			this.width = Brivelin.CyMath.Util.Abs(viewC2.x - viewC1.x);
			this.height = Brivelin.CyMath.Util.Abs(viewC2.y - viewC1.y);

			double sc1 = viewMap.ViewMan2D.Scale;
			double sc2 = ((ViewMan2D)base.StartViewMap.ViewMan).Scale;

			// Converts the visible size from the source view's scale to the plan view's: a width
			// of 400 at scale 100, placed in a plan at scale 50, becomes 400 / 100 * 50 = 200.
			this.width = this.width / sc1 * sc2;
			this.height = this.height / sc1 * sc2;
				
			// construct Cursor
			Vector3 tp1 = new Vector3(-this.width * 0.5, -this.height * 0.5, 0.0);
			Vector3 tp2 = new Vector3(this.width * 0.5, -this.height * 0.5, 0.0);
			Vector3 tp3 = new Vector3(this.width * 0.5, this.height * 0.5, 0.0);
			Vector3 tp4 = new Vector3(-this.width * 0.5, this.height * 0.5, 0.0);
			this.cursor.Lines3DAddLine(new Line3(tp1, tp2));
			this.cursor.Lines3DAddLine(new Line3(tp2, tp3));
			this.cursor.Lines3DAddLine(new Line3(tp3, tp4));
			this.cursor.Lines3DAddLine(new Line3(tp4, tp1));

			toggleOffsets.Add(tp1);
			toggleOffsets.Add(tp2);
			toggleOffsets.Add(tp3);
			toggleOffsets.Add(tp4);
		}
		#endregion Constructors/Destructor

		#region  Properties/Indexers/Events

		#endregion Properties/Indexers/Events

		#region  Overrides

		public override void OnActivate()
		{
			base.OnActivate();
			SnapSettings ss = Application.Settings.Snap;
			if (ss.Enabled)
			{
				// Each type is added only once, and only while snapping is enabled.
				if (!ss.SnapableObjects.Contains(typeof(BViewPlan)))
					ss.SnapableObjects.Add(typeof(BViewPlan));

				if (!ss.SnapableObjects.Contains(typeof(BPlanChild2D)))
					ss.SnapableObjects.Add(typeof(BPlanChild2D));
			}
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			
			Vector3 pTransfer = point + this.ToggleOffset;
			
			// For pTransfer (500,300,0), a width of 200 and a height of 100, the corners become
			// (400,250,0) and (600,350,0).
			Vector3 p1 = new Vector3(pTransfer.x - this.width * 0.5,
				pTransfer.y - this.height * 0.5, pTransfer.z);

			Vector3 p2 = new Vector3(pTransfer.x + this.width  * 0.5,
				pTransfer.y + this.height * 0.5, pTransfer.z);

			BPlanChild2D item = new BPlanChild2D(base.Document, p1, p2, viewMap, this.StartViewMap as ViewMapPlan);
			base.Document.InsertExclusively(item, base.StartViewMap, base.undoText);

			return Tool.Result.Finished;
		}

		public override bool IsContextValid(IViewMapGeo candidateViewMap)
		{
			// Accepts only the start view map, compared by reference.
			if (candidateViewMap != null && (object)candidateViewMap == (object)startViewMap)
				return true;
			else return false;
		}

		#endregion Overrides

		#region  Declarations
		
		private readonly IViewMap viewMap;
		private readonly double width;
		private readonly double height;

		#endregion
	}
}
