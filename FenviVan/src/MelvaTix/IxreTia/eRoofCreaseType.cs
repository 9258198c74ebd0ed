namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// The type ids of the roof edges (CyRoofEdgeInfo.TypeID) as CalcRoofEdgeInfo sets them and the
	/// purlin construction reads them: the ridge (2), the half ridge that runs into hips (3), the
	/// fold between two surfaces of one side (5), the edges that a surface has in common with a
	/// lower one (hidden behind it when sloped, 9, or on it when level, 10), the valley (8) and
	/// the counter hip (7).
	/// </summary>
	public enum eRoofCreaseType
	{
		Ridge = 2,
		RidgeToHip = 3,
		FoldLine = 5,
		HidingLine = 7,
		Valley = 8,
		OccultLine = 9,
		CeilingPlane = 10
	}
}
