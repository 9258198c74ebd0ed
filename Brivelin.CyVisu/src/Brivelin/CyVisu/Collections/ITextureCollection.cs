/*
 * Typed counterpart of the non-generic ICollection for ITexture items, with its own enumerator.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ITextureCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(ITexture[] array, int arrayIndex);

	ITextureEnumerator GetEnumerator();
}
