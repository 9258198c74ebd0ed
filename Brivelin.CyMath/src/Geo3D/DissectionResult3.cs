namespace Brivelin.CyMath.Geo3D
{
	using System;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Collections;
	using Brivelin.CyMath.Geo2D;
	

	/// <summary>
	/// Represents a dissection of a planar surface into basic shapes.
	/// </summary>
	public class DissectionResult3: ICloneable 
	{
		/// <summary>
		/// Stores the list of triagles.
		/// </summary>
		private Triangle3List triangles;

		/// <summary>
		/// Stores the list of rectangles.
		/// </summary>
		private Rect3List rectangles;

		/// <summary>
		/// Stores the list of trapezoids.
		/// </summary>
		private Trapezoid3List trapezoids;

		/// <summary>
		/// Stores the list of residual polygons.
		/// </summary>
		private Poly3List polygons;

        /// <summary>
        /// Tag object that can assigned by user.
        /// </summary>
        private object tag;

		/// <summary>
		/// Creates a new instance of the <see cref="DissectionResult3"/> class.
		/// </summary>
		public DissectionResult3() 
		{
			this.triangles = new Triangle3List();
			this.rectangles = new Rect3List();
			this.trapezoids = new Trapezoid3List();
            // Residual polygons start as null rather than as an empty list, so callers must check
            // for null.
            this.polygons = null;
		}
		
		/// <summary>
		/// Creates a new instance of the <see cref="DissectionResult3"/> class using data of a 
		/// planar dissection.
		/// </summary>
		/// <param name="result">The planar dissection.</param>
		/// <param name="transformation">The transformation applied to each planar shape.</param>
		public DissectionResult3(DissectionResult2 result, Matrix4 transformation)
		{
			// Each planar shape is copied into 3D and then moved by the same transformation into
			// the surface's position.
			this.triangles = new Triangle3List(result.Triangles.Count);
			foreach(Triangle2 tri2 in result.Triangles)
			{
				Triangle3 tri3 = new Triangle3(tri2);
				tri3.Transform(transformation);
				this.triangles.Add(tri3);
			}
			
            this.rectangles = new Rect3List(result.Rectangles.Count);
            foreach (Rect2 rect2 in result.Rectangles)
            {
                Rect3 rect3 = new Rect3(rect2);
                rect3.Transform(transformation);
                this.rectangles.Add(rect3);
            }

            this.trapezoids = new Trapezoid3List(result.Trapezoids.Count);
            foreach (Trapezoid2 trap2 in result.Trapezoids)
            {
                Trapezoid3 trap3 = new Trapezoid3(trap2);
                trap3.Transform(transformation);
                this.trapezoids.Add(trap3);
            }

			// The polygon list is only created when the planar result has one, so it stays null
			// otherwise.
			if(result.Polygons != null) 
			{
				this.polygons = new Poly3List(result.Polygons.Count);
				foreach(Poly2 poly2 in result.Polygons)
				{
					Poly3 poly3 = new Poly3(poly2);
					poly3.Transform(transformation);
					this.polygons.Add(poly3);
				}
			}
		}

		/// <summary>
		/// Creates a new instance of the <see cref="DissectionResult3"/> class using another 
		/// <see cref="DissectionResult3" /> as sample.
		/// </summary>
		/// <param name="source">The source instance.</param>
		public DissectionResult3(DissectionResult3 source) 
		{
			// The lists are copied, so the new result does not share the lists with the source;
			// the tag is shared by reference.
			this.triangles = source.triangles.Copy();
			this.rectangles = source.rectangles.Copy();
			this.trapezoids = source.trapezoids.Copy();
			if(source.polygons != null) 
			{
				this.polygons = source.polygons.Copy();
			}
			else
			{
				this.polygons = null;
			}

            this.tag = source.tag;
        }
	#region Properties
		/// <summary>
		/// Gets the list of triangles.
		/// </summary>
		public Triangle3List Triangles
		{
			get { return this.triangles; }
		}

		/// <summary>
		/// Gets the list of rectangles.
		/// </summary>
		public Rect3List Rectangles
		{
			get { return this.rectangles; }	
		}

		/// <summary>
		/// Gets the list of trapezoids.
		/// </summary>
		public Trapezoid3List Trapezoids
		{
			get { return this.trapezoids; }
		}

		/// <summary>
		/// Gets the list of polygons.
		/// </summary>
		public Poly3List Polygons
		{
			get { return this.polygons; }
		}

        /// <summary>
        /// Gets and sets the tag object that can be assigned by user.
        /// </summary>
        public object Tag 
        {
            get { return this.tag;}
            set { this.tag = value; }
        }
	#endregion

        #region Methods

			/// <summary>
			/// Creates the corresponding polygons.
			/// </summary>
			/// <returns>Polygon representation including triangles, rectangles and trapezoids.</returns>
			public Poly3List CreatePolygons() 
			{
				// Residual polygons are not included; only triangles, rectangles and trapezoids
				// are turned into polygons.
				Poly3List polygons = new Poly3List( 
					this.triangles.Count + this.rectangles.Count + this.trapezoids.Count);

			    foreach(Triangle3 tri in this.triangles)
			    {
				    polygons.Add(tri.CreatePolygon());
			    }

			    foreach(Rect3 rect in this.rectangles)
			    {
				    polygons.Add(rect.CreatePolygon());
			    }

			    foreach(Trapezoid3 trap in this.trapezoids)
			    {
				    polygons.Add(trap.CreatePolygon());
			    }

			    return polygons;
			}
	#endregion
		
		#region Object overrides

			/// <summary>
			/// Indicates whether this instance and a specified object are equal.
			/// </summary>
			/// <param name="obj">The instance of <see cref="DissectionResult3"/> to compare with this instance.</param>
			/// <returns><b>True</b>, if <c>obj</c> and this instance are the same type and represent the
			/// same value; otherwise <b>False</b>.</returns>
			public override bool Equals(object obj)
			{
				if(obj == null)
				{
					return false;
				}
			
				DissectionResult3 other = obj as DissectionResult3;

				// The cast to the class type makes this use the overloaded operator, which returns
				// false for a null side.
				if(other == ((DissectionResult3)null))
				{
					return false;
				}

				// Results count as equal when each shape kind has the same count and nearly the
				// same total area; shape positions and residual polygons are not compared.
				bool tr = false;
				if(this.triangles.Count == other.triangles.Count)
				{
					tr = Util.NearEqual(this.triangles.Area, other.triangles.Area);
				}	
				bool rr = false;
				if(this.rectangles.Count == other.rectangles.Count)
				{
					rr = Util.NearEqual(this.rectangles.Area, other.rectangles.Area);
				}
				bool ar = false;
				if(this.trapezoids.Count == other.trapezoids.Count)
				{
					ar = Util.NearEqual(this.trapezoids.Area, other.trapezoids.Area);
				}
				
				return (tr && rr && ar);
			}

			/// <summary>
			/// Returns the hash code for this instance.
			/// </summary>
			/// <returns>A 32-bit signed integer hash code.</returns>
			public override int GetHashCode()
			{
				// The hash combines the counts that Equals compares; areas are only compared
				// approximately, so they are left out.
				return this.triangles.Count ^
					(this.rectangles.Count << 10) ^ (this.trapezoids.Count << 20);
			}

			/// <summary>
			/// Converts the instance into its equivalent string representation.
			/// </summary>
			/// <returns>The instance into its equivalent string representation.</returns>
			public override string ToString()
			{
				return String.Format("Dissection: {0} triangles, {1} rectangles and {2} trapezoids.",
					this.triangles.Count, this.rectangles.Count, this.trapezoids.Count);
			}
		#endregion

		#region Operators

			/// <summary>
			/// Equal comparison of two instances of dissectionresults.
			/// </summary>
			/// <param name="left">First instance to compare <see cref="DissectionResult3" />.</param>
			/// <param name="right">Second instance to compare <see cref="DissectionResult3" />.</param>
			/// <returns><b>True</b>, if each instance is the same type and represent the
			/// same value; otherwise <b>False</b>.</returns>
			public static bool operator == (DissectionResult3 left, DissectionResult3 right)
			{
				// The same reference, including two nulls, is equal before any field is read.
				if(Object.ReferenceEquals(left, right))
				{
					return true;
				}

				if(Object.ReferenceEquals(left, null) || Object.ReferenceEquals(right, null))
				{
					return false;
				}

				return left.Equals(right);
			}

			/// <summary>
			/// Unequal comparison of two instances of dissectionresults.
			/// </summary>
			/// <param name="left">First instance to compare <see cref="DissectionResult3" />.</param>
			/// <param name="right">Second instance to compare <see cref="DissectionResult3" />.</param>
			/// <returns><b>True</b>, if each instance is not the same type or does not
			/// represent the same value; otherwise <b>False</b>.</returns>
			public static bool operator != (DissectionResult3 left, DissectionResult3 right)
			{
				return !(left == right);
			}

		#endregion
		#region ICloneable Members

		/// <summary>
		/// Clone the <see cref="DissectionResult3"/> instance.
		/// </summary>
		/// <returns>A copy of this object.</returns>
		public object Clone() 
		{
			return new DissectionResult3(this);
		}

		#endregion

	}
}
