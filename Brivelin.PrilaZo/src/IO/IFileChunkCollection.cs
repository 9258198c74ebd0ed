/*
 * Typed collection contract over FileChunk items: count, synchronization root, array copy,
 * enumeration.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IFileChunkCollection
	{
		int Count { get;}
		bool IsSynchronized { get;}
		object SyncRoot { get;}
		void CopyTo(FileChunk[] array,int arrayIndex);
		IFileChunkEnumerator GetEnumerator();
	}
}
