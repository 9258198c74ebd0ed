namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The shapes of dormers the dormer tools insert; the value is the sub type of the dormer's
	/// properties, so each shape keeps its own defaults.
	/// </summary>
	public enum eDormerTypes
	{
		eGable = 0,
		eShed = 1,
		eHip = 2,
		eTriangle = 3,
		eTrapezoidal = 4,
		eArc = 5,
		eEyebrow = 6,
		// Names of the dormer page for the trapezoidal dormers whose front is narrower at the top.
		TrapezUp = eTrapezoidal,
		TrapezUp2 = eTrapezoidal
	}
}
