// Stand-in for CygnitureCore (outside library): the material of a wall side made from the material
// and texture paths of a plan.
using System.IO;
using Brivelin.CyVisu.Public;

namespace CygnitureCore
{
	public static class RoomCreator
	{
		/// <summary>
		/// Loads the material file, or else makes a base material, with the texture when its file
		/// exists; each path is tried below the catalog ([0]) and as stored ([1]). Null only while
		/// the scene makes no materials.
		/// </summary>
		public static IMaterial SetSingleMaterial(string[] materialPath, string[] texturePath, string name, string catalogPath)
		{
			IMaterial material = null;
			string materialFile = FindFile(materialPath, catalogPath);
			if (materialFile != null) {
				material = SceneManager.LoadMaterial(materialFile);
			}
			if (material == null) {
				material = SceneManager.CreateBaseMaterial();
				if (material == null) {
					return null;
				}
				string textureFile = FindFile(texturePath, catalogPath);
				if (textureFile != null) {
					material.BaseTexture = SceneManager.LoadTexture(textureFile);
				}
			}
			if (!string.IsNullOrEmpty(name)) {
				material.Name = name;
			}
			return material;
		}

		private static string FindFile(string[] paths, string catalogPath)
		{
			if (paths == null) {
				return null;
			}
			if (!string.IsNullOrEmpty(paths[0]) && !string.IsNullOrEmpty(catalogPath) && File.Exists(Path.Combine(catalogPath, paths[0]))) {
				return Path.Combine(catalogPath, paths[0]);
			}
			if (paths.Length > 1 && !string.IsNullOrEmpty(paths[1]) && File.Exists(paths[1])) {
				return paths[1];
			}
			return null;
		}
	}
}
