namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The rebate of an opening's reveal.
	/// </summary>
	public enum RabbetType
	{
		None,
		Blind,
		Full,
		Throughout
	}
}
