namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Where the collar beams sit at the rafters: over the middle (overlapping), on both sides (on
	/// the base line), on the left or on the right side.
	/// </summary>
	public enum eCollarBeamPos
	{
		overlap = 0,
		centralPos = 1,
		leftPos = 2,
		rightPos = 3,

		eOnBaseLine = centralPos,
		eLeft = leftPos,
		eRight = rightPos
	}
}
