/*
 * Scene node that pushes its visibility down to its children and can dissolve itself by handing
 * every child to its own parent.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace App.Cameras
{
	class GroupNode : SceneNode, IGroupNode
	{
		#region Properties

		public override bool Visible
		{
			get { return base.Visible;}
			set 
			{
				base.Visible = value;
				// Each child's own setter runs, so nested groups pass the value further down.
				for (int index = 0; index < ChildCount;index++)
				{
					ISceneNode child = GetChild(index);
					if (child!=null)
						child.Visible = value;
				}
			}
		}

		#endregion

		#region Construction
		public GroupNode(ISceneNodeFactory creator)
			:base(creator)
		{
		}
		#endregion

		#region ISceneNode Members

		public override void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures)
		{
			if (!(sourceNode is IGroupNode))
			    throw new BaseInvalidOperationException("sourceNode");
			
			base.CopyFrom (sourceNode, cloneMaterials, cloneTextures);
		}
		#endregion

		#region IGroupNode Members

		public virtual void Explode()
		{
			// Moves the last child first. The loop ends only because changing Parent removes the
			// child from this node and lowers ChildCount.
			while (ChildCount > 0)
			{
				ISceneNode child = GetChild(ChildCount - 1);
				child.Parent = Parent;
			}
		}
		#endregion
	}
}
