namespace Brivelin.CyAEC.Elements.Chimney
{
	/// <summary>
	/// The cross-section of a chimney.
	/// </summary>
	public enum ChimneyType
	{
		Ellipticall,
		Rect
	}
}
