/*
 * Exports one or more scene-node trees to a chunked, big-endian binary scene file, and copies or
 * writes their textures next to the output. The file-name overloads open the file and hand it to
 * the stream overloads. Those store the scene or list in the shared Data object and call Run,
 * which reads everything back from Data, so Data.FileName must be set before Run if textures are
 * to land beside the output. Run gathers materials, then textures, saves the texture files, and
 * builds the whole file in memory as a tree of Chunk objects. Only at the end does it write that
 * tree to the target stream. EncodeNode flattens each node tree into sibling chunks whose recorded
 * level keeps the hierarchy, and Chunk.Write emits each chunk as an ID word, a length word, its
 * payload and then its children.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Threading;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using System.IO;

namespace Brivelin.Plugins.C4DIO
{
    /// <summary>
    /// The Write and AsyncWrite methods fill the shared Data object, and Run reads its inputs from
    /// there and reports progress through it.
    /// </summary>
    public class Cinema4DWriter : AsyncIoBase, ISceneNodeWriter, IWriter, IExportMenuEntryProvider
    {
        #region Chunk class

        /// <summary>
        /// One node of the in-memory output tree: a payload byte array plus nested child chunks,
        /// serialized depth-first by Write. Run and EncodeNode fill each payload from the shared
        /// MemoryStream before attaching the chunk to its parent.
        /// </summary>
        private class Chunk
        {
            #region Variables

            /// <summary>
            /// Forms the low part of the written ID word, and Write adds the level in the top byte.
            /// Every ID used here is below 0x1000000, so the sum never overlaps the level byte.
            /// </summary>
            public int chunkID;
            /// <summary>
            /// Shifted into bits 24 to 31 of the ID word by Write. Every chunk here is built with 0
            /// except the root file chunk.
            /// </summary>
            public int level;
            /// <summary>
            /// Written before the children. Null counts as empty, as for the 0x13EC chunk and the
            /// END markers, which get no payload.
            /// </summary>
            public byte[] data;
            /// <summary>
            /// Sub-chunks in output order. Each one adds its own 8-byte header to the parent's
            /// length.
            /// </summary>
            public List<Chunk> children = new List<Chunk>();

            #endregion

            #region Constructor

            public Chunk(int chunkID, int level)
            {
                this.chunkID = chunkID;
                this.level = level;
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Appends the terminator (ID 0, level 0, no payload), which Write emits as eight zero
            /// bytes. It has to be the last child added, because children are written in list
            /// order.
            /// </summary>
            public void AddENDChunk()
            {
                children.Add(new Chunk(0, 0));
            }

            /// <summary>
            /// Computes the byte count that follows this chunk's own 8-byte header: the payload
            /// length plus, for each child, that child's length and header. Example: an 8-byte
            /// payload with one END child gives 8 + (0 + 8) = 16.
            /// </summary>
            public int GetLength()
            {
                int length;

                if (data != null)
                {
                    length = data.Length;
                }
                else
                {
                    length = 0;
                }

                foreach (Chunk chunk in children)
                {
                    // The + 8 covers the child's ID and length words, which the child's own
                    // GetLength leaves out.
                    length += chunk.GetLength() + 8;
                }

                return length;
            }

            /// <summary>
            /// Writes the ID word (chunkID plus level shifted into the top byte), then the length
            /// word, the payload, and each child recursively with lev + 1. The lev argument tracks
            /// nesting depth for the length rule below and is separate from the level field.
            /// </summary>
            public void Write(BinaryWriter bw, int lev)
            {
                WriteLONG(bw, chunkID + (level << 24));
                // For the outermost call (lev 0), the written length also counts this chunk's own
                // 8-byte header, while nested chunks record only their payload plus descendants.
                // Example: a root with an 8-byte payload and one END child writes 16 + 8 = 24.
                WriteLONG(bw, GetLength() + (lev == 0 ? 8 : 0));

                if (data != null)
                {
                    bw.Write(data, 0, data.Length);
                }

                foreach (Chunk obj in children)
                {
                    obj.Write(bw, lev + 1);
                }
            }

            #endregion
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Walks a node tree depth-first, parent before children, and appends each distinct
        /// non-null material in first-seen order. That order matters because Run writes the
        /// material chunks in this order and EncodeNode refers to materials by list position plus
        /// one. Duplicates are detected with List.IndexOf, so equality follows the material's
        /// Equals.
        /// </summary>
        public static void ExtractMaterials(ISceneNode node, List<IMaterial> materials)
        {
            if (node == null) return; // May happen since the scene can contain nulls

            if (node.Material != null && materials.IndexOf(node.Material) < 0)
            {
                materials.Add(node.Material);
            }

            for (int i = 0; i < node.ChildCount; i++)
            {
                ExtractMaterials(node.GetChild(i), materials);
            }
        }

        /// <summary>
        /// Writes one byte: 1 for true, 0 for false.
        /// </summary>
        public static void WriteBOOL(BinaryWriter bw, bool val)
        {
            bw.Write(val ? (Byte)1 : (Byte)0);
        }

        /// <summary>
        /// Encodes the character with Encoding.ASCII and writes the first resulting byte. A
        /// character outside ASCII comes out as the encoder's replacement byte '?'.
        /// </summary>
        public static void WriteCHAR(BinaryWriter bw, char val)
        {
            char[] cd = new char[1];
            cd[0] = val;
            Byte[] data = Encoding.ASCII.GetBytes(cd);
            bw.Write(data[0]);
        }

        /// <summary>
        /// BitConverter returns the machine's byte order, and swapping the two bytes writes the
        /// most significant byte first on little-endian hardware. Example: 0x1234 becomes the bytes
        /// 12 34.
        /// </summary>
        public static void WriteWORD(BinaryWriter bw, Int16 val)
        {
            Byte[] data = BitConverter.GetBytes(val);
            Byte temp = data[0]; data[0] = data[1]; data[1] = temp;
            bw.Write(data);
        }

        /// <summary>
        /// Same swap for unsigned values. The 16-bit face indices go through here, so 65535 becomes
        /// FF FF.
        /// </summary>
        public static void WriteUWORD(BinaryWriter bw, UInt16 val)
        {
            Byte[] data = BitConverter.GetBytes(val);
            Byte temp = data[0]; data[0] = data[1]; data[1] = temp;
            bw.Write(data);
        }

        /// <summary>
        /// Reverses all four bytes so the most significant byte comes first on little-endian
        /// hardware. Example: 0x12345678 is written as 12 34 56 78, and -1 as FF FF FF FF.
        /// </summary>
        public static void WriteLONG(BinaryWriter bw, Int32 val)
        {
            Byte[] data = BitConverter.GetBytes(val);
            Byte temp = data[0]; data[0] = data[3]; data[3] = temp;
            temp = data[1]; data[1] = data[2]; data[2] = temp;
            bw.Write(data);
        }

        /// <summary>
        /// Applies the same four-byte reversal to the IEEE 754 single-precision bit pattern.
        /// Example: 1.0f (0x3F800000) is written as 3F 80 00 00.
        /// </summary>
        public static void WriteREAL(BinaryWriter bw, float val)
        {
            Byte[] data = BitConverter.GetBytes(val);
            Byte temp = data[0]; data[0] = data[3]; data[3] = temp;
            temp = data[1]; data[1] = data[2]; data[2] = temp;
            bw.Write(data);
        }

        /// <summary>
        /// Writes a 16-bit byte-count prefix in WriteWORD's byte order, followed by the bytes from
        /// Encoding.Default. Null and empty strings both become just the two-byte zero prefix.
        /// Because the count is of encoded bytes, it can be larger than val.Length when a character
        /// needs more than one byte.
        /// </summary>
        public static void WriteString(BinaryWriter bw, string val)
        {
            if (String.IsNullOrEmpty(val))
            {
                WriteWORD(bw, 0);
                return;
            }

            // The length prefix is the encoded byte count, and all encoded bytes are written;
            // encodings longer than 32767 bytes wrap the Int16 prefix negative.
            Byte[] data = Encoding.Default.GetBytes(val);
            WriteWORD(bw, (Int16)data.Length);
            bw.Write(data, 0, data.Length);
        }

        #endregion

        #region Variables

        /// <summary>
        /// Holds a single entry, built in the constructor, that pairs a localized title with the
        /// ".c4d" extension.
        /// </summary>
        private FileTypeDescriptionList _supportedFileTypes;
        /// <summary>
        /// Options read by Run. The "CopyTextures" entry is cast to Boolean and decides whether
        /// texture files found on disk are copied into the output directory.
        /// </summary>
        private WriterOptions _writerOptions;

        #endregion

        #region Constructor

        /// <summary>
        /// Registers the single supported file type and creates the options object.
        /// </summary>
        public Cinema4DWriter()
        {
            _supportedFileTypes = new FileTypeDescriptionList(1);
            _supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strMenuTitle"), ".c4d"));
            _writerOptions = new WriterOptions();
        }

        #endregion

        #region IWriter Members

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool InsertDone()
        {
            return true;
        }

        #endregion

        #region IWriter Members

        /// <summary>
        /// A fixed display name, returned through the explicit interface implementation.
        /// </summary>
        string IWriter.Name
        {
            get { return "Cinema 4D Object Writer"; }
        }

        FileTypeDescriptionList IWriter.SupportedFileTypes
        {
            get { return _supportedFileTypes; }
        }

        WriterOptions IWriter.WriterOptions
        {
            get { return _writerOptions; }
        }

        #endregion

        #region ISceneNodeWriter Schnittstellenmember

        /// <summary>
        /// Reports that asynchronous writing is available through the AsyncWrite methods below.
        /// </summary>
        bool ISceneNodeWriter.AsynchronousSupport
        {
            get { return true; }
        }

        /// <summary>
        /// Stores the single root in Data.Scene and clears Data.SceneList, which makes Run wrap the
        /// root in a one-element list. Run's integer result maps to true when it is non-zero
        /// (success) and false when it is 0 (failure).
        /// </summary>
        bool ISceneNodeWriter.Write(ISceneNode obj, Stream inStream, string ext)
        {
            Data.Scene = obj;
            Data.SceneList = null;
            Data.FileStream = inStream;
            int result = Run();
            if (result != 0) return true;
            else return false;
        }

        /// <summary>
        /// Creates or truncates the target file and writes through the stream overload. The file is
        /// deleted again when the write returns false or throws, so a failed export leaves no file
        /// at the path. A null scene throws, while an empty name or a name without an extension
        /// returns false before the file system is touched.
        /// </summary>
        bool ISceneNodeWriter.Write(ISceneNode obj, string fileName)
        {
            if (obj == null) throw new BaseArgumentNullException("obj");
            if (fileName == null || fileName == String.Empty) return false;

            // The lowercase copy is used only to pull out the extension. The original spelling is
            // kept for the file path and for Data.FileName.
            string fileName2 = fileName.ToLower();
            string ext = Path.GetExtension(fileName2);
            if (ext == null || ext == String.Empty) return false;

            // Has to be set before Run, because Run uses this name's directory as the place to
            // copy and write texture files.
            Data.FileName = fileName;

            Stream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Create);
                bool result = ((ISceneNodeWriter)this).Write(obj, stream, ext);
                // Closed before the possible delete below, so the handle no longer holds the file.
                stream.Close();
                if (!result)
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                return result;
            }
            catch
            {
                // Any exception, including one from opening the file, ends up here. The stream is
                // closed if it was opened, the path is deleted if a file exists there, and false
                // is returned.
                if (stream != null) stream.Close();
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                return false;
            }
        }

        /// <summary>
        /// List version of the single-node stream overload. Run prefers Data.SceneList whenever it
        /// is non-null, so Data.Scene is not consulted.
        /// </summary>
        bool ISceneNodeWriter.Write(ISceneNodeList objs, Stream inStream, string ext)
        {
            Data.SceneList = objs;
            Data.FileStream = inStream;
            int result = Run();
            if (result != 0) return true;
            else return false;
        }

        /// <summary>
        /// Follows the same open, delegate and clean-up sequence as the single-node file overload,
        /// for a list of roots.
        /// </summary>
        bool ISceneNodeWriter.Write(ISceneNodeList objs, string fileName)
        {
            if (objs == null) throw new BaseArgumentNullException("objs");
            if (fileName == null || fileName == String.Empty) return false;

            string fileName2 = fileName.ToLower();
            string ext = Path.GetExtension(fileName2);
            if (ext == null || ext == String.Empty) return false;

            Stream stream = null;
            // Set before the write so that Run places texture files next to this file.
            Data.FileName = fileName;
            try
            {
                stream = new FileStream(fileName, FileMode.Create);
                bool result = ((ISceneNodeWriter)this).Write(objs, stream, ext);
                stream.Close();
                if (!result)
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                return result;
            }
            catch
            {
                if (stream != null) stream.Close();
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns a sink bound to this writer, using whatever Data currently holds.
        /// </summary>
        AsyncIoSink ISceneNodeWriter.AsyncWrite()
        {
            AsyncIoSink sink = new AsyncIoSink(this);
            return sink;
        }

        AsyncIoSink ISceneNodeWriter.AsyncWrite(AsyncIoData data)
        {
            // Replaces Data with the supplied object before the sink is created.
            Data = data;
            AsyncIoSink sink = new AsyncIoSink(this);
            return sink;
        }

        #endregion

        #region IThread Overrides

        /// <summary>
        /// Carries out the export in order: collect materials, collect textures, save texture
        /// files, encode the chunk tree, then write it to Data.FileStream. Returns 1 on success. On
        /// any exception it restores the stream position, deletes the texture files recorded so
        /// far, and returns 0. The finally block fires a Completed status tick on both paths.
        /// </summary>
        public override int Run()
        {
            // Initialise all needed variables
            //

            ISceneNodeList objs = Data.SceneList;
            // A single-scene call leaves SceneList null, so the lone root is wrapped in a new list
            // and the rest of Run handles only one shape of input.
            if (objs == null)
            {
                objs = new SceneNodeList();
                objs.Add(Data.Scene);
            }
            Stream inStream = Data.FileStream;
            // Path.GetDirectoryName returns null for a null name, for example when only the stream
            // overload was used, and ?? turns that into "". Texture paths are then relative to the
            // current directory. Example: "out\scene.c4d" gives "out", which becomes "out\" below.
            string dirPath = Path.GetDirectoryName(Data.FileName) ?? String.Empty;
            // Adds the separator so a texture file name can simply be appended to dirPath.
            if (dirPath.Length > 0 && !dirPath.EndsWith("\\")) dirPath += "\\";

            if (objs == null) throw new BaseArgumentNullException("objs");
            if (inStream == null) throw new BaseArgumentNullException("inStream");

            // Kept so the catch block can restore the stream position. Nothing is written to the
            // stream before the final Chunk.Write, so an earlier failure leaves the position
            // unchanged anyway.
            long startPos = inStream.Position;

            // Declared outside the try so the catch block knows which texture names were recorded.
            // It stays null if the failure happens before the texture-saving phase.
            List<String> texFiles = null;

            Data.OverallMaximum = 5;

            try
            {
                // Extract all materials
                //
                List<IMaterial> materials = new List<IMaterial>();
                // Each phase sets CurrentMaximum to the number of items it steps through, then
                // calls Data.Step once per item.
                Data.CurrentMaximum = objs.Count;
                Data.CurrentText = ResourceHelper.GetString("strExtractingMaterials");
                // Materials are gathered from every root before any encoding starts, because
                // EncodeNode refers to materials by their index in this list.
                foreach (ISceneNode rootNode in objs)
                {
                    ExtractMaterials(rootNode, materials);
                    Data.Step();
                    FireStatusTick(ThreadBaseState.Running);
                }
                Data.StepOverall();
                FireStatusTick(ThreadBaseState.Running);

                // Extract all textures
                //
                List<ITexture> textures = new List<ITexture>();
                // Collects each material's base texture and normal map, without duplicates, in
                // first-seen order. A texture's position in this list is also its index into
                // texFiles below.
                Data.CurrentMaximum = materials.Count;
                Data.CurrentText = ResourceHelper.GetString("strExtractingTextures");
                foreach (IMaterial material in materials)
                {
                    if (material.BaseTexture != null &&
                        textures.IndexOf(material.BaseTexture) < 0)
                    {
                        textures.Add(material.BaseTexture);
                    }
                    if (material.NormalMap != null &&
                        textures.IndexOf(material.NormalMap) < 0)
                    {
                        textures.Add(material.NormalMap);
                    }
                    Data.Step();
                    FireStatusTick(ThreadBaseState.Running);
                }
                Data.StepOverall();
                FireStatusTick(ThreadBaseState.Running);

                // Save all textures
                //
                int unNamedCount = 0;
                // Gets one name per texture, in the same order as textures, so
                // texFiles[textures.IndexOf(t)] is the name written for t in the material chunks.
                // Example with unNamedCount: textures [found "wood.jpg", missing file with alpha,
                // unnamed without alpha] get "wood.jpg", "tex0.png" and "tex1.jpg".
                texFiles = new List<string>(textures.Count);
                Data.CurrentMaximum = textures.Count;
                Data.CurrentText = ResourceHelper.GetString("strCopyingTextures");
                foreach (ITexture texture in textures)
                {
                    string texFile = null;
                    // A named texture is looked up on disk. Only the bare file name, not the full
                    // path, is recorded for the output file.
                    if (!String.IsNullOrEmpty(texture.Name))
                    {
                        string fileName = texture.Name;
                        // Check if the file can be found
                        if (PathListItem.IsRelativePath(texture.Name))
                        {
                            // A relative name is resolved against the default search paths
                            // registered for texture files.
                            fileName =
                                IOManager.IORegistry[CyFileType.Texture].DefaultPaths.GetAbsolutePath(fileName);
                        }
                        // When the file is found, texFile is its bare name. It is copied into the
                        // output directory only if no file of that name is already there and
                        // CopyTextures is true, so an existing file is kept and referenced as is.
                        if (File.Exists(fileName))
                        {
                            texFile = Path.GetFileName(fileName);
                            // Copy texture
                            if (!File.Exists(dirPath + texFile))
                            {
                                if ((Boolean)_writerOptions["CopyTextures"] == true)
                                {
                                    File.Copy(fileName, dirPath + texFile);
                                }
                            }

                        }
                        else
                        {
                            // Write internal texture data
                            texFile = "tex" + unNamedCount +
                                (texture.AlphaChannel ? ".png" : ".jpg");

                            // Make sure we don't overwrite data
                            string fileName2 = dirPath + texFile;
                            if (File.Exists(fileName2))
                            {
                                File.Delete(fileName2);
                            }
                            SceneManager.WriteTexture(texture, dirPath + texFile);
                            // Named but not found: the texture is saved under a generated name
                            // ending in .png when AlphaChannel is set and .jpg otherwise. The
                            // counter advances only when a generated name was used, so generated
                            // names stay consecutive.
                            unNamedCount++;
                        }
                    }
                    else
                    {
                        // Write internal texture data
                        texFile = "tex" + unNamedCount +
                            (texture.AlphaChannel ? ".png" : ".jpg");
                        // An unnamed texture gets a generated name the same way, but no existing
                        // file of that name is deleted first.
                        SceneManager.WriteTexture(texture, dirPath + texFile);
                        unNamedCount++;
                    }

                    // Added whichever branch ran, which keeps texFiles aligned index-for-index
                    // with textures.
                    texFiles.Add(texFile);
                    Data.Step();
                    FireStatusTick(ThreadBaseState.Running);
                }
                Data.StepOverall();
                FireStatusTick(ThreadBaseState.Running);

                // One step for the header, one per material, one per root, and one for closing the
                // file chunk.
                Data.CurrentMaximum = objs.Count + materials.Count + 2;
                Data.CurrentText = ResourceHelper.GetString("strEncodingFiles");

                // The same stream and writer are reused for every chunk payload. Each chunk resets
                // the stream with SetLength(0), which also pulls the position back to 0, writes
                // its fields, and then copies ms.Length bytes out of GetBuffer(). GetBuffer
                // returns the whole internal array, which can be longer than the data written, so
                // only ms.Length bytes may be copied.
                MemoryStream ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms);

                // Create header
                //
                Chunk fileChunk = new Chunk(0x433530, 77);
                // The root chunk is the only one with a non-zero level, and it carries the two
                // words below as its payload. Every other chunk becomes one of its children. The
                // stream is still new at this point, so no SetLength(0) is needed first.
                WriteLONG(bw, 0x444F4B35);
                WriteLONG(bw, 5210);
                fileChunk.data = new byte[ms.Length];
                Array.Copy(ms.GetBuffer(), fileChunk.data, ms.Length);
                Data.Step();
                FireStatusTick(ThreadBaseState.Running);

                // Create materials
                //
                foreach (IMaterial mat in materials)
                {
                    // Each material becomes one container holding an info chunk, a color chunk,
                    // optional channel chunks and an END chunk. Containers are appended in
                    // materials order, which is the order EncodeNode's index + 1 references count
                    // from.
                    Chunk mscChunk = new Chunk(0x1647, 0);

                    // Info payload: the name, then one-byte flags, and finally the trailing fields
                    // noted on each line.
                    Chunk infoChunk = new Chunk(0x1648, 0);
                    ms.SetLength(0);
                    WriteString(bw, mat.Name);
                    WriteBOOL(bw, true);
                    // These flags read the same material properties that decide below whether the
                    // emissive, transparency, reflective and specular chunks are added. If either
                    // place changes, the flags and the chunks present should be kept in step.
                    WriteBOOL(bw, mat.HasEmissive);
                    WriteBOOL(bw, mat.HasTransparency);
                    WriteBOOL(bw, mat.IsReflective);
                    WriteBOOL(bw, false); // G.lightmap
                    WriteBOOL(bw, false); // G.bumpmap
                    WriteBOOL(bw, false); // G.alpha
                    WriteBOOL(bw, false); // G.environment
                    WriteBOOL(bw, mat.HasSpecular); // G.shininess
                    WriteBOOL(bw, mat.HasSpecular); // G.highlight
                    WriteBOOL(bw, false); // comment: must be false
                    WriteBOOL(bw, false); // M_REAL_COLOR: must be false
                    bw.Write((Byte)1); // MG_MULT_COL (default 0.5)
                    WriteLONG(bw, 1); // MG_ANIM (default 0)
                    bw.Write((Byte)0); // MG_SHINY_COLOR (default 0)
                    infoChunk.data = new byte[ms.Length];
                    Array.Copy(ms.GetBuffer(), infoChunk.data, ms.Length);
                    mscChunk.children.Add(infoChunk);

                    // Base color payload: RGB, then either (0.0, texture file name, diffuse
                    // intensity) when a base texture exists, or (diffuse intensity, empty name,
                    // 0.0) without one. The fixed TF_ fields follow in both cases.
                    Chunk colorChunk = new Chunk(0x170C, 0);
                    ms.SetLength(0);
                    WriteREAL(bw, (float)mat.BaseColor.r);
                    WriteREAL(bw, (float)mat.BaseColor.g);
                    WriteREAL(bw, (float)mat.BaseColor.b);
                    if (mat.BaseTexture != null)
                    {
                        WriteREAL(bw, 0.0f);
                        // The index is never -1 here, because every material's BaseTexture was
                        // added to textures during collection, and texFiles shares those indices.
                        int index = textures.IndexOf(mat.BaseTexture);
                        WriteString(bw, texFiles[index]);
                        WriteREAL(bw, (float)mat.DiffuseIntensity);
                    }
                    else
                    {
                        WriteREAL(bw, (float)mat.DiffuseIntensity);
                        WriteString(bw, null);
                        WriteREAL(bw, 0.0f);
                    }
                    WriteLONG(bw, 1); // TF_ONOFF
                    WriteREAL(bw, 1.0f); // TF_A
                    WriteREAL(bw, 1.0f); // TF_B
                    WriteREAL(bw, 1.0f); // TF_C
                    WriteLONG(bw, 0); // TF_POINT_U
                    WriteLONG(bw, 0); // TF_POINT_V
                    WriteLONG(bw, 0); // TF_POINT_W
                    WriteLONG(bw, 0); // TF_TILE_U
                    WriteLONG(bw, 0); // TF_TILE_V
                    WriteLONG(bw, 0); // TF_LENGTH
                    WriteLONG(bw, 0); // TF_HEIGHT
                    colorChunk.data = new byte[ms.Length];
                    Array.Copy(ms.GetBuffer(), colorChunk.data, ms.Length);
                    mscChunk.children.Add(colorChunk);

                    // The optional channels reuse the color-chunk layout with IDs offset from
                    // 0x170C: +1 emissive, +2 transparency, +3 reflective, and +8 and +9 when
                    // specular. Each one is built only when its condition holds.
                    if (mat.HasEmissive)
                    {
                        colorChunk = new Chunk(0x170C + 1, 0);
                        ms.SetLength(0);
                        WriteREAL(bw, (float)mat.EmissiveColor.r);
                        WriteREAL(bw, (float)mat.EmissiveColor.g);
                        WriteREAL(bw, (float)mat.EmissiveColor.b);
                        WriteREAL(bw, (float)mat.EmissiveIntensity);
                        WriteString(bw, null);
                        WriteREAL(bw, 0.0f);
                        // This word is 0 here, where the base color chunk writes 1 in the same
                        // position.
                        WriteLONG(bw, 0);
                        WriteREAL(bw, 1.0f); // TF_A
                        WriteREAL(bw, 1.0f); // TF_B
                        WriteREAL(bw, 1.0f); // TF_C
                        WriteLONG(bw, 0); // TF_POINT_U
                        WriteLONG(bw, 0); // TF_POINT_V
                        WriteLONG(bw, 0); // TF_POINT_W
                        WriteLONG(bw, 0); // TF_TILE_U
                        WriteLONG(bw, 0); // TF_TILE_V
                        WriteLONG(bw, 0); // TF_LENGTH
                        WriteLONG(bw, 0); // TF_HEIGHT
                        colorChunk.data = new byte[ms.Length];
                        Array.Copy(ms.GetBuffer(), colorChunk.data, ms.Length);
                        mscChunk.children.Add(colorChunk);
                    }

                    if (mat.HasTransparency)
                    {
                        colorChunk = new Chunk(0x170C + 2, 0);
                        ms.SetLength(0);
                        // Uses the base color RGB with Transparency as the fourth value. After the
                        // TF_ fields it appends a true flag and the refraction value, which makes
                        // this payload five bytes longer than the emissive one.
                        WriteREAL(bw, (float)mat.BaseColor.r);
                        WriteREAL(bw, (float)mat.BaseColor.g);
                        WriteREAL(bw, (float)mat.BaseColor.b);
                        WriteREAL(bw, (float)mat.Transparency);
                        WriteString(bw, null);
                        WriteREAL(bw, 0.0f);
                        WriteLONG(bw, 0);
                        WriteREAL(bw, 1.0f); // TF_A
                        WriteREAL(bw, 1.0f); // TF_B
                        WriteREAL(bw, 1.0f); // TF_C
                        WriteLONG(bw, 0); // TF_POINT_U
                        WriteLONG(bw, 0); // TF_POINT_V
                        WriteLONG(bw, 0); // TF_POINT_W
                        WriteLONG(bw, 0); // TF_TILE_U
                        WriteLONG(bw, 0); // TF_TILE_V
                        WriteLONG(bw, 0); // TF_LENGTH
                        WriteLONG(bw, 0); // TF_HEIGHT
                        WriteBOOL(bw, true);
                        WriteREAL(bw, (float)mat.Refraction);
                        colorChunk.data = new byte[ms.Length];
                        Array.Copy(ms.GetBuffer(), colorChunk.data, ms.Length);
                        mscChunk.children.Add(colorChunk);
                    }

                    if (mat.IsReflective)
                    {
                        colorChunk = new Chunk(0x170C + 3, 0);
                        ms.SetLength(0);
                        WriteREAL(bw, (float)mat.SpecularColor.r);
                        WriteREAL(bw, (float)mat.SpecularColor.g);
                        WriteREAL(bw, (float)mat.SpecularColor.b);
                        WriteREAL(bw, (float)mat.SpecularIntensity);
                        WriteString(bw, null);
                        WriteREAL(bw, 0.0f);
                        WriteLONG(bw, 0);
                        WriteREAL(bw, 1.0f); // TF_A
                        WriteREAL(bw, 1.0f); // TF_B
                        WriteREAL(bw, 1.0f); // TF_C
                        WriteLONG(bw, 0); // TF_POINT_U
                        WriteLONG(bw, 0); // TF_POINT_V
                        WriteLONG(bw, 0); // TF_POINT_W
                        WriteLONG(bw, 0); // TF_TILE_U
                        WriteLONG(bw, 0); // TF_TILE_V
                        WriteLONG(bw, 0); // TF_LENGTH
                        WriteLONG(bw, 0); // TF_HEIGHT
                        colorChunk.data = new byte[ms.Length];
                        Array.Copy(ms.GetBuffer(), colorChunk.data, ms.Length);
                        mscChunk.children.Add(colorChunk);
                    }

                    if (mat.HasSpecular)
                    {
                        // The +8 chunk carries only constants: four 1.0 values, the common fields,
                        // two more 1.0 values and a zero word. The +9 chunk below holds the
                        // specular color and intensity in the same layout as the reflective chunk.
                        colorChunk = new Chunk(0x170C + 8, 0);
                        ms.SetLength(0);
                        WriteREAL(bw, 1.0f);
                        WriteREAL(bw, 1.0f);
                        WriteREAL(bw, 1.0f);
                        WriteREAL(bw, 1.0f);
                        WriteString(bw, null);
                        WriteREAL(bw, 0.0f);
                        WriteLONG(bw, 0);
                        WriteREAL(bw, 1.0f); // TF_A
                        WriteREAL(bw, 1.0f); // TF_B
                        WriteREAL(bw, 1.0f); // TF_C
                        WriteLONG(bw, 0); // TF_POINT_U
                        WriteLONG(bw, 0); // TF_POINT_V
                        WriteLONG(bw, 0); // TF_POINT_W
                        WriteLONG(bw, 0); // TF_TILE_U
                        WriteLONG(bw, 0); // TF_TILE_V
                        WriteLONG(bw, 0); // TF_LENGTH
                        WriteLONG(bw, 0); // TF_HEIGHT
                        WriteREAL(bw, 1.0f);
                        WriteREAL(bw, 1.0f);
                        WriteLONG(bw, 0);
                        colorChunk.data = new byte[ms.Length];
                        Array.Copy(ms.GetBuffer(), colorChunk.data, ms.Length);
                        mscChunk.children.Add(colorChunk);

                        colorChunk = new Chunk(0x170C + 9, 0);
                        ms.SetLength(0);
                        WriteREAL(bw, (float)mat.SpecularColor.r);
                        WriteREAL(bw, (float)mat.SpecularColor.g);
                        WriteREAL(bw, (float)mat.SpecularColor.b);
                        WriteREAL(bw, (float)mat.SpecularIntensity);
                        WriteString(bw, null);
                        WriteREAL(bw, 0.0f);
                        WriteLONG(bw, 0);
                        WriteREAL(bw, 1.0f); // TF_A
                        WriteREAL(bw, 1.0f); // TF_B
                        WriteREAL(bw, 1.0f); // TF_C
                        WriteLONG(bw, 0); // TF_POINT_U
                        WriteLONG(bw, 0); // TF_POINT_V
                        WriteLONG(bw, 0); // TF_POINT_W
                        WriteLONG(bw, 0); // TF_TILE_U
                        WriteLONG(bw, 0); // TF_TILE_V
                        WriteLONG(bw, 0); // TF_LENGTH
                        WriteLONG(bw, 0); // TF_HEIGHT
                        colorChunk.data = new byte[ms.Length];
                        Array.Copy(ms.GetBuffer(), colorChunk.data, ms.Length);
                        mscChunk.children.Add(colorChunk);

                    }

                    // The END child closes the material container and has to come after all of its
                    // other children.
                    mscChunk.AddENDChunk();
                    fileChunk.children.Add(mscChunk);
                    Data.Step();
                    FireStatusTick(ThreadBaseState.Running);
                }

                // Create objects
                //
                foreach (ISceneNode rootNode in objs)
                {
                    // Each root starts at level 0. EncodeNode appends the root and all its
                    // descendants directly into fileChunk.
                    EncodeNode(rootNode, materials, 0, fileChunk, bw, ms);
                    Data.Step();
                    FireStatusTick(ThreadBaseState.Running);
                }

                // Closes the file chunk after all materials and objects, so nothing may be added
                // after it.
                fileChunk.AddENDChunk();
                Data.Step();
                FireStatusTick(ThreadBaseState.Running);

                Data.StepOverall();
                FireStatusTick(ThreadBaseState.Running);

                // Write the file
                //
                Data.CurrentMaximum = 1;
                Data.CurrentText = ResourceHelper.GetString("strWritingFile");
                // Only now does anything reach the caller's stream, and the whole tree is written
                // in a single pass.
                BinaryWriter fileBW = new BinaryWriter(inStream);
                fileChunk.Write(fileBW, 0);
                return 1;
            }
            catch
            {
                // Puts the caller's stream back at the position remembered at the start.
                inStream.Position = startPos;
                if (texFiles != null)
                {
                    // Deletes every name recorded in texFiles from the output directory, whether
                    // the file was copied, generated or already present.
                    foreach (string tex in texFiles)
                    {
                        File.Delete(dirPath + tex);
                    }
                }
                return 0;
            }
            finally
            {
                // Runs after both the return 1 and the return 0 paths.
                FireStatusTick(ThreadBaseState.Completed);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Emits the chunks for one node into fileChunk, then recurses into its children with level
        /// + 1. All nodes end up as siblings under the file chunk in depth-first pre-order, and the
        /// parent relation survives only as the level word at the start of each 0x139D chunk.
        /// Lights, cameras and other nodes use different layouts, but each is a 0x139C container
        /// closed by an END chunk.
        /// </summary>
        private void EncodeNode(ISceneNode node, List<IMaterial> materials, int level,
            Chunk fileChunk, BinaryWriter bw, MemoryStream ms)
        {
            // Handle null values
            //
            if (node == null) return; // May happen since the scene can contain nulls

            // A light with neither a position nor a direction produces no chunk at all.
            if (node is ILightNode)
            {
                // Lights
                //
                ILightNode light = node as ILightNode;
                if (light.HasPosition || light.HasDirection)
                {
                    // Parameter payload: the color, a fixed run of constants with the cutoff angle
                    // and intensity among them, shadow and type words, flags, and then three fixed
                    // tables of 40, 5 and 5 records. Its size is set by these counts and does not
                    // depend on the light.
                    Chunk raychunk = new Chunk(0x139C, 0);
                    Chunk paramchunk = new Chunk(0x13EE, 0);
                    ms.SetLength(0);
                    WriteREAL(bw, (float)light.LightColor.r);
                    WriteREAL(bw, (float)light.LightColor.g);
                    WriteREAL(bw, (float)light.LightColor.b);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)light.CutoffAngle);
                    WriteREAL(bw, (float)light.Intensity);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteLONG(bw, 0); // Light type
                    // The shadow word is 2 when the light casts shadows and 0 otherwise.
                    WriteLONG(bw, light.CastsShadows ? 2 : 0);
                    WriteLONG(bw, 0);
                    WriteLONG(bw, 0);
                    WriteLONG(bw, 0);
                    WriteLONG(bw, 0);
                    WriteBOOL(bw, false); // Specular
                    WriteBOOL(bw, false);
                    WriteBOOL(bw, false);
                    WriteBOOL(bw, false);
                    // Direction plus position sets the spot flag, direction alone sets the
                    // parallel flag, and position alone sets neither.
                    WriteBOOL(bw, light.HasDirection && light.HasPosition); // Light spot
                    WriteBOOL(bw, false);
                    WriteBOOL(bw, light.HasDirection && !light.HasPosition); // Parallel
                    WriteBOOL(bw, false);
                    WriteBOOL(bw, false);
                    WriteREAL(bw, (float)1.0f); // Far clipping
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f); // Soft glow
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteLONG(bw, 0);
                    // 40 records of five floats and one word, 24 bytes each, for 960 bytes in
                    // total.
                    for (int i = 0; i < 40; i++)
                    {
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteLONG(bw, 0);
                    }
                    // 5 records of three flags, two words, eight floats and one more word, 47
                    // bytes each.
                    for (int i = 0; i < 5; i++)
                    {
                        WriteBOOL(bw, false);
                        WriteBOOL(bw, false);
                        WriteBOOL(bw, false);
                        WriteLONG(bw, 0);
                        WriteLONG(bw, 0);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteLONG(bw, 0);
                    }
                    // 5 more 24-byte records in the same layout as the first table.
                    for (int i = 0; i < 5; i++)
                    {
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteLONG(bw, 0);
                    }
                    paramchunk.data = new byte[ms.Length];
                    Array.Copy(ms.GetBuffer(), paramchunk.data, ms.Length);
                    raychunk.children.Add(paramchunk);
                    // Placement payload: the level, a zero word, the position, a 3×3 axis frame,
                    // the position again, scale 1,1,1, two angles and a zero, and finally the
                    // name.
                    Chunk mlichunk = new Chunk(0x139D, 0);
                    ms.SetLength(0);
                    WriteLONG(bw, level);
                    WriteLONG(bw, 0);
                    if (light.HasPosition)
                    {
                        // Positions are written as (x, z, y), exchanging the second and third
                        // components. The same order is used for vertices, directions and camera
                        // vectors throughout.
                        WriteREAL(bw, (float)light.Position.x);
                        WriteREAL(bw, (float)light.Position.z);
                        WriteREAL(bw, (float)light.Position.y);
                    }
                    else
                    {
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                    }
                    if (light.HasDirection)
                    {
                        // Builds an orthonormal frame from the swapped direction: X = normalize(up
                        // × Z) with up fixed at (0,1,0), Y = normalize(Z × X), and Z is the
                        // direction as given. Example: direction (1,0,0) gives X = (0,0,-1), Y =
                        // (0,1,0) and Z = (1,0,0), written row by row.
                        Vector3 oldZAxis = new Vector3(light.Direction.x, light.Direction.z, light.Direction.y);

                        // Compute new axis
                        Vector3 oldYAxis = new Vector3(0.0, 1.0, 0.0);
                        Vector3 tmpXAxis = Vector3.CrossProduct(oldYAxis, oldZAxis).Normalized();
                        Vector3 newYAxis = Vector3.CrossProduct(oldZAxis, tmpXAxis).Normalized();
                        Vector3 newZAxis = oldZAxis;

                        WriteREAL(bw, (float)tmpXAxis.x);
                        WriteREAL(bw, (float)tmpXAxis.y);
                        WriteREAL(bw, (float)tmpXAxis.z);
                        WriteREAL(bw, (float)newYAxis.x);
                        WriteREAL(bw, (float)newYAxis.y);
                        WriteREAL(bw, (float)newYAxis.z);
                        WriteREAL(bw, (float)newZAxis.x);
                        WriteREAL(bw, (float)newZAxis.y);
                        WriteREAL(bw, (float)newZAxis.z);
                    }
                    else
                    {
                        // Without a direction, the identity frame is written.
                        WriteREAL(bw, (float)1.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)1.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)1.0f);
                    }
                    if (light.HasPosition)
                    {
                        WriteREAL(bw, (float)light.Position.x);
                        WriteREAL(bw, (float)light.Position.z);
                        WriteREAL(bw, (float)light.Position.y);
                    }
                    else
                    {
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                    }
                    // The scale is fixed at 1 on all three axes.
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    WriteREAL(bw, (float)1.0f);
                    if (light.HasDirection)
                    {
                        // The angles come from the unswapped direction: xAngle = acos(z) and
                        // yAngle = asin(x / cos(xAngle)), with yAngle written first. Example:
                        // direction (0.6, 0, 0.8) gives xAngle ≈ 0.6435 and yAngle = asin(0.75) ≈
                        // 0.8481.
                        double xAngle = Math.Acos(light.Direction.z);
                        double yAngle = Math.Asin(light.Direction.x / Math.Cos(xAngle));
                        WriteREAL(bw, (float)yAngle);
                        WriteREAL(bw, (float)xAngle);
                        WriteREAL(bw, (float)0.0f);
                    }
                    else
                    {
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                        WriteREAL(bw, (float)0.0f);
                    }
                    // A name longer than 32 characters is cut to its first 32 characters before
                    // encoding, so the limit counts characters, not encoded bytes. A null or empty
                    // name becomes a zero-length string.
                    if (String.IsNullOrEmpty(node.Name))
                    {
                        WriteString(bw, null);
                    }
                    else
                    {
                        if (node.Name.Length > 32)
                        {
                            WriteString(bw, node.Name.Substring(0, 32));
                        }
                        else
                        {
                            WriteString(bw, node.Name);
                        }
                    }

                    mlichunk.data = new byte[ms.Length];
                    Array.Copy(ms.GetBuffer(), mlichunk.data, ms.Length);
                    raychunk.children.Add(mlichunk);
                    // The END chunk has to follow the parameter and placement chunks.
                    raychunk.AddENDChunk();

                    fileChunk.children.Add(raychunk);
                }
                else
                {
                    // The light gets no chunk, so decrementing level lets its children, which are
                    // encoded below at level + 1, take the light's own level. Example: a skipped
                    // light at level 2 has its children written at level 2 rather than 3.
                    level--;
                }
            } // End of light
            else if (node is ICameraNode)
            {
                // Cameras
                //
                ICameraNode cam = node as ICameraNode;
                // The camera container holds a parameter chunk and a placement chunk, followed by
                // END.
                Chunk raychunk = new Chunk(0x139C, 0);

                // These frame-size constants are used only to derive the distance below.
                double XSIZE = 36.0;
                double YSIZE = 24.0;

                double fov = cam.FieldOfView;
                double xy_dist = Math.Sqrt(XSIZE * XSIZE + YSIZE * YSIZE);
                // xy_dist is the diagonal, sqrt(36² + 24²) ≈ 43.27, and cam_d = 2 · (xy_dist / (2
                // · tan(fov))) = xy_dist / tan(fov), with Math.Tan taking fov as radians. Example:
                // fov = π/4 gives tan = 1 and cam_d ≈ 43.27.
                double cam_d = 2.0 * (xy_dist / (2.0 * Math.Tan(fov)));

                Chunk cp = new Chunk(0x13EF, 0);
                ms.SetLength(0);
                WriteREAL(bw, (float)cam_d);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f); // Target distance
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                // 1 for an orthographic camera, 0 otherwise.
                WriteLONG(bw, cam.Ortho ? 1 : 0);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                cp.data = new byte[ms.Length];
                Array.Copy(ms.GetBuffer(), cp.data, ms.Length);
                raychunk.children.Add(cp);

                // Uses the same angle formulas as lights, applied to the unswapped camera
                // direction.
                double xAngle = Math.Acos(cam.Direction.z);
                double yAngle = Math.Asin(cam.Direction.x / Math.Cos(xAngle));

                // The frame is built the same way as a light's, but with the camera's own swapped
                // up vector in place of a fixed (0,1,0).
                Vector3 oldZAxis = new Vector3(cam.Direction.x, cam.Direction.z, cam.Direction.y);
                Vector3 oldYAxis = new Vector3(cam.Up.x, cam.Up.z, cam.Up.y);

                // Compute new axis
                Vector3 tmpXAxis = Vector3.CrossProduct(oldYAxis, oldZAxis).Normalized();
                Vector3 newYAxis = Vector3.CrossProduct(oldZAxis, tmpXAxis).Normalized();
                Vector3 newZAxis = oldZAxis;

                Chunk mlichunk = new Chunk(0x139D, 0);
                ms.SetLength(0);
                node.TransformControl.ExtractTranslate();
                WriteLONG(bw, level);
                WriteLONG(bw, 0);
                // Both position triples come from cam.Position.
                WriteREAL(bw, (float)cam.Position.x);
                WriteREAL(bw, (float)cam.Position.z);
                WriteREAL(bw, (float)cam.Position.y);
                WriteREAL(bw, (float)tmpXAxis.x);
                WriteREAL(bw, (float)tmpXAxis.y);
                WriteREAL(bw, (float)tmpXAxis.z);
                WriteREAL(bw, (float)newYAxis.x);
                WriteREAL(bw, (float)newYAxis.y);
                WriteREAL(bw, (float)newYAxis.z);
                WriteREAL(bw, (float)newZAxis.x);
                WriteREAL(bw, (float)newZAxis.y);
                WriteREAL(bw, (float)newZAxis.z);
                WriteREAL(bw, (float)cam.Position.x);
                WriteREAL(bw, (float)cam.Position.z);
                WriteREAL(bw, (float)cam.Position.y);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)yAngle);
                WriteREAL(bw, (float)xAngle);
                WriteREAL(bw, (float)0.0f);
                if (String.IsNullOrEmpty(node.Name))
                {
                    WriteString(bw, null);
                }
                else
                {
                    if (node.Name.Length > 32)
                    {
                        WriteString(bw, node.Name.Substring(0, 32));
                    }
                    else
                    {
                        WriteString(bw, node.Name);
                    }
                }
                mlichunk.data = new byte[ms.Length];
                Array.Copy(ms.GetBuffer(), mlichunk.data, ms.Length);
                raychunk.children.Add(mlichunk);

                raychunk.AddENDChunk();

                fileChunk.children.Add(raychunk);
            } // End of camera
            else
            {
                // Ordinary objects
                //
                Chunk raychunk = new Chunk(0x139C, 0);

                // Added with no payload and no children, so it is written as an 8-byte header with
                // length 0.
                Chunk puntarchunk = new Chunk(0x13EC, 0);
                raychunk.children.Add(puntarchunk);

                Chunk mlichunk = new Chunk(0x139D, 0);
                ms.SetLength(0);
                // Only the translation of the node's transform is encoded: the frame is written as
                // identity, the scale as 1 and the angles as 0. Any rotation or scale in the
                // transform therefore does not reach the file, and the vertices below are written
                // as the display list holds them.
                Vector3 translate = node.TransformControl.ExtractTranslate();
                WriteLONG(bw, level);
                WriteLONG(bw, 0);
                WriteREAL(bw, (float)translate.x);
                WriteREAL(bw, (float)translate.z);
                WriteREAL(bw, (float)translate.y);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)translate.x);
                WriteREAL(bw, (float)translate.z);
                WriteREAL(bw, (float)translate.y);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)1.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                WriteREAL(bw, (float)0.0f);
                if (String.IsNullOrEmpty(node.Name))
                {
                    WriteString(bw, null);
                }
                else
                {
                    if (node.Name.Length > 32)
                    {
                        WriteString(bw, node.Name.Substring(0, 32));
                    }
                    else
                    {
                        WriteString(bw, node.Name);
                    }
                }
                mlichunk.data = new byte[ms.Length];
                Array.Copy(ms.GetBuffer(), mlichunk.data, ms.Length);
                raychunk.children.Add(mlichunk);

                // DisplayList
                //
                if (node.DisplayList != null)
                {
                    // Mesh chunks follow only when the node has a display list, in this order:
                    // vertices, UVs, faces, smoothing and, if a material is assigned, the material
                    // reference.
                    ms.SetLength(0);
                    // Vertex payload: the count, a zero word, then 12 bytes per vertex. Example:
                    // 100 vertices give 8 + 1200 bytes.
                    Chunk resvchunk = new Chunk(0x15E0, 0);
                    // puntos
                    WriteLONG(bw, node.DisplayList.VertexCount);
                    WriteLONG(bw, 0);
                    // The same Vector3 is passed to GetVertex for every index, and its fields are
                    // read right after each call.
                    Vector3 vertex = new Vector3();
                    for (int i = 0; i < node.DisplayList.VertexCount; i++)
                    {
                        node.DisplayList.GetVertex(i, vertex);
                        WriteREAL(bw, (float)(vertex.x));
                        WriteREAL(bw, (float)(vertex.z));
                        WriteREAL(bw, (float)(vertex.y));
                    }
                    resvchunk.data = new byte[ms.Length];
                    Array.Copy(ms.GetBuffer(), resvchunk.data, ms.Length);
                    raychunk.children.Add(resvchunk);

                    // mapa UV
                    ms.SetLength(0);
                    // UV payload: the count, a zero word, two false flags, then 8 bytes per
                    // vertex, one UV pair for each vertex in vertex order.
                    Chunk resmchunk2 = new Chunk(0x15F2, 0); // VariadoMapUV
                    WriteLONG(bw, node.DisplayList.VertexCount);
                    WriteLONG(bw, 0);
                    WriteBOOL(bw, false); // Continuo
                    WriteBOOL(bw, false); // Seleccion
                    Vector2 uv = new Vector2();
                    // Each UV is treated as the row vector (u, v, 1, 1) multiplied by this matrix,
                    // using columns 0, 1 and 3, and is then divided by the third result. With an
                    // identity matrix u and v are unchanged and w = 1, while mat[3,0] = 0.5 on an
                    // otherwise identity matrix shifts every u by 0.5.
                    Matrix4 mat = node.TextureTransform.Matrix;
                    for (int i = 0; i < node.DisplayList.VertexCount; i++)
                    {
                        node.DisplayList.GetTexcoord(i, uv);
                        // Transformaciones de textura
                        double u = uv.x * mat[0, 0] + uv.y * mat[1, 0] + 1.0 * mat[2, 0] + mat[3, 0];
                        double v = uv.x * mat[0, 1] + uv.y * mat[1, 1] + 1.0 * mat[2, 1] + mat[3, 1];
                        double w = uv.x * mat[0, 3] + uv.y * mat[1, 3] + 1.0 * mat[2, 3] + mat[3, 3];

                        // De coordenadas homogeneas a coordenadas tridimensionales
                        uv.x = u / w;
                        // The divided values are written back into uv, which the next GetTexcoord
                        // call replaces.
                        uv.y = v / w;

                        WriteREAL(bw, (float)uv.x);
                        WriteREAL(bw, (float)uv.y);
                    }
                    resmchunk2.data = new byte[ms.Length];
                    Array.Copy(ms.GetBuffer(), resmchunk2.data, ms.Length);
                    raychunk.children.Add(resmchunk2);

                    // caras
                    ms.SetLength(0);
                    Chunk resrchunk;
                    // From 65536 faces on, or when vertex indices exceed 65535, 32-bit indices are
                    // used; otherwise indices are written as 16 bits.
                    if (node.DisplayList.FaceCount >= 65536 || node.DisplayList.VertexCount > 65536)
                    {
                        // Example: 70,000 vertices or 65,536 faces select this chunk, and each
                        // face then takes 12 bytes.
                        resrchunk = new Chunk(0x1615, 0); // VariadoRas32
                        WriteLONG(bw, node.DisplayList.FaceCount); // Longitud
                        WriteLONG(bw, 0);
                        // Faces holds three vertex indices per face, so face i occupies elements
                        // 3i, 3i+1 and 3i+2.
                        int[] faces = node.DisplayList.Faces;
                        for (int i = 0; i < node.DisplayList.FaceCount; i++)
                        {
                            WriteLONG(bw, faces[i * 3]);
                            WriteLONG(bw, faces[i * 3 + 1]);
                            WriteLONG(bw, faces[i * 3 + 2]);
                        }
                    }
                    else
                    {
                        // 16-bit indices take 6 bytes per face. Example: 1,000 faces give a
                        // payload of 8 + 6,000 bytes.
                        resrchunk = new Chunk(0x15e1, 0);  // VariadoRas16
                        WriteLONG(bw, node.DisplayList.FaceCount); // Longitud
                        WriteLONG(bw, 0);
                        int[] faces = node.DisplayList.Faces;
                        for (int i = 0; i < node.DisplayList.FaceCount; i++)
                        {
                            // The cast keeps the low 16 bits. Given the branch condition, indices
                            // below VertexCount fit in 0 to 65535.
                            WriteUWORD(bw, (UInt16)faces[i * 3]);
                            WriteUWORD(bw, (UInt16)faces[i * 3 + 1]);
                            WriteUWORD(bw, (UInt16)faces[i * 3 + 2]);
                        }
                    }
                    resrchunk.data = new byte[ms.Length];
                    Array.Copy(ms.GetBuffer(), resrchunk.data, ms.Length);
                    raychunk.children.Add(resrchunk);

                    // Caras suavizadas
                    ms.SetLength(0);
                    // Smoothing payload: two zero words and a 45° limit converted to radians,
                    // about 0.7854.
                    Chunk rescchunk = new Chunk(0x15EC, 0);
                    WriteLONG(bw, 0); // Tipo interpolacion
                    WriteLONG(bw, 0); // Angulo
                    WriteREAL(bw, (float)(45.0 * (Math.PI / 180.0))); // Angulo en radianes
                    rescchunk.data = new byte[ms.Length];
                    Array.Copy(ms.GetBuffer(), rescchunk.data, ms.Length);
                    raychunk.children.Add(rescchunk);

                    // Material
                    if (node.Material != null)
                    {
                        // The reference is the material's position in materials plus one, matching
                        // the order of the material chunks, so the first material is 1 and the
                        // third is 3. A material that is not in the list produces no chunk.
                        int index = materials.IndexOf(node.Material);
                        if (index >= 0)
                        {
                            Chunk resmatchunk = new Chunk(0x15F0, 0);
                            ms.SetLength(0);
                            WriteLONG(bw, 0); // ID
                            WriteLONG(bw, 0);
                            WriteREAL(bw, 0.0f);
                            WriteREAL(bw, 0.0f); // Mapeo UV
                            WriteREAL(bw, 0.0f); // UV angulo
                            WriteREAL(bw, 1.0f);
                            WriteREAL(bw, 1.0f);
                            WriteREAL(bw, 1.0f); // Tiling UV
                            WriteREAL(bw, 0.0f);
                            WriteREAL(bw, 0.0f);
                            WriteREAL(bw, 0.0f);
                            WriteREAL(bw, 0.0f);
                            WriteREAL(bw, 0.0f);
                            WriteREAL(bw, 1.0f);
                            WriteREAL(bw, 1.0f);
                            WriteBOOL(bw, true);
                            WriteBOOL(bw, true);
                            WriteBOOL(bw, false);
                            WriteLONG(bw, 6); // Material
                            WriteLONG(bw, index + 1);
                            resmatchunk.data = new byte[ms.Length];
                            Array.Copy(ms.GetBuffer(), resmatchunk.data, ms.Length);
                            raychunk.children.Add(resmatchunk);
                        }
                    }
                }

                // END closes the object container after any mesh chunks.
                raychunk.AddENDChunk();
                fileChunk.children.Add(raychunk);
            }

            // Children
            //
            for (int i = 0; i < node.ChildCount; i++)
            {
                // Children are encoded for every kind of node, after the node's own chunks, which
                // gives depth-first pre-order. The level passed down is one more than this node's
                // level, taken after the decrement for a skipped light.
                EncodeNode(node.GetChild(i), materials, level + 1, fileChunk, bw, ms);
            }
        }

        #endregion
    }
}
