namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The kind of a roof crease: a plain slope, the flat top of a roof, a crease of a dormer, a
	/// crease clad with trapezoidal sheets or with standing seam, the crease of a double roof.
	/// </summary>
	public enum eCreaseTyp
	{
		Standard = 0,
		RIDGE = 1,
		eDormer = 2,
		TrapezoidaleCrease = 3,
		StandingSeamCrease = 4,
		DoubleCrease = 5
	}
}
