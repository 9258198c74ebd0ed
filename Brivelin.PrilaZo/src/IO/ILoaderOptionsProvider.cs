namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Provides the loader options of a plugin.
	/// </summary>
	public interface ILoaderOptionsProvider
	{
		/// <summary>
		/// Method for retrieving the read command file information for the plugin.
		/// </summary>
		LoaderOptions LoaderOptions { get;}
	}
}
