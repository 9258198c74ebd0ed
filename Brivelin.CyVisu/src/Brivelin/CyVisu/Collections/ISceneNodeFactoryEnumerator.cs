/*
 * Typed counterpart of IEnumerator that yields ISceneNodeFactory values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneNodeFactoryEnumerator
{
	ISceneNodeFactory Current { get; }

	bool MoveNext();

	void Reset();
}
