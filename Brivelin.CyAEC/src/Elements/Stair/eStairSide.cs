namespace Brivelin.CyAEC.Elements.Stair
{
	/// <summary>
	/// Which line of the stair the drawn polygon gives: its left border, its walking line or its
	/// right border (the space key cycles through them).
	/// </summary>
	public enum eStairSide
	{
		AllLeft,
		WalkingLine,
		AllRight
	}
}
