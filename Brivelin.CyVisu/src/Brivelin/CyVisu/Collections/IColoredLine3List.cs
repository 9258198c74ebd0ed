/*
 * Typed counterpart of the non-generic IList for ColoredLine3. It extends the typed collection
 * with indexing, insertion, search and removal, and Add returns an int as IList.Add does.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections;

public interface IColoredLine3List : IColoredLine3Collection
{
	bool IsFixedSize { get; }

	bool IsReadOnly { get; }

	ColoredLine3 this[int index] { get; set; }

	int Add(ColoredLine3 value);

	void Clear();

	bool Contains(ColoredLine3 value);

	int IndexOf(ColoredLine3 value);

	void Insert(int index, ColoredLine3 value);

	void Remove(ColoredLine3 value);

	void RemoveAt(int index);
}
