/*
 * Builds ceilings, holes, floors, walls and layer build-ups on the first story and checks the
 * rules they follow against worked numbers. One helper inserts a 4 by 4 ceiling with undo off.
 * Another makes a 1 by 1 ceiling hole moved to a given point and leaves inserting or attaching it
 * to the test. The floor test adds a second story whose level is the first one's top.
 */
using System;
using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Floor;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Xunit;

namespace Tests.CyAEC.Walls
{
	/// <summary>
	/// Rules the constructional parts rest on: holes cut through ceilings and the floor above, the
	/// story's level over a point, the wall's length from its page, the build-up's layers.
	/// </summary>
	public class WallElementRuleTests
	{
		private readonly Document doc;
		private readonly BBuilding building;
		private readonly BStory story;
		private readonly BFoil foil;

		public WallElementRuleTests()
		{
			doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			BEnvironment env = AECManager.CreateEnvironment(doc);
			building = env.Buildings[0];
			story = building.Stories[0];
			foil = story.CurrentFoil;
		}

		private BaseCeiling Ceiling(BFoil onFoil)
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseCeilingProperties(true));
			BaseCeiling ceiling = new BaseCeiling(doc, onFoil, Poly2.CreateShapeRectangular(0, 0, 4, 4), null, props);
			doc.Insert(ceiling, onFoil, Document.UndoMode.None, false);
			return ceiling;
		}

		private BaseHole CeilingHole(double x, double y)
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseHoleProperties(HoleType.HoleCeiling));
			BaseHole hole = new BaseHole(doc, null, null, null, Vector3.unitZ, props, HoleType.HoleCeiling, true);
			hole.Width = 1.0;
			// Width and Height are set after construction, so the hole covers 1 square metre on
			// whichever ceiling it joins.
			hole.Height = 1.0;
			hole.Transformation.Move(new Vector3(x, y, 0));
			return hole;
		}

		[Fact]
		public void ACeilingHoleIsCutThroughItsCeilingAndTheFloorAbove()
		{
			StoryTransferProperties transfer = new StoryTransferProperties(story);
			// The new story starts where the first one ends, so its floor lies directly over the
			// ceiling.
			transfer.StoryProps.Level = story.Level + story.Height;
			BStory upper = building.AddStory(transfer);
			BasePropertiesCollList floorProps = new BasePropertiesCollList();
			floorProps.Add(new BaseFloorProperties());
			BaseFloor floor = new BaseFloor(doc, upper.CurrentFoil, Poly2.CreateShapeRectangular(0, 0, 4, 4), null, floorProps);
			doc.Insert(floor, upper.CurrentFoil, Document.UndoMode.None, false);
			BaseCeiling ceiling = Ceiling(foil);
			double full = ceiling.Volume;

			BaseHole hole = CeilingHole(2, 2);
			doc.Insert(hole, foil, Document.UndoMode.None, false);
			// The hole is inserted in the document, then attached to the ceiling, and only then
			// asked to cut the floor above. The floor's single hole checked below comes from that
			// last call.
			ceiling.AddChildElement(hole, false);
			hole.AddOpeningToFloorAbove();

			// The 1 by 1 hole removes 1 square metre across the ceiling's thickness.
			Assert.Equal(full - 1.0 * ceiling.Thickness, ceiling.Volume, 6);
			Assert.Single(ceiling.Holes);
			Assert.Single(floor.Holes);
			// A hole reaching past the ceiling's edge is refused and leaves the ceiling as it was.
			Assert.Throws<BaseArgumentException>(() => ceiling.AddChildElement(CeilingHole(3.8, 2), false));
			Assert.Single(ceiling.Holes);
		}

		[Fact]
		public void TheStorysLevelOverAPointIsTheUndersideOfTheCeilingThere()
		{
			BaseCeiling ceiling = Ceiling(foil);

			// At (2,2), inside the ceiling, the surface level is its underside. At (6,6), outside
			// the 4 by 4 ceiling, it is the story's top: level plus height.
			Assert.Equal(ceiling.BottomLevel, story.LevelAtPos(new Vector2(2, 2), StoryLevelType.Surface, false), 9);
			Assert.Equal(story.Level + story.Height, story.LevelAtPos(new Vector2(6, 6), StoryLevelType.Surface, false), 9);
			// For the same point, Global with true is expected to give the story's height, not the
			// ceiling's underside.
			Assert.Equal(story.Height, story.LevelAtPos(new Vector2(2, 2), StoryLevelType.Global, true), 9);
		}

		[Fact]
		public void AWallTakesTheLengthSetOnItsPageAndKeepsItsOwnForZero()
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.Outer, true);
			wallProps.AutoHeight = false;
			props.Add(wallProps);
			props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Outer, true));
			BaseWall wall = new BaseWall(doc, story, new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0.0, 0.0, props);
			doc.Insert(wall, foil, Document.UndoMode.None, false);
			// The page's Length is filled from the axis: 4 for a wall from x 0 to x 4.
			Assert.Equal(4.0, wall.WallProps.Length, 9);

			// A copy of the properties is edited and applied, so the wall's own list changes only
			// through ApplyDataToObject.
			BasePropertiesCollList edited = wall.Properties.Copy();
			((BaseWallProperties)edited.GetTypedObject(typeof(BaseWallProperties))).Length = 3.0;
			wall.ApplyDataToObject(edited);
			Assert.Equal(3.0, wall.Length, 9);
			// Shortening keeps the start at x 0 and moves the end to x 3.
			Assert.Equal(3.0, wall.CenterLine.p2.x, 9);

			((BaseWallProperties)edited.GetTypedObject(typeof(BaseWallProperties))).Length = 0.0;
			// A length of zero is not applied, and the wall keeps its 3.
			wall.ApplyDataToObject(edited);
			Assert.Equal(3.0, wall.Length, 9);
		}

		[Fact]
		public void ALayerIsCopiedOrSwappedOnlyAtIndicesOfTheBuildUp()
		{
			BaseLayoutProperties layout = new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Outer, true);
			layout.Layers[0].Name = "Core";
			// Layer 0 is copied into index 1, and renaming the copy tells the two apart. After the
			// swap, Copy comes first.
			layout.InsertLayerFromIndex(0, 1);
			layout.Layers[1].Name = "Copy";
			layout.SwapLayer(0, 1);

			Assert.Equal(new[] { "Copy", "Core" }, new[] { layout.Layers[0].Name, layout.Layers[1].Name });
			// With two layers, index 2 is out of range for a swap and index 3 for an insert.
			Assert.Throws<BaseArgumentOutOfRangeException>(() => layout.SwapLayer(0, 2));
			Assert.Throws<BaseArgumentOutOfRangeException>(() => layout.InsertLayerFromIndex(0, 3));
		}
	}
}
