/*
 * Registers textures under the name "BaseTexture"; each CreateTexture call returns a new
 * BaseTexture given this factory.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneMaterials
{
	internal class BaseTextureFactory : ITextureFactory
	{
		public virtual string Name
		{
			get { return "BaseTexture"; }
		}

		public virtual ITexture CreateTexture()
		{
			return new BaseTexture(this);
		}
	}
}
