/*
 * Declares a named factory for ITexture instances, the type that ITexture.Factory returns.
 */
namespace Brivelin.CyVisu.Public
{
	public interface ITextureFactory
	{
		string Name { get; }
		
		ITexture CreateTexture();
	}
}
