namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// How the rafters of a crease are divided: at a fixed greatest distance, or a fixed number of
	/// them spread evenly.
	/// </summary>
	public enum RafterDivideType
	{
		FixedDist = 0,
		FixedNumber = 1
	}
}
