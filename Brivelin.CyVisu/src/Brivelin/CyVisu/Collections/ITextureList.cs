/*
 * Typed counterpart of the non-generic IList for ITexture. It adds indexing, insertion, search and
 * removal to the typed collection, and Add returns an int.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ITextureList : ITextureCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	ITexture this[int index] { get; set; }

	int Add(ITexture value);

	void Clear();

	bool Contains(ITexture value);

	int IndexOf(ITexture value);

	void Insert(int index, ITexture value);

	void Remove(ITexture value);

	void RemoveAt(int index);
}
