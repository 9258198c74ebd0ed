namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// How a rafter end is cut: the first cut at the foot (eaves) and a second one below it. The
	/// pages and the crease data name the same cuts under several names, which stand as aliases.
	/// </summary>
	public enum eRafterCutType
	{
		eRafter_cutNone = 0,
		eRafter_cutHorizontal = 1,
		eRafter_cutVertical = 2,
		eRafter_cutRightAngled = 3,
		eRafter_cutAngle = 4,
		eRafter_cutSectionAngle = 5,
		// the rafter follows the whole roof profile
		eFullRoofProfile = 6,
		// at a verge only the plane of the verge cuts the rafter
		VERGE_PLANEONLY = 7,

		eNone = eRafter_cutNone,
		Unknown = eRafter_cutNone,
		eHorizontal = eRafter_cutHorizontal,
		Parallel = eRafter_cutHorizontal,
		HorizontalPlane = eRafter_cutHorizontal,
		FullyHorizontalPlane = eRafter_cutHorizontal,
		eVertical = eRafter_cutVertical,
		VerticalPlane = eRafter_cutVertical,
		FullyVerticalPlane = eRafter_cutVertical,
		ePerpendicularToPitch = eRafter_cutRightAngled,
		Normal = eRafter_cutRightAngled,
		eCustom = eRafter_cutAngle,
		Angular = eRafter_cutAngle,
		Bevel = eRafter_cutAngle,
		FullyAnglePlane = eRafter_cutAngle,
		PitchCut = eRafter_cutSectionAngle
	}
}
