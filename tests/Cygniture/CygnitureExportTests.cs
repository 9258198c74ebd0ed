/*
 * Builds plan files with the plan library's ProjectData and SceneWall writers and imports them
 * into new documents through the import plug-in's loader. It then exports chosen stories through
 * the export plug-in's ExportData settings and PlanFileWriter, and reads the output back to
 * compare walls, windows, materials and file names. The plug-in types and members are reached by
 * reflection by name, so renaming them breaks these tests only at run time. Each test instance
 * swaps the application's main window field in its constructor and puts it back in Dispose, and
 * its files all go into one temporary folder that Dispose deletes. The dialog tests drive modal
 * forms from a WinForms timer whose ticks fire while ShowDialog waits.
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
	/// "mnuFileExport" writes the chosen stories of the active document as plan files through the
	/// plug-in's writer; the import (Brivelin.PlugIns.CygnitureImport) reads them back.
	/// </summary>
	public class CygnitureExportTests : IDisposable
	{
		/// <summary>
		/// The application keeps its main window in this private static field, which the tests read
		/// and write by reflection.
		/// </summary>
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		/// <summary>
		/// The export plug-in's assembly, found through one of its types; ExportData and
		/// PlanFileWriter are looked up in it by full name.
		/// </summary>
		static readonly Assembly export = typeof(Brivelin.PlugIns.CygnitureExport.CygnitureImport).Assembly;
		/// <summary>
		/// Shared by every instance of this class, so only the first test to run starts the
		/// application and shows the main window.
		/// </summary>
		static Brivelin.CyApp.MDIParent window;
		readonly object previousMainWindow;
		/// <summary>
		/// A fresh folder under the temp path for each test instance; the seed plan, the exports
		/// and any subfolders land here.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "plans-" + Guid.NewGuid().ToString("N"));

		public CygnitureExportTests()
		{
			// Keeps whatever main window was set before so Dispose can restore it, then installs
			// this class's window, which is still null before the first start.
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window != null)
				return;
			// The first instance starts the application, the scene manager and the AEC manager, in
			// this order, before showing the main window and installing it.
			Tests.CyAEC.ProgramStart.InitializeApplication();
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			AECManager.Initialize();
			window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			mainWindowField.SetValue(null, window);
		}

		public void Dispose()
		{
			// Every open document is marked unmodified before the earlier main window is put back.
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		private static Document NewDocument()
		{
			// Returns the active document right after creating one, taking it to be the new
			// document.
			Brivelin.CyCore.Application.DocManager.NewDocument();
			return Brivelin.CyCore.Application.ActiveDocument;
		}

		/// <summary>
		/// A closed wall face standing on the floor: the two base points at height 0 and the same
		/// points at 2.5, so a wall built from two such faces is 2.5 high.
		/// </summary>
		private static Poly3 Face(double x1, double y1, double x2, double y2)
		{
			Poly3 face = new Poly3();
			face.Points.Add(new Vector3(x1, y1, 0));
			face.Points.Add(new Vector3(x2, y2, 0));
			face.Points.Add(new Vector3(x2, y2, 2.5));
			face.Points.Add(new Vector3(x1, y1, 2.5));
			face.Closed = true;
			return face;
		}

		/// <summary>
		/// A plan of two walls, 0.24 thick and 2.5 high: (0, 0)-(6, 0) and (6, 0)-(6, 4); with
		/// window, the first has a window 1 wide and 1.2 high, 0.9 above the floor, in its middle.
		/// </summary>
		private string WritePlan(bool window = false)
		{
			// Sections are finished in the same order as in the import tests' plan: PLAN and
			// FITMENTS first, then the wall records, then WALLS and PROJECT.
			ProjectData data = new ProjectData();
			data.AddData("BrivelinImport");
			data.FinishDataSection("PLAN");
			data.FinishDataSection("FITMENTS");
			SceneWindow opening = null;
			if (window)
			{
				opening = new SceneWindow();
				// The catalog's box stands for the window's object file.
				opening.Url = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"));
				// Width 1 and height 1.2, placed at (3, 0, 1.5), the middle of the 6 long first
				// wall; the import is expected to give a parapet of 1.5 - 1.2 / 2 = 0.9.
				opening.Size = new Vector3(1.0, 0, 1.2);
				opening.SetPosition(new Vector3(3, 0, 1.5));
			}
			// Faces at y = 0.12 and -0.12 give a wall 0.24 thick with its centre line on y = 0
			// from x 0 to 6; faces at x = 5.88 and 6.12 put the second centre line on x = 6 from y
			// 0 to 4, at angle pi / 2.
			AddWall(data, Face(0, 0.12, 6, 0.12), Face(0, -0.12, 6, -0.12), 0.0, opening);
			AddWall(data, Face(5.88, 0, 5.88, 4), Face(6.12, 0, 6.12, 4), Math.PI / 2, null);
			data.FinishDataSection("WALLS");
			data.FinishDataSection("PROJECT");
			Directory.CreateDirectory(folder);
			// The seed always has this name, so a second call of WritePlan in the same test would
			// overwrite it.
			string file = Path.Combine(folder, "seed.dpf");
			data.WriteData(file);
			return file;
		}

		/// <summary>
		/// Writes one SceneWall into the open data section, with the given window, if any, as its
		/// only opening.
		/// </summary>
		private static void AddWall(ProjectData data, Poly3 inside, Poly3 outside, double angle, SceneWindow window)
		{
			SceneWall wall = new SceneWall();
			if (window != null)
				wall.Windows.Add(window);
			// Both sides of the wall get two empty material paths and two empty texture paths
			// before the wall is written.
			for (int side = 0; side < 2; side++)
			{
				wall.MaterialPaths[side] = new string[2] { string.Empty, string.Empty };
				wall.TexturePaths[side] = new string[2] { string.Empty, string.Empty };
			}
			// The thickness 0.24 passed here matches the 0.24 distance between the two faces.
			wall.SetPolys(new WallPoly(inside, outside, 0.24, angle));
			wall.WriteData(data);
		}

		private static void Import(string file, Document doc)
		{
			// The loader lives in the import plug-in's assembly and is created with non-public
			// constructors allowed; Load takes the file, the target document and an empty string.
			Type loader = typeof(Brivelin.PlugIns.CygnitureImport.CygnitureImport).Assembly.GetType("CygnitureLoading.CygnitureLoader");
			object instance = Activator.CreateInstance(loader, true);
			loader.GetMethod("Load").Invoke(instance, new object[] { file, doc, string.Empty });
		}

		/// <summary>
		/// The export's settings as the menu command fills them: the stories, folder and file name.
		/// </summary>
		private object Settings(string fileName, params Guid[] stories)
		{
			// Created with non-public constructors allowed; only the target folder, file name and
			// story list are set, so everything else keeps its defaults.
			object settings = Activator.CreateInstance(export.GetType("ExportSettings.ExportData"), true);
			Set(settings, "TargetPath", folder);
			Set(settings, "FileName", fileName);
			((List<Guid>)settings.GetType().GetProperty("StoryGuids").GetValue(settings)).AddRange(stories);
			return settings;
		}

		private static void Set(object target, string name, object value)
		{
			// GetProperty returns null for an unknown name, so a misspelt property makes this
			// throw NullReferenceException.
			target.GetType().GetProperty(name).SetValue(target, value);
		}

		/// <summary>
		/// The writer the plug-in registers for its menu command.
		/// </summary>
		private static void Export(object settings)
		{
			// Write gets the settings and an empty string; where the file goes comes from the
			// settings' folder and file name.
			Type writer = export.GetType("ExportSettings.PlanFileWriter");
			writer.GetMethod("Write").Invoke(Activator.CreateInstance(writer, true), new object[] { settings, string.Empty });
		}

		private static string OutputFile(object settings, string story)
		{
			// CreateOutputFile turns a story name into the full output path, so tests can find a
			// story's file without building the name themselves.
			return (string)settings.GetType().GetMethod("CreateOutputFile").Invoke(settings, new object[] { story });
		}

		/// <summary>
		/// Collects the walls from every foil of the story, skipping list entries that are not
		/// BFoil and all objects on the foils that are not walls.
		/// </summary>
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
		public void AStoryExportedIsImportedWithItsWallsAndWindowsAsWritten()
		{
			Document doc = NewDocument();
			Import(WritePlan(true), doc);
			// The seed's walls are expected on the current story of the current building, which is
			// the one exported here.
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			object settings = Settings("House", story.ObjectGuid);

			Export(settings);

			// With one story chosen, the file name is just FileName plus .dpf, with no story name
			// in it.
			string file = Path.Combine(folder, "House.dpf");
			Assert.Equal(file, OutputFile(settings, story.Props.ObjectName));
			ProjectData plan = new ProjectData();
			plan.LoadData(file);
			// Both seed walls are in the written file, counted before any import.
			Assert.Equal(2, plan.WallData.Count);

			Document other = NewDocument();
			Import(file, other);
			// A second, new document takes the exported file, so the walls checked can only come
			// from the export.
			List<BaseWall> walls = Walls(AECManager.GetEnvironment(other).Buildings[0].Stories[0]);
			Assert.Equal(2, walls.Count);
			// Ordered by the x of the first centre-line point; the asserts below expect the 6 long
			// wall first and the wall starting at x = 6 second.
			walls.Sort((a, b) => a.CenterLine.p1.x.CompareTo(b.CenterLine.p1.x));
			Assert.Equal(6.0, walls[0].Length, 6);
			Assert.Equal(4.0, walls[1].Length, 6);
			foreach (BaseWall wall in walls)
			{
				Assert.Equal(0.24, wall.Thickness, 6);
				Assert.Equal(2.5, wall.Height, 6);
			}
			Assert.Equal(0.0, walls[0].CenterLine.p1.y, 6);
			Assert.Equal(6.0, walls[1].CenterLine.p1.x, 6);
			// Only the first wall carries the window, and it must come back as a BaseWindow with
			// the seed's width, height and parapet.
			BaseWindow window = Assert.IsType<BaseWindow>(Assert.Single(walls[0].Openings));
			Assert.Equal(1.0, window.Width, 6);
			Assert.Equal(1.2, window.Height, 6);
			Assert.Equal(0.9, window.WindowProps.ParapetHeight, 6);
			Assert.Empty(walls[1].Openings);
		}

		// Two stories exported, walls on the ground floor only: the upper story's file holds none
		// of the ground floor's walls and is still read as a plan.
		[Fact]
		public void EachStorysFileHoldsThatStoryAlone()
		{
			Document doc = NewDocument();
			Import(WritePlan(), doc);
			BBuilding building = AECManager.GetEnvironment(doc).CurrentBuilding;
			// The seed's walls are on the current story, which serves as the ground floor here.
			BStory ground = building.CurrentStory;
			// As the project tree's "New story above" adds it.
			BStory upper = building.AddStory(new StoryTransferProperties(ground));
			upper.Props.ObjectName = "Upper floor";
			// With two stories chosen, each gets its own file, and the story's name becomes part
			// of the file name.
			object settings = Settings("House", ground.ObjectGuid, upper.ObjectGuid);

			Export(settings);

			ProjectData plan = new ProjectData();
			// The upper story's file still has its PLAN section but not a single wall record.
			plan.LoadData(OutputFile(settings, "Upper floor"));
			Assert.NotNull(plan.PlanData);
			Assert.Empty(plan.WallData);
			plan.LoadData(OutputFile(settings, ground.Props.ObjectName));
			Assert.Equal(2, plan.WallData.Count);
		}

		[Fact]
		public void TheOutputFileIsNamedByTheFileNameTheStoryWhenSeveralAndTheSubfolderWhenAsked()
		{
			// With one story the path is the folder plus House.dpf, whatever story name is passed.
			object one = Settings("House", Guid.NewGuid());
			Assert.Equal(Path.Combine(folder, "House.dpf"), OutputFile(one, "Ground floor"));
			// The extension is only left off a name that already ends in it, case and all.
			Set(one, "FileName", "House.dpf");
			Assert.Equal(Path.Combine(folder, "House.dpf"), OutputFile(one, "Ground floor"));
			Set(one, "FileName", "House.DPF");
			Assert.Equal(Path.Combine(folder, "House.DPF.dpf"), OutputFile(one, "Ground floor"));

			// With two stories the name is FileName, " - ", the story name and .dpf; SubDirectory
			// alone changes nothing, and only CreateSubDir puts the file below it.
			object two = Settings("House", Guid.NewGuid(), Guid.NewGuid());
			Set(two, "SubDirectory", "Plans");
			Assert.Equal(Path.Combine(folder, "House - Upper floor.dpf"), OutputFile(two, "Upper floor"));
			Set(two, "CreateSubDir", true);
			Assert.Equal(Path.Combine(folder, "Plans", "House - Upper floor.dpf"), OutputFile(two, "Upper floor"));
		}

		[Fact]
		public void AWallIsWrittenWithItsFaceAndCoreMaterialFilesBelowTheCatalogAndOnlyTheChosenStories()
		{
			Document doc = NewDocument();
			Import(WritePlan(), doc);
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			foreach (BaseWall wall in Walls(story))
			{
				// Materials 0 and 2 are set on every wall; the record values Mat00, Mat01 and
				// Mat10 checked below are derived from them.
				wall.Props.Materials[0].VisuMaterialFile = @"*\Walls\Plaster.mat";
				wall.Props.Materials[2].VisuMaterialFile = @"Walls\Brick.mat";
			}

			// A story that is not chosen writes nothing.
			Export(Settings("Other", Guid.NewGuid()));
			Assert.False(File.Exists(Path.Combine(folder, "Other.dpf")));

			Export(Settings("House", story.ObjectGuid));
			ProjectData plan = new ProjectData();
			plan.LoadData(Path.Combine(folder, "House.dpf"));
			// Only the first wall record is checked, since both walls carry the same materials.
			DataRecord wallRecord = DataRecord.Parse(plan.WallData[0]);
			// The catalog's materials folder stands for "*\"; the second side takes the core's material.
			string plaster = Path.Combine("Materials", @"Walls\Plaster.mat");
			Assert.Equal(plaster, wallRecord.GetString("Mat00"));
			// Mat01 is the same relative path as Mat00, rooted at the catalog path.
			Assert.Equal(Path.Combine(Brivelin.PrilaZo.GlobalConfig.CatalogPath, plaster), wallRecord.GetString("Mat01"));
			Assert.Equal(@"Walls\Brick.mat", wallRecord.GetString("Mat10"));
			// A material without a texture names no texture, not the textures folder.
			Assert.Equal(string.Empty, wallRecord.GetString("Tex00"));
		}

		private static System.Windows.Forms.Control Find(System.Windows.Forms.Control parent, string name)
		{
			foreach (System.Windows.Forms.Control child in parent.Controls)
			{
				// Depth first: a child whose name matches wins before its own descendants are
				// searched, and the first match in control order is returned, or null if there is
				// none.
				System.Windows.Forms.Control found = child.Name == name ? child : Find(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Written by ShowTyping's timer while the dialog is open and read by the test after
		/// ShowTyping returns.
		/// </summary>
		private static bool subfolderFreed;

		/// <summary>
		/// The export's dialog as the menu command shows it: "Create a subfolder" ticked (which
		/// frees the subfolder's name), the file name typed, OK pressed and the page's message,
		/// if any, closed.
		/// </summary>
		private static System.Windows.Forms.DialogResult ShowTyping(object settings, string fileName)
		{
			// The first modal tick types and presses OK; any later modal tick closes whatever is
			// on top, which is the message the page may show.
			bool typed = false;
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					// The form opened last is taken to be on top; a tick that finds a non-modal
					// form there, such as the main window, does nothing.
					System.Windows.Forms.Form top = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1];
					if (!top.Modal)
						return;
					if (typed)
					{
						top.Close();
						return;
					}
					typed = true;
					((System.Windows.Forms.CheckBox)Find(top, "chkCreateOwnDirectory")).Checked = true;
					subfolderFreed = Find(top, "edtsubDirectoryName").Enabled;
					Find(top, "edtFileName").Text = fileName;
					// Pressing AcceptButton closes the dialog with whatever result its OK handling
					// sets.
					top.AcceptButton.PerformClick();
				};
				timer.Start();
				// The parameterless ShowDialog runs a modal loop in which the timer's ticks fire;
				// its DialogResult is returned, and the timer is disposed afterwards.
				return (System.Windows.Forms.DialogResult)settings.GetType().GetMethod("ShowDialog", Type.EmptyTypes).Invoke(settings, null);
			}
		}

		/// <summary>
		/// "Create a subfolder" ticked in the export's dialog and written by its Defaults button,
		/// then Cancel: the dialog shows it ticked when the menu command opens it again.
		/// </summary>
		[Fact]
		public void ASubfolderWrittenAsTheDefaultIsTickedWhenTheExportOpensAgain()
		{
			NewDocument();
			// The export plug-in's class, created directly; its private menu handler is called as
			// the menu would call it, with a null sender and null event arguments.
			Brivelin.PlugIns.CygnitureExport.CygnitureImport plugIn = new Brivelin.PlugIns.CygnitureExport.CygnitureImport();
			MethodInfo command = plugIn.GetType().GetMethod("MenuOnFileExportCmd", BindingFlags.NonPublic | BindingFlags.Instance);
			System.Windows.Forms.Form first = null;
			bool ticked = false;
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					System.Windows.Forms.Form top = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1];
					// Ticks with no new modal dialog on top are ignored, including the first
					// dialog while it is still listed after Cancel.
					if (!top.Modal || top == first)
						return;
					System.Windows.Forms.CheckBox subfolder = (System.Windows.Forms.CheckBox)Find(top, "chkCreateOwnDirectory");
					// The first dialog ticks the box, stores it as the default and is cancelled;
					// the second only records whether the box shows as ticked, then is cancelled
					// too.
					if (first == null)
					{
						first = top;
						subfolder.Checked = true;
						((System.Windows.Forms.Button)Find(top, "btnDefault")).PerformClick();
					}
					else
						ticked = subfolder.Checked;
					top.CancelButton.PerformClick();
				};
				timer.Start();
				try
				{
					// Two menu calls in a row, each returning once its dialog is cancelled.
					command.Invoke(plugIn, new object[] { null, null });
					command.Invoke(plugIn, new object[] { null, null });
				}
				finally
				{
					// The other tests' exports start without the subfolder.
					object settings = Activator.CreateInstance(export.GetType("ExportSettings.ExportData"), true);
					// A fresh ExportData, its target folder emptied, writes its untouched defaults
					// into the dialog-defaults category, replacing the ticked box stored above.
					Set(settings, "TargetPath", string.Empty);
					Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs defaults = new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs();
					// The category is the one ExportData names for dialog defaults, looked up in
					// the global configuration.
					defaults.ConfigCategory = Brivelin.PrilaZo.GlobalConfig.Categories[((Brivelin.CyGUI.Base.CyDialogData)settings).GetCategoryName(Brivelin.PrilaZo.Configuration.CyConfigCategoryType.DialogDefaults), true];
					settings.GetType().GetMethod("WriteDefaults").Invoke(settings, new object[] { defaults });
				}
			}
			// Asserted only after the finally block has reset the defaults, so a failing run still
			// leaves them reset.
			Assert.True(ticked);
		}

		[Fact]
		public void TheExportDialogTakesTheFileNameTypedAndAnswersAbortToAnEmptyOne()
		{
			Document doc = NewDocument();
			Import(WritePlan(), doc);
			object settings = Settings("House", AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory.ObjectGuid);

			// OK with a typed name returns OK and leaves the typed text in FileName; ticking the
			// box must also have enabled the subfolder name field.
			Assert.Equal(System.Windows.Forms.DialogResult.OK, ShowTyping(settings, "Typed"));
			Assert.Equal("Typed", settings.GetType().GetProperty("FileName").GetValue(settings));
			Assert.True(subfolderFreed);

			// The menu command exports only on OK.
			Assert.Equal(System.Windows.Forms.DialogResult.Abort, ShowTyping(settings, string.Empty));
		}
	}
}
