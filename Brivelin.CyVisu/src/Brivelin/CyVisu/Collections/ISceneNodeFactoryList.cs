/*
 * Typed counterpart of the non-generic IList for ISceneNodeFactory. It extends the typed factory
 * collection with indexing, insertion, search and removal, and its Add returns an int as IList.Add
 * does.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface ISceneNodeFactoryList : ISceneNodeFactoryCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	ISceneNodeFactory this[int index] { get; set; }

	int Add(ISceneNodeFactory value);

	void Clear();

	bool Contains(ISceneNodeFactory value);

	int IndexOf(ISceneNodeFactory value);

	void Insert(int index, ISceneNodeFactory value);

	void Remove(ISceneNodeFactory value);

	void RemoveAt(int index);
}
