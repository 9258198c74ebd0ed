/*
 * Creates fresh BoxNode instances under the name "BoxNode", which MaterialPreviewNode requests
 * through CreateSceneNode.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace App.Cameras
{
	class BoxNodeFactory : SceneNodeFactory
	{
		#region ISceneNodeFactory Members

		public override string Name
		{
			get {return "BoxNode";}
		}

		public override ISceneNode CreateNode()
		{
			return new BoxNode(this);
		}
		#endregion
	}
}
