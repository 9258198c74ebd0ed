namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Defines the minimum information required for a typical file in a Brivelin object.
	/// </summary>
	/// <remarks>
	/// A Brivelin file is created with a header structure adapted from the chunked file header.
	/// Some Brivelin files reference external files, probably images.
	/// There maybe more than one file in which case if the Brivelin class inherits from this one should avoid storing single file properties.
	/// </remarks>
	public interface IFileInfo
	{
		/// <summary>
		/// Single file name; a class referencing several files should not rely on this property
		/// alone.
		/// </summary>
		string FileName { get; set; }
	}
}
