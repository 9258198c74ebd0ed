/*
 * Gives a factory a name and creates IMaterial instances through CreateMaterial.
 */
namespace Brivelin.CyVisu.Public;

public interface IMaterialFactory
{
	string Name { get; }

	IMaterial CreateMaterial();
}
