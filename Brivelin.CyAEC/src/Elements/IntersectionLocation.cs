namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The end of a wall at which it meets another wall.
	/// </summary>
	public enum IntersectionLocation
	{
		None,
		BeginWall,
		EndWall,
		Both,
		/// <summary>Another wall meets this wall's first point.</summary>
		Point1,
		/// <summary>Another wall meets this wall's second point.</summary>
		Point2
	}
}
