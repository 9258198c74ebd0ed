using Brivelin.CyNcStruct;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// The node types of the roof's timber boughs that the statics tell apart: the hip rafter
	/// (the angle rafter on a hip, as BeamAngleValley types its bough).
	/// </summary>
	public static class eNcBoughTyp
	{
		public const int eRoofAngle = NcBaseObj.NC_BAHR;
	}
}
