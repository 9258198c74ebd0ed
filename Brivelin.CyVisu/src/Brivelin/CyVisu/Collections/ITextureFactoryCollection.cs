/*
 * Typed counterpart of the non-generic ICollection for ITextureFactory items, with its own
 * enumerator.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ITextureFactoryCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(ITextureFactory[] array, int arrayIndex);

	ITextureFactoryEnumerator GetEnumerator();
}
