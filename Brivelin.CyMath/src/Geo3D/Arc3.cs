namespace Brivelin.CyMath.Geo3D
{
	using System;
	using Brivelin.PrilaZo;
	using Brivelin.CyMath.Geo2D;

	using CygUtil = Brivelin.CyMath.Util;

	/// <summary>
	/// Implementation of a class describing a 3d arc.
	/// </summary>
	[Serializable]
	public class Arc3: IGeo3D, ITransformable, System.ICloneable, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Number of segments used in discretization, if not explicitly specified by user.
		/// </summary>
		public const int DefaultDiscretizationSegments = 32;

		/// <summary>
		/// The center of the arc.
		/// </summary>
		private readonly Vector3 center;

		/// <summary>
		/// The radius of the arc.
		/// </summary>
		private double r1;

		/// <summary>
		/// The second radius of the arc.
		/// </summary>
		private double r2;

		/// <summary>
		/// The arc's angle.
		/// </summary>
		private double angle;

		/// <summary>
		/// The arc's normal.
		/// </summary>
		private readonly Vector3 normal;

		/// <summary>
		/// The start point of the arc.
		/// </summary>
		private readonly Vector3 p1;

		/// <summary>
		/// The end point of the arc.
		/// </summary>
		private readonly Vector3 p2;

		/// <summary>
		/// The start angle of the arc.
		/// </summary>
		private double phi_1;

		/// <summary>
		/// The sweep angle of the arc.
		/// </summary>
		private double phi_sweep;

		/// <summary>
		/// Creates a new instance of the <see cref="Arc3"/> class.
		/// </summary>
		public Arc3() 
		{
			center = new Vector3(0, 0, 0);
			r1 = 1;
			r2 = 1;
			angle = 0;
			normal = new Vector3(Vector3.unitZ);
			p1 = new Vector3(1, 0, 0);
			p2 = new Vector3(1, 0, 0);
            phi_1 = 0;
            phi_sweep = 0;
        }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="Arc3"/> class.
		/// </summary>
		/// <param name="center">The center.</param>
		/// <param name="r1">The radius.</param>
		/// <param name="r2">The second radius.</param>
		/// <param name="p1">The start point.</param>
		/// <param name="p2">The end point.</param>
		/// <param name="normal">The normal.</param>
		public Arc3(Vector3 center, double r1, double r2, Vector3 p1, Vector3 p2, Vector3 normal) 
		{
			this.center = center;
			this.r1 = CygUtil.Abs(r1);
			this.r2 = CygUtil.Abs(r2);
			this.p1 = p1;
            this.p2 = p2;
			this.normal = normal;
            // Start and sweep angles are derived from the points, so they must be set after
            // center, radii, points and normal are assigned.
            this.CalculateAngles();
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Arc3"/> class.
		/// </summary>
		/// <param name="center">The center.</param>
		/// <param name="r1">The radius.</param>
		/// <param name="r2">The second radius.</param>
		/// <param name="p1">The start point.</param>
		/// <param name="p2">The end point.</param>
		/// <param name="normal">The normal.</param>
		/// <param name="phi">The phi angle.</param>
		public Arc3(Vector3 center, double r1, double r2, Vector3 p1, Vector3 p2, Vector3 normal, double phi) 
			: this(center, r1, r2, p1, p2, normal)
		{
			// The angle is set after the chained constructor, so the start and sweep angles are
			// derived again with it.
			this.angle = phi;
			this.CalculateAngles();
		}      
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Arc3"/> class.
        /// </summary>
        /// <param name="center">The center.</param>
        /// <param name="r1">The radius.</param>
        /// <param name="r2">The second radius.</param>
        /// <param name="startAngle">The start angle.</param>
        /// <param name="endAngle">The end angle.</param>
        /// <param name="normal">The normal.</param>
        /// <param name="angle">The angle.</param>
        public Arc3(Vector3 center, double r1, double r2, double startAngle, double endAngle, Vector3 normal, double angle)
        {
            this.center = center;
            this.r1 = CygUtil.Abs(r1);
            this.r2 = CygUtil.Abs(r2);
            this.phi_1 = startAngle;
            // The sweep is the plain difference of the two angles, so an end angle below the start
            // angle gives a negative sweep.
            this.phi_sweep = endAngle - startAngle;
            this.normal = normal;
            this.angle = angle;

            // The 2D arc is built in the arc's own plane around the origin; the start and end
            // points are then moved into 3D space by rotating that plane onto the normal and
            // shifting it to the center.
            Arc2 c = new Arc2(this.r1, this.r2, angle, phi_1, phi_sweep);
            this.p1 = new Vector3(c.StartPoint);
            this.p2 = new Vector3(c.EndPoint);

            Matrix4 m = new Matrix4();
            m.InitNormalRotated(CygUtil.AxisType.ZAxis, normal); 
            m.PostTranslate(center);
            this.p1.Transform(m);
            this.p2.Transform(m);
        }
      
		/// <summary>
		/// Initializes a new instance of the <see cref="Arc3"/> class using another instance
		/// as sample.
		/// </summary>
		/// <param name="source">The source instance.</param>
		/// <exception cref="BaseArgumentNullException">Parameter <c>source</c> is <c>null</c>.</exception>
		public Arc3(Arc3 source) 
		{
			if(source == null) 
			{
				throw new BaseArgumentNullException("source");
			}

			this.center = new Vector3(source.center);
			this.r1 = source.r1;
			this.r2 = source.r2;
			this.angle = source.angle;
			this.normal = new Vector3(source.normal);
			this.p1 = new Vector3(source.p1);
			this.p2 = new Vector3(source.p2);
            // The angles are derived again rather than copied, so the copy gets them from its own
            // points and normal.
            this.CalculateAngles();            
        }

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected Arc3(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.center = (Vector3) info.GetValue("Center", typeof(Vector3));
			this.r1 = (double) info.GetValue("RadiusX", typeof(double));
			this.r2 = (double) info.GetValue("RadiusY", typeof(double));
			this.angle = (double) info.GetValue("Angle", typeof(double));
            this.normal = (Vector3) info.GetValue("Normal", typeof(Vector3));
            this.p1 = (Vector3) info.GetValue("StartPoint", typeof(Vector3));
            this.p2 = (Vector3) info.GetValue("EndPoint", typeof(Vector3));
            // Start and sweep angles are read back as stored, not derived again from the points.
            this.phi_1 = (double)info.GetValue("StartAngle", typeof(double));
            this.phi_sweep = (double)info.GetValue("SweepAngle", typeof(double));
        }

		#region ITransformable Members

		/// <summary>
		/// Transforms the arc.
		/// </summary>
		/// <param name="matrix">The transformation matrix to apply.</param>
		public void Transform(Matrix4 matrix)
		{
			// The center, the two points and the normal are transformed, and the radii are those
			// of the arc's ellipse transformed the same way; a mirroring matrix swaps the two
			// points, so the arc still runs from start to end the same way round. The angle and
			// the stored start and sweep angles keep their old values.
			Ellipse3 ellipse = new Ellipse3(this.center, this.r1, this.r2, this.normal, this.angle);
			ellipse.Transform(matrix);
			this.r1 = ellipse.RadiusX;
			this.r2 = ellipse.RadiusY;
			this.center.Transform(matrix);
			this.p1.Transform(matrix);
            this.p2.Transform(matrix);
            if (Vector3.ScalarTripleProduct(matrix.XAxis, matrix.YAxis, matrix.ZAxis) < 0)
            {
                this.p1.Swap(this.p2);
            }
            this.normal.TransformDirection(matrix);
            this.normal.Normalize();
        }

		#endregion

		#region IGeo3D Members

		/// <summary>
		/// Gets the bounding box.
		/// </summary>
		/// <returns>Bounding box</returns>
		public BBox3 GetBBox() 
		{
			// The bounding box comes from a coarse polygon with 8 segments, so it can be smaller
			// than the exact extent of the curve.
			Poly3 p = Discretize(true, 8);
			return p.GetBBox();
		}
		
		/// <summary>
		/// Translates the arc.
		/// </summary>
		/// <param name="translation">The translation vector.</param>
		public void Translate(Vector3 translation)
		{
			this.center.Translate(translation);
			this.p1.Translate(translation);
            this.p2.Translate(translation);
        }
		
		/// <summary>
		/// Rotates the arc.
		/// </summary>
		/// <param name="center">The rotation center.</param>
		/// <param name="axis">The rotation axis.</param>
		/// <param name="angle">The rotation angle.</param>
		public void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			double s = CygUtil.Sin(angle);
			double c = CygUtil.Cos(angle);

			this.center.Rotate(center, axis, s, c);
			this.p1.Rotate(center, axis, s, c);
            this.p2.Rotate(center, axis, s, c);

			// A normal equal to the rotation axis is left alone, since rotating it about itself
			// would not change it.
			if(this.normal.NearEqual(axis) == false)
			{
				normal.Rotate(new Vector3(0, 0, 0), axis, s, c);
				// The normal is normalized again after rotation so that later plane construction
				// gets a unit vector.
				normal.Normalize();
			}
        }
        
		/// <summary>
		/// Copies all values of this object the given destination object.
		/// <para/>
		/// Copy should only be done, if source and destination are the same type,
		/// which should be given due the class-specific implementations.
		/// Cloning can be used instead.
		/// </summary>
		/// <param name="destination">Object to copy with this object's values.</param>
		/// <exception cref="BaseArgumentNullException">Parameter <c>destination</c> is <c>null</c>.</exception>
		public void CopyValuesTo(IGeo3D destination) 
		{
			if(Object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
		
			// Copying onto itself is a no-op, which also stops the field copies from reading
			// values they are overwriting.
			if(Object.ReferenceEquals(destination, this))
			{
				return;
			}

			Arc3 other = destination as Arc3;

			if(other == null)
			{
				// A wrong destination type is reported with the same exception type as a null
				// destination.
				throw new BaseArgumentNullException("destination",
					"Parameter has not the type 'Arc3'.");
			}

			this.center.CopyValuesTo(other.center);
			other.r1 = this.r1;
			other.r2 = this.r2;
			other.angle = this.angle;
			this.normal.CopyValuesTo(other.normal);
			this.p1.CopyValuesTo(other.p1);
            this.p2.CopyValuesTo(other.p2);
            other.phi_1 = this.phi_1;
            other.phi_sweep = this.phi_sweep;
        }

		/// <summary>
		/// Copies all values of the given source object to this object.
		/// <para/>
		/// Copy should only be done, if source and destination are the same type,
		/// which should be given due the class-specific implementations.
		/// Cloning can be used instead.
		/// </summary>
		/// <param name="source">Object to copy to this object.</param>
		/// <exception cref="BaseArgumentNullException">Parameter <c>source</c> is <c>null</c>.</exception>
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

			// The copy is handed to the source, so the source's own CopyValuesTo decides what is
			// copied and which types are accepted.
			source.CopyValuesTo(this);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Clone the <see cref="Arc3"/> instance.
		/// </summary>
		/// <returns>A copy of this object.</returns>
		public object Clone() 
		{
			return new Arc3(this);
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
			info.AddValue("StartPoint", this.p1);
            info.AddValue("EndPoint", this.p2);
            info.AddValue("StartAngle", this.phi_1);
            info.AddValue("SweepAngle", this.phi_sweep);
        }

		#endregion
		
		/// <summary>
		/// Discretizes the arc using <see cref="DefaultDiscretizationSegments"/> segments.
		/// </summary>
		/// <param name="closePolygon"><c>True</c> to specify that the resulting polygon is a closed
		/// polygon, that means the first and the last point are equal and no singularity exists.</param>
		/// <returns>Discretized arc.</returns>
		public Poly3 Discretize(bool closePolygon)
		{
			return this.Discretize(closePolygon, DefaultDiscretizationSegments);
		}

		/// <summary>
		/// Discretizes the arc.
		/// </summary>
		/// <param name="closePolygon"><c>True</c> to specify that the resulting polygon is a closed
		/// polygon, that means the first and the last point are equal and no singularity exists.</param>
		/// <param name="numberOfSegments">Number of segments used in discretization. Minimum value
		/// is <c>3</c>.</param>
		/// <returns>Discretized arc.</returns>
		public Poly3 Discretize(bool closePolygon, int numberOfSegments)
		{
            // The matrix is filled by CreateArc2 with the mapping into the arc's plane; its
            // inverse takes the 2D polygon back to 3D.
            Matrix4 m = new Matrix4();
            Arc2 a = this.CreateArc2(m );
            Poly3 p = new Poly3( a.Discretize(closePolygon, numberOfSegments) );
            p.Translate(new Vector3(0, 0, this.center.Transformed(m).z));
			p.Transform(m.Inverse());
			return p;
        }
        
        /// <summary>
        /// Calculates start angle and sweep angle.
        /// </summary>
        public void CalculateAngles()
        {
            Arc2 arc = this.CreateArc2();
            this.phi_1 = arc.StartAngle;
            this.phi_sweep = arc.SweepAngle;
        }

		/// <summary>
		/// Gets the center.
		/// </summary>
		/// <value>The center.</value>
		public Vector3 Center
		{
			get { return this.center; }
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
		/// Gets the start point.
		/// </summary>
		/// <value>The start point.</value>
		public Vector3 StartPoint
		{
			get { return this.p1;}
		}

		/// <summary>
		/// Gets the end point.
		/// </summary>
		/// <value>The end point.</value>
		public Vector3 EndPoint
		{
			get { return this.p2; }
		}

		/// <summary>
		/// Gets the start angle.
		/// </summary>
		/// <value>The start angle.</value>
		public double StartAngle
		{
			get { return this.phi_1;}
		}

		/// <summary>
		/// Gets the sweep angle.
		/// </summary>
		/// <value>The sweep angle.</value>
		public double SweepAngle
		{
			get { return this.phi_sweep;}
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
		/// Gets the normal.
		/// </summary>
		/// <value>The normal.</value>
		public Vector3 Normal
		{
			get{ return this.normal;}
		}
        
        /// <summary>
        /// Creates the corresponding arc2 object.
        /// </summary>
        /// <returns>Corresponding arc</returns>
        private Arc2 CreateArc2()
        {
            Matrix4 m = new Matrix4();
            return this.CreateArc2(m);
        }
        
        /// <summary>
        /// Creates the corresponding arc2 object.
        /// </summary>
        /// <param name="m">Transformation matrix</param>
        /// <returns>Corresponding arc</returns>
        private Arc2 CreateArc2(Matrix4 m)
        {
            // The plane through the origin with this normal defines the local frame; its inverse
            // matrix maps 3D points into that frame, where x and y are kept as 2D coordinates.
            Plane p = new Plane(normal,  0);
            // The values are copied into the caller's matrix so that the caller can undo the
            // mapping later.
            m.CopyValuesFrom(p.CreateInverseMatrix());

            Vector2 center2 = new Vector2(this.center.Transformed(m)) ;
            Vector2 p12 = new Vector2(this.p1.Transformed(m));
            Vector2 p22 = new Vector2(this.p2.Transformed(m));

            return new Arc2(center2, r1, r2, p12, p22, angle);
        }
    }
}
