namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Sub types of cut-outs.
	/// </summary>
	public enum CutOutType
	{
		Default
	}
}
