using System;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// A file type: a description and its extensions (with leading dot); the first extension is the
	/// default one.
	/// </summary>
	public class FileTypeDescription : IFileTypeDescription
	{
		private readonly string description;
		private readonly string[] extensions;

		public FileTypeDescription(string description, string extension)
		{
			this.description = description;
			this.extensions = new string[] { extension };
		}

		/// <summary>
		/// A description with room for extensionCount extensions, filled in later through Extensions.
		/// </summary>
		public FileTypeDescription(string description, int extensionCount)
		{
			this.description = description;
			this.extensions = new string[extensionCount];
		}

		public string Description
		{
			get { return description; }
		}

		public string DefaultExtension
		{
			get { return extensions.Length > 0 ? extensions[0] : string.Empty; }
		}

		/// <summary>
		/// The default extension.
		/// </summary>
		public string FileExtension
		{
			get { return DefaultExtension; }
		}

		public string[] Extensions
		{
			get { return extensions; }
		}

		/// <summary>
		/// Whether the extension (with or without leading dot, any case) is one of this type's.
		/// </summary>
		public bool IncludesExtension(string extension)
		{
			if (string.IsNullOrEmpty(extension))
			{
				return false;
			}
			if (extension[0] != '.')
			{
				extension = "." + extension;
			}
			foreach (string ext in extensions)
			{
				if (string.Equals(ext, extension, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// "Description (*.a;*.b)|*.a;*.b", as a file dialog filter.
		/// </summary>
		public string ComposeFileDialogFilterText()
		{
			string[] patterns = new string[extensions.Length];
			for (int i = 0; i < extensions.Length; i++)
			{
				patterns[i] = "*" + extensions[i];
			}
			string pattern = string.Join(";", patterns);
			return string.Format("{0} ({1})|{1}", description, pattern);
		}

		public override string ToString()
		{
			return description;
		}
	}
}
