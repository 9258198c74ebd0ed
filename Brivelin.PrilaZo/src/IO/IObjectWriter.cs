using System.Drawing;
using System.Security.Permissions;


namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Methods for saving different kinds of objects.
	/// </summary>
	public interface IObjectWriter
	{
		/// <summary>
		/// Writes the object to a filename.
		/// </summary>
		/// <param name="obj">The object to write.</param>
		/// <param name="fileName">The output filename.</param>
		/// <returns>False if the operation fails.</returns>
		bool Write(object obj,string fileName);

		/// <summary>
		/// Writes the object to a filename.
		/// </summary>
		/// <param name="obj">The object to write.</param>
		/// <param name="fileName">The output filename.</param>
		/// <param name="previewImage">If the file type supports a preview, this will allow the writer to include a preview image.</param>
		/// <returns>False if the operation fails.</returns>
		bool Write(object obj,string fileName,Image previewImage);
	}
}
