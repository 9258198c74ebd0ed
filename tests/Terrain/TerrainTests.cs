/*
 * Tests of the terrain of a new document. Each test makes its own document, takes its BTerrain,
 * and inserts forms (hill, plateau, height points and lines, drain) and garden elements (terrace,
 * water, path, bed, estate) onto the terrain object's foil the way the tools do. It then checks
 * the surface through GetHeight, or checks undo, a write and reload of the file, picking in the 2D
 * view, refused values and a material edit. The helpers only build inputs, and no state is shared
 * between tests.
 */
using System;
using System.ComponentModel;
using System.IO;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Tests.CyAEC;
using Xunit;

namespace Tests.Terrain
{
	/// <summary>
	/// The terrain of a new document with the elements the terrain plug-in's tools insert after
	/// their dialogs: heights of the surface, elements cut into it, the file.
	/// </summary>
	public class TerrainTests
	{
		/// <summary>
		/// Hands the document back through the out parameter and casts the environment's terrain
		/// object to BTerrain; the cast throws if the terrain object is of another type.
		/// </summary>
		private static BTerrain NewTerrain(out Document doc)
		{
			doc = ProgramStart.NewDocument();
			return (BTerrain) AECManager.GetEnvironment(doc).Terrain.TerrainObject;
		}

		/// <summary>As the tools insert an element: onto the terrain object's foil.</summary>
		private static void Place(Document doc, BaseTerrainElement element)
		{
			BEnvironment env = AECManager.GetEnvironment(doc);
			// The undo test expects one Undo to take back an element placed this way.
			doc.Insert(element, env.Terrain.TerrainObject.Foil, "Insert");
		}

		/// <summary>
		/// Builds a square hill of size by size from (x, y); the tests treat (x, y) as the lower
		/// corner, since a hill from (0, 0) of size 10 peaks at (5, 5).
		/// </summary>
		private static TerrainFormHill Hill(Document doc, double x, double y, double size, BTerrain.TerrainOp mode)
		{
			TerrainFormHillProperties props = new TerrainFormHillProperties();
			props.Rect = new Rect2(x, y, size, size);
			props.CombineMode = mode;
			return new TerrainFormHill(doc, props);
		}

		[Fact]
		public void HillRaisesTheNewDocumentsTerrainAndIsUndone()
		{
			Document doc;
			BTerrain terrain = NewTerrain(out doc);
			// A new document's terrain is flat at height 0.
			Assert.Equal(0.0, terrain.GetHeight(5, 5), 9);

			Place(doc, Hill(doc, 0, 0, 10, BTerrain.TerrainOp.Add));
			// The hill reaches 2 at the centre of its square. The point (-5, -5) lies outside it,
			// and (7, 5) lies on its flank, strictly between 0 and 2.
			Assert.Equal(2.0, terrain.GetHeight(5, 5), 6);
			Assert.Equal(0.0, terrain.GetHeight(-5, -5), 9);
			Assert.True(terrain.GetHeight(7, 5) > 0.0 && terrain.GetHeight(7, 5) < 2.0);
			Assert.NotEmpty(terrain.Solids);

			// Undoing the single insert brings the ground back to flat.
			doc.DocUndoManager.Undo();
			Assert.Equal(0.0, terrain.GetHeight(5, 5), 9);
		}

		[Fact]
		public void SurfacePassesThroughHeightPointsAndHeightLines()
		{
			Document doc;
			BTerrain terrain = NewTerrain(out doc);
			Place(doc, new TerrainFormHeightPoint(doc, new TerrainFormHeightPointProperties(new Vector3(-10, 0, 4))));
			Place(doc, new TerrainFormHeightPoint(doc, new TerrainFormHeightPointProperties(new Vector3(10, 0, 0))));
			Assert.Equal(4.0, terrain.GetHeight(-10, 0), 6);
			Assert.Equal(0.0, terrain.GetHeight(10, 0), 6);
			// Midway between the points at x = -10 (z 4) and x = 10 (z 0), the surface is expected
			// at 2, so it runs linearly between them.
			Assert.Equal(2.0, terrain.GetHeight(0, 0), 6);

			Vector3List line = new Vector3List { new Vector3(0, -10, 1), new Vector3(0, 10, 1) };
			Place(doc, new TerrainFormHeightLine(doc, new TerrainFormHeightLineProperties(line)));
			// The height line at z 1 along x = 0 overrides the 2 that the two points gave at the
			// origin.
			Assert.Equal(1.0, terrain.GetHeight(0, 0), 6);
			Assert.Equal(1.0, terrain.GetHeight(0, 5), 6);
		}

		[Fact]
		public void FormsAddOrReplaceInTheOrderOfTheFoil()
		{
			Document doc;
			BTerrain terrain = NewTerrain(out doc);
			TerrainFormPlateauProperties plateau = new TerrainFormPlateauProperties();
			plateau.Rect = new Rect2(-5, -5, 10, 10);
			plateau.Height = 3.0;
			// A slope of π/4 is 45°, so a 3 m high plateau falls to 0 within 3 m of its edge at x
			// = 5. That gives 1.5 at x = 6.5, 0 at x = 8, and still 0 at x = 9.
			plateau.Slope = Math.PI / 4.0;
			Place(doc, new TerrainFormPlateau(doc, plateau));
			Assert.Equal(3.0, terrain.GetHeight(0, 0), 6);
			// A 45° flank runs out over 3 m.
			Assert.Equal(1.5, terrain.GetHeight(6.5, 0), 6);
			Assert.Equal(0.0, terrain.GetHeight(9, 0), 6);

			Place(doc, Hill(doc, -1, -1, 2, BTerrain.TerrainOp.Add));
			Assert.Equal(5.0, terrain.GetHeight(0, 0), 6);
			Place(doc, Hill(doc, -1, -1, 2, BTerrain.TerrainOp.Replace));
			Assert.Equal(2.0, terrain.GetHeight(0, 0), 6);

			TerrainFormDrainProperties drain = new TerrainFormDrainProperties();
			drain.Line = new Line2(-20, 15, 20, 15);
			Place(doc, new TerrainFormDrain(doc, drain));
			// The drain along y = 15 is expected to cut 0.5 below the flat ground there.
			Assert.Equal(-0.5, terrain.GetHeight(0, 15), 6);
		}

		[Fact]
		public void GardenElementsAreCutIntoTheSurface()
		{
			Document doc;
			BTerrain terrain = NewTerrain(out doc);
			Place(doc, new TerrainFormHeightPoint(doc, new TerrainFormHeightPointProperties(new Vector3(-20, 0, 0))));
			Place(doc, new TerrainFormHeightPoint(doc, new TerrainFormHeightPointProperties(new Vector3(20, 0, 4))));

			TerrainElementTerraceProperties terrace = new TerrainElementTerraceProperties(false);
			terrace.Poly = Square(0, 0, 4);
			Place(doc, new TerrainElementTerrace(doc, terrace));
			// The ground rises from 0 at x = -20 to 4 at x = 20, so (-1, -1) and (1, 1) would
			// differ by 0.2. The terrace levels them to the same height, about 2.
			Assert.Equal(terrain.GetHeight(-1, -1), terrain.GetHeight(1, 1), 6);
			Assert.Equal(2.0, terrain.GetHeight(1, 1), 1);

			TerrainElementWaterProperties pond = new TerrainElementWaterProperties();
			pond.Poly = Square(-12, 0, 4);
			TerrainElementWater water = new TerrainElementWater(doc, pond);
			Place(doc, water);
			// The water lies at the lowest point of its banks; the ground under it is its depth lower.
			Assert.Equal(water.Level - 0.5, terrain.GetHeight(-12, 0), 6);
			// The point (-8, 0) lies 2 m east of the pond on the rising slope, so it must stay
			// above the water level.
			Assert.True(water.Level < terrain.GetHeight(-8, 0));
			Assert.NotEmpty(water.Solids);
			// Without any material set, the pond carries exactly one material, named Water.
			Assert.Equal(1, pond.Materials.Count);
			Assert.Equal("Water", pond.Materials[0].Name);
		}

		[Fact]
		public void TerrainAndElementsAreReadBackFromTheFile()
		{
			Document doc;
			BTerrain terrain = NewTerrain(out doc);
			Place(doc, Hill(doc, 0, 0, 10, BTerrain.TerrainOp.Add));
			TerrainElementPathProperties path = new TerrainElementPathProperties();
			path.Poly = new Poly3(new Vector3List { new Vector3(-10, -10, 0), new Vector3(10, -10, 0) });
			path.Width = 1.5;
			Place(doc, new TerrainElementPath(doc, path));
			BEnvironment env = AECManager.GetEnvironment(doc);
			// The 20 m square estate is expected back with an area of 20 × 20 = 400 after
			// reloading.
			doc.Insert(new BEstate(doc, env, new Poly2(Square(0, 0, 20).Points, true)), env.Terrain.TerrainObject.Foil, "Insert");

			// The Guid gives a file name that no other run uses, and the finally block deletes the
			// file even when an assert fails.
			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				DocumentWriter writer = new DocumentWriter();
				// Turns off the preview in the written file.
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new DocumentLoader().Load(fileName, new EventHandlerList());

				BTerrain loadedTerrain = (BTerrain) AECManager.GetEnvironment(loaded).Terrain.TerrainObject;
				Assert.Equal(2.0, loadedTerrain.GetHeight(5, 5), 6);
				TerrainElementPath loadedPath = (TerrainElementPath) loadedTerrain.Elements.Find(e => e is TerrainElementPath);
				Assert.Equal(1.5, loadedPath.Props.Width, 9);
				// No material was set on the path, so Gravel is its default material, and the test
				// expects it to come back from the file.
				Assert.Equal("Gravel", loadedPath.Props.Materials[0].Name);
				BEstate estate = null;
				foreach (IBaseObject item in loadedTerrain.Foil.BaseObjectList)
					estate = item as BEstate ?? estate;
				Assert.Equal(400.0, estate.Area, 6);
			}
			finally
			{
				File.Delete(fileName);
			}
		}

		[Fact]
		public void InsertModeGivesTheHeightPointsOfTheForm()
		{
			Document doc;
			NewTerrain(out doc);
			TerrainFormHillProperties props = new TerrainFormHillProperties();
			props.Rect = new Rect2(0, 0, 10, 10);
			props.Segments = 4;
			// The constructor turns Insert into Shape, as the assert below checks, and the hill
			// then exposes height points instead of changing the ground.
			props.CombineMode = BTerrain.TerrainOp.Insert;
			TerrainFormHill hill = new TerrainFormHill(doc, props);
			Assert.Equal(BTerrain.TerrainOp.Shape, hill.CombineMode);
			Vertex3List points = hill.HeightPoints;
			// Of the 5 x 5 grid only the points inside the hill's ellipse carry height.
			Assert.Equal(9, points.Count);
			bool top = false;
			foreach (Vertex3 v in points)
				top |= v.Position.x == 5 && v.Position.y == 5 && Math.Abs(v.Position.z - 2.0) < 1e-9;
			Assert.True(top);
		}

		[Fact]
		public void InvalidValuesAreRefused()
		{
			Document doc;
			NewTerrain(out doc);
			// Fewer than 3 hill segments, a width of 0, an estate outline of only two points and a
			// null height point position are each refused by their setter or constructor.
			Assert.Throws<BaseArgumentOutOfRangeException>(() => new TerrainFormHillProperties().Segments = 2);
			Assert.Throws<BaseArgumentOutOfRangeException>(() => new BaseTerrainProperties(false).Width = 0.0);
			Assert.Throws<BaseArgumentException>(() => new BEstate(doc, AECManager.GetEnvironment(doc), new Poly2(new Vector3List { new Vector3(), new Vector3(1, 0, 0) }, true)));
			Assert.Throws<BaseArgumentNullException>(() => new TerrainFormHeightPointProperties((Vector3) null));
		}

		[Fact]
		public void AClickOnAGardenElementPicksItBeforeTheGround()
		{
			Document doc;
			NewTerrain(out doc);
			TerrainElementBedProperties bed = new TerrainElementBedProperties(false);
			bed.Poly = Square(0, 0, 10);
			Place(doc, new TerrainElementBed(doc, bed));
			SelectionList hits = new SelectionList();
			// (5, 0) lies on the east edge of the 10 m bed centred at the origin. The first hit
			// must be the bed, not the ground beneath it.
			Assert.True(((ViewMap2D) doc.Views[0].ViewMap).SelectByPoint(new Vector3(5, 0, 0), hits));
			Assert.IsType<TerrainElementBed>(hits[0].SelectedObject);
		}

		[Fact]
		public void MaterialOfAPlacedBedChangedInItsPropertiesIsKeptAndShown()
		{
			Document doc;
			NewTerrain(out doc);
			TerrainElementBedProperties props = new TerrainElementBedProperties();
			props.Poly = Square(0, 0, 10);
			TerrainElementBed bed = new TerrainElementBed(doc, props);
			Place(doc, bed);

			// As the properties dialog: its page edits a copy, which OK applies to the bed.
			TerrainElementBedProperties edited = (TerrainElementBedProperties) bed.ElementProps.Clone();
			edited.Materials[0].Color = new Brivelin.CyVisu.Color4(System.Drawing.Color.Red);
			Assert.True(bed.ApplyDataToObject(edited, null));

			// Red has r = 1.0, and after applying, the value must appear in both the bed's
			// properties and its visualization material.
			Assert.Equal(1.0, bed.ElementProps.Materials[0].Color.r, 6);
			Assert.Equal(1.0, bed.VisualizationMaterials[0].BaseColor.r, 6);
			// The standard soil the bed started from stays as it was.
			Assert.NotEqual(1.0, AECMaterial.Standard[1].Color.r, 6);
		}

		/// <summary>
		/// Builds a closed square at z 0 centred on (cx, cy), with corners in the order lower-left,
		/// lower-right, upper-right, upper-left. For example, Square(0, 0, 4) spans -2 to 2 on both
		/// axes.
		/// </summary>
		private static Poly3 Square(double cx, double cy, double size)
		{
			double h = size / 2.0;
			return new Poly3(new Vector3List { new Vector3(cx - h, cy - h, 0), new Vector3(cx + h, cy - h, 0), new Vector3(cx + h, cy + h, 0), new Vector3(cx - h, cy + h, 0) }, true);
		}
	}
}
