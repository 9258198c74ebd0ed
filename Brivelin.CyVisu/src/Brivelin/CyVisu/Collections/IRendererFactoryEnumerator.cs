/*
 * Typed counterpart of IEnumerator that yields IRendererFactory values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IRendererFactoryEnumerator
{
	IRendererFactory Current { get; }

	bool MoveNext();

	void Reset();
}
