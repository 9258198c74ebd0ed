namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Indices of the units in GlobalConfig.Units, as the UnitType numbers.
	/// </summary>
	public enum UnitDefaults
	{
		Length = UnitType.Length,
		Angle = UnitType.Angle,
		Volume = UnitType.Volume
	}
}
