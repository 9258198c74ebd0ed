using System.IO;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// An abstract implementation of the IWriter interface
	/// </summary>
	public abstract class Writer : IWriter
	{
		FileTypeDescriptionList _supportedFileTypes;
		WriterOptions _options;

		/// <summary>
		/// Public constructor which calls the Writer(int fileTypeCapacity) constructor with the value 1
		/// </summary>
		public Writer():this(1)
		{
		}
		/// <summary>
		/// Public constructor for creating a Writer with the initial size for the list of suppoorted file types
		/// by calling '_supportedFileTypes = new FileTypeDescriptionList(initialSize)' and
		/// by initializing the _options member by calling '_options = new WriterOptions()'
		/// </summary>
		/// <param name="fileTypesCapacity">The initial maximum size to be set for the file types description list</param>
		public Writer(int fileTypesCapacity)
		{
			this._supportedFileTypes = new FileTypeDescriptionList(fileTypesCapacity);
			this._options = new WriterOptions();
		}

		#region IWriter Members

		/// <summary>
		/// The name or description of this IWriter implementation. This class is the base for any class that implements IWriter;
		/// all derived classes must implement the Name property.
		/// </summary>
		public abstract string Name
		{
			get;
		}

		/// <summary>
		/// Returns the list of supported file types
		/// </summary>
		public FileTypeDescriptionList SupportedFileTypes
		{
			get
			{
				return _supportedFileTypes;
			}
		}

		/// <summary>
		/// Returns the options to be used with this instance
		/// </summary>
		public WriterOptions WriterOptions
		{
			get
			{
				return _options;
			}
		}

		/// <summary>
		/// Validates the given path for supported file extensions
		/// </summary>
		/// <param name="path">The path to validate</param>
		/// <returns>The result</returns>
		public string ValidateFileExtension(string path)
		{
			string extension = Path.GetExtension(path);
			if (extension == null || extension == string.Empty)
			{
				// Uses the first supported type, so a subclass must add at least one type before
				// calling this, or the index throws.
				return path + _supportedFileTypes[0].DefaultExtension;
			}
			if (!this._supportedFileTypes.IncludesExtension(extension))
			{
				// An unsupported extension is replaced instead of appended, e.g. "a.doc" becomes
				// "a.txt".
				return Path.ChangeExtension(path, _supportedFileTypes[0].DefaultExtension);
			}
			return path;
		}

		#endregion		
	}
}
