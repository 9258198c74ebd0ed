/*
 * Typed counterpart of the non-generic ICollection for IMaterialFactory items, with its own
 * enumerator type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMaterialFactoryCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(IMaterialFactory[] array, int arrayIndex);

	IMaterialFactoryEnumerator GetEnumerator();
}
