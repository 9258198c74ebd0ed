using System.Security.Permissions;


namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Builds preview information for a file, typically a Document file.
	/// </summary>
	public interface ILoaderPreviewProvider
	{
		/// <summary>
		/// A Writer object must be able to create a PreviewInfo if required for most Document type files.
		/// </summary>
		/// <remarks>
		/// While deriving this structure only provides extentions for the Width and Height, this might be necesary but required.
		/// </remarks>
		/// <param name="file"></param>
		/// <returns></returns>
		PreviewInfo CreatePreviewInfo(string file);
	}
}
