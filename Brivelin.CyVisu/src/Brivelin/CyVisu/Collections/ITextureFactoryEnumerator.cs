/*
 * Typed counterpart of IEnumerator that yields ITextureFactory values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ITextureFactoryEnumerator
{
	ITextureFactory Current { get; }

	bool MoveNext();

	void Reset();
}
