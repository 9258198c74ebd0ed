namespace Brivelin.PrilaZo
{
	/// <summary>
	/// The kinds of values by which the DXF import picks the unit it shows; each stands for the
	/// <see cref="UnitType"/> of the same number.
	/// </summary>
	public enum UnitKind
	{
		Linear = (int)UnitType.Length
	}
}
