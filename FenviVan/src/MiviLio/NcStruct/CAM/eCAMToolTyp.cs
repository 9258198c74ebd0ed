namespace FenviVan.MiviLio.NcStruct.CAM
{
	/// <summary>
	/// Type codes of the CAM nodes built as a group (NcNode.Typ). They follow the numbering of the
	/// other NC parts: mortises and tenons in the 500s (vertical tenon 501, vertical mortise 503,
	/// vertical end mortise 505, the horizontal ones one below), log joinery 1000.
	/// </summary>
	public enum eCAMToolTyp
	{
		eCAMTenonHoriz = 500,
		eCAMMortiseHoriz = 502,
		eCAMEndMotiseHoriz = 504,
		eCAMLogHome = 1000,
	}
}
