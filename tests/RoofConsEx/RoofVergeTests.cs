using System;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The roof verges of the roof extension (007).
	/// </summary>
	public class RoofVergeTests
	{
		// As the verge tool (ToolRoofVerge) ends on a gable roof: the verge from the two points on
		// the picked surface's eaves and the overhang goes onto the surface's crease and the roof
		// is built anew.
		[Fact]
		public void AVergeGoesOntoTheCreaseOfThePickedSurface()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape roof = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			BaseObjectCollList sections = roof.FindChildren(typeof(BaseRoofSection), false);
			// A gable at the first side (as its page sets the pitch to 90 degrees).
			((BaseRoofSection)sections[0]).SectionProperties.Data.RoofCreases[0].Pitch = Math.PI / 2.0;
			Assert.True(roof.RebuildSurfaces(true));
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");

			BaseRoofCrease crease = (BaseRoofCrease)((BaseRoofSection)sections[1]).FindChildren(typeof(BaseRoofCrease), false)[0];
			BaseRoofSurface surface = (BaseRoofSurface)crease.FindChildren(typeof(BaseRoofSurface), false)[0];
			Matrix34 matrix = crease.CreaseProperties.Data.GetMatrix();
			Vector3 p1 = matrix.MultPoint(new Vector3(0, 0, 0));
			Vector3 p2 = matrix.MultPoint(new Vector3(2, 0, 0));
			Vector3 p3 = matrix.MultPoint(new Vector3(0, -0.5, 0));
			double area = Area(crease);
			// the overhang the tool measures from the crease's line to its last point
			RoofDraggMainProperties props = new RoofDraggMainProperties();
			props.CircaOverhang = 1.5;
			Assert.True(BaseRoofDragg.CreateAndInsert(p1, p2, p3, doc, foil, "Verge", surface, props));

			BaseRoofDragg verge = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofDragg>(crease.FindChildren(typeof(BaseRoofDragg), false)));
			Assert.Same(foil, verge.Foil);
			// The roof was built anew with it: the crease has its surface again.
			Assert.NotEmpty(crease.FindChildren(typeof(BaseRoofSurface), false));
			// The roof kernel takes the verge: the surface reaches out over it (the crease gave no
			// eaves drag points to the kernel, and the roof kept its surfaces as they were).
			Assert.True(roof.RebuildSurfaces(true));
			Assert.True(Area(crease) > area + 0.1);
		}

		private static double Area(BaseRoofCrease crease)
		{
			double area = 0.0;
			foreach (Poly3 surface in crease.CreaseProperties.Data.GetSurfaces())
				area += surface.Area;
			return area;
		}
	}
}
