/*
 * Drives the wall editing tools through the calls the program makes on a click, then checks the
 * walls' geometry and the document's undo history. Walls are inserted with undo off, so the only
 * undoable steps are the ones the tools record. The click helper points the tool at a wall's
 * centre-line midpoint before asking it to take the point. For the join tool, a private preview
 * method is invoked between the two clicks, as a cursor move would.
 */
using System;
using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.ConstructionalParts.Openings;
using Brivelin.PlugIns.ConstructionalParts.Wall;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.CyAEC.Walls
{
	/// <summary>
	/// The tools of "Edit walls" as the program runs them: the wall under the cursor is the tool's
	/// current wall, and each click is handed to the tool as its transfer point.
	/// </summary>
	public class WallEditToolTests
	{
		private readonly Document doc;
		private readonly BFoil foil;

		public WallEditToolTests()
		{
			// These static set-ups run before the document is created. xUnit builds a new instance
			// for every test, so they run once per test.
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			BStory story = AECManager.CreateEnvironment(doc).Buildings[0].Stories[0];
			foil = story.CurrentFoil;
		}

		private BaseWall Wall(double x1, double y1, double x2, double y2)
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.Outer, true);
			wallProps.AutoHeight = false;
			props.Add(wallProps);
			props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Outer, true));
			BaseWall wall = new BaseWall(doc, AECManager.GetStoryFromFoil(doc, foil), new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), 0.0, 0.0, props);
			// UndoMode.None keeps the wall's creation out of the undo history, so the tests' Undo
			// calls reach only what the tools did.
			doc.Insert(wall, foil, Document.UndoMode.None, false);
			return wall;
		}

		// The cursor over the wall, then a click on it.
		private static Tool.Result Click(ChooseWallTool tool, BaseWall wall)
		{
			tool.CurrentWall = wall;
			// The midpoint serves as both the current point and the transfer point; for a wall
			// from (0,0) to (4,0) it is x 2.
			Vector3 point = new Vector3(wall.CenterLine.p1.MidPoint(wall.CenterLine.p2));
			tool.SetCurrentPoint(point, false);
			tool.CurrentTransferPoint = point;
			return tool.TransferPoint();
		}

		[Fact]
		public void TrimmingAWallMovesItsEndNearerTheOtherWallOntoThatWall()
		{
			// trimmed runs from x −1 to 3 at y 2, and across runs along x 0. The end at x −1 is
			// the nearer one, so it moves to x 0, leaving a length of 3.
			BaseWall trimmed = Wall(-1, 2, 3, 2);
			BaseWall across = Wall(0, 0, 0, 4);
			TrimWallTool tool = new TrimWallTool(doc, foil, "Wall");

			// The first click picks the wall to trim and the second the wall to trim against. Both
			// return GoOn, so the tool stays active.
			Assert.Equal(Tool.Result.GoOn, Click(tool, trimmed));
			Assert.Equal(Tool.Result.GoOn, Click(tool, across));

			Assert.Equal(0.0, trimmed.CenterLine.p1.x, 6);
			Assert.Equal(3.0, trimmed.CenterLine.p2.x, 6);
			Assert.Equal(3.0, trimmed.Length, 6);
		}

		[Fact]
		public void TurningAWallRoundSwapsItsEndsInPlace()
		{
			BaseWall wall = Wall(0, 0, 4, 0);
			DirectionWallTool tool = new DirectionWallTool(doc, foil, "Wall");

			Assert.Equal(Tool.Result.GoOn, Click(tool, wall));

			Assert.Equal(4.0, wall.CenterLine.p1.x, 6);
			Assert.Equal(0.0, wall.CenterLine.p2.x, 6);
			Assert.Equal(0.0, wall.CenterLine.p1.y, 6);
			// With the ends swapped, the direction turns from +x to −x.
			Assert.Equal(-1.0, wall.Direction.x, 6);
		}

		[Fact]
		public void JoiningTwoWallsThatDoNotMeetTakesBothToTheirCornerAndFixesIt()
		{
			BaseWall first = Wall(0, 0, 3, 0);
			// The walls do not touch: the first stops at x 3 and the second starts at y 1, and
			// their lines cross at (4,0).
			BaseWall second = Wall(4, 1, 4, 4);
			IntersectWallTool tool = new IntersectWallTool(doc, foil, "Wall");
			tool.OnActivate();
			// The preview method is private, so it is fetched by reflection and invoked with a
			// null argument.
			MethodInfo preview = typeof(IntersectWallTool).GetMethod("CreateCursorLines3D", BindingFlags.NonPublic | BindingFlags.Instance);

			Click(tool, first);
			// The cursor over the second wall shows the joined outlines the click takes over.
			tool.CurrentWall = second;
			preview.Invoke(tool, new object[] { null });
			Click(tool, second);

			Assert.True(first.HasFixedIntersection(second));
			Assert.True(second.HasFixedIntersection(first));
			// Both walls reach the crossing at (4,0). After the join the tool clears Wall1, ready
			// for a new first wall.
			Assert.Equal(4.0, first.CenterLine.p2.x, 6);
			Assert.Equal(0.0, second.CenterLine.p1.y, 6);
			Assert.Null(tool.Wall1);
		}

		// Walls drawn in a row meet in a mitre: the joined corner is closed the same way, also when
		// a second join of the first wall is undone.
		[Fact]
		public void JoiningTwoWallsClosesTheirCornerInAMitreThatUndoOfAFurtherJoinGivesBack()
		{
			BaseWall a = Wall(0, 12, 4, 12);
			BaseWall b = Wall(6, 10, 6, 6);
			BaseWall c = Wall(8, 9, 8, 5);
			IntersectWallTool tool = new IntersectWallTool(doc, foil, "Wall");
			tool.OnActivate();
			MethodInfo preview = typeof(IntersectWallTool).GetMethod("CreateCursorLines3D", BindingFlags.NonPublic | BindingFlags.Instance);
			// a is joined first to b and then to c, each time by click, preview, click. The Undo
			// that follows takes back only the join with c.
			foreach (BaseWall other in new BaseWall[] { b, c })
			{
				Click(tool, a);
				tool.CurrentWall = other;
				preview.Invoke(tool, new object[] { null });
				Click(tool, other);
			}
			doc.DocUndoManager.Undo();

			// The corner of a and b is at (6,12), so the mitre's outer point lies at (6 + half, 12
			// + half) and its inner point at (6 − half, 12 − half).
			double half = a.Thickness / 2.0;
			foreach (BaseWall wall in new BaseWall[] { a, b })
			{
				// Each wall is fetched from the document by GUID, so the checks see the object the
				// document holds after the undo rather than the reference kept here.
				BaseWall live = (BaseWall)doc.FindBaseObjectByGuid(wall.ObjectGuid);
				// a meets the corner at its end, read from edges 1 and 2; b meets it at its start,
				// read from edges 0 and 3.
				Vector2 outer = live.TopViewEdges[wall == a ? 1 : 0];
				Vector2 inner = live.TopViewEdges[wall == a ? 2 : 3];
				Assert.Equal(6.0 + half, outer.x, 6);
				Assert.Equal(12.0 + half, outer.y, 6);
				Assert.Equal(6.0 - half, inner.x, 6);
				Assert.Equal(12.0 - half, inner.y, 6);
			}
		}

		[Fact]
		public void SplittingAWallLeavesTwoWallsMeetingAtTheClickAndUndoGivesTheOneBack()
		{
			BaseWall wall = Wall(0, 0, 4, 0);
			SplitWallTool tool = new SplitWallTool(doc, foil, "Wall");

			// A split returns Done, where trimming and turning return GoOn.
			Assert.Equal(Tool.Result.Done, Click(tool, wall));

			System.Collections.Generic.List<BaseWall> walls = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<BaseWall>(foil.BaseObjectList));
			Assert.Equal(2, walls.Count);
			// The click at x 2 gives parts from 0 to 2 and from 2 to 4, in the foil's list order.
			Assert.Equal(2.0, walls[0].CenterLine.p2.x, 6);
			Assert.Equal(2.0, walls[1].CenterLine.p1.x, 6);
			Assert.Equal(4.0, walls[1].CenterLine.p2.x, 6);

			// The split is undone in two steps, after which the foil again holds the original wall
			// object itself.
			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			Assert.Same(wall, Assert.Single(System.Linq.Enumerable.OfType<BaseWall>(foil.BaseObjectList)));
		}

		// A wall split beside its window: the wall leaves with its window (step 1), the parts come
		// with a copy of it (step 2); undone and redone step by step, one window stands in a wall.
		[Fact]
		public void AWallSplitBesideItsWindowKeepsOneWindowInAWallThroughUndoAndRedoOfEachStep()
		{
			BaseWall wall = Wall(0, 0, 4, 0);
			WindowTool windowTool = new WindowTool(doc, foil);
			windowTool.Initialize(null);
			// The window is placed at x 1, just off the axis at y 0.1, and the tool puts it into
			// the wall.
			windowTool.SetCurrentPoint(new Vector3(1, 0.1, 0), false);
			windowTool.CurrentTransferPoint = new Vector3(1, 0.1, 0);
			windowTool.TransferPoint();
			BaseOpening window = Assert.Single(wall.Openings);
			// The split click falls at x 2, beside the window at x 1.
			Click(new SplitWallTool(doc, foil, "Wall"), wall);

			// Undoing step 2 leaves no opening on the foil. Redoing it brings back exactly one
			// copy, held by a wall that is itself on the foil.
			doc.DocUndoManager.Undo();
			Assert.Empty(System.Linq.Enumerable.OfType<BaseOpening>(foil.BaseObjectList));
			doc.DocUndoManager.Redo();
			BaseOpening copy = Assert.Single(System.Linq.Enumerable.OfType<BaseOpening>(foil.BaseObjectList));
			Assert.Contains(copy, copy.InsertionWall.Openings);
			Assert.Contains(copy.InsertionWall, foil.BaseObjectList);
			// Two undos return to before the split, with the original window back on the foil and
			// in the original wall. One redo then repeats step 1, taking both away again.
			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			Assert.Same(window, Assert.Single(System.Linq.Enumerable.OfType<BaseOpening>(foil.BaseObjectList)));
			Assert.Same(window, Assert.Single(wall.Openings));
			doc.DocUndoManager.Redo();
			Assert.Empty(System.Linq.Enumerable.OfType<BaseOpening>(foil.BaseObjectList));
		}
	}
}
