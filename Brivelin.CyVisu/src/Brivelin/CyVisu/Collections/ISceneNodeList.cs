/*
 * Typed counterpart of the non-generic IList for ISceneNode. It adds indexing, insertion, search
 * and removal to the typed collection, and Add returns an int.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneNodeList : ISceneNodeCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	ISceneNode this[int index] { get; set; }

	int Add(ISceneNode value);

	void Clear();

	bool Contains(ISceneNode value);

	int IndexOf(ISceneNode value);

	void Insert(int index, ISceneNode value);

	void Remove(ISceneNode value);

	void RemoveAt(int index);
}
