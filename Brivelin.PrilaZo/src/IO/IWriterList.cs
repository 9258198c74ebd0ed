/*
 * Extends the writer collection contract with indexed access, adding, inserting, searching and
 * removing writers by item or index.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IWriterList : IWriterCollection
	{
		bool IsFixedSize { get;}
		bool IsReadOnly { get;}
		IWriter this[int index] { get;set;}
		int Add(IWriter value);
		void Clear();
		bool Contains(IWriter value);
		int IndexOf(IWriter value);
		void Insert(int index,IWriter value);
		void Remove(IWriter value);
		void RemoveAt(int index);
	}
}
