using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.HiddenLine;
using Xunit;

namespace Tests.CyMath
{
    public class HiddenLineTests
    {
        // View from the corner (1,1,1) towards the origin: z is the depth, larger is farther.
        private static readonly Vector3 Depth = new Vector3(-1, -1, -1).Normalized();
        private static readonly Vector3 Right = Vector3.CrossProduct(Depth, Vector3.unitZ).Normalized();
        private static readonly Vector3 Up = Vector3.CrossProduct(Right, Depth);

        private static Vector3 View(double x, double y, double z)
        {
            Vector3 p = new Vector3(x, y, z) * 100;
            return new Vector3(Vector3.DotProduct(p, Right), Vector3.DotProduct(p, Up), Vector3.DotProduct(p, Depth));
        }

        [Fact]
        public void BoxSeenFromCornerShowsNineOfTwelveEdges()
        {
            HiddenLine hl = new HiddenLine(eUnitOfMeasurement.cm);
            object tag = new object();
            // Each face as two triangles a-b-c, a-c-d; the diagonal a-c is not an edge.
            int[][] faces =
            {
                new[] { 0, 1, 3, 2 }, new[] { 4, 6, 7, 5 }, new[] { 0, 4, 5, 1 },
                new[] { 2, 3, 7, 6 }, new[] { 0, 2, 6, 4 }, new[] { 1, 5, 7, 3 }
            };
            Func<int, Vector3> corner = i => View(i & 1, (i >> 1) & 1, (i >> 2) & 1);
            foreach (int[] f in faces)
            {
                hl.AddTriangle(corner(f[0]), corner(f[1]), corner(f[2]), true, true, false, false, tag);
                hl.AddTriangle(corner(f[0]), corner(f[2]), corner(f[3]), false, true, true, false, tag);
            }
            Poly2List lines = hl.Compute();

            double edge = 100 * Math.Sqrt(2.0 / 3.0);
            double total = 0;
            foreach (Poly2 line in lines)
            {
                Assert.Same(tag, ((hPolyLine)line).HiddenTag);
                for (int i = 0; i + 1 < line.Points.Count; i++)
                {
                    total += line.Points[i].GetDistanceTo(line.Points[i + 1]);
                }
            }
            Assert.Equal(9 * edge, total, 1);
            // The far corner (origin) lies behind the near one: the hidden edges towards
            // (1,0,0), (0,1,0) and (0,0,1) leave the centre in directions no visible line takes.
            Vector3 far = View(1, 0, 0);
            Vector2 dir = new Vector2(far.x, far.y) / edge;
            foreach (Poly2 line in lines)
            {
                for (int i = 0; i + 1 < line.Points.Count; i++)
                {
                    // No visible piece runs along the hidden edge from the centre to (1,0,0).
                    Vector2 mid = (line.Points[i] + line.Points[i + 1]) / 2;
                    double along = mid.x * dir.x + mid.y * dir.y;
                    double off = Math.Abs(mid.x * dir.y - mid.y * dir.x);
                    Assert.False(along > 0 && along < edge && off < 1, "hidden edge drawn at " + mid);
                }
            }
        }
    }
}
