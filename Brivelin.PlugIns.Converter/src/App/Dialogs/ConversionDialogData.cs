/*
 * Holds the options of a directory conversion dialog: whether output stays in the same directory,
 * the structure and subdirectory flags, target and current directory, and how existing files are
 * handled. Instances copy into one another through CopyValuesTo, which the copy constructor and
 * Clone build on. ReadDefaults and WriteDefaults load and save five of the six values under fixed
 * option keys of a configuration category. AddDialogPages attaches a ConvertDirectoryPage that
 * works on this instance through the properties.
 */
using System;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PlugIns.Converter;

namespace App.Dialogs
{

	internal class ConversionDialogData : CyDialogData, ICyDialogDefaultsProvider, ICyDialogPageProvider
	{

		private bool withStructure;

		private bool withSubDirectories;

		/// <summary>
		/// Starts true, but ReadDefaults falls back to false when a stored SameDir option has a
		/// null value, so a fresh instance and one loaded from an empty option differ.
		/// </summary>
		private bool sameDirectory = true;

		private string targetDirectory = string.Empty;

		/// <summary>
		/// Copied by CopyValuesTo but never read or written by ReadDefaults or WriteDefaults, so it
		/// is not kept between sessions.
		/// </summary>
		private string currentDirectory = string.Empty;

		/// <summary>
		/// Starts as Ask, while ReadDefaults falls back to Replace for a stored option with a null
		/// value.
		/// </summary>
		private FileHandling fileHandling = FileHandling.Ask;

		internal ConversionDialogData()
		{
		}

		internal ConversionDialogData(ConversionDialogData source)
		{
			// Uses the base CopyValuesFrom with the source, which is how Clone produces an
			// independent instance with the same six values.
			CopyValuesFrom(source);
		}

		public override object Clone()
		{
			return new ConversionDialogData(this);
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			// A null destination is an error, but copying onto itself or onto another CyDialogData
			// subtype silently does nothing.
			if (object.ReferenceEquals(destination, null))
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("destination");
			}
			if (object.ReferenceEquals(destination, this))
			{
				return;
			}
			ConversionDialogData target = destination as ConversionDialogData;
			if (target == null)
			{
				return;
			}
			target.sameDirectory = sameDirectory;
			target.withStructure = withStructure;
			target.withSubDirectories = withSubDirectories;
			target.targetDirectory = targetDirectory;
			target.currentDirectory = currentDirectory;
			target.fileHandling = fileHandling;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			// Every option is still read after one is missing, so present values load even when
			// the method reports false. With SameDir missing and the other four present, four
			// fields change and the result is false.
			bool result = true;
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category != null)
			{
				CyConfigOption option = category.Options["SameDir"];
				if (option == null)
				{
					result = false;
				}
				else
				{
					// The casts assume the stored value has the field's type; any other type makes
					// the cast throw InvalidCastException.
					sameDirectory = ((option.Value != null) ? ((bool)option.Value) : false);
				}
				option = category.Options["WithStructure"];
				if (option == null)
				{
					result = false;
				}
				else
				{
					withStructure = ((option.Value != null) ? ((bool)option.Value) : true);
				}
				option = category.Options["WithSubDirs"];
				if (option == null)
				{
					result = false;
				}
				else
				{
					withSubDirectories = ((option.Value != null) ? ((bool)option.Value) : true);
				}
				option = category.Options["TargetDirectory"];
				if (option == null)
				{
					result = false;
				}
				else
				{
					targetDirectory = ((option.Value != null) ? ((string)option.Value) : string.Empty);
				}
				option = category.Options["FileHandling"];
				if (option == null)
				{
					result = false;
				}
				else
				{
					fileHandling = ((option.Value != null) ? ((FileHandling)option.Value) : FileHandling.Replace);
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			bool result = true;
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category != null)
			{
				// Uses the two-argument indexer; when it still yields null, that value is skipped
				// without changing the result.
				CyConfigOption option = category.Options["SameDir", true];
				if (option != null)
				{
					option.Value = sameDirectory;
				}
				option = category.Options["WithStructure", true];
				if (option != null)
				{
					option.Value = withStructure;
				}
				option = category.Options["WithSubDirs", true];
				if (option != null)
				{
					option.Value = withSubDirectories;
				}
				option = category.Options["TargetDirectory", true];
				if (option != null)
				{
					option.Value = targetDirectory;
				}
				option = category.Options["FileHandling", true];
				if (option != null)
				{
					option.Value = fileHandling;
				}
				// The returned value comes only from PersistChanges, so skipped options do not
				// make the method return false.
				result = category.Configuration.PersistChanges();
			}
			else
			{
				result = false;
			}
			return result;
		}

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}
			ConvertDirectoryPage page = new ConvertDirectoryPage();
			// The page is given a reference to this instance rather than to a clone.
			page.SetDataReference(this);
			page.ListImage = ResourceHelper.LoadBitmap("imgFolder");
			// With no parent node the page goes straight into the page container.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(page);
			}
			else
			{
				args.PageContainer.PageNodes.Add(page);
			}
			return true;
		}

		internal bool SameDirectory
		{
			get
			{
				return sameDirectory;
			}
			set
			{
				sameDirectory = value;
			}
		}

		internal bool WithStructure
		{
			get
			{
				return withStructure;
			}
			set
			{
				withStructure = value;
			}
		}

		internal bool WithSubDirectories
		{
			get
			{
				return withSubDirectories;
			}
			set
			{
				withSubDirectories = value;
			}
		}

		public string CurrentDirectory
		{
			get
			{
				return currentDirectory;
			}
			set
			{
				currentDirectory = value;
			}
		}

		public string TargetDirectory
		{
			get
			{
				return targetDirectory;
			}
			set
			{
				targetDirectory = value;
			}
		}

		public FileHandling FileHandle
		{
			get
			{
				return fileHandling;
			}
			set
			{
				fileHandling = value;
			}
		}
	}
}
