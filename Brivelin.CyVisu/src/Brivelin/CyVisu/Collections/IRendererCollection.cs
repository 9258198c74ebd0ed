/*
 * Typed counterpart of the non-generic ICollection for IRenderer items, with its own enumerator
 * type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IRendererCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(IRenderer[] array, int arrayIndex);

	IRendererEnumerator GetEnumerator();
}
