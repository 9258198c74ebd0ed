using Brivelin.CyMath;
using Brivelin.PrilaZo.IO;
using Brivelin.CySolid;
using Brivelin.CySolid.Csg;
using Brivelin.CyVisu.Public;
using Xunit;

namespace Tests.CySolid
{
    public class CsgTreeTests
    {
        public CsgTreeTests()
        {
            IOManager.Initialize();
            SceneManager.StartupInitialize();
        }

        private static CsgTree Box(double w, double d, double h, double x)
        {
            CsgTree tree = new CsgTree(PrimitiveType.Box);
            CsgNodeBox box = (CsgNodeBox)tree.Root;
            box.Width = w;
            box.Depth = d;
            box.Height = h;
            box.Transformation.CopyValuesFrom(Matrix4.Translation(x, 0, 0));
            return tree;
        }

        [Fact]
        public void UnionOfTwoBoxesIsEvaluatedIntoOneSolid()
        {
            // A 2 x 1 x 1 box at the origin and a 1 x 1 x 1 box moved by 3 along x.
            CsgTree tree = new CsgTree(Box(2, 1, 1, 0), Box(1, 1, 1, 3), BooleanOperation.Union);
            Assert.False(tree.Root.Leaves[1].IsRoot);

            Solid solid = tree.Root.ComputeSolid(null);

            Assert.Equal(3.0, solid.Volume(), 6);
            Assert.Equal(12, tree.Root.SolidInfo.Faces.Count);
            // The faces span x from -1 to 3.5 and z from -0.5 to 0.5.
            IBounds bounds = tree.Root.SolidInfo.Bounds;
            Assert.Equal(-1.0, bounds.BoxMin.x, 6);
            Assert.Equal(3.5, bounds.BoxMax.x, 6);
            Assert.Equal(0.5, bounds.BoxMax.z, 6);
        }

        [Fact]
        public void OverlappingVolumeOfAUnionCountsOnce()
        {
            // 2 x 1 x 1 boxes around x = 0 and x = 1 overlap from 0 to 1.
            CsgTree tree = new CsgTree(Box(2, 1, 1, 0), Box(2, 1, 1, 1), BooleanOperation.Union);

            Solid solid = tree.Root.ComputeSolid(null);

            Assert.Equal(3.0, solid.Volume(), 6);
            Assert.Equal(14.0, solid.Area(), 6);
        }

        [Fact]
        public void DifferenceCutsThroughAndClosesBothParts()
        {
            // A slot 0.5 wide, taller and deeper than the 2 x 1 x 1 box, cut through its middle.
            CsgTree tree = new CsgTree(Box(2, 1, 1, 0), Box(0.5, 2, 2, 0), BooleanOperation.Difference);

            Solid solid = tree.Root.ComputeSolid(null);

            Assert.Equal(1.5, solid.Volume(), 6);
            // Two 0.75 x 1 x 1 blocks, each closed by its face in the slot.
            Assert.Equal(2 * (4 * 0.75 + 2), solid.Area(), 6);
        }

        [Fact]
        public void BoxFacesAreTexturedOnThePlaneTheyFaceInTheBoxOwnSpace()
        {
            CsgTree tree = Box(2, 1, 1, 3);
            tree.Root.ComputeSolid(null);

            int top = 0, side = 0;
            foreach (CsgSolidFace face in tree.Root.SolidInfo.Faces)
                foreach (Brivelin.CyOpenSolid.Vertex v in face.Face.loops[0].vertices)
                {
                    // The faces are moved by 3 along x after their coordinates were mapped.
                    if (v.nz > 0.99) { top++; Assert.Equal(v.x - 3, v.u, 6); Assert.Equal(v.y, v.v, 6); }
                    if (v.nx > 0.99) { side++; Assert.Equal(v.y, v.u, 6); Assert.Equal(v.z, v.v, 6); }
                }
            Assert.Equal(4, top);
            Assert.Equal(4, side);
        }

        [Fact]
        public void MaterialIndicesOfTheLeavesAreCollectedAndShifted()
        {
            CsgTree tree = new CsgTree(Box(1, 1, 1, 0), Box(1, 1, 1, 3), BooleanOperation.Union);
            ((CsgNodeBox)tree.Root.Leaves[1]).TopMatIndex = 2;

            Assert.Equal(new[] { 0, 2 }, tree.Root.CollectUsedMaterialIndices().ToArray());

            tree.Root.FixMaterialIndices(1);
            Assert.Equal(new[] { 1, 3 }, tree.Root.CollectUsedMaterialIndices().ToArray());
            Assert.Equal(2.0, tree.Root.ComputeSolid(null).Volume(), 6);
        }
    }
}
