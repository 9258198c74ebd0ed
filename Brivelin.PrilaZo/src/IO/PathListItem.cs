using System;
using System.IO;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// A path with flags
	/// </summary>
	public class PathListItem : ICloneable
	{
		string _path;
		PathFlags _flags;

		/// <summary>
		/// Un-parameterized public constructor for the PathListItem class
		/// </summary>
		public PathListItem()
			: this(String.Empty, PathFlags.None)
		{
		}
		/// <summary>
		/// Parameterized public constructor for the PathListItem class
		/// </summary>
		/// <param name="path">The string value of the path</param>
		public PathListItem(string path)
			: this(path, PathFlags.None)
		{
			// The one-argument constructor marks http, https and ftp paths as Network; the
			// two-argument constructor keeps the flags exactly as given.
			if (IsNetworkPath(path))
				this._flags |= PathFlags.Network;
		}
		/// <summary>
		/// Parameterized public constructor for the PathListItem class
		/// </summary>
		/// <param name="path">The string value of the path</param>
		/// <param name="flags">The PathFlags of the path</param>
		public PathListItem(string path, PathFlags flags)
		{
			this._path = path;
			this._flags = flags;
		}
		/// <summary>
		/// Returns a clone of the PathListItem
		/// </summary>
		/// <returns>The cloned PathListItem</returns>
		public object Clone()
		{
			return new PathListItem(this.Path, this.Flags);
		}
		/// <summary>
		/// Property for setting and getting the path of this PathListItem
		/// </summary>
		public string Path
		{
			get
			{
				return _path;
			}
			set
			{
				// A ReadOnly item quietly ignores a new path instead of throwing. Setting a path
				// never clears Network, it only adds it.
				if (FlagSet.AllFlagsSet(_flags, PathFlags.ReadOnly))
					return;
				this._path = value;
				if (IsNetworkPath(this._path))
					this._flags |= PathFlags.Network;
			}
		}
		/// <summary>
		/// Property for setting and getting the flags of this PathListItem
		/// </summary>
		public PathFlags Flags
		{
			get
			{
				return _flags;
			}
			set
			{
				this._flags = value;
			}
		}
		/// <summary>
		/// Property for setting and getting the read-only flag of this PathListItem
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				// True when bit 1 is already set in the flags.
				return (int)this._flags == ((int)this._flags | 1);
			}
			set
			{
				if (value)
					this._flags |= PathFlags.ReadOnly;
				else
					this._flags &= ~PathFlags.ReadOnly;
			}
		}
		/// <summary>
		/// Property for setting and getting the network flag of this PathListItem
		/// </summary>
		public bool IsNetwork
		{
			get
			{
				return (int)this._flags == ((int)this._flags | 2);
			}
			set
			{
				if (value)
					this._flags |= PathFlags.Network;
				else
					this._flags &= ~PathFlags.Network;
			}
		}
		/// <summary>
		/// Returns the absolute path considering the _path property of this PathListItem
		/// </summary>
		/// <param name="relativePath">The relative path as a string starting with the asterisk character</param>
		/// <returns>The absolute path or null if either the 'relativePath' argument is null or any exception occures while combinging the paths
		/// or the combined path cannot be found as a file</returns>
		public string GetAbsolutePath(string relativePath)
		{
			if (this._path == null || relativePath == null)
				return null;
			//no relative path, return argument
			if(!IsRelativePath(relativePath))
				return relativePath;
			string fullpath;
			if (this.IsNetwork)
			{
				// Network paths are joined with "/" and are not checked for existence, unlike
				// local paths, which must exist as a file.
				fullpath = (string)this._path.Clone();
				if (!fullpath.EndsWith(@"/"))
					fullpath += "/";

				// Remove(0, 1) drops the leading asterisk; then one leading separator is stripped
				// so the join does not produce a double slash.
				fullpath += RemoveLeadingSeperatorChar(relativePath.Remove(0, 1));
				return fullpath;
			}
			else
			{
				try
				{
					fullpath = System.IO.Path.Combine(this._path, RemoveLeadingSeperatorChar(relativePath.Remove(0, 1)));
					if (File.Exists(fullpath))
						return fullpath;
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex);
				}
			}
			return null;
	}
		/// <summary>
		/// Eturns the relative path considering the _path property of this PathListItem
		/// </summary>
		/// <param name="filePath">The absolute path as a string</param>
		/// <returns>The relative path with the asterisk character prepended or null if either the 'relativePath' 
		/// argument is null or any exception occures while combinging the paths</returns>
		public string GetRelativePath(string filePath)
		{
			if(this._path == null || filePath == null)
				return null;
			// Prefix match with case ignored that must end at a folder boundary, so the base
			// "C:\ab" does not match "C:\abc\x".
			if(filePath.Length < this._path.Length)
				return null;
			string basePath = filePath.Substring(0, this._path.Length);
			if(String.Compare(basePath, this._path, true) == 0 &&
				(filePath.Length == this._path.Length || this._path.Length == 0 ||
				IsSeparatorChar(this._path[this._path.Length - 1]) || IsSeparatorChar(filePath[this._path.Length])))
			{
				string subPath = filePath.Substring(this._path.Length, filePath.Length - this._path.Length);
				try
				{
					// The result is the asterisk joined to the remainder, e.g. "*\sub\f.txt",
					// which GetAbsolutePath can expand again.
					return System.IO.Path.Combine(GlobalConfig.RelativePathAsteriskChar.ToString(), RemoveLeadingSeperatorChar(subPath));
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex);
				}
			}
			return null;
		}
		private static bool IsSeparatorChar(char c)
		{
			return c == System.IO.Path.DirectorySeparatorChar || c == System.IO.Path.AltDirectorySeparatorChar || c == '\\';
		}
		/// <summary>
		/// Returns the sub path considering the _path property of this PathListItem
		/// </summary>
		/// <param name="filePath">The absolute path as a string to be stripped</param>
		/// <returns>The sub path or null if either the 'relativePath' argument is null </returns>
		public string GetSubPath(string basePath)
		{
			if(this._path == null || basePath == null)
				return null;
			if(this._path.Length < basePath.Length)
				return null;
			string path = this._path.Substring(0, basePath.Length);
			if(String.Compare(path, basePath, true) == 0)
			{
				string subPath = this._path.Substring(basePath.Length, this._path.Length - basePath.Length);
				return RemoveLeadingSeperatorChar(subPath);
			}
			return null;
		}
		/// <summary>
		/// Checks wether the path starts with the asterisk character
		/// </summary>
		/// <param name="path">The path as a string to be checked</param>
		/// <returns>True if the path starts with the asterisk, otherwise false</returns>
		public static bool IsRelativePath(string path)
		{
			if (String.IsNullOrEmpty(path))
				return false;
			//no asterisk, no relative path
			return (path[0] == GlobalConfig.RelativePathAsteriskChar);
		}

		/// <summary>
		/// Removes any leading delimiter chars from the path argument
		/// </summary>
		/// <param name="path">The path to be cleaned</param>
		/// <returns>The cleaned path</returns>
		public static string RemoveLeadingSeperatorChar(string path)
		{
			if (String.IsNullOrEmpty(path))
				return path;
			// Only one leading character is removed; "\\x" becomes "\x".
			if (path[0] == System.IO.Path.DirectorySeparatorChar || path[0] == System.IO.Path.AltDirectorySeparatorChar ||
				path[0] == System.IO.Path.VolumeSeparatorChar || path[0] == '/')//the later is especially provided for network paths
				return path.Remove(0, 1);
			return path;
		}

		/// <summary>
		/// Checks whether the path a network path, i.e. http://host.domain.xy
		/// but NOT network shares (\\server\share)
		/// </summary>
		/// <param name="path">The path to be checked</param>
		/// <returns>True if the path denots a network path else false</returns>
		public static bool IsNetworkPath(string path)
		{
			if (String.IsNullOrEmpty(path))
				return false;
			if (path.StartsWith("http://") || path.StartsWith("https://") || path.StartsWith("ftp://"))
				return true;
			else
				return false;
		}


	}
}
