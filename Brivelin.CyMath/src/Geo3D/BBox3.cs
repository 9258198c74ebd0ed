namespace Brivelin.CyMath.Geo3D
{
	using System;
	using System.Windows.Forms;
	using Brivelin.PrilaZo;

	using Util = Brivelin.CyMath.Util;

	/// <summary>
	/// Summary description for BBox3.
	/// </summary>
	[Serializable]
	public class BBox3: IGeo3D, ITransformable, System.ICloneable, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Flags that specify validation options for bounding boxes.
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
			ZeroSize = 1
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
		/// Stores the tag object that can assigned by the user.
		/// </summary>
		private object tag;

		/// <summary>
		/// Low vector of a 3D volume (cube)
		/// </summary>
		public Vector3 min;

		/// <summary>
		/// High vector of a 3D volume (cube)
		/// </summary>
		public Vector3 max;

		/// <summary>
		/// Creates a new instance of the <see cref="BBox3"/> class initializing the vectors
		/// min and max with default values.
		/// </summary>
		public BBox3()
		{
			this.min = new Vector3();
			this.max = new Vector3();
		}
		
		/// <summary>
		/// Creates a new instance of the <see cref="BBox3"/> class.
		/// </summary>
		/// <param name="minValue">Minimum</param>
		/// <param name="maxValue">Maximum.</param>
		public BBox3(double minValue, double maxValue) 
		{
			this.min = new Vector3(minValue, minValue, minValue);
			this.max = new Vector3(maxValue, maxValue, maxValue);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="BBox3"/> class.
		/// </summary>
		/// <param name="p1">Point 1</param>
		/// <param name="p2">Point 2</param>
		public BBox3(Vector3 p1,Vector3 p2)
			: this(p1.x,p1.y,p1.z,p2.x,p2.y,p2.z)
		{}

		/// <summary>
		/// Creates a new instance of the <see cref="BBox3"/> class.
		/// </summary>
		/// <param name="x1">X-Pos point 1</param>
		/// <param name="y1">Y-Pos point 1</param>
		/// <param name="z1">Z-Pos point 1</param>
		/// <param name="x2">X-Pos point 2</param>
		/// <param name="y2">Y-Pos point 2</param>
		/// <param name="z2">Z-Pos point 2</param>
		public BBox3(double x1,double y1,double z1,double x2,double y2, double z2)
		{
			// Each axis is sorted, so min holds the smaller and max the larger value whatever
			// order the points are given in; for example (5,1,2) and (3,4,0) give min (3,1,0) and
			// max (5,4,2).
			this.min = new Vector3(Util.Min(x1,x2),
				Util.Min(y1,y2),Util.Min(z1,z2));

			this.max = new Vector3(Util.Max(x1,x2),
				Util.Max(y1,y2),Util.Max(z1,z2));
		}

		/// <summary>
		/// Creates a new instance of the <see cref="BBox3"/> class.
		/// </summary>
		/// <param name="srcBox">The source bounding box.</param>
		/// <exception cref="BaseArgumentNullException">Parameter <c>srcBox</c> is <c>null</c>.</exception>
		public BBox3(BBox3 srcBox)
		{
			if(srcBox == null) 
			{
				throw new BaseArgumentNullException("srcBox", "trying to initialize a 'BBox3' object");
			}

			// The vectors are cloned so the new box does not share min and max with the source;
			// the tag is shared by reference.
			this.min = (Vector3) srcBox.min.Clone();
			this.max = (Vector3) srcBox.max.Clone();
			this.tag = srcBox.tag;
		}
		
		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected BBox3(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The tag is not serialized, so a deserialized box always has a null tag.
			this.min = (Vector3) info.GetValue("Min", typeof(Vector3));
			this.max = (Vector3) info.GetValue("Max", typeof(Vector3));
		}
		#region ITransformable Members

		/// <summary>
		/// Transforms the bounding box.
		/// </summary>
		/// <param name="matrix">The transformation matrix to apply.</param>
		public void Transform(Matrix4 matrix)
		{
			// Only the two corners are transformed, so after a rotation min may no longer hold the
			// smaller values and the box is not the bounds of the rotated volume.
			this.min.Transform(matrix);
			this.max.Transform(matrix);
		}
        public BBox3 GetBBox()
        {
            return new BBox3(this);
        }

        public void Translate(Vector3 translation)
        {
            min.Translate(translation);
            max.Translate(translation);
        }

        public void Rotate(Vector3 center, Vector3 axis, double angle)
        {
            double s = Util.Sin(angle);
            double c = Util.Cos(angle);
            // The two corners are rotated on their own, so the result is no longer sorted per axis
            // in general.
            min.Rotate(center, axis, s, c);
            max.Rotate(center, axis, s, c);
        }
        #endregion


        #region IGeo3D Members
        public void CopyValuesTo(IGeo3D destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            BBox3 other = destination as BBox3;

            if (other == null)
            {
                throw new BaseArgumentNullException("destination",
                    "Parameter has not the type 'BBox3'.");
            }

            this.min.CopyValuesTo(other.min);
            this.max.CopyValuesTo(other.max);
            other.tag = this.tag;
        }
        public void CopyValuesFrom(IGeo3D source)
        {
            if (Object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }

            if (Object.ReferenceEquals(source, this))
            {
                return;
            }

            source.CopyValuesTo(this);
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Clone the <see cref="BBox3"/> instance.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public object Clone()
        {
            return new BBox3(this);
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
            info.AddValue("Min", this.min);
            info.AddValue("Max", this.max);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The width of the bounding box.
        /// </summary>
        public double Width
        {
            get { return this.max.x - this.min.x; }
        }
        /// <summary>
        /// The depth of the bounding box.
        /// </summary>
        public double Depth
        {
            get { return this.max.y - this.min.y; }
        }
        /// <summary>
        /// The height of the bounding box.
        /// </summary>
        public double Height
        {
            get { return this.max.z - this.min.z; }
        }
		/// <summary>
		/// Gets or sets the tag object.
		/// </summary>
		/// <value>The tag object.</value>
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		#endregion

        #region Methods

		/// <summary>
		/// Checks the bounding box upon user constraints.
		/// Normaly it is checked if a size exists.
		/// </summary>
		/// <param name="flags">The flags to use.</param>
		/// <param name="showUserMessage">
		/// <c>True</c> to notify user by a message on user constraint violation, <c>false</c> otherwise.
		/// </param>
		/// <returns><c>True</c> if bounding box is valid, <c>false</c> otherwise.</returns>
		public bool UserValidation(UserValidationFlags flags, bool showUserMessage)
		{
			if((flags & UserValidationFlags.ZeroSize) != 0)
			{
				// A box counts as zero sized when min and max coincide or when width or height is
				// near zero; depth is not checked here.
				if (this.min.NearEqual(this.max) ||
					Util.NearZero(this.Width) ||
					Util.NearZero(this.Height))
				{
					if(showUserMessage)
					{
						// A message box is only shown when asked for, so callers without a user
						// interface can validate silently.
						MessageBox.Show(null, ResourceHelper.GetString("msgBoxZeroSize"),
							ResourceHelper.GetString("strUserValidationTitle"), 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the center.
		/// </summary>
		/// <returns>The center of the bounding box.</returns>
		public Vector3 GetCenter()
		{
			Vector3 center = new Vector3();
			// The center is min plus half the extent on each axis; for min (0,0,0) and max (4,2,6)
			// it is (2,1,3).
			center.x = this.min.x + this.Width / 2.0;
			center.y = this.min.y + this.Depth / 2.0;
			center.z = this.min.z + this.Height / 2.0;
		
			return center;
		}

		/// <summary>
		/// Increases the bounding boxes limits to include bounds. 
		/// </summary>
		/// <param name="bounds">The bounds to include.</param>
		public void AddBounds(BBox3 bounds)
		{
			// Each axis is widened on its own, so the box only grows and never shrinks.
			if(bounds.min.x < this.min.x)
			{
				this.min.x = bounds.min.x;
			}
			if(bounds.min.y < this.min.y)
			{
				this.min.y = bounds.min.y;
			}
			if(bounds.min.z < this.min.z)
			{
				this.min.z = bounds.min.z;
			}
			if(bounds.max.x > this.max.x)
			{
				this.max.x = bounds.max.x;
			}
			if(bounds.max.y > this.max.y)
			{
				this.max.y = bounds.max.y;
			}
			if(bounds.max.z > this.max.z)
			{
				this.max.z = bounds.max.z;
			}
		}

		#endregion
	}
}
