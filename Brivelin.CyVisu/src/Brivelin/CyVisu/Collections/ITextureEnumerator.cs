/*
 * Typed counterpart of IEnumerator that yields ITexture values through Current.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ITextureEnumerator
{
	ITexture Current { get; }

	bool MoveNext();

	void Reset();
}
