/*
 * Extends the path collection contract with indexed access, adding, inserting, searching and
 * removing path list items by item or index.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IPathList : IPathCollection
	{
		bool IsFixedSize { get;}
		bool IsReadOnly { get;}
		PathListItem this[int index] { get;set;}
		int Add(PathListItem value);
		void Clear();
		bool Contains(PathListItem value);
		int IndexOf(PathListItem value);
		void Insert(int index,PathListItem value);
		void Remove(PathListItem value);
		void RemoveAt(int index);
	}
}
