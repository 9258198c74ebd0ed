using System;
using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.PartsList;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace Tests.FenviVan
{
	public class RoofShapeTests
	{
		// As Brivelin.PlugIns.RoofConstruction's RoofToolUtil.CreateAndInsertRoof builds and inserts the roof of the roof tools.
		private static BaseRoofShape InsertedRoofShape(Document doc, BFoil foil)
		{
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape shape = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			Assert.True(shape.RebuildSurfaces(true));
			shape.ConstructSolidGeometryEx(true, true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");
			return shape;
		}

		[Fact]
		public void RoofShapeOverARectangleGetsARoofSurfacePerSide()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShape shape = InsertedRoofShape(doc, doc.Views[0].ActiveFoil);

			Assert.Equal(4, shape.FindChildren(typeof(BaseRoofSection), false).Count);
			// A hip roof: one surface on each crease, which the roof openings, verges, battens and
			// the timber pick.
			Assert.Equal(4, shape.FindChildren(typeof(BaseRoofSurface), true).Count);
		}

		// As the plan draws a roof cut at the view's cut height (RoofReplacementDraw): a hall's
		// roof surface, 100 m along the eaves and rising 4 m over 40 m, cut 3 m up falls into a
		// part below and a part above the cut, which together cover it.
		[Fact]
		public void AHallRoofSurfaceCutAtTheCutHeightKeepsItsPartAboveTheCut()
		{
			Brivelin.CyRoof.CyRoofSurface surface = new Brivelin.CyRoof.CyRoofSurface();
			surface.SetCoordinates(new Poly3(new Brivelin.CyMath.Collections.Vector3List { new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(100, 40, 4), new Vector3(0, 40, 4) }, true));
			Brivelin.CyMath.Collections.Poly3ExList below = new Brivelin.CyMath.Collections.Poly3ExList(), above = new Brivelin.CyMath.Collections.Poly3ExList();
			System.Reflection.MethodInfo clip = typeof(BaseRoofSurface).GetMethod("ClipPolyBelowZ", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			Assert.True((bool)clip.Invoke(null, new object[] { 3.0, null, surface, below, above }));
			Assert.Single(below);
			Assert.Single(above);
			Assert.Equal(surface.Area, below[0].Contours[0].Area + above[0].Contours[0].Area, 4);
		}

		// As RoofElementTool finds the crease a roof window or solar panel is placed on: a point
		// on a roof surface in plan gives its crease and is put onto the surface.
		[Fact]
		public void PointOnARoofSurfaceInPlanGivesItsCrease()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape shape = InsertedRoofShape(doc, foil);

			Vector3 pos = new Vector3(5, 1, 0);
			RoofCrease crease = shape.GetRoofCreaseAtPos(pos);
			Assert.NotNull(crease);
			Assert.True(pos.z > 0.0);
			Assert.Null(shape.GetRoofCreaseAtPos(new Vector3(20, 20, 0)));

			// As Brivelin.PlugIns.RoofConstruction's RoofWindowTool places the window on the crease's roof.
			BaseRoofWindow window = new BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new BaseRoofWindowProperties() }, true);
			window.SetParentRoofCrease(crease);
			window.Transformation.Move(pos);
			Assert.True(crease.ParentRoofElement.AddChildElement(window, false) >= 0);
			doc.Insert(window, foil, "Roof window");
			Assert.Equal(1, shape.FindChildren(typeof(BaseRoofWindow), true).Count);
		}

		// As the roof tools build the roof with RoofConsEx in: its statics lay the timber.
		private static BaseRoofShapeEx LaidRoof(Document doc, BFoil foil)
		{
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShapeEx shape = new BaseRoofShapeEx(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			shape.RebuildSurfaces(true);
			shape.ConstructSolidGeometryEx(true, true);
			return shape;
		}

		// The statics take the roof's material of each part (the hip rafters and tie pieces that
		// of index 7).
		[Fact]
		public void RoofShapeExLaysItsHipRafters()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			RoofShapeProperties props = new RoofShapeProperties();
			// A material and a texture per slot the roof's material and cladding pages read (the
			// standing seam's at 15).
			Assert.Equal(16, props.Materials.Count);
			Assert.Equal(16, props.TextureTransformList.Count);
			BaseRoofShapeEx shape = LaidRoof(doc, foil);

			// The hip rafters of the hip roof, one on each hip (the two surfaces meeting there
			// share it).
			Assert.Equal(4, shape.FindChildren(typeof(BeamAngleValley), true).Count);

			// The rafters of each side, from eaves to eaves, no further apart than the rafters'
			// greatest distance; those of a hip end run up to the hip, the middle one to the ridge
			// (3.5 m across at 45 degrees).
			foreach (IBaseObject obj in shape.FindChildren(typeof(BaseRoofCrease), true))
			{
				BaseObjectCollList rafters = ((BaseRoofCrease)obj).FindChildren(typeof(BeamRafter), true);
				Assert.True(rafters.Count > 5);
				double longest = 0.0;
				for (int i = 0; i < rafters.Count; i++)
				{
					NcBaseObj node = ((BeamRafter)rafters[i]).Bough;
					longest = Math.Max(longest, node.Parameter[0].mVal.dVal);
					if (i > 0)
						Assert.InRange(node.ComputeGlobalMatrix().Origin.GetDistanceTo(((BeamRafter)rafters[i - 1]).Bough.ComputeGlobalMatrix().Origin), 0.5, 0.9);
				}
				Assert.Equal(3.5 * Math.Sqrt(2.0), longest, 2);
			}

			// As the roof tools insert it: the timber comes along onto the roof's foil, to be
			// drawn, picked and edited.
			doc.Insert(shape, foil, "Roof");
			BeamRafter first = (BeamRafter)shape.FindChildren(typeof(BeamRafter), true)[0];
			Assert.Same(foil, first.Foil);
		}
	
		// As the timber list of the roofs (Brivelin.PlugIns.RoofConstruction) reads a roof: its parts as NC nodes, alike ones
		// counted once with their number.
		[Fact]
		public void TheTimberListOfARoofListsItsRafters()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShapeEx shape = LaidRoof(doc, doc.Views[0].ActiveFoil);
			TimberPartCollection parts = new TimberList(shape.CreateRoofStructureTree()).Create();
			// The 38 rafters in a row a length: the eight that run from the eaves to the ridge
			// (3.5 m across at 45 degrees) in one, the jack rafters cut on the hips apart.
			int rafters = 0;
			foreach (TimberPart part in parts)
			{
				if (part.NodeRef.Name != "Rafter" && part.NodeRef.Name != "Jack rafter")
					continue;
				rafters += part.Cnt;
				if (part.NodeRef.Name == "Rafter" && Math.Abs(part.Size.x - 3.5 * Math.Sqrt(2.0)) < 0.001)
					Assert.Equal(8, part.Cnt);
			}
			Assert.Equal(38, rafters);
		}
	
		// The timber list (Brivelin.PlugIns.RoofConstruction) names each part by its node: the purlins by their templates (the
		// common purlins of the creases, the ridge purlin of the sections), none unnamed.
		[Fact]
		public void TheTimberListNamesThePurlins()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShapeEx shape = LaidRoof(doc, doc.Views[0].ActiveFoil);
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			foreach (TimberPart part in new TimberList(shape.CreateRoofStructureTree()).Create())
				names.Add(part.NodeRef.Name);
			Assert.DoesNotContain("", names);
			Assert.Contains("Purlin", names);
			Assert.Contains("Ridge purlin", names);
		}

		// The timber list (Brivelin.PlugIns.RoofConstruction) gathers the roofs of the document by type, the plain ones and the
		// extended ones apart: a roof of the extended type is listed once, not under both.
		[Fact]
		public void TheTimberListGathersAnExtendedRoofOnce()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			doc.Insert(LaidRoof(doc, foil), foil, "Roof");
			BEnvironment env = AECManager.GetEnvironment(doc);
			Assert.Empty(env.GetObjects(ObjectSearchScope.Document, null, typeof(BaseRoofShape)));
			Assert.Single(env.GetObjects(ObjectSearchScope.Document, null, typeof(BaseRoofShapeEx)));
		}

		// As the battens tool (Brivelin.PlugIns.RoofConsEx) leaves a roof once its dialog is confirmed: the creases ask
		// for battens and the roof is built again; each side gets its battens.
		[Fact]
		public void BattensAreLaidOnEachSideThatAsksForThem()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShapeEx shape = LaidRoof(doc, doc.Views[0].ActiveFoil);
			Assert.Empty(shape.FindChildren(typeof(BeamBattens), true));
			foreach (IBaseObject obj in shape.FindChildren(typeof(BaseRoofCrease), true))
				((BaseRoofCrease)obj).CreaseProperties.Data.Battens.CreateBattens = true;
			shape.ConstructSolidGeometryEx(true, true);
			foreach (IBaseObject obj in shape.FindChildren(typeof(BaseRoofCrease), true))
				Assert.Single(((BaseRoofCrease)obj).FindChildren(typeof(BeamBattens), true));
		}

		// As the battens tool (Brivelin.PlugIns.RoofConsEx, single surface) leaves a roof in the document once its dialog
		// is confirmed: the roof's sections are copied onto its structure and its tree is updated;
		// the roof is built anew, the battens come onto its foil and the rafters stay.
		[Fact]
		public void TheBattensToolsUpdateOfTheRoofLaysTheBattens()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx shape = LaidRoof(doc, foil);
			doc.Insert(shape, foil, "Roof");
			int rafterCount = shape.FindChildren(typeof(BeamRafter), true).Count;
			shape.ShapeProps.TheRoofBuffer = shape.CloneWithChildren(null, true, null, true) as BaseRoofShape;
			foreach (IBaseObject obj in shape.FindChildren(typeof(BaseRoofCrease), true))
				((BaseRoofCrease)obj).CreaseProperties.Data.Battens.CreateBattens = true;
			shape.ShapeProps.ClearBuffer();
			shape.CopySectionPropertiesToTheRoofShapeStructure(shape.ShapeProps);
			shape.UpdateTree(Document.UndoMode.AddToTree, null, false, true, false);
			BaseObjectCollList battens = shape.FindChildren(typeof(BeamBattens), true);
			Assert.Equal(4, battens.Count);
			Assert.Same(foil, ((BeamBattens)battens[0]).Foil);
			BaseObjectCollList rafters = shape.FindChildren(typeof(BeamRafter), true);
			Assert.Equal(rafterCount, rafters.Count);
			Assert.Same(foil, ((BeamRafter)rafters[0]).Foil);
		}

		// As Brivelin.PlugIns.RoofConstruction's roof window and solar panel tools place a copy of their cursor element on the
		// roof: it stands on its crease and its body lies in the slope where it was placed, so the
		// plan shows it there.
		[Fact]
		public void RoofWindowAndPanelLieOnTheRoofSurfaceWhereTheyArePlaced()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape shape = InsertedRoofShape(doc, foil);
			Vector3 pos = new Vector3(5, 1, 0);
			RoofCrease crease = shape.GetRoofCreaseAtPos(pos);

			BaseRoofWindow cursorWindow = new BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new BaseRoofWindowProperties() }, true);
			BaseSolarPanel cursorPanel = new BaseSolarPanel(doc, null, null, Vector3.zeroVector, new object[] { new BaseSolarPanelProperties() }, true);
			foreach (BaseOpening cursor in new BaseOpening[] { cursorWindow, cursorPanel })
			{
				// The 45 degrees of the south side, turned into it as RoofElementTool does.
				cursor.RefNormalRotationXY = System.Math.PI / 4 - System.Math.PI / 2;
				BaseOpening placed = (BaseOpening)cursor.Clone();
				if (placed is BaseRoofWindow)
					((BaseRoofWindow)placed).SetParentRoofCrease(crease);
				else
					((BaseRoofPanel)placed).SetParentRoofCrease(crease);
				placed.Transformation.Move(pos);
				Assert.True(shape.AddChildElement(placed, false) >= 0);
				doc.Insert(placed, foil, "Roof element");

				Brivelin.CyVisu.SceneGraph.BoundingBox box = (Brivelin.CyVisu.SceneGraph.BoundingBox)placed.Solids[0].GetBounds();
				// Along the eaves the element keeps its width; up the slope it rises by its
				// height times the sine of the pitch.
				Assert.Equal(placed.Width, box.BoxWidth, 6);
				Assert.True(box.BoxHeight < placed.Height && box.BoxHeight > placed.Height / 2);
				Assert.True(new Vector2(box.SphereCenter).GetDistanceTo(new Vector2(pos)) < 0.2);
			}
			Assert.Contains(shape.FindChildren(typeof(BaseRoofWindow), true)[0], crease.RoofWindowList.ToArray());
			Assert.Single(crease.RoofPanels);
		}

		// The roof tools' roof is inserted alone; its sections, creases and surfaces join it on
		// the foil, where the roof extension's tools (openings, verges, merging) pick the
		// surfaces, and leave with it.
		[Fact]
		public void RoofPartsJoinTheFoilWithTheRoofAndLeaveWithIt()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape shape = InsertedRoofShape(doc, foil);

			Assert.Equal(4, System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<BaseRoofSurface>(foil.BaseObjectList)));
			doc.Remove(shape, Document.UndoMode.None);
			Assert.Empty(System.Linq.Enumerable.OfType<BaseRoofSurface>(foil.BaseObjectList));
		}
	
		// As the roof is built when its wood construction page asks for an inferior and a ridge
		// purlin: the automatic timber work lays them, the ridge purlin along the 4 m ridge of
		// the 10 x 6 hip roof, an inferior purlin on each side.
		[Fact]
		public void TheAutomaticTimberWorkLaysThePurlinsTheSectionsAskFor()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShapeEx shape = LaidRoof(doc, doc.Views[0].ActiveFoil);
			foreach (IBaseObject obj in shape.FindChildren(typeof(BaseRoofSection), true))
			{
				RoofSection section = ((BaseRoofSection)obj).SectionProperties.Data;
				section.InferiorPurlin.ToCreate = true;
				section.RidgePurlin.ToCreate = true;
			}
			shape.ConstructSolidGeometryEx(true, true);
			int ridge = 0, inferior = 0;
			foreach (IBaseObject obj in shape.FindChildren(typeof(BeamPurlin), true))
			{
				BeamPurlin purlin = (BeamPurlin)obj;
				string kind = purlin.Bough.Attributes.Find("Purlin").mVal;
				if (kind == "TypRidgePurlin")
				{
					ridge++;
					Assert.Equal(4.0, purlin.Bough.Parameter.FindDouble("LX"), 1);
				}
				else if (kind == "TypInfPurlin")
					inferior++;
			}
			Assert.True(ridge >= 1);
			Assert.Equal(4, inferior);
		}

		// As the roof's properties dialog leaves it on OK: the pages edit the copy of the roof the
		// dialog works on (Roof side 2 and 4 set upright), the data is applied and the update
		// finalized; the roof is built anew from the copy, a gable roof, its parts on the foil.
		[Fact]
		public void RoofPropertiesEditedInTheDialogRebuildTheRoofOnOK()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShape shape = InsertedRoofShape(doc, foil);

			System.Collections.IList data = shape.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			RoofShapeProperties props = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data));
			foreach (int side in new int[] { 1, 3 })
			{
				RoofSection section = props.RoofSections[side];
				section.RoofCreases[0].Pitch = Math.PI / 2;
				section.InitCreasesOfSection();
				section.SetParents();
				section.CalcCreases();
			}
			bool initialized = shape.InitializeUpdate();
			Assert.True(shape.ApplyDataToObject(data, null));
			shape.FinalizeUpdate(initialized);

			BaseObjectCollList sections = shape.FindChildren(typeof(BaseRoofSection), false);
			Assert.True(((BaseRoofSection)sections[1]).SectionProperties.Data.IsVerge);
			Assert.False(((BaseRoofSection)sections[0]).SectionProperties.Data.IsVerge);
			// The roof as computed: the ends are gables.
			Assert.True(shape.Roof.GetSection(1).GetCrease(0).GetSurface(0).Crease.IsVerge);
			foreach (IBaseObject part in shape.FindChildren(typeof(BaseRoofSurface), true))
				Assert.Same(foil, ((AECElement)part).Foil);
		}

		// As the roof side page changes a side's type (the section type box) and the dialog leaves
		// on OK: the ends take the creases of their kind at the eaves height they had, each
		// computed with its own surface (a gable's is upright, a half-hip's hip stands on its
		// gable).
		[Theory]
		[InlineData(RoofSectionType.MAINRAFTER, 2, false)]
		[InlineData(RoofSectionType.CLIMBINGMAINRAFTER, 3, false)]
		[InlineData(RoofSectionType.INTERIOR, 1, true)]
		[InlineData(RoofSectionType.FLAT60DEG, 2, true)]
		public void ARoofSideTypeChosenInTheDialogGivesItsCreases(RoofSectionType type, int creases, bool gable)
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShape shape = InsertedRoofShape(doc, doc.Views[0].ActiveFoil);

			System.Collections.IList data = shape.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			RoofShapeProperties props = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data));
			double eaves = props.RoofSections[1].RoofCreases[0].EavesHeight;
			foreach (int side in new int[] { 1, 3 })
			{
				RoofSection section = props.RoofSections[side];
				double oldSuppHeight = section.RoofCreases[0].Height;
				section.Type = type;
				section.InferiorPurlin.SuppHeight += section.RoofCreases[0].Height - oldSuppHeight;
				section.InitCreasesOfSection();
				section.SetParents();
				section.CalcCreases();
			}
			bool initialized = shape.InitializeUpdate();
			Assert.True(shape.ApplyDataToObject(data, null));
			shape.FinalizeUpdate(initialized);

			// The eaves stay where they were.
			Assert.Equal(eaves, props.RoofSections[1].RoofCreases[0].EavesHeight, 6);
			Brivelin.CyRoof.CyRoofSection end = shape.Roof.GetSection(1);
			Assert.Equal(creases, end.GetCreaseCount());
			Assert.Equal(gable, end.GetCrease(0).GetSurface(0).Crease.IsVerge);
			for (int k = 0; k < creases; k++)
				Assert.True(end.GetCrease(k).GetSurfaceCount() > 0);
			Assert.Equal(creases, ((BaseRoofSection)shape.FindChildren(typeof(BaseRoofSection), false)[1]).GetCreaseCount());
		}

		// As the roof side page's copy button opens the roof side copy dialog on a mansard side
		// and its button copies the side onto a side picked in the sketch: the picked side takes
		// the creases and keeps its own edge of the outline, and the roof is computed.
		[Fact]
		public void ARoofSideCopiedOntoAnotherGivesItItsCreases()
		{
			Document doc = ProgramStart.NewDocument();
			BaseRoofShape shape = InsertedRoofShape(doc, doc.Views[0].ActiveFoil);
			System.Collections.IList data = shape.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			RoofSection mansard = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data)).RoofSections[1];
			mansard.Type = RoofSectionType.MAINRAFTER;
			mansard.SetParents();
			bool initialized = shape.InitializeUpdate();
			Assert.True(shape.ApplyDataToObject(data, null));
			shape.FinalizeUpdate(initialized);

			using (global::FenviVan.MelvaTix.IxreTia.SectionPair.RoofsideCopyDlg dialog = new global::FenviVan.MelvaTix.IxreTia.SectionPair.RoofsideCopyDlg(1, shape))
			{
				BaseObjectCollList sections = dialog.RoofBuffer.FindChildren(typeof(BaseRoofSection), false);
				BaseRoofSection target = (BaseRoofSection)sections[3];
				Line3 edge = new Line3(target.SectionProperties.Data.ReferenceEdge);
				global::FenviVan.MelvaTix.IxreTia.Section source = null;
				((BaseRoofSection)sections[1]).CreateAndFillSectionData(ref source);
				Assert.Equal(2, source.RoofCreases.Count);
				Assert.True(target.ChangeSectionShapeStructure(source));

				Assert.True(edge.p1.Equals(target.SectionProperties.Data.ReferenceEdge.p1));
				Assert.True(dialog.RoofBuffer.RebuildSurfaces(false));
				Assert.Equal(2, dialog.RoofBuffer.Roof.GetSection(3).GetCreaseCount());
			}
		}

		// As the roof's properties dialog leaves a roof with timber on OK once a side was set
		// upright: the side becomes a gable and the rafters laid on it before leave the roof and
		// the foil (they stood on in the plan, over the gable).
		[Fact]
		public void ASideSetUprightInTheDialogLosesItsRafters()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx shape = LaidRoof(doc, foil);
			AECManager.GetStoryFromFoil(doc, foil).AddRoof(shape);
			doc.Insert(shape, foil, "Roof");

			System.Collections.IList data = shape.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			RoofSection section = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data)).RoofSections[1];
			section.RoofCreases[0].Pitch = Math.PI / 2;
			section.InitCreasesOfSection();
			section.SetParents();
			section.CalcCreases();
			bool initialized = shape.InitializeUpdate();
			Assert.True(shape.ApplyDataToObject(data, null));
			shape.FinalizeUpdate(initialized);

			BaseRoofSection gable = (BaseRoofSection)shape.FindChildren(typeof(BaseRoofSection), false)[1];
			Assert.True(gable.SectionProperties.Data.IsVerge);
			Assert.Empty(gable.FindChildren(typeof(BeamRafter), true));
			Assert.NotEmpty(((BaseRoofSection)shape.FindChildren(typeof(BaseRoofSection), false)[3]).FindChildren(typeof(BeamRafter), true));
			Assert.Equal(shape.FindChildren(typeof(BeamRafter), true).Count, System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<BeamRafter>(foil.BaseObjectList)));
		}

		// As the roof surface list (RoofSurfaceListExport) reads a roof over walls with an
		// opening: the overhang outside the walls is the outside area of each surface, the one
		// with the opening (which lies over the rooms) included.
		[Fact]
		public void TheRoofSurfaceListKeepsTheOverhangOfASurfaceWithAnOpening()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			double[][] sides = { new double[] { 0, 0, 10, 0 }, new double[] { 10, 0, 10, 6 }, new double[] { 10, 6, 0, 6 }, new double[] { 0, 6, 0, 0 } };
			foreach (double[] w in sides)
			{
				BasePropertiesCollList props = new BasePropertiesCollList();
				props.Add(new Brivelin.CyAEC.Elements.Wall.BaseWallProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), (int)Brivelin.CyAEC.Elements.WallType.Outer, true));
				props.Add(new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), (int)Brivelin.CyAEC.Elements.WallType.Outer, true));
				doc.Insert(new Brivelin.CyAEC.Elements.BaseWall(doc, story, new Vector3(w[0], w[1], 0), new Vector3(w[2], w[3], 0), 0.0, 0.0, props), foil, Document.UndoMode.None, false);
			}
			BaseRoofShape shape = InsertedRoofShape(doc, foil);
			Assert.NotEmpty(story.GetOutlineContours());

			RoofOpeningProperties openingProps = new RoofOpeningProperties();
			openingProps.ConturPolygon = new Poly3(new Brivelin.CyMath.Collections.Vector3List { new Vector3(4, 1, 0), new Vector3(6, 1, 0), new Vector3(6, 2, 0), new Vector3(4, 2, 0) }, true);
			RoofOpening opening = new RoofOpening(doc, openingProps);
			BaseRoofCrease crease = RafterCutTests.CreaseAt(shape, new Vector3(5, 1.5, 0));
			opening.Parent = crease;
			opening.InitDelegates(TreeMutationReason.CreateNewElement);
			crease.InitDelegates(TreeMutationReason.CreateNewElement);
			crease.InsertBough(opening);

			BaseObjectCollList roofs = new BaseObjectCollList();
			roofs.Add(shape);
			ValueSurRoof roof = Assert.Single(Assert.Single(new RoofSurfaceListElements(roofs).GetRoofSurfaceList()).roofs);
			Assert.Equal(4, roof.surfaces.Count);
			ValueSurCommon withOpening = Assert.Single(roof.surfaces, s => s.holes.Count == 1);
			// The opening misses the overhang, which stays the surface's outside area.
			Assert.True(withOpening.valOutrArea > 1.0);
			Assert.Equal(withOpening.valCompArea - withOpening.valOutrArea, withOpening.valInnrArea, 6);
		}
	}
}
