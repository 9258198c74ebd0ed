/*
 * Maps Guid keys to scene nodes, adding nothing beyond Dictionary<Guid, ISceneNode>.
 */
using System;
using System.Collections.Generic;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections
{
	public class SceneNodeDictionary:
		Dictionary<Guid, ISceneNode>
	{
	}
}
