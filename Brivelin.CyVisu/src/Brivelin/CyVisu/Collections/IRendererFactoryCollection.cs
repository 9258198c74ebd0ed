/*
 * Typed counterpart of the non-generic ICollection for IRendererFactory items, with its own
 * enumerator type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IRendererFactoryCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(IRendererFactory[] array, int arrayIndex);

	IRendererFactoryEnumerator GetEnumerator();
}
