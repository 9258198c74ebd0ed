/*
 * Checks the native solid adapter through its handle-based calls, and the managed Vertex and Face
 * types it hands back. One handle is created, filled with a box, measured, moved and read back as
 * faces, so each step sees the result of the one before.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyOpenSolid;
using Xunit;

namespace Tests.CyOpenSolid
{
    public class CyOpenSolidTests
    {
        [Fact]
        public void AdapterScalesModelUnitsBackForVolumeAndArea()
        {
            IntPtr solid = Adapter.CreateSolid();
            Assert.True(Adapter.IsEmpty(solid));
            Adapter.SolidBox(solid, new Vector3(2, 3, 4), 1, 2, 3);
            // The bounds below show a box up to (2, 3, 4). Its volume is 2 x 3 x 4 = 24 and its
            // area is 2 x (6 + 8 + 12) = 52.
            Assert.Equal(24, Adapter.Volume(solid), 9);
            Assert.Equal(52, Adapter.Area(solid), 9);
            Vector3 min = new Vector3(), max = new Vector3();
            Adapter.GetBounds(solid, min, max);
            // Bounds come back unscaled, in engine units: the units the diagonal was given in.
            Assert.True(max.NearEqual(new Vector3(2, 3, 4)), max.ToString());
            // A move of 1 along x shifts the max corner to (3, 3, 4) and leaves the volume at 24.
            Adapter.Transform(solid, Matrix4.Translation(1, 0, 0));
            Adapter.GetBounds(solid, min, max);
            Assert.True(max.NearEqual(new Vector3(3, 3, 4)), max.ToString());
            Assert.Equal(24, Adapter.Volume(solid), 9);
            Face[] faces = Adapter.GetGeometry(solid);
            Assert.Equal(6, faces.Length);
            Assert.True(Adapter.IntegrityTest(solid));
        }

        [Fact]
        public void VertexTransformMovesPointAndTurnsNormal()
        {
            Vertex v = new Vertex { x = 1, y = 0, z = 0, nx = 1, ny = 0, nz = 0 };
            // A quarter turn about z is combined with a lift of 5. The point (1, 0, 0) ends at (0,
            // -1, 5). The normal is turned the same way but is not moved.
            Matrix4 m = Matrix4.RotationZ(Math.PI / 2) * Matrix4.Translation(0, 0, 5);
            v.Transform(m);
            Assert.Equal(0, v.x, 9);
            Assert.Equal(-1, v.y, 9);
            Assert.Equal(5, v.z, 9);
            Assert.Equal(0, v.nx, 9);
            Assert.Equal(-1, v.ny, 9);
        }

        [Fact]
        public void FaceNormalFollowsLoopWinding()
        {
            // A unit square in the xy plane, wound counter-clockwise seen from +z, gives every
            // vertex nz = 1. Reversing its vertices flips the normal to -1.
            Face f = new Face { loopCount = 1, loops = new[] { new Loop { vertexCount = 4, vertices = new[]
            {
                new Vertex { x = 0, y = 0 }, new Vertex { x = 1, y = 0 }, new Vertex { x = 1, y = 1 }, new Vertex { x = 0, y = 1 }
            } } } };
            f.CalculateNormals();
            Assert.Equal(1, f.loops[0].vertices[2].nz, 9);
            Array.Reverse(f.loops[0].vertices);
            f.CalculateNormals();
            Assert.Equal(-1, f.loops[0].vertices[0].nz, 9);
        }
    }
}
