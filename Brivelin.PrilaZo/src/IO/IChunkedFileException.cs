using System;


namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Exception class used when reading and writing chunked files.
	/// </summary>
	public interface IChunkedFileException
	{
		/// <summary>
		/// The current chunk is passed into the exception.
		/// </summary>
		FileChunk FileChunk
		{
			// Settable so the chunk being processed can be attached after the exception is
			// created.
			get; set;
		}
	}
}
