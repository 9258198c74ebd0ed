/*
 * Declares a few uxtheme.dll functions as static P/Invoke entry points. UseTheming checks the OS
 * version and platform before asking whether a theme is active.
 */
using System;
using System.Runtime.InteropServices;

namespace Brivelin.PrilaZo.Win32
{
	/// <summary>
	/// Exposes part of the uxtheme API functions of Windows XP/2003(s).
	/// </summary>
	public sealed class UxThemeApi
	{
		#region Native Methods
		#region uxtheme.dll

		/// <summary>
		/// The native return value is dropped, so only the out parameter carries data back.
		/// </summary>
		[DllImport("uxtheme.dll", EntryPoint="GetThemeColor")]
		public static extern void GetThemeColor(IntPtr hTheme, int partID, int stateID, int propID, 
			out int color);

		/// <summary>
		/// CharSet.Unicode marshals the class list as a UTF-16 string.
		/// </summary>
		[DllImport("uxtheme.dll", EntryPoint="OpenThemeData", CharSet=CharSet.Unicode)]
		public static extern IntPtr OpenThemeData(IntPtr hwnd, string classes);

		[DllImport("uxtheme.dll", EntryPoint="CloseThemeData")]
		public static extern int CloseThemeData(IntPtr hTheme);

		[DllImport("uxtheme.dll", EntryPoint="GetWindowTheme")]
		public static extern int GetWindowTheme(IntPtr hWnd);

		[DllImport("uxtheme.dll", EntryPoint="IsThemeActive")]
		public static extern bool IsThemeActive();

		[DllImport("uxtheme.dll", EntryPoint="DrawThemeBackground")]
		public static extern void DrawThemeBackground(IntPtr hTheme, IntPtr hDC, 
			int partId, int stateId, ref User32Api.RECT rect, ref User32Api.RECT clipRect);

		[DllImport("uxtheme.dll", EntryPoint="SetWindowTheme", CharSet=CharSet.Unicode)]
		public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, 
			string pszSubIdList);

		#endregion
		#endregion

		#region Ctor
		/// <summary>
		/// A private constructor keeps the class static-only.
		/// </summary>
		private UxThemeApi()
		{

		}
		#endregion

		#region Private Statics
		private static readonly Version OSVERSION_WIN2003 = new Version("5.1.2600.0");
		#endregion

		#region Public Statics
		/// <summary>
		/// Returns true if the current OS supports theming and it is activated, false otherwise.
		/// </summary>
		public static bool UseTheming
		{
			get
			{
				bool isOsSupportingThemes = Environment.OSVersion.Version >= OSVERSION_WIN2003 &&
					Environment.OSVersion.Platform == PlatformID.Win32NT;

				// && short-circuits, so IsThemeActive is called only after both OS checks pass.
				return isOsSupportingThemes && IsThemeActive();
			}
		}
		#endregion
	}
}
