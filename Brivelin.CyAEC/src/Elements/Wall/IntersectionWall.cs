using System;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// A wall joined with another, and the point of the other wall it meets.
	/// </summary>
	public class IntersectionWall
	{
		private readonly Guid wallGuid;
		private readonly IntersectionLocation location;

		public IntersectionWall(Guid wallGuid, IntersectionLocation location)
		{
			this.wallGuid = wallGuid;
			this.location = location;
		}

		/// <summary>
		/// The joined wall.
		/// </summary>
		public Guid WallGuid
		{
			get { return wallGuid; }
		}

		/// <summary>
		/// Point1 or Point2 when the joined wall meets the first or second point of the wall
		/// holding this entry, Both when it meets both.
		/// </summary>
		public IntersectionLocation Location
		{
			get { return location; }
		}
	}
}
