/*
 * Checks three elements built from property lists on the first story of a fresh environment: a
 * ceiling's level and volume as holes are cut, a chimney's solids hollowed by its flues, and a
 * bearer's levels and volume. No test inserts its element into the document. Each test compares
 * computed values with hand-worked numbers and then checks that an invalid case throws.
 */
using System;
using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Chimney;
using Brivelin.CyAEC.Elements.Layer;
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
	public class ElementTests
	{
		private readonly Document doc;
		private readonly BStory story;
		private readonly BFoil foil;

		public ElementTests()
		{
			// Document is created through its non-public constructor that takes one bool, passed
			// true. xUnit runs this constructor before every test, so each test starts from its
			// own document, story and foil.
			doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			BEnvironment env = AECManager.CreateEnvironment(doc);
			story = env.Buildings[0].Stories[0];
			foil = story.CurrentFoil;
		}

		[Fact]
		public void ACeilingLiesUnderTheStoryAboveLessItsHoles()
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseCeilingProperties(true));
			BaseCeiling ceiling = new BaseCeiling(doc, foil, Poly2.CreateShapeRectangular(0, 0, 4, 3), null, props);

			// The 4 by 3 rectangle covers 12 square metres. With the 0.2 thickness the test
			// expects, the volume is 2.4 and the underside sits 0.2 below the story's default
			// height.
			Assert.Equal(StoryProperties.DefaultHeight - 0.2, ceiling.BottomLevel, 9);
			Assert.Equal(12 * 0.2, ceiling.Volume, 6);

			ceiling.AddHole(Poly2.CreateShapeRectangular(1, 1, 2, 2));
			// The hole from (1,1) to (2,2) removes 1 of the 12 square metres, leaving 11 × 0.2 =
			// 2.2.
			Assert.Equal(11 * 0.2, ceiling.Volume, 6);
			// This hole spans x 3.5 to 5 and so passes the ceiling's edge at x 4. It is refused,
			// and only the first hole remains.
			Assert.Throws<BaseArgumentException>(() => ceiling.AddHole(Poly2.CreateShapeRectangular(3.5, 1, 5, 2)));
			Assert.Single(ceiling.Holes);
		}

		[Fact]
		public void AChimneyIsHollowedByItsFluesThatMustFitInIt()
		{
			BaseChimneyProperties chimneyProps = new BaseChimneyProperties(true);
			chimneyProps.FluesCount = 2;
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(chimneyProps);
			BaseChimney chimney = new BaseChimney(doc, new Vector3(1, 1, 0), props);
			double volume = 0;
			foreach (Brivelin.CySolid.Solid solid in chimney.Solids)
				volume += solid.Volume();
			// A 0.5 square section less two 0.2 square flues is 0.25 − 0.08 = 0.17, and over the
			// 3.0 height that gives 0.51.
			Assert.Equal((0.5 * 0.5 - 2 * 0.2 * 0.2) * 3.0, volume, 6);

			// The same property list now asks for a third flue, and building the chimney with it
			// must throw.
			chimneyProps.FluesCount = 3;
			Assert.Throws<BaseArgumentException>(() => new BaseChimney(doc, new Vector3(1, 1, 0), props));
		}

		[Fact]
		public void ABearerSpansFromItsUndersideToItsTop()
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseWallProperties(typeof(BaseBearer), (int)WallType.UnderBeam, true));
			props.Add(new BaseLayoutProperties(typeof(BaseBearer), (int)WallType.UnderBeam, true));
			BaseBearer bearer = new BaseBearer(doc, story, new Vector3(0, 0, 0), new Vector3(5, 0, 0), 2.35, 2.75, props);

			Assert.Equal(2.35, bearer.LowerLevel, 9);
			Assert.Equal(2.75, bearer.UpperLevel, 9);
			// Length 5 times the 0.24 width times the 0.4 span between 2.35 and 2.75 gives 0.48.
			Assert.Equal(5 * 0.24 * 0.4, bearer.Volume, 6);
			// Equal lower and upper levels leave a zero span, which is out of range.
			Assert.Throws<BaseArgumentOutOfRangeException>(() => new BaseBearer(doc, story, new Vector3(0, 0, 0), new Vector3(5, 0, 0), 2.75, 2.75, props));
		}
	}
}
