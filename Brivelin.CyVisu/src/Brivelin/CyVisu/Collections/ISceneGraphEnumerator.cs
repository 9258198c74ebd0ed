/*
 * Typed counterpart of IEnumerator that yields ISceneGraph values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneGraphEnumerator
{
	ISceneGraph Current { get; }

	bool MoveNext();

	void Reset();
}
