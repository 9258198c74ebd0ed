namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Describes a file type by its description and extensions.
	/// </summary>
	public interface IFileTypeDescription
	{
		/// <summary>
		/// DefaultExtension should also appear in Extensions.
		/// </summary>
		string Description { get;}
		string DefaultExtension { get;}
		string[] Extensions { get;}
		bool IncludesExtension(string extension);
		/// <summary>
		/// Builds the filter text used by a Windows Forms file dialog.
		/// </summary>
		string ComposeFileDialogFilterText();
	}
}
