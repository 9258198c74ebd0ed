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
					if (ele.Length < 1e-6)
						continue;
					if (elements.Count > 0)
						elements[elements.Count - 1].NextChainLink = ele;
					elements.Add(ele);
					x += ele.Length;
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
