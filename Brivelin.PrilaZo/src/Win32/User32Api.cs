/*
 * Declares P/Invoke signatures for user32 device-context, focus, message, icon and scroll-bar
 * calls. The constants and structures serve tree-view hit testing: TVM_HITTEST goes through the
 * SendMessage overload that takes a TVHITTESTINFO by reference.
 */
namespace Brivelin.PrilaZo.Win32
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// Win32 User32 functions.
	/// </summary>
	public sealed class User32Api
	{
		private User32Api() { }

		#region Constants

		public const int EM_LINESCROLL = 0x00B6;
		public const int TV_FIRST = 0x1100;
		/// <summary>
		/// TV_FIRST + 17 gives 0x1111.
		/// </summary>
		public const int TVM_HITTEST = TV_FIRST + 17;
		/// <summary>
		/// After a hit test, this bit in TVHITTESTINFO.flags means the point lies on an item's
		/// expand button.
		/// </summary>
		public const int TVHT_ONITEMBUTTON = 0x0010;

		#endregion

		#region Structures

		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct ICONINFO
		{
			/// <summary>
			/// A bool field is marshalled as a 4-byte Win32 BOOL, which matches the native layout.
			/// </summary>
			public bool fIcon;
			public int xHotspot;
			public int yHotspot;
			/// <summary>
			/// GetIconInfo creates both bitmaps, and the caller frees them with DeleteObject.
			/// </summary>
			public IntPtr hbmMask;
			public IntPtr hbmColor;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct TVHITTESTINFO
		{
			/// <summary>
			/// pt is given in the tree view's client coordinates; hItem comes back zero when no
			/// item is hit.
			/// </summary>
			public POINT pt;
			public int flags;
			public IntPtr hItem;
		}

		#endregion

		#region Functions

		/// <summary>
		/// Each DC obtained here is handed back with ReleaseDC, using the same hWnd.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		public static extern bool MessageBeep(uint uType);

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		/// <summary>
		/// By-reference marshalling lets the control write flags and hItem back into the caller's
		/// struct.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref TVHITTESTINFO lParam);

		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int RegisterWindowMessage(string lpString);

		[DllImport("user32.dll")]
		public static extern bool DestroyIcon(IntPtr hIcon);

		[DllImport("user32.dll")]
		public static extern bool GetIconInfo(IntPtr hIcon, out ICONINFO piconinfo);

		[DllImport("user32.dll")]
		public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, int bShow);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);

		#endregion
	}
}
