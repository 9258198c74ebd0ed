using System.IO;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// Description of ITextureLoader.
	/// </summary>
	public interface ITextureLoader : ILoader, ILoaderPreviewProvider
	{
		/// <summary>
		/// Load texture by filename.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		ITexture Load(string fileName);
		
		/// <summary>
		/// Load texture from a stram of data.
		/// </summary>
		/// <param name="inStream"></param>
		/// <returns></returns>
		ITexture Load(Stream inStream);
	}
}
