namespace Brivelin.CyAEC.Elements.Stair
{
	/// <summary>
	/// Kinds of stairs: the shapes of the flight (straight along a polygon, with landings, a
	/// half or two half turns, spiral, winding, rotated about an axis, ramp) and the kinds of
	/// construction (wooden, reinforced concrete) the landing tool gives its stairs.
	/// </summary>
	public enum eStairType
	{
		StairType01,
		StairType02,
		LandingStairType01,
		LandingStairType02,
		Landing,
		eineHalb,
		zweiHalb,
		Spindeltreppe,
		Wendeltreppe,
		Rotated,
		Rampe,
		WoodOak,
		ReinforcedConcrete,
		Custom
	}
}
