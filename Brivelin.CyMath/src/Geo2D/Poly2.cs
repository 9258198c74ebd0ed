using System;
using System.Text;
using Brivelin.PrilaZo;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A two-dimensional polygon or polyline.
	/// </summary>
	[Serializable]
	public class Poly2 : IGeo2D, ITransformable, ICloneable, ISerializable
	{
		#region Constants

		/// <summary>
		/// Epsilon for distances.
		/// </summary>
		public const double EpsilonDist = 0.0001f;

		/// <summary>
		/// Epsilon for angles.
		/// </summary>
		public const double EpsilonPhi = 0.00001;

		#endregion

		#region Fields

		/// <summary>
		/// The points list.
		/// </summary>
		private readonly Vector2List pointList;
		
		/// <summary>
		/// The closed/open state of the polygon.
		/// </summary>
		private		 bool			 isClosed;

		/// <summary>
		/// User defined tag value. Can be used to add extra information without deriving the class.
		/// </summary>
		private		 object			 tag;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
		public Poly2()
		{
			this.pointList = new Vector2List();
			this.isClosed = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
		/// <param name="points">The points.</param>
		public Poly2 (Vector2List points)
		{

			if (points == null)
			{
				throw new BaseArgumentNullException("points");
			}

			this.pointList = points.Copy();
			this.isClosed = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="closed">The closed.</param>
		public Poly2 (Vector2List points, bool closed)
		{

			if (points == null)
			{
				throw new BaseArgumentNullException("points");
			}

			this.pointList = points.Copy();
			this.isClosed = closed;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="closed">The closed.</param>
		public Poly2(Vector3List points, bool closed)
		{
			if (points == null)
			{
				throw new BaseArgumentNullException("points");
			}

			this.pointList = new Vector2List();

			foreach (Vector3 v in points)
			{
				this.pointList.Add(new Vector2(v.x,v.y));
			}

		    this.isClosed = closed;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
        /// <param name="pointCapacity">Defines how many points can be reseved by the method.</param>
        /// <param name="closed">The closed.</param>
		public Poly2(int pointCapacity, bool closed)
		{
			this.pointList = new Vector2List (pointCapacity);
			this.isClosed = closed;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
		/// <param name="edges">The edges.</param>
		public Poly2 (Line2List edges)
		{

			if (edges == null)
			{
				throw new BaseArgumentNullException("edges");
			}

			this.pointList = new Vector2List();
			this.isClosed = false;

			if (edges.Count == 0)
			{
				return;
			}

			// COPY FIRST EDGE
			this.pointList.Add(edges[0].p1);
			this.pointList.Add(edges[0].p2);

		    // The caller's list is changed. Each edge that gets joined is removed, so whatever is
		    // left afterwards is the edges that could not be joined.
		    edges.RemoveAt(0);

			// BREAK IF ONLY ONE-EDGE POLY
			if (edges.Count == 0)
			{
				return;
			}

			// JOIN FOLLOWING LINES WITH POLY END-POINTS
			bool verfied = false;
			// The scan starts over after every join, because a removed edge shifts the indices and
			// a new end point can make earlier edges fit. The constructor never reverses edges: p1
			// must meet the tail, or p2 must meet the head.
			while (!verfied)
			{
				verfied = true;

				// FIND CLOSELY FITTING LINE
				for (int i=0; i<edges.Count;i++)
				{
					Line2 li = edges[i];

					// ADD P2 TO POLY POINTS
					if (li.p1.NearEqual(this.pointList[pointList.Count-1]))
					{
						this.pointList.Add(li.p2);
                        edges.RemoveAt(i);
						verfied = false;

						break;
					}
						// INSERT AT P1 TO POLY POINTS
					else if (li.p2.NearEqual(this.pointList[0]))
					{
						this.pointList.Insert(0,li.p1);
                        edges.RemoveAt(i);
						verfied = false;

						break;
					}
				}
			}

			// SHOW LOG MESSAGE WHEN LINES WERE NOT JOINED TOGETHER
			if (edges.Count > 0)	
			{
				Logging.Log(this,"Failed to connect all edges to a polygon.",LoggingType.Warning);	
			}
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
		/// <param name="boundingBox">The bounding box.</param>
		public Poly2 (BBox2 boundingBox)
		{

			if (boundingBox == null)
			{
				throw new BaseArgumentNullException("boundingBox");
			}

			this.pointList 	 = new Vector2List (4);
			this.isClosed = true;

			// The corners go min, (minX,maxY), max, (maxX,minY), which is clockwise when y points
			// up.
			this.pointList.Add (new Vector2(boundingBox.min));
			this.pointList.Add (new Vector2(boundingBox.min.x,boundingBox.max.y));
			this.pointList.Add (new Vector2(boundingBox.max));
			this.pointList.Add (new Vector2(boundingBox.max.x,boundingBox.min.y));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
		/// <param name="poly">The poly.</param>
		public Poly2(Poly2 poly)
		{
			if (poly == null)
			{
				throw new BaseArgumentNullException("poly");
			}

			// CLONE POINT LIST
			this.pointList = poly.pointList.Copy();
			this.isClosed = poly.isClosed;

			// COPY USER DEFINED TAG VALUE
            this.tag = poly.tag;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class from a 3D polygon, dropping the z-coordinates.
		/// </summary>
		/// <param name="poly"></param>
		public Poly2(Poly3 poly)
		{
			if (poly == null)
			{
				throw new BaseArgumentNullException("poly");
			}

			// CLONE POINT LIST
			this.pointList = new Vector2List(poly.PointCount);

			for (int i=0;i<poly.PointCount;i++)
			{
			    // Tags of points are kept when the z-coordinate is dropped. The tag of the polygon
			    // is not copied.
			    this.pointList.Add(new Vector2(poly.Points[i].x, poly.Points[i].y, poly.Points[i].Tag));
			}

		    this.isClosed = poly.Closed;
		}

		/// <summary>
		/// Initializes a new closed instance of the <see cref="Poly2"/> class from a 3D triangle, dropping the z-coordinates.
		/// </summary>
		/// <param name="triangle"></param>
		public Poly2(Triangle3 triangle)
		{
			if (triangle == null)
			{
				throw new BaseArgumentNullException("triangle");
			}

			this.pointList = new Vector2List(3);
			this.pointList.Add(new Vector2(triangle.p1.x, triangle.p1.y, triangle.p1.Tag));
			this.pointList.Add(new Vector2(triangle.p2.x, triangle.p2.y, triangle.p2.Tag));
			this.pointList.Add(new Vector2(triangle.p3.x, triangle.p3.y, triangle.p3.Tag));
			this.isClosed = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Poly2"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected Poly2 (SerializationInfo info, StreamingContext context)
		{
			// Tag is not serialized, so it is null after deserialization.
			pointList = (Vector2List)info.GetValue("Points",typeof(Vector2List));
			isClosed = (bool)info.GetValue("Closed",typeof(bool));
		}

        #endregion

		#region IGeo2D Members

		/// <summary>
		/// Applies the specified matrix to the polygon transforming it accordingly.
		/// </summary>
		/// <param name="matrix"></param>
		public void Transform (Matrix4 matrix)
		{

			foreach (Vector2 v in pointList)
			{
				// The vectors in the list are changed in place, so any reference handed out
				// through Points or the indexer changes too.
				v.Transform (matrix);	
			}
		}

		/// <summary>
		/// Methode liefert Referenz auf die Bounding-Box.
		/// </summary>
		/// <returns></returns>
		public BBox2 GetBBox ()
		{
			CheckEnoughPoints();
		
			return pointList.GetBBox();
		}

        /// <summary>
        /// Moves the whole polygon along the specified offset.
        /// </summary>
        /// <param name="dx">The distance on the X-axis.</param>
        /// <param name="dy">The distance on the Y-axis.</param>
        public void Translate (double dx, double dy)
		{

			foreach (Vector2 v in pointList)
			{
				v.Translate (dx, dy);
			}
			
		}

		/// <summary>
		/// Moves the whole polygon to the specified position.
		/// </summary>
		/// <param name="translation"></param>
		public void Translate (Vector2 translation)
		{
			Translate (translation.x, translation.y);
		}

		/// <summary>
		/// Rotates the whole polygon.
		/// </summary>
		/// <param name="angle">The angle.in Degrees.</param>
		public void Rotate (double angle)
		{
			Rotate (Vector2.zeroVector, angle);
		}

		/// <summary>
		/// Rotates the whole polygon around the specified pivotpoint.
		/// </summary>
		/// <param name="center">Pivotpoint.</param>
		/// <param name="angle">The angle.in Degrees.</param>
		public void Rotate (Vector2 center, double angle)
		{
			// The sine and cosine are worked out once and then applied to every point.
			double beta = Util.Sin (angle);
			double alpha = Util.Cos (angle);

			foreach (Vector2 v in pointList)
			{
				v.Rotate (center, beta, alpha);
			}
		}

        /// <summary>
        /// Scales the whole polygon by the specified factor v.
        /// </summary>
        /// <param name="v"></param>
		public void Scale (Vector2 v)
		{
			Scale(v.x, v.y);
		}

        /// <summary>
        /// Scales the whole polygon by the specified factors sx and sy.
        /// </summary>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        public void Scale(double sx, double sy)
        {
            // Factors near 1 skip the pass, so scaling that close to 1 has no effect at all.
            if (Util.NearEqual(sx, 1.0) && Util.NearEqual(sy, 1.0))
                return;

            foreach (Vector2 v in pointList)
            {
                v.Scale(sx, sy);
            }
        }

		/// <summary>
		/// Copies the values from another instance to itself.
		/// </summary>
		/// <param name="destination"></param>
		public void CopyValuesTo(IGeo2D destination)
		{
			if (ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}

			if (ReferenceEquals(destination, this))
			{
				return;
			}

			Poly2 dest = destination as Poly2;

			if (dest == null)
			{
				throw new BaseArgumentNullException("destination", "Parameter has not the type 'Poly2'.");
			}

			// The tag is copied by reference and is not cloned.
			dest.pointList.CopyValuesFrom(this.pointList);

			dest.isClosed = isClosed;
			dest.tag = tag;
		}

		/// <summary>
		/// Copies the values from another instance to itself.
		/// </summary>
		/// <param name="source"></param>
		public void CopyValuesFrom(IGeo2D source)
		{
			if (ReferenceEquals(source, null))
			{
				throw new BaseArgumentNullException("source");
			}

			if (ReferenceEquals(source, this))
			{
				return;
			}

			source.CopyValuesTo(this);
		}


		/// <summary>
		/// Makes an exact copy of the polygon, like doing a value-copy.
		/// </summary>
		/// <returns></returns>
		public virtual object Clone()
		{
			return new Poly2(this);	
		}


		/// <summary>
		/// Sichert die Klassendaten in den Stream.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public virtual void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("Points",pointList);
			info.AddValue("Closed",isClosed);
		}

		#endregion
		
		#region Properties
		/// <summary>
		/// Returns the list of points.
		/// </summary>
		/// <remarks>
		/// Changing the list should only be performed by using the AddPoint() or InsertPoint() methods.
		/// </remarks>
		public Vector2List Points
		{
		    get { return pointList; }
		}

		/// <summary>
		/// Returns number of points.
		/// </summary>
		public int PointCount
		{
			get { return pointList.Count; }
		}

		/// <summary>
		/// Gets the number of edges.
		/// </summary>
		/// <value>The number of edges.</value>
		public int EdgeCount
		{
			get 
			{
				if (isClosed)
				{
					return pointList.Count;
				}

				// A closed polygon has one edge per point. An open one has one fewer, with a floor
				// of 0 when empty.
				return pointList.Count < 1 ? 0 : pointList.Count-1; 
			}
		}


		/// <summary>
		/// Whether the polygon is closed, i.e. the first point and last point will be connected.
		/// </summary>
		public bool Closed
		{
		    get { return isClosed; }
		    set { isClosed = value; }
		}

		/// <summary>
		/// Returns true if polygon is convex, False otherwise.
		/// </summary>
		public bool Convex
		{
			get
			{
				int windingCheck = 0;

				int vertexCount = this.PointCount;

				// Fewer than three points count as convex.
				if (vertexCount < 3) return true;	

				// Each step takes the cross product at vertex current, with indices wrapping
				// modulo vertexCount. Seeing both signs (bit 1 and bit 2 set) means the shape is
				// not convex. Zero crossings, meaning collinear points, are ignored.
				for (int index = 0; index < vertexCount; index++)
				{
					int current = (index + 1) % vertexCount;	// current vertex
					int next = (index + 2) % vertexCount;	// next vertex

					double wcheck = (pointList[current].x - pointList[index].x) * (pointList[next].y - pointList[current].y);
					wcheck -= (pointList[current].y - pointList[index].y) * (pointList[next].x - pointList[current].x);

					if (wcheck < 0) windingCheck |= 1;
					else if (wcheck > 0) windingCheck |= 2;

					if (windingCheck == 3) return false;
				}

				return true;

			}
		}

		/// <summary>
		/// Returns the absolute area of the polygon.
		/// </summary>
		public double Area
		{
			get {return Util.Abs (this.SignedArea);}
		}

		/// <summary>
		/// Returns the signed area of the polygon. Positive for a counter-clockwise polygon.
		/// </summary>
		public double SignedArea
		{
			get
			{
				int	n = this.PointCount;

				// Open polylines are measured as if closed. Fewer than three points give 0.
				if (n < 3)
                {
					return 0.0;
                }

				double area = 0.0;

				// This is the shoelace formula written as (x_i - x_{i+1})(y_i + y_{i+1}), summed
				// with the closing edge from last to first. For the square (0,0),(1,0),(1,1),(0,1)
				// the sum is 2, which gives +1 for counter-clockwise.
				area = (pointList[n - 1].x - pointList[0].x) * (pointList[n - 1].y + pointList[0].y);
				for (int i = 0; i < n - 1; i++)
				{
					area += (pointList[i].x - pointList[i + 1].x) * (pointList[i].y + pointList[i + 1].y);
				}

				return 0.5 * area;
			}
		}


		/// <summary>
		/// Use to query the winding order of this polygon.
		/// Non-destructive. Only works with non-intersecting polygons.
		/// </summary>
		public Util.WindingRule Winding
		{
			get {return GetWindingRule();}
			
			set
			{
				int n = this.PointCount;
				CheckEnoughPoints();

				if (this.Winding != value)
				{
					// Reversing keeps point 0 in place and swaps i with n-i. For example, with n =
					// 5 the pairs swapped are 1↔4 and 2↔3. Winding None is never equal to a set
					// value unless the area is near zero.
					int max = n % 2 != 0 ? n / 2 + 1 : n / 2;

					for (int i=1; i<max; i++)
					{
						Vector2 vTemp = pointList[i];

						pointList[i] = pointList[n-i];
						pointList[n-i] = vTemp;
					}
				}

			}
		}

		/// <summary>
		/// Returns the polygon's circumference.
		/// </summary>
		public double Length
		{
			get
			{
				double retVal = 0;

				Line2 li = new Line2();

				for (int i=0; i<EdgeCount; i++)
				{
					GetEdge (i, li);

					retVal += li.Length;
				}

				return retVal;
			}
		}

		/// <summary>
		/// Whether the polygon is valid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				try
				{
					// The counts alone decide validity, so the catch blocks only handle exceptions
					// thrown while reading PointCount.
					if (Closed && PointCount < 3)
					{
						return false;
					}
					else if (!Closed && PointCount < 2)
					{
						return false;
					}
				}
				catch (InvalidPolygonException exc)
				{
					Logging.Log(this,"IsValid",exc.Message,LoggingType.Info);

					return false;
				}
				catch(SystemException exc)
				{
					Logging.Log(this,"IsValid",exc.Message,LoggingType.Error);

					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Whether the polygon has a rectangle like shape.
		/// </summary>
		public bool IsRectangle
		{
			get
			{
				if (!Closed || PointCount != 4)
                {
					return false;
                }

                Line2List edges = this.GetEdges();
				if (edges.Count != 4)
                {
                    return false;
                }

				// Opposite edges must be parallel and the first corner must be at π/2. Because the
				// angle difference is normalized, only counter-clockwise order, or an angle that
				// normalizes to π/2, passes.
				if (edges[0].IsParallelTo(edges[2]) && edges[1].IsParallelTo(edges[3]))
				{
					double angle = Util.NormalizeAngle(edges[1].Angle - edges[0].Angle);
					
					if (Util.NearEqual(angle, Math.PI / 2.0))
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Whether the polygon is self intersecting.
		/// </summary>
		public bool IsSelfIntersecting
		{
			get
			{
				bool retval = false;

				Line2List edges = this.GetEdges();
				
				foreach (Line2 li in edges)
				{
					foreach(Line2 li2 in edges)
					{
						// The reference check skips an edge compared with itself. Each pair is
						// tested twice.
						if (ReferenceEquals(li,li2))
						{
                            continue;
						}

						IntersectionResult res = li.Intersection(li2);

						if (res.IsIntersecting)
						{
							// The bounds of EpsilonPhi and 0.99999 on both lambdas leave out
							// touches at the end points. Adjacent edges always share a vertex, so
							// they are never reported.
							if (res.LambdaA > EpsilonPhi && res.LambdaA < 0.99999 &&
								res.LambdaB > EpsilonPhi && res.LambdaB < 0.99999)
							{
								retval = true;								
								break;
							}
						}
					}

					if (retval)
                    {
						break;
                    }
				}		

				return retval;			
			}
		}

		/// <summary>
		/// Gets the first point.
		/// </summary>
		/// <value>The first point. Null if no points defined.</value>
		public Vector2 FirstPoint
		{
		    get
		    {
		        if (pointList.Count > 0)
                {
                    return pointList[0];
                }

                return null;
		    }
		}

		/// <summary>
		/// Gets the last point.
		/// </summary>
		/// <value>The last point. Null if no points defined.</value>
		public Vector2 LastPoint
		{
		    get
		    {
		        if (pointList.Count > 0)
                {
                    return pointList[pointList.Count - 1];
                }

                return null;
		    }
		}

		/// <summary>
		/// User defined tag value. Can be used to add extra information without deriving the class.
		/// </summary>
		/// <value>The tag.</value>
		public object Tag
		{
		    get { return tag; }
		    set { tag = value; }
		}
		#endregion

		#region Static Methods

		/// <summary>
		/// Creates a polygon with CCW oriented points.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="depth"></param>
		/// <returns></returns>
		public static Poly2 CreateShapeRectangular (double width, double depth)
		{
			Poly2 retval = new Poly2();

			retval.Points.Add (new Vector2(-0.5*width,-0.5*depth));
			retval.Points.Add (new Vector2(0.5*width,-0.5*depth));
			retval.Points.Add (new Vector2(0.5*width,0.5*depth));
			retval.Points.Add (new Vector2(-0.5*width,0.5*depth));
			retval.Closed = true;

			return retval;
		}

		/// <summary>
		/// Creates a polygon with CCW oriented points.
		/// </summary>
		/// <param name="minX"></param>
		/// <param name="minY"></param>
		/// <param name="maxX"></param>
        /// <param name="maxY"></param>
		/// <returns></returns>
        public static Poly2 CreateShapeRectangular(double minX, double minY, double maxX, double maxY)
		{
			Poly2 retval = new Poly2();

			retval.Points.Add (new Vector2(minX, minY));
			retval.Points.Add (new Vector2(maxX, minY));
			retval.Points.Add (new Vector2(maxX, maxY));
			retval.Points.Add (new Vector2(minX, maxY));
			retval.Closed = true;

			return retval;
		}

		/// <summary>
		/// Creates the convex hull from multiple lines.
		/// </summary>
		/// <param name="lines">The lines.</param>
		/// <returns>The convex hull polygon.</returns>
		/// <exception cref="BaseArgumentNullException">Thrown when 'lines' parameter is null.</exception>
		public static Poly2 ConvexHull(Line2List lines)
		{
			if (ReferenceEquals(lines, null))
			{
				throw new BaseArgumentNullException("lines");
			}
			
			// With fewer than two lines, an open polyline of their end points is returned and no
			// hull is built.
			if (lines.Count < 2)
			{
				Poly2 p1 = new Poly2();
				p1.Closed = false;
				foreach (Line2 li in lines)
				{
					p1.pointList.Add(li.p1);
					p1.pointList.Add(li.p2);
				}

				return p1;
			}

			Vector2List pts = new Vector2List();
			foreach (Line2 li in lines)
			{
				pts.Add(li.p1);
				pts.Add(li.p2);	
			}

			BBox2 bb = pts.GetBBox();
			// When all the points lie on one line, the hull would have no area, so the flat
			// bounding box is returned as a closed polygon.
			if (Util.NearZero(bb.Width) || Util.NearZero(bb.Height))
			{
			    return new Poly2(bb);
			}

			return ConvexHull(pts);
		}

		/// <summary>
		/// Creates a convex hull from an unordered set of points (monotone chain),
		/// which removes non-convex vertices until the perimeter is convex. 
		/// </summary>
		/// <param name="points">The points.</param>
		/// <returns>The convex hull polygon.</returns>
		/// <exception cref="BaseArgumentNullException">Thrown when 'points' parameter is null.</exception>
		/// <exception cref="InvalidPolygonException">Thrown when less than 3 points available in 'points'.</exception>
		public static Poly2 ConvexHull (Vector2List points)
		{
			if (points == null)
			{
				throw new BaseArgumentNullException("points");
			}

			if (points.Count < 3)
			{
				throw new InvalidPolygonException("Operation on a polygon with less than 3 points.");
			}

			int n = points.Count;
			// Sorting the caller's list in place changes the order of the points they passed in.
			// Sorting first makes points[0] and points[n-1] the two ends of the hull chain.
			points.Quicksort();

			Vector2 P0 = points[0];
			Vector2 P1 = points[n-1];

			// The upper hull gets points with a negative orientation against the line P0→P1 and
			// the lower hull gets positive ones. Collinear points are left out, since they cannot
			// be hull vertices.
			var upperhull = new Internal.RingNode<Vector2>(P0);
            var lowerhull = new Internal.RingNode<Vector2>(P0);

			for (int i=0; i<n;i++)
			{
				double test = Vector2.Orientation(P0, P1, points[i]);
				if (test > 0)
				{
					lowerhull = lowerhull.Append(new Internal.RingNode<Vector2>(points[i]));
				}
				else if (test < 0)
				{
					upperhull = upperhull.Prepend(new Internal.RingNode<Vector2>(points[i]));
				}
			}

			//p1 gets put into both hulls
			upperhull = upperhull.Prepend(new Internal.RingNode<Vector2>(P1));
			// P1 is put into both chains. Taking .Next from the appended node starts the lower
			// chain at its first point after P0.
			lowerhull = lowerhull.Append(new Internal.RingNode<Vector2>(P1)).Next;

			RemoveNonConvexVertices(upperhull);
			RemoveNonConvexVertices(lowerhull);

			//remove duplicate points
			if (upperhull.Prev.val.Equals(lowerhull.val))
            {
                upperhull.Prev.Delete();
            }

			if (lowerhull.Prev.val.Equals(upperhull.val))
            {
                lowerhull.Prev.Delete();
            }

            var joinedHulls = new Vector2[upperhull.Size() + lowerhull.Size()];
		    upperhull.CopyInto(joinedHulls, 0);
		    lowerhull.CopyInto(joinedHulls, upperhull.Size());

		    return new Poly2(new Vector2List(joinedHulls), true);
		}
		#endregion

		#region Public Methods


		/// <summary>
		/// Flips the shape around x- and/or y-axis.
		/// </summary>
		/// <param name="flipX"></param>
		/// <param name="flipY"></param>
		public void Flip (bool flipX, bool flipY)
		{
			for (int i=0; i<PointCount; i++)
			{
				if (flipX)
				{
					this.pointList[i].x *= -1;
				}

				if (flipY)
				{
					this.pointList[i].y *= -1;
				}
			}			
		}

		/// <summary>
		/// Returns a block of point-values.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		/// <exception cref="BaseArgumentOutOfRangeException">When parameter index is out of range.</exception>
		public Vector2 GetPoint (int index)
		{
			Vector2 retVal = new Vector2();
			GetPoint (index, retVal);
			return retVal;
		}

		/// <summary>
		/// Returns a copy of point at the specified memory block. Method has faster (performance) access then GetPoint(int) method.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="pointCopy"></param>
		/// <exception cref="BaseArgumentOutOfRangeException">When 'index' parameter is out of range.</exception>
		/// <exception cref="BaseArgumentNullException">When parameter vector is null.</exception>
		public void GetPoint (int index, Vector2 pointCopy)
		{
			if (pointCopy == null)
			{
				throw new BaseArgumentNullException("pointCopy");
			}

			CheckValidPointIndex(index);

			pointList[index].CopyValuesTo (pointCopy);
		}

		/// <summary>
		/// Returns a copy of edge at given index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		/// <exception cref="BaseArgumentOutOfRangeException"> When 'index' parameter is out of range.</exception>
		public Line2 GetEdge (int index)
		{
			Line2 retVal = new Line2 ();
			
			GetEdge (index, retVal);

			return retVal;
		}

		/// <summary>
		/// Copies the edge at given index to the given line.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="edgeCopy"></param>
		/// <exception cref="BaseArgumentOutOfRangeException"> When 'index' parameter is out of range.</exception>
		/// <exception cref="BaseArgumentNullException">When 'edgeCopy' parameter is null.</exception>
		public void GetEdge (int index, Line2 edgeCopy)
		{
			if (edgeCopy == null)
			{
				throw new BaseArgumentNullException("edgeCopy");
			}

			CheckValidEdgeIndex(index);

			// The modulo lets the closing edge of a closed polygon end at point 0.
			int nextIndex = (index + 1)%PointCount;

			pointList[index].CopyValuesTo (edgeCopy.p1);
			pointList[nextIndex].CopyValuesTo (edgeCopy.p2);
		}

        /// <summary>
        /// Gets the edge at given index for specified point
        /// </summary>
        /// <param name="pointIndex"></param>
        /// <param name="beforePoint">When false edge will be the following point after pointIndex otherwise the point before pointIndex.</param>
        /// <returns></returns>
        public Line2 GetEdge(int pointIndex, bool beforePoint)
		{
			// RETURNS EDGE AT FOLLOWING EDGE POS
			int idx = pointIndex;

			// RETURNS EDGE AT POINT BEFORE
			if (beforePoint)
			{
				if (pointIndex == 0 && !isClosed)
				{
					return null;
				}

				// Before point 0 of a closed polygon comes the closing edge, EdgeCount-1. An open
				// polyline has no such edge, and null is returned.
				idx = pointIndex == 0 ? EdgeCount - 1:pointIndex - 1;
			}

			return this.GetEdge(idx);
		}

		/// <summary>
		/// Returns copies of all edges.
		/// </summary>
		/// <returns></returns>
		public Line2List GetEdges()
		{
			Line2List retVal = new Line2List();

			for (int i=0; i<EdgeCount; i++)
			{
				retVal.Add (this.GetEdge (i));
			}

			return retVal;
		}

		/// <summary>
		/// Returns the center of the bounding box.
		/// </summary>
		/// <returns></returns>
		public Vector2 GetCenter()
		{
			BBox2 box = this.GetBBox();
			return new Vector2(0.5 * (box.min.x + box.max.x), 
				0.5 * (box.min.y + box.max.y));
		}

		/// <summary>
		/// Returns polygon's centroid.
		/// </summary>
		/// <returns>Center point (centroid).</returns>
		public Vector2 GetCentroid()
		{
			CheckEnoughPoints();

			Vector2 retval = new Vector2();
			double area = 0.0;

			int pointCnt = PointCount;			
			for (int i=0; i<pointCnt; ++i)
			{
				int next = (i+1) % pointCnt;
				// The centroid is taken over cross terms of the closed outline,
				// sum((xi+xj)d)/(3*sum d), where sum d is twice the signed area. A zero-area
				// polygon divides by zero.
				double d = this[i].x * this[next].y - this[next].x *this[i].y;

				retval.x += (this[i].x + this[next].x) * d;
				retval.y += (this[i].y + this[next].y) * d;
				area += d;
			}

			retval.x /= 3 * area;
			retval.y /= 3 * area;
			
			return retval;
		}

		/// <summary>
		/// Whether the given point is part of the polygon.
		/// </summary>
		/// <param name="p2"></param>
		/// <param name="compareNearEqual">Tells whether comparison must be performed NearEqual.</param>
		/// <returns></returns>
		public bool IsPointOfPoly (Vector2 p2, bool compareNearEqual)
		{
			if (compareNearEqual)
				return IsPointOfPoly (p2, EpsilonPhi);

			return IsPointOfPoly(p2, 0.0);
	        }

        /// <summary>
		/// Whether the given point is part of the polygon.
		/// </summary>
		/// <param name="p2"></param>
        /// <param name="nearEqualTolerance">Tolerance used in NearEqual() method: if > 0.0 NearEqual() will be used, otherwise the == operator.</param>
		/// <returns></returns>
        public bool IsPointOfPoly(Vector2 p2, double nearEqualTolerance)
        {
			foreach (Vector2 pt in pointList)
			{
                // A tolerance of zero means the exact == operator is used.
                if (nearEqualTolerance != 0.0)
                {
                    if (Vector2.NearEqual(pt, p2, nearEqualTolerance))
						return true;
				}
				else
				{
					if (pt == p2)
						return true;
				}
			}

			return false;
        }

		/// <summary>
		/// Whether the given point is inside the polygon.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public bool IsPointInside(Vector2 point)
		{
			int ndx, ndx0;
			int	retValue = 0;

			int cv = pointList.Count;

			ndx0 = cv-1;

			for (ndx = 0; ndx < cv; ++ndx)
			{
				// This is even-odd ray casting to +x. The half-open range on y counts a vertex
				// lying exactly on the ray once, and it skips horizontal edges, so the division
				// never sees a zero.
				if ((pointList[ndx].y <= point.y &&
					point.y < pointList[ndx0].y) || 
					(pointList[ndx0].y <= point.y &&
					point.y < pointList[ndx].y))
				{
					if (point.x < ((pointList[ndx0].x - pointList[ndx].x) * (point.y - pointList[ndx].y) 
						/ (pointList[ndx0].y - pointList[ndx].y)) + pointList[ndx].x)
					{
						retValue = retValue == 0 ? 1:0;
					}
				}

				ndx0 = ndx;
			}

			return retValue == 1;
		}

		/// <summary>
		/// Whether the given point is inside the polygon, with control over points of the polygon and points on its edges.
		/// </summary>
		/// <param name="point"></param>
		/// <param name="polyPointsAreInside"></param>
		/// <param name="pointsOnLineSegmentsAreInside"></param>
		/// <returns></returns>
		public bool IsPointInside(Vector2 point, bool polyPointsAreInside, bool pointsOnLineSegmentsAreInside)
		{
			bool retVal;

			// Vertex matches are checked first with a tolerance of EpsilonPhi. Edge points are
			// only tested when the ray cast says the point is outside.
			if (this.IsPointOfPoly(point, true))
			{
                return polyPointsAreInside;
			}

			retVal = this.IsPointInside (point);

			// NEXT-LEVEL-TEST
			if (pointsOnLineSegmentsAreInside && !retVal)
			{
				for (int i=0; i<this.pointList.Count;i++)
				{
					if (i == this.pointList.Count-1)
					{
						if (point.OnLineSegment (this.pointList[i],this.pointList[0]))
							return true;
					}
					else
					{
						if (point.OnLineSegment (this.pointList[i],this.pointList[i+1]))
							return true;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Whether at least one point of 'poly' is inside this polygon.
		/// </summary>
		/// <param name="poly"></param>
		/// <returns></returns>
		public bool IsAnyPointInside (Poly2 poly)
		{
            if (ReferenceEquals (poly, null))
			{
				return false;
			}

			foreach (Vector2 v in poly.pointList)
			{
				if (IsPointInside(v))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Whether any line of 'poly' intersects with any line of this polygon.
		/// </summary>
		/// <param name="poly">The other polygon 'poly'</param>
		/// <returns></returns>
		public bool IsIntersecting (Poly2 poly)
		{
            if (ReferenceEquals(poly, null))
			{
				return false;
			}

			Line2List lines1 = this.GetEdges();
			Line2List lines2 = poly.GetEdges();

			foreach (Line2 li1 in lines1)
			{
				foreach (Line2 li2 in lines2)
				{
					IntersectionResult res = li1.Intersection (li2);

					if (res.IsIntersecting)
					{
						if (res.LambdaA > EpsilonPhi && res.LambdaA < 0.99999 && 
							res.LambdaB > EpsilonPhi && res.LambdaB < 0.99999)
						{
							return true;								
						}
					}
				}
			}
		
			return false;
		}

		/// <summary>
		/// Whether all points of this polygon are inside another polygon.
		/// </summary>
		/// <param name="poly"></param>
		/// <returns></returns>
		public bool IsInside (Poly2 poly)
		{
            if (ReferenceEquals(poly, null))
			{
				return false;
			}

			bool inside = true;

			foreach (Vector2 v in this.pointList)
			{
				if (!poly.IsPointInside(v))
				{
					inside = false;
					break;
				}
			}

			return inside;
		}

		/// <summary>
		/// Whether all points of this polygon are inside another polygon.
		/// </summary>
		/// <param name="poly"></param>
		/// <param name="polyPointsAreInside"></param>
		/// <param name="pointsOnLineSegmentsAreInside"></param>
		/// <returns></returns>
		public bool IsInside (Poly2 poly, bool polyPointsAreInside, bool pointsOnLineSegmentsAreInside)
		{
			if (ReferenceEquals(poly, null))
			{
				return false;
			}

			bool inside = true;

			foreach (Vector2 v in this.pointList)
			{
				if (!poly.IsPointInside(v,polyPointsAreInside,pointsOnLineSegmentsAreInside))
				{
					inside = false;
					break;
				}
			}

			return inside;
		}

		/// <summary>
		/// Whether any point of this polygon is also a point of the other polygon.
		/// </summary>
		/// <param name="poly"></param>
        /// <param name="compareNearEqual">Tells whether to perform a NearEqual comparison (EpsilonPhi-value) instead of a simple ==.</param>
		/// <returns></returns>
		public bool AnyPointsEqual(Poly2 poly, bool compareNearEqual)
		{
            foreach (Vector2 v in this.pointList)
            {
                if (poly.IsPointOfPoly(v, compareNearEqual))
                {
                    return true;
                }
            }

            return false;
		}

		/// <summary>
		/// Checks, whether the points of this polygon and the points of the other polygon are in 
		/// the same order and all points are equal - no matter, whether the starting point is the same.
		/// Points must be in same winding order.
		/// </summary>
		/// <param name="poly">The other polygon.</param>
		/// <param name="compareNearEqual">Tells whether to perform a NearEqual comparison (EpsilonPhi-value) instead of a simple ==.</param>
		public bool AllPointsEqual (Poly2 poly, bool compareNearEqual)
		{
			if (this.PointCount != poly.PointCount)
				return false;

			double area0 = SignedArea;
			double area1 = poly.SignedArea;

			// are absolut area values the same?
			if (!Util.NearEqual(Util.Abs(area0), Util.Abs(area1)))
			{
				return false;
			}

			// winding rule differs!
			if (GetWindingRule(area0) != GetWindingRule(area1))
			{
				foreach (Vector2 v in this.pointList)
				{
					if (!poly.IsPointOfPoly(v, compareNearEqual))
					{
						return false;
					}
				}

				return true;
			}

			int index0 = -1;
			int index1 = -1;

			// The first point of this polygon that matches any point of poly fixes the offset for
			// comparing the two rings.
			for (int i=0;i<this.PointCount;i++)
			{
				for (int j=0;j<poly.PointCount;j++)
				{
                    if (compareNearEqual)
                    {
                        if (this.pointList[i].NearEqual(poly.Points[j]))
						{
							index0 = i;
							index1 = j;
							break;
						}
					}
					else
					{
						if (this.pointList[i] == poly.Points[j])
						{
							index0 = i;
							index1 = j;
							break;
						}
					}
				}

				if (index0 >= 0 && index1 >= 0)
					break;
			}

			if (index0 < 0 || index1 < 0)
			{
				return false;
			}

			// The inner j loop compares the same index pair each time, so the check decides
			// nothing more than one comparison per i would.
			for (int i=0; i<this.PointCount;i++)
			{
				for (int j=0; j<poly.PointCount;j++)
				{
					bool isEqual;

					if (compareNearEqual)
					{
						isEqual = this.pointList[index0].NearEqual(poly.Points[index1]);
					}
					else
					{
						isEqual = this.pointList[index0] == poly.Points[index1];
					}

					if (!isEqual)
						return false;
				}

				index0++;
				if (index0 >= this.PointCount)
				{
					index0 = 0;
				}

				index1++;
				if (index1 >= poly.PointCount)
				{
					index1 = 0;
				}
			}

			return true;
		}

		/// <summary>
		/// Whether all points of this polygon are inside the given box.
		/// </summary>
		/// <param name="box"></param>
		/// <returns></returns>
		public bool IsInside(BBox2 box)
		{
			if (ReferenceEquals(box, null))
			{
				return false;
			}

			bool inside = true;

			foreach (Vector2 v in this.pointList)
			{
				if (!box.ContainsPoint(v))
				{
					inside = false;
				}
			}

			return inside;
		}

		/// <summary>
		/// Determines whether the polygon intersects with the given line.
		/// </summary>
		/// <param name="line"></param>
		/// <returns></returns>
		/// <remarks>Does not return true if the line is fully inside the polygon.</remarks>
		public bool IsIntersecting (Line2 line)
		{
			Line2 li = new Line2();

			for (int i=0; i<EdgeCount; i++)
			{
				GetEdge (i, li);

				IntersectionResult res = li.Intersection (line);

				if (res.IsIntersecting)
				{
                    // Unlike IsIntersecting(Poly2), this inclusive range counts a touch at an end
                    // point.
                    if (res.LambdaA >= 0 && res.LambdaA <= 1 && 
						res.LambdaB >= 0 && res.LambdaB <= 1)
						return true;
				}
			}	

			return false;
		}

		/// <summary>
		/// Moves edge maintaining parallel state with other edges.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="xy"></param>
		/// <returns></returns>
        /// <exception cref="BaseArgumentOutOfRangeException">When 'index' parameter is out of range.</exception>
		public bool MoveEdgeParallel (int index, double xy)
		{
			CheckEnoughPoints();
			CheckValidEdgeIndex(index);

			int n = this.PointCount;

			if (Util.Abs(xy) < EpsilonPhi)
			{
				return true;
			}

			// A polyline with two points has no neighbours to intersect with, so its single edge
			// is shifted as a whole.
			if (n == 2)
			{			
				// Get Edge	
				Line2 li = this.GetEdge(0);

				// Get parallel
				Line2 newLi = li.CreateParallel(xy);

				this.pointList[0].x = newLi.p1.x;
				this.pointList[0].y = newLi.p1.y;
				this.pointList[1].x = newLi.p2.x;
				this.pointList[1].y = newLi.p2.y;
			}					
			else
			{
				// GET PREVIOUS EDGE
				Line2 liPrev = (!isClosed && index == 0) ? null : this.GetEdge (Util.NormalizeIndex (index-1, this.EdgeCount));

				// GET EDGE
				Line2 liAct = this.GetEdge (index);

				// GET NEXT EDGE
				Line2 liNext = (!isClosed && index == this.EdgeCount - 1) ? null : this.GetEdge (Util.NormalizeIndex (index+1, this.EdgeCount));

				// CREATE PARALLEL EDGE
				Line2 li = liAct.CreateParallel (xy);

				// SET P1 AND P2 TO THE PARALLEL-EDGE POINTS
				Vector2 sxy = (Vector2)li.p1.Clone();
				
				if (liPrev != null)
				{
					// The new corner is where the moved edge meets the neighbouring edge as it
					// lies now. The neighbouring edges keep their direction, and only the two end
					// points of this edge move.
					liPrev.IntersectLine (li, sxy);
				}

				Vector2 end = (Vector2)li.p2.Clone();
				
				if (liNext != null)
				{
					liNext.IntersectLine (li, end);
				}

				// SET NEW PARALLEL-POINTS TO POLY POINTS
				this.pointList[index].x = sxy.x;
				this.pointList[index].y = sxy.y;

				int idx = (index + 1) % n;
				this.pointList[idx].x = end.x;
				this.pointList[idx].y = end.y;
			}

			return true;
		}

		/// <summary>
		/// Inflates the polygon's edges by the specified xy-amount.
		/// </summary>
		/// <param name="xy"></param>
		/// <returns></returns>
		public bool Inflate (double xy)
		{
            return Inflate(xy, true, true);
		}

		/// <summary>
		/// Inflates the polygon's edges by the specified xy-amount.
		/// </summary>
        /// <param name="xy"></param>
        /// <param name="checkInput">Gets or sets whether the input polygon should be checked and corrected before inflation is done.</param>
        /// <param name="checkResult">Whether self intersections of the result are cut out.</param>
		/// <returns></returns>
		public bool Inflate (double xy, bool checkInput, bool checkResult)
		{
			if (Util.Abs (xy) < EpsilonPhi)
			{
				return true;
			}

            if (checkInput)
            {
                this.RemoveDuplicates();
            }

			// adjust outline polygon direction
			if (this.Winding == Util.WindingRule.Clockwise)
			{
				xy *= -1;
			}

			bool retVal = this.MoveEdgesParallel (xy);

			if (checkResult)
			{
				// CHECK FOR INTERSECTIONS
				if (retVal)
				{
					List<ReplacePointInfo> rti = new List<ReplacePointInfo>(2);

				    Line2List edges = this.GetEdges();

				    // PERFORM INTERSECT TEST WITH FOLLOWING
                    for (int i = 0; i < edges.Count; i++)
                    {
                        int n = Util.Min(4, edges.Count - 1);
                        // Each edge is tested only against the next one to four edges, at most
                        // EdgeCount-1 of them, so only short self-intersecting loops near the edge
                        // are found. The break keeps one cut per edge i.
                        for (int j = i + 1; j <= i + n; j++)
                        {
                            // Indices past the end wrap to the start, so the check also covers the
                            // edges joining the last points back to the first ones.
                            IntersectionResult ir = edges[i].Intersection(edges[j >= edges.Count ? j - edges.Count : j]);

                            if (ir.IsIntersecting && ir.Intersection2 != null)
                            {
                                if (ir.LambdaA > EpsilonPhi && ir.LambdaA < 0.99999 && ir.LambdaB > EpsilonPhi && ir.LambdaB < 0.99999)
                                {
                                    // THE PART OF THE POLYGON WHICH HAS TO BE CUT OUT
                                    ReplacePointInfo rtnew = new ReplacePointInfo();
                                    rtnew.InsertAfter.CopyValuesFrom(edges[i].p1);
                                    rtnew.NewPoint.CopyValuesFrom(ir.Intersection2);
                                    // The points between edge i and edge j form the loop to cut
                                    // out. For example, with i = 2 and j = 4 the two points after
                                    // p1 of edge 2 are replaced by the one intersection point.
                                    rtnew.RemoveCnt = j - i;
                                    rti.Add(rtnew);

                                    break;
                                }
                            }
                        }
                    }

				    // NOW FIND WHICH OF THE POINTS LIST SHOULD BE CUT OUT + ADD NEW POINT
					foreach (ReplacePointInfo toCut in rti)
					{
						// NEW PREVIOUS POINT IN POLYGON (SECOND PASS TAKES PREVIOUS CORRECT P)
						Vector2 thepoint = this.FindNearEqualPoint(toCut.InsertAfter);
					    // Earlier cuts may have removed or moved points, so the insert position is
					    // found again from the stored coordinates instead of from the edge index.
					    int index = thepoint != null ? this.pointList.IndexOf(thepoint) : -1;

						if (index >= 0)
						{
							// INSERT AFTER
							index++;				

							// NEW POINTS RIGHT IN THE MIDDLE OR LOW?
							if (index+toCut.RemoveCnt > this.pointList.Count)
							{
								// PREPARE UPCOMING POINTS: THIS MEANS FIX THE POINTS WHICH NEAREQUAL THE UPCOMING REMOVED POINTS!!
								int low = this.pointList.Count - index;
								int high = toCut.RemoveCnt - low;

                                // REPLACE EFFECTED POINTS - NEAREQUAL CHECK
                                toCut.FixUpcomingReplacePointInfos(this, rti, index, low);
                                toCut.FixUpcomingReplacePointInfos(this, rti, 0, high);

								this.pointList.RemoveRange (index, low);
								this.pointList.RemoveRange (0, high);

								this.pointList.Insert (0, toCut.NewPoint);
							}
							else
							{
                                // PREPARE UPCOMING POINTS: THIS MEANS FIX THE POINTS WHICH NEAREQUAL THE UPCOMING REMOVED POINTS!!
                                toCut.FixUpcomingReplacePointInfos(this, rti, index, toCut.RemoveCnt);

								// REPLACE POINTS
								this.pointList.RemoveRange(index, toCut.RemoveCnt);
							    this.pointList.Insert(index, toCut.NewPoint);
							}
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Inflates the polygon's edges by the specified xy-amount.
		/// Every edge is moved by the same distance.
		/// </summary>
		/// <remarks>
		/// This algorithm is not self-continous for equal x- and y-movements 
		/// (e.g. inflating a polygon of PointCount = 20 with method Inflate (1) would produce another polygon with
		///  more then 20 points.
		/// Calling this method with equal x- and y-movements and endless for loop (0-1000 iterations)  
		/// lets the points grow endless! use with care!
		/// </remarks>
		/// <param name="xy"></param>
		/// <returns></returns>
		public bool MoveEdgesParallel (double xy)
		{
			// CORRECT CALLINGS
			if (Util.Abs(xy) < EpsilonPhi)
			{
				return true;
			}

			int n = EdgeCount;

			if (n < 1)
			{
				return false;
			}

			double[] distances = new double[n];

			for (int i=0; i<n; i++)
			{
				distances[i] = xy;
			}

			return MoveEdgesParallelEx(distances);
		}

		/// <summary>
		/// Inflates the polygon's edges with different dimensions.
		/// X- and Y-movement is supported.
		/// first distances[0] is a movement of the n-line to the n+0 line etc. 
		/// number of distances must match the number of edges of the polygon.
		/// </summary>
		/// <param name="distances"></param>
		public bool MoveEdgesParallelEx (double[] distances)
		{
			int n = PointCount;

			this.CheckEnoughPoints();

			if (distances.Length != EdgeCount)
			{
				throw new BaseArgumentException("'distances.Length' has to be equal to 'EdgeCount'",
                                                "distances");
			}

			// SPECIAL TWO-POINTER
            if (n == 2)
            {			
				// Get Edge	
                Line2 li = this.GetEdge(0);
				
				// Get parallel
                Line2 newLi = li.CreateParallel(distances[0]); 

				this.pointList[0].x = newLi.p1.x;
				this.pointList[0].y = newLi.p1.y;
				this.pointList[1].x = newLi.p2.x;
				this.pointList[1].y = newLi.p2.y;
			}					
			else
			{
				// The new points are built from an untouched copy, because pointList is cleared
				// and refilled while the edges are still being read.
				Poly2 orig = new Poly2(this);

				n = orig.PointCount;

                var edge = new Line2();
                var parallel = new Line2();
                var nextParallel = new Line2();
                var end = new Vector2();

                pointList.Clear();

				// CLOSED POLYGON
				if (orig.Closed)
				{
				    for (int i = 0; i < n; ++i)
				    {
				        orig.GetEdge(i, edge);

				        edge.CreateParallel(distances[i], parallel);
				        if (i == 0)
				        {
				            pointList.Add(new Vector2(parallel.p1));
				        }

				        if (i == n - 1)
				        {
				            // The last parallel is intersected with the first new point taken from
				            // this, not from orig. Its p1 was stored at i == 0, and line 1829 then
				            // overwrites pointList[0] with the final corner.
				            GetEdge(0, nextParallel);
				        }
				        else
				        {
				            orig.GetEdge(i + 1, edge);
				            edge.CreateParallel(distances[i + 1], nextParallel);
				        }

				        IntersectionResult ir = parallel.Intersection(nextParallel);
				        // When the parallels do not intersect but touch end to start, the shared
				        // end point is used. Otherwise the corner is skipped, and the result has
				        // fewer points.
				        if (ir.Intersection2 != null)
				        {
				            end.CopyValuesFrom(ir.Intersection2);
				        }

				        if (!ir.IsIntersecting)
				        {
				            if (Vector2.NearEqual(parallel.p2, nextParallel.p1))
				            {
				                parallel.p2.CopyValuesTo(end);
				            }
				            else
				            {
				                continue;
				            }
				        }

				        if (i == n - 1)
				        {
				            end.CopyValuesTo(pointList[0]);
				        }
				        else
				        {
				            pointList.Add(new Vector2(end));
				        }
				    }
				}
					// OPEN POLYGON
				else
				{
				    // An open polyline with n points has n-1 edges, and each pass joins edge i
				    // with edge i+1. The last pass, i == n-3, also adds the end point of the final
				    // parallel.
				    for (int i = 0; i < n - 2; ++i)
				    {
				        orig.GetEdge(i, edge);

				        edge.CreateParallel(distances[i], parallel);

				        if (i == 0)
				        {
				            pointList.Add(new Vector2(parallel.p1));
				        }

				        orig.GetEdge(i + 1, edge);
				        // When the next edge has zero length, its parallel has no direction, so
				        // that corner gets no point.
				        if (!edge.p1.NearEqual(edge.p2))
				        {
				            edge.CreateParallel(distances[i + 1], nextParallel);

				            IntersectionResult ir = parallel.Intersection(nextParallel);
				            if (ir.Intersection2 != null)
				            {
				                end.CopyValuesFrom(ir.Intersection2);
				            }

				            if (!ir.IsIntersecting)
				            {
				                if (Vector2.NearEqual(parallel.p2, nextParallel.p1))
				                {
				                    parallel.p2.CopyValuesTo(end);
				                }
				                else
				                {
				                    continue;
				                }
				            }

				            pointList.Add(new Vector2(end));

				            if (i == n - 3)
				            {
				                pointList.Add(new Vector2(nextParallel.p2));
				            }
				        }
				    }
				}
			}

			return true;
		}

        /// <summary>
        /// Raises the specified axis.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="plane">The plane.</param>
        /// <returns></returns>
		public Poly3 Raise (Util.AxisType axis, Plane plane)
		{
			CheckEnoughPoints();

			Poly3 retval = new Poly3();
			retval.Closed = isClosed;

			switch (axis)
			{
				case Util.AxisType.XAxis:

					foreach (Vector2 v in pointList)
					{
						// Each point is lifted onto the plane n·p = D by solving for the
						// coordinate along axis. The two coordinates of v fill the other axes. A
						// normal component of zero on that axis divides by zero.
						double rx = (plane.Normal.y * v.x + plane.Normal.z * v.y - plane.D) / (-plane.Normal.x);
						retval.Points.Add (new Vector3(rx,v.x,v.y));
					}

					break;

				case Util.AxisType.YAxis:

					foreach (Vector2 v in pointList)
					{
						double ry = (plane.Normal.x * v.x + plane.Normal.z * v.y - plane.D) / (-plane.Normal.y);
						retval.Points.Add (new Vector3(v.x,ry,v.y));
					}

					break;

				// Any axis other than X or Y projects along Z.
				default:
				case Util.AxisType.ZAxis:

					foreach (Vector2 v in pointList)
					{
						double rz = (plane.Normal.x * v.x + plane.Normal.y * v.y - plane.D) / (-plane.Normal.z);
						retval.Points.Add (new Vector3(v.x,v.y,rz));
					}

					break;
			}

			return retval;
		}


		/// <summary>
		///  Removes all non-unique (twice or more) points from the list of points.
		/// </summary>
		public void RemoveDuplicates()
		{
			pointList.RemoveDuplicates();			
		}

		/// <summary>
		/// Removes all non-unique (twice or more) points from the list of points, AND all colinear.
		/// </summary>
        /// <param name="tolerance">Tolerance.</param>
		public void RemoveUnnecessaryPoints(double tolerance)
		{
			RemoveDuplicates();			

			pointList.RemoveColinearPoints(isClosed, tolerance);			
		}

		/// <summary>
		/// Removes all non-unique (twice or more) points from the list of points, AND all colinear.
		/// </summary>
		public void RemoveUnnecessaryPoints()
		{
			RemoveDuplicates();			

			pointList.RemoveColinearPoints(isClosed);			
		}

		/// <summary>
		/// Adds or removes the repeated first point at the end of a closed polygon.
		/// </summary>
		/// <param name="closedExplicitly"></param>
		public bool CheckClosedState(bool closedExplicitly)
		{
			if (!isClosed)
			{
				return false;
			}

			CheckEnoughPoints();

			// LAST POINT COUNTS
			if (closedExplicitly)
			{
				// Explicit closing repeats the first point at the end. Implicit closing drops that
				// repeat. Open polygons return false and are left unchanged.
				if (!Vector2.NearEqual (pointList[0], pointList[PointCount-1]))
				{
					pointList.Add (new Vector2(pointList[0]));
				}
			}
			else 
			{
				if (Vector2.NearEqual (pointList[0], pointList[PointCount-1]))
				{
					pointList.RemoveAt (PointCount-1);
				}
			}

			return true;
		}

		/// <summary>
		/// Cuts the line at polygon's edges.
		/// </summary>
		/// <param name="srcLine"></param>
		public bool ClipLine (Line2 srcLine)
		{
			Line2List lines = CreateClippedLines (srcLine,true);

			// A clip that gives no piece or several pieces leaves srcLine unchanged and returns
			// false.
			if (lines != null && lines.Count == 1)
			{
				srcLine.CopyValuesFrom (lines[0]);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Clips the given line and returns resulting line list.
		/// </summary>
		/// <param name="srcLine"></param>
		/// <param name="clipWhatsOutside"></param>
		/// <returns></returns>
		public Line2List CreateClippedLines (Line2 srcLine, bool clipWhatsOutside)
		{
			Line2List copyOfLines = new Line2List(1);
		    copyOfLines.Add(srcLine);

            return CreateClippedLines(copyOfLines, clipWhatsOutside);
		}

	    /// <summary>
        /// Clips the given list of lines and returns resulting line list.
        /// </summary>
        /// <param name="srcLines">The lines.</param>
        /// <param name="clipWhatsOutside">If true only lines which are inside of polygon will remain, otherwise only lines outside of polygon will remain.</param>
        /// <returns></returns>
	    public Line2List CreateClippedLines(Line2List srcLines, bool clipWhatsOutside)
	    {
	        var result = new Line2List();

	        int edgeCount = EdgeCount;
	        int lineCount = srcLines.Count;

	        var currentEdge = new Line2();
            var currentLine = new Line2();
	        var intPoints = new Vector2List();

	        for (int ili = 0; ili < lineCount; ili++)
	        {
	            intPoints.Clear();
	            currentLine.CopyValuesFrom(srcLines[ili]);

	            // COLLECT AND SORT ALL INTERSECTION POINTS
	            for (int pe = 0; pe < edgeCount; pe++)
	            {
	                GetEdge(pe, currentEdge);

	                IntersectionResult ir = currentEdge.Intersection(currentLine);
	                if (ir.IsIntersecting)
	                {
	                    // lambda within bounds of polygon?
	                    if (ir.LambdaA >= 0 && ir.LambdaA <= 1 &&
	                        ir.LambdaB >= 0 && ir.LambdaB <= 1)
	                    {
	                        intPoints.Add(ir.Intersection2);
	                    }
	                }
	            }

	            // Removing duplicates drops the second hit when the line passes through a vertex,
	            // because that vertex is shared by two edges. Without it the pairing would shift.
	            intPoints.RemoveDuplicates();

	            // The hits are sorted by their distance from p1, so they follow the line from
	            // start to end.
	            var dComparer = new VectorDistanceComparer(currentLine.p1);
	            intPoints.Sort(dComparer);

	            int ipCount = intPoints.Count;
	            if (ipCount > 0)
	            {
	                // When inside parts are kept, the pieces run from intersection to intersection
	                // in pairs, as if the segment between each sorted pair were inside. The end
	                // pieces are kept only when that end point is inside or on the boundary.
	                if (clipWhatsOutside)
	                {
	                    int ip = 0;

	                    // ADD FIRST LINE
	                    if (IsPointInside(currentLine.p1, true, true) && !currentLine.p1.NearEqual(intPoints[0]))
	                    {
	                        result.Add(new Line2(currentLine.p1, intPoints[0]));
	                        ip = 1;
	                    }

	                    // ADD REST
	                    while (ip < ipCount - 1)
	                    {
	                        result.Add(new Line2(intPoints[ip], intPoints[ip + 1]));
	                        ip += 2;
	                    }

	                    // ADD LAST LINE
	                    if (IsPointInside(currentLine.p2, true, true) && !currentLine.p2.NearEqual(intPoints[ipCount - 1]))
	                    {
	                        result.Add(new Line2(currentLine.p2, intPoints[ipCount - 1]));
	                    }
	                }
	                else
	                {
	                    int ip = 0;

	                    // ADD FIRST LINE
	                    if (!IsPointInside(currentLine.p1) &&
	                        !currentLine.p1.NearEqual(intPoints[0]))
	                    {
	                        result.Add(new Line2(currentLine.p1, intPoints[0]));
	                        ip = 1;
	                    }

	                    // ADD REST
	                    while (ip < ipCount - 1)
	                    {
	                        result.Add(new Line2(intPoints[ip], intPoints[ip + 1]));
	                        ip += 2;
	                    }

	                    // ADD LAST LINE
	                    if (!IsPointInside(currentLine.p2) && !currentLine.p2.NearEqual(intPoints[ipCount - 1]))
	                    {
	                        result.Add(new Line2(currentLine.p2, intPoints[ipCount - 1]));
	                    }
	                }
	            }
	                // NO INTERSECTION POINTS, ADD THAT LINE IF CLIP RULE APPLIES
	            else
	            {
	                if (clipWhatsOutside)
	                {
	                    if (IsPointInside(currentLine.p1, true, true))
	                    {
	                        result.Add(new Line2(currentLine));
	                    }
	                }
	                else if (!IsPointInside(currentLine.p1))
	                {
	                    result.Add(new Line2(currentLine));
	                }
	            }
	        }

	        return result;
	    }

        /// <summary>
		/// Reverses the order of the polygon points.
		/// </summary>
		public void Revert ()
		{
			pointList.Reverse();
		}

		/// <summary>
		/// Creates a closed polygon enclosing this polyline at the given distance.
		/// </summary>
		/// <param name="distance"></param>
		/// <returns></returns>
		public Poly2 CreateBoundingPolygon (double distance)
		{
			// CLOSED POLY?
			if (isClosed)
			{
				return new Poly2(this);
			}

			// GET BBOX
			if (PointCount == 0)
			{
				// An empty polyline throws here.
				CheckEnoughPoints();
			}

			// THIS POLY WITH 1 POINT
			if (PointCount == 1 || (PointCount == 2 && Util.NearZero(this.Length)))
			{
				Poly2 res = new Poly2();

				// MAKE A SMALL RECTANGLE
				
				res.pointList.Add (new Vector2(pointList[0].x-distance,pointList[0].y-distance));
				res.pointList.Add (new Vector2(pointList[0].x-distance,pointList[0].y+distance));
				res.pointList.Add (new Vector2(pointList[0].x+distance,pointList[0].y+distance));
				res.pointList.Add (new Vector2(pointList[0].x+distance,pointList[0].y-distance));
				res.isClosed = true;

				return res;
			}
			else
			{
				Poly2 upper	  = new Poly2 (this);
				Poly2 lower   = new Poly2 (this);

				upper.MoveEdgesParallel (distance);
				lower.MoveEdgesParallel (-distance);

				// The lower offset is reversed so that the two sides join into one loop: along the
				// upper side and back along the lower side.
				lower.Revert();

				upper.pointList.AddRange (lower.pointList);
				upper.Closed = true;

				return upper;
			}
		}


		/// <summary>
		/// Calculates all the intersection points of a line with all the lines of the polygon.
		/// </summary>
		/// <param name="line"></param>
		/// <param name="insideBoth"></param>
		/// <returns></returns>
		public Vector2List IntersectLine (Line2 line, bool insideBoth)
		{
			Vector2List vectors = new Vector2List();

			for (int i=0;i<EdgeCount;i++)
			{
				int j = i+1;
				if (j >= pointList.Count)
				{
					j = 0;
				}

				Line2 li = new Line2 (pointList[i],pointList[j]);

				Intersection2.LineIntersectionResult r = Intersection2.IntersectionTwoLines(line,li);

				if (r.Hit)
				{
					if (r.Type == Intersection2.LineIntersectionType.InsideBoth)
					{
						vectors.Add (r.IntersectionPoint);
					}
					else if (!insideBoth)
					{
						if (r.Type == Intersection2.LineIntersectionType.InsideLine2)
						{
							vectors.Add (r.IntersectionPoint);
						}
					}
				}
			}

			return vectors;
		}

		/// <summary>
		/// Extends the start and end of the line by the specified distance values.
		/// </summary>
		/// <param name="atStart"></param>
		/// <param name="atEnd"></param>
		public void Extend (double atStart, double atEnd)
		{
			if (Closed)
			{
				return;
			}

			Line2 lStart = GetEdge (0);
			Line2 lEnd	 = GetEdge (EdgeCount-1);

			lStart.Extend (atStart, 0.0);
			lEnd.Extend (0.0, atEnd);

			pointList[0].CopyValuesFrom (lStart.p1);
			pointList[pointList.Count-1].CopyValuesFrom (lEnd.p2);
		}

		/// <summary>
		/// Gets the point at the min axis
		/// </summary>
		/// <param name="axis">The axis.</param>
		/// <returns>Vector2.</returns>
		public Vector2 GetPointMin(Util.AxisType axis)
		{
		    int miIndex = -1;
			double min = double.MaxValue;

			for (int i=0; i<PointCount; i++)
			{
				Vector2 pt = pointList[i];

				switch (axis)
				{
					case Util.AxisType.XAxis:

						// Ties keep the first point found. Axes other than X and Y give null, and
						// so does an empty polygon.
						if (pt.x < min)
						{
							min = pt.x;
							miIndex = i;
						}

						break;

					case Util.AxisType.YAxis:

						if (pt.y < min)
						{
							min = pt.y;
							miIndex = i;
						}

						break;

					default:
						break;
				}
			}

		    if (miIndex >= 0)
            {
                return GetPoint(miIndex);
            }

		    return null;
		}

		/// <summary>
		/// Gets the point at the max axis
		/// </summary>
		/// <param name="axis">The axis.</param>
		/// <returns>Vector2.</returns>
		public Vector2 GetPointMax(Util.AxisType axis)
		{
		    int maIndex = -1;

		    double max = double.MinValue;

			for (int i=0; i<PointCount; i++)
			{
				Vector2 pt = pointList[i];

				switch (axis)
				{
					case Util.AxisType.XAxis:

						if (pt.x > max)
						{
							max = pt.x;
							maIndex = i;
						}

						break;

					case Util.AxisType.YAxis:

						if (pt.y > max)
						{
							max = pt.y;
							maIndex = i;
						}

						break;

					default:
						break;
				}
			}

		    if (maIndex >= 0)
            {
                return GetPoint(maIndex);
            }

		    return null;
		}

		/// <summary>
		/// Returns the longest edge.
		/// </summary>
		/// <returns></returns>
		public Line2 GetLongestEdge()
		{
			Line2List edges = this.GetEdges();

			Line2 result = null;

			double ld = 0.0;
			double n;

			foreach (Line2 li in edges)
			{
				n = li.Length;
				// Zero-length edges are never chosen. Null is returned when no edge is longer than
				// 0.
				if (n > ld)
				{
					result = li;
					ld = n;
				}
			} 

			return result;
		}

		/// <summary>
		/// Reorders the points so that the polygon starts at the lower corner of its bounding box.
		/// </summary>
		/// <returns></returns>
		public bool Reorder()
		{
			BBox2 bbox = GetBBox();

			// POLYGON MUST BE VALID IN FIRST PLACE - bbox.min is only a valid corner
			if (!IsPointOfPoly(bbox.min, true))
			{
				return false;
			}

			// GET THE LOWEST BBOX-POINT
			Vector2 px = pointList.GetNearestPoint(bbox.min);
			int idx = pointList.IndexOf (px);

			// COPY POINTS IN A BACKUP AND SORT ORIGINAL AGAIN
			Vector2List backup = new Vector2List(pointList);			
			pointList.Clear();

			for (int i=0; i<backup.Count; i++)
			{
				if (idx >= backup.Count)
                {
                    idx = 0;
                }

				pointList.Add (backup[idx]);
				idx++;
			}

			return true;			
		}

		/// <summary>
		/// Adds a new point to the polygon.
		/// </summary>
		/// <param name="point"></param>
		/// <returns>True if the point was added. False otherwise - e.g. point was already part of polygon.</returns>
		public bool AddPoint(Vector2 point)
		{
		    return AddPoint(point, 0.0);
		}

        /// <summary>
		/// Adds a new point to the polygon.
		/// </summary>
		/// <param name="point"></param>
        /// <param name="checkDuplicateTolerance">Specify a non-zero tolerance to check whether the new point is already part of the polygon.</param>
		/// <returns>True if the point was added. False otherwise - e.g. point was already part of polygon.</returns>
        public bool AddPoint(Vector2 point, double checkDuplicateTolerance)
        {
		    // POINT CORRECT
		    if (point == null)
		    {
		        throw new BaseArgumentNullException("point");
		    }

            // A tolerance of 0 skips the duplicate check entirely, which is the default for
            // AddPoint(point).
            if (checkDuplicateTolerance != 0.0 &&
                IsPointOfPoly(point, checkDuplicateTolerance))
            {
                return false;
            }

            // ADD POINT
            return (pointList.Add(point) >= 0);
        }

		/// <summary>
		/// Inserts a point within the polygon.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="point"></param>
		public void InsertPoint(int index, Vector2 point)
		{
			// POINT CORRECT
			if (point == null)
			{
				throw new BaseArgumentNullException("point");
			}

			// Out-of-range indices, including Count, append the point instead of throwing.
			if (index < 0 || index >= pointList.Count)
			{
				pointList.Add(point);
			}
			else
			{
				pointList.Insert (index, point);
			}  
		}

		/// <summary>
		/// Whether both polygons have the same closed state and nearly equal points.
		/// </summary>
		/// <param name="poly"></param>
		/// <param name="tolerance"></param>
		/// <returns></returns>
		public bool NearEqual (Poly2 poly, double tolerance)
		{
            // The points must match in the same order and from the same start. Unlike
            // AllPointsEqual, a rotated start point is not treated as equal.
            if (isClosed != poly.isClosed)
            {
                return false;
            }

		    return pointList.NearEqual(poly.pointList, tolerance);
		}

		/// <summary>
		/// Whether both polygons have the same closed state and nearly equal points.
		/// </summary>
		/// <param name="poly"></param>
		/// <returns></returns>
		public bool NearEqual (Poly2 poly)
		{
			return NearEqual (poly, EpsilonPhi);
		}

		/// <summary>
		/// Returns or sets a point of the polygon.
		/// </summary>
		public Vector2 this[int index]
		{
			get
			{
				CheckValidPointIndex(index);
				return pointList[index];				
			}

			set
			{
				CheckValidPointIndex(index);
				// Assigning a point replaces the reference stored in the list. The old vector is
				// not changed.
				pointList[index] = value;	
			}
		}
		#endregion

		#region Private Helper Methods

		/// <summary>
		/// Throws when the polygon has too few points.
		/// </summary>
		private void CheckEnoughPoints()
		{
			if (Closed && PointCount < 3)
			{
				throw new InvalidPolygonException("Operation on a polygon with less than 3 points.");
			}

			if (!Closed && PointCount < 2)
			{
				throw new InvalidPolygonException("Operation on a polyline with less than 2 points.");
			}
		}
 
		/// <summary>
		/// Throws when the point index is out of range.
		/// </summary>
		/// <param name="index"></param>
		private void CheckValidPointIndex (int index)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument must not be negative.");
			}
			
			if (index >= PointCount)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument must not exceed PointCount.");				
			}
		}

		/// <summary>
		/// Throws when the edge index is out of range.
		/// </summary>
		/// <param name="index"></param>
		private void CheckValidEdgeIndex (int index)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument must not be negative.");
			}
			
			if (index >= EdgeCount)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument must not exceed EdgeCount.");				
			}
		}

		/// <summary>
		/// Returns the first point of the polygon which is near equal to the given point.
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		private Vector2 FindNearEqualPoint(Vector2 x)
		{
			foreach (Vector2 v in pointList)
			{
				if (Vector2.NearEqual(v, x))
				{
					return v;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the winding-rule for an existing polygon.
		/// </summary>
		/// <returns></returns>
		private Util.WindingRule GetWindingRule ()
		{
			return GetWindingRule(SignedArea);
		}

		/// <summary>
		/// Removes the non-convex vertices of a hull chain.
		/// </summary>
		/// <param name="input"></param>
		private static void RemoveNonConvexVertices(Internal.RingNode<Vector2> input)
		{
	        var op = input; 
	        var end = op.Prev; 
	        bool isEnd = false;

	        // The loop walks the circular chain and stops only after the node before the start has
	        // been passed and the walk has wrapped back to input.
	        while (op.Next != input || !isEnd) 
	        { 
				if (op.Next == end)	// Next is end
				{
					isEnd = true;
				}

	            // A negative orientation keeps the middle vertex and moves on. Otherwise that
	            // vertex is deleted and the walk steps back one node to test the new corner again.
	            double orient = Vector2.Orientation(op.val, op.Next.val, op.Next.Next.val); 
	            if (orient < 0) 
	            { 
	                op = op.Next; 
	            } 
	            else 
	            { 
	                op.Next.Delete(); 
	                op = op.Prev; 
	            }
				
	        } 
		}

		/// <summary>
		/// Returns the winding-rule for the given signed area.
		/// </summary>
		/// <param name="area"></param>
		/// <returns></returns>
		private static Util.WindingRule GetWindingRule (double area)
		{
			if (Util.NearZero(area))
			{
				return Util.WindingRule.None;
			}

			if (area > 0)
            {
                return Util.WindingRule.CounterClockwise;
            }

		    return Util.WindingRule.Clockwise;
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Just used for debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder retVal = new StringBuilder ();

			if (isClosed)
			{
				retVal.Append("Closed polygon ");
			}
			else
			{
				retVal.Append("Polygon ");
			}

			retVal.Append (string.Format("with {0} points:", PointCount));
			retVal.Append (Environment.NewLine);

			foreach (Vector2 v in pointList)
			{
				retVal.Append(v.ToString());
				retVal.Append (Environment.NewLine);
			}

			return retVal.ToString();
		}

	    #endregion

        /// <summary>
        /// Describes one cut planned by Inflate: after the point InsertAfter, RemoveCnt points are
        /// replaced by NewPoint. Both vectors are readonly instances whose values are overwritten
        /// in place.
        /// </summary>
        private class ReplacePointInfo
        {
            public readonly Vector2 NewPoint = new Vector2();
            public readonly Vector2 InsertAfter = new Vector2();
            public int RemoveCnt;

            /// <summary>
            /// For every later entry in replaceList whose InsertAfter matches a point about to be
            /// removed, this points it at NewPoint instead. Without this a later cut could not find
            /// its anchor after the removal.
            /// </summary>
            public void FixUpcomingReplacePointInfos(Poly2 poly, List<ReplacePointInfo> replaceList, int removeIndex, int removeCount)
            {
                var vlRem = new Vector2List(removeCount);
                for (int i = 0; i < removeCount; i++)
                {
                    vlRem.Add(poly.pointList[removeIndex + i]);
                }

                // Only entries after this one in list order are changed. Cuts that were already
                // applied are left alone.
                bool begin = false;
                foreach (ReplacePointInfo rpl in replaceList)
                {
                    if (!begin)
                    {
                        if (ReferenceEquals(this, rpl))
                        {
                            begin = true;
                        }
                    }
                    else
                    {
                        foreach (Vector2 v in vlRem)
                        {
                            if (rpl.InsertAfter.NearEqual(v))
                            {
                                rpl.InsertAfter.CopyValuesFrom(NewPoint);
                            }
                        }
                    }
                }
            }
        }
	}
}
