/*
 * Places one 2D point per click: each transferred point goes straight to Make, which builds a
 * BasePoint at CurrentPoint with the shared point properties. The point is inserted into the start
 * view alone when it comes out view-specific, otherwise into the foil.
 */
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Collections;

namespace Brivelin.PlugIns.Graphics2D
{
	/**StyleGuideCs.Redesigned**/
	public class PointTool : ToolOnePoint
	{
		private Point2DProperties props;

		public PointTool(Document doc, BFoil foil, string undoText) : base(doc, foil, undoText, null, Tool.ExclusiveMode.Inclusive)
		{
			this.restrictToWorkingPlane = false;

			// Reuses the application's point properties for BasePoint at index 0; a new set is
			// made only when none is found.
			props = (Point2DProperties)Application.BaseProps.FindBaseProperties(typeof(BasePoint), 0);
			if (props == null)
			{
				props = new Point2DProperties(typeof(BasePoint), 0);
			}
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			Make();

			return Tool.Result.Ok;
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList myList = new BasePropertiesCollList();

				myList.Add(props);

				return myList;
			}
		}

		private void Make()
		{
			this.UpdateAllViews(ViewUpdateReason.Normal);

			bool specific = false;
			ViewMan2D man = this.startViewMap.ViewMan as ViewMan2D;
			if (man != null)
			{
				specific = man.PrefersViewSpecific;
			}

			BasePoint point = new BasePoint(document, specific, new Vector3(this.CurrentPoint), props, true);

			if (point.IsViewSpecific)
			{
				document.InsertExclusively(point, this.startViewMap, this.undoText);
			}
			else
			{
				document.Insert(point, foil, this.undoText);
			}
		}
	}
}
