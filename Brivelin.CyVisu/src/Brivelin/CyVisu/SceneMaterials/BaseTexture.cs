/*
 * Holds a texture as a row-major array of 32-bit pixels in the 0xAARRGGBB layout of Color.ToArgb,
 * sized by CreateNew. When the texture has an alpha channel, the alpha byte is stored inverted, so
 * 0x00 means opaque. CreateFromImage fills the array from a GDI+ bitmap and CreateBitmap converts
 * it back; both flip the alpha byte. GetTexel samples the array with wrapped UV coordinates and
 * undoes the inversion. Changes to the GUID and a reference count that drops to zero are reported
 * to SceneManager, which keeps an index of textures.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.CyVisu.SceneMaterials
{
	internal class BaseTexture : ITexture, ICloneable
	{
		private string m_name = "";
		/// <summary>
		/// Every instance starts with a fresh GUID; Clone and CopyFrom do not copy it.
		/// </summary>
		private Guid	m_guid = Guid.NewGuid();
		private ITextureFactory	m_factory;
		private int				m_width;
		private int				m_height;
		private bool			m_alphaChannel;
		/// <summary>
		/// Holds Width * Height entries, row by row from the top; it stays null until the first
		/// CreateNew call.
		/// </summary>
		private uint[]			m_pixels;
		private bool			m_lockDispose;
		/// <summary>
		/// Stored size of the texture in physical units; it starts at 1 by 1 and goes through
		/// WriteChunk and ReadChunk.
		/// </summary>
		private double			m_physicalWidth = 1;
		private double			m_physicalHeight = 1;
		private object			m_tag;
		private int				m_referenceCount;

		public BaseTexture(ITextureFactory factory)
		{
			m_factory = factory;
		}

		/// <summary>
		/// Creates the copy through the SceneManager factory registered under this texture's
		/// factory name. CopyFrom then copies the name, size, pixels and alpha flag, but not the
		/// GUID, tag or physical size.
		/// </summary>
		public virtual object Clone()
		{
			ITexture retval = SceneManager.CreateTexture(Factory.Name);
			retval.CopyFrom(this);
			return retval;
		}

		// ITexture properties
		public virtual string Name 
		{
			get 
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public virtual Guid GUID 
		{
			get 
			{
				return m_guid;
			}
			set
			{
				Guid oldGuid = m_guid;
				m_guid = value;

				// Notify the SceneManager about the change so it can update its 
				// textures index.
				SceneManager.OnTextureGuidChanged(
					this, oldGuid, m_guid);
			}
		}

		public virtual ITextureFactory Factory 
		{ 
			get 
			{ 
				return m_factory; 
			}
		}

		public virtual int Width 
		{ 
			get 
			{ 
				return m_width; 
			}
		}

		public virtual int Height 
		{ 
			get 
			{ 
				return m_height; 
			}
		}
		
		public virtual bool AlphaChannel 
		{ 
			get 
			{ 
				return m_alphaChannel; 
			}
			set 
			{
				m_alphaChannel = value;
			}
		}
		
		public virtual uint[] Pixels 
		{ 
			get 
			{ 
				return m_pixels; 
			}
		}
		    
		public virtual object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		public virtual int ReferenceCount
		{
			get { return m_referenceCount; }
			// Setting zero or a negative value removes the texture from SceneManager right away,
			// even if the count was never raised.
			set
			{
				m_referenceCount = value;
				if(m_referenceCount <= 0)
				{
					SceneManager.RemoveTexture(this);
				}
			}
		}

		public virtual bool LockDispose
		{
			get { return m_lockDispose; }
			set { m_lockDispose = value; }
		}

		/// <summary>
		/// Sizes the pixel array. A width or height of zero or less throws.
		/// </summary>
		public virtual void CreateNew(int newWidth, int newHeight)
		{
			if(newWidth <= 0)
			{
				throw new BaseArgumentOutOfRangeException("newWidth");
			}
			
			if(newHeight <= 0)
			{
				throw new BaseArgumentOutOfRangeException("newHeight");
			}
			
			// When the size is unchanged, the existing pixels are kept as they are and are not
			// cleared.
			if(m_width == newWidth && m_height == newHeight)
			{
				return;
			}

			// A new array is zero-filled and the old pixels are discarded; for example, 4 x 3
			// gives 12 entries.
			m_pixels = new uint[newWidth * newHeight];

			m_width = newWidth;
			m_height = newHeight;
		}

		// ITexture methods
		bool ITexture.CreateFromImage(Bitmap image)
		{
			// Detect empty bitmap.
			if(image == null)
			{
				throw new BaseArgumentNullException("image");
			}

			// Resizes the texture to the image and converts it with a branch chosen by pixel
			// format. 24bpp, 32bpp ARGB and 8bpp indexed images are read through LockBits; any
			// other format goes through GetPixel.
			int imageWidth = image.Width;
			int imageHeight = image.Height;

			CreateNew(imageWidth, imageHeight); // Adjust texture size.

			// The alpha flag is set only for these formats with alpha; the stored alpha is
			// inverted only when it is set.
			m_alphaChannel = image.PixelFormat == PixelFormat.Alpha 
				|| image.PixelFormat == PixelFormat.Format16bppArgb1555
				|| image.PixelFormat == PixelFormat.Format32bppArgb
				|| image.PixelFormat == PixelFormat.Format64bppArgb
				|| image.PixelFormat == PixelFormat.Format32bppPArgb
				|| image.PixelFormat == PixelFormat.Format64bppPArgb
				|| image.PixelFormat == PixelFormat.PAlpha;

			if(image.PixelFormat == PixelFormat.Format24bppRgb)
			{
				BitmapData data = image.LockBits(
					new Rectangle(0, 0, imageWidth, imageHeight),
					ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

				int stride = data.Stride;
				IntPtr iPtr = data.Scan0;
				unsafe
				{
					byte* scan0 = (byte*)(void*)iPtr;
			
					// This is the padding at the end of each row. For example, a row 3 pixels wide
					// uses 9 bytes; with a stride of 12, 3 bytes are skipped.
					int offset = stride - imageWidth * 3;

					for(int i = 0, j = 0; i < imageHeight; i++)
					{
						for(int x = 0 ; x < imageWidth; x++, j++)
						{
							uint red = scan0[2];
							uint green = scan0[1];
							uint blue = scan0[0];
							// 24bpp data is stored in blue, green, red order, so the bytes are
							// reversed into 0x00RRGGBB and the alpha byte is left at 0.
							m_pixels[j] = (red << 16) | (green << 8) | (blue);
							scan0 += 3;
						}
						scan0 += offset;
					}
				}

				image.UnlockBits(data);
			}
			else if(image.PixelFormat == PixelFormat.Format32bppArgb)
			{
				BitmapData data = image.LockBits(
					new Rectangle(0, 0, imageWidth, imageHeight),
					ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

				// A 32bpp row has no padding, because its stride is Width * 4, so the whole buffer
				// is read as one run.
				int pixels = data.Height * data.Width;
				// Offset values into our image structure.
				IntPtr iPtr = data.Scan0;
				unsafe
				{
					uint* scan0 = (uint*)(void*)iPtr;
					if(m_alphaChannel)
					{
						for(int i = 0; i < pixels; i++)
						{
							// XOR with 0xFF000000 inverts the alpha byte, so an opaque 0xFF
							// becomes 0x00 in storage.
							m_pixels[i] = 0xff000000 ^ scan0[0];
							scan0++;
						}
					}
					else
					{
						for(int i = 0; i < pixels; i++)
						{
							m_pixels[i] = scan0[0];
							scan0++;
						}
					}
				}

				image.UnlockBits(data);
			}
			else if(image.PixelFormat == PixelFormat.Format8bppIndexed)
			{
				// The palette is converted once to ARGB values; at most 256 entries are kept,
				// because an 8-bit index cannot address more.
				int nColors = Math.Min(256, image.Palette.Entries.Length);
				Color[] colors = new Color[nColors];
				image.Palette.Entries.CopyTo(colors, 0);
				uint[] newPalette = new uint[nColors];
				for(int i = 0; i < nColors; i++)
				{
					newPalette[i] = (uint)colors[i].ToArgb();
				}
				BitmapData data = image.LockBits(
					new Rectangle(0, 0, imageWidth, imageHeight), 
					ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);

				// Offset values into our image structure.
				IntPtr iPtr = data.Scan0;
				unsafe
				{
					byte* scan0 = (byte*)(void*)iPtr;
					for(int i = 0, j = 0; i < imageHeight; i++)
					{
						// Each row starts Stride bytes after the previous one, which skips the
						// padding at the end of the row.
						for(int x = 0; x < imageWidth; x++, j++)
						{
							// Each source byte is a palette index. It is looked up directly, so a
							// colour's palette alpha is stored without inversion.
							m_pixels[j] = newPalette[scan0[x]];
						}
						scan0 += data.Stride;
					}
				}

				image.UnlockBits(data);
			}
			else if(m_alphaChannel)
			{
				for(int y = 0, offset = 0; y < imageHeight; y++)
				{
					for(int x = 0; x < imageWidth; x++)
					{
						Color newColor = image.GetPixel(x, y);
						// As a 32-bit int, -0x1000000 is 0xFF000000, so this inverts the alpha
						// byte just as the LockBits branch does.
						uint colorValue = (uint)((-0x1000000) ^ newColor.ToArgb());
						m_pixels[offset] = colorValue;
						offset++;
					}
				}
			}
			else
			{
				for(int y = 0, offset = 0; y < imageHeight; ++y)
				{
					for(int x = 0; x < imageWidth; x++)
					{
						m_pixels[offset] = (uint)image.GetPixel(x, y).ToArgb();
						offset++;
					}
				}
			}

			// Returns true on every path; a failure appears as an exception instead.
			return true;
		}

		/// <summary>
		/// Builds a new bitmap that the caller owns: 24bpp when there is no alpha channel,
		/// otherwise 32bpp ARGB. Any exception during conversion returns null.
		/// </summary>
		Bitmap ITexture.CreateBitmap()
		{
			int newWidth = m_width;
			int newHeight = m_height;

			Bitmap retval;

			try
			{
				if(!m_alphaChannel)
				{
					retval = new Bitmap(newWidth, newHeight, 
						PixelFormat.Format24bppRgb);

					if(retval == null)
					{
						return null;
					}

					BitmapData data = retval.LockBits(
						new Rectangle(0, 0, newWidth, newHeight), 
						ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

					int resultStride = data.Stride;
					// Offset values into our image structure.
					IntPtr iPtr = data.Scan0;
					unsafe
					{
						byte* scan0 = (byte*)(void*)iPtr;
						uint[] pixels = m_pixels;
						// Warning: if Stride is negative... fail
						int offset = resultStride - newWidth * 3;

						// Rearrange our texture to the new bitmap image
						for(int i = 0, iPixel = 0; i < newHeight; i++)
						{
							for(int x = 0 ; x < newWidth; x++, iPixel++)
							{
								uint colorValue = pixels[iPixel];

								// Writes in blue, green, red byte order; the stored alpha byte is
								// dropped.
								scan0[0] = (byte)(colorValue);
								scan0[1] = (byte)(colorValue >> 8);
								scan0[2] = (byte)(colorValue >> 16);
								scan0 += 3;
							}
							scan0 += offset;
						}
					}

					retval.UnlockBits(data);

					return retval;
				}
				else
				{
					retval = new Bitmap(newWidth, newHeight, 
						PixelFormat.Format32bppArgb);

					if(retval == null)
					{
						return null;
					}

					BitmapData data = retval.LockBits(
						new Rectangle(0, 0, newWidth, newHeight), 
						ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

					int resultStride = data.Stride;
					// Offset values into our image structure.
					IntPtr iPtr = data.Scan0;
					unsafe
					{
						uint* scan0 = (uint*)(void*)iPtr;
						uint[] pixels = m_pixels;

						int nPixels = newWidth * newHeight;

						for(int i = 0; i < nPixels; i++)
						{
							// Inverts the stored alpha back, so a stored 0x00 becomes opaque 0xFF
							// in the bitmap.
							scan0[i] = (0xff000000) ^ pixels[i];
						}
					}

					retval.UnlockBits(data);

					return retval;
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Writes the value into every pixel as it is stored, so with an alpha channel its top byte
		/// is read as inverted alpha.
		/// </summary>
		void ITexture.Clear(uint value)
		{
			int nPixels = m_width * m_height;

			for(int i = 0; i < nPixels; i++)
			{
				m_pixels[i] = value;
			}
		}

		// UV coordinates lie between 0 and 1
		public virtual void GetTexel(double u, double v, 
			bool filter, Color4 outColor)
		{
			// A NaN coordinate is treated as 0.
			if(Double.IsNaN(u))
			{
				u = 0;
			}

			if(Double.IsNaN(v))
			{
				v = 0;
			}
			
			// Wraps a coordinate into [0, 1) by keeping its fractional part. For example, -2.25
			// truncates to -0.25 and becomes 0.75, and 3.5 becomes 0.5. Values beyond one million
			// in size, or infinite ones, go to 0.
			if(u < 0)
			{
				if(Double.IsNegativeInfinity(u) || (u < -1000000))
				{
					u = 0;
				}
				else
				{
					u -= Math.Truncate(u);
				
					while(u < 0)
					{
						u++;
					}
				}
			}
			else if(u >= 1)
			{
				if(Double.IsPositiveInfinity(u) || (u > 1000000))
				{
					u = 0;
				}
				else
				{
					u -= Math.Truncate(u);

					while(u >= 1)
					{
						u--;
					}
				}
			}

			if(v < 0)
			{
				if(Double.IsNegativeInfinity(v) || (v < -1000000))
				{
					v = 0;
				}
				else
				{
					v -= Math.Truncate(v);

					while(v < 0)
					{
						v++;
					}
				}
			}
			else if(v >= 1)
			{
				if(Double.IsPositiveInfinity(v) || (v > 1000000))
				{
					v = 0;
				}
				else
				{
					v -= Math.Truncate(v);

					while(v >= 1)
					{
						v--;
					}
				}
			}

			// Converts to a texel index; for example, u = 0.6 with a width of 4 gives 2.
			int iu = (int)(u * m_width);
			int iv = (int)(v * m_height);

			// Guards against an index that rounds to the edge or past it; such an index falls back
			// to 0.
			if(iu >= m_width || iu < 0)
			{
				iu = 0;
			}

			if(iv >= m_height || iv < 0)
			{
				iv = 0;
			}

			if(!filter)
			{
				// Nearest sampling copies the single texel into outColor.
				outColor.CopyValuesFrom(Color.FromArgb((int)m_pixels[iv * m_width + iu]));
			}
			else
			{
				// The right and lower neighbours wrap to column 0 and row 0 at the edges, which
				// matches the coordinate wrapping.
				int iu1 = iu + 1;
				int iv1 = iv + 1;

				if(iu1 >= m_width || iu1 < 0)
				{
					iu1 = 0;
				}

				if(iv1 >= m_height || iv1 < 0)
				{
					iv1 = 0;
				}

				// The fractional position inside the texel sets the blend weights. For example, u
				// * Width = 2.4 weights column 2 by 0.6 and column 3 by 0.4.
				double alpha = u * m_width - iu;
				double invAlpha = 1 - alpha;
				double beta = v * m_height - iv;
				double invBeta = 1 - beta;

				Color c00 = Color.FromArgb((int)m_pixels[iv * m_width + iu]);
				Color c10 = Color.FromArgb((int)m_pixels[iv * m_width + iu1]);
				Color c01 = Color.FromArgb((int)m_pixels[iv1 * m_width + iu]);
				Color c11 = Color.FromArgb((int)m_pixels[iv1 * m_width + iu1]);

				// Dividing by 0xff brings each blended channel into the range 0 to 1.
				outColor.r = (invAlpha * invBeta * c00.R 
					+ alpha * invBeta * c10.R
					+ invAlpha * beta * c01.R 
					+ alpha * beta * c11.R) / 0xff;

				outColor.g = (invAlpha * invBeta * c00.G 
					+ alpha * invBeta * c10.G
					+ invAlpha * beta * c01.G 
					+ alpha * beta * c11.G) / 0xff;

				outColor.b = (invAlpha * invBeta * c00.B 
					+ alpha * invBeta * c10.B
					+ invAlpha * beta * c01.B 
					+ alpha * beta * c11.B) / 0xff;

				outColor.a = (invAlpha * invBeta * c00.A 
					+ alpha * invBeta * c10.A
					+ invAlpha * beta * c01.A 
					+ alpha * beta * c11.A) / 0xff;
				
			}

			// Undoes the stored alpha inversion. Textures without an alpha channel are always
			// returned fully opaque.
			if(m_alphaChannel)
			{
				outColor.a = 1.0 - outColor.a;
			}
			else
			{
				outColor.a = 1.0;
			}
		}

		/// <summary>
		/// Copies the name, size, pixels and alpha flag. Because CreateNew keeps the array when the
		/// size matches, the pixels are overwritten in place.
		/// </summary>
		public virtual void CopyFrom(ITexture sourceTexture)
		{
			if(sourceTexture == null)
			{
				throw new BaseArgumentNullException("sourceTexture");
			}
			
			m_name = sourceTexture.Name;

			// Adjust texture size.
			CreateNew(sourceTexture.Width, sourceTexture.Height);
			sourceTexture.Pixels.CopyTo(m_pixels, 0);
			m_alphaChannel = sourceTexture.AlphaChannel;
		}

		/// <summary>
		/// Calls the target's CopyFrom, so the target chooses how the copy is made.
		/// </summary>
		public virtual void CopyTo(ITexture targetTexture)
		{
			if(targetTexture == null)
			{
				throw new BaseArgumentNullException("targetTexture");
			}
			
			targetTexture.CopyFrom(this);
		}

		/// <summary>
		/// Writes the physical width and height as two floats and returns the number of bytes
		/// written.
		/// </summary>
		int ITexture.WriteChunk(Stream inStream)
		{
			if(m_physicalWidth > 1.0 && m_physicalWidth < 1.0 && m_physicalHeight > 1.0 && m_physicalHeight < 1.0)
			{
				return 0;
			}

			// The writer is not disposed, because disposing it would also close the caller's
			// stream.
			BinaryWriter writer = new BinaryWriter(inStream);

			writer.Write((float)m_physicalWidth);
			writer.Write((float)m_physicalHeight);

			return 8;
		}

		/// <summary>
		/// A chunk shorter than 8 bytes keeps the current physical size and consumes nothing. Only
		/// the first 8 bytes are read.
		/// </summary>
		bool ITexture.ReadChunk(Stream inStream, int dataLen)
		{
			if(dataLen < 8)
			{
				return true;
			}

			BinaryReader reader = new BinaryReader(inStream);

			m_physicalWidth = reader.ReadSingle();
			m_physicalHeight = reader.ReadSingle();

			return true;
		}

		double ITexture.PhysicalWidth
		{
			get
			{
				return m_physicalWidth;
			}

			set
			{
				// Zero, negative or NaN values are ignored and the previous size is kept.
				if(value > Double.Epsilon)
				{
					m_physicalWidth = value;
				}
			}
		}
		
		double ITexture.PhysicalHeight
		{
			get
			{
				return m_physicalHeight;
			}

			set
			{
				if(value > Double.Epsilon)
				{
					m_physicalHeight = value;
				}
			}
		}
	}
}
