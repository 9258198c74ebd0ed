/*
 * Loads textures from image files or from network URLs through GDI+ bitmaps and creates file
 * previews. Load(string) opens the source as a seekable stream and passes it to Load(Stream).
 * Load(Stream) decodes the image, asks SceneManager for a base texture and fills it through
 * CreateFromImage. Failed loads return null instead of throwing.
 */
using System.IO;
using System.Net;
using System.Drawing;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyVisu.SceneMaterials
{
	internal class GdiTextureLoader : ITextureLoader, ILoader, ILoaderPreviewProvider
	{
		// DATA:
		// -----
		private FileTypeDescriptionList m_supportedFileTypes;

		public GdiTextureLoader()
		{
			// Creates a single file-type entry with five extension slots, which are filled below.
			m_supportedFileTypes = new FileTypeDescriptionList(1);
			m_supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString(
				"strImageFileDescription"), 5));
			m_supportedFileTypes[0].Extensions[0] = ".bmp";
			m_supportedFileTypes[0].Extensions[1] = ".jpg";
			m_supportedFileTypes[0].Extensions[2] = ".jpeg";
			m_supportedFileTypes[0].Extensions[3] = ".png";
			m_supportedFileTypes[0].Extensions[4] = ".gif";
		}
		
		// ILoader
		public virtual string Name
		{
			get
			{
				return "GDI+ Texture Loader";
			}
		}
		
		public virtual FileTypeDescriptionList SupportedFileTypes
		{
			get
			{
				return m_supportedFileTypes;
			}
		}

		public PreviewInfo CreatePreviewInfo(string file)
		{
			if(!File.Exists(file))
			{
				return null;
			}

			Bitmap thumbnail = null;

			Bitmap image = new Bitmap(file);

			if(image != null)
			{
				// The image is copied into a second bitmap and the original is disposed, so the
				// file is not held open by the preview.
				thumbnail = new Bitmap(image);
				image.Dispose();
			}

			string details = string.Empty;

			if(thumbnail != null)
			{
				// The details string gets the width, the height and the bits per pixel from the
				// image registry's format string.
				details = string.Format(
					IOManager.IORegistry[CyFileType.Image].FileDetailsFormat, 
					thumbnail.Width, thumbnail.Height,
					Image.GetPixelFormatSize(thumbnail.PixelFormat));
			}

			return new PreviewInfo(Path.GetFileName(file), details, 
				thumbnail);
		}
		
		// ITextureLoader
		public virtual ITexture Load(string fileName)
		{
			Stream stream = null;
			
			try
			{
				// A network file is fully downloaded into memory, because the Bitmap decoder needs
				// a stream it can seek in. The request times out after 2000 ms.
				if(PathListItem.IsNetworkPath(fileName))
				{
					WebRequest request;

					// Validate that file is a valid URL
					request = WebRequest.Create(fileName);
					// Set request values
					request.Timeout = 2000;

					// Query the file via HTTP or FTP request
					using(WebResponse response = request.GetResponse())
					{
						stream = new MemoryStream();
						
						// Write image to memory stream to allow seeking within it
						using(Stream networkStream = response.GetResponseStream())
						{
							// We retrieve 4096 blocks of data to write within the
							// memory stream
							byte[] buffer = new byte[4096];
							int nRead = 0;

							do 
							{
								nRead = networkStream.Read(buffer, 0, 4096);
								stream.Write(buffer, 0, nRead);
							} 
							while(nRead > 0);
						}
					}
						
					// Rewind it just to prepare it for the loading stage
					stream.Seek(0, SeekOrigin.Begin);
				}
				else if(!File.Exists(fileName))
				{
					// A local file that does not exist returns null without throwing.
					return null;
				}
				else
				{
					stream = new FileStream(fileName, 
						FileMode.Open, FileAccess.Read, FileShare.Read);
				}
			
				ITexture retval = ((ITextureLoader)this).Load(stream);

				stream.Close();

				return retval;
			}
			catch
			{
				// Any failure, whether a download, open or decode error, closes the stream and
				// returns null.
				if(stream != null)
				{
					stream.Close();
				}
				
				return null;
			}
		}
		
		/// <summary>
		/// Decodes the stream into a bitmap and copies its pixels into a new base texture. The
		/// bitmap is disposed afterwards, because the texture holds its own pixels. The caller's
		/// stream is left open, and a decode error returns null.
		/// </summary>
		public virtual ITexture Load(Stream inStream)
		{
			if(inStream == null)
			{
				throw new BaseArgumentNullException("inStream");
			}
			
			bool loadOk = true;

			ITexture tex = null;
			try
			{
				using(Bitmap newBitmap = new Bitmap(inStream))
				{
					if(loadOk)
					{
						tex = SceneManager.CreateBaseTexture();
						if(tex == null || !loadOk)
						{
							return null;
						}
						tex.CreateFromImage(newBitmap);
					}
				}
			}
			catch
			{
				loadOk = false;
			}
			
			if(!loadOk)
			{
				return null;
			}
			
			return tex;
		}
	}
}
