/*
 * Keeps IRendererFactory items in TypedListBase storage and returns enumerators typed as
 * IRendererFactoryEnumerator.
 */
namespace Brivelin.CyVisu.Collections
{
	using System;
	using Brivelin.CyVisu.Public;

	/// <summary>
	/// Typed list of IRendererFactory objects.
	/// </summary>
	[Serializable]
	public class RendererFactoryList : TypedListBase<IRendererFactory>, IRendererFactoryList
	{
		public RendererFactoryList() { }

		/// <summary>
		/// A negative capacity throws BaseArgumentOutOfRangeException, and zero is allowed because
		/// the list grows on Add.
		/// </summary>
		public RendererFactoryList(int capacity) : base(capacity) { }

		public IRendererFactoryEnumerator GetEnumerator()
		{
			return new TypedEnumerator(this);
		}

		private sealed class TypedEnumerator : Enumerator, IRendererFactoryEnumerator
		{
			public TypedEnumerator(RendererFactoryList list) : base(list) { }
		}
	}
}
