/*
 * Typed counterpart of the non-generic ICollection for ISceneGraph items, with its own enumerator
 * type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneGraphCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(ISceneGraph[] array, int arrayIndex);

	ISceneGraphEnumerator GetEnumerator();
}
