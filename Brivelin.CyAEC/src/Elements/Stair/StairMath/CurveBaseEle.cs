using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
	/// <summary>
	/// A straight element of a stair curve, from StartX to EndX along the curve's length; the
	/// elements of a curve are chained through NextChainLink.
	/// </summary>
	public class CurveBaseEle
	{
		private readonly Vector2 start;
		private readonly Vector2 end;
		private readonly double startX;

		public CurveBaseEle(Vector2 start, Vector2 end, double startX)
		{
			this.start = new Vector2(start);
			this.end = new Vector2(end);
			this.startX = startX;
		}

		/// <summary>The following element of the curve, or null for the last.</summary>
		public CurveBaseEle NextChainLink;

		/// <summary>What the element stands for besides a flight, e.g. a LandingElement.</summary>
		public object Tag;

		public Vector2 Start
		{
			get { return start; }
		}

		public Vector2 End
		{
			get { return end; }
		}

		public double StartX
		{
			get { return startX; }
		}

		public double EndX
		{
			get { return startX + GetElemLenght(); }
		}

		public double GetElemLenght()
		{
			return Math.Sqrt((end.x - start.x) * (end.x - start.x) + (end.y - start.y) * (end.y - start.y));
		}

		/// <summary>
		/// The point at the curve length x, which lies on this element (clamped to its ends).
		/// </summary>
		public void GetPositionXY(double x, ref Vector2 p)
		{
			double len = GetElemLenght();
			double t = len > 0.0 ? (x - startX) / len : 0.0;
			t = Math.Max(0.0, Math.Min(1.0, t));
			p = new Vector2(start.x + (end.x - start.x) * t, start.y + (end.y - start.y) * t);
		}
	}
}
