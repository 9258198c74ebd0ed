/*
 * Creates bare TessellatedNode instances under "ParametricNode"; their empty UpdateGeometry adds
 * no faces.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace App.Cameras
{
	class ParametricNodeFactory : SceneNodeFactory
	{
		#region ISceneNodeFactory Members

		public override string Name
		{
			get {return "ParametricNode";}
		}

		public override ISceneNode CreateNode()
		{
			return new TessellatedNode(this);
		}
		#endregion
	}
}
