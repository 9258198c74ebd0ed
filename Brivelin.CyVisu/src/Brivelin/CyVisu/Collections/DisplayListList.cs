/*
 * Keeps IDisplayList items in TypedListBase storage and returns enumerators typed as
 * IDisplayListEnumerator.
 */
namespace Brivelin.CyVisu.Collections
{
	using System;
	using Brivelin.CyVisu.Public;

	/// <summary>
	/// Typed list of IDisplayList objects.
	/// </summary>
	[Serializable]
	public class DisplayListList : TypedListBase<IDisplayList>, IDisplayListList
	{
		public DisplayListList() { }

		/// <summary>
		/// A negative capacity makes the base constructor throw BaseArgumentOutOfRangeException.
		/// </summary>
		public DisplayListList(int capacity) : base(capacity) { }

		public IDisplayListEnumerator GetEnumerator()
		{
			// Each call gives a new enumerator before the first item, so MoveNext must come before
			// Current.
			return new TypedEnumerator(this);
		}

		private sealed class TypedEnumerator : Enumerator, IDisplayListEnumerator
		{
			public TypedEnumerator(DisplayListList list) : base(list) { }
		}
	}
}
