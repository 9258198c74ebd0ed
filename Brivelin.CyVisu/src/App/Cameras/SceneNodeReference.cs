/*
 * Stands in for another scene node. A reference has no children and forwards bounds, drawing,
 * material, default depth and snap points to its target, throwing when none is set. The
 * ReferencedNode setter stores the final target rather than a chain and disposes a replaced target
 * once no reference in the scene still points at it. CopyFrom reuses that setter, so copies share
 * one target.
 */
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;

namespace App.Cameras
{
	class SceneNodeReference : SceneNode, ISceneNodeReference
	{
		#region Fields
		private ISceneNode referencedNode;
		#endregion

		#region Construction
		public SceneNodeReference(ISceneNodeFactory creator)
			:base(creator)
		{
		}
		#endregion


		#region Icode
		public virtual ISceneNode ReferencedNode
		{   
			get { return this.referencedNode;}
			set
			{
				// Reassigning the current target returns early, so nothing is disposed or
				// invalidated.
				if (this.referencedNode == value)
				    return;
				// The previous target is disposed, so it is owned by this reference, unless another
				// reference (a copy of this one) still refers to it.
				if (this.referencedNode != null && !(value is ISceneNodeReference && ((ISceneNodeReference)value).ReferencedNode == this.referencedNode))
				{
				    ISceneNode old = this.referencedNode;
				    // Cleared before the scan so that this reference doesn't count itself as a
				    // sharer of the old target.
				    this.referencedNode = null;
				    bool shared = false;
				    // Example: A and B both target M. Setting A to N finds B and keeps M alive. A
				    // later change of B finds no sharer and disposes M.
				    foreach (ISceneNode node in SceneManager.GetSceneNodes(false))
				        shared |= node is ISceneNodeReference && ((ISceneNodeReference)node).ReferencedNode == old;
				    if (!shared)
				        SceneManager.DisposeSceneNode(old);
				}
				this.referencedNode = value;
				// A reference passed as the value is replaced by its own target, so a reference to
				// a reference points at the underlying node. Null is stored as is and clears the
				// target.
				if (this.referencedNode !=null)
				    if (this.referencedNode is ISceneNodeReference)
				        this.referencedNode = ((ISceneNodeReference)this.referencedNode).ReferencedNode;
				
				// Bounds come from the target, so they are recomputed after any change of target.
				this.InvalidateBounds(true);
			}
		}
		#endregion

		#region Graph Methods
		/// <summary>
		/// A reference has no children, so counting them gives 0 and a copy or dispose of a
		/// reference walks none.
		/// </summary>
		public override int ChildCount
		{
			get { return 0;}
		}

		/// <summary>
		/// Every child operation throws, which keeps a reference a leaf.
		/// </summary>
		public override ISceneNode GetChild(int index)
		{
			throw new BaseNotSupportedException("References may not have children");
		}

		public override int AddChild(ISceneNode node)
		{
			throw new BaseNotSupportedException("References may not have children");
		}

		#endregion

		#region IScene Members

		public override IBounds LocalBounds
		{
			get 
			{
				// Every forwarding member below throws this same exception while no target is set,
				// so a reference needs a target before it is drawn or measured.
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");

				return referencedNode.LocalBounds;
			}
		}

		public override void RemoveChild(ISceneNode node)
		{
			throw new BaseNotSupportedException("References may not have children");
		}

		public override void RemoveChildren()
		{
			throw new BaseNotSupportedException("References may not have children");
		}

		public override int FindChild(ISceneNode node)
		{
			throw new BaseNotSupportedException("References may not have children");
		}

		public override bool Drawable
		{
			get 
			{
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");

				return this.referencedNode.Drawable;
			}
		}

		public override IDisplayList DisplayList
		{
			get 
			{
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");

				return this.referencedNode.DisplayList;
			}
		}

		public override IMaterial Material
		{
			get 
			{
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");

				return this.referencedNode.Material;
			}
			set 
			{
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");

				this.referencedNode.Material = value;
			}
		}

		public override double DefaultZ
		{
			get 
			{
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");

				return this.referencedNode.DefaultZ;
			}
			set 
			{
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");

				this.referencedNode.DefaultZ = value;
			}
		}

		#endregion

		#region ISceneNode Members

		public override bool HasSnapPoints
		{
			get 
			{
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");
				return referencedNode.HasSnapPoints;
			}
		}

		public override IVector3List SnapPoints
		{
			get 
			{
				if (this.referencedNode == null)
					throw new BaseNullReferenceException("There is no object attached to this reference");
				return referencedNode.SnapPoints;
			}
		}

		#endregion

		#region ISceneNode Members

		public override void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures)
		{
			if (!(sourceNode is ISceneNodeReference))
			    throw new BaseInvalidOperationException("sourceNode");
			base.CopyFrom (sourceNode, cloneMaterials, cloneTextures);
			// Goes through the property setter, so this reference's previous target is disposed
			// unless still referred to, and the source's target becomes shared.
			this.ReferencedNode = ((ISceneNodeReference)sourceNode).ReferencedNode;
		}

		#endregion
	}
}
