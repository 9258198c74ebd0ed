namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The side of a dormer a wall stands on.
	/// </summary>
	public enum WallLocation
	{
		eFront = 0,
		eLeft = 1,
		eRight = 2,
		Front = eFront,
		Left = eLeft,
		Right = eRight
	}
}
