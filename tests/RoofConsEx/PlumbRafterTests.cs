using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The plumb rafter of the roof extension (Brivelin.PlugIns.RoofConsEx) on a hip roof of the statics' own timber.
	/// </summary>
	public class PlumbRafterTests
	{
		// As the tool lays its rafter: only the picked side is built again as free timber work and
		// its rafters cut; those that run up to the ridge are cut plumb there (the standard ridge
		// end was read as the lap with the opposite side's rafters, which that side has not got,
		// and the ridge cut was dropped); and they are cut as the roof's automatic timber work first
		// laid them, the jack rafters at the hips (the automatic work kept its rafter axes apart
		// from those the cut reads, and its rafters stood uncut across the hips).
		[Fact]
		public void ASideBuiltAloneHasItsRaftersCutAtTheRidge()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, AECManager.GetStoryFromFoil(doc, foil), Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			RoofCrease data = roof.GetRoofCreaseAtPos(new Vector3(5, 1.5, 0));
			BaseRoofCrease crease = null;
			foreach (BaseRoofCrease c in roof.FindChildren(typeof(BaseRoofCrease), true))
				if (c.CreaseProperties.Data == data)
					crease = c;
			string first = Rafters(crease);

			roof.ShapeProps.IsFreeTimberWork = true;
			crease.ConstructSolidGeometry();
			new RoofStructureAutomatic(roof).CutRafters(crease);

			// the jack rafters end on the hips, the four between them at the ridge: each is cut
			Brivelin.CyCore.Collections.BaseObjectCollList rafters = crease.FindChildren(typeof(BeamRafter), true);
			Assert.True(rafters.Count > 0);
			foreach (BeamRafter rafter in rafters)
				Assert.NotEmpty(rafter.Bough.FindNodes(NcNode.Type.CNC_SAWCUT));
			Assert.Equal(first, Rafters(crease));
		}

		// the side's rafters by name and volume
		static string Rafters(BaseRoofCrease crease)
		{
			System.Collections.Generic.List<string> rafters = new System.Collections.Generic.List<string>();
			foreach (BeamRafter rafter in crease.FindChildren(typeof(BeamRafter), true))
				rafters.Add(rafter.Bough.Name + " " + rafter.Solids[0].Volume().ToString("F4"));
			rafters.Sort();
			return string.Join("; ", rafters.ToArray());
		}
	}
}
