/*
 * Pairs a file name with a scene node, both exposed read-only.
 */
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Files;

public interface ICachedSceneNode
{
	string FileName { get; }

	ISceneNode SceneNode { get; }
}
