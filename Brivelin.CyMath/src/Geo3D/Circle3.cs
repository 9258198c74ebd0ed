namespace Brivelin.CyMath.Geo3D
{
	using System;
	using System.Windows.Forms;
    using Brivelin.PrilaZo;
	using Brivelin.CyMath.Geo2D;
	using CygUtil = Brivelin.CyMath.Util;

	/// <summary>
	/// Summary description for Circle.
	/// </summary>
	[Serializable]
	public class Circle3: IGeo3D, ITransformable, System.ICloneable, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Flags that specify validation options for circles.
		/// </summary>
		[Flags]
		public enum UserValidationFlags
		{
			/// <summary>
			/// Nothing active.
			/// </summary>
			None = 0,

			/// <summary>
			/// Validation for zero size.
			/// </summary>
			ZeroSize = 1,
			// Names of the constructional parts (walls, openings, ceilings, building tools).
			CheckPlaneValue = ZeroSize
		}

		/// <summary>
		/// Specifies default validation options.
		/// </summary>
		public const UserValidationFlags defaultUserValidationFlags = UserValidationFlags.ZeroSize;

		/// <summary>
		/// Specifies all validation options.
		/// </summary>
		public const UserValidationFlags allUserValidationFlags = UserValidationFlags.ZeroSize;

		/// <summary>
		/// Number of segments used in discretization, if not explicitly specified by user.
		/// </summary>
		public const int DefaultDiscretizationSegments	= 32;

		/// <summary>
		/// The center of the circle.
		/// </summary>
		private Vector3 center;

		/// <summary>
		/// The radius of the circle.
		/// </summary>
		private double radius;

		/// <summary>
		/// The normal of the circle.
		/// </summary>
		private Vector3 normal;

		/// <summary>
		/// Creates a new instance of the <see cref="Circle3"/> class.
		/// <para>
		/// The circles normal is set to <see cref="Vector3.unitZ"/>.
		/// </para>
		/// </summary>
		public Circle3()	
		{
			center = new Vector3(0, 0, 0);
			// The default circle has radius zero and fails the zero size validation.
			radius = 0;
			normal = new Vector3(Vector3.unitZ);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Circle3"/> class.
		/// </summary>
		/// <param name="center">The center of the circle.</param>
		/// <param name="radius">The radius of the circle.</param>
		/// <param name="normal">The normal of the vector.</param>
		public Circle3(Vector3 center, double radius, Vector3 normal)
		{
			// Center and normal are cloned so the circle does not share vectors with the caller.
			this.center = (Vector3) center.Clone();
			this.radius = CygUtil.Abs(radius);
			this.normal = (Vector3) normal.Clone();
		}
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Circle3"/> class.
        /// </summary>
        /// <param name="center">The center of the circle.</param>
        /// <param name="radius">The radius of the circle.</param>
        /// <param name="plane">The corresponding plane of the circle.</param>
        public Circle3(Vector3 center, double radius, Plane plane)
        {
            this.center = (Vector3)center.Clone();
            this.radius = CygUtil.Abs(radius);
            this.normal = (Vector3)plane.Normal.Clone();
        }

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected Circle3(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.center = (Vector3) info.GetValue("Center", typeof(Vector3));
			this.radius = (double) info.GetValue("Radius", typeof(double));
			this.normal = (Vector3) info.GetValue("Normal", typeof(Vector3));
		}

		#region ITransformable Members

		/// <summary>
		/// Transforms the circle.
		/// </summary>
		/// <param name="matrix">The transformation matrix to apply.</param>
		public void Transform(Matrix4 matrix)
		{
			// The center is transformed as a point and the normal as a direction; the radius is
			// scaled by the length a radius vector in the circle's plane takes under the matrix.
			Vector3 r = this.normal.Perpendicular();
			r.Normalize();
			r.TransformDirection(matrix);
			this.radius *= r.Length;
			this.center.Transform(matrix);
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
			Poly3 p = Discretize();
			return p.GetBBox();
		}

		/// <summary>
		/// Translates the circle.
		/// </summary>
		/// <param name="translation">The translation vector.</param>
		public void Translate(Vector3 translation) 
		{
			this.center.Translate(translation);
		}

		/// <summary>
		/// Rotates the circle.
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
				// Unlike the arc, the rotated normal is not normalized again here.
				this.normal.Rotate(new Vector3(0, 0, 0), axis, s, c);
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
		/// <exception cref="BaseArgumentNullException">Parameter <c>destination</c> is <c>null</c>.</exception>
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

			Circle3 other = destination as Circle3;

			if(other == null)
			{
				throw new BaseArgumentNullException("destination",
					"Parameter has not the type 'Circle3'.");
			}

			this.center.CopyValuesTo(other.center);
			other.radius = this.radius;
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

			source.CopyValuesTo(this);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Clone the <see cref="Circle3"/> instance.
		/// </summary>
		/// <returns>A copy of this object.</returns>
		public object Clone() 
		{
			// The constructor clones center and normal, so the copy does not share them with this
			// circle.
			return new Circle3(this.center, this.radius, this.normal);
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
			info.AddValue("Radius", this.radius);
			info.AddValue("Normal", this.normal);
		}

		#endregion

		/// <summary>
        ///  Discretizes the circle.
        /// </summary>
        /// <param name="numberOfSegments">Number of discretization segments to use.</param>
        /// <returns>Discretized Circle 3d</returns>
		public Poly3 Discretize(int numberOfSegments)
		{
            // The circle is built in the local frame of a plane through the origin with this
            // normal, and the polygon is mapped back by the inverse matrix.
            Plane p = new Plane(this.normal, 0);
            Matrix4 m = p.CreateInverseMatrix();

            Vector3 localCenter = this.center.Transformed(m);
            Vector2 center2 = new Vector2(localCenter);
            Circle2 c = new Circle2(center2, this.radius);

            Poly3 poly = new Poly3(c.Discretize(numberOfSegments));
			poly.Translate(new Vector3(0, 0, localCenter.z));
			poly.Transform(m.Inverse());

			return poly;
        }
        
		/// <summary>
		/// Discretizes the circle using <see cref="DefaultDiscretizationSegments"/> segments.
		/// </summary>
		/// <returns>Discretized circle.</returns>
		public Poly3 Discretize()
		{
			return this.Discretize(DefaultDiscretizationSegments);
		}

		/// <summary>
		/// Checks the circle upon user constraints.
		/// </summary>
		/// <param name="flags">The flags to use.</param>
		/// <param name="showUserMessage">
		/// <c>True</c> to notify user by a message on user constraint violation, <c>false</c> otherwise.
		/// </param>
		/// <returns><c>True</c> if circle is valid, <c>false</c> otherwise.</returns>
		public bool UserValidation(UserValidationFlags flags, bool showUserMessage)
		{
			if((flags & UserValidationFlags.ZeroSize) != 0)
			{
				if (CygUtil.NearZero(this.radius))
				{
					if(showUserMessage)
					{
						MessageBox.Show(null, ResourceHelper.GetString("msgCircleZeroSize"),
							ResourceHelper.GetString("strUserValidationTitle"), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Gets the bounding rectangle of the circle.
		/// </summary>
		/// <returns>The bounding rectangle.</returns>
		/// <exception cref="BaseNotImplementedException">General 3D bounding rects are not supported so far.</exception>
		public Rect3 GetBoundingRect()
		{
			// The four corners are set up around the origin in the XY plane; v2 is bottom left, v1
			// top left and v4 top right.
			Vector3 v1 = new Vector3(-radius, radius, 0);
			Vector3 v2 = new Vector3(-radius, -radius, 0);
			Vector3 v3 = new Vector3(radius, -radius, 0);
			Vector3 v4 = new Vector3(radius, radius, 0);

			if(this.normal.NearEqual(Vector3.unitZ))
			{
                //---- The circle lies in the XY-plane. Rotation is not necessary -
				v1.Translate(this.center);
				v2.Translate(this.center);
				v3.Translate(this.center);
				v4.Translate(this.center);
			}
			else if(CygUtil.NearZero(this.normal.z))
			{
                //---- The circle lies parallel to the Z-axis ----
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
		/// Gets and sets the center.
		/// </summary>
		/// <value>The center.</value>
		public Vector3 Center
		{
			get{ return this.center;}
			// The setter stores the given vector itself, so later changes by the caller also move
			// the circle.
			set {this.center = value;}
		}

		/// <summary>
		/// Gets and sets the radius.
		/// </summary>
		/// <value>The radius.</value>
		public double Radius
		{
			get{ return this.radius;}
			set { this.radius = CygUtil.Abs(value); }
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
	}
}
