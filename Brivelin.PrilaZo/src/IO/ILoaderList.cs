/*
 * Extends the loader collection contract with indexed access, adding, inserting, searching and
 * removing loaders by item or index.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface ILoaderList : ILoaderCollection
	{
		bool IsFixedSize { get;}
		bool IsReadOnly { get;}
		ILoader this[int index] { get;set;}
		int Add(ILoader value);
		void Clear();
		bool Contains(ILoader value);
		int IndexOf(ILoader value);
		void Insert(int index,ILoader value);
		void Remove(ILoader value);
		void RemoveAt(int index);
	}
}
