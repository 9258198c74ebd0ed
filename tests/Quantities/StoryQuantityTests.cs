/*
 * Checks the area, volume and height that stories and the building report for rings of walls drawn
 * on them. Each test gets a new document whose first building and its ground story are held in
 * fields. Draw inserts one wall between two points at a story's level, and DrawRing closes a
 * rectangle with four of them. The last test checks what a story reports when it has no walls at
 * all.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath;
using Xunit;

namespace Tests.Quantities
{
	/// <summary>
	/// The story and building quantities that the quantities pane and the quantity survey list.
	/// </summary>
	public class StoryQuantityTests
	{
		/// <summary>
		/// Wall thickness: a ring's outline is expected to be T larger than its drawn axes in each
		/// direction.
		/// </summary>
		private const double T = 0.24;

		private readonly Document doc;
		private readonly BBuilding building;
		private readonly BStory ground;

		public StoryQuantityTests()
		{
			// A document as File/New makes it, after the program's start.
			doc = Tests.CyAEC.ProgramStart.NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			building = env.Buildings[0];
			ground = building.Stories[0];
		}

		private BaseWall Draw(BStory story, double x1, double y1, double x2, double y2)
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.CarryingInner, true);
			wallProps.AutoHeight = false;
			props.Add(wallProps);
			props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.CarryingInner, true));
			BaseWall wall = new BaseWall(doc, story, new Vector3(x1, y1, story.Level), new Vector3(x2, y2, story.Level), 0.0, 0.0, props);
			doc.Insert(wall, story.CurrentFoil, Document.UndoMode.None, false);
			return wall;
		}

		private void DrawRing(BStory story, double width, double depth)
		{
			Draw(story, 0, 0, width, 0);
			Draw(story, width, 0, width, depth);
			Draw(story, width, depth, 0, depth);
			Draw(story, 0, depth, 0, 0);
		}

		[Fact]
		public void StoryAreaIsTheOutlineOfItsWallsWithTheRoomsTheyEnclose()
		{
			DrawRing(ground, 10, 8);

			// For the 10 by 8 ring the outline is 10.24 × 8.24 = 84.3776. Its volume is that times
			// the story height, checked to 3 places when read from the solid.
			double outline = (10 + T) * (8 + T);
			AreaResult area = ground.GetAreaResult();
			Assert.Equal(outline, area.Area, 6);
			Assert.Equal(outline, ground.GetArea(), 6);
			Assert.Equal(outline * ground.Height, ground.GetVolume(), 6);
			Assert.Equal(outline * ground.Height, ground.GetVolumeResult().Solid.Volume(), 3);
		}

		[Fact]
		public void ABuildingSumsTheAreasAndVolumesOfItsStories()
		{
			StoryTransferProperties transfer = new StoryTransferProperties(ground);
			transfer.StoryProps.Level = ground.Level + ground.Height;
			BStory upper = building.AddStory(transfer);
			DrawRing(ground, 10, 8);
			DrawRing(upper, 6, 8);

			// The ground area is 84.3776 and the upper area is 6.24 × 8.24 = 51.4176, so the
			// building's area is expected to be their sum, 135.7952.
			double groundArea = (10 + T) * (8 + T), upperArea = (6 + T) * (8 + T);
			Assert.Equal(groundArea + upperArea, building.GetAreaResult().Area, 6);
			Assert.Equal(groundArea * ground.Height + upperArea * upper.Height, building.GetVolume(), 6);
			Assert.Equal(ground.Height + upper.Height, building.GetHeight(), 6);
		}

		[Fact]
		public void AWallOfARingCountsBothItsFacesAndTheAreaItStandsOn()
		{
			DrawRing(ground, 10, 8);
			// The first wall in the foil's list is taken as the front, and the expected values use
			// its 10 m length.
			BaseWall front = null;
			foreach (IBaseObject obj in ground.CurrentFoil.BaseObjectList)
				if (obj is BaseWall && front == null)
					front = (BaseWall)obj;
			double h = front.Height;

			// The face to the room and the longer one outside.
			Assert.Equal(20 * h, front.GetArea(WallAreaType.SurfaceArea), 6);
			// The wall stands on 10 × 0.24 = 2.4, and its volume is 2.4 times its height.
			Assert.Equal(10 * T, front.GetArea(WallAreaType.ContactArea), 6);
			Assert.Equal(10 * T * h, front.GetVolume(), 3);
		}

		[Fact]
		public void AStoryWithoutWallsHasNoAreaAndNoSpace()
		{
			// With no walls the story has no area and no volume result at all, and the building's
			// volume is zero.
			Assert.Equal(0.0, ground.GetArea());
			Assert.Null(ground.GetVolumeResult());
			Assert.Equal(0.0, building.GetVolume());
		}
	}
}
