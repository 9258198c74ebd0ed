using System;

namespace Brivelin.CyMath.HiddenLine.Tools
{
    /// <summary>
    /// Represents equation 
    ///     nx*X + ny*Y + nz*Z + D = 0
    /// </summary>
    public class hPlane
    {
        /// <summary>
        /// normalized perpendicular vector to the plane
        /// </summary>
        public Vector3 n;

        public double D;

        /// <summary>
        /// Creates a plane given by an equation
        ///   nx*X + ny*Y + nz*Z + D = 0
        /// Given Vector n should be normalized.
        /// </summary>
        public hPlane(Vector3 n, double D)
        {
            this.n = n;
            this.D = D;
        }

        public hPlane(hPlane src)
        {
            n = new Vector3(src.n);
            D = src.D;
        }

        /// <summary>
        /// Solves the plane for Z at the given X and Y. Gives infinity or NaN when n.z is 0, as for
        /// a vertical plane.
        /// </summary>
        public double ZCoordinate(Vector3 v)
        {
            double temp1 = (n.x) * v.x + (n.y) * v.y + D;
            return -temp1 / n.z;
        }


        /// <summary>
        /// Returns point of intersection between this plane and the given ray. If there is no such point, null is returned.
        /// </summary>
        public Vector3 RayIntersection(Vector3 p1, Vector3 v, double eps)
        {
            // D1 is the signed distance of p1 to the plane when n has unit length.
            double D1 = Vector3.DotProduct(p1, n) + D;
            double D2 = -Vector3.DotProduct(v, n);
            // A ray almost parallel to the plane (|n·v| <= eps) has no intersection, so null is
            // returned.
            if (Math.Abs(D2) > eps)
            {
                // t may be negative, so points behind p1 are returned too. For example,
                // p1=(0,0,5), v=(0,0,1) and plane z=0 give t=-5 and the point (0,0,0).
                double t = D1 / D2;
                return new Vector3(p1.x + t * v.x, p1.y + t * v.y, p1.z + t * v.z);
            }
            else return null;
        }

    }
}
