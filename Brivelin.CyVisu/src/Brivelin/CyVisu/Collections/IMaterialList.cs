/*
 * Typed counterpart of the non-generic IList for IMaterial. It adds indexing, insertion, search
 * and removal to the typed collection, and Add returns an int.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMaterialList : IMaterialCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	IMaterial this[int index] { get; set; }

	int Add(IMaterial value);

	void Clear();

	bool Contains(IMaterial value);

	int IndexOf(IMaterial value);

	void Insert(int index, IMaterial value);

	void Remove(IMaterial value);

	void RemoveAt(int index);
}
