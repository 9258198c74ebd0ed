namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The areas of a roof that the quantities list: all its surfaces, those of the roof alone, and
	/// those of its dormers.
	/// </summary>
	public enum RoofAreaType
	{
		All,
		Roof,
		Dormer
	}
}
