using System;
using System.IO;
using System.Text;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Class is used for storing and restoring data with checksums.
	/// The data is stored in an array of bytes.
	/// </summary>
	/// <remarks>
	/// Don't forget to call Dispose() after use of an instance!
	/// </remarks>
	public class FileChunk : IFileChunk, IDisposable, ICloneable
	{
		/// <summary>
		/// Returns the chunk ID.
		/// </summary>
		public FourCC ChunkID
		{
			get {return chunkID;}
			set {chunkID = value;}
		}

		/// <summary>
		/// (Optionally) gets or sets the chunk data.
		/// </summary>
		/// <returns>Reference to the chunk data.</returns>
		/// <remarks>
		/// This property is not related to the stream functions!
		/// </remarks>
		public byte[] ChunkData
		{
			set
			{
				if (Object.ReferenceEquals(chunkData, value))
					return; // equal link

				if (this.chunkStream != null)
					throw new BaseInvalidOperationException("FileChunk.ChunkData: This chunk is currently locked!"); // >>>

				if (value == null)
					chunkData = null;
				else if (chunkData != null && chunkData.Length == value.Length)
				{
					value.CopyTo(chunkData, 0);
				}
				else
				{
					chunkData = new byte[value.Length];
					value.CopyTo(chunkData, 0);
				}
				chunkCheckSum = UInt32.MaxValue;
			}
			get
			{
				chunkCheckSum = UInt32.MaxValue;
				return chunkData;
			}
		}

		/// <summary>
		/// Gets the chunk's actual CRC-32 checksum
		/// </summary>
		public uint CheckSum
		{
			get
			{
				if (chunkCheckSum == UInt32.MaxValue) EnsureChecksum();
				return chunkCheckSum;
			}
		}

		#region Constructors and destructor

		/// <summary>
		/// Constructor that creates an empty FileChunk.
		/// </summary>
		public FileChunk()
		{
			chunkData     = null;
			chunkID       = new FourCC();
			chunkCheckSum = UInt32.MaxValue;
			chunkStream   = null;
			chunkReader   = null;
			chunkWriter   = null;
		}

		/// <summary>
		/// Constructor that creates an empty FileChunk with a specified ID.
		/// </summary>
		public FileChunk(FourCC chunkID)
		{
			chunkData     = null;
			chunkCheckSum = UInt32.MaxValue;
			chunkStream   = null;
			chunkReader   = null;
			chunkWriter   = null;

			this.chunkID = chunkID;
		}

		/// <summary>
		/// Constructor that sets ID and length of internal chunk data.
		/// Stored data will be filled with 0(!) bytes.
		/// </summary>
		public FileChunk(FourCC chunkID, uint chunkLength)
		{
			chunkData     = null;
			chunkCheckSum = UInt32.MaxValue;
			chunkStream   = null;
			chunkReader   = null;
			chunkWriter   = null;

			this.chunkID  = chunkID;
			if (chunkLength > 0)
				this.chunkData = new byte[chunkLength];
		}

		/// <summary>
		/// Constructor that sets ID and a copy of the given data.
		/// </summary>
		public FileChunk(FourCC chunkID, byte[] chunkData)
		{
			if (chunkData == null)
				throw new BaseArgumentNullException("FileChunk(): chunkData must not be null!"); // >>>

			chunkCheckSum = UInt32.MaxValue;
			chunkStream   = null;
			chunkReader   = null;
			chunkWriter   = null;

			this.chunkID   = chunkID;
			this.chunkData = new byte[chunkData.Length];
			chunkData.CopyTo(this.chunkData, 0);
		}

		/// <summary>
		///	Destructor
		///	</summary>
		~FileChunk()
		{
			ReleaseResources(false);
		}

		/// <summary>
		/// Releases resources; only a deterministic call (disposing) frees them.
		/// </summary>
		private void ReleaseResources(bool disposing)
		{
			if (disposing)
			{
				if (chunkStream != null)
					chunkStream.Close();
				chunkStream = null;

				if (chunkReader != null)
					chunkReader.Close();

				if (chunkWriter != null)
					chunkWriter.Close();

				chunkData     = null;
				chunkID       = null;
				chunkCheckSum = UInt32.MaxValue;
			}
		} // end of ReleaseResources()

		#endregion

		#region Implementation of IDisposable

		/// <summary>
		/// Closes any opened resources and frees memory used by this instance.
		/// </summary>
		public void Dispose()
		{
			ReleaseResources(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Implementation of ICloneable

		/// <summary>
		/// <see cref="ICloneable"/>
		/// </summary>
		/// <remarks>
		/// The chunk data is copied deeply.
		/// </remarks>
		public virtual object Clone()
		{
			if (chunkData == null)
				return new FileChunk(chunkID);
			return new FileChunk(chunkID, chunkData);
		}

		#endregion

		#region Overridings

		public override string ToString()
		{
			return string.Format("FileChunk ({0}, {1} bytes)", chunkID, ChunkData == null ? 0 : chunkData.Length);
		}

		#endregion

		#region Reading chunks

		/// <summary>
		/// This method reads a chunk from a (binary)reader.
		/// The checksum will be verified by raw data.
		/// </summary>
		/// <returns>true on success</returns>
		/// <remarks>
		/// The file position will be remembered. If reading is
		/// not possible or the checksum of data is wrong, the position
		/// will be restored (to its value at the beginning of this call)
		/// and the method will return false. The chunk data is only
		/// replaced on success.
		/// </remarks>
		public bool Read(BinaryReader br)
		{
			if (br == null || br.BaseStream == null)
				throw new BaseArgumentNullException("FileChunk.Read(): br must not be null!"); // >>>
			if (this.chunkStream != null)
				throw new BaseInvalidOperationException("FileChunk.Read(): This chunk is currently locked!"); // >>>

			long startPos = br.BaseStream.Position;

			// chunk header available?
			if (startPos + 12 > br.BaseStream.Length)
				return false;

			try
			{
				// read info:
				uint chunkID     = br.ReadUInt32();
				uint chunkLength = br.ReadUInt32();

				// sane length?
				if (startPos + (long)chunkLength + 12 > br.BaseStream.Length)
				{
					br.BaseStream.Position = startPos;
					return false; // >>>
				}

				// read data:
				byte[] chunkData = chunkLength > 0 ? br.ReadBytes((int)chunkLength) : null;

				// read read checksum
				uint storedCheckSum = br.ReadUInt32();

				// stimmt die recordCheckSum?
				if (Crc32.Encode(chunkData, chunkLength) != storedCheckSum)
				{
					br.BaseStream.Position = startPos;
					return false; // >>>
				}

				// finally store data:
				this.chunkID            = new FourCC();
				this.chunkID.CodeValue  = chunkID;
				this.chunkData          = chunkData;
				this.chunkCheckSum      = storedCheckSum;

				return true; // OK // >>>
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				Serialization.Util.RememberException(ex);
				br.BaseStream.Position = startPos;
				return false;
			}
		} // end of Read(BinaryReader)


		/// <summary>
		/// This method reads a chunk from a stream.
		/// The checksum will be verified by raw data.
		/// </summary>
		/// <param name="inStream">stream to read from</param>
		/// <returns>true on success</returns>
		/// <remarks>
		/// The file position will be remembered. If reading is
		/// not possible or the checksum of data is wrong, the position
		/// will be restored (to its value at the beginning of this call)
		/// and the method will return false. The chunk data is only
		/// replaced on success.
		/// </remarks>
		public bool Read(Stream inStream)
		{
			if (inStream == null)
				throw new BaseArgumentNullException("FileChunk.Read(): inStream must not be null!"); // >>>
			if (this.chunkStream != null)
				throw new BaseInvalidOperationException("FileChunk.Read(): This chunk is currently locked!"); // >>>

			Encoding enc = Encoding.Default;
			BinaryReader br = new BinaryReader(inStream, enc);
			return Read(br);
		} // end of Read(Stream)

		#endregion

		#region Writing chunks

		/// <summary>
		/// This method writes a chunk to a (binary) writer.
		/// </summary>
		/// <param name="bw">writer to write to</param>
		/// <returns>true on success</returns>
		/// <remarks>
		/// The file position will be remembered. If writing is
		/// not possible the position will be restored (to its value at
		/// the beginning of this call) and the method will return false.
		/// </remarks>
		public bool Write(BinaryWriter bw)
		{
			if (bw == null || bw.BaseStream == null)
				throw new BaseArgumentNullException("FileChunk.Write(): bw must not be null!"); // >>>
			if (this.chunkStream != null)
				throw new BaseInvalidOperationException("FileChunk.Write(): This chunk is currently locked!"); // >>>

			long startPos = bw.BaseStream.Position;

			try
			{
				chunkID.Write(bw);
				if (chunkData == null)
					bw.Write((uint)0);
				else
					bw.Write((uint)chunkData.Length);
				if (chunkData != null && chunkData.Length > 0)
					bw.Write(chunkData);
				bw.Write(CheckSum);

				return true; // >>>
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				Serialization.Util.RememberException(ex);
				bw.BaseStream.Position = startPos;
				return false;
			}
		} // end of Write(BinaryWriter)

		/// <summary>
		/// This method writes a chunk to a stream.
		/// </summary>
		/// <param name="inStream">stream to write to</param>
		/// <returns>true on success</returns>
		/// <remarks>
		/// The file position will be remembered. If writing is
		/// not possible the position will be restored (to its value at
		/// the beginning of this call) and the method will return false.
		/// </remarks>
		public bool Write(Stream inStream)
		{
			if (inStream == null)
				throw new BaseArgumentNullException("FileChunk.Write(): inStream must not be null!"); // >>>
			if (this.chunkStream != null)
				throw new BaseInvalidOperationException("FileChunk.Write(): This chunk is currently locked!"); // >>>

			BinaryWriter bw = new BinaryWriter(inStream, Encoding.Default);
			return Write(bw);
		} // end of Write(Stream)

		#endregion

		#region Multi-chunk handling

		/// <summary>
		/// Opens the chunk as a stream. If writable is true Seek(),
		/// SetLength() and Write() can be used, otherwise only Read().
		/// Open() can be called only once between subsequent Close()s.
		/// </summary>
		/// <param name="writable">true to open for writing</param>
		/// <returns>stream on the chunk data</returns>
		public Stream Open(bool writable)
		{
			if (this.chunkStream != null)
				throw new BaseInvalidOperationException("FileChunk.Open(): This chunk is already open!"); // >>>
			if (chunkData != null && writable)
			{
				chunkStream = new MemoryStream();
				chunkStream.Write(chunkData, 0, chunkData.Length);
				chunkStream.Position = 0;
			}
			else if (chunkData != null)
				chunkStream = new MemoryStream(chunkData, 0, chunkData.Length, writable, writable);
			else
				chunkStream = new MemoryStream();
			isChunkStreamWriteable = writable;
			return chunkStream;
		}

		/// <summary>
		/// Opens the chunk for reading and returns a reader.
		/// Finally close the stream with Close().
		/// </summary>
		/// <param name="enc">encoding of the reader</param>
		/// <returns>reader on the chunk data</returns>
		public BinaryReader OpenRead(Encoding enc)
		{
			if (this.chunkStream != null)
				throw new BaseInvalidOperationException("FileChunk.OpenRead(): This chunk is already open!"); // >>>
			Stream stream   = Open(false);
			chunkReader     = new BinaryReader(stream, enc);
			return chunkReader;
		}

		/// <summary>
		/// Opens the chunk for reading and returns a reader.
		/// </summary>
		/// <returns>reader on the chunk data</returns>
		public BinaryReader OpenRead()
		{
			return OpenRead(Encoding.Default);
		}

		/// <summary>
		/// Opens the chunk for writing and returns a writer.
		/// </summary>
		/// <param name="enc">encoding of the writer</param>
		/// <returns>writer on the chunk data</returns>
		public BinaryWriter OpenWrite(Encoding enc)
		{
			if (this.chunkStream != null)
				throw new BaseInvalidOperationException("FileChunk.OpenWrite(): This chunk is already open!"); // >>>
			Stream stream   = Open(true);
			chunkWriter     = new BinaryWriter(stream, enc);
			return chunkWriter;
		}

		/// <summary>
		/// Opens the chunk for writing and returns a writer.
		/// </summary>
		/// <returns>writer on the chunk data</returns>
		public BinaryWriter OpenWrite()
		{
			return OpenWrite(Encoding.Default);
		}

		/// <summary>
		/// Closes a stream reader or writer.
		/// </summary>
		public void Close()
		{
			if (chunkStream != null)
			{
				long newLength = chunkStream.Length;
				chunkStream.Close();

				if (isChunkStreamWriteable)
				{
					byte[] buffer = chunkStream.GetBuffer();
					if (buffer == null || newLength == 0)
						chunkData = null;
					else if (chunkData != null && chunkData.Length == newLength)
					{
						Array.Copy(buffer, 0, chunkData, 0, newLength);
					}
					else
					{
						chunkData = new byte[newLength];
						Array.Copy(buffer, 0, chunkData, 0, newLength);
					}
					chunkCheckSum = UInt32.MaxValue;
				}
				chunkStream = null;
			}

			if (chunkReader != null)
			{
				chunkReader.Close();
				chunkReader = null;
			}

			if (chunkWriter != null)
			{
				chunkWriter.Close();
				chunkWriter = null;
			}
		}

		#endregion

		#region Auxillary functions

		/// <summary>
		/// Calculates chunk checksum for later comparison
		/// </summary>
		private void EnsureChecksum()
		{
			chunkCheckSum = Crc32.Encode(chunkData, (uint)(chunkData == null ? 0 : chunkData.Length));
		}

		#endregion

		#region Fields

		private FourCC chunkID;					///< chunk ID
		private byte[] chunkData;				///< chunk data
		private uint chunkCheckSum;				///< cached checksum (UInt32.MaxValue if not calculated)
		private MemoryStream chunkStream;		///< stream while the chunk is open
		private bool isChunkStreamWriteable;	///< true if the chunk was opened for writing
		private BinaryReader chunkReader;		///< reader while the chunk is open for reading
		private BinaryWriter chunkWriter;		///< writer while the chunk is open for writing

		#endregion

	} // end of class FileChunk
}
