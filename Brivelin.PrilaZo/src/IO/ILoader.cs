namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Generic properties, events and methods of a Brivelin object loader class.
	/// </summary>
	/// <remarks>
	/// A loader file is a file that is structured in a specific way, typically in a chunked file format. This format is described by the ICygPluginWriter interface.
	/// </remarks>
	public interface ILoader
	{
		/// <summary>
		/// The name of the loader plug in, this would be used in a user interface to describe this loader.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Returns a list of all file types that this writer recognizes.
		/// </summary>
		FileTypeDescriptionList SupportedFileTypes { get;}
	}
}
