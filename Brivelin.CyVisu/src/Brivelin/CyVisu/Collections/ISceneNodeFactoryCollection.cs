/*
 * Typed counterpart of the non-generic ICollection for ISceneNodeFactory items, with its own
 * enumerator type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneNodeFactoryCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(ISceneNodeFactory[] array, int arrayIndex);

	ISceneNodeFactoryEnumerator GetEnumerator();
}
