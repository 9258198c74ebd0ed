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
	}

	/// <summary>
	/// The segments of a wall face, from its first point to its last.
	/// </summary>
	public class WallSegmentList : List<WallSegment>
	{
	}
}
