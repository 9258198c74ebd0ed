using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath
{
	/// <summary>
	/// A ray is used in a number of different ways in 3D programming:
	/// 1. Shooting a bullet in a 3D world (which is instant, so you can see the on the screen)
	/// 2. Sensing in virtual worlds (invisible sensor rays return information as to what
	///    it hit for environmental sensing such as awareness and vision
	/// 3. Project 3d coordinates from 2d coordinates, so you can select them with a mouse,
	///    for example to draw a walkway directly onto a 3d landscape.
	/// The Ray is not a Physics object. It cannot have a mass, and does not alter physical space
	/// in any way... Not even acoustical space when pinging.
	/// ====================================================
	/// Platform Independence:
	/// This library was created in C#, and some concepts may not translate directly into
	/// languages that do not either support operator overloading, or allow overflow in math
	/// operations. If you are having trouble with this class, you may need to force a cast
	/// such as
	///		(float) myFloat 
	/// so that a calculation returns the right kind of data type. Also, 
	///		double x = ((2.0 / m) + n) - .5; 
	/// may have different results than 
	///		double x = (2 / m) + n ) - 0.5;
	/// on platforms that are not doing strict type checking, so take care when moving
	/// equations from one language to another.
	/// </summary>
    public class Ray
    {
        /// <summary>
        /// Creates a ray at the origin pointing
        /// along the positive z axis.
        /// </summary>
        public Ray()
        {
        }

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="ray"></param>
        public Ray(Ray ray)
        {
            // Writes into this ray's own origin and direction objects instead of taking the
            // argument's references.
            this.origin.CopyValuesFrom((ray.origin));
            this.direction.CopyValuesFrom(ray.direction);
            this.length = ray.length;
        }

		/// <summary>
		/// This constructor takes an origin Vector,
		/// and a direction Vector.
		/// </summary>
		/// <param name="origin"></param>
		/// <param name="direction"></param>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin.CopyValuesFrom(origin);
            this.direction.CopyValuesFrom(direction);
        }

		/// <summary>
		/// This constructor takes an origin Vector as doubles,
		/// and a direction Vector as doubles.
		/// </summary>
		/// <param name="originX">X of 1st Vector</param>
		/// <param name="originY">Y of 1st Vector</param>
		/// <param name="originZ">Z of 1st Vector</param>
		/// <param name="directionX">X of 2nd Vector, normalized to ensure correct function</param>
		/// <param name="directionY">Y of 2nd Vector, normalized to ensure correct function</param>
		/// <param name="directionZ">Z of 2nd Vector, normalized to ensure correct function</param>
        public Ray(double originX, double originY, double originZ,
			double directionX, double directionY, double directionZ)
        {
            // Components are stored exactly as given; the direction is not normalized here.
            origin.x = originX;
            origin.y = originY;
            origin.z = originZ;

            direction.x = directionX;
            direction.y = directionY;
            direction.z = directionZ;
        }

        /// <summary>
        /// Utilizes a Line3 object and creates a ray using the points 
        /// on the Line to determine a direction vector -
        /// </summary>
        /// <param name="sourceLine">Line3 Object</param>
        public Ray(Line3 sourceLine)
        {
            // The direction is p2 shifted by the negated p1, i.e. the vector from p1 to p2, and is
            // then normalized. p1 (1,2,3) and p2 (4,6,3) give (3,4,0), then (0.6,0.8,0).
            this.origin.CopyValuesFrom(sourceLine.p1);
            this.direction.CopyValuesFrom(sourceLine.p2);
            this.direction.Translate(-sourceLine.p1.x, -sourceLine.p1.y, -sourceLine.p1.z);
            this.direction.Normalize();
        }


        public Vector3 origin = new Vector3(0, 0, 0);
        public Vector3 direction = new Vector3(0, 0, 1);
        /// <summary>
        /// The box and plane tests reject hits beyond this reach. Only the copy constructor and the
        /// Matrix4 operator change it; the other constructors keep 1e10.
        /// </summary>
        public double length = 1e10;



        /// <summary>
        /// Do we intersect the given AABB? If we do, the result holds tmin,
        /// otherwise it is false with -1.
        ///
        /// This code was taken by checking several implementations of ray
        /// bounding box checkers, and found the core to be faster
        /// and more capable than anything else out there.
        ///
        /// This does no bounds checking, and if the ray is pointing more than
        /// slightly towards one axis, has no problems with division by zero.
        /// </summary>
        /// <param name="BoxMin">Minimum bound of box</param>
        /// <param name="BoxMax">Maximum bound of box</param>
        /// <returns></returns>
        public IntersectResult IntersectsBoundingBox(Vector3 BoxMin, Vector3 BoxMax)
        {
            // if box's minimum bound is larger than maximum bound,
            // then we don't have a box -- minimum bounds must
            // always be smaller than the max bounds on all axes
            if ((BoxMin.x > BoxMax.x) || (BoxMin.y > BoxMax.y) || (BoxMin.z > BoxMax.z))
            {
                // An inverted box gives the same (false, -1) result as a miss.
                return new IntersectResult(false, -1.0);
            }

            // first we create placeholders for our temp mins and maxes
            double t1, t2;
            // then we start with the widest possible interval
            double tmin = double.MinValue, tmax = double.MaxValue;

            // check x axis
            if (Math.Abs(direction.x) < 0.00001)
            {
                // if the ray is parallel to this plane, and is not inside
                // it then we have no collision, so we return false
                if ((origin.x < BoxMin.x || origin.x > BoxMax.x))
                {
                    return new IntersectResult(false, -1.0);
                }
            }
            // When direction.x is exactly zero and the origin lies within the bounds,
            // t1 and t2 are -infinity and +infinity, so this axis places no limit on t.
            t1 = direction.x == 0 ? double.NegativeInfinity : (BoxMin.x - origin.x) / direction.x;
            t2 = direction.x == 0 ? double.PositiveInfinity : (BoxMax.x - origin.x) / direction.x;

            // Swap so t1 is where the ray enters this slab and t2 where it leaves. A negative
            // direction component produces them in reverse order.
            if (t1 > t2)
            {
                double temp = t1;
                t1 = t2;
                t2 = temp;
            }

            // The x axis sets the interval directly, and the y and z axes below narrow it with Max
            // and Min.
            tmin = t1;
            tmax = t2;

            // if the box lies behind the ray then we cannot have a collision
            if (tmax < 0)
            {
                return new IntersectResult(false, -1.0);
            }


            // Now we do it again for the y axis

            // if the ray is parallel to this plane and outside it, we have no collision
            if (Math.Abs(direction.y) < 0.00001)
            {
                if ((origin.y < BoxMin.y || origin.y > BoxMax.y))
                {
                    return new IntersectResult(false, -1.0);
                }
            }
            t1 = direction.y == 0 ? double.NegativeInfinity : (BoxMin.y - origin.y) / direction.y;
            t2 = direction.y == 0 ? double.PositiveInfinity : (BoxMax.y - origin.y) / direction.y;

            if (t1 > t2)
            {
                double temp = t1;
                t1 = t2;
                t2 = temp;
            }

            // Keep the latest entry and the earliest exit over all axes checked so far. An empty
            // interval means the slabs never overlap along the ray.
            tmin = Math.Max(t1, tmin);
            tmax = Math.Min(t2, tmax);

            // at this time, if tmin is greater than tmax, we have no collisions
            if (tmin > tmax || tmax < 0)
            {
                return new IntersectResult(false, -1.0);
            }

            // then same thing for z
            if (Math.Abs(direction.z) < 0.00001)
            {
                if ((origin.z < BoxMin.z || origin.z > BoxMax.z))
                {
                    return new IntersectResult(false, -1.0);
                }
            }

            t1 = direction.z == 0 ? double.NegativeInfinity : (BoxMin.z - origin.z) / direction.z;
            t2 = direction.z == 0 ? double.PositiveInfinity : (BoxMax.z - origin.z) / direction.z;

            if (t1 > t2)
            {
                double temp = t1;
                t1 = t2;
                t2 = temp;
            }

            tmin = Math.Max(t1, tmin);
            tmax = Math.Min(t2, tmax);

            if (tmin > tmax || tmax < 0)
            {
                return new IntersectResult(false, -1.0);
            }

            // t counts multiples of direction, so a hit further than length along the ray is
            // rejected. If the origin is inside the box, tmin is negative and is returned as is,
            // because only tmax has to be non-negative.
            if (tmin > this.length)
            {
                return new IntersectResult(false, -1.0);
            }

            // we return our one and only t, tmin
            return new IntersectResult(true, tmin);
        }

        /// <summary>
        /// Does the ray intersect the given Axis Aligned Bounding Box?
        /// </summary>
        /// <param name="bbox">Brivelin.CyMath.Geo3D.BBox3 object</param>
        /// <returns></returns>
        public IntersectResult IntersectsBoundingBox(BBox3 bbox)
        {
            return IntersectsBoundingBox(bbox.min, bbox.max);
        }


        /// <summary>
        /// Does the ray intersect the given plane?
        /// 
        /// </summary>
        /// <param name="plane">Plane object</param>
        public IntersectResult IntersectsPlane(Plane plane)
        {
            // a plane is either parallel to
            // a line - in which case it returns
            // NaN from a division by zero - or has
            // an intersection at some distance
            // away, so we have a test for that.
            double d = plane.Normal.DotProduct(this.direction);

            // if this is true then the line is parallel to the plane
            // and we return false
            if (Math.Abs(d) < double.Epsilon)
            {
                // double.Epsilon is the smallest positive double, so only a product of essentially
                // zero counts as parallel.
                return new IntersectResult(false, -1.0);
            }

            // else it is not parallel and we get our intersection
            // First derive the numerator
            // to determine the    intersection distance
            double a = plane.Normal.DotProduct(this.origin);
            a = a + plane.D;

            // asignament of result
            double l;
            // Solving Normal·(origin + l·direction) + D = 0 gives l = -(Normal·origin + D) / d.
            // With Normal (0,0,1), D = -5, the origin at zero and direction (0,0,1): a = -5, d =
            // 1, l = 5.
            l = (-a) / d;
            // OK, this is a line intersection... now is it intersecting the plane
            // at some point, or is it pointing to the wrong side of the space that
            // the plane describes, like this:
            //    _____________ ______.
            //   '             '     .  intersection
            //   '             '   .
            //   '             ' .  <--line
            //   '             '
            //   '             '    nope. intersection is on the wrong side of the line...
            //   '_____________'
            //
            // Or perhaps, as important, the intersection lies beyond
            // the length of the ray.
            if (l < 0 || l > this.length)
            {
                // Rejects a plane behind the origin or further away than length.
                return new IntersectResult(false, -1.0);
            }

            // all is well that ends well - return true, it intersects with
            // the given plane.
            return new IntersectResult(true, l);
        }

        /// <summary>
        /// Does the ray intersect with the given plane?
        /// 
        /// Returns an object that tells you the point of intersection,
        /// and whether the plane contained the ray or not
        /// </summary>
        /// <param name="plane"></param>
        /// <returns></returns>
        public IntersectionResult Intersection(Plane plane)
        {
            return plane.Intersection(this);
        }




        /// <summary>
        /// Intersection Test between line and ray.
        /// The ray is treated infinite at the origin DirectionVector side.
        /// That means ray reach is not influenced by Direction vector length.
        /// </summary>
        /// <param name="p1">Point of line 1</param>
        /// <param name="p2">Point of line 2</param>
        /// <param name="endless">if true, the intersection will always be found
        /// for line as if it was endless on both sides, no matter how far from 
        /// the line the intersection landed</param>
        /// <param name="pLine">Nearest point on line to intersection point.
        /// If no intersection, nearest point to ray on line.</param>
        /// <param name="pRay">Nearest point on ray to intersection point.
        /// If no intersection, nearest point to line on ray.</param>
        /// <returns>Distance between the two lines, or -1 for no result.</returns>
        public double IntersectsLine(Vector3 p1,
                                    Vector3 p2,
                                    bool endless,
                                    Vector3 pLine,
                                    Vector3 pRay)
        {
            double LOWLIMIT = 0.000002;

            Vector3 pI1 = this.origin;
            Vector3 pI2 = this.origin + this.direction;

            Vector3 V1 = p1 - pI1;
            Vector3 V2 = pI2 - pI1;

            // The check is per component, so the direction counts as too short only when every
            // component is under LOWLIMIT.
            if (Math.Abs(V2.x) < LOWLIMIT && Math.Abs(V2.y) < LOWLIMIT && Math.Abs(V2.z) < LOWLIMIT)
                return -1; // ray-direction too short

            Vector3 V3 = p2 - p1;

            if (Math.Abs(V3.x) < LOWLIMIT && Math.Abs(V3.y) < LOWLIMIT && Math.Abs(V3.z) < LOWLIMIT)
                return -1; // line too short

            // The lines are origin + s·V2 and p1 + t·V3, and V1 runs from the origin to p1. Making
            // the gap between the two points perpendicular to both V2 and V3 gives two equations
            // in s and t, built from these five dot products.
            double dot1 = V1.x * V2.x + V1.y * V2.y + V1.z * V2.z;
            double dot2 = V2.x * V3.x + V2.y * V3.y + V2.z * V3.z;
            double dot3 = V1.x * V3.x + V1.y * V3.y + V1.z * V3.z;
            double dot4 = V2.x * V2.x + V2.y * V2.y + V2.z * V2.z;
            double dot5 = V3.x * V3.x + V3.y * V3.y + V3.z * V3.z;

            // This is |V2|²|V3|² - (V2·V3)², the squared length of V2 × V3, which reaches zero as
            // the lines become parallel.
            double dot24m13 = dot5 * dot4 - dot2 * dot2;
            if (Math.Abs(dot24m13) < LOWLIMIT) return -1; //lines are parallel

            double dot1m23 = dot1 * dot2 - dot3 * dot4;

            // With the origin at zero, direction (1,0,0), p1 (0,1,1) and p2 (0,2,1), tLine = -1
            // and tRay = 0. The nearest points are then (0,0,1) and (0,0,0), one unit apart.
            double tLine = dot1m23 / dot24m13;
            double tRay = (dot1 + dot2 * tLine) / dot4;

            Vector3 poiLine = p1 + V3 * tLine;
            Vector3 poiRay = pI1 + V2 * tRay;

            // A rejected point returns -1 before pLine and pRay are written, so the caller's
            // vectors keep their previous values.
            if (!endless && !Vector3.OnLineSegment(poiLine, p1, p2, 0.1))
                return -1;

            // set points
            pLine.CopyValuesFrom(poiLine);
            pRay.CopyValuesFrom(poiRay);


            // Zero when the lines actually meet. pLine and pRay are already filled at this point.
            return poiLine.GetDistanceTo(poiRay);
        }


        public static Vector3 operator *(Ray ray, double t)
        {
            // The point at parameter t: origin (1,0,0), direction (0,0,1) and t = 2 give (1,0,2).
            return ray.origin + (ray.direction * t);
        }


        /// <summary>
        /// Applies a transformation Matrix to a ray
        /// and returns the transformed copy, with its
        /// length measured in the transformed space.
        /// </summary>
        /// <param name="ray">Ray</param>
        /// <param name="mat">Matrix4</param>
        /// <returns></returns>
        public static Ray operator *(Ray ray, Matrix4 mat)
        {
            // The copy owns its own origin and direction objects, so transforming them below
            // leaves the source ray unchanged.
            Ray newRay = new Ray(ray);

            newRay.origin.Transform(mat);
            newRay.direction.TransformDirection(mat);
            // Normalizing after TransformDirection keeps the direction in the same units as the
            // distance-based length set below.
            newRay.direction.Normalize();

            // now we do the same for the length of the ray
            Vector3 tmpVec = ray.origin + (ray.direction * ray.length);
            // The end point is built from the untransformed ray, because newRay.origin has already
            // been transformed above. Transforming that point and measuring from the new origin
            // carries any scaling into the length. For a unit direction and a uniform scale by 2,
            // a length of 5 becomes 10.
            tmpVec.Transform(mat);
            // ray's direction may not be normalized, so we get
            // the distance to the transformed tmpVec
            newRay.length = newRay.origin.GetDistanceTo(tmpVec);

            return newRay;
        }
    }
}
