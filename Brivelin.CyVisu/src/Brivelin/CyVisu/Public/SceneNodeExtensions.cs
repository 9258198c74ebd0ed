namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// Calls of <see cref="ISceneNode"/> in their short form.
	/// </summary>
	public static class SceneNodeExtensions
	{
		/// <summary>
		/// Recalculates the texture coordinates with planar mapping.
		/// </summary>
		public static void RecalcTexcoords(this ISceneNode node)
		{
			node.RecalcTexcoords(TextureMode.Planar);
		}
	}
}
