/*
 * Saves a document into the chunked project file format, either to a named file or to an open
 * stream. The file-name overload first moves any existing file aside as a backup, then calls the
 * stream overload. If that call fails, the backup is moved back into place; if it succeeds, the
 * backup is deleted. The stream overload builds chunks in a fixed order: document, then foils with
 * their children, then materials, textures, localized strings, an optional preview and the image
 * cache. Cancelling through the progress dialog throws StopException out of the progress helpers,
 * which ends the write. Chunk-building errors are collected in a bug stack that callers read after
 * the write.
 */
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;

using Brivelin.CyGUI;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.Globalization;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using SerializationUtil = Brivelin.PrilaZo.Serialization.Util;


namespace Brivelin.CyCore.Serialization
{
  /// <summary>The document writer class writes an in-memory document (<see cref="T:Document" />) to a BrivelinCAD file on disk.<br />
  /// Please refer to <see cref="T:IDocumentWriter" /> for additional information.</summary>
  public class DocumentWriter : Writer, IDocumentWriter
  {

    /// <summary>
    /// Key into WriterOptions for the 1.x compatibility flag; the constructor sets its default to
    /// false and registers it as a bool property under the compatibility category.
    /// </summary>
    public const string Compatible1xOptionKey = "Compatible_1x";

    /// <summary>
    /// Thrown only by CheckCancel, so a user cancel unwinds out of any depth of the write; the
    /// stream Write catches it and marks the run as aborted without recording it as an error.
    /// </summary>
    internal class StopException : BaseException
    {
      public StopException() : base() { }
    }

    /// <summary>
    /// Upper bounds for the preview image, handed to the default preview properties in the
    /// constructor.
    /// </summary>
    private const int PreviewMaximumWidth = 256;
    private const int PreviewMaximumHeight = 256;
    /// <summary>
    /// Set by the dialog's cancel button and tested by CheckCancel; it is reset only when a write
    /// starts with a progress dialog, because only the progress helpers call CheckCancel.
    /// </summary>
    private bool cancelled = false;
    /// <summary>
    /// Cleared at the start of every stream write, filled by the chunk builders and the preview
    /// step, and handed to the shared serialization context so serializers report into the same
    /// stack.
    /// </summary>
    private readonly ExceptionStack bugStack = new ExceptionStack();

    #region Object construction
    /// <summary>Initializes a new instance of <see cref="T:DocumentWriter" />.</summary>
    /// <remarks>Adds a single file type description to the <see cref="P:DocumentWriter.SupportedFileTypes" /> collection.</remarks>
    public DocumentWriter()
      : base(1) // since BrivelinWriter only supports project documents, we can set the oid to 1
    {
      // Registers the single supported extension, .cyp, with a localized description.
      SupportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strProjectFileDescription"), ".cyp"));
      // Defaults: preview on, at most 256 by 256; objects are copied into the file, while textures
      // are stored as links unless the option is changed.
      WriterOptions.AddDefaultPreviewProperties(true, PreviewMaximumWidth, PreviewMaximumHeight);
      WriterOptions.AddDefaultIncludeObjectsProperty(FileEmbeddingType.CopyData);
      WriterOptions.AddDefaultIncludeTexturesProperty(FileEmbeddingType.LinkData);

      // define explicit default settings for the 1.x compatibility
      WriterOptions[DocumentWriter.Compatible1xOptionKey] = false;

      // Makes the compatibility flag visible as an editable bool option with localized name,
      // category and description.
      WriterOptions.Properties.Add(new PropertyDefinition(DocumentWriter.Compatible1xOptionKey, ResourceHelper.GetString("strCompatible1x"), typeof(bool), ResourceHelper.GetString("strCompatibility"), ResourceHelper.GetString("strCompatible1xDesc")));
    }
    #endregion

    #region Object properties

    /// <undocumented />
    public override string Name
    {
      [DebuggerStepThrough]
      get
      {
        return "BriveLin Project Writer";
      }
    } // endproperty Name


    /// <undocumented />
    public FourCC Signature
    {
      [DebuggerStepThrough]
      get
      {
        // Written into the file header as its signature.
        return BrivelinChunkIDs.CYG_CHUNK_ID_CYP_FILEHEAD;
      }
    }

    /// <undocumented />
    public int VersionHigh
    {
      [DebuggerStepThrough]
      get
      {
        // Together with VersionLow this gives format version 0.6, which goes into both the file
        // header and the serialization context.
        return 0;
      }
    } // endproperty VersionHigh


    /// <undocumented />
    public int VersionLow
    {
      [DebuggerStepThrough]
      get
      {
        return 6;
      }
    } // endproperty VersionLow


    /// <undocumented />
    public ExceptionStack BugStack
    {
      [DebuggerStepThrough]
      get
      {
        return this.bugStack;
      }
    }

    #endregion


    #region Object methods

    /// <undocumented />
    public virtual bool Write(Document doc, string fileName)
    {
      // Writes with the progress dialog shown.
      return Write(doc, fileName, true);
    } // endmethod Write


    /// <undocumented />
    public virtual bool Write(Document doc, string fileName, bool showProgress)
    {
      // A null document is a caller error and throws; an empty or null file name just returns
      // false without touching the disk.
      if (doc == null)
      {
        throw new BaseArgumentNullException("doc");
      } // endif

      if (String.IsNullOrEmpty(fileName))
      {
        return false;
      }
      else
      {
        string name = ValidateFileExtension(fileName);

        // Keeps the previous file until the new one is known to be good: for example "plan.cyp" is
        // moved to "plan.backup", replacing any older backup.
        string backup = null;
        if (File.Exists(name))
        {
          backup = Path.ChangeExtension(name, "backup");
          if (File.Exists(backup))
          {
            File.Delete(backup);
          }
          File.Move(name, backup);
        } // endif

        Stream o = null;
        SerializationContext c;
        try
        {
          // Clears any earlier remembered serialization error and points the shared context at
          // this writer's bug stack before any bytes are written.
          SerializationUtil.ResetErrorState();
          c = SerializationUtil.DefaultFormatter.Context.Context as SerializationContext;
          if (c != null)
          {
            c.CurrentBugStack = this.bugStack;
          }

          // FileMode.Create creates a new file at the original name; the previous content is
          // already safe in the backup.
          o = new FileStream(name, FileMode.Create);
          bool result = Write(doc, o, showProgress);
          o.Close();

          // On a false result, the partial file is removed and the backup, if any, is moved back,
          // so the disk ends up as it was before the call.
          if (!result)
          {
            if (File.Exists(name))
            {
              File.Delete(name);
            } // endif

            if ((backup != null) && File.Exists(backup))
            {
              File.Move(backup, name);
            } // endif
          }
          else
          {
            // The document now refers to the name actually written, and the backup is no longer
            // needed.
            doc.DocumentFileName = name;
            if ((backup != null) && File.Exists(backup))
            {
              File.Delete(backup);
            } // endif
          } // endif
          return result;
        }
        catch (Exception ex)
        {
          // Exceptions, for example from FileStream or File.Move, are logged and remembered. The
          // stream is closed so the partial file can be deleted, and the backup is restored, as on
          // a false result.
          Logging.Log(this, ex);
          SerializationUtil.RememberException(ex);
          if (o != null)
          {
            o.Close();
          }
          if (File.Exists(name))
          {
            File.Delete(name);
          }
          if ((backup != null) && File.Exists(backup))
          {
            File.Move(backup, name);
          }
          return false;
        } // endtry
      } // endif
    } // endmethod Write


    /// <undocumented />
    public virtual bool Write(Document doc, Stream outStream)
    {
      return Write(doc, outStream, true);
    } // endmethod Write


    /// <undocumented />
    public virtual bool Write(Document doc, Stream outStream, bool showProgress)
    {
      // Each stream write starts with an empty bug stack, so BugStack reports only this run.
      this.bugStack.Reset();
      CyProgressDialog progress = null;
      if (showProgress)
      {
        cancelled = false;
        progress = new CyProgressDialog();
        progress.Text = ResourceHelper.GetString("strDocWriteProgressTitle");
        progress.OverallText = ResourceHelper.GetString("strDocWriteProgressInitializing");
        progress.ShowBothBars = false;
        progress.CancelClicked += new EventHandler(this.OnCancelClicked);
        progress.Show(Application.MDIWindow);
      } // endif

      // Captures the shared serialization context; the finally block restores it whatever happens,
      // undoing the loader, writer, version and cache settings made below.
      SerializationContextBackup backup = SerializationContext.BackupContext();
      try
      {
        bool result = false;
        using (BrivelinFile c = new BrivelinFile())
        {
          // Progress total for the object stage: 1 for the document, plus, for each foil, 1 for
          // the foil, 1 per child and 1 per saved chunk. Example: one foil with 3 objects and 2
          // saved chunks gives 1 + 1 + 3 + 2 = 7. Top-level objects that are not foils are not
          // counted.
          int objs = 1;
          foreach (IBaseObject obj in doc.DocumentGroup.BaseObjectList)
          {
            BaseObject bo = (BaseObject) obj;
            if (bo is BFoil)
            {
              objs++;
              objs += ((BFoil) bo).BaseObjectList.Count;
              if (((BFoil) bo).BaseObjectsFileChunks != null)
              {
                objs += ((BFoil) bo).BaseObjectsFileChunks.Count;
              }
            } // endif
          } // endforeach

          if (showProgress)
          {
            ProgressDialogSetOverall(progress, objs, 0);
            ProgressDialogStep(progress, "strDocWriteProgressChunk");
          } // endif

          // The header version must be set before the context copies it.
          c.Header.Signature = Signature;
          c.Header.VersionHigh = VersionHigh;
          c.Header.VersionLow = VersionLow;

          // Tells serializers that a write, not a load, is running and which file version they are
          // writing. The image cache is emptied so it collects only images met during this write.
          SerializationContext context = SerializationUtil.DefaultFormatter.Context.Context as SerializationContext;
          if (context != null)
          {
            context.CurrentLoader = null;
            context.CurrentWriter = this;
            context.CurrentBugStack = this.bugStack;
            context.FileVersionHigh = c.Header.VersionHigh;
            context.FileVersionLow = c.Header.VersionLow;
            context.CachedImages.Clear();
          } // endif

          // The document chunk always comes first. Its failure (a null return) becomes an
          // exception that ends the whole write through the general catch.
          FileChunk k = CreateDocumentChunk(doc);
          if (k == null)
          {
            throw new BaseNullReferenceException("Creating the document chunk failed.");
          } // endif
          c.Chunks.Add(k);
          if (showProgress)
          {
            ProgressDialogStep(progress, "strDocWriteProgressChunk");
          } // endif

          MaterialList materials = new MaterialList();
          TextureList textures = new TextureList();
          DictionaryEntryList strings = new DictionaryEntryList();
          // Only foils in the document group are written; other top-level objects produce no chunk
          // here.
          foreach(IBaseObject bio in doc.DocumentGroup.BaseObjectList)
          {
            BaseObject bo = (BaseObject) bio;
            BFoil foil = bo as BFoil;
            if (foil != null)
            {
              BView view = foil as BView;
              // View foils that report themselves invalid are left out of the file with a warning.
              if ((view != null) && !view.IsValid)
              {
                Logging.Log(this, "Write", "Skipping invalid view foil!", LoggingType.Warning);
                continue;
              } // endif

              // Unlike group and object chunks, a foil chunk that cannot be built aborts the
              // write.
              k = CreateBFoilChunk(foil);
              if (k == null)
              {
                throw new BaseNullReferenceException("Creating a foil chunk failed.");
              } // endif
              c.Chunks.Add(k);
              if (showProgress)
              {
                ProgressDialogStep(progress, "strDocWriteProgressChunk");
              } // endif

              foreach (IBaseObject foilchild in foil.BaseObjectList)
              {
                BaseObject foilBo = (BaseObject) foilchild;
                // Nested foils are not supported. The exception lands in the general catch, so the
                // write returns false and the file-name overload restores the backup.
                if (foilBo is BFoil)
                {
                  throw new BaseNotSupportedException("Foil in Foil is not supported!");
                }
                else if (foilBo is BGroup)
                {
                  // Groups that fail to serialize are skipped silently, apart from what the
                  // builder pushed onto the bug stack. Materials are not collected from groups.
                  k = CreateBGroupChunk(foilBo as BGroup);
                  if (k != null)
                  {
                    c.Chunks.Add(k);
                    if (showProgress)
                    {
                      ProgressDialogStep(progress, "strDocWriteProgressChunk");
                    } // endif
                  } // endif
                }
                else
                {
                  // Materials and textures are gathered only from objects whose chunk was built,
                  // so a failed object contributes no material chunks.
                  k = CreateBaseObjectChunk(foilBo);
                  if (k != null)
                  {
                    c.Chunks.Add(k);
                    if (showProgress)
                    {
                      ProgressDialogStep(progress, "strDocWriteProgressChunk");
                    } // endif
                    GetMaterialReferences(foilBo, materials, textures, strings);
                  } // endif
                } // endif
              } // endforeach

              // Chunks the foil kept as raw data are copied through unchanged as clones, so the
              // foil's own list is not handed to the file.
              if (foil.BaseObjectsFileChunks != null)
              {
                foreach (FileChunk prChunk in foil.BaseObjectsFileChunks)
                {
                  if (prChunk != null)
                  {
                    c.Chunks.Add((FileChunk) prChunk.Clone());
                    if (showProgress)
                    {
                      ProgressDialogStep(progress, "strDocWriteProgressChunk");
                    } // endif
                  } // endif
                } // endforeach
              } // endif
            } // endif
          } // endforeach

          // Each later stage restarts the progress bar with its own total.
          if (showProgress)
          {
            ProgressDialogSetOverall(progress, materials.Count, 0);
          } // endif
          for (int m = 0; m < materials.Count; m++)
          {
            if (showProgress)
            {
              ProgressDialogStep(progress, "strDocWriteProgressMaterial");
            } // endif
            // Materials are written in first-seen order; a material whose chunk comes back null is
            // simply left out.
            k = CygFile.CreateMaterialChunk(materials[m]);
            if (k != null)
            {
              c.Chunks.Add(k);
            } // endif
          } // endfor

          if (showProgress)
          {
            ProgressDialogSetOverall(progress, textures.Count, 0);
          } // endif
          for (int t = 0; t < textures.Count; t++)
          {
            if (showProgress)
            {
              ProgressDialogStep(progress, "strDocWriteProgressTextures");
            } // endif
            // The IncludeTextures option decides whether texture data is embedded or only linked.
            k = CygFile.CreateTextureChunk(textures[t], (FileEmbeddingType) WriterOptions["IncludeTextures"]);
            if (k != null)
            {
              c.Chunks.Add(k);
            } // endif
          } // endfor

          // The collected name entries are split into one list per locale, and each list becomes
          // its own string chunk.
          DictionaryEntryList[] stringSets = Dictionary.SplitListByLocale(strings);
          if (stringSets != null)
          {
            for (int i = 0; i < stringSets.Length; i++)
            {
              DictionaryEntryList list = stringSets[i];
              // The first entry's LCID labels the whole chunk, relying on each split list being
              // non-empty and holding a single locale.
              k = BrivelinFile.CreateStringChunk(list[0].EntryCultureLCID, list);
              if (k != null)
              {
                c.Chunks.Add(k);
              } // endif
            } // endfor
          } // endif

          // Preview problems never fail the write; they are logged and pushed onto the bug stack
          // in the inner catch.
          if ((bool) WriterOptions["WithPreview"])
          {
            try
            {
              if (showProgress)
              {
                ProgressDialogStep(progress, "strDocWriteProgressPreview");
              } // endif
              // The active view gives the preview only when it shows this document.
              IView active = Application.ActiveView;
              IViewMap map = ((active != null) && (active.Document == doc)) ? active.ViewMap : null;
              Bitmap preview = (map != null) ? map.GetImage((int) WriterOptions["PreviewWidth"], (int) WriterOptions["PreviewHeight"]) as Bitmap : null;
              // The document manager's preview image stays its own; only images made here are disposed.
              bool ownPreview = true;
              // Fallback order: the active view's image, then the document manager's stored
              // preview image, then the image of the first view with a 2D view map.
              if (preview == null)
              {
                DocumentManager dm = Application.DocManager as DocumentManager;
                if ((dm != null) && (dm.previewInfo != null))
                {
                  preview = dm.previewInfo.Image as Bitmap;
                  // ownPreview becomes false only when the manager's image is actually used. If
                  // that cast yields null, an image taken from a view later on is still disposed
                  // here.
                  ownPreview = (preview == null);
                } // endif
                if (preview == null)
                {
                  foreach (IView view in doc.Views)
                  {
                    if (view.ViewMap is ViewMap2D)
                    {
                      preview = view.ViewMap.GetImage((int) WriterOptions["PreviewWidth"], (int) WriterOptions["PreviewHeight"]) as Bitmap;
                      break;
                    } // endif
                  } // endforeach
                } // endif
              } // endif
              if (preview != null)
              {
                // The preview chunk carries the document name alongside the image.
                k = BrivelinFile.CreatePreviewChunk(preview, doc.DocumentName);
                if (k != null)
                {
                  c.Chunks.Add(k);
                } // endif
                if (ownPreview)
                {
                  preview.Dispose();
                } // endif
              } // endif
            }
            catch (Exception ex)
            {
              Logging.Log(this, "Write", ex, LoggingType.Error);
              this.bugStack.Exceptions.Push(ex);
            } // endtry
          } // endif

          // Images the serializers put into the context cache since it was cleared are stored
          // once, in a single chunk.
          if ((context != null) && (context.CachedImages.Count > 0))
          {
            if (showProgress)
            {
              // Maximum and value are both set to the image count, so the following step, clamped
              // at the maximum, shows a full bar.
              ProgressDialogSetOverall(progress, context.CachedImages.Count, context.CachedImages.Count);
              ProgressDialogStep(progress, "strDocWriteProgressImages");
            } // endif

            k = ImageCache.CreateImageCacheChunk(context.CachedImages);
            if (k != null)
            {
              // Inserted at position 0, so the image cache precedes the document chunk and every
              // other chunk in the file.
              c.Chunks.Insert(0, k);
            } // endif
          } // endif

          if (showProgress)
          {
            ProgressDialogSetOverall(progress, 1, 0);
            ProgressDialogStep(progress, "strDocWriteProgressStream");
          } // endif
          // All chunks stay in memory until this point; only this call writes to the caller's
          // stream, and its result is the method's result.
          result = c.Write(outStream);
        } // endusing

        return result;
      }
      catch (StopException ex)
      {
        // A user cancel is logged at debug level and marked as aborted, but no exception is
        // recorded.
        Logging.Log(this, "Write", ex, LoggingType.Debug);
        this.bugStack.ProcessAborted = true;
        return false;
      }
      catch (Exception ex)
      {
        // Any other failure is recorded on the bug stack, the run is marked aborted, and false is
        // returned instead of throwing.
        Logging.Log(this, "Write", ex, LoggingType.Error);
        this.bugStack.Exceptions.Push(ex);
        this.bugStack.ProcessAborted = true;
        return false;
      }
      finally
      {
        // Closes the dialog opened at the start and puts the shared serialization context back to
        // its captured state.
        if (showProgress)
        {
          progress.Close();
        } // endif
        if (backup != null)
        {
          backup.Restore();
        } // endif
      } // endtry
    } // endmethod Write


    /// <summary>
    /// Called after every progress update, so cancelling takes effect only at those points and only
    /// when a dialog is shown.
    /// </summary>
    internal void CheckCancel()
    {
      if (this.cancelled)
      {
        throw new StopException();
      } // endif
    } // endmethod CheckCancel


    private void OnCancelClicked(object sender, EventArgs e)
    {
      this.cancelled = true;
    } // endmethod OnCancelClicked


    /// <summary>
    /// Chunk layout: an Int32 byte count followed by that many bytes of formatter output for the
    /// whole document.
    /// </summary>
    private FileChunk CreateDocumentChunk(Document doc)
    {
      if (doc == null)
      {
        throw new BaseArgumentNullException("doc");
      } // endif
      FileChunk chunk = null;
      try
      {
        chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_DOC);
        BinaryWriter bw = chunk.OpenWrite();
        MemoryStream ms = new MemoryStream();
        SerializationUtil.DefaultFormatter.Serialize(ms, doc);
        bw.Write((int) ms.Length);
        // GetBuffer can be longer than the data, so only Length bytes are copied.
        bw.Write(ms.GetBuffer(), 0, (int) ms.Length);
        ms.Close();
        chunk.Close();
        return chunk;
      }
      catch (Exception ex)
      {
        Logging.Log(this, "CreateDocumentChunk", ex, LoggingType.Error);
        this.bugStack.Exceptions.Push(ex);
        if (chunk != null)
        {
          chunk.Close();
          chunk.Dispose();
        } // endif
        return null;
      } // endtry
    } // endmethod CreateDocumentChunk


    /// <summary>
    /// Same layout as the document chunk, but for a single foil, under the foil chunk ID.
    /// </summary>
    private FileChunk CreateBFoilChunk(BFoil foil)
    {
      if (foil == null)
      {
        throw new BaseArgumentNullException("foil");
      } // endif

      FileChunk chunk = null;
      try
      {
        // if we have a "saved copy" of the foil chunk, we will use that one instead of re-serializing the foil!
        BFoilUnknown tempFoil = foil as BFoilUnknown;
        // Foils held as raw data are written back from their saved chunk as a clone, without
        // running the formatter.
        if ((tempFoil != null) && (tempFoil.FoilChunk != null))
        {
          return (FileChunk) tempFoil.FoilChunk.Clone();
        } // endif

        chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_BFOIL);
        BinaryWriter bw = chunk.OpenWrite();
        MemoryStream ms = new MemoryStream();
        SerializationUtil.DefaultFormatter.Serialize(ms, foil);
        bw.Write((int) ms.Length);
        bw.Write(ms.GetBuffer(), 0, (int) ms.Length);
        ms.Close();
        chunk.Close();
        return chunk;
      }
      catch (Exception ex)
      {
        Logging.Log(this, "CreateBFoilChunk", ex, LoggingType.Error);
        this.bugStack.Exceptions.Push(ex);
        if (chunk != null)
        {
          chunk.Close();
          chunk.Dispose();
        } // endif
        return null;
      } // endtry
    } // endmethod CreateBFoilChunk


    /// <summary>
    /// Same layout as the document chunk, under the group chunk ID. A null return makes the caller
    /// skip the group instead of aborting.
    /// </summary>
    private FileChunk CreateBGroupChunk(BGroup group)
    {
      if (group == null)
      {
        throw new BaseArgumentNullException("group");
      } // endif

      FileChunk chunk = null;
      try
      {
        chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_BGROUP);
        BinaryWriter bw = chunk.OpenWrite();
        MemoryStream ms = new MemoryStream();
        SerializationUtil.DefaultFormatter.Serialize(ms, group);
        bw.Write((int) ms.Length);
        bw.Write(ms.GetBuffer(), 0, (int) ms.Length);
        ms.Close();
        chunk.Close();
        return chunk;
      }
      catch (Exception ex)
      {
        Logging.Log(this, "CreateBGroupChunk", ex, LoggingType.Error);
        this.bugStack.Exceptions.Push(ex);
        if (chunk != null)
        {
          chunk.Close();
          chunk.Dispose();
        } // endif
        return null;
      } // endtry
    } // endmethod CreateBGroupChunk


    /// <summary>
    /// Layout: the object's assembly-qualified type name as a length-prefixed string, then an Int32
    /// byte count and the formatter bytes.
    /// </summary>
    private FileChunk CreateBaseObjectChunk(BaseObject baseObject)
    {
      FileChunk chunk = null;
      try
      {
        chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_BASEOBJECT);
        BinaryWriter bw = chunk.OpenWrite();
        bw.Write(baseObject.GetType().AssemblyQualifiedName);
        MemoryStream ms = new MemoryStream();
        SerializationUtil.DefaultFormatter.Serialize(ms, baseObject);
        bw.Write((int) ms.Length);
        bw.Write(ms.GetBuffer(), 0, (int) ms.Length);
        ms.Close();
        chunk.Close();
        return chunk;
      }
      catch (Exception ex)
      {
        Logging.Log(this, "CreateBaseObjectChunk(-> " + ((baseObject != null) ? baseObject.GetType().FullName : "null") + ")", ex, LoggingType.Error);
        this.bugStack.Exceptions.Push(ex);
        if (chunk != null)
        {
          chunk.Close();
          chunk.Dispose();
        } // endif
        return null;
      } // endtry
    } // endmethod CreateBaseObjectChunk


    /// <summary>
    /// Collects, without duplicates, the materials of construction elements together with their
    /// base and normal-map textures and the dictionary entries for each material's name. Other
    /// object types add nothing.
    /// </summary>
    private static void GetMaterialReferences(BaseObject baseObject, MaterialList materials, TextureList textures, DictionaryEntryList strings)
    {
      BConstructionalElement foilChild = baseObject as BConstructionalElement;
      if (foilChild != null)
      {
        ITexture tex;
        foreach (IMaterial mat in foilChild.VisualizationMaterials)
        {
          // Duplicates are checked with IndexOf, so a material shared by many objects is listed
          // and its textures and strings are added only on first sight.
          if (materials.IndexOf(mat) < 0)
          {
            materials.Add(mat);
            strings.AddRange(Dictionary.GetEntries(mat.NameGUID));
            tex = mat.BaseTexture;
            if ((tex != null) && (textures.IndexOf(tex) < 0))
            {
              textures.Add(tex);
            } // endif
            tex = mat.NormalMap;
            if ((tex != null) && (textures.IndexOf(tex) < 0))
            {
              textures.Add(tex);
            } // endif
          } // endif
        } // endforeach
      } // endif
    } // endmethod GetMaterialReferences


    /// <summary>
    /// Each property change is followed by a cancel check, so a cancel clicked while the dialog
    /// updates stops the write at once.
    /// </summary>
    private void ProgressDialogSetOverall(CyProgressDialog progressDialog, int newMaximum, int newValue)
    {
      progressDialog.OverallMaximum = newMaximum;
      CheckCancel();
      progressDialog.OverallValue = newValue;
      CheckCancel();
    } // endmethod ProgressDialogSetOverall


    private void ProgressDialogStep(CyProgressDialog progressDialog, string resourceKey)
    {
      // Advances by one but never past the maximum: with a maximum of 7 and a value of 7, the
      // value stays 7.
      progressDialog.OverallValue = CyMath.Util.Min(progressDialog.OverallValue + 1, progressDialog.OverallMaximum);
      CheckCancel();
      // Shows the localized stage text with a counter, for example "... (3/7)".
      progressDialog.OverallText = ResourceHelper.GetString(resourceKey) + " (" + progressDialog.OverallValue + "/" + progressDialog.OverallMaximum + ")";
      CheckCancel();
    } // endmethod ProgressDialogStep
    #endregion

  } // endclass DocumentWriter
} // endnamespace Brivelin.CyCore.Serialization
