namespace Brivelin.CyMath.Geo3D
{
	using System;
	using Brivelin.PrilaZo;
	using Brivelin.CyMath.Geo2D;

	using CygUtil = Brivelin.CyMath.Util;

	/// <summary>
	/// Summary description for Ellipse3.
	/// </summary>
	[Serializable]
	public class Ellipse3: IGeo3D, ITransformable, System.ICloneable, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Number of segments used in discretization if not explicitly specified by user.
		/// </summary>
		public const int DefaultDiscretizationSegments = 32;

		/// <summary>
		/// The center of the ellipse.
		/// </summary>
		private Vector3 center;

		/// <summary>
		/// The radius of the ellipse.
		/// </summary>
		private double r1;

		/// <summary>
		/// The second radius of the ellipse.
		/// </summary>
		private double r2;

		/// <summary>
		/// The ellipse's angle.
		/// </summary>
		private double angle;

		/// <summary>
		/// The ellipse's normal.
		/// </summary>
		private Vector3 normal;

		/// <summary>
		/// Creates a new instance of the <see cref="Ellipse3"/> class.
		/// </summary>
		public Ellipse3()
		{
			this.center = new Vector3(0,0,0);
			// The default ellipse has both radii zero.
			this.r1 = 0;
			this.r2 = 0;
			this.angle = 0;
			this.normal = new Vector3(Vector3.unitZ);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Ellipse3"/> class.
		/// </summary>
		/// <param name="center">Center of the ellipse.</param>
		/// <param name="r1">First radius of the ellipse.</param>
		/// <param name="r2">Second radius of the ellipse.</param>
		/// <param name="normal">Normal of the ellipse's plane.</param>
		public Ellipse3(Vector3 center, double r1, double r2, Vector3 normal)
		{
			// Center and normal are cloned so the ellipse does not share vectors with the caller.
			this.center = (Vector3) center.Clone();
			this.r1 = CygUtil.Abs(r1);
			this.r2 = CygUtil.Abs(r2);
			this.angle = 0;
			this.normal = (Vector3) normal.Clone();
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Ellipse3"/> class.
		/// </summary>
		/// <param name="center">Center of the ellipse.</param>
		/// <param name="r1">First radius of the ellipse.</param>
		/// <param name="r2">Second radius of the ellipse.</param>
		/// <param name="normal">Normal of the ellipse's plane.</param>
		/// <param name="phi">The angle of the ellipse.</param>
		public Ellipse3(Vector3 center, double r1, double r2, Vector3 normal, double phi)
		{
			this.center = (Vector3) center.Clone();
			this.r1 = CygUtil.Abs(r1);
			this.r2 = CygUtil.Abs(r2);
			this.angle = phi;
			this.normal = (Vector3) normal.Clone();
		}
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Ellipse3"/> class.
        /// </summary>
        /// <param name="center">Center of the ellipse.</param>
        /// <param name="r1">First radius of the ellipse.</param>
        /// <param name="r2">Second radius of the ellipse.</param>
        /// <param name="plane">The corresponding plane of the ellipse.</param>
        public Ellipse3(Vector3 center, double r1, double r2, Plane plane)
        {
            this.center = (Vector3)center.Clone();
            this.r1 = CygUtil.Abs(r1);
            this.r2 = CygUtil.Abs(r2);
            this.angle = 0;
            this.normal = (Vector3)plane.Normal.Clone();
        }

		/// <summary>
		/// Creates a new instance of the <see cref="Ellipse3"/> class.
		/// <para>
		/// The <paramref name="v1"/> defines the main axis and the magnitude. 
		/// The <paramref name="v2"/> defines only the magnitude as the radius of the second axis.
		/// </para>
		/// </summary>
		/// <param name="center">The center of the ellipse.</param>
		/// <param name="v1">The vector defining the main axis and the magnitude of the ellipse.</param>
		/// <param name="v2">The vector defining the second radius of ellipse.</param>
		public Ellipse3(Vector3 center, Vector3 v1, Vector3 v2)
		{
			this.center = (Vector3) center.Clone();
			// The radii are the distances from the center to v1 and to v2, so only their distances
			// matter for size; for center (0,0,0), v1 (3,0,0) and v2 (0,2,0) they are 3 and 2.
			this.r1 = center.GetDistanceTo(v1);
			this.r2 = center.GetDistanceTo(v2);
			// The normal comes from the plane through the center and the two points, so the three
			// must not lie on one line.
			Plane pl = new Plane(center, v1,v2);
			this.normal = (Vector3) pl.Normal.Clone();
			Matrix4 m = new Plane(this.normal, 0).CreateInverseMatrix();
			Vector3 a = v1.Transformed(m);
			Vector3 o = center.Transformed(m);
			// The angle is taken from the direction of v1 within the ellipse's plane.
			this.angle = Math.Atan2(a.y - o.y, a.x - o.x);
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected Ellipse3(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.center = (Vector3) info.GetValue("Center", typeof(Vector3));
			this.r1 = (double) info.GetValue("RadiusX", typeof(double));
			this.r2 = (double) info.GetValue("RadiusY", typeof(double));
			this.angle = (double) info.GetValue("Angle", typeof(double));
			this.normal = (Vector3) info.GetValue("Normal", typeof(Vector3));
		}
		#region ITransformable Members

		/// <summary>
		/// Transforms the ellipse.
		/// </summary>
		/// <param name="mat">The transformation matrix to apply.</param>
		public void Transform(Matrix4 mat)
		{
			// The two semi-axes are taken from the ellipse's plane into 3D and transformed as
			// directions with the center and normal; the radii are their new lengths and the
			// angle is the first one's direction within the new plane.
			Matrix4 m = new Plane(this.normal, 0).CreateInverseMatrix().Inverse();
			Vector3 a1 = new Vector3(this.r1 * CygUtil.Cos(this.angle), this.r1 * CygUtil.Sin(this.angle), 0);
			Vector3 a2 = new Vector3(-this.r2 * CygUtil.Sin(this.angle), this.r2 * CygUtil.Cos(this.angle), 0);
			a1.TransformDirection(m);
			a2.TransformDirection(m);
			a1.TransformDirection(mat);
			a2.TransformDirection(mat);
			this.r1 = a1.Length;
			this.r2 = a2.Length;
			this.center.Transform(mat);
			this.normal.TransformDirection(mat);
			this.normal.Normalize();
			a1.TransformDirection(new Plane(this.normal, 0).CreateInverseMatrix());
			this.angle = Math.Atan2(a1.y, a1.x);
		}

		#endregion

		#region IGeo3D Members

		/// <summary>
		/// Gets the bounding box.
		/// </summary>
		/// <returns>Bounding box</returns>
		public BBox3 GetBBox() 
		{
			Poly3 p = Discretize();
			return p.GetBBox();
		}
		
		/// <summary>
		/// Translates the ellipse.
		/// </summary>
		/// <param name="translation">The translation vector.</param>
		public void Translate(Vector3 translation) 
		{
			this.center.Translate(translation);
		}
		
		/// <summary>
		/// Rotates the ellipse.
		/// </summary>
		/// <param name="center">The rotation center.</param>
		/// <param name="axis">The rotation axis.</param>
		/// <param name="angle">The rotation angle.</param>
		public void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			double s = CygUtil.Sin(angle);
			double c = CygUtil.Cos(angle);

			this.center.Rotate(center, axis, s, c);

			// A normal equal to the rotation axis is left alone, since rotating it about itself
			// would not change it.
			if(this.normal.NearEqual(axis) == false)
			{
				// The angle in the plane is not changed by the rotation, so only the plane
				// orientation turns.
				this.normal.Rotate(new Vector3(0,0,0), axis, s, c);
			}
		}

		/// <summary>
		/// Copies all values of this object to the given destination object.
		/// <para/>
		/// Copy should only be done, if source and destination are the same type,
		/// which should be given due the class-specific implementations.
		/// Cloning can be used instead.
		/// </summary>
		/// <param name="destination">Object to copy with this object's values.</param>
		/// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">Parameter <c>destination</c> is <c>null</c>.</exception>
		public void CopyValuesTo(IGeo3D destination) 
		{
			if(Object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
		
			if(Object.ReferenceEquals(destination, this))
			{
				return;
			}

			Ellipse3 other = destination as Ellipse3;

			if(other == null)
			{
				throw new BaseArgumentNullException("destination",
					"Parameter has not the type 'Ellipse3'.");
			}

			this.center.CopyValuesTo(other.center);
			other.r1 = this.r1;
			other.r2 = this.r2;
			other.angle = this.angle;
			this.normal.CopyValuesTo(other.normal);
		}

		/// <summary>
		/// Copies all values of the given source object to this object.
		/// <para/>
		/// Copy should only be done, if source and destination are the same type,
		/// which should be given due the class-specific implementations.
		/// Cloning can be used instead.
		/// </summary>
		/// <param name="source">Object to copy to this object.</param>
		/// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">Parameter <c>source</c> is <c>null</c>.</exception>
		public void CopyValuesFrom(IGeo3D source) 
		{
			if(Object.ReferenceEquals(source, null))
			{
				throw new BaseArgumentNullException("source");
			}
		
			if(Object.ReferenceEquals(source, this))
			{
				return;
			}

			source.CopyValuesTo(this);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Clone the <see cref="Ellipse3"/> instance.
		/// </summary>
		/// <returns>A copy of this object.</returns>
		public object Clone() 
		{
			// The constructor clones center and normal, so the copy does not share them with this
			// ellipse.
			return new Ellipse3(this.center, this.r1, this.r2, this.normal, this.angle);
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Serializing.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
		{
			info.AddValue("Center", this.center);
			info.AddValue("RadiusX", this.r1);
			info.AddValue("RadiusY", this.r2);
			info.AddValue("Angle", this.angle);
			info.AddValue("Normal", this.normal);
		}

		#endregion
		
		/// <summary>
		/// Discretizes the ellipse.
		/// </summary>
		/// <param name="numberOfSegments">Number of discretization segments to use.</param>
		/// <returns>Discretized ellipse.</returns>
		public Poly3 Discretize(int numberOfSegments)
		{
			// The matrix is filled by CreateEllipse2 with the mapping into the ellipse's plane;
			// its inverse takes the 2D polygon back to 3D.
			Matrix4 m = new Matrix4();
			Ellipse2 e = CreateEllipse2(m);
			Poly3 p = new Poly3(e.Discretize(numberOfSegments));
			p.Translate(new Vector3(0, 0, this.center.Transformed(m).z));
			p.Transform(m.Inverse());
			return p;
		}

		/// <summary>
		/// Discretizes the ellipse with <see cref="DefaultDiscretizationSegments"/> discretization segments.
		/// </summary>
		/// <returns>Discretized ellipse.</returns>
		public Poly3 Discretize()
		{
			return this.Discretize(DefaultDiscretizationSegments);
		}
	
		/// <summary>
		/// Gets the bounding rectangle of the ellipse.
		/// </summary>
		/// <returns>The bounding rectangle.</returns>
		/// <exception cref="BaseNotImplementedException">General 3D bounding rects are not supported so far.</exception>
		public Rect3 GetBoundingRect()
		{
			// The corners of the axis-aligned rectangle around the origin are set up before
			// turning them by the ellipse's angle; v2 is bottom left, v1 top left and v4 top
			// right.
			Vector3 v1 = new Vector3(-r1, r2, 0);
			Vector3 v2 = new Vector3(-r1, -r2, 0);
			Vector3 v3 = new Vector3(r1, -r2, 0);
			Vector3 v4 = new Vector3(r1, r2, 0);

			// The corners are rotated about the origin before they are moved to the center, so the
			// rectangle turns with the ellipse's axes.
			if(CygUtil.NearZero(this.angle) == false)
			{
				v1.RotateZ(this.angle);
				v2.RotateZ(this.angle);
				v3.RotateZ(this.angle);
				v4.RotateZ(this.angle);
			}

			if(this.normal.NearEqual(Vector3.unitZ))
			{
				//---- The ellipse lies in the XY-plane. Rotation is not necessary -
				v1.Translate(this.center);
				v2.Translate(this.center);
				v3.Translate(this.center);
				v4.Translate(this.center);
			}
			else if(CygUtil.NearZero(this.normal.z))
			{
				//---- The ellipse lies parallel to the Z-axis ----
				Matrix4 m = new Matrix4();
				// For a vertical plane the local x axis is normal cross Z, the local y axis is Z
				// and the local z axis is the normal, with the origin at the center.
				m.SetCoordinateSystem(this.center, this.normal.CrossProduct(Vector3.unitZ), Vector3.unitZ, this.normal);
				v1.Transform(m);
				v2.Transform(m);
				v3.Transform(m);
				v4.Transform(m);
			}
			else
			{
				// Only normals equal to +Z or lying in the XY plane are handled; any other
				// orientation throws.
				throw new BaseNotImplementedException("Only top-views and section-views implemented so far.");
			}
			
			// The rectangle is built from the bottom left, top left and top right corners; v3 is
			// not used.
			return new Rect3(v2, v1, v4);
		}

		#region Properties
		/// <summary>
		/// Gets and sets the center point.
		/// </summary>
		/// <value>The center point.</value>
		public Vector3 Center
		{
			get{ return this.center;}
			// The setter stores the given vector itself, so later changes by the caller also move
			// the ellipse.
			set {this.center = value;}
		}

		/// <summary>
		/// Gets and sets the radius.
		/// </summary>
		/// <value>The radius.</value>
		public double RadiusX
		{
			get { return this.r1; }
			set { this.r1 = CygUtil.Abs(value); }
		}

		/// <summary>
		/// Gets and sets the second radius.
		/// </summary>
		/// <value>The second radius.</value>
		public double RadiusY
		{
			get { return this.r2; }
			set { this.r2 = CygUtil.Abs(value); }
		}

		/// <summary>
		/// Gets and sets the angle of the ellipse.
		/// </summary>
		/// <value>The angle.</value>
		public double Angle
		{
			get { return this.angle; }
			set { this.angle = value; }
		}

		/// <summary>
		/// Gets and sets the normal.
		/// </summary>
		/// <value>The normal.</value>
		public Vector3 Normal
		{
			get{ return this.normal;}
			set {this.normal = value;}
		}
		#endregion

        /// <summary>
        /// Create 2d ellipse from 3d ellipse.
        /// </summary>
        /// <param name="m">Receives the transformation into the ellipse's plane.</param>
        /// <returns>Corresponding 2d ellipse.</returns>
        private Ellipse2 CreateEllipse2(Matrix4 m)
        {     
            // The plane through the origin with this normal defines the local frame; its inverse
            // matrix maps the center into that frame, where x and y are kept as 2D coordinates.
            Plane p = new Plane(this.normal,  0);
            // The values are copied into the caller's matrix so that the caller can map the 2D
            // result back.
            m.CopyValuesFrom(p.CreateInverseMatrix());

            Vector2 center2 = new Vector2(this.center.Transformed(m)) ;
            return new Ellipse2(center2, r1, r2, angle);
        }
    }
}
