namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Where a hole is cut and the outline it has.
	/// </summary>
	public enum HoleType
	{
		Wall,
		Floor,
		HoleWall,
		HoleCeiling,
		Window,
		Door,
		round
	}
}
