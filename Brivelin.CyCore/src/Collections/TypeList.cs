using System;
using System.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>List of types (object categories, tool types).</summary>
	[Serializable]
	public class TypeList : UniqueList<Type>
	{
		public TypeList() { }
		public TypeList(int capacity) : base(capacity) { }
		public TypeList(IEnumerable source) : base(source) { }
	}
}
