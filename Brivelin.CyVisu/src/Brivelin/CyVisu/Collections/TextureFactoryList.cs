/*
 * Keeps ITextureFactory items in TypedListBase storage and returns enumerators typed as
 * ITextureFactoryEnumerator.
 */
namespace Brivelin.CyVisu.Collections
{
	using System;
	using Brivelin.CyVisu.Public;

	/// <summary>
	/// Typed list of ITextureFactory objects.
	/// </summary>
	[Serializable]
	public class TextureFactoryList : TypedListBase<ITextureFactory>, ITextureFactoryList
	{
		public TextureFactoryList() { }

		public TextureFactoryList(int capacity) : base(capacity) { }

		public ITextureFactoryEnumerator GetEnumerator()
		{
			return new TypedEnumerator(this);
		}

		private sealed class TypedEnumerator : Enumerator, ITextureFactoryEnumerator
		{
			/// <summary>
			/// The base enumerator reads the list's items at each step instead of taking a
			/// snapshot.
			/// </summary>
			public TypedEnumerator(TextureFactoryList list) : base(list) { }
		}
	}
}
