namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// Type codes of tree objects that are not members, machinings or macros (see
	/// NcNodeTypes): they lie above all of those ranges.
	/// </summary>
	public struct eTreeObjType
	{
		/// <summary>
		/// A node that refers to another node's geometry; nodes below it take their reference
		/// page relative to it.
		/// </summary>
		public const int eNcRef = 30001;
	}
}
