/*
 * Pairs a BaseObject with an integer index; the object can be replaced through Obj after
 * construction, while the index stays fixed.
 */
using System;

namespace Brivelin.CyCore.Measurement
{
	public class BaseObjectAnchorPointIndex
	{

		private BaseObject baseObject;
		private int index;
	
		#region construction
		public BaseObjectAnchorPointIndex(
			BaseObject obj, int index)
		{
			this.baseObject = obj;
			this.index = index;
		}
		#endregion construction
		#region properties
		public BaseObject Obj
		{
			get { return this.baseObject; }
			set { this.baseObject = value; }
		}
		public int Index
		{
			get { return this.index; }
		}
		#endregion properties
	}
}
