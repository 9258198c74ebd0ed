/*
 * Creates SceneNodeReference instances under "SceneNodeReference", implementing ISceneNodeFactory
 * directly rather than deriving from SceneNodeFactory.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace App.Cameras
{
	class SceneNodeReferenceFactory : ISceneNodeFactory
	{
		#region ISceneNodeFactory Members

		public virtual string Name
		{
			get { return "SceneNodeReference";}
		}

		public virtual ISceneNode CreateNode()
		{
			return new SceneNodeReference(this);
		}
		#endregion
	}
}
