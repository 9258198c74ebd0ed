using System;
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// Common base of CyCore's typed lists: a <see cref="TypedList{T}"/> that, when
	/// <see cref="IsUnique"/> is set, takes every item only once.
	/// </summary>
	[Serializable]
	public abstract class UniqueList<T> : TypedList<T>, IEnumerable<T>
	{
		private bool isUnique;

		protected UniqueList() { }
		protected UniqueList(int capacity) : base(capacity) { }
		protected UniqueList(IEnumerable source) : base(source) { }

		/// <summary>Typed enumeration, so <c>foreach (var item in list)</c> gets the item type.</summary>
		public new List<T>.Enumerator GetEnumerator() { return items.GetEnumerator(); }

		IEnumerator<T> IEnumerable<T>.GetEnumerator() { return items.GetEnumerator(); }

		/// <summary>When true, <see cref="Add"/> ignores an item that is already in the list.</summary>
		public bool IsUnique { get { return isUnique; } set { isUnique = value; } }

		/// <summary>Adds an item; in a unique list an item already present is not added again and its index is returned.</summary>
		public override int Add(T value)
		{
			if (isUnique)
			{
				int index = IndexOf(value);
				if (index >= 0) return index;
			}
			return base.Add(value);
		}
	}
}
