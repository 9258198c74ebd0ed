using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The wind zones a roof build ends with, the roof extension collected at the start (its wind
	/// zone properties registered with their defaults read).
	/// </summary>
	public class RoofWindZoneTests
	{
		private static Brivelin.PlugIns.RoofConsEx.RoofConsEx plugIn;

		// collected once, as at the program's start (each collection adds its property pages again)
		internal static BaseRoofShapeEx InsertedRoof(Document doc, BFoil foil)
		{
			if (plugIn == null)
			{
				plugIn = new Brivelin.PlugIns.RoofConsEx.RoofConsEx();
				plugIn.Initialize(Brivelin.CyCore.Application.PlugInHost);
			}
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");
			return roof;
		}

		// Each side gets its wind zone, whose materials are the database's wind zone materials.
		[Fact]
		public void ARoofBuildGivesEachSideItsWindZone()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BaseRoofShapeEx roof = InsertedRoof(doc, doc.Views[0].ActiveFoil);

			BaseObjectCollList zones = roof.FindChildren(typeof(RoofWindZoneElement), true);
			Assert.Equal(4, zones.Count);
			foreach (IBaseObject zone in zones)
			{
				Assert.Equal(5, ((RoofWindZoneElement)zone).WindProperties.Materials.Count);
				foreach (Brivelin.CyAEC.Materials.IAECMaterial material in ((RoofWindZoneElement)zone).WindProperties.Materials)
					Assert.NotNull(material);
			}
		}

		// As the trapezoidal dormer tool leaves its dormer: the roof is built again with the
		// dormer's cladding as thick as its default crease's, so every surface gets its slab
		// between the cladding layers and its wind zone.
		[Fact]
		public void ARoofWithATrapezoidalDormerKeepsItsCladdingAndWindZones()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			DormerShapeProperties props = new DormerShapeProperties(eDormerTypes.eTrapezoidal);
			props.ParentSection = section;
			props.LocalPosition = new Vector2(3, 1);
			props.Width = 2;
			BasePropertiesCollList list = new BasePropertiesCollList();
			list.Add(props);
			BaseDormerShape dormer = new BaseDormerShape(doc, section, false, list);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			// The build goes on past the dormer's surfaces (their cladding has its thickness) to the
			// wind zones, one per surface.
			int surfaces = roof.RoofCladdingBottom.GetRoofPolygons().Count;
			Assert.Equal(surfaces, roof.RoofCladdingTop.GetRoofPolygons().Count);
			Assert.Equal(surfaces, roof.Solids.Count);
			Assert.Equal(surfaces, roof.FindChildren(typeof(RoofWindZoneElement), true).Count);
		}
	}
}
