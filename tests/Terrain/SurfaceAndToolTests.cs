using System;
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.Plugins.Terrain;
using Brivelin.PlugIns.SurfaceEditor;
using Tests.CyAEC;
using Xunit;

namespace Tests.Terrain
{
	/// <summary>
	/// The surface editor's surface as its rectangle tool makes it, the hill as its rectangle
	/// tool places it after its dialog, and a slope as the Select objects panel moves it.
	/// </summary>
	public class SurfaceAndToolTests : IDisposable
	{
		static readonly System.Reflection.FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		static Brivelin.CyApp.MDIParent window;
		object previousMainWindow;

		public void Dispose()
		{
			if (previousMainWindow == null && window == null)
				return;
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		// The main window with the terrain plug-in, which gives the terrain's elements their pages.
		private IView NewPlan()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
			{
				window = ProgramStart.ShowMainWindow();
				// As MDIParent.Main: the scene the tools' cursors are made in.
				Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
				new Brivelin.Plugins.Terrain.Terrain().Initialize(Brivelin.CyCore.Application.PlugInHost);
			}
			Brivelin.CyCore.Application.DocManager.NewDocument();
			return (IView)window.ActiveMdiChild;
		}

		// As Hill by rectangle runs in the plan: two clicks span the hill, its dialog opens with
		// its page, and the height typed there raises the terrain by it on OK.
		[Fact]
		public void AHillGetsTheHeightTypedInItsDialog()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			BTerrain terrain = (BTerrain)AECManager.GetEnvironment(doc).Terrain.TerrainObject;
			// zoomed on the hill's place, so the clicks fall on its corners (a new plan shows the whole terrain)
			map.ZoomRect(new Brivelin.CyMath.Geo2D.BBox2(new Vector2(-1, -1), new Vector2(11, 11)));
			doc.ToolStack.Push(new TerrainFormHillToolRect(doc, view.ActiveFoil, "Hill", null, Tool.ExclusiveMode.Exclusive), true);

			bool typed = false;
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
			user.Tick += delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					System.Windows.Forms.Control[] height = form.Controls.Find("numHeight", true);
					if (typed || !form.Visible || height.Length == 0)
						continue;
					typed = true;
					foreach (System.Windows.Forms.Control c in height[0].Controls)
						if (c is System.Windows.Forms.TextBox)
							c.Text = (3.0).ToString(System.Globalization.CultureInfo.CurrentCulture);
					typeof(Brivelin.CyGUI.Controls.NumericEditor).GetMethod("edtNum_Leave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(height[0], new object[] { height[0], EventArgs.Empty });
					((System.Windows.Forms.Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
					return;
				}
			};
			user.Start();
			try
			{
				foreach (Vector3 corner in new Vector3[] { new Vector3(0, 0, 0), new Vector3(10, 10, 0) })
				{
					Point point = map.WCtoDC(corner);
					doc.ToolStack.OnMouseMove(view, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, point.X, point.Y, 0), map);
					doc.ToolStack.OnMouseDown(view, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, point.X, point.Y, 0), map);
				}
			}
			finally
			{
				user.Dispose();
			}

			Assert.True(typed);
			Assert.Equal(3.0, terrain.GetHeight(5, 5), 3);
		}

		// A slope as Slope by rectangle inserts it, selected alone in the plan.
		private TerrainFormSlope SelectedSlope(IView view)
		{
			Document doc = view.Document;
			TerrainFormSlopeProperties props = new TerrainFormSlopeProperties();
			props.Rect = new Brivelin.CyMath.Geo2D.Rect2(3, -7, 5, 5);
			props.Height = 2;
			TerrainFormSlope slope = new TerrainFormSlope(doc, props);
			doc.Insert(slope, AECManager.GetEnvironment(doc).Terrain.TerrainObject.Foil, "Slope");
			doc.SelectObject(slope, true);
			return slope;
		}

		// The panel's Move with DX -1, DY 1 typed in its options and Ok: a slope has no solid, so
		// its move has no box corners to snap by; it moves by the typed offsets and Undo puts it back.
		[Fact]
		public void ASlopeMovesByTheOffsetsTypedInTheMovePanelAndIsUndone()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			TerrainFormSlope slope = SelectedSlope(view);

			doc.MoveSelection(view, false);
			ToolOptionsControl panel = doc.ToolStack.Peek().OptionsControl;
			doc.ToolStack.OnMouseMove(view, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 300, 300, 0), (IViewMapGeo)view.ViewMap);
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numDX", true)[0], "-1");
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numDY", true)[0], "1");
			((System.Windows.Forms.Button)panel.Controls.Find("btnOk", true)[0]).PerformClick();

			Assert.Equal(2, slope.Props.Rect.leftBottom.x, 9);
			Assert.Equal(-6, slope.Props.Rect.leftBottom.y, 9);
			doc.DocUndoManager.Undo();
			Assert.Equal(3, slope.Props.Rect.leftBottom.x, 9);
			Assert.Equal(-7, slope.Props.Rect.leftBottom.y, 9);
			doc.SelectObjects(null, true);
		}

		// The panel's Move with the mouse: the click hands the tool its point, as the view does.
		private static void MoveByTheMouseTo(IView view, double x, double y)
		{
			view.Document.MoveSelection(view, false);
			Tool tool = view.Document.ToolStack.Peek();
			Vector3 point = new Vector3(x, y, 0);
			tool.SetCurrentPoint(point, false);
			tool.CurrentTransferPoint = point;
			tool.TransferPoint();
		}

		// Moved by the mouse, a slope is gripped by its own corner (3,-7), not by the world's
		// origin: the click at (5,-8) puts that corner there; Undo and Redo are exact.
		[Fact]
		public void ASlopeMovedByTheMouseFollowsTheCursor()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			TerrainFormSlope slope = SelectedSlope(view);

			MoveByTheMouseTo(view, 5, -8);

			Assert.Equal(5, slope.Props.Rect.leftBottom.x, 9);
			Assert.Equal(-8, slope.Props.Rect.leftBottom.y, 9);
			doc.DocUndoManager.Undo();
			Assert.Equal(3, slope.Props.Rect.leftBottom.x, 9);
			doc.DocUndoManager.Redo();
			Assert.Equal(5, slope.Props.Rect.leftBottom.x, 9);
			doc.SelectObjects(null, true);
		}

		// A bed has a slab, so its box corners are offered: as offsets from its grip (-6,-7), the
		// first one none, so the click at (-5,-8) moves the bed by (1,-1).
		[Fact]
		public void ABedMovedByTheMouseFollowsTheCursorByItsBoxCorner()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			TerrainElementBedProperties props = new TerrainElementBedProperties();
			props.Poly.Points.Add(new Vector3(-6, -4, 0));
			props.Poly.Points.Add(new Vector3(-2, -4, 0));
			props.Poly.Points.Add(new Vector3(-2, -7, 0));
			props.Poly.Points.Add(new Vector3(-6, -7, 0));
			TerrainElementBed bed = new TerrainElementBed(doc, props);
			doc.Insert(bed, AECManager.GetEnvironment(doc).Terrain.TerrainObject.Foil, "Bed");
			doc.SelectObject(bed, true);

			MoveByTheMouseTo(view, -5, -8);

			Assert.Equal(-5, bed.Props.Poly.Points[0].x, 9);
			Assert.Equal(-5, bed.Props.Poly.Points[0].y, 9);
			doc.SelectObjects(null, true);
		}

		// Copy by point (CopySelection and Paste with a reference point, as the panel runs it) on
		// a slope and a height point with its label, as Height point places them, selected
		// together: the copies lie on the terrain's foil as their sources do, so the terrain takes
		// them, through Undo and Redo and in the file (they were put on the view's active foil,
		// the ground floor's plan).
		[Fact]
		public void TerrainElementsCopiedByPointLieOnTheTerrainsFoilAsTheirSources()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			TerrainFormSlope slope = SelectedSlope(view);
			BFoil terrainFoil = slope.Foil;
			TerrainFormHeightPoint point = new TerrainFormHeightPoint(doc, new TerrainFormHeightPointProperties(new Vector3(10, -7, 1)));
			new BHeightPointText(doc, point, view, point.Props.TextProps);
			doc.Insert(point, terrainFoil, "Height point");
			SelectionList selection = new SelectionList();
			foreach (IBaseObject obj in terrainFoil.BaseObjectList)
				if (!(obj is BTerrain))
					selection.Add(new Selection((BaseObject)obj, 0));
			doc.SelectObjects(selection, true);

			doc.CopySelection();
			doc.Paste(view, true);
			foreach (Vector3 at in new Vector3[] { new Vector3(3, -7, 0), new Vector3(-5, -7, 0) })
			{
				Point click = map.WCtoDC(at);
				doc.ToolStack.OnMouseMove(view, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, click.X, click.Y, 0), map);
				doc.ToolStack.OnMouseDown(view, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, click.X, click.Y, 0), map);
			}
			List<BaseObject> copies = new List<BaseObject>();
			foreach (IBaseObject obj in doc.SelectedObjects)
				copies.Add((BaseObject)obj);
			// the label comes as the pasted point's label, inserted with it (not on its own)
			Assert.Equal(2, copies.Count);
			copies.Add(((TerrainFormHeightPoint)copies.Find(copy => copy is TerrainFormHeightPoint)).Label);
			foreach (BaseObject copy in copies)
				Assert.Same(terrainFoil, copy.Foil);
			Assert.Equal(4, ((BTerrain)AECManager.GetEnvironment(doc).Terrain.TerrainObject).Elements.Count);

			// Its move, then its paste.
			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			Assert.Null(copies[0].Foil);
			doc.DocUndoManager.Redo();
			doc.DocUndoManager.Redo();
			foreach (BaseObject copy in copies)
				Assert.Same(terrainFoil, ((BaseObject)doc.FindBaseObjectByGuid(copy.ObjectGuid)).Foil);

			string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".cyp");
			try
			{
				Brivelin.CyCore.Serialization.DocumentWriter writer = new Brivelin.CyCore.Serialization.DocumentWriter();
				writer.WriterOptions["WithPreview"] = false;
				Assert.True(writer.Write(doc, fileName, false));
				Document loaded = new Brivelin.CyCore.Serialization.DocumentLoader().Load(fileName, new System.ComponentModel.EventHandlerList());
				BFoil loadedFoil = AECManager.GetEnvironment(loaded).Terrain.TerrainObject.Foil;
				foreach (BaseObject copy in copies)
					Assert.Same(loadedFoil, ((BaseObject)loaded.FindBaseObjectByGuid(copy.ObjectGuid)).Foil);
			}
			finally
			{
				System.IO.File.Delete(fileName);
			}
			doc.SelectObjects(null, true);
		}

		// A height point as Height point places it: its label shows its height beside it.
		private TerrainFormHeightPoint PlacedHeightPoint(IView view, Vector3 at)
		{
			TerrainFormHeightPoint point = new TerrainFormHeightPoint(view.Document, new TerrainFormHeightPointProperties(at));
			point.Props.TextProps.Text = "1.50 m";
			new BHeightPointText(view.Document, point, view, point.Props.TextProps);
			view.Document.Insert(point, AECManager.GetEnvironment(view.Document).Terrain.TerrainObject.Foil, "Height point");
			return point;
		}

		private static List<BHeightPointText> Labels(BFoil foil, BaseObject point)
		{
			List<BHeightPointText> labels = new List<BHeightPointText>();
			foreach (IBaseObject obj in foil.BaseObjectList)
				if (obj is BHeightPointText && ReferenceEquals(((BHeightPointText)obj).Parent, point))
					labels.Add((BHeightPointText)obj);
			return labels;
		}

		// A height point selected alone, Select objects > Multiple copy (2 copies, 1 m apart), then
		// Copy by point: each copy shows its height beside it as the placed one, also after Undo
		// and Redo (the copies had no label).
		[Fact]
		public void AHeightPointCopiedAloneShowsItsHeight()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			TerrainFormHeightPoint point = PlacedHeightPoint(view, new Vector3(10, -7, 1.5));
			BFoil terrainFoil = point.Foil;
			doc.SelectObject(point, true);

			doc.ToolStack.Push(new Brivelin.CyCore.Tools.MultiCopy.ToolMultiCopy(doc, view.ActiveFoil), false);
			ToolOptionsControl panel = doc.ToolStack.Peek().OptionsControl;
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numQuantity", true)[0], "2");
			Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)panel.Controls.Find("numDistance", true)[0], "1");
			((System.Windows.Forms.Button)panel.Controls.Find("btnOk", true)[0]).PerformClick();

			List<TerrainFormHeightPoint> copies = new List<TerrainFormHeightPoint>();
			foreach (IBaseObject obj in terrainFoil.BaseObjectList)
				if (obj is TerrainFormHeightPoint && obj != point)
					copies.Add((TerrainFormHeightPoint)obj);
			Assert.Equal(2, copies.Count);
			foreach (TerrainFormHeightPoint copy in copies)
			{
				BHeightPointText label = Assert.Single(Labels(terrainFoil, copy));
				Assert.Equal("1.50 m", label.TextProps.Text);
				Assert.Equal(0.0, new Vector2(label.Transformation.Matrix.Origin).GetDistanceTo(new Vector2(copy.GetAutoPosition(0))), 6);
			}
			doc.DocUndoManager.Undo();
			Assert.Empty(Labels(terrainFoil, copies[0]));
			doc.DocUndoManager.Redo();
			Assert.Single(Labels(terrainFoil, copies[0]));

			// and Copy by point: its label too goes on with it to the terrain's foil
			doc.SelectObject(point, true);
			doc.CopySelection();
			doc.Paste(view, true);
			TerrainFormHeightPoint pasted = Assert.IsType<TerrainFormHeightPoint>(Assert.Single(doc.SelectedObjects));
			Assert.Single(Labels(terrainFoil, pasted));
			doc.SelectObjects(null, true);
		}

		// A height point and its label, the label clicked first and the point added with Shift,
		// Edit > Copy, Edit > Paste and a click, then Undo of the move and of the paste: the log
		// stays clean (the label was removed with its point and once more by the paste's Undo:
		// "Trying to remove a base object that has no parent foil."), and Redo brings the copy
		// back with its label.
		[Fact]
		public void AHeightPointPastedWithItsLabelIsUndoneWithACleanLog()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			TerrainFormHeightPoint point = PlacedHeightPoint(view, new Vector3(10, -7, 1.5));
			BFoil terrainFoil = point.Foil;
			SelectionList selection = new SelectionList();
			selection.Add(new Selection(point.Label, 0));
			selection.Add(new Selection(point, 0));
			doc.SelectObjects(selection, true);

			long logged = Tests.CyAEC.ProgramStart.LogLength();
			doc.CopySelection();
			doc.Paste(view, true);
			foreach (Vector3 at in new Vector3[] { new Vector3(10, -7, 0), new Vector3(5, -7, 0) })
			{
				Point click = map.WCtoDC(at);
				doc.ToolStack.OnMouseMove(view, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, click.X, click.Y, 0), map);
				doc.ToolStack.OnMouseDown(view, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, click.X, click.Y, 0), map);
			}
			TerrainFormHeightPoint copy = null;
			foreach (IBaseObject obj in terrainFoil.BaseObjectList)
				if (obj is TerrainFormHeightPoint && obj != point)
					copy = (TerrainFormHeightPoint)obj;
			Assert.Single(Labels(terrainFoil, copy));

			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			Assert.Null(copy.Foil);
			Assert.DoesNotContain("no parent foil", Tests.CyAEC.ProgramStart.LoggedSince(logged));
			doc.DocUndoManager.Redo();
			doc.DocUndoManager.Redo();
			Assert.Same(terrainFoil, copy.Foil);
			Assert.Single(Labels(terrainFoil, copy));
			Assert.Single(Labels(terrainFoil, point));
			Assert.DoesNotContain("no parent foil", Tests.CyAEC.ProgramStart.LoggedSince(logged));
			doc.SelectObjects(null, true);
		}

		// A terrain form moves its plan outline only: the panel offers no rotation for it, and
		// still its moves and copies.
		[Fact]
		public void ASelectedSlopeIsOfferedMovesAndCopiesButNoRotation()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			SelectedSlope(view);

			Modifications mods = doc.GetSelectedObjectsModifications();
			Assert.Equal((Modifications)0, mods & (Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ));
			Assert.Equal(Modifications.MoveX | Modifications.MoveY, mods & (Modifications.MoveX | Modifications.MoveY));
			Assert.Equal(Modifications.Copy, mods & Modifications.Copy);
			doc.SelectObjects(null, true);
		}

		// A click of a point tool: the point handed to the tool, as the view does.
		private static void Click(Tool tool, double x, double y)
		{
			Vector3 point = new Vector3(x, y, 0);
			tool.SetCurrentPoint(point, false);
			tool.CurrentTransferPoint = point;
			tool.TransferPoint();
		}

		// Path by spline: three clicks and Enter make a path that runs up to the last click; one
		// click more and the panel's Finish make none, and the tool ends as usual.
		[Fact]
		public void ASplinePathRunsToItsLastPointAndFinishWithOnePointMakesNone()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			BTerrain terrain = (BTerrain)AECManager.GetEnvironment(doc).Terrain.TerrainObject;
			TerrainElementPathToolSpline tool = new TerrainElementPathToolSpline(doc, view.ActiveFoil, "Path", null, Tool.ExclusiveMode.Exclusive);
			Click(tool, 0, 0);
			Click(tool, 4, 0);
			Click(tool, 4, 4);
			tool.OnKeyDown(view, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter), (IViewMapGeo)view.ViewMap);

			TerrainElementPath path = (TerrainElementPath)Assert.Single(terrain.Elements);
			Vector3 end = path.Props.Poly.Points[path.Props.Poly.PointCount - 1];
			Assert.Equal(4.0, end.x, 9);
			Assert.Equal(4.0, end.y, 9);

			Click(tool, 8, 8);
			Assert.Equal(Tool.Result.Done, tool.Finish(false));
			Assert.Single(terrain.Elements);
		}

		// Bed by polygon: two clicks and the panel's Finish make no bed, as no outline is drawn.
		[Fact]
		public void ABedFinishedWithTwoPointsIsNotInserted()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			TerrainElementBedToolPolygon tool = new TerrainElementBedToolPolygon(doc, view.ActiveFoil, "Bed", null, Tool.ExclusiveMode.Exclusive);
			Click(tool, 0, 0);
			Click(tool, 4, 0);
			tool.Finish(false);
			Assert.Empty(((BTerrain)AECManager.GetEnvironment(doc).Terrain.TerrainObject).Elements);
		}

		// Terrace, pond, river by polyline and estate by polygon: too few clicks for an outline
		// and the panel's Finish make none (the outline's duplicate removal threw), and the tool
		// ends as usual.
		[Fact]
		public void AnOutlineFinishedWithTooFewPointsIsNotInserted()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ToolPolygon[] tools =
			{
				new TerrainElementTerraceToolPolygon(doc, view.ActiveFoil, "Terrace", null, Tool.ExclusiveMode.Exclusive),
				new TerrainElementWaterToolPolygon(doc, view.ActiveFoil, "Pond", null, Tool.ExclusiveMode.Exclusive),
				new TerrainElementRiverToolPolygon(doc, view.ActiveFoil, "River", null, Tool.ExclusiveMode.Exclusive),
				new EstateToolPolygon(doc, view.ActiveFoil, "Estate", null, Tool.ExclusiveMode.Exclusive),
			};
			foreach (ToolPolygon tool in tools)
			{
				Click(tool, 0, 0);
				if (tool.Poly.Closed)
					Click(tool, 4, 0);
				Assert.Equal(Tool.Result.Done, tool.Finish(false));
			}
			Assert.Empty(((BTerrain)AECManager.GetEnvironment(doc).Terrain.TerrainObject).Elements);
			foreach (IBaseObject obj in AECManager.GetEnvironment(doc).Terrain.TerrainObject.Foil.BaseObjectList)
				Assert.IsNotType<BEstate>(obj);
		}

		// A height point far out in the plan, its dialog (as Height point opens it after the click)
		// with a height typed and OK: the point gets the height and stays where it was placed.
		[Fact]
		public void AHeightPointFarOutKeepsItsPlaceThroughItsDialog()
		{
			IView view = NewPlan();
			TerrainFormHeightPoint point = new TerrainFormHeightPoint(view.Document, new TerrainFormHeightPointProperties(new Vector3(1500, 150, 1)));
			bool pressed = false;
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
			user.Tick += delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (pressed || !form.Visible || form.Controls.Find("numX", true).Length == 0)
						continue;
					pressed = true;
					Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)form.Controls.Find("numHeight", true)[0], "2");
					((System.Windows.Forms.Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
					return;
				}
			};
			user.Start();
			try
			{
				Assert.Equal(System.Windows.Forms.DialogResult.OK, point.ShowDialog());
			}
			finally
			{
				user.Dispose();
			}
			Assert.Equal(2.0, point.Props.Point.z, 9);
			Assert.Equal(1500.0, point.Props.Point.x, 9);
			Assert.Equal(150.0, point.Props.Point.y, 9);
		}

		// A river's page (Water > River by polyline, its properties) with a width typed: the width
		// goes into the river's data and marks it changed, as the dialog's preview and Apply need.
		[Fact]
		public void AWidthTypedOnTheRiverPageMarksTheRiversDataChanged()
		{
			ProgramStart.NewDocument();
			TerrainElementWaterProperties props = new TerrainElementWaterProperties(false);
			props.Style = TerrainElementWater.Style.River;
			using (TerrainElementRiverPropertiesPage page = new TerrainElementRiverPropertiesPage())
			{
				page.SetDataReference(props);
				Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)page.Controls.Find("numWidth", true)[0], "3");
			}
			Assert.Equal(3.0, props.Width, 9);
			Assert.True(props.Changed);
		}

		// A terrace's page with its material's colour picked and OK'd in the colour dialog: the
		// terrace's data is marked changed, as the dialog's preview and Apply need.
		[Fact]
		public void AColourPickedOnTheTerracePageMarksTheTerracesDataChanged()
		{
			ProgramStart.NewDocument();
			TerrainElementTerraceProperties props = new TerrainElementTerraceProperties(true);
			bool picked = false;
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
			user.Tick += delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
					foreach (System.Windows.Forms.Control c in form.Controls)
						if (!picked && form.Visible && c is System.Windows.Forms.Button && c.Text == "OK")
						{
							picked = true;
							((System.Windows.Forms.Button)c).PerformClick();
							return;
						}
			};
			using (TerrainElementTerracePropertiesPage page = new TerrainElementTerracePropertiesPage())
			{
				page.SetDataReference(props);
				typeof(TerrainElementTerracePropertiesPage).GetMethod("OnInitDialogPage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(page, new object[] { page, new Brivelin.CyGUI.Base.CyInitDialogEventArgs(props) });
				user.Start();
				try
				{
					foreach (System.Windows.Forms.Control c in page.Controls.Find("aecMaterialSelector", true)[0].Controls)
						if (c is System.Windows.Forms.Button)
							((System.Windows.Forms.Button)c).PerformClick();
				}
				finally
				{
					user.Dispose();
				}
			}
			Assert.True(picked);
			Assert.True(props.Changed);
		}

		[Fact]
		public void SurfaceByRectangleIsInsertedIntoThePlanWithItsSolid()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = AECManager.GetEnvironment(doc).Terrain.TerrainObject.Foil;
			// As ToolSurfaceRectangle after the plane of the top view was chosen.
			Plane plane = new Plane(Vector3.unitZ, new Vector3(0, 0, 0));
			Poly3Ex outline = new Poly3Ex();
			outline.Contours.Add(Poly3.CreateShapeRectangular(new Vector3(0, 0, 0), new Vector3(4, 2, 0), plane.Normal));
			Poly3ExList contours = new Poly3ExList();
			contours.Add(new Poly3Ex(outline));

			BaseSurface surface = new BaseSurface(doc, contours, new SurfaceProperties(), new List<Guid>(), plane);
			doc.Insert(surface, foil, "Insert");
			Assert.Same(foil, surface.Foil);

			// As the surface's dialog does on OK.
			surface.ConstructSolidGeometry();
			Assert.NotEmpty(surface.Solids);
		}

		// The surface elements page with a thickness and a height typed and OK: the properties
		// give back each value under its own name.
		[Fact]
		public void TheSurfaceElementsPageKeepsTheTypedThicknessAndHeightApart()
		{
			ProgramStart.NewDocument();
			SurfaceElementsProperties props = new SurfaceElementsProperties();
			using (SurfaceElementsPropertiesPage page = new SurfaceElementsPropertiesPage())
			{
				page.SetDataReference(props);
				Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)page.Controls.Find("numSubElementThickness", true)[0], "2");
				Tests.CyCore.SettingsTests.Type((Brivelin.CyGUI.Controls.NumericEditor)page.Controls.Find("numSubElementHeight", true)[0], "5");
				typeof(SurfaceElementsPropertiesPage).GetMethod("OnFinishingDialogPage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(page, new object[] { page, new Brivelin.CyGUI.Base.CyFinishDialogEventArgs(System.Windows.Forms.DialogResult.OK) });
			}
			Assert.Equal(2.0, props.Thickness, 9);
			Assert.Equal(5.0, props.Height, 9);
		}

		[Fact]
		public void NewDocumentsTerrainHasTheFacesSurfaceOnAPlanePicksInA3DView()
		{
			Document doc = ProgramStart.NewDocument();
			BTerrain terrain = (BTerrain) AECManager.GetEnvironment(doc).Terrain.TerrainObject;
			// The 3D view's snap (ToolSurfacePlane) hits only the faces of the terrain's scene node.
			Assert.NotEmpty(terrain.Solids);
		}
	}
}
