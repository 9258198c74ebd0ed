/*
 * Extends the FileChunk collection contract with indexed access and editing, plus lookup and
 * removal by FourCC chunk ID as well as by item.
 */
namespace Brivelin.PrilaZo.IO
{
	public interface IFileChunkList : IFileChunkCollection
	{
		bool IsFixedSize { get;}
		bool IsReadOnly { get;}
		FileChunk this[int index] { get;set;}
		int Add(FileChunk value);
		void Clear();
		bool Contains(FileChunk value);
		bool ContainsChunk(FourCC chunkID);
		int IndexOf(FileChunk value);
		void Insert(int index,FileChunk value);
		void Remove(FileChunk value);
		void RemoveAt(int index);
		void RemoveChunk(FourCC chunkID);
	}
}
