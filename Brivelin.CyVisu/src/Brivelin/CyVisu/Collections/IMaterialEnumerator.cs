/*
 * Typed counterpart of IEnumerator that yields IMaterial values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMaterialEnumerator
{
	IMaterial Current { get; }

	bool MoveNext();

	void Reset();
}
