/*
 * Typed counterpart of the non-generic ICollection for ISceneNode items, with its own enumerator
 * type.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneNodeCollection
{
	int Count { get; }

	bool IsSynchronized { get; }

	object SyncRoot { get; }

	void CopyTo(ISceneNode[] array, int arrayIndex);

	ISceneNodeEnumerator GetEnumerator();
}
