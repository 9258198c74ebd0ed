using System;
using System.IO;
using Brivelin.PrilaZo;

namespace Brivelin.CyCatalog.ProducerCatalog
{
	/// <summary>
	/// Unpacks a zip archive into a target directory; both paths must be non-empty before
	/// UnzipZipFile does anything.
	/// </summary>
	class ProducerCatalogZipFileHandler
	{
		private bool _isInit;
		string _fullZipFileName = string.Empty;
		string _targetDir = string.Empty;

		/// <summary>
		/// Standard constructor
		/// </summary>
		public ProducerCatalogZipFileHandler()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theFullZipFileName">Full zip filename</param>
		/// <param name="theTargetDir">Target directory</param>
		public ProducerCatalogZipFileHandler(string theFullZipFileName, string theTargetDir)
		{
			_fullZipFileName = theFullZipFileName;
			_targetDir = theTargetDir;

			// An empty name or directory leaves the instance uninitialised, and UnzipZipFile then
			// returns false.
			if ((theFullZipFileName.Length > 0) && (theTargetDir.Length > 0))
			{
				_isInit = true;
			}
		}

		/// <summary>
		/// gets/sets the full zip filename
		/// </summary>
		public string FullZipFileName
		{
			get { return this._fullZipFileName; }
			set 
			{
				this._fullZipFileName = value;
				// The flag is only ever raised here, never cleared, so setting a value back to
				// empty keeps IsInit true.
				this.InitParameters();
			}
		}

		/// <summary>
		/// gets/sets the target directory
		/// </summary>
		public string TargetDir
		{
			get { return this._targetDir; }
			set 
			{
				this._targetDir = value;
				this.InitParameters();
			}
		}

		/// <summary>
		/// Returns if the instance is initialized
		/// </summary>
		public bool IsInit
		{
			get { return this._isInit; }
		}

		/// <summary>
		/// used to unzip the XML-file to a target directory.
		/// </summary>
		/// <returns></returns>
		public bool UnzipZipFile()
		{
			ICSharpCode.SharpZipLib.Zip.ZipEntry currentEntry;
			string path;
			string filename;
			int size;
			byte[] data = new byte[2048];
			bool returnValue;
			
			if (_isInit)
			{
				if(ExistingZipFile(this._fullZipFileName))
				{
					// The target directory is created up front so entries without a directory part
					// can be written straight into it.
					if (!this.ExistingDirectories(this._targetDir))
					{
						this.CreateDirectories(this._targetDir);
					}
				
					try
					{
						using (ICSharpCode.SharpZipLib.Zip.ZipInputStream zipfiles = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(this._fullZipFileName)))
						{
							// now cycle all files contained in the zip file
							while ((currentEntry = zipfiles.GetNextEntry()) != null)
							{
								path = Path.GetDirectoryName(currentEntry.Name);
								filename = Path.GetFileName(currentEntry.Name);

								// first create all directories
								if (path.Length > 0)
								{
									// Directories are created from the entry path before the file,
									// because File.Create does not create missing folders.
									Directory.CreateDirectory(this.GetEntryTargetPath(path));
								}

								// If no fileName exists go to the next zipfile.
								// Thus it's not to check whether its a directory or not
								// because a directory has no filename.
								if (filename != string.Empty)
								{
									// Entries whose full path lands outside the target directory
									// make GetEntryTargetPath throw, which ends the whole
									// extraction with false.
									using (FileStream streamWriter = File.Create(this.GetEntryTargetPath(currentEntry.Name.Replace("/", @"\\"))))
									{
										size = 2048;
										data = new byte[2048];
										
										while (true)
										{
											// Read returns 0 at the end of the current entry,
											// which ends this loop; GetNextEntry then moves on to
											// the next entry.
											size = zipfiles.Read(data, 0, data.Length);
											
											if (size > 0)
											{
												streamWriter.Write(data, 0, size);
											}
											else
											{
												break;
											}
										}
									}		// using FileStream
								}
							}			// while
						}				// using ZipInputStream
						returnValue = true;
					}
                    catch (Exception errObj)
                    {
                        // Every exception is logged and turned into a false return, so callers
                        // only see success or failure.
                        Logging.Log(this, "ProducerCatalogZipFileHandler.UnzipZipFile", errObj.ToString(), LoggingType.Error);
                        errObj = null;
						returnValue = false;
                    }
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			return returnValue;
		}

		/// <summary>
		/// Returns the full path of a zip entry below the target directory
		/// </summary>
		/// <param name="entryName">relative name of the entry</param>
		/// <returns>full path</returns>
		private string GetEntryTargetPath(string entryName)
		{
			string baseDir = Path.GetFullPath(this._targetDir);
			// The trailing separator stops a sibling like "C:\cat2" from matching a base of
			// "C:\cat".
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDir += Path.DirectorySeparatorChar;
			}

			string fullPath = Path.GetFullPath(Path.Combine(this._targetDir, entryName));
			// A separator is added to fullPath too, so an entry resolving to the target directory
			// itself still passes the prefix test.
			if (!(fullPath + Path.DirectorySeparatorChar).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
			{
				throw new IOException("Zip entry '" + entryName + "' lies outside of the target directory.");
			}

			return fullPath;
		}

		/// <summary>
		/// Used to initialize some member-vars
		/// </summary>
		private void InitParameters()
		{
			if ((_fullZipFileName.Length > 0) && (_targetDir.Length > 0))
			{
				_isInit = true;
			}
		}

		private bool ExistingZipFile(string fullZipFileName)
		{
			FileInfo fileInfo;

			if (fullZipFileName.Length > 0)
			{
				fileInfo = new FileInfo(fullZipFileName);
				if (fileInfo.Exists)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		private bool ExistingDirectories(string theDirectoryName)
		{
			DirectoryInfo dirInfo;

			if (theDirectoryName.Length > 0)
			{
				dirInfo = new DirectoryInfo(theDirectoryName);
				if (dirInfo.Exists)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		private bool CreateDirectories(string theDirectoryName)
		{
			DirectoryInfo dirInfo;

			if (theDirectoryName.Length > 0)
			{
				dirInfo = new DirectoryInfo(theDirectoryName);
				dirInfo.Create();
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
