/*
 * Checks the tesselator on a 10 x 10 square with a 4 x 4 hole, tilted half a radian about x. It
 * counts the triangles, sums their areas and compares each triangle's winding with the polygon
 * plane's normal.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Xunit;

namespace Tests.CyMath
{
    public class TesselatorTests
    {
        private static Poly3 Square(double x, double y, double size)
        {
            Poly3 poly = new Poly3(4, true);
            poly.Points.Add(new Vector3(x, y, 0));
            poly.Points.Add(new Vector3(x + size, y, 0));
            poly.Points.Add(new Vector3(x + size, y + size, 0));
            poly.Points.Add(new Vector3(x, y + size, 0));
            return poly;
        }

        [Fact]
        public void SlopedSquareWithHoleBecomesTrianglesOfItsAreaTurningLikeIt()
        {
            Poly3Ex poly = new Poly3Ex(Square(0, 0, 10));
            poly.AddHole(Square(3, 3, 4));
            poly.Rotate(new Vector3(), new Vector3(1, 0, 0), 0.5);
            // The normal is read after the rotation, so the winding check below works in the
            // tilted frame.
            Vector3 normal = poly.GetPolygonPlane().Normal;

            Triangle3List triangles = Tesselator.Tesselate(poly);

            // n points and h holes give n + 2h - 2 triangles: 8 + 2 - 2.
            Assert.Equal(8, triangles.Count);
            double area = 0;
            foreach (Triangle3 t in triangles)
            {
                Vector3 n = Vector3.CrossProduct(t.p2 - t.p1, t.p3 - t.p1);
                // The cross product's length is twice the triangle's area; the tilt leaves the
                // total at 100 - 16 = 84.
                area += n.Length / 2;
                // A positive dot product means the triangle winds the same way as the polygon.
                Assert.True(n.DotProduct(normal) > 0, "a triangle turns against the polygon");
            }
            Assert.Equal(100 - 16, area, 9);
        }
    }
}
