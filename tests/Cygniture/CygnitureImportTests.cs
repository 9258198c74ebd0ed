/*
 * Writes a one-wall plan file with the plan library, loads it through the import plug-in's loader
 * found by reflection, and checks which building and story receive the walls. Each test instance
 * swaps the application's main window field for a window shared by the class, starting the
 * application only once, and restores the earlier value in Dispose. The plan files go to the temp
 * folder, and each test deletes its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using CygnitureCore.Geo;
using CygnitureCore.Project;
using CygnitureCore.SceneObjects;
using Xunit;

namespace Tests.Cygniture
{
	/// <summary>
	/// A plan imported as "mnuFileImport" imports it once a file is chosen, into the active
	/// document of the program's main window.
	/// </summary>
	public class CygnitureImportTests : IDisposable
	{
		/// <summary>
		/// Private static field holding the main window, read and set by reflection.
		/// </summary>
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static Brivelin.CyApp.MDIParent window;
		readonly object previousMainWindow;

		public CygnitureImportTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window != null)
				return;
			// Only the first instance starts the application and the AEC manager, then shows and
			// installs the main window; later instances reuse it.
			Tests.CyAEC.ProgramStart.InitializeApplication();
			AECManager.Initialize();
			window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			mainWindowField.SetValue(null, window);
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		private static Document NewDocument()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			return Brivelin.CyCore.Application.ActiveDocument;
		}

		/// <summary>
		/// A plan file with one wall from (0, 0) to (4, 0), 0.24 thick and 2.5 high, written in
		/// the order the plan export writes its sections.
		/// </summary>
		private static string WritePlan()
		{
			// Faces at y = 0.12 and -0.12 put the wall's centre line on y = 0 and make it 0.24
			// thick, from x 0 to 4.
			Poly3 inside = Face(0.12);
			Poly3 outside = Face(-0.12);
			SceneWall wall = new SceneWall();
			for (int side = 0; side < 2; side++)
			{
				wall.MaterialPaths[side] = new string[2] { string.Empty, string.Empty };
				wall.TexturePaths[side] = new string[2] { string.Empty, string.Empty };
			}
			wall.SetPolys(new WallPoly(inside, outside, 0.24, 0.0));
			ProjectData data = new ProjectData();
			data.AddData("BrivelinImport");
			data.FinishDataSection("PLAN");
			data.FinishDataSection("FITMENTS");
			wall.WriteData(data);
			data.FinishDataSection("WALLS");
			data.FinishDataSection("PROJECT");
			// A unique name for each call, so plans written by different tests do not clash.
			string file = Path.Combine(Path.GetTempPath(), "plan-" + Guid.NewGuid().ToString("N") + ".dpf");
			data.WriteData(file);
			return file;
		}

		private static Poly3 Face(double y)
		{
			Poly3 face = new Poly3();
			face.Points.Add(new Vector3(0, y, 0));
			face.Points.Add(new Vector3(4, y, 0));
			face.Points.Add(new Vector3(4, y, 2.5));
			face.Points.Add(new Vector3(0, y, 2.5));
			face.Closed = true;
			return face;
		}

		/// <summary>
		/// The plug-in's loader, as its Initialize registers it.
		/// </summary>
		private static void Load(string file, Document doc)
		{
			Type loader = typeof(Brivelin.PlugIns.CygnitureImport.CygnitureImport).Assembly.GetType("CygnitureLoading.CygnitureLoader");
			object instance = Activator.CreateInstance(loader, true);
			loader.GetMethod("Load").Invoke(instance, new object[] { file, doc, string.Empty });
		}

		private static List<BaseWall> Walls(BStory story)
		{
			List<BaseWall> walls = new List<BaseWall>();
			foreach (BaseObject foilObject in story.Foils.BaseObjectList)
			{
				BFoil foil = foilObject as BFoil;
				if (foil == null)
					continue;
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					if (obj is BaseWall)
						walls.Add((BaseWall)obj);
				}
			}
			return walls;
		}

		[Fact]
		public void APlanImportedPutsItsWallsOnTheFirstStoryOfItsBuilding()
		{
			Document doc = NewDocument();
			string file = WritePlan();
			// The file is deleted even when Load throws.
			try
			{
				Load(file, doc);
			}
			finally
			{
				File.Delete(file);
			}

			// A new document is untouched: its own building takes the walls, as thick and as high
			// as written.
			BEnvironment env = AECManager.GetEnvironment(doc);
			// Exactly one building: the import used the building the new document already has
			// instead of adding one.
			Assert.Single(env.Buildings);
			List<BaseWall> walls = Walls(env.Buildings[0].Stories[0]);
			Assert.Single(walls);
			Assert.Equal(4.0, walls[0].Length, 6);
			Assert.Equal(0.0, walls[0].CenterLine.p1.y, 6);
			Assert.Equal(0.24, walls[0].Thickness, 6);
			Assert.Equal(2.5, walls[0].Height, 6);
		}

		[Fact]
		public void APlanImportedIntoADocumentWithWallsGetsABuildingOfItsOwn()
		{
			Document doc = NewDocument();
			BEnvironment env = AECManager.GetEnvironment(doc);
			string file = WritePlan();
			int before;
			try
			{
				Load(file, doc);
				// Counted after the first load, so index before - 1 is then the last building and
				// index before is the one the second load adds; with one building after the first
				// load, these are indexes 0 and 1.
				before = env.Buildings.Count;
				Load(file, doc);
			}
			finally
			{
				File.Delete(file);
			}

			Assert.Equal(before + 1, env.Buildings.Count);
			Assert.Single(Walls(env.Buildings[before - 1].Stories[0]));
			Assert.Single(Walls(env.Buildings[before].Stories[0]));
		}
	}
}
