using System;
using System.IO;
using System.Drawing;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Threading;
using Brivelin.PrilaZo.Globalization;

using Brivelin.CyMath;

using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;

#region CYG-File Object Writer

namespace Brivelin.CyVisu.Files
{
/// <summary>A class to write scenes (one or more objects) to a CYG graphics file.</summary>

public class CYGObjectWriter : AsyncIoBase, ISceneNodeWriter, IWriter
{

   // Property variables

   /// <summary>Stores the file types supported for writing.</summary>

   private FileTypeDescriptionList SupportedFileTypeList;
   /// <summary>Stores the options of this writer.</summary>

   private WriterOptions ExtendedOptions;
   /// <summary>See the property ObjectName.</summary>

   private string objectName = "";
   /// <summary>See the property ObjectNameGUID.</summary>

   private Guid objectNameGUID = Guid.NewGuid();
   /// <summary>Default width of the preview picture.</summary>

   private int previewWidth = 64;
   /// <summary>Default height of the preview picture.</summary>

   private int previewHeight = 64;

   // Setup of arrays with writer options

   /// <summary>Initializes a new instance of class CYGObjectWriter and sets up its properties.</summary>

   public CYGObjectWriter()
   {
      // Exactly one file type is registered, which is why the Write overloads ignore the extension
      // they are given.
      SupportedFileTypeList = new FileTypeDescriptionList(1);
      SupportedFileTypeList.Add(new FileTypeDescription(ResourceHelper.GetString("strCygFileDescription"), ".cyg"));
      ExtendedOptions = new WriterOptions();
      // The preview defaults to 64 by 64 pixels; Run reads the "WithPreview", "PreviewWidth" and
      // "PreviewHeight" options registered here and casts them to bool and int, so those entries
      // must keep those types.
      ExtendedOptions.AddDefaultPreviewProperties(true, previewWidth, previewHeight);
      ExtendedOptions.AddDefaultIncludeTexturesProperty(FileEmbeddingType.Embed);
   }

   /// <summary>This read/write property sets the name of the object as it will be stored in the file's dictionary. If left empty at the time of the writing process and only one scene node is written, the writer uses that scene node's own name.</summary>

   public string ObjectName
   {
      get
      {
         return objectName;
      }
      set
      {
         objectName = value;
      }
   }

   /// <summary>This read/write property sets the GUID under which the object name is stored in the file's dictionary. Also see the property ObjectName.</summary>

   public Guid ObjectNameGUID
   {
      get
      {
         return objectNameGUID;
      }
      set
      {
         objectNameGUID = value;
      }
   }

   // ###########################################################################
   // IWriter interface

   /// <summary>This property returns the display name of the writer.</summary>

   string IWriter.Name
   {
      get
      {
         return "BriveLin Object Writer";
      }
   }

   /// <summary>This read-only property returns the file types (extensions) this writer supports and descriptions for them.</summary>
   /// <returns>File type descriptions.</returns>
   
   FileTypeDescriptionList IWriter.SupportedFileTypes
   {
      get
      {
         return SupportedFileTypeList;
      }
   }

   /// <summary>This read-only property returns the supported options for the actual file type being writer by this writer.</summary>
   /// <returns>Options dictionary.</returns>
   
   WriterOptions IWriter.WriterOptions
   {
      get
      {
         return ExtendedOptions;
      }
   }

   // ###########################################################################
   // ISceneNodeWriter interface

   /// <summary>This read-only property indicates whether the implementation supports asynchronous I/O operation (via the function <see cref="AsyncWrite()">AsyncWrite</see>).</summary>
   
   bool ISceneNodeWriter.AsynchronousSupport
   {
      get
      {
         return true;
      }
   }

   /// <summary>Writes one scene node to the stream `inStream`. The extension `ext` is ignored.</summary>
   /// <param name="obj">Scene node to write.</param>
   /// <param name="inStream">Input or output stream. Must not be null.</param>
   /// <param name="ext">This extension is not interpreted at all, since only one file type is supported.</param>
   /// <returns>True if the object was successfuly written, otherwise false. If not successful, the stream position is reset to where it was before.</returns>

   bool ISceneNodeWriter.Write(ISceneNode obj, Stream inStream, string ext)
   {
      // A SceneList left in Data by an earlier call is cleared, since Run prefers it to Scene.
      Data.Scene = obj;
      Data.SceneList = null;
      Data.FileStream = inStream;
      // Run returns 1 on success and 0 on failure, so any nonzero value counts as written.
      return Run() != 0;
   }

   /// <summary>Writes one scene node to the file `fileName`.</summary>
   /// <param name="obj">Object to write.</param>
   /// <param name="fileName">File name.</param>
   /// <returns>True if the object was successfuly written, otherwise false.</returns>

   bool ISceneNodeWriter.Write(ISceneNode obj, string fileName)
   {

      // A null node throws, while a missing file name or extension only returns false.
      if (obj == null)
      {
         throw new BaseArgumentNullException("obj");
      }
      if (fileName == null || fileName == String.Empty)
      {
         return false;
      }

      // The extension is lowered and checked for presence only; its value is passed on but never
      // decides the format.
      string loweredFileName = fileName.ToLower();
      string extension = Path.GetExtension(loweredFileName);

      if (extension == null || extension == String.Empty)
      {
         return false;
      }

      Stream inStream = null;

      try
      {
         // FileMode.Create truncates an existing file, so a failed write would leave a broken
         // file, which is why it is deleted below.
         inStream = new FileStream(fileName, FileMode.Create);
         bool b = ((ISceneNodeWriter)this).Write(obj, inStream, extension);
         inStream.Close();
         // Run swallows its own errors and returns false, so this path handles a failed write that
         // raised no exception.
         if (!b && File.Exists(fileName))
         {
            File.Delete(fileName);
         }
         return b;
      }
      catch
      {
         if (inStream != null)
         {
            inStream.Close();
         }
         if (File.Exists(fileName))
         {
            File.Delete(fileName);
         }
         return false;
      }

   }

   /// <summary>Writes a scene node hierarchy to the stream `inStream`. The extension `ext` is ignored.</summary>
   /// <param name="objs">Scene node list to write (typically containing the roots of trees). Must not be null.</param>
   /// <param name="inStream">Input or output stream. Must not be null.</param>
   /// <param name="ext">This extension is not interpreted at all, since only one file type is supported.</param>
   /// <returns>True if the objects were successfuly written, otherwise false. If not successful, the stream position is reset to where it was before.</returns>

   bool ISceneNodeWriter.Write(ISceneNodeList objs, Stream inStream, string ext)
   {
      // Setting SceneList makes Run ignore Data.Scene entirely.
      Data.SceneList = objs;
      Data.FileStream = inStream;
      return Run() != 0;
   }

   /// <summary>Writes multiple scene nodes to the file `fileName`.</summary>
   /// <param name="objs">Objects to write.</param>
   /// <param name="fileName">File name.</param>
   /// <returns>True if the objects were successfuly written, otherwise false.</returns>

   bool ISceneNodeWriter.Write(ISceneNodeList objs, string fileName)
   {

      if (objs == null)
      {
         throw new BaseArgumentNullException("objs");
      }
      if (fileName == null || fileName == String.Empty)
      {
         return false;
      }

      string loweredFileName = fileName.ToLower();
      string extension = Path.GetExtension(loweredFileName);

      if (extension == null || extension == String.Empty)
      {
         return false;
      }

      Stream inStream = null;

      try
      {
         // As in the single-node overload, an existing file is truncated and then deleted if
         // writing fails.
         inStream = new FileStream(fileName, FileMode.Create);
         bool b = ((ISceneNodeWriter)this).Write(objs, inStream, extension);
         inStream.Close();
         if (!b && File.Exists(fileName))
         {
            File.Delete(fileName);
         }
         return b;
      }
      catch
      {
         if (inStream != null)
         {
            inStream.Close();
         }
         if (File.Exists(fileName))
         {
            File.Delete(fileName);
         }
         return false;
      }

   }

   /// <summary>Starts a writing process in the background. The function returns immediatetly, while the file is written in a thread. The caller must set the value of Data with the necessary paramters before calling this method.</summary>
   /// <returns>A handle to control the writing process's state.</returns>
   
   AsyncIoSink ISceneNodeWriter.AsyncWrite()
   {
      // The sink drives Run on a worker thread, so Data must be fully set before this call.
      return new AsyncIoSink(this);
   }

   /// <summary>Same as the accompanying function without parameters, with the difference that the  caller does not have to set the value of Data with the necessary paramters, but can provide them via the function parameter.</summary>
   /// <returns>A handle to control the writing process's state.</returns>
   
   AsyncIoSink ISceneNodeWriter.AsyncWrite(AsyncIoData data)
   {
      // The passed data replaces Data for this writer, so concurrent writes on one instance would
      // share state.
      Data = data;
      return new AsyncIoSink(this);
   }

   // ###########################################################################
   // Core Implemenation

   /// <summary>Writes the scene nodes given in Data to the stream given in Data. The function is called by thread procedure in the base class <see cref="AsyncIoBase">AsyncIoBase</see> as the actual operation of the worker thread (if called via <see cref="ISceneNodeWriter.AsyncWrite()">AsyncWrite</see>), or directly by the application (if called via <see cref="ISceneNodeWriter.Write">Write</see>).</summary>
   /// <returns>1 if the writing succeeded, otherwise 0.</returns>

   public override int Run()
   {

      // Prepare parameters

      ISceneNodeList objs = Data.SceneList;
      // With no list set, the single Scene is wrapped; a null Scene then yields a one-element list
      // holding null, which SearchAndAddObjects skips.
      if (objs == null)
      {
         objs = new SceneNodeList();
         objs.Add(Data.Scene);
      }
      Stream inStream = Data.FileStream;

      // Do some error checking

      if (objs == null)
      {
         throw new BaseArgumentNullException("objs");
      }
      if (inStream == null)
      {
         throw new BaseArgumentNullException("inStream");
      }

      // Save current position in the stream

      long oldPos = inStream.Position;
      // Six overall steps are reported: collection, nodes, lights, materials, textures plus
      // dictionary, snap points and preview, and the final write.
      Data.OverallMaximum = 6;

      // Any failure during collection or writing rewinds the stream to its starting position and
      // reports 0 instead of throwing.
      try
      {

         // Empty collections

         SceneNodeList foundSceneNodes = new SceneNodeList();
         SceneNodeList foundLights = new SceneNodeList();
         MaterialList foundMaterials = new MaterialList();
         TextureList foundTextures = new TextureList();
         // The dictionary section
         DictionaryEntryList objectDictionary = new DictionaryEntryList();
         FileChunkList passThroughChunks = new FileChunkList();

         // Retrieve name of object to store

         string name = objectName;    // Take the properties value
         // A custom name wins; with several root nodes and no custom name the stored name stays
         // empty.
         if (String.IsNullOrEmpty(name) && objs.Count == 1)   // If empty and only 1 object to store...
         {
            name = objs[0].Name;   // ...take its name
         }

         // Store the name in the dictionary

         DictionaryEntry channelEntry = new DictionaryEntry();
         // The name entry is added first so it always reaches the dictionary, even when no node
         // carries entries of its own.
         channelEntry.EntryGuid = objectNameGUID;
         channelEntry.EntryValue = name;
         objectDictionary.Add(channelEntry);

         // Loop through objects

         Data.CurrentMaximum = objs.Count;
         // Progress advances once per root node, not per node found in the recursive search.
         foreach (ISceneNode node in objs)
         {
            SearchAndAddObjects(node, foundSceneNodes, foundLights, foundMaterials, foundTextures, objectDictionary, passThroughChunks);
            Data.Step();
            FireStatusTick(ThreadBaseState.Running);
         }
         Data.StepOverall();
         FireStatusTick(ThreadBaseState.Running);

         // Create CygFile container

         BrivelinFile file = new BrivelinFile();

         try
         {

            // All CygFiles start with a FILEHEAD chunk for identification

            file.Header.Signature = BrivelinChunkIDs.CYG_CHUNK_ID_FILEHEAD;
            // The file declares version 1.0.
            file.Header.VersionHigh = 1;
            file.Header.VersionLow = 0;

            // Create collection chunk
            
            FileChunk chunk = Brivelin.CyVisu.Files.CygFile.CreateGeometryHeaderChunk(objs, foundSceneNodes.Count, foundLights.Count, foundMaterials.Count, foundTextures.Count, name, objectNameGUID);
            file.Chunks.Add(chunk);
   
            // Create content chunks for nodes
         
            Data.CurrentMaximum = foundSceneNodes.Count;
            // Chunks are added in a fixed order: header, nodes, lights, materials, textures,
            // dictionary strings, snap points, preview, then pass-through chunks.
            for (int n = 0; n < foundSceneNodes.Count; n++)
            {
               FireStatusTick(ThreadBaseState.Running);
               chunk = Brivelin.CyVisu.Files.CygFile.CreateGeometryDataChunk(foundSceneNodes[n]);
               file.Chunks.Add(chunk);
               Data.Step();
            }
            Data.StepOverall();
   
            // Create content chunks for lights
         
            Data.CurrentMaximum = foundLights.Count;
            for (int n = 0; n < foundLights.Count; n++)
            {
               FireStatusTick(ThreadBaseState.Running);
               // Only ILightNode objects are placed in foundLights, so this cast holds.
               chunk = Brivelin.CyVisu.Files.CygFile.CreateLightChunk((ILightNode)foundLights[n]);
               file.Chunks.Add(chunk);
               Data.Step();
            }
            Data.StepOverall();
   
            // Create content chunks for all materials

            FireStatusTick(ThreadBaseState.Running);
            Data.CurrentMaximum = foundMaterials.Count;
            for (int n = 0; n < foundMaterials.Count; n++)
            {
               FireStatusTick(ThreadBaseState.Running);
               chunk = Brivelin.CyVisu.Files.CygFile.CreateMaterialChunk(foundMaterials[n]);
               file.Chunks.Add(chunk);
               Data.Step();
            }
            Data.StepOverall();
   
            // Create content chunks for all textures
   
            FireStatusTick(ThreadBaseState.Running);
            Data.CurrentMaximum = foundTextures.Count;
            for (int n = 0; n < foundTextures.Count; n++)
            {
               FireStatusTick(ThreadBaseState.Running);
               // Textures are written as the include-textures option says (embedded by default).
               chunk = Brivelin.CyVisu.Files.CygFile.CreateTextureChunk(foundTextures[n], (FileEmbeddingType)ExtendedOptions["IncludeTextures"]);
               file.Chunks.Add(chunk);
               Data.Step();
            }

            // Create string chunk for saving dictionary

            foreach (DictionaryEntryList list in Dictionary.SplitListByLocale(objectDictionary))
            {
               chunk = BrivelinFile.CreateStringChunk(list[0].EntryCultureLCID, list);
               file.Chunks.Add(chunk);
            }

            // Create snap points chunk

            chunk = Brivelin.CyVisu.Files.CygFile.CreateSnapPointsChunk(foundSceneNodes, foundLights);
            // A null chunk means there are no snap points to store.
            if (chunk != null)
            {
               file.Chunks.Add(chunk);
            }
         
            // Preview picture chunk

            if (((bool)ExtendedOptions["WithPreview"]))
            {
               // A failed preview is ignored so that it never aborts the save; the file is simply
               // written without a preview.
               Bitmap previewImage = null;
               try
               {
                  previewImage = SceneManager.CreatePreviewForObject(objs, (int)ExtendedOptions["PreviewWidth"], (int)ExtendedOptions["PreviewHeight"]);
                  chunk = BrivelinFile.CreatePreviewChunk(previewImage, name);
                  file.Chunks.Add(chunk);
               }
               catch
               {
               }
               finally
               {
                  // The bitmap is disposed once the chunk has been made from it, or when that fails.
                  if (previewImage != null)
                     previewImage.Dispose();
               }
            }

            Data.StepOverall();

            FireStatusTick(ThreadBaseState.Running);

            // Pass through other chunks hooked in in the scene nodes

            Data.CurrentMaximum = passThroughChunks.Count;
            foreach (FileChunk ch in passThroughChunks)
            {
               file.Chunks.Add(ch);
               Data.Step();
            }

            // Save CygFile

            file.Write(inStream);

         }
         finally
         {
            // The container is disposed even when writing throws, before the outer catch rewinds
            // the stream.
            if (file != null)
            {
               file.Dispose();
            }
         }

         Data.StepOverall();
         FireStatusTick(ThreadBaseState.Running);
         return 1;
      }
      catch
      {
         // Rewinding does not undo bytes already written past oldPos.
         inStream.Position = oldPos;
         return 0;
      }
      finally
      {
         // The terminating status fires on success and failure alike, so listeners always see the
         // end.
         FireStatusTick(ThreadBaseState.Terminating);
      }

   }

   /// <summary>Searches the object recursively for sub-objects and any object that should not be written with their content more than once.</summary>
   /// <param name="obj">Object to write.</param>
   /// <param name="foundSceneNodes">List of scene nodes found that are not light sources.</param>
   /// <param name="foundLights">List of light sources found.</param>
   /// <param name="foundMaterials">List of materials found.</param>
   /// <param name="foundTextures">List of textures found.</param>
   /// <param name="objectDictionary">Dictionary entries of the objects and materials found.</param>
   /// <param name="passThroughChunks">Other chunks hooked into the scene nodes.</param>

   private void SearchAndAddObjects(ISceneNode obj, SceneNodeList foundSceneNodes, SceneNodeList foundLights, MaterialList foundMaterials, TextureList foundTextures, DictionaryEntryList objectDictionary, FileChunkList passThroughChunks)
   {

      // Null, invisible and internal nodes are skipped together with their whole subtree.
      if (obj == null)
      {
         return;
      }

      if (!obj.Visible)
      {
         return;
      }

      if (obj.IsInternal)
      {
         return;
      }

      // Store the object either as light or as other scene node

      if (obj is ILightNode)
      {
         // Lights and other nodes are kept in separate lists because each kind gets its own chunk
         // type.
         foundLights.Add(obj);
      }
      else
      {
         foundSceneNodes.Add(obj);
      }
      
      // Get dictionary entries if applicable

      DictionaryEntryList entryList = Dictionary.GetEntries(obj.NameGUID);
      // Node entries are not deduplicated, so a node reached twice adds its entries twice.
      objectDictionary.AddRange(entryList);
      
      // Search for materials

      IDisplayList displayList = obj.DisplayList;
      // Only the display list's single material is collected per node.
      if (displayList != null)
      {
         IMaterial material = displayList.Material;
         if (material != null)
         {
            // A material shared by several nodes is stored, and its dictionary entries added, only
            // once.
            if (foundMaterials.IndexOf(material) < 0)
            {
               foundMaterials.Add(material);
               entryList = Dictionary.GetEntries(material.NameGUID);
               objectDictionary.AddRange(entryList);
               // A texture's base map and normal map are collected and deduplicated across all
               // materials.
               ITexture texture = material.BaseTexture;
               if (texture != null)
               {
                  if (foundTextures.IndexOf(texture) < 0)
                  {
                     foundTextures.Add(texture);
                  }
               }
               texture = material.NormalMap;
               if (texture != null)
               {
                  if (foundTextures.IndexOf(texture) < 0)
                  {
                     foundTextures.Add(texture);
                  }
               }
            }
         }
      }

      // Copy other chunks colleceted (hooked) into this scene node

      foreach (FileChunk chunk in obj.NonVisualChunks)
      {
         // Chunks attached to nodes are passed through unchanged and written last.
         passThroughChunks.Add(chunk);
      }

      // Search child objects

      for (int n = 0; n < obj.ChildCount; n++)
      {
         SearchAndAddObjects(obj.GetChild(n), foundSceneNodes, foundLights, foundMaterials, foundTextures, objectDictionary, passThroughChunks);   // Recursion
      }

   }

}

}

#endregion
