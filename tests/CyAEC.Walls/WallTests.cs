/*
 * Checks how walls join each other and take openings: a single wall's side faces, a mitre at a
 * corner, a branch cut back to the wall it ends on, a corner going back to square when its
 * neighbour is removed, a fixed corner, and openings cut or refused. Draw makes each wall a
 * carrying inner wall inserted with undo off, and its outline is read through TopViewEdges right
 * after Draw returns. Expected points sit T/2 = 0.12 off an axis.
 */
using System;
using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Xunit;

namespace Tests.CyAEC.Walls
{
	public class WallTests
	{
		/// <summary>
		/// T is the thickness the tests expect of a carrying inner wall.
		/// </summary>
		private const double T = 0.24;

		private readonly Document doc;
		private readonly BStory story;
		private readonly BFoil foil;

		public WallTests()
		{
			// An embedded document with the building model a new document gets.
			doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			BEnvironment env = AECManager.CreateEnvironment(doc);
			story = env.Buildings[0].Stories[0];
			foil = story.CurrentFoil;
		}

		/// <summary>
		/// Draws a wall as the wall tool does: inserted on the story's foil, where it joins the
		/// walls it meets.
		/// </summary>
		private BaseWall Draw(double x1, double y1, double x2, double y2)
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.CarryingInner, true);
			wallProps.AutoHeight = false;
			props.Add(wallProps);
			props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.CarryingInner, true));
			BaseWall wall = new BaseWall(doc, story, new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), 0.0, 0.0, props);
			doc.Insert(wall, foil, Document.UndoMode.None, false);
			return wall;
		}

		/// <summary>
		/// Compares both coordinates to six decimal places.
		/// </summary>
		private static void AssertPoint(double x, double y, Vector2 p)
		{
			Assert.Equal(x, p.x, 6);
			Assert.Equal(y, p.y, 6);
		}

		[Fact]
		public void SideFacesOfAWallStandOnItsLongFacesTurnedAwayFromTheAxis()
		{
			BaseWall wall = Draw(0, 0, 4, 0);

			// For an axis along +x, false gives the face at y +0.12 with normal +y, and true gives
			// the face at y −0.12 with normal −y.
			Poly3ExList left = wall.GetWallSideFacePolys(0, 0, false);
			Poly3ExList right = wall.GetWallSideFacePolys(0, 0, true);

			Assert.Equal(1.0, left[0].GetPolygonPlane().Normal.y, 6);
			Assert.Equal(T / 2, left[0][0].Points[0].y, 6);
			Assert.Equal(-1.0, right[0].GetPolygonPlane().Normal.y, 6);
			Assert.Equal(-T / 2, right[0][0].Points[0].y, 6);
		}

		[Fact]
		public void TwoWallsDrawnAtACornerMeetInAMitre()
		{
			BaseWall first = Draw(0, 0, 4, 0);
			BaseWall second = Draw(4, 0, 4, 3);

			// The inner faces meet at (3.88, 0.12), the outer ones at (4.12, -0.12), on both walls.
			AssertPoint(4 - T / 2, T / 2, first.TopViewEdges[1]);
			AssertPoint(4 + T / 2, -T / 2, first.TopViewEdges[2]);
			AssertPoint(4 - T / 2, T / 2, second.TopViewEdges[0]);
			AssertPoint(4 + T / 2, -T / 2, second.TopViewEdges[3]);
			// The starts stay square.
			AssertPoint(0, T / 2, first.TopViewEdges[0]);
			// The face towards the other wall is the inner one.
			Assert.Equal(T / 2, first.GetInnerWallSide().Segments[0].p1.y, 6);
			// 2.5 is the height the expected value uses. In plan the mitre takes a T²/4 triangle
			// off one side and adds one on the other, so the area stays 4T = 0.96 and the volume
			// is 2.4.
			Assert.Equal(2.5 * (4 * T - T * T / 4 + T * T / 4), first.Volume, 4);
		}

		[Fact]
		public void AWallEndingOnAnotherIsCutBackToItsFaceAndTheOtherStaysWhole()
		{
			BaseWall through = Draw(0, 0, 4, 0);
			BaseWall branch = Draw(2, 0, 2, 3);

			// The branch's start on the through wall's axis is cut back to that wall's face at y
			// 0.12, between x 1.88 and 2.12. The through wall's ends stay square at x 0 and x 4.
			AssertPoint(2 - T / 2, T / 2, branch.TopViewEdges[0]);
			AssertPoint(2 + T / 2, T / 2, branch.TopViewEdges[3]);
			AssertPoint(0, T / 2, through.TopViewEdges[0]);
			AssertPoint(4, T / 2, through.TopViewEdges[1]);

			// A branch ending from below is cut back to the other face.
			BaseWall below = Draw(3, -2, 3, 0);
			// Its end at y 0 is cut back to y −0.12, the through wall's lower face.
			Assert.Equal(-T / 2, below.TopViewEdges[1].y, 6);
			Assert.Equal(-T / 2, below.TopViewEdges[2].y, 6);
		}

		[Fact]
		public void RemovingAWallSetsItsNeighboursEndBackToSquare()
		{
			BaseWall first = Draw(0, 0, 4, 0);
			BaseWall second = Draw(4, 0, 4, 3);

			// After the second wall is removed, the first wall's edges 1 and 2 return to x 4 at y
			// ±0.12.
			doc.Remove(second, Document.UndoMode.None);

			AssertPoint(4, T / 2, first.TopViewEdges[1]);
			AssertPoint(4, -T / 2, first.TopViewEdges[2]);
		}

		[Fact]
		public void AFixedCornerStaysWhenTheWallIsJoinedAnewUntilItIsRemoved()
		{
			BaseWall first = Draw(0, 0, 4, 0);
			BaseWall second = Draw(4, 0, 4, 3);

			// As the intersect tool does: the outline is set, the corner fixed, the wall changed.
			first.TopViewEdges[1] = new Vector2(4.5, T / 2);
			first.ConnectFixedIntersection(IntersectionLocation.EndWall, second, IntersectionLocation.BeginWall);
			AECManager.ChangeElement(first, false);
			Assert.True(second.HasFixedIntersection(first));
			AssertPoint(4 - T / 2, T / 2, first.TopViewEdges[1]);

			first.DisconnectFixedIntersection(IntersectionLocation.EndWall);
			// After disconnecting, second reports no fixed corner at all. The recomputed end is
			// still the ordinary mitre, because the walls still meet.
			Assert.False(second.HasFixedIntersection());
			AECManager.ChangeElement(first, false);
			AssertPoint(4 - T / 2, T / 2, first.TopViewEdges[1]);
		}

		[Fact]
		public void AWallNeedsTwoDifferentPoints()
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseWallProperties(typeof(BaseWall), (int)WallType.Outer, true));
			// Equal start and end points throw an argument exception, and a zero thickness throws
			// an out-of-range one.
			Assert.Throws<BaseArgumentException>(() => new BaseWall(doc, story, new Vector3(1, 1, 0), new Vector3(1, 1, 0), 0.0, 0.0, props));
			Assert.Throws<BaseArgumentOutOfRangeException>(() => new BaseWallProperties(typeof(BaseWall), 0, true).Thickness = 0.0);
		}

		[Fact]
		public void AWindowIsCutOutOfItsWall()
		{
			BaseWall wall = Draw(0, 0, 4, 0);
			double whole = wall.Volume;

			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseWindowProperties());
			BaseWindow window = new BaseWindow(doc, null, null, new Vector3(2, 0, 0), props, true);
			// As the window tool does: the window goes into the document, then into its wall.
			doc.Insert(window, foil, Document.UndoMode.None, false);
			wall.AddChildElement(window, false);

			Assert.Same(wall, window.InsertionWall);
			Assert.Equal(2.0, window.PositionOnWall, 6);
			// The window removes 1.01 by 1.26 by T, the sizes the test expects of a default
			// window.
			Assert.Equal(whole - 1.01 * 1.26 * T, wall.Volume, 4);
			// The plan shows the wall on both sides of the window.
			Poly2List pieces = wall.GetPlanOutlines();
			Assert.Equal(2, pieces.Count);
			// The plan splits at the window's sides, 2 ∓ 0.505: the first piece ends at x 1.495
			// and the second starts at 2.505.
			Assert.Equal(2 - 1.01 / 2, pieces[0][1].x, 6);
			Assert.Equal(2 + 1.01 / 2, pieces[1][0].x, 6);

			// Deleted, the window's gap closes; put back, it opens again.
			doc.Remove(window, Document.UndoMode.None);
			Assert.Equal(whole, wall.Volume, 4);
			// Re-inserting the window, with no AddChildElement call, cuts its gap again, as the
			// reduced volume shows.
			doc.Insert(window, foil, Document.UndoMode.None, false);
			Assert.Equal(whole - 1.01 * 1.26 * T, wall.Volume, 4);
		}

		[Fact]
		public void AnOpeningThatDoesNotFitLeavesTheWallWhole()
		{
			BaseWall wall = Draw(0, 0, 4, 0);
			double whole = wall.Volume;
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseDoorProperties());

			BaseDoor pastTheEnd = new BaseDoor(doc, null, null, new Vector3(3.8, 0, 0), props, true);
			// At x 3.8 the door runs past the wall's end, at y 1 it lies off the wall, and at 2.6
			// high it is taller than the 2.5 wall. Each case throws its own exception.
			Assert.Throws<BaseArgumentOutOfRangeException>(() => wall.AddChildElement(pastTheEnd, true));
			BaseDoor beside = new BaseDoor(doc, null, null, new Vector3(2, 1, 0), props, true);
			Assert.Throws<BaseArgumentException>(() => wall.AddChildElement(beside, true));
			BaseDoor tooHigh = new BaseDoor(doc, null, null, new Vector3(2, 0, 0), props, true);
			tooHigh.Height = 2.6;
			Assert.Throws<BaseArgumentOutOfRangeException>(() => wall.AddChildElement(tooHigh, true));

			BasePropertiesCollList cutOutProps = new BasePropertiesCollList();
			BaseCutOutProperties niche = new BaseCutOutProperties();
			niche.Depth = T;
			cutOutProps.Add(niche);
			BaseCutOut throughTheWall = new BaseCutOut(doc, null, null, new Vector3(2, 0, 0), cutOutProps, true);
			// A niche as deep as the wall would pass right through it, so it is refused as out of
			// range.
			Assert.Throws<BaseArgumentOutOfRangeException>(() => wall.AddChildElement(throughTheWall, true));

			// None of the refused openings stay attached or change the volume.
			Assert.Empty(wall.Openings);
			Assert.Equal(whole, wall.Volume, 4);
		}

		[Fact]
		public void ACutOutIsARecessOfItsDepthAndLeavesThePlanWhole()
		{
			BaseWall wall = Draw(0, 0, 4, 0);
			double whole = wall.Volume;
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseCutOutProperties());
			BaseCutOut niche = new BaseCutOut(doc, null, null, new Vector3(2, 0, 0), props, true);
			wall.AddChildElement(niche, true);

			// The default cut-out takes 1.0 wide by 2.0 high by 0.1 deep, 0.2 cubic metres. It
			// does not reach through, so the plan keeps one outline.
			Assert.Equal(whole - 1.0 * 2.0 * 0.1, wall.Volume, 4);
			Assert.Single(wall.GetPlanOutlines());
		}
	}
}
