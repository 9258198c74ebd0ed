namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A face of a wall, seen along the wall's axis from its start. The value is the face's index
	/// in the wall's WallSides.
	/// </summary>
	public enum WallFaceLocation
	{
		Left,
		Right = 2,
		LocLeft = Left,
		LocRight = Right,
		// The end faces of the plan outline.
		End = 1,
		Beginning = 3
	}
}
