using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PlugIns.RoofConstruction.Openings;
using Brivelin.PlugIns.RoofConstruction.RoofPanels;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConstruction
{
	/// <summary>
	/// Solar panels, panel matrices and roof windows (Brivelin.PlugIns.RoofConstruction) and roof openings (Brivelin.PlugIns.RoofConsEx) placed on a roof
	/// in a plan of the main window, the mouse handed to the tool as the view hands it.
	/// </summary>
	public class RoofPanelJobTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public RoofPanelJobTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			// the tool's cursor shows the panel as a scene node
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		static void Press(IView view, Vector3 point)
		{
			System.Drawing.Point p = view.ViewMap.WCtoDC(point);
			view.Document.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0), (IViewMapGeo)view.ViewMap);
			view.Document.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0), (IViewMapGeo)view.ViewMap);
		}

		/// <summary>A new plan of the main window with the roof (of the given type) over the test
		/// rectangle on its story.</summary>
		static BaseRoofShape NewRoof(Type type, out IView view)
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BStory story = AECManager.GetStoryFromFoil(doc, view.ActiveFoil);
			BaseRoofShape roof = (BaseRoofShape)Activator.CreateInstance(type, doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, view.ActiveFoil, "Roof");
			return roof;
		}

		// "Place freely" answers OK after each panel (OK stands for Done, which the stack ends a
		// tool on) and stays for the next, as the roof window tool does.
		[Fact]
		public void PlaceFreelyStaysForTheNextPanel()
		{
			IView view;
			BaseRoofShape roof = NewRoof(typeof(BaseRoofShape), out view);
			Document doc = view.Document;
			BFoil foil = view.ActiveFoil;

			SolarPanelTool tool = new SolarPanelTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			Press(view, new Vector3(4, 1.5, 0));
			Press(view, new Vector3(6, 1.5, 0));

			Assert.Equal(2, roof.FindChildren(typeof(BaseSolarPanel), true).Count);
			Assert.Same(tool, doc.ToolStack.Peek());

			// A panel deleted leaves its roof, which draws it no more once rebuilt.
			BaseSolarPanel deleted = (BaseSolarPanel)roof.FindChildren(typeof(BaseSolarPanel), true)[0];
			doc.SelectObject(deleted, true);
			doc.DeleteSelectedObjects();
			roof.RebuildTreeInDocument();
			Assert.Equal(1, roof.FindChildren(typeof(BaseSolarPanel), true).Count);
			Assert.Null(((ViewMan2D)view.ViewMap.ViewMan).ObjectV2DDictionary[deleted]);
		}

		// Panels and roof windows lie on their roof: a click on one finds it before the roof, as a
		// dormer (at the roof's own priority they came before or after it by their ids, so the
		// roof's id is taken from the upper half, which most of eight ids fall below).
		[Fact]
		public void PanelsAndRoofWindowsAreFoundBeforeTheirRoof()
		{
			IView view;
			BaseRoofShape roof;
			do
				roof = NewRoof(typeof(BaseRoofShapeEx), out view);
			while (roof.ObjectGuid.CompareTo(new Guid("80000000-0000-0000-0000-000000000000")) < 0);
			Document doc = view.Document;
			SolarPanelTool panelTool = new SolarPanelTool(doc, view.ActiveFoil);
			panelTool.Initialize(null);
			doc.ToolStack.Push(panelTool, true);
			for (int i = 0; i < 4; i++)
				Press(view, new Vector3(3 + 1.2 * i, 1.5, 0));
			RoofWindowTool windowTool = new RoofWindowTool(doc, view.ActiveFoil);
			windowTool.Initialize(null);
			doc.ToolStack.Push(windowTool, true);
			for (int i = 0; i < 4; i++)
				Press(view, new Vector3(3 + 1.2 * i, 4.5, 0));

			BaseObjectCollList onRoof = roof.FindChildren(typeof(BaseOpening), true);
			Assert.Equal(8, onRoof.Count);
			ObjectDetectionArgs roofAndItsElements = new ObjectDetectionArgs(new TypeList(new Type[] { typeof(BaseRoofShape), typeof(BaseOpening) }));
			foreach (BaseOpening element in onRoof)
			{
				BaseObjectCollList hits = ((ViewMan2D)view.ViewMap.ViewMan).ObjectsUnderCursor((ViewMap2D)view.ViewMap, element.Transformation.Matrix.Origin, roofAndItsElements);
				Assert.Equal(new object[] { element, roof }, hits.ToArray());
			}
		}

		// The position type is chosen by name on the panel's page: one entry per position type, in
		// the order of the type.
		[Fact]
		public void PanelPageNamesEachPositionType()
		{
			using (SolarPanelPropertiesPage page = new SolarPanelPropertiesPage())
			{
				ComboBox positionType = (ComboBox)page.Controls.Find("cboPositionType", true)[0];
				Assert.Equal(Enum.GetValues(typeof(Brivelin.CyAEC.Elements.RoofPanels.BaseRoofPanelProperties.RoofPanelPositionType)).Length, positionType.Items.Count);
				foreach (object item in positionType.Items)
					Assert.False(string.IsNullOrEmpty(item as string));
			}
		}

		// On the roof's west face the columns run along its eaves (north to south) and the rows up
		// the slope (to the east): five columns of three rows.
		[Fact]
		public void MatrixPlacesEveryColumnAndRow()
		{
			IView view;
			BaseRoofShape roof = NewRoof(typeof(BaseRoofShape), out view);
			Document doc = view.Document;
			BFoil foil = view.ActiveFoil;

			PanelMatrixTool tool = new PanelMatrixTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			// The face is clicked with Snap off: in the small test window the ridge's end lies
			// within the snap radius of any point of the hip face.
			bool snap = Brivelin.CyCore.Application.Settings.Snap.Enabled;
			Brivelin.CyCore.Application.Settings.Snap.Enabled = false;
			try
			{
				Press(view, new Vector3(0.3, 3, 0));
			}
			finally
			{
				Brivelin.CyCore.Application.Settings.Snap.Enabled = snap;
			}

			var panels = roof.FindChildren(typeof(BaseSolarPanel), true);
			var xs = new HashSet<double>();
			var ys = new HashSet<double>();
			foreach (BaseSolarPanel panel in panels)
			{
				xs.Add(Math.Round(panel.Transformation.Matrix.Origin.x, 3));
				ys.Add(Math.Round(panel.Transformation.Matrix.Origin.y, 3));
			}
			Assert.Equal(15, panels.Count);
			Assert.Equal(3, xs.Count);
			Assert.Equal(5, ys.Count);
		}

		// The matrix tool's Properties button: the panel's page, a width typed and OK: the matrix
		// placed next is made of panels of that width.
		[Fact]
		public void MatrixPropertiesButtonSizesThePanels()
		{
			IView view;
			BaseRoofShape roof = NewRoof(typeof(BaseRoofShape), out view);
			Document doc = view.Document;
			PanelMatrixTool tool = new PanelMatrixTool(doc, view.ActiveFoil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			// The plug-in's handler that adds the panel's page, as its Initialize hooks it.
			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler),
				typeof(Brivelin.PlugIns.RoofConstruction.RoofConstruction), "BaseProperties_AddingDialogPages");
			BaseProperties.AddingDialogPages += pages;
			EventHandler idle = null;
			idle = delegate
			{
				CyPageDialog dialog = null;
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					dialog = form as CyPageDialog ?? dialog;
				if (dialog == null)
					return;
				System.Windows.Forms.Application.Idle -= idle;
				Control width = dialog.PageContainer.PageNodes[0].DialogPage.Controls.Find("edtWidth", true)[0].Controls.Find("edtNum", false)[0];
				width.Text = "1.5";
				dialog.AcceptButton.PerformClick();
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				((Button)tool.OptionsControl.Controls.Find("btnProperties", true)[0]).PerformClick();
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				BaseProperties.AddingDialogPages -= pages;
			}
			bool snap = Brivelin.CyCore.Application.Settings.Snap.Enabled;
			Brivelin.CyCore.Application.Settings.Snap.Enabled = false;
			try
			{
				Press(view, new Vector3(0.3, 3, 0));
			}
			finally
			{
				Brivelin.CyCore.Application.Settings.Snap.Enabled = snap;
			}

			var panels = roof.FindChildren(typeof(BaseSolarPanel), true);
			Assert.NotEmpty(panels);
			foreach (BaseSolarPanel panel in panels)
				Assert.Equal(1.5, panel.Width, 6);
		}

		// The rafters on the foil: their number and their whole length.
		static double[] Rafters(BFoil foil)
		{
			double length = 0;
			int count = 0;
			foreach (global::FenviVan.MelvaTix.Elements.Beams.BeamRafter rafter in System.Linq.Enumerable.OfType<global::FenviVan.MelvaTix.Elements.Beams.BeamRafter>(foil.BaseObjectList))
			{
				length += rafter.Bough.GetParaDouble("LX");
				count++;
			}
			return new double[] { count, length };
		}

		// A roof opening by rectangle (Brivelin.PlugIns.RoofConsEx), started as its how tool starts it: a roof surface
		// clicked, then two corners on it: the roof is rebuilt with its rafters cut around the
		// opening as one undo step; Undo puts the roof back whole, Redo cuts it again.
		[Fact]
		public void RoofOpeningByRectangleIsOneUndoStep()
		{
			IView view;
			NewRoof(typeof(BaseRoofShapeEx), out view);
			Document doc = view.Document;
			BFoil foil = view.ActiveFoil;
			doc.DocUndoManager.ClearStacks();
			double[] before = Rafters(foil);
			DortaRo.Common.Tools.Roof.ToolRoofHoleRect tool = new DortaRo.Common.Tools.Roof.ToolRoofHoleRect(doc, foil, "Roof opening");
			doc.ToolStack.Push(tool, true);
			doc.ToolStack.Push(new DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces(doc, foil, tool, "Roof opening", null, 1), true);
			Press(view, new Vector3(5, 1.25, 0));
			Press(view, new Vector3(4, 0.5, 0));
			Press(view, new Vector3(6, 2, 0));

			double[] cut = Rafters(foil);
			Assert.Single(System.Linq.Enumerable.OfType<RoofOpening>(foil.BaseObjectList));
			Assert.True(cut[1] < before[1]);
			Assert.True(doc.DocUndoManager.CanDoUndo());
			doc.DocUndoManager.Undo();
			Assert.Empty(System.Linq.Enumerable.OfType<RoofOpening>(foil.BaseObjectList));
			Assert.Equal(before, Rafters(foil));
			doc.DocUndoManager.Redo();
			Assert.Equal(cut, Rafters(foil));
		}

		// The panel matrix tool on its first use (no counts of an earlier use in the user settings,
		// and no preset settings shipped): it starts with its own defaults and logs nothing.
		[Fact]
		public void MatrixToolOnItsFirstUseLogsNothing()
		{
			IView view;
			NewRoof(typeof(BaseRoofShape), out view);
			string name = (string)typeof(PanelMatrixTool).GetField("CategoryName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Brivelin.PrilaZo.Configuration.CyConfigCategory saved = Brivelin.PrilaZo.GlobalConfig.UserConfig.Categories[name, false];
			if (saved != null)
				Brivelin.PrilaZo.GlobalConfig.UserConfig.Categories.Remove(saved);
			long logged = Tests.CyAEC.ProgramStart.LogLength();

			new PanelMatrixTool(view.Document, view.ActiveFoil);

			Assert.DoesNotContain("PanelMatrixTool", Tests.CyAEC.ProgramStart.LoggedSince(logged));
		}

		// "Place freely": the window clicked onto a roof surface stands on the roof and is handed
		// to the crease under it, whose timber is trimmed around the crease's windows.
		[Fact]
		public void PlaceFreelyPutsTheWindowOnItsCrease()
		{
			IView view;
			BaseRoofShape roof = NewRoof(typeof(BaseRoofShapeEx), out view);
			Document doc = view.Document;
			BFoil foil = view.ActiveFoil;

			RoofWindowTool tool = new RoofWindowTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			Press(view, new Vector3(5, 1.5, 0));

			BaseObjectCollList windows = roof.FindChildren(typeof(BaseRoofWindow), true);
			Assert.Equal(1, windows.Count);
			BaseRoofWindow placed = (BaseRoofWindow)windows[0];
			Assert.Contains(placed, placed.ParentRoofCrease.RoofWindowList.ToArray());
			Vector3 onRoof = new Vector3(placed.Transformation.Matrix.Origin);
			roof.GetRoofCreaseAtPos(onRoof);
			Assert.Equal(onRoof.z, placed.Transformation.Matrix.Origin.z, 3);
			Assert.Same(tool, doc.ToolStack.Peek());
		}

		// "Place freely", then Undo: the window leaves and the roof is rebuilt without it, its
		// rafters whole again and no trimmers left; Redo cuts them again.
		[Fact]
		public void APlacedRoofWindowUndoneLeavesTheRoofWithoutItsTrimmers()
		{
			IView view;
			NewRoof(typeof(BaseRoofShapeEx), out view);
			Document doc = view.Document;
			BFoil foil = view.ActiveFoil;
			double[] before = Rafters(foil);
			RoofWindowTool tool = new RoofWindowTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			Press(view, new Vector3(5, 1.5, 0));
			double[] cut = Rafters(foil);

			doc.DocUndoManager.Undo();
			Assert.Empty(System.Linq.Enumerable.OfType<global::FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint>(foil.BaseObjectList));
			Assert.Equal(before, Rafters(foil));
			doc.DocUndoManager.Redo();
			Assert.Equal(cut, Rafters(foil));
		}

		// The roof's Timber parts list: each row's count, name and length.
		static string Parts(Document doc, BaseRoofShape roof)
		{
			List<string> rows = new List<string>();
			foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(((BaseRoofShape)doc.FindBaseObjectByGuid(roof.ObjectGuid)).CreateRoofStructureTree()).Create())
				rows.Add(part.Cnt + " " + part.NodeRef.Name + " " + part.Size.x.ToString("0.00"));
			rows.Sort();
			return string.Join("; ", rows);
		}

		// The parts of the roof with a window placed freely at the point, and the window.
		static string PartsWithWindowAt(Vector3 point, out IView view, out BaseRoofWindow placed)
		{
			BaseRoofShape roof = NewRoof(typeof(BaseRoofShapeEx), out view);
			RoofWindowTool tool = new RoofWindowTool(view.Document, view.ActiveFoil);
			tool.Initialize(null);
			view.Document.ToolStack.Push(tool, true);
			Press(view, point);
			placed = (BaseRoofWindow)roof.FindChildren(typeof(BaseRoofWindow), true)[0];
			return Parts(view.Document, roof);
		}

		// A window placed freely, selected alone and moved 2 m along the eaves
		// towards a hip (Select objects > Move, or dragged by Select): its roof is rebuilt at once, its rafters
		// cut round it at its new place as the roof's next rebuild cuts them (the trimmers and the
		// cut rafter stayed at the old place until then); Undo and Redo give back each list.
		[Fact]
		public void AMovedRoofWindowHasItsRoofCutRoundItAtItsNewPlace()
		{
			IView view;
			BaseRoofWindow window;
			string placed = PartsWithWindowAt(new Vector3(5, 1.5, 0), out view, out window);
			BaseRoofShape roof = (BaseRoofShape)window.Parent;

			view.Document.MoveObject(window, new Vector3(-2, 0, 0), true);
			string moved = Parts(view.Document, roof);
			Assert.NotEqual(placed, moved);
			view.Document.DocUndoManager.Undo();
			Assert.Equal(placed, Parts(view.Document, roof));
			view.Document.DocUndoManager.Redo();
			Assert.Equal(moved, Parts(view.Document, roof));
			roof.RebuildTreeInDocument();
			Assert.Equal(moved, Parts(view.Document, roof));
		}

		// A window moved from the south face onto the north one stands on the
		// north face's crease, on its face, as a window placed there by the tool (it kept its old
		// height, under the face, and its cut rafter read other lengths).
		[Fact]
		public void ARoofWindowMovedOntoAnotherFaceStandsOnThatFace()
		{
			IView view;
			BaseRoofWindow window;
			string there = PartsWithWindowAt(new Vector3(5, 4.5, 0), out view, out window);
			Vector3 onFace = new Vector3(window.Transformation.Matrix.Origin);
			PartsWithWindowAt(new Vector3(5, 2.5, 0), out view, out window);
			BaseRoofShape roof = (BaseRoofShape)window.Parent;

			view.Document.MoveObject(window, new Vector3(0, onFace.y - window.Transformation.Matrix.Origin.y, 0), true);
			Assert.Equal(onFace.z, window.Transformation.Matrix.Origin.z, 6);
			Assert.Same(roof.GetRoofCreaseAtPos(new Vector3(onFace)), window.ParentRoofCrease);
			Assert.Equal(there, Parts(view.Document, roof));
		}

		// Where the roof window tool puts a second window on the roof for a click at the point.
		static Vector3 PressedWindowPlace(IView view, BaseRoofShape roof, Vector3 point)
		{
			BaseObjectCollList before = roof.FindChildren(typeof(BaseRoofWindow), true);
			Press(view, point);
			foreach (BaseRoofWindow placed in roof.FindChildren(typeof(BaseRoofWindow), true))
				if (!before.Contains(placed))
					return new Vector3(placed.Transformation.Matrix.Origin);
			return null;
		}

		// A window placed freely and copied by point along the eaves to where
		// the tool puts a second one (Copy by point, Multiple copy: cloned alone, moved, then
		// inserted) stands on the roof as that window (it had no roof: no trimmers, rafters not
		// cut); Undo and Redo give back each list.
		[Fact]
		public void ARoofWindowCopiedByPointStandsOnTheRoofAsOnePlacedThere()
		{
			IView view;
			BaseRoofWindow window;
			string one = PartsWithWindowAt(new Vector3(5, 1.5, 0), out view, out window);
			BaseRoofShape roof = (BaseRoofShape)window.Parent;
			Vector3 there = PressedWindowPlace(view, roof, new Vector3(3, 1.5, 0));
			string two = Parts(view.Document, roof);
			view.Document.DocUndoManager.Undo();
			Assert.Equal(one, Parts(view.Document, roof));

			view.Document.CloneObject(window, there - window.Transformation.Matrix.Origin, 0.0, true);
			Assert.Equal(two, Parts(view.Document, roof));
			view.Document.DocUndoManager.Undo();
			Assert.Equal(one, Parts(view.Document, roof));
			view.Document.DocUndoManager.Redo();
			Assert.Equal(two, Parts(view.Document, roof));
		}

		// A window copied and pasted (put in at its source's place, then
		// moved by the paste's click) onto the north face stands there as a window placed there by
		// the tool; pasted off the roof it leaves the roof, which lists its one window, and stands
		// free; Undo and Redo give back each.
		[Fact]
		public void ARoofWindowPastedStandsOnTheRoofUnderItsPlaceOrFree()
		{
			IView view;
			BaseRoofWindow window;
			string one = PartsWithWindowAt(new Vector3(5, 1.5, 0), out view, out window);
			Document doc = view.Document;
			BaseRoofShape roof = (BaseRoofShape)window.Parent;
			Vector3 there = PressedWindowPlace(view, roof, new Vector3(5, 4.5, 0));
			string two = Parts(doc, roof);
			doc.DocUndoManager.Undo();
			doc.SelectObject(window, true);
			doc.CopySelection();

			doc.Paste(view, false);
			BaseRoofWindow pasted = (BaseRoofWindow)Assert.Single(doc.SelectedObjects);
			doc.MoveObject(pasted, there - window.Transformation.Matrix.Origin, true);
			Assert.Equal(two, Parts(doc, roof));
			doc.MoveObject(pasted, new Vector3(0, -10, 0), true);
			Assert.Null(pasted.Parent);
			Assert.Equal(one, Parts(doc, roof));
			doc.DocUndoManager.Undo();
			Assert.Equal(two, Parts(doc, roof));
			doc.DocUndoManager.Redo();
			Assert.Equal(one, Parts(doc, roof));
		}

		// Undo of a pitch edit (the side's pitch changed in the roof's dialog, OK) puts back the
		// roof's copy from before the edit: "Place freely" finds its surfaces again and puts the
		// window on it, trimmed in as on the roof never edited.
		[Fact]
		public void PlaceFreelyPutsTheWindowOnARoofWhosePitchEditIsUndone()
		{
			IView view;
			BaseRoofShape roof = NewRoof(typeof(BaseRoofShapeEx), out view);
			Document doc = view.Document;
			System.Collections.IList data = roof.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
			Brivelin.CyAEC.Elements.Roof.RoofSection section = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data)).RoofSections[0];
			section.RoofCreases[0].Pitch = 0.6;
			section.InitCreasesOfSection();
			section.SetParents();
			section.CalcCreases();
			bool initialized = roof.InitializeUpdate();
			Assert.True(roof.ApplyDataToObject(data, null));
			roof.FinalizeUpdate(initialized);
			doc.DocUndoManager.Undo();

			RoofWindowTool tool = new RoofWindowTool(doc, view.ActiveFoil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			Press(view, new Vector3(5, 1.5, 0));

			BaseRoofShape undone = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofShape>(view.ActiveFoil.BaseObjectList));
			Assert.Equal(1, undone.FindChildren(typeof(BaseRoofWindow), true).Count);
			Assert.NotEmpty(undone.FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint), true));
		}

		// A roof window of the AEC library dragged from the catalog onto the plan: its object file
		// says it is a roof window, so the roof window tool takes it, at the object's size.
		[Fact]
		public void RoofWindowFromTheCatalogIsPlacedByItsTool()
		{
			// As the program starts: the plug-in collected, object files known once the window has
			// loaded (OnMdiParentLoaded).
			if (!Brivelin.CyCore.Tools.ToolPlaceObject.SpecializedToolTypes.ContainsValue(typeof(RoofWindowTool)))
				new Brivelin.PlugIns.RoofConstruction.RoofConstruction().Initialize(Brivelin.CyCore.Application.PlugInHost);
			Brivelin.PrilaZo.IO.IOManager.UpdateSupportedFileTypes();
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView view = (IView)window.ActiveMdiChild;
			string file = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "AEC", "RoofWindows", "RoofWindow.cyg"));
			DataObject data = new DataObject(file);
			view.ViewMap.OnDragEnter(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.None));
			view.ViewMap.OnDragDrop(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.Copy));

			RoofWindowTool tool = Assert.IsType<RoofWindowTool>(view.Document.ToolStack.Peek());
			Assert.Equal(0.78, ((BaseRoofWindow)tool.CursoringObject).Width, 3);
		}

		// The roof window page names its choices: a choice per height position (one of them
		// enables the parapet or the clearance height) and per reveal side.
		[Fact]
		public void RoofWindowPageNamesItsChoices()
		{
			using (RoofWindowPropertiesPage page = new RoofWindowPropertiesPage())
			{
				Control heights = page.Controls.Find("optHeight", true)[0];
				Assert.Equal(Enum.GetValues(typeof(Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties.HeightPositionType)).Length, heights.Controls.Count);
				foreach (Control choice in heights.Controls)
					Assert.False(int.TryParse(choice.Text, out int value));
				ComboBox sides = (ComboBox)page.Controls.Find("cboRevealSide", true)[0];
				Assert.Equal(Enum.GetValues(typeof(Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties.RevealSide)).Length, sides.Items.Count);
				foreach (object side in sides.Items)
					Assert.False(string.IsNullOrEmpty(side as string));
			}
		}	}
}
