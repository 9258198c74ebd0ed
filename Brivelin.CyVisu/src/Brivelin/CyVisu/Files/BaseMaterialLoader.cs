/*
 * Reads ".mat" material files into IMaterial objects, either from a local path or from a network
 * path that is first downloaded into memory. The path overload opens a stream and passes it to the
 * stream overload, which parses the chunked file. It decodes the first material chunk, up to two
 * texture chunks and every string chunk, then links textures to the material by the GUIDs the
 * material chunk names. It also registers each localized name whose GUID matches the material's
 * string GUID. Failures while loading produce null instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Globalization;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Files
{
	public class BaseMaterialLoader : IMaterialLoader
	{
		private FileTypeDescriptionList _supportedFileTypes;

		public BaseMaterialLoader() {
			_supportedFileTypes = new FileTypeDescriptionList(1);
			_supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strMatFileDescription"), ".mat"));
		}

		#region ILoader Members

		string ILoader.Name {
			get { return "BriveLin BaseMaterial Loader"; }
		}

		FileTypeDescriptionList ILoader.SupportedFileTypes {
			get { return _supportedFileTypes; }
		}

		#endregion

		#region IBrivelinLoader Members

		public FourCC Signature {
			get { return BrivelinChunkIDs.CYG_CHUNK_ID_MAT_FILEHEAD; }
		}

		public int VersionHigh {
			get { return 1; }
		}

		public int VersionLow {
			get { return 0; }
		}

		#endregion



		#region ILoaderPreviewProvider Members

		public PreviewInfo CreatePreviewInfo(string file) {
			return BrivelinFile.CreatePreviewInfo(file, CyFileType.BaseMaterial);
		}

		#endregion

		#region IMaterialLoader Members

		IMaterial IMaterialLoader.Load(string fileName) {
			Stream inStream = null;
			try {
				if (PathListItem.IsNetworkPath(fileName)) {
					WebRequest req = WebRequest.Create(fileName);
					req.Timeout = 2000;
					using (WebResponse resp = req.GetResponse()) {
						// The whole response is copied into a MemoryStream so the stream overload
						// gets a seekable stream whose position it can read and restore.
						inStream = new MemoryStream();
						using (Stream respStream = resp.GetResponseStream()) {
							byte[] _buffer = new byte[4096];
							int readBytes = 0;
							do {
								readBytes = respStream.Read(_buffer, 0, 4096);
								inStream.Write(_buffer, 0, readBytes);
							} while (readBytes > 0);
						}
					}
					// Copying left the position at the end, so the stream is rewound before
					// parsing.
					inStream.Seek(0, SeekOrigin.Begin);
				}
				else {
					// A missing local file returns null without raising or opening anything.
					if (File.Exists(fileName) == false) return null;

					inStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				}

				IMaterial retVal = ((IMaterialLoader)this).Load(inStream);
				// The stream is closed here only on success; the catch below closes it on failure.
				inStream.Close();

				return retVal;
			}
			catch {
				if (inStream != null)
					inStream.Close();
				return null;
			}
		}

		IMaterial IMaterialLoader.Load(Stream inStream) {
			IMaterial retVal = null;
			// The start position is kept so a failed parse leaves the caller's stream where it
			// was.
			long iniPos = inStream.Position;
			try {
				using (BrivelinFile mfile = new BrivelinFile()) {
					if (mfile.Read(inStream) == false) {
						throw (new CygFileInvalidException("strInvalidCygnicTypeFileFormat"));
					}

					Guid materialNameGUID = Guid.Empty;
					Guid texNameGUID = Guid.Empty;
					Guid normTexGUID = Guid.Empty;
					Guid strChunkGUID = Guid.Empty;

					ITexture[] readTex = new ITexture[2];
					Guid[] readTexGUIDs = new Guid[2];
					int readTextexes = 0;
					DictionaryEntryList readEntryList = null;

					foreach (FileChunk chunk in mfile.Chunks) {

						// Only the first material chunk is decoded; later material chunks match no
						// branch and are skipped.
						if (retVal == null && chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_MATERIAL) {
							bool success = false;
							retVal = CygFile.DecodeMaterialChunk(chunk, out strChunkGUID, out texNameGUID, out normTexGUID, out materialNameGUID, false, out success);
							if (retVal == null) {
								throw (new CygFileInvalidException("strInvalidCygnicMatFileFormat"));
							}
						}
						else if ((readTextexes < 2) && (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_TEXTURE))
						{
							Guid tmpGUID;

							// At most two texture chunks are kept, one slot each for base texture
							// and normal map; a third and later are ignored.
							ITexture tmp = CygFile.DecodeTextureChunk(chunk, out tmpGUID, true);
							if (tmp == null) {
								throw(new CygFileInvalidException("strInvalidCygnicMatFileFormat"));
							}
							readTex[readTextexes] = tmp;
							readTexGUIDs[readTextexes] = tmpGUID;
							readTextexes++;
						}
						else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_STRINGS) {
							DictionaryEntryList tmp = BrivelinFile.DecodeStringChunk(chunk);
							// Several string chunks are merged into one list.
							if (readEntryList == null)
								readEntryList = tmp;
							else
								readEntryList.AddRange(tmp);
						}
					} // end of iterating the chunks

					if (retVal == null) {
						throw (new CygFileInvalidException("strInvalidCygnicMatFileFormat"));
					}

					// The base texture is set only if its GUID equals one of the two read texture
					// GUIDs; e.g. GUIDs {A, B} and texNameGUID B selects readTex[1], while an
					// unmatched GUID leaves BaseTexture unchanged.
					if (texNameGUID != Guid.Empty) {
						if (readTexGUIDs[0] == texNameGUID)
							retVal.BaseTexture = readTex[0];
						else if (readTexGUIDs[1] == texNameGUID)
							retVal.BaseTexture = readTex[1];
					}
					if (normTexGUID != Guid.Empty) {
						if (readTexGUIDs[0] == normTexGUID)
							retVal.NormalMap = readTex[0];
						else if (readTexGUIDs[1] == normTexGUID)
							retVal.NormalMap = readTex[1];
					}
					if (readEntryList != null) {
						foreach (DictionaryEntry en in readEntryList) {
							// Only entries tagged with the material chunk's string GUID are added,
							// re-keyed under the material's NameGUID with their own culture LCID.
							if (en.EntryGuid == strChunkGUID) {
								Brivelin.PrilaZo.Globalization.Dictionary.AddEntry(retVal.NameGUID, en.EntryValue, en.EntryCultureLCID);
							}
						}
					}
				}
			}
			catch {
				// A material that was already decoded has its ReferenceCount lowered before null
				// is returned.
				if (retVal != null)
					retVal.ReferenceCount--;

				inStream.Position = iniPos;
				return null;
			}

			return retVal;
		}

		#endregion
	}
}
