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
		Both
	}
}
