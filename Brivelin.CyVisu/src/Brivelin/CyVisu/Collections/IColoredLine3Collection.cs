/*
 * Typed counterpart of the non-generic ICollection for ColoredLine3 items, with its own enumerator
 * type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IColoredLine3Collection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(ColoredLine3[] array, int arrayIndex);

	IColoredLine3Enumerator GetEnumerator();
}
