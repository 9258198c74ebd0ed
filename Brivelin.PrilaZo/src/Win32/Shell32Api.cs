/*
 * Declares P/Invoke signatures for three shell32 functions, with the enums and the structure they
 * take: one looks up a folder path, one pulls icons out of a file, and one reads a file's icon,
 * display name and type name. Every member is static, and the private constructor keeps the class
 * from being created.
 */
namespace Brivelin.PrilaZo.Win32
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// Win32 Shell32 functions.
	/// </summary>
	public sealed class Shell32Api
	{
		private Shell32Api() { }

		#region Enums and structures

		/// <summary>
		/// Shell special folders (ShellSpecialFolderConstants of the shell automation).
		/// </summary>
		public enum ShellSpecialFolderType
		{
			Desktop = 0x00,
			Programs = 0x02,
			MyDocuments = 0x05,
			Favorites = 0x06,
			Recent = 0x08,
			Templates = 0x15,
			Fonts = 0x14,
			/// <summary>
			/// Drives and MyComputer share 0x11, so they are one value; formatting 0x11 as text can
			/// produce either name.
			/// </summary>
			Drives = 0x11,
			MyComputer = 0x11,
			MyNetworkPlaces = 0x12,
			History = 0x22,
			MyPictures = 0x27,
			UserProfile = 0x28
		}

		public enum CSIDL
		{
			CSIDL_PERSONAL = 0x0005,
			CSIDL_COMMON_DOCUMENTS = 0x002e
		}

		[Flags]
		public enum FileAttributes : uint
		{
			Directory = 0x00000010,
			Normal = 0x00000080
		}

		[Flags]
		public enum SHGetFileInfoFlags : uint
		{
			Icon = 0x000000100,
			LinkOverlay = 0x000008000,
			Selected = 0x000010000,
			/// <summary>
			/// LargeIcon is 0, so it is what you get whenever SmallIcon is not set, and a flag test
			/// on it is always true.
			/// </summary>
			LargeIcon = 0x000000000,
			SmallIcon = 0x000000001,
			OpenIcon = 0x000000002,
			UseFileAttributes = 0x000000010
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			/// <summary>
			/// SizeConst sets fixed inline character buffers of 260 and 80, so the managed layout
			/// matches the native structure; cbFileInfo is the size of this struct as
			/// Marshal.SizeOf reports it.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		#endregion

		#region Functions

		/// <summary>
		/// Writes the path into pszPath, so the StringBuilder needs room for a full path before the
		/// call; the result is an HRESULT, 0 on success.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern int SHGetFolderPath(IntPtr hwndOwner, CSIDL nFolder, IntPtr hToken, uint dwFlags, StringBuilder pszPath);

		/// <summary>
		/// The handles written into the arrays belong to the caller and are released with
		/// DestroyIcon.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern int ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, int nIcons);

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr SHGetFileInfo(string pszPath, FileAttributes dwFileAttributes, ref SHFILEINFO psfi, int cbFileInfo, SHGetFileInfoFlags uFlags);

		#endregion
	}
}
