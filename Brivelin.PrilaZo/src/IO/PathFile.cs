using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Brivelin.PrilaZo.Win32;
using NineRays.Obfuscator;


namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Hidden preview file that stores one name per culture LCID plus a picture. Write replaces
	/// every chunk with a single preview chunk.
	/// </summary>
	public class PathFile : BrivelinFile
	{
		public PathFile()
			:
			this(string.Empty,(Image)null)
		{
		}

		public PathFile(string name, Image image)
		{
			this.name=name;
			this.image=image;
			// The name is stored under the current UI culture's LCID, so a later Write always has
			// at least this one entry.
			this.names.Add(System.Windows.Forms.Application.CurrentCulture.LCID, name);
		}

		/// <summary>
		/// Set name and image by path file
		/// </summary>
		/// <param name="dirFile">dir file we collecting info from</param>
		public PathFile(string dirFile)
		{
			PreviewInfo info = DirFile.CreatePreviewInfo(dirFile);
			this.name = info.Name;
			// The image is cloned before info is disposed, because disposing info may free the
			// image it holds.
			this.image = (Image)info.Image.Clone();
			info.Dispose();
			// This runs after info is read, so the key is the culture current at construction
			// time.
			this.names.Add(System.Windows.Forms.Application.CurrentCulture.LCID, this.name);
		}

		protected override void Dispose(bool disposing) 
		{
			try 
			{
				if(!disposed)
				{
					if(disposing && image!=null)
					{  // free other state (managed objects).
						image.Dispose();
					}

					disposed=true;
				}
			}
			finally 
			{
				base.Dispose(disposing);
			}
		}

		public string Name
		{
			get { return name; }
			set
			{
				name = value;
				// Only an existing entry for the current LCID is updated. If the culture changed
				// after construction, the new name is kept in the field but never reaches names,
				// so Write does not save it.
				if(names.ContainsKey(System.Windows.Forms.Application.CurrentCulture.LCID))
				{
					names[System.Windows.Forms.Application.CurrentCulture.LCID] = name;
				}
			}
		}
		public Image Image
		{
			get { return image; }
			set
			{
				// Setting an image disposes the previous one. Callers must not keep using an image
				// they have handed over here.
				if(this.image!=null)
				{
					this.image.Dispose();
				}
				this.image=value;
			}
		}

		/// <summary>
		/// Read from a file
		/// </summary>
		/// <param name="fileName">file name</param>
		/// <returns>true(success), false(fail)</returns>
		public override bool Read(string fileName)
		{
			bool read = base.Read(fileName);
			if(read)
			{
				foreach(FileChunk chunk in this.Chunks)
				{
					if(chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PREVIEW)
					{
						// Names from an earlier Read are dropped first so that cultures from
						// different files are not mixed. If there are several preview chunks, the
						// last one wins.
						this.names.Clear();
						this.Image = BrivelinFile.DecodePreviewChunk(chunk, this.names,
							out this.name);
					}
				}
			}
			return read;
		}

		/// <summary>
		/// Write the contents to a dirfile
		/// </summary>
		/// <param name="fileName">The file to save to</param>
		/// <returns>true(success), false(fail)</returns>
		public override bool Write(string fileName)
		{
			//remove all items in chunks array, and fill with just a PreviewInfo chunk
			for(int i=0;i<this.Chunks.Count;i++)
			{
				FileChunk chunk = this.Chunks[i];
				// The slot is nulled before the chunk is disposed, so the list never holds a
				// disposed chunk.
				this.Chunks[i] = null;
				chunk.Dispose();
			}
			this.Chunks.Clear();

			//fill the header object
			this.Header.Signature = BrivelinChunkIDs.CYG_CHUNK_ID_PATH_FILEHEAD;
			this.Header.VersionHigh = 0;
			this.Header.VersionLow = 1;

			//fill the chunks with the data
			FileChunk previewChunk =
				BrivelinFile.CreatePreviewChunk(this.image as Bitmap, this.names);
			// On this path the chunks are already cleared and the header is changed, but the file
			// on disk is untouched.
			if(previewChunk==null)
			{
				return false;
			}
			this.Chunks.Add(previewChunk);

			//write to the file
			if(base.Write(fileName))
			{
				// The hidden attribute is set only after a successful write. It replaces any other
				// attributes the file had.
				System.IO.File.SetAttributes(fileName, FileAttributes.Hidden);
				return true;
			}else
			{
				return false;
			}
		}

		/// <summary>
		/// set up a PreviewInfo class based on a PathFile file
		/// </summary>
		/// <param name="pathFile">the path of the PathFile to trieve data from</param>
		/// <returns>a PreviewInfo object with what was set in the PathFile with the filename set</returns>
		public static PreviewInfo CreatePreviewInfo(String pathFile)
		{
			PreviewInfo info = BrivelinFile.CreatePreviewInfo(pathFile, CyFileType.Any);
			if(info != null)
			{
				// A stored name equal to the full file name (for example "a.dir") becomes the name
				// without its extension ("a").
				if(string.Equals(info.Name, Path.GetFileName(pathFile)))
				{
					info.Name = Path.GetFileNameWithoutExtension(pathFile);
				}
				// The description is always blanked for path files.
				info.Description = "";
			}
			return info;
		}

		#region Private data
		private string name;
		private Image image;
		private bool disposed;
		private readonly Dictionary<int, string> names = new Dictionary<int, string>();
		#endregion
	}//PathFile class
}//namespace
