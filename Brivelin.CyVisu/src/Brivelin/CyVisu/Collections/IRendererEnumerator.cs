/*
 * Typed counterpart of IEnumerator that yields IRenderer values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IRendererEnumerator
{
	IRenderer Current { get; }

	bool MoveNext();

	void Reset();
}
