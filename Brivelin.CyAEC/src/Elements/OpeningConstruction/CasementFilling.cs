/*
 * Holds a casement's glazing outline and its glazing bars: Casement.Compute hands Compute the
 * inner contour, which is copied into the fill shape and then used to lay out the bars.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The glazing of a casement and its glazing bars.
	/// </summary>
	[Serializable]
	public class CasementFilling
	{
		private readonly ShapePoly shape = new ShapePoly();
		private readonly BarArrangement barArrangement;

		public CasementFilling()
		{
			barArrangement = new BarArrangement();
		}

		public CasementFilling(CasementFilling source)
		{
			shape.CopyValuesFrom(source.shape);
			barArrangement = new BarArrangement(source.barArrangement);
		}

		public Shape2 Shape
		{
			get { return shape; }
		}

		public BarArrangement BarArrangement
		{
			get { return barArrangement; }
		}

		internal void Compute(Poly2 contour)
		{
			// Cleared first so a recompute replaces the old outline; a null contour leaves it
			// empty, and the bars are still computed over it.
			shape.Contour.Points.Clear();
			shape.Contour.Closed = true;
			if (contour != null)
				foreach (Vector2 p in contour.Points)
					shape.Contour.Points.Add(new Vector2(p));
			barArrangement.Compute(shape.Contour);
		}
	}
}
