namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The line of a wall that a numeric input refers to.
	/// </summary>
	public enum WallSideNumInput
	{
		StandardLeft,
		Left,
		Right,
		InsertLine,
		Deactivated
	}
}
