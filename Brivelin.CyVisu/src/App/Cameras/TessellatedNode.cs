/*
 * Mesh node that rebuilds its geometry lazily from a subclass's UpdateGeometry. A dirty flag is
 * set on creation, on copy and by subclass parameter setters. While it is set, reading Drawable or
 * DisplayList runs Tesselate, which opens a construction gate, clears, regenerates, closes the
 * gate and clears the flag. Geometry edits that arrive while the gate is closed are dropped.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using Floating87;

namespace App.Cameras
{
	class TessellatedNode : MeshGeometryNode
	{
		#region Construction
		public TessellatedNode(ISceneNodeFactory creator)
			:base(creator)
		{
			// Runs from the base constructor, before a subclass constructor body but after
			// subclass field initializers, so defaults such as BoxNode's 1×1×1 are already set.
			Tesselate();
		}
		#endregion

		#region Dirty State Handling
		private bool dirty = true;

		protected virtual bool GetDirty()
		{
			return this.dirty;
		}

		protected virtual void SetDirty(bool newState)
		{
			this.dirty = newState;
		}
		#endregion

		#region Construction State Handling
		private bool inConstruction = false;

		protected virtual void BeginConstruct()
		{
			this.inConstruction = true;
		}

		protected virtual void EndConstruct()
		{
			this.inConstruction = false;
		}
		#endregion

		#region Triangle Construction
		protected virtual void Tesselate()
		{
			if (!GetDirty())
				return;
			BeginConstruct();
			ClearGeometry();
			UpdateGeometry();
			// If UpdateGeometry throws, the gate stays open and the flag stays set, so the next
			// Drawable or DisplayList read tries again.
			EndConstruct();
			SetDirty(false);
			InvalidateBounds(true);
		}

		protected virtual void UpdateGeometry()
		{
		}
		#endregion

		#region ISceneNode Members
		public override bool Drawable
		{
			get 
			{ 
				if (this.dirty)
					Tesselate();
				return base.Drawable;
			}
		}
		#endregion

		#region IGeometryNode Members
		public override IDisplayList DisplayList
		{
			get 
			{
				if (this.dirty)
					Tesselate();
				return base.DisplayList;
			}
		}
		#endregion

		#region ISceneNode Members
		public override void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures)
		{
			if (!(sourceNode is TessellatedNode))
			    throw new BaseInvalidOperationException("sourceNode");
			
			base.CopyFrom (sourceNode, cloneMaterials, cloneTextures);
			// Forces a rebuild on the next use and makes sure the gate is closed after the copy.
			this.dirty = true;
			this.inConstruction = false;
		}
		#endregion

		#region IGeometryNode Members

		public override void ClearGeometry()
		{
			// Outside Tesselate these calls do nothing, so mesh edits only take effect from within
			// UpdateGeometry.
			if (!this.inConstruction)
			{
			    return;
			}

			base.ClearGeometry();
		}

		public override void AddVertex(double x, double y, double z, double nx, double ny, double nz, double u, double v)
		{
			if (!this.inConstruction)
			{
			    return;
			}

			base.AddVertex(x, y, z, nx, ny, nz, u, v);
		}

		public override void AddHoleVertex(int HoleIdx, double x, double y, double z, double nx, double ny, double nz, double u, double v)
		{
			if (!this.inConstruction)
			{
			    return;
			}

			base.AddHoleVertex(HoleIdx, x, y, z, nx, ny, nz, u, v);
		}

		public override void AddFace()
		{
			if (!this.inConstruction)
			{
			    return;
			}

			base.AddFace();
		}
		#endregion
	}
}
