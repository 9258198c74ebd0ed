/*
 * Produces new MaterialPreviewNode instances, passing this factory in as each node's creator.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace App.Cameras
{
	/// <summary>
	/// Registers under the name "MaterialPreviewNode".
	/// </summary>
	class MaterialPreviewNodeFactory : SceneNodeFactory
	{
		#region ISceneNodeFactory Members

		public override string Name
		{
			get {return "MaterialPreviewNode";}
		}

		/// <summary>
		/// Every call returns a distinct new node, and nothing is cached or shared between calls.
		/// </summary>
		public override ISceneNode CreateNode()
		{
			return new MaterialPreviewNode(this);
		}
		#endregion
	}
}
