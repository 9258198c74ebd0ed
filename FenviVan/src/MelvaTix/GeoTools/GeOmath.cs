/*
 * Converts rotations between radians and wrapped degrees, derives the three rotation angles that
 * orient a frame from three points, projects a point onto a plane, and gets a surface's tilt from
 * its normal.
 */
using System;

using Brivelin.CyMath;

namespace FenviVan.MelvaTix.GeoTools
{
    public class GeoMath
    {
#region Methoden
        /// <summary>
        /// Changes the given vector in place. Each component is wrapped by one step of 360 only, so
        /// -30° becomes 330° but -400° becomes -40°.
        /// </summary>
        public static void RotationsToDegrees(Vector3 rot)
        {
            double factor = 180 / Math.PI;
            rot.x *= factor;
            rot.y *= factor;
            rot.z *= factor;

            if (rot.x < 0)
                rot.x += 360;
            else if (rot.x > 360)
                rot.x -= 360;

            if (rot.y < 0)
                rot.y += 360;
            else if (rot.y > 360)
                rot.y -= 360;

            if (rot.z < 0)
                rot.z += 360;
            else if (rot.z > 360)
                rot.z -= 360;
        }


        /// <summary>
        /// P1 and P2 fix the direction and P3 fixes the roll about it. Angles are in radians unless
        /// inDegrees is true.
        /// </summary>
        public static Vector3 CalcRotations(Vector3 P1, Vector3 P2, Vector3 P3, bool inDegrees)
        {
            Vector3 v = P2 - P1;
            Vector3 rot = null;
            double dist = Math.Sqrt(v.x * v.x + v.y * v.y);
            double len = Math.Sqrt(dist * dist + v.z * v.z);

            // Returns null when P1 and P2 coincide within 0.00001.
            if (len < 0.00001)
                return null;

            // A near-vertical direction has no usable heading. Then alphaY is ±π/2 and the z
            // rotation is 0.
            if ((dist / len) < 0.00001)
            {
                double alphaY = Math.Atan2(v.z, 0);

                Matrix34 mat;

                mat = Matrix34.Translation(-P1.x, -P1.y, -P1.z);
                mat *= Matrix34.RotationY(Math.Cos(-alphaY), Math.Sin(-alphaY));

                Vector3 p = mat.MultPoint(P3);

                if (Math.Abs(p.z) < 0.00001 && Math.Abs(p.y) < 0.00001)
                    rot = new Vector3(0, alphaY, 0);
                else
                    rot = new Vector3(-Math.Atan2(p.z, p.y), alphaY, 0);
                if (inDegrees)
                    GeoMath.RotationsToDegrees(rot);
            }
            else
            {
                // For P1 (0,0,0) and P2 (1,1,0), the horizontal length is √2, alphaZ is -π/4 and
                // alphaY is 0.
                double alphaZ = -Math.Atan2(v.y, v.x);
                double alphaY = Math.Atan2(v.z, dist);

                Matrix34 mat;

                mat = Matrix34.Translation(-P1.x, -P1.y, -P1.z);
                mat *= Matrix34.RotationZ(Math.Cos(-alphaZ), Math.Sin(-alphaZ));
                mat *= Matrix34.RotationY(Math.Cos(-alphaY), Math.Sin(-alphaY));

                // P3 is moved by the inverse rotations, and its y and z then give the x rotation.
                // When both are near zero, P3 lies on the direction line and the x rotation is 0.
                Vector3 p = mat.MultPoint(P3);

                if (Math.Abs(p.z) < 0.00001 && Math.Abs(p.y) < 0.00001)
                    rot = new Vector3(0, alphaY, alphaZ);
                else
                    rot = new Vector3(-Math.Atan2(p.z, p.y), alphaY, alphaZ);
                if (inDegrees)
                    GeoMath.RotationsToDegrees(rot);
            }

            return rot;
        }

        /// <summary>
        /// Returns the perpendicular footpoint from point to a plane.
        /// </summary>
        /// <param name="pl">Input plane</param>
        /// <param name="point">Input point</param>
        /// <returns>Perpendicular footpoint on the plane</returns>
        public static Vector3 GetPlumbPointToPlane(PlanePN pl, Vector3 point)
        {
            // Intersects the line through the point along the plane normal with the plane itself.
            return Vector3.IntersectionLinePlane(point, point + pl.Normal, pl.Point, pl.Normal);
        }

        /// <summary>
        /// Normal vector to angulation of surface
        /// </summary>
        /// <param name="n">Normale</param>
        /// <returns>angle</returns>
        public static double GetAngleToXYPlaneFromNormalVector(Vector3 n)
        {
            // A normal with no horizontal part returns 0, whatever the sign of z. For example, a
            // normal of (1,0,1) gives π/4.
            double dist = Math.Sqrt(n.x * n.x + n.y * n.y);
            if (dist < 0.00000001)
            {
                if (n.z < 0.00000001)
                    return 0;
                else
                    return 0;
            }
            else
            {
                // A downward normal gives an angle above 90°, so the result can go up to π.
                return Math.Atan2(dist, n.z);
            }
        }
#endregion
    }
}
