using System;
using System.Drawing;
using System.IO;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Serialization;
using SerializationUtil = Brivelin.PrilaZo.Serialization.Util;

namespace Brivelin.CyCore.Serialization
{
	/// <summary>
	/// Writes a 2D symbol file (.cys), the counterpart of <see cref="SymbolLoader"/>: a chunked
	/// file with the symbol chunk (marker, length, serialized <see cref="PersistentSymbol"/>), the
	/// images the symbol uses, and a thumbnail as preview chunk.
	/// </summary>
	public class SymbolWriter : Writer
	{
		/// <summary>Marks a symbol chunk holding a PersistentSymbol (older files hold a bare V2DObjectList).</summary>
		private const uint SymbolChunkMarker = 4207868622u;

		public SymbolWriter()
		{
			SupportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strSymbolFileDescription"), ".cys"));
		}

		public override string Name
		{
			get { return "BriveLin Symbol Writer"; }
		}

		/// <summary>Writes the symbol to a file (opened for reading too: the file's CRC is read back from what was written); false if that fails.</summary>
		public bool Write(PersistentSymbol symbol, string fileName, Image thumbnail)
		{
			if (symbol == null) throw new BaseArgumentNullException("symbol");
			try
			{
				using (FileStream stream = new FileStream(ValidateFileExtension(fileName), FileMode.Create, FileAccess.ReadWrite))
				{
					return Write(symbol, stream, thumbnail, Path.GetFileNameWithoutExtension(fileName));
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return false;
			}
		}

		public bool Write(PersistentSymbol symbol, Stream outStream, Image thumbnail, string logicalName)
		{
			SymbolLoader loader = new SymbolLoader();
			SerializationContextBackup backup = SerializationContext.BackupContext();
			try
			{
				using (BrivelinFile file = new BrivelinFile())
				{
					file.Header.Signature = loader.Signature;
					file.Header.VersionHigh = loader.VersionHigh;
					file.Header.VersionLow = loader.VersionLow;

					SerializationContext context = SerializationUtil.DefaultFormatter.Context.Context as SerializationContext;
					if (context != null)
					{
						context.CurrentLoader = null;
						context.CurrentWriter = this;
						context.FileVersionHigh = file.Header.VersionHigh;
						context.FileVersionLow = file.Header.VersionLow;
						context.CachedImages.Clear();
					}

					file.Chunks.Add(CreateSymbolChunk(symbol));
					if (context != null && context.CachedImages.Count > 0)
					{
						FileChunk imageChunk = ImageCache.CreateImageCacheChunk(context.CachedImages);
						if (imageChunk != null) file.Chunks.Insert(0, imageChunk);
					}
					Bitmap preview = thumbnail as Bitmap;
					if (preview != null)
					{
						FileChunk previewChunk = BrivelinFile.CreatePreviewChunk(preview, logicalName);
						if (previewChunk != null) file.Chunks.Add(previewChunk);
					}
					return file.Write(outStream);
				}
			}
			finally
			{
				if (backup != null) backup.Restore();
			}
		}

		/// <summary>The symbol chunk as <see cref="SymbolLoader.ReadSymbolChunk"/> reads it.</summary>
		public static FileChunk CreateSymbolChunk(PersistentSymbol symbol)
		{
			FileChunk chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL);
			BinaryWriter writer = chunk.OpenWrite();
			using (MemoryStream ms = new MemoryStream())
			{
				SerializationUtil.DefaultFormatter.Serialize(ms, symbol);
				writer.Write(unchecked((int)SymbolChunkMarker));
				writer.Write((int)ms.Length);
				writer.Write(ms.GetBuffer(), 0, (int)ms.Length);
			}
			chunk.Close();
			return chunk;
		}
	}
}
