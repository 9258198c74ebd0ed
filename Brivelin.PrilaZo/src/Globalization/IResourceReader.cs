using System;
using System.Drawing;
using System.Resources;


namespace Brivelin.PrilaZo.Globalization
{
	/// <summary>
	/// Extends basic resource reading methods for Brivelin applications.
	/// </summary>
	public interface IResourceReader
	{
		/// <summary>
		/// Returns a string value from a string tag within a resource file.
		/// </summary>
		/// <param name="name">The name of the tag part of the resource file.</param>
		/// <returns>Exception if the tag name does not exist.</returns>
		string ReadString(string name);

		/// <summary>
		/// Returns a guid value from a string tag within a resource file.
		/// </summary>
		/// <param name="name">The name of the tag part of the resource file.</param>
		/// <returns>Exception if the tag name does not exist.</returns>
		Guid ReadGuid(string name);

		/// <summary>
		/// Returns a bitmap from a string tag within a resource file.
		/// </summary>
		/// <param name="name">The name of the tag part of the resource file.</param>
		/// <returns>Exception if the tag name does not exist.</returns>
		Bitmap ReadBitmap(string name);
	}
}
