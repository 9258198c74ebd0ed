using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using Tests.CyAEC;
using Xunit;

namespace Tests.StairConstruction
{
	public class StairTests
	{
		[Fact]
		public void StraightStairCutsItsOpeningIntoTheCeilingAndIsReadBack()
		{
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			BFoil foil = story.CurrentFoil;

			Vector2List outline = new Vector2List();
			outline.Add(new Vector2(-1, -1));
			outline.Add(new Vector2(6, -1));
			outline.Add(new Vector2(6, 4));
			outline.Add(new Vector2(-1, 4));
			BasePropertiesCollList ceilingProps = new BasePropertiesCollList();
			ceilingProps.Add(new BaseCeilingProperties(true));
			BaseCeiling ceiling = new BaseCeiling(doc, foil, new Poly2(outline, true), new Poly2List(), ceilingProps);
			doc.Insert(ceiling, foil, Document.UndoMode.None, false);
			double solidCeiling = ceiling.Volume;

			// Two points along the left border, as the two-point stair tool takes them: 3.85 m up
			// the y axis, 1 m wide, 2.75 m high.
			BaseStairProperties props = new BaseStairProperties(typeof(BaseStair), 0);
			props.InputPolygon.Points.Add(new Vector3(0, 0, 0));
			props.InputPolygon.Points.Add(new Vector3(0, 3.85, 0));
			props.StairSteps = 0;
			BaseStair stair = new BaseStair(doc, story, props);
			doc.Insert(stair, foil, Document.UndoMode.None, false);

			// The step rule: 15 risers of 0.1833 m, 14 goings of 0.275 m, 14 treads.
			Assert.Equal(15, stair.StairProps.StairSteps);
			Assert.Equal(0.275, stair.StairProps.Going, 6);
			Assert.Equal(14, stair.Solids.Count);
			// The left border is the input line, so the stair lies right of it.
			Poly2 plan = stair.GetOutline();
			Assert.Equal(3.85, plan.Area, 6);
			foreach (Vector2 p in plan.Points)
				Assert.InRange(p.x, 0.0 - 1e-9, 1.0 + 1e-9);

			stair.CreateAndInsertAperture();
			Poly2 hole = (Poly2)Assert.Single(ceiling.Holes);
			Assert.True(ceiling.Volume < solidCeiling);
			// Under the ceiling's underside at 2.55 m the 2 m headway holds up to the third tread
			// (0.55 m); the opening reaches from the fourth riser line to the top: 11 goings.
			Assert.Equal(2.55, ceiling.BottomLevel, 6);
			Assert.Equal(11 * 0.275, hole.Area, 6);

			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());
				BaseStair read = Assert.IsType<BaseStair>(loaded.FindBaseObjectByGuid(stair.ObjectGuid));
				Assert.Equal(15, read.StairProps.StairSteps);
				Assert.Equal(14, read.Solids.Count);
			}
			finally
			{
				File.Delete(fileName);
			}
		}

		private static BaseCeiling Ceiling(Document doc, BFoil foil, double x1, double y1, double x2, double y2)
		{
			Vector2List outline = new Vector2List();
			outline.Add(new Vector2(x1, y1));
			outline.Add(new Vector2(x2, y1));
			outline.Add(new Vector2(x2, y2));
			outline.Add(new Vector2(x1, y2));
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseCeilingProperties(true));
			BaseCeiling ceiling = new BaseCeiling(doc, foil, new Poly2(outline, true), new Poly2List(), props);
			doc.Insert(ceiling, foil, Document.UndoMode.None, false);
			return ceiling;
		}

		[Fact]
		public void TheOpeningIsCutOnlyIntoTheCeilingOverTheStair()
		{
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BFoil foil = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory.CurrentFoil;
			BaseCeiling over = Ceiling(doc, foil, -1, -1, 6, 4);
			BaseCeiling beside = Ceiling(doc, foil, 7, -1, 12, 4);
			BaseStair stair = Stair(doc, eStairType.StairType01, 0, 0, 0, 3.85);
			doc.Insert(stair, foil, Document.UndoMode.None, false);

			stair.CreateAndInsertAperture();

			Assert.Single(over.Holes);
			Assert.Empty(beside.Holes);
		}

		// The building's rotate and mirror tools turn its elements through the document.
		[Fact]
		public void ARotatedOrMirroredBuildingTakesItsStairAlong()
		{
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BFoil foil = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory.CurrentFoil;
			// Up the y axis, right of its left border on x = 0: x 0 to 1, y 0 to 3.85.
			BaseStair stair = Stair(doc, eStairType.StairType01, 0, 0, 0, 3.85);
			doc.Insert(stair, foil, Document.UndoMode.None, false);
			BaseObjectCollList building = new BaseObjectCollList();
			building.Add(stair);

			doc.RotateObjects(building, new Vector3(0, 0, 0), new Vector3(0, 0, 1), Math.PI, true);
			BBox2 turned = stair.GetOutline().GetBBox();
			Assert.Equal(-1.0, turned.min.x, 6);
			Assert.Equal(-3.85, turned.min.y, 6);
			Assert.Equal(0.0, turned.max.y, 6);

			// Back, then mirrored on the plane x = 0: the stair now lies left of its border.
			doc.RotateObjects(building, new Vector3(0, 0, 0), new Vector3(0, 0, 1), Math.PI, true);
			doc.MirrorObjects(building, new Vector3(0, 0, 0), new Vector3(1, 0, 0), true);
			BBox2 mirrored = stair.GetOutline().GetBBox();
			Assert.Equal(-1.0, mirrored.min.x, 6);
			Assert.Equal(0.0, mirrored.max.x, 6);
			Assert.Equal(3.85, mirrored.max.y, 6);
			Assert.Equal(15, stair.StairProps.StairSteps);
		}

		// The stair tool's label of a stair turned and mirrored with the building: it stands at the
		// foot of the stair's walking line, along it, where it stood on the stair before.
		[Fact]
		public void TheLabelOfARotatedOrMirroredStairStaysAtItsFoot()
		{
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BFoil foil = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory.CurrentFoil;
			BaseStair stair = Stair(doc, eStairType.StairType01, 0, 0, 0, 3.85);
			Brivelin.CyCore.Text.TextProperties textProps = new Brivelin.CyCore.Text.TextProperties(typeof(BStairText), 0);
			textProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(textProps, false));
			BStairText label = new BStairText(doc, stair, doc.Views[0], textProps);
			doc.Insert(stair, foil, Document.UndoMode.None, false);
			BaseObjectCollList building = new BaseObjectCollList();
			building.Add(stair);

			doc.RotateObjects(building, new Vector3(0, 0, 0), new Vector3(0, 0, 1), Math.PI / 2, true);
			Assert.Equal(0.0, new Vector2(label.Transformation.Matrix.Origin).GetDistanceTo(new Vector2(stair.GetAutoPosition(0))), 6);
			// Up the y axis turned to run along -x; mirrored on x = 0 it runs along +x, readable.
			Assert.Equal(-1.0, Math.Cos(label.TextProps.Angle), 6);
			doc.MirrorObjects(building, new Vector3(0, 0, 0), new Vector3(1, 0, 0), true);
			Assert.Equal(0.0, new Vector2(label.Transformation.Matrix.Origin).GetDistanceTo(new Vector2(stair.GetAutoPosition(0))), 6);
			Assert.Equal(1.0, Math.Cos(label.TextProps.Angle), 6);
			Assert.Equal(1.0, label.Transformation.Matrix[0, 0], 6);
		}

		// A stair copied by point (the document's copy and paste) and by Multiple copy (CloneObject)
		// comes with its label, also after Undo and Redo and read back; copied together with its
		// label it has that one only.
		[Fact]
		public void ACopiedStairComesWithItsLabel()
		{
			SceneManager.StartupInitialize();
			Document doc = ProgramStart.NewDocument();
			BFoil foil = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory.CurrentFoil;
			BaseStair stair = Stair(doc, eStairType.StairType01, -5, 8, -5, 3);
			Brivelin.CyCore.Text.TextProperties textProps = new Brivelin.CyCore.Text.TextProperties(typeof(BStairText), 0);
			textProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(textProps, false));
			BStairText label = new BStairText(doc, stair, doc.Views[0], textProps);
			doc.Insert(stair, foil, Document.UndoMode.None, false);
			Assert.Equal("17 x 16.2/31.3", label.TextProps.Text);

			SelectionList selection = new SelectionList();
			selection.Add(new Selection(stair, 0));
			doc.SelectObjects(selection, true);
			doc.CopySelection();
			doc.Paste(doc.Views[0], true);
			BaseStair pasted = Assert.IsType<BaseStair>(Assert.Single(doc.SelectedObjects));
			BStairText pastedLabel = Assert.Single(Labels(foil, pasted));
			Assert.Equal("17 x 16.2/31.3", pastedLabel.TextProps.Text);
			// Not moved yet, it stands on the stair, its label where the stair's is.
			Assert.Equal(0.0, new Vector2(pastedLabel.Transformation.Matrix.Origin).GetDistanceTo(new Vector2(label.Transformation.Matrix.Origin)), 6);
			Assert.Same(label, Assert.Single(Labels(foil, stair)));

			doc.CloneObject(stair, new Vector3(4, 0, 0), 0, true);
			BaseStair copy = null;
			foreach (IBaseObject obj in foil.BaseObjectList)
				if (obj is BaseStair && obj != stair && obj != pasted)
					copy = (BaseStair)obj;
			BStairText copyLabel = Assert.Single(Labels(foil, copy));
			Assert.Equal(0.0, new Vector2(copyLabel.Transformation.Matrix.Origin).GetDistanceTo(new Vector2(copy.GetAutoPosition(0))), 6);
			Assert.Equal(4.0, copy.GetAutoPosition(0).x - stair.GetAutoPosition(0).x, 6);
			doc.DocUndoManager.Undo();
			Assert.Empty(Labels(foil, copy));
			doc.DocUndoManager.Redo();
			Assert.Same(copyLabel, Assert.Single(Labels(foil, copy)));

			selection.Add(new Selection(label, 0));
			doc.SelectObjects(selection, true);
			doc.CopySelection();
			doc.Paste(doc.Views[0], true);
			BaseStair pastedWithLabel = null;
			foreach (IBaseObject obj in doc.SelectedObjects)
				if (obj is BaseStair)
					pastedWithLabel = (BaseStair)obj;
			Assert.Single(Labels(foil, pastedWithLabel));

			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());
				int labels = 0;
				foreach (IBaseObject obj in ((BaseObject)loaded.FindBaseObjectByGuid(copyLabel.ObjectGuid)).Foil.BaseObjectList)
					if (obj is BStairText && ((BStairText)obj).Parent.ObjectGuid == copy.ObjectGuid)
						labels++;
				Assert.Equal(1, labels);
			}
			finally
			{
				File.Delete(fileName);
			}
		}

		private static List<BStairText> Labels(BFoil foil, BaseStair stair)
		{
			List<BStairText> labels = new List<BStairText>();
			foreach (IBaseObject obj in foil.BaseObjectList)
				if (obj is BStairText && ReferenceEquals(((BStairText)obj).Parent, stair))
					labels.Add((BStairText)obj);
			return labels;
		}

		private static BaseStair Stair(Document doc, eStairType type, params double[] xy)
		{
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			// Along its left border, 1 m wide and 2.75 m high, divided by the step rule.
			BaseStairProperties props = new BaseStairProperties(typeof(BaseStair), 0);
			props.StairType = type;
			for (int i = 0; i < xy.Length; i += 2)
				props.InputPolygon.Points.Add(new Vector3(xy[i], xy[i + 1], 0));
			props.StairSteps = 0;
			return new BaseStair(doc, story, props);
		}

		[Fact]
		public void LandingStairTurnsOnALandingBetweenStraightFlights()
		{
			SceneManager.StartupInitialize();
			// The kind the landing tool gives: up 3 m, then 2 m to the right.
			BaseStair stair = Stair(ProgramStart.NewDocument(), eStairType.WoodOak, 0, 0, 0, 3, 2, 3);

			// Flights of 2 m and 1 m beside the 1 m landing: 14 risers, the landing in place of
			// one tread, 12 goings of 0.25 m, 8 before the landing and 4 after it.
			Assert.Equal(14, stair.StairProps.StairSteps);
			Assert.Equal(0.25, stair.StairProps.Going, 9);
			Assert.Equal(13, stair.Solids.Count);
			StairStepBase landing = stair.StairModel.GetSteps(null)[8];
			Assert.Equal(1.0, Math.Abs(landing.GetPoly2().SignedArea), 9);
			Assert.Equal(9 * 2.75 / 14, landing.ZLevel, 9);
			// The risers stand square to their flights.
			StepPointCollection left = stair.StairModel.CurveBorderLeft.Stairs, right = stair.StairModel.CurveBorderRight.Stairs;
			Assert.Equal(left[3].mKoord.y, right[3].mKoord.y, 9);
			Assert.Equal(left[11].mKoord.x, right[11].mKoord.x, 9);
			Assert.Equal(4.0, stair.GetOutline().Area, 9);

			// Corners too tight for a landing leave no stair.
			Assert.Null(Stair(ProgramStart.NewDocument(), eStairType.WoodOak, 0, 0, 0, 0.4, 2, 0.4).StairModel);
		}

		[Fact]
		public void PolygonalStairWindsRoundItsCornerAndItsBorderUnrolls()
		{
			SceneManager.StartupInitialize();
			BaseStair stair = Stair(ProgramStart.NewDocument(), eStairType.StairType01, 0, 0, 3, 0, 3, 3);

			// The tread at the outside of the turn reaches round the outer corner: the plan is
			// the whole L of 7 m2.
			Assert.Equal(7.0, stair.GetOutline().Area, 9);
			// The outer border is 8 m long; its goings are longer than the walking line's.
			StairCurve outer = stair.StairModel.CurveBorderRight;
			double run = 0;
			foreach (StepPoint sp in outer.Stairs)
				run += sp.mGoing;
			Assert.Equal(8.0, run, 9);
			Assert.True(outer.Stairs[0].mGoing > stair.StairProps.Going);

			// Unrolled, the border rises from its first riser to its last over its 8 m; the line
			// 0.2 m below it starts 0.2 m from it, under it.
			Vector2List involute = outer.CreateSpline(0, false);
			Assert.Equal(outer.Stairs.Count, involute.Count);
			Assert.Equal(8.0, involute[involute.Count - 1].x, 9);
			Assert.Equal(2.75 - stair.StairProps.StepHeight, involute[involute.Count - 1].y, 9);
			Vector2 below = outer.CreateSpline(0.2, true)[0];
			Assert.Equal(0.2, Math.Sqrt(below.x * below.x + below.y * below.y), 9);
			Assert.True(below.y < 0);
		}
	}
}
