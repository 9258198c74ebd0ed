using System;
using System.Windows.Forms;
using System.IO;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Implements the ITextLoader interface for loading plain text files
	/// </summary>
	public class TextLoader : ITextLoader
	{
		FileTypeDescriptionList _supportedFileTypes;


		/// <summary>
		/// Standard constructor for creating a new text loader
		/// </summary>
		public TextLoader()
		{
			// A single entry for plain .txt files, with its description taken from resources.
			this._supportedFileTypes = new FileTypeDescriptionList(1);
			this._supportedFileTypes.Add(
				new FileTypeDescription(ResourceHelper.GetString("strTextFileDescription"), ".txt"));
		}

		#region ITextLoader Members

		/// <summary>
		/// The name or description of this ILoader implementation
		/// </summary>
		public virtual string Name
		{
			get
			{
				return "BriveLin Text Loader";
			}
		}

		/// <summary>
		/// Returns the list of supported file types
		/// </summary>
		public virtual FileTypeDescriptionList SupportedFileTypes
		{
			get
			{
				return this._supportedFileTypes;
			}
		}


		/// <summary>
		/// Loads the given file and stores the loaded contents in the given RichTextBox
		/// </summary>
		/// <param name="richTextBox">A RichTextBox to store the contents in</param>
		/// <param name="fileName">The path to the file</param>
		/// <returns>True if successful</returns>
		public virtual bool Load(RichTextBox richTextBox, string fileName)
		{
			if (richTextBox == null)
				return false;

			try 
			{	
				// A missing file returns false without logging; errors while reading are logged
				// and also give false, so callers cannot tell the two cases apart.
				if (!File.Exists(fileName))
				{
					return false;
				}
				// Loaded as plain text, so rich text markup in the file is shown as literal text.
				richTextBox.LoadFile(fileName, RichTextBoxStreamType.PlainText);
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Load", ex.ToString(), LoggingType.ExceptionCaught);
				return false;
			}
		}

		#endregion
	}
}
