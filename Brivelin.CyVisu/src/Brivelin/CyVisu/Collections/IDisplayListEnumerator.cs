/*
 * Typed counterpart of IEnumerator that yields IDisplayList values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IDisplayListEnumerator
{
	IDisplayList Current { get; }

	bool MoveNext();

	void Reset();
}
