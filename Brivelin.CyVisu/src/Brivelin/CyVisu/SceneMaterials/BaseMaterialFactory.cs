/*
 * Registers materials under the name "BaseMaterial"; each CreateMaterial call returns a new
 * Material2 that is given this factory.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneMaterials
{
	internal class BaseMaterialFactory : IMaterialFactory
	{
		public virtual string Name 
		{ 
			get 
			{ 
				return "BaseMaterial";
			}
		}

		public virtual IMaterial CreateMaterial()
		{
			return new Material2(this);
		}
	}
}
