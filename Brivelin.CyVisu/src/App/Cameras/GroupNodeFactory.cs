/*
 * Produces new GroupNode instances, passing this factory in as each node's creator.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace App.Cameras
{
	/// <summary>
	/// Registers under the name "GroupNode".
	/// </summary>
	class GroupNodeFactory : SceneNodeFactory
	{
		#region ISceneNodeFactory Members

		public override string Name
		{
			// Returns a fixed string, so every instance of this factory reports the same name.
			get {return "GroupNode";}
		}

		public override ISceneNode CreateNode()
		{
			return new GroupNode(this);
		}
		#endregion
	}
}
