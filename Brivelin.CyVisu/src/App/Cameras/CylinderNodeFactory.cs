/*
 * Produces new CylinderNode instances, passing this factory in as each node's creator.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace App.Cameras
{
	/// <summary>
	/// Registers under the name "CylinderNode".
	/// </summary>
	class CylinderNodeFactory : SceneNodeFactory
	{
		#region ISceneNodeFactory Members

		public override string Name
		{
			get {return "CylinderNode";}
		}

		public override ISceneNode CreateNode()
		{
			// New cylinders start at radius 0.5, height 1, with a full sweep.
			return new CylinderNode(this);
		}
		#endregion
	}
}
