namespace Brivelin.CyAEC.Elements.Ceiling
{
	/// <summary>
	/// Sub types of ceilings.
	/// </summary>
	public enum CeilingType
	{
		Ceiling
	}
}
