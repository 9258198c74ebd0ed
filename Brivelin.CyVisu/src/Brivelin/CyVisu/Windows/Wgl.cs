/*
 * Declares P/Invoke entry points into opengl32.dll. Three of them create, delete and make current
 * an OpenGL rendering context on a device context, and one builds display lists from a font's
 * glyph outlines.
 */
using System;
using System.Runtime.InteropServices;
using Brivelin.PrilaZo.Win32;

namespace Brivelin.CyVisu.Windows
{
	/// <summary>
	/// The WGL functions of opengl32.dll that tie an OpenGL rendering context to a window's
	/// device context.
	/// </summary>
	public static class Wgl
	{
		/// <summary>
		/// Format value for UseFontOutlinesW that asks for filled polygon glyphs rather than line
		/// outlines.
		/// </summary>
		public const int WGL_FONT_POLYGONS = 1;

		[DllImport("opengl32.dll", EntryPoint = "wglCreateContext", SetLastError = true)]
		public static extern IntPtr CreateContext(IntPtr hdc);

		[DllImport("opengl32.dll", EntryPoint = "wglDeleteContext", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DeleteContext(IntPtr hglrc);

		[DllImport("opengl32.dll", EntryPoint = "wglMakeCurrent", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool MakeCurrent(IntPtr hdc, IntPtr hglrc);

		/// <summary>
		/// Fills glyphMetrics with one entry per glyph, so the array must hold at least count
		/// elements.
		/// </summary>
		[DllImport("opengl32.dll", EntryPoint = "wglUseFontOutlinesW", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool UseFontOutlinesW(IntPtr hdc, int first, int count, int listBase, float deviation,
			float extrusion, int format, [Out] Gdi32Api.GLYPHMETRICSFLOAT[] glyphMetrics);
	}
}
