using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// A piece of a wall face in the plan, with the index of its material in the wall's
	/// materials.
	/// </summary>
	[Serializable]
	public class WallSegment : Line2
	{
		private readonly int matID;

		public WallSegment(Line2 edge, int matID)
			: base(edge.p1, edge.p2)
		{
			this.matID = matID;
		}

		/// <summary>
		/// Index of the segment's material in the wall's materials.
		/// </summary>
		public int MatID
		{
			get { return matID; }
		}

		[NonSerialized]
		private Model.BRoom reference;
		private double height;
		private double storyHeight;
		private double openingArea;

		/// <summary>
		/// The room the segment faces (<see cref="BaseWall.GetRoomSegments"/>), or null.
		/// </summary>
		public Model.BRoom Reference
		{
			get { return reference; }
			set { reference = value; }
		}

		/// <summary>
		/// Sets what the segment's area is counted from: the wall's height, the height of its
		/// story and the area of the wall's openings lying on the segment.
		/// </summary>
		public void SetFace(double height, double storyHeight, double openingArea)
		{
			this.height = height;
			this.storyHeight = storyHeight;
			this.openingArea = openingArea;
		}

		/// <summary>
		/// The segment's face area: its length times the wall's height (wallHeight) or the
		/// story's height, less the openings on it unless withOpenings.
		/// </summary>
		public double GetArea(bool withOpenings, bool wallHeight)
		{
			double area = Length * (wallHeight ? height : storyHeight);
			if (!withOpenings)
				area -= openingArea;
			return Math.Max(area, 0.0);
		}
	}

	/// <summary>
	/// The segments of a wall face, from its first point to its last.
	/// </summary>
	public class WallSegmentList : List<WallSegment>
	{
	}
}
