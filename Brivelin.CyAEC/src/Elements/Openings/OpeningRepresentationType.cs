namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// How an opening is drawn in the plan: by its default symbol, by its 3D model cut at the
	/// plan's height, or by a predefined symbol.
	/// </summary>
	public enum OpeningRepresentationType
	{
		Default,
		Model,
		Predefined
	}
}
