using System.Windows.Forms;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Methods for writing different kinds of objects.
	/// </summary>
	public interface ITextWriter : IWriter
	{
		/// <summary>
		/// Saves the data of the RichTextBox control to a specified filename.
		/// </summary>
		/// <param name="fileName">The output text file.</param>
		/// <returns>False if the operation fails.</returns>
		bool Write(RichTextBox richTextBox,string fileName);
	}
}
