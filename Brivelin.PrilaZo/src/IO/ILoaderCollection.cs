/*
 * Typed collection contract over loaders: count, synchronization root, array copy, enumeration.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface ILoaderCollection
	{
		int Count { get;}
		bool IsSynchronized { get;}
		object SyncRoot { get;}
		void CopyTo(ILoader[] array,int arrayIndex);
		ILoaderEnumerator GetEnumerator();
	}
}
