/*
 * Applies translations, scalings, rotations, mirrors and resets to the local transform of one
 * target scene node. After every change, it notifies each renderer known to SceneManager. Target
 * must be set first, since every other member dereferences it without a null check.
 * ExtractTranslate and GetTransform only read the transform and notify nobody.
 */
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace SceneGraphs
{
	internal class TransformControl : ITransformControl
	{
		/// <summary>
		/// The node whose LocalTransform every method edits. It is set through Target.
		/// </summary>
		private ISceneNode node;

		public virtual ISceneNode Target
		{
			get { return node; }
			set { node = value; }
		}

		/// <summary>
		/// Returns a clone, so edits by the caller do not reach the node until they are passed back
		/// through SetTransform.
		/// </summary>
		public virtual Transform3D GetTransform()
		{
			return (Transform3D) node.LocalTransform.Clone();
		}
		
		/// <summary>
		/// Values are copied into the existing transform object and Dirty is then set explicitly.
		/// The Matrix overload below sets no Dirty flag here.
		/// </summary>
		public virtual void SetTransform(Transform3D trans)
		{
			this.node.LocalTransform.CopyValuesFrom(trans);
			this.node.LocalTransform.Dirty = true;
			this.DoReset();
		}
		
		public virtual void SetTransform(Matrix4 trans)
		{
			this.node.LocalTransform.Matrix = trans;
			this.DoReset();
		}
		
		public virtual void MoveBy(double dx, double dy, double dz)
		{
			this.node.LocalTransform.Move(dx, dy, dz);
			this.DoReset();
		}
		
		/// <summary>
		/// This makes the same Move call as the three-double MoveBy.
		/// </summary>
		public virtual void MoveBy2(double dx, double dy, double dz)
		{
			this.node.LocalTransform.Move(dx, dy, dz);
			this.DoReset();
		}
		
		public virtual void MoveBy(Vector3 delta)
		{
			this.node.LocalTransform.Move(delta);
			this.DoReset();
		}
		
		public virtual void MoveBy(double dx, double dy)
		{
			this.node.LocalTransform.Move(dx, dy);
			this.DoReset();
		}
		
		public virtual void MoveBy(Vector2 delta)
		{
			this.node.LocalTransform.Move(delta);
			this.DoReset();
		}
		
		public virtual void MoveTo(double x, double y)
		{
			this.node.LocalTransform.MoveTo(x, y);
			this.DoReset();
		}
		
		public virtual void MoveTo(Vector2 pos)
		{
			this.node.LocalTransform.MoveTo(pos);
			this.DoReset();
		}
		
		public virtual void MoveTo(double x, double y, double z)
		{
			this.node.LocalTransform.MoveTo(x, y, z);
			this.DoReset();
		}
		
		/// <summary>
		/// This makes the same MoveTo call as the three-double MoveTo.
		/// </summary>
		public virtual void MoveTo2(double x, double y, double z)
		{
			this.node.LocalTransform.MoveTo(x, y, z);
			this.DoReset();
		}
		
		public virtual void MoveTo(Vector3 pos)
		{
			this.node.LocalTransform.MoveTo(pos);
			this.DoReset();
		}
		
		public virtual void ResetTranslate()
		{
			this.node.LocalTransform.ResetTranslate();
			this.DoReset();
		}
		
		public virtual Vector3 ExtractTranslate()
		{
			return this.node.LocalTransform.ExtractTranslate();
		}
		
		public virtual void ScaleBy(double sx, double sy, double sz)
		{
			this.node.LocalTransform.Scale(sx, sy, sz);
			this.DoReset();
		}
		
		public virtual void ScaleBy(Vector3 sv)
		{
			this.node.LocalTransform.Scale(sv);
			this.DoReset();
		}
		
		public virtual void ScaleBy(double sx, double sy)
		{
			this.node.LocalTransform.Scale(sx, sy);
			this.DoReset();
		}
		
		public virtual void ScaleBy(Vector2 sv)
		{
			this.node.LocalTransform.Scale(sv);
			this.DoReset();
		}
		
		public virtual void PreScaleBy(double sx, double sy, double sz)
		{
			this.node.LocalTransform.PreScale(sx, sy, sz);
			this.DoReset();
		}
		
		public virtual void PreScaleBy(Vector3 sv)
		{
			this.node.LocalTransform.PreScale(sv);
			this.DoReset();
		}
		
		public virtual void PreScaleBy(double sx, double sy)
		{
			this.node.LocalTransform.PreScale(sx, sy);
			this.DoReset();
		}
		
		public virtual void PreScaleBy(Vector2 sv)
		{
			this.node.LocalTransform.PreScale(sv);
			this.DoReset();
		}
		
		public virtual void ResetScale()
		{
			this.node.LocalTransform.ResetScale();
			this.DoReset();
		}
		
		public virtual void RotateX(double angle)
		{
			this.node.LocalTransform.RotateX(angle);
			this.DoReset();
		}
		
		public virtual void RotateY(double angle)
		{
			this.node.LocalTransform.RotateY(angle);
			this.DoReset();
		}
		
		public virtual void RotateZ(double angle)
		{
			this.node.LocalTransform.RotateZ(angle);
			this.DoReset();
		}
		
		public virtual void Rotate(double angle)
		{
			this.node.LocalTransform.Rotate(angle);
			this.DoReset();
		}
		
		public virtual void Rotate(double rx, double ry, double rz)
		{
			this.node.LocalTransform.Rotate(rx,ry,rz);
			this.DoReset();
		}
		
		public virtual void Rotate(Vector3 rot)
		{
			this.node.LocalTransform.Rotate(rot);
			this.DoReset();
		}
		
		public virtual void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			this.node.LocalTransform.Rotate(center, axis, angle);
			this.DoReset();
		}
				
		public virtual void ResetRotation()
		{
			this.node.LocalTransform.ResetRotation();
			this.DoReset();
		}
		
		public virtual void Mirror(Vector3 center, Vector3 axis)
		{
			this.node.LocalTransform.Mirror(center, axis);
			this.DoReset();
		}
		
		public virtual void Mirror(Plane plane)
		{
			this.node.LocalTransform.Mirror(plane);
			this.DoReset();
		}
		
		public virtual void Reset()
		{
			this.node.LocalTransform.Reset();
			this.DoReset();
		}
		
		/// <summary>
		/// Nothing is reset here. Every renderer is told that an object was transformed, but it is
		/// passed null rather than the target node.
		/// </summary>
		private void DoReset()
		{
			foreach (IRenderer renderer in SceneManager.Renderers)
			{
				renderer.ObjectTransformed(null);
			}
		}	
	}
}
