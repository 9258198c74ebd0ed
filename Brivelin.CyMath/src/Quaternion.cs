/*
 * Stores a rotation as four doubles that start as the identity (w = 1). FromAngleAxis builds a
 * unit quaternion from an angle and an axis. The quaternion product composes rotations, and the
 * vector operator rotates a point by sandwiching it between q and its conjugate.
 */
using System;

namespace Brivelin.CyMath
{
    /// <summary>
    /// Rotation quaternion w + xi + yj + zk.
    /// </summary>
    [Serializable]
    public class Quaternion
    {
        public double w = 1;
        public double x;
        public double y;
        public double z;

        /// <summary>The rotation by nothing.</summary>
        public static Quaternion identityQuat
        {
            get { return new Quaternion(); }
        }

        /// <summary>Rotation by angle (radians, right hand) about axis.</summary>
        public static Quaternion FromAngleAxis(double angle, Vector3 axis)
        {
            Vector3 a = axis.Normalized();
            // Half angles are used here. For example, a rotation by PI about (0,0,1) gives w = 0
            // and z = 1.
            double s = Math.Sin(angle / 2);
            return new Quaternion { w = Math.Cos(angle / 2), x = a.x * s, y = a.y * s, z = a.z * s };
        }

        /// <summary>
        /// The product is not commutative. When rotating a vector with a * b, b is applied first
        /// and then a.
        /// </summary>
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion
            {
                w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z,
                x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                y = a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                z = a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x
            };
        }

        /// <summary>Rotates the vector: q * v * conjugate(q).</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // The conjugate acts as the inverse only for unit quaternions. Any other q also scales
            // the vector by its squared length.
            Quaternion r = q * new Quaternion { w = 0, x = v.x, y = v.y, z = v.z } * new Quaternion { w = q.w, x = -q.x, y = -q.y, z = -q.z };
            return new Vector3(r.x, r.y, r.z);
        }
    }
}
