using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Update;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.CyApp
{
	/// <summary>
	/// The main window's own jobs as a user runs them through its menus, toolbars and dialogs:
	/// closing documents and the program, the undo list, the tool lists, the 3D view menus and
	/// view points, and the update check at the start.
	/// </summary>
	public class ShellJobTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public ShellJobTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window != null)
				return;
			window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			mainWindowField.SetValue(null, window);
			// As MDIParent.Main: the scene manager that the 3D views draw with.
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			System.Windows.Forms.Application.DoEvents();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		UltraToolbarsManager Toolbars
		{
			get { return (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window); }
		}

		/// <summary>
		/// A click on the tool's entry of the given strip (a menu's or a toolbar's), as the mouse gives it.
		/// </summary>
		static void Click(ToolStripItemCollection items, string text)
		{
			foreach (ToolStripItem item in items)
				if ((item.Text ?? "").Replace("&", "") == text && item.Available)
				{
					item.PerformClick();
					System.Windows.Forms.Application.DoEvents();
					return;
				}
			throw new ArgumentException(text);
		}

		static ToolStripItemCollection Menu(string text)
		{
			foreach (ToolStripItem item in window.MainMenuStrip.Items)
				if ((item.Text ?? "").Replace("&", "") == text)
					return ((ToolStripMenuItem)item).DropDownItems;
			throw new ArgumentException(text);
		}

		static ToolStrip Strip(string text)
		{
			foreach (Control control in window.Controls)
				if (control is ToolStrip && control.Text == text)
					return (ToolStrip)control;
			throw new ArgumentException(text);
		}

		static Document NewDocument()
		{
			Click(Menu("File"), "New");
			return Brivelin.CyCore.Application.ActiveDocument;
		}

		/// <summary>
		/// Each modal dialog that shows is answered by the given action, until the timer is disposed.
		/// </summary>
		static Timer Answer(Action<Form> action)
		{
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in new ArrayList(System.Windows.Forms.Application.OpenForms))
					if (form.Modal && form.Visible)
						action(form);
			};
			timer.Start();
			return timer;
		}

		static void PressButton(Form form, DialogResult result)
		{
			foreach (Control control in All(form))
				if (control is Button && ((Button)control).DialogResult == result)
				{
					((Button)control).PerformClick();
					return;
				}
			form.DialogResult = result;
		}

		static IEnumerable All(Control parent)
		{
			ArrayList all = new ArrayList();
			foreach (Control child in parent.Controls)
			{
				all.Add(child);
				all.AddRange((ICollection)All(child));
			}
			return all;
		}

		static void Press(IView view, int x, int y)
		{
			view.Document.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, x, y, 0), (IViewMapGeo)view.ViewMap);
			view.Document.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0), (IViewMapGeo)view.ViewMap);
		}

		static TreeNode Node(TreeNodeCollection nodes, object tag)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = node.Tag == tag ? node : Node(node.Nodes, tag);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The project tree's entry of the node holding the object, with a name typed in its dialog and OK.
		/// </summary>
		static void NewFromTheProjectTree(object parent, string key, string name)
		{
			object viewer = typeof(MDIParent).GetField("documentViewer1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			TreeView tree = (TreeView)viewer.GetType().GetField("treeView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
			tree.SelectedNode = Node(tree.Nodes, parent);
			using (Answer(form =>
			{
				foreach (Control control in All(form))
					if (control is TextBox && ((TextBox)control).Text != name && !double.TryParse(((TextBox)control).Text, out double number))
					{
						((TextBox)control).Text = name;
						break;
					}
				PressButton(form, DialogResult.OK);
			}))
				viewer.GetType().GetMethod("OnToolClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewer, new object[] { null, new ToolClickEventArgs(new ButtonTool(key), null) });
		}

		static ToolStripItem Find(ToolStripItemCollection items, string text)
		{
			foreach (ToolStripItem item in items)
				if ((item.Text ?? "").Replace("&", "") == text)
					return item;
			throw new ArgumentException(text);
		}

		static string[] Ticked(ToolStripItemCollection items)
		{
			ArrayList ticked = new ArrayList();
			foreach (ToolStripItem item in items)
				if (((ToolStripMenuItem)item).Checked)
					ticked.Add(item.Text);
			return (string[])ticked.ToArray(typeof(string));
		}

		// File > New with no view open: the new 2D view shows all at the size it keeps (it was
		// zoomed at the size it had before it filled the window area, so the terrain stayed a
		// small square in its corner).
		[Fact]
		public void TheFirstViewShowsAllAtTheSizeItKeeps()
		{
			foreach (Form child in window.MdiChildren)
				Brivelin.CyCore.Application.DocManager.CloseDocument(window, ((IView)child).Document);
			ViewMap2D viewMap = (ViewMap2D)NewDocument().Views[0].ViewMap;
			Vector2 min, max, allMin, allMax;
			viewMap.ViewPortViewManC(out min, out max);
			viewMap.ShowAll();
			viewMap.ViewPortViewManC(out allMin, out allMax);
			Assert.Equal(allMax.x - allMin.x, max.x - min.x, 6);
			Assert.Equal(allMax.y - allMin.y, max.y - min.y, 6);
		}

		[Fact]
		public void CloseFromTheFileMenuClosesTheDocumentWhoseTabWasClicked()
		{
			Document first = NewDocument();
			Document second = NewDocument();

			// Its tab brings the first document back; the window's tool events stay on.
			foreach (Control control in window.Controls)
				if (control is ToolStrip && !(control is MenuStrip))
					foreach (ToolStripItem tab in ((ToolStrip)control).Items)
						if (tab.Text == ((Form)first.Views[0]).Text)
							tab.PerformClick();
			System.Windows.Forms.Application.DoEvents();
			Assert.Same(first, Brivelin.CyCore.Application.ActiveDocument);
			Click(Menu("File"), "Close");

			Assert.DoesNotContain(first, Brivelin.CyCore.Application.DocList.ToArray());
			Assert.Contains(second, Brivelin.CyCore.Application.DocList.ToArray());
		}

		[Fact]
		public void ExitAfterTheSavePromptsDoesNotAskAboutASectionView()
		{
			// A changed document, then one with a section view beside its plan.
			Document changed = NewDocument();
			changed.IsModified = true;
			Document sectioned = NewDocument();
			IView plan = (IView)window.ActiveMdiChild;
			Brivelin.CyCore.Sections.Sections.StartStraightSectionTool(plan);
			foreach (int[] p in new[] { new[] { 100, 100 }, new[] { 250, 110 }, new[] { 250, 160 } })
				Press(plan, p[0], p[1]);
			Form section = (Form)sectioned.Views[sectioned.Views.Count - 1];
			Assert.NotSame(plan, section);

			// Exit asks to save the changed document (No); the section view then closes as part of the
			// program's closing, without the questions of a view closed on its own. The test keeps the
			// window: the section view refuses once it has seen what the closing tells it.
			bool closingTold = false;
			System.ComponentModel.CancelEventHandler keep = delegate(object sender, System.ComponentModel.CancelEventArgs e)
			{
				closingTold = window.IsApplicationClosing;
				e.Cancel = true;
			};
			section.Closing += keep;
			using (Answer(form => PressButton(form, DialogResult.No)))
			{
				try { Click(Menu("File"), "Exit"); }
				finally { section.Closing -= keep; }
			}

			Assert.True(closingTold);
			Assert.True(section.Visible);
		}

		// Sections are lettered by the first letter that no other section on the plan has: with B
		// left after A was deleted, the next two sections drawn are A and C, not a second B.
		[Fact]
		public void SectionsDrawnAfterOneWasDeletedGetLettersNoOtherSectionHas()
		{
			Document doc = NewDocument();
			IView plan = (IView)window.ActiveMdiChild;
			Brivelin.CyCore.Sections.BSection first = DrawSection(plan, 60);
			DrawSection(plan, 120);
			doc.SelectObject(first, true);
			using (Answer(form => PressButton(form, DialogResult.Yes)))
				doc.DeleteSelectedObjects();

			Assert.Equal("A", DrawSection(plan, 180).Props.ObjectName);
			Assert.Equal("C", DrawSection(plan, 240).Props.ObjectName);
		}

		static Brivelin.CyCore.Sections.BSection DrawSection(IView plan, int y)
		{
			Brivelin.CyCore.Sections.Sections.StartStraightSectionTool(plan);
			foreach (int[] p in new[] { new[] { 100, y }, new[] { 250, y }, new[] { 250, y + 30 } })
				Press(plan, p[0], p[1]);
			Brivelin.CyCore.Sections.BSection drawn = null;
			foreach (object o in plan.ViewMap.ViewFoil.BaseObjectList)
				drawn = o as Brivelin.CyCore.Sections.BSection ?? drawn;
			return drawn;
		}

		// File > Exit with two changed documents, Cancel at the first save question: no more
		// questions, and the program and both documents stay as they were.
		[Fact]
		public void ExitCancelledAtTheFirstSaveQuestionAsksNothingMore()
		{
			Document first = NewDocument();
			first.IsModified = true;
			Document second = NewDocument();
			second.IsModified = true;
			ArrayList asked = new ArrayList();
			using (Answer(form =>
			{
				if (!asked.Contains(form))
					asked.Add(form);
				// Mono's message box gives its No button the Cancel result too: its Cancel is clicked.
				foreach (Control control in All(form))
					if (control is Button && control.Text == "Cancel")
						((Button)control).PerformClick();
			}))
				Click(Menu("File"), "Exit");

			Assert.Single(asked);
			Assert.True(window.Visible);
			Assert.True(first.IsModified && second.IsModified);
		}

		[Fact]
		public void AClickOnTheThirdEntryOfTheUndoListUndoesThreeSteps()
		{
			Document doc = NewDocument();
			BFoil foil = ((IView)window.ActiveMdiChild).ActiveFoil;
			BasePoint[] points = new BasePoint[4];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = new BasePoint(doc, false, new Vector3(i, 0, 0), new Point2DProperties(typeof(BasePoint), 0), true);
				doc.Insert(points[i], foil, "Point");
			}
			// Undo's arrow drops the list down.
			ToolStripSplitButton undo = (ToolStripSplitButton)Find(Strip("Standard").Items, "Undo");
			undo.ShowDropDown();
			System.Windows.Forms.Application.DoEvents();
			ListBox list = (ListBox)typeof(MDIParent).GetField("listBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			System.Drawing.Rectangle third = list.GetItemRectangle(2);
			int x = third.Left + 5, y = third.Top + third.Height / 2;

			// The mouse moves down to the third entry and clicks it, as the list receives it.
			MethodInfo raise = typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance);
			raise.Invoke(list, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });
			foreach (string name in new[] { "OnMouseDown", "OnClick", "OnMouseUp" })
			{
				object args = name == "OnClick" ? (object)EventArgs.Empty : new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
				typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { args });
			}

			Assert.Contains(points[0], foil.BaseObjectList);
			for (int i = 1; i < points.Length; i++)
				Assert.DoesNotContain(points[i], foil.BaseObjectList);
		}

		[Fact]
		public void TheUndoListKeepsItsEntryAfterTheHallPurlinsDialogWithItsPreview()
		{
			Document doc = NewDocument();
			BFoil foil = ((IView)window.ActiveMdiChild).ActiveFoil;
			doc.Insert(new BasePoint(doc, false, new Vector3(0, 0, 0), new Point2DProperties(typeof(BasePoint), 0), true), foil, "Point");

			using (Answer(form => PressButton(form, DialogResult.Cancel)))
				Brivelin.PlugIns.RoofConsEx.RoofProfile.HallPurlinsForm.CallHallPurlinDialog(new global::FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties(), -1);

			ListBox list = (ListBox)typeof(MDIParent).GetField("listBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			Assert.Equal(1, list.Items.Count);
		}

		[Fact]
		public void NamesTypedInTheNewStoryAndFoilDialogsAreKept()
		{
			Document doc = NewDocument();
			Brivelin.CyAEC.Model.BBuilding building = Brivelin.CyAEC.AECManager.GetEnvironment(doc).CurrentBuilding;

			NewFromTheProjectTree(building, "NewStoryAbove", "Attic");
			Brivelin.CyAEC.Model.BStory attic = building.Stories[building.Stories.Count - 1];
			Assert.Equal("Attic", attic.Props.ObjectName);
			// The tree, rebuilt under the dialog, keeps the toolbar of the building it was opened from.
			object viewer = typeof(MDIParent).GetField("documentViewer1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			UltraToolbarsManager toolbars = (UltraToolbarsManager)viewer.GetType().GetField("toolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
			Assert.True(toolbars.Toolbars["Building"].Visible);

			NewFromTheProjectTree(attic, "NewFoil", "Furniture");
			Assert.Contains(attic.Foils.BaseObjectList, foil => ((BFoil)foil).NameExtended == "Furniture");
		}

		[Fact]
		public void ToolListsKeepTheirWidthWhenAToolShowsOthers()
		{
			NewDocument();
			ToolStrip what = Strip("What"), how = Strip("How");
			int whatWidth = what.Width, howWidth = how.Width;

			// Measuring shows its ways (Distance, Angle, ...) in the How list.
			Click(what.Items, "Measuring");
			Assert.True(Find(how.Items, "Angle").Available);
			Assert.Equal(whatWidth, what.Width);
			Assert.Equal(howWidth, how.Width);
		}

		[Fact]
		public void DisplayModeAndBackgroundMenusTickOneEntryEach()
		{
			NewDocument();
			Click(Menu("Window"), "New 3D view");
			ToolStripItemCollection modes = ((ToolStripDropDownItem)Find(Strip("3D view").Items, "Display mode")).DropDownItems;
			ToolStripItemCollection backgrounds = ((ToolStripDropDownItem)Find(Strip("3D view").Items, "Background")).DropDownItems;

			Click(modes, "Wire frame");
			Click(backgrounds, "Gradient");

			Assert.Equal(new[] { "Wire frame" }, Ticked(modes));
			Assert.Equal(new[] { "Gradient" }, Ticked(backgrounds));
		}

		[Fact]
		public void FullScreenWalkthroughCoversTheScreen()
		{
			NewDocument();
			System.Drawing.Size shown = System.Drawing.Size.Empty;
			using (Answer(form => { shown = form.Size; form.Close(); }))
				Click(Menu("Window"), "Full screen walkthrough");

			Assert.Equal(Screen.PrimaryScreen.Bounds.Size, shown);
		}

		// Window > Tabbed windows, off and on again, hands a 3D view to its new window framed on
		// the whole model, as Show all frames it.
		[Fact]
		public void A3DViewTakenOutOfTabsAndBackShowsTheWholeModel()
		{
			NewDocument();
			Click(Menu("Window"), "New 3D view");
			ViewMap3D map = (ViewMap3D)((IView)window.ActiveMdiChild).ViewMap;
			Click(Menu("Window"), "Tabbed windows");
			Click(Menu("Window"), "Tabbed windows");
			Vector3 shown = new Vector3(map.Camera.Position);
			map.ShowAll();
			Assert.True(shown.NearEqual(map.Camera.Position), shown + " / " + map.Camera.Position);
		}

		[Fact]
		public void AnAddedViewPointIsListedAndRestoresItsCamera()
		{
			NewDocument();
			Click(Menu("Window"), "New 3D view");
			ViewMap3D map = (ViewMap3D)((IView)window.ActiveMdiChild).ViewMap;
			Vector3 kept = new Vector3(map.Camera.Position);

			using (Answer(form => PressButton(form, DialogResult.OK)))
				Click(Strip("3D view").Items, "Add viewpoint");
			map.Camera.Position = kept + new Vector3(10, 0, 0);

			// The list drops down with the view point; choosing it puts the camera back.
			ToolStripComboBox list = null;
			foreach (ToolStripItem item in Strip("3D view").Items)
				list = (item as ToolStripComboBox) ?? list;
			typeof(ToolStripComboBox).GetMethod("OnDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
			Assert.Equal(1, list.Items.Count);
			list.SelectedIndex = 0;

			Assert.True(kept.NearEqual(map.Camera.Position), map.Camera.Position.ToString());
		}

		[Fact]
		public void TheSunStandsStillOnceTheShadowSimulationIsLeftWithEscape()
		{
			Document doc = NewDocument();
			Click(Menu("Window"), "New 3D view");
			IView view = (IView)window.ActiveMdiChild;
			SunAndMoonData sun = ((BView3D)view.ViewMap.ViewFoil).SunAndMoonProps;
			Click(Strip("3D view").Items, "Shadow simulation...");
			foreach (Control control in All(doc.ToolStack.Peek().OptionsControl))
				if (control.Name == "btnPlay")
					((Button)control).PerformClick();

			doc.ToolStack.OnKeyDown(view, new KeyEventArgs(Keys.Escape), (IViewMapGeo)view.ViewMap);
			DateTime left = sun.Time;
			DateTime until = DateTime.Now.AddMilliseconds(500);
			while (DateTime.Now < until)
				System.Windows.Forms.Application.DoEvents();

			Assert.Equal(left, sun.Time);
		}

		// The shadow simulation's sky: the sun light follows the place's longitude (90 degrees
		// east is six hours of the sun's path away), and the moon light shines only while the
		// moon is above the horizon.
		[Fact]
		public void TheSunAndMoonLightsFollowThePlaceAndTheSky()
		{
			NewDocument();
			Click(Menu("Window"), "New 3D view");
			ViewMap3D map = (ViewMap3D)((IView)window.ActiveMdiChild).ViewMap;
			SunAndMoonData sky = ((BView3D)map.ViewFoil).SunAndMoonProps;
			sky.UseSunAndMoon = true;
			sky.MoonAutoOff = true;
			sky.Time = new DateTime(2026, 6, 21, 12, 0, 0);
			sky.Longitude = 0;
			sky.ApplyToViewMap(map);
			Vector3 greenwich = new Vector3(map.LightSource0.Direction);
			sky.Longitude = Math.PI / 2;
			sky.ApplyToViewMap(map);
			Assert.True(greenwich.GetAngleTo(map.LightSource0.Direction) > Math.PI / 4);

			for (int hour = 0; hour < 24; hour += 6)
			{
				sky.Time = new DateTime(2026, 6, 21, hour, 0, 0);
				sky.ApplyToViewMap(map);
				Assert.Equal(Brivelin.CyMath.Util.GetMoonDirection(sky.Time, sky.Longitude, sky.Latitude).z > 0, map.LightSource2.Enabled);
			}
		}

		[Fact]
		public void SetPointOfViewOpensItsOptionsAndMakesA3DView()
		{
			Document doc = NewDocument();
			IView plan = (IView)window.ActiveMdiChild;
			Click(Strip("3D view").Items, "Set point of view");

			bool shown = false;
			using (Answer(form => { shown = true; PressButton(form, DialogResult.OK); }))
			{
				Press(plan, 100, 120);
				Press(plan, 200, 120);
			}

			Assert.True(shown);
			Assert.Contains(doc.Views, v => v.ViewMap is ViewMap3D);
		}

		[Fact]
		public void TheStartAsksTheUpdateAddressAndGoesOnWhenNothingAnswers()
		{
			// The program's version resources, beside the program.
			FieldInfo dataPath = typeof(GlobalConfig).GetField("appDataPath", BindingFlags.NonPublic | BindingFlags.Static);
			object before = dataPath.GetValue(null);
			dataPath.SetValue(null, Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin", "Data")));
			try
			{
				UpdateManager.Initialize();
			}
			finally
			{
				dataPath.SetValue(null, before);
			}

			Assert.True(UpdateManager.IsAvailable);
			Assert.True(UpdateManager.NewsAvailable);
			UpdateManager.CheckForUpdates(true);
		}
	}
}
