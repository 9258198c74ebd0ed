/*
 * Saves textures as BMP, JPEG, PNG or GIF files through GDI+. Write(string) checks the file
 * extension against the supported list, creates the file and hands the stream to Write(stream),
 * which converts the texture with CreateBitmap and saves it in the format chosen by the extension.
 * Invalid input and failures return false, except for a null texture or stream, which throws.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyVisu.SceneMaterials
{
	internal class GdiTextureWriter : ITextureWriter, IWriter
	{
		// DATA:
		// -----
		private FileTypeDescriptionList m_supportedFileTypes;
		private WriterOptions m_writerOptions;
	
		public GdiTextureWriter()
		{
			// Creates four entries, one per format; JPEG has two extensions, while each other
			// format has one.
			m_supportedFileTypes = new FileTypeDescriptionList(4);
			m_supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString(
				"strBmp"), 1));
			m_supportedFileTypes[0].Extensions[0] = ".bmp";
			m_supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString(
				"strJpeg"),2));
			m_supportedFileTypes[1].Extensions[0] = ".jpg";
			m_supportedFileTypes[1].Extensions[1] = ".jpeg";
			m_supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strPng"), 1));
			m_supportedFileTypes[2].Extensions[0] = ".png";
			m_supportedFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strGif"), 1));
			m_supportedFileTypes[3].Extensions[0] = ".gif";
		}
		
		/// <summary>
		/// Name of this texture writer.
		/// </summary>
		public virtual string Name
		{
			get
			{
				return "GDI+ Texture Writer";
			}
		}
		
		public virtual FileTypeDescriptionList SupportedFileTypes
		{
			get
			{
				return m_supportedFileTypes;
			}
		}

		// IWriter
		WriterOptions IWriter.WriterOptions
		{
			get
			{
				return m_writerOptions;
			}
		}

		public virtual bool Write(ITexture tex, string fileName)
		{
			if(tex == null)
			{
				throw new BaseArgumentNullException("tex");
			}
			
			if(fileName == null || fileName == string.Empty)
			{
				return false;
			}

			// The extension is lowercased, so ".JPG" matches the lowercase comparisons in
			// Write(stream).
			string lowName = fileName.ToLower();
			string ext = Path.GetExtension(lowName);
			if(ext == null || ext == string.Empty)
			{
				return false;
			}

			// An extension not in the supported list returns false before any file is created.
			if(!m_supportedFileTypes.IncludesExtension(ext))
			{
				return false;
			}

			Stream fs = null;
			
			try
			{
				// FileMode.Create overwrites an existing file. Unsupported extensions are rejected
				// before the file is opened.
				fs = new FileStream(fileName, FileMode.Create);

				// Closes the file on success. On an exception, the catch block closes it and
				// returns false.
				bool result = ((ITextureWriter)this).Write(tex, fs, ext);

				fs.Close();

				return result;
			}
			catch
			{
				if(fs != null)
				{
					fs.Close();
				}
				
				return false;
			} 
		}
		
		/// <summary>
		/// Expects a lowercase extension that includes the dot, as Write(string) passes it. Any
		/// other extension, or a null bitmap from CreateBitmap, returns false.
		/// </summary>
		public virtual bool Write(ITexture tex, Stream inStream, string ext)
		{
			if(inStream == null)
			{
				throw new BaseArgumentNullException("inStream");
			}
			
			bool loadOk = true;
			Bitmap theBitmap = null;
			
			try
			{
				theBitmap = tex.CreateBitmap();

				if(theBitmap == null)
				{
					loadOk = false;
				}
				else
				{
					if(ext == ".bmp")
					{
						theBitmap.Save(inStream, ImageFormat.Bmp);
					}
					else if(ext == ".jpg" || ext == ".jpeg")
					{
						theBitmap.Save(inStream, ImageFormat.Jpeg);
					} 
					else if(ext == ".png")
					{
						theBitmap.Save(inStream, ImageFormat.Png);
					} 
					else if(ext == ".gif")
					{
						theBitmap.Save(inStream, ImageFormat.Gif);
					}
					else
					{
						loadOk = false;
					}
					
					// The bitmap is disposed here when Save succeeds. If Save throws, execution
					// jumps to the catch block, which disposes the bitmap.
					theBitmap.Dispose();
				}
			}
			catch
			{
				if(theBitmap != null)
				{
					theBitmap.Dispose();
				}
				loadOk = false;
			}
			
			if(!loadOk)
			{
				return false;
			}
			
			return true;
		}
	}
}
