namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The kinds of walls and beams the wall and bearer tools draw. The value is the sub type of
	/// the wall's properties (<see cref="Brivelin.CyCore.BaseProperties.BaseObjectSubType"/>), so
	/// each kind keeps its own defaults.
	/// </summary>
	public enum WallType
	{
		Outer = 0,
		CarryingInner = 1,
		NotCarryingInner = 2,
		LightWeight = 3,
		Moveable = 4,
		DivideRoom = 5,
		UnderBeam = 6,
		/// <summary>A downstand beam: hangs from the ceiling above.</summary>
		TiefeWand = UnderBeam,
		UpstandBeam = 7,
		Torso = 8,
		Shape = 9,
		// Names of the constructional parts (walls, openings, ceilings, building tools).
		Bearer = UnderBeam, BearingOuterWall = Outer, OuterBeam = UnderBeam, InnerBeam = UpstandBeam, NonBearingWall = NotCarryingInner,
		InnerFur = LightWeight,
		// Names of the roof elements (026 MelvaTix)
		Standard = Outer
	}
}
