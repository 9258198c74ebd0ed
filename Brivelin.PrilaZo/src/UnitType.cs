namespace Brivelin.PrilaZo
{
	/// <summary>
	/// The kinds of values the application presents with a unit; GlobalConfig.Units holds one Unit
	/// per value, indexed by the value's number (so the values run 0..n-1 without gaps).
	/// </summary>
	public enum UnitType
	{
		Common,
		Length,
		Angle,
		Percentage,
		Density,
		WeightDensity,
		ThermalConductivity,
		ThermalCapacity,
		Stress,
		Ratio,
		Area,
		Volume,
		Power,
		PeakPower,
		Currency,
		Energy,
		HorizontalSize,
		None
	}
}
