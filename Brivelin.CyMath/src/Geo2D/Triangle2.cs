using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;

using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Describes a polygon with three vertices.
    /// </summary>
    [Serializable]
    public class Triangle2 : IGeo2D
    {
        /// <summary>
        /// First vertex.
        /// </summary>
        public Vector2 p1;
        /// <summary>
        /// Second vertex.
        /// </summary>
        public Vector2 p2;
        /// <summary>
        /// Third vertex.
        /// </summary>
        public Vector2 p3;

        private Object tag;

        #region Constructors

        /// <summary>
        /// Initializes a new empty 'Triangle2' object.
        /// </summary>
        public Triangle2()
        {
            this.p1 = new Vector2();
            this.p2 = new Vector2();
            this.p3 = new Vector2();
        }

        /// <summary>
        /// Initializes a new 'Triangle2' object.
        /// </summary>
        public Triangle2(Vector2 p1, Vector2 p2, Vector2 p3)
        {
            // Each vertex is cloned below, so the triangle never shares point objects with the
            // caller.
            if (p1 == null)
            {
                throw new BaseArgumentNullException("p1", "trying to initialize a 'Triangle2' object");
            }
            if (p2 == null)
            {
                throw new BaseArgumentNullException("p2", "trying to initialize a 'Triangle2' object");
            }
            if (p3 == null)
            {
                throw new BaseArgumentNullException("p3", "trying to initialize a 'Triangle2' object");
            }

            this.p1 = p1.Clone() as Vector2;
            this.p2 = p2.Clone() as Vector2;
            this.p3 = p3.Clone() as Vector2;
        }

        /// <summary>
        /// Initializes a new 'Triangle2' object.
        /// </summary>
        /// <param name="poly">Closed Poly2 with three points.</param>
        public Triangle2(Poly2 poly)
        {
            if (poly == null)
            {
                throw new BaseArgumentNullException("poly");
            }
            if (!poly.Closed || poly.PointCount != 3)
            {
                throw new BaseInvalidOperationException("Expecting a closed three-point-polygon to initialize a triangle.");
            }

            // Only the first three points are used, and the count check above guarantees there are
            // exactly three.
            this.p1 = poly.Points[0].Clone() as Vector2;
            this.p2 = poly.Points[1].Clone() as Vector2;
            this.p3 = poly.Points[2].Clone() as Vector2;
        }

        /// <summary>
        /// Initializes a new 'Triangle2' object.
        /// </summary>
        public Triangle2(Triangle2 triangle2)
        {
            if (triangle2 == null)
            {
                throw new BaseArgumentNullException("triangle2", "trying to initialize a 'Triangle2' object");
            }
            this.p1 = triangle2.p1.Clone() as Vector2;
            this.p2 = triangle2.p2.Clone() as Vector2;
            this.p3 = triangle2.p3.Clone() as Vector2;
            // The tag is shared by reference, not cloned.
            this.tag = triangle2.tag;
        }

        /// <summary>
        /// Initializes a new 'Triangle2' object.
        /// </summary>
        protected Triangle2(SerializationInfo info, StreamingContext context)
        {
            // The tag is not serialized, so it is null after deserialization.
            this.p1 = (Vector2)info.GetValue("P1", typeof(Vector2));
            this.p2 = (Vector2)info.GetValue("P2", typeof(Vector2));
            this.p3 = (Vector2)info.GetValue("P3", typeof(Vector2));
        }

        #endregion

        #region IGeo2D Members

        /// <summary>
        /// Transforms this geometry by a matrix.
        /// </summary>
        public void Transform(Matrix4 matrix)
        {
            this.p1.Transform(matrix);
            this.p2.Transform(matrix);
            this.p3.Transform(matrix);
        }

        /// <summary>
        /// Returns the bounding box of this geometry.
        /// </summary>
        public BBox2 GetBBox()
        {
            // The bounding box is the minimum and maximum of the three vertex coordinates on each
            // axis.
            return new BBox2(Util.Min(Util.Min(p1.x, p2.x), p3.x), // min x
                            Util.Min(Util.Min(p1.y, p2.y), p3.y), // min y
                            Util.Max(Util.Max(p1.x, p2.x), p3.x), // max x
                            Util.Max(Util.Max(p1.y, p2.y), p3.y)); // max y
        }

        /// <summary>
        /// Translates this geometry.
        /// </summary>
        public void Translate(double dx, double dy)
        {
            this.p1.Translate(dx, dy);
            this.p2.Translate(dx, dy);
            this.p3.Translate(dx, dy);
        }

        /// <summary>
        /// Translates this geometry.
        /// </summary>
        public void Translate(Vector2 translation)
        {
            this.Translate(translation.x, translation.y);
        }

        /// <summary>
        /// Rotates this geometry around the z-axis defined by 'center'. 
        /// Positive angles are counter clockwise when looking 
        /// upon the plane z=1 in a right hand coordinate system.
        /// </summary>
        /// <param name="angle">Rotation angle in radians.</param>
        public void Rotate(double angle)
        {
            this.Rotate(Vector2.zeroVector, angle);
        }

        /// <summary>
        /// Rotates this geometry around the z-axis defined by 'center'. 
        /// Positive angles are counter clockwise when looking 
        /// upon the plane z=1 in a right hand coordinate system.
        /// </summary>
        /// <param name="center">Center of rotation. Only the x- and y-coordinates are used.</param>
        /// <param name="angle">Rotation angle in radians.</param>
        public void Rotate(Vector2 center, double angle)
        {
            double sin = Util.Sin(angle);
            double cos = Util.Cos(angle);

            this.p1.Rotate(center, sin, cos);
            this.p2.Rotate(center, sin, cos);
            this.p3.Rotate(center, sin, cos);
        }

        /// <summary>
        /// Scales this geometry.
        /// </summary>
        public void Scale(Vector2 v)
        {
            this.Scale(v.x, v.y);
        }

        /// <summary>
        /// Scales this geometry.
        /// </summary>
        public void Scale(double sx, double sy)
        {
            this.p1.Scale(sx, sy);
            this.p2.Scale(sx, sy);
            this.p3.Scale(sx, sy);
        }

        /// <summary>
        /// Copies the values of this geometry to another.
        /// </summary>
        /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">
        /// destination == null.
        /// destination is not of type Triangle2.
        /// </exception>
        public void CopyValuesTo(IGeo2D destination)
        {
            // A self copy returns early. A destination that is not a Triangle2 throws an
            // argument-null exception, not an exception about the wrong type.
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            Triangle2 other = destination as Triangle2;
            if (other == null)
            {
                throw new BaseArgumentNullException("destination", "Parameter has not the type 'Triangle2'.");
            }
            // Values go into the destination's existing vertex objects, so outside references to
            // those vertices stay valid.
            this.p1.CopyValuesTo(other.p1);
            this.p2.CopyValuesTo(other.p2);
            this.p3.CopyValuesTo(other.p3);
            other.tag = this.tag;
        }

        /// <summary>
        /// Copies the values of another geometry to this.
        /// </summary>
        /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">
        /// source == null.
        /// </exception>
        public void CopyValuesFrom(IGeo2D source)
        {
            if (object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }
            if (object.ReferenceEquals(source, this))
            {
                return;
            }

            source.CopyValuesTo(this);
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this object.</returns>
        public object Clone()
        {
            return new Triangle2(this);
        }

        /// <summary>
        /// <see cref="ISerializable" />
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("P1", this.p1);
            info.AddValue("P2", this.p2);
            info.AddValue("P3", this.p3);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the area of this triangle.
        /// </summary>
        public double Area
        {
            get
            {
                // The area is the absolute value of SignedArea, so it is never negative.
                return Util.Abs(SignedArea);
            }
        }

        /// <summary>
        /// Gets the area of this triangle with a sign that depends on the winding rule 
        /// (>0 == counterclockwise, less <0 == less clockwise).
        /// </summary>
        public double SignedArea
        {
            // The angle difference keeps its sign, so the sine carries the clockwise or
            // counterclockwise ordering of the vertices.
            get
            {
                // Edgevectors
                Vector2 v13 = p3 - p1;
                Vector2 v12 = p2 - p1;

                // Angle between the vectors
                double angle = v13.Angle - v12.Angle;

                // A = 1/2 * |v13| * |v12| * sin(angle)
                return (0.5d * v13.Length * v12.Length * Util.Sin(angle));
            }
        }

        /// <summary>
        /// Gets the winding rule of this polygon.
        /// </summary>
        public Util.WindingRule Winding
        {
            get
            {
                double area = SignedArea;
                // A degenerate triangle, with all points on one line, has no winding and returns
                // None.
                if (Util.NearZero(area))
                {
                    return Util.WindingRule.None;
                }
                else if (area > 0d)
                {
                    return Util.WindingRule.CounterClockwise;
                }
                else
                {
                    return Util.WindingRule.Clockwise;
                }
            }
        }

        /// <summary>
        /// Checks the if the triangle is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                try
                {
                    // Only coincident vertices are rejected; three distinct points on one line
                    // still count as valid.
                    if (p1.NearEqual(p2) ||
                        p2.NearEqual(p3) ||
                        p3.NearEqual(p1))
                    {
                        return false;
                    }
                }
                catch (SystemException ex)
                {
                    Logging.Log(this, "IsValid", ex.Message, LoggingType.Error);
                    return false;
                }
                return true;
            }
        }

        #region Accessors

        /// <see cref="ITag" />
        public object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }

        #endregion

        #endregion

        #region TRIANGLE OPERATIONS

        /// <summary>
        /// Checks if a point is within this polygon.
        /// </summary>
        public bool Contains(Vector2 p)
        {
            // A point is inside when, for each edge, it lies on the same side as the vertex
            // opposite that edge.
            return (Vector2.OnSameSide(p, p1, p2, p3) &&
                Vector2.OnSameSide(p, p2, p1, p3) &&
                Vector2.OnSameSide(p, p3, p1, p2));
        }

        /// <summary>
        /// Checks if this triangle contains a point.
        /// </summary>
        public bool Contains(Vector2 p, bool PointsOnEdgesAreInside)
        {
            // Edge points are checked first, so the flag alone decides their result, whatever the
            // same-side test would return.
            bool a = p.OnLineSegment(p1, p2);
            bool b = p.OnLineSegment(p2, p3);
            bool c = p.OnLineSegment(p3, p1);

            if (a || b || c)
            {
                if (PointsOnEdgesAreInside)
                {
                    return true;
                }
                return false;
            }

            return this.Contains(p);
        }

        /// <summary>
        /// Creates a polygon representing this triangle.
        /// The polygon is closed and has three points.
        /// </summary>
        public Poly2 CreatePolygon()
        {
            Poly2 poly = new Poly2();
            poly.Points.Add(this.p1.Clone() as Vector2);
            poly.Points.Add(this.p2.Clone() as Vector2);
            poly.Points.Add(this.p3.Clone() as Vector2);
            poly.Closed = true;
            poly.Tag = this.Tag;
            return poly;
        }

        #endregion

        #region Boolean Operations

        /// <summary>
        /// Counts how many of this triangle's vertices near-equal any vertex of t, giving 0 to 3.
        /// The count can exceed the true number when t has duplicate points.
        /// </summary>
        internal int CountSharedVertices(Triangle2 t)
        {
            int i = 0;
            if (this.p1.NearEqual(t.p1) || this.p1.NearEqual(t.p2) || this.p1.NearEqual(t.p3))
            {
                ++i;
            }
            if (this.p2.NearEqual(t.p1) || this.p2.NearEqual(t.p2) || this.p2.NearEqual(t.p3))
            {
                ++i;
            }
            if (this.p3.NearEqual(t.p1) || this.p3.NearEqual(t.p2) || this.p3.NearEqual(t.p3))
            {
                ++i;
            }
            return i;
        }

        /// <summary>
        /// Joins two right triangles that share their hypotenuse into a rectangle. Returns null
        /// when the triangles have no unshared vertex or the angles at their free vertices are not
        /// right angles.
        /// </summary>
        internal Rect2 MergeToRectangle(Triangle2 t)
        {
            int i = 0;
            int j = 0;

            // i becomes the index of this triangle's vertex that is not shared with t, and j below
            // does the same for t. With two shared vertices each triangle has exactly one free
            // vertex.
            if (!this.p1.NearEqual(t.p1) && !this.p1.NearEqual(t.p2) && !this.p1.NearEqual(t.p3))
            {
                i = 1;
            }
            else if (!this.p2.NearEqual(t.p1) && !this.p2.NearEqual(t.p2) && !this.p2.NearEqual(t.p3))
            {
                i = 2;
            }
            else if (!this.p3.NearEqual(t.p1) && !this.p3.NearEqual(t.p2) && !this.p3.NearEqual(t.p3))
            {
                i = 3;
            }

            if (!t.p1.NearEqual(this.p1) && !t.p1.NearEqual(this.p2) && !t.p1.NearEqual(this.p3))
            {
                j = 1;
            }
            else if (!t.p2.NearEqual(this.p1) && !t.p2.NearEqual(this.p2) && !t.p2.NearEqual(this.p3))
            {
                j = 2;
            }
            else if (!t.p3.NearEqual(this.p1) && !t.p3.NearEqual(this.p2) && !t.p3.NearEqual(this.p3))
            {
                j = 3;
            }

            if (i == 0 || j == 0)
            {
                return null;
            }

            double angOut = Util.Abs(GetAngleAtVertex(i));
            double angIn = Util.Abs(t.GetAngleAtVertex(j));

            // The free vertices must both be right angles, which makes the shared edge the
            // hypotenuse of both triangles.
            if (Util.NearEqual(angOut, System.Math.PI / 2d) && Util.NearEqual(angIn, System.Math.PI / 2d))
            {
                switch (i)
                {
                    case 1:
                        // The free vertex becomes the corner between leftBottom and rightTop. Only
                        // this triangle's points are used, and the fourth corner is derived by
                        // Rect2.
                        return new Rect2(this.p2, this.p1, this.p3);
                    case 2:
                        return new Rect2(this.p1, this.p2, this.p3);
                    case 3:
                        return new Rect2(this.p1, this.p3, this.p2);
                    default:
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the angle at vertex 1, 2 or 3, measured between the two other vertices. Any
        /// other index returns 0.
        /// </summary>
        internal double GetAngleAtVertex(int i)
        {
            switch (i)
            {
                case 1:
                    return Vector2.AngleBetweenThreePoints(p1, p2, p3);
                case 2:
                    return Vector2.AngleBetweenThreePoints(p2, p1, p3);
                case 3:
                    return Vector2.AngleBetweenThreePoints(p3, p1, p2);
                default:
                    break;
            }
            return 0d;
        }

        #endregion
    }
}
