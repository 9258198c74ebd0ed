namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Basic properties, events and methods of a Brivelin object writer class.
	/// </summary>
	/// <remarks>
	/// A writer file is a file that is structured in a specific way, typically in a chunked file format. This format is described by the ICygPluginWriter interface.
	/// </remarks>
	public interface IBrivelinWriter : IWriter
	{
		/// <summary>
		/// The signature of the plugin's file structure.
		/// <remarks>This is typically a 4 letter string that serves as a plugin's identification string. This signature will be Loaded into current file read operation and call the appropriate writer file Load method.</remarks>
		/// </summary>
		FourCC Signature { get;}

		/// <summary>
		/// The high version number. This number in conjuction with the VersionLow number should be the current version of the plug in.
		/// </summary>
		int VersionHigh { get;}

		/// <summary>
		/// The low version number. This number in conjuction with the VersionLow number should be the current version of the plug in.
		/// </summary>
		int VersionLow { get;}
	}
}
