namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The timber parts of a crease, each built or not and each with its own cross section. The
	/// collar beams are also named after the ridge dunnage they make, the purlins after their
	/// type.
	/// </summary>
	public enum RoofComponentType
	{
		Rafter = 0,
		LeftRafter = 1,
		CollarBeam = 2,
		Purlin = 3,
		CommonPurlin = 4,
		RidgePurlin = 5,
		HipValleyBoard = 6,
		PostBeam = 7,
		Strut = 8,
		Retainings = 9,
		RaggingWall = 10,

		eRafter = Rafter,
		eCollarBeam = CollarBeam,
		ConstructRidgeDunnage = CollarBeam,
		PurlinType = Purlin
	}
}
