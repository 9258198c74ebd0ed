/*
 * Keeps an ordered list of FileChunk objects and moves it to and from a file, a stream or a
 * BinaryReader/BinaryWriter. The file-name overloads open a FileStream and pass it to the stream
 * overloads, which wrap it and call the reader/writer overloads, where each chunk reads or writes
 * itself in list order. Each level saves the start position, logs caught exceptions and returns
 * false on failure after rewinding. Dispose disposes every chunk and sets the list to null, so
 * Read, Write and Chunks act on a null list afterwards.
 */
using System;
using System.IO;
using System.Text;

namespace Brivelin.PrilaZo.IO
{
	public class ChunkedFile : IDisposable
	{
		#region Private Members

		/// <summary>
		/// Owned by this object: Read clears and refills it, and Dispose disposes each chunk in it
		/// and then drops it.
		/// </summary>
		FileChunkList _chunks = new FileChunkList();

		// Flag: Has Dispose already been called? 
		bool disposed = false;

		#endregion

		#region Public Members

		public ChunkedFile ()
		{
		}

		public IFileChunkList Chunks
		{
            get { return _chunks; }
		}

		// Dispose() calls Dispose(true)
		//
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called. 
			if (!this.disposed) {
				// If disposing equals true, dispose all managed 
				// and unmanaged resources. 
				if (disposing)
				{
					// Dispose managed resources.
					for (int i = 0; i < _chunks.Count; i++)
					{
						FileChunk chunk = _chunks[i];
						_chunks[i] = null;
						chunk.Dispose();
					}
					_chunks.Clear();
					_chunks = null;
				}

				// Note disposing has been done.
				disposed = true;

			}
		}

		// This code added to correctly implement the disposable pattern.
		public void Dispose()
		{
			// Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
		}

		// Read the chunked file:
		//
		public virtual bool Read(BinaryReader br)
		{
			if (br == null || br.BaseStream == null)
				throw new BaseArgumentNullException("ChunkedFile.Read(): br must not be null!");
			// Start position saved so every failure path below can rewind the stream to where the
			// caller left it.
			long ret = br.BaseStream.Position;

            // Minimum file size: Head chunk, tail chunk
            if ((ret + 12L) >= br.BaseStream.Length)
                return false;

            // Cleared only after the size check passes, so a too-short stream leaves the old
            // chunks in place; a failure later is not rolled back and can leave partly read chunks
            // in the list.
            _chunks.Clear();
			try {
				// Stops at end of stream or after the file-tail chunk, whichever comes first; e.g.
				// head, data and tail followed by spare bytes gives three chunks and ignores the
				// rest.
				while (br.BaseStream.Position < br.BaseStream.Length) {
					FileChunk chunk = new FileChunk();
					if (!chunk.Read(br)) {
						br.BaseStream.Position = ret;
						return false;
					}

					_chunks.Add(chunk);
					
					// Break if we read the File Tail:
					// So we don't count on length
					//
					if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_FILETAIL)
						break;
				}
			}
			catch (System.Exception e) {
				// Exceptions from chunk reads become a logged false instead of reaching the
				// caller.
				Logging.Log(this, "Read(BinaryReader)", e, LoggingType.ExceptionCaught);
				br.BaseStream.Position = ret;
				return false;
			}
			return true;
		}

		// Read(Stream):
		//
		public bool Read(Stream inStream)
		{
			if (inStream == null)
				throw new BaseArgumentNullException("ChunkedFile.Read(): inStream must not be null!");
			long startPos = inStream.Position;

            // Minimum file size: Head chunk, tail chunk
            if ((startPos + 12L) >= inStream.Length)
                return false;

            try {
				Encoding encoding = Encoding.Default;
				// The reader is not disposed, so the caller's stream stays open; Encoding.Default
				// governs any string data the chunks read.
				BinaryReader br = new BinaryReader(inStream, encoding);
				if (!this.Read(br)) {
					inStream.Position = startPos;
					return false;
				}
				return true;
			}
			catch (System.Exception e) {
				Logging.Log(this, "Read(Stream)", e, LoggingType.ExceptionCaught);
				inStream.Position = startPos;
				return false;
			}
		}

		// Read a file:
		//
		public virtual bool Read(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
                throw new BaseArgumentNullException("ChunkedFile.Read(): fileName must not be null!");

			Stream fileStr = null;
			try {
				// A missing file returns false without an exception, while a null or empty name
				// throws before this point.
				if (!File.Exists(fileName))
					return false;

				fileStr = new FileStream(fileName, FileMode.Open, FileAccess.Read,
										 FileShare.Read);

				bool ret = this.Read(fileStr);
				// Closed by hand on both the success and the exception path, since no using block
				// is used.
				fileStr.Close();
				return ret;
			}
			catch (System.Exception e) {
				Logging.Log(this, "Read(string)", e, LoggingType.ExceptionCaught);
				if (fileStr != null) {
					fileStr.Close();
				}
				return false;
			}
		}

		// Write:
		//
		public virtual bool Write(BinaryWriter bw)
		{
			if (bw == null || bw.BaseStream == null)
				throw new BaseArgumentNullException("ChunkedFile.Write(): bw must not be null!");
			// Rewinding on failure does not remove bytes already written past this position.
			long ret = bw.BaseStream.Position;
			try {
					// Chunks are written exactly as listed; no head or tail chunk is added here,
					// so the list must already contain them.
					foreach (FileChunk chunk in this._chunks)
					{
						if (!chunk.Write(bw)) {
							bw.BaseStream.Position = ret;
							return false;
						}
					}
			}
			catch (System.Exception e) {
				Logging.Log(this, "Write(BinaryWriter)", e, LoggingType.ExceptionCaught);
				bw.BaseStream.Position = ret;
				return false;
			}
			return true;
		}

		// Write(Stream):
		//
		public bool Write(Stream inStream)
		{
			if (inStream == null)
				throw new BaseArgumentNullException("ChunkedFile.Write(): inStream must not be null!");
			long startPos = inStream.Position;
			try {
				Encoding encoding = Encoding.Default;
				BinaryWriter bw = new BinaryWriter(inStream, encoding);
				if (!this.Write(bw)) {
					inStream.Position = startPos;
					return false;
				}
				return true;
			}
			catch (System.Exception e) {
				Logging.Log(this, "Write(Stream)", e, LoggingType.ExceptionCaught);
				inStream.Position = startPos;
				return false;
			}
		}

		// Write a file:
		//
		public virtual bool Write(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				throw new BaseArgumentNullException("ChunkedFile.Write(): fileName must not be null!");
			Stream fileStr = null;
			try {
				// FileMode.Create truncates an existing file, and a failed write deletes it, so
				// earlier contents are lost either way.
				fileStr = new FileStream(fileName, FileMode.Create);

				bool ret = this.Write(fileStr);
				fileStr.Close();
				if (!ret)
					File.Delete(fileName);
				return ret;
			}
            catch (System.Exception e) {
				Logging.Log(this, "Write(string)", e, LoggingType.ExceptionCaught);
				if (fileStr != null) {
					fileStr.Close();
					// Deletion happens only when the stream was opened, so a failed open leaves
					// any existing file untouched.
					File.Delete(fileName);
				}
				return false;
			}
		}

		// Locate/Find a chunk
		//
		public FileChunk LocateChunk(FourCC chunkID)
		{
			// Returns the first match in list order, or null when no chunk has this ID.
			foreach (FileChunk chunk in _chunks) {
				if (chunk.ChunkID == chunkID)
					return chunk;
			}

			return null;
		}

		// Locate/Find multiple chunks
		//
		public IFileChunkList LocateChunks(FourCC chunkID)
		{
			// Returns a new list, empty when nothing matches; the chunks in it are the same
			// objects as in this file.
			FileChunkList chunkList = new FileChunkList();
			foreach (FileChunk chunk in _chunks) {
				if (chunk.ChunkID == chunkID)
					chunkList.Add(chunk);
			}

			return chunkList;
		}

		#endregion
	}
}
