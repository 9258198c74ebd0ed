/*
 * Typed collection contract over writers: count, synchronization root, array copy, enumeration.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IWriterCollection
	{
		int Count { get;}
		bool IsSynchronized { get;}
		object SyncRoot { get;}
		void CopyTo(IWriter[] array,int arrayIndex);
		IWriterEnumerator GetEnumerator();
	}
}
