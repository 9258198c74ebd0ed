using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
	/// <summary>
	/// A tread of a flight: the area between two neighbouring riser lines, at the height of the
	/// riser below it.
	/// </summary>
	public class StairStepBase
	{
		private readonly StaircaseBase parent;
		private readonly int index;

		public StairStepBase(StaircaseBase parent, int index)
		{
			this.parent = parent;
			this.index = index;
		}

		public StaircaseBase Parent
		{
			get { return parent; }
		}

		public int Index
		{
			get { return index; }
		}

		/// <summary>
		/// Height of the tread's top above the stair's start level.
		/// </summary>
		public double ZLevel
		{
			get { return (index + 1) * parent.mProps.StepHeight; }
		}

		/// <summary>
		/// The tread's outline in plan: left border from this riser to the next, then back along
		/// the right border, with the corners of the borders the tread reaches round (a landing's,
		/// or a winding tread's at the outside of a turn).
		/// </summary>
		public Poly2 GetPoly2()
		{
			StepPointCollection left = parent.CurveBorderLeft.Stairs;
			StepPointCollection right = parent.CurveBorderRight.Stairs;
			if (index + 1 >= left.Count || index + 1 >= right.Count)
				return null;
			Vector2List points = new Vector2List();
			points.Add(new Vector2(left[index].mKoord));
			points.AddRange(parent.CurveBorderLeft.GetCornersBetween(left[index].mDistance, left[index + 1].mDistance));
			points.Add(new Vector2(left[index + 1].mKoord));
			points.Add(new Vector2(right[index + 1].mKoord));
			points.AddRange(parent.CurveBorderRight.GetCornersBetween(right[index + 1].mDistance, right[index].mDistance));
			points.Add(new Vector2(right[index].mKoord));
			Poly2 poly = new Poly2();
			// Where two riser lines meet at the inside of a landing, their border points are one.
			foreach (Vector2 p in points)
			{
				Vector2 last = poly.Points.Count > 0 ? poly.Points[poly.Points.Count - 1] : null;
				if (last == null || Math.Abs(last.x - p.x) + Math.Abs(last.y - p.y) > 1e-9)
					poly.Points.Add(p);
			}
			poly.Closed = true;
			return poly;
		}
	}

	public class StairStepBaseCollection : List<StairStepBase>
	{
	}

	/// <summary>
	/// A landing at a corner of a landing stair: a square of the stair's width on the walking
	/// line, at the height reached there.
	/// </summary>
	public class LandingElement
	{
		public double mLevelZ;
		private readonly Vector2 corner;
		private readonly Vector2 dirIn;

		public LandingElement(Vector2 corner, Vector2 dirIn, double levelZ)
		{
			this.corner = corner;
			this.dirIn = dirIn;
			mLevelZ = levelZ;
		}

		public Poly2 GetPoly2(StaircaseBase model)
		{
			double h = model.mProps.StairWidth / 2.0;
			double len = Math.Sqrt(dirIn.x * dirIn.x + dirIn.y * dirIn.y);
			if (len < 1e-9)
				return null;
			double ux = dirIn.x / len, uy = dirIn.y / len;
			Poly2 poly = new Poly2();
			poly.Points.Add(new Vector2(corner.x + (-ux - uy) * h, corner.y + (-uy + ux) * h));
			poly.Points.Add(new Vector2(corner.x + (ux - uy) * h, corner.y + (uy + ux) * h));
			poly.Points.Add(new Vector2(corner.x + (ux + uy) * h, corner.y + (uy - ux) * h));
			poly.Points.Add(new Vector2(corner.x + (-ux + uy) * h, corner.y + (-uy - ux) * h));
			poly.Closed = true;
			return poly;
		}
	}
}
