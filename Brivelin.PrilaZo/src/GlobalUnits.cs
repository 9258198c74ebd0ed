namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Indices of the units of the application's unit settings, as the UnitType numbers.
	/// </summary>
	public enum GlobalUnits
	{
		Length = UnitType.Length,
		Angle = UnitType.Angle,
		Area = UnitType.Area
	}
}
