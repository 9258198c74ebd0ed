using System;
using System.IO;
using System.Xml;

namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// A configuration: a tree of categories and options kept in an XML file. The file holds each
	/// option's value as invariant text with its CyConfigValueType number (and, for enums and value
	/// providers, the type name).
	/// </summary>
	public class CyConfig : CyConfigBase
	{
		public const string DefaultConfigExtension = ".Cfg";
		public const string DefaultBackupExtension = ".Bak";
		public const string DefaultSubPath = "Brivelin";
		public const string DefaultPathSeparator = "\\";
		public const string DefaultTypeSubTypeSeparator = "_";
		public const string DefaultPrefixIndexSeparator = "#";

		private const string RootElement = "CyConfig";
		private const string CategoryElement = "Category";
		private const string OptionElement = "Option";

		private readonly CyConfigCategoryCollection categories;
		private string path;
		private bool readOnly;
		private bool suppressPersistence;
		private bool hasUnpersistedChanges;

		/// <summary>
		/// An empty configuration named like the given item; it gets a file by setting Path.
		/// </summary>
		public CyConfig(CyConfigBase item)
			: base(item.ItemName)
		{
			categories = new CyConfigCategoryCollection(this);
		}

		/// <summary>
		/// The configuration in the given file; it starts empty if the file does not exist.
		/// </summary>
		public CyConfig(string fileName)
			: base(System.IO.Path.GetFileNameWithoutExtension(fileName))
		{
			categories = new CyConfigCategoryCollection(this);
			path = fileName;
			Read();
		}

		public CyConfig(string name, bool persistent)
			: this(name, persistent, GlobalConfig.StorageType)
		{
		}

		/// <summary>
		/// The configuration of this name in the storage path (below the application's sub path,
		/// except for the application folder). Only a persistent configuration is written back.
		/// </summary>
		public CyConfig(string name, bool persistent, CyConfigStorageType storageType)
			: base(name)
		{
			categories = new CyConfigCategoryCollection(this);
			path = System.IO.Path.Combine(GlobalConfig.GetLocalStoragePath(storageType, storageType != CyConfigStorageType.AppPath), name + DefaultConfigExtension);
			readOnly = !persistent;
			Read();
		}

		public override CyConfigBaseType BaseType
		{
			get { return CyConfigBaseType.CyConfig; }
		}

		public CyConfigCategoryCollection Categories
		{
			get { return categories; }
		}

		public string Path
		{
			get { return path; }
			set { path = value; }
		}

		/// <summary>
		/// A read-only configuration is never written to its file.
		/// </summary>
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		/// <summary>
		/// While set, PersistChanges only notes that there are changes to write (a batch of writes
		/// is then saved once, by PersistChanges after clearing it).
		/// </summary>
		public bool SuppressPersistence
		{
			get { return suppressPersistence; }
			set { suppressPersistence = value; }
		}

		/// <summary>
		/// PersistChanges was called while persistence was suppressed.
		/// </summary>
		public bool HasUnpersistedChanges
		{
			get { return hasUnpersistedChanges; }
		}

		/// <summary>
		/// Writes the configuration to its file; false when it is read-only, has no file or the
		/// file cannot be written. While persistence is suppressed nothing is written and true is
		/// returned.
		/// </summary>
		public bool PersistChanges()
		{
			if (readOnly || string.IsNullOrEmpty(path))
			{
				return false;
			}
			if (suppressPersistence)
			{
				hasUnpersistedChanges = true;
				return true;
			}
			hasUnpersistedChanges = false;
			try
			{
				string directory = System.IO.Path.GetDirectoryName(path);
				if (!string.IsNullOrEmpty(directory))
				{
					Directory.CreateDirectory(directory);
				}
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				using (XmlWriter writer = XmlWriter.Create(path, settings))
				{
					writer.WriteStartElement(RootElement);
					writer.WriteAttributeString("Name", ItemName);
					WriteCategories(writer, categories);
					writer.WriteEndElement();
				}
				AcceptChanges();
				return true;
			}
			catch (Exception exception)
			{
				Logging.Log(this, exception);
				return false;
			}
		}

		private static void WriteCategories(XmlWriter writer, CyConfigCategoryCollection categories)
		{
			foreach (CyConfigCategory category in categories)
			{
				writer.WriteStartElement(CategoryElement);
				writer.WriteAttributeString("Name", category.ItemName);
				WriteOptions(writer, category.Options);
				WriteCategories(writer, category.Categories);
				writer.WriteEndElement();
			}
		}

		private static void WriteOptions(XmlWriter writer, CyConfigOptionCollection options)
		{
			foreach (CyConfigOption option in options)
			{
				CyConfigValueType type = option.ValueType;
				string text = CyConfigOption.ToText(option.Value, type);
				if (text == null)
				{
					Logging.Log(option, string.Format("Option '{0}': a value of type {1} cannot be stored.", option.ItemName, option.Value.GetType().FullName), LoggingType.Warning);
					continue;
				}
				writer.WriteStartElement(OptionElement);
				writer.WriteAttributeString("Name", option.ItemName);
				writer.WriteAttributeString("Type", ((int)type).ToString());
				if (type == CyConfigValueType.SystemEnum || type == CyConfigValueType.CyConfigValueProvider)
				{
					Type valueType = option.Value.GetType();
					writer.WriteAttributeString("Class", valueType.FullName + ", " + valueType.Assembly.GetName().Name);
				}
				writer.WriteAttributeString("Value", text);
				if (option.HasSubOptions)
				{
					WriteOptions(writer, option.SubOptions);
				}
				writer.WriteEndElement();
			}
		}

		private void Read()
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return;
			}
			try
			{
				XmlDocument document = new XmlDocument();
				document.Load(path);
				ReadCategories(document.DocumentElement, categories);
			}
			catch (XmlException exception)
			{
				// A damaged file leaves the configuration empty; it is replaced on the next save.
				Logging.Log(this, "Read", exception, LoggingType.ExceptionCaught);
			}
			AcceptChanges();
		}

		private static void ReadCategories(XmlElement parent, CyConfigCategoryCollection categories)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null && element.Name == CategoryElement)
				{
					CyConfigCategory category = categories[element.GetAttribute("Name"), true];
					ReadOptions(element, category.Options);
					ReadCategories(element, category.Categories);
				}
			}
		}

		private static void ReadOptions(XmlElement parent, CyConfigOptionCollection options)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null && element.Name == OptionElement)
				{
					CyConfigOption option = options[element.GetAttribute("Name"), true];
					try
					{
						CyConfigValueType type = (CyConfigValueType)int.Parse(element.GetAttribute("Type"));
						option.Value = CyConfigOption.FromText(element.GetAttribute("Value"), type, element.GetAttribute("Class"));
						if (type == CyConfigValueType.MaterialName)
						{
							option.ValueType = type;
						}
					}
					catch (Exception exception)
					{
						Logging.Log(option, "ReadOptions", exception, LoggingType.ExceptionCaught);
					}
					ReadOptions(element, option.SubOptions);
				}
			}
		}
	}
}
