/*
 * Typed counterpart of IEnumerator that yields ISceneNode values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneNodeEnumerator
{
	ISceneNode Current { get; }

	bool MoveNext();

	void Reset();
}
