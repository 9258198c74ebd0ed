using Brivelin.PrilaZo.IO;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Reads a window or door construction from a file.
	/// </summary>
	public interface IConstructionLoader : ILoader, ILoaderPreviewProvider
	{
		/// <summary>
		/// The construction in fileName, or null when it cannot be read.
		/// </summary>
		Construction Load(string fileName);
	}
}
