namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Generic properties, events and methods of a Brivelin object writer class.
	/// </summary>
	/// <remarks>
	/// A writer file is a file that is structured in a specific way, typically in a chunked file format. This format is described by the ICygPluginWriter interface.
	/// </remarks>
	public interface IWriter
	{
		/// <summary>
		/// Name shown to the user to describe this writer.
		/// </summary>
		string Name { get; }
		FileTypeDescriptionList SupportedFileTypes { get;}
		WriterOptions WriterOptions { get;}
	}
}
