/*
 * Typed counterpart of IEnumerator that yields ColoredLine3 values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IColoredLine3Enumerator
{
	ColoredLine3 Current { get; }

	bool MoveNext();

	void Reset();
}
