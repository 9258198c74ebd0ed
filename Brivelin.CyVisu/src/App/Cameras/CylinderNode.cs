/*
 * Generates a cylinder, cone or truncated cone mesh, optionally as a partial sweep, from two
 * radii, a height and step counts. Setters and CopyFrom only mark the node dirty. TessellatedNode
 * later calls UpdateGeometry, which stacks extrusionSteps rings of rotationSteps quads upward from
 * z = -height/2. When the sweep is open it adds two flat wall quads per ring, and it fans a cap
 * over each radius that is not near zero.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using Floating87;

namespace App.Cameras
{
	class CylinderNode : TessellatedNode
	{
		#region Fields
		private double bottomRadius = 0.5;
		private double topRadius = 0.5;
		private double height = 1;
		private int rotationSteps = 32;
		private int extrusionSteps = 4;
		/// <summary>
		/// Sweep angle in radians; the default 2π gives a closed surface.
		/// </summary>
		private double thetaMax = Math.PI * 2;
		#endregion

		#region Properties

		public double BottomRadius
		{
			get {return this.bottomRadius;}
			set 
			{
				this.bottomRadius = value;
				SetDirty(true);
			}
		}

		public double TopRadius
		{
			get {return this.topRadius;}
			set 
			{
				this.topRadius = value;
				SetDirty(true);
			}
		}

		public double Height
		{
			get {return this.height;}
			set 
			{
				this.height = value;
				SetDirty(true);
			}
		}

		public int RotationSteps
		{
			get {return this.rotationSteps;}
			set 
			{
				this.rotationSteps = value;
				SetDirty(true);
			}
		}

		public int ExtrusionSteps
		{
			get {return this.extrusionSteps;}
			set 
			{
				this.extrusionSteps = value;
				SetDirty(true);
			}
		}

		public double ThetaMax
		{
			get {return this.thetaMax;}
			set 
			{
				this.thetaMax = value;
				// Wraps the value into [0, 2π]: -π/2 becomes 3π/2 and 5π becomes π. Exactly 2π is
				// kept, so the shape stays closed.
				while(this.thetaMax<0)
					this.thetaMax += Math.PI*2;
				while(this.thetaMax>Math.PI*2)
					this.thetaMax -= Math.PI*2;
				SetDirty(true);
			}
		}
		#endregion

		#region Construction
		public CylinderNode(ISceneNodeFactory creator)
			:base(creator)
		{
		}
		#endregion

		#region ISceneNode Members
		public override void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures)
		{
			if (!(sourceNode is CylinderNode))
			    throw new BaseInvalidOperationException("sourceNode");

			base.CopyFrom (sourceNode, cloneMaterials, cloneTextures);
			CylinderNode source = (CylinderNode)sourceNode;
			this.bottomRadius = source.BottomRadius;
			this.topRadius = source.TopRadius;
			this.height = source.Height;
			this.rotationSteps = source.RotationSteps;
			this.extrusionSteps = source.ExtrusionSteps;
			this.thetaMax = source.ThetaMax;
			SetDirty(true);
		}
		#endregion

		#region Triangle Construction
		protected override void UpdateGeometry()
		{
			base.UpdateGeometry ();

			// Per-step increments. With the defaults, radStep is 2π/32, zDelta is 0.25 and rDelta
			// is 0, so the rings start at z = -0.5, -0.25, 0 and 0.25.
			double radStep = thetaMax / rotationSteps;
			double rDelta = (topRadius - bottomRadius) / extrusionSteps;
			double zDelta = height / extrusionSteps;
			// Z component of the side normals, taken from the radius slope and not scaled to unit
			// length. For example, bottom 0.5, top 0.25 and height 1 give 0.25, tilting the
			// normals upward as the shape narrows.
			double nz = (bottomRadius - topRadius) / height;
			double vStep = 1.0/rotationSteps;
			double uStep = 1.0/extrusionSteps;

			double v = 0;
			double z = -(height/2);
			double r = bottomRadius;

			// Texture coordinates start at 0 and go negative. Ring u, segment t spans
			// -t/rotationSteps to -(t+1)/rotationSteps in the first coordinate and
			// -u/extrusionSteps to -(u+1)/extrusionSteps in the second.
			for (int u =  0;u < extrusionSteps;u++)
			{
				double _v = 0;
				double sa, ca, x, y, x2, y2;
				double _sa = 0, _ca = 0;

				for(int t = 0; t < rotationSteps; t++)
				{
					// Angles are measured from the +y axis toward +x, since x takes the sine and y
					// the cosine.
					ca = Math.Cos(t * radStep);
					sa = Math.Sin(t * radStep);
					_ca = Math.Cos((t+1) * radStep);
					_sa = Math.Sin((t+1) * radStep);

					// On a full sweep the last edge reuses angle 0 exactly, so the seam shares its
					// coordinates with the first edge instead of a rounded 2π.
					if((t==rotationSteps-1)&&(thetaMax>=2*Math.PI-0.00001))
					{
						_sa = Math.Sin(0);
						_ca = Math.Cos(0);
					}

					x = sa * r;
					y = ca * r;
					x2 = _sa * r;
					y2 = _ca * r;
					AddVertex(x, y, z, sa, ca, nz, _v, v);
					// Upper vertices move outward by rDelta per ring, so the radius runs linearly
					// from bottomRadius to topRadius.
					AddVertex(sa * r + sa * rDelta, ca * r + ca * rDelta, z + zDelta, sa, ca, nz, _v, v - uStep);	
					AddVertex(_sa * r + _sa * rDelta, _ca * r + _ca * rDelta, z + zDelta, _sa, _ca, nz, _v - vStep, v - uStep);
					AddVertex(x2, y2, z, _sa, _ca, nz, _v - vStep, v);
					AddFace();
					_v -= vStep;
				}

				// An open sweep leaves two cut faces. Each ring adds a quad from the axis to the
				// surface at angle 0 and another at thetaMax, with in-plane texture coordinates
				// taken from radius and z.
				if (thetaMax < Math.PI*2-0.00001)
				{
					ca = Math.Cos(0);
					sa = Math.Sin(0);
					_ca = Math.Cos(thetaMax);
					_sa = Math.Sin(thetaMax);

					double z0 = z;
					double z1 = z + zDelta;

					AddVertex(sa * r, ca * r, z0, -ca, -sa, 0, r, z0);
					AddVertex(0, 0, z0, -ca, -sa, 0, 0, z0);
					AddVertex(0, 0, z1, -ca, -sa, 0, 0, z1);
					AddVertex(sa * (r + rDelta), ca * (r + rDelta), z1, -ca, -sa, 0, (r + rDelta), z1);
					AddFace();

					AddVertex(_sa * (r + rDelta), _ca * (r + rDelta), z1, _ca, -_sa, 0, (r + rDelta), z1);
					AddVertex(0, 0, z1, _ca, -_sa, 0, 0, z1);
					AddVertex(0, 0, z0, _ca, -_sa, 0, 0, z0);
					AddVertex(_sa * r, _ca * r, z0, _ca, -_sa, 0, r, z0);
					AddFace();
				}

				r += rDelta;
				v -= uStep;
				z += zDelta;
			}

			// top
			if(topRadius>0.00001)
			{
				// A cap is skipped when its radius is near zero, where the side already meets in a
				// point. Each cap is a triangle fan from the centre over the swept angle only.
				z = height/2;
				r = topRadius;

				for(int t = 0;t < rotationSteps;t++)
				{
					double sa = Math.Sin(t * radStep);
					double ca = Math.Cos(t * radStep);
					double _sa = Math.Sin((t+1) * radStep);
					double _ca = Math.Cos((t+1) * radStep);

					if((t==rotationSteps-1)&&(thetaMax>=2*Math.PI-0.00001))
					{
						_sa = Math.Sin(0);
						_ca = Math.Cos(0);
					}

					AddVertex(0, 0, z, 0, 0, 1, 0, 0);
					AddVertex(_sa * r, _ca * r, z, 0, 0, 1, _sa * r, -_ca * r);
					AddVertex(sa * r, ca * r, z, 0, 0, 1, sa * r, -ca * r);
					AddFace();
				}
			}

			// bottom
			if(bottomRadius > 0.00001)
			{
				z = -(height/2);
				r = bottomRadius;

				for(int t = 0;t < rotationSteps;t++)
				{
					double sa = Math.Sin(t * radStep);
					double ca = Math.Cos(t * radStep);
					double _sa = Math.Sin((t+1) * radStep);
					double _ca = Math.Cos((t+1) * radStep);

					if((t==rotationSteps-1)&&(thetaMax>=2*Math.PI))
					{
						_sa = Math.Sin(0);
						_ca = Math.Cos(0);
					}

					// Vertices are listed in the opposite order to the top fan, matching the
					// flipped normal (0, 0, -1).
					AddVertex(sa * r, ca * r, z, 0, 0, -1, -sa * r, -ca * r);
					AddVertex(_sa * r, _ca * r, z, 0, 0, -1, -_sa * r, -_ca * r);
					AddVertex(0, 0, z, 0, 0, -1, 0, 0);
					AddFace();
				}
			}
		}
		#endregion
	}
}
