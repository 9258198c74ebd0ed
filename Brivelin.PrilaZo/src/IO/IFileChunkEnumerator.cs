/*
 * Typed enumerator contract over FileChunk items: advance, restart, read current.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IFileChunkEnumerator
	{
		bool MoveNext();
		void Reset();
		FileChunk Current{ get;}
	}
}
