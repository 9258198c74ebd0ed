/*
 * Extends the file type description collection contract with indexed access and editing, plus a
 * single check for whether any description in the list includes an extension.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IFileTypeDescriptionList : IFileTypeDescriptionCollection
	{
		bool IsFixedSize { get;}
		bool IsReadOnly { get;}
		IFileTypeDescription this[int index] { get;set;}
		int Add(IFileTypeDescription value);
		void Clear();
		bool Contains(IFileTypeDescription value);
		int IndexOf(IFileTypeDescription value);
		void Insert(int index,IFileTypeDescription value);
		void Remove(IFileTypeDescription value);
		void RemoveAt(int index);
		bool IncludesExtension(string extension);
	}
}
