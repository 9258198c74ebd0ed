using System;
using System.IO;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Header for Brivelin files, holds the file's data version
	/// </summary>
public class BrivelinHeader
	{
		/// <summary>
		/// File signature
		/// </summary>
		public FourCC Signature
		{
			get
			{
				return signature;
			}
			set
			{
				signature = value;
			}
		}
		/// <summary>
		/// Major data version
		/// </summary>
		public int VersionHigh
		{
            get { return versionHigh; }
			set
			{
				versionHigh = value;
			}
		}
		/// <summary>
		/// Minor data version
		/// </summary>
		public int VersionLow
		{
            get { return versionLow; }
			set
			{
				versionLow = value;
			}
		}
		/// <summary>
		/// Length of the file holding this header
		/// </summary>
		public int FileLength
		{
            get { return (int)fileLength; }
			set
			{
				fileLength = (uint)value;
			}
		}

		/// <summary>
		/// Create a header chunk for encoding
		/// </summary>
		/// <returns>The header chunk, null on failure</returns>
		public FileChunk CreateChunk()
		{
			FileChunk Result = null;
			try
			{
				Result = new FileChunk(signature);
				if (WriteChunk(Result))
				{
					return Result;
				}
			}
			catch (Exception Exc)
			{
			    Logging.Log(this, "CreateChunk()", Exc, LoggingType.ExceptionCaught);
			}
            if (Result != null)
            {
                Result.Close();
                Result.Dispose();
            }
            return null;
		}

		/// <summary>
		/// Write this header to a header chunk 
		/// </summary>
		public bool WriteChunk(FileChunk theChunk)
		{
			if (theChunk == null)
			{
				throw new BaseArgumentNullException("theChunk");
			}
			try
			{
				BinaryWriter bw = theChunk.OpenWrite();
				bw.Write((byte)versionHigh);
				bw.Write((byte)versionLow);
				bw.Write(fileLength);
				theChunk.Close();
				return true;
			}
			catch (Exception Exc)
			{
			    Logging.Log(this, "WriteChunk(FileChunk)", Exc, LoggingType.ExceptionCaught);
				theChunk.Close();
				return false;
			}
		}
		/// <summary>
		/// Initialize this header from a header chunk
		/// </summary>
        public bool DecodeChunk(FileChunk theChunk)
        {
            if (theChunk == null)
            {
                throw new BaseArgumentNullException("theChunk");
            }
            signature = theChunk.ChunkID;
            BinaryReader br = theChunk.OpenRead();
            try
            {
                versionHigh = br.ReadByte();
                versionLow = br.ReadByte();
                fileLength = br.ReadUInt32();
                theChunk.Close();
                return true;
            }
            catch (Exception Exc)
            {
                Logging.Log(this, "DecodeChunk", Exc.Message, LoggingType.ExceptionCaught);
                theChunk.Close();
                return false;
            }
        }

        private FourCC signature = new FourCC();
		private int versionHigh;
		private int versionLow;
		private uint fileLength;
	}
}
