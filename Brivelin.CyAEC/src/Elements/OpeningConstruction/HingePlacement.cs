namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The side a casement hangs on.
	/// </summary>
	public enum HingePlacement
	{
		Left,
		Right,
		Top,
		Bottom
	}
}
