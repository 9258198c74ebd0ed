namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The frame of a door: a block frame in the opening, a wrap-around frame over the wall's
	/// face, or none.
	/// </summary>
	public enum DoorFrameType
	{
		None,
		Block,
		WrapAround
	}
}
