using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	public class RoofWindZoneTests
	{
		// As a roof is built with the roof extension collected at the start (its wind zone
		// properties registered with their defaults read): the build ends with a wind zone on
		// each side, whose materials are the database's wind zone materials.
		[Fact]
		public void ARoofBuildGivesEachSideItsWindZone()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			new Brivelin.PlugIns.RoofConsEx.RoofConsEx().Initialize(Brivelin.CyCore.Application.PlugInHost);
			BStory story = AECManager.GetStoryFromFoil(doc, doc.Views[0].ActiveFoil);
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);

			BaseObjectCollList zones = roof.FindChildren(typeof(RoofWindZoneElement), true);
			Assert.Equal(4, zones.Count);
			foreach (IBaseObject zone in zones)
			{
				Assert.Equal(5, ((RoofWindZoneElement)zone).WindProperties.Materials.Count);
				foreach (Brivelin.CyAEC.Materials.IAECMaterial material in ((RoofWindZoneElement)zone).WindProperties.Materials)
					Assert.NotNull(material);
			}
		}
	}
}
