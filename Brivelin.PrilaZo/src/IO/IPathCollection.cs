/*
 * Typed collection contract over path list items: count, synchronization root, array copy,
 * enumeration.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IPathCollection
	{
		int Count { get;}
		bool IsSynchronized { get;}
		object SyncRoot { get;}
		void CopyTo(PathListItem[] array,int arrayIndex);
		IPathEnumerator GetEnumerator();
	}
}
