/*
 * Typed counterpart of the non-generic ICollection for IMaterial items, with its own enumerator
 * type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMaterialCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(IMaterial[] array, int arrayIndex);

	IMaterialEnumerator GetEnumerator();
}
