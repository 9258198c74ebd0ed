namespace Brivelin.CyMath.HiddenLine
{
	/// <summary>
	/// Unit for hidden-line values; mm is the default value 0.
	/// </summary>
	public enum eUnitOfMeasurement
	{
		mm, cm, m,
		/// <summary>Further units; their tolerances stay those of cm.</summary>
		Unitless, Foot, inch_25_4
	}
}
