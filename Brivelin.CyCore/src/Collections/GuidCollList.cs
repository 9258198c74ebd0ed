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

		/// <summary>An enumerator of the GUIDs in the form the elements walk their references with.</summary>
		public new IGuidEnumerator GetEnumerator() { return new GuidEnumerator(this); }

		private sealed class GuidEnumerator : IGuidEnumerator
		{
			private readonly GuidCollList list;
			private System.Collections.Generic.IEnumerator<Guid> inner;

			public GuidEnumerator(GuidCollList list)
			{
				this.list = list;
				Reset();
			}

			public Guid Current { get { return inner.Current; } }
			public bool MoveNext() { return inner.MoveNext(); }
			public void Reset() { inner = ((System.Collections.Generic.IEnumerable<Guid>)list).GetEnumerator(); }
		}
	}
}
