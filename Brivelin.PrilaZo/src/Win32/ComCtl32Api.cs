namespace Brivelin.PrilaZo.Win32
{
	using System;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Win32 ComCtl32 functions.
	/// </summary>
	public sealed class ComCtl32Api
	{
		/// <summary>
		/// Holds static imports only, so it is never instantiated.
		/// </summary>
		private ComCtl32Api() { }
		
		#region ComCtl32Api Structures
		//DLL version structure
		public struct DLLVERSIONINFO
		{
			/// <summary>
			/// Set to Marshal.SizeOf of this struct before calling DllGetVersion, and keep the
			/// field order as declared to match the native layout.
			/// </summary>
			public int cbSize;			//required struct size
			public int dwMajorVersion;	//major version
			public int dwMinorVersion;	//minor version
			public int dwBuildNumber;	//build number
			public int dwPlatformID;	//platform
		}
		#endregion
	
	
		#region ComCtl32Api Imports
		// Retrieves version information of the DLL.
		[DllImport("ComCtl32.dll")]
		public static extern int DllGetVersion(ref DLLVERSIONINFO s);
		
		// Adds an image or images to an image list.
		[DllImport("ComCtl32.dll")]
		public static extern bool ImageList_Add(IntPtr hImageList, IntPtr hBitmap, IntPtr hMask);
		#endregion
	}
}
