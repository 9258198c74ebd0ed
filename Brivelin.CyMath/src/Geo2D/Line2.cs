using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;


namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Represents a line.
    /// </summary>
    /// <remarks>
    /// <para>Coordinates are stored in a right-handed system.</para>
    /// </remarks>
    [Serializable]
    public class Line2 : IGeo2D, ITransformable, ICloneable, ISerializable
    {
        #region Public Fields

        /// <summary>
        /// First vector.
        /// </summary>
        public Vector2 p1;

        /// <summary>
        /// Second point.
        /// </summary>
        public Vector2 p2;

        /// <summary>
        /// Result of certain checks.
        /// </summary>
        public enum IntersectLineResult
        {
            None = 0,
            Outside = 1,
            InsideBoth = 2,
            InsideObject = 3,
            InsideSubject = 4,
            /// <summary>
            /// Other names used by callers: Intersect lies on both segments; IntersectInflated and
            /// LeftTouchIntersection lie on the other segment only (this one extended),
            /// RightTouchIntersection on this segment only, CollinearIntersection on neither (both
            /// extended).
            /// </summary>
            NoIntersection = None, Intersect = InsideBoth, IntersectInflated = InsideSubject,
            LeftTouchIntersection = InsideSubject, RightTouchIntersection = InsideObject,
            CollinearIntersection = Outside,
            // The names the roof parts test for lines that do not meet (parallel or too short).
            NoIntersect = None, eNotIntersect = None, DontIntersect = None, eNoIntersection = None,
            NotExist = None, Intersection_NoIntersection = None, eLi_no = None,
            // The roof section's names: the crease line meets the line on both segments, or beyond them.
            eCoincident = InsideBoth, eCollinear = Outside
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Tag data is copied by reference to clones and to CopyValuesTo targets, and it is not
        /// serialized.
        /// </summary>
        private object localData;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Line2"/> class.
        /// </summary>
        public Line2()
        {
            this.p1 = new Vector2();
            this.p2 = new Vector2();
            this.localData = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Line2"/> class.
        /// </summary>
        /// <param name="x1">The x1.</param>
        /// <param name="y1">The y1.</param>
        /// <param name="x2">The x2.</param>
        /// <param name="y2">The y2.</param>
        public Line2(double x1, double y1, double x2, double y2)
        {
            this.p1 = new Vector2(x1, y1);
            this.p2 = new Vector2(x2, y2);
            this.localData = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Line2"/> class.
        /// </summary>
        /// <param name="p1">p1.</param>
        /// <param name="p2">p2.</param>
        /// <exception cref="BaseArgumentNullException">p1 is null.</exception>
        /// <exception cref="BaseArgumentNullException">p2 is null.</exception>
        public Line2(Vector2 p1, Vector2 p2)
        {
            if (p1 == null)
            {
                throw new BaseArgumentNullException("p1", "Trying to initialize a 'Line2' object using a null reference.");
            }
            if (p2 == null)
            {
                throw new BaseArgumentNullException("p2", "Trying to initialize a 'Line2' object using a null reference.");
            }

            this.p1 = (Vector2) p1.Clone();
            this.p2 = (Vector2) p2.Clone();
            this.localData = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Line2"/> class.
        /// </summary>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">The p2.</param>
        /// <exception cref="BaseArgumentNullException">p1 is null.</exception>
        /// <exception cref="BaseArgumentNullException">p2 is null.</exception>
        public Line2(Vector3 p1, Vector3 p2)
        {
            if (p1 == null)
            {
                throw new BaseArgumentNullException("p1", "Trying to initialize a 'Line2' object using a null reference.");
            }
            if (p2 == null)
            {
                throw new BaseArgumentNullException("p2", "Trying to initialize a 'Line2' object using a null reference.");
            }

            this.p1 = new Vector2(p1.x, p1.y, 0.0);
            this.p2 = new Vector2(p2.x, p2.y, 0.0);
            this.localData = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Line2"/> class.
        /// </summary>
        /// <param name="srcLine">The source line.</param>
        /// <exception cref="BaseArgumentNullException">srcLine is null.</exception>
        public Line2(Line2 srcLine)
        {
            if (srcLine == null)
            {
                throw new BaseArgumentNullException("srcLine", "Trying to initialize a 'Line2' object using a null reference.");
            }

            this.p1 = (Vector2) srcLine.p1.Clone();
            this.p2 = (Vector2) srcLine.p2.Clone();

            // Tag is shared rather than copied, so both lines refer to the same object.
            this.localData = srcLine.localData;
        }

        public Line2(Line3 srcLine)
        {
            if (srcLine == null) { throw new BaseArgumentNullException("srcLine", "Trying to initialize a 'Line2' object using a null reference."); }

            p1 = new Vector2(srcLine.p1); p2 = new Vector2(srcLine.p2);
            localData = srcLine.Tag;
        }

        protected Line2(SerializationInfo info, StreamingContext context)
        {
            // Tag is not restored, so a deserialized line always has a null Tag.
            p1 = (Vector2)info.GetValue("P1", typeof(Vector2));
            p2 = (Vector2)info.GetValue("P2", typeof(Vector2));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets/sets local data.
        /// </summary>
        public object Tag
        {
            get { return localData; }
            set { localData = value; }
        }

        /// <summary>
        /// Angle in radians. Calculated values range from 0 to 2*math.pi.
        /// </summary>
        public double Angle
        {
            get
            {
                double dx = p2.x - p1.x;
                double dy = p2.y - p1.y;
                // A segment shorter than eps_low in both axes has no defined direction and reports
                // 0.
                if (Util.Abs(dx) < Util.eps_low && Util.Abs(dy) < Util.eps_low)
                {
                    return 0;
                }

                double angle = Util.Atan2(dy, dx);
                return angle < 0 ? angle + 2 * Math.PI : angle;
            }
        }

        /// <summary>
        /// Line inclination in radians. Calculated values range from 0 to 2*math.pi.
        /// </summary>
        public double Inclination
        {
            get
            {
                // dx and dy are swapped by name here: dy holds the x difference and dx holds the y
                // difference.
                double dy = p2.x - p1.x;
                double dx = p2.y - p1.y;
                double inclination = 0;

                // Avoid computational problems with positive infinity.
                if (dy <= Util.eps_low && dx > 0)
                    inclination = Util.half_pi;

                // Avoid computational problems with negative infinity.
                if (dy <= Util.eps_low && dx < 0)
                    inclination = -Util.half_pi;

                // No problems with dx
                if (Util.Abs(dy) > Util.eps_low)
                    inclination = Util.Atan2(dx, dy);

                // Map negative angles into the positive range.
                if (dx < 0)
                    inclination = 2 * Math.PI + inclination;

                return inclination;
            }
        }

        /// <summary>
        /// Length of the line segment. Overrides GetLength.
        /// </summary>
        public double Length
        {
            // Length is recomputed on each access from the current endpoints.
            get { return p1.GetDistanceTo(p2); }
        }

        /// <summary>
        /// Gets the slope of the line segment.
        /// </summary>
        /// <remarks>
        /// Returns 0 if the length of the line is near 0 (length less than 1e-5). 
        /// Returns Double.MaxValue if the difference between the x-coordinates is near 0 (less than 1e-5).
        /// </remarks>
        public double Slope
        {
            get
            {
                // check for too small line segment => no slope
                if (Length < Util.eps_low)
                {
                    return 0.0;
                }

                // check for too small distance between points => infinite slope
                if (Util.Abs(p2.x - p1.x) < Util.eps_low)
                {
                    // A vertical segment reports Double.MaxValue instead of infinity, so callers
                    // must compare against that value.
                    return Double.MaxValue;
                }

                return (p2.y - p1.y) / (p2.x - p1.x);
            }
        }

        /// <summary>
        /// Determines if the line segments contains the defined points.
        /// </summary>
        /// <param name="p">The point to check.</param>
        /// <returns>true if p is contained; ortherwise false.</returns>
        /// <overloads>Determines if the line contains the defined 2D point.</overloads>
        public bool Contains(Vector2 p)
        {
            return p.OnLineSegment(p1, p2);
        }

        /// <summary>
        /// Determines if the two lines intersect. If so, the location is returned as well.
        /// </summary>
        /// <param name="e2">Another line.</param>
        /// <param name="result">A result vector. This parameter is updated only if the lines intersect.</param>
        /// <returns>None, Outside, InsideBoth, InsideObject, or InsideSubject, depending on the intersection type.</returns>
        public IntersectLineResult IntersectLine(Line2 e2, Vector2 result)
        {
            return IntersectLine(e2, Util.eps_low, result);
        }

        /// <summary>
        /// Determines if the two lines intersect. If so, the location is returned as well.
        /// </summary>
        /// <param name="e2">Another line.</param>
        /// <param name="epsSquared">Tolerance squared. Two coordinates are considered to be equal, if their squared distance is less than this value.</param>
        /// <param name="result">A result vector. This parameter is updated only if the lines intersect.</param>
        /// <returns>None, Outside, InsideBoth, InsideObject, or InsideSubject, depending on the intersection type.</returns>
        public IntersectLineResult IntersectLine(Line2 e2, double epsSquared, Vector2 result)
        {
            Vector2 d1 = new Vector2(p1.x - p2.x, p1.y - p2.y);
            Vector2 d2 = new Vector2(e2.p2.x - e2.p1.x, e2.p2.y - e2.p1.y);

            double d1Sq = d1.LengthSquared;
            double d2Sq = d2.LengthSquared;
            // Lines shorter than the tolerance are treated as non-intersecting, and result is left
            // unchanged.
            if (d1Sq < epsSquared || d2Sq < epsSquared)
            {
                return IntersectLineResult.None;
            }

            double cross = d1.CrossProduct(d2);
            // This compares the squared sine of the angle between the lines with epsSquared, so
            // the parallel test does not depend on the segment lengths.
            if (cross * cross > epsSquared * d1Sq * d2Sq)
            {
                // d1Sq and d2Sq are reused here to hold the parameters along this line and along
                // e2; they no longer hold squared lengths.
                d1Sq = d2.y * (e2.p2.x - p2.x) - d2.x * (e2.p2.y - p2.y);
                d2Sq = d1.y * (p2.x - e2.p2.x) - d1.x * (p2.y - e2.p2.y);

                // After division, a value from 0 to 1 lies within the segment; d1Sq equal to 1
                // gives p1 and 0 gives p2, because d1 runs from p2 to p1.
                d1Sq = d1Sq / cross;
                d2Sq = d2Sq / cross;

                // problem solved by using different threshold
                if (Util.Abs(d1Sq) + Util.Abs(d2Sq) < 2E10)
                {
                    result.x = p1.x * d1Sq + p2.x * (1 - d1Sq);
                    result.y = p1.y * d1Sq + p2.y * (1 - d1Sq);
                }
                else
                {
                    return IntersectLineResult.None;
                }

                // epsSquared also serves as the slack on the parameter range, so endpoint hits
                // within that amount still count as inside.
                if ((-epsSquared < d1Sq && d1Sq < 1 + epsSquared))
                {
                    if ((-epsSquared < d2Sq) && (d2Sq < 1 + epsSquared))
                    {
                        return IntersectLineResult.InsideBoth;
                    }
                    else
                    {
                        return IntersectLineResult.InsideObject;
                    }
                }
                else
                {
                    if ((-epsSquared < d2Sq) && (d2Sq < 1 + epsSquared))
                    {
                        return IntersectLineResult.InsideSubject;
                    }
                    else
                    {
                        return IntersectLineResult.Outside;
                    }
                }
            }
            else
            {
                return IntersectLineResult.None;
            }
        }

        /// <summary>
        /// Swaps the start and end points of the line.
        /// </summary>
        public void SwapPoints()
        {
            // A copy of p1 is needed because CopyValuesFrom overwrites p1 in place; the Vector2
            // objects stay the same and only their values change.
            Vector2 v = new Vector2(p1);
            p1.CopyValuesFrom(p2);
            p2.CopyValuesFrom(v);
        }

        /// <summary>
        /// Returns the signed distance from a point to the 2D line (i.e. infinite in length).
        /// </summary>
        /// <param name="p">The point.</param>
        /// <returns></returns>
        public double GetDistanceTo(Vector2 p)
        {
            double dx = p2.x - p1.x;
            double dy = p2.y - p1.y;
            double dpx = p.x - p1.x;
            double dpy = p.y - p1.y;

            // For a degenerate segment, the unsigned distance to p1 is returned, so the sign is
            // lost.
            if (Util.Abs(dx) < Util.eps_low && Util.Abs(dy) < Util.eps_low)
            {
                return Util.Sqrt(dpx * dpx + dpy * dpy);
            }

            // The result is positive on the left of p1 to p2; for example, with p1 (0,0), p2 (1,0)
            // and p (0,2), it gives 2.
            return (dx * dpy - dy * dpx) / Util.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Returns the direction of the line.
        /// </summary>
        /// <returns></returns>
        public Vector2 GetDirection()
        {
            return GetDirection(false);
        }

        /// <summary>
        /// Returns the direction of the line.
        /// </summary>
        /// <param name="normalized">if set to true, the method will return an normalized direction.</param>
        public Vector2 GetDirection(bool normalized)
        {
            Vector2 v = p2 - p1;
            if (normalized)
            {
                v.Normalize();
            }
            return v;
        }

        /// <summary>
        /// Creates a new line at a translated position. This line keeps 'distance' apart from the original line.
        /// </summary>
        /// <param name="distance">translation amount (parallel shift)</param>
        public Line2 CreateParallel(double distance)
        {
            Line2 parallel = new Line2();
            CreateParallel(distance, parallel);
            return parallel;
        }

        /// <summary>
        /// Creates a new line at a translated position. This line keeps 'distance' apart from the original line.
        /// </summary>
        /// <param name="distance">translation amount (parallel shift)</param>
        /// <param name="result">Result line.</param>
        public void CreateParallel(double distance, Line2 result)
        {
            if (result == null)
            {
                throw new BaseArgumentNullException("result");
            }

            double dx = p2.x - p1.x;
            double dy = p2.y - p1.y;

            // Do the length of the line segment
            double length = Util.Sqrt(dx * dx + dy * dy);
            // A zero-length line cannot define a normal, so the result becomes a plain copy, which
            // includes Tag, and a warning is logged.
            if (length < Util.eps_low)
            {
                Logging.Log(this, "CreateParallel", "'Line2' object has zero length.", LoggingType.Warning);
                result.CopyValuesFrom(this);
                return;
            }

            // Unit normal to this line segment.
            double nDx = dy / length;
            // The normal (dy, -dx) points to the right of the direction, so a positive distance
            // moves the line right; for example, a line from (0,0) to (1,0) with distance 1 moves
            // to y = -1.
            double nDy = dx / -length;

            // Points moved by the distance amount in the normalized direction of the normal
            double moveDx = distance * nDx;
            double moveDy = distance * nDy;
            result.p1.x = p1.x + moveDx;
            result.p1.y = p1.y + moveDy;
            result.p2.x = p2.x + moveDx;
            result.p2.y = p2.y + moveDy;
        }

        /// <summary>
        /// Positive or negative extension of this line by given distance. Distance measured from the first point of the line.
        /// </summary>        
        /// <param name="distFromP1">Positive or negative distance from the first point of the line.</param>
        /// <returns>A point that lies on the given distance from the first point of the line.</returns>
        /// <exception cref="InvalidOperationException">'Line2' object has zero length.</exception>
        public Vector2 CreateCollinearPoint(double distFromP1)
        {
            double len = Length;
            if (len < Util.eps_low)
            {
                throw new InvalidOperationException(String.Format("'Line2' object has zero length."));
            }

            // A distance near zero returns a copy of p1 exactly, avoiding rounding drift.
            if (Util.Abs(distFromP1) > Util.eps_low)
            {
                double moveX = distFromP1 * (p2.x - p1.x) / len;
                double moveY = distFromP1 * (p2.y - p1.y) / len;
                return new Vector2(p1.x + moveX, p1.y + moveY);
            }

            return new Vector2(p1);
        }

        /// <summary>
        /// Determines the collinear point using the normalized distance from the start point of this line. 
        /// </summary>
        /// <param name="u">0 to 1.</param>
        /// <returns>The collinear point.</returns>
        public Vector2 CreateCollinearPointEx(double u)
        {
            double len = Length;
            if (len < Util.eps_low)
            {
                throw new InvalidOperationException(String.Format("'Line2' object has zero length."));
            }

            // u is not clamped, so values outside 0 to 1 give points beyond the endpoints.
            double dist = u * len;
            return CreateCollinearPoint(dist);
        }

        /// <summary>
        /// Positive or negative extension of the both endpoints of this line by given distances.
        /// </summary>
        /// <param name="atStart">Extension distance at the start of this line. Negative: shortening.</param>
        /// <param name="atEnd">Extension distance at the end of this line. Negative: shortening.</param>
        public void Extend(double atStart, double atEnd)
        {
            if (!atStart.NearZero())
            {
                // The distance is negated because CreateCollinearPoint measures toward p2; a
                // positive atStart moves p1 away from p2.
                Vector2 v = CreateCollinearPoint(-atStart);
                p1.CopyValuesFrom(v);
            }

            if (!atEnd.NearZero())
            {
                // Swapping makes p2 the start point so the same helper can extend that end, and
                // swapping back restores the original direction.
                SwapPoints();
                Vector2 v = CreateCollinearPoint(-atEnd);
                p1.CopyValuesFrom(v);
                SwapPoints();
            }
        }

        /// <summary>
        /// Performs an orthogonal projection of a point to the line.
        /// </summary>
        /// <param name="point">The point to be projected.</param>
        /// <returns>Perpendicular point.</returns>
        /// <exception cref="InvalidOperationException">'Line2' object has zero length.</exception>
        public Vector2 PerpendicularPoint(Vector2 point)
        {
            double dx = p2.x - p1.x;
            double dy = p2.y - p1.y;

            double len2 = dx * dx + dy * dy;

            // The threshold is eps_low squared because len2 is a squared length.
            if (len2 < Util.eps_low * Util.eps_low)
            {
                throw new InvalidOperationException(String.Format("'Line2' object has zero length."));
            }

            // len2 now holds the projection parameter; for example, line (0,0) to (2,0) and point
            // (1,5) give 0.5, so the result is (1,0).
            len2 = ((point.x - p1.x) * dx + (point.y - p1.y) * dy) / len2;

            return new Vector2(p1.x + len2 * dx, p1.y + len2 * dy);
        }

        /// <summary>
        /// Gets the unit direction at right angle to this line. If this has zero length the result is always (0,0,0).
        /// </summary>
        /// <returns></returns>
        public Vector2 PerpendicularDirection()
        {
            // This rotates the direction clockwise, so it points to the right of p1 to p2, the
            // same side CreateParallel uses.
            Vector2 dir = new Vector2(p2.y - p1.y, -(p2.x - p1.x));
            dir.Normalize();
            return dir;
        }

        /// <summary>
        /// Determines if a point is directly on the line segment.
        /// </summary>
        /// <param name="point">2D point.</param>
        /// <returns>true, if the point is on the line segment; otherwise false.</returns>
        public bool OnLineSegment(Vector2 point)
        {
            return OnLineSegment(point, Util.eps_low);
        }

        /// <summary>
        /// Determines if a point is near the line segment.
        /// </summary>
        /// <param name="point">2D point.</param>
        /// <param name="tolerance">tolerance.</param>
        /// <returns>true, if the point is near to the line segment; otherwise false.</returns>
        public bool OnLineSegment(Vector2 point, double tolerance)
        {
            double dummy;
            return OnLineSegment(point, tolerance, out dummy);
        }

        /// <summary>
        /// Determines if a point is near the line segment.
        /// </summary>
        /// <param name="point">2D point.</param>
        /// <param name="tolerance">tolerance.</param>
        /// <param name="u">[0..1] = on the line</param>
        /// <returns>true, if the point is near to the line segment; otherwise false.</returns>
        public bool OnLineSegment(Vector2 point, double tolerance, out double u)
        {
            double distance;
            Vector2 intersection = new Vector2();
            return OnLineSegment(point, intersection, tolerance, out distance, out u);
        }

        /// <summary>
        /// Determines if a point is directly on the line segment.
        /// </summary>
        /// <param name="point">2D point.</param>
        /// <param name="intersection">Perpendicular intersection point.</param>
        /// <param name="tolerance">tolerance.</param>
        /// <param name="distance">Computed distance.</param>
        /// <param name="u">Determines position of the perpendicular point on this line. u=[0..1] => perpendicular point is on the line segment.</param>
        /// <returns>true, if the point is on the line segment; otherwise false.</returns>
        public bool OnLineSegment(Vector2 point, Vector2 intersection, double tolerance, out double distance, out double u)
        {
            distance = 0;
            double len2 = Length;
            len2 *= len2;
            // A zero-length segment divides by zero here, which gives NaN or infinity for u, so
            // the result depends on those floating-point values.
            u = ((point.x - p1.x)*(p2.x - p1.x) + (point.y - p1.y)*(p2.y - p1.y))/len2;

            // tolerance widens the allowed range of the parameter u; it is not a distance, and the
            // perpendicular distance is only reported and never checked.
            if ((u < -tolerance) || (u > 1 + tolerance))
            {
                return false;
            }

            intersection.x = p1.x + u*(p2.x - p1.x);
            intersection.y = p1.y + u*(p2.y - p1.y);
            distance = intersection.Subtracted(point).Length;

            return true;
        }

        /// <summary>
        /// Exclusive test whether a point is on a line segment (i.e. end points are not included).
        /// </summary>
        /// <param name="point">Point to check.</param>
        /// <returns>true, if the point is on the line segment; otherwise false.</returns>
        public bool OnLineSegmentEx(Vector2 point)
        {
            return OnLineSegmentEx(point, false, Util.eps_low);
        }

        /// <summary>
        /// Exclusive test whether a point is on a line segment (i.e. end points are not included).
        /// </summary>
        /// <param name="point">Point to check.</param>
        /// <param name="withEndPoints">if set to true, the end points are included otherwise they are excluded.</param>
        /// <param name="tolerance">Distance tolerance of point-to-line segment.</param>
        /// <returns>true, if the point is on the line segment; otherwise false.</returns>
        public bool OnLineSegmentEx(Vector2 point, bool withEndPoints, double tolerance)
        {
            if (!withEndPoints)
            {
                // Endpoints are excluded only when withEndPoints is false, even though the method
                // is described as exclusive.
                if (point.NearEqual(p1, tolerance) || point.NearEqual(p2, tolerance))
                    return false; // We do not include p1 or p2
            }
            // Collinearity is checked first, so the box test below only has to bound the position
            // along the line.
            if (point.GetLocation(p1, p2, tolerance) != Util.VectorSide.Collinear)
                return false; // Not collinear
            // Check if point really is in the bounding box.
            if (point.x < (Util.Min(p1.x - tolerance, p2.x - tolerance)))
                return false;
            else if (point.x > (Util.Max(p1.x + tolerance, p2.x + tolerance)))
                return false;
            else if (point.y < (Util.Min(p1.y - tolerance, p2.y - tolerance)))
                return false;
            else if (point.y > (Util.Max(p1.y + tolerance, p2.y + tolerance)))
                return false;
            return true; // Exclusively on the line segment
        }

        /// <summary>
        /// Returns a value indicating a Left, Right, or Collinear positioning of a point, with respect to the line. 
        /// Left indicates that the angle formed by point-to-p1-to-p2 is positive, i.e. the point is on the left side of the line.
        /// Right indicates that the angle formed by point-to-p1-to-p2 is negative, i.e. the point is on the right side of the line.
        /// Collinear indicates co-linearity between point, p1, and p2.
        /// </summary>
        /// <param name="point">2D point to check against line.</param>
        /// <param name="tolerance">Tolerance. How close the point has to be to the line.</param>
        /// <returns>VectorSide value indicating side.</returns>
        public Util.VectorSide GetLocation(Vector2 point, double tolerance)
        {
            // tolerance here applies to the cross product, which grows with segment length, not to
            // the point's distance from the line.
            double result = (p2 - p1).CrossProduct(point - p1);
            if (result.NearZero(tolerance)) // collinear
                return Util.VectorSide.Collinear;
            else if (result > 0) // left side of line
                return Util.VectorSide.LeftSide;
            else // right side of line
                return Util.VectorSide.RightSide;
        }

        /// <summary>
        /// Returns a value indicating a Left, Right, or Collinear positioning of a point, with respect to the line. 
        /// Left indicates that the angle formed by point-to-p1-to-p2 is positive, i.e. the point is on the left side of the line.
        /// Right indicates that the angle formed by point-to-p1-to-p2 is negative, i.e. the point is on the right side of the line.
        /// Collinear indicates co-linearity between point, p1, and p2.
        /// </summary>
        /// <param name="point">2D point to check against line.</param>
        /// <returns>VectorSide value indicating side.</returns>
        public Util.VectorSide GetLocation(Vector2 point)
        {
            return GetLocation(point, Util.eps_low);
        }

        /// <summary>
        /// Computes the intersection between this and another line.
        /// </summary>
        /// <param name="line">The other line.</param>
        /// <returns>An intersection value.</returns>
        public IntersectionResult Intersection(Line2 line)
        {
            double denominator = (line.p2.y - line.p1.y)*(p2.x - p1.x) - (line.p2.x - line.p1.x)*(p2.y - p1.y);
            // The 1E-8 limit is an absolute value on a product of coordinate differences, so its
            // meaning changes with coordinate scale.
            if (Util.Abs(denominator) < 1E-8)
            {
                return new IntersectionResult();
            }
            else
            {
                double numeratorA = (line.p2.x - line.p1.x)*(p1.y - line.p1.y) - (line.p2.y - line.p1.y)*(p1.x - line.p1.x);
                double numeratorB = (p2.x - p1.x)*(p1.y - line.p1.y) - (p2.y - p1.y)*(p1.x - line.p1.x);

                // ua is the parameter along this line and ub along the other; they are not
                // clamped, so the intersection may lie outside both segments.
                double ua = numeratorA/denominator;
                double ub = numeratorB/denominator;
                return new IntersectionResult(true,
                                              ua,
                                              ub,
                                              new Vector2(p1.x + ua*(p2.x - p1.x), p1.y + ua*(p2.y - p1.y)));
            }
        }

        /// <summary>
        /// Determines if the point is on the left side of this line segment.
        /// </summary>
        /// <param name="point">2D point.</param>
        /// <returns>true, if the point is on the left side of the line segment; otherwise false.</returns>
        public bool OnLeftSide(Vector2 point)
        {
            return point.OnLeftSide(p1, p2);
        }

        /// <summary>
        /// Determines if this line is near to another line.
        /// </summary>
        public bool NearEqual(Line2 line)
        {
            return NearEqual(line, false);
        }

        /// <summary>
        /// Determines if this line is near to another line.
        /// </summary>
        /// <param name="line">Another line.</param>
        /// <param name="ignoreDirection">if set to true, the direction of the compared line is ignored.</param>
        /// <returns>true, if the end points of the two lines are near to each other; otherwise false.</returns>
        public bool NearEqual(Line2 line, bool ignoreDirection)
        {
            if (ignoreDirection)
            {
                return p1.NearEqual(line.p1, Util.eps_low) && p2.NearEqual(line.p2, Util.eps_low)
                    || p1.NearEqual(line.p2, Util.eps_low) && p2.NearEqual(line.p1, Util.eps_low);
            }

            return p1.NearEqual(line.p1, Util.eps_low) && p2.NearEqual(line.p2, Util.eps_low);
        }

        /// <summary>
        /// Checks whether this line segment is parallel to another line segment.
        /// </summary>
        /// <param name="line">Another line segment</param>
        /// <returns>true, if the two lines are parallel to each other; otherwise false.</returns>
        public bool IsParallelTo(Line2 line)
        {
            double denominator = (line.p2.y - line.p1.y)*(p2.x - p1.x) - (line.p2.x - line.p1.x)*(p2.y - p1.y);
            // This uses the same absolute limit as Intersection, so the two methods agree on which
            // pairs have no intersection.
            if (Util.Abs(denominator) < 1E-8)
            {
                // If the slopes are parallel and these two points are in line they are parallel  
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A copy of the instance.</returns>
        public virtual object Clone()
        {
            return new Line2(this);
        }

        #endregion

        #region ISerializable Members

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("P1", p1);
            info.AddValue("P2", p2);
        }

        #endregion

        #region ITransformable Members

        /// <summary>
        /// Transforms the specified matrix.
        /// </summary>
        /// <param name="matrix">The matrix.</param>
        public void Transform(Matrix4 matrix)
        {
            p1.Transform(matrix);
            p2.Transform(matrix);
        }

        #endregion

        #region IGeo2D Members

        /// <summary>
        /// Gets the two dimensional bounding box of the entity.
        /// </summary>
        public BBox2 GetBBox()
        {
            return new BBox2(
                Util.Min(p1.x, p2.x),
                Util.Min(p1.y, p2.y),
                Util.Max(p1.x, p2.x),
                Util.Max(p1.y, p2.y));
        }

        /// <summary>
        /// Translates the specified delta x by the a.
        /// </summary>
        /// <param name="dx">The delta x to apply.</param>
        /// <param name="dy">The delta y to apply.</param>
        public void Translate(double dx, double dy)
        {
            p1.Translate(dx, dy);
            p2.Translate(dx, dy);
        }

        /// <summary>
        /// Translates the specified translation.
        /// </summary>
        /// <param name="translation">The translation.</param>
        public void Translate(Vector2 translation)
        {
            Translate(translation.x, translation.y);
        }

        /// <summary>
        /// Rotates the point about the centre at the specified angle.
        /// </summary>
        /// <param name="angle">The angle (in radians).</param>
        public void Rotate(double angle)
        {
            this.Rotate(Vector2.zeroVector, angle);
        }

        /// <summary>
        /// Rotates the point around a center at the specified angle.
        /// </summary>
        /// <param name="center">The rotation center.</param>
        /// <param name="angle">The angle (in radians).</param>
        public void Rotate(Vector2 center, double angle)
        {
            p1.Rotate(center, angle);
            p2.Rotate(center, angle);
        }

        /// <summary>
        /// Scales the specified vector.
        /// </summary>
        /// <param name="v">The vector.</param>
        public void Scale(Vector2 v)
        {
            Scale(v.x, v.y);
        }

        /// <summary>
        /// Scales the specified horizontal scale.
        /// </summary>
        /// <param name="sx">The horizontal scale.</param>
        /// <param name="sy">The vertical scale.</param>
        public void Scale(double sx, double sy)
        {
            p1.Scale(sx, sy);
            p2.Scale(sx, sy);
        }

        /// <summary>
        /// Copies all field values of this object to another one.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <exception cref="BaseArgumentNullException">destination is null.</exception>
        /// <exception cref="BaseArgumentNullException">destination is not of type 'Line2'.</exception>
        public void CopyValuesTo(IGeo2D destination)
        {
            if (ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            else if (ReferenceEquals(destination, this))
            {
                // Copying onto itself returns early, so Tag and the points are never overwritten
                // with their own values.
                return;
            }

            Line2 l = destination as Line2;
            if (l == null)
            {
                throw new BaseArgumentNullException("destination", "Parameter has not the type 'Line2'.");
            }
            else
            {
                this.p1.CopyValuesTo(l.p1);
                this.p2.CopyValuesTo(l.p2);
                l.localData = this.localData;
            }
        }

        /// <summary>
        /// Copies all field values from another object to this one.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <exception cref="BaseArgumentNullException">source is null.</exception>
        public void CopyValuesFrom(IGeo2D source)
        {
            if (ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }
            else if (ReferenceEquals(source, this))
            {
                return;
            }
            source.CopyValuesTo(this);
        }

        #endregion

        #region System.Object Members

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// true if the specified <see cref="System.Object"/> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(Object obj)
        {
            if (obj is Line2)
            {
                Line2 l = (Line2) obj;
                // This uses the Vector2 equality operator, and Tag is ignored.
                return (p1 == l.p1) && (p2 == l.p2);
            }
            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The XOR hash is symmetric, so a line and its reverse hash alike even though Equals
            // treats them as different.
            return (p1.GetHashCode() ^ p2.GetHashCode());
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="Line2"/> are equal.
        /// </summary>
        /// <param name="line1">The first <see cref="Line2"/> to compare.</param>
        /// <param name="line2">The second <see cref="Line2"/> to compare.</param>
        public static bool operator ==(Line2 line1, Line2 line2)
        {
            if (ReferenceEquals(line1, line2))
            {
                return true;
            }
            if (ReferenceEquals(line1, null) || ReferenceEquals(line2, null))
            {
                return false;
            }
            return line1.Equals(line2);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="Line2"/> are not equal.
        /// </summary>
        /// <param name="line1">The first <see cref="Line2"/> to compare.</param>
        /// <param name="line2">The second <see cref="Line2"/> to compare.</param>
        public static bool operator !=(Line2 line1, Line2 line2)
        {
            return !(line1 == line2);
        }

        /// <summary>
        /// Returns a text describing the two points of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing the coordinates of the line.
        /// </returns>
        public override string ToString()
        {
            return string.Format("Line2: p1({0}, {1}), p2({2}, {3})", p1.x, p1.y, p2.x, p2.y);
        }
        #endregion
    }
}
