namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// The type ids of the roof edges (CyRoofEdgeInfo.TypeID) that the roof edge list sums up, as
	/// CalcRoofEdgeInfo sets them: eaves, ridge, half ridge, verge, hip, counter hip, valley, the
	/// edges that run into a lower roof surface and the edges of holes.
	/// </summary>
	public static class TypeEdge
	{
		public const int REaves = 1;
		public const int RRidge = 2;
		public const int RHalfRidge = 3;
		public const int RVergeLeft = 4;
		public const int RAlongAngle = 6;
		public const int RAlongAngle2 = 7;
		public const int RAlongValley = 8;
		public const int RAlongAngleTransit = 9;
		public const int RHole = 11;
	}
}
