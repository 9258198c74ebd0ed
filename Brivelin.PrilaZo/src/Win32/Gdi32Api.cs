/*
 * Declares the gdi32.dll calls behind OpenGL pixel-format setup, DIB bitmaps and blitting, and GDI
 * font and text output, with the constants and structures they take. Only static members exist,
 * and the private constructor blocks instances. Every structure uses sequential layout, so its
 * field order and types must match the native layout byte for byte. For OpenGL, a filled
 * PIXELFORMATDESCRIPTOR goes to ChoosePixelFormat, and the index it returns goes to SetPixelFormat
 * on the same device context.
 */
namespace Brivelin.PrilaZo.Win32
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Win32 Gdi32 functions.
	/// </summary>
	public sealed class Gdi32Api
	{
		private Gdi32Api() { }

		#region Constants

		/// <summary>
		/// The PFD values are bits ORed into dwFlags: a double-buffered OpenGL window is 0x1 | 0x4
		/// | 0x20 = 0x25.
		/// </summary>
		public const uint PFD_DOUBLEBUFFER = 0x00000001;
		public const uint PFD_DRAW_TO_WINDOW = 0x00000004;
		public const uint PFD_SUPPORT_OPENGL = 0x00000020;
		/// <summary>
		/// This goes into iPixelType, not dwFlags, so it is a byte like that field.
		/// </summary>
		public const byte PFD_TYPE_RGBA = 0;

		/// <summary>
		/// Pixel format flags (PIXELFORMATDESCRIPTOR.dwFlags).
		/// </summary>
		public static class Flags
		{
			/// <summary>
			/// These repeat the outer constants by reference, so both spellings always give the
			/// same value.
			/// </summary>
			public const uint PFD_DOUBLEBUFFER = Gdi32Api.PFD_DOUBLEBUFFER;
			public const uint PFD_DRAW_TO_WINDOW = Gdi32Api.PFD_DRAW_TO_WINDOW;
			public const uint PFD_SUPPORT_OPENGL = Gdi32Api.PFD_SUPPORT_OPENGL;
		}

		public enum RasterOperations
		{
			/// <summary>
			/// SRCCOPY copies the source rectangle unchanged; BitBlt and StretchDIBits take dwRop
			/// as int, so the value needs a cast.
			/// </summary>
			SRCCOPY = 0x00CC0020
		}

		#endregion

		#region Structures

		[StructLayout(LayoutKind.Sequential)]
		public struct PIXELFORMATDESCRIPTOR
		{
			/// <summary>
			/// Set nSize to the structure's size (2+2+4 bytes, twenty single bytes, then three
			/// uints = 40) and nVersion to 1 before the struct is passed.
			/// </summary>
			public ushort nSize;
			public ushort nVersion;
			public uint dwFlags;
			public byte iPixelType;
			public byte cColorBits;
			public byte cRedBits;
			public byte cRedShift;
			public byte cGreenBits;
			public byte cGreenShift;
			public byte cBlueBits;
			public byte cBlueShift;
			public byte cAlphaBits;
			public byte cAlphaShift;
			public byte cAccumBits;
			public byte cAccumRedBits;
			public byte cAccumGreenBits;
			public byte cAccumBlueBits;
			public byte cAccumAlphaBits;
			public byte cDepthBits;
			public byte cStencilBits;
			public byte cAuxBuffers;
			public byte iLayerType;
			public byte bReserved;
			public uint dwLayerMask;
			public uint dwVisibleMask;
			public uint dwDamageMask;
		}

		/// <summary>
		/// BITMAPINFOHEADER followed by one palette entry.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct BITMAPINFO
		{
			/// <summary>
			/// The native side reads biSize as the header length, 40 bytes for the fields before
			/// colors, not the 44 bytes of the whole struct.
			/// </summary>
			public int biSize;
			public int biWidth;
			/// <summary>
			/// A positive height gives bottom-up rows and a negative height gives top-down rows.
			/// </summary>
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public int biCompression;
			public int biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public int biClrUsed;
			public int biClrImportant;
			/// <summary>
			/// The one palette entry that follows the header, packed into an int.
			/// </summary>
			public int colors;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			/// <summary>
			/// The face name is marshalled inline as 32 UTF-16 characters, so at most 31 fit before
			/// the terminating null.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct POINTFLOAT
		{
			public float x;
			public float y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct GLYPHMETRICSFLOAT
		{
			/// <summary>
			/// The nested POINTFLOAT is stored inline, making six floats (24 bytes) in all.
			/// </summary>
			public float gmfBlackBoxX;
			public float gmfBlackBoxY;
			public POINTFLOAT gmfptGlyphOrigin;
			public float gmfCellIncX;
			public float gmfCellIncY;
		}

		#endregion

		#region Functions

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		/// <summary>
		/// ppvBits receives the pixel memory of the returned bitmap, which stays valid until that
		/// bitmap is passed to DeleteObject.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO pbmi, uint iUsage, out IntPtr ppvBits, IntPtr hSection, uint dwOffset);

		/// <summary>
		/// lpBits holds one int per pixel, so it fits 32-bit bitmaps and must hold at least width
		/// times height entries.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern int StretchDIBits(IntPtr hdc, int xDest, int yDest, int destWidth, int destHeight, int xSrc, int ySrc, int srcWidth, int srcHeight,
			int[] lpBits, ref BITMAPINFO lpBitsInfo, uint iUsage, int dwRop);

		[DllImport("gdi32.dll")]
		public static extern bool SwapBuffers(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern int ChoosePixelFormat(IntPtr hdc, ref PIXELFORMATDESCRIPTOR ppfd);

		/// <summary>
		/// A window's pixel format can be set only once, so later calls on the same window fail.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern bool SetPixelFormat(IntPtr hdc, int iPixelFormat, ref PIXELFORMATDESCRIPTOR ppfd);

		[DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr CreateFont(int nHeight, int nWidth, int nEscapement, int nOrientation, int fnWeight, bool fdwItalic, bool fdwUnderline, bool fdwStrikeOut,
			uint fdwCharSet, uint fdwOutputPrecision, uint fdwClipPrecision, uint fdwQuality, uint fdwPitchAndFamily, string lpszFace);

		[DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr CreateFontIndirect(ref LOGFONT lplf);

		/// <summary>
		/// The returned handle is the object that was selected before; select it back before
		/// deleting the new one.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		/// <summary>
		/// With the Unicode entry point, cbString counts characters, not bytes.
		/// </summary>
		[DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
		public static extern bool TextOut(IntPtr hdc, int nXStart, int nYStart, string lpString, int cbString);

		[DllImport("gdi32.dll")]
		public static extern uint SetTextAlign(IntPtr hdc, int fMode);

		#endregion
	}
}
