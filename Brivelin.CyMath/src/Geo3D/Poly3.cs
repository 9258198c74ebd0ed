using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Geo3D
{
	/// <summary>
	/// A shape consisting of multiple points which may be open or closed. It does not have to be on a common plane.
	/// </summary>
	[Serializable]
	public class Poly3 : IGeo3D, ITransformable, ICloneable, ISerializable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly3"/> class.
		/// </summary>
		public Poly3()
		{
			// A new polygon is empty and open, so most measurements throw until enough points are
			// added.
			pt = new Vector3List();
			pu = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly3"/> class.
		/// </summary>
		/// <param name="points">A list of points.</param>
		/// <exception cref="BaseArgumentNullException"><paramref name="points"/> is null.</exception>
		public Poly3(Vector3List points)
		{
			if (points == null) throw new BaseArgumentNullException("points");
			// The list is copied, so later changes to the caller's list do not affect this
			// polygon.
			pt = points.Copy();
			pu = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly3"/> class.
		/// </summary>
		/// <param name="points">A list of points.</param>
		/// <param name="closed">If true, then the first and the last point are connected, otherwise the polygon is open.</param>
		/// <exception cref="BaseArgumentNullException"><paramref name="points"/> is null.</exception>
		public Poly3(Vector3List points, bool closed)
		{
			if (points == null) throw new BaseArgumentNullException("points");
			pt = points.Copy();
			pu = closed;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly3"/> class.
		/// </summary>
		/// <param name="pointCapacity"></param>
		/// <param name="closed"></param>
		public Poly3(int pointCapacity, bool closed)
		{
			pt = new Vector3List(pointCapacity);
			pu = closed;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly3"/> class.
		/// </summary>
		/// <param name="poly">A polygon with x and y coordinates. They will be passed to the result polygon as same valued x and y coordinates, whereas 
		/// the z coordinate will be 0.</param>
		public Poly3(Poly2 poly) : this (poly, 0)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly3"/> class.
		/// </summary>
		/// <param name="poly">A polygon with x and y coordinates. They will be passed to the result polygon as same valued x and y coordinates, whereas 
		/// the parameter <paramref name="defaultZ"/> will be added as an additional z coordinate.</param>
		/// <param name="defaultZ"></param>
		public Poly3(Poly2 poly, double defaultZ)
		{
			if (poly == null) throw new BaseArgumentNullException("poly");

			pt = new Vector3List();
			pu = poly.Closed;

			// Each 2D point keeps its x and y and gets defaultZ as its z, so the result lies in
			// the plane z = defaultZ.
			foreach(Vector2 v in poly.Points) 
			{
				Vector3 p5 = new Vector3(v, defaultZ);
				this.Points.Add(p5);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly3"/> class.
		/// </summary>
		/// <param name="poly">The polygon to copy.</param>
		/// <exception cref="BaseArgumentNullException"><paramref name="poly"/> is null.</exception>
		public Poly3(Poly3 poly)
		{
			if (poly == null) throw new BaseArgumentNullException("poly");
			// The points are copied, but the Tag object is shared by reference with the source
			// polygon.
			pt = poly.pt.Copy();
			pu = poly.pu;
			pv = poly.pv;
		}

		#endregion Constructors

		#region Serialization/Deserialization

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly3"/> class. Needed for deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Poly3(SerializationInfo info, StreamingContext context)
		{
			// Tag is not part of the serialized data, so a deserialized polygon always starts with
			// a null Tag.
			this.pt = (Vector3List)info.GetValue("Points", typeof(Vector3List));
			this.pu = (bool)info.GetValue("Closed", typeof(bool));
		}

		#region UserValidationFlags enum

		/// <summary>
		/// Flags for the behaviour of the <see cref="UserValidation"/> methods.
		/// </summary>
		[Flags]
		public enum UserValidationFlags : int
		{
			/// <summary>
			/// No user validation - just return false.
			/// </summary>
			None				= 0x00,

			/// <summary>
			/// Check if the surface of the polygon is zero and display a user message if so and allowed.
			/// </summary>
			ZeroSize			= 0x01,

			/// <summary>
			/// Check if the points of the polygon are all situated on one common plane.
			/// </summary>
			Coplanar			= 0x02,

			/// <summary>
			/// Check if the polygon is self-intersecting and display a user message if so and allowed.
			/// </summary>
			SelfIntersecting	= 0x04,

			/// <summary>
			/// Check if the polygon has any double entered points and delete them if so.
			/// </summary>
			RemoveDuplicates	= 0x08,

			/// <summary>
			/// Skips the checks (not the tidying) while the polygon is open.
			/// </summary>
			SuppressChecksIsOpen	= 0x10,

			/// <summary>
			/// Skips the checks (not the tidying) while the polygon is closed.
			/// </summary>
			SuppressChecksIsClosed	= 0x20,

			/// <summary>Other names used by callers: the checks, the tidying, and all of them.</summary>
			Checks = ZeroSize | Coplanar | SelfIntersecting, ApplyGeoStyle = RemoveDuplicates,
			All = Checks | RemoveDuplicates,
			// Names of the constructional parts (walls, openings, ceilings, building tools).
			CheckCollinearities = RemoveDuplicates, CheckVertices = ZeroSize
		}

		#endregion UserValidationFlags enum

		#endregion Serialization/Deserialization


		/// <summary>
		/// The default combination of <see cref="UserValidationFlags"/> used within the <see cref="UserValidation"/> method.
		/// </summary>
		public const UserValidationFlags defaultUserValidationFlags = UserValidationFlags.ZeroSize | 
			UserValidationFlags.SelfIntersecting;

		/// <summary>
		/// The combination of all possible <see cref="UserValidationFlags"/> which may be used within the <see cref="UserValidation"/> method.
		/// </summary>
		public const UserValidationFlags allUserValidationFlags = UserValidationFlags.ZeroSize |
			UserValidationFlags.SelfIntersecting | UserValidationFlags.RemoveDuplicates;


		/// <summary>
		/// The point list that all members read and change in place.
		/// </summary>
		Vector3List pt;
		/// <summary>
		/// True if the last point connects back to the first point.
		/// </summary>
		bool pu;
		/// <summary>
		/// Holds Tag. It is only stored here and never used by any calculation.
		/// </summary>
		object pv = null;


		#region Service methods

		/// <summary>
		/// Transforms this polygon by multiplication with a matrix.
		/// </summary>
		/// <param name="matrix"></param>
		public void Transform(Matrix4 matrix)
		{
			// Each point is changed in place, so outside references to these points see the new
			// values.
			foreach (Vector3 p1 in pt)
			{
				p1.Transform(matrix);
			}
		}

		/// <summary>
		/// Get the BBox for this polygon.
		/// </summary>
		/// <returns></returns>
		public BBox3 GetBBox()
		{
			ThrowIfPolygonHasNotEnoughPoints();
			return pt.GetBBox();
		}

		/// <summary>
		/// Translates the polygon.
		/// </summary>
		/// <param name="translation">Value by which this polygon will be moved.</param>
		public void Translate(Vector3 translation) 
		{
			foreach (Vector3 p1 in pt)
			{
				p1.Translate(translation);
			}
		}

		/// <summary>
		/// Rotates the polygon around an axis on a common plane.
		/// </summary>
		/// <param name="center">The center point of rotation.</param>
		/// <param name="axis">Direction vector of the axis of rotation.</param>
		/// <param name="angle">Angle of rotation in radians.</param>
		public void Rotate(Vector3 center, Vector3 axis, double angle) 
		{
			// Sine and cosine are computed once here rather than once per point.
			double sa = Util.Sin(angle);
			double ca = Util.Cos(angle);
			
			foreach (Vector3 p1 in pt)
			{
				p1.Rotate(center, axis, sa, ca);
			}
		}

		/// <summary>
		/// Scales the polygon.
		/// </summary>
		/// <param name="sx">Scale factor for the x-axis.</param>
		/// <param name="sy">Scale factor for the y-axis.</param>
		/// <param name="sz">Scale factor for the z-axis.</param>
		public void Scale(double sx, double sy, double sz)
		{
			// When all three factors are close to 1, the points are left untouched.
			if (Util.NearEqual(sx, 1 ) && Util.NearEqual(sy, 1 ) && Util.NearEqual(sz, 1 ))
				return;

			foreach (Vector3 p1 in pt)
			{
				p1.Scale(sx, sy, sz);
			}
		}

		/// <summary>
		/// Copies this polygon values to the destination if the destination type and this type are equal.
		/// </summary>
		/// <param name="destination">The instance of IGeo3D to which this values is copied.</param>
		/// <exception cref="BaseArgumentNullException"><paramref name="destination"/> is null or has not the type Poly3.</exception>
		public void CopyValuesTo(IGeo3D destination)
		{
			if (ReferenceEquals(destination, null)) throw new BaseArgumentNullException("destination");
			// Copying onto itself is skipped so the point list is not read while it is being
			// overwritten.
			if (ReferenceEquals(destination, this)) return;

			Poly3 poly = destination as Poly3;
			if (poly == null ) throw new BaseArgumentNullException("destination", "Parameter has not the type 'Poly3'.");

			// Tag is not copied here, unlike in the copy constructor.
			poly.pt.CopyValuesFrom(this.pt);
			poly.pu = this.pu;
		}

		/// <summary>
		/// Copies the source values to this polygon.
		/// </summary>
		/// <param name="source">Polygon from which the values will be copied.</param>
		/// <exception cref="BaseArgumentNullException"><paramref name="source"/> is null.</exception>
		public void CopyValuesFrom(IGeo3D source)
		{
			if (ReferenceEquals(source, null)) throw new BaseArgumentNullException("source");
			if (ReferenceEquals(source, this)) return;

			// The source's own CopyValuesTo decides the copy, so a source that is not a Poly3
			// determines whether it can fill this polygon.
			source.CopyValuesTo(this);
		}

		/// <summary>
		/// Copy this polygon.
		/// </summary>
		/// <returns>A copy of this polygon.</returns>
		public virtual object Clone()
		{
			return new Poly3(this);
		}

		/// <summary>
		/// Needed for serialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Points", this.pt);
			info.AddValue("Closed", this.pu);
		}

		#endregion Methods


		#region Public properties

		/// <summary>
		/// Gets the points of this polygon.
		/// </summary>
		/// <value>The points.</value>
		public Vector3List Points 
		{
			get
			{
				// This is the live list, not a copy. Changes made through it change this polygon.
				return pt; 
			}
		}

		/// <summary>
		/// Gets the number of points (vertices) on this shape.
		/// </summary>
		/// <value>Point count on this shape.</value>
		public int PointCount 
		{
			get
			{
				return pt.Count;
			}
		}

		/// <summary>
		/// Gets the edge count of this polygon.
		/// </summary>
		/// <value>The edge count.</value>
		public int EdgeCount 
		{
			get 
			{
				// A closed shape has an extra edge from the last point back to the first. For
				// example, 4 points give 4 edges when closed and 3 when open.
				if (pu) return pt.Count;
				// An empty open shape has 0 edges instead of -1.
				return pt.Count >= 1 ? pt.Count - 1 : 0;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is closed.
		/// </summary>
		/// <value>
		/// <c>true</c> if this polygon is closed; otherwise, <c>false</c>.
		/// </value>
		public bool Closed 
		{
			get 
			{
				return pu;
			}
			set 
			{
				pu = value;
			}
		}


		/// <summary>
		/// Gets a value indicating whether this instance of Polygon is convex.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is convex; otherwise, <c>false</c>.
		/// </value>
		public bool Convex 
		{
			get
			{
				// The polygon is laid flat in its own plane, so convexity does not depend on how
				// it is oriented in space.
				Poly2 p1 = Flatten(Util.PlaneType.PlaneSelf);
				return p1.Convex;
			}
		}

		/// <summary>
		/// Gets the surface area of this polygon.
		/// </summary>
		/// <value>The surface area.</value>
		public double Area 
		{
			get
			{
				return Util.Abs(SignedArea);
			}
		}

		/// <summary>
		/// Gets the signed surface area of this polygon.
		/// </summary>
		/// <value>The signed surface area.</value>
		public double SignedArea
		{
			get
			{
				// The sign depends on the point order relative to the normal from GetPolygonPlane.
				Poly2 p1 = Flatten(Util.PlaneType.PlaneSelf);
				return p1.SignedArea;
			}
		}

		/// <summary>
		/// Gets the polygon's winding.
		/// </summary>
		/// <value>The winding.</value>
		public Util.WindingRule Winding 
		{
			get
			{
				double t1 = SignedArea;
				// A near-zero area, as with collinear points, has no winding.
				if (Util.NearZero (t1)) return Util.WindingRule.None;
				if (t1 > 0)  return Util.WindingRule.CounterClockwise;
				return Util.WindingRule.Clockwise;
			}
			set
			{
				int t1 = PointCount;
				// Throws for too few points before the winding is read, because reading it needs a
				// flat polygon.
				ThrowIfPolygonHasNotEnoughPoints();
				if (Winding == value) return;

				// This reverses the order of points 1 to n-1 while point 0 stays fixed, which
				// flips the sign of the area. For 5 points t2 = 3, so 1 swaps with 4 and 2 with 3.
				// For 4 points t2 = 2, so only 1 and 3 swap.
				int t2 = t1 % 2 != 0 ? t1 / 2 + 1 : t1 / 2;
				for (int n = 1; n < t2; n++)
				{
					Vector3 pTemp = (Vector3)pt[n];
					pt[n] = pt[t1 - n];
					pt[t1 - n] = (Vector3)pTemp;
				}
			}
		}

		/// <summary>
		/// Get the length of this polygon.
		/// </summary>
		/// <value>The length.</value>
		public double Length
		{
			get
			{
				double len = 0;
				// One Line3 is reused for every edge to avoid allocating a line per edge.
				Line3 t1 = new Line3();

				for (int n = 0; n < EdgeCount; n++)
				{
					GetEdge(n, t1);
					len += t1.Length;
				}
				return len;
			}
		}

		/// <summary>
		/// Get the flat width of this polygon.
		/// </summary>
		/// <value>The flat width.</value>
		public double FlatWidth 
		{
			get
			{
				// A single point or an empty polygon has no extent.
				if (PointCount <= 1) return 0;
				
				BBox3 bbox = GetBBox();
				
				if (PointCount == 2) 
				{
					double h;
					// A level segment measures its bbox width. A sloped one measures its
					// horizontal length in xy. For example, width 3 and depth 4 give 5.
					h = pt[1].z - pt[0].z;
					if (Util.NearZero(h)) return bbox.Width;
					return Util.Sqrt(bbox.Width * bbox.Width + bbox.Depth * bbox.Depth);
				}

				Plane t2 = GetPolygonPlane();
				// A normal of (0,0,1) means the polygon lies flat in xy, so the bbox width applies
				// directly.
				if (Util.NearEqual(t2.Normal.z, 1)) 
				{
					return bbox.Width;
				}
				else if (Util.NearEqual(t2.Normal.z, 0)) 
				{
					return Util.Sqrt(bbox.Width * bbox.Width + bbox.Depth * bbox.Depth);
				}
				else 
				{
					// For a tilted plane, the polygon is laid flat in its own plane and measured
					// there.
					Poly2 t3 = Flatten(Util.PlaneType.PlaneSelf);
					BBox2 t4 = t3.GetBBox();
					return t4.Width;
				}
			}
		}

		/// <summary>
		/// Get the flat height of this polygon.
		/// </summary>
		/// <value>The flat height.</value>
		public double FlatHeight 
		{
			get
			{
				if (PointCount <= 1) return 0;
				BBox3 bbox = GetBBox();
			
				if (PointCount == 2) 
				{
					double h;
					h = pt[1].z - pt[0].z;
					// A level segment reports its depth. A sloped one reports its height in z.
					if (Util.NearZero(h)) return bbox.Depth;
					return bbox.Height;
				}
				else 
				{
					Plane t2 = GetPolygonPlane();
				
					if (Util.NearEqual(t2.Normal.z, 1)) 
					{
						return bbox.Depth;
					}
					else if (Util.NearEqual(t2.Normal.z, 0)) 
					{
						return bbox.Height;
					}
					else 
					{
						Poly2 t3 = Flatten(Util.PlaneType.PlaneSelf);
						BBox2 t4 = t3.GetBBox();
						return t4.Height;
					}
				}
			}
		}


		/// <summary>
		/// Gets the flat angle of this polygon. Returns the angle of the line between first and second point.
		/// </summary>
		/// <value>The angle.</value>
		public double FlatAngle 
		{
			get
			{
				double ret = 0;
				if (PointCount <= 1) return ret;
				if (PointCount == 2) 
				{
					Line3 l = new Line3(pt[0], pt[1]);
					ret = l.Angle;
				}
				else 
				{
					Vector3 v = pt[1] - pt[0];
					Plane n = GetPolygonPlane();
					// The first edge is projected onto the coordinate plane chosen by the normal's
					// main axis.
					Util.AxisType a = n.Normal.GetNormalAxis();
					Vector2 r = new Vector2(v, a);
					// A quarter turn is added to the projected direction, which gives a different
					// angle than the two-point case above.
					ret = r.Angle + Math.PI / 2.0;
				}
				return ret;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is a valid polygon.
		/// </summary>
		/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
		public bool IsValid
		{
			get
			{
				// closed polygons have at least three vertices, open polygons at least 2
				try
				{
					// A closed shape needs at least 3 points and an open one at least 2. This
					// matches ThrowIfPolygonHasNotEnoughPoints.
					if (Closed && PointCount < 3) return false;
					if (!Closed && PointCount < 2) return false;
				}
				catch (InvalidPolygonException ex)
				{
					Logging.Log(this, "IsValid", ex.Message, LoggingType.Warning);
					return false;
				}
				catch (SystemException ex)
				{
					Logging.Log(this, "IsValid", ex.Message, LoggingType.Error);
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this polygon is a rectangle.
		/// </summary>
		/// <value><c>true</c> if this instance is rectangle; otherwise, <c>false</c>.</value>
		public bool IsRectangle 
		{
			get
			{
				// Only closed shapes with exactly 4 points can qualify.
				if (!Closed || PointCount != 4) return false;

				Line3List lines = GetEdges();
				if (lines.Count != 4) return false;

				// check if opposite edges are parallel and two adjacent edges form a right angle
				return lines[0].IsParallelTo(lines[2]) && lines[1].IsParallelTo(lines[3]) && 
					GetRightAngleEdgeFromLineList(lines) != null;
			}
		}


		/// <summary>
		/// Gets a value indicating whether this instance of poly is self intersecting.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance of poly is self intersecting; otherwise, <c>false</c>.
		/// </value>
		public bool IsSelfIntersecting
		{
			get
			{
				bool ret = false;
				Line3List lines = GetEdges();

				// Every pair of edges is tested in both orders. ReferenceEquals skips only
				// comparing an edge with itself.
				foreach (Line3 l1 in lines)
				{
					foreach (Line3 l2 in lines)
					{
						if (!ReferenceEquals(l1, l2))
						{
							IntersectionResult ip = l1.Intersection(l2);
							if (ip.IsIntersecting)
							{
								// The parameters must be strictly inside each edge, with a margin
								// of 1e-05. This keeps adjacent edges, which share an end point,
								// from counting as crossing.
								if (ip.LambdaA > 1e-05 && ip.LambdaA < 0.99999 &&
									ip.LambdaB > 1e-05 && ip.LambdaB < 0.99999)
								{
									ret = true;
									break;
								}
							}
						}
					}
					if (ret) break;
				}
				return ret;
			}
		}


		/// <summary>
		/// Gets the first point.
		/// </summary>
		/// <value>The first point.</value>
		public Vector3 FirstPoint
		{
			get	
			{
				if (pt.Count > 0) 
				{
					return pt[0];
				}
				// An empty polygon returns null instead of throwing.
				return null;
			}
		}

		/// <summary>
		/// Gets the last point.
		/// </summary>
		/// <value>The last point.</value>
		public Vector3 LastPoint
		{
			get	
			{
				if (pt.Count > 0) 
				{
					return pt[pt.Count - 1];
				}
				return null;
			}
		}

		/// <summary>
		/// A user defined reference to an object. This class just stores the object, the type is not needed for persistence.
		/// </summary>
		public object Tag
		{
			get { return pv;}
			set	{pv = value;}
		}

		#endregion Public properties


		#region Static methods to create polygons

		/// <summary>
		/// Creates a rectangular shape with width and depth
		/// centered to the xy position and the specified z position.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="depth"></param>
		/// <param name="zPos"></param>
		/// <returns></returns>
		public static Poly3 CreateShapeRectangular(double width, double depth, double zPos)
		{
			// The corners run counter-clockwise when seen from +z, centred on the origin in x and
			// y.
			Poly3 ret = new Poly3();
			ret.Points.Add(new Vector3(-0.5 * width, -0.5 * depth, zPos));
			ret.Points.Add(new Vector3(0.5 * width, -0.5 * depth, zPos));
			ret.Points.Add(new Vector3(0.5 * width, 0.5 * depth, zPos));
			ret.Points.Add(new Vector3(-0.5 * width, 0.5 * depth, zPos));
			ret.Closed = true;
			return ret;
		}

		/// <summary>
		/// Creates a rectangular shape just consisting of the two specified points
		/// and the 2 others resulting on a xy plane.
		/// </summary>
		/// <param name = "p1">Bottom left of the shape.</param>
		/// <param name = "p2">Top right of the shape.</param>
		/// <returns></returns>
		/// <exception cref = "BaseArgumentNullException">p1 or p2 are null.<br/>
		/// <see cref = "ArgumentNullException" /></exception>
		public static Poly3 CreateShapeRectangular(Vector3 p1, Vector3 p2)
		{
			// BBox3 orders the coordinates, so p1 and p2 may be any two opposite corners.
			BBox3 b = new BBox3(p1, p2);
			Poly3 ret = new Poly3();

			// All four corners use the minimum z, so the rectangle is flat in xy even if p1 and p2
			// differ in z.
			ret.Points.Add(new Vector3(b.min.x, b.min.y, b.min.z));
			ret.Points.Add(new Vector3(b.max.x, b.min.y, b.min.z));
			ret.Points.Add(new Vector3(b.max.x, b.max.y, b.min.z));
			ret.Points.Add(new Vector3(b.min.x, b.max.y, b.min.z));

			ret.Closed = true;
			// The bounding box is kept in Tag.
			ret.pv = b;
			return ret;
		}

		/// <summary>
		/// Creates a rectangular shape just consisting of the two specified points
		/// and the 2 others resulting on a plane with the given normal vector.
		/// </summary>
		/// <param name="p1">Bottom left of the shape.</param>
		/// <param name="p2">Top right of the shape.</param>
		/// <param name="planeNormal">Normal vector of plane.</param>
		/// <returns></returns>
		public static Poly3 CreateShapeRectangular(Vector3 p1, Vector3 p2, Vector3 planeNormal)
		{
			// The corner points are moved into the plane's local system, built flat in xy there,
			// and the result is moved back. Copies of p1 and p2 are transformed.
			Plane vPlaneWork = new Plane(planeNormal, p1);
			Matrix4 vMat = vPlaneWork.CreateInverseMatrix();
			p1 = new Vector3(p1);
			p2 = new Vector3(p2);
			p1.Transform(vMat);
			p2.Transform(vMat);
			Poly3 poly = CreateShapeRectangular(p1, p2);
			poly.Transform(vMat.Inverse());
			return poly;
		}

		#endregion


		#region Misc methods

		/// <summary>
		/// Translates all points so.
		/// </summary>
		/// <param name="dx"></param>
		/// <param name="dy"></param>
		/// <param name="dz"></param>
		public void Translate(double dx, double dy, double dz)
		{
			foreach (Vector3 p1 in pt)
			{
				p1.Translate(dx, dy, dz);
			}
		}

		/// <summary>
		/// Flatten this polygon by removing the given axis.
		/// </summary>
		/// <param name="axis"></param>
		/// <returns></returns>
		public Poly2 Flatten(Util.AxisType axis)
		{
			ThrowIfPolygonHasNotEnoughPoints();
			Poly2 ret = new Poly2();
			ret.Closed = Closed;

			switch (axis)
			{
				case Util.AxisType.XAxis:
				// Any unrecognised axis is treated like XAxis and projects onto (y, z).
				default:
					foreach (Vector3 t in pt)
					{
						ret.Points.Add(new Vector2(t.y, t.z));
					}
					break;
				case Util.AxisType.YAxis:
					foreach (Vector3 t in pt)
					{
						ret.Points.Add(new Vector2(t.x, t.z));
					}
					break;
				case Util.AxisType.ZAxis:
					foreach (Vector3 t in pt)
					{
						ret.Points.Add(new Vector2(t.x, t.y));
					}
					break;
			}
			return ret;
		}

		/// <summary>
		/// Flatten this polygon by taking the matching axis coordinates.
		/// Example: PlaneYZ results in a 2D polygon out of the all
		/// vertex coordinates with y and z.
		/// </summary>
		/// <param name="planeType"></param>
		/// <returns></returns>
		public Poly2 Flatten(Util.PlaneType planeType)
		{
			ThrowIfPolygonHasNotEnoughPoints();
			Poly2 ret = null;
			// For PlaneSelf no empty polygon is created, because Transform2DPolygonOnPlane builds
			// its own result.
			if (planeType != Util.PlaneType.PlaneSelf) 
			{
				ret = new Poly2();
				ret.Closed = Closed;
			}

			switch (planeType)
			{
				case Util.PlaneType.PlaneXY:
					foreach (Vector3 t in pt)
					{
						ret.Points.Add(new Vector2(t.x, t.y));
					}
					break;
				case Util.PlaneType.PlaneXZ:
					foreach (Vector3 t in pt)
					{
						ret.Points.Add(new Vector2(t.x, t.z));
					}
					break;
				case Util.PlaneType.PlaneYZ:
					foreach (Vector3 t in pt)
					{
						ret.Points.Add(new Vector2(t.y, t.z));
					}
					break;
				default:
				case Util.PlaneType.PlaneSelf:
					// Needs at least 3 points because GetPolygonPlane throws for fewer, even for
					// an open two-point polyline.
					ret = Transform2DPolygonOnPlane(GetPolygonPlane());
					break;
			}
			return ret;

		}

		/// <summary>
		/// Flatten this polygon by moveing it and maybe rotating it according to the given plane.
		/// </summary>
		/// <param name="plane"></param>
		/// <returns></returns>
		public Poly2 Flatten(Plane plane) 
		{
			ThrowIfPolygonHasNotEnoughPoints();
			return Transform2DPolygonOnPlane(plane);
		}

		/// <summary>
		/// Reverts the order of the points.
		/// </summary>
		public void Revert() 
		{
			pt.Reverse();
		}

		/// <summary>
		/// Gets a point from a given index.
		/// </summary>
		/// <param name="index">Index of point</param>
		/// <returns></returns>
		public Vector3 GetPoint(int index) 
		{
			// Returns a copy, so changing the result does not move the polygon's point.
			Vector3 p = new Vector3();
			GetPoint(index, p);
			return p;
		}

		/// <summary>
		/// Gets a point give by its index.
		/// </summary>
		/// <param name="index">Index of point.</param>
		/// <param name="pointCopy">The point to add the vertex to.</param>
		/// <exception cref="BaseArgumentNullException">Parameter is null.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException"><paramref name="index"/> is invalid</exception>
		public void GetPoint(int index, Vector3 pointCopy)
		{
			if (pointCopy == null) throw new BaseArgumentNullException("pointCopy");
			ThrowIfPointIndexInvalid(index);
			pt[index].CopyValuesTo(pointCopy);
		}

		/// <summary>
		/// Gets the edge for the given index as a Line3 object.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Line3 GetEdge(int index) 
		{
			Line3 l = new Line3();
			GetEdge(index, l);
			return l;
		}

		/// <summary>
		/// Gets the edge for the given index as a Line2 object.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Line2 GetEdge2(int index) 
		{
			Line2 l = new Line2();
			GetEdge2(index, l);
			return l;
		}

		/// <summary>
		/// Gets edge between vertex indexed index and index+1.
		/// </summary>
		/// <param name="index">Index of first vertex.</param>
		/// <param name="edgeCopy">The line to add the edge to.</param>
		/// <exception cref="BaseArgumentNullException">Parameter is null.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException"><paramref name="index"/> is invalid</exception>
		public void GetEdge(int index, Line3 edgeCopy)
		{
			if (edgeCopy == null) throw new BaseArgumentNullException("edgeCopy");
			ThrowIfEdgeIndexInvalid(index);

			// The modulo wraps the closing edge of a closed shape back to point 0. For example,
			// edge 3 of 4 points runs from point 3 to point 0.
			int EdgeIndexPlusOne = (index + 1) % PointCount;
			pt[index].CopyValuesTo(edgeCopy.p1);
			pt[EdgeIndexPlusOne].CopyValuesTo(edgeCopy.p2);
		}

		/// <summary>
		/// Gets edge as a 2D line copy between vertex indexed index and index+1.
		/// </summary>
		/// <param name="index">Index of first vertex.</param>
		/// <param name="edgeCopy">The line to add the edge to.</param>
		/// <exception cref="BaseArgumentNullException">Parameter is null.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException"><paramref name="index"/> is invalid</exception>
		public void GetEdge2(int index, Line2 edgeCopy) 
		{
			if (edgeCopy == null) throw new BaseArgumentNullException("edgeCopy");
			ThrowIfEdgeIndexInvalid(index);

			int EdgeIndexPlusOne = (index + 1) % PointCount;
			// z is dropped; only x, y and Tag are copied into the 2D line.
			edgeCopy.p1.x = pt[index].x;
			edgeCopy.p1.y = pt[index].y;
			edgeCopy.p1.Tag = pt[index].Tag;
			edgeCopy.p2.x = pt[EdgeIndexPlusOne].x;
			edgeCopy.p2.y = pt[EdgeIndexPlusOne].y;
			edgeCopy.p2.Tag = pt[EdgeIndexPlusOne].Tag;
		}

		/// <summary>
		/// Get a list of the line edges.
		/// </summary>
		/// <returns></returns>
		public Line3List GetEdges() 
		{
			// Every edge is a new Line3 holding copied points.
			Line3List lines = new Line3List(EdgeCount);
			for (int n = 0; n < EdgeCount; n++) 
			{
				lines.Add(GetEdge(n));
			}
			return lines;
		}

		/// <summary>
		/// Get a list of the line edges in 2D space.
		/// </summary>
		/// <returns></returns>
		public Line2List GetEdges2() 
		{
			Line2List lines = new Line2List(EdgeCount);
			for (int n = 0; n < EdgeCount; n++) 
			{
				lines.Add(GetEdge2(n));
			}
			return lines;
		}

		/// <summary>
		/// Gets the center point of this polygon.
		/// </summary>
		/// <returns></returns>
		public Vector3 GetCenter() 
		{
			// This is the centre of the bounding box, not the centroid of the area.
			Vector3 ret = new Vector3();
			BBox3 b = GetBBox();
			ret.x = 0.5 * (b.min.x + b.max.x);
			ret.y	= 0.5 * (b.min.y + b.max.y);
			ret.z	= 0.5 * (b.min.z + b.max.z);
			return ret;
		}

		/// <summary>
		/// Determines whether the given point belongs to this polygon.
		/// </summary>
		/// <param name="p2"></param>
		/// <param name="compareNearEqual"></param>
		/// <returns></returns>
		public bool IsPointOfPoly(Vector3 p2, bool compareNearEqual) 
		{
			foreach (Vector3 v in pt)
			{
				if (compareNearEqual) 
				{
					if (v.NearEqual(p2)) return true;
				}
				else 
				{
					// Without near-equality, this uses the == operator of Vector3 as it is defined
					// there.
					if (v == p2) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if the given point (2D) is inside this polygon.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public bool IsPointInside(Vector3 point) 
		{
			bool ret;
			Plane plane = GetPolygonPlane();
			Poly2 poly;
			Vector2 pp2;

			// For a vertical plane, projecting to xy would collapse the shape, so both shape and
			// point are taken into the plane's local system first.
			if (Util.NearZero(plane.Normal.z)) 
			{
				poly = Flatten(plane);
				Matrix4 m1 = plane.CreateInverseMatrix();
				Vector3 p3 = (Vector3)point.Clone();
				p3.Transform(m1);
				pp2 = new Vector2(p3);
			}
			else 
			{
				pp2 = new Vector2(point);
				// Otherwise z is ignored and both are tested in the xy projection.
				poly = new Poly2(this);
			}
			ret = poly.IsPointInside(pp2);
			return ret;
		}

		/// <summary>
		/// Checks if the given point (2D) is inside this polygon.
		/// </summary>
		/// <param name="point"></param>
		/// <param name="polyPointsAreInside"></param>
		/// <param name="pointsOnLineSegmentsAreInside"></param>
		/// <returns></returns>
		public bool IsPointInside(Vector3 point, bool polyPointsAreInside, bool pointsOnLineSegmentsAreInside) 
		{
			bool ret;
			Plane plane = GetPolygonPlane();
			Poly2 poly = null;
			Vector2 pp2 = null;

			if (Util.NearZero(plane.Normal.z)) 
			{
				poly = Flatten(plane);
				Matrix4 m1 = plane.CreateInverseMatrix();
				Vector3 p3 = (Vector3)point.Clone();
				p3.Transform(m1);
				pp2 = new Vector2(p3);
			}
			else 
			{
				pp2 = new Vector2(point);
				poly = new Poly2(this);
			}

			ret = poly.IsPointInside(pp2, polyPointsAreInside, pointsOnLineSegmentsAreInside);
			return ret;
		}


		/// <summary>
		/// Get the polygon's connection plane.
		/// </summary>
		/// <returns></returns>
		public Plane GetPolygonPlane() 
		{
			// Checked independently of Closed: even an open polyline needs 3 points to define a
			// plane.
			if (pt == null || pt.Count < 3) 
				throw new InvalidOperationException("Operation on a polygon with less than 3 points.");
			
			double npx, npy, npz, length, area, anz, ay;
			int iPointCount = this.Points.Count;
			
			//find the surface normal
			ay = anz = area = 0;

			// Newell's method: the sums of the edge terms give a normal whose length is twice the
			// projected area, and which tolerates slightly non-planar points.
			for (int i = 0; i<iPointCount; ++i)
			{
				int j = i + 1;
				if (j >= iPointCount) j = 0;
				
				Vector3 ptCur = this.Points[i];
				Vector3 ptNext = this.Points[j];
				
				npx = (ptCur.y - ptNext.y) * (ptCur.z + ptNext.z); 
				npy = (ptCur.z - ptNext.z) * (ptCur.x + ptNext.x);
				npz = (ptCur.x - ptNext.x) * (ptCur.y + ptNext.y);
				
				area += npx;
				ay += npy;
				anz += npz;
			}

			//dlength is the surface normal length
			length = Util.Sqrt(area*area+ay*ay+anz*anz);

			// A near-zero normal, as for collinear or coincident points, gives a default Plane
			// instead of dividing by zero.
			if (length >= 0.00000001) 
			{
				//normalise the normal line
				Vector3 n1 = new Vector3(area/length, ay/length, anz/length);
				//d1
				double d1 = n1.DotProduct(this.Points[0]);
				//p1
				return new Plane(n1, d1);
			}
			return new Plane();
		}

		/// <summary>
		/// Remove any duplicate points within the polygon.
		/// </summary>
		public void RemoveDuplicates()
		{
			ThrowIfPolygonHasNotEnoughPoints();
			pt.RemoveDuplicates();
		}

		/// <summary>
		/// Remove any duplicate and colinear points within the polygon.
		/// </summary>
		public void RemoveUnnecessaryPoints()
		{
			// Duplicates are removed before collinear points so repeated points do not disturb the
			// collinearity test.
			RemoveDuplicates();
			// Passing Closed lets the wrap-around corner at point 0 count as collinear only for
			// closed shapes.
			pt.RemoveColinearPoints(pu);
		}


		/// <summary>
		/// Displays all validation errors to the user and removes invalid values.
		/// </summary>
		/// <param name="flags">Combination of <see cref="UserValidationFlags"/> according to the error types about which a user message should be displayed.</param>
		/// <param name="showUserMessage">If <c>false</c> then no user messages will be displayed.</param>
		/// <returns><c>False</c> if the polygon is invalid and userValidation is true and <c>true</c> if there is no matching flag set or the matching flag is not set or a user cancel action occured.</returns>
		public bool UserValidation(UserValidationFlags flags, bool showUserMessage)
		{
			// The checks run in a fixed order and stop at the first failure. Duplicates are
			// removed only when every enabled check passes.
			if ((flags & (Closed ? UserValidationFlags.SuppressChecksIsClosed : UserValidationFlags.SuppressChecksIsOpen)) != UserValidationFlags.None)
				flags &= ~UserValidationFlags.Checks;
			if ((flags & UserValidationFlags.ZeroSize) != UserValidationFlags.None)
			{
				if (Util.NearZero(Area))
				{
					if (showUserMessage)
						MessageBox.Show(null, 
							ResourceHelper.GetString("msgPolyZeroSize"), 
							ResourceHelper.GetString("strUserValidationTitle"), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error );
					return false;
				}
			}
			
			if ((flags & UserValidationFlags.Coplanar) != UserValidationFlags.None)
			{
				if (PointCount > 2)	// otherwise the plane calculation will stop due to the exception if less then 3 points
				{
					bool bCoplanar = true;
					Plane plane = GetPolygonPlane();
					foreach (Vector3 p1 in pt)
					{
						// A point counts as off the plane if its distance is not near zero. The
						// loop keeps going after the first miss.
						if (!Util.NearZero(Util.Abs(plane.GetDistance(p1))))
						{
							bCoplanar = false;
						}
					}
					if (!bCoplanar)
					{
						if (showUserMessage)
							MessageBox.Show(null, 
								ResourceHelper.GetString("msgPolyPointsNotCoplanar"), 
								ResourceHelper.GetString("strUserValidationTitle"), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Error );
						return false;
					}
				}
			}

			if ((flags & UserValidationFlags.SelfIntersecting) != UserValidationFlags.None)
			{
				if (IsSelfIntersecting)
				{
					if (showUserMessage)
						MessageBox.Show(null, 
							ResourceHelper.GetString("msgPolySelfIntersecting"), 
							ResourceHelper.GetString("strUserValidationTitle"), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error );
					return false;
				}
			}

			if ((flags & UserValidationFlags.RemoveDuplicates) != UserValidationFlags.None)
			{
				RemoveDuplicates();
			}

			return true;
		}

		/// <summary>
		/// Lengthens an open polyline by moving only its first and last points along their end
		/// edges. Closed shapes are left unchanged.
		/// </summary>
		public void Extend(double atStart, double atEnd)
		{
			if (pu) return;
			Line3 l1 = GetEdge(0);
			Line3 l2 = GetEdge(EdgeCount - 1);
			l1.Extend(atStart, 0);
			l2.Extend(0, atEnd );
			pt[0].CopyValuesFrom(l1.p1);
			pt[pt.Count - 1].CopyValuesFrom(l2.p2);
		}

		#endregion Misc methods

		#region Point/Corner/Edge position methods

		/// <summary>
		/// Gets the point of this polygon with the minimum value of the specified axis.
		/// </summary>
		/// <param name="axis"></param>
		/// <returns></returns>
		public Vector3 GetPointMin(Util.AxisType axis)
		{
			int indexOfMinPoint = -1;
			// Ties keep the first point found, because the comparison is strict. An empty polygon
			// or an unknown axis returns null.
			double minValue = double.MaxValue;
			for (int n = 0; n < PointCount; n++)
			{
				Vector3 v = pt[n];
				switch (axis)
				{
					case Util.AxisType.XAxis:
						if (v.x < minValue)
						{
							minValue = v.x;
							indexOfMinPoint = n;
						}
						break;
					case Util.AxisType.YAxis:
						if (v.y < minValue)
						{
							minValue = v.y;
							indexOfMinPoint = n;
						}
						break;
					case Util.AxisType.ZAxis:
						if (v.z < minValue)
						{
							minValue = v.z;
							indexOfMinPoint = n;
						}
						break;
					default:
						break;
				}
			}
			if (indexOfMinPoint >= 0)
				return GetPoint(indexOfMinPoint);
			else return null;
		}

		/// <summary>
		/// Gets the point of this polygon with the maximum value of the specified axis.
		/// </summary>
		/// <param name="axis"></param>
		/// <returns></returns>
		public Vector3 GetPointMax(Util.AxisType axis)
		{
			int indexOfMaxPoint = -1;
			// double.MinValue is the most negative double, so any finite coordinate replaces it.
			double maxValue = double.MinValue;
			for (int n = 0; n < PointCount; n++)
			{
				Vector3 v = pt[n];
				switch (axis)
				{
					case Util.AxisType.XAxis:
						if (v.x > maxValue)
						{
							maxValue = v.x;
							indexOfMaxPoint = n;
						}
						break;
					case Util.AxisType.YAxis:
						if (v.y > maxValue)
						{
							maxValue = v.y;
							indexOfMaxPoint = n;
						}
						break;
					case Util.AxisType.ZAxis:
						if (v.z > maxValue)
						{
							maxValue = v.z;
							indexOfMaxPoint = n;
						}
						break;
					default:
						break;
				}
			}
			if (indexOfMaxPoint >= 0)
				return GetPoint(indexOfMaxPoint);
			else return null;
		}

		/// <summary>
		/// Gets the longest edge.
		/// </summary>
		/// <returns></returns>
		public Line3 GetLongestEdge()
		{
			Line3List t1 = GetEdges();
			return t1.GetLongestLine();
		}

		/// <summary>
		/// A rectangle has two right angles. The rectangle can be convex and it has exactly 4 points.
		/// </summary>
		/// <returns>The right angle edge or null if there is no right angle edge in the polygon.</returns>
		public Line3 GetRightAngleEdge() 
		{
			return GetRightAngleEdgeFromLineList(GetEdges());
		}


		/// <summary>
		/// A rectangle has two right angles. The rectangle can be convex and it has exactly 4 points.
		/// </summary>
		/// <returns>The right angle edge or null if there is no right angle edge in the polygon.</returns>
		private static Line3 GetRightAngleEdgeFromLineList(Line3List lines) 
		{
			if (lines == null || lines.Count == 0) return null;
			Line3List ret = new Line3List(lines.Count);
			int t1 = lines.Count;
			for (int n = 0; n < t1; n++) 
			{
				Line3 l1 = lines[n];
				// The modulo pairs the last edge with the first, so the corner at the wrap is also
				// tested.
				Line3 l2 = lines[(n + 1) % t1];
			
				// Two consecutive edges whose directions differ by a quarter turn meet at a right
				// angle. Both edges are collected.
				if (Util.NearEqual(Util.Abs(l2.Angle - l1.Angle ) , Math.PI / 2.0 )) 
				{
					ret.Add(l1);
					ret.Add(l2);
				}
			}
		
			// When several right angles exist, the longest edge among them is returned.
			if (ret.Count > 1) 
			{
				return ret.GetLongestLine();
			}
			else if (ret.Count == 1) 
			{
				return ret[0];
			}
			return null;
		}

		#endregion

		#region Overriden methods for string conversion

		/// <summary>
		/// Gets a string that represents this instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			if (pu) builder.Append("Closed polygon ");
			else builder.Append("Polygon ");
			builder.Append(String.Format("with {0} points:", PointCount));
			builder.Append(Environment.NewLine);
			foreach (Vector3 v in pt) 
			{
				builder.Append(v.ToString());
				builder.Append(Environment.NewLine);
			}

			return builder.ToString();
		}

		#endregion


		#region MoveEdgeParallel methods

		/// <summary>
		/// Moves simultaneously one edge parallel and the two adjacent edges within the current polygons plane.
		/// In the other cases the edge stays the same.
		/// On self-intersecting the above behaviour applies but the resulting polygon may be invalid.
		/// </summary>
		/// <param name="index">Index of the edge.</param>
		/// <param name="xy">Moving distance decreasing or increasing the polygon surface area.</param>
		/// <returns></returns>
		public bool MoveEdgeParallel(int index, double xy)
		{
			ThrowIfPolygonHasNotEnoughPoints();
			return MoveEdgeParallel(index, xy, GetPolygonPlane());
		}

		/// <summary>
		/// Moves simultaneously one edge parallel and the two adjacent edges within the plane.
		/// In the other cases the edge stays the same.
		/// On self-intersecting the above behaviour applies but the resulting polygon may be invalid.
		/// </summary>
		/// <param name="index">Index of edge to move.</param>
		/// <param name="xy">Spacing of edge to move.</param>
		/// <param name="plane">Plane on which this polygon lies.</param>
		/// <returns></returns>
		/// <exception cref="BaseArgumentOutOfRangeException"><paramref name="index"/> is invalid</exception>
		public bool MoveEdgeParallel(int index, double xy, Plane plane)
		{
			ThrowIfEdgeIndexInvalid(index);
			int iPointCount = PointCount;
			// Offsets below 1e-05 count as no move and report success.
			if (Util.Abs(xy) < 0.00001) return true;

			if (iPointCount == 2)
			{
				Line3 l1 = GetEdge(0);
				Line3 l2 = l1.CreateParallelEx(xy, plane);
				// Only x and y are taken from the offset line; the z of both points is kept.
				pt[0].x = l2.p1.x;
				pt[0].y = l2.p1.y;
				pt[1].x = l2.p2.x;
				pt[1].y = l2.p2.y;
			}
			else
			{
				Line3 l1 = null;
				if (index > 0) l1 = GetEdge(index - 1);
				else if (pu) l1 = GetEdge(EdgeCount - 1);
				Line3 l2 = GetEdge(index);
				Line3 l3 = null;
				if (index < EdgeCount - 1) l3 = GetEdge(index + 1);
				else if (pu) l3 = GetEdge(0);
	
				// The new end points are where the offset line meets the neighbouring edges. Where
				// there is no intersection, the plain ends of the offset line are used.
				Line3 p = l2.CreateParallelEx(xy, plane);
				Vector3 interP1 = (Vector3)p.p1.Clone();
				if (l1 != null)
				{
					IntersectionResult inter1 = l1.Intersection(p);
					if (inter1.IsIntersecting) 
					{
						interP1.CopyValuesFrom(inter1.Intersection3);
					}
				}

				Vector3 interP2 = (Vector3)p.p2.Clone();
				if (l3 != null)
				{
					IntersectionResult inter2 = l3.Intersection(p);
					if (inter2.IsIntersecting) 
					{
						interP2.CopyValuesFrom(inter2.Intersection3);
					}
				}
				pt[index].CopyValuesFrom(interP1);
				// The modulo wraps to point 0 when the closing edge of a closed shape moves.
				int index2 = (index+1) % iPointCount;
				pt[index2].CopyValuesFrom(interP2);
			}
			return true;
		}

		#endregion


		#region MoveEdgesParallel methods

		/// <summary>
		/// Moves all edges of the current polygon within its current plane.
		/// On self-intersecting polygons a big number should be provided for the parameter xy, otherwise
		/// the polygon remains the same or becomes invalid.
		/// </summary>
		/// <param name="xy">Moving distance decreasing or increasing the polygon surface area.</param>
		/// <returns></returns>
		public bool MoveEdgesParallel(double xy) 
		{
			return MoveEdgesParallel(xy, GetPolygonPlane());
		}

		/// <summary>
		/// Moves all edges of the current polygon within its plane.
		/// On self-intersecting polygons a big number should be provided for the parameter xy, otherwise
		/// the polygon remains the same or becomes invalid.
		/// </summary>
		/// <param name="xy">Moving distance decreasing or increasing the polygon surface area.</param>
		/// <param name="plane">Plane on which this polygon lies.</param>
		/// <returns></returns>
		public bool MoveEdgesParallel(double xy, Plane plane)
		{
			if (Util.Abs(xy) < 0.00001) return true;
			int t1 = EdgeCount;
			// A shape with no edges cannot be offset, so it reports failure.
			if (t1 < 1) return false;
			double[] distances = new double[t1];
			for (int n = 0; n < t1; n++) 
			{
				distances[n] = xy;
			}
			return MoveEdgesParallelEx(distances, plane);
		}

		/// <summary>
		/// Moves all edges of the current polygon within its current plane according to the values within the array.
		/// On self-intersecting polygons a big number should be provided for the distance array, otherwise
		/// the polygon remains the same or becomes invalid.
		/// </summary>
		/// <param name="distances">Moving distances decreasing or increasing the polygon surface area for each edge.</param>
		/// <returns></returns>
		public bool MoveEdgesParallelEx(double[] distances) 
		{
			return MoveEdgesParallelEx(distances, GetPolygonPlane());
		}

		/// <summary>
		/// Moves all edges of the current polygon within its plane according to the values within the array.
		/// On self-intersecting polygons a big number should be provided for the distance array, otherwise
		/// the polygon remains the same or becomes invalid.
		/// </summary>
		/// <param name="distances">Moving distances decreasing or increasing the polygon surface area for each edge.</param>
		/// <param name="plane">Plane on which this polygon lies.</param>
		/// <returns></returns>
		public bool MoveEdgesParallelEx(double[] distances, Plane plane) 
		{
			ThrowIfPolygonHasNotEnoughPoints();
			int iPointCount = PointCount;

			// One distance is required per edge. For example, a closed 4-gon needs 4 values and an
			// open 4-point polyline needs 3.
			if (distances.Length != EdgeCount) throw new BaseArgumentException("'distances.Length' has to be equal to 'EdgeCount'", "distances");

			if (iPointCount == 2)
			{
				Line3 l1 = GetEdge(0);
				Line3 l2 = l1.CreateParallelEx(distances[0], plane);
				pt[0].CopyValuesFrom(l2.p1);
				pt[1].CopyValuesFrom(l2.p2);
			}
			else 
			{
				// The original is copied because pt is cleared and rebuilt from the offset edges.
				Poly3 poly = new Poly3(this);
				iPointCount = poly.PointCount;
			
				Line3 l = new Line3();
				Line3 l1 = new Line3();
				Line3 l2 = new Line3();
				Vector3 v = new Vector3();

				pt.Clear();
				if (poly.Closed) 
				{
					for (int n = 0; n < iPointCount; n++) 
					{
						poly.GetEdge(n, l);
						// Each new corner is where the offset of edge n meets the offset of edge
						// n+1.
						l.CreateParallelEx(distances[n] , plane, l1);			
					
						if (n == 0) 
						{
							pt.Add(new Vector3(l1.p1));
						}
					
						if (n == iPointCount - 1) 
						{
							// On the last closing edge, the next offset edge is the first one,
							// already rebuilt in pt[0] and pt[1].
							GetEdge(0, l2);
						}
						else 
						{
							poly.GetEdge(n + 1, l);
							l.CreateParallelEx(distances[n + 1], plane, l2);
						}

						IntersectionResult inter = l1.Intersection(l2);
						if (!inter.IsIntersecting) 
						{
							// Parallel offset edges that meet end to start count as one straight
							// run; otherwise the method returns false.
							if (l1.p2.NearEqual(l2.p1))
								l1.p2.CopyValuesTo(v);
							else return false;
						}
						else 
						{
							if (inter.Intersection3 != null) 
							{
								inter.Intersection3.CopyValuesTo(v);
							}
						}
					
						if (n == iPointCount - 1) 
						{
							// The final corner replaces the provisional start point added when n
							// was 0.
							v.CopyValuesTo(pt[0]);
						}
						else 
						{
							pt.Add(new Vector3(v));
						}
					}
				}
				else 
				{
					// An open polyline with k points has k-2 inner corners. Its ends come from the
					// first and last offset edges. For example, 4 points give 2 corners and 4
					// points in total.
					for (int n = 0; n < iPointCount - 2; n++) 
					{
						poly.GetEdge(n, l);
						l.CreateParallelEx(distances[n] , plane, l1);

						if (n == 0) 
						{
							pt.Add(new Vector3(l1.p1));
						}
						poly.GetEdge(n + 1, l);
						l.CreateParallelEx(distances[n + 1], plane, l2);

						IntersectionResult inter = l1.Intersection(l2);
						if (!inter.IsIntersecting) 
						{
							if (l1.p2.NearEqual(l2.p1))
								l1.p2.CopyValuesTo(v);
							else return false;
						}
						else 
						{
							if (inter.Intersection3 != null) 
							{
								inter.Intersection3.CopyValuesTo(v);
							}
						}

						pt.Add(new Vector3(v));
						if (n == iPointCount - 3) 
						{
							pt.Add(new Vector3(l2.p2));
						}
					}
				}
			}
			return true;
		}



		#endregion



		#region Private

		private Poly2 Transform2DPolygonOnPlane(Plane plane) 
		{
			// the following calculation transforms the local coordinate system
			// (maybe rotated coordinate system) to the world coordinate system
			Poly2 ret = new Poly2();
			ret.Closed = Closed;

			Matrix4 m = plane.CreateInverseMatrix();
			// A clone is transformed so this polygon's points stay unchanged.
			Poly3 poly = (Poly3)Clone();
			poly.Transform(m);
		
			foreach (Vector3 v in poly.pt ) 
			{
				// After the transform the polygon lies in local xy, so z is dropped.
				ret.Points.Add(new Vector2(v.x, v.y));
			}
			return ret;
		}
	
		private void ThrowIfPolygonHasNotEnoughPoints()
		{
			if (Closed && PointCount < 3) throw new InvalidPolygonException("Operation on a polygon with less than 3 points.");
			if (!Closed && PointCount < 2) throw new InvalidPolygonException("Operation on a polyline with less than 2 points.");
		}

		#endregion private methods

		#region indexer and index helper functions


		/// <summary>
		/// Gets or sets a point within the polygon by its index.
		/// </summary>
		/// <value></value>
		public Vector3 this[int index] 
		{
			get 
			{
				ThrowIfPointIndexInvalid(index);
				return pt[index];
			}
			set 
			{
				ThrowIfPointIndexInvalid(index);
				// The given instance is stored directly, not copied.
				pt[index] = value;
			}
		}

		private void ThrowIfPointIndexInvalid(int index)
		{
			if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument must not be negative.");
			if (index >= PointCount) throw new BaseArgumentOutOfRangeException("index", index, "Argument must not exceed PointCount.");
		}

		private void ThrowIfEdgeIndexInvalid(int index)
		{
			if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument must not be negative.");
			if (index >= EdgeCount) throw new BaseArgumentOutOfRangeException("index", index, "Argument must not exceed EdgeCount.");
		}

		#endregion

		#region NearEqual

		/// <summary>
		/// Compares a given polygon with this instance.
		/// </summary>
		/// <param name="poly">Another poly.</param>
		/// <param name="tolerance">The double values in the points may differ in this value.</param>
		/// <returns></returns>
		public bool NearEqual(Poly3 poly, double tolerance)
		{
			// An open and a closed shape are never near equal, even with identical points.
			if (pu != poly.pu) return false;
			return pt.NearEqual(poly.pt,tolerance);
		}

		/// <summary>
		/// Compares a given polygon with this instance with tolerance = 0.00001.
		/// </summary>
		/// <param name="poly">Another poly.</param>
		/// <returns></returns>
		public bool NearEqual(Poly3 poly)
		{
			return NearEqual(poly, 0.00001);
		}


		#region Same point methods

		/// <summary>
		/// True as soon as any point of this polygon is also a point of the other polygon.
		/// </summary>
		public bool AnyPointsEqual(Poly3 poly, bool compareNearEqual) 
		{
			foreach (Vector3 v in pt)
			{
				if (poly.IsPointOfPoly(v, compareNearEqual)) return true;
			}
			return false;
		}

		public bool AllPointsEqual(Poly3 poly, bool compareNearEqual) 
		{
			if (this.PointCount != poly.PointCount) return false;
			double pa = this.SignedArea;
			double pb = poly.SignedArea;
			// Absolute areas are compared, so the same points in reverse order still match.
			if (!Util.NearEqual(Util.Abs(pa), Util.Abs(pb))) return false;

			// Only checks that each point of this polygon appears in the other, in any order.
			// Repeated points could hide a point that exists only in the other polygon.
			foreach (Vector3 v in pt)
			{
				if (!poly.IsPointOfPoly(v, compareNearEqual)) return false;
			}
			return true;
		}

		#endregion

		#endregion NearEqual

	}
}
