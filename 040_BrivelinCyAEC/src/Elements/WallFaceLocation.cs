namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A face of a wall, seen along the wall's axis from its start.
	/// </summary>
	public enum WallFaceLocation
	{
		Left,
		Right
	}
}
