using System;
using System.Drawing;

using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Represents a line made out of pixel coordinates.
    /// </summary>
    public class LinePix
    {
        #region Public Member Variables

        /// <summary>
        /// First point.
        /// </summary>
        public Point p1;

        /// <summary>
        /// Second point.
        /// </summary>
        public Point p2;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LinePix"/> class.
        /// </summary>
        public LinePix()
        {
            this.p1 = new Point();
            this.p2 = new Point();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinePix"/> class.
        /// </summary>
        /// <param name="x1">The x1 coordinate.</param>
        /// <param name="y1">The y1 coordinate.</param>
        /// <param name="x2">The x2 coordinate.</param>
        /// <param name="y2">The y2 coordinate.</param>
        public LinePix(int x1, int y1, int x2, int y2)
        {
            p1 = new Point(x1, y1);
            p2 = new Point(x2, y2);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinePix"/> class.
        /// </summary>
        /// <param name="p1">p1.</param>
        /// <param name="p2">p2.</param>
        public LinePix(Point p1, Point p2)
        {
            this.p1 = new Point(p1.X, p1.Y);
            this.p2 = new Point(p2.X, p2.Y);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinePix"/> class.
        /// </summary>
        /// <param name="l2">Another pixel line.</param>
        /// <exception cref="BaseArgumentNullException">l2 is null.</exception>
        public LinePix(LinePix l2)
        {
            if (l2 == null)
            {
                throw new BaseArgumentNullException("l2", "trying to initialize a 'Line2' object");
            }

            this.p1 = new Point(l2.p1.X, l2.p1.Y);
            this.p2 = new Point(l2.p2.X, l2.p2.Y);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A copy of the instance.</returns>
        public object Clone()
        {
            return new LinePix(this);
        }

        /// <summary>
        /// Determines if a pixel is on the line.
        /// </summary>
        /// <param name="point">pixel point to test</param>
        public bool Contains(Point point)
        {
            Point p;
            p = new Point();

            // Integer differences can overflow for extreme pixel coordinates.
            p.X = p2.X - p1.X;
            p.Y = p2.Y - p1.Y;

            // normal vector
            double nx = p.Y;
            double ny = -p.X;

            // handle special cases first
            if (p.X == 0 && point.X != p1.X)
            {
                return false;
            }
            if (p.Y == 0 && point.Y != p1.Y)
            {
                return false;
            }

            // normal length
            double l2 = nx * nx + ny * ny;

            // too small
            if (l2 <= 1E-6)
            {
                return false;
            }

            // The limit 1.05 lets pixels within about one pixel of the infinite line count; the
            // test does not stop at the endpoints.
            return Util.Abs(nx * (point.X - p1.X) + ny * (point.Y - p1.Y)) / Util.Sqrt(l2) < 1.05;
        }

        /// <summary>
        /// Gets a section indicator of a pixel.
        /// </summary>
        /// <param name="point">A pixel.</param>
        /// <returns>Section i.</returns>
        public double SectionIndicator(Point point)
        {
            // The result is 1 at p1 and 0 at p2, using x unless the line is vertical; for example,
            // p1.X 10, p2.X 0 and a pixel X of 5 give 0.5.
            double d = p1.X - p2.X;

            // delta x not near zero
            if (Util.Abs(d) > Util.eps_low)
            {
                // d is a double, so this division is not integer division.
                return (point.X - p2.X) / d;
            }
            else
            {
                // delta y not near zero
                d = p1.Y - p2.Y;

                // delta y not near zero
                if (Util.Abs(d) > Util.eps_low)
                {
                    return (point.Y - p2.Y) / d;
                }
                else
                {
                    // in both directions delta = zero
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <returns>Distance between the two points.</returns>
        public int Length
        {
            get
            {
                // distance vector
                double cx = Util.Round(p2.X - p1.X);
                double cy = Util.Round(p2.Y - p1.Y);

                // For example, a line from (0,0) to (3,4) gives length 5.
                return Util.RoundToInt(Util.Sqrt(cx * cx + cy * cy));
            }
        }

        #endregion

        #region System.Object Members

        public override bool Equals(object obj)
        {
            LinePix p = obj as LinePix;
            if (p != null)
            {
                // Equality ignores direction, and the XOR hash is also symmetric, so equal lines
                // always share a hash code.
                if ((p.p1 == p1 && p.p2 == p2) || (p.p2 == p1 && p.p1 == p2))
                {
                    return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            return p1.GetHashCode() ^ p2.GetHashCode();
        }

        #endregion
    }
}
