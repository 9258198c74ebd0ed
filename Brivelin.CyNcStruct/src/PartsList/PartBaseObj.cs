using System.Collections.Generic;

namespace Brivelin.CyNcStruct.PartsList
{
	/// <summary>
	/// A line of a parts list: the member it stands for (NodeRef), all equal members counted in
	/// it (NodeRefList, Cnt of them) and the position number the list gives it.
	/// </summary>
	public class PartBaseObj
	{
		public NcNode NodeRef;
		public int Cnt = 1;
		public int PosNumber;
		public List<NcNode> NodeRefList = new List<NcNode>();
	}
}
