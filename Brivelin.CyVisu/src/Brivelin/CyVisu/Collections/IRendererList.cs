/*
 * Typed counterpart of the non-generic IList for IRenderer. It adds indexing, insertion, search
 * and removal to the typed collection, and Add returns an int.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IRendererList : IRendererCollection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	IRenderer this[int index] { get; set; }

	int Add(IRenderer value);

	void Clear();

	bool Contains(IRenderer value);

	int IndexOf(IRenderer value);

	void Insert(int index, IRenderer value);

	void Remove(IRenderer value);

	void RemoveAt(int index);
}
