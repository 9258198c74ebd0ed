namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Basic properties, events and methods of a Brivelin object loader class.
	/// </summary>
	/// <remarks>
	/// A loader file is a file... meaning their is no specified way to create that file (though it may have a specific extension) it can just be a text or binary file with some specific data stored within, for example a preview thumbnail image for Brivelin document and object files. 
	/// This mean that some files can only be Loaded but not Written. see ILoader
	/// </remarks>
	public interface IBrivelinLoader : ILoader, ILoaderPreviewProvider
	{
		/// <summary>
		/// Identifies the file format; VersionHigh and VersionLow together give its version, for
		/// example 2 and 1.
		/// </summary>
		FourCC Signature { get;}
		int VersionHigh { get;}
		int VersionLow { get;}
	}
}
