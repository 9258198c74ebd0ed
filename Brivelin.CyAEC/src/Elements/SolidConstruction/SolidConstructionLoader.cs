using System;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore;

using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>
	/// Reads and writes solid construction files: a chunked file with the construction's
	/// properties in a base properties chunk. The loader is registered for the files of no
	/// standard type (so that a file dropped on a view finds the solid construction tool) and
	/// under AECManager.CustomSolidConstructionFileTypeID.
	/// </summary>
	public class SolidConstructionLoader : ISolidConstructionLoader
	{
		/// <summary>The extension of solid construction files.</summary>
		public const string FileExtension = ".csg";

		private readonly FileTypeDescriptionList supportedFileTypes;

		public SolidConstructionLoader()
		{
			supportedFileTypes = new FileTypeDescriptionList(1);
			supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strSolidConstructionFileDescription"), FileExtension));
		}

		public string Name
		{
			get { return "Solid Construction Loader"; }
		}

		public FileTypeDescriptionList SupportedFileTypes
		{
			get { return supportedFileTypes; }
		}

		public object Load(string fileName)
		{
			using (ChunkedFile file = new ChunkedFile())
			{
				if (!file.Read(fileName))
					return null;
				FileChunk chunk = file.LocateChunk(BrivelinChunkIDs.CYG_CHUNK_ID_BASEPROPS);
				if (chunk == null)
					return null;
				return BaseProperties.ReadBasePropertiesChunk(chunk) as SolidConstructionProperties;
			}
		}

		/// <summary>
		/// Writes the properties to a solid construction file.
		/// </summary>
		public static bool Write(SolidConstructionProperties props, string fileName)
		{
			if (props == null)
				throw new BaseArgumentNullException("props");
			FileChunk chunk = props.CreateFileChunk();
			if (chunk == null)
				return false;
			using (ChunkedFile file = new ChunkedFile())
			{
				file.Chunks.Add(chunk);
				return file.Write(fileName);
			}
		}
	}
}
