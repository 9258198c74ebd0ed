/*
 * Builds two-point lines: after the base class records each pick, TransferPoint waits for a second
 * point, then Make creates a BaseLine from StartPoint to CurrentPoint with the shared line
 * properties. Resetting the count lets the next click begin a new line.
 */
using System.Text;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Collections;

namespace Brivelin.PlugIns.Graphics2D
{
	/**StyleGuideCs.Redesigned**/
	public class LineTool : ToolTwoPoints
	{
		private Line2DProperties props;

		public LineTool(Document doc, BFoil foil) : base(doc, foil, ResourceHelper.GetString("strLine"), null, Tool.ExclusiveMode.Inclusive)
		{
			this.restrictToWorkingPlane = false;

			// Reuses the application's line properties for BaseLine at index 0; a new set is made
			// only when none is found.
			props = (Line2DProperties)Application.BaseProps.FindBaseProperties(typeof(BaseLine), 0);
			if (props == null)
			{
				props = new Line2DProperties(typeof(BaseLine), 0);
			}

			cursor = new CursorStandard(this, CursorStandard.CursorType.Crosshair);
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			if (this.Count >= 2)
			{
				this.Make();
				// Zero makes the next click a new start point instead of extending this line.
				this.count = 0;
			}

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

			BaseLine line = new BaseLine(this.document, specific, StartPoint, this.CurrentPoint, props, true);
			// A view-specific line goes into the view where picking began; any other line goes
			// into the foil.
			if (line.IsViewSpecific)
			{
				document.InsertExclusively(line, this.startViewMap, this.undoText);
			}
			else
			{
				document.Insert(line, foil, this.undoText);
			}
		}
	}
}
