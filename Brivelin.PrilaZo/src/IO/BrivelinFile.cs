using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using ICSharpCode.SharpZipLib.BZip2;

using Brivelin.PrilaZo.Serialization;
using Brivelin.PrilaZo.Globalization;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// File I/O class for Brivelin file formats
	/// </summary>
public class BrivelinFile : ChunkedFile
	{
		/// <summary>
		/// Header containing information on the given Brivelin file
		/// </summary>
		public BrivelinHeader Header { 
            get { return header; }
        }

		/// <summary>
		/// Indicates if the header shall be compressed or not
		/// </summary>
        public bool Compressed
        {
            get { return compressed; }
            set { compressed = value; }
        }

		/// <summary>
		/// Try to find the beginnings of chunks to read pieces of an invalid file
		/// </summary>
		/// <param name="inStream">Input stream with an invalid file to try to recover</param>
		/// <returns>True if at least one chunk was recovered</returns>
		public bool TryRepairRead(Stream inStream)
		{
			BinaryReader inReader = new BinaryReader(inStream);
			long Pos = inReader.BaseStream.Position;
			uint ChunkIDCode;
			List<uint> ChunkStart = new List<uint>();
			try
			{
				// try to find all chunks
				ChunkIDCode = 0;
				FourCC ChunkId = new FourCC();
				while (inReader.BaseStream.Position < inReader.BaseStream.Length)
				{
					// build ID code
					ChunkIDCode >>= 8;
					ChunkIDCode |= (uint)inReader.ReadByte() << 24;
					// check against chunk IDs
					ChunkId.CodeValue = ChunkIDCode;
					if (BrivelinChunkIDs.IsValidChunkID(ChunkId))
					{
						ChunkStart.Add((uint)(inReader.BaseStream.Position - 4));
					}
				}
				if (ChunkStart.Count == 0)
				{
					return false;
				}
				ChunkStart.Add((uint)inReader.BaseStream.Length);  // simplify output loop
				// rebuild valid file
				inReader.BaseStream.Position = Pos;
				Chunks.Clear();
				uint ChunkLength;
				byte[] ChunkData;
				for (int i=0; i<ChunkStart.Count-1; ++i)
				{
					// extract readable chunks
					inReader.BaseStream.Position = ChunkStart[i];
					ChunkIDCode = inReader.ReadUInt32();
					inReader.ReadUInt32();
					ChunkLength = ChunkStart[i+1] - ChunkStart[i] - 12;
					ChunkData = inReader.ReadBytes((int)ChunkLength);
					Chunks.Add(new FileChunk(new FourCC(ChunkIDCode), ChunkData));
				}
				// check header (selects known file types)
				if (!IOManager.IsRegisteredSignature(Chunks[0].ChunkID))
				{
					return false;
				}
				// check tail add embedded containers
				if (Chunks[Chunks.Count-1].ChunkID != BrivelinChunkIDs.CYG_CHUNK_ID_FILETAIL)
				{
					return false;
				}
				Chunks.RemoveAt(0);
				Chunks.RemoveAt(Chunks.Count-1);
				FileChunk NextCont = LocateChunk(BrivelinChunkIDs.CYG_CHUNK_ID_CONTAINER);
				int j;
				FileChunkList l;
				while (NextCont != null)
				{
					j = Chunks.IndexOf(NextCont);
					Chunks.RemoveAt(j);
					try
					{
						l = DecodeContainerChunk(NextCont);
						foreach (FileChunk Chunk in l)
						{
							Chunks.Insert(j++, Chunk);
						}
					}
					catch (Exception Exc)
					{
						Logging.Log(this, Exc);
					}
					NextCont = LocateChunk(BrivelinChunkIDs.CYG_CHUNK_ID_CONTAINER);
				}
				// at least our file should be readable :)
				return true;
			}
			catch(Exception Exc)
			{
				Logging.Log(this, Exc);
			}
			inReader.BaseStream.Position = Pos;
			return false;
		}

		/// <summary>
		/// Read this Brivelin file instance from the given binary reader
		/// </summary>
		/// <param name="br">Binary reader to read from</param>
		/// <returns>True on success, false on failure</returns>
        public override bool Read(BinaryReader br)
        {
            long Pos = br.BaseStream.Position;
            if (!base.Read(br))
            {
                return false;
            }
            long FileLen = br.BaseStream.Position - Pos;
            try
            {
                // extract to memory
                while (true)
                {
                    // since we use a BZip stream internally we have to
                    // refrain from analysing the chunk count
                    if (Chunks.Count < 2)
                    {
                        break;
                    }
                    // check chunk contents for validity
                    if ((Chunks[0].ChunkData.Length != 6)
                        || (Chunks[Chunks.Count - 1].ChunkData.Length != 4)
                        || !header.DecodeChunk(Chunks[0]))
                    {
                        break;
                    }
                    // 1. check file sizes
                    if (header.FileLength != FileLen)
                    {
                        Logging.Log(this, "File header check failed - wrong file length!",
                            LoggingType.Error);
                        br.BaseStream.Position = Pos;
                        return false;
                    }
                    // 2. check file tail CRC32
                    br.BaseStream.Position = Pos + 4 + 4 + 1 + 1 + 4 + 4;
                    uint CRC = Crc32.Encode(br.BaseStream, (uint)FileLen - 34);
                    br.BaseStream.Position = br.BaseStream.Position + 16;
                    // check value
                    BinaryReader EndReader = Chunks[Chunks.Count - 1].OpenRead();
                    uint TailValue = EndReader.ReadUInt32();
                    Chunks[Chunks.Count - 1].Close();
                    if (TailValue != CRC)
                    {
                        Logging.Log(this, "File footer check failed - wrong checksum!",
                            LoggingType.Error);
                        br.BaseStream.Position = Pos;
                        return false;
                    }
                    Chunks.RemoveAt(0);
                    Chunks.RemoveAt(Chunks.Count - 1); // tail chunk
                    // first run to extract container chunks to the outside
                    FileChunk NextCont = LocateChunk(BrivelinChunkIDs.CYG_CHUNK_ID_CONTAINER);
                    while (NextCont != null)
                    {
                        int i = Chunks.IndexOf(NextCont);
                        FileChunkList l = DecodeContainerChunk(NextCont);
                        Chunks.RemoveAt(i);
                        foreach (FileChunk Chunk in l)
                        {
                            Chunks.Insert(i++, Chunk);
                        }
                        NextCont = LocateChunk(BrivelinChunkIDs.CYG_CHUNK_ID_CONTAINER);
                    }
                }
                return true;
            }
            catch (Exception Exc)
            {
                Logging.Log(this, Exc);
            }
            br.BaseStream.Position = Pos;
            return false;
        }
		
		/// <summary>
		/// Write this Brivelin file instance to the given binary writer
		/// </summary>
		/// <param name="bw">Binary writer to write to</param>
		/// <returns>True on success, false on failure</returns>
        public override bool Write(BinaryWriter bw)
        {
            // pseudo chunks to hold header and tail
            FileChunk HeadChunk = null;
            FileChunk TailChunk = null;
            long StartPos = bw.BaseStream.Position;
            try
            {
                // should the file be packed?
                if (compressed)
                {
                    // the head chunk is easy
                    FileChunkList BeforeTail = new FileChunkList();
                    FileChunkList Container = new FileChunkList();
                    HeadChunk = header.CreateChunk();
                    if (HeadChunk != null)
                    {
                        BeforeTail.Add(HeadChunk);
                        foreach (FileChunk Chunk in Chunks)
                        {
                            if (Chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW)
                            {
                                // preview chunks are not compressed
                                BeforeTail.Add(Chunk);
                            }
                            else
                            {
                                Container.Add(Chunk);
                            }
                        }
                        if (Container.Count > 0)
                        {
                            // embed anything not belonging in the tail to a container (not preview chunks)
                            FileChunk ContainerChunk = EncodeContainerChunk(Container);
                            if (ContainerChunk != null)
                            {
                                BeforeTail.Add(ContainerChunk);
                            }
                            else
                            {
                                // remove invalid chunk data and dispose
                                try
                                {
                                    BeforeTail.Clear();
                                    Container.Clear();
                                    HeadChunk.Close();
                                    HeadChunk.Dispose();
                                }
                                catch (Exception Exc)
                                {
                                    Logging.Log(this, Exc);
                                }
                                Compressed = false;
                                bw.BaseStream.Position = StartPos;
                                return Write(bw);
                            }
                        }
                        TailChunk = CreateFileTail(0);
                        if (TailChunk != null)
                        {
                            BeforeTail.Add(TailChunk);    // chunks without crc
                            // write data and calculate file CRC
                            foreach (FileChunk Chunk in BeforeTail)
                            {
                                if (!Chunk.Write(bw))
                                {
                                    break;
                                }
                            }
                            // check for failure (exceptions already logged)
                            if (!Util.HasErros())
                            {
                                // calculate file length
                                long FileLen = bw.BaseStream.Position - StartPos;
                                header.FileLength = (int)FileLen;
                                header.WriteChunk(HeadChunk);
                                // jump back to start
                                bw.BaseStream.Seek(StartPos, SeekOrigin.Begin);
                                // go for header first
                                HeadChunk.Write(bw);
                                // calculate CRC
                                long CRCPos = FileLen - (bw.BaseStream.Position - StartPos) - 16 /* CRC position less chunk ID */;
                                uint CRC = Crc32.Encode(bw.BaseStream, (uint)CRCPos);
                                // set value for the file end chunk
                                BinaryWriter FileEndWriter = TailChunk.OpenWrite();
                                FileEndWriter.Write(CRC);
                                TailChunk.Close();
                                TailChunk.Write(bw);
                                // all done
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // else just save the file w/o container chunks
                    HeadChunk = header.CreateChunk();
                    if (HeadChunk != null)
                    {
                        Chunks.Insert(0, HeadChunk);
                        TailChunk = CreateFileTail(0);
                        if (TailChunk != null)
                        {
                            Chunks.Add(TailChunk);
                            if (base.Write(bw))
                            {
                                // calculate file length
                                long FileLen = bw.BaseStream.Position - StartPos;
                                header.FileLength = (int)FileLen;
                                header.WriteChunk(HeadChunk);
                                // jump back to start
                                bw.BaseStream.Seek(StartPos, SeekOrigin.Begin);
                                // go for header first
                                HeadChunk.Write(bw);
                                // calculate CRC
                                long CRCPos = FileLen - (bw.BaseStream.Position - StartPos) - 16 /* CRC position less chunk ID */;
                                uint CRC = Crc32.Encode(bw.BaseStream, (uint)CRCPos);
                                // set value for the file end chunk
                                BinaryWriter FileEndWriter = TailChunk.OpenWrite();
                                FileEndWriter.Write(CRC);
                                TailChunk.Close();
                                TailChunk.Write(bw);
                                Chunks.RemoveAt(0);	// remove it again
                                Chunks.RemoveAt(Chunks.Count - 1);  // tail, too
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception Exc)
            {
                Logging.Log(this, Exc);
                Util.RememberException(Exc);
            }
            bw.BaseStream.Position = StartPos;	// fix position in stream
            if (HeadChunk != null)
            {
                Chunks.Remove(HeadChunk);
            }
            if (TailChunk != null)
            {
                Chunks.Remove(TailChunk);
            }
            return false;
        }

		/// <summary>
		/// Extract the BrivelinHeader from a file specified by the given filename
		/// </summary>
		/// <param name="fileName">Filename of the (Brivelin) file to extract the header structure from</param>
		/// <returns>BrivelinHeader on success, null on failure</returns>
        public static BrivelinHeader ExtractHeader(string fileName)
        {
            using (ChunkedFile CygFile = new ChunkedFile())
            {
                if (!CygFile.Read(fileName))
                {
                    return null;
                }
                if (CygFile.Chunks.Count < 2)
                {
                    return null;
                }
                FileChunk HeaderChunk = CygFile.Chunks[0];
                if (HeaderChunk == null)
                {
                    return null;
                }
                if (!IOManager.IsRegisteredSignature(HeaderChunk.ChunkID))
                {
                    return null;
                }
                BrivelinHeader Header = new BrivelinHeader();
                if (Header.DecodeChunk(HeaderChunk))
                {
                    return Header;
                }
                return null;
            }
        }

		/// <summary>
		/// Create a file tail chunk with the given CRC32 value
		/// </summary>
		/// <param name="crc">CRC32 value to use</param>
		/// <returns>FileChunk on success, null on failure</returns>
        public static FileChunk CreateFileTail(uint crc)
        {
            FileChunk Chunk = null;
            try
            {
                Chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_FILETAIL);
                BinaryWriter bw = Chunk.OpenWrite();
                bw.Write(crc);
                Chunk.Close();
                return Chunk;
            }
            catch (Exception Exc)
            {
                Logging.Log(null, Exc);
                if (Chunk != null)
                {
                    Chunk.Close();
                    Chunk.Dispose();
                }
            }
            return null;
        }

		/// <summary>
		/// Encode (aka. compress) the given FileChunkList into a single container chunk using the BZip2 (SharpZipLib) infrastructure
		/// </summary>
		/// <param name="chunks">The chunks to encode (compress) into a container chunk</param>
		/// <returns>The encoded chunk (FileChunk)</returns>
        public static FileChunk EncodeContainerChunk(FileChunkList chunks)
        {
            FileChunk ContainerChunk = null;
            MemoryStream FileData = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(FileData, System.Text.Encoding.Default);
            foreach (FileChunk Chunk in chunks)
            {
                if (!Chunk.Write(bw))
                {
                    bw.Close();
                    FileData.Close();
                    FileData.Dispose();
                    return ContainerChunk;
                }
            }
            try
            {
                // now compress data
                byte[] chunkData = FileData.ToArray();
                FileData.Close();
                MemoryStream ContData = new MemoryStream();
                BZip2OutputStream bz2Out = new BZip2OutputStream(ContData);
                bz2Out.Write(chunkData, 0, chunkData.Length);
                bz2Out.Close();
                chunkData = ContData.ToArray();
                ContData.Close();
                ContainerChunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_CONTAINER, chunkData);
                chunkData = null;
            }
            catch (Exception Exc)
            {
                Logging.Log(null, Exc);
            }
            return ContainerChunk;
        }

		/// <summary>
		/// Decode (aka. uncompress) the given container chunk using the BZip2 (SharpZipLib) infrastructure
		/// </summary>
		/// <param name="chunk">The container chunk to decode (uncompress) into a list of chunks</param>
		/// <returns>The list of chunks held by the container</returns>
        public static FileChunkList DecodeContainerChunk(FileChunk chunk)
        {
            MemoryStream ms = new MemoryStream(chunk.ChunkData);
            // uncompress the chunk data
            BZip2InputStream bz2In = new BZip2InputStream(ms);
            int Count;
            MemoryStream SpecialData = new MemoryStream();
            byte[] Data = new byte[4096];
            do
            {
                Count = bz2In.Read(Data, 0, Data.Length);
                SpecialData.Write(Data, 0, Count);
            }
            while (Count > 0);
            bz2In.Close();
            ms.Close();
            // assign read member chunks to new list
            BinaryReader br = new BinaryReader(SpecialData, System.Text.Encoding.Default);
            FileChunkList Result = new FileChunkList();
            // read new chunks from memory
            SpecialData.Seek(0, SeekOrigin.Begin);
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                FileChunk Chunk = new FileChunk();
                if (!Chunk.Read(br))
                {
                    throw new BaseFileLoadException();  // something failed, nothing more special ;-)
                }
                Result.Add(Chunk);
            }
            return Result;
        }

		/// <summary>
		/// Create a preview chunk suitable to be added to a Brivelin file
		/// </summary>
		/// <param name="bmp">Bitmap or icon to represent this file</param>
		/// <param name="logicalName">Logically structured support file name (in CyFile hierarchy)</param>
		/// <returns>Chunk containing the preview information</returns>
        public static FileChunk CreatePreviewChunk(Bitmap bmp, string logicalName)
        {
            Dictionary<int, string> NameDict = new Dictionary<int, string>();
            NameDict.Add(Globalization.Dictionary.CurrentCultureLCID, logicalName);
            return CreatePreviewChunk(bmp, NameDict);
        }

		/// <summary>
		/// Create a preview chunk suitable to be added to a Brivelin file
		/// </summary>
		/// <param name="bmp">Bitmap or icon to represent this file</param>
		/// <param name="logicalName">Logically structured support file name (in CyFile hierarchy)</param>
		/// <param name="fileName">Name of the file to create the chunk for (to build up a preview logical name map)</param>
		/// <returns>Chunk containing the preview information</returns>
        public static FileChunk CreatePreviewChunk(Bitmap bmp, string logicalName, string fileName)
        {
            BrivelinFile CygFile = new BrivelinFile();
            Dictionary<int, string> NameDict = new Dictionary<int, string>();
            if (File.Exists(fileName) && CygFile.Read(fileName))
            {
                foreach (FileChunk Chunk in CygFile.Chunks)
                {
                    if (Chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW)
                    {
                        DecodePreviewChunk(Chunk, NameDict);
                    }
                }
                NameDict.Remove(Application.CurrentCulture.LCID);
            }
            CygFile.Dispose();
            if (string.IsNullOrEmpty(logicalName))
            {
                logicalName = Path.GetFileNameWithoutExtension(fileName);
            }
            NameDict.Add(Application.CurrentCulture.LCID, logicalName);
            return CreatePreviewChunk(bmp, NameDict);
        }

		/// <summary>
		/// Create a preview chunk suitable to be added to a Brivelin file
		/// </summary>
		/// <param name="bmp">Bitmap or icon to represent this file</param>
		/// <param name="logicalNames">Dictionary of culture specific logically structured support file name (in CyFile hierarchy)</param>
		/// <returns>Chunk containing the preview information</returns>
        public static FileChunk CreatePreviewChunk(Bitmap bmp, Dictionary<int, string> logicalNames)
        {
            FileChunk result = null;
            try
            {
                result = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW);
                BinaryWriter chunkWriter = result.OpenWrite();
                // write bitmap dimensions
                chunkWriter.Write((ushort)bmp.Width);
                chunkWriter.Write((ushort)bmp.Height);
                // write bits per pixel
                chunkWriter.Write((byte)32);
                // write culture-specific logical name (only current one)
                string ResName;
                if (logicalNames != null
                    && logicalNames.TryGetValue(Application.CurrentCulture.LCID, out ResName))
                {
                    if (string.IsNullOrEmpty(ResName))
                    {
                        chunkWriter.Write((byte)0);
                    }
                    else
                    {
                        chunkWriter.Write((byte)1);
                        chunkWriter.Write(ResName);
                    }
                }
                else
                {
                    chunkWriter.Write((byte)0);
                }
                // format constant
                chunkWriter.Write((byte)'p');
                chunkWriter.Write((byte)'n');
                chunkWriter.Write((byte)'g');
                chunkWriter.Write((byte)' ');
                // write bitmap using PNG file format
                MemoryStream ms = new MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                chunkWriter.Write(ms.GetBuffer(), 0, (int)ms.Length);
                // maybe write localized logical names
                long Pos = chunkWriter.BaseStream.Position;
                if (logicalNames != null)
                {
                    chunkWriter.Write(logicalNames.Count);
                    foreach(KeyValuePair<int, string> pair in logicalNames)
                    {
                        chunkWriter.Write(pair.Key);
                        chunkWriter.Write(pair.Value);
                    }
                }
                const uint LOGICAL_NAMES_MARKER = 0xAFFEFACE;
                chunkWriter.Write(LOGICAL_NAMES_MARKER);
                chunkWriter.Write((uint)Pos);
                // finalize
                result.Close();
                return result;
            }
            catch (Exception Exc)
            {
                Logging.Log(null, Exc);
                if (result != null)
                {
                    result.Close();
                    result.Dispose();
                }
            }
            return null;
        }

		/// <summary>
		/// Decode a preview chunk back into bitmap and name stream
		/// </summary>
		/// <param name="theChunk">The chunk to decode</param>
		/// <param name="logicalName">Referenced variable to which the culture-specific logical resource name is to be assigned</param>
		/// <returns>The image representing the given preview chunk</returns>
        public static Bitmap DecodePreviewChunk(FileChunk theChunk, out string logicalName)
        {
            return DecodePreviewChunk(theChunk, null, out logicalName);
        }

		/// <summary>
		/// Decode a preview chunk back into bitmap and name stream
		/// </summary>
		/// <param name="theChunk">The chunk to decode</param>
		/// <param name="logicalNames">Variable receiving the culture-specific logical names</param>
		/// <returns>The image representing the given preview chunk</returns>
        public static Bitmap DecodePreviewChunk(FileChunk theChunk, Dictionary<int, string> logicalNames)
        {
            string ResName;
            return DecodePreviewChunk(theChunk, logicalNames, out ResName);
        }

		/// <summary>
		/// Decode a preview chunk back into bitmap and name stream
		/// </summary>
		/// <param name="theChunk">The chunk to decode</param>
		/// <param name="logicalNames">Variable receiving the culture-specific logical names, may be null</param>
		/// <param name="logicalName">Referenced variable to which the culture-specific logical resource name is to be assigned</param>
		/// <returns>The image representing the given preview chunk</returns>
        public static Bitmap DecodePreviewChunk(FileChunk theChunk, Dictionary<int, string> logicalNames, out string logicalName)
        {
            logicalName = null;
            BinaryReader br = theChunk.OpenRead();
            try
            {
                // offset into chunk data
                int Offset = (int)br.BaseStream.Position;
                // skip bitmap dimensions
                br.ReadUInt16();
                br.ReadUInt16();
                // skip bits per pixel
                br.ReadByte();
                // read culture-specific logical name (only current one)
                byte NameFlag = br.ReadByte();
                if (NameFlag == 1)
                {
                    logicalName = br.ReadString();	// simple ;-)
                }
                // skip format constant
                br.ReadByte();
                br.ReadByte();
                br.ReadByte();
                br.ReadByte();
                // try to load the PNG file directly from stream
                int Length = theChunk.ChunkData.Length
                    - ((int)br.BaseStream.Position - Offset);
                MemoryStream ms = new MemoryStream(br.ReadBytes(Length));
                Bitmap Result = null;
                try
				{
					using (Bitmap StreamBitmap = new Bitmap(ms))
					{
						Result = new Bitmap(StreamBitmap);
					}
				}
				catch (Exception Exc)
                {
					Logging.Log(null, Exc);
                }
                // try to read culture-specific logical (resource) name
				// seek to start of marker
                br.BaseStream.Seek(Offset + theChunk.ChunkData.Length - 2 * 4, SeekOrigin.Begin);
				uint Marker = br.ReadUInt32();
                uint Pos = br.ReadUInt32();	// next we jump to it and read if it exists
                const uint LOGICAL_NAMES_MARKER = 0xAFFEFACE;
                if (Marker == LOGICAL_NAMES_MARKER)
                {
                    // seek to position (jump back bitmap overhead, too)
                    br.BaseStream.Seek(Offset + Pos, SeekOrigin.Begin);
                    // if the caller discards culture values just simulate a work area for the function
                    if (logicalNames == null)
                    {
                        logicalNames = new Dictionary<int, string>();
                    }
                    int Names = br.ReadInt32();
                    for (int i = 0; i < Names; ++i)
                    {
                        int culture = br.ReadInt32();
                        string lName = br.ReadString();
                        logicalNames.Add(culture, lName);
                    }
                    // check for cultures we know of
                    string ResName;
                    if (logicalNames.TryGetValue(Application.CurrentCulture.LCID, out ResName))
                    {
                        logicalName = ResName;
                    }
                    else if (logicalNames.TryGetValue(new CultureInfo("en-GB").LCID, out ResName))
                    {
                        logicalName = ResName;
                    }
                }
                ms.Close();
                theChunk.Close();
                return Result;
            }
            catch (Exception Exc)
            {
                Logging.Log(null, Exc);
                theChunk.Close();
                return null;
            }
        }

		/// <summary>
		/// Extract preview bitmap from the given file
		/// </summary>
		/// <param name="fileName">File to extract the preview bitmap from</param>
		/// <param name="logicalName">Referenced variable to which the culture-specific logical resource name is to be assigned</param>
		/// <returns>The image representing the given file, null on failure</returns>
        public static Bitmap ExtractPreview(string fileName, out string logicalName)
        {
            logicalName = null;
            Bitmap Result = null;
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                try
                {
                    BinaryReader br = new BinaryReader(fs, System.Text.Encoding.Default);
                    // scan file for chunks (may be slow for big files...)
                    FourCC ChunkId = new FourCC();
                    do
                    {
                        ChunkId.Read(br);
                        uint Length = br.ReadUInt32();
                        if (ChunkId == BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW)
                        {
                            FileChunk Chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW,
                                br.ReadBytes((int)Length));
                            Result = DecodePreviewChunk(Chunk, out logicalName);
                            if (Result != null)	// we assume our file to be well-formed ;-)
                            {
                                break;
                            }
                            else
                            {
                                fs.Seek(4 /* chunk name length */, SeekOrigin.Current);
                            }
                        }
                        else
                        {
                            // jump to next chunk ( 4 := length )
                            fs.Seek(Length + 4, SeekOrigin.Current);
                        }
                    }
                    while (fs.Position < fs.Length);
                }
                finally
                {
                    fs.Close();
                }
            }
            catch (Exception Exc)
            {
                Logging.Log(null, Exc);
                return null;
            }
            return Result;
        }

		/// <summary>
		/// Extract the preview icon from the given file
		/// </summary>
		/// <param name="fileName">File to extract the preview icon from</param>
		/// <returns>The image representing the file, null on failure</returns>
        public static Bitmap ExtractPreview(string fileName)
        {
            string ResName;
            return ExtractPreview(fileName, out ResName);
        }

		/// <summary>
		/// Create a binary resource string chunk
		/// </summary>
		/// <param name="entryCultureLCID">Culture LCID to create chunk for</param>
		/// <param name="entries">Dictionary entries to include in the chunk</param>
		/// <returns>Chunk containing the resource strings for the given culture</returns>
		public static FileChunk CreateStringChunk(int entryCultureLCID, DictionaryEntryList entries)
		{
			FileChunk result = null;
			try
			{
				result = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_STRINGS);
				BinaryWriter chunkWriter = result.OpenWrite();
				// write culture ID
				chunkWriter.Write((uint)entryCultureLCID);
				// calculate matching entries
				int EntryCount = 0;
				foreach (DictionaryEntry Entry in entries)
				{
					if (Entry.EntryCultureLCID != entryCultureLCID)
					{
						continue;
					}
					++EntryCount;
				}
				chunkWriter.Write((uint)EntryCount);
				// write entries memberwise
				foreach (DictionaryEntry Entry in entries)
				{
					if (Entry.EntryCultureLCID != entryCultureLCID)
					{
						continue;
					}
					chunkWriter.Write(Entry.EntryGuid.ToByteArray());
					chunkWriter.Write(Entry.EntryValue);
				}
				// finalize
				result.Close();
				return result;
			}
			catch (Exception Exc)
			{
				Logging.Log(null, Exc);
				if (result != null)
				{
					result.Close();
					result.Dispose();
				}
			}
			return null;
		}

		/// <summary>
		/// Decode binary resource string chunk
		/// </summary>
		/// <param name="theChunk">The chunk to decode</param>
		/// <returns>List of binary resource string entries from the given chunk</returns>
		public static DictionaryEntryList DecodeStringChunk(FileChunk theChunk)
		{
			BinaryReader chunkReader = theChunk.OpenRead();
			DictionaryEntryList result = new DictionaryEntryList();
			try
			{
				int CultureID = (int)chunkReader.ReadUInt32();
				int EntryCount = (int)chunkReader.ReadUInt32();
				if (EntryCount > 0)
				{
					for (int i=0; i<EntryCount; ++i)
					{
						DictionaryEntry Entry = new DictionaryEntry();
						Entry.EntryCultureLCID = CultureID;
						Entry.EntryGuid = new Guid(chunkReader.ReadBytes(16));
						Entry.EntryValue = chunkReader.ReadString();
						result.Add(Entry);
					}
				}
				theChunk.Close();
				return result;
			}
			catch (Exception Exc)
			{
				Logging.Log(null, Exc);
				theChunk.Close();
				return result;
			}
		}

		/// <summary>
		/// Encode system object
		/// </summary>
		/// <param name="systemObject">The object to encode - must be serializable</param>
		/// <returns>The encoded (serialized) chunk</returns>
		public static FileChunk EncodeSystemObjectChunk(object systemObject)
		{
			if (systemObject == null)
			{
				throw new BaseArgumentNullException("systemObject");
			}
			FileChunk Result = null;
			try
			{
				Result = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_SYSTEM_OBJECT);
				BinaryWriter FileWriter = Result.OpenWrite();
				MemoryStream ObjStream = new MemoryStream();
				// write to memory
				Util.DefaultFormatter.Serialize(ObjStream, systemObject);
				FileWriter.Write((int)ObjStream.Length);
				FileWriter.Write(ObjStream.GetBuffer(), 0, (int)ObjStream.Length);
				ObjStream.Close();
				Result.Close();
				return Result;
			}
			catch (Exception Exc)
			{
				Logging.Log(null, Exc);
				if (Result != null)
				{
					Result.Close();
					Result.Dispose();
					Result = null;
				}
			}
			return Result;
		}

		/// <summary>
		/// Decode system object chunk
		/// </summary>
		/// <param name="fileChunk">The chunk holding the serialized object</param>
		/// <returns>The decoded object, null on failure</returns>
		public static object DecodeSystemObjectChunk(FileChunk fileChunk)
		{
			if (fileChunk == null)
			{
				throw new BaseArgumentNullException("fileChunk");
			}
			try
			{
				BinaryReader FileReader = fileChunk.OpenRead();
				int ObjSize = FileReader.ReadInt32();
				// read object data from memory
				MemoryStream ObjStream = new MemoryStream(FileReader.ReadBytes(ObjSize));
				object Obj = Util.DefaultFormatter.Deserialize(ObjStream);
				ObjStream.Close();
				return Obj;
			}
			catch (InvalidCastException Icx)
			{
				// if this is a cast exception this is (in most cases) due to the
				// stream not representing our type of chunk
				if (GlobalConfig.LoggingLevel == LoggingLevelType.Verbose)
				{
					Logging.Log(null, Icx);
				}
				return null;
			}
			catch (Exception Exc)
			{
				Logging.Log(null, Exc);
				return null;
			}
			finally
			{
				fileChunk.Close();
			}
		}

		/// <summary>
		/// Event handler to load chunk from a (Brivelin) file
		/// </summary>
		/// <param name="fileName">(Brivelin) file to load chunk from</param>
		/// <param name="chunkID">chunk ID to load chunk data for</param>
		/// <returns>byte array containing chunk data, null on failure (no array returned ;-)</returns>
		public static byte[] LoadChunkFromFile(string fileName, FourCC chunkID)
		{
			using (BrivelinFile CygFile = new BrivelinFile())
			{
				if (!CygFile.Read(fileName))
				{
					return null;
				}
				FileChunk Chunk = CygFile.LocateChunk(chunkID);
				return (Chunk != null) ? Chunk.ChunkData : null;
			}
		}

		/// <summary>
		/// Event handler to add chunk to a (Brivelin) file
		/// </summary>
		/// <param name="fileName">(Brivelin) file to add chunk to</param>
		/// <param name="chunkID">chunk ID to add chunk data for</param>
		/// <param name="chunkData">chunk data to save</param>
		/// <returns>true on success, false on failure (including operation quiet reject)</returns>
		public static bool AddChunkToFile(string fileName, FourCC chunkID, byte[] chunkData)
		{
			using (BrivelinFile CygFile = new BrivelinFile())
			{
				if (!CygFile.Read(fileName))
				{
					return false;
				}
				FileChunk NewChunk = new FileChunk(chunkID, chunkData);
				CygFile.Chunks.Add(NewChunk);
				return CygFile.Write(fileName);
			}
		}

		/// <summary>
		/// Event handler to remove chunk from a (Brivelin) file
		/// </summary>
		/// <param name="fileName">(Brivelin) file to remove chunk from</param>
		/// <param name="chunkID">chunk ID to load chunk data for</param>
		/// <returns>true on success, false on failure (including operation quiet reject)</returns>
		public static bool RemoveChunkFromFile(string fileName, FourCC chunkID)
		{
			using (BrivelinFile ChunkFile = new BrivelinFile())
			{
				if (!ChunkFile.Read(fileName))
				{
					return false;
				}
				IFileChunkList ChunkList = ChunkFile.LocateChunks(chunkID);
				if (ChunkList.Count == 0)
				{
					return true;
				}
				foreach (FileChunk Chunk in ChunkList)
				{
					ChunkFile.Chunks.Remove(Chunk);
				}
				return ChunkFile.Write(fileName);
			}
		}

		/// <summary>
		/// Event handler to replace all occurences of a chunk in a (Brivelin) file
		/// </summary>
		/// <param name="fileName">(Brivelin) file to replace chunk in</param>
		/// <param name="chunkID">chunk ID to replace chunk data for</param>
		/// <param name="chunkData">new chunk data</param>
		/// <returns>true on success, false on failure (including operation quiet reject)</returns>
		public static bool ReplaceChunkInFile(string fileName, FourCC chunkID, byte[] chunkData)
		{
			using (BrivelinFile ChunkFile = new BrivelinFile())
			{
				if (!ChunkFile.Read(fileName))
				{
					return false;
				}
				IFileChunkList ChunkList = ChunkFile.LocateChunks(chunkID);
				if (ChunkList.Count == 0)
				{
					return true;
				}
				foreach (FileChunk Chunk in ChunkList)
				{
					ChunkFile.Chunks.Remove(Chunk);
				}
				FileChunk NewChunk = new FileChunk(chunkID, chunkData);
				ChunkFile.Chunks.Add(NewChunk);
				return ChunkFile.Write(fileName);
			}
		}

		/// <summary>
		/// Wrapper to create information for preview tooltips from the given file
		/// </summary>
		/// <param name="file">Filename of selected file</param>
		/// <param name="fileType">File type of selected file</param>
		public static PreviewInfo CreatePreviewInfo(string file, CyFileType fileType)
		{
			return CreatePreviewInfo(file, IOManager.IORegistry[fileType]);
		}

		/// <summary>
		/// Wrapper to create information for preview tooltips from the given file
		/// </summary>
		/// <param name="file">Filename of selected file</param>
		/// <param name="fileTypeRegister">File type register of selected file</param>
		public static PreviewInfo CreatePreviewInfo(string file, IORegister fileTypeRegister)
		{
			if (!File.Exists(file) || fileTypeRegister == null)
			{
				return null;
			}
			byte HighVersion = 0;
			byte LowVersion = 0;
			Bitmap Preview = null;
			string logicalName = null;
			try
			{
				FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
				try
				{
					BinaryReader br = new BinaryReader(fs, System.Text.Encoding.Default);
					FourCC ChunkName = new FourCC();
					// check generic format signature
					ChunkName.Read(br);
					if (IOManager.IsRegisteredSignature(ChunkName))
					{
						br.ReadUInt32();
						HighVersion = br.ReadByte();
						LowVersion = br.ReadByte();
						// skip file length and the rest of the header chunk
						br.ReadUInt32();
						br.ReadUInt32();
						// scan file for chunks (may be slow for big files...)
						do
						{
							ChunkName.Read(br);
							uint Length = br.ReadUInt32();
							if (ChunkName == BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW)
							{
								FileChunk Chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW,
									br.ReadBytes((int)Length));
								Preview = DecodePreviewChunk(Chunk, out logicalName);
								if (Preview != null)	// we assume our file to be well-formed ;-)
								{
									break;
								}
								else
								{
									fs.Seek(4 /* chunk name length */, SeekOrigin.Current);
								}
							}
							else
							{
								// jump to next chunk ( 4 := length )
								fs.Seek(Length + 4, SeekOrigin.Current);
							}
						}
						while (fs.Position < fs.Length);
					}
				}
				finally
				{
					fs.Close();
				}
			}
			catch (Exception Exc)
			{
				Logging.Log(null, Exc);
				return null;
			}
			string InfoString = string.Empty;
			try
			{
				InfoString = string.Format(fileTypeRegister.FileDetailsFormat, HighVersion, LowVersion);
			}
			catch (FormatException)
			{
				InfoString = fileTypeRegister.UnknownFormat;
			}
			catch (Exception Exc)
			{
				Logging.Log(null, Exc);
			}
			// prepare something
			string fileNameToUse = string.IsNullOrEmpty(logicalName) ? Path.GetFileName(file) : logicalName;
			return new PreviewInfo(fileNameToUse, InfoString, Preview);
		}

		private readonly BrivelinHeader header = new BrivelinHeader();
		private bool compressed = true;
	}
}
