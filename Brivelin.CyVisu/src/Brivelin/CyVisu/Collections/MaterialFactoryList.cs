/*
 * Keeps IMaterialFactory items in TypedListBase storage and returns enumerators typed as
 * IMaterialFactoryEnumerator.
 */
namespace Brivelin.CyVisu.Collections
{
	using System;
	using Brivelin.CyVisu.Public;

	/// <summary>
	/// Typed list of IMaterialFactory objects.
	/// </summary>
	[Serializable]
	public class MaterialFactoryList : TypedListBase<IMaterialFactory>, IMaterialFactoryList
	{
		public MaterialFactoryList() { }

		public MaterialFactoryList(int capacity) : base(capacity) { }

		public IMaterialFactoryEnumerator GetEnumerator()
		{
			// Each call makes a fresh enumerator at index -1, and Current throws
			// InvalidOperationException until MoveNext has returned true.
			return new TypedEnumerator(this);
		}

		private sealed class TypedEnumerator : Enumerator, IMaterialFactoryEnumerator
		{
			public TypedEnumerator(MaterialFactoryList list) : base(list) { }
		}
	}
}
