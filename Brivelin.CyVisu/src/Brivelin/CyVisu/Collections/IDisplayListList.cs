/*
 * Typed counterpart of the non-generic IList for IDisplayList. It extends the typed collection
 * with indexing, insertion, search and removal, and Add returns an int as IList.Add does.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IDisplayListList : IDisplayListCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	IDisplayList this[int index] { get; set; }

	int Add(IDisplayList value);

	void Clear();

	bool Contains(IDisplayList value);

	int IndexOf(IDisplayList value);

	void Insert(int index, IDisplayList value);

	void Remove(IDisplayList value);

	void RemoveAt(int index);
}
