namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// A long face of a wall, by its place in the plan (Upper left of the axis, Lower right of it)
	/// or by where it looks (Inside to the middle of the building, Outside away from it).
	/// </summary>
	public enum WallSideType
	{
		Lower,
		Upper,
		Outside,
		Inside
	}
}
