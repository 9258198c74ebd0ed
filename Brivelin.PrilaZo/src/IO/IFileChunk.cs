namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// A chunk of a chunked file, identified by its FourCC id.
	/// </summary>
	public interface IFileChunk
	{
		FourCC ChunkID { get; }
	}
}
