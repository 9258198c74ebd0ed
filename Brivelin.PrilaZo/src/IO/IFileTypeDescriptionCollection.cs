/*
 * Typed collection contract over file type descriptions: count, synchronization root, array copy,
 * enumeration.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IFileTypeDescriptionCollection
	{
		int Count { get;}
		bool IsSynchronized { get;}
		object SyncRoot { get;}
		void CopyTo(IFileTypeDescription[] array,int arrayIndex);
		IFileTypeDescriptionEnumerator GetEnumerator();
	}
}
