/*
 * Typed counterpart of the non-generic IList for IRendererFactory. It extends the typed factory
 * collection with indexing, insertion, search and removal, and Add returns an int as IList.Add
 * does.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IRendererFactoryList : IRendererFactoryCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	IRendererFactory this[int index] { get; set; }

	int Add(IRendererFactory value);

	void Clear();

	bool Contains(IRendererFactory value);

	int IndexOf(IRendererFactory value);

	void Insert(int index, IRendererFactory value);

	void Remove(IRendererFactory value);

	void RemoveAt(int index);
}
