/*
 * Backs a file browser built on a WinForms TreeView and ListView. FindDrives puts the filtered
 * drives under a root node, GetSubDirs and FindDirectory load folder nodes on demand, and
 * AddFilesToView lists the selected node's child nodes and matching files, rebuilding the view's
 * image lists each time. Tree node paths carry the root node's text as their first part, so node
 * paths pass through LogPath before they reach the file system. DeleteFiles, RenameFile and
 * LaunchRegisteredFile act on paths and report failures in message boxes, while the loading
 * methods log errors and go on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Drawing;
using Brivelin.PrilaZo.Win32;
using System.Management;
using Permissions = System.Security.Permissions;
using PermissionSet = System.Security.PermissionSet;
using SecurityException = System.Security.SecurityException;
using CodeAccessPermission = System.Security.CodeAccessPermission;
using FileIOPermission = System.Security.Permissions.FileIOPermission;
using FileIOPermissionAccess = System.Security.Permissions.FileIOPermissionAccess;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Fills the drive/folder tree and the file list view for the browser, and deletes, renames and
	/// opens files. FindDrives also keeps the list of drives that pass the type filter.
	/// </summary>
	public class FileHandler
	{		
		// Fields
		private ShellIcons _shIcons = null;
		/// <summary>
		/// Replaced with new lists on each AddFilesToView call and attached to the list view; an
		/// image's position matches its row's ImageIndex.
		/// </summary>
		private ImageList _ilImagesSmall;
		private ImageList _ilImagesLarge;
		/// <summary>
		/// Holds every logical drive while FindDrives runs and the filtered list once it returns.
		/// </summary>
		private string[] _drives = null;

		// Construction/Destruction
		public FileHandler()
		{
			_shIcons = new ShellIcons();
		}

		#region Methods

		public ImageList ImagesSmall
		{
			set
			{
				// AddFilesToView replaces this list on its next call, so a value set here lasts
				// only until then.
				_ilImagesSmall = value;
			}
			get
			{
				return _ilImagesSmall;
			}
		}

		public ShellIcons ShellIcon
		{
			get
			{
				return _shIcons;
			}
		}

		
		/// <summary>
		/// Turns a byte count given as text into megabytes, or gigabytes once above 1024 MB,
		/// rounded to one decimal place. For example 1610612736 bytes is 1536 MB, which is over
		/// 1024, so it becomes 1.5 with the strGB text. Text that does not parse counts as zero and
		/// gives 0 with the strMB text.
		/// </summary>
		private string GetSizeString(string sSize)
		{
			decimal iSize;
			try
			{
				iSize = Convert.ToDecimal(sSize);
			}
			catch
			{
				iSize = 0;
			}
			iSize /= 1048576;
			if(iSize > 1024)
			{
				iSize /= 1024;
				return Decimal.Round(iSize, 1) + " " + ResourceHelper.GetString("strGB");
			}
			else
			{
				return Decimal.Round(iSize, 1) + " " + ResourceHelper.GetString("strMB");
			}
			
		}

		/// <summary>
		/// Builds the attribute column text from the letters a, s, h and r in that fixed order, one
		/// for each flag set; a read-only archived file gives "ar" and a file with none of them an
		/// empty string.
		/// </summary>
		private string GetAttributes (FileSystemInfo f)
		{
			System.Text.StringBuilder buf = new System.Text.StringBuilder(5);
			if ((f.Attributes & FileAttributes.Archive) ==
			FileAttributes.Archive)
			{
				buf.Append("a");
			}
			if ((f.Attributes & FileAttributes.System) ==
			FileAttributes.System)
			{
				buf.Append("s");
			}
			if ((f.Attributes & FileAttributes.Hidden) ==
			FileAttributes.Hidden)
			{
				buf.Append("h");
			}
			if ((f.Attributes & FileAttributes.ReadOnly) ==
			FileAttributes.ReadOnly)
			{
				buf.Append("r");
			}
			return buf.ToString();
		}

		/// <summary>
		/// The plain values index the tree's images (in ShellIcons.DefaultShellIcons order); the
		/// selected variants are shell32.dll icon indexes (ShellIcons.Shell32Icons), passed when
		/// drive rows are drawn in the list view. Any drive type not listed here gets the
		/// fixed-drive values.
		/// </summary>
		private int GetDriveIconIndex(string path, bool selected)
		{
			Kernel32Api.DriveType dt = Kernel32Api.GetDriveType(path);
			switch (dt)
			{
				case Kernel32Api.DriveType.CDROM:
					return selected == false ? 8 : 11;
				case Kernel32Api.DriveType.Fixed:
					return selected == false ? 5 : 8;
				case Kernel32Api.DriveType.RAMDisk:
					return selected == false ? 9 : 12;
				case Kernel32Api.DriveType.Removable:
					return selected == false ? 4 : 6;
				case Kernel32Api.DriveType.Remote:
					return selected == false ? 6 : 9;
				default:
					return selected == false ? 5 : 8;
			}
		}

		/// <summary>
		/// Hands the path to Process.Start; any failure to start is shown as a message box and not
		/// passed to the caller.
		/// </summary>
		public void LaunchRegisteredFile(string fileName)
		{
			Process p = new Process();
			p.StartInfo.FileName = fileName;
			try
			{
				p.Start();
			}
			catch
			{
				MessageBox.Show(ResourceHelper.GetString("strExeFailed"), ResourceHelper.GetString("strConvertTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			
		}

		/// <summary>
		/// Deletes each path in turn, as a file when File.Exists finds it and otherwise as a folder
		/// with all its contents. withMessage asks once for the whole batch; answering No deletes
		/// nothing.
		/// </summary>
		public void DeleteFiles(string[] fileNames, bool withMessage)
		{
			if(fileNames.Length == 0)
				return;
			string confirmDelete = null;
			if(withMessage)
			{
				if(fileNames.Length > 1)
				{
					confirmDelete = ResourceHelper.GetString("strConfirmDeleteMore");
				}
				else
				{
					confirmDelete = ResourceHelper.GetString("strConfirmDelete1")+ Path.GetFileName(fileNames[0]) + ResourceHelper.GetString("strConfirmDelete2");
				}
			}
			DialogResult result = DialogResult.Yes;
			if(withMessage)
			{
				result = MessageBox.Show(confirmDelete, ResourceHelper.GetString("strConfDelTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
			if(result == DialogResult.Yes)
			{
				for(int i = 0; i < fileNames.Length; i++)
				{
					if(File.Exists(fileNames[i]))
					{
						try
						{
							
							FileInfo fileInfo = new FileInfo(fileNames[i]);
							// ReadOnly is the flag with value 1, so subtracting 1 clears exactly
							// that flag; a read-only file must lose it before Delete can remove
							// it.
							if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
							{
								fileInfo.Attributes = fileInfo.Attributes - 1;
							}
							fileInfo.Delete();
							
						}
						catch (Exception excpt)
						{
							DialogResult value = MessageBox.Show(ResourceHelper.GetString("strDeletionFailed").Replace("%s", fileNames[i]) + ":\n" + excpt.Message, ResourceHelper.GetString("strConverterName"), MessageBoxButtons.AbortRetryIgnore,MessageBoxIcon.Exclamation);
							// Retry tries the one path again without a new confirmation; a further
							// failure shows its own dialog, and Abort there ends only that retry,
							// not this loop. Ignore moves on to the next path.
							if(value == DialogResult.Retry)
							{
								DeleteFiles(new string[]{fileNames[i]}, false); 
							}
							else if(value == DialogResult.Abort)
								break;
						}
					}
					else
					{
						try
						{
							// Reached for any path that is not an existing file, including one
							// that does not exist at all, which then fails into the dialog below.
							Directory.Delete(fileNames[i], true);
						}
						catch (Exception excpt)
						{
							DialogResult value = MessageBox.Show(ResourceHelper.GetString("strDeletionFailed").Replace("%s", fileNames[i]) + ":\n" + excpt.Message, ResourceHelper.GetString("strConverterName"), MessageBoxButtons.AbortRetryIgnore,MessageBoxIcon.Exclamation);
							// Same Retry, Abort and Ignore handling as for files.
							if(value == DialogResult.Retry)
							{
								DeleteFiles(new string[]{fileNames[i]}, false); 
							}
							else if(value == DialogResult.Abort)
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// fileName is the new path and oldName the current one. Returns true when the move
		/// succeeded; on any failure shows strRenameFailed and returns false.
		/// </summary>
		public bool RenameFile(string fileName, string oldName)
		{
			try
			{
				if(File.Exists(oldName))
				{
					File.Move(oldName, fileName);
				}
				else
				{
					Directory.Move(oldName, fileName);
				}
				
			}
			catch 
			{
				MessageBox.Show(ResourceHelper.GetString("strRenameFailed"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// types selects which drive kinds pass: index 0 fixed drives, 1 removable and CD-ROM
		/// drives, 2 network drives; any other kind, such as a RAM disk, always passes. A drive
		/// already in the tree is kept as it is, and only a newly added drive gets its top-level
		/// folders and is expanded. Returns the passing drives, also stored in _drives.
		/// </summary>
		public string[] FindDrives(TreeNode rootNode, string extensions, bool[] types)
		{
			ArrayList drives = new ArrayList();
			_drives = Directory.GetLogicalDrives();
			for(int i = 0; i < _drives.Length; i++)
			{
				// Tree nodes use the drive name without its trailing separator, so "C:\" becomes
				// "C:" and "/" an empty name. The duplicate check below compares against this form.
				string s = _drives[i].TrimEnd(Path.DirectorySeparatorChar);
				Kernel32Api.DriveType dt = Kernel32Api.GetDriveType(_drives[i]);
				switch (dt)
				{
					case Kernel32Api.DriveType.Removable:
						if(types[1] == false) 
							continue;
						break;
					case Kernel32Api.DriveType.CDROM:
						if(types[1] == false) 
							continue;
						break;
					case Kernel32Api.DriveType.Remote:
						if(types[2] == false) 
							continue;
						break;
					case Kernel32Api.DriveType.Fixed:
						if(types[0] == false) 
							continue;
						break;
				}
				// Added to the result even when its node already exists, so the returned array
				// lists every passing drive.
				drives.Add(_drives[i]);
				bool inTree = false;
				foreach (TreeNode node in rootNode.Nodes)
				{
					if(node.Text == s)
					{
						inTree = true;
						break;
					}
				}
				if(inTree == false)
				{
					TreeNode appendNode = rootNode.Nodes.Add(s);
					appendNode.Name = s;
					appendNode.ImageIndex = GetDriveIconIndex(_drives[i], false);
					appendNode.SelectedImageIndex = appendNode.ImageIndex;	
					try
					{
						DirectoryInfo driveDir = new DirectoryInfo(_drives[i]);
						if(Directory.Exists(_drives[i]))
						{
							// may cause UnauthorizedAccessException 
							DirectoryInfo[] subDirs = null;
							try
							{
								subDirs = driveDir.GetDirectories();
							}
							catch(Exception excpt)
							{
								Logging.Log(this, excpt);
								// An unreadable drive keeps its node but gets no folders and is
								// not expanded.
								if(subDirs == null)
								{
									continue;
								}
							}
							for (int iDir = 0; iDir < subDirs.Length; iDir++)
							{
								// Hidden folders are left out; a folder is shown only if its own
								// files match extensions, or always for "*.*", so a folder whose
								// matches lie only deeper is not listed here.
								if(IsHidden(subDirs[iDir]) == false)
								{
									ArrayList lFiles = GetTheFiles(extensions, subDirs[iDir].FullName);
									if((lFiles != null && lFiles.Count > 0) || extensions == "*.*")
									{
										TreeNode subdirNode = appendNode.Nodes.Add(subDirs[iDir].Name);
										subdirNode.Name = subDirs[iDir].Name;
										subdirNode.ImageIndex = 2;
										subdirNode.SelectedImageIndex = 2;
									}
								}
							}
						}
					}
					catch(Exception excp)
					{
						Logging.Log(this, excp);

					}
					// Expanded once its folders are in: Mono raises AfterExpand, which loads their
					// own sub-folders, only for a node that has children.
					appendNode.Expand();
				}
			}
			rootNode.Expand();
			_drives = (string[])drives.ToArray(typeof(string));
			return _drives;
		}

		/// <summary>
		/// Only removes nodes whose drive type is now filtered out, using the same index meaning as
		/// FindDrives; drives that become allowed again come back through FindDrives.
		/// </summary>
		public void UpdateVisibleDrives(TreeNode rootNode, bool[] types)
		{
			for (int i = 0; i < rootNode.Nodes.Count; i++)
			{
				Kernel32Api.DriveType dt = Kernel32Api.GetDriveType(rootNode.Nodes[i].Text);
				switch (dt)
				{
					case Kernel32Api.DriveType.Removable:
						if(types[1] == false) 
						{
							rootNode.Nodes[i].Remove();
							// Removing shifts the later nodes down by one, so the index steps back
							// to visit the node that moved into this place.
							i--;
						}
						break;
					case Kernel32Api.DriveType.CDROM:
						if(types[1] == false) 
						{
							rootNode.Nodes[i].Remove();
							i--;
						}
						break;
					case Kernel32Api.DriveType.Remote:
						if(types[2] == false) 
						{
							rootNode.Nodes[i].Remove();
							i--;
						}
						break;
					case Kernel32Api.DriveType.Fixed:
						if(types[0] == false) 
						{
							rootNode.Nodes[i].Remove();
							i--;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Adds a node for each folder on disk under upperNode that has no node yet, and with
		/// recursive set does the same for the whole subtree. Errors such as denied access are
		/// logged and end the work below that node.
		/// </summary>
		public void GetSubDirs(TreeNode upperNode, bool recursive, string extensions)
		{
			try
			{
				TreeNode subDirNode = null;
				DirectoryInfo upperDir = new DirectoryInfo(LogPath(upperNode.FullPath + Path.DirectorySeparatorChar));
				if (upperDir.Exists) 
				{
					try
					{
						DirectoryInfo[] subDirs = upperDir.GetDirectories();
						for (int iDir = 0; iDir < subDirs.Length; iDir++)
						{
							// Find with true searches all descendants, so a same-named folder
							// deeper down can match; comparing FullPath keeps only a direct child.
							TreeNode[] existing = upperNode.Nodes.Find(subDirs[iDir].Name ,true);
							bool found = false;
							for (int returnedNode = 0; returnedNode < existing.Length; returnedNode++)
							{
								TreeNode tn = existing[returnedNode];
								if(upperNode.FullPath + Path.DirectorySeparatorChar + subDirs[iDir].Name == tn.FullPath)
								{
									subDirNode = tn;
									found = true;
									break;
								}
							}
							if(existing.Length == 0 || !found)
							{
								subDirNode = upperNode.Nodes.Add(subDirs[iDir].Name);
								subDirNode.Name = subDirNode.Text;
								subDirNode.ImageIndex = 2;
								subDirNode.SelectedImageIndex = 2;
							}
							if(recursive)
							{
								GetSubDirs(subDirNode, true, extensions);
							}
						}
					}
					catch(Exception excpt)
					{
						Logging.Log(this, excpt);
					}
					

				}
			}
			catch(Exception exc)
			{
				Logging.Log(this, exc);
			}
		}

		public FileView AddFilesToView(TreeNode selNode, ListView view, ref int subDirIndex, string wildcard, string selectedItem)
		{
			try
			{
				// The view is cleared even when selNode is null and null is returned.
				view.Items.Clear();
				if(wildcard != "*.*")
				{
					view.Columns[0].Text = ResourceHelper.GetString("strFile") + " (" + wildcard + ")";
				}
				else
				{
					view.Columns[0].Text = ResourceHelper.GetString("strFile");
				}
				if (selNode == null)
					return null;
				Cursor.Current = Cursors.WaitCursor;
				string currentPath = LogPath(selNode.FullPath + Path.DirectorySeparatorChar);
				// A folder node's selected image changes from 2 to 3 once its contents have been
				// shown.
				if(selNode.SelectedImageIndex == 2)
				{
					selNode.SelectedImageIndex = 3;
				}
				_ilImagesLarge = new ImageList();
				_ilImagesSmall = new ImageList();
				_ilImagesLarge.ColorDepth = ColorDepth.Depth32Bit;
				_ilImagesSmall.ColorDepth = ColorDepth.Depth32Bit;
				_ilImagesLarge.ImageSize = new Size(32, 32);
				_ilImagesSmall.ImageSize = new Size(16, 16);
				int start = 0;
				// i is the position of the last image added; every row takes the next one, so rows
				// and images stay in step. With the ".." row first, folder rows start at image 1.
				int i = -1;
				view.LargeImageList = _ilImagesLarge;
				view.SmallImageList = _ilImagesSmall;  
				if(selNode.Parent != null)
				{   // add ".."
					Image small = IconUtils.IconToAlphaBitmap(IconUtils.GetFolderIcon(IconUtils.IconSize.Small));
					Image large = IconUtils.IconToAlphaBitmap(IconUtils.GetFolderIcon(IconUtils.IconSize.Large));
					_ilImagesLarge.Images.Add(large);
					_ilImagesSmall.Images.Add(small);
					i++;
					ListViewItem it = view.Items.Add("..");
					it.ImageIndex = i;
					start = 1;
				}
				// Folder rows come from the tree's child nodes, not from the disk, so only folders
				// already loaded into the tree appear.
				for(int iDir = 0; iDir < selNode.Nodes.Count; iDir++)
				{   // add all folders
					DirectoryInfo dir = new DirectoryInfo(LogPath(selNode.Nodes[iDir].FullPath + Path.DirectorySeparatorChar));
					Image small = null;
					Image large = null;
					if(IsDrive(dir))
					{
						int iIndex = GetDriveIconIndex(selNode.Nodes[iDir].Text, true);
						small = IconUtils.IconToAlphaBitmap(ShellIcons.IconFromFile(Path.Combine(Environment.SystemDirectory, "shell32.dll"), IconUtils.IconSize.Small, iIndex));
						large = IconUtils.IconToAlphaBitmap(ShellIcons.IconFromFile(Path.Combine(Environment.SystemDirectory, "shell32.dll"), IconUtils.IconSize.Large, iIndex));
					}
					else
					{
						small = IconUtils.IconToAlphaBitmap(IconUtils.GetFolderIcon(IconUtils.IconSize.Small));
						large = IconUtils.IconToAlphaBitmap(IconUtils.GetFolderIcon(IconUtils.IconSize.Large));
					}
					_ilImagesLarge.Images.Add(large);				
					_ilImagesSmall.Images.Add((Image)small.Clone());
	
					i++;
					ListViewItem item = view.Items.Add(selNode.Nodes[iDir].Text, iDir + start);
					item.ImageIndex = i;
					if(IsDrive(dir))
					{
						try
						{
							// The node text is the drive name without the backslash, such as
							// "C:", which is the form the WMI DeviceID uses.
							string sDrive = selNode.Nodes[iDir].Text;
							string query = "win32_logicaldisk.deviceid=" + '"' + sDrive + '"';
							ManagementObject disk = new ManagementObject(query);
							disk.Get();
						
							// Size and FreeSpace are null for a drive that is not ready, which
							// shows strDiskNotReady; a failed query adds only one such column.
							object iSize = disk["Size"];
							if (iSize != null)
							{
								item.SubItems.Add(GetSizeString(iSize.ToString()));
							}
							else
							{
								item.SubItems.Add(ResourceHelper.GetString("strDiskNotReady"));
							}

							object iFree = disk["FreeSpace"];
							if (iFree != null) 
							{
								item.SubItems.Add(GetSizeString(iFree.ToString()));
							}
							else
							{
								item.SubItems.Add(ResourceHelper.GetString("strDiskNotReady"));	
							}
							view.Columns[2].Text = ResourceHelper.GetString("strSpaceFree");
						}
						catch
						{
							item.SubItems.Add(ResourceHelper.GetString("strDiskNotReady"));
						}
					}
					else
					{
						item.SubItems.Add("");
						DateTime dLastAccessTime = dir.LastWriteTime;
						item.SubItems.Add(dLastAccessTime.ToShortDateString() + " " + dLastAccessTime.ToShortTimeString());
						item.SubItems.Add(GetAttributes(dir));
						// The third column header is set by the last folder or drive row: change
						// time for a folder, free space for a drive whose query succeeded.
						view.Columns[2].Text = ResourceHelper.GetString("strChanged");
					}
			
				}

				if(selNode.Nodes.Count > 0)
				{
					// Counts the folder rows only; the ".." row is not included, so with a parent
					// node the file rows start at subDirIndex + 1.
					subDirIndex = selNode.Nodes.Count; 
				}
				else
				{
					subDirIndex = -1;
				}
					

				ArrayList theFiles = GetTheFiles(wildcard, currentPath) ;
				int selectedIndex = -1;
				// The view's Tag keeps the node path last shown; selectedItem is reselected only
				// when the same folder is shown again, such as on a refresh.
				string oldPath = (view.Tag == null) ? string.Empty : view.Tag.ToString();
				view.Tag = selNode.FullPath;
				if(theFiles != null)
				{
					int tmp = _ilImagesLarge.Images.Count;
					int increment = 0;
					int k = -1;
					foreach(string s in theFiles)
					{
						k++;
						FileInfo f = new FileInfo(s);
						ImageListUtils.AddIcon(IconUtils.GetFileIcon(Path.GetExtension(s), IconUtils.IconSize.Small), _ilImagesSmall);
						ImageListUtils.AddIcon(IconUtils.GetFileIcon(Path.GetExtension(s), IconUtils.IconSize.Large), _ilImagesLarge);
						i++;
						ListViewItem item = view.Items.Add(Path.GetFileName(s), tmp + k - increment);
						item.ImageIndex = i;
						if((oldPath == selNode.FullPath) && (Path.GetFileName(s) == selectedItem))
						{
							view.SelectedIndices.Add(view.Items.Count - 1); 
							selectedIndex = view.Items.Count - 1;
						}	
						// Files show their size in raw bytes, unlike drives, which GetSizeString
						// formats.
						item.SubItems.Add(f.Length.ToString());
						DateTime dLastAccessTime = f.LastWriteTime;
						item.SubItems.Add(dLastAccessTime.ToShortDateString() + " " + dLastAccessTime.ToShortTimeString());
						item.SubItems.Add(GetAttributes(f));
					}
					return new FileView(currentPath, subDirIndex, selectedIndex);
				}
				else
				{
					return new FileView(currentPath, subDirIndex, selectedIndex);
				}
			}
			catch (Exception e)
			{
				// Any error gives null, and the finally block restores the cursor in every case,
				// including the early null return.
				Logging.Log(this, "AddFilesToView", e.Message, LoggingType.Fehler);
				return null;
			}
			finally 
			{
				Cursor.Current = Cursors.Default;
			}
		}	

		/// <summary>
		/// searchPath may be absolute or relative to rootNode's folder; it returns null when
		/// neither exists. First it walks the loaded nodes, one path part per level with case
		/// ignored, and selects and returns the match.
		/// </summary>
		public TreeNode FindDirectory(TreeNode rootNode, string searchPath)
		{
			if(!Directory.Exists(searchPath))
			{
				if(!Directory.Exists(Path.Combine(LogPath(rootNode.FullPath), searchPath)))
				{
					return null;
				}
			}
			if(searchPath[searchPath.Length - 1] == Path.DirectorySeparatorChar)
			{
				searchPath = searchPath.Remove(searchPath.Length - 1, 1);
			}

			string[] dirs = searchPath.Split(Path.DirectorySeparatorChar);
			TreeNode tn = null;
			foreach (TreeNode child in rootNode.Nodes)
			{
				if(child.Text.ToLower() == dirs[0].ToLower())	
				{
					tn = child;
					// A component that has no matching child ends the walk without a match.
					for(int i = 1; i < dirs.Length; i++)
					{
						TreeNode parent = tn;
						for(int j = 0; j < tn.Nodes.Count; j++)
						{
							if(tn.Nodes[j].Text.ToLower() == dirs[i].ToLower())
							{
								tn = tn.Nodes[j];
								break;
							}
						}
						if(tn == parent)
						{
							tn = null;
							break;
						}
					}
					break;
				}
			}
			if(tn != null && dirs[dirs.Length - 1].ToLower() == tn.Text.ToLower())
			{
				rootNode.TreeView.SelectedNode = tn;
				return tn;
			}
			else
			{
				// Otherwise the path is loaded: for "C:\Data\Old\x" the base is "C:\Data", whose
				// whole subtree is read with GetSubDirs before the search is tried again. A path
				// of one part, such as "C:", cannot be loaded this way and gives null.
				string[] pathComponents = searchPath.Split(Path.DirectorySeparatorChar);
				if(pathComponents.Length < 2)
					return null;
				string baseDir = AddPathSeperator(pathComponents[0]) + pathComponents[1];
				// Searches from the tree's first top-level node, whatever rootNode was passed in.
				TreeNode baseNode = FindDirectory(rootNode.TreeView.Nodes[0], baseDir);
				if(baseNode != null)
				{
					GetSubDirs(baseNode, true, "*.*");
					tn = FindDirectory(rootNode.TreeView.Nodes[0], searchPath);
					rootNode.TreeView.SelectedNode = tn;
					// Loading and searching repeat until the node is found and attached to a
					// TreeView, or until a load adds no new nodes.
					while(tn == null || tn.TreeView == null)
					{
						int nodeCount = rootNode.TreeView.GetNodeCount(true);
						// Each pass loads below the node that is selected, which is the last
						// search result, and a pass that adds no nodes stops the loop with tn as
						// it stands.
						GetSubDirs(rootNode.TreeView.SelectedNode, true, "*.*");
						if(rootNode.TreeView.GetNodeCount(true) == nodeCount)
							break;
						tn = FindDirectory(rootNode.TreeView.Nodes[0], searchPath);
						rootNode.TreeView.SelectedNode = tn;
					}
				}
				return tn;
			}
		}
		#endregion

		#region static methods

		private static bool IsHidden(FileSystemInfo fsi)
		{
			return (fsi.Attributes & FileAttributes.Hidden) != 0;
		}

		public static bool IsDrive(FileSystemInfo fileSystemInfo)
		{
			// Matches drive roots such as "C:" or "C:\": two or three characters including a
			// colon.
			return ((fileSystemInfo.FullName.Length == 2 || fileSystemInfo.FullName.Length == 3) && fileSystemInfo.FullName.IndexOf(":") != -1);
		}

		/// <summary>
		/// Collects matching files from path and every folder below it into files, depth first, and
		/// returns the same list. When a folder cannot be listed, GetTheFiles gives null and
		/// AddRange throws, so the catch returns and that folder's subtree is skipped while its
		/// siblings go on.
		/// </summary>
		public static ArrayList SubDirsAllFiles(ArrayList files, string extensions, string path)
		{
			try
			{
				if(Directory.Exists(path))
				{
					ArrayList fs = GetTheFiles(extensions, path);
					files.AddRange(fs);
					string[] paths = Directory.GetDirectories(path);
					foreach (string p in paths)
					{
						SubDirsAllFiles(files, extensions, p);
					}

				}
				return files;
			}
			catch
			{
				return files;
			}
		}

		/// <summary>
		/// Strips the root node's text and the separator after it from a tree path. With a root
		/// text of 8 characters the first 9 are removed, so "&lt;root&gt;\C:\Data\" becomes
		/// "C:\Data\". A path no longer than that offset, such as the root's own path, is returned
		/// unchanged.
		/// </summary>
		public static string LogPath(string sFullPath)
		{
			int iOffset = ResourceHelper.GetString("strRootNode").Length + 1;
			if(iOffset >= sFullPath.Length)
				return sFullPath;
			else
				return sFullPath.Remove(0, iOffset);
		}

		public static string AddPathSeperator(string path)
		{
			// An empty path (the part before the first "/" of a rooted path) becomes the root.
			if(path.Length == 0 || path[path.Length - 1] != Path.DirectorySeparatorChar)
				path += Path.DirectorySeparatorChar;
			return path;
		}

		/// <summary>
		/// Returns null when dir does not exist, read access is not granted or listing fails, and
		/// otherwise a list, possibly empty. wildcard holds patterns separated by ';'.
		/// </summary>
		public static ArrayList GetTheFiles (string wildcard, string dir)
		{
			if(!Directory.Exists(dir))
				return null;
			CodeAccessPermission permission = new FileIOPermission(FileIOPermissionAccess.Read, dir);
			try
			{
				permission.Demand();
			}
			catch
			{
				return null;
			}

			ArrayList lReturn = new ArrayList();
			List<string> lWildcards = new List<string>(wildcard.Split(';'));
			string[] files = null;
			try
			{
				files = Directory.GetFiles(dir, "*.*");
			}
			catch
			{
				return null;
			}
			foreach (string file in files)
			{
				foreach(string extension in lWildcards)
				{
					// A pattern matches when it is "*.*", when it is "*" plus the file's extension
					// in lower case, so "*.txt" takes "A.TXT" but "*.TXT" takes nothing, or when
					// it contains the file name, case ignored.
					if(extension == "*.*" || extension == "*" + Path.GetExtension(file).ToLower() || extension.ToLower().Contains(Path.GetFileName(file).ToLower()  ))
					{
						lReturn.Add(file);
					}
				}
			}
			return lReturn;
		}
		#endregion
	}

	/// <summary>
	/// Result of AddFilesToView: the folder path shown, the folder row count from subDirIndex and
	/// the selected row or -1. CurrentNode is not set by the constructor and stays null until
	/// assigned.
	/// </summary>
	public class FileView
	{
		// Fields
		private TreeNode _currentNode;
		private string _path;
		private int _subIndex;
		private int _selectedIndex;
		public FileView(string currentPath, int subIndex, int selectedIndex)
		{
			_path = currentPath;
			_subIndex = subIndex;
			_selectedIndex = selectedIndex;
		}

		#region Properties

		public TreeNode CurrentNode
		{
			set
			{
				_currentNode = value;
			}
			get
			{
				return _currentNode;
			}
		}

		public string Path
		{
			get
			{
				return _path;
			}
		}

		public int SubDirIndex
		{
			get
			{
				return _subIndex;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}
		}

		#endregion
	}
}
