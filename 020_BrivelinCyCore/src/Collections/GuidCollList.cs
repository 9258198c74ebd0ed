using System;
using System.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>List of object GUIDs (references kept by serialization).</summary>
	[Serializable]
	public class GuidCollList : UniqueList<Guid>
	{
		public GuidCollList() { }
		public GuidCollList(int capacity) : base(capacity) { }
		public GuidCollList(IEnumerable source) : base(source) { }

		public static GuidCollList ReadOnly(GuidCollList list) { return new GuidCollList(list); }
	}
}
