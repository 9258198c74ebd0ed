/*
 * Typed counterpart of the non-generic IList for Measurement3D. It extends the typed collection
 * with indexing, insertion, search and removal, and Add returns an int as IList.Add does.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IMeasurement3DList : IMeasurement3DCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	Measurement3D this[int index] { get; set; }

	int Add(Measurement3D value);

	void Clear();

	bool Contains(Measurement3D value);

	int IndexOf(Measurement3D value);

	void Insert(int index, Measurement3D value);

	void Remove(Measurement3D value);

	void RemoveAt(int index);
}
