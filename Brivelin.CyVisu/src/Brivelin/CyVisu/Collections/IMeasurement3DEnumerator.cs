/*
 * Typed counterpart of IEnumerator that yields Measurement3D values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMeasurement3DEnumerator
{
	Measurement3D Current { get; }

	bool MoveNext();

	void Reset();
}
