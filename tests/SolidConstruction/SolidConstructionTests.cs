using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.CySolid;
using Brivelin.CySolid.Csg;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolidConstruction.Tools;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Tests.CyAEC;
using Xunit;

namespace Tests.SolidConstruction
{
	public class SolidConstructionTests
	{
		private readonly Document doc;
		private readonly BFoil foil;

		public SolidConstructionTests()
		{
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			// An embedded document keeps the application's undo list boxes out of play.
			doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			foil = new BFoil(doc, "Foil", new WorkingPlane("Foil"));
			doc.AddFoil(foil, true);
		}

		private BaseSolidConstruction Box(double size, double x)
		{
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Box);
			CsgNodeBox box = (CsgNodeBox)props.SolidTree.Root;
			box.Width = size;
			box.Depth = size;
			box.Height = size;
			BaseSolidConstruction solid = new BaseSolidConstruction(doc, new BasePropertiesCollList { props }, false);
			solid.Move(new Vector3(x, 0, 0), false);
			solid.ConstructSolidGeometry();
			return solid;
		}

		private static double Volume(BConstructionalElement element)
		{
			double volume = 0;
			foreach (Solid solid in element.Solids)
				volume += solid.Volume();
			return volume;
		}

		[Fact]
		public void CombinedSolidIsSeparatedIntoItsPartsInTheDocument()
		{
			// Two unit boxes two apart are merged (as the merge tool does) and separated again by
			// the separation job: the document then holds the two boxes where they were.
			BaseSolidConstruction a = Box(1, 0);
			BaseSolidConstruction b = Box(1, 2);
			BaseSolidConstruction merged = new BaseSolidConstruction(doc, a, new List<BaseSolidConstruction> { b }, BooleanOperation.Merge);
			merged.ConstructSolidGeometry();
			Assert.Equal(2.0, Volume(merged), 6);
			doc.Insert(merged, foil, Document.UndoMode.None, false);

			Assert.True(SeparateTool.DoSeparation(merged));

			Assert.DoesNotContain(merged, foil.BaseObjectList);
			List<double> centers = new List<double>();
			foreach (IBaseObject item in foil.BaseObjectList)
			{
				BaseSolidConstruction part = (BaseSolidConstruction)item;
				Assert.Equal(1.0, Volume(part), 6);
				centers.Add(part.Solids[0].GetBounds().SphereCenter.x);
			}
			centers.Sort();
			Assert.Equal(new[] { 0.0, 2.0 }, centers.ToArray());

			// Undone in both steps (the parts out, then the merged solid back in), the merged solid
			// is there alone again; redone, the parts are.
			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			Assert.Same(merged, Assert.Single(foil.BaseObjectList));
			doc.DocUndoManager.Redo();
			doc.DocUndoManager.Redo();
			Assert.Equal(2, foil.BaseObjectList.Count);
			Assert.DoesNotContain(merged, foil.BaseObjectList);
		}

		[Fact]
		public void SplitSolidComesBackWholeWhenBothStepsAreUndone()
		{
			// Split solid: the 2 m box is taken out (step 1) and the box cut at x = 0.5 put in (step 2).
			BaseSolidConstruction box = Box(2, 0);
			doc.Insert(box, foil, Document.UndoMode.None, false);
			typeof(SolidToolSplit3D).GetMethod("SplitSolidInPlace", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { box, new Plane(new Vector3(1, 0, 0), new Vector3(0.5, 0, 0)), "Split" });
			Assert.DoesNotContain(box, foil.BaseObjectList);

			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			Assert.Same(box, Assert.Single(foil.BaseObjectList));
			Assert.Equal(8.0, Volume(box), 6);
			doc.DocUndoManager.Redo();
			doc.DocUndoManager.Redo();
			Assert.NotSame(box, Assert.Single(foil.BaseObjectList));
		}

		[Fact]
		public void DifferenceToolStartedOnASolidIgnoresAPickOfThatSolid()
		{
			// From the context menu on a solid, the tool holds it as first operand; picking it again
			// keeps the tool waiting for the second (it was cut from itself and removed twice).
			BaseSolidConstruction a = Box(1, 0);
			doc.Insert(a, foil, Document.UndoMode.None, false);
			BooleanTool tool = new BooleanTool(doc, foil, BooleanOperation.Difference, a);
			tool.CurrentObject = a;
			Assert.Equal(Brivelin.CyCore.Tools.Tool.Result.GoOn, tool.TransferPoint());
			Assert.Same(a, Assert.Single(foil.BaseObjectList));
		}

		[Fact]
		public void DifferenceCutsTheOverlapAndFollowsTheMovedElement()
		{
			// A 2 m box less a 2 m box shifted by 1 m keeps half its volume.
			BaseSolidConstruction a = Box(2, 0);
			BaseSolidConstruction b = Box(2, 1);
			BaseSolidConstruction difference = new BaseSolidConstruction(doc, a, new List<BaseSolidConstruction> { b }, BooleanOperation.Difference);
			difference.ConstructSolidGeometry();
			Assert.Equal(4.0, Volume(difference), 6);

			// Moving the element moves its tree: built again, the solid stays where it was moved.
			difference.Move(new Vector3(0, 5, 0), false);
			difference.ConstructSolidGeometry();
			Assert.Equal(5.0, difference.Solids[0].GetBounds().SphereCenter.y, 6);
			Assert.Equal(4.0, Volume(difference), 6);
		}

		[Fact]
		public void RotationBodyTurnsItsProfileAboutTheAxisUpToItsAngle()
		{
			// The default profile (x 0 to 1, y 1 to 1.5) turned about the x axis in 16 steps: a ring
			// 1 m long of the 16-gon area between the radii 1 and 1.5 (a flat disk had no volume).
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Rotation);
			BaseSolidConstruction ring = new BaseSolidConstruction(doc, new BasePropertiesCollList { props }, false);
			ring.ConstructSolidGeometry();
			double full = 8 * Math.Sin(Math.PI / 8) * (1.5 * 1.5 - 1);
			Assert.Equal(full, Volume(ring), 6);
			Assert.Equal(0.5, ring.Solids[0].GetBounds().SphereCenter.x, 6);

			// Half a turn, from y towards z, keeps the half above the axis that the cutting wedge
			// leaves (turned inside out, the wedge had cut nothing or kept the other half).
			((CsgNodeRotation)ring.SolidProps.SolidTree.Root).Angle = Math.PI;
			ring.ConstructSolidGeometry();
			Assert.Equal(full / 2, Volume(ring), 6);
			Assert.Equal(0.75, ring.Solids[0].GetBounds().SphereCenter.z, 6);
		}

		// A profile farther from the axis than its own size (y 3 to 3.5): half a turn keeps half
		// the ring (the cutting wedge, sized from the profile alone, lay inside the ring's hole).
		[Fact]
		public void HalfATurnOfAProfileFarFromTheAxisKeepsHalfTheRing()
		{
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Rotation);
			CsgNodeRotation root = (CsgNodeRotation)props.SolidTree.Root;
			root.Poly.Translate(0, 2);
			root.Angle = Math.PI;
			BaseSolidConstruction ring = new BaseSolidConstruction(doc, new BasePropertiesCollList { props }, false);
			ring.ConstructSolidGeometry();
			Assert.Equal(4 * Math.Sin(Math.PI / 8) * (3.5 * 3.5 - 9), Volume(ring), 6);
		}

		[Fact]
		public void SubtractionBodyCutsTheSolidsInItsScopeUntilItIsRemoved()
		{
			BaseSolidConstruction target = Box(2, 0);
			doc.Insert(target, foil, Document.UndoMode.None, false);
			Brivelin.CyAEC.AECManager.SubtractionElements.AddCategory(CategoryOf(typeof(BaseSolidConstruction)));

			SolidSubtractionProperties props = new SolidSubtractionProperties(PrimitiveType.Box);
			((CsgNodeBox)props.SolidTree.Root).Width = 2;
			BaseSolidSubtraction body = new BaseSolidSubtraction(doc, new BasePropertiesCollList { props }, false);
			body.Move(new Vector3(1, 0, 0), false);
			body.ConstructSolidGeometry();
			doc.Insert(body, foil, Document.UndoMode.None, false);
			// The body (2 x 1 x 1 from x = 0 to 2) overlaps the 2 m box (x from -1 to 1) in 1 m3.
			Assert.Equal(7.0, Volume(target), 6);

			doc.Remove(body, Document.UndoMode.None);
			Assert.Equal(8.0, Volume(target), 6);

			// Switched off for elements, the body cuts nothing.
			SolidSubtractionProperties off = new SolidSubtractionProperties(PrimitiveType.Box);
			off.ElementSubtraction = false;
			BaseSolidSubtraction idle = new BaseSolidSubtraction(doc, new BasePropertiesCollList { off }, false);
			idle.ConstructSolidGeometry();
			doc.Insert(idle, foil, Document.UndoMode.None, false);
			Assert.Equal(8.0, Volume(target), 6);
		}

		[Fact]
		public void ExtrusionFinishedByReturnIsInsertedOnce()
		{
			// An outline drawn with the extrusion tool and finished by the Return key: the tool
			// builds its extrusion from its key (Finish, called by the key as well, built a second one).
			ProgramStart.Run();
			SolidToolPolygon tool = new SolidToolPolygon(doc, foil);
			foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 1, 0), new Vector3(0, 1, 0) })
				tool.Poly.Points.Add(p);

			Assert.Equal(Brivelin.CyCore.Tools.Tool.Result.Done, tool.OnKeyDown(null, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Return), null));

			BaseSolidConstruction extrusion = Assert.IsType<BaseSolidConstruction>(Assert.Single(foil.BaseObjectList));
			Assert.Equal(2.0, Volume(extrusion), 6);
		}

		private static BaseObjectCategory CategoryOf(Type type)
		{
			BaseObjectCategory category = new BaseObjectCategory(type.Name);
			category.BaseObjectTypes.Add(type, type.Name);
			return category;
		}

		[Fact]
		public void PlanShowsTheSolidAsTheSubtractionBodyCutIt()
		{
			// In a new document's plan: a 2 m box, and a body cutting off what lies beyond x = 0.5.
			Document planDoc = ProgramStart.NewDocument();
			IView view = planDoc.Views[0];
			SolidConstructionProperties boxProps = new SolidConstructionProperties(PrimitiveType.Box);
			CsgNodeBox box = (CsgNodeBox)boxProps.SolidTree.Root;
			box.Width = box.Depth = box.Height = 2;
			BaseSolidConstruction target = new BaseSolidConstruction(planDoc, new BasePropertiesCollList { boxProps }, false);
			target.ConstructSolidGeometry();
			planDoc.Insert(target, view.ActiveFoil, Document.UndoMode.None, false);

			SolidSubtractionProperties props = new SolidSubtractionProperties(PrimitiveType.Plane);
			((CsgNodePlane)props.SolidTree.Root).Plane.CopyValuesFrom(new Plane(new Vector3(1, 0, 0), new Vector3(0.5, 0, 0)));
			BaseSolidSubtraction body = new BaseSolidSubtraction(planDoc, new BasePropertiesCollList { props }, false);
			body.ConstructSolidGeometry();
			planDoc.Insert(body, view.ActiveFoil, Document.UndoMode.None, false);

			// The plan outline ends at the cut (it kept the outline of the whole box).
			Assert.Equal(6.0, Volume(target), 6);
			Assert.Equal(0.5, target.GetPoly2D((ViewMan2D)view.ViewMap.ViewMan).GetBBox().max.x, 6);
		}

		[Fact]
		public void SolidFileIsTakenByThePlaceToolAndBadInputIsRefused()
		{
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Cylinder);
			((CsgNodeCylinder)props.SolidTree.Root).Height = 3;
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + SolidConstructionLoader.FileExtension);
			try
			{
				Assert.True(SolidConstructionLoader.Write(props, file));
				// Placed from the catalog: the place tool of solid constructions takes the file
				// through the loader the program registers for it.
				ProgramStart.Run();
				Assert.Equal(Brivelin.CyAEC.AECManager.CustomSolidConstructionFileTypeID, IOManager.IOCategories[Brivelin.CyAEC.AECCategoryType.Construction3D].CustomFileTypeID);
				SolidConstructionTool tool = new SolidConstructionTool(doc, foil);
				tool.Initialize(file);
				SolidConstructionProperties loaded = tool.Properties.GetTypedObject(typeof(SolidConstructionProperties)) as SolidConstructionProperties;
				Assert.NotNull(loaded);
				Assert.Equal(3.0, ((CsgNodeCylinder)loaded.SolidTree.Root).Height, 9);
				Assert.Equal((int)PrimitiveType.Cylinder, loaded.BaseObjectSubType);

				// A file without a solid in it gives nothing.
				File.WriteAllText(file, "no solid");
				Assert.Null(new SolidConstructionLoader().Load(file));
			}
			finally
			{
				File.Delete(file);
			}

			Assert.Throws<BaseArgumentException>(() => new SolidConstructionProperties(PrimitiveType.None));
			Assert.Throws<BaseArgumentException>(() => new BaseSolidConstruction(doc, new BasePropertiesCollList(), false));
			Assert.Throws<BaseArgumentException>(() => new BaseSolidConstruction(doc, Box(1, 0), new List<BaseSolidConstruction>(), BooleanOperation.Difference));
		}

		[Fact]
		public void TheProfileForARotationBodyIsThePolygonDrawnOnTheTerrainNotTheTerrain()
		{
			// A new document as the program makes it has its terrain under the whole plan; the
			// rotation and sweep tools take their profile from the object under the cursor.
			Document plan = ProgramStart.NewDocument();
			IView view = plan.Views[0];
			Poly3 square = new Poly3(Brivelin.CyMath.Geo2D.Poly2.CreateShapeRectangular(0, 0, 4, 2), 0);
			BasePoly poly = new BasePoly(plan, false, square, new Filled2DProperties(typeof(BasePoly), 0), true, true);
			plan.Insert(poly, view.ActiveFoil, Document.UndoMode.None, false);

			ToolChoosePoly choose = new ToolChoosePoly(plan, view.ActiveFoil, true, string.Empty);
			Assert.Same(poly, ((IViewMapGeo)view.ViewMap).ObjectUnderCursor(new Vector3(2, 1, 0), choose.DetectionArgs));
		}
	}
}
