/*
 * Writes an IMaterial to a ".mat" chunked file. The path overload creates the file and delegates
 * to the stream overload, deleting the file whenever writing does not succeed. The stream overload
 * builds a file with the material head signature and version 1.0, then adds a material chunk, up
 * to two texture chunks, an optional preview chunk, and one string chunk for each locale of the
 * material's localized names. It writes the file only once all chunks exist. Embedding mode and
 * preview settings are read from fields at write time, so they must be set before Write is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Globalization;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using System.Collections.Specialized;
using System.Drawing;

namespace Brivelin.CyVisu.Files
{
	public class BaseMaterialWriter : Writer, IMaterialWriter
	{
		#region Fields
		private string _materialName = "";
		/// <summary>
		/// Passed to CreateTextureChunk for every texture chunk written.
		/// </summary>
		private FileEmbeddingType _incTex = FileEmbeddingType.CompleteFile;
		private int _previewWidth = 64;
		private int _previewHeight = 64;
		private bool _withPreview = true;
		#endregion

		public BaseMaterialWriter()
			: base(1)
		{
			SupportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strMatFileDescription"), ".mat"));
		}

		#region Properties
		public string MaterialName
		{
			get { return _materialName; }
			set { _materialName = value; }
		}

		/// <summary>
		/// Specifies how to include texture files.
		/// </summary>
		public FileEmbeddingType IncludeTextures
		{
			get { return _incTex; }
			set { _incTex = value; }
		}

		/// <summary>
		/// Gets/Sets the width of the preview image.
		/// Only valid for writing. Default is 64.
		/// </summary>
		public int PreviewWidth
		{
			get { return _previewWidth; }
			set { _previewWidth = value; }
		}

		/// <summary>
		/// Gets/Sets the height of the preview image.
		/// Only valid for writing. Default is 64.
		/// </summary>
		public int PreviewHeight
		{
			get { return _previewHeight; }
			set { _previewHeight = value; }
		}

		/// <summary>
		/// Gets/Sets whether this writer will save a preview image into
		/// the file.
		/// Only valid for writing. Default is true.
		/// </summary>
		public bool WithPreview
		{
			get { return _withPreview; }
			set { _withPreview = value; }
		}

		public override string Name
		{
			get { return "BriveLin BaseMaterial Writer"; }
		}
		#endregion

		bool IMaterialWriter.Write(IMaterial mat, string fileName) {
			if (mat == null)
				throw (new BaseArgumentNullException("mat"));
			// Unlike a null material, which throws, a null or empty file name just returns false.
			if (fileName == null || fileName == System.String.Empty)
				return false;

			ValidateFileExtension(fileName);

			Stream outStream = null;
			try {
				{
					// FileMode.Create overwrites an existing file, and both failure paths delete
					// it, so a failed write leaves no file at that path.
					outStream = new FileStream(fileName, FileMode.Create);
					bool s = ((IMaterialWriter)this).Write(mat, outStream);
					outStream.Close();

					if (!s && System.IO.File.Exists(fileName))
						System.IO.File.Delete(fileName);

					return s;
				}
			}
			catch {
				if (outStream != null)
					outStream.Close();
				if (System.IO.File.Exists(fileName))
					System.IO.File.Delete(fileName);
				return false;
			}
		}

		bool IMaterialWriter.Write(IMaterial mat, Stream inStream) {
			try {
				using (BrivelinFile mfile = new BrivelinFile()) {
					mfile.Header.Signature = BrivelinChunkIDs.CYG_CHUNK_ID_MAT_FILEHEAD;
					mfile.Header.VersionHigh = 1;
					mfile.Header.VersionLow = 0;

					StringCollection textureNames = new StringCollection();
					textureNames.Add(mat.Name);

					FileChunk chunk = CygFile.CreateMaterialChunk(mat);
					if (chunk == null) {
						throw (new CygFileInvalidException("strCouldntCreateMaterialChunk"));
					}
					mfile.Chunks.Add(chunk);

					if (mat.HasTexture) {
						chunk = CygFile.CreateTextureChunk(mat.BaseTexture, this._incTex);
						if (chunk == null) {
							throw (new CygFileInvalidException("strCouldntCreateTextureChunk"));
						}
						mfile.Chunks.Add(chunk);
					}
					// A normal map that is the same object as the base texture is not written
					// twice, so the file holds at most the two texture chunks the loader reads.
					if (mat.HasNormalMap && mat.NormalMap != mat.BaseTexture) {
						chunk = CygFile.CreateTextureChunk(mat.NormalMap, this._incTex);
						if (chunk == null) {
							throw (new CygFileInvalidException("strCouldntCreateTextureChunk"));
						}
						mfile.Chunks.Add(chunk);
					}

					// Every preview failure is swallowed by the empty catch, so the material is
					// still written, just without a preview chunk.
					if (this._withPreview) {
						Bitmap bmp = null;
						try {
							bmp = SceneManager.CreatePreviewForMaterial(
								mat, this._previewWidth, this._previewHeight);
							if (bmp == null) {
								throw (new CygFileInvalidException("strCouldntCreatePreviewImage"));
							}

							Dictionary<int, string> prevNames = null;

							DictionaryEntryList entryList;
							entryList = Brivelin.PrilaZo.Globalization.Dictionary.GetEntries(mat.NameGUID);
							// Localized names become per-LCID preview names; with none, the
							// preview is labelled with mat.Name. Two entries sharing an LCID make
							// Add throw, which the empty catch turns into a file without a
							// preview.
							if (entryList.Count > 0)
							{
								prevNames = new Dictionary<int, string>(entryList.Count);
								foreach (DictionaryEntry en in entryList)
								{
									prevNames.Add(en.EntryCultureLCID, en.EntryValue);
								}
							}

							if (prevNames != null) {
								chunk = BrivelinFile.CreatePreviewChunk(bmp, prevNames);
							} else {
								chunk = BrivelinFile.CreatePreviewChunk(bmp, mat.Name);	
							}

							if (chunk == null) {
								throw (new CygFileInvalidException("strCouldntCreatePreviewChunk"));
							}

							mfile.Chunks.Add(chunk);
						}
						catch {
						}
						finally {
							// The bitmap is disposed once the chunk has been made from it, or
							// when that fails.
							if (bmp != null)
								bmp.Dispose();
						}
					}

					DictionaryEntryList collectedList = Brivelin.PrilaZo.Globalization.Dictionary.GetEntries(mat.NameGUID);
					// Names are grouped by locale, and each group becomes one string chunk tagged
					// with the LCID of its first entry.
					DictionaryEntryList[] localeSplit = Brivelin.PrilaZo.Globalization.Dictionary.SplitListByLocale(collectedList);

					foreach (DictionaryEntryList p in localeSplit)
					{
						chunk = BrivelinFile.CreateStringChunk(p[0].EntryCultureLCID, p);

						if (chunk == null)
						{
							// Unlike the preview, a failed string chunk fails the whole write.
							throw(new CygFileInvalidException("strCouldntCreateStringChunk"));
						}
						mfile.Chunks.Add(chunk);
					}

					// Any exception before or during this write returns false, and the path
					// overload then deletes the partial file.
					mfile.Write(inStream);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
