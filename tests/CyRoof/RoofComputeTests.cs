/*
 * Builds roof styles from a closed plan outline, with one section per edge and one crease per
 * section, and runs ComputeRoof on them. The tests check surface areas, heights, edge types and
 * neighbour links. They also check the failure on a non-convex outline and sample an interpolating
 * spline.
 */
using System;
using System.Linq;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Xunit;

namespace Tests.CyRoof
{
    public class RoofComputeTests
    {
        /// <summary>
        /// xy holds x, y pairs, one per corner. Edge i runs from corner i to corner (i + 1) mod n,
        /// so the last edge closes back to the first corner. pitches needs one angle in radians per
        /// edge, and every crease gets height 3.
        /// </summary>
        private static CyRoofStyle Roof(double[] xy, params double[] pitches)
        {
            CyRoofStyle roof = new CyRoofStyle();
            int n = xy.Length / 2;
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                CyRoofSection section = new CyRoofSection(new Line3(xy[2 * i], xy[2 * i + 1], 0, xy[2 * j], xy[2 * j + 1], 0));
                section.AddCrease(new CyRoofCrease { Pitch = pitches[i], Height = 3.0 });
                roof.AddSection(section);
            }
            return roof;
        }

        private static readonly double[] Rect = { 0, 0, 10, 0, 10, 6, 0, 6 };

        private static CyRoofSurface Surface(CyRoofStyle roof, int section)
        {
            // Each section here has one crease, and its first surface is the roof plane over that
            // edge.
            return roof.GetSection(section).GetCrease(0).GetSurface(0);
        }

        // The true area by Newell's normal, independent of how a polygon is laid flat.
        private static double Area(Poly3 poly)
        {
            // Each edge adds its cross terms to n, and the length of the sum is twice the area.
            // For the unit square (0,0), (1,0), (1,1), (0,1), n = (0, 0, 2), so the area is 1.
            Vector3 n = new Vector3();
            for (int i = 0; i < poly.Points.Count; i++)
            {
                Vector3 a = poly.Points[i], b = poly.Points[(i + 1) % poly.Points.Count];
                n = n + new Vector3((a.y - b.y) * (a.z + b.z), (a.z - b.z) * (a.x + b.x), (a.x - b.x) * (a.y + b.y));
            }
            return n.Length / 2;
        }

        [Fact]
        public void RectangleWithEqualPitchesGivesHipRoof()
        {
            double p = Math.PI / 4;
            CyRoofStyle roof = Roof(Rect, p, p, p, p);
            Assert.True(roof.ComputeRoof());
            Assert.Equal(4, roof.GetRoofPolygons().Count);
            // Overhang 0.5 widens the plan to 11 x 7; the ridge lies 3.5 in, 3.5 above the wall.
            Assert.Equal(26.25 * Math.Sqrt(2), Area(Surface(roof, 0)), 6);
            // The long side is a trapezoid with eaves 11, ridge 11 - 7 = 4 and depth 3.5, so (11 +
            // 4) / 2 x 3.5 = 26.25. The end is a triangle with base 7 and depth 3.5, so 12.25.
            // Both are multiplied by sqrt(2) for the 45 degree slope.
            Assert.Equal(12.25 * Math.Sqrt(2), Area(Surface(roof, 1)), 6);
            // The eaves sit at 2.5, the wall height 3 less the 0.5 overhang at 45 degrees. The
            // ridge is 3.5 further in and 3.5 higher, at 6.
            Assert.Equal(6.0, roof.Max.z, 6);
            Assert.Equal(2.5, roof.Min.z, 6);
            // The ridge of the first long side names the opposite long side (section 2) as its
            // neighbour. The end surface carries two hip edges of type EDGE_Angle.
            CyRoofEdge ridge = Surface(roof, 0).Points.Cast<Vector3>().OfType<CyRoofEdge>().Single(e => e.IsTyp(CyRoofEdgeInfo.EDGE_Ridge));
            Assert.Same(Surface(roof, 2), ridge.Info.NeighbourSurface);
            Assert.Equal(2, Surface(roof, 1).Points.Cast<CyRoofEdge>().Count(e => e.IsTyp(CyRoofEdgeInfo.EDGE_Angle)));
        }

        [Fact]
        public void VergesGiveGableSurfaces()
        {
            double p = Math.PI / 4, v = Math.PI / 2;
            // Sections 1 and 3, the 6 m ends, get a vertical pitch and become verges. Their
            // surfaces are gables, and their creases report IsVerge.
            CyRoofStyle roof = Roof(Rect, p, v, p, v);
            Assert.True(roof.ComputeRoof());
            CyRoofSurface gable = Surface(roof, 1);
            // The gable rises from the eaves height 2.5 to the ridge at 6 over the 7 m wide end.
            Assert.Equal(7 * 3.5 / 2, Area(gable), 6);
            CyRoofEdge verge = Surface(roof, 0).Points.Cast<CyRoofEdge>().First(e => e.IsTyp(CyRoofEdgeInfo.EDGE_Verge));
            Assert.NotNull(verge.Info.NeighbourSurface);
            Assert.True(verge.Info.NeighbourSurface.Crease.IsVerge);
        }

        [Fact]
        public void NonConvexOutlineFails()
        {
            double p = Math.PI / 4;
            // An L-shaped outline with a reflex corner at (4, 4). ComputeRoof returns false and
            // leaves the polygon list empty.
            CyRoofStyle roof = Roof(new double[] { 0, 0, 10, 0, 10, 4, 4, 4, 4, 8, 0, 8 }, p, p, p, p, p, p);
            Assert.False(roof.ComputeRoof());
            Assert.Empty(roof.GetRoofPolygons());
        }

        [Fact]
        public void SplinePassesThroughItsPoints()
        {
            Vector2List points = new Vector2List();
            points.Add(new Vector2(0, 0));
            points.Add(new Vector2(1, 1));
            points.Add(new Vector2(2, 0));
            // Five samples are taken through (0,0), (1,1), (2,0), with start tangent (0, 1) and
            // end tangent (0, -1). The last sample lands on the last point, and the middle one is
            // near the peak at y = 1.
            Vector2List curve = CySplineInterPara3.Create(new Vector2(0, 1), new Vector2(0, -1), 5, points);
            Assert.Equal(5, curve.Count);
            Assert.Equal(2.0, curve[4].x, 9);
            Assert.Equal(1.0, curve[2].y, 2);
            // Because the curve leaves straight up, its second sample has risen more than it has
            // advanced.
            Assert.True(curve[1].x < curve[1].y);
        }
    }
}
