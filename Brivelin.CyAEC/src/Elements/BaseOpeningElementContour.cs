using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The outline of a hole drawn by the user (a rectangle, a circle or a polygon), in the
	/// hole's own coordinates with the hole's middle at zero; the origin is the outline's first
	/// point.
	/// </summary>
	[Serializable]
	public class BaseOpeningElementContour
	{
		/// <summary>
		/// Segments of a circle's outline.
		/// </summary>
		private const int CircleSegments = 32;

		private readonly Vector2 origin = new Vector2();
		private readonly Poly2List polys = new Poly2List();

		/// <summary>
		/// The outline's first point: a rectangle starts at it, a circle's box has it as corner.
		/// </summary>
		public Vector2 Origin
		{
			get { return origin; }
		}

		public Poly2List Polys
		{
			get { return polys; }
		}

		/// <summary>
		/// Adds a rectangle from the origin, of the width in x and the height in y.
		/// </summary>
		public void AddRect(double width, double height)
		{
			Vector2List points = new Vector2List();
			points.Add(new Vector2(origin.x, origin.y));
			points.Add(new Vector2(origin.x + width, origin.y));
			points.Add(new Vector2(origin.x + width, origin.y + height));
			points.Add(new Vector2(origin.x, origin.y + height));
			polys.Add(new Poly2(points, true));
		}

		/// <summary>
		/// Adds a circle of the radius whose box has the origin as corner.
		/// </summary>
		public void AddCircle(double radius)
		{
			Vector2List points = new Vector2List();
			for (int i = 0; i < CircleSegments; i++)
			{
				double angle = 2.0 * Math.PI * i / CircleSegments;
				points.Add(new Vector2(origin.x + radius + radius * Math.Cos(angle), origin.y + radius + radius * Math.Sin(angle)));
			}
			polys.Add(new Poly2(points, true));
		}

		/// <summary>
		/// Adds a copy of a polygon given in the outline's coordinates.
		/// </summary>
		public void AddPoly(Poly2 poly)
		{
			Poly2 copy = new Poly2(poly);
			copy.Closed = true;
			polys.Add(copy);
		}

		/// <summary>
		/// The box around the outline (empty when nothing was added).
		/// </summary>
		public BBox2 GetBBox()
		{
			return polys.GetBBox();
		}
	}
}
