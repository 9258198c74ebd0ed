using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.CyApp
{
	/// <summary>
	/// The main window as MDIParent.Main builds it: created, its own handlers hooked, shown (Load
	/// registers the core tools), then driven through its menus and toolbars.
	/// </summary>
	public class MainWindowTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		/// <summary>
		/// One main window for the run, as the program has one; other tests' main window stand-in
		/// is put aside while these tests run.
		/// </summary>
		public MainWindowTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window != null)
				return;
			window = Tests.CyAEC.ProgramStart.ShowMainWindow();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		object Call(string method, params object[] args)
		{
			return typeof(MDIParent).InvokeMember(method, BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, window, args);
		}

		UltraToolbarsManager Toolbars
		{
			get { return (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window); }
		}

		void Click(ToolBase tool)
		{
			Call("OnMenuToolClick", Toolbars, new ToolClickEventArgs(tool, null));
		}

		[Fact]
		public void StartSetsUpTheMainWindowWithTheCoreTools()
		{
			Assert.Same(window, Brivelin.CyCore.Application.MDIParent);
			foreach (string key in new[] { "MainMenubar", "Standard", "Window", "What", "How", "View3D", "PlugIn", "Modification", "PlugInMenubar" })
				Assert.True(Toolbars.Toolbars.Exists(key), key);
			// The core editing wizards went into the modification categories when the window loaded.
			PopupMenuTool categories = (PopupMenuTool)Toolbars.Tools["ModificationCategories"];
			Assert.NotEmpty(categories.Tools.All);
			// The document loader and writer are registered for the native files.
			Assert.NotEmpty(IOManager.IORegistry[CyFileType.Document].Writers);
		}

		// Grid, Snap, line width and guides are on at the start and their buttons show it (they
		// showed unchecked until the settings dialog had been opened once).
		[Fact]
		public void DrawingAidButtonsShowTheSettingsTheProgramStartedWith()
		{
			UltraToolbar standard = (UltraToolbar)typeof(MDIParent).GetField("m_objStandardToolbar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			var settings = Brivelin.CyCore.Application.Settings;
			Assert.True(settings.Snap.Enabled);
			Assert.Equal(settings.Grid.Enabled, ((StateButtonTool)standard.Tools["Grid"]).Checked);
			Assert.Equal(settings.Snap.Enabled, ((StateButtonTool)standard.Tools["Snap"]).Checked);
			Assert.Equal(settings.Common.ShowLineWidth, ((StateButtonTool)standard.Tools["ShowLineWidth"]).Checked);
			Assert.Equal(settings.Common.ShowGuides, ((StateButtonTool)standard.Tools["ShowGuides"]).Checked);
		}

		[Fact]
		public void FileNewFromTheMenuOpensATopViewWithGridAndOrigin()
		{
			int count = Brivelin.CyCore.Application.DocList.Count;
			PopupMenuTool fileMenu = (PopupMenuTool)Toolbars.Tools["FileMenu"];

			Click(fileMenu.Tools["New"]);

			Assert.Equal(count + 1, Brivelin.CyCore.Application.DocList.Count);
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			Assert.IsType<View2D>(window.ActiveMdiChild);
			Assert.Same(doc, ((IView)window.ActiveMdiChild).Document);
			bool grid = false, origin = false;
			foreach (IBaseObject item in doc.DocumentGroup.BaseObjectList)
			{
				BFoil foil = item as BFoil;
				if (foil == null)
					continue;
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					grid |= obj is BGridRectangular;
					origin |= obj is BOrigin;
				}
			}
			Assert.True(grid && origin);
			// With a document open, the document commands are enabled.
			Assert.True(Toolbars.Tools["SaveAs"].SharedProps.Enabled);
		}

		[Fact]
		public void PlugInMenuEntryReachesItsHandlerAndKeysStayUnique()
		{
			string clicked = null;
			PlugInMenuEntry entry = new PlugInMenuEntry(null, "Export test", MenuCategories.File, SubMenuCategories.FileTopLevel,
				delegate(IView view, string key) { clicked = key; });
			window.AddPlugInMenuEntry(entry);
			PopupMenuTool fileMenu = (PopupMenuTool)Toolbars.Tools["FileMenu"];

			Click(fileMenu.Tools[entry.Key]);

			Assert.Equal(entry.Key, clicked);
			Assert.Throws<BaseArgumentOutOfRangeException>(() => window.AddPlugInMenuEntry(entry));
		}

		[Fact]
		public void NewStoryIsUndoneAndRedoneFromTheEditMenu()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			BBuilding building = AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument).CurrentBuilding;
			PopupMenuTool editMenu = (PopupMenuTool)Toolbars.Tools["EditMenu"];

			// As the project tree's "New story above" adds it.
			BStory story = building.AddStory(new StoryTransferProperties(building.CurrentStory));
			Assert.True(editMenu.Tools["Undo"].SharedProps.Enabled);

			Click(editMenu.Tools["Undo"]);
			Assert.DoesNotContain(story, building.Stories);
			Assert.True(editMenu.Tools["Redo"].SharedProps.Enabled);

			Click(editMenu.Tools["Redo"]);
			Assert.Contains(story, building.Stories);
		}

		static ToolStripMenuItem Open(ToolStripItemCollection items, string text)
		{
			foreach (ToolStripItem item in items)
				if (item.Text.Replace("&", "") == text)
				{
					((ToolStripMenuItem)item).ShowDropDown();
					return (ToolStripMenuItem)item;
				}
			throw new ArgumentException(text);
		}

		[Fact]
		public void PlugInEntryOfANestedMenuReachesItsHandler()
		{
			string clicked = null;
			PlugInMenuEntry entry = new PlugInMenuEntry(null, "List test", MenuCategories.Output, SubMenuCategories.ReportsLists,
				delegate(IView view, string key) { clicked = key; });
			window.AddPlugInMenuEntry(entry);
			System.Windows.Forms.Application.DoEvents();

			// Output, Reports, Lists, the entry: as the user opens the menus.
			ToolStripMenuItem output = Open(window.MainMenuStrip.Items, "Output");
			ToolStripMenuItem lists = Open(Open(output.DropDownItems, "Reports").DropDownItems, "Lists");
			foreach (ToolStripItem item in lists.DropDownItems)
				if (item.Text == "List test")
					item.PerformClick();
			output.HideDropDown();

			Assert.Equal(entry.Key, clicked);
		}

		[Fact]
		public void LineToolMakesALineOfTwoClicksAndWaitsForTheNext()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			doc.ToolStack.Push(new Brivelin.PlugIns.Graphics2D.LineTool(doc, view.ActiveFoil), true);

			foreach (int x in new[] { 100, 200 })
				doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, 120, 0), (IViewMapGeo)view.ViewMap);

			bool line = false;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
				line |= obj is BaseLine;
			Assert.True(line);
			Assert.IsType<Brivelin.PlugIns.Graphics2D.LineTool>(doc.ToolStack.Peek());
		}

		[Fact]
		public void CircleToolMakesACircleOfCentreAndRadiusAndWaitsForTheNext()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			doc.ToolStack.Push(new Brivelin.PlugIns.Graphics2D.CircleTool(doc, view.ActiveFoil, "Circle", null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.None, 2,
				Brivelin.CyCore.Tools.ToolCircle.CircleType.RadMid, false), true);

			// The centre, then a point on the rim.
			foreach (int x in new[] { 100, 140 })
				doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, 120, 0), (IViewMapGeo)view.ViewMap);

			bool circle = false;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
				circle |= obj is BaseCircle;
			Assert.True(circle);
			Assert.IsType<Brivelin.PlugIns.Graphics2D.CircleTool>(doc.ToolStack.Peek());
		}

		[Fact]
		public void PointAndTerrainOfANewDocumentAreDrawnInThePlan()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			doc.ToolStack.Push(new Brivelin.PlugIns.Graphics2D.PointTool(doc, view.ActiveFoil, "Point"), true);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, 100, 120, 0), (IViewMapGeo)view.ViewMap);
			BasePoint point = null;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
				point = (obj as BasePoint) ?? point;
			Assert.NotNull(point);

			// The view paints as on the screen: the render thread draws into the back buffer.
			System.Drawing.Rectangle client = map.ViewForm.ClientRectangle;
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(client.Width, client.Height))
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				map.OnPaint(view, new PaintEventArgs(graphics, client));
				System.Drawing.Point at = map.WCtoDC(point.Point);
				Assert.True(Drawn(bitmap, at.X - 3, at.Y - 3, 7, 7), "point");
				// The terrain's outline, on its left side.
				System.Drawing.Point side = map.WCtoDC(new Vector3(-25, 0, 0));
				Assert.True(Drawn(bitmap, side.X - 2, side.Y - 2, 5, 5), "terrain");
			}
		}

		static bool Drawn(System.Drawing.Bitmap bitmap, int x, int y, int width, int height)
		{
			for (int i = Math.Max(x, 0); i < Math.Min(x + width, bitmap.Width); i++)
				for (int j = Math.Max(y, 0); j < Math.Min(y + height, bitmap.Height); j++)
					if (bitmap.GetPixel(i, j).GetBrightness() < 0.9f)
						return true;
			return false;
		}

		[Fact]
		public void EmergencySaveWritesModifiedDocumentsAsProjectFiles()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			doc.IsModified = true;
			IOManager.IORegistry[CyFileType.Document].DefaultPaths.LastUsedPath = Path.GetTempPath();

			var saved = Brivelin.CyCore.Application.DocManager.EmergencySaveAllDocuments();

			string file = saved.Find(f => f != null && f.Contains(doc.DocumentGuid.ToString()));
			Assert.NotNull(file);
			Assert.EndsWith(".cyp", file);
			Assert.True(File.Exists(file));
			File.Delete(file);
		}

		// With no folder used yet in this session, the user's documents folder takes the file.
		[Fact]
		public void EmergencySaveOfANewDocumentBeforeAnyFolderWasUsedGoesToTheUsersFolder()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			doc.IsModified = true;
			PathList paths = IOManager.IORegistry[CyFileType.Document].DefaultPaths;
			paths.LastUsedPath = null;

			var saved = Brivelin.CyCore.Application.DocManager.EmergencySaveAllDocuments();

			string file = saved.Find(f => f != null && f.Contains(doc.DocumentGuid.ToString()));
			Assert.NotNull(file);
			try
			{
				Assert.StartsWith(paths.GetUserPath(), file);
				Assert.True(File.Exists(file));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void SelectedObjectIsDeletedFromTheEditMenuWhichFollowsTheSelection()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BasePoint point = new BasePoint(doc, false, new Vector3(1, 2, 0), new Point2DProperties(typeof(BasePoint), 0), true);
			doc.Insert(point, view.ActiveFoil, Document.UndoMode.None, false);
			PopupMenuTool editMenu = (PopupMenuTool)Toolbars.Tools["EditMenu"];
			Assert.False(editMenu.Tools["Delete"].SharedProps.Enabled);

			// The tool tip names the object's kind.
			Assert.StartsWith("Point,", point.GetToolTipInfo().ToolTipText);

			doc.SelectObject(point, true);
			Assert.True(editMenu.Tools["Cut"].SharedProps.Enabled);
			Assert.True(editMenu.Tools["Delete"].SharedProps.Enabled);

			// The mouse entering the view moves the focus there (Delete is refused while a pane has it);
			// the Delete key there reaches Edit > Delete through its shortcut.
			window.ActiveControl = (Form)view;
			Message key = Message.Create(((Form)view).Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
			Assert.True((bool)typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { key, Keys.Delete }));
			Assert.DoesNotContain(point, view.ActiveFoil.BaseObjectList);
			Assert.False(editMenu.Tools["Delete"].SharedProps.Enabled);
		}

		// A plug-in's tool added to another plug-in's folder on the What toolbar, as the roof
		// extension's Roof verges and Roof openings join Brivelin.PlugIns.RoofConstruction's Roof: chosen in the folder's
		// drop-down it shows its how tools, and the how tool clicked starts; a press on the
		// folder's main part then starts that how tool again (both stay chosen).
		[Fact]
		public void AToolAddedToAFolderStartsAgainFromTheFoldersMainPart()
		{
			ImageList images = new ImageList();
			images.Images.Add(new System.Drawing.Bitmap(16, 16));
			Func<ToolsData.TypeOfTool, ToolsData> data = type => new ToolsData(Guid.NewGuid()) { ToolType = type, ToolImageIndex = 0, SubOrHowTools = new ToolsDataList() };
			CategoryToolsData category = new CategoryToolsData(Guid.NewGuid()) { CategoryName = "Folder test", CategoryAndToolsImageList = images, CategoryImageIndex = 0, CategoryTools = new ToolsDataList() };
			ToolsData folder = data(ToolsData.TypeOfTool.empty);
			folder.SubOrHowTools.Add(data(ToolsData.TypeOfTool.startHowTool));
			category.CategoryTools.Add(folder);
			window.CategoryAddTools(category);
			int started = 0;
			ToolsData tool = data(ToolsData.TypeOfTool.Tool);
			ToolsData how = data(ToolsData.TypeOfTool.Tool);
			how.SubOrHowTools = null;
			how.ToolClickHandler = delegate { started++; };
			tool.SubOrHowTools.Add(how);
			window.CategoryAddTool(category.CategoryID, folder.ToolID, images, tool);
			System.Windows.Forms.Application.DoEvents();

			PopupMenuTool popup = (PopupMenuTool)Toolbars.Toolbars["What"].Tools[folder.ToolID.ToString()];
			Click(popup.Tools[tool.ToolID.ToString()]);
			Click(Toolbars.Toolbars["How"].Tools[how.ToolID.ToString()]);
			Assert.Equal(1, started);
			Click(popup);
			Assert.Equal(2, started);
		}

		[Fact]
		public void MultipleCopyTakesItsCopiesFromItsOptionsWindow()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BaseLine line = new BaseLine(doc, false, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
			doc.SelectObject(line, true);

			Click(Toolbars.Tools["MultiCopySelection"]);
			Brivelin.CyCore.Tools.ToolOptionsControl panel = doc.ToolStack.Peek().OptionsControl;
			Form options = Assert.IsType<Brivelin.CyCore.Tools.ToolOptionsWindow>(panel.Parent);
			// The window takes the panel's size, so it shows the whole of it, its Ok at the foot included.
			Assert.InRange(options.ClientSize.Width - panel.Width, 0, 8);
			Assert.InRange(options.ClientSize.Height - panel.Height, 0, 8);

			// 3 copies 1 m clear of each other (the 4 m line's length between them), Ok.
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numQuantity", true)[0], "3");
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numDistance", true)[0], "1");
			((CheckBox)panel.Controls.Find("chkUseClearance", true)[0]).Checked = true;
			((Button)panel.Controls.Find("btnOk", true)[0]).PerformClick();

			System.Collections.Generic.List<double> starts = new System.Collections.Generic.List<double>();
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
				if (obj is BaseLine)
					starts.Add(Math.Round(((BaseLine)obj).StartPoint.x, 9));
			starts.Sort();
			Assert.Equal(new[] { 0.0, 5.0, 10.0, 15.0 }, starts);
			Assert.True(doc.ToolStack.IsEmpty);
		}

		// A text refuses mirroring, not copying: selected, the panel offers it Copy by point and
		// Multiple copy (an alias joining mirroring with copying took copying from it).
		[Fact]
		public void ASelectedTextIsOfferedCopyByPointAndMultipleCopy()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			Brivelin.CyCore.Text.TextProperties props = new Brivelin.CyCore.Text.TextProperties(typeof(Brivelin.CyCore.Text.BText), 0);
			props.Text = "T1 text";
			Brivelin.CyCore.Text.BText text = new Brivelin.CyCore.Text.BText(doc, view, false, new Vector3(-6, -4, 0), props);
			doc.Insert(text, view.ActiveFoil, Document.UndoMode.None, false);
			doc.SelectObject(text, true);

			Assert.True(Toolbars.Tools["CopySelectionPoint"].SharedProps.Enabled);
			Assert.True(Toolbars.Tools["MultiCopySelection"].SharedProps.Enabled);
			Assert.True(Toolbars.Tools["MoveSelectionPoint"].SharedProps.Enabled);
			doc.SelectObjects(null, true);
		}

		// A stair's label may not be deleted alone, but takes property sets: selected, the panel
		// offers it Assign properties (an alias joining deleting with property sets took them from it).
		[Fact]
		public void AStairsLabelSelectedIsOfferedAssignProperties()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BStory story = AECManager.GetEnvironment(doc).CurrentBuilding.CurrentStory;
			Brivelin.CyAEC.Elements.Stair.BaseStairProperties stairProps = new Brivelin.CyAEC.Elements.Stair.BaseStairProperties(typeof(Brivelin.CyAEC.Elements.BaseStair), 0);
			stairProps.InputPolygon.Points.Add(new Vector3(-5, 8, 0));
			stairProps.InputPolygon.Points.Add(new Vector3(-5, 3, 0));
			stairProps.StairSteps = 0;
			Brivelin.CyAEC.Elements.BaseStair stair = new Brivelin.CyAEC.Elements.BaseStair(doc, story, stairProps);
			Brivelin.CyCore.Text.TextProperties textProps = new Brivelin.CyCore.Text.TextProperties(typeof(Brivelin.CyAEC.Elements.Stair.BStairText), 0);
			textProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(textProps, false));
			Brivelin.CyAEC.Elements.Stair.BStairText label = new Brivelin.CyAEC.Elements.Stair.BStairText(doc, stair, view, textProps);
			doc.Insert(stair, story.CurrentFoil, Document.UndoMode.None, false);
			doc.SelectObject(label, true);

			Assert.True(Toolbars.Tools["AssignProperties"].SharedProps.Enabled);
			doc.SelectObjects(null, true);
		}

		// The line's reference point lies off its origin (its toggle offset): each field typed in the
		// panel leaves the other offsets as they are.
		[Fact]
		public void MoveTypedInItsOptionsPanelMovesTheSelectionByTheTypedOffsets()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BaseLine line = new BaseLine(doc, false, new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
			doc.SelectObject(line, true);

			Click(Toolbars.Tools["MoveSelection"]);
			Brivelin.CyCore.Tools.ToolOptionsControl panel = doc.ToolStack.Peek().OptionsControl;
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, 300, 300, 0), (IViewMapGeo)view.ViewMap);
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numDX", true)[0], "5");
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numDY", true)[0], "0");
			((Button)panel.Controls.Find("btnOk", true)[0]).PerformClick();

			Assert.Equal(5, line.StartPoint.x, 9);
			Assert.Equal(0, line.StartPoint.y, 9);
			Assert.Equal(1, line.EndPoint.y, 9);
			doc.SelectObjects(null, true);
		}

		// X unticked and ticked again in the move panel, nothing typed: the move follows the mouse
		// along X again.
		[Fact]
		public void AnAxisTickedAgainInTheMovePanelFollowsTheMouseAgain()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BaseLine line = new BaseLine(doc, false, new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
			doc.SelectObject(line, true);

			Click(Toolbars.Tools["MoveSelection"]);
			CheckBox x = (CheckBox)doc.ToolStack.Peek().OptionsControl.Controls.Find("chkDX", true)[0];
			x.Checked = false;
			x.Checked = true;
			System.Drawing.Point to = ((ViewMap2D)view.ViewMap).WCtoDC(new Vector3(5, 0, 0));
			Press(view, to.X, to.Y);

			Assert.InRange(line.StartPoint.x, 4, 6);
			doc.SelectObjects(null, true);
		}

		// The same with Z ticked first, so that no axis is locked once X is ticked again.
		[Fact]
		public void AnAxisTickedAgainWithNoneLockedFollowsTheMouseAgain()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BaseLine line = new BaseLine(doc, false, new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
			doc.SelectObject(line, true);

			Click(Toolbars.Tools["MoveSelection"]);
			Control panel = doc.ToolStack.Peek().OptionsControl;
			((CheckBox)panel.Controls.Find("chkDZ", true)[0]).Checked = true;
			CheckBox x = (CheckBox)panel.Controls.Find("chkDX", true)[0];
			x.Checked = false;
			x.Checked = true;
			System.Drawing.Point to = ((ViewMap2D)view.ViewMap).WCtoDC(new Vector3(5, 0, 0));
			Press(view, to.X, to.Y);

			Assert.InRange(line.StartPoint.x, 4, 6);
			doc.SelectObjects(null, true);
		}

		// Rotate turns about the selection's centre: its panel comes once the base axis is clicked;
		// a quarter turn typed there and Ok turn the selection and end the tool.
		[Fact]
		public void RotateShowsItsPanelAfterItsAxisAndItsOkTurnsByTheTypedAngle()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BaseLine line = new BaseLine(doc, false, new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
			doc.SelectObject(line, true);

			Click(Toolbars.Tools["RotateSelectionViewPlane"]);
			Brivelin.CyCore.Tools.Tool rotate = doc.ToolStack.Peek();
			Press(view, 260, 200);
			Brivelin.CyCore.Tools.ToolOptionsControl panel = rotate.OptionsControl;
			Assert.IsType<Brivelin.CyCore.Tools.ToolOptionsWindow>(panel.Parent);
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numAngle", true)[0], (Math.PI / 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
			((Button)panel.Controls.Find("btnOk", true)[0]).PerformClick();

			Assert.Equal(1, Math.Abs(line.EndPoint.x - line.StartPoint.x), 6);
			Assert.Equal(0, line.EndPoint.y - line.StartPoint.y, 6);
			Assert.Equal(0, (line.StartPoint.x + line.EndPoint.x) / 2, 6);
			Assert.Equal(0.5, (line.StartPoint.y + line.EndPoint.y) / 2, 6);
			Assert.True(doc.ToolStack.IsEmpty);
			doc.SelectObjects(null, true);
		}

		[Fact]
		public void TextOfTheWhatToolbarStartsItsTickedEntry()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			Document doc = ((IView)window.ActiveMdiChild).Document;

			Click(Toolbars.Toolbars["What"].Tools["Text"]);

			Assert.IsType<Brivelin.CyCore.Text.TextTool>(doc.ToolStack.Peek());
			Assert.Equal(Infragistics.Win.DefaultableBoolean.True, Toolbars.Toolbars["How"].Tools["TextHow1"].InstanceProps.Visible);
		}

		[Fact]
		public void TextPlacedFromTheWhatToolbarIsTakenFromItsDialogAndDrawn()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Brivelin.CyCore.Text.BText text = PlaceText(view, 100, 120, "Hello");
			Assert.Equal("Hello", text.TextProps.Text);
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			System.Drawing.Rectangle client = map.ViewForm.ClientRectangle;
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(client.Width, client.Height))
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				map.OnPaint(view, new PaintEventArgs(graphics, client));
				Assert.True(Drawn(bitmap, 100, 110, 30, 20), "drawn");
			}
		}

		// open shows a modal dialog; once it is up, answer gets it (to fill it and close it).
		static void OnTheDialog(Action open, Action<Form> answer)
		{
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					Form dialog = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1];
					if (!dialog.Modal)
						return;
					timer.Stop();
					answer(dialog);
				};
				timer.Start();
				open();
			}
		}

		// The What toolbar's Text at a click: the click opens the text's dialog (its page sized from its
		// resources), the text is typed and OK pressed.
		Brivelin.CyCore.Text.BText PlaceText(IView view, int x, int y, string content)
		{
			Click(Toolbars.Toolbars["What"].Tools["Text"]);
			bool shown = false;
			OnTheDialog(delegate { Press(view, x, y); }, delegate (Form dialog)
			{
				shown = true;
				Find<RichTextBox>(dialog).Text = content;
				dialog.AcceptButton.PerformClick();
			});

			Assert.True(shown, "dialog");
			Brivelin.CyCore.Text.BText text = null;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
				text = (obj as Brivelin.CyCore.Text.BText) ?? text;
			Assert.NotNull(text);
			return text;
		}

		// Rotate about a point in the plan, Rot left 90, a text with a line from its place along its
		// lettering: the lettering turns counter-clockwise along the line as its place does (it turned
		// clockwise, reading top to bottom).
		[Fact]
		public void ATextTurnedLeftReadsTurnedLeftAsItsPlaceIs()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			Brivelin.CyCore.Text.BText text = PlaceText(view, 100, 120, "T1 text");
			doc.ToolStack.AbortAllTools();
			Vector3 place = text.Transformation.Matrix.Origin;
			BaseLine line = new BaseLine(doc, false, new Vector3(place), place + new Vector3(1, 0, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
			doc.SelectObject(text, true);
			doc.SelectObject(line, false);

			doc.RotateSelectionInViewPlane(view, true);
			System.Drawing.Point center = map.WCtoDC(new Vector3(0, 0, 0)), axis = map.WCtoDC(new Vector3(10, 0, 0));
			Press(view, center.X, center.Y);
			Press(view, axis.X, axis.Y);
			((Button)doc.ToolStack.Peek().OptionsControl.Controls.Find("btnRotLeft90", true)[0]).PerformClick();

			Assert.Equal(1.0, line.EndPoint.y - line.StartPoint.y, 6);
			Assert.Equal(0.0, line.StartPoint.GetDistanceTo(text.Transformation.Matrix.Origin), 6);
			Assert.Equal(line.EndPoint.x - line.StartPoint.x, Math.Cos(text.TextProps.Angle), 6);
			Assert.Equal(line.EndPoint.y - line.StartPoint.y, Math.Sin(text.TextProps.Angle), 6);
			doc.SelectObjects(null, true);
		}

		// Text > Label on a line: the label shows the line's description, a click on its text picks
		// it, and its page (Properties, as the plan's context menu opens it) keeps the frame chosen.
		[Fact]
		public void ALabelOnALineIsPickedByItsTextAndItsPageKeepsTheFrameChosen()
		{
			// As at the program's start, the core types are registered when the selection settings list every type.
			if (!Brivelin.CyCore.Application.Categories.CreateTypeList().Contains(typeof(BaseLine)))
				Brivelin.CyCore.Application.RegisterCoreBaseObjectTypes();
			Brivelin.CyCore.Application.Categories.FillTypeList(Brivelin.CyCore.Application.Settings.Selection.SelectableObjectsList);
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			// Beside the terrain, zoomed in so that the text (3.5 mm at the view's scale) is some pixels high.
			map.ZoomRect(new Brivelin.CyMath.Geo2D.BBox2(30, -2, 33, 1));
			doc.Insert(new BaseLine(doc, false, new Vector3(30.2, 0, 0), new Vector3(32.8, 0, 0), new Line2DProperties(typeof(BaseLine), 0), true), view.ActiveFoil, "Line");
			System.Drawing.Point on = map.WCtoDC(new Vector3(31, 0, 0)), at = map.WCtoDC(new Vector3(31.5, -1, 0));
			Click(Toolbars.Tools["TextLabelTool"]);
			Press(view, on.X, on.Y);
			Press(view, at.X, at.Y);
			Brivelin.CyCore.Text.BChildTextLabel label = null;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
				label = (obj as Brivelin.CyCore.Text.BChildTextLabel) ?? label;
			Assert.Equal("Line", label.TextProps.Text);

			// With no tool, a press in the plan selects (held back for the double-click time); the text
			// hangs right below the point it was placed at.
			Click(Toolbars.Tools["SelectHow1"]);
			map.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, at.X + 3, at.Y + 3, 0));
			for (DateTime end = DateTime.Now.AddSeconds(3); !label.IsSelected && DateTime.Now < end; System.Threading.Thread.Sleep(50))
				System.Windows.Forms.Application.DoEvents();
			Assert.True(label.IsSelected);

			bool shown = false;
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					Brivelin.CyGUI.Base.CyPageDialog dialog = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1] as Brivelin.CyGUI.Base.CyPageDialog;
					if (dialog == null || !dialog.Visible)
						return;
					timer.Stop();
					shown = true;
					Control page = dialog.PageContainer.PageNodes[0].DialogPage;
					((ComboBox)page.Controls.Find("cboLabelType", true)[0]).SelectedIndex = (int)Brivelin.CyCore.Text.ChildTextLabelType.Rect;
					dialog.AcceptButton.PerformClick();
				};
				timer.Start();
				doc.PropertiesDialog(map);
			}
			Assert.True(shown, "dialog");
			Assert.Equal(Brivelin.CyCore.Text.ChildTextLabelType.Rect, label.TextLabelProps.LabelType);
		}

		// A frame around the plan's origin and the north arrow, Properties..., OK: the origin's undo
		// copy is cloned from the object it loaded from bin/Data/Origin.cyg (OK logged a
		// NullReferenceException from BaseObject.InitializeUpdate while the build had no such file).
		[Fact]
		public void OkInThePropertiesOfAFrameAroundTheOriginLogsNothing()
		{
			if (!Brivelin.CyCore.Application.Categories.CreateTypeList().Contains(typeof(BaseLine)))
				Brivelin.CyCore.Application.RegisterCoreBaseObjectTypes();
			Brivelin.CyCore.Application.Categories.FillTypeList(Brivelin.CyCore.Application.Settings.Selection.SelectableObjectsList);
			// As MDIParent.Main: the scene's loaders; the program's Data folder beside its exe (the
			// runner's own folder stands there in a test run).
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			FieldInfo dataPath = typeof(GlobalConfig).GetField("appDataPath", BindingFlags.NonPublic | BindingFlags.Static);
			object runnerData = dataPath.GetValue(null);
			dataPath.SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"));
			try
			{
				Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			}
			finally
			{
				dataPath.SetValue(null, runnerData);
			}
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			SelectionList frame = new SelectionList();
			Assert.True(map.SelectByRect(new Brivelin.CyMath.Geo2D.BBox2(-5, -5, 5, 5), frame));
			doc.SelectObjects(frame, true);
			bool origin = false, arrow = false;
			foreach (object obj in doc.SelectedObjects)
			{
				origin |= obj is BOrigin;
				arrow |= obj is BNorthArrow;
			}
			Assert.True(origin && arrow);

			long logged = Tests.CyAEC.ProgramStart.LogLength();
			bool shown = false;
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					Brivelin.CyGUI.Base.CyPageDialog dialog = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1] as Brivelin.CyGUI.Base.CyPageDialog;
					if (dialog == null || !dialog.Visible)
						return;
					timer.Stop();
					shown = true;
					dialog.AcceptButton.PerformClick();
				};
				timer.Start();
				doc.PropertiesDialog(map);
			}
			Assert.True(shown, "dialog");
			Assert.Equal("", Tests.CyAEC.ProgramStart.LoggedSince(logged));
		}

		// File > Open of a document whose symbol file is gone: the missing-files dialog lists the file.
		[Fact]
		public void ASymbolWhoseFileIsGoneIsListedInTheMissingFilesDialogWhenItsDocumentIsOpened()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			string symbolFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cys"), docFile = Path.ChangeExtension(symbolFile, ".cyp");
			Brivelin.CyCore.V2D.V2DObjectList lines = new Brivelin.CyCore.V2D.V2DObjectList();
			lines.Add(new Brivelin.CyCore.V2D.V2DLine(new Brivelin.CyMath.Geo2D.Line2(new Vector2(0, 0), new Vector2(2, 1)),
				new Brivelin.CyGUI.Drawing.LineProperties(), Brivelin.CyCore.V2D.V2DObjectBehaviorFlags.Visible));
			Assert.True(new Brivelin.CyCore.Serialization.SymbolWriter().Write(new Brivelin.CyCore.Serialization.PersistentSymbol(lines), symbolFile, null));
			IGraphics2DLoader loader = (IGraphics2DLoader)IOManager.IORegistry[CyFileType.Symbol].FindLoaderByExtension(symbolFile);
			doc.Insert(new BSymbol(doc, loader.Load(symbolFile), symbolFile), view.ActiveFoil, Document.UndoMode.None, false);
			Brivelin.CyCore.Serialization.DocumentWriter writer = new Brivelin.CyCore.Serialization.DocumentWriter();
			writer.WriterOptions["WithPreview"] = false;
			try
			{
				Assert.True(writer.Write(doc, docFile, false));
				File.Delete(symbolFile);

				Brivelin.CyCore.Serialization.IReplaceableItem listed = null;
				using (Timer timer = new Timer { Interval = 100 })
				{
					timer.Tick += delegate
					{
						Form dialog = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1];
						if (!(dialog is Brivelin.CyCore.Serialization.ReplaceableItemsDialog) || !dialog.Visible)
							return;
						timer.Stop();
						ListBox items = Find<Brivelin.CyCore.Serialization.ReplaceableItemsListBox>(dialog);
						listed = items.Items.Count == 1 ? (Brivelin.CyCore.Serialization.IReplaceableItem)items.Items[0] : null;
						dialog.CancelButton.PerformClick();
					};
					timer.Start();
					new Brivelin.CyCore.Serialization.DocumentLoader().Load(docFile, new System.ComponentModel.EventHandlerList());
				}
				Assert.NotNull(listed);
				Assert.Equal(symbolFile, listed.Text);
				Assert.True(listed.IsMissing);
			}
			finally
			{
				File.Delete(symbolFile);
				File.Delete(docFile);
			}
		}

		// Save all writes each document with its own preview, not the picture of the active document's view.
		[Fact]
		public void ADocumentSavedWhileAnotherIsActiveGetsItsOwnPreview()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView first = (IView)window.ActiveMdiChild;
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView second = (IView)window.ActiveMdiChild;
			second.Document.Insert(new BaseLine(second.Document, false, new Vector3(-50, -50, 0), new Vector3(50, 50, 0), new Line2DProperties(typeof(BaseLine), 0), true), second.ActiveFoil, Document.UndoMode.None, false);
			string docFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				Assert.True(new Brivelin.CyCore.Serialization.DocumentWriter().Write(first.Document, docFile, false));
				using (PreviewInfo preview = BrivelinFile.CreatePreviewInfo(docFile, CyFileType.Document))
				using (System.Drawing.Bitmap own = (System.Drawing.Bitmap)first.ViewMap.GetImage(preview.Image.Width, preview.Image.Height))
					for (int x = 0; x < own.Width; x++)
						for (int y = 0; y < own.Height; y++)
							Assert.Equal(own.GetPixel(x, y).ToArgb(), ((System.Drawing.Bitmap)preview.Image).GetPixel(x, y).ToArgb());
			}
			finally
			{
				File.Delete(docFile);
			}
		}

		// File's recent files: a document opened is listed again once the program closed and started anew.
		[Fact]
		public void AnOpenedDocumentIsAmongTheRecentFilesAfterARestart()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			string docFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			Brivelin.CyCore.Serialization.DocumentWriter writer = new Brivelin.CyCore.Serialization.DocumentWriter();
			writer.WriterOptions["WithPreview"] = false;
			try
			{
				Document doc = ((IView)window.ActiveMdiChild).Document;
				Assert.True(writer.Write(doc, docFile, false));
				doc.IsModified = false;
				Brivelin.CyCore.Application.DocManager.CloseDocument(window, doc);
				Brivelin.CyCore.Application.DocManager.OpenDocument(docFile);
				// As the program's closing writes its menu settings and the next start reads them.
				Call("SerializeMenuSettings");
				Call("RestoreMenuSettings");
				Assert.True(((ListTool)Toolbars.Tools["MRUFiles"]).ListToolItems.Exists(docFile));
			}
			finally
			{
				File.Delete(docFile);
			}
		}

		[Fact]
		public void GuidesAndDimensionsOfTheWhatToolbarPlaceTheirTickedEntries()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			UltraToolbar what = Toolbars.Toolbars["What"];

			// A vertical guide line through one point.
			Click(what.Tools["Guides"]);
			Assert.IsType<Brivelin.CyCore.Guides.GuideLineTool>(doc.ToolStack.Peek());
			Press(view, 100, 120);
			// A single dimension: two points and the place of its line.
			Click(what.Tools["Measurement"]);
			Assert.IsType<Brivelin.CyCore.Measurement.MeasureTool>(doc.ToolStack.Peek());
			Press(view, 100, 120);
			Press(view, 200, 120);
			Press(view, 150, 160);
			// Guide circle ticked in the Guides drop-down: its How entries are offered, the first ticked.
			((StateButtonTool)Toolbars.Tools["GuideCircle"]).Checked = true;
			Click(what.Tools["Guides"]);
			Assert.IsType<Brivelin.CyCore.Guides.GuideCircleTool>(doc.ToolStack.Peek());
			Press(view, 100, 200);
			Press(view, 160, 200);

			bool guide = false, dimension = false, circle = false;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
			{
				guide |= obj is Brivelin.CyCore.Guides.BGuide;
				dimension |= obj is Brivelin.CyCore.Measurement.BMeasure;
				circle |= obj is Brivelin.CyCore.Guides.BGuide && ((Brivelin.CyCore.Guides.BGuide)obj).Type == Brivelin.CyCore.Guides.GuideType.Circle;
			}
			Assert.True(guide, "guide");
			Assert.True(dimension, "dimension");
			Assert.True(circle, "guide circle");
		}

		[Fact]
		public void PrintAreaFrameFollowsTheMouseInTheView()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			doc.ToolStack.Push(new Brivelin.CyCore.Printing.ToolPrintArea(doc, view.ActiveFoil, new Vector2(0, 0), new Vector2(10, 5)), true);

			// Each move draws the frame as the tool's cursor (it threw before, so no click reached the print).
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, 100, 120, 0), (IViewMapGeo)view.ViewMap);
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(200, 200))
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
				doc.ToolStack.DrawCursor(graphics, (IViewMapGeo)view.ViewMap);

			Assert.Same(doc.ToolStack.Peek(), doc.ToolStack.Peek().Cursor.Tool);
		}

		/// <summary>
		/// The printer's side of a job: each page drawn on a bitmap, and whether the job was ended (sent).
		/// </summary>
		class PagePrinter : System.Drawing.Printing.PrintController
		{
			public readonly System.Drawing.Bitmap Page = new System.Drawing.Bitmap(827, 1169);
			public int Pages;
			public bool Ended;

			public override System.Drawing.Graphics OnStartPage(System.Drawing.Printing.PrintDocument document, System.Drawing.Printing.PrintPageEventArgs e)
			{
				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(Page);
				graphics.Clear(System.Drawing.Color.White);
				return graphics;
			}

			public override void OnEndPage(System.Drawing.Printing.PrintDocument document, System.Drawing.Printing.PrintPageEventArgs e)
			{
				Pages++;
			}

			public override void OnEndPrint(System.Drawing.Printing.PrintDocument document, System.Drawing.Printing.PrintEventArgs e)
			{
				Ended = true;
			}
		}

		[Fact]
		public void PrintOfThePlanGoesToThePrinterAfterItsPreview()
		{
			// Mono's page settings need an installed printer (CUPS); a machine without one can't print at all.
			if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
				return;
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Brivelin.CyCore.Printing.PrintDocument printDocument = Brivelin.CyCore.Application.PrintDocument;
			System.Drawing.Printing.PrintController printerBefore = printDocument.PrintController;
			PagePrinter printer = new PagePrinter();
			printDocument.PrintController = printer;
			// The user closes the preview with OK.
			Timer ok = new Timer { Interval = 200 };
			ok.Tick += delegate
			{
				foreach (Form form in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
					if (form is Brivelin.CyCore.Printing.CustomPrintPreviewDialog)
						form.DialogResult = DialogResult.OK;
			};
			ok.Start();
			try
			{
				printDocument.PrintView(view.ViewMap);
			}
			finally
			{
				ok.Stop();
				printDocument.PrintController = printerBefore;
			}

			// The page and the end of the job reached the printer (the preview had kept the job), and the
			// new document's terrain is on the page (the page had no size where no printable area is told).
			Assert.Equal(1, printer.Pages);
			Assert.True(printer.Ended);
			Assert.True(Drawn(printer.Page, 0, 0, printer.Page.Width, printer.Page.Height));
		}

		[Fact]
		public void RegisterInTheOnlineMenuLeavesTheProgramOpen()
		{
			// The plug-in reads the program's version resources from its data folder (beside the program,
			// not the test runner): an empty set of them here.
			FieldInfo dataPath = typeof(GlobalConfig).GetField("appDataPath", BindingFlags.NonPublic | BindingFlags.Static);
			object programDataPath = dataPath.GetValue(null);
			string data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "online-menu-data")).FullName;
			using (System.Resources.ResourceWriter writer = new System.Resources.ResourceWriter(Path.Combine(data, "version.resources")))
				writer.Generate();
			dataPath.SetValue(null, data);
			try
			{
				new Brivelin.PlugIns.AshWeb.AshWeb().Initialize(Brivelin.CyCore.Application.PlugInHost);
			}
			finally
			{
				dataPath.SetValue(null, programDataPath);
			}
			// The Online menu as the plug-in menu bar shows it.
			PopupMenuTool online = null;
			foreach (ToolBase tool in Toolbars.Toolbars["PlugInMenubar"].Tools)
				if (tool is PopupMenuTool && tool.SharedProps.Caption == "Online")
					online = (PopupMenuTool)tool;

			// The menu's entry of the library's Register command (its separators only start groups).
			int commands = 0;
			ToolBase register = null;
			for (int i = 0; i < AshInet2Api.ainet_GetMenuItemsCount(AshInet2Api.AinetMenuType.Cyberd); i++)
			{
				AshInet2Api.AinetMenuID id = AshInet2Api.ainet_GetMenuItemsID(AshInet2Api.AinetMenuType.Cyberd, i);
				if (id == AshInet2Api.AinetMenuID.InetRegister)
					register = online.Tools[commands];
				if (id != AshInet2Api.AinetMenuID.NULL_MENU_ID)
					commands++;
			}

			// The menu bar shows the menu (its entries lead up to it from then on), and Register is
			// clicked there; the library answers "not registered", which closes nothing.
			System.Windows.Forms.Application.DoEvents();
			Click(register);
			Assert.False(window.IsDisposed);
			Assert.True(window.Visible);
		}

		[Fact]
		public void CatalogObjectDroppedOnThePlanIsPlacedAtTheClick()
		{
			// Object files are known once the scene types are in (Main) and the window has loaded.
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			IOManager.UpdateSupportedFileTypes();
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			int before = view.ActiveFoil.BaseObjectList.Count;
			string box = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"));

			// The catalog drags its item's path as text; the drop starts the placing tool, a click places.
			DataObject data = new DataObject(box);
			view.ViewMap.OnDragEnter(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.None));
			view.ViewMap.OnDragDrop(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.Copy));
			Press(view, 100, 120);

			Assert.Equal(before + 1, view.ActiveFoil.BaseObjectList.Count);
		}

		// Place an object at a floor height: "Fixed height" on the place tool's panel enables the
		// floor height field (its index stood for a mode beyond the four, so it never was), the
		// object placed stands that high above the floor, and a height typed on its page is kept.
		[Fact]
		public void ObjectPlacedAtAFixedHeightStandsThatHighAboveTheFloorAndItsPageKeepsATypedOne()
		{
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			IOManager.UpdateSupportedFileTypes();
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			string box = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"));
			DataObject data = new DataObject(box);
			view.ViewMap.OnDragEnter(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.None));
			view.ViewMap.OnDragDrop(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.Copy));
			Brivelin.CyCore.Tools.ToolPlaceObject place = (Brivelin.CyCore.Tools.ToolPlaceObject)view.Document.ToolStack.Peek();
			Control panel = place.OptionsControl;
			Control floorHeight = panel.Controls.Find("numHeightFloor", true)[0];

			((Infragistics.Win.UltraWinEditors.UltraOptionSet)panel.Controls.Find("optObjectLocation", true)[0]).CheckedIndex = 1;
			Assert.True(floorHeight.Enabled);
			// the height typed, as the field hands it on
			place.CurrentHeightFloor = 0.8;
			Press(view, 100, 120);

			Brivelin.CyCore.Graphics3D.BMeshObject placed = (Brivelin.CyCore.Graphics3D.BMeshObject)view.ActiveFoil.BaseObjectList[view.ActiveFoil.BaseObjectList.Count - 1];
			Brivelin.CyCore.Graphics3D.MeshObjectProperties props = placed.Props;
			Assert.Equal(Brivelin.CyVisu.Public.DropMode.FixedHeight, props.DropMode);
			Assert.Equal(0.8, placed.Transformation.Matrix.Origin.z - view.ActiveFoil.GetDropLevel(0, 0, true) - 0.5 * props.Height, 3);

			using (Brivelin.CyCore.Graphics3D.MeshObjectPropertiesPage page = new Brivelin.CyCore.Graphics3D.MeshObjectPropertiesPage())
			{
				page.SetDataReference(props);
				MethodInfo update = typeof(Brivelin.CyCore.Graphics3D.MeshObjectPropertiesPage).GetMethod("UpdateDialogData", BindingFlags.NonPublic | BindingFlags.Instance);
				update.Invoke(page, new object[] { false });
				((Brivelin.CyGUI.Controls.NumericEditor)page.Controls.Find("numHeightFloor", true)[0]).Value = 1.2;
				update.Invoke(page, new object[] { true });
			}
			Assert.Equal(1.2, props.HeightFloor, 6);
		}

		// A catalog object placed, Properties..., its mesh object page: a width typed there (Scale
		// unticked) is the object's after OK, and the depth follows it (the page joined no field).
		[Fact]
		public void AWidthTypedOnThePlacedObjectsPageIsTheObjectsAfterOk()
		{
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			IOManager.UpdateSupportedFileTypes();
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			DataObject data = new DataObject(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg")));
			view.ViewMap.OnDragEnter(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.None));
			view.ViewMap.OnDragDrop(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.Copy));
			Press(view, 100, 120);
			Brivelin.CyCore.Graphics3D.BMeshObject placed = (Brivelin.CyCore.Graphics3D.BMeshObject)view.ActiveFoil.BaseObjectList[view.ActiveFoil.BaseObjectList.Count - 1];
			view.Document.ToolStack.Pop(Brivelin.CyCore.Tools.Tool.Result.Abort);
			SelectionList selection = new SelectionList();
			selection.Add(new Selection(placed, 0));
			view.Document.SelectObjects(selection, true);
			double depth = placed.Props.Depth;

			bool shown = false;
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					Brivelin.CyGUI.Base.CyPageDialog dialog = System.Windows.Forms.Application.OpenForms[System.Windows.Forms.Application.OpenForms.Count - 1] as Brivelin.CyGUI.Base.CyPageDialog;
					if (dialog == null || !dialog.Visible)
						return;
					timer.Stop();
					shown = true;
					foreach (Brivelin.CyGUI.Base.CyPageNode node in dialog.PageContainer.PageNodes)
						if (node.DialogPage is Brivelin.CyCore.Graphics3D.MeshObjectPropertiesPage)
							Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)node.DialogPage.Controls.Find("numWidth", true)[0], "2.5");
					dialog.AcceptButton.PerformClick();
				};
				timer.Start();
				view.Document.PropertiesDialog(view.ViewMap);
			}
			Assert.True(shown, "dialog");
			Assert.Equal(2.5, placed.Props.Width, 6);
			// the box is 1 m wide
			Assert.Equal(2.5 * depth, placed.Props.Depth, 6);
		}

		// Height points of the terrain: each click places a spot height taken from its dialog, and
		// the tool stays for the next (its NewPoly goes on; it ended after the first point).
		[Fact]
		public void HeightPointToolPlacesAPointAtEachClickAndStaysForTheNext()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BFoil terrain = AECManager.GetEnvironment(doc).Terrain.TerrainObject.Foil;
			Brivelin.Plugins.Terrain.TerrainFormHeightPointToolPoint tool = new Brivelin.Plugins.Terrain.TerrainFormHeightPointToolPoint(doc, view.ActiveFoil, "Height point", null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive);
			doc.ToolStack.Push(tool, true);
			// the height point's page, as the terrain plug-in hands it in
			Brivelin.CyGUI.Base.AddDialogPagesEventHandler pages = (Brivelin.CyGUI.Base.AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(Brivelin.CyGUI.Base.AddDialogPagesEventHandler),
				typeof(Brivelin.Plugins.Terrain.Terrain).GetMethod("OnAddProperties", BindingFlags.NonPublic | BindingFlags.Static));
			EventHandler answer = delegate
			{
				foreach (Form form in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<Form>(System.Windows.Forms.Application.OpenForms)))
					if (form is Brivelin.CyGUI.Base.CyPageDialog)
						form.AcceptButton.PerformClick();
					else if (form.Modal)
						form.DialogResult = DialogResult.Cancel;
			};
			BaseProperties.AddingDialogPages += pages;
			System.Windows.Forms.Application.Idle += answer;
			try
			{
				Press(view, 100, 100);
				Press(view, 160, 120);
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= answer;
				BaseProperties.AddingDialogPages -= pages;
			}

			Assert.Same(tool, doc.ToolStack.Peek());
			Assert.Equal(2, System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<Brivelin.CyAEC.Elements.Terrain.TerrainFormHeightPoint>(terrain.BaseObjectList)));
		}

		[Fact]
		public void ConstructionFoldersOfTheAECLibraryListTheirOwnFiles()
		{
			// Loaded, the window handed the catalog the library folder of each AEC file category:
			// there the catalog lists the category's files instead of product files.
			string library = GlobalConfig.AECPaths[0].Path;
			IFileTypeCategory solids = IOManager.IOCategories[AECCategoryType.Construction3D];
			Assert.Same(solids, Brivelin.CyCatalog.Catalog.FileTypeCategoryFolders[Path.Combine(library, "Solids")]);
			Assert.Same(IOManager.IOCategories[AECCategoryType.Construction], Brivelin.CyCatalog.Catalog.FileTypeCategoryFolders[Path.Combine(library, "Constructions")]);

			// The solid that ships in the library passes that filter and loads as a solid construction.
			string cylinder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "AEC", "Solids", "Cylinder.csg"));
			Assert.True(solids.IORegister.LoadableFileTypes.IncludesExtension(Path.GetExtension(cylinder)));
			Assert.False(IOManager.IORegistry[CyFileType.Product].LoadableFileTypes.IncludesExtension(Path.GetExtension(cylinder)));
			Assert.IsType<Brivelin.CyAEC.Elements.SolidConstruction.SolidConstructionProperties>(((Brivelin.CyAEC.Elements.SolidConstruction.ISolidConstructionLoader)solids.IORegister.Loaders[0]).Load(cylinder));
		}

		[Fact]
		public void WallsAreDrawnFromTheWallToolOfTheConstructionalParts()
		{
			// The constructional parts' plug-in puts its category into the window, as when the plug-ins are collected at the start.
			string wallKey = Brivelin.PlugIns.ConstructionalParts.ResourceHelper.GetGuid("WallTool").ToString();
			int registered = Brivelin.CyCore.Application.BaseProps.Count;
			if (!Toolbars.Tools.Exists(wallKey))
				new Brivelin.PlugIns.ConstructionalParts.ConstructionalParts().Initialize(new CyPlugInHost());
			try
			{
				Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
				IView view = (IView)window.ActiveMdiChild;
				Click(Toolbars.Toolbars["PlugIn"].Tools[Brivelin.PlugIns.ConstructionalParts.ResourceHelper.GetGuid("ConstructionalParts").ToString()]);
				Click(Toolbars.Toolbars["What"].Tools[wallKey]);

				// "Walls in a row" of the wall type checked in the wall's popup, the outer wall.
				Click(Toolbars.Toolbars["How"].Tools[Brivelin.PlugIns.ConstructionalParts.ResourceHelper.GetGuid("WallHow1").ToString()]);
				Assert.IsType<Brivelin.PlugIns.ConstructionalParts.Wall.WallTool>(view.Document.ToolStack.Peek());
				Press(view, 100, 100);
				Press(view, 300, 100);

				Brivelin.CyAEC.Elements.BaseWall wall = null;
				foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
					wall = (obj as Brivelin.CyAEC.Elements.BaseWall) ?? wall;
				Assert.NotNull(wall);
				Assert.Equal(Brivelin.CyAEC.Elements.WallType.Outer, wall.Props.WallType);

				// "Split a wall" of the modification toolbar: the wall is found under the terrain, and split at the click.
				UltraToolbar modification = Toolbars.Toolbars["Modification"];
				foreach (ToolBase category in ((PopupMenuTool)modification.Tools["ModificationCategories"]).Tools)
					if (category.SharedProps.Caption == Brivelin.PlugIns.ConstructionalParts.ResourceHelper.GetString("strEditWallToolName"))
						Click(category);
				Click(modification.Tools[Brivelin.PlugIns.ConstructionalParts.ResourceHelper.GetGuid("EditWallHow4").ToString()]);
				Assert.IsType<Brivelin.PlugIns.ConstructionalParts.Wall.SplitWallTool>(view.Document.ToolStack.Peek());
				Press(view, 200, 100);
				int walls = 0;
				foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
					walls += obj is Brivelin.CyAEC.Elements.BaseWall ? 1 : 0;
				Assert.Equal(2, walls);
			}
			finally
			{
				// The other tests make their elements without the plug-in's defaults, as before it was started.
				while (Brivelin.CyCore.Application.BaseProps.Count > registered)
					Brivelin.CyCore.Application.BaseProps.RemoveAt(registered);
			}
		}

		// A right click on the Hole of the What toolbar opens the defaults of the hole type checked in
		// its popup (the wall hole's Hole page), as the program opens a tool's own dialog.
		[Fact]
		public void RightClickOnAToolOfTheWhatToolbarOpensItsDefaultProperties()
		{
			string holeKey = Brivelin.PlugIns.ConstructionalParts.ResourceHelper.GetGuid("HoleTools").ToString();
			int registered = Brivelin.CyCore.Application.BaseProps.Count;
			if (!Toolbars.Tools.Exists(holeKey))
				new Brivelin.PlugIns.ConstructionalParts.ConstructionalParts().Initialize(new CyPlugInHost());
			else // the plug-in's defaults of the wall hole, which the other tests put aside after starting it
				foreach (BaseProperties props in new BaseProperties[] { new Brivelin.CyAEC.Elements.Openings.BaseHoleProperties(Brivelin.CyAEC.Elements.Openings.HoleType.HoleWall),
					new Brivelin.CyAEC.Elements.Openings.BaseOpeningProperties(typeof(Brivelin.CyAEC.Elements.BaseHole), (int)Brivelin.CyAEC.Elements.Openings.HoleType.HoleWall),
					new Brivelin.CyAEC.Elements.Openings.HoleRepresentationProperties(Brivelin.CyAEC.Elements.Openings.HoleType.HoleWall) })
					Brivelin.CyCore.Application.RegisterBasePropertiesObject(props);
			try
			{
				Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
				Click(Toolbars.Toolbars["PlugIn"].Tools[Brivelin.PlugIns.ConstructionalParts.ResourceHelper.GetGuid("ConstructionalParts").ToString()]);
				System.Windows.Forms.Application.DoEvents();
				ToolStripItem hole = ((System.Collections.Generic.List<ToolStripItem>)typeof(ToolBase).GetField("Items", BindingFlags.NonPublic | BindingFlags.Instance)
					.GetValue(Toolbars.Toolbars["What"].Tools[holeKey])).FindLast(item => item.Owner != null && !item.Owner.IsDisposed);

				Control page = null;
				OnTheDialog(delegate
				{
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hole.Owner,
						new object[] { new MouseEventArgs(MouseButtons.Right, 1, hole.Bounds.X + 5, hole.Bounds.Y + 5, 0) });
				}, delegate (Form dialog)
				{
					page = Find<Brivelin.PlugIns.ConstructionalParts.Openings.HolePropertiesPage>(dialog);
					dialog.DialogResult = DialogResult.Cancel;
				});
				Assert.NotNull(page);
			}
			finally
			{
				while (Brivelin.CyCore.Application.BaseProps.Count > registered)
					Brivelin.CyCore.Application.BaseProps.RemoveAt(registered);
			}
		}

		// A right click on Angle dimension in the Measurement drop-down opens the angle dimension's
		// defaults (it opened those of the height dimension), and one on the How entry of the height
		// dimension opens the height dimension's (it opened none).
		[Theory]
		[InlineData("AngleMeasurement", Brivelin.CyCore.Measurement.MeasureType.Angle)]
		[InlineData("MeasurementHeight1How1", Brivelin.CyCore.Measurement.MeasureType.Height1)]
		public void RightClickOnAngleOrHeightDimensionOpensItsOwnDefaults(string key, Brivelin.CyCore.Measurement.MeasureType type)
		{
			object shown = null;
			int registered = Brivelin.CyCore.Application.BaseProps.Count;
			// The dimensions' defaults, as the program's start registers them.
			Brivelin.CyCore.Application.RegisterCoreBaseProperties();
			try
			{
				OnTheDialog(delegate { Call("ToolMouseUp", Toolbars.Tools[key], MouseButtons.Right); }, delegate (Form dialog)
				{
					shown = ((Brivelin.CyGUI.Base.CyPageDialog)dialog).PageContainer.PageNodes[0].DialogPage.Data;
					dialog.DialogResult = DialogResult.Cancel;
				});
			}
			finally
			{
				while (Brivelin.CyCore.Application.BaseProps.Count > registered)
					Brivelin.CyCore.Application.BaseProps.RemoveAt(registered);
			}
			Assert.Equal(type, Assert.IsType<Brivelin.CyCore.Measurement.MeasureProperties>(shown).MeasureType);
		}

		/// <summary>
		/// The mouse moved to the point, the view painted (with the tool's cursor) and the mouse pressed there.
		/// </summary>
		static void Press(IView view, int x, int y)
		{
			view.Document.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, x, y, 0), (IViewMapGeo)view.ViewMap);
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			System.Drawing.Rectangle client = map.ViewForm.ClientRectangle;
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(client.Width, client.Height))
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
				map.OnPaint(view, new PaintEventArgs(graphics, client));
			view.Document.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0), (IViewMapGeo)view.ViewMap);
		}

		static T Find<T>(Control parent) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				T found = (child as T) ?? Find<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
