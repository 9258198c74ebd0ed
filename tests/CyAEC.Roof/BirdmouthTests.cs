using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo.IO;
using FenviVan.MiviLio.NcStruct.CAM.Birdmouths;
using Xunit;

namespace Tests.CyAEC.Roof
{
	public class BirdmouthTests
	{
		public BirdmouthTests()
		{
			IOManager.Initialize();
			SceneManager.StartupInitialize();
		}

		[Fact]
		public void BirdmouthHandsItsSeatCutToTheRafterUnderside()
		{
			NcTree tree = new NcTree();
			// A rafter 4 long, 0.1 wide, 0.2 high, its axis in the section centre: underside at -0.1.
			NcNode rafter = tree.Root.CreateBeamNode(true, "Rafter", new Matrix34(), eAxisPosture.eCenter, 4.0, 0.1, 0.2, 1);

			ParaBirdmouth para = new ParaBirdmouth();
			para.angle = 0.0;
			para.depth = 0.05;
			NcNode cut = para.New_CNC();
			Assert.Equal(200, cut.Typ);
			Assert.Equal(eRefPageTyp.eBottom, cut.RefPageTyp);
			Assert.Equal(0.05, cut.Parameter.Find("Tie").mVal.dVal, 9);
			Assert.Equal(eBooleanOperation.eDifference, cut.BooleanOperation);

			Assert.NotNull(rafter.CNC_PlaceMachineOperation(cut, new Vector3(2.0, 0.0, 0.0)));
			NcBaseSolid brick = (NcBaseSolid)cut.Solids[0];
			Assert.True(brick.ConstructSolidGeometry());
			// With no purlin width the seat is &DSIZE wide; it starts at the placement and reaches
			// the depth Tie into the rafter from its underside.
			double minX = double.MaxValue, maxZ = double.MinValue;
			foreach (Poly3Ex face in brick.SolidObject.mCySolid.FacesPolys())
				foreach (Vector3 p in face.Contours[0].Points)
				{
					minX = System.Math.Min(minX, p.x);
					maxZ = System.Math.Max(maxZ, p.z);
				}
			Assert.Equal(2.0, minX, 9);
			Assert.Equal(-0.1 + 0.05, maxZ, 9);
		}
	}
}
