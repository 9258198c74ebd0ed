using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// One face of a wall's plan outline, as the line segments it is made of.
	/// </summary>
	public partial class WallSide
	{
		private readonly WallSegmentList segments;

		public WallSide(Line2 edge)
			: this(edge, 0)
		{
		}

		private WallSide(Line2 edge, int matID)
		{
			segments = new WallSegmentList();
			segments.Add(new WallSegment(edge, matID));
		}

		public WallSegmentList Segments
		{
			get { return segments; }
		}

		/// <summary>
		/// The face's first segment, or null for a face without segments.
		/// </summary>
		public WallSegment FirstSegment
		{
			get { return segments.Count > 0 ? segments[0] : null; }
		}

		/// <summary>
		/// The face's last segment, or null for a face without segments.
		/// </summary>
		public WallSegment LastSegment
		{
			get { return segments.Count > 0 ? segments[segments.Count - 1] : null; }
		}

		/// <summary>
		/// Direction from the face's first point to its last.
		/// </summary>
		public Vector2 Direction
		{
			get { return segments[segments.Count - 1].p2.Subtracted(segments[0].p1); }
		}

		public double Length
		{
			get { return segments[0].p1.GetDistanceTo(segments[segments.Count - 1].p2); }
		}

		/// <summary>
		/// The horizontal unit normal of the face, turned away from the wall (the plan outline
		/// runs clockwise, so the outside lies left of the face's direction).
		/// </summary>
		public Vector3 GetNormal()
		{
			Vector2 direction = Direction;
			double length = Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			if (length == 0.0)
				return null;
			return new Vector3(-direction.y / length, direction.x / length, 0.0);
		}
	}
}
