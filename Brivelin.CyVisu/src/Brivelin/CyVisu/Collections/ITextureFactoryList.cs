/*
 * Typed counterpart of the non-generic IList for ITextureFactory. It extends the typed factory
 * collection with indexing, insertion, search and removal, and Add returns an int as IList.Add
 * does.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ITextureFactoryList : ITextureFactoryCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	ITextureFactory this[int index] { get; set; }

	int Add(ITextureFactory value);

	void Clear();

	bool Contains(ITextureFactory value);

	int IndexOf(ITextureFactory value);

	void Insert(int index, ITextureFactory value);

	void Remove(ITextureFactory value);

	void RemoveAt(int index);
}
