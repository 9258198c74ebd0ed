using System.Windows.Forms;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Implements the ITextWriter interface for saving plain text files
	/// </summary>
	public class TextWriter : Writer, ITextWriter
	{
		/// <summary>
		/// Standard constructor for creating a new text writer
		/// </summary>
		public TextWriter():base(1)
		{
			this.SupportedFileTypes.Add(
					new FileTypeDescription(ResourceHelper.GetString("strTextFileDescription"), ".txt"));
		}

		#region ITextWriter Members

		/// <summary>
		/// The name or description of this IWriter implementation
		/// </summary>
		public override string Name
		{
			get
			{
				return "BriveLin Text Writer";
			}
		}

		/// <summary>
		/// Writes the contents of the given RichTextBox to the given file
		/// </summary>
		/// <param name="richTextBox">The richtextbox to be saved</param>
		/// <param name="fileName">The path to the file</param>
		/// <returns>True if successful</returns>
		public virtual bool Write(RichTextBox richTextBox, string fileName)
		{
			// A null box throws, but an empty file name just returns false.
			if (richTextBox == null)
				throw new BaseArgumentNullException("richTextBox");
			if(fileName == null || fileName == string.Empty)
				return false;
			
			// The file may be saved under a different name than fileName, with the extension added
			// or replaced.
			string path = ValidateFileExtension(fileName);
			
			try 
			{
				richTextBox.SaveFile(path, RichTextBoxStreamType.PlainText);
				return true;
			}
			catch (System.Exception ex)
			{
				Logging.Log(this, "Write", ex.ToString(), LoggingType.ExceptionCaught);
				return false;
			}
		}

		#endregion
	}
}
