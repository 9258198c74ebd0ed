namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Where a hole is cut and the outline it has.
	/// </summary>
	public enum HoleType
	{
		Wall,
		Floor,
		// The names the plug-in registers the hole properties and tools under: a hole in a wall,
		// a hole in a ceiling (and the floor above).
		HoleWall = Wall,
		HoleCeiling = Floor,
		// The round hole tool and the hole pages: a hole in a wall has a parapet height as a
		// window (Window), one in a ceiling is walked through as a door (Door).
		Window = Wall,
		Door = Floor,
		round = 6
	}
}
