/*
 * Helpers for the native API. They convert between DateTime and FILETIME, build a path from two
 * Win32 volume calls, and detect the installed version once, in the static constructor, from the
 * version resource of qmgr.dll in the system directory.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;
	using System.IO;
	using Microsoft.Win32;
	using Brivelin.PrilaZo;
	using System.Runtime.InteropServices;
	using System.Text;

	internal static class Utils
	{
		static Utils()
		{
			// Runs once, before Utils is first used, so Version always returns this cached result.
			version = DetectBitsVersion();
		}

		internal static BitsVersion Version
		{get{return version;}}

		/// <summary>
		/// Both buffers start at 255 characters. If either Win32 call fails, the result is the
		/// empty string; otherwise it is the second buffer, a directory separator, then the first
		/// buffer.
		/// </summary>
		internal static string GetLongPath(string path)
		{
			long sz = 255;
			long nsz = 255;
			IntPtr handle = new IntPtr();
			int root_type = 0;

			StringBuilder sb_rp = new StringBuilder((int)sz);
			StringBuilder sb_mp = new StringBuilder((int)nsz);

			if(Win32.GetVolumeNameForVolumeMountPoint(path, ref handle))
			{
				if(Win32.GetVolumePathName(string.Empty, handle, sb_rp,ref sz, sb_mp,ref nsz, ref root_type))
				{
					return sb_mp.ToString() + System.IO.Path.DirectorySeparatorChar + sb_rp.ToString();
				}
			}

			return string.Empty;
		}

		internal static FILETIME ToBcTime(DateTime time)
		{
			// DateTime.MinValue maps to an all-zero FILETIME, which ToClrTime maps back to
			// MinValue. Any other value goes through ToFileTime, which converts local time to UTC.
			long dt = 0;
			if(time != DateTime.MinValue)
				dt = time.ToFileTime();

			FILETIME ft = new FILETIME();
			// Splits the 64-bit count into two halves: 0x0000000100000002 gives high 1 and low 2.
			ft.dwLowDateTime = (uint)(dt & 0x0ffffffff);
			ft.dwHighDateTime = (uint)(dt >> 32);
			return ft;
		}

		internal static DateTime ToClrTime(FILETIME time)
		{
			if(time.dwHighDateTime == 0 && time.dwLowDateTime == 0)
				return DateTime.MinValue;

			// Calculate FILETIME from the two UInt32, and create a Datetime from it.
			long fileTime = (((long)time.dwHighDateTime) << 32) + time.dwLowDateTime;
			// FromFileTime returns local time, mirroring ToFileTime in ToBcTime.
			return DateTime.FromFileTime(fileTime);
		}

		/// <summary>
		/// Every failure yields Bits0_0, including a missing resource, a failed query, too few
		/// version parts or any exception such as a failed int.Parse.
		/// </summary>
		private static BitsVersion DetectBitsVersion()
		{
			try
			{
				string dll = Path.Combine(Environment.SystemDirectory,
										  "qmgr.dll");

				int lpdwHandle = 0;
				int size = Win32.GetFileVersionInfoSize(dll, out lpdwHandle);
				if(size == 0)
				{
					return BitsVersion.Bits0_0;
				}

				byte[] pBlock = new byte[size];
				if(!Win32.GetFileVersionInfo(dll, lpdwHandle, size, pBlock))
				{
					return BitsVersion.Bits0_0;
				}

				IntPtr pBuffer = IntPtr.Zero;
				uint verlen = 0;
				if(!Win32.VerQueryValue(pBlock,
										@"\VarFileInfo\Translation",
										out pBuffer,
										out verlen))
				{
					return BitsVersion.Bits0_0;
				}

				// The first translation entry gives the language and the code page. These are
				// formatted as two four-digit hex values to build the ProductVersion query path.
				int lang = Marshal.ReadInt16(pBuffer);
				int code = Marshal.ReadInt16(pBuffer, 2);
				string subBlock = string.Format(@"\StringFileInfo\{0:X4}{1:X4}\ProductVersion",
												lang, code);

				string pValue;
				if(!Win32.VerQueryValue(pBlock,
										subBlock,
										out pValue,
										out verlen))
				{
					return BitsVersion.Bits0_0;
				}

				// Only the first two dot-separated parts matter. For example, 6.7.x gives major 6
				// and minor 7 and so Bits2_5, while any 7.x gives Bits3_0.
				string[] pParts = pValue.Split('.');
				if(pParts == null || pParts.Length < 2)
				{
					return BitsVersion.Bits0_0;
				}

				int major = int.Parse(pParts[0]);
				int minor = int.Parse(pParts[1]);

				switch(major)
				{
					case 6:
						switch(minor)
						{
							case 0:
								return BitsVersion.Bits1_0;
							case 2:
								return BitsVersion.Bits1_2;
							case 5:
								return BitsVersion.Bits1_5;
							case 6:
								return BitsVersion.Bits2_0;
							case 7:
								return BitsVersion.Bits2_5;
							default:
								return BitsVersion.Bits0_0;
						}

					case 7:
						return BitsVersion.Bits3_0;
					default:
						return BitsVersion.Bits0_0;
				}
			}
			catch
			{
				return BitsVersion.Bits0_0;
			}
		}

		private static readonly BitsVersion version;
	}
}
