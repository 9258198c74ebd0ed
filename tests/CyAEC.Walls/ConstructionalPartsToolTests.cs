/*
 * Drives the constructional-part tools the way the view does, handing each click over as the
 * tool's transfer point, then checks what ended up in the clicked wall's openings or in the foil's
 * object list. xUnit builds a new instance for each test, so the constructor gives every test its
 * own document, story and foil, and Wall inserts outer walls there for the tools to hit. The
 * dialog tests open the real modal properties dialog. An Application.Idle handler finds the open
 * CyPageDialog, works its controls and clicks OK, so ShowDialog returns. The plug-in's page
 * handler is bound over an uninitialized ConstructionalParts instance and unhooked in finally, so
 * later tests start without it.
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
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.PlugIns.ConstructionalParts.Chimney;
using Brivelin.PlugIns.ConstructionalParts.OpeningConstruction;
using Brivelin.PlugIns.ConstructionalParts.Openings;
using Brivelin.PlugIns.ConstructionalParts.Support;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.CyAEC.Walls
{
	/// <summary>
	/// The constructional parts' tools as the program runs them: each click is handed to the tool
	/// as its transfer point.
	/// </summary>
	public class ConstructionalPartsToolTests
	{
		/// <summary>
		/// The document, story and foil every test places into; none of them outlives its test
		/// instance.
		/// </summary>
		private readonly Document doc;
		private readonly BStory story;
		private readonly BFoil foil;

		public ConstructionalPartsToolTests()
		{
			// Both managers are initialized before the document exists, and the document is then
			// created through its non-public constructor by reflection.
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			// The new environment's first building and first story give the story, and that
			// story's current foil is where walls and tool results are inserted.
			BEnvironment env = AECManager.CreateEnvironment(doc);
			story = env.Buildings[0].Stories[0];
			foil = story.CurrentFoil;
		}

		/// <summary>
		/// Inserts a straight outer wall from (x1, y1) to (x2, y2) at z 0, without undo, carrying
		/// one wall and one layout property set; a wall stands on the same foil the tools work on.
		/// </summary>
		private BaseWall Wall(double x1, double y1, double x2, double y2)
		{
			BasePropertiesCollList props = new BasePropertiesCollList();
			BaseWallProperties wallProps = new BaseWallProperties(typeof(BaseWall), (int)WallType.Outer, true);
			wallProps.AutoHeight = false;
			props.Add(wallProps);
			props.Add(new BaseLayoutProperties(typeof(BaseWall), (int)WallType.Outer, true));
			BaseWall wall = new BaseWall(doc, story, new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), 0.0, 0.0, props);
			doc.Insert(wall, foil, Document.UndoMode.None, false);
			return wall;
		}

		/// <summary>
		/// The current point is set before the transfer point, as the view sets them. The result is
		/// returned so multi-click tools can be checked to go on after each click.
		/// </summary>
		private static Tool.Result Click(Tool tool, double x, double y)
		{
			// The view puts the current point on the click, then hands it over.
			Vector3 point = new Vector3(x, y, 0);
			tool.SetCurrentPoint(point, false);
			tool.CurrentTransferPoint = point;
			return tool.TransferPoint();
		}

		[Fact]
		public void WindowToolInsertsAWindowIntoTheWallUnderTheClick()
		{
			BaseWall wall = Wall(0, 0, 4, 0);
			WindowTool tool = new WindowTool(doc, foil);
			tool.Initialize(null);

			// The click lies 0.1 off the axis at y 0; it is expected to hit the wall, and the
			// window's position along the wall is expected to equal the click's x, 2.0.
			Click(tool, 2.0, 0.1);

			BaseWindow window = Assert.IsType<BaseWindow>(Assert.Single(wall.Openings));
			Assert.Same(wall, window.InsertionWall);
			Assert.Equal(2.0, window.PositionOnWall, 6);
			Assert.Contains(window, foil.BaseObjectList);
		}

		[Fact]
		public void DoorToolInsertsADoorIntoTheWallUnderTheClick()
		{
			BaseWall wall = Wall(0, 0, 4, 0);
			DoorTool tool = new DoorTool(doc, foil);
			tool.Initialize(null);

			Click(tool, 2.0, 0.1);

			BaseDoor door = Assert.IsType<BaseDoor>(Assert.Single(wall.Openings));
			Assert.Equal(2.0, door.PositionOnWall, 6);
			Assert.Contains(door, foil.BaseObjectList);
		}

		[Fact]
		public void AClickBesideTheWallOrWhereTheOpeningDoesNotFitInsertsNothing()
		{
			BaseWall wall = Wall(0, 0, 4, 0);
			DoorTool tool = new DoorTool(doc, foil);
			tool.Initialize(null);

			// Beside the wall: no wall takes the door.
			Click(tool, 2.0, 1.0);
			// After a click the tool exposes the wall it chose and whether the position is valid,
			// so both failures can be told apart.
			Assert.Null(tool.InsertionWall);

			// On the wall, but the door (0.885 wide) would reach past the wall's start.
			Click(tool, 0.2, 0.0);
			Assert.Same(wall, tool.InsertionWall);
			Assert.False(tool.ValidPosition);

			// Neither the miss nor the invalid position may leave an opening behind.
			Assert.Empty(wall.Openings);
		}

		[Fact]
		public void HoleAndCutOutToolsCutIntoTheWallTheyAreClickedOn()
		{
			BaseWall wall = Wall(0, 0, 6, 0);
			double full = wall.Volume;
			HoleWallTool holes = new HoleWallTool(doc, foil, "Hole", null, Tool.ExclusiveMode.Exclusive);
			CutOutTool cutOuts = new CutOutTool(doc, foil, "Cut-out", null, Tool.ExclusiveMode.Exclusive);

			// The hole at 1.5 and the cut-out at 4.5 lie 3 m apart on the 6 m wall, and the
			// openings are expected in click order.
			Click(holes, 1.5, 0.0);
			Click(cutOuts, 4.5, 0.0);

			Assert.Equal(2, wall.Openings.Count);
			Assert.IsType<BaseHole>(wall.Openings[0]);
			Assert.IsType<BaseCutOut>(wall.Openings[1]);
			// Each cut removes wall material, so the volume must drop below the uncut value read
			// before.
			Assert.True(wall.Volume < full);
		}

		[Fact]
		public void SupportAndChimneyToolsPlaceTheirElementAtTheClick()
		{
			SupportRectToolOnePoint supports = new SupportRectToolOnePoint(doc, foil, "Support", null, Tool.ExclusiveMode.Exclusive);
			ChimneyTool chimneys = new ChimneyTool(doc, foil, "Chimney", null, Tool.ExclusiveMode.Exclusive);

			// The space key's first offset puts the element's corner or middle on the click.
			Vector3 supportOffset = supports.ToggleOffset;
			// The offsets are read before the clicks, and each origin is expected at click x plus
			// its tool's offset x; for the support that is 1.0 + offset.
			Vector3 chimneyOffset = chimneys.ToggleOffset;
			Click(supports, 1.0, 1.0);
			Click(chimneys, 3.0, 1.0);

			// The foil is scanned once, and the first support and first chimney found are kept.
			BaseSupport support = null;
			BaseChimney chimney = null;
			foreach (IBaseObject obj in foil.BaseObjectList)
			{
				support = support ?? obj as BaseSupport;
				chimney = chimney ?? obj as BaseChimney;
			}
			Assert.NotNull(support);
			Assert.NotNull(chimney);
			Assert.Equal(1.0 + supportOffset.x, support.Transformation.Matrix.Origin.x, 6);
			Assert.Equal(3.0 + chimneyOffset.x, chimney.Transformation.Matrix.Origin.x, 6);
		}

		[Fact]
		public void ConstructionWindowToolBuildsTheWindowFromItsFileInTheWallClicked()
		{
			Tests.CyAEC.ProgramStart.Run();
			// The opening construction plug-in adds its loader to the construction file type.
			IORegister constructions = IOManager.IORegistry[AECManager.CustomOpeningConstructionFileTypeID];
			// The loader is added only when none answers to the .afm extension, so repeated runs
			// in one process don't register it twice.
			if (constructions.FindLoaderByExtension("x.afm") == null)
				constructions.Loaders.Add(new Brivelin.PlugIns.OpeningConstruction.AfmFileLoader());
			// As the plug-in class registers them for the window constructions (the plan
			// representation's sill text needs a view, which this test has not).
			Brivelin.CyCore.Application.RegisterBasePropertiesObject(new WindowConstructionProperties());
			// Both property objects are registered before the tool builds the window, which then
			// takes its properties from them.
			Brivelin.CyCore.Application.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseWindowConstruction), (int)ConstructionType.Normal));

			Construction c = new Construction(false);
			// Two 0.6 fields across and one 1.4 field up give a raster 1.2 wide and 1.4 high; the
			// first profile's 0.09 depth is what the window's depth is expected to be.
			c.Raster.FieldsX.AddRange(new double[] { 0.6, 0.6 });
			c.Raster.FieldsY.AddRange(new double[] { 1.4 });
			c.Width = c.Raster.Width;
			c.Height = c.Raster.Height;
			c.Profiles[0].Depth = 0.09;
			// A fresh name in the temp folder per run; the finally block deletes it whatever the
			// asserts do.
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "window" + Guid.NewGuid().ToString("N") + ".afm");
			try
			{
				// The construction is written by the register's first writer, and the tool is then
				// initialized with that file's path.
				Assert.True(((IConstructionWriter)constructions.Writers[0]).Write(c, file));
				BaseWall wall = Wall(0, 0, 4, 0);
				WindowConstructionTool tool = new WindowConstructionTool(doc, foil);
				tool.Initialize(file);

				Click(tool, 2.0, 0.1);

				BaseWindowConstruction window = Assert.IsType<BaseWindowConstruction>(Assert.Single(wall.Openings));
				Assert.Equal(1.2, window.Width, 6);
				Assert.Equal(1.4, window.Height, 6);
				Assert.Equal(0.09, window.Depth, 6);
				Assert.Equal(file, window.ConstructionProps.ConstructionFile);
			}
			finally
			{
				System.IO.File.Delete(file);
			}
		}

		[Fact]
		public void AHolePlacedByItsToolHasThePropertiesRegisteredForWallHolesAndItsPagesOpen()
		{
			Tests.CyAEC.ProgramStart.Run();
			// As the plug-in registers them for holes in walls.
			Brivelin.CyCore.Application.RegisterBasePropertiesObject(new BaseHoleProperties(HoleType.HoleWall));
			Brivelin.CyCore.Application.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseHole), (int)HoleType.HoleWall));
			BaseWall wall = Wall(0, 0, 6, 0);
			Click(new HoleWallTool(doc, foil, "Hole", null, Tool.ExclusiveMode.Exclusive), 1.5, 0.0);
			BaseOpening hole = wall.Openings[0];
			// GetUninitializedObject yields the plug-in object without running its constructor,
			// and the handler is bound to its EventhandlerAddingTab method by name.
			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler),
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Brivelin.PlugIns.ConstructionalParts.ConstructionalParts)), "EventhandlerAddingTab");
			BaseProperties.AddingDialogPages += pages;
			EventHandler idle = null;
			idle = delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (form is CyPageDialog)
					{
						// The handler removes itself before clicking OK, so it acts on only one
						// dialog; the finally block removes it too if no dialog ever appeared.
						System.Windows.Forms.Application.Idle -= idle;
						((CyPageDialog)form).AcceptButton.PerformClick();
						return;
					}
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				// ShowDialog runs a modal message loop, which raises Idle; without the handler the
				// call would not return.
				Assert.Equal(System.Windows.Forms.DialogResult.OK, hole.ShowDialog(null));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				BaseProperties.AddingDialogPages -= pages;
			}
		}

		[Fact]
		public void TheHolePagesContourOptionsAreNamedShownAndThePickedOneIsTheHolesContour()
		{
			Tests.CyAEC.ProgramStart.Run();
			Brivelin.CyCore.Application.RegisterBasePropertiesObject(new BaseHoleProperties(HoleType.HoleWall));
			Brivelin.CyCore.Application.RegisterBasePropertiesObject(new BaseOpeningProperties(typeof(BaseHole), (int)HoleType.HoleWall));
			BaseWall wall = Wall(0, 0, 6, 0);
			Click(new HoleWallTool(doc, foil, "Hole", null, Tool.ExclusiveMode.Exclusive), 1.5, 0.0);
			BaseHole hole = (BaseHole)wall.Openings[0];
			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler),
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Brivelin.PlugIns.ConstructionalParts.ConstructionalParts)), "EventhandlerAddingTab");
			BaseProperties.AddingDialogPages += pages;
			System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
			EventHandler idle = null;
			idle = delegate
			{
				CyPageDialog dialog = null;
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
					dialog = form as CyPageDialog ?? dialog;
				if (dialog == null)
					return;
				System.Windows.Forms.Application.Idle -= idle;
				// The contour option set is searched for through all nested controls of the
				// dialog.
				System.Windows.Forms.Control options = dialog.Controls.Find("optContourType", true)[0];
				// An option counts as shown when it lies inside the option set.
				foreach (System.Windows.Forms.RadioButton option in options.Controls)
					if (option.Bottom <= options.ClientSize.Height)
						shown.Add(option.Text);
				((System.Windows.Forms.RadioButton)options.Controls[1]).PerformClick();
				dialog.AcceptButton.PerformClick();
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				Assert.Equal(System.Windows.Forms.DialogResult.OK, hole.ShowDialog(null));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				BaseProperties.AddingDialogPages -= pages;
			}
			// All three options must fit inside the set; clicking the second one must make the
			// hole's contour Round.
			Assert.Equal(new[] { "Rectangular", "Round", "Polygonal" }, shown);
			Assert.Equal(BaseHoleProperties.ContourType.Round, hole.HoleProps.ContourShape);
		}

		[Fact]
		public void TheWallsPropertiesDialogAsksThePlugInsForThePagesOfItsWallAndLayout()
		{
			// Properties... on a wall: the plug-ins add the pages of each of its properties.
			BaseWall wall = Wall(0, 0, 4, 0);
			System.Collections.Generic.List<object> asked = new System.Collections.Generic.List<object>();
			// The handler only records each sender, so the test sees which property objects the
			// plug-ins are asked for.
			AddDialogPagesEventHandler handler = (s, e) => asked.Add(s);
			BaseProperties.AddingDialogPages += handler;
			try
			{
				using (CyListDialog dialog = new CyListDialog())
				{
					// The list dialog is disposed by the using block; only the request for pages
					// matters here, not showing them.
					wall.PreparePageDialog(new CyDialogPageArgs(dialog, null, true));
				}
			}
			finally
			{
				BaseProperties.AddingDialogPages -= handler;
			}
			Assert.Contains(asked, s => s is BaseWallProperties);
			Assert.Contains(asked, s => s is BaseLayoutProperties);
		}

		[Fact]
		public void AWidthTypedOnTheWallPageIsKeptOnOkAndAnEmptyOneLeavesTheWidth()
		{
			Tests.CyAEC.ProgramStart.Run();
			// The plain numbers as the program reads them beside itself (Units.Cfg; the runner's folder has none).
			Unit common = new Unit(UnitType.Common);
			// Units.Cfg is read from Brivelin.CyApp, two folders above the runner's base folder,
			// and set as the common unit, which the shown width texts depend on.
			common.ReadDescriptions(new Brivelin.PrilaZo.Configuration.CyConfig(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Brivelin.CyApp", "Units.Cfg")));
			GlobalConfig.Units[(int)UnitType.Common] = common;
			BaseWall wall = Wall(0, 0, 4, 0);
			// The plug-in's handler that adds the wall and layout pages, as its Initialize hooks it.
			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler),
				System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Brivelin.PlugIns.ConstructionalParts.ConstructionalParts)), "EventhandlerAddingTab");
			BaseProperties.AddingDialogPages += pages;
			try
			{
				// The page first shows the wall's 0.365 width; typing 0.24 must change both the
				// wall thickness and the layout thickness.
				Assert.Equal("0.365", EditWidth(wall, "0.24"));
				Assert.Equal(0.24, wall.Thickness, 6);
				Assert.Equal(0.24, wall.LayoutProps.Thickness, 6);
				// Emptying the field must keep 0.24, which the page now shows as 0.240.
				Assert.Equal("0.240", EditWidth(wall, ""));
				Assert.Equal(0.24, wall.Thickness, 6);
			}
			finally
			{
				BaseProperties.AddingDialogPages -= pages;
			}
		}

		// Properties... of the wall: the width shown on its page is returned, the text typed in its
		// place and OK clicked.
		private static string EditWidth(BaseWall wall, string text)
		{
			string shown = null;
			EventHandler idle = null;
			idle = delegate
			{
				CyPageDialog dialog = null;
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
					dialog = form as CyPageDialog ?? dialog;
				if (dialog == null)
					return;
				// Unsubscribing first keeps the handler from reacting to the next idle pass after
				// OK.
				System.Windows.Forms.Application.Idle -= idle;
				System.Windows.Forms.Control width = dialog.PageContainer.PageNodes[0].DialogPage.Controls.Find("edtWidth", true)[0].Controls.Find("edtNum", false)[0];
				shown = width.Text;
				width.Text = text;
				dialog.AcceptButton.PerformClick();
			};
			System.Windows.Forms.Application.Idle += idle;
			Assert.Equal(System.Windows.Forms.DialogResult.OK, wall.ShowDialog(null));
			return shown;
		}

		[Fact]
		public void RoomDividingWallsChainFromPointToPointAndAPointClickedTwiceMakesNone()
		{
			Tests.CyAEC.ProgramStart.Run();
			// As "Walls in a row" of the room-dividing wall starts it.
			Brivelin.PlugIns.ConstructionalParts.Wall.DivideRoomWallTool tool = new Brivelin.PlugIns.ConstructionalParts.Wall.DivideRoomWallTool(doc, foil, "wall", null,
				Tool.ExclusiveMode.RunUnlimited, Brivelin.PlugIns.ConstructionalParts.Wall.WallTool.CursorType.TwoPointsSequenced);
			// Each click must return GoOn, since the tool runs unlimited. Clicks at (0,0), (4,0),
			// (4,3) chain two walls, and the repeated (4,3) adds none.
			Assert.Equal(Tool.Result.GoOn, Click(tool, 0, 0));
			Assert.Equal(Tool.Result.GoOn, Click(tool, 4, 0));
			Assert.Equal(Tool.Result.GoOn, Click(tool, 4, 3));
			Assert.Equal(Tool.Result.GoOn, Click(tool, 4, 3));
			System.Collections.Generic.List<DivideRoomWall> walls = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<DivideRoomWall>(foil.BaseObjectList));
			Assert.Equal(2, walls.Count);
			// The second wall starts where the first ended, x 4, and ends at y 3.
			Assert.Equal(4.0, walls[1].CenterLine.p1.x, 6);
			Assert.Equal(3.0, walls[1].CenterLine.p2.y, 6);
		}

		[Fact]
		public void CeilingByRectangleIsMadeOfItsTwoCorners()
		{
			Tests.CyAEC.ProgramStart.Run();
			Tool ceilings = new Brivelin.PlugIns.ConstructionalParts.Ceiling.CeilingToolRectangle(doc, foil, "Ceiling", null, Tool.ExclusiveMode.RunUnlimited);
			Click(ceilings, 0, 0);
			// The two corners (0,0) and (5,4) span a 5 by 4 rectangle, so the area is 20.
			Click(ceilings, 5, 4);

			BaseCeiling ceiling = Assert.Single(System.Linq.Enumerable.OfType<BaseCeiling>(foil.BaseObjectList));
			Assert.Equal(20.0, ceiling.GetArea(), 6);
		}

		[Fact]
		public void AWallReshapedToALongerAxisReachesTheWallItMeetsThere()
		{
			// As Extend a wall hands the wall's old and new axis to the document.
			BaseWall wall = Wall(0, 0, 4, 0);
			// A crossing wall stands across x 6 from y -2 to 2, where the extended wall's new end
			// lands.
			Wall(6, -2, 6, 2);
			double volume = wall.Volume;
			// The old axis is copied before the reshape, and the new axis runs from the origin to
			// x 6, so the wall grows from 4 to 6 m and must meet the crossing wall.
			doc.ReshapeObject(wall, new BaseObjectEventDataReshaped(new Brivelin.CyMath.Geo3D.Line3(wall.CenterLine), new Brivelin.CyMath.Geo3D.Line3(new Vector3(0, 0, 0), new Vector3(6, 0, 0))), true);

			Assert.Equal(6.0, wall.Length, 6);
			Assert.True(wall.Volume > volume);
			Assert.NotEmpty(wall.intersectedWalls);
		}
	}
}
