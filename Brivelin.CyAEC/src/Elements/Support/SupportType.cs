namespace Brivelin.CyAEC.Elements.Support
{
	/// <summary>
	/// The cross-section of a support.
	/// </summary>
	public enum SupportType
	{
		Rect,
		Rectangular = Rect,
		Elliptical,
		/// <summary>A round column: an elliptical support of equal width and depth.</summary>
		Column
	}
}
