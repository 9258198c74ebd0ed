using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
	/// <summary>
	/// A line of a stair in plan (its walking line or a border): a chain of straight elements and
	/// the points where the riser lines cross it.
	/// </summary>
	public class StairCurve
	{
		private readonly List<CurveBaseEle> elements = new List<CurveBaseEle>();
		private readonly StepPointCollection stairs = new StepPointCollection();

		/// <summary>
		/// A curve through the points; points closer than 1e-6 to the one before are dropped.
		/// </summary>
		public StairCurve(Vector2List points)
		{
			double x = 0.0;
			Vector2 last = null;
			foreach (Vector2 p in points)
			{
				if (last != null)
				{
					CurveBaseEle ele = new CurveBaseEle(last, p, x);
					if (ele.GetElemLenght() < 1e-6)
						continue;
					if (elements.Count > 0)
						elements[elements.Count - 1].NextChainLink = ele;
					elements.Add(ele);
					x += ele.GetElemLenght();
				}
				last = p;
			}
		}

		public List<CurveBaseEle> Elements
		{
			get { return elements; }
		}

		/// <summary>The riser points along the curve, from the bottom.</summary>
		public StepPointCollection Stairs
		{
			get { return stairs; }
		}

		public int CntSteps
		{
			get { return stairs.Count; }
		}

		public double Lenght
		{
			get { return elements.Count == 0 ? 0.0 : elements[elements.Count - 1].EndX; }
		}

		/// <summary>
		/// The curves are built of straight elements only, so no arc can meet its neighbour with a
		/// kink.
		/// </summary>
		public bool AreAllArcElementsTangential()
		{
			return true;
		}

		/// <summary>
		/// The element holding the curve length x (the last one past the end).
		/// </summary>
		public CurveBaseEle GetElement(double x)
		{
			foreach (CurveBaseEle ele in elements)
			{
				if (x <= ele.EndX)
					return ele;
			}
			return elements.Count > 0 ? elements[elements.Count - 1] : null;
		}

		/// <summary>
		/// The curve unrolled into its side view (its involute): the line through the riser points
		/// at their length along the curve and their height above the first riser, moved by offset
		/// to the right of its direction (below the rising line). Smoothed, it runs as a spline
		/// through the points (eight pieces to a going), so the kinks a winding border has in its
		/// goings even out; otherwise it is their polyline. Null with fewer than two riser points.
		/// </summary>
		public Vector2List CreateSpline(double offset, bool smoothed)
		{
			if (stairs.Count < 2)
				return null;
			Vector2List points = new Vector2List();
			double z0 = stairs[0].Z;
			foreach (StepPoint sp in stairs)
				points.Add(new Vector2(sp.mDistance, sp.Z - z0));
			if (smoothed)
			{
				// Catmull-Rom: each piece from p1 to p2 bends by its neighbours p0 and p3, the ends
				// repeating themselves.
				Vector2List spline = new Vector2List();
				int n = points.Count;
				for (int i = 0; i + 1 < n; i++)
				{
					Vector2 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, n - 1)];
					for (int k = 0; k < 8; k++)
					{
						double t = k / 8.0, t2 = t * t, t3 = t2 * t;
						spline.Add(new Vector2(
							0.5 * (2 * p1.x + (p2.x - p0.x) * t + (2 * p0.x - 5 * p1.x + 4 * p2.x - p3.x) * t2 + (3 * p1.x - p0.x - 3 * p2.x + p3.x) * t3),
							0.5 * (2 * p1.y + (p2.y - p0.y) * t + (2 * p0.y - 5 * p1.y + 4 * p2.y - p3.y) * t2 + (3 * p1.y - p0.y - 3 * p2.y + p3.y) * t3)));
					}
				}
				spline.Add(new Vector2(points[n - 1]));
				points = spline;
			}
			return offset == 0.0 ? points : StaircaseBase.Offset(points, offset);
		}

		/// <summary>
		/// The corners of the curve that lie between the lengths from and to along it, in the
		/// order from to to (either way round).
		/// </summary>
		public Vector2List GetCornersBetween(double from, double to)
		{
			Vector2List corners = new Vector2List();
			for (int i = 0; i + 1 < elements.Count; i++)
			{
				double x = elements[i].EndX;
				if (x > Math.Min(from, to) + 1e-9 && x < Math.Max(from, to) - 1e-9)
					corners.Add(new Vector2(elements[i].End));
			}
			if (from > to)
				corners.Reverse();
			return corners;
		}

		/// <summary>
		/// The curve's corner points in plan.
		/// </summary>
		public Poly2 GetPointsXY()
		{
			Poly2 poly = new Poly2();
			foreach (CurveBaseEle ele in elements)
				poly.Points.Add(new Vector2(ele.Start));
			if (elements.Count > 0)
				poly.Points.Add(new Vector2(elements[elements.Count - 1].End));
			return poly;
		}
	}
}
