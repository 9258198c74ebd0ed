/*
 * Keeps ITexture items in TypedListBase storage and returns enumerators typed as
 * ITextureEnumerator.
 */
namespace Brivelin.CyVisu.Collections
{
	using System;
	using Brivelin.CyVisu.Public;

	/// <summary>
	/// Typed list of ITexture objects.
	/// </summary>
	[Serializable]
	public class TextureList : TypedListBase<ITexture>, ITextureList
	{
		/// <summary>
		/// Uses the base default capacity of four items.
		/// </summary>
		public TextureList() { }

		public TextureList(int capacity) : base(capacity) { }

		public ITextureEnumerator GetEnumerator()
		{
			return new TypedEnumerator(this);
		}

		private sealed class TypedEnumerator : Enumerator, ITextureEnumerator
		{
			public TypedEnumerator(TextureList list) : base(list) { }
		}
	}
}
