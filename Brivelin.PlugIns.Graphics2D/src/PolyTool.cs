using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Collections;

namespace Brivelin.PlugIns.Graphics2D
{
	public class PolyTool : ToolPolygon
	{
		private Filled2DProperties props;

		public PolyTool(Document doc, BFoil foil, string undoText, PolyType polyType)
			: base(doc, foil, undoText, null, Tool.ExclusiveMode.Inclusive, polyType)
		{
			this.restrictToWorkingPlane = false;

			this.props = (Filled2DProperties)Application.BaseProps.FindBaseProperties(typeof(BasePoly), 0);
			if (this.props == null)
			{
				// Without stored properties, the polygon defaults to an Enclosed fill.
				this.props = new Filled2DProperties(typeof(BasePoly), 0, Filled2DType.Enclosed);
			}

			this.CreateDefaultCursor(false);
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList myList = new BasePropertiesCollList();
				myList.Add(this.props);
				return myList;
			}
		}

		/// <summary>
		/// Finishing by key, by Finish or by a point all build the polygon and clear its points.
		/// They then report Ok instead of Finished, so the tool is ready for another polygon.
		/// </summary>
		public override Tool.Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
		{
			Tool.Result result = base.OnKeyDown(sender, e, viewMap);

			if (result == Tool.Result.Finished)
			{
				this.Make();
				this.Poly.Points.Clear();
				return Tool.Result.Ok;
			}

			return result;
		}

		public override Tool.Result Finish(bool aborted)
		{
			Tool.Result result = base.Finish(aborted);
			if (result == Tool.Result.Finished)
			{
				this.Make();
				this.Poly.Points.Clear();
				result = Tool.Result.Ok;
			}

			return result;
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			Tool.Result result = base.TransferPoint(point);

			if (result == Tool.Result.Finished)
			{
				this.Make();
				this.Poly.Points.Clear();
				result = Tool.Result.Ok;
			}
			return result;
		}

		private void Make()
		{
			bool specific = false;
			ViewMan2D man = this.startViewMap.ViewMan as ViewMan2D;
			if (man != null)
			{
				specific = man.PrefersViewSpecific;
			}

			// An outline of more than two points whose last point nearly equals its first is
			// closed without that last point. For example, A, B, C, A' with A' close to A becomes
			// the closed triangle A, B, C, also when a closed area was ended by picking A again.
			if (this.Poly.Points.Count > 2 && this.Poly.Points[0].NearEqual(this.Poly.Points[this.Poly.PointCount - 1]))
			{
				this.Poly.Points.RemoveAt(this.Poly.Points.Count - 1);
				this.Poly.Closed = true;
			}

			BasePoly poly = new BasePoly(document, specific, this.Poly, props, true, true);

			if (poly.IsViewSpecific)
			{
				document.InsertExclusively(poly, this.startViewMap, this.undoText);
			}
			else
			{
				document.Insert(poly, this.foil, this.undoText);
			}
		}
	}
}
