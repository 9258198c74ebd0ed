/*
 * Typed counterpart of the non-generic IList for ISceneGraph. It adds indexing, insertion, search
 * and removal to the typed collection, and Add returns an int.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneGraphList : ISceneGraphCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	ISceneGraph this[int index] { get; set; }

	int Add(ISceneGraph value);

	void Clear();

	bool Contains(ISceneGraph value);

	int IndexOf(ISceneGraph value);

	void Insert(int index, ISceneGraph value);

	void Remove(ISceneGraph value);

	void RemoveAt(int index);
}
