/*
 * Checks the quantities that a chimney, a rectangular support and a wall with a window report,
 * each built from default properties on the first story of a new document. Every expected value is
 * worked out by hand from the dimensions those defaults give. The wall test also attaches the
 * window as a child, so that the wall's faces and its total area are counted without the opening.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Chimney;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Xunit;

namespace Tests.Quantities
{
	/// <summary>
	/// The element quantities the quantities pane draws and the quantity survey lists: the areas of
	/// chimneys and supports by area type, and the faces of a wall less its openings.
	/// </summary>
	public class ElementQuantityTests
	{
		/// <summary>
		/// The window's volume is expected to be its area times this thickness.
		/// </summary>
		private const double T = 0.24;

		private readonly Document doc;
		private readonly BStory story;

		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own document and story
		/// and no element carries over between tests.
		/// </summary>
		public ElementQuantityTests()
		{
			doc = Tests.CyAEC.ProgramStart.NewDocument();
			story = AECManager.GetEnvironment(doc).Buildings[0].Stories[0];
		}

		[Fact]
		public void AChimneysCrossSectionLeavesOutItsFluesAndItsLateralAreaIsItsOutsideFaces()
		{
			BaseChimneyProperties chimneyProps = new BaseChimneyProperties(true);
			chimneyProps.FluesCount = 2;
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(chimneyProps);
			BaseChimney chimney = new BaseChimney(doc, new Vector3(1, 1, 0), props);

			// The outline of 0.5 x 0.5 less two flues of 0.2 x 0.2 gives 0.25 − 0.08 = 0.17, and
			// the horizontal area is expected to equal it.
			double cross = 0.5 * 0.5 - 2 * 0.2 * 0.2;
			Assert.Equal(cross, chimney.GetAreaResult(BaseChimney.AreaType.Cross).Area, 6);
			Assert.Equal(cross, chimney.GetAreaResult(BaseChimney.AreaType.Horizontal).Area, 6);
			// Four outside faces, each 0.5 wide and 3.0 high, give 6.0, and the volume is 0.17 ×
			// 3.0 = 0.51.
			Assert.Equal(4 * 0.5 * 3.0, chimney.GetAreaResult(BaseChimney.AreaType.Lateral).Area, 6);
			Assert.Equal(cross * 3.0, chimney.GetVolume(), 6);
		}

		[Fact]
		public void ASupportStandsOnItsSectionAndIsCladOnItsSides()
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseSupportProperties(SupportType.Rect, true));
			BaseSupport support = new BaseSupport(doc, new Vector3(2, 2, 0), props);

			// The contact and inside areas are both the 0.3 x 0.3 section, 0.09. Face1 is expected
			// to be the cladding on all four sides: 4 × 0.3 × 2.5 = 3.0.
			Assert.Equal(0.3 * 0.3, support.GetAreaResult(BaseSupport.SupportAreaType.ContactArea).Area, 6);
			Assert.Equal(0.3 * 0.3, support.GetAreaResult(BaseSupport.SupportAreaType.InsideArea).Area, 6);
			Assert.Equal(4 * 0.3 * 2.5, support.GetAreaResult(BaseSupport.SupportAreaType.Face1).Area, 6);
			Assert.Equal(2.5, support.GetLength(), 9);
			Assert.Equal(0.3 * 0.3 * 2.5, support.GetVolume(), 6);
		}

		[Fact]
		public void AWallFaceCountsWithoutTheOpeningsOnIt()
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.CarryingInner, true);
			wallProps.AutoHeight = false;
			props.Add(wallProps);
			props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.CarryingInner, true));
			BaseWall wall = new BaseWall(doc, story, new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0.0, 0.0, props);
			doc.Insert(wall, story.CurrentFoil, Document.UndoMode.None, false);
			BasePropertiesCollList windowProps = new BasePropertiesCollList();
			windowProps.Add(new BaseWindowProperties());
			BaseWindow window = new BaseWindow(doc, null, null, new Vector3(2, 0, 0), windowProps, true);
			doc.Insert(window, story.CurrentFoil, Document.UndoMode.None, false);
			// The window counts as an opening only once it is a child of the wall. Without this
			// call the net face areas below would equal the gross ones.
			wall.AddChildElement(window, false);

			WallSegmentList faces = wall.GetRoomSegments();
			Assert.Equal(2, faces.Count);
			foreach (WallSegment face in faces)
			{
				Assert.Null(face.Reference);
				// Passing true first gives the gross face and passing false leaves the window out.
				// For a 4 m face that is 4h against 4h − 1.2726.
				Assert.Equal(face.Length * wall.Height, face.GetArea(true, true), 6);
				Assert.Equal(face.Length * wall.Height - window.GetArea(), face.GetArea(false, true), 6);
			}
			// The default window is 1.01 x 1.26, which is 1.2726, and its volume is 1.2726 × 0.24
			// = 0.305424.
			Assert.Equal(1.01 * 1.26, window.GetArea(), 6);
			Assert.Equal(1.01 * 1.26 * T, window.GetVolume(), 6);
			// The wall's area, as the quantity survey lists it: both faces less the window in each.
			Assert.Equal(2 * (4 * wall.Height - 1.01 * 1.26), wall.GetArea(), 6);
		}
	}
}
