namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The rebate of an opening's reveal, in the order of the opening page's choices (a blind
	/// reveal has none, so None is Blind).
	/// </summary>
	public enum RabbetType
	{
		Blind,
		Throughout,
		Full,
		None = Blind
	}
}
