/*
 * Creates plain MeshGeometryNode instances under the name "GeometryNode", with no parametric
 * rebuilding.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace App.Cameras
{
	class GeometryNodeFactory : SceneNodeFactory
	{
		#region ISceneNodeFactory Members

		public override string Name
		{
			get {return "GeometryNode";}
		}

		public override ISceneNode CreateNode()
		{
			return new MeshGeometryNode(this);
		}
		#endregion
	}
}
