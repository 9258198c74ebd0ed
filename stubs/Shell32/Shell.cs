// Stand-in for the COM interop of "Microsoft Shell Controls And Automation" (shell32.dll, Interop.Shell32):
// the shell namespace (Shell.NameSpace, Folder, FolderItems, FolderItem) answered from the file system.
// Special folders are given by their ShellSpecialFolderConstants number; "My Computer" lists the drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Shell32
{
	public interface Shell
	{
		/// <summary>
		/// The folder for a path or a special folder number (an enum or integer value); null when
		/// there is no such folder.
		/// </summary>
		Folder NameSpace(object vDir);
	}

	public class ShellClass : Shell
	{
		private const int Desktop = 0x00, MyDocuments = 0x05, Favorites = 0x06, Recent = 0x08, Drives = 0x11,
			Network = 0x12, Fonts = 0x14, Templates = 0x15, History = 0x22, MyPictures = 0x27, Profile = 0x28;

		public virtual Folder NameSpace(object vDir)
		{
			string path = vDir as string;
			if (path != null)
			{
				return Directory.Exists(path) ? new Folder(Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar)), path) : null;
			}
			if (vDir == null || !(vDir is Enum || vDir is int))
			{
				return null;
			}
			switch (Convert.ToInt32(vDir))
			{
				case Desktop: return Special("Desktop", Environment.SpecialFolder.DesktopDirectory);
				case MyDocuments: return Special("My Documents", Environment.SpecialFolder.Personal);
				case Favorites: return Special("Favorites", Environment.SpecialFolder.Favorites);
				case Recent: return Special("Recent", Environment.SpecialFolder.Recent);
				case Drives: return new Folder("My Computer", null);
				case Network: return new Folder("My Network Places", null);
				case Fonts: return Special("Fonts", Environment.SpecialFolder.Fonts);
				case Templates: return Special("Templates", Environment.SpecialFolder.Templates);
				case History: return Special("History", Environment.SpecialFolder.History);
				case MyPictures: return Special("My Pictures", Environment.SpecialFolder.MyPictures);
				case Profile: return Special("User Profile", Environment.SpecialFolder.UserProfile);
				default: return null;
			}
		}

		private static Folder Special(string title, Environment.SpecialFolder folder)
		{
			return new Folder(title, Environment.GetFolderPath(folder));
		}
	}

	/// <summary>
	/// A shell folder: a directory, or a virtual folder (no path) such as My Computer.
	/// </summary>
	public class Folder
	{
		private readonly string title;
		private readonly string path;

		public Folder(string title, string path)
		{
			this.title = title;
			this.path = path;
		}

		public string Title
		{
			get { return title; }
		}

		/// <summary>
		/// The sub folders and files of a directory; the drives for My Computer; the desktop also
		/// holds My Computer.
		/// </summary>
		public FolderItems Items()
		{
			List<FolderItem> items = new List<FolderItem>();
			if (title == "Desktop")
			{
				items.Add(new FolderItem("My Computer", null, true));
			}
			if (title == "My Computer")
			{
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					items.Add(new FolderItem(drive.Name, drive.RootDirectory.FullName, true));
				}
			}
			else if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
			{
				foreach (string directory in Directory.GetDirectories(path))
				{
					items.Add(new FolderItem(Path.GetFileName(directory), directory, true));
				}
				foreach (string file in Directory.GetFiles(path))
				{
					items.Add(new FolderItem(Path.GetFileName(file), file, false));
				}
			}
			return new FolderItems(items);
		}
	}

	public class FolderItems : IEnumerable
	{
		private readonly List<FolderItem> items;

		public FolderItems(List<FolderItem> items)
		{
			this.items = items;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	/// <summary>
	/// A file or folder of the shell namespace; virtual items have no file system path.
	/// </summary>
	public class FolderItem
	{
		private readonly string name;
		private readonly string path;
		private readonly bool isFolder;

		public FolderItem(string name, string path, bool isFolder)
		{
			this.name = name;
			this.path = path;
			this.isFolder = isFolder;
		}

		public string Name
		{
			get { return name; }
		}

		public string Path
		{
			get { return path ?? string.Empty; }
		}

		public bool IsFolder
		{
			get { return isFolder; }
		}

		public bool IsFileSystem
		{
			get { return path != null; }
		}

		/// <summary>
		/// Whether the item is a file the shell opens like a folder (an archive); no item here is.
		/// </summary>
		public bool IsBrowsable
		{
			get { return false; }
		}
	}
}
