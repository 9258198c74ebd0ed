using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Views;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.ConstructionalParts.Building;
using Brivelin.PlugIns.ConstructionalParts.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Stair;
using FenviVan.MelvaTix.Elements.Roof;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.ConstructionalParts
{
	/// <summary>
	/// Openings and building edits in a plan of the main window, the mouse handed to the tools as
	/// the view hands it.
	/// </summary>
	public class OpeningAndBuildingJobsTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;
		readonly IView view;
		readonly Document doc;
		readonly BFoil foil;

		public OpeningAndBuildingJobsTests()
		{
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			UltraToolbarsManager toolbars = (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			typeof(MDIParent).InvokeMember("OnMenuToolClick", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, window,
				new object[] { toolbars, new ToolClickEventArgs(((PopupMenuTool)toolbars.Tools["FileMenu"]).Tools["New"], null) });
			view = (IView)window.ActiveMdiChild;
			doc = view.Document;
			foil = view.ActiveFoil;
		}

		public void Dispose()
		{
			foreach (Document d in Brivelin.CyCore.Application.DocList.ToArray())
				d.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		Vector3 At(int x, int y)
		{
			return ((ViewMap2D)view.ViewMap).DCtoWC(new System.Drawing.Point(x, y));
		}

		BaseWall Wall(Vector3 p1, Vector3 p2)
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.Outer, true);
			wallProps.AutoHeight = false;
			props.Add(wallProps);
			props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Outer, true));
			BaseWall wall = new BaseWall(doc, AECManager.GetStoryFromFoil(doc, foil), new Vector3(p1.x, p1.y, 0), new Vector3(p2.x, p2.y, 0), 0.0, 0.0, props);
			doc.Insert(wall, foil, Document.UndoMode.None, false);
			return wall;
		}

		// A window placed by the window tool with a click at (x, y).
		void PlaceWindow(int x, int y)
		{
			WindowTool window = new WindowTool(doc, foil);
			window.Initialize(null);
			doc.ToolStack.Push(window, true);
			Press(x, y);
			doc.ToolStack.Pop(Tool.Result.Abort);
		}

		BaseRoofShape Roof(Vector3 a, Vector3 c)
		{
			return Roof(a, c, false);
		}

		BaseRoofShape Roof(Vector3 a, Vector3 c, bool ex)
		{
			Vector3List corners = new Vector3List();
			corners.Add(new Vector3(a.x, a.y, 0));
			corners.Add(new Vector3(a.x, c.y, 0));
			corners.Add(new Vector3(c.x, c.y, 0));
			corners.Add(new Vector3(c.x, a.y, 0));
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape roof = ex ? new BaseRoofShapeEx(doc, story, new Poly3(corners, true), new RoofShapeProperties()) : new BaseRoofShape(doc, story, new Poly3(corners, true), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");
			return roof;
		}

		void Press(int x, int y)
		{
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, x, y, 0), (IViewMapGeo)view.ViewMap);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0), (IViewMapGeo)view.ViewMap);
		}

		[Fact]
		public void WindowToolStaysForTheNextWindowAfterAPlacementAndAClickBesideTheWall()
		{
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			WindowTool tool = new WindowTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);

			Press(150, 120);
			Press(200, 200);
			Press(250, 120);

			Assert.Equal(2, wall.Openings.Count);
			Assert.Same(tool, doc.ToolStack.Peek());
		}

		// Of two walls in line, a window clicked in the second goes into it (the first wall's axis
		// line passes through the click too, beyond its end).
		[Fact]
		public void WindowClickedInTheSecondOfTwoWallsInLineGoesIntoIt()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall first = Wall(At(100, 120), At(180, 120));
			BaseWall second = Wall(At(200, 120), At(300, 120));

			PlaceWindow(250, 120);

			Assert.Empty(first.Openings);
			Assert.Single(second.Openings);
		}

		[Fact]
		public void WindowIsPickedAnywhereInTheGapItLeavesInItsWall()
		{
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			WindowTool tool = new WindowTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			Press(200, 120);
			BaseOpening window = wall.Openings[0];

			// Near the wall's face, off the pane in the middle of the wall.
			Vector3 nearFace = window.Transformation.Matrix.Origin + (0.4 * wall.Thickness) * window.RefNormal;
			SelectionList hits = new SelectionList();
			Assert.True(((IViewMapGeo)view.ViewMap).SelectByPoint(nearFace, hits));
			Assert.Same(window, hits[0].SelectedObject);
		}

		[Fact]
		public void HolePlacedByItsToolIsPickedInTheGapItLeavesInItsWall()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			HoleWallTool tool = new HoleWallTool(doc, foil, "Hole", null, Tool.ExclusiveMode.RunUnlimited);
			doc.ToolStack.Push(tool, true);
			Press(200, 120);
			BaseOpening hole = wall.Openings[0];

			SelectionList hits = new SelectionList();
			Assert.True(((IViewMapGeo)view.ViewMap).SelectByPoint(hole.Transformation.Matrix.Origin, hits));
			Assert.Same(hole, hits[0].SelectedObject);
		}

		[Fact]
		public void SupportToolStaysForTheNextSupport()
		{
			Tool tool = new Brivelin.PlugIns.ConstructionalParts.Support.SupportRectToolOnePoint(doc, foil, "Support", null, Tool.ExclusiveMode.RunUnlimited);
			doc.ToolStack.Push(tool, true);

			Press(150, 120);
			Press(250, 120);

			int supports = 0;
			foreach (IBaseObject obj in foil.BaseObjectList)
				if (obj is Brivelin.CyAEC.Elements.BaseSupport)
					supports++;
			Assert.Equal(2, supports);
			Assert.Same(tool, doc.ToolStack.Peek());
		}

		[Fact]
		public void MirroredBuildingLandsAcrossTheDrawnLine()
		{
			BaseWall wall = Wall(At(100, 120), At(100, 200));
			double line = At(150, 120).x;
			MirrorBuildingTool tool = new MirrorBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			foreach (Vector3 p in new[] { At(150, 100), At(150, 220) })
			{
				tool.SetCurrentPoint(p, false);
				tool.CurrentTransferPoint = p;
				tool.TransferPoint();
			}

			Assert.Equal(2 * line - At(100, 120).x, wall.CenterLine.p1.x, 6);
		}

		// The mirror reverses the wall: beside its window it is drawn as two whole pieces, their
		// long edges on its faces, not crossed.
		[Fact]
		public void MirroredWallWithAWindowIsDrawnWholeBesideIt()
		{
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			PlaceWindow(150, 120);
			doc.ToolStack.Push(new MirrorBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false), true);

			Press(350, 100);
			Press(350, 300);

			Poly2List pieces = wall.GetPlanOutlines();
			Assert.Equal(2, pieces.Count);
			foreach (Poly2 piece in pieces)
			{
				Assert.Equal(piece[0].y, piece[1].y, 6);
				Assert.Equal(piece[3].y, piece[2].y, 6);
			}
		}

		[Fact]
		public void RotatedBuildingTurnsItsCeilingWithItsWalls()
		{
			Vector3 a = At(100, 100), c = At(250, 150);
			Poly2 outline = new Poly2();
			outline.Points.Add(new Vector2(a.x, c.y));
			outline.Points.Add(new Vector2(c.x, c.y));
			outline.Points.Add(new Vector2(c.x, a.y));
			outline.Points.Add(new Vector2(a.x, a.y));
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseCeilingProperties(true));
			BaseCeiling ceiling = new BaseCeiling(doc, foil, outline, null, props);
			doc.Insert(ceiling, foil, Document.UndoMode.None, false);
			Wall(a, new Vector3(c.x, a.y, 0));
			RotateBuildingTool tool = new RotateBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			// A quarter turn about the building's middle.
			Vector3 side = new Vector3(tool.StartPoint.x + 1.0, tool.StartPoint.y, 0);
			tool.SetCurrentPoint(side, false);
			tool.CurrentTransferPoint = side;
			tool.TransferPoint();

			BBox2 box = ceiling.Contour.GetBBox();
			Assert.Equal(Math.Abs(c.y - a.y), box.Width, 6);
		}

		[Fact]
		public void BuildingRotatedAboutAPickedPointStaysForTheAngleAfterThePointAndTurnsThere()
		{
			BaseWall wall = Wall(At(100, 120), At(200, 120));
			RotateBuildingTool tool = new RotateBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.RunUnlimited, true);
			doc.ToolStack.Push(tool, true);

			Press(100, 120);
			Assert.Same(tool, doc.ToolStack.Peek());
			// The angle is measured from north: a click straight below the point is a half turn.
			Press(100, 200);

			Assert.Equal(At(100, 120).x, wall.CenterLine.p1.x, 6);
			Assert.Equal(At(0, 120).x, wall.CenterLine.p2.x, 6);
		}

		// A click west of the picked point is a quarter turn counter-clockwise (as Rot left 90 on its
		// panel): the building follows the mouse, an east wall end goes north (it went south).
		[Fact]
		public void BuildingRotatedAboutAPickedPointTurnsTowardsTheClick()
		{
			BaseWall wall = Wall(At(100, 120), At(200, 120));
			doc.ToolStack.Push(new RotateBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.RunUnlimited, true), true);

			double length = At(200, 120).x - At(100, 120).x;
			Press(100, 120);
			Press(0, 120);

			Assert.True(wall.CenterLine.p2.y - wall.CenterLine.p1.y > 0.99 * length);
		}

		// Rotate about Z at a point, base axis east: the status bar reads 0 degrees on the base axis and
		// 90 with the mouse straight above the point (both read the angle of the mouse's last place,
		// 270 for the base axis click), and the wall turns there.
		[Fact]
		public void WallRotatedAboutZAtAPointShowsTheAngleOfTheMouseAndTurnsThere()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(200, 120));
			doc.SelectObject(wall, true);
			doc.RotateSelection(view, Util.AxisType.Z, true);
			Press(100, 120);
			Press(200, 120);
			Assert.EndsWith(": 0 °", Brivelin.CyCore.Application.StatusbarText);

			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, 100, 40, 0), (IViewMapGeo)view.ViewMap);
			Assert.EndsWith(": 90 °", Brivelin.CyCore.Application.StatusbarText);
			Press(100, 40);
			Assert.True(wall.CenterLine.p2.y - wall.CenterLine.p1.y > 0.99 * (At(200, 120).x - At(100, 120).x));
		}

		// A quarter turn: the window is drawn in its wall, now along y, as its gap (wall thickness
		// across), not across the wall.
		[Fact]
		public void WindowOfARotatedBuildingIsDrawnAlongItsTurnedWall()
		{
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			PlaceWindow(200, 120);
			BaseOpening opening = wall.Openings[0];
			RotateBuildingTool tool = new RotateBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			Vector3 side = new Vector3(tool.StartPoint.x + 1.0, tool.StartPoint.y, 0);
			tool.SetCurrentPoint(side, false);
			tool.CurrentTransferPoint = side;
			tool.TransferPoint();

			Poly2 drawn = opening.GetPoly2D((ViewMan2D)view.ViewMap.ViewMan);
			Assert.Equal(wall.Thickness, drawn.GetBBox().Width, 6);
		}

		// A mirror across a slanted line (45 degrees) turns the wall to run along y: the window is
		// drawn in it as its gap (wall thickness across), not across the wall.
		[Fact]
		public void WindowOfABuildingMirroredAcrossASlantedLineIsDrawnAlongItsWall()
		{
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			PlaceWindow(200, 120);
			BaseOpening opening = wall.Openings[0];
			MirrorBuildingTool tool = new MirrorBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			Vector3 a = At(200, 120);
			foreach (Vector3 p in new[] { a, new Vector3(a.x + 1.0, a.y + 1.0, 0) })
			{
				tool.SetCurrentPoint(p, false);
				tool.CurrentTransferPoint = p;
				tool.TransferPoint();
			}

			Poly2 drawn = opening.GetPoly2D((ViewMan2D)view.ViewMap.ViewMan);
			Assert.Equal(wall.Thickness, drawn.GetBBox().Width, 6);
		}

		// A window dragged 0.5 m along its wall (the Select drag's move, "Object moved") takes its
		// gap in the plan and in the wall's solid along, and Undo takes it back (the wall kept its
		// gap where the window had stood).
		[Fact]
		public void WindowMovedAlongItsWallTakesItsGapAlongAndUndoTakesItBack()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			PlaceWindow(200, 120);
			BaseOpening opening = wall.Openings[0];
			// In the gap as placed, 0.1 m from its left end: left of the moved window.
			Vector3 vacated = opening.Transformation.Matrix.Origin + new Vector3(0.1 - opening.Width / 2.0, 0, 0);

			doc.MoveObject(opening, new Vector3(0.5, 0, 0), true);

			SelectionList hits = new SelectionList();
			Assert.True(((IViewMapGeo)view.ViewMap).SelectByPoint(vacated, hits));
			Assert.Same(wall, hits[0].SelectedObject);
			double left = opening.Transformation.Matrix.Origin.x - opening.Width / 2.0;
			bool cut = false;
			foreach (Poly3Ex face in wall.Solids[0].FacesPolys())
				foreach (Poly3 contour in face.Contours)
					foreach (Vector3 p in contour.Points)
						cut |= Math.Abs(p.x - left) < 1e-6;
			Assert.True(cut);

			doc.DocUndoManager.Undo();
			hits = new SelectionList();
			Assert.True(((IViewMapGeo)view.ViewMap).SelectByPoint(vacated, hits));
			Assert.Same(opening, hits[0].SelectedObject);
		}

		// A window dragged 0.5 m along its wall and 0.04 m across it (the Select drag's move) stays
		// in its wall on the wall's axis, as the window tool places it (it stayed 0.04 m off).
		[Fact]
		public void WindowMovedAlongItsWallStaysOnItsAxis()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			PlaceWindow(200, 120);
			BaseOpening opening = wall.Openings[0];

			doc.MoveObject(opening, new Vector3(0.5, -0.04, 0), true);

			Assert.Same(wall, opening.InsertionWall);
			Assert.Equal(wall.CenterLine.p1.y, opening.Transformation.Matrix.Origin.y, 6);
		}

		// A wall moved 1 m across without its window (the Select drag's move) and turned a quarter
		// about Z (the rotate tool's call) takes the window along in its gap; Undo takes each step
		// back whole, and Redo does it again.
		[Fact]
		public void WallMovedOrTurnedWithoutItsWindowTakesTheWindowAlong()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			PlaceWindow(200, 120);
			BaseOpening opening = wall.Openings[0];
			double position = opening.PositionOnWall;
			Vector3 placed = new Vector3(opening.Transformation.Matrix.Origin);

			doc.MoveObject(wall, new Vector3(0, 1, 0), true);
			Assert.Equal(placed.y + 1.0, opening.Transformation.Matrix.Origin.y, 6);
			doc.RotateObject(wall, wall.CenterLine.p1, Vector3.unitZ, Math.PI / 2.0, true);
			opening.CheckFits(wall);
			Assert.Equal(position, opening.PositionOnWall, 6);
			Assert.Equal(Math.PI / 2.0, opening.RefNormalRotationZ, 6);

			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			Assert.True(placed.NearEqual(opening.Transformation.Matrix.Origin));
			doc.DocUndoManager.Redo();
			Assert.Equal(placed.y + 1.0, opening.Transformation.Matrix.Origin.y, 6);
			opening.CheckFits(wall);
		}

		[Fact]
		public void ExtendingTheStoryMovesTheWallEndsInsideTheRectangleByTheTwoClicks()
		{
			BaseWall wall = Wall(At(100, 120), At(200, 120));
			ExtendBuildingTool tool = new ExtendBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.RunUnlimited, 5,
				ToolRectangle.RectType.Building, true, ExtendBuildingTool.ChooseType.CurrentStory);
			doc.ToolStack.Push(tool, true);

			Press(220, 100);
			Press(180, 100);
			Press(180, 140);
			Press(200, 120);
			Press(240, 120);

			Assert.Equal(At(100, 120).x, wall.CenterLine.p1.x, 6);
			Assert.Equal(At(240, 120).x, wall.CenterLine.p2.x, 6);
		}

		[Fact]
		public void ExtendingTheStoryMovesASupportInsideTheRectangle()
		{
			Tests.CyAEC.ProgramStart.Run();
			doc.ToolStack.Push(new Brivelin.PlugIns.ConstructionalParts.Support.SupportRectToolOnePoint(doc, foil, "Support", null, Tool.ExclusiveMode.RunUnlimited), true);
			Press(200, 120);
			BaseSupport support = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<BaseSupport>(foil.BaseObjectList));
			double moved = support.Transformation.Matrix.Origin.x + At(240, 120).x - At(200, 120).x;
			doc.ToolStack.Push(new ExtendBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.RunUnlimited, 5,
				ToolRectangle.RectType.Building, true, ExtendBuildingTool.ChooseType.CurrentStory), true);

			Press(220, 100);
			Press(180, 100);
			Press(180, 140);
			Press(200, 120);
			Press(240, 120);

			Assert.Equal(moved, support.Transformation.Matrix.Origin.x, 6);
			Assert.Equal(moved, support.Solids[0].FacesPolys().GetBBox().GetCenter().x, 6);
		}

		[Fact]
		public void CutOutPlacedInAWallIsDrawnInThePlanAsItsRecess()
		{
			Wall(At(100, 120), At(300, 120));
			CutOutTool tool = new CutOutTool(doc, foil, "Cut-out", null, Tool.ExclusiveMode.Exclusive);
			doc.ToolStack.Push(tool, true);

			Press(200, 120);

			BaseCutOut cutOut = null;
			foreach (BaseObject obj in foil.BaseObjectList)
				cutOut = obj as BaseCutOut ?? cutOut;
			Poly2 drawn = cutOut.GetPoly2D((ViewMan2D)view.ViewMap.ViewMan);
			Assert.NotNull(drawn);
			Assert.Equal(cutOut.Width, drawn.GetBBox().Width, 6);
		}

		[Fact]
		public void MovedBuildingTakesAlongACeilingWithAHole()
		{
			Vector3 a = At(100, 100), c = At(250, 150);
			Poly2 outline = new Poly2();
			outline.Points.Add(new Vector2(a.x, c.y));
			outline.Points.Add(new Vector2(c.x, c.y));
			outline.Points.Add(new Vector2(c.x, a.y));
			outline.Points.Add(new Vector2(a.x, a.y));
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseCeilingProperties(true));
			BaseCeiling ceiling = new BaseCeiling(doc, foil, outline, null, props);
			doc.Insert(ceiling, foil, Document.UndoMode.None, false);
			// As the ceiling hole tool cuts it: the hole on the foil, its outline in the ceiling.
			BasePropertiesCollList holeProps = new BasePropertiesCollList();
			holeProps.Add(new BaseHoleProperties(HoleType.round));
			BaseHole hole = new BaseHole(doc, null, null, null, Vector3.unitZ, holeProps, HoleType.round, true);
			hole.Transformation.Move(new Vector3((a.x + c.x) / 2, (a.y + c.y) / 2, 0));
			doc.Insert(hole, foil, Document.UndoMode.None, false);
			ceiling.AddChildElement(hole, false);
			BaseWall wall = Wall(a, new Vector3(c.x, a.y, 0));
			double ceilingX = ceiling.Contour.GetBBox().min.x, wallX = wall.CenterLine.p1.x;
			MoveBuildingTool tool = new MoveBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			doc.ToolStack.Push(tool, true);

			Press(400, 300);

			Assert.NotEqual(wallX, wall.CenterLine.p1.x, 6);
			Assert.Equal(wall.CenterLine.p1.x - wallX, ceiling.Contour.GetBBox().min.x - ceilingX, 6);
		}

		[Fact]
		public void MovedBuildingTakesAlongItsRoofAndDormer()
		{
			Vector3 a = At(100, 100), c = At(250, 150);
			BaseWall wall = Wall(a, new Vector3(c.x, a.y, 0));
			// As the roof and dormer tools make them (Brivelin.PlugIns.RoofConstruction): the dormer a child of its roof section.
			BaseRoofShape roof = Roof(a, c);
			BaseRoofSection section = (BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0];
			DormerShapeProperties dormerProps = new DormerShapeProperties(eDormerTypes.eGable);
			dormerProps.ParentSection = section.SectionProperties.Data;
			dormerProps.LocalPosition = new Vector2(1, 1);
			dormerProps.Width = 1;
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(dormerProps);
			BaseDormerShape dormer = new BaseDormerShape(doc, section.SectionProperties.Data, false, props);
			dormer.CreateShapeStructure();
			dormer.InsertIntoRoof(dormer.GetSectionElement(section.SectionProperties.Data));
			doc.Insert(dormer, foil, "Dormer");
			ViewMan2D viewMan = (ViewMan2D)view.ViewMap.ViewMan;
			double wallX = wall.CenterLine.p1.x, roofX = section.SectionProperties.Data.ReferenceEdge.p1.x;
			double dormerX = viewMan.Get2DLines(dormer).GetBBox().min.x;
			MoveBuildingTool tool = new MoveBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			doc.ToolStack.Push(tool, true);
			Press(400, 300);

			double moved = wall.CenterLine.p1.x - wallX;
			Assert.NotEqual(0.0, moved, 6);
			section = (BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0];
			Assert.Equal(moved, section.SectionProperties.Data.ReferenceEdge.p1.x - roofX, 6);
			Assert.Equal(moved, viewMan.Get2DLines(dormer).GetBBox().min.x - dormerX, 6);
		}

		[Fact]
		public void CopiedBuildingGetsACopyOfItsRoof()
		{
			Vector3 a = At(100, 100), c = At(250, 150);
			Wall(a, new Vector3(c.x, a.y, 0));
			BaseRoofShape roof = Roof(a, c);
			double roofX = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data.ReferenceEdge.p1.x;
			CopyBuildingTool tool = new CopyBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			doc.ToolStack.Push(tool, true);
			Press(400, 300);

			BuildingList buildings = AECManager.GetEnvironment(doc).Buildings;
			BaseRoofShape copy = null;
			foreach (BFoil copyFoil in buildings[buildings.Count - 1].Stories[0].Foils.BaseObjectList)
				foreach (BaseObject obj in copyFoil.BaseObjectList)
					copy = obj as BaseRoofShape ?? copy;
			Assert.NotSame(roof, copy);
			// A copy of its own, not the original's ids (two objects of one id in the document).
			Assert.NotEqual(roof.ObjectGuid, copy.ObjectGuid);
			BaseObjectCollList sections = copy.FindChildren(typeof(BaseRoofSection), false);
			Assert.Equal(4, sections.Count);
			Assert.NotEqual(roofX, ((BaseRoofSection)sections[0]).SectionProperties.Data.ReferenceEdge.p1.x, 6);
		}

		// The tool stays after a copy: a second click makes a second copy of the original's wall
		// (the second copy was empty).
		[Fact]
		public void SecondCopyOfTheBuildingGetsTheWallAsTheFirst()
		{
			Tests.CyAEC.ProgramStart.Run();
			Wall(At(100, 120), At(200, 120));
			doc.ToolStack.Push(new CopyBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false), true);
			Press(400, 300);
			Press(400, 500);

			BuildingList buildings = AECManager.GetEnvironment(doc).Buildings;
			Assert.Equal(3, buildings.Count);
			for (int i = 1; i < 3; i++)
				Assert.Single(System.Linq.Enumerable.OfType<BaseWall>(((BFoil)buildings[i].Stories[0].Foils.BaseObjectList[0]).BaseObjectList));
		}

		// The copied walls keep the joins of their corners: each outline is the original's, moved.
		[Fact]
		public void CopiedBuildingKeepsTheCornerJoinsOfItsWalls()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall[] walls = { Wall(At(100, 200), At(100, 100)), Wall(At(100, 100), At(250, 100)), Wall(At(250, 100), At(250, 200)) };
			doc.ToolStack.Push(new CopyBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false), true);
			Press(400, 300);

			BuildingList buildings = AECManager.GetEnvironment(doc).Buildings;
			int copies = 0;
			foreach (BaseObject obj in ((BFoil)buildings[buildings.Count - 1].Stories[0].Foils.BaseObjectList[0]).BaseObjectList)
			{
				BaseWall copy = obj as BaseWall;
				if (copy == null)
					continue;
				copies++;
				BaseWall wall = Array.Find(walls, w => (w.CenterLine.p2 - w.CenterLine.p1).GetDistanceTo(copy.CenterLine.p2 - copy.CenterLine.p1) < 1e-6);
				Vector2 shift = new Vector2(copy.CenterLine.p1 - wall.CenterLine.p1);
				for (int i = 0; i < 4; i++)
					Assert.True(copy.TopViewEdges[i].NearEqual(wall.TopViewEdges[i] + shift), "corner " + i);
			}
			Assert.Equal(3, copies);
		}

		// The copied building's window stands in the copied wall, cut into it as the original is
		// (it named the original wall, and the copied wall was left whole).
		[Fact]
		public void CopiedBuildingCutsTheCopiedWindowIntoTheCopiedWall()
		{
			Tests.CyAEC.ProgramStart.Run();
			Wall(At(100, 200), At(100, 100));
			BaseWall wall = Wall(At(100, 100), At(250, 100));
			Wall(At(250, 100), At(250, 200));
			PlaceWindow(175, 100);
			doc.ToolStack.Push(new CopyBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false), true);
			Press(400, 300);

			BuildingList buildings = AECManager.GetEnvironment(doc).Buildings;
			BFoil copyFoil = (BFoil)buildings[buildings.Count - 1].Stories[0].Foils.BaseObjectList[0];
			BaseWall copy = null;
			foreach (BaseObject obj in copyFoil.BaseObjectList)
				if (obj is BaseWall && ((BaseWall)obj).Openings.Count > 0)
					copy = (BaseWall)obj;
			Assert.NotNull(copy);
			BaseOpening opening = Assert.Single(copy.Openings);
			Assert.Same(copyFoil, opening.Foil);
			Assert.Same(copy, opening.InsertionWall);
			Assert.Same(wall.Openings[0], Assert.Single(wall.Openings));
			Assert.Equal(wall.Volume, copy.Volume, 6);
		}

		// A window dragged 1 cm past its wall's start (the move is taken) is copied with the
		// building, standing in the copied wall as in the original (the copy refused it as not
		// fitting the wall's length, and left an empty building).
		[Fact]
		public void CopiedBuildingTakesAWindowMovedPastItsWallsStart()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			PlaceWindow(200, 120);
			BaseOpening opening = wall.Openings[0];
			doc.MoveObject(opening, (opening.Width / 2.0 - 0.01 - opening.PositionOnWall) * wall.Direction, true);
			doc.ToolStack.Push(new CopyBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false), true);
			Press(400, 300);

			BuildingList buildings = AECManager.GetEnvironment(doc).Buildings;
			BFoil copyFoil = (BFoil)buildings[buildings.Count - 1].Stories[0].Foils.BaseObjectList[0];
			BaseWall copy = null;
			foreach (BaseObject obj in copyFoil.BaseObjectList)
				if (obj is BaseWall)
					copy = (BaseWall)obj;
			Assert.NotNull(copy);
			Assert.Equal(opening.PositionOnWall, Assert.Single(copy.Openings).PositionOnWall, 6);
			Assert.Equal(wall.Volume, copy.Volume, 6);
		}

		// Copy the building records the copy's insertion: Undo takes the copy out and leaves the
		// original current, Redo puts the copy back (it stayed as the current building, and Redo
		// failed on it).
		[Fact]
		public void CopiedBuildingIsTakenOutByUndoAndPutBackByRedo()
		{
			Tests.CyAEC.ProgramStart.Run();
			Wall(At(100, 120), At(200, 120));
			BEnvironment env = AECManager.GetEnvironment(doc);
			BBuilding original = env.CurrentBuilding;
			doc.ToolStack.Push(new CopyBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false), true);
			Press(400, 300);
			doc.ToolStack.AbortAllTools();
			BBuilding copy = env.Buildings[1];

			doc.DocUndoManager.Undo();
			Assert.Same(original, Assert.Single(env.Buildings));
			Assert.Same(original, env.CurrentBuilding);

			doc.DocUndoManager.Redo();
			Assert.Same(copy, env.CurrentBuilding);
			Assert.Same(copy.CurrentStory.CurrentFoil, view.ActiveFoil);
		}

		// A wall and its window copied and pasted together: the pasted window stands in the
		// pasted wall, cut into it, and the original wall keeps only its own (the copy named the
		// original wall and was cut into it).
		[Fact]
		public void WallPastedWithItsWindowTakesThePastedWindow()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			PlaceWindow(200, 120);
			BaseOpening original = wall.Openings[0];
			SelectionList selection = new SelectionList();
			selection.Add(new Selection(wall, 0));
			selection.Add(new Selection(original, 0));
			doc.SelectObjects(selection, true);

			doc.CopySelection();
			doc.Paste(view, false);
			Press(200, 300);

			BaseWall copy = null;
			foreach (BaseObject obj in foil.BaseObjectList)
				if (obj is BaseWall && obj != wall)
					copy = (BaseWall)obj;
			Assert.Same(original, Assert.Single(wall.Openings));
			Assert.Same(copy, Assert.Single(copy.Openings).InsertionWall);
			Assert.Equal(wall.Volume, copy.Volume, 6);
		}

		// A window copied alone and pasted into a second wall (the copy and paste of Copy by point)
		// goes into that wall, cut into it, and the first wall keeps only its own; moved on to where
		// no wall is, it leaves that wall whole, and Undo puts it back into it (the copy stayed in
		// the first wall, which drew a gap for it wherever it went).
		[Fact]
		public void WindowPastedIntoAnotherWallGoesIntoItAndMovedWhereNoWallIsLeavesIt()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall first = Wall(At(100, 120), At(300, 120));
			BaseWall second = Wall(At(100, 220), At(300, 220));
			double whole = second.Volume;
			PlaceWindow(150, 120);
			BaseOpening original = first.Openings[0];
			SelectionList selection = new SelectionList();
			selection.Add(new Selection(original, 0));
			doc.SelectObjects(selection, true);

			doc.CopySelection();
			doc.Paste(view, false);
			Press(150, 220);

			BaseOpening copy = Assert.Single(second.Openings);
			Assert.Same(second, copy.InsertionWall);
			Assert.Same(original, Assert.Single(first.Openings));
			Assert.Equal(first.Volume, second.Volume, 6);

			doc.MoveObject(copy, new Vector3(0, At(150, 320).y - At(150, 220).y, 0), true);
			Assert.Null(copy.InsertionWall);
			Assert.Empty(second.Openings);
			Assert.Equal(whole, second.Volume, 6);

			doc.DocUndoManager.Undo();
			Assert.Same(second, copy.InsertionWall);
			Assert.Equal(first.Volume, second.Volume, 6);
		}

		// A window standing free (moved out of its wall to where no wall is), moved into a second
		// wall 0.1 m off its axis, goes onto the axis there; Undo puts it back exactly where it
		// stood, free, and Redo onto the axis again (Undo left it 0.1 m off: the step onto the
		// axis was in no Undo entry).
		[Fact]
		public void WindowMovedFromEmptySpaceIntoAWallIsPutBackWhereItStoodByUndo()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall first = Wall(At(100, 120), At(300, 120));
			BaseWall second = Wall(At(100, 220), At(300, 220));
			PlaceWindow(150, 120);
			BaseOpening opening = first.Openings[0];
			doc.MoveObject(opening, new Vector3(0, At(150, 320).y - At(150, 120).y, 0), true);
			Assert.Null(opening.InsertionWall);
			Vector3 free = new Vector3(opening.Transformation.Matrix.Origin);

			doc.MoveObject(opening, new Vector3(0, second.CenterLine.p1.y - free.y + 0.1, 0), true);
			Assert.Same(second, opening.InsertionWall);
			Assert.Equal(second.CenterLine.p1.y, opening.Transformation.Matrix.Origin.y, 6);

			doc.DocUndoManager.Undo();
			Assert.Null(opening.InsertionWall);
			Assert.True(free.NearEqual(opening.Transformation.Matrix.Origin));
			doc.DocUndoManager.Redo();
			Assert.Same(second, opening.InsertionWall);
			Assert.Equal(second.CenterLine.p1.y, opening.Transformation.Matrix.Origin.y, 6);
		}

		// A window standing free, turned 180° about a point (Rotate about Z at) into a second wall
		// 0.1 m off its axis, goes onto the axis there; Undo puts it back exactly where it stood,
		// free, also after Redo, which puts it onto the axis again (Undo left it 0.1 m off: the
		// turn's Undo entry holds centre, axis and angle, not the step onto the axis).
		[Fact]
		public void WindowTurnedFromEmptySpaceIntoAWallIsPutBackWhereItStoodByUndo()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall first = Wall(At(100, 120), At(300, 120));
			BaseWall second = Wall(At(100, 220), At(300, 220));
			PlaceWindow(150, 120);
			BaseOpening opening = first.Openings[0];
			doc.MoveObject(opening, new Vector3(0, At(150, 320).y - At(150, 120).y, 0), true);
			Vector3 free = new Vector3(opening.Transformation.Matrix.Origin);

			doc.RotateObject(opening, new Vector3(free.x, (free.y + second.CenterLine.p1.y + 0.1) / 2.0, 0), new Vector3(0, 0, 1), Math.PI, true);
			Assert.Same(second, opening.InsertionWall);
			Assert.Equal(second.CenterLine.p1.y, opening.Transformation.Matrix.Origin.y, 6);

			doc.DocUndoManager.Undo();
			Assert.Null(opening.InsertionWall);
			Assert.True(free.NearEqual(opening.Transformation.Matrix.Origin));
			doc.DocUndoManager.Redo();
			Assert.Same(second, opening.InsertionWall);
			Assert.Equal(second.CenterLine.p1.y, opening.Transformation.Matrix.Origin.y, 6);
			doc.DocUndoManager.Undo();
			Assert.True(free.NearEqual(opening.Transformation.Matrix.Origin));
		}

		// A window copied by Multiple copy (its tool's Document.CloneObject, which moves the copy
		// before inserting it) into a second wall goes into that wall; the copy was hung into the
		// first wall, where it did not lie ("The opening does not lie in the wall.").
		[Fact]
		public void WindowMultiplyCopiedIntoAnotherWallGoesIntoIt()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall first = Wall(At(100, 120), At(300, 120));
			BaseWall second = Wall(At(100, 220), At(300, 220));
			PlaceWindow(150, 120);
			BaseOpening original = first.Openings[0];

			doc.CloneObject(original, new Vector3(0, At(150, 220).y - At(150, 120).y, 0), 0.0, true);

			Assert.Same(second, Assert.Single(second.Openings).InsertionWall);
			Assert.Same(original, Assert.Single(first.Openings));
			Assert.Equal(first.Volume, second.Volume, 6);
		}

		// A window copied by Multiple copy into empty space is drawn as it stands, without the gap
		// across the wall it left after the view got it.
		[Fact]
		public void WindowMultiplyCopiedIntoEmptySpaceIsDrawnWithoutAGap()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall first = Wall(At(100, 120), At(300, 120));
			PlaceWindow(150, 120);
			BaseOpening original = first.Openings[0];
			ViewMan2D viewMan = (ViewMan2D)view.ViewMap.ViewMan;

			doc.CloneObject(original, new Vector3(0, At(150, 220).y - At(150, 120).y, 0), 0.0, true);

			BaseOpening copy = null;
			foreach (BaseObject obj in foil.BaseObjectList)
				if (obj is BaseOpening && obj != original)
					copy = (BaseOpening)obj;
			Assert.Null(copy.InsertionWall);
			BBox2 drawn = viewMan.Get2DLines(copy).GetBBox();
			doc.ViewManRemove(copy, false);
			doc.ViewManInsert(copy, false);
			BBox2 asItStands = viewMan.Get2DLines(copy).GetBBox();
			Assert.Equal(asItStands.max.y - asItStands.min.y, drawn.max.y - drawn.min.y, 6);
		}

		// A ceiling, a stair and a roof, each selected alone and moved by the mouse (Select objects >
		// Move, no reference point), put the low corner of their plan on the click, as a wall its
		// start: they were gripped by their transformation's origin, the world's origin at their
		// level, and landed by their distance from it away from the click.
		[Fact]
		public void CeilingStairAndRoofMovedByTheMouseLandWithTheirCornerOnTheClick()
		{
			Tests.CyAEC.ProgramStart.Run();
			Poly2 outline = new Poly2();
			outline.Points.Add(new Vector2(At(100, 100).x, At(100, 100).y));
			outline.Points.Add(new Vector2(At(150, 100).x, At(150, 100).y));
			outline.Points.Add(new Vector2(At(150, 150).x, At(150, 150).y));
			outline.Points.Add(new Vector2(At(100, 150).x, At(100, 150).y));
			BasePropertiesCollList props = new BasePropertiesCollList();
			props.Add(new BaseCeilingProperties(true));
			BaseCeiling ceiling = new BaseCeiling(doc, foil, outline, null, props);
			doc.Insert(ceiling, foil, Document.UndoMode.None, false);
			BaseStairProperties stairProps = new BaseStairProperties(typeof(BaseStair), 0);
			stairProps.InputPolygon.Points.Add(new Vector3(At(200, 150).x, At(200, 150).y, 0));
			stairProps.InputPolygon.Points.Add(new Vector3(At(200, 100).x, At(200, 100).y, 0));
			BaseStair stair = new BaseStair(doc, AECManager.GetStoryFromFoil(doc, foil), stairProps);
			doc.Insert(stair, foil, Document.UndoMode.None, false);
			BaseRoofShape roof = Roof(At(250, 100), At(350, 150));
			ViewMan2D viewMan = (ViewMan2D)view.ViewMap.ViewMan;

			foreach (BaseObject element in new BaseObject[] { ceiling, stair, roof })
			{
				doc.SelectObject(element, true);
				doc.MoveSelection(view, false);
				Press(400, 300);

				BBox2 drawn = viewMan.Get2DLines(element).GetBBox();
				Assert.Equal(At(400, 300).x, drawn.min.x, 4);
				Assert.Equal(At(400, 300).y, drawn.min.y, 4);
				doc.SelectObjects(null, true);
			}
		}

		[Fact]
		public void MovedBuildingTakesAlongTheRaftersOfItsRoof()
		{
			Vector3 a = At(100, 100), c = At(250, 150);
			BaseWall wall = Wall(a, new Vector3(c.x, a.y, 0));
			// With RoofConsEx in, as the roof tools make it: its automatic structure lays the rafters.
			BaseRoofShape roof = Roof(a, c, true);
			double wallX = wall.CenterLine.p1.x;
			ViewMan2D viewMan = (ViewMan2D)view.ViewMap.ViewMan;
			BaseObjectCollList rafters = roof.FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Beams.BeamRafter), true);
			double rafterX = LeftOf(viewMan, rafters);
			MoveBuildingTool tool = new MoveBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			doc.ToolStack.Push(tool, true);
			Press(400, 300);

			// The rebuilt roof lays the same rafters at the new place, each in the document.
			BaseObjectCollList moved = roof.FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Beams.BeamRafter), true);
			Assert.Equal(rafters.Count, moved.Count);
			foreach (BaseObject rafter in moved)
				Assert.Same(foil, rafter.Foil);
			Assert.Equal(wall.CenterLine.p1.x - wallX, LeftOf(viewMan, moved) - rafterX, 6);
		}

		[Fact]
		public void MirroredBuildingLeavesNoRaftersOfItsRoofBehind()
		{
			Vector3 a = At(100, 100), c = At(250, 150);
			Wall(a, new Vector3(c.x, a.y, 0));
			BaseRoofShape roof = Roof(a, c, true);
			int rafters = roof.FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Beams.BeamRafter), true).Count;
			MirrorBuildingTool tool = new MirrorBuildingTool(view.ViewMap, doc, foil, "Building", null, Tool.ExclusiveMode.Exclusive, false);

			doc.ToolStack.Push(tool, true);
			Press(300, 100);
			Press(300, 300);

			// Each rafter in the plan is one of the mirrored roof's: none of the old ones stays.
			int drawn = 0;
			foreach (BaseObject obj in foil.BaseObjectList)
				if (obj is global::FenviVan.MelvaTix.Elements.Beams.BeamRafter)
				{
					Assert.Same(roof, ((AECElement)obj).FindParent(typeof(BaseRoofShape)));
					drawn++;
				}
			Assert.Equal(rafters, drawn);
		}

		static double LeftOf(ViewMan2D viewMan, BaseObjectCollList objects)
		{
			double left = double.MaxValue;
			foreach (BaseObject obj in objects)
				left = Math.Min(left, viewMan.Get2DLines(obj).GetBBox().min.x);
			return left;
		}

		[Fact]
		public void PropertiesOfAnEmptyPlanShowTheViewsScaleAndVisibleCategories()
		{
			View2DPropertiesPage scalePage = new View2DPropertiesPage();
			View2DProperties viewProps = new View2DProperties(false);
			viewProps.Scale = 100;
			scalePage.SetDataReference(viewProps);
			typeof(View2DPropertiesPage).GetMethod("UpdateDialogData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scalePage, new object[] { false });
			ComboBox scales = (ComboBox)typeof(View2DPropertiesPage).GetField("cboScale", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scalePage);
			Assert.Equal(1, scales.SelectedIndex);

			Brivelin.CyCore.Settings.ViewVisibleCategoriesPage categoriesPage = new Brivelin.CyCore.Settings.ViewVisibleCategoriesPage();
			categoriesPage.SetDataReference(new Brivelin.CyCore.Settings.ViewVisibleCategories(typeof(BView2D), new TypeList(), new VisibilitySubTypeList()));
			typeof(Brivelin.CyCore.Settings.ViewVisibleCategoriesPage).GetMethod("OnInitDialogPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(categoriesPage, new object[] { null, null });
		}
			[Fact]
		public void ClickOnAWallInsideTheTerrainSelectsTheWallAndBesideItTheTerrain()
		{
			BTerrain terrain = (BTerrain)AECManager.GetEnvironment(doc).Terrain.TerrainObject;
			Vector3 inside = new Vector3(terrain.Props.TranslationX + terrain.Props.Width / 4, terrain.Props.TranslationY + terrain.Props.Depth / 4, 0);
			BaseWall wall = Wall(inside - new Vector3(2, 0, 0), inside + new Vector3(2, 0, 0));

			// Every object under the point is found, the one drawn on top first.
			SelectionList onWall = new SelectionList();
			Assert.True(((IViewMapGeo)view.ViewMap).SelectByPoint(inside, onWall));
			Assert.Same(wall, onWall[0].SelectedObject);
			Assert.Same(terrain, onWall[1].SelectedObject);

			SelectionList beside = new SelectionList();
			Assert.True(((IViewMapGeo)view.ViewMap).SelectByPoint(inside + new Vector3(0, 1, 0), beside));
			Assert.Same(terrain, Assert.Single(beside).SelectedObject);
		}

		// Round hole in a ceiling: a click beside any ceiling is refused with a message and the tool
		// stays (Rejected goes on), and it stays after each hole, made of a centre and a radius
		// click (it ended on its first click and never cut a hole).
		[Fact]
		public void RoundHoleToolStaysAfterAClickBesideTheCeilingAndCutsAHoleOfEachTwoClicks()
		{
			Tests.CyAEC.ProgramStart.Run();
			doc.ToolStack.Push(new Brivelin.PlugIns.ConstructionalParts.Ceiling.CeilingToolRectangle(doc, foil, "Ceiling", null, Tool.ExclusiveMode.RunUnlimited), true);
			Press(100, 100);
			Press(300, 250);
			doc.ToolStack.AbortAllTools();
			Assert.Single(System.Linq.Enumerable.OfType<BaseCeiling>(foil.BaseObjectList));
			HoleToolCircle tool = new HoleToolCircle(doc, foil, "Hole", null, Tool.ExclusiveMode.RunUnlimited, Brivelin.CyAEC.Elements.Openings.HoleType.HoleCeiling);
			doc.ToolStack.Push(tool, true);

			System.EventHandler answer = delegate
			{
				foreach (Form form in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<Form>(System.Windows.Forms.Application.OpenForms)))
					if (form.Modal)
						form.DialogResult = DialogResult.OK;
			};
			System.Windows.Forms.Application.Idle += answer;
			try
			{
				Press(350, 300);
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= answer;
			}
			Assert.Same(tool, doc.ToolStack.Peek());

			Press(150, 150);
			Press(170, 150);
			Press(250, 200);
			Press(260, 200);
			Assert.Equal(2, System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<BaseHole>(foil.BaseObjectList)));
			Assert.Same(tool, doc.ToolStack.Peek());
		}

		// Round hole in a wall from the plan: a plan's click has no height, so the hole keeps the
		// sill height of its properties (its centre at the wall's foot was refused as starting
		// below the wall, and no hole was made); two holes of a centre and a radius click, the
		// first keeping its size when the second is drawn smaller (they shared the tool's properties).
		[Fact]
		public void RoundHolesAreCutIntoAWallFromThePlan()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			HoleToolCircle tool = new HoleToolCircle(doc, foil, "Hole", null, Tool.ExclusiveMode.RunUnlimited, Brivelin.CyAEC.Elements.Openings.HoleType.HoleWall);
			doc.ToolStack.Push(tool, true);
			int radius = Math.Max(1, (int)Math.Round(0.3 / (At(101, 120) - At(100, 120)).Length));
			PressAnswered(150, 120, 150 + 2 * radius, 120, 250, 120, 250 + radius, 120);
			Assert.Equal(2, wall.Openings.Count);
			Assert.Equal(2 * ((BaseHole)wall.Openings[1]).Width, ((BaseHole)wall.Openings[0]).Width, 3);
			Assert.Same(tool, doc.ToolStack.Peek());
		}

		// A round hole in a wall from the plan takes a round piece out of the wall, not the square
		// around it (its body was the opening's box).
		[Fact]
		public void ARoundHoleTakesARoundPieceOutOfItsWall()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			double whole = wall.Volume;
			doc.ToolStack.Push(new HoleToolCircle(doc, foil, "Hole", null, Tool.ExclusiveMode.RunUnlimited, HoleType.HoleWall), true);
			PressAnswered(200, 120, 200 + (int)Math.Round(0.3 / (At(101, 120) - At(100, 120)).Length), 120);
			double r = ((BaseHole)Assert.Single(wall.Openings)).Width / 2.0;
			Assert.Equal(Math.PI * r * r * wall.Thickness, whole - wall.Volume, 2);
		}

		// Presses at the x, y pairs with Snap off and any message answered, so that a refusal
		// can't hang the class run.
		void PressAnswered(params int[] xy)
		{
			System.EventHandler answer = delegate
			{
				foreach (Form form in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<Form>(System.Windows.Forms.Application.OpenForms)))
					if (form.Modal)
						form.DialogResult = DialogResult.OK;
			};
			System.Windows.Forms.Application.Idle += answer;
			bool snap = Brivelin.CyCore.Application.Settings.Snap.Enabled;
			Brivelin.CyCore.Application.Settings.Snap.Enabled = false;
			try
			{
				for (int i = 0; i < xy.Length; i += 2)
					Press(xy[i], xy[i + 1]);
			}
			finally
			{
				Brivelin.CyCore.Application.Settings.Snap.Enabled = snap;
				System.Windows.Forms.Application.Idle -= answer;
			}
		}

		// Rectangular hole in a wall from the plan: a plan's corners have no height, so the hole
		// takes the height of its properties (the rectangle was refused as of no size).
		[Fact]
		public void ARectangularHoleIsCutIntoAWallFromThePlan()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			doc.ToolStack.Push(new HoleToolRectangle(doc, foil, "Hole", null, Tool.ExclusiveMode.RunUnlimited, HoleType.HoleWall), true);
			PressAnswered(150, 120, 200, 120);
			Assert.Single(wall.Openings);
		}

		// A round hole too large for its wall (1.5 m radius, the wall 2.5 m high) is refused
		// before the tool takes the wall out of the plan, which left the wall undrawn.
		[Fact]
		public void ARoundHoleTooLargeForItsWallLeavesTheWallDrawn()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 120), At(300, 120));
			doc.ToolStack.Push(new HoleToolCircle(doc, foil, "Hole", null, Tool.ExclusiveMode.RunUnlimited, HoleType.HoleWall), true);
			PressAnswered(200, 120, 200 + (int)Math.Round(1.5 / (At(101, 120) - At(100, 120)).Length), 120);
			SelectionList hits = new SelectionList();
			Assert.Empty(wall.Openings);
			Assert.True(((IViewMapGeo)view.ViewMap).SelectByPoint(At(150, 120), hits));
			Assert.Same(wall, hits[0].SelectedObject);
		}

		// Walls by values: a run of walls clicked and ended with Escape, then a length typed for
		// the first wall on the value tool and OK: the value tool ran on top of the wall tool
		// (started exclusive it aborted the wall tool, which removed the walls drawn), and the walls
		// are kept with the typed length in one undo step.
		[Fact]
		public void WallsByValuesAreKeptWithTheTypedLengthOnOk()
		{
			Tests.CyAEC.ProgramStart.Run();
			Brivelin.PlugIns.ConstructionalParts.Wall.WallTool tool = new Brivelin.PlugIns.ConstructionalParts.Wall.WallTool(doc, foil, "Wall", null,
				Tool.ExclusiveMode.RunUnlimited, Brivelin.PlugIns.ConstructionalParts.Wall.WallTool.CursorType.TwoPointsSequenced, WallType.Outer, true, false);
			doc.ToolStack.Push(tool, true);
			Press(100, 100);
			Press(250, 100);
			Press(250, 200);
			doc.ToolStack.OnKeyDown(view, new KeyEventArgs(Keys.Escape), (IViewMapGeo)view.ViewMap);

			Brivelin.PlugIns.ConstructionalParts.Wall.NumInputWallTool values = Assert.IsType<Brivelin.PlugIns.ConstructionalParts.Wall.NumInputWallTool>(doc.ToolStack.Peek());
			Assert.Equal(2, tool.Walls.Count);
			// the length typed for the first wall, as its field hands it on
			values.SetCurrentLength(3.0);
			((Button)values.OptionsControl.Controls.Find("btnOK", true)[0]).PerformClick();

			System.Collections.Generic.List<BaseWall> walls = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<BaseWall>(foil.BaseObjectList));
			Assert.Equal(2, walls.Count);
			Assert.Contains(walls, w => Math.Abs(w.Length - 3.0) < 1e-6);
			Assert.Same(tool, doc.ToolStack.Peek());
			// Undo offers the walls' step, Redo nothing.
			UltraToolbarsManager toolbars = (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			Assert.True(toolbars.Tools["undo"].SharedProps.Enabled);
			Assert.False(toolbars.Tools["redo"].SharedProps.Enabled);
			doc.DocUndoManager.Undo();
			Assert.Empty(System.Linq.Enumerable.OfType<BaseWall>(foil.BaseObjectList));
		}

		// Walls in a row closed by a click beside the start, across the first wall's axis, nearer a
		// corner of the first wall's square start than to the start: the last wall ends on the start
		// (the wall's axis end), and the ring is joined at all four corners (it ended on the corner,
		// and the first corner stayed open).
		[Fact]
		public void RingOfWallsInARowClosedByAClickBesideItsStartIsJoinedAtItsFirstCorner()
		{
			Tests.CyAEC.ProgramStart.Run();
			// Zoomed in to about 18 pixels a metre (a pixel 0.05 m).
			while (At(101, 100).GetDistanceTo(At(100, 100)) > 0.06)
				((ViewMap2D)view.ViewMap).ZoomIn();
			doc.ToolStack.Push(new Brivelin.PlugIns.ConstructionalParts.Wall.WallTool(doc, foil, "Wall", null, Tool.ExclusiveMode.RunUnlimited,
				Brivelin.PlugIns.ConstructionalParts.Wall.WallTool.CursorType.TwoPointsSequenced, WallType.Outer, false, false), true);
			Press(100, 100);
			Press(250, 100);
			Press(250, 200);
			Press(100, 200);
			BaseWall first = System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<BaseWall>(foil.BaseObjectList));
			Vector2 start = new Vector2(first.CenterLine.p1), corner = new Vector2(first.TopViewEdges[3]);
			System.Drawing.Point click = ((ViewMap2D)view.ViewMap).WCtoDC(new Vector3(start.x, start.y + 0.8 * (corner.y - start.y), 0));
			Vector2 raw = new Vector2(At(click.X, click.Y));
			Assert.True(raw.GetDistanceTo(corner) < raw.GetDistanceTo(start));
			Press(click.X, click.Y);
			doc.ToolStack.AbortAllTools();

			System.Collections.Generic.List<BaseWall> walls = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<BaseWall>(foil.BaseObjectList));
			Assert.Equal(4, walls.Count);
			Assert.True(walls[3].CenterLine.p2.NearEqual(first.CenterLine.p1));
			foreach (BaseWall wall in walls)
				Assert.Equal(2, wall.intersectedWalls.Count);
		}

		// A support placed by a click at a wall's corner in the plan stands on that corner: the
		// wall's outline offers its corners to the snap (the click took the wall's axis end).
		[Fact]
		public void SupportPlacedByAClickAtAWallsCornerStandsOnTheCorner()
		{
			Tests.CyAEC.ProgramStart.Run();
			BaseWall wall = Wall(At(100, 100), At(250, 100));
			Vector2 corner = new Vector2(wall.TopViewEdges[0]);
			System.Drawing.Point click = ((ViewMap2D)view.ViewMap).WCtoDC(new Vector3(corner.x, corner.y, 0));
			Tool tool = new Brivelin.PlugIns.ConstructionalParts.Support.SupportRectToolOnePoint(doc, foil, "Support", null, Tool.ExclusiveMode.RunUnlimited);
			doc.ToolStack.Push(tool, true);
			Press(click.X, click.Y);

			BaseSupport support = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<BaseSupport>(foil.BaseObjectList));
			Assert.True(new Vector2(support.Transformation.Matrix.Origin - tool.ToggleOffset).NearEqual(corner));
		}
	}
}
