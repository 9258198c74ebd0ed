namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// How the head of a purlin that runs out at a verge is cut: square, with one cut, or rounded.
	/// </summary>
	public enum PurlinHeadType
	{
		defaultHead = 0,
		oneCut = 1,
		circle = 2
	}
}
