/*
 * A four-cornered casement whose outline is built in ComputeShape from the corners
 * Casement.Compute finds inside the frame, each moved by its own Translation offset.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A four-cornered casement: the rectangle between its nodes with each corner moved by
	/// Translation (p1 left bottom, p2 right bottom, p3 right top, p4 left top).
	/// </summary>
	[Serializable]
	public class CasementPolygon : Casement
	{
		/// <summary>
		/// All four offsets start at zero, so a new casement is the plain rectangle.
		/// </summary>
		private readonly Quadrangle2 translation = new Quadrangle2(new Vector2(), new Vector2(), new Vector2(), new Vector2());

		public CasementPolygon(Construction parent)
			: base(parent, new ShapePoly())
		{
		}

		public CasementPolygon(CasementPolygon source)
			: base(source)
		{
			translation.CopyValuesFrom(source.translation);
		}

		public Quadrangle2 Translation
		{
			get { return translation; }
		}

		public override void CopyValuesFrom(FrameBase source)
		{
			base.CopyValuesFrom(source);
			CasementPolygon p = source as CasementPolygon;
			// Skips a copy from itself; a source of another casement kind leaves the offsets as
			// they are.
			if (p != null && !object.ReferenceEquals(p, this))
				translation.CopyValuesFrom(p.translation);
		}

		/// <summary>
		/// Points go left bottom, right bottom, right top, left top, matching p1 to p4; with lb (0,
		/// 0), rt (1, 1) and p3 (0.1, 0.2), the third point is (1.1, 1.2).
		/// </summary>
		protected override void ComputeShape(Vector2 lb, Vector2 rt)
		{
			Poly2 contour = Shape.Contour;
			contour.Points.Clear();
			contour.Closed = true;
			contour.Points.Add(new Vector2(lb.x + translation.p1.x, lb.y + translation.p1.y));
			contour.Points.Add(new Vector2(rt.x + translation.p2.x, lb.y + translation.p2.y));
			contour.Points.Add(new Vector2(rt.x + translation.p3.x, rt.y + translation.p3.y));
			contour.Points.Add(new Vector2(lb.x + translation.p4.x, rt.y + translation.p4.y));
		}

		public override object Clone()
		{
			return new CasementPolygon(this);
		}
	}
}
