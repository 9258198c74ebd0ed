/*
 * Typed counterpart of IEnumerator that yields IMaterialFactory values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMaterialFactoryEnumerator
{
	IMaterialFactory Current { get; }

	bool MoveNext();

	void Reset();
}
