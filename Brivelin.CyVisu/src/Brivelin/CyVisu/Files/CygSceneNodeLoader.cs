/*
 * Turns a .cyg chunk file into a scene-graph node, from a path, a stream, or as an asynchronous
 * job through the inherited Data. The private Load reads every chunk into a SceneLoadState, with
 * the geometry header sizing the arrays that the other chunk types fill. It then links materials
 * to textures, objects and lights to parents, materials and snap points, and copies localized
 * names into Dictionary. Finally it picks one root, or wraps several roots in a new group node,
 * and stores the result in Data.Scene. Any failure ends in a null result rather than an exception.
 */
using System;
using System.IO;
using System.Net;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Globalization;
using Brivelin.PrilaZo.Threading;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.CyVisu.Files
{
    /// <summary>
    /// The loader for .cyg files.
    /// </summary>
    public class CygSceneNodeLoader : AsyncIoBase, ISceneNodeLoader, IBrivelinLoader, ILoader, ILoaderPreviewProvider
    {
        /// <summary>
        /// Built in the constructor with a single entry that pairs a localized description with the
        /// ".cyg" extension.
        /// </summary>
        private FileTypeDescriptionList _customFilter;

        #region ILoader Members

        string ILoader.Name
        {
            get { return "BriveLin Object Loader"; }
        }
		
        FileTypeDescriptionList ILoader.SupportedFileTypes
        {
            get { return _customFilter; }
        }

        public FourCC Signature
        {
            get { return BrivelinChunkIDs.CYG_CHUNK_ID_FILEHEAD; }
        }
        public int VersionHigh
        {
            get { return 1; }
        }
        public int VersionLow
        {
            get { return 0; }
        }
        #endregion

        public PreviewInfo CreatePreviewInfo(string file)
        {
            return BrivelinFile.CreatePreviewInfo(file, CyFileType.Mesh3D);
        }

        #region ISceneNodeLoader Interface
        
        bool ISceneNodeLoader.AsynchronousSupport
        {
            get { return true; }
        }
        
        /// <summary>
        /// Both branches end in the stream overload, so a network file and a local file go through
        /// the same parsing. A local path that does not exist returns null without raising. Any
        /// exception, including a web timeout, closes whatever stream was opened and returns null.
        /// </summary>
        ISceneNode ISceneNodeLoader.Load(string fileName)
        {
            Stream fileStream = null;
            try
            {
                if (PathListItem.IsNetworkPath(fileName))
                {
                    // A network file is copied whole into a MemoryStream, which gives the parser a
                    // seekable stream with a known Length. The request times out after 2000 ms.
                    WebRequest webRequest = WebRequest.Create(fileName);
                    webRequest.Timeout = 2000;
                    fileStream = new MemoryStream();
                    const int copyBufSize = 4096;
                    using (WebResponse response = webRequest.GetResponse())
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        byte[] copyBuf = new byte[copyBufSize];
                        int readByte;
                        do
                        {
                            readByte = responseStream.Read(copyBuf, 0, copyBufSize);
                            // The final pass writes zero bytes, since Read returns 0 at the end of
                            // the response. The loop then stops.
                            fileStream.Write(copyBuf, 0, readByte);
                        }
                        while (readByte > 0);
                    }
                    // Rewound so that parsing starts at the first byte copied.
                    fileStream.Seek(0, SeekOrigin.Begin);
                }
                else
                {
                    if (!File.Exists(fileName))
                        return null;
                    fileStream = new FileStream(
                        fileName,
                        FileMode.Open,
                        FileAccess.Read,
                        FileShare.Read);
                }
                ISceneNode returnValue = ((ISceneNodeLoader)this).Load(fileStream);
                fileStream.Close();
                return returnValue;
            }
            catch
            {
                if (fileStream != null)
                    fileStream.Close();
                return null;
            }
        }
        AsyncIoSink ISceneNodeLoader.AsyncLoad()
        {
            return new AsyncIoSink(this);
        }
        /// <summary>
        /// Stores the data in the inherited Data before the sink is created, so Run later reads its
        /// stream and file name from it. The parameterless overload uses whatever Data already
        /// holds.
        /// </summary>
        AsyncIoSink ISceneNodeLoader.AsyncLoad(AsyncIoData data)
        {
            Data = data;
            return new AsyncIoSink(this);
        }

        ISceneNode ISceneNodeLoader.Load(Stream inStream)
        {
            return Load(inStream, false);
        }
        #endregion

        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        public CygSceneNodeLoader()
        {
            _customFilter = new FileTypeDescriptionList(1);
            _customFilter.Add(new FileTypeDescription(ResourceHelper.GetString("strCygFileDescription"), ".cyg"));
        }

        /// <summary>
        /// Loads the scene from the stream of the asynchronous data.
        /// </summary>
        /// <returns>always 0</returns>
        public override int Run()
        {
            // With a null Data.FileStream, the private Load opens Data.FileName itself. The scene,
            // or null, is left in Data.Scene, which is why this method returns 0 whatever the
            // outcome.
            Load(Data.FileStream, true);
            return 0;
        }

        /// <summary>
        /// Collects everything read from the chunks of one load. The four counts are reset to zero
        /// after the arrays are allocated and then act as fill cursors, so after reading they hold
        /// the number of entries actually filled.
        /// </summary>
        private class SceneLoadState
        {
                public byte versionHigh = 0;
                public byte versionLow = 0;
                public uint globalFlags = 0;
                public string name = "";
                public Guid nameID = Guid.Empty;
                public uint materialCount = 0;
                public CYGMaterialData[] materials = null;
                public uint textureCount = 0;
                public CYGTextureData[] textures = null;
                public uint objectCount = 0;
                public CYGObjectData[] objects = null;
                public uint lightCount = 0;
                public CYGObjectData[] lights = null;
                public BoundingBox bounds = null;
                public Matrix4 matrix = null;
                public double defaultZ = 0;
                public uint featureFlags = 0;
                public Vector3List[] SnapPoints = null;
                public Guid[] SnapPointObjects = null;
                public DictionaryEntryList stringTable = null;
                public FileChunkList NonVisualChunks = null;
            
        }
        /// <summary>
        /// Holds a decoded material with the GUIDs that later link it to its base texture (texID),
        /// its normal map (nrmID) and its name entries in the string table (nameID).
        /// </summary>
        private struct CYGMaterialData
        {
            public IMaterial mat;
            public Guid matID, texID, nrmID, nameID;
        }
        /// <summary>
        /// Used for both geometry nodes and lights. parentID is matched against the objID of other
        /// entries, matID against material IDs, and nameID against string table entries.
        /// </summary>
        private struct CYGObjectData
        {
            public ISceneNode obj;
            public Guid objID, matID, nameID, parentID;
        }
        private struct CYGTextureData
        {
            public ITexture tex;
            public Guid texID;
        }

        /// <summary>
        /// Reads the geometry header in this fixed order: 16 GUID bytes, a length-prefixed string,
        /// a uint32 of global flags, four uint16 counts, six doubles for the bounding box, 16
        /// doubles for the matrix, a double default Z and a uint32 of feature flags. Any read error
        /// returns false. The chunk is closed in every case.
        /// </summary>
        bool LoadHeaderAndVersion(FileChunk version_16_headchunk, SceneLoadState state)
        {
            try
            {
                BinaryReader chunkData = version_16_headchunk.OpenRead();
                try
                {
                    state.nameID = new Guid(chunkData.ReadBytes(16));
                    state.name = chunkData.ReadString();
                    state.globalFlags = chunkData.ReadUInt32();
                    // The counts are read as UInt16, so each array can hold at most 65535 entries.
                    // A file with more chunks of a kind than its header announced overruns the
                    // array, and the load fails.
                    state.materialCount = chunkData.ReadUInt16();
                    state.textureCount = chunkData.ReadUInt16();
                    state.objectCount = chunkData.ReadUInt16();
                    state.lightCount = chunkData.ReadUInt16();
                    state.materials = new CYGMaterialData[state.materialCount];
                    state.textures = new CYGTextureData[state.textureCount];
                    state.objects = new CYGObjectData[state.objectCount];
                    state.lights = new CYGObjectData[state.lightCount];
                    state.materialCount = 0;
                    state.textureCount = 0;
                    state.objectCount = 0;
                    state.lightCount = 0;
                    state.bounds = new BoundingBox();
                    state.bounds.AddBox(
                        chunkData.ReadDouble(),
                        chunkData.ReadDouble(),
                        chunkData.ReadDouble(),
                        chunkData.ReadDouble(),
                        chunkData.ReadDouble(),
                        chunkData.ReadDouble());
                    state.matrix = new Matrix4();
                    // The 16 values are stored in the matrix indices 0 through 15, in the order
                    // the file gives them.
                    for (int i = 0; i < 16; i++)
                        state.matrix[i] = chunkData.ReadDouble();
                    state.defaultZ = chunkData.ReadDouble();
                    state.featureFlags = chunkData.ReadUInt32();
                }
                finally
                {
                    version_16_headchunk.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// When inStream is null, the stream is opened from Data.FileName and is closed on every
        /// exit. A stream from the caller is never closed: on failure its position is restored, and
        /// on success it is left wherever parsing stopped.
        /// </summary>
        private ISceneNode Load(Stream inStream, bool forMainThread)
        {
            bool streamFromFile = false;
            if (inStream == null)
            {
                inStream = new FileStream(
                    Data.FileName,
                    FileMode.Open,
                    FileAccess.Read,
                    FileShare.Read);
                streamFromFile = (inStream != null);
            }
            if (inStream == null)
            {
                throw new BaseArgumentNullException("inStream");
            }
            // Saved so the catch block can put a caller's stream back where it was.
            long oldInStreamPosition = inStream.Position;
            SceneLoadState state = new SceneLoadState();
            try
            {
                // Four is the number of StepOverall calls on a full run: one after chunk reading,
                // one after materials, one after objects, and one in the finally block.
                Data.OverallMaximum = 4;
                Data.CurrentMaximum = (int)inStream.Length;
                using (BrivelinFile file = new BrivelinFile())
                {
                    // A failed parse is turned into an exception so that it reaches the shared
                    // catch block and ends in null.
                    if (!file.Read(inStream)) throw new Exception();
                    state.versionHigh = (byte)file.Header.VersionHigh;
                    state.versionLow = (byte)file.Header.VersionLow;
                    foreach (FileChunk chunk in file.Chunks)
                    {
                        Data.Step();
                        FireStatusTick(ThreadBaseState.Running);
                        // The header chunk must come before any geometry, light, material or
                        // texture chunk, because it allocates the arrays those branches index. If
                        // one of those chunks comes first, the array is still null and the load
                        // returns null.
                        if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_GEOHEAD)
                        {
                            if (!LoadHeaderAndVersion(chunk, state))
                                throw new Exception();
                        }
                        else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_GEODATA)
                        {
                            // Each decoded node fills the slot at the current cursor, and the
                            // cursor then advances. A null result aborts the whole load.
                            state.objects[state.objectCount].obj = CygFile.DecodeGeometryChunk(
                                chunk,
                                out state.objects[state.objectCount].objID,
                                out state.objects[state.objectCount].parentID,
                                out state.objects[state.objectCount].nameID,
                                out state.objects[state.objectCount].matID,
                                false);
                            if (state.objects[state.objectCount].obj == null)
                                throw new Exception();
                            state.objectCount++;
                        }
                        else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_LIGHT)
                        {
                            // Unlike the geometry call, the out arguments here run objID, nameID,
                            // parentID.
                            state.lights[state.lightCount].obj = CygFile.DecodeLightChunk(
                                chunk,
                                out state.lights[state.lightCount].objID,
                                out state.lights[state.lightCount].nameID,
                                out state.lights[state.lightCount].parentID,
                                false);
                            if (state.lights[state.lightCount].obj == null)
                                throw new Exception();
                            state.lightCount++;
                        }
                        else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_MATERIAL)
                        {
                            bool materialFlag;
                            state.materials[state.materialCount].mat = CygFile.DecodeMaterialChunk(
                                chunk,
                                out state.materials[state.materialCount].matID,
                                out state.materials[state.materialCount].texID,
                                out state.materials[state.materialCount].nrmID,
                                out state.materials[state.materialCount].nameID,
                                false,
                                out materialFlag);
                            if (state.materials[state.materialCount].mat == null)
                                throw new Exception();
                            state.materialCount++;
                        }
                        else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_TEXTURE)
                        {
                            // A texture that fails to decode is skipped, not fatal. The cursor
                            // stays put, so the next texture reuses the slot.
                            state.textures[state.textureCount].tex = CygFile.DecodeTextureChunk(
                                chunk,
                                out state.textures[state.textureCount].texID,
                                false);
                            if (state.textures[state.textureCount].tex != null)
                                state.textureCount++;
                        }
                        else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_SNAPPOINTS)
                        {
                            // The decoder is given the number of objects and lights read so far.
                            // It returns one point list per slot, together with the GUID of the
                            // node that owns each slot.
                            state.SnapPoints = CygFile.DecodeSnapPointsChunk(
                                chunk,
                                (int)(state.objectCount + state.lightCount),
                                out state.SnapPointObjects);
                        }
                        else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_STRINGS)
                        {
                            // Several string chunks are merged in file order into one table.
                            DictionaryEntryList stringTable = BrivelinFile.DecodeStringChunk(chunk);
                            if (state.stringTable == null)
                            {
                                state.stringTable = stringTable;
                            }
                            else
                            {
                                state.stringTable.AddRange(stringTable);
                            }
                        }
                        else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW)
                        {
                            // there is nothing to do...
                        }
                        else
                        {
                            // Any chunk ID not handled above is kept so it can be attached to the
                            // root node at the end.
                            if (state.NonVisualChunks == null)
                            {
                                state.NonVisualChunks = new FileChunkList();
                            }
                            // Cloned because the chunks belong to the BrivelinFile, which is
                            // disposed when the using block ends.
                            state.NonVisualChunks.Add((FileChunk)chunk.Clone());
                        }
                    }
                }
                Data.StepOverall();
                Data.CurrentMaximum = (int)state.materialCount;
                // For each material, the first texture whose GUID matches texID becomes the base
                // texture. An empty or unmatched GUID leaves the material's base texture as the
                // decoder set it. Normal maps are resolved the same way.
                for (int i = 0; i < state.materialCount; i++)
                {
                    Data.Step();
                    FireStatusTick(ThreadBaseState.Running);
                    if (state.materials[i].texID != Guid.Empty)
                    {
                        for (int j = 0; j < state.textureCount; j++)
                        {
                            if (state.textures[j].texID == state.materials[i].texID)
                            {
                                state.materials[i].mat.BaseTexture = state.textures[j].tex;
                                break;
                            }
                        }
                    }
                    if (state.materials[i].nrmID != Guid.Empty)
                    {
                        for (int j = 0; j < state.textureCount; j++)
                        {
                            if (state.textures[j].texID == state.materials[i].nrmID)
                            {
                                state.materials[i].mat.NormalMap = state.textures[j].tex;
                                break;
                            }
                        }
                    }
                    // Every string table entry with the material's nameID is registered under the
                    // material's own NameGUID, one per culture LCID. For example, German and
                    // English entries for the same GUID give two dictionary entries.
                    if (state.stringTable != null)
                    {
                        foreach (DictionaryEntry de in state.stringTable)
                        {
                            if (de.EntryGuid == state.materials[i].nameID)
                            {
                                Dictionary.AddEntry(state.materials[i].mat.NameGUID, de.EntryValue, de.EntryCultureLCID);
                            }
                        }
                    }
                }
                Data.StepOverall();
                for (int i = 0; i < state.objectCount; i++)
                {
                    FireStatusTick(ThreadBaseState.Running);
                    ISceneNode so = state.objects[i].obj;
                    Guid pid = state.objects[i].parentID;
                    bool parentFound = false;
                    // Parents are looked up first among the other objects, and skipping i keeps an
                    // object that names itself from becoming its own parent. Lights are searched
                    // only when no object matches.
                    for (int j = 0; j < state.objectCount; j++)
                    {
                        if (i != j)
                        {
                            if (pid == state.objects[j].objID)
                            {
                                so.Parent = state.objects[j].obj;
                                parentFound = true;
                                break;
                            }
                        }
                    }
                    if (!parentFound)
                    {
                        for (int j = 0; j < state.lightCount; j++)
                        {
                            if (pid == state.lights[j].objID)
                            {
                                so.Parent = state.lights[j].obj;
                                parentFound = true;
                                break;
                            }
                        }
                    }
                    // A parent GUID that matches nothing makes the node a root candidate.
                    if (!parentFound)
                        so.Parent = null;
                    // The match flag is reused here for the material search. An unmatched material
                    // GUID falls back to SceneManager.DefaultMaterial, while a node without a
                    // display list is left unchanged.
                    if (state.objects[i].matID != Guid.Empty)
                    {
                        IDisplayList dl = so.DisplayList;
                        if (dl != null)
                        {
                            parentFound = false;
                            for (int j = 0; j < state.materialCount; j++)
                            {
                                if (state.objects[i].matID == state.materials[j].matID)
                                {
                                    dl.Material = state.materials[j].mat;
                                    parentFound = true;
                                    break;
                                }
                            }
                            if (!parentFound)
                                dl.Material = SceneManager.DefaultMaterial;
                        }
                    }
                    if (state.SnapPoints != null)
                    {
                        // All snap point slots whose owner GUID equals this node's objID add their
                        // points, so one node can collect points from several slots.
                        for (int j = 0; j < state.objectCount + state.lightCount; j++)
                        {
                            if (state.SnapPointObjects[j] == state.objects[i].objID && state.SnapPoints[j] != null)
                            {
                                foreach (Vector3 v in state.SnapPoints[j])
                                {
                                    so.SnapPoints.Add(v);
                                }
                            }
                        }
                    }
                    if (state.stringTable != null)
                    {
                        foreach (DictionaryEntry de in state.stringTable)
                        {
                            if (de.EntryGuid == state.objects[i].nameID)
                            {
                                Dictionary.AddEntry(state.objects[i].obj.NameGUID, de.EntryValue, de.EntryCultureLCID);
                            }
                        }
                    }
                }
                Data.StepOverall();
                // Lights are linked the same way as objects, but they get no material, and the
                // root search below ignores them.
                for (int i = 0; i < state.lightCount; i++)
                {
                    FireStatusTick(ThreadBaseState.Running);
                    ISceneNode so = state.lights[i].obj;
                    Guid pid = state.lights[i].parentID;
                    bool parentFound = false;
                    // As in the object loop, skipping i keeps a light that names itself from
                    // becoming its own parent.
                    for (int j = 0; j < state.objectCount; j++)
                    {
                        if (pid == state.objects[j].objID)
                        {
                            so.Parent = state.objects[j].obj;
                            parentFound = true;
                            break;
                        }
                    }
                    if (!parentFound)
                    {
                        for (int j = 0; j < state.lightCount; j++)
                        {
                            if (i != j && pid == state.lights[j].objID)
                            {
                                so.Parent = state.lights[j].obj;
                                parentFound = true;
                                break;
                            }
                        }
                    }
                    if (!parentFound)
                        so.Parent = null;
                    if (state.SnapPoints != null)
                    {
                        for (int j = 0; j < state.objectCount + state.lightCount; j++)
                        {
                            if (state.SnapPointObjects[j] == state.lights[i].objID && state.SnapPoints[j] != null)
                            {
                                foreach (Vector3 v in state.SnapPoints[j])
                                {
                                    so.SnapPoints.Add(v);
                                }
                            }
                        }
                    }
                    if (state.stringTable != null)
                    {
                        foreach (DictionaryEntry de in state.stringTable)
                        {
                            if (de.EntryGuid == state.lights[i].nameID)
                            {
                                Dictionary.AddEntry(state.lights[i].obj.NameGUID, de.EntryValue, de.EntryCultureLCID);
                            }
                        }
                    }
                }

                // No header, or a header announcing zero objects, returns null without raising.
                // The finally block still reports completion.
                if (state.objects == null || state.objects.Length == 0)
                {
                    if (streamFromFile) inStream.Close();
                    return null;
                }
                // Only objects are counted as roots. When there are several, rootIndex ends at the
                // last one, but it is used only when there is exactly one.
                int parentCount = 0;
                int rootIndex = 0;
                for (int i = 0; i < state.objectCount; i++)
                {
                    if (state.objects[i].obj.Parent == null)
                    {
                        parentCount++;
                        rootIndex = i;
                    }
                }
                // Zero roots happens when every object found a parent. For example, objects A and
                // B naming each other form a cycle, and the exception makes the load return null.
                if (parentCount == 0)
                    throw new Exception(); // there is no root object
                else if (parentCount == 1)
                {
                    // With one root the settings go to the root that was found.
                    state.objects[rootIndex].obj.DefaultZ = state.defaultZ;
                    // The flag bits are tested from lowest to highest, and the first set bit wins.
                    // For example, featureFlags 0x6 has bits 1 and 2 set, and gives Floor because
                    // bit 1 is tested before bit 2. If none of the four bits is set, DropMode
                    // stays untouched.
                    if ((state.featureFlags & 0x00000001) == 0x00000001) // fest
                        state.objects[rootIndex].obj.DropMode = DropMode.Fixed;
                    else if ((state.featureFlags & 0x00000002) == 0x00000002) // Fußboden
                        state.objects[rootIndex].obj.DropMode = DropMode.Floor;
                    else if ((state.featureFlags & 0x00000004) == 0x00000004) // Decke
                        state.objects[rootIndex].obj.DropMode = DropMode.Ceiling;
                    else if ((state.featureFlags & 0x00000008) == 0x00000008) // Keinen Fußboden benutzen
                        state.objects[rootIndex].obj.DropMode = DropMode.None;
                    if (state.NonVisualChunks != null)
                    {
                        foreach (FileChunk nonVisualChunk in state.NonVisualChunks)
                        {
                            // Each chunk is cloned again, so the node gets its own copies,
                            // separate from the list in the load state.
                            state.objects[rootIndex].obj.NonVisualChunks.Add((FileChunk)nonVisualChunk.Clone());
                        }
                    }
                    if (streamFromFile) inStream.Close();
                    Data.Scene = state.objects[rootIndex].obj;
                }
                else
                {
                    // With several roots, a new group node becomes their common parent and takes
                    // the header's name. For example, three objects where two have no parent give
                    // a group with those two as children, and the third stays under its own
                    // parent.
                    IGroupNode rv = SceneManager.CreateGroupNode();
                    for (int i = 0; i < state.objectCount; i++)
                    {
                        if (state.objects[i].obj.Parent == null)
                        {
                            state.objects[i].obj.Parent = rv;
                        }
                    }
                    rv.DefaultZ = state.defaultZ;
                    rv.Name = state.name;
                    if ((state.featureFlags & 0x00000001) == 0x00000001) // fest
                        rv.DropMode = DropMode.Fixed;
                    else if ((state.featureFlags & 0x00000002) == 0x00000002) // Fußboden
                        rv.DropMode = DropMode.Floor;
                    else if ((state.featureFlags & 0x00000004) == 0x00000004) // Decke
                        rv.DropMode = DropMode.Ceiling;
                    else if ((state.featureFlags & 0x00000008) == 0x00000008) // Keinen Fußboden benutzen
                        rv.DropMode = DropMode.None;
                    if (state.NonVisualChunks != null)
                    {
                        foreach (FileChunk nonVisualChunk in state.NonVisualChunks)
                        {
                            rv.NonVisualChunks.Add((FileChunk)nonVisualChunk.Clone());
                        }
                    }
                    if (streamFromFile) inStream.Close();
                    Data.Scene = rv;
                }
                return Data.Scene;
            }
            catch
            {
                // Covers every failure above, from parse errors to a wrong chunk order and a
                // missing root. A stream opened here is closed, while a caller's stream is rewound
                // to its starting position.
                if (streamFromFile)
                    inStream.Close();
                else
                    inStream.Position = oldInStreamPosition;
                return null;
            }
            finally
            {
                // Runs on every exit, including the early null return and the catch block, so
                // observers always see a final overall step and the Finished state.
                Data.StepOverall();
                FireStatusTick(ThreadBaseState.Finished);
            }
        }
    }
}
