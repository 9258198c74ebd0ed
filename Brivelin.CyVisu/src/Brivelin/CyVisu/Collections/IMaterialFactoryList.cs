/*
 * Typed counterpart of the non-generic IList for IMaterialFactory. It extends the typed factory
 * collection with indexing, insertion, search and removal, and Add returns an int as IList.Add
 * does.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMaterialFactoryList : IMaterialFactoryCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	IMaterialFactory this[int index] { get; set; }

	int Add(IMaterialFactory value);

	void Clear();

	bool Contains(IMaterialFactory value);

	int IndexOf(IMaterialFactory value);

	void Insert(int index, IMaterialFactory value);

	void Remove(IMaterialFactory value);

	void RemoveAt(int index);
}
