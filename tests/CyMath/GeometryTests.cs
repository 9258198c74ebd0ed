/*
 * Exercises the 2D and 3D geometry library through small cases whose expected values are worked
 * out from their own coordinates. It covers polygon area, winding and containment, moving edges,
 * merging, and boolean clipping with holes; circle, ellipse and arc discretisation under
 * transforms; segment and plane intersections; matrix products and inverses; and scalar
 * interpolation. One test answers a modal message box from the application idle event. Changing
 * any coordinate means the assertions that follow it must be recomputed.
 */
using System;
using System.Linq;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Interpolation;
using Xunit;

namespace Tests.CyMath
{
    public class PolygonTests
    {
        /// <summary>
        /// Builds a closed polygon from flat x, y pairs taken in order, so callers pass an even
        /// number of values; other test classes here reuse it.
        /// </summary>
        internal static Poly2 Poly(params double[] xy)
        {
            Poly2 p = new Poly2(xy.Length / 2, true);
            for (int i = 0; i < xy.Length; i += 2)
            {
                p.Points.Add(new Vector2(xy[i], xy[i + 1]));
            }
            return p;
        }

        [Fact]
        public void AreaAndOrientationFollowTheWinding()
        {
            // A 4 x 3 rectangle listed counter-clockwise has area 12, and its signed area is
            // positive.
            Poly2 ccw = Poly(0, 0, 4, 0, 4, 3, 0, 3);
            Assert.Equal(12, ccw.Area, 9);
            Assert.Equal(12, ccw.SignedArea, 9);
            Assert.Equal(Util.WindingRule.CounterClockwise, ccw.Winding);
            // The same corners in reverse order keep the area at 12, but the sign of the signed
            // area flips.
            Poly2 cw = Poly(0, 0, 0, 3, 4, 3, 4, 0);
            Assert.Equal(12, cw.Area, 9);
            Assert.Equal(-12, cw.SignedArea, 9);
            Assert.Equal(Util.WindingRule.Clockwise, cw.Winding);
        }

        [Fact]
        public void SlopedPolygonAreaLeavesThePolygonUnchanged()
        {
            // A 2 x sqrt(2) rectangle rising along y at 45 degrees.
            Brivelin.CyMath.Geo3D.Poly3 p = new Brivelin.CyMath.Geo3D.Poly3();
            p.Points.Add(new Vector3(0, 0, 0));
            p.Points.Add(new Vector3(2, 0, 0));
            p.Points.Add(new Vector3(2, 1, 1));
            p.Points.Add(new Vector3(0, 1, 1));
            p.Closed = true;
            // The sides are 2 long and sqrt(1 + 1) = sqrt(2) long, so the area is 2 * sqrt(2).
            Assert.Equal(2 * Math.Sqrt(2), p.Area, 9);
            // A z of 1 that is still in place shows that computing the area did not flatten the
            // stored points.
            Assert.Equal(1, p.Points[2].z, 9);
        }

        [Fact]
        public void PointContainmentHonoursConcaveNotch()
        {
            // U shape: the notch between the arms is outside.
            Poly2 u = Poly(0, 0, 3, 0, 3, 3, 2, 3, 2, 1, 1, 1, 1, 3, 0, 3);
            // The arms span x 0 to 1 and 2 to 3 above a base from y 0 to 1: (0.5, 2) lies in the
            // left arm and (1.5, 0.5) in the base, (1.5, 2) lies in the notch and (4, 1) lies
            // right of the shape.
            Assert.True(u.IsPointInside(new Vector2(0.5, 2)));
            Assert.True(u.IsPointInside(new Vector2(1.5, 0.5)));
            Assert.False(u.IsPointInside(new Vector2(1.5, 2)));
            Assert.False(u.IsPointInside(new Vector2(4, 1)));
        }

        // Moving the first edge of an open polyline: its start moves across, its end slides on the next edge.
        [Fact]
        public void MovingTheFirstEdgeOfAnOpenPolylineKeepsItsStartAtItsEnd()
        {
            Poly2 p = Poly(0, 0, 4, 0, 4, 4);
            p.Closed = false;
            // Edge 0 runs from (0,0) to (4,0); the direction of the shift is not pinned, so only
            // |y| = 1 is checked, with point 1 kept on the edge x = 4.
            Assert.True(p.MoveEdgeParallel(0, 1));
            Assert.Equal(0, p.Points[0].x, 9);
            Assert.Equal(4, p.Points[1].x, 9);
            Assert.Equal(1, Math.Abs(p.Points[0].y), 9);
            Assert.Equal(p.Points[0].y, p.Points[1].y, 9);
        }

        [Fact]
        public void CombinePolygonsMergesTheMiddleOfThreeSquaresOnlyOnce()
        {
            // Three unit squares in a row: the middle one shares an edge with each neighbour.
            Poly2List row = new Poly2List();
            row.Add(Poly(0, 0, 1, 0, 1, 1, 0, 1));
            // The second and third squares are listed clockwise, so merging must cope with mixed
            // windings.
            row.Add(Poly(2, 0, 2, 1, 1, 1, 1, 0));
            row.Add(Poly(3, 0, 3, 1, 2, 1, 2, 0));
            // Two results rather than one pin the behaviour named in the test: the middle square
            // joins a single neighbour, and the total area of 3 shows that nothing is counted
            // twice or lost.
            row.CombinePolygons();
            Assert.Equal(2, row.Count);
            Assert.Equal(3, row.Cast<Poly2>().Sum(p => p.Area), 9);
        }

        [Fact]
        public void ClipperDifferenceCutsAHoleWorthOfArea()
        {
            // The strip x 3 to 5 removes the right quarter of the 4 x 4 square, leaving one 3 x 4
            // piece of area 12.
            Poly2List result = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference,
                Poly(0, 0, 4, 0, 4, 4, 0, 4), Poly(3, -1, 5, -1, 5, 5, 3, 5));
            Assert.Single(result);
            Assert.Equal(12, result[0].Area, 6);
        }

        [Fact]
        public void ClipperUnitesMitredWallsToOneOutlineWithTheRoomAsHole()
        {
            // A 6 x 4 room walled by four 0.4 thick walls mitred at the corners, given in mixed
            // windings; united at once and one wall after another.
            Poly2List walls = new Poly2List();
            walls.Add(Poly(-0.4, -0.4, 6.4, -0.4, 6, 0, 0, 0));
            walls.Add(Poly(6.4, -0.4, 6.4, 4.4, 6, 4, 6, 0));
            walls.Add(Poly(6.4, 4.4, -0.4, 4.4, 0, 4, 6, 4));
            walls.Add(Poly(0, 0, -0.4, -0.4, -0.4, 4.4, 0, 4));
            Poly2Ex added = new Poly2Ex(walls[3]);
            // Walls 3, 2, 1 and 0 are united one at a time, so the step-by-step path can be
            // compared with the single unify call below.
            for (int i = 2; i >= 0; i--)
            {
                added = Poly2Clipper.Clip(Poly2Clipper.OperationType.Union, added, new Poly2Ex(walls[i]));
            }
            foreach (Poly2Ex union in new[] { new Poly2Ex(Poly2Clipper.UnifyPolygons(walls)), added })
            {
                Assert.Equal(2, union.ContourCount);
                Assert.False(union.ContourIsHole(0));
                // The outer contour is 6.8 x 4.8 = 32.64; less the 6 x 4 = 24 hole, the walls
                // cover 8.64.
                Assert.Equal(6.8 * 4.8, union[0].Area, 6);
                Assert.True(union.ContourIsHole(1));
                Assert.Equal(24, union[1].Area, 6);
                Assert.Equal(8.64, union.Area, 6);
            }

            // The bounding box less the walls is the whole room.
            Poly2List room = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, Poly(-0.4, -0.4, 6.4, -0.4, 6.4, 4.4, -0.4, 4.4), walls);
            Assert.Single(room);
            Assert.Equal(24, room[0].Area, 6);
        }

        [Fact]
        public void ClipperDifferenceInsideLeavesAHoleThatLaterClipsHonour()
        {
            // The hole is listed clockwise and lies fully inside, so the result keeps it as a
            // second contour: 80 - 4 = 76.
            Poly2Ex surface = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference,
                new Poly2Ex(Poly(0, 0, 10, 0, 10, 8, 0, 8)), new Poly2Ex(Poly(4, 3, 4, 5, 6, 5, 6, 3)));
            Assert.Equal(2, surface.ContourCount);
            Assert.False(surface.ContourIsHole(0));
            Assert.True(surface.ContourIsHole(1));
            Assert.Equal(76, surface.Area, 6);

            // A strip across the hole keeps the two parts beside it; one inside the hole leaves nothing.
            Poly2List across = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, surface, Poly(3, 3.5, 7, 3.5, 7, 4.5, 3, 4.5));
            Assert.Equal(2, across.Count);
            Assert.Equal(2, across[0].Area + across[1].Area, 6);
            Assert.Empty(Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, surface, Poly(4.5, 3.5, 5.5, 3.5, 5.5, 4.5, 4.5, 4.5)));
        }

        [Fact]
        public void ACircleAtAHeightIsDiscretizedAtThatHeight()
        {
            var circle = new Brivelin.CyMath.Geo3D.Circle3(new Vector3(3, 4, 5), 2, new Vector3(0, 0, 1));
            // Every one of the 8 samples must stay at the circle's height z = 5 and at radius 2
            // from its centre.
            foreach (Vector3 p in circle.Discretize(8).Points)
            {
                Assert.Equal(5, p.z, 9);
                Assert.Equal(2, p.GetDistanceTo(new Vector3(3, 4, 5)), 9);
            }
        }

        [Fact]
        public void ATransformedCircleOrEllipseTurnsAndScalesWithTheMatrix()
        {
            // Turned a quarter about X into a vertical plane, then doubled.
            Matrix4 m = Matrix4.RotationX(Math.PI / 2) * Matrix4.Scaling(2, 2, 2);
            var circle = new Brivelin.CyMath.Geo3D.Circle3(new Vector3(3, 4, 5), 2, Vector3.unitZ);
            circle.Transform(m);
            Assert.Equal(4, circle.Radius, 9);
            Assert.Equal(0, circle.Normal.z, 9);
            var ellipse = new Brivelin.CyMath.Geo3D.Ellipse3(new Vector3(3, 4, 5), 3, 1, Vector3.unitZ, 0.5);
            // Discretising first and transforming the points gives the reference; each point of
            // the transformed ellipse only has to match one of them, so order and start point may
            // differ.
            Brivelin.CyMath.Geo3D.Poly3 expected = ellipse.Discretize(8);
            expected.Transform(m);
            ellipse.Transform(m);
            foreach (Vector3 p in ellipse.Discretize(8).Points)
            {
                Assert.True(expected.Points.Cast<Vector3>().Any(q => q.NearEqual(p, 1e-9)), p.ToString());
            }
        }

        [Fact]
        public void AMirroredAndScaledArcCoversTheMirroredPoints()
        {
            // A quarter arc from +X to +Y, mirrored at the YZ plane and doubled: the quarter from
            // -X to +Y, not the three quarters that the points bound the other way round.
            Matrix4 m = Matrix4.Mirror(new Plane(Vector3.unitX, 0)) * Matrix4.Scaling(2, 2, 2);
            var arc = new Brivelin.CyMath.Geo3D.Arc3(new Vector3(), 1, 1, new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(Vector3.unitZ));
            Brivelin.CyMath.Geo3D.Poly3 expected = arc.Discretize(false, 8);
            expected.Transform(m);
            arc.Transform(m);
            // Scaling by 2 doubles the unit radius.
            Assert.Equal(2, arc.RadiusX, 9);
            foreach (Vector3 p in arc.Discretize(false, 8).Points)
            {
                Assert.True(expected.Points.Cast<Vector3>().Any(q => q.NearEqual(p, 1e-9)), p.ToString());
            }
        }
    }

    public class UserValidationTests
    {
        // A box or a circle of no size is refused with its message (CyMath's strings were not
        // shipped: the box's message threw MissingManifestResourceException; the circle's, read
        // from PrilaZo's strings, showed an empty box).
        [Fact]
        public void ABoxOrACircleOfNoSizeIsRefusedWithAMessage()
        {
            // The box from (1,1) to (4,1) has zero height, and the circle has radius 0; both must
            // be refused with a caption showing.
            Assert.False(string.IsNullOrEmpty(RefusalCaption(delegate { return new BBox2(1, 1, 4, 1).UserValidation(BBox2.UserValidationFlags.ZeroSize, true); })));
            Assert.False(string.IsNullOrEmpty(RefusalCaption(delegate { return new Brivelin.CyMath.Geo3D.Circle3(new Vector3(), 0, Vector3.unitZ).UserValidation(Brivelin.CyMath.Geo3D.Circle3.UserValidationFlags.ZeroSize, true); })));
        }

        /// <summary>
        /// Runs the validation while a handler on the application's idle event records the caption
        /// of each modal form and closes it with OK; it returns null if no modal form ever showed.
        /// </summary>
        static string RefusalCaption(System.Func<bool> validate)
        {
            string caption = null;
            System.EventHandler answer = delegate
            {
                // Iterates over a copy, since closing forms inside the loop would change the open
                // forms collection being walked.
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray())
                    if (form.Modal)
                    {
                        caption = form.Text;
                        form.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
            };
            System.Windows.Forms.Application.Idle += answer;
            try
            {
                Assert.False(validate());
            }
            finally
            {
                // The handler is removed even when the assertion fails, so later tests in the
                // process are not answered by it.
                System.Windows.Forms.Application.Idle -= answer;
            }
            return caption;
        }
    }

    public class IntersectionTests
    {
        [Fact]
        public void CrossingSegmentsMeetAtOnePoint()
        {
            Vector2 hit = new Vector2();
            Line2 a = new Line2(0, 0, 4, 4);
            // The two diagonals of the 4 x 4 square cross at (2, 2), which the call writes into
            // hit.
            Assert.Equal(Line2.IntersectLineResult.InsideBoth, a.IntersectLine(new Line2(0, 4, 4, 0), hit));
            Assert.Equal(2, hit.x, 9);
            Assert.Equal(2, hit.y, 9);
            // This segment is parallel to a, offset by 1 in x, so the two never meet.
            Assert.Equal(Line2.IntersectLineResult.None, a.IntersectLine(new Line2(1, 0, 5, 4), hit));
            // The upright segment at x = 10 only meets a's extension, so the test rules out
            // InsideBoth without pinning which other result comes back.
            Assert.NotEqual(Line2.IntersectLineResult.InsideBoth, a.IntersectLine(new Line2(10, 0, 10, 1), new Vector2()));
        }

        [Fact]
        public void ExclusiveSegmentTestLeavesOutTheEndPoints()
        {
            Line2 a = new Line2(0, 0, 4, 0);
            Assert.True(a.OnLineSegmentEx(new Vector2(2, 0)));
            Assert.False(a.OnLineSegmentEx(new Vector2(0, 0)));
            Assert.False(a.OnLineSegmentEx(new Vector2(4, 0)));
        }

        [Fact]
        public void LineCrossesPolygonOutlineTwice()
        {
            Poly2 square = PolygonTests.Poly(0, 0, 4, 0, 4, 4, 0, 4);
            Line2 line = new Line2(-1, 2, 5, 2);
            Assert.True(square.IsIntersecting(line));
            // The line y = 2 crosses the sides x = 0 and x = 4; rounding and sorting the x values
            // make the check independent of order and float noise.
            Vector2List hits = square.IntersectLine(line, true);
            Assert.Equal(new[] { 0.0, 4.0 }, hits.Cast<Vector2>().Select(v => Math.Round(v.x, 9)).OrderBy(x => x));
            // y = 5 runs above the square's top at y = 4.
            Assert.False(square.IsIntersecting(new Line2(-1, 5, 5, 5)));
        }

        [Fact]
        public void UprightSegmentMeetsARaisedPlaneAtThePlanesHeight()
        {
            // With a normal along z and 2.0 as its second argument, the plane is taken as z = 2,
            // which the segment from z 1 to 5 crosses.
            Plane raised = new Plane(new Vector3(0, 0, 1), 2.0);
            IntersectionResult hit = new Brivelin.CyMath.Geo3D.Line3(new Vector3(1, 1, 1), new Vector3(1, 1, 5)).Intersection(raised);
            Assert.True(hit.IsIntersecting);
            Assert.Equal(2, hit.Intersection3.z, 9);
        }
    }

    public class MatrixTests
    {
        [Fact]
        public void ProductAppliesLeftFirstAndInverseUndoesIt()
        {
            Matrix4 m = Matrix4.Translation(1, 0, 0) * Matrix4.RotationZ(Math.PI / 2) * Matrix4.Scaling(2, 2, 2);
            Vector3 p = new Vector3(1, 0, 0).Transformed(m);
            // (1,0,0) -> (2,0,0) -> (0,-2,0) -> (0,-4,0): RotationZ turns clockwise.
            Assert.True(p.NearEqual(new Vector3(0, -4, 0)), p.ToString());
            // The product with the inverse is compared with a default-constructed matrix, which
            // this assertion relies on being the identity.
            Assert.True((m * m.Inverse()).NearEqual(new Matrix4()));
            Assert.True(p.Transformed(m.Inverse()).NearEqual(new Vector3(1, 0, 0)));
            // A zero scale on y makes the matrix singular, so inverting it throws.
            Assert.Throws<Brivelin.PrilaZo.BaseInvalidOperationException>(() => Matrix4.Scaling(1, 0, 1).Inverse());
        }

        [Fact]
        public void AffineFrameMapsLocalToWorldAndBack()
        {
            // The frame's origin is (1,1,0) and its local x points towards (1,3,0); local (2,0,0)
            // reaching that point shows that the axis has unit length.
            Matrix34 frame = Matrix34.FromTwoPoints(new Vector3(1, 1, 0), new Vector3(1, 3, 0));
            Vector3 world = frame.MultPoint(new Vector3(2, 0, 0));
            Assert.True(world.NearEqual(new Vector3(1, 3, 0)), world.ToString());
            Assert.True(frame.MultPointX(1).NearEqual(new Vector3(1, 2, 0)));
            Vector3 back = Matrix34.Invert(frame).MultPoint(world);
            Assert.True(back.NearEqual(new Vector3(2, 0, 0)), back.ToString());
            Vector3 q = new Vector3(1, 2, 3);
            // The 4 x 4 matrix built from the frame must move a point as the frame does.
            Matrix4 m4 = new Matrix4(frame);
            Assert.True(q.Transformed(m4).NearEqual(frame.MultPoint(q)));
        }
    }

    public class InterpolationTests
    {
        [Fact]
        public void LinearAndCatmullRomHitTheirKnots()
        {
            double[] values = { 0, 10, 30 };
            // Parameter 0.25 across three knots lands halfway between 0 and 10, giving 5.
            Assert.Equal(5, Util.DoubleInterpolator.Interpolate(values, 0.25, InterpolationType.Linear), 9);
            Assert.Equal(20, Util.DoubleInterpolator.Interpolate(0.0, 40.0, 0.5, InterpolationType.Linear), 9);
            // Catmull-Rom passes through its knots: 0.5 hits the middle value 10 and 1.0 hits the
            // last value 30.
            Assert.Equal(10, Util.DoubleInterpolator.CatmullRom(values, 0.5, false), 9);
            Assert.Equal(30, Util.DoubleInterpolator.CatmullRom(values, 1.0, false), 9);
        }
    }
}
