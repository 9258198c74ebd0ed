using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.StartWizard;
using Brivelin.PrilaZo.Configuration;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.StartWizard
{
	/// <summary>
	/// The new-project wizard (Brivelin.PlugIns.StartWizard): what its contour tool inserts where the user clicks, from the
	/// wizard's plan, story and roof data.
	/// </summary>
	public class NewProjectTests
	{
		private const BindingFlags Internal = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		[Fact]
		public void ThePlacedPlanGetsItsWallsStoriesAndRoof()
		{
			Tests.CyAEC.ProgramStart.Run();
			using (new Tests.CyApp.MainWindowTests())
				Placed(Brivelin.CyCore.Application.DocManager);
		}

		// The wizard's plan placed with a ground floor and an attic: the project tree lists the
		// attic at once (it showed it only once another view of the document was opened).
		[Fact]
		public void TheProjectTreeListsTheStoriesThePlacedPlanMade()
		{
			Tests.CyAEC.ProgramStart.Run();
			using (new Tests.CyApp.MainWindowTests())
			{
				Placed(Brivelin.CyCore.Application.DocManager);
				object viewer = typeof(Brivelin.CyApp.MDIParent).GetField("documentViewer1", Internal).GetValue(Brivelin.CyCore.Application.MDIParent);
				System.Windows.Forms.TreeView tree = (System.Windows.Forms.TreeView)viewer.GetType().GetField("treeView", Internal).GetValue(viewer);
				BStory attic = AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument).CurrentBuilding.Stories[1];
				Assert.Contains(attic, All(tree.Nodes).Select(node => node.Tag));
			}
		}

		// The wizard's plan with three stories and an attic placed, then Undo and Redo: the stories
		// come back in their order (the attic came between the upper stories).
		[Fact]
		public void TheStoriesOfThePlacedPlanKeepTheirOrderOnUndoAndRedo()
		{
			Tests.CyAEC.ProgramStart.Run();
			using (new Tests.CyApp.MainWindowTests())
			{
				string[] names = { "Ground floor", "1. Upper story", "2. Upper story", "Attic" };
				Placed(Brivelin.CyCore.Application.DocManager, names);
				Document doc = Brivelin.CyCore.Application.ActiveDocument;
				doc.DocUndoManager.Undo();
				doc.DocUndoManager.Redo();
				Assert.Equal(names, AECManager.GetEnvironment(doc).CurrentBuilding.Stories.Cast<BStory>().Select(s => s.Props.ObjectName));
			}
		}

		// The wizard's plan with two stories of 2.8 and a ridge at 7: the upper story (level 2.8) is
		// raised to the ridge, 4.2 high (it was measured from the ground story's level, 7 high).
		[Fact]
		public void TheTopStoryOfThePlacedPlanEndsAtTheRidge()
		{
			Tests.CyAEC.ProgramStart.Run();
			using (new Tests.CyApp.MainWindowTests())
			{
				Brivelin.CyCore.Application.DocManager.NewDocument();
				NewRoofData roof = new NewRoofData();
				typeof(NewRoofData).GetProperty("RidgeHeight", Internal).SetValue(roof, 7.0);
				PlacePlan(roof, "Ground floor", "Attic");
				Assert.Equal(4.2, AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument).CurrentBuilding.Stories[1].Height, 6);
			}
		}

		// The wizard's roof page with "Mono-pitch roof" picked: the pitch shown is the roof's 45
		// degrees (it was the hall construction's 15).
		[Fact]
		public void TheMonoPitchRoofPickedInTheWizardShowsTheRoofPitch()
		{
			Tests.CyAEC.ProgramStart.Run();
			double pitch = 0;
			InTheWizard(wizard =>
			{
				for (int page = 0; page < 4; page++)
					wizard.btnNext.PerformClick();
				((System.Windows.Forms.RadioButton)wizard.Controls.Find("optPitchRoof", true).Single()).Checked = true;
				pitch = ((Brivelin.CyGUI.Controls.NumericEditor)wizard.Controls.Find("numPitch", true).Single()).Value;
			});
			Assert.Equal(Math.PI / 4, pitch, 6);
		}

		private static System.Collections.Generic.IEnumerable<System.Windows.Forms.TreeNode> All(System.Windows.Forms.TreeNodeCollection nodes)
		{
			return nodes.Cast<System.Windows.Forms.TreeNode>().SelectMany(node => new[] { node }.Concat(All(node.Nodes)));
		}

		// The wizard as the landing page's "New project" opens it: the steps on it, then Cancel.
		private static void InTheWizard(Action<CyWizard> steps)
		{
			EventHandler idle = null;
			idle = delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					CyWizard wizard = form as CyWizard;
					if (wizard == null)
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					steps(wizard);
					wizard.CancelButton.PerformClick();
					return;
				}
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				System.Windows.Forms.Application.Idle += idle;
				try
				{
					typeof(Brivelin.PlugIns.StartWizard.StartWizard).GetMethod("OpenINWizard", Internal).Invoke(null, null);
				}
				finally
				{
					System.Windows.Forms.Application.Idle -= idle;
				}
			}
		}

		private static void Placed(IDocumentManager docs, params string[] names)
		{
			if (names.Length == 0)
				names = new[] { "Ground floor", "Attic" };
			// The wizard works on the active document (a new one when none is open).
			docs.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			NewRoofData roof = new NewRoofData();
			typeof(NewRoofData).GetProperty("RoofType", Internal).SetValue(roof, RoofWizardType.Hipped);
			int corners = PlacePlan(roof, names);

			BEnvironment env = AECManager.GetEnvironment(doc);
			BStory story = env.CurrentBuilding.Stories[0];
			Assert.Equal(corners, env.GetObjects(ObjectSearchScope.Children, story, typeof(BaseWall)).Count);
			Assert.Equal(names, env.CurrentBuilding.Stories.Cast<BStory>().Select(s => s.Props.ObjectName));
			Assert.Equal(2.8, env.CurrentBuilding.Stories[1].Level, 6);
			Assert.Single(env.GetObjects(ObjectSearchScope.Children, env.CurrentBuilding, typeof(BaseRoofShape)));
		}

		// The wizard's default plan with stories of 2.8 by these names and this roof, placed at the
		// origin on the active document; returns the corners its outline had before the placing.
		private static int PlacePlan(NewRoofData roof, params string[] names)
		{
			NewPlanData plan = new NewPlanData();
			NewStoryData stories = new NewStoryData();
			IList storyList = (IList)typeof(NewStoryData).GetProperty("StoryData", Internal).GetValue(stories);
			foreach (string name in names)
				storyList.Add(new StoryInfo(name, 2.8));
			Poly2 outline = (Poly2)typeof(NewPlanData).GetMethod("BuildOutline", Internal).Invoke(plan, new object[] { false });
			int corners = outline.PointCount;

			// As ToolPlaceContour.TransferPoint hands the clicked point on.
			typeof(Brivelin.PlugIns.StartWizard.StartWizard).GetMethod("InsertPlan", Internal)
				.Invoke(null, new object[] { new Vector3(0, 0, 0), outline, plan, stories, roof, null });
			return corners;
		}

		// The wizard as the landing page's "New project" opens it; the project's name typed on its
		// first page, then Cancel.
		[Fact]
		public void TheProjectNameTypedInTheWizardIsTaken()
		{
			Tests.CyAEC.ProgramStart.Run();
			Exception typing = null;
			string name = null;
			InTheWizard(wizard =>
			{
				System.Windows.Forms.Control field = wizard.Controls.Find("edtProjectName", true).Single();
				try
				{
					field.Text = "Haus Muller";
				}
				catch (Exception e)
				{
					typing = e;
				}
				System.Windows.Forms.Control page = field;
				while (!(page is CyDialogPage))
					page = page.Parent;
				object data = ((CyDialogPage)page).Data;
				object site = data.GetType().GetProperty("SideData").GetValue(data);
				name = ((ProjectAdressData)site).Name;
			});
			Assert.Null(typing);
			Assert.Equal("Haus Muller", name);
		}

		// The wizard finished with the project's name typed on its first page: the document keeps
		// it, where the quantity survey's report and the wizard opened again read it.
		[Fact]
		public void TheProjectNameOfTheFinishedWizardStaysWithTheDocument()
		{
			Tests.CyAEC.ProgramStart.Run();
			EventHandler idle = null;
			idle = delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					CyWizard wizard = form as CyWizard;
					if (wizard == null)
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					wizard.Controls.Find("edtProjectName", true).Single().Text = "Haus Muller";
					for (int page = 0; page < 10 && !wizard.LastPageActive; page++)
						wizard.btnNext.PerformClick();
					wizard.btnNext.PerformClick();
					return;
				}
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				Brivelin.CyCore.Application.DocManager.NewDocument();
				// The wizard's OK sets the program's grid from its page; the other tests keep theirs.
				var grid = Brivelin.CyCore.Application.Settings.Grid.GridSize;
				bool gridOn = Brivelin.CyCore.Application.Settings.Grid.Enabled;
				System.Windows.Forms.Application.Idle += idle;
				try
				{
					typeof(Brivelin.PlugIns.StartWizard.StartWizard).GetMethod("OpenINWizard", Internal).Invoke(null, null);
				}
				finally
				{
					System.Windows.Forms.Application.Idle -= idle;
					Brivelin.CyCore.Application.Settings.Grid.GridSize = grid;
					Brivelin.CyCore.Application.Settings.Grid.Enabled = gridOn;
				}
				object site = Brivelin.CyCore.Application.ActiveDocument.DataObjects.GetTypedObject(typeof(ProjectSiteAdressData));
				Assert.Equal("Haus Muller", (site as ProjectAdressData)?.Name);
			}
		}

		// The wizard's second page shows the ground plan of its data, and the one picked there
		// (U-shaped, the fourth) is the plan page's, with its fifth wall; then Cancel.
		[Fact]
		public void TheGroundPlanPickedInTheWizardShapesItsPlanPage()
		{
			Tests.CyAEC.ProgramStart.Run();
			int shown = -2;
			string planShape = null;
			bool fifthWall = false;
			InTheWizard(wizard =>
			{
				wizard.btnNext.PerformClick();
				System.Windows.Forms.ComboBox shape = (System.Windows.Forms.ComboBox)wizard.Controls.Find("cboRoomType", true).Single();
				shown = shape.SelectedIndex;
				shape.SelectedIndex = 3;
				wizard.btnNext.PerformClick();
				System.Windows.Forms.Control wall5 = wizard.Controls.Find("numL5", true).Single();
				fifthWall = wall5.Visible;
				System.Windows.Forms.Control page = wall5;
				while (!(page is CyDialogPage))
					page = page.Parent;
				object plan = ((CyDialogPage)page).Data;
				planShape = plan.GetType().GetProperty("RoomType", Internal).GetValue(plan).ToString();
			});
			// Rectangle, the ground plan that the wizard's defaults give
			Assert.Equal(0, shown);
			Assert.Equal("UShaped", planShape);
			Assert.True(fifthWall);
		}

		// The plan page with U-shaped and wall 3 typed as 13 (not convex), then Back, Rectangle and
		// Next: the plan page shows no error (the old one stayed, and Finish was refused).
		[Fact]
		public void TheWallErrorGoesWhenTheGroundPlanTurnsRectangle()
		{
			Tests.CyAEC.ProgramStart.Run();
			string before = null, after = null;
			InTheWizard(wizard =>
			{
				wizard.btnNext.PerformClick();
				System.Windows.Forms.ComboBox shape = (System.Windows.Forms.ComboBox)wizard.Controls.Find("cboRoomType", true).Single();
				shape.SelectedIndex = 3;
				wizard.btnNext.PerformClick();
				wizard.Controls.Find("numL3", true).Single().Controls.Find("edtNum", true).Single().Text = "13";
				System.Windows.Forms.Control error = wizard.Controls.Find("lblErrorInput", true).Single();
				before = error.Text;
				wizard.btnBack.PerformClick();
				shape.SelectedIndex = 0;
				wizard.btnNext.PerformClick();
				after = error.Text;
			});
			Assert.NotEmpty(before);
			Assert.Empty(after);
		}

		// The contour tool that the finished wizard starts: its cursor shows the wall's inner face
		// too (it showed a filled block of the outer outline).
		[Fact]
		public void ThePlanCursorShowsTheWallsInnerFace()
		{
			Tests.CyAEC.ProgramStart.Run();
			SceneManager.StartupInitialize();
			using (new Tests.CyApp.MainWindowTests())
			{
				Brivelin.CyCore.Application.DocManager.NewDocument();
				var tool = new Brivelin.PlugIns.StartWizard.Tools.ToolPlaceContour(Brivelin.CyCore.Application.ActiveDocument, Brivelin.CyCore.Application.ActiveFoil, string.Empty, null,
					Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive, new NewPlanData(), new NewStoryData(), new NewRoofData(), null);
				var lines = ((IEnumerable)typeof(Brivelin.CyCore.Cursors.Cursor).GetProperty("Lines3D", Internal).GetValue(tool.Cursor)).Cast<Brivelin.CyMath.Geo3D.Line3>().ToList();
				double outer = lines.Max(l => Math.Abs(l.p1.x));
				Assert.Contains(lines, l => Math.Abs(l.p1.x) < outer * 0.99);
			}
		}

		// The wizard's stories page with "New story" clicked twice, "1. Upper story" clicked and
		// "Delete story": the stories the wizard builds from are the other two (the row left the
		// grid alone, the list kept all three); then Cancel.
		[Fact]
		public void TheStoryDeletedOnTheStoriesPageLeavesTheWizardsStories()
		{
			Tests.CyAEC.ProgramStart.Run();
			string[] left = null;
			InTheWizard(wizard =>
			{
				for (int page = 0; page < 3; page++)
					wizard.btnNext.PerformClick();
				System.Windows.Forms.Button newStory = (System.Windows.Forms.Button)wizard.Controls.Find("btnNewStory", true).Single();
				newStory.PerformClick();
				newStory.PerformClick();
				System.Windows.Forms.DataGridView grid = (System.Windows.Forms.DataGridView)wizard.Controls.Find("dataGridStories", true).Single();
				grid.CurrentCell = grid.Rows[1].Cells[0];
				((System.Windows.Forms.Button)wizard.Controls.Find("btnDeleteStory", true).Single()).PerformClick();
				object stories = ((CyDialogPage)grid.Parent).Data;
				left = ((IEnumerable)typeof(NewStoryData).GetProperty("StoryData", Internal).GetValue(stories)).Cast<StoryInfo>().Select(s => s.Name).ToArray();
			});
			Assert.Equal(new[] { "Ground floor", "2. Upper story" }, left);
		}

		// The stories page with "New story" clicked twice, "1. Upper story" deleted and "New story"
		// again: a third upper story is added (the count's "2. Upper story" was taken, and the click
		// did nothing); then Cancel.
		[Fact]
		public void ANewStoryIsAddedAfterAStoryWasDeleted()
		{
			Tests.CyAEC.ProgramStart.Run();
			string[] stories = null;
			InTheWizard(wizard =>
			{
				for (int page = 0; page < 3; page++)
					wizard.btnNext.PerformClick();
				System.Windows.Forms.Button newStory = (System.Windows.Forms.Button)wizard.Controls.Find("btnNewStory", true).Single();
				newStory.PerformClick();
				newStory.PerformClick();
				System.Windows.Forms.DataGridView grid = (System.Windows.Forms.DataGridView)wizard.Controls.Find("dataGridStories", true).Single();
				grid.CurrentCell = grid.Rows[1].Cells[0];
				((System.Windows.Forms.Button)wizard.Controls.Find("btnDeleteStory", true).Single()).PerformClick();
				newStory.PerformClick();
				object data = ((CyDialogPage)grid.Parent).Data;
				stories = ((IEnumerable)typeof(NewStoryData).GetProperty("StoryData", Internal).GetValue(data)).Cast<StoryInfo>().Select(s => s.Name).ToArray();
			});
			Assert.Equal(new[] { "Ground floor", "2. Upper story", "3. Upper story" }, stories);
		}

		// The landing page with "Hide dialog" ticked and Cancel: the next start reads the landing page
		// switched off (the page wrote it where the start does not read).
		[Fact]
		public void TheLandingPageHiddenThereIsHiddenAtTheNextStart()
		{
			Tests.CyAEC.ProgramStart.Run();
			const string key = "Brivelin.PlugIns.StartWizard.ShowWizard";
			EventHandler idle = null;
			idle = delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!(form is StartWizardDialog))
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					((System.Windows.Forms.CheckBox)form.Controls.Find("chkHideDialog", true).Single()).Checked = true;
					((System.Windows.Forms.Button)form.Controls.Find("btnCancel", true).Single()).PerformClick();
					return;
				}
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				if (!Brivelin.CyCore.Application.AppMessages.ContainsKey(key))
					Brivelin.CyCore.Application.RegisterAppMessage(key, "Start wizard");
				// The page's start projects and texts, beside the program.
				string program = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..");
				Brivelin.PrilaZo.IO.PathList projects = Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.PrilaZo.IO.CyFileType.Start].DefaultPaths;
				projects.Insert(0, new Brivelin.PrilaZo.IO.PathListItem(System.IO.Path.GetFullPath(System.IO.Path.Combine(program, "Projects"))));
				FieldInfo dataPath = typeof(Brivelin.PrilaZo.GlobalConfig).GetField("appDataPath", BindingFlags.NonPublic | BindingFlags.Static);
				object data = dataPath.GetValue(null);
				dataPath.SetValue(null, System.IO.Path.GetFullPath(System.IO.Path.Combine(program, "bin", "Data")));
				System.Windows.Forms.Application.Idle += idle;
				try
				{
					typeof(Brivelin.PlugIns.StartWizard.StartWizard).GetMethod("ShowLandingPage", Internal).Invoke(null, null);
				}
				finally
				{
					System.Windows.Forms.Application.Idle -= idle;
					projects.RemoveAt(0);
					dataPath.SetValue(null, data);
				}
			}
			Brivelin.CyCore.Settings.AppSettings start = new Brivelin.CyCore.Settings.AppSettings();
			start.ReadDefaults();
			bool shown = start.Message.MessageStates[key];
			// The landing page is shown again at the other tests' starts.
			start.Message.MessageStates[key] = true;
			start.Message.WriteDefaults(new CyDialogDefaultsEventArgs(start.Message, true));
			Assert.False(shown);
		}

		// The wizard finished with "Save settings" and U-shaped picked, then the next start, which reads
		// the user configuration before it loads the plug-ins (a domain of its own that knows the
		// program's libraries, the plug-in loaded from its file afterwards as the plug-in host does):
		// the wizard reads U-shaped back.
		[Fact]
		public void TheGroundPlanSavedByTheWizardIsReadBackAfterTheNextStart()
		{
			Tests.CyAEC.ProgramStart.Run();
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
			System.IO.Directory.CreateDirectory(dir);
			Assembly plugIn = typeof(NewPlanData).Assembly;
			object data = Activator.CreateInstance(plugIn.GetType("App.Planning.NewProjectData"), true);
			data.GetType().GetProperty("RoomType", Internal).SetValue(data, Enum.Parse(plugIn.GetType("Brivelin.PlugIns.StartWizard.RoomType"), "UShaped"));
			((ICyDialogDefaultsProvider)data).WriteDefaults(new CyDialogDefaultsEventArgs(new CyConfig(System.IO.Path.Combine(dir, "UserConfig.Cfg")).Categories["Wizard", true]));
			foreach (Assembly library in new[] { typeof(CyConfig).Assembly, typeof(NewProjectTests).Assembly })
				System.IO.File.Copy(library.Location, System.IO.Path.Combine(dir, System.IO.Path.GetFileName(library.Location)));
			AppDomain start = AppDomain.CreateDomain("next start", null, new AppDomainSetup { ApplicationBase = dir });
			try
			{
				start.SetData("plug-in", plugIn.Location);
				start.DoCallBack(NextStart);
				Assert.Equal("UShaped", start.GetData("ground plan"));
			}
			finally
			{
				AppDomain.Unload(start);
				System.IO.Directory.Delete(dir, true);
			}
		}

		// The start reads the user configuration; the plug-in, loaded then, reads its ground plan as
		// NewProjectData.ReadDefaults does.
		private static void NextStart()
		{
			AppDomain domain = AppDomain.CurrentDomain;
			CyConfigCategory wizard = new CyConfig(System.IO.Path.Combine(domain.BaseDirectory, "UserConfig.Cfg")).Categories["Wizard"];
			Type roomType = Assembly.LoadFrom((string)domain.GetData("plug-in")).GetType("Brivelin.PlugIns.StartWizard.RoomType");
			object read = typeof(CyConfigCategory).GetMethod("GetValue").MakeGenericMethod(roomType).Invoke(wizard, new object[] { "RoomType", Enum.ToObject(roomType, 0) });
			domain.SetData("ground plan", read.ToString());
		}

		// The roof page's preview on screen, drawn by its OpenGL renderer (the stand-in, which draws
		// nothing): it shows its background (it kept what was on screen before, the story page's
		// buttons).
		[Fact]
		public void TheRoofPagesPreviewShowsItsBackground()
		{
			Tests.CyAEC.ProgramStart.Run();
			using (NewRoofPage page = new NewRoofPage())
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				Brivelin.Preview.BrivelinPreview preview = (Brivelin.Preview.BrivelinPreview)typeof(NewRoofPage).GetField("preview", Internal).GetValue(page);
				form.Controls.Add(page);
				form.Show();
				using (System.Drawing.Bitmap shown = new System.Drawing.Bitmap(preview.Width, preview.Height))
				{
					preview.DrawToBitmap(shown, new System.Drawing.Rectangle(0, 0, shown.Width, shown.Height));
					Assert.Equal(preview.BackgroundColor.ToArgb(), shown.GetPixel(shown.Width / 2, shown.Height / 2).ToArgb());
				}
			}
		}

		[Fact]
		public void TheRoofPreviewReachesTheRidge()
		{
			Tests.CyAEC.ProgramStart.Run();
			// The scene nodes, as the program has them once its files are registered.
			SceneManager.StartupInitialize();
			BaseRoof shape = new BaseRoof(null, null, Tests.CyAEC.Roof.RoofTests.Rect(), new Brivelin.CyAEC.Elements.Roof.RoofStyleProperties(typeof(BaseRoof), 0));
			Assert.True(shape.RebuildSurfaces(true));

			// As the roof page previews the roof and reads the roof height (the attic's top) from
			// the preview's bounds: the roof made from its properties alone, rebuilt.
			BaseRoof preview = new BaseRoof(shape.RoofProps, true);
			Assert.True(preview.Rebuild());
			ISceneNode node = preview.GetVisualizationObject();
			Assert.True(node.WorldBounds.BoxMax.z >= shape.Roof.Max.z);
		}
	}
}
