using System;
using System.IO;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.PrilaZo.Drawing;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// loading and managing predefined icons
	/// </summary>
	public class ShellIcons
	{
    #region "public enums"

		/// <summary>
		/// Values are icon indices inside shell32.dll. The array slots follow the enum's
		/// declaration order, which matches DefaultShellIcons.
		/// </summary>
		internal enum Shell32Icons 
		{
			Unsigned = 0,
			Executable = 2,
			Folder = 3,
			OpenFolder = 4,
			Floppy_144 = 6,
			Disk = 8,
			Network = 9,
			NoNetwork = 10,
			CD = 11,
			RamDisk = 12,
			Workplace = 15,
			Desktop = 34,
			UnknownDevice = 53
		}

		public enum DefaultShellIcons
		{
			Unknown = 0,
			Executable = 1,
			ClosedFolder = 2, 
			OpenedFolder = 3, 
			Floppy = 4, 
			Harddisk = 5,
			NASOn = 6,
			NASOff = 7,
			Cdrom = 8,
			Ramdisk = 9,
			Computer = 10, 
			Desktop = 11,
			UnknownDevice = 12
		}
    #endregion
    #region "private data members"
		
    /// <summary>
    /// One slot per Shell32Icons value, filled in declaration order by the constructor.
    /// </summary>
    private System.Drawing.Image[] largeicons = new System.Drawing.Image[Enum.GetValues(typeof(Shell32Icons)).Length];
		private System.Drawing.Image[] smallicons = new System.Drawing.Image[Enum.GetValues(typeof(Shell32Icons)).Length];

		#endregion    

		#region "constructors/destructor"

		public ShellIcons()
		{
			string iconlocation = Path.Combine(Environment.SystemDirectory,"shell32.dll");
			// Throws when shell32.dll yields no icons, so a constructed instance always holds both
			// icon arrays.
			if (IconsCount(iconlocation)>0)
			{
				int no = 0;
				foreach (Shell32Icons shelliconindex in Enum.GetValues(typeof(Shell32Icons)))
				{
					// The bitmaps are cloned so that each array keeps an image of its own.
					smallicons[no] = LoadShellImage(iconlocation,IconUtils.IconSize.Small,(int)shelliconindex);
					largeicons[no++] = LoadShellImage(iconlocation,IconUtils.IconSize.Large,(int)shelliconindex);
				}
			}
			else
			{
        Logging.Log(this,"ShellIcons()","IconsCount is 0", LoggingType.Error);
				throw new Exception("Could not access Shell32.dll!");
			}
		}

		#endregion

		private static System.Drawing.Image LoadShellImage(string fileName, IconUtils.IconSize size, int index)
		{
			System.Drawing.Icon icon = IconFromFile(fileName, size, index);
			System.Drawing.Image bitmap = IconUtils.IconToAlphaBitmap(icon);
			System.Drawing.Image image = (System.Drawing.Image) bitmap.Clone();
			bitmap.Dispose();
			User32Api.DestroyIcon(icon.Handle);
			icon.Dispose();
			return image;
		}

		/// <summary>
		/// iconIndex is an array position, i.e. a DefaultShellIcons value, not a shell32 index. Any
		/// size other than Small returns the large icon.
		/// </summary>
		internal System.Drawing.Image GetIcon(int iconIndex, IconUtils.IconSize size)
		{
			if (size == IconUtils.IconSize.Small)
			{
				return this.smallicons[iconIndex];
			}
			else
			{
				return this.largeicons[iconIndex];
			}
		}

		public static int IconsCount(string fileName)
		{
			// An index of -1 with no output arrays makes ExtractIconEx return the number of icons
			// in the file.
			return Shell32Api.ExtractIconEx(fileName,-1, null, null, 0);
		}

		//! \brief Returns an icon from an icon resource file (.exe, .dll, .ico)
		/*! \param fileName (string) Icon filename.
		    \param size (IconSize) Size of requested icon.
		    \param index (int) Index of requested icon.
		    \remarks The index is zero based and can be maximum count of icons inside 
		    specified file minus one. File containing at least one icon can be found using
		    static method ShellIcons.IconsCount(string fileName).
		    If specified file does not contain any icon or specified index is out of range, 
		    the generic icon for the specified file will be returned.
		*/
		public static System.Drawing.Icon IconFromFile(string fileName, IconUtils.IconSize size, int index)
		{
			int count = ShellIcons.IconsCount(fileName);

			// An index equal to or above count falls back to the generic file icon.
			if (count <= index || count == 0)
                return IconUtils.GetFileExtensionIcon(Path.GetExtension(fileName), size);

			IntPtr[] IconHandles = new IntPtr[1];

			if (size == IconUtils.IconSize.Small)
				Shell32Api.ExtractIconEx(fileName, index, null, IconHandles, 1);
			else
				Shell32Api.ExtractIconEx(fileName, index, IconHandles, null, 1);
			
			try
			{
				// If nothing was extracted the handle stays zero; any exception from FromHandle is
				// turned into a null result.
				return System.Drawing.Icon.FromHandle(IconHandles[0]);
			}
			catch
			{
				return null;
			}
		}


	}
}
