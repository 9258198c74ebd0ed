namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The predefined plan symbols of a door (the page lists them by name).
	/// </summary>
	public enum PredefinedRepresentationType
	{
		SingleLeaf,
		DoubleLeaf,
		Sliding,
		Folding,
		Revolving
	}
}
