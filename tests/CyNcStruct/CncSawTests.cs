using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo.IO;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyVisu.Public;
using Xunit;

namespace Tests.CyNcStruct
{
    public class CncSawTests
    {
        public CncSawTests()
        {
            IOManager.Initialize();
            SceneManager.StartupInitialize();
        }

        // A beam 4 long, 0.1 wide, 0.2 high along x from the origin, its axis in the section centre.
        private static NcNode Beam()
        {
            return new NcTree().Root.CreateBeamNode(true, "Beam", new Matrix34(), eAxisPosture.eCenter, 4.0, 0.1, 0.2, 1);
        }

        // The corners (world) of the solid that the placed cut takes away.
        private static List<Vector3> CutCorners(NcNode cut)
        {
            NcBaseSolid solid = (NcBaseSolid)cut.Solids[0];
            Assert.True(solid.ConstructSolidGeometry());
            List<Vector3> corners = new List<Vector3>();
            foreach (Poly3Ex face in solid.SolidObject.mCySolid.FacesPolys())
                foreach (Vector3 p in face.Contours[0].Points)
                    if (!corners.Exists(c => c.GetDistanceTo(p) < 1e-9))
                        corners.Add(p);
            return corners;
        }

        private static double Side(PlanePN plane, Vector3 p)
        {
            return Vector3.DotProduct(p - plane.Point, plane.Normal.Normalized());
        }

        // The cut solid lies on the side of the plane its normal points to, one face on the plane.
        private static void AssertCutsAt(NcNode cut, PlanePN plane)
        {
            int onPlane = 0;
            foreach (Vector3 c in CutCorners(cut))
            {
                Assert.True(Side(plane, c) > -1e-9, c.ToString());
                if (Side(plane, c) < 1e-9)
                    onPlane++;
            }
            Assert.Equal(4, onPlane);
        }

        [Fact]
        public void SawCutTakesAwayTheReferenceSideOfThePlaneAndATrimReplacesIt()
        {
            NcNode beam = Beam();
            Vector3 end = new Vector3(10, 0, 0);
            // Tilted plane through the top edge at x = 3; its normal points to the reference point.
            PlanePN tilted = new PlanePN(new Vector3(3, 0, 0.1), new Vector3(1, 0, 1));
            NcNode cut = CncSaws.CNC_PlaceSaw(beam, end, tilted, null, 0.0, true);
            Assert.Equal(NcNode.Type.CNC_SAWCUT, cut.Typ);
            AssertCutsAt(cut, tilted);

            // A trim of the same end (addCut false) replaces the cut; distance moves it 0.5 inwards.
            NcNode trim = CncSaws.CNC_PlaceSaw(beam, end, new PlanePN(new Vector3(3.5, 0, 0), new Vector3(-1, 0, 0)), null, 0.5, false);
            Assert.Equal(1, beam.ChildrenCount);
            AssertCutsAt(trim, new PlanePN(new Vector3(3, 0, 0), new Vector3(1, 0, 0)));
        }

        [Fact]
        public void TwoPlanesLeaveATipOrANotch()
        {
            // Upright planes meeting in the line x = 3, y = 0; the start of the beam is cut off.
            Vector3 start = new Vector3(-10, 0, 0);
            PlanePN a = new PlanePN(new Vector3(3, 0, 0), new Vector3(1, 1, 0));
            PlanePN b = new PlanePN(new Vector3(3, 0, 0), new Vector3(1, -1, 0));
            foreach (CncSaws.eVCutTyp typ in new[] { CncSaws.eVCutTyp.convex, CncSaws.eVCutTyp.concave })
            {
                NcNode cut = CncSaws.CNC_PlaceSaw(Beam(), start, a, b, 0.0, false, typ);
                Assert.Equal(NcNode.Type.CNC_VCUT, cut.Typ);
                // The tip that stays (x >= 3 + |y|) is bounded by b on the +y side, the notch
                // (x >= 3 - |y|) by a.
                PlanePN plusY = typ == CncSaws.eVCutTyp.convex ? b : a;
                int front = 0;
                foreach (Vector3 c in CutCorners(cut))
                    if (c.x > -5 && c.y > 1e-6)
                    {
                        Assert.True(System.Math.Abs(Side(plusY, c)) < 1e-6, typ + " " + c);
                        front++;
                    }
                Assert.True(front > 0);
            }
        }

        [Fact]
        public void PlanesAlongTheBeamGiveAHipOrAValleyCut()
        {
            // Roof planes pitched 30 degrees meeting above the axis in the top face; the reference
            // point on that line leaves the normals to say the material above goes.
            PlanePN toLeft = new PlanePN(new Vector3(0, 0, 0.1), new Vector3(0, 0.5, System.Math.Sqrt(0.75)));
            PlanePN toRight = new PlanePN(new Vector3(0, 0, 0.1), new Vector3(0, -0.5, System.Math.Sqrt(0.75)));
            Vector3 onRidge = new Vector3(1, 0, 0.1);
            // Target1 bounds the beam's -y half (its right; toRight falls to -y), as the hip and
            // valley rafters pass their roof planes.
            CncSaws.ParaValleyRidgeCut hip = Beam().NCN_ParaValleyHipRidge(onRidge, toRight, toLeft) as CncSaws.ParaValleyRidgeCut;
            Assert.Equal(CncSaws.eValleyRidgeCutTyp.hipRidge, hip.typ);
            Assert.Equal(eRefPageTyp.eTop, hip.refPage);
            Assert.Equal(30.0, hip.angle1, 9);
            Assert.Equal(30.0, hip.angle2, 9);
            Assert.Equal(1.0, hip.Length, 9);
            Assert.Equal(0.05, hip.crossY, 9);
            Assert.Equal(0.2, hip.height, 9);

            CncSaws.ParaValleyRidgeCut valley = Beam().NCN_ParaValleyHipRidge(onRidge, toLeft, toRight) as CncSaws.ParaValleyRidgeCut;
            Assert.Equal(CncSaws.eValleyRidgeCutTyp.valley, valley.typ);
            Assert.Equal(30.0, valley.angle1, 9);
        }

        // A beam made with its axis on the middle of its top face (as the hip rafters are): hip
        // planes meeting on the axis cut it from its top face down to its bottom (the section's
        // centre was taken from the brick's matrix before its offset was evaluated: Hoe 0.1).
        [Fact]
        public void AHipCutOnABeamWithItsAxisOnTheTopFaceReachesDownFromItsTopFace()
        {
            NcNode beam = new NcTree().Root.CreateBeamNode(true, "Beam", new Matrix34(), eAxisPosture.eTopMiddle, 4.0, 0.1, 0.2, 1);
            PlanePN toLeft = new PlanePN(new Vector3(), new Vector3(0, 0.5, System.Math.Sqrt(0.75)));
            PlanePN toRight = new PlanePN(new Vector3(), new Vector3(0, -0.5, System.Math.Sqrt(0.75)));
            CncSaws.ParaValleyRidgeCut hip = beam.NCN_ParaValleyHipRidge(new Vector3(1, 0, 0), toRight, toLeft) as CncSaws.ParaValleyRidgeCut;
            Assert.Equal(0.2, hip.height, 9);
        }
    }
}
