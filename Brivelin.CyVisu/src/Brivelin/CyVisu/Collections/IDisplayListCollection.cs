/*
 * Typed counterpart of the non-generic ICollection for IDisplayList items, with its own enumerator
 * type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IDisplayListCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(IDisplayList[] array, int arrayIndex);

	IDisplayListEnumerator GetEnumerator();
}
