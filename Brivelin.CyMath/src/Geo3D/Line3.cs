using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Geo3D
{
    /// <summary>
    /// Represents a line in 3d-space.
    /// </summary>
    [Serializable]
    public class Line3 : IGeo3D, ITransformable, ICloneable, ISerializable
    {
        #region Fields
        /// <summary>
        /// First point on the line.
        /// </summary>
        public Vector3 p1;

        /// <summary>
        /// Second point on the line.
        /// </summary>
        public Vector3 p2;

        /// <summary>
        /// internal place holder
        /// </summary>
        private object tag;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new <see cref="Line3"/> object.
        /// </summary>
        public Line3()
        {
            this.p1 = new Vector3();
            this.p2 = new Vector3();
            tag = null;
        }

        /// <summary>
        /// Initializes a new <see cref="Line3"/> object.
        /// </summary>
        /// <param name="x1">
        /// The x-coordinate of the start point.
        /// </param>
        /// <param name="y1">
        /// The y-coordinate of the start point.
        /// </param>
        /// <param name="z1">
        /// The z-coordinate of the start point.
        /// </param>
        /// <param name="x2">
        /// The x-coordinate of the end point.
        /// </param>
        /// <param name="y2">
        /// The y-coordinate of the end point.
        /// </param>
        /// <param name="z2">
        /// The z-coordinate of the end point.
        /// </param>
        public Line3(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            this.p1 = new Vector3(x1, y1, z1);
            this.p2 = new Vector3(x2, y2, z2);
            tag = null;
        }

        /// <summary>
        /// Initializes a new <see cref="Line3"/> object.
        /// </summary>
        /// <param name="p1">
        /// The first point.
        /// </param>
        /// <param name="p2">
        /// The second point.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="p1"/> is a null reference.<br/>
        /// -or-<br/>
        /// <paramref name="p2"/> is a null reference.
        /// </exception>
        public Line3(Vector3 p1, Vector3 p2)
        {
            if (p1 == null)
            {
                throw new BaseArgumentNullException("p1", "trying to initialize a 'Line3' object");
            }

            if (p2 == null)
            {
                throw new BaseArgumentNullException("p2", "trying to initialize a 'Line3' object");
            }

            // The points are cloned so that later changes to the caller's vectors do not move this
            // line.
            this.p1 = (Vector3)p1.Clone();
            this.p2 = (Vector3)p2.Clone();
            tag = null;
        }

        /// <summary>
        /// Initializes a new <see cref="Line3"/> object.
        /// </summary>
        /// <param name="p1">
        /// The first point.
        /// </param>
        /// <param name="dir">
        /// A direction vector. It is not required to be a normalized vector.
        /// </param>
        /// <param name="length">
        /// A double that specifies the length.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="p1"/> is a null reference.<br/>
        /// -or-<br/>
        /// <paramref name="dir"/> is a null reference.
        /// </exception>
        public Line3(Vector3 p1, Vector3 dir, double length)
        {
            if (p1 == null)
            {
                throw new BaseArgumentNullException("p1", "trying to initialize a 'Line3' object");
            }

            if (dir == null)
            {
                throw new BaseArgumentNullException("dir", "trying to initialize a 'Line3' object");
            }

            this.p1 = (Vector3)p1.Clone();
            // dir is normalized, so the segment length equals length. For example, dir = (2,0,0)
            // and length = 3 give p2 = p1 + (3,0,0).
            p2 = p1 + (Vector3.Normalize(dir) * length);
            tag = null;            
        }

        /// <summary>
        /// Initializes a new <see cref="Line3"/> object using a 2D <see cref="Line2"/>.
        /// </summary>
        /// <param name="line">
        /// The <see cref="Line2"/> to initialize from.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="line"/> is a null reference.
        /// </exception>
        public Line3(Line2 line)
        {
            if (line == null)
            {
                throw new BaseArgumentNullException("line", "trying to initialize a 'Line3' object");
            }

            this.p1 = new Vector3(line.p1);
            this.p2 = new Vector3(line.p2);
            // The 2D line's tag is carried over as the tag of the new line.
            tag = line.Tag;
        }

        /// <summary>
        /// Initializes a new <see cref="Line3"/> object.
        /// </summary>
        /// <param name="sourceLine">
        /// The <see cref="Line3"/> to initialize from.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="sourceLine"/> is a null reference.
        /// </exception>
        public Line3(Line3 sourceLine)
        {
            if (sourceLine == null)
            {
                throw new BaseArgumentNullException("sourceLine", "trying to initialize a 'Line3' object");
            }

            p1 = (Vector3)sourceLine.p1.Clone();
            p2 = (Vector3)sourceLine.p2.Clone();
            // Only the points are copied. The tag object is shared with the source line.
            tag = sourceLine.tag;
        }

        protected Line3(SerializationInfo info, StreamingContext context)
        {
            // Only P1 and P2 are read back, so the tag is not part of the serialized data.
            this.p1 = (Vector3)info.GetValue("P1", typeof(Vector3));
            this.p2 = (Vector3)info.GetValue("P2", typeof(Vector3));
        }
        #endregion

        #region Methods for IGeo3D
        /// <summary>
        /// Transforms the instance of <see cref="Line3"/> by the provided <see cref="Matrix4"/> instance.
        /// </summary>
        /// <param name="matrix">
        /// The <see cref="Matrix4"/> to apply.
        /// </param>
        public void Transform(Matrix4 matrix)
        {
            p1.Transform(matrix);
            p2.Transform(matrix);
        }

        /// <summary>
        /// Gets the 3D-<see cref="BBox3"/> around the line.
        /// </summary>
        /// <returns>
        /// A <see cref="BBox3"/> enclosing the <see cref="Line3"/>.
        /// </returns>
        /// <remarks>
        /// Note that some lines do not always have minimum volume i.e. 
        /// <i><see cref="BBox3.Depth"/>, <see cref="BBox3.Height"/> or <see cref="BBox3.Width"/> may be 0</i>.
        /// </remarks>
        public BBox3 GetBBox()
        {
            // The box is built from per-axis minimums and maximums, so any axis the line does not
            // span has zero size.
            return new BBox3(
                    Util.Min(p1.x, p2.x),
                    Util.Min(p1.y, p2.y),
                    Util.Min(p1.z, p2.z),
                    Util.Max(p1.x, p2.x),
                    Util.Max(p1.y, p2.y),
                    Util.Max(p1.z, p2.z));
        }

        /// <summary>
        /// Moves a <see cref="Line3"/> instance by a vector.
        /// </summary>
        /// <param name="translation">
        /// The translation described as a <see cref="Vector3"/>.
        /// </param>
        public void Translate(Vector3 translation)
        {
            p1.Translate(translation);
            p2.Translate(translation);
        }

        /// <summary>
        /// Rotates the instance using the specified center vector and the angle.
        /// </summary>
        /// <param name="center">
        /// The vector around which to rotate.
        /// </param>
        /// <param name="axis">
        /// The axis around which to rotate.
        /// </param>
        /// <param name="angle">
        /// The angle measured in radians.
        /// </param>
        public void Rotate(Vector3 center, Vector3 axis, double angle)
        {
            // Sine and cosine are computed once and shared by both points.
            var s = Util.Sin(angle);
            var c = Util.Cos(angle);
            p1.Rotate(center, axis, s, c);
            p2.Rotate(center, axis, s, c);
        }

        /// <summary>
        /// Copies the value from the current instance to the provided destination.
        /// </summary>
        /// <param name="destination">
        /// The target point to which values are copied.
        /// </param>
        /// <remarks>
        /// A call to this method works equivalent to:
        /// <code>destination.CopyValuesFrom(line);</code>
        /// where <i>line</i> is the current instance.
        /// </remarks>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="destination"/> is a null reference.
        /// </exception>
        public void CopyValuesTo(IGeo3D destination)
        {
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // Copying onto itself does nothing.
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            // Only a Line3 destination is accepted, and any other type throws the same
            // null-argument exception.
            Line3 line = destination as Line3;
            if (line == null)
            {
                throw new BaseArgumentNullException("destination", "Parameter has not the type 'Line3'.");
            }

            p1.CopyValuesTo(line.p1);
            p2.CopyValuesTo(line.p2);
        }

        /// <summary>
        /// Copies the value from the source to the provided current instance.
        /// </summary>
        /// <param name="source">
        /// The source object from which values are copied.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="source"/> is a null reference.
        /// </exception>
        public void CopyValuesFrom(IGeo3D source)
        {
            if (object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }

            if (object.ReferenceEquals(source, this))
            {
                return;
            }

            // The work is delegated to the source, so the source's own CopyValuesTo decides which
            // types it accepts.
            source.CopyValuesTo(this);
        }
        #endregion

        #region Methods for IClonable
        /// <summary>
        /// Clones the actual instance and returns its copy.
        /// </summary>
        /// <returns>
        /// A copy of the current instance.
        /// </returns>
        public object Clone()
        {
            return new Line3(this);
        }
        #endregion

        #region Methods for ISerializable
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("P1", p1);
            info.AddValue("P2", p2);
        }
        #endregion

        #region old methods
        #region Properties

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// Gets the angle of the line.
        /// </summary>
        public double Angle
        {
            get
            {
                double d1 = p2.x - p1.x;
                double d2 = p2.y - p1.y;

                // Only the XY projection is used. A line that is vertical or has zero length in XY
                // returns 0, and other results lie in (-π, π].
                if (Util.Abs(d1) < 1e-05 && Util.Abs(d2) < 1e-05)
                {
                    return 0.0;
                }

                return Util.Atan2(d2, d1);
            }
        }

        /// <summary>
        /// Gets the angle of line from OCS.
        /// </summary>
        public double Inclination
        {
            get
            {
                double d1 = p2.x - p1.x;
                double d2 = p2.y - p1.y;

                double angle = 0;

                if (d1 <= 1e-05 && d2 > 0.0)
                    angle = Math.PI / 2;
                if (d1 <= 1e-05 && d2 < 0.0)
                    angle = -Math.PI / 2;
                if (Util.Abs(d1) > 1e-05)
                    angle = Util.Atan2(d2, d1);
                // A negative dy shifts the angle up by 2π. For example, d1 = −1 and d2 = −1 give
                // −3π/4 + 2π = 5π/4.
                if (d2 < 0d)
                    angle = (2 * Math.PI) + (angle);

                return angle;
            }
        }

        /// <summary>
        /// Gets the length.
        /// </summary>
        public double Length
        {
            get
            {
                return this.p1.GetDistanceTo(this.p2);
            }
        }

        /// <summary>
        /// Gets the slope.
        /// </summary>
        public double Slope
        {
            get
            {
                // A zero-length line reports slope 0.
                if (Length < 1e-05)
                {
                    return 0;
                }
                // When the line is vertical in XY, double.MaxValue stands in for an infinite
                // slope. Only x and y are used.
                if (Util.Abs(p2.x - p1.x) < 1e-05)
                {
                    return double.MaxValue;
                }
                return ((p2.y - p1.y) / (p2.x - p1.x));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Translates the current point by the specified amount.
        /// </summary>
        /// <param name="dx">
        /// A double.
        /// </param>
        /// <param name="dy">
        /// A double.
        /// </param>
        /// <param name="dz">
        /// A double.
        /// </param>
        public void Translate(double dx, double dy, double dz)
        {
            this.p1.Translate(dx, dy, dz);
            this.p2.Translate(dx, dy, dz);
        }

        /// <summary>
        /// Swaps the point p1 and p2.
        /// </summary>
        public void SwapPoints()
        {
            // A temporary copy is needed because CopyValuesFrom overwrites p1 in place. Values are
            // swapped while the vector objects stay in place, so anyone holding p1 or p2 sees the
            // new values.
            Vector3 temp = new Vector3(p1);
            p1.CopyValuesFrom(p2);
            p2.CopyValuesFrom(temp);
        }

        /// <summary>
        /// Gets the distance to at <see cref="T:Vector3"/>.
        /// </summary>
        /// <param name="p">
        /// The <see cref="T:Vector3"/>.
        /// </param>
        /// <returns>
        /// The distance to.
        /// </returns>
        public double GetDistanceTo(Vector3 p)
        {
            // Each of these cases returns 0 before a plane is built, because three points with a
            // repeated one cannot span a plane.
            if (p1.NearEqual(p2) || p1.NearEqual(p) || p2.NearEqual(p))
            {
                return 0.0;
            }

            // The plane through both end points and p is the plane in which the 2D distance
            // formula below is evaluated.
            Plane plane = new Plane(p1, p2, p);
            return GetDistanceTo(p, plane);
        }

        /// <summary>
        /// Gets the distance to a line at an specific <see cref="T:Vector3"/>.
        /// </summary>
        /// <param name="p">
        /// The <see cref="T:Vector3"/>.
        /// </param>
        /// <param name="plane">
        /// The <see cref="Plane"/>.
        /// </param>
        /// <returns>
        /// The distance to.
        /// </returns>
        public double GetDistanceTo(Vector3 p, Plane plane)
        {
            if (p1.NearEqual(p2) || p1.NearEqual(p) || p2.NearEqual(p) || plane == null)
            {
                return 0.0;
            }

            // The point and a copy of the line are moved into the plane's local frame. There z
            // drops out and only x and y are used, and this line itself stays unchanged.
            Vector3 projected = plane.Project(p);
            Matrix4 ucs = plane.CreateInverseMatrix();
            Line3 ln = new Line3(this);
            ln.Transform(ucs);
            Vector3 v = projected.Transformed(ucs);

            double x21 = ln.p2.x - ln.p1.x;
            double y21 = ln.p2.y - ln.p1.y;
            double x0y0 = v.x - ln.p1.x;
            double y0y1 = v.y - ln.p1.y;

            // When the line has no extent in the local frame, the plain distance from p1 is
            // returned instead, which avoids dividing by zero.
            if (Util.Abs(x21) < 1e-05 && Util.Abs(y21) < 1e-05)
            {
                return Util.Sqrt((x0y0 * x0y0) + (y0y1 * y0y1));
            }

            // This is a signed 2D cross-product distance whose sign tells which side of the line
            // the point is on. For example, a line from (0,0) to (2,0) and v = (1,3) give (2·3 −
            // 0·1) / 2 = 3.
            return ((x21 * y0y1) - (y21 * x0y0)) / (Util.Sqrt((x21 * x21) + (y21 * y21)));
        }

        /// <summary>
        /// Gets the <i>Lambda</i> value of the perpendicular foot of <paramref name="point"/>
        /// on the line, measured from the first point along the normalized line direction.
        /// </summary>
        /// <param name="point">
        /// The point to search for.
        /// </param>
        /// <returns>
        /// The distance from the first point to the perpendicular foot along the line,
        /// or 1e+30 if the line has zero length.
        /// </returns>
        public double GetLambdaPerpendicular(Vector3 point)
        {
            // Because the direction is normalized, lambda is a distance in drawing units, not a
            // fraction of the length. For example, p1 = (0,0,0), p2 = (4,0,0) and point = (3,2,0)
            // give 3.
            Vector3 lineDir = Vector3.Normalize(this.p2 - this.p1);

            double dot = Vector3.DotProduct(lineDir, lineDir);

            // The value 1e+30 is the sentinel returned for a zero-length line.
            if (dot < 1e-10)
            {
                // line has zero length
                return 1e+30;
            }

            double lambda = Vector3.DotProduct(lineDir, point - this.p1);

            return lambda;
        }
        
        /// <summary>
        /// Gets the direction vector of the <see cref="Line3"/>.<br/>
        /// The vector p2-p1 is defined as the direction of the line, it has the length of
        /// the line itself.
        /// </summary>
        /// <returns>
        /// The <see cref="Vector3"/> direction vector of the current line instance.
        /// </returns>
        public Vector3 GetDirection()
        {
            return this.GetDirection(false);
        }

        /// <summary>
        /// Gets the normalized direction vector of the <see cref="Line3"/>.<br/>
        /// The vector p2-p1 is defined as the direction of the line, it has the length of
        /// the line itself.<br/>
        /// In some situations it may be desired to have a direction vector that has a fixed
        /// length, in this situation set the parameter <paramref name="normalized"/> to true.
        /// </summary>
        /// <param name="normalized">
        /// If set to true, the returned result is a normalized version of the vector p2-p1.<br/>
        /// If if set to false, the returned result will be a vector with the length of the line.
        /// </param>
        /// <returns>
        /// The <see cref="Vector3"/> direction vector of the current line instance.
        /// </returns>
        public Vector3 GetDirection(bool normalized)
        {
            Vector3 dir = this.p2 - this.p1;

            if (normalized)
            {
                dir.Normalize();
            }

            return dir;
        }

        /// <summary>
        /// Creates a parallel copy of the <see cref="Line3"/>.
        /// </summary>
        /// <param name="distance">
        /// The distance between the parallel lines.<br/>
        /// Note that this value should not be 0.
        /// </param>
        /// <param name="plane">
        /// The plane in which the parallel lines will be created.<br/>
        /// </param>
        /// <returns>
        /// The parallel <see cref="Line3"/>.
        /// </returns>
        public Line3 CreateParallel(double distance, Plane plane)
        {
            Line3 result;
            if (plane != null)
            {
                // The offset is computed in the plane's local XY and then mapped back with the
                // inverse matrix, so the parallel lies in that plane.
                Matrix4 matrix = plane.CreateInverseMatrix();
                Line3 local = new Line3(this);
                local.Transform(matrix);
                result = local.CreateParallel(distance);
                result.Transform(matrix.Inverse());
            }
            else
            {
                result = this.CreateParallel(distance);
            }
            return result;
        }

        /// <summary>
        /// Creates a parallel instance of the line.
        /// </summary>
        /// <param name="distance">
        /// The distance.
        /// </param>
        /// <returns>
        /// The parallel instance.
        /// </returns>
        public Line3 CreateParallel(double distance)
        {
            Line3 result = new Line3(this.p1, this.p2);
            this.CreateParallel(distance, result);
            return result;
        }

        /// <summary>
        /// Creates a parallel using the specified distance and copies it into a result.
        /// </summary>
        /// <param name="distance">
        /// A double.
        /// </param>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="result"/> is a null reference.
        /// </exception>
        public void CreateParallel(double distance, Line3 result)
        {
            if (result == null)
            {
                throw new BaseArgumentNullException("result");
            }

            double x21 = this.p2.x - this.p1.x;
            double y21 = this.p2.y - this.p1.y;
            double leng = Util.Sqrt((x21 * x21) + (y21 * y21));

            // A line with no XY extent has no defined perpendicular, so the result becomes a plain
            // copy and a warning is logged.
            if (leng < 1e-05)
            {
                Logging.Log(this, "CreateParallel", "'Line3' object has zero length.", LoggingType.Warning);
                result.CopyValuesFrom(this);
                return;
            }

            // These two values are the unit perpendicular in XY. Only x and y of the result are
            // written, so the result's z values are left as they were.
            double normx21 = y21 / leng;
            double normy21 = x21 / leng;

            // A positive distance moves the line to the right of its direction. For example,
            // (0,0)–(10,0) with distance 2 gives mdx = 0 and mdy = −2, so the line moves to y =
            // −2.
            double mdx = distance * normx21;
            double mdy = distance * -normy21;

            result.p1.x = this.p1.x + mdx;
            result.p1.y = this.p1.y + mdy;
            result.p2.x = this.p2.x + mdx;
            result.p2.y = this.p2.y + mdy;
        }

        /// <summary>
        /// Creates an expanded parallel instance of the line.
        /// </summary>
        /// <param name="distance">
        /// The distance.
        /// </param>
        /// <param name="plane">
        /// The plane.
        /// </param>
        /// <returns>
        /// The parallel instance.
        /// </returns>
        public Line3 CreateParallelEx(double distance, Plane plane)
        {
            Line3 result = new Line3();
            CreateParallelEx(distance, plane, result);

            return result;
        }

        /// <summary>
        /// Creates an expanded a parallel instance of the line requires a distance and a plane and
        /// a result line. The resulting line is saved in result and expanded.
        /// </summary>
        /// <param name="distance">
        /// A double.
        /// </param>
        /// <param name="plane">
        /// The plane.
        /// </param>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="result"/> is a null reference.
        /// </exception>
        public void CreateParallelEx(double distance, Plane plane, Line3 result)
        {
            if (result == null)
            {
                throw new BaseArgumentNullException("result");
            }

            // The result starts as a copy of this line so that only the translation below has to
            // be applied.
            result.CopyValuesFrom(this);

            // The offset direction is the plane normal crossed with the unit direction, and the
            // line is moved by the negative distance along it.
            Vector3 tang = plane.Normal.CrossProduct(this.GetDirection(true));
            result.Translate(tang * -distance);
        }

        /// <summary>
        /// Creates a <see cref="Vector3"/> collinear to the vector from the first point of the 
        /// current line instance and at the specified distance from the first point.
        /// </summary>
        /// <param name="distFromP1">
        /// The distance from the first point of the current line instance.
        /// </param>
        /// <returns>
        /// A <see cref="Vector3"/>.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// <see cref="Length"/> is smaller than 1e-05.
        /// </exception>
        public Vector3 CreateCollinearPoint(double distFromP1)
        {
            double leng = this.Length;
            if (leng < 1e-05)
            {
                throw new System.InvalidOperationException("'Line3' object has zero length.");
            }

            // Distances within 1e-05 return a copy of p1 without dividing.
            if (Util.Abs(distFromP1) > 1e-05)
            {
                double cpx = distFromP1 * (p2.x - p1.x) / leng;
                double cpy = distFromP1 * (p2.y - p1.y) / leng;
                double cpz = distFromP1 * (p2.z - p1.z) / leng;

                return new Vector3(p1.x + cpx, p1.y + cpy, p1.z + cpz);
            }

            return new Vector3(p1);
        }

        /// <summary>
        /// Creates a <see cref="Vector3"/> collinear to the vector from the first point of the 
        /// current line instance and at the specified u distance.
        /// </summary>
        /// <param name="u">
        /// A double that is the relative distance from start to end point.<br/>
        /// Default range should be between 0 and 1.
        /// </param>
        /// <returns>
        /// A <see cref="Vector3"/>.
        /// <exception cref="System.InvalidOperationException">
        /// <see cref="Length"/> is smaller than 1e-05.
        /// </exception></returns>
        public Vector3 CreateCollinearPointEx(double u)
        {
            double leng = this.Length;
            if (leng < 1e-05)
            {
                throw new System.InvalidOperationException("'Line3' object has zero length.");
            }

            // u scales the full length. For example, u = 0.5 on a line of length 10 gives the
            // point 5 units from p1.
            double distFromP1 = u * leng;
            return this.CreateCollinearPoint(distFromP1);
        }

        /// <summary>
        /// Extends the line at one or both sides.<br/>
        /// Note that the parameters <paramref name="atStart"/> and <paramref name="atEnd"/> are
        /// absolute values!<br/>
        /// Example: Line.Extend(0.5, -0.5) moves the start point for 0.5 unit and
        /// the endpoint of the line for 0.5 unit in the direction of the start point.
        /// </summary>
        /// <param name="atStart">
        /// An absolute distance.
        /// </param>
        /// <param name="atEnd">
        /// An absolute distance.
        /// </param>
        public void Extend(double atStart, double atEnd)
        {
            if (!Util.NearZero(atStart))
            {
                // A negative distance from p1 places the new start atStart units before p1, so
                // positive values lengthen the line. A zero-length line throws here.
                Vector3 startpoint = CreateCollinearPoint(-atStart);
                p1.CopyValuesFrom(startpoint);
            }
            if (!Util.NearZero(atEnd))
            {
                // Swapping makes p2 the first point, so the same call extends the end, and the
                // second swap restores the original order. For example, (0,0,0)–(10,0,0) with
                // Extend(1, 2) becomes (-1,0,0)–(12,0,0).
                this.SwapPoints();
                Vector3 endpoint = CreateCollinearPoint(-atEnd);
                p1.CopyValuesFrom(endpoint);
                this.SwapPoints();
            }
        }

        /// <summary>
        /// Gets the point on the line through <paramref name="lineP1"/> and <paramref name="lineP2"/>
        /// which is perpendicular to the <paramref name="point"/>.
        /// </summary>
        /// <param name="lineP1">
        /// Line start point.
        /// </param>
        /// <param name="lineP2">
        /// Line end point.
        /// </param>
        /// <param name="point">
        /// The position of which to search the normal.
        /// </param>
        /// <returns>
        /// The perpendicular point.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// Line has zero length.
        /// </exception>
        public static Vector3 PerpendicularPoint(Vector3 lineP1, Vector3 lineP2, Vector3 point)
        {
            double lineDx = (lineP2.x - lineP1.x);
            double lineDy = (lineP2.y - lineP1.y);
            double lineDz = (lineP2.z - lineP1.z);

            // The squared length is compared with the squared tolerance, so no square root is
            // needed.
            double perpLength = (lineDx * lineDx) + (lineDy * lineDy) + (lineDz * lineDz);

            if (perpLength < 1e-05 * 1e-05)
            {
                throw new System.InvalidOperationException("Line has zero length.");
            }
            
            // perpLength is reused here as the fraction t along p1→p2, and the result is not
            // clamped to the segment. For example, (1,0,0)–(3,0,0) with point (2,5,0) gives t = 2
            // / 4 = 0.5 and the point (2,0,0).
            perpLength = (((point.x - lineP1.x) * lineDx)
                        + ((point.y - lineP1.y) * lineDy)
                        + ((point.z - lineP1.z) * lineDz))
                            / perpLength;

            return new Vector3(
                        lineP1.x + (perpLength * lineDx),
                        lineP1.y + (perpLength * lineDy),
                        lineP1.z + (perpLength * lineDz));
        }

        /// <summary>
        /// Gets the point on this line which is perpendicular to the <paramref name="point"/>.
        /// </summary>
        /// <param name="point">
        /// The <see cref="Vector3"/> to search the perpendicular point for.
        /// </param>
        /// <returns>
        /// The <see cref="Vector3"/> which is perpendicular to the provided <paramref name="point"/>.
        /// </returns>
        public Vector3 PerpendicularPoint(Vector3 point)
        {
            return PerpendicularPoint(this.p1, this.p2, point);
        }

        /// <summary>
        /// Gets the angle.
        /// </summary>
        /// <param name="refPlane">
        /// The ref plane.
        /// </param>
        /// <returns>
        /// The angle to.
        /// </returns>
        public double GetAngleTo(Util.PlaneType refPlane)
        {
            double d1 = 0.0;
            double d2 = 0.0;

            // The result is the elevation of the line out of the chosen plane. For example, with
            // PlaneXY and a delta of (3,0,4), the angle is atan2(4, 3) ≈ 0.927.
            switch (refPlane)
            {
                case Util.PlaneType.PlaneXY: // x-y ebene
                    double xy21 = p2.x - p1.x;
                    double xy22 = p2.y - p1.y;
                    d1 = Util.Sqrt((xy21 * xy21) + (xy22 * xy22));
                    d2 = p2.z - p1.z;
                    break;
                case Util.PlaneType.PlaneXZ: // x-z ebene
                    double yz21 = p2.x - p1.x;
                    double yz22 = p2.z - p1.z;
                    d1 = Util.Sqrt((yz21 * yz21) + (yz22 * yz22));
                    d2 = p2.y - p1.y;
                    break;
                case Util.PlaneType.PlaneYZ: // yz ebene
                    double yz1 = p2.y - p1.y;
                    double yz2 = p2.z - p1.z;
                    d1 = Util.Sqrt((yz1 * yz1) + (yz2 * yz2));
                    d2 = p2.x - p1.x;
                    break;
                // PlaneSelf leaves both deltas at 0, so the check below returns 0.
                case Util.PlaneType.PlaneSelf: // geiche ebene
                    break;
            }

            if (Util.Abs(d1) < 1e-05 && Util.Abs(d2) < 1e-05)
            {
                return 0.0;
            }

            return Util.Atan2(d2, d1);
        }

        /// <summary>
        /// The project.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>
        /// </returns>
        public Vector3 Project(Vector3 point)
        {
            return this.Project(point, 0.00001);
        }

        /// <summary>
        /// The project.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <param name="tolerance">
        /// The tolerance.
        /// </param>
        /// <returns>
        /// </returns>
        /// <exception cref="BaseArgumentNullException">
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// </exception>
        public Vector3 Project(Vector3 point, double tolerance)
        {
            if (point == null)
            {
                throw new BaseArgumentNullException("point");
            }

            Vector3 result = this.p2 - this.p1;

            double squaredLength = result.LengthSquared;

            // The tolerance is squared to match LengthSquared.
            if (squaredLength < tolerance * tolerance)
            {
                throw new System.InvalidOperationException("Line has zero length.");
            }

            // After normalizing, the dot product below is a signed distance from p1. The variable
            // squaredLength is reused to hold it, and the projected point is not clamped to the
            // segment.
            result.Normalize();

            squaredLength = Vector3.DotProduct(result, point - this.p1);

            return this.p1 + (squaredLength * result);
        }

        /// <summary>
        /// Gets the intersection of this line and a <see cref="Plane"/>.
        /// </summary>
        /// <param name="plane">
        /// The intersecting <see cref="Plane"/> object.
        /// </param>
        /// <returns>
        /// An <see cref="IntersectionResult"/> struct.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// </exception>
        public IntersectionResult Intersection(Plane plane)
        {
            return plane.Intersection(this);
        }

        /// <summary>
        /// Gets the intersection of this line and another <paramref name="line"/>.
        /// </summary>
        /// <param name="line">
        /// The intersecting line.
        /// </param>
        /// <returns>
        /// An <see cref="IntersectionResult"/> struct.
        /// </returns>
        public IntersectionResult Intersection(Line3 line)
        {
            // The plane is spanned by this line and the other line's first point. If the other
            // line's second point lies off that plane, the lines are skew and an empty result is
            // returned.
            Plane plane = new Plane(this.p1, this.p2, line.p1);

            if (!Util.NearZero(Util.Abs(plane.GetDistance(line.p2))))
            {
                return new IntersectionResult();
            }

            // Both lines are moved into the plane's local frame and intersected there as 2D lines.
            // Only the intersection point is transformed back, while the lambdas are returned as
            // the 2D intersection computed them.
            Matrix4 ucs = plane.CreateInverseMatrix();

            Line3 transformedThis = (Line3)this.Clone();
            transformedThis.Transform(ucs);

            Line3 transformedLine = (Line3)line.Clone();
            transformedLine.Transform(ucs);

            Line2 thisLine = new Line2(transformedThis.p1.x, transformedThis.p1.y,
                                        transformedThis.p2.x, transformedThis.p2.y);
            Line2 inputLine = new Line2(transformedLine.p1.x, transformedLine.p1.y,
                                        transformedLine.p2.x, transformedLine.p2.y);

            IntersectionResult result = thisLine.Intersection(inputLine);

            if (result.IsIntersecting)
            {
                Vector3 point = new Vector3(result.Intersection2);
                point.Transform(ucs.Inverse());
                return new IntersectionResult(result.IsIntersecting,
                                                result.LambdaA, result.LambdaB, point);
            }

            return result;
        }

        /// <summary>
        /// The on line segment.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>
        /// </returns>
        public bool OnLineSegment(Vector3 point)
        {
            // The default tolerance of 1e-05 matches the threshold used throughout this class.
            return this.OnLineSegment(point, 0.00001);
        }

        /// <summary>
        /// The on line segment.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <param name="tolerance">
        /// The tolerance.
        /// </param>
        /// <returns>
        /// </returns>
        public bool OnLineSegment(Vector3 point, double tolerance)
        {
            double tol = Util.Abs(tolerance);
            // GetDistanceTo returns a signed value, so its absolute value is compared. The
            // parameter test then runs only for points that lie close to the infinite line.
            if (Util.Abs(this.GetDistanceTo(point)) < tol)
            {
                double u = this.SegmentParameter(point, tol);
                // This is an open interval widened by the tolerance on both ends, so points just
                // beyond either end still count as on the segment.
                return -tolerance < u && u < 1.0 + tolerance;
            }

            return false;
        }

        /// <summary>
        /// The segment parameter.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>
        /// </returns>
        public double SegmentParameter(Vector3 point)
        {
            return this.SegmentParameter(point, 0.00001);
        }

        /// <summary>
        /// The segment parameter.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <param name="tolerance">
        /// The tolerance.
        /// </param>
        /// <returns>
        /// </returns>
        public double SegmentParameter(Vector3 point, double tolerance)
        {
            // The deltas are p1 - p2, so the result is measured from p2: 0 at p2 and 1 at p1. This
            // is the reverse of the u used by the five-argument OnLineSegment overload.
            double dx = this.p1.x - this.p2.x;
            double dy = this.p1.y - this.p2.y;
            double dz = this.p1.z - this.p2.z;

            // The axis with the largest extent is used as the divisor, so a near-zero component is
            // never divided by. For example, p1 = (4,1,0), p2 = (0,0,0) and point = (1,0,0) use x
            // and give (1 - 0) / 4 = 0.25.
            int ndir = 1;
            double max = Util.Abs(dx);
            if (max < Util.Abs(dy))
            {
                ndir = 2;
                max = Util.Abs(dy);
            }

            if (max < Util.Abs(dz))
            {
                ndir = 3;
                max = Util.Abs(dz);
            }

            // When every extent is below the tolerance, the line is treated as a point and 0 is
            // returned.
            if (max < tolerance)
            {
                return 0.0;
            }

            if (ndir == 1)
            {
                return (point.x - this.p2.x) / dx;
            }

            if (ndir == 2)
            {
                return (point.y - this.p2.y) / dy;
            }

            if (ndir == 3)
            {
                return (point.z - this.p2.z) / dz;
            }

            return 0.0;
        }

        /// <summary>
        /// Checks whether the specified <paramref name="point"/> is located on this instance of <see cref="Line3"/>.
        /// </summary>
        /// <param name="point">
        /// The <see cref="Vector3"/> to search.
        /// </param>
        /// <param name="tolerance">
        /// The tolerance.
        /// </param>
        /// <param name="u">
        /// The u.
        /// </param>
        /// <returns>
        /// A bool value specifying if the point is on this line.
        /// </returns>
        public bool OnLineSegment(Vector3 point, double tolerance, out double u)
        {
            double distance;
            // The foot point and the distance are computed but discarded, and only u is returned
            // to the caller.
            Vector3 intersection = new Vector3();
            return OnLineSegment(point, intersection, tolerance, out distance, out u);
        }

        public bool OnLineSegment(Vector3 point, Vector3 intersection, double tolerance, out double distance, out double u)
        {
            distance = 0.0;

            double delta = Length;
            // u is the projection parameter dot(point - p1, p2 - p1) / |p2 - p1|², so it is 0 at
            // p1 and 1 at p2. For example, p1 = (0,0,0), p2 = (2,0,0) and point = (1,5,0) give u =
            // 2 / 4 = 0.5.
            u = (((point.x - p1.x) * (p2.x - p1.x)) + ((point.y - p1.y) * (p2.y - p1.y)) + ((point.z - p1.z) * (p2.z - p1.z))) / (delta * delta);

            // The tolerance is compared against u, which is a fraction of the line length, not a
            // distance. The point may lie any distance off the line and still pass this test.
            if (u < -tolerance || u > 1.0 + tolerance)
            {
                return false;
            }

            // The perpendicular foot is written into the caller's intersection vector, and
            // distance is set, only when u is within range. Otherwise both keep their earlier
            // values and distance stays 0.
            intersection.x = p1.x + u * (p2.x - p1.x);
            intersection.y = p1.y + u * (p2.y - p1.y);
            intersection.z = p1.z + u * (p2.z - p1.z);
            distance = Vector3.Subtract(intersection, point).Length;

            return true;
        }

        /// <summary>
        /// The near equal.
        /// </summary>
        /// <param name="line">
        /// The line.
        /// </param>
        /// <returns>
        /// </returns>
        public bool NearEqual(Line3 line)
        {
            return this.NearEqual(line, false);
        }

        /// <summary>
        /// The near equal.
        /// </summary>
        /// <param name="line">
        /// The line.
        /// </param>
        /// <param name="ignoreDirection">
        /// The ignore direction.
        /// </param>
        /// <returns>
        /// </returns>
        public bool NearEqual(Line3 line, bool ignoreDirection)
        {
            if (ignoreDirection)
            {
                // With ignoreDirection set, a line whose end points are reversed also counts as
                // equal.
                return (this.p1.NearEqual(line.p1, 1e-05) && this.p2.NearEqual(line.p2, 1e-05)) ||
                       (this.p1.NearEqual(line.p2, 1e-05) && this.p2.NearEqual(line.p1, 1e-05));
            }

            return this.p1.NearEqual(line.p1, 1e-05) && this.p2.NearEqual(line.p2, 1e-05);
        }

        /// <summary>
        /// Indicates whether the line is parallel to the specified line.
        /// </summary>
        public bool IsParallelTo(Line3 line)
        {
            // This is the z component of the 2D cross product, so only x and y are compared. The
            // value is not normalized, so the fixed 1e-08 threshold becomes stricter as the lines
            // get longer.
            double z = (line.p2.y - line.p1.y) * (this.p2.x - this.p1.x) -
                       (line.p2.x - line.p1.x) * (this.p2.y - this.p1.y);

            if (Util.Abs(z) < 1e-08)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        /// <returns>
        /// The string.
        /// </returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("Line3:");
            sb.Append(Environment.NewLine);
            sb.Append(this.p1.ToString());
            sb.Append(Environment.NewLine);
            sb.Append(this.p2.ToString());
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }
        #endregion
        #endregion

        #region Helper methods
        #region public enumerations
        /// <summary>
        /// An enumeration that specifies in which way two lines cross.
        /// </summary>
        public enum IntersectLineResult
        {
            /// <summary>
            /// The intersection is not specified.
            /// </summary>
            None = 0,

            /// <summary>
            /// The lines intersect outside of both objects.
            /// </summary>
            Outside = 1,

            /// <summary>
            /// The lines intersect inside both objects.
            /// </summary>
            InsideBoth = 2,

            /// <summary>
            /// The lines intersect inside the subject.
            /// </summary>
            InsideObject = 3,

            /// <summary>
            /// The lines intersect inside the object.
            /// </summary>
            InsideSubject = 4
        }
        #endregion
        #endregion
    }
}
