using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using Brivelin.CyMath;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Used for plane manipulation and has lots of helpful methods.
	/// </summary>
	[Serializable]
	public class Plane: ICloneable, ISerializable
	{

		/// <summary>
		/// The plane is the set of points X with normal·X = distance, so distance is the signed
		/// offset from the origin only while the normal has unit length.
		/// </summary>
		private Vector3 normal;
		private double distance;
		private object tag;


		#region	Constructor:

		/// <summary>
		/// Construct a default Plane with Z-up.
		/// </summary>
		public Plane()
		{
			// A fresh copy of the unit vector, so later in-place edits through Normal or A/B/C
			// cannot change the shared Vector3.unitZ.
			this.normal = new Vector3(Vector3.unitZ);
			this.distance = 0;
			this.tag = null;
		}

		/// <summary>
		/// Construct plane with given normal and distance to the origin.
		/// </summary>
		/// <param name="normal">The plane normal.</param>
		/// <param name="distance">Plane distance to the origin.</param>
		public Plane(Vector3 normal, double distance)
		{
			// The normal is cloned so the caller's vector and this plane never share state; it is
			// not normalized here, so a non-unit normal scales every distance result.
			this.normal = (Vector3)normal.Clone();
			this.distance = distance;
			this.tag = null;
		}

		/// <summary>
		/// Construct plane with given normal through a given point.
		/// </summary>
		/// <param name="normal">The plane normal.</param>
		/// <param name="point">A point in the plane.</param>
		public Plane(Vector3 normal, Vector3 point)
		{
			this.normal = (Vector3)normal.Clone();
			// Uses the normal as given; with normal (0,0,2) and point (0,0,3) the distance is 6,
			// not 3, unless the normal was already unit length.
			this.distance = normal.DotProduct(point);
			this.tag = null;
		}

		/// <summary>
		/// Builds a plane containing the line and the point above its first end, so for a line not
		/// parallel to Z the plane is vertical; height 0 or a vertical line gives a zero cross
		/// product.
		/// </summary>
		public Plane(Line3 line, double height)
		{
			Vector3 point = new Vector3(line.p1);
			point.Translate(0, 0, height);
			Redefine(line.p1, line.p2, point);
			this.tag = null;
		}

		/// <summary>
		/// Construct plane from three points.
		/// </summary>
		/// <param name="point0">First point.</param>
		/// <param name="point1">Second point.</param>
		/// <param name="point2">Third point.</param>
		public Plane(Vector3 point0, Vector3 point1, Vector3 point2)
		{
			// Set before Redefine so the fields hold a valid value even though Redefine replaces
			// them.
			this.normal = new Vector3(Vector3.unitZ);
			this.distance = 0;
			this.Redefine(point0, point1, point2);
			this.tag = null;
		}

		/// <summary>
		/// Construct plane by fitting through the points of a polygon.
		/// </summary>
		/// <param name="polygon">Polygon through whose points to build plane.</param>
		public Plane(Poly3 polygon)
		{
			this.normal = new Vector3(Vector3.unitZ);
			this.distance = 0;
			// With fewer than three points the plane stays at the Z-up plane through the origin.
			if (polygon.PointCount >= 3)
			{
				this.CopyValuesFrom(polygon.GetPolygonPlane());
			}
			this.tag = null;
		}

		/// <summary>
		/// Performs a deep copy of the given Plane.
		/// </summary>
		/// <param name="plane">Plane to copy.</param>
		public Plane(Plane plane)
		{
			if (plane == null)
			{
				throw new CyUtil.BaseArgumentNullException("plane");
			}
			this.normal = (Vector3)plane.normal.Clone();
			this.distance = plane.distance;
			this.tag = null;
		}

		#endregion


		#region	Public Properties:

		/// <summary>
		/// Gets or sets plane normal.
		/// </summary>
		public Vector3 Normal
		{
			get
			{
				return this.normal;
			}
			set
			{
				// Copies into the existing vector rather than replacing it, so references handed
				// out by the getter stay live and see the new values.
				normal.CopyValuesFrom(value);
			}
		}


		public double A
		{
			get
			{
				return normal.x;
			}
			set
			{
				normal.x = value;
			}
		}

		public double B
		{
			get
			{
				return normal.y;
			}
			set
			{
				normal.y = value;
			}
		}

		public double C
		{
			get
			{
				return normal.z;
			}
			set
			{
				normal.z = value;
			}
		}

		/// <summary>
		/// D is the same value as distance, so A*x + B*y + C*z = D is the plane equation used by
		/// GetZHeightAt.
		/// </summary>
		public double D
		{
			get
			{
				return distance;
			}
			set
			{
				distance = value;
			}
		}


		/// <summary>
		/// Plane tag.
		/// </summary>
		public object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}
		#endregion


		#region	Public Methods:

		/// <summary>
		/// Copy plane values to another plane.
		/// </summary>
		/// <param name="destination">The destination plane.</param>
		public void CopyValuesTo(Plane destination)
		{
			if (object.ReferenceEquals(destination, null))
			{
				throw new CyUtil.BaseArgumentNullException("destination");
			}

			if (object.ReferenceEquals(destination, this))
			{
				return;
			}

			normal.CopyValuesTo(destination.normal);
			destination.distance = distance;
		}

		/// <summary>
		/// Copy plane values from another plane.
		/// </summary>
		/// <param name="source">The source plane.</param>
		public void CopyValuesFrom(Plane source)
		{
			if (object.ReferenceEquals(source, null))
			{
				throw new CyUtil.BaseArgumentNullException("source");
			}

			if (object.ReferenceEquals(source, this))
			{
				return;
			}

			source.CopyValuesTo(this);
		}

		/// <summary>
		/// Returns plane side relative to the plane.
		/// </summary>
		/// <param name="point">Point to calculate.</param>
		/// <returns>Point plane side.</returns>
		public Util.PlaneSide GetPlaneSide(Vector3 point)
		{
			// Signed value; a positive result means the point lies on the side the normal points
			// to.
			double Distance = this.GetDistance(point);
			if (Util.NearZero(Distance))
			{
				return Util.PlaneSide.Coplanar;
			}

			return Distance > 0 ? Util.PlaneSide.Positive : Util.PlaneSide.Negative;
		}

		/// <summary>
		/// Returns distance from point to plane.
		/// </summary>
		/// <param name="point">Point to calculate.</param>
		/// <returns>Distance to plane from point.</returns>
		public double GetDistance(Vector3 point)
		{
			// Equals the true Euclidean distance only for a unit normal; otherwise it is scaled by
			// the normal's length.
			return normal.DotProduct(point) - distance;
		}

		/// <summary>
		/// Recalculates plane using three points.
		/// </summary>
		/// <param name="point0">First point.</param>
		/// <param name="point1">Second point.</param>
		/// <param name="point2">Third point.</param>
		public void Redefine(Vector3 point0, Vector3 point1, Vector3 point2)
		{
			Vector3 vec1 = point1 - point0;
			Vector3 vec2 = point2 - point0;
			// The winding of the three points decides the normal direction; swapping point1 and
			// point2 flips it. Collinear or repeated points give a zero cross product.
			normal = vec1.CrossProduct(vec2);
			normal.Normalize();
			this.distance = normal.DotProduct(point0);
		}

		/// <summary>
		/// Recalculates plane using three points.
		/// </summary>
		/// <param name="simple">Indicates if simple or more complex calculations are needed.</param>
		/// <param name="point0">First point.</param>
		/// <param name="point1">Second point.</param>
		/// <param name="point2">Third point.</param>
		public void RedefineEx(bool simple, Vector3 point0, Vector3 point1, Vector3 point2)
		{
			// The simple path expands the cross product and the determinant of the three points
			// directly, avoiding a polygon allocation.
			if (simple)
			{
				this.normal.x = point0.y * (point1.z - point2.z) + point1.y * (point2.z - point0.z) + point2.y * (point0.z - point1.z);
				this.normal.y = point0.z * (point1.x - point2.x) + point1.z * (point2.x - point0.x) + point2.z * (point0.x - point1.x);
				this.normal.z = point0.x * (point1.y - point2.y) + point1.x * (point2.y - point0.y) + point2.x * (point0.y - point1.y);
				// The determinant equals normal·point0, matching this class's sign of distance; for
				// points (0,0,1),(1,0,1),(0,1,1) the normal is (0,0,1) and distance comes out 1.
				this.distance = (point0.x * (point1.y * point2.z - point2.y * point1.z) + point1.x * (point2.y * point0.z - point0.y * point2.z) + point2.x * (point0.y * point1.z - point1.y * point0.z));
				double vectorLength = normal.Length;
				// Below 1e-8 the points are treated as degenerate and the plane falls back to
				// horizontal through point0's height.
				if (vectorLength > 1e-8)
				{
					double scaleFactor = 1.0 / vectorLength;
					normal.x *= scaleFactor;
					normal.y *= scaleFactor;
					normal.z *= scaleFactor;
					distance *= scaleFactor;
				}
				else
				{
					normal.CopyValuesFrom(Vector3.unitZ);
					distance = point0.z;
				}
				return;
			}
			else // The accurate way is still the best...
			{
				Poly3 points = new Poly3();
				points.Points.Add(point0);
				points.Points.Add(point1);
				points.Points.Add(point2);
				Plane newPlane = points.GetPolygonPlane();
				CopyValuesFrom(newPlane);
			}
		}

		/// <summary>
		/// Returns angle to another plane.
		/// </summary>
		/// <param name="plane">The plane to calculate angle to.</param>
		/// <returns>Angle between planes.</returns>
		public double GetAngleTo(Plane plane)
		{
			if (plane == null)
			{
				throw new CyUtil.BaseArgumentNullException("plane");
			}

			// Both normals are assumed unit length; otherwise the dot product is not a cosine and
			// may fall outside [-1, 1].
			return Util.ACos(Vector3.DotProduct(normal, plane.normal));
		}

		/// <summary>
		/// Returns angle to a given base plane.
		/// </summary>
		/// <param name="refPlane">The reference plane to calculate angle to.</param>
		/// <returns>Angle between planes.</returns>
		public double GetAngleTo(Util.PlaneType refPlane)
		{
			double dReturn = 0;

			// Standard cases:
			switch (refPlane)
			{
				case(Util.PlaneType.PlaneXY):
					dReturn = GetAngleTo(planeXY);
					break;

				case(Util.PlaneType.PlaneXZ):
					dReturn = GetAngleTo(planeXZ);
					break;

				case(Util.PlaneType.PlaneYZ):
					dReturn = GetAngleTo(planeYZ);
					break;
			}

			return dReturn;
		}

		public bool IsPerpendicularTo(Util.PlaneType refPlane)
		{
			double dAngle = GetAngleTo(refPlane);

			// The result of ACos lies in [0, PI], so of these four tests only the PI/2 one can
			// match.
			return Util.Abs(dAngle - Math.PI / 2) < 1e-5 ||
				Util.Abs(dAngle - 3 * Math.PI / 2) < 1e-5 ||
				Util.Abs(dAngle + Math.PI / 2) < 1e-5 ||
				Util.Abs(dAngle + 3 * Math.PI / 2) < 1e-5;
		}

		/// <summary>
		/// Gets the Z height of the plane at any given point.
		/// </summary>
		/// <param name="pos">The {x, y} point position.</param>
		/// <returns>The Z height of the plane.</returns>
		public double GetZHeightAt(Vector2 pos)
		{
			return GetZHeightAt(pos.x, pos.y);
		}

		/// <summary>
		/// Gets the Z height of the plane at any given point.
		/// </summary>
		/// <param name="x">The X coordinate.</param>
		/// <param name="y">The Y coordinate.</param>
		/// <returns>The Z height of the plane.</returns>
		public double GetZHeightAt(double x, double y)
		{
			// A vertical plane has no single height, so 0 is returned as a fixed value rather than
			// an error.
			if (C == 0)
			{
				return 0.0;
			}

			// Solves A*x + B*y + C*z = D for z; with normal (0,0,1) and D 5 every point gives 5.
			return (D - A * x - B * y) / C;
		}

		/// <summary>
		/// Returns the angle of inclination of the plane using a standard math 
		/// axis (Xaxis, Yaxis, Zaxis only).
		/// </summary>
		/// <param name="axis">The axis baseline.</param>
		/// <returns>The angle of inclination of the plane.</returns>
		public double GetRotation(Util.AxisType axis)
		{
			// Heights at a unit step along each axis give slopes, since each difference is the
			// rise over a run of 1.
			double dBaseHeight = GetZHeightAt(0, 0);
			double dXHeight = GetZHeightAt(0, 1);
			double dXHeightNeg = GetZHeightAt(0, -1);
			double dYHeight = GetZHeightAt(1, 0);

			double dReturn = 0;
			double dRotAngle;

			switch (axis)
			{
				case Util.AxisType.XAxis:
					dReturn = Util.Atan(dXHeight- dBaseHeight);
					break;

				case Util.AxisType.YAxis:
					dReturn = Util.Atan(dYHeight - dBaseHeight);
					break;

				case Util.AxisType.ZAxis:
					// A tiny divisor stands in for zero B so the division stays finite and keeps
					// the sign of -A.
					dRotAngle = (B != 0.0) ? -A / B : -A / 0.00000000001;
					if (dRotAngle >= 0.0)
					{
						if (Util.Abs(dXHeight- dBaseHeight) < 0.001)
						{
							dReturn = -Math.PI / 2.0;
						}
						else if (Util.Abs(dYHeight - dBaseHeight) < 0.001)
						{
							dReturn = (dXHeight > dBaseHeight) ? 0.0 : Math.PI;
						}
						else if (dXHeight >= dBaseHeight)
						{
							dReturn = Util.Atan(dRotAngle);
						}
						else
						{
							dReturn = Math.PI + Util.Atan(dRotAngle);
						}
					}
					else
					{
						if (Util.Abs(dXHeightNeg - dBaseHeight) < 0.001)
						{
							dReturn = Math.PI / 2.0;
						}
						else if (Util.Abs(dYHeight - dBaseHeight) < 0.001)
						{
							dReturn = (dXHeight > dBaseHeight) ? 0.0 : Math.PI;
						}
						else if (dXHeightNeg >= dBaseHeight)
						{
							dReturn = Math.PI + Util.Atan(dRotAngle);
						}
						else
						{
							dReturn = 2.0 * Math.PI + Util.Atan(dRotAngle);
						}
					}
					break;
			}

			return dReturn;
		}

		/// <summary>
		/// Gets a point in the plane.
		/// </summary>
		/// <returns>A point in the plane.</returns>
		public Vector3 GetPointInPlane()
		{
			// Lies on the plane only for a unit normal: normal·(normal*d) = d*|n|².
			return normal * distance;
		}


		public Vector3 GetPointInPlane(double x, double y)
		{
			return new Vector3(x, y, GetZHeightAt(x, y));
		}

		/// <summary>
		/// Creates a reflection matrix for flipping objects across the plane.
		/// </summary>
		/// <returns>The reflection matrix.</returns>
		public Matrix4 CreateReflectionMatrix()
		{
			// Standard reflection I - 2nnᵀ with translation 2nd; assumes a unit normal.
			return new Matrix4(
				-2 * normal.x * normal.x + 1, -2 * normal.x * normal.y, -2 * normal.x * normal.z, 2 * normal.x * distance,
				-2 * normal.y * normal.x, -2 * normal.y * normal.y + 1, -2 * normal.y * normal.z, 2 * normal.y * distance,
				-2 * normal.z * normal.x, -2 * normal.z * normal.y, -2 * normal.z * normal.z + 1, 2 * normal.z * distance,
				0, 0, 0, 1);
		}

		/// <summary>
		/// Returns the plane's inverse matrix.
		/// </summary>
		/// <returns>The inverted matrix.</returns>
		public Matrix4 CreateInverseMatrix()
		{
			// Moves the point normal*distance to the origin, then rotates the normal onto +Z.
			Matrix4 mat = Matrix4.Translation(-normal.x * distance, -normal.y * distance, -normal.z * distance);

			double l_n = Util.Sqrt(normal.x * normal.x + normal.y * normal.y);
			// When the normal is almost along Z its azimuth is undefined, so the rotation is
			// skipped or replaced by a flip.
			if (l_n > 1e-8)
			{
				double lambda = Util.Atan2(normal.z, l_n) - Math.PI / 2;
				double tita = Util.Atan2(normal.y, normal.x) - Math.PI / 2;
				mat *= Matrix4.RotationZ(tita);
				mat *= Matrix4.RotationX(lambda);
			}
			else if (normal.z < -1e-8)
			{
				mat *= Matrix4.RotationX(1, 0);
			}

			if (normal.y < -1e-8)
			{
				mat *= Matrix4.RotationZ(-1, 0);
			}

			return mat;
		}

		/// <summary>
		/// Normalizes the plane.
		/// </summary>
		public void Normalize()
		{
			double dLength = normal.Normalize();
			// Dividing distance by the old length keeps the same set of points; a zero normal
			// leads to a division by zero.
			this.distance /= dLength;
		}

		/// <summary>
		/// Are planes almost equal.
		/// </summary>
		/// <param name="plane">Plane to check.</param>
		/// <param name="tolerance">Near relation.</param>
		/// <returns>True if equal.</returns>
		public bool EqualsEx(Plane plane, double tolerance)
		{
			if (plane == null)
			{
				return false;
			}

			// Compares components directly, so the same plane with an inverted normal and distance
			// is not equal.
			return this.normal.NearEqual(plane.normal, tolerance) &&
				Util.NearEqual(this.distance, plane.distance, tolerance);
		}

		/// <summary>
		/// Gets the point of intersection of a line and a plane.
		/// </summary>
		/// <param name="line">The line to be used in calculations.</param>
		/// <returns>The intersection point and an indication if computations were success.</returns>
		public IntersectionResult Intersection(Line3 line)
		{
			Vector3 direction = line.p2 - line.p1;
			double dDenominator = normal.DotProduct(direction);
			// A line nearly parallel to the plane has no single crossing and reports failure.
			if (Util.Abs(dDenominator) < 1e-8)
			{
				return new IntersectionResult(false, 0, null);
			}

			double dNumerator = distance - normal.DotProduct(line.p1);
			// dScale is the parameter along p1→p2: 0 at p1, 1 at p2, and it may fall outside that
			// range.
			double dScale = dNumerator / dDenominator;
			return new IntersectionResult(true, dScale, new Vector3(line.p1.x + dScale * direction.x, line.p1.y + dScale * direction.y, line.p1.z + dScale * direction.z));
		}

		/// <summary>
		/// Gets the point of intersection of a ray and a plane.
		/// </summary>
		/// <param name="ray">The ray to be used in calculations.</param>
		/// <returns>The intersection point and an indication if computations were success.</returns>
		public IntersectionResult Intersection(Ray ray)
		{
			double dDenominator = normal.DotProduct(ray.direction);
			if (Util.Abs(dDenominator) < 1e-8)
			{
				return new IntersectionResult(false, 0, null);
			}

			// Solves normal·(origin + t*direction) = distance for t.
			double dNumerator = distance - normal.DotProduct(ray.origin);
			double dScale = dNumerator / dDenominator;
			// Hits behind the origin or past ray.length are rejected, so the ray acts as a
			// segment.
			if (dScale < 0.0 || dScale > ray.length)
			{
				return new IntersectionResult(false, 0, null);
			}

			return new IntersectionResult(true, dScale, new Vector3(ray.origin.x + dScale * ray.direction.x, ray.origin.y + dScale * ray.direction.y, ray.origin.z + dScale * ray.direction.z));
		}

		/// <summary>
		/// Returns intersection line of two planes.
		/// </summary>
		/// <param name="plane">Plane to intersect.</param>
		/// <returns>The line of intersection and an indication if computations were success.</returns>
		public IntersectionResult Intersection(Plane plane)
		{
			Vector3 direction = normal.CrossProduct(plane.normal);
			// Parallel normals, whether the planes coincide or are only parallel, give no line.
			if (direction.NearEqual(Vector3.zeroVector))
			{
				return new IntersectionResult(false, (Line3)null); // Coplanar.
			}

			// Gram determinant |n1|²|n2|² - (n1·n2)², nonzero here because the cross product is
			// not zero.
			double n1n1 = normal.DotProduct(normal) * plane.normal.DotProduct(plane.normal) - normal.DotProduct(plane.normal) * normal.DotProduct(plane.normal);
			double det1 = (distance * plane.normal.DotProduct(plane.normal) - plane.distance * normal.DotProduct(plane.normal)) / n1n1;
			double det2 = (plane.distance * normal.DotProduct(normal) - distance * normal.DotProduct(plane.normal)) / n1n1;
			// The point is the combination of both normals that satisfies both plane equations,
			// which gives the point on the line nearest the origin.
			Vector3 point = normal * det1 + plane.normal * det2;
			// The line runs from that point along n1×n2, so its length equals the sine of the
			// angle between unit normals.
			return new IntersectionResult(true, new Line3(point, point + normal.CrossProduct(plane.normal)));
		}

		/// <summary>
		/// Checks if plane encloses a bounding box.
		/// </summary>
		/// <param name="boundsMin">Minimum corner of the box.</param>
		/// <param name="boundsMax">Maximum corner of the box.</param>
		/// <returns>True if encloses.</returns>
		public bool EnclosesBounds(Vector3 boundsMin, Vector3 boundsMax)
		{
			if (object.ReferenceEquals(boundsMin, null))
			{
				throw new CyUtil.BaseArgumentNullException("boundsMin");
			}

			if (object.ReferenceEquals(boundsMax, null))
			{
				throw new CyUtil.BaseArgumentNullException("boundsMax");
			}

			// Check intersection:
			if (this.IntersectsBounds(boundsMin, boundsMax))
			{
				return false;
			}

			// Either completely on positive side or negative side.
			return this.GetPlaneSide(boundsMin) ==Util.PlaneSide.Negative;
		}

		/// <summary>
		/// Checks if plane intersects bounding box.
		/// </summary>
		/// <param name="boundsMin">Minimum corner of the box.</param>
		/// <param name="boundsMax">Maximum corner of the box.</param>
		/// <returns>True if intersects.</returns>
		public bool IntersectsBounds(Vector3 boundsMin, Vector3 boundsMax)
		{
			if (object.ReferenceEquals(boundsMin, null))
			{
				throw new CyUtil.BaseArgumentNullException("boundsMin");
			}

			if (object.ReferenceEquals(boundsMax, null))
			{
				throw new CyUtil.BaseArgumentNullException("boundsMax");
			}

			Util.PlaneSide Plane; // Plane side.
			bool bCheckMin = true; // is max still to be checked.

			// Coplanar corners carry no side, so the reference side comes from the first
			// non-coplanar corner.
			Plane = this.GetPlaneSide(boundsMin); // Check corner one.
			if (Plane ==Util.PlaneSide.Coplanar)
			{
				Plane = this.GetPlaneSide(boundsMax); // Check corner two.
				bCheckMin = false; // no need to check more vertexes.
				if (Plane ==Util.PlaneSide.Coplanar)
				{
					// Both diagonal corners on the plane is treated as a crossing.
					return true; // Empty bounding box.
				}
			}

			Util.PlaneSide CornerSide;
			if (bCheckMin)
			{
				// Check corner two:
				CornerSide = this.GetPlaneSide(boundsMax);
				if (CornerSide != Util.PlaneSide.Coplanar && CornerSide != Plane)
				{ // cross;
					return true;
				}
			}

			// Check remaining corners:
			CornerSide = this.GetPlaneSide(new Vector3(boundsMin.x, boundsMax.y, boundsMin.z));
			if (CornerSide != Util.PlaneSide.Coplanar && CornerSide != Plane)
			{ // plane cross the shape;
				return true;
			}

			CornerSide = this.GetPlaneSide(new Vector3(boundsMax.x, boundsMax.y, boundsMin.z));
			if (CornerSide != Util.PlaneSide.Coplanar && CornerSide != Plane)
			{ // plane cross the shape;
				return true;
			}

			CornerSide = this.GetPlaneSide(new Vector3(boundsMax.x, boundsMin.y, boundsMin.z));
			if (CornerSide != Util.PlaneSide.Coplanar && CornerSide != Plane)
			{ // plane cross the shape;
				return true;
			}

			CornerSide = this.GetPlaneSide(new Vector3(boundsMin.x, boundsMax.y, boundsMax.z));
			if (CornerSide != Util.PlaneSide.Coplanar && CornerSide != Plane)
			{ // plane cross the shape;
				return true;
			}

			CornerSide = this.GetPlaneSide(new Vector3(boundsMin.x, boundsMin.y, boundsMax.z));
			if (CornerSide != Util.PlaneSide.Coplanar && CornerSide != Plane)
			{ // plane cross the shape;
				return true;
			}

			CornerSide = this.GetPlaneSide(new Vector3(boundsMax.x, boundsMin.y, boundsMax.z));
			if (CornerSide != Util.PlaneSide.Coplanar && CornerSide != Plane)
			{ // plane cross the shape;
				return true;
			}

			return false; // all corners are on one side - no cross -  enclosed.
		}

		/// <summary>
		/// Projects a point onto the plane.
		/// </summary>
		/// <param name="point">The point to project on to the plane.</param>
		/// <returns>The projected point.</returns>
		public Vector3 Project(Vector3 point)
		{
			// Removes the component of point - (a point on the plane) along the normal; exact only
			// for a unit normal.
			return point - Vector3.DotProduct((point - GetPointInPlane()), Normal) * Normal;
		}

		/// <summary>
		/// Projects a line onto the plane.
		/// </summary>
		/// <param name="line">The line to project on to the plane.</param>
		/// <returns>The projected line.</returns>
		public Line3 Project(Line3 line)
		{
			return new Line3(Project(line.p1), Project(line.p2));
		}

		/// <summary>
		/// Drops a 3D point into a 2D plane.
		/// </summary>
		/// <returns>The representative of the plane that can be used along with Vector3.DropCoord().</returns>
		public Util.DropPlane DropCoord()
		{
			return Plane.DropCoord(normal);
		}

		/// <summary>
		/// Inverts the plane (negates the normal and distance).
		/// </summary>
		public void Invert()
		{
			normal.Invert();
			distance = -distance;
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="obj">The Object to compare with the current Object.</param>
		/// <returns>True if the specified Object is equal to the current Object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			Plane planeObj = obj as Plane;
			// Uses the default near-equality tolerance, while GetHashCode uses exact values, so
			// near-equal planes may hash differently.
			return planeObj != null && this.normal.NearEqual(planeObj.normal) && Util.NearEqual(this.distance, planeObj.distance);
		}

		/// <summary>
		/// Returns the hash code for this Plane.
		/// </summary>
		/// <returns>A hash code for the current Plane.</returns>
		public override int GetHashCode()
		{
			return this.distance.GetHashCode() ^ this.normal.GetHashCode();
		}

		/// <summary>
		/// Returns the String representation of this Plane.
		/// </summary>
		/// <returns>A string representation of the current Plane.</returns>
		public override string ToString()
		{
			return string.Format("Distance: {0} Normal: {1}", this.distance, this.normal);
		}

		/// <summary>
		/// Compares two planes for equality.
		/// </summary>
		/// <param name="left">The first plane.</param>
		/// <param name="right">The second plane.</param>
		/// <returns>True if the planes are equal.</returns>
		public static bool operator ==(Plane left, Plane right)
		{
			if (object.ReferenceEquals(left, right))
			{
				return true;
			}

			if (object.ReferenceEquals(left, null) || object.ReferenceEquals(right, null))
			{
				return false;
			}

			return left.Equals(right);
		}

		/// <summary>
		/// Compares two planes for inequality.
		/// </summary>
		/// <param name="left">The first plane.</param>
		/// <param name="right">The second plane.</param>
		/// <returns>True if the planes are not equal.</returns>
		public static bool operator !=(Plane left, Plane right)
		{
			return !(left == right);
		}

		#endregion

		#region	Protected Implementation:

		/// <summary>
		/// Initializes a new instance of the Plane class from serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized properties.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		protected Plane(SerializationInfo info, StreamingContext context)
		{
			try
			{
				this.normal = (Vector3)info.GetValue("normal", typeof(Vector3));
				// Key names must match GetObjectData; "constant" holds distance.
				this.distance = info.GetDouble("constant");
			}
			catch (SerializationException)
			{
				// Fallback for data stored under other names: values are picked by type, and any
				// later Vector3 or double overwrites an earlier one.
				SerializationInfoEnumerator infos = info.GetEnumerator();
				while (infos.MoveNext())
				{
					if (infos.ObjectType == typeof(Vector3))
					{
						this.normal = (Vector3)infos.Value;
					}
					else if (infos.ObjectType == typeof(Double))
					{
						this.distance = (Double)infos.Value;
					}
				}
			}
		}

		#endregion

		#region	ICloneable Members:

		/// <summary>
		/// Returns a deep copy of this Plane, this provides more strict control over exactly how the members are cloned instead of delegating to an internal MemberwiseClone call which does a
		/// 1:1 copy of all of the members.
		/// </summary>
		/// <returns>A 1:1 deep copy of this instance of Plane.</returns>
		public virtual object Clone()
		{
			return new Plane(this);
		}

		#endregion

		#region ISerializable Members

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The normal is stored as an object, so Vector3 has to be serializable.
			info.AddValue("normal", normal);
			info.AddValue("constant", distance);
		}

		#endregion


		#region Predefined Planes

		/// <summary>
		/// Default construct, XY Cartesian plane.
		/// </summary>
		public static readonly Plane planeXY = new Plane(Vector3.unitZ, 0);

		/// <summary>
		/// Default construct, XZ Cartesian plane.
		/// </summary>
		public static readonly Plane planeXZ = new Plane(Vector3.unitY, 0);

		/// <summary>
		/// Default construct, YZ Cartesian plane.
		/// </summary>
		public static readonly Plane planeYZ = new Plane(Vector3.unitX, 0);

		#endregion

		#region Static Methods

		/// <summary>
		/// Drops a 3D point into a 2D plane, this method should not be confused with Vector3.DropCoord().
		/// </summary>
		/// <param name="normal">The normal to comparatively examine.</param>
		/// <returns>The representative of the plane that can be used along with Vector3.DropCoord().</returns>
		public static Util.DropPlane DropCoord(Vector3 normal)
		{
			return DropCoord(normal.x, normal.y, normal.z);
		}

		/// <summary>
		/// Drops a 3D coordinate into a 2D plane, this method should not be confused with Vector3.DropCoord().
		/// </summary>
		/// <param name="nx">The normal x component to comparatively examine.</param>
		/// <param name="ny">The normal y component to comparatively examine.</param>
		/// <param name="nz">The normal z component to comparatively examine.</param>
		/// <returns>The representative of the plane that can be used along with Vector3.DropCoord().</returns>
		public static Util.DropPlane DropCoord(double nx, double ny, double nz)
		{
			// Picks the axis with the largest normal component; dropping it keeps the 2D
			// projection least distorted. Ties fall to Z, or to Y when Y and X tie above Z.
			double absNX = Util.Abs(nx);
			double absNY = Util.Abs(ny);
			double absNZ = Util.Abs(nz);
			if (absNX > absNY)
			{
				if (absNX > absNZ)
				{
					return Util.DropPlane.PlaneX;
				}

				return Util.DropPlane.PlaneZ;
			}
			else if (absNY > absNZ)
			{
				return Util.DropPlane.PlaneY;
			}
			else
			{
				return Util.DropPlane.PlaneZ;
			}
		}

		#endregion
	}
}
