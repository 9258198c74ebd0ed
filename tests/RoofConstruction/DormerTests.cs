using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConstruction
{
	/// <summary>
	/// The dormers as 016's dormer tools (DormerToolOnePoint, ToolDormerShapeRelative) place them:
	/// made on the roof section picked under the cursor, their sections built by their dialog, put
	/// into the roof and the document.
	/// </summary>
	public class DormerTests
	{
		// The 10 x 6 roof of the roof tools, in the document; its first section runs along x = 10.
		private static BaseRoofShape InsertedRoof(Document doc, BFoil foil)
		{
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape shape = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			shape.RebuildSurfaces(true);
			shape.ConstructSolidGeometryEx(true, true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");
			return shape;
		}

		// The tool's dormer: its properties hold the picked section, the place (3 m along the
		// section's edge, 1 m in) and the width between the two clicks.
		private static BaseDormerShape NewDormer(Document doc, RoofSection section, eDormerTypes type)
		{
			DormerShapeProperties props = new DormerShapeProperties(type);
			props.ParentSection = section;
			props.LocalPosition = new Vector2(3, 1);
			props.Width = 2;
			BasePropertiesCollList list = new BasePropertiesCollList();
			list.Add(props);
			return new BaseDormerShape(doc, section, false, list);
		}

		[Theory]
		[InlineData(eDormerTypes.eGable)]
		[InlineData(eDormerTypes.eShed)]
		public void ADormerStandsWhereItWasPlacedAndCutsItsHoleIntoTheRoof(eDormerTypes type)
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			BaseRoofSection sectionElement = (BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0];
			RoofSection section = sectionElement.SectionProperties.Data;
			double roofAtFront = section.RoofCreases[0].Height + Util.Tan(section.RoofCreases[0].Pitch) * 1.0;

			BaseDormerShape dormer = NewDormer(doc, section, type);
			// As its dialog (PreparePageDialog) builds the dormer's sections.
			dormer.CreateShapeStructure();
			Assert.True(dormer.InsertIntoRoof(dormer.GetSectionElement(section)));
			doc.Insert(dormer, foil, "Dormer");

			// The front runs along the roof's edge x = 10 from 3 to 5 m, 1 m in; the sides run
			// back from its ends, their eaves above the roof there.
			BaseObjectCollList sections = dormer.FindChildren(typeof(BaseRoofSection), false);
			Assert.Equal(3, sections.Count);
			Line3 front = ((BaseRoofSection)sections[0]).SectionProperties.Data.ReferenceEdge;
			Assert.Equal(9.0, front.p1.x, 6);
			Assert.Equal(3.0, front.p1.y, 6);
			Assert.Equal(5.0, front.p2.y, 6);
			RoofSection left = ((BaseRoofSection)sections[1]).SectionProperties.Data;
			Assert.Equal(3.0, left.ReferenceEdge.p1.y, 6);
			Assert.True(left.RoofCreases[0].Height > roofAtFront);

			// The roof has the dormer's surfaces and the hole under it; the dormer's surfaces are
			// on the foil to be drawn.
			int dormerSurfaces = 0, holes = 0;
			foreach (Poly3 polygon in roof.Roof.GetRoofPolygons())
			{
				CyRoofSurface surface = (CyRoofSurface)polygon;
				if (surface.IsFromDormer)
					dormerSurfaces++;
				if (surface.Holes != null)
					holes += surface.Holes.Count;
			}
			Assert.True(dormerSurfaces >= 2);
			Assert.Equal(1, holes);
			BaseObjectCollList parts = dormer.FindChildren(typeof(BaseRoofSurface), true);
			Assert.NotEmpty(parts);
			Assert.Same(foil, ((BaseRoofSurface)parts[0]).Foil);
		}

		// As the select tool picks in the plan: a click on the dormer hits the dormer itself (whose
		// Properties... open its own pages), not only its parts that lead to the roof's dialog.
		[Fact]
		public void AClickOnADormerInThePlanFindsTheDormer()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			// The hit test of the plan's SelectByPoint: the dormer's outline in the plan holds the click.
			Poly2 outline = dormer.GetPoly2D((ViewMan2D)doc.Views[0].ViewMap.ViewMan);
			Assert.NotNull(outline);
			Assert.True(outline.IsPointInside(new Vector2(8.8, 4.0), true, true));
		}

		[Fact]
		public void ADormerWhoseDialogIsCancelledLeavesTheRoof()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShape roof = InsertedRoof(doc, doc.Views[0].ActiveFoil);
			BaseRoofSection sectionElement = (BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0];

			BaseDormerShape dormer = NewDormer(doc, sectionElement.SectionProperties.Data, eDormerTypes.eGable);
			Assert.Same(sectionElement, dormer.Parent);
			// As the tool drops it when its dialog is cancelled.
			dormer.Dispose();
			Assert.Empty(sectionElement.FindChildren(typeof(BaseDormerShape), false));
		}

		// As the dormer's pages leave it once its dialog is confirmed: a wider dormer, its tree
		// updated; its sections are placed anew over its section and the roof is built again.
		[Fact]
		public void AnEditedDormerIsPlacedAnewOverItsSection()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			dormer.DormerProperties.Width = 1.5;
			dormer.UpdateTree(Document.UndoMode.None, null, false, true, false);
			Line3 front = ((BaseRoofSection)dormer.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data.ReferenceEdge;
			Assert.Equal(4.5, front.p2.y, 6);
			int holes = 0;
			foreach (Poly3 polygon in roof.Roof.GetRoofPolygons())
			{
				if (((CyRoofSurface)polygon).Holes != null)
					holes += ((CyRoofSurface)polygon).Holes.Count;
			}
			Assert.Equal(1, holes);
		}
	}
}
