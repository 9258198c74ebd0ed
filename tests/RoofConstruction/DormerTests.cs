using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Wall;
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
	/// The dormers as Brivelin.PlugIns.RoofConstruction's dormer tools (DormerToolOnePoint, ToolDormerShapeRelative) place them:
	/// made on the roof section picked under the cursor, their sections built by their dialog, put
	/// into the roof and the document.
	/// </summary>
	public class DormerTests
	{
		// The 10 x 6 roof of the roof tools, in the document; its first section runs along x = 10.
		// With timber, a roof with its rafters (as Roof by rectangle makes it).
		private static BaseRoofShape InsertedRoof(Document doc, BFoil foil, bool withTimber = false)
		{
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape shape = withTimber ? new BaseRoofShapeEx(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties()) : new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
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

		// The dormer walls' defaults that Brivelin.PlugIns.RoofConstruction registers and its dormer tools hand to the dormer.
		private static void AddWallDefaults(BaseDormerShape dormer)
		{
			foreach (WallLocation location in new WallLocation[] { WallLocation.eFront, WallLocation.eLeft, WallLocation.eRight })
			{
				dormer.Properties.Add(new BaseWallProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(location), false));
				dormer.Properties.Add(new BaseLayoutProperties(typeof(BaseDormerShape), BaseDormer.WallSubType(location), false));
			}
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

		// As its dialog (Properties... in the plan) leaves it once confirmed: a narrower dormer
		// further up the roof; its sections are placed anew over its section, their eaves as high
		// above the roof as before, and the roof is built again.
		[Fact]
		public void AnEditedDormerIsPlacedAnewOverItsSection()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			BaseObjectCollList sections = dormer.FindChildren(typeof(BaseRoofSection), false);
			double eaves = ((BaseRoofSection)sections[1]).SectionProperties.Data.RoofCreases[0].Height;
			bool initialized = dormer.InitializeUpdate();
			dormer.DormerProperties.Width = 1.5;
			// As the main page writes the place: 1 m further up the 45 degree roof.
			dormer.DormerProperties.LocalPosition.y = 2;
			dormer.FinalizeUpdate(initialized);
			Line3 front = ((BaseRoofSection)sections[0]).SectionProperties.Data.ReferenceEdge;
			Assert.Equal(4.5, front.p2.y, 6);
			Assert.Equal(8.0, front.p1.x, 6);
			Assert.Equal(eaves + 1.0, ((BaseRoofSection)sections[1]).SectionProperties.Data.RoofCreases[0].Height, 6);
			// The right wall stands under the right side's edge (its face), half its thickness in.
			BaseObjectCollList walls = dormer.FindChildren(typeof(BaseWall), false);
			BaseWall right = (BaseWall)walls.GetByKey(((BaseRoofSection)sections[2]).SectionProperties.Data.WallInfo.WallGuid);
			Assert.Equal(4.5 - right.Thickness / 2, right.CenterLine.p1.y, 6);
			// The front wall stands on the roof at the new place, up to the eaves.
			BaseWall frontWall = (BaseWall)walls.GetByKey(((BaseRoofSection)sections[0]).SectionProperties.Data.WallInfo.WallGuid);
			Assert.Equal(section.RoofCreases[0].Height + Util.Tan(section.RoofCreases[0].Pitch) * 2.0, frontWall.LowerLevel, 6);
			Assert.Equal(((BaseRoofSection)sections[0]).SectionProperties.Data.RoofCreases[0].Height, frontWall.UpperLevel, 6);
			int holes = 0;
			foreach (Poly3 polygon in roof.Roof.GetRoofPolygons())
			{
				if (((CyRoofSurface)polygon).Holes != null)
					holes += ((CyRoofSurface)polygon).Holes.Count;
			}
			Assert.Equal(1, holes);
		}

		// As the tool inserts it with the wall defaults: the front wall stands under the front from
		// the roof up to the dormer's eaves, the side walls run back to where the dormer ends;
		// all three are the dormer's, on the foil and linked to their sections.
		[Fact]
		public void ADormerPutIntoTheDocumentMakesItsWalls()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			double roofAtFront = section.RoofCreases[0].Height + Util.Tan(section.RoofCreases[0].Pitch) * 1.0;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			BaseObjectCollList walls = dormer.FindChildren(typeof(BaseWall), false);
			Assert.Equal(3, walls.Count);
			BaseObjectCollList sections = dormer.FindChildren(typeof(BaseRoofSection), false);
			BaseWall front = (BaseWall)walls.GetByKey(((BaseRoofSection)sections[0]).SectionProperties.Data.WallInfo.WallGuid);
			Assert.Same(foil, front.Foil);
			Assert.Equal(3.0, front.CenterLine.p1.y, 6);
			Assert.Equal(5.0, front.CenterLine.p2.y, 6);
			Assert.Equal(roofAtFront, front.LowerLevel, 6);
			Assert.Equal(((BaseRoofSection)sections[0]).SectionProperties.Data.RoofCreases[0].Height, front.UpperLevel, 6);
			BaseWall left = (BaseWall)walls.GetByKey(((BaseRoofSection)sections[1]).SectionProperties.Data.WallInfo.WallGuid);
			Assert.True(left.CenterLine.Length > 1.0);
		}

		// The shape each dormer type starts with (its template sections: front, left, right).
		[Theory]
		[InlineData(eDormerTypes.eGable, true, false, true)]
		[InlineData(eDormerTypes.eShed, false, true, true)]
		[InlineData(eDormerTypes.eHip, false, false, true)]
		[InlineData(eDormerTypes.eTriangle, true, false, false)]
		[InlineData(eDormerTypes.eTrapezoidal, false, false, true)]
		[InlineData(eDormerTypes.eArc, true, false, true)]
		[InlineData(eDormerTypes.eEyebrow, false, false, false)]
		public void EachDormerTypeStartsWithItsOwnSections(eDormerTypes type, bool gableFront, bool uprightSides, bool sideWalls)
		{
			DormerShapeProperties props = new DormerShapeProperties(type);
			Assert.Equal(gableFront, new CyRoofCrease { Pitch = props.SecFront.RoofCreases[0].Pitch }.IsVerge);
			Assert.Equal(uprightSides, new CyRoofCrease { Pitch = props.SecLeft.RoofCreases[0].Pitch }.IsVerge);
			Assert.Equal(props.SecLeft.RoofCreases[0].Pitch, props.SecRight.RoofCreases[0].Pitch);
			Assert.True(props.SecFront.WallInfo.Create);
			Assert.Equal(sideWalls, props.SecLeft.WallInfo.Create);
		}

		// Each dormer type's front and wings show on the roof: a surface for each of its three
		// sections (an eyebrow's front stood above where its flat wings met, and had none).
		[Theory]
		[InlineData(eDormerTypes.eGable)]
		[InlineData(eDormerTypes.eShed)]
		[InlineData(eDormerTypes.eHip)]
		[InlineData(eDormerTypes.eTriangle)]
		[InlineData(eDormerTypes.eTrapezoidal)]
		[InlineData(eDormerTypes.eArc)]
		[InlineData(eDormerTypes.eEyebrow)]
		public void EachDormerTypeShowsItsFrontAndWingsOnTheRoof(eDormerTypes type)
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShape roof = InsertedRoof(doc, doc.Views[0].ActiveFoil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, type);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));

			int dormerSurfaces = 0;
			foreach (Poly3 polygon in roof.Roof.GetRoofPolygons())
			{
				if (((CyRoofSurface)polygon).IsFromDormer)
					dormerSurfaces++;
			}
			Assert.Equal(3, dormerSurfaces);
		}

		// A shed dormer goes to the roof kernel with the kernel's shed creases (cheeks at both
		// ends), a trapezoidal one with its wings, and the roof is computed with them.
		[Theory]
		[InlineData(eDormerTypes.eShed, typeof(CyDormerCreaseShed))]
		[InlineData(eDormerTypes.eTrapezoidal, typeof(CyDormerCreaseTrapezoidal))]
		[InlineData(eDormerTypes.eHip, typeof(CyRoofCrease))]
		public void ADormerGoesToTheRoofKernelWithTheCreasesOfItsType(eDormerTypes type, System.Type kernelCrease)
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, type);
			dormer.CreateShapeStructure();
			Assert.True(dormer.InsertIntoRoof(dormer.GetSectionElement(section)));

			RoofSection front = ((BaseRoofSection)dormer.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			Assert.IsType(kernelCrease, front.RoofCreases[0].CreaseReference);
			int dormerSurfaces = 0;
			foreach (Poly3 polygon in roof.Roof.GetRoofPolygons())
			{
				if (((CyRoofSurface)polygon).IsFromDormer)
					dormerSurfaces++;
			}
			Assert.True(dormerSurfaces >= 2);
		}

		// A trapezoidal dormer's front is flatter than the roof, so it runs back into the roof
		// below the ridge (at the roof's pitch it ran parallel to it, up to where its wings met).
		[Fact]
		public void ATrapezoidalDormerRunsBackIntoTheRoofBelowItsRidge()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			double ridge = 0.0;
			foreach (Poly3 polygon in roof.Roof.GetRoofPolygons())
				foreach (Vector3 point in polygon.Points)
					ridge = System.Math.Max(ridge, point.z);
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eTrapezoidal);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			foreach (Poly3 polygon in roof.Roof.GetRoofPolygons())
				foreach (Vector3 point in polygon.Points)
					Assert.True(point.z < ridge + 0.0001);
		}

		// The eaves of a gable dormer's sides are as high as its gable's foot (the sides' purlin
		// top, not the purlin under it raised by its depth once more).
		[Fact]
		public void AGableDormersSidesHaveTheirEavesAtItsGablesFoot()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShape roof = InsertedRoof(doc, doc.Views[0].ActiveFoil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));

			BaseObjectCollList sections = dormer.FindChildren(typeof(BaseRoofSection), false);
			double gable = ((BaseRoofSection)sections[0]).SectionProperties.Data.RoofCreases[0].Height;
			Assert.Equal(gable, ((BaseRoofSection)sections[1]).SectionProperties.Data.RoofCreases[0].Height, 6);
		}

		private class MainPage : Brivelin.PlugIns.RoofConstruction.Dormers.DormerMainPage
		{
			// As the dormer's dialog shows its main page.
			public void Open(Brivelin.CyGUI.Base.CyDialogData data)
			{
				SetDataReference(data);
				OnInitDialogPage(this, new Brivelin.CyGUI.Base.CyInitDialogEventArgs(data));
			}
		}

		// As the dormer's Properties... dialog leaves it once a width typed on its main page is
		// confirmed: the dormer is placed anew that wide.
		[Fact]
		public void AWidthTypedOnTheDormersMainPageIsKeptOnOk()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			System.Collections.IList data = dormer.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			DormerBaseProperties props = Assert.Single(System.Linq.Enumerable.OfType<DormerBaseProperties>(data));
			using (MainPage page = new MainPage())
			{
				page.Open(props);
				Brivelin.CyGUI.Controls.NumericEditor width = (Brivelin.CyGUI.Controls.NumericEditor)page.Controls.Find("numWidth", true)[0];
				System.Windows.Forms.TextBox text = null;
				foreach (System.Windows.Forms.Control c in width.Controls)
					text = text ?? c as System.Windows.Forms.TextBox;
				text.Text = (1.5).ToString(System.Globalization.CultureInfo.CurrentCulture);
				// The field is left: the editor takes the text, the page the editor's value.
				System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				typeof(Brivelin.CyGUI.Controls.NumericEditor).GetMethod("edtNum_Leave", hidden).Invoke(width, new object[] { text, System.EventArgs.Empty });
				typeof(System.Windows.Forms.Control).GetMethod("OnLeave", hidden).Invoke(width, new object[] { System.EventArgs.Empty });
			}
			bool initialized = dormer.InitializeUpdate();
			Assert.True(dormer.ApplyDataToObject(data, null));
			dormer.FinalizeUpdate(initialized);

			Line3 front = ((BaseRoofSection)dormer.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data.ReferenceEdge;
			Assert.Equal(1.5, System.Math.Abs(front.p2.y - front.p1.y), 6);
			Assert.Equal(3.0, front.p1.y, 6);
		}

		// A dormer with an eaves break opened in its Properties... dialog: the main page, loaded
		// while its tab is not shown, shows the break ticked and its side overhang.
		[Fact]
		public void TheDormersMainPageShowsItsEavesBreak()
		{
			DormerShapeProperties props = new DormerShapeProperties(eDormerTypes.eGable) { EavesBreak = true, SideOverhang = 0.4 };
			using (System.Windows.Forms.Panel tab = new System.Windows.Forms.Panel { Visible = false })
			using (MainPage page = new MainPage { Parent = tab })
			{
				page.Open(props);
				Assert.True(((Infragistics.Win.UltraWinEditors.UltraCheckEditor)page.Controls.Find("chkEavesBreak", true)[0]).Checked);
				Assert.Equal(0.4, ((Brivelin.CyGUI.Controls.NumericEditor)page.Controls.Find("numSideOverhang", true)[0]).Value, 6);
			}
		}

		// As the dormer's dialog shows a page: its data set, then the page loaded from it.
		private static void Open(Brivelin.CyGUI.Base.CyUserDialogPage page, Brivelin.CyGUI.Base.CyDialogData data)
		{
			page.SetDataReference(data);
			typeof(Brivelin.CyGUI.Base.CyUserDialogPage).GetMethod("OnInitDialogPage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(page, new object[] { page, new Brivelin.CyGUI.Base.CyInitDialogEventArgs(data) });
		}

		// A dormer's wings page first given properties without sections (as their dormer leaves
		// them once it has built its sections from them), then a dormer's own: it shows the dormer
		// as a page given only that dormer does (the failed load had left it refusing every update).
		[Theory]
		[InlineData(typeof(Brivelin.PlugIns.RoofConstruction.Dormers.DormerTrianglePage), eDormerTypes.eTriangle, "numGradientLeft")]
		[InlineData(typeof(Brivelin.PlugIns.RoofConstruction.Dormers.DormerTrapezPage), eDormerTypes.eTrapezoidal, "numGradient")]
		[InlineData(typeof(Brivelin.PlugIns.RoofConstruction.Dormers.DormerArcPage), eDormerTypes.eArc, "numHog")]
		[InlineData(typeof(Brivelin.PlugIns.RoofConstruction.Dormers.DormerEyebrowPage), eDormerTypes.eEyebrow, "numWidth")]
		public void AWingsPageShowsADormerAfterPropertiesWithoutSections(System.Type pageType, eDormerTypes type, string editor)
		{
			DormerShapeProperties taken = new DormerShapeProperties(type);
			taken.Clear();
			DormerShapeProperties props = new DormerShapeProperties(type);
			using (Brivelin.CyGUI.Base.CyUserDialogPage fresh = (Brivelin.CyGUI.Base.CyUserDialogPage)System.Activator.CreateInstance(pageType))
			using (Brivelin.CyGUI.Base.CyUserDialogPage page = (Brivelin.CyGUI.Base.CyUserDialogPage)System.Activator.CreateInstance(pageType))
			{
				Open(fresh, props);
				Assert.ThrowsAny<System.Exception>(() => Open(page, taken));
				Open(page, props);
				Assert.Equal(((Brivelin.CyGUI.Controls.NumericEditor)fresh.Controls.Find(editor, true)[0]).Value,
					((Brivelin.CyGUI.Controls.NumericEditor)page.Controls.Find(editor, true)[0]).Value, 9);
			}
		}

		private class WallPage : Brivelin.PlugIns.RoofConstruction.Dormers.DormerWallPage
		{
			// As the dormer's dialog shows its wall page.
			public void Open(Brivelin.CyGUI.Base.CyDialogData data)
			{
				SetDataReference(data);
				OnInitDialogPage(this, new Brivelin.CyGUI.Base.CyInitDialogEventArgs(data));
			}
		}

		// The dormer's Properties... dialog, its wall page, "Left wall props": the left wall's
		// properties open, and a thickness confirmed there is the left wall's, not the right's.
		[Fact]
		public void TheLeftWallPropsButtonEditsTheDormersLeftWall()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");
			BaseObjectCollList sections = dormer.FindChildren(typeof(BaseRoofSection), false);
			BaseObjectCollList walls = dormer.FindChildren(typeof(BaseWall), false);
			BaseWall left = (BaseWall)walls.GetByKey(((BaseRoofSection)sections[1]).SectionProperties.Data.WallInfo.WallGuid);
			BaseWall right = (BaseWall)walls.GetByKey(((BaseRoofSection)sections[2]).SectionProperties.Data.WallInfo.WallGuid);
			double thickness = right.WallProps.Thickness;

			System.Collections.IList data = dormer.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			// The wall's pages, as the constructional parts plug-in's Initialize hooks them.
			Brivelin.CyGUI.Base.AddDialogPagesEventHandler pages = (Brivelin.CyGUI.Base.AddDialogPagesEventHandler)System.Delegate.CreateDelegate(typeof(Brivelin.CyGUI.Base.AddDialogPagesEventHandler),
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Brivelin.PlugIns.ConstructionalParts.ConstructionalParts)), "EventhandlerAddingTab");
			System.EventHandler idle = null;
			idle = delegate
			{
				Brivelin.CyGUI.Base.CyListDialog dialog = null;
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
					dialog = form as Brivelin.CyGUI.Base.CyListDialog ?? dialog;
				if (dialog == null)
					return;
				System.Windows.Forms.Application.Idle -= idle;
				((BaseWallProperties)dialog.PageContainer.PageNodes[0].DialogPage.Data).Thickness = thickness + 0.1;
				dialog.AcceptButton.PerformClick();
			};
			BaseProperties.AddingDialogPages += pages;
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				using (WallPage page = new WallPage())
				{
					page.Open(Assert.Single(System.Linq.Enumerable.OfType<DormerBaseProperties>(data)));
					System.Windows.Forms.Control button = page.Controls.Find("btnLeftWallProps", true)[0];
					typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(button, new object[] { System.EventArgs.Empty });
				}
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				BaseProperties.AddingDialogPages -= pages;
			}
			Assert.Equal(thickness + 0.1, left.WallProps.Thickness, 9);
			Assert.Equal(thickness, right.WallProps.Thickness, 9);
		}

		// As the timber list of the roofs (Output > Reports > Lists) binds a roof with a gable dormer
		// to its report: each of the dormer's two valley rafters is a row of the list.
		[Fact]
		public void TheTimberListHasTheDormersValleyRafters()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory roofStory = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, roofStory, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			roofStory.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			Brivelin.PlugIns.RoofConstruction.TimberListData data = new Brivelin.PlugIns.RoofConstruction.TimberListData();
			data.RoofCollection.Add(roof);
			object writer = System.Activator.CreateInstance(
				data.GetType().Assembly.GetType("Brivelin.PlugIns.RoofConstruction.TimberListReportWriter"), data);
			System.Collections.Generic.List<Brivelin.PlugIns.RoofConstruction.WoodenListStory> stories = (System.Collections.Generic.List<Brivelin.PlugIns.RoofConstruction.WoodenListStory>)
				writer.GetType().GetMethod("GetTimberList").Invoke(writer, new object[] { data.RoofCollection });
			int valleys = 0;
			foreach (Brivelin.PlugIns.RoofConstruction.WoodenListStory story in stories)
				foreach (Brivelin.PlugIns.RoofConstruction.WoodenListPart part in story.parts)
					foreach (Brivelin.PlugIns.RoofConstruction.WoodenListMaterial material in part.materials)
						foreach (Brivelin.PlugIns.RoofConstruction.WoodenListBeam beam in material.beams)
							if (beam.name == "Valley rafter")
								valleys += beam.count;
			Assert.Equal(2, valleys);
		}

		// A trapezoidal dormer by a point: its hip rafters, whose axes lie off their ridges (their
		// two roof planes are pitched unequally), are bevelled on their top faces and keep their
		// solids (the cut went in from the side face under the steep plane: volume 0).
		[Fact]
		public void ATrapezoidalDormersHipRaftersKeepTheirSolids()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eTrapezoidal);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			Brivelin.CyNcStruct.NcTree tree = roof.CreateRoofStructureTree();
			tree.CreateSolids(null);
			int hips = 0;
			foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(tree).Create())
				if (part.NodeRef.Name == "Hip rafter" && part.Size.x < 3)
				{
					hips += part.Cnt;
					Assert.InRange(part.Volume, 0.9 * part.Size.x * part.Size.y * part.Size.z, part.Size.x * part.Size.y * part.Size.z);
				}
			Assert.Equal(2, hips);
		}

		// A trapezoidal or eyebrow dormer by a point: the jack rafter flush with each edge of its top
		// face lies on the hip's side of the hip's face (the hip stands on the top face) and is cut
		// away whole; the timber list gives it no length (it read -Infinity, the box of no solid).
		[Theory]
		[InlineData(eDormerTypes.eTrapezoidal)]
		[InlineData(eDormerTypes.eEyebrow)]
		public void AJackRafterCutAwayWholeIsListedWithNoLength(eDormerTypes type)
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, type);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			Brivelin.CyNcStruct.NcTree tree = roof.CreateRoofStructureTree();
			tree.CreateSolids(null);
			int cutAway = 0;
			foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(tree).Create())
				if (part.Volume < 1e-9)
				{
					cutAway += part.Cnt;
					Assert.Equal(0.0, part.Size.x);
				}
			Assert.Equal(2, cutAway);
		}

		// A shed dormer by a point (15 degrees on the 45 degree roof): its four rafters reach down to
		// the main roof's face (they ended the main rafter height 0.18 above it, listed 1.34 long
		// instead of 1.70: the cut on the main roof's plane was moved away from the main roof).
		[Fact]
		public void AShedDormersRaftersReachTheMainRoof()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eShed);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			CyRoofSurface face = (CyRoofSurface)roof.Roof.GetSection(0).GetCrease(0).Surfaces[0];
			Vector3 up = face.GetPolygonPlane().Normal.Normalized();
			if (up.z < 0)
				up = -up;
			Brivelin.CyNcStruct.NcTree tree = roof.CreateRoofStructureTree();
			tree.CreateSolids(null);
			int rafters = 0;
			foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(tree).Create())
				if (part.NodeRef.Name == "Rafter" && part.Size.x < 2)
				{
					rafters += part.Cnt;
					double lowest = double.MaxValue;
					foreach (Poly3Ex faces in part.NodeRef.SolidObject.mCySolid.FacesPolys())
						foreach (Poly3 contour in faces.Contours)
							foreach (Vector3 v in contour.Points)
								lowest = System.Math.Min(lowest, Vector3.DotProduct(v - face.Points[0], up));
					Assert.True(lowest < 1e-6, "the dormer's rafter ends " + lowest + " above the main roof");
				}
			Assert.Equal(4, rafters);
		}

		// A gable dormer by a point, then Undo: the roof is rebuilt without the dormer's opening,
		// its rafters whole as before; Redo cuts the opening again.
		[Fact]
		public void AnUndoneDormerLeavesTheRoofWithoutItsOpening()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			double before = RafterLength(foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");
			double cut = RafterLength(foil);
			Assert.NotEqual(before, cut, 6);

			doc.DocUndoManager.Undo();
			Assert.Equal(before, RafterLength(foil), 6);
			doc.DocUndoManager.Redo();
			Assert.Equal(cut, RafterLength(foil), 6);
		}

		// A gable dormer by a point 2 m from the roof's corner, its right
		// valley beside the hip, then Undo: the roof has its own hip rafters and no valley rafter
		// left on the hip, also after Redo and Undo again.
		[Fact]
		public void AnUndoneDormerBesideAHipLeavesNoValleyRafterOnTheHip()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			System.Func<double> hipAndValleyLength = () => System.Linq.Enumerable.Sum(System.Linq.Enumerable.OfType<global::FenviVan.MelvaTix.Elements.Beams.BeamAngleValley>(foil.BaseObjectList), beam => beam.Bough.GetParaDouble("LX"));
			double before = hipAndValleyLength();
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[3]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			dormer.DormerProperties.LocalPosition = new Vector2(6, 1);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			doc.DocUndoManager.Undo();
			Assert.Equal(before, hipAndValleyLength(), 6);
			doc.DocUndoManager.Redo();
			doc.DocUndoManager.Undo();
			Assert.Equal(before, hipAndValleyLength(), 6);
		}

		// An eyebrow dormer 2 m wide, its Properties... confirmed 3 m wide,
		// then Undo: the roof's parts are listed cut as before the change (the dormer's rafters
		// came back uncut, named "Rafter"); Redo gives the same old state, as its entry holds it.
		[Fact]
		public void AnUndoneDormerDialogLeavesTheRoofsPartsCutAsBefore()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eEyebrow);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");
			System.Func<string> parts = delegate
			{
				BaseRoofShape shown = (BaseRoofShape)doc.FindBaseObjectByGuid(roof.ObjectGuid);
				System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
				foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(shown.CreateRoofStructureTree()).Create())
					rows.Add(part.Cnt + " " + part.NodeRef.Name + " " + part.Size.x.ToString("0.00") + " " + part.Volume.ToString("0.0000"));
				rows.Sort();
				return string.Join("; ", rows);
			};
			string before = parts();

			System.Collections.IList data = dormer.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			Assert.Single(System.Linq.Enumerable.OfType<DormerBaseProperties>(data)).Width = 3;
			bool initialized = dormer.InitializeUpdate();
			Assert.True(dormer.ApplyDataToObject(data, null));
			dormer.FinalizeUpdate(initialized);
			Assert.NotEqual(before, parts());

			doc.DocUndoManager.Undo();
			Assert.Equal(before, parts());
			doc.DocUndoManager.Redo();
			Assert.Equal(before, parts());
		}

		// A roof with a dormer saved and opened again lists its parts as it
		// listed them when saved, row for row and in as many material groups (the dormer's
		// rafters, laid anew as the roof was read, came back uncut and named "Rafter").
		[Theory]
		[InlineData(eDormerTypes.eEyebrow)]
		[InlineData(eDormerTypes.eGable)]
		[InlineData(eDormerTypes.eTrapezoidal)]
		public void ARoofWithADormerReadFromItsFileListsItsPartsAsWhenSaved(eDormerTypes type)
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, type);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");
			System.Func<BaseRoofShape, string> parts = delegate(BaseRoofShape shown)
			{
				System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
				System.Collections.Generic.HashSet<string> groups = new System.Collections.Generic.HashSet<string>();
				foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(shown.CreateRoofStructureTree()).Create())
				{
					rows.Add(part.Cnt + " " + part.NodeRef.Name + " " + part.Size.x.ToString("0.00") + " " + part.Volume.ToString("0.0000"));
					groups.Add(part.MatID);
				}
				rows.Sort();
				return groups.Count + " groups: " + string.Join("; ", rows);
			};
			string before = parts(roof);

			Assert.Equal(before, parts(ReadBack(doc, roof)));
		}

		// A roof with a roof window (placed as the roof window tool places
		// it), saved and opened again, its Properties confirmed unchanged and undone: the roof lists
		// its parts as when saved, its rafters cut at the window, and no NullReferenceException is
		// logged (the window read from the file stood on no crease, and the roof's copy left it
		// out; an empty dialog's pages may log otherwise, when the plug-ins are loaded).
		[Fact]
		public void ARoofWithARoofWindowReadFromItsFileKeepsItsPartsThroughItsPropertiesAndUndo()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShape roof = InsertedRoof(doc, doc.Views[0].ActiveFoil, true);
			Vector3 pos = new Vector3(5, 1.5, 0);
			BaseRoofWindow window = new BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties() }, true);
			window.SetParentRoofCrease(roof.GetRoofCreaseAtPos(pos));
			window.Transformation.Move(pos);
			roof.AddChildElement(window, false);
			doc.Insert(window, doc.Views[0].ActiveFoil, "Roof window");
			System.Func<Document, string> parts = delegate(Document shown)
			{
				System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
				foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(((BaseRoofShape)shown.FindBaseObjectByGuid(roof.ObjectGuid)).CreateRoofStructureTree()).Create())
					rows.Add(part.Cnt + " " + part.NodeRef.Name + " " + part.Size.x.ToString("0.00"));
				rows.Sort();
				return string.Join("; ", rows);
			};
			string before = parts(doc);
			Assert.Contains("Trimmer", before);

			string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".cyp");
			try
			{
				Brivelin.CyCore.Serialization.DocumentWriter writer = new Brivelin.CyCore.Serialization.DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new Brivelin.CyCore.Serialization.DocumentLoader().Load(fileName, new System.ComponentModel.EventHandlerList());
				long logged = ProgramStart.LogLength();
				BaseRoofShape read = (BaseRoofShape)loaded.FindBaseObjectByGuid(roof.ObjectGuid);
				System.Collections.IList data = read.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
				bool initialized = read.InitializeUpdate();
				Assert.True(read.ApplyDataToObject(data, null));
				read.FinalizeUpdate(initialized);
				loaded.DocUndoManager.Undo();
				Assert.Equal(before, parts(loaded));
				Assert.DoesNotContain("NullReferenceException", ProgramStart.LoggedSince(logged));
			}
			finally
			{
				System.IO.File.Delete(fileName);
			}
		}

		// The roof's timber list, a row each part: count, name and length, sorted.
		private static System.Collections.Generic.List<string> TimberRows(BaseRoofShape roof)
		{
			System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
			foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(roof.CreateRoofStructureTree()).Create())
				rows.Add(part.Cnt + " " + part.NodeRef.Name + " " + part.Size.x.ToString("0.00"));
			rows.Sort();
			return rows;
		}

		// A roof's timber parts list (as its Timber parts list shows it), the corners of its
		// outline (less dy), and whether the roof and all its parts stand on the foil, drawn there.
		private static string PartsAndPlace(BaseRoofShape roof, BFoil foil, double dy = 0)
		{
			System.Collections.Generic.List<string> rows = TimberRows(roof);
			foreach (BaseRoofSection section in roof.FindChildren(typeof(BaseRoofSection), false))
				rows.Add(section.SectionProperties.Data.ReferenceEdge.p1.x.ToString("0.00") + "," + (section.SectionProperties.Data.ReferenceEdge.p1.y - dy).ToString("0.00"));
			bool onFoil = ReferenceEquals(roof.Foil, foil);
			foreach (AECElement part in roof.FindChildren(null, true))
				onFoil &= ReferenceEquals(part.Foil, foil);
			return string.Join("; ", rows) + (onFoil ? "" : " (not on the foil)");
		}

		// A roof copied and pasted (Edit > Copy, Edit > Paste, then the click
		// that moves the copy) is a roof as its source, with its parts, drawn where it lands; Undo
		// takes the move back and then the copy out (the pasted roof had no sections and no parts).
		[Fact]
		public void ARoofPastedIsARoofAsItsSourceWhereItLands()
		{
			Document doc = ProgramStart.NewDocument();
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			string source = PartsAndPlace(roof, foil);
			SelectionList selection = new SelectionList();
			selection.Add(new Selection(roof, 0));
			doc.SelectObjects(selection, true);
			doc.CopySelection();
			doc.Paste(doc.Views[0], false);
			BaseRoofShape pasted = Assert.IsType<BaseRoofShapeEx>(Assert.Single(doc.SelectedObjects));
			Assert.Equal(source, PartsAndPlace(pasted, foil));
			doc.MoveObject(pasted, new Vector3(0, -10, 0), true);
			Assert.Equal(source, PartsAndPlace(pasted, foil, -10));
			Assert.Equal(source, PartsAndPlace(roof, foil));
			doc.DocUndoManager.Undo();
			Assert.Equal(source, PartsAndPlace(pasted, foil));
			doc.DocUndoManager.Undo();
			Assert.Null(pasted.Foil);
			foreach (AECElement part in pasted.FindChildren(null, true))
				Assert.Null(part.Foil);
		}

		// A roof with a roof window copied and pasted, where the paste's click moves it, lists the
		// parts of its source (the copy came without the window, its rafters not cut round it), and
		// Undo of the move takes the window back with it.
		[Fact]
		public void ARoofWithARoofWindowPastedListsThePartsOfItsSource()
		{
			Document doc = ProgramStart.NewDocument();
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			Vector3 pos = new Vector3(5, 1.5, 0);
			BaseRoofWindow window = new BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties() }, true);
			window.SetParentRoofCrease(roof.GetRoofCreaseAtPos(pos));
			window.Transformation.Move(pos);
			roof.AddChildElement(window, false);
			doc.Insert(window, foil, "Roof window");
			string source = PartsAndPlace(roof, foil);
			Assert.Contains("Trimmer", source);
			SelectionList selection = new SelectionList();
			selection.Add(new Selection(roof, 0));
			doc.SelectObjects(selection, true);
			doc.CopySelection();
			doc.Paste(doc.Views[0], false);
			BaseRoofShape pasted = (BaseRoofShape)Assert.Single(doc.SelectedObjects);
			doc.MoveObject(pasted, new Vector3(0, -10, 0), true);
			Assert.Equal(source, PartsAndPlace(pasted, foil, -10));
			Assert.Equal(source, PartsAndPlace(roof, foil));
			doc.DocUndoManager.Undo();
			Assert.Equal(source, PartsAndPlace(pasted, foil));
		}

		// A roof moved (Select objects > Move by a click, or by its typed DX
		// and DY) is put back exactly by Undo and moved again by Redo, and nothing is logged (the
		// Undo threw ArgumentOutOfRangeException and left the roof where it was moved).
		[Fact]
		public void ARoofMovedIsPutBackByUndoAndMovedAgainByRedo()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			string before = PartsAndPlace(roof, foil);
			doc.MoveObject(roof, new Vector3(3, -2, 0), true);
			string moved = PartsAndPlace(roof, foil);
			Assert.NotEqual(before, moved);
			long logged = ProgramStart.LogLength();
			doc.DocUndoManager.Undo();
			Assert.Equal(before, PartsAndPlace(roof, foil));
			doc.DocUndoManager.Redo();
			Assert.Equal(moved, PartsAndPlace(roof, foil));
			doc.DocUndoManager.Undo();
			Assert.Equal(before, PartsAndPlace(roof, foil));
			Assert.Equal("", ProgramStart.LoggedSince(logged));
		}

		// A roof with a gable dormer moved towards the dormer's front by more
		// than the dormer's depth (Move panel DX 2.5, DY -7.5; a paste's click as well) lists as
		// its source where it lands, its dormer's side walls have their length, and Undo and
		// Redo give back each state, nothing logged. The roof's rebuild ends the side walls on
		// the dormer's new back plane while they still stand at the old place: the end taken
		// turned them round, the next rebuild left them no length ("'Line2' object has zero
		// length" when they were joined).
		[Fact]
		public void ARoofWithAGableDormerMovedPastItsDepthListsAsItsSourceWhereItLands()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[3]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");
			string before = PartsAndPlace(roof, foil);
			long logged = ProgramStart.LogLength();
			doc.MoveObject(roof, new Vector3(0, -5, 0), true);
			Assert.Equal(before, PartsAndPlace(roof, foil, -5));
			foreach (BaseWall wall in dormer.FindChildren(typeof(BaseWall), false))
				Assert.True(wall.CenterLine.Length > 1.0);
			doc.DocUndoManager.Undo();
			Assert.Equal(before, PartsAndPlace(roof, foil));
			doc.DocUndoManager.Redo();
			Assert.Equal(before, PartsAndPlace(roof, foil, -5));
			Assert.Equal("", ProgramStart.LoggedSince(logged));
		}

		// A dormer off the middle of its face (here 0.8 m from the start
		// of the roof's first edge, beside the hip), mirrored with its building, stood as far from the
		// mirrored edge's start, which is the mirror of the old end (the plan moved, not mirrored),
		// and the roof listed a valley rafter more; the dormer's walls were drawn at the old place
		// as well. The dormer, its walls and the timber list are the source's mirror image, also
		// after Undo and Redo.
		[Fact]
		public void ARoofWithADormerOffTheMiddleMirroredWithItsBuildingHasTheDormerAtItsMirrorImage()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			dormer.DormerProperties.LocalPosition = new Vector2(0.8, 0);
			dormer.DormerProperties.Width = 1.7;
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");
			ViewMan2D plan = (ViewMan2D)doc.Views[0].ViewMap.ViewMan;
			// The plan's boxes of the dormer and of its walls (the mirror swaps the side walls),
			// mirrored about x = -1 if asked, and the timber list's rows.
			System.Func<bool, string> drawn = mirror =>
			{
				System.Collections.Generic.List<string> rows = TimberRows(roof);
				System.Collections.Generic.List<BaseObject> parts = new System.Collections.Generic.List<BaseObject>();
				parts.Add(dormer);
				foreach (BaseWall wall in dormer.FindChildren(typeof(BaseWall), false))
					parts.Add(wall);
				foreach (BaseObject part in parts)
				{
					BBox2 box = plan.Get2DLines(part).GetBBox();
					rows.Add(string.Format("{0} {1:0.00},{2:0.00}..{3:0.00},{4:0.00}", part == dormer ? "Dormer" : "Wall", mirror ? -2 - box.max.x : box.min.x, box.min.y, mirror ? -2 - box.min.x : box.max.x, box.max.y));
				}
				rows.Sort();
				return string.Join("; ", rows);
			};
			MirrorBuildingAboutXMinusOne(doc, foil, drawn);
		}

		// A roof whose north side is of another pitch, mirrored with its
		// building about x = -1, had that side on the south (each section took the mirror of
		// another side than its own). Its faces and timber list are the source's mirror image,
		// also after Undo and Redo, and as read back from its file.
		[Fact]
		public void ARoofWithASideOfAnotherPitchMirroredWithItsBuildingIsItsMirrorImage()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil, true);
			bool initialized = roof.InitializeUpdate();
			roof.ShapeProps.TheRoofBuffer = roof.CloneWithChildren(null, true, null, true) as BaseRoofShape;
			((BaseRoofSection)roof.ShapeProps.TheRoofBuffer.FindChildren(typeof(BaseRoofSection), false)[1]).SectionProperties.Data.RoofCreases[0].Pitch = 0.6;
			roof.FinalizeUpdate(initialized);
			// The corners of the roof's faces, mirrored about x = -1 if asked, and its timber list's rows.
			System.Func<BaseRoofShape, bool, string> drawn = (shown, mirror) =>
			{
				System.Collections.Generic.List<string> rows = TimberRows(shown);
				foreach (Poly3 face in shown.GetRoofPolygons())
				{
					System.Collections.Generic.List<string> corners = new System.Collections.Generic.List<string>();
					foreach (Vector3 p in face.Points)
						corners.Add(string.Format("{0:0.00},{1:0.00},{2:0.00}", mirror ? -2 - p.x : p.x, p.y, p.z));
					corners.Sort();
					rows.Add(string.Join(" ", corners));
				}
				rows.Sort();
				return string.Join("; ", rows);
			};
			string image = MirrorBuildingAboutXMinusOne(doc, foil, mirror => drawn(roof, mirror));

			Assert.Equal(image, drawn(ReadBack(doc, roof), false));
		}

		// The roof as read back from the document's file.
		private static BaseRoofShape ReadBack(Document doc, BaseRoofShape roof)
		{
			string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".cyp");
			try
			{
				Brivelin.CyCore.Serialization.DocumentWriter writer = new Brivelin.CyCore.Serialization.DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new Brivelin.CyCore.Serialization.DocumentLoader().Load(fileName, new System.ComponentModel.EventHandlerList());
				return (BaseRoofShape)loaded.FindBaseObjectByGuid(roof.ObjectGuid);
			}
			finally
			{
				System.IO.File.Delete(fileName);
			}
		}

		// Mirrors the building about x = -1 with the building's mirror tool: what is drawn is the
		// source's mirror image, also after Undo and Redo, and nothing is logged. Returns the image.
		private static string MirrorBuildingAboutXMinusOne(Document doc, BFoil foil, System.Func<bool, string> drawn)
		{
			string before = drawn(false);
			string image = drawn(true);
			long logged = ProgramStart.LogLength();
			Brivelin.PlugIns.ConstructionalParts.Building.MirrorBuildingTool tool = new Brivelin.PlugIns.ConstructionalParts.Building.MirrorBuildingTool(doc.Views[0].ViewMap, doc, foil, "Building", null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive, false);
			foreach (Vector3 p in new[] { new Vector3(-1, 0, 0), new Vector3(-1, 5, 0) })
			{
				tool.SetCurrentPoint(p, false);
				tool.CurrentTransferPoint = p;
				tool.TransferPoint();
			}
			Assert.Equal(image, drawn(false));
			doc.DocUndoManager.Undo();
			Assert.Equal(before, drawn(false));
			doc.DocUndoManager.Redo();
			Assert.Equal(image, drawn(false));
			Assert.Equal("", ProgramStart.LoggedSince(logged));
			return image;
		}

		// The whole length of the rafters on the foil.
		private static double RafterLength(BFoil foil)
		{
			double length = 0;
			foreach (global::FenviVan.MelvaTix.Elements.Beams.BeamRafter rafter in System.Linq.Enumerable.OfType<global::FenviVan.MelvaTix.Elements.Beams.BeamRafter>(foil.BaseObjectList))
				length += rafter.Bough.GetParaDouble("LX");
			return length;
		}

		// As the roof's dialog leaves a roof that holds a dormer once a side's pitch is changed: the
		// roof is built anew from the dialog's copy and its old parts leave the foil, each once
		// (the dormer took its own parts along, and the roof's removal took them again).
		[Fact]
		public void ARoofRebuiltWithADormerTakesEachPartOffTheFoilOnce()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape roof = InsertedRoof(doc, foil);
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			BaseDormerShape dormer = NewDormer(doc, section, eDormerTypes.eGable);
			AddWallDefaults(dormer);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section));
			doc.Insert(dormer, foil, "Dormer");

			System.Collections.Generic.List<BaseObject> removed = new System.Collections.Generic.List<BaseObject>();
			Document.RemoveObjectsEventHandler onRemoved = delegate(Document sender, RemoveObjectsEventArgs e)
			{
				foreach (BaseObject obj in e.Objects)
					removed.Add(obj);
			};
			Document.RemovedObjects += onRemoved;
			try
			{
				bool initialized = roof.InitializeUpdate();
				roof.ShapeProps.TheRoofBuffer = roof.CloneWithChildren(null, true, null, true) as BaseRoofShape;
				((BaseRoofSection)roof.ShapeProps.TheRoofBuffer.FindChildren(typeof(BaseRoofSection), false)[1]).SectionProperties.Data.RoofCreases[0].Pitch = 0.7;
				roof.FinalizeUpdate(initialized);
			}
			finally
			{
				Document.RemovedObjects -= onRemoved;
			}
			BaseObjectCollList walls = dormer.FindChildren(typeof(BaseWall), false);
			Assert.NotEmpty(walls);
			Assert.Contains(walls[0], removed);
			Assert.Equal(removed.Count, new System.Collections.Generic.HashSet<BaseObject>(removed).Count);
		}
	}
}
