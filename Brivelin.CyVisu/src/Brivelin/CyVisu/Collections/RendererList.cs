namespace Brivelin.CyVisu.Collections
{
	using System;
	using Brivelin.CyVisu.Public;

	/// <summary>
	/// Typed list of IRenderer objects.
	/// </summary>
	[Serializable]
	public class RendererList : TypedListBase<IRenderer>, IRendererList
	{
		public RendererList() { }

		public RendererList(int capacity) : base(capacity) { }

		private RendererList(RendererList collection, bool readOnly) : base(collection, readOnly) { }

		/// <summary>Returns a read-only wrapper sharing the items of the given list.</summary>
		public static RendererList ReadOnly(RendererList collection)
		{
			return new RendererList(collection, true);
		}

		public IRendererEnumerator GetEnumerator()
		{
			return new TypedEnumerator(this);
		}

		private sealed class TypedEnumerator : Enumerator, IRendererEnumerator
		{
			public TypedEnumerator(RendererList list) : base(list) { }
		}
	}
}
