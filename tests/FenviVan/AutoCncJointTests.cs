using System;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MiviLio.NcStruct.CAM.Birdmouths;
using Xunit;

namespace Tests.FenviVan
{
	/// <summary>
	/// The automatic CNC joints of the roofs' timber, as the roof construction plug-in registers
	/// them at the program's start: the roof asks its statics for the joints, the seat cuts are
	/// handed on to CyNcStruct as MiviLio birdmouths.
	/// </summary>
	public class AutoCncJointTests
	{
		public AutoCncJointTests()
		{
			ProgramStart.Run();
		}

		private static int SeatCuts(BaseRoofShape roof, ref int onRafters)
		{
			int cuts = 0;
			foreach (IBaseObject obj in roof.FindChildren(typeof(AECNcNodeElement), true))
			{
				foreach (NcNode node in ((AECNcNodeElement)obj).Bough.FindNodes(200))
				{
					cuts++;
					Assert.NotNull(node.Attributes.Find("AutoCNC"));
					if (obj is BeamRafter || obj is BeamAngleValley)
						onRafters++;
				}
			}
			return cuts;
		}

		// As a roof of free timber work is built again: the rafters and hip rafters that rest on the
		// purlins get their seat cuts; the roof of the statics' own timber gets none.
		[Fact]
		public void AFreeTimberWorkRoofGetsSeatCutsWhereItsRaftersRestOnThePurlins()
		{
			AutoBirdmouths.Register();
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, AECManager.GetStoryFromFoil(doc, foil), Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			int onRafters = 0;
			Assert.Equal(0, SeatCuts(roof, ref onRafters));

			roof.ShapeProps.IsFreeTimberWork = true;
			roof.ConstructSolidGeometryEx(true, true);
			int cuts = SeatCuts(roof, ref onRafters);
			Assert.True(cuts > 10);
			Assert.Equal(cuts, onRafters);
		}

		// A rafter 0.1 x 0.2 rising at 45 degrees from the origin, its axis in the middle of its
		// section (underside 0.1 below it), over a level purlin 0.12 wide across it at x = 2.
		private static NcNode Rafter(NcTree tree)
		{
			double c = Math.Sqrt(0.5);
			return tree.Root.CreateBeamNode(true, "Rafter", new RayXYZ(true, new Vector3(0, 0, 0), new Vector3(4 * c, 0, 4 * c)), eAxisPosture.eCenter, 0.1, 0.2, 1);
		}

		private static NcNode Purlin(NcTree tree, double axisZ)
		{
			return tree.Root.CreateBeamNode(true, "Purlin", new RayXYZ(true, new Vector3(2, -2, axisZ), new Vector3(2, 2, axisZ)), eAxisPosture.eCenter, 0.12, 0.16, 1);
		}

		[Fact]
		public void TheSeatCutIsLevelOnThePurlinsTopFaceWithItsPlumbCutAtTheLowerEdge()
		{
			NcTree tree = new NcTree();
			NcNode rafter = Rafter(tree);
			// the purlin's top face at 1.83, from x 1.94 to 2.06; the rafter's underside is at
			// 1.94 - 0.1 * sqrt(2) there, so the seat reaches (1.83 - 1.7986) * cos 45 into it
			NcNode purlin = Purlin(tree, 1.75);

			ParaBirdmouth para = AutoBirdmouths.CreateBirdmouth(rafter, purlin);
			Assert.Equal(45.0, para.angle, 6);
			Assert.Equal((1.83 - (1.94 - 0.1 * Math.Sqrt(2.0))) * Math.Sqrt(0.5), para.depth, 6);
			Assert.Equal(0.12, para.purlinWidth, 6);
			Assert.Equal((1.94 + 1.83) * Math.Sqrt(0.5), para.Length, 6);

			NcNode cut = AutoBirdmouths.PlaceBirdmouth(rafter, purlin);
			Assert.NotNull(cut);
			Assert.Equal(45.0, cut.Parameter.Find("Nei").mVal.dVal, 6);
			Assert.Equal(0.12, cut.Parameter.Find("PfB").mVal.dVal, 6);
			NcBaseSolid brick = (NcBaseSolid)cut.Solids[0];
			Assert.True(brick.ConstructSolidGeometry());
			// the cut stands on the purlin's top face: level at 1.83 over its width, plumb at its
			// edges
			double minX = double.MaxValue, maxX = double.MinValue, maxZ = double.MinValue;
			foreach (Poly3Ex face in brick.SolidObject.mCySolid.FacesPolys())
				foreach (Vector3 p in face.Contours[0].Points)
				{
					minX = Math.Min(minX, p.x);
					maxX = Math.Max(maxX, p.x);
					maxZ = Math.Max(maxZ, p.z);
				}
			Assert.Equal(1.94, minX, 6);
			Assert.Equal(2.06, maxX, 6);
			Assert.Equal(1.83, maxZ, 6);
		}

		[Fact]
		public void ASupportThatDoesNotReachTheBeamOrRunsAlongItGetsNoSeatCut()
		{
			NcTree tree = new NcTree();
			NcNode rafter = Rafter(tree);
			// the top face 0.1 below the rafter's underside
			Assert.Null(AutoBirdmouths.PlaceBirdmouth(rafter, Purlin(tree, 1.6)));
			NcNode along = tree.Root.CreateBeamNode(true, "Purlin", new RayXYZ(true, new Vector3(0, 0, -1), new Vector3(4, 0, -1)), eAxisPosture.eCenter, 0.12, 0.16, 1);
			Assert.Null(AutoBirdmouths.CreateBirdmouth(rafter, along));
			Assert.Empty(rafter.FindNodes(200));
		}
	}
}
