/*
 * Loads symbol files (.cys) and symbol data held in scene nodes into PersistentSymbol objects. The
 * file path opens a read-only stream and parses the chunked container. While it parses, it points
 * the shared serialization context at this loader and restores the context afterwards. Image cache
 * chunks are decoded into the global ImageCache, and symbol chunks go through the static
 * ReadSymbolChunk, which accepts two payload layouts. Failures end in a null result and a log
 * entry, not an exception.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using SerializationUtil = Brivelin.PrilaZo.Serialization.Util;


namespace Brivelin.CyCore.Serialization
{
  /// <summary>The symbol loader class reads a symbol file from disk and loads the symbol into memory.<br />
  /// Please refer to <see cref="T:ILoader" /> for additional information.</summary>
  public class SymbolLoader : IBrivelinLoader, ILoaderPreviewProvider, IGraphics2DLoader
  {

    /// <summary>
    /// Holds one entry, .cys, filled in by the constructor.
    /// </summary>
    private readonly FileTypeDescriptionList supportedFileTypes;

    #region Object construction
    /// <summary>Initializes a new instance of <see cref="T:SymbolLoader" />.</summary>
    /// <remarks>Adds a single file type description to the <see cref="P:SymbolLoader.SupportedFileTypes" /> collection.</remarks>
    public SymbolLoader()
    {
      this.supportedFileTypes = new FileTypeDescriptionList(1); // since this is a generic Symbol Loader, we can set the oid to 1
      this.supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strSymbolFileDescription"), ".cys"));
    }
    #endregion

    #region Object properties

    /// <undocumented />
    public int VersionHigh
    {
      [DebuggerStepThrough]
      get
      {
        return 0;
      }
    } // endproperty VersionHigh


    /// <undocumented />
    public int VersionLow
    {
      [DebuggerStepThrough]
      get
      {
        // With VersionHigh this gives 0.2, the version this loader reports; Load copies the
        // version read from the file header into the context, not this one.
        return 2;
      }
    } // endproperty VersionLow


    /// <undocumented />
    public FourCC Signature
    {
      [DebuggerStepThrough]
      get
      {
        return BrivelinChunkIDs.CYG_CHUNK_ID_CYS_FILEHEAD;
      }
    } // endproperty Signature


    /// <undocumented />
    public PreviewInfo CreatePreviewInfo(string file)
    {
      // Preview data is read from the file by the shared file helper, marked as a symbol file.
      return BrivelinFile.CreatePreviewInfo(file, CyFileType.Symbol);
    } // endmethod CreatePreviewInfo

    /// <undocumented />
    public string Name
    {
      [DebuggerStepThrough]
      get
      {
        return "BriveLin Symbol Loader";
      }
    } // endproperty Name


    /// <undocumented />
    public FileTypeDescriptionList SupportedFileTypes
    {
      [DebuggerStepThrough]
      get
      {
        return supportedFileTypes;
      }
    } // endproperty SupportedFileTypes

    #endregion

    #region Object methods

    /// <undocumented />
    public V2DObjectList Load(string fileName)
    {
      // Returns only the 2D object list of the symbol, or null when loading fails.
      V2DObjectList result = null;
      PersistentSymbol s = LoadSymbol(fileName);
      if (s != null)
      {
        result = s.V2DObjects;
      } // endif
      return result;
    } // endmethod Load


    /// <undocumented />
    public virtual PersistentSymbol LoadSymbol(string fileName)
    {
      Stream inStream = null;
      try
      {
        // A missing file returns null instead of throwing; so does any exception while opening or
        // reading.
        if (!File.Exists(fileName))
        {
          return null;
        } // endif
        inStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
        PersistentSymbol result = Load(inStream);
        inStream.Close();
        return result;
      }
      catch
      {
        if (inStream != null)
        {
          inStream.Close();
        } // endif
        return null;
      } // endtry
    } // endmethod LoadSymbol


    /// <undocumented />
    public virtual PersistentSymbol Load(Stream inStream)
    {
      PersistentSymbol loadedSymbol = null;
      // Captures the shared serialization context so the loader and version settings made below
      // are undone in the finally block.
      SerializationContextBackup backup = SerializationContext.BackupContext();

      try
      {
        using (BrivelinFile c = new BrivelinFile())
        {
          // A container that cannot be read is turned into an exception, which the catch below
          // turns into null.
          if (!c.Read(inStream))
          {
            throw new BaseException("Reading the document's stream failed.");
          } // endif

          SerializationContext context = SerializationUtil.DefaultFormatter.Context.Context as SerializationContext;
          if (context != null)
          {
            // Tells deserializers that a load, not a write, is running and which file version the
            // data has. The cached images are cleared first.
            context.CurrentLoader = this;
            context.CurrentWriter = null;
            context.FileVersionHigh = c.Header.VersionHigh;
            context.FileVersionLow = c.Header.VersionLow;
            context.CachedImages.Clear();
          } // endif

          foreach (FileChunk fc in c.Chunks)
          {
            // If a file holds several symbol chunks, the last one read is returned.
            if (fc.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL)
            {
              loadedSymbol = ReadSymbolChunk(fc);
            }
            else if (fc.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_IMAGECACHE)
            {
              // Decoded into the global cache instance, not the context's list, so the images stay
              // available after the context is restored.
              ImageCache.Instance.DecodeImageCacheChunk(fc);
            } // endif
          } // endforeach
        } // endusing
        return loadedSymbol;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
        return null;
      }
      finally
      {
        if (backup != null)
        {
          backup.Restore();
        } // endif
      } // endtry
    } // endmethod Load

    /// <undocumented />
    public static PersistentSymbol ReadSymbolChunkFromSceneNode(ISceneNode sceneNode)
    {
      if (sceneNode == null)
      {
        return null;
      } // endif
      PersistentSymbol loadedSymbol = null;
      // Every symbol chunk in the node is read and the last result wins. Because ReadSymbolChunk
      // returns null on failure, a later chunk that fails replaces an earlier result with null.
      foreach (FileChunk fc in sceneNode.NonVisualChunks)
      {
        if (fc.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL)
        {
          try
          {
            loadedSymbol = ReadSymbolChunk(fc);
          }
          catch (Exception ex)
          {
            Logging.Log(null, "ReadSymbolChunkFromSceneNode", ex.ToString(), LoggingType.Error);
          } // endtry
        } // endif
      } // endforeach
      return loadedSymbol;
    } // endmethod ReadSymbolChunkFromSceneNode


    /// <undocumented />
    public static PersistentSymbol ReadSymbolChunk(FileChunk theChunk)
    {
      try
      {
        PersistentSymbol symbol = null;
        BinaryReader br = theChunk.OpenRead();
        // The first Int32 is either a marker or the payload length.
        int iLen = br.ReadInt32();

        uint id = (uint) iLen;
        // The marker exceeds int.MaxValue (2147483647), so read as an Int32 it is negative and can
        // never be mistaken for a real length. A match means the real length follows, and the
        // payload is a serialized PersistentSymbol.
        if (id == 4207868622u)
        {
          iLen = br.ReadInt32();
          MemoryStream ms = new MemoryStream(br.ReadBytes(iLen));
          symbol = (PersistentSymbol) SerializationUtil.DefaultFormatter.Deserialize(ms);
          ms.Close();
        }
        else
        {
          // try old deserialization method directly...
          MemoryStream ms = new MemoryStream(br.ReadBytes(iLen));
          V2DObjectList v2dObjects = (V2DObjectList) SerializationUtil.DefaultFormatter.Deserialize(ms);
          symbol = new PersistentSymbol(v2dObjects);
          ms.Close();
        } // endif

        theChunk.Close();

        return symbol;
      }
      catch (SerializationException ex)
      {
        // Malformed data and any other error are both logged and reported as null; the finally
        // block closes the chunk in every case.
        Logging.Log(null, "ReadSymbolChunk", ex.ToString(), LoggingType.Error);
        return null;
      }
      catch (Exception ex)
      {
        Logging.Log(null, "ReadSymbolChunk", ex.ToString(), LoggingType.Error);
        return null;
      }
      finally
      {
        theChunk.Close();
      } // endtry
    } // endmethod ReadSymbolChunk

    #endregion

  } // endclass SymbolLoader
} // endnamespace Brivelin.CyCore.Serialization
