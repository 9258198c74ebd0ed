using System.Windows.Forms;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Methods for loading text into a control.
	/// </summary>
	public interface ITextLoader : ILoader
	{
		/// <summary>
		/// Loads a specified filename into the RichTextBox control.
		/// </summary>
		/// <param name="fileName">A text file to read.</param>
		/// <returns>False if the operation fails.</returns>
		bool Load(RichTextBox richTextBox,string fileName);
	}
}
