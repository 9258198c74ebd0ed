/*
 * Typed counterpart of the non-generic ICollection for Measurement3D items, with its own
 * enumerator type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMeasurement3DCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(Measurement3D[] array, int arrayIndex);

	IMeasurement3DEnumerator GetEnumerator();
}
