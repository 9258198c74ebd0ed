/*
 * Checks that a Catmull-Rom spline through three points is sampled into a polyline that passes
 * through its control points as new point objects. A closed spline is sampled without repeating
 * its start.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Xunit;

namespace Tests.CyMath
{
    public class Spline3Tests
    {
        [Fact]
        public void DiscretizeRunsThroughControlPointsOnCatmullRomCurve()
        {
            Vector3List pts = new Vector3List();
            pts.Add(new Vector3(0, 0, 0));
            pts.Add(new Vector3(1, 2, 3));
            pts.Add(new Vector3(2, 0, 6));
            Poly3 p = new Spline3(new Poly3(pts, false)).Discretize();
            // An open curve has segments + 1 points, so both ends are included; the asserts treat
            // index 50 as the middle knot and index 25 as halfway along the first span.
            Assert.Equal(Spline3.DefaultDiscretizationSegments + 1, p.PointCount);
            Assert.True(p.FirstPoint.NearEqual(pts[0]) && p.LastPoint.NearEqual(pts[2]), p.LastPoint.ToString());
            Assert.True(p[50].NearEqual(pts[1]), p[50].ToString());
            // Hermite at the middle of the first segment with Catmull-Rom tangents (P1-P0)/2 and (P2-P0)/2.
            Assert.True(p[25].NearEqual(new Vector3(0.4375, 1.125, 1.3125), 1e-6), p[25].ToString());
            Assert.NotSame(pts[0], p.FirstPoint);

            Poly3 c = new Spline3(new Poly3(pts, true)).Discretize();
            Assert.True(c.Closed);
            // A closed curve has exactly one point per segment, so its last sample lies just short
            // of the start instead of repeating it.
            Assert.Equal(Spline3.DefaultDiscretizationSegments, c.PointCount);
            Assert.True(c[c.PointCount - 1].GetDistanceTo(pts[0]) < 0.1, c[c.PointCount - 1].ToString());
        }
    }
}
