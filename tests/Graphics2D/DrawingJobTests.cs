using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.Graphics2D;
using Brivelin.PlugIns.Graphics2D.Editing;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.Graphics2D
{
	/// <summary>
	/// The 2D graphics of the plan as the main window runs them: the drawing and edit tools of Brivelin.PlugIns.Graphics2D
	/// on the document's tool stack, the selection's modification tools, the property pages and a
	/// symbol of the catalog dropped onto the plan.
	/// </summary>
	public class DrawingJobTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public DrawingJobTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window != null)
				return;
			window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			mainWindowField.SetValue(null, window);
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		static IView NewPlan()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			return (IView)window.ActiveMdiChild;
		}

		static void Press(IView view, int x, int y)
		{
			view.Document.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, x, y, 0), (IViewMapGeo)view.ViewMap);
			view.Document.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0), (IViewMapGeo)view.ViewMap);
		}

		static int Count<T>(IView view)
		{
			int count = 0;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
				if (obj is T)
					count++;
			return count;
		}

		static BaseLine Line(IView view, double x1, double x2, double y)
		{
			BaseLine line = new BaseLine(view.Document, false, new Vector3(x1, y, 0), new Vector3(x2, y, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			view.Document.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
			return line;
		}

		[Fact]
		public void EllipseByTwoCornersIsMadeOfTwoClicksAndTheToolWaitsForTheNext()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			doc.ToolStack.Push(new EllipseTool(doc, view.ActiveFoil, "Ellipse", null, Tool.ExclusiveMode.None, 2, ToolEllipse.EllipseType.A1A2, false), true);

			// The tool answers its first point with Failed: it stays for the second.
			Press(view, 100, 100);
			Assert.IsType<EllipseTool>(doc.ToolStack.Peek());
			Press(view, 180, 140);

			Assert.Equal(1, Count<BaseEllipse>(view));
			Assert.IsType<EllipseTool>(doc.ToolStack.Peek());
		}

		// Arc by centre, start and end: the first point is the centre, as its status text asks; Arc by
		// two points of the diameter and end: the first two points span the diameter, as its status
		// text shows the centre (each menu entry drew the other's arc), and as its name says (it was
		// named "by start, end and centre": its first point is not on the arc, its third is the end).
		[Fact]
		public void EachArcToolOfTheMenuDrawsTheArcItsStatusTextGives()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			foreach (ToolArc.ArcType type in new[] { ToolArc.ArcType.ThreePointsAngle, ToolArc.ArcType.MidPointAngle })
			{
				doc.ToolStack.Push(new ArcTool(doc, view.ActiveFoil, "Arc", null, Tool.ExclusiveMode.None, 3, type), true);
				foreach (Vector3 point in new[] { new Vector3(-40, -30, 0), new Vector3(-20, -30, 0), new Vector3(-40, -10, 0) })
				{
					System.Drawing.Point click = map.WCtoDC(point);
					Press(view, click.X, click.Y);
				}
				doc.ToolStack.AbortAllTools();
			}

			BaseArc[] arcs = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<BaseArc>(view.ActiveFoil.BaseObjectList));
			Assert.Equal(2, arcs.Length);
			Assert.InRange(arcs[0].Arc.Center.GetDistanceTo(new Vector3(-40, -30, 0)), 0.0, 1.0);
			Assert.InRange(arcs[0].Arc.RadiusX, 19.0, 21.0);
			Assert.InRange(arcs[1].Arc.Center.GetDistanceTo(new Vector3(-30, -30, 0)), 0.0, 1.0);
			Assert.InRange(arcs[1].Arc.RadiusX, 9.0, 11.0);
			Assert.Contains("diameter", Brivelin.PlugIns.Graphics2D.ResourceHelper.GetString("ArcHow3"));
		}

		[Fact]
		public void ParallelCopyOfAChosenLineShowsItsPanelAndItsOkMakesTheCopies()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			BaseLine line = Line(view, 0, 4, 0);
			ToolCopyParallel copy = new ToolCopyParallel(doc, view.ActiveFoil, null);
			doc.ToolStack.Push(copy, false);

			// The chooser hands the line down: the copy builds its panel from it and shows it.
			copy.ResultingObject = line;
			copy.OnDataReceived(Tool.Result.Object);
			ToolCopyParallelOptionsControl panel = Assert.IsType<ToolCopyParallelOptionsControl>(copy.OptionsControl);
			Assert.IsType<ToolOptionsWindow>(panel.Parent);

			typeof(ToolCopyParallelOptionsControl).GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { panel, EventArgs.Empty });
			Assert.Equal(2, Count<BaseLine>(view));
			Assert.True(doc.ToolStack.IsEmpty);
		}

		[Fact]
		public void TrimmedLineLosesThePartOnThePickedSideOfTheCuttingEdgeAndAShortOneGrowsToIt()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			BaseLine line = Line(view, 0, 40, 0);
			BaseLine edge = new BaseLine(doc, false, new Vector3(20, -10, 0), new Vector3(20, 10, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(edge, view.ActiveFoil, Document.UndoMode.None, false);

			// The line to trim is chosen first; a click on the cutting edge previews, a click on the
			// side to cut off trims there.
			doc.ToolStack.Push(new ToolTrimLines(doc, view.ActiveFoil, line), true);
			System.Drawing.Point onEdge = map.WCtoDC(new Vector3(20, 5, 0)), right = map.WCtoDC(new Vector3(30, 5, 0));
			Press(view, onEdge.X, onEdge.Y);
			Press(view, right.X, right.Y);
			Assert.Equal(0.0, line.StartPoint.x, 3);
			Assert.Equal(20.0, line.EndPoint.x, 3);

			// A line short of the edge is extended to it by one click.
			BaseLine shortLine = Line(view, 0, 10, -5);
			doc.ToolStack.Push(new ToolTrimLines(doc, view.ActiveFoil, shortLine), true);
			Press(view, onEdge.X, onEdge.Y);
			Assert.Equal(0.0, shortLine.StartPoint.x, 3);
			Assert.Equal(20.0, shortLine.EndPoint.x, 3);
		}

		// Reactivated while a 3D view is the active one (a tool above it ended there), Trim lines
		// keeps its plan and trims there (it took the 3D view, without a 2D view manager).
		[Fact]
		public void TrimLinesReactivatedWhileA3DViewIsActiveStillTrimsInItsPlan()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			BaseLine line = Line(view, 0, 40, 0);
			doc.Insert(new BaseLine(doc, false, new Vector3(20, -10, 0), new Vector3(20, 10, 0), new Line2DProperties(typeof(BaseLine), 0), true), view.ActiveFoil, Document.UndoMode.None, false);
			doc.ToolStack.Push(new ToolTrimLines(doc, view.ActiveFoil, line), true);

			// As MDIParent.Main: the scene manager that the 3D views draw with.
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			Brivelin.CyCore.Application.DocManager.New3DView();
			doc.ToolStack.Push(new ToolChooseObject(doc, view.ActiveFoil, string.Empty), true);
			doc.ToolStack.Pop(Tool.Result.Abort);

			System.Drawing.Point onEdge = map.WCtoDC(new Vector3(20, 5, 0)), right = map.WCtoDC(new Vector3(30, 5, 0));
			Press(view, onEdge.X, onEdge.Y);
			Press(view, right.X, right.Y);
			Assert.Equal(20.0, line.EndPoint.x, 3);
		}

		[Fact]
		public void TrimmedPolygonLosesItsSideParallelToTheCuttingEdgeOnThePickedSide()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			BasePoly poly = new BasePoly(doc, false, Brivelin.CyMath.Geo3D.Poly3.CreateShapeRectangular(new Vector3(0, 0, 0), new Vector3(40, 20, 0)), new Filled2DProperties(typeof(BasePoly), 0), true, true);
			doc.Insert(poly, view.ActiveFoil, Document.UndoMode.None, false);
			doc.Insert(new BaseLine(doc, false, new Vector3(20, -10, 0), new Vector3(20, 30, 0), new Line2DProperties(typeof(BaseLine), 0), true), view.ActiveFoil, Document.UndoMode.None, false);

			// The right side of the rectangle goes with the picked side; the left half stays closed.
			doc.ToolStack.Push(new ToolTrimLines(doc, view.ActiveFoil, poly), true);
			System.Drawing.Point onEdge = map.WCtoDC(new Vector3(20, 5, 0)), right = map.WCtoDC(new Vector3(30, 5, 0));
			Press(view, onEdge.X, onEdge.Y);
			Press(view, right.X, right.Y);
			Assert.Equal(1, Count<BasePoly>(view));
			Assert.True(poly.Polygon.Closed);
			Assert.Equal(4, poly.Polygon.PointCount);
			foreach (Vector3 point in poly.Polygon.Points)
				Assert.InRange(point.x, -1e-3, 20 + 1e-3);
		}

		[Fact]
		public void TrimmedPolygonKeepsItsEdgeStartingOnTheCuttingEdgeOnTheKeptSide()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			// A house with its apex (10,25) on the cutting edge, drawn downward: the roof edge from
			// the apex to (0,15) lies west, the side that stays.
			Vector3List house = new Vector3List { new Vector3(0, 0, 0), new Vector3(20, 0, 0), new Vector3(20, 15, 0), new Vector3(10, 25, 0), new Vector3(0, 15, 0) };
			BasePoly poly = new BasePoly(doc, false, new Poly3(house, true), new Filled2DProperties(typeof(BasePoly), 0), true, true);
			doc.Insert(poly, view.ActiveFoil, Document.UndoMode.None, false);
			doc.Insert(new BaseLine(doc, false, new Vector3(10, 40, 0), new Vector3(10, -10, 0), new Line2DProperties(typeof(BaseLine), 0), true), view.ActiveFoil, Document.UndoMode.None, false);

			doc.ToolStack.Push(new ToolTrimLines(doc, view.ActiveFoil, poly), true);
			System.Drawing.Point onEdge = map.WCtoDC(new Vector3(10, 35, 0)), east = map.WCtoDC(new Vector3(30, 10, 0));
			Press(view, onEdge.X, onEdge.Y);
			Press(view, east.X, east.Y);
			Assert.Equal(4, poly.Polygon.PointCount);
			foreach (Vector3 point in poly.Polygon.Points)
				Assert.InRange(point.x, -1e-3, 10 + 1e-3);
		}

		[Fact]
		public void AnOpenPolylineTrimmedIntoTwoPiecesIsWholeAndAloneAgainAfterBothUndoSteps()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			// A U, and a cutting edge across both legs: cut off below the edge, the U leaves the top
			// of one leg (the U itself, step 1) and the top of the other (inserted, step 2).
			Vector3List u = new Vector3List { new Vector3(0, 40, 0), new Vector3(0, 0, 0), new Vector3(40, 0, 0), new Vector3(40, 40, 0) };
			BasePoly poly = new BasePoly(doc, false, new Poly3(u, false), new Filled2DProperties(typeof(BasePoly), 0), true, true);
			doc.Insert(poly, view.ActiveFoil, Document.UndoMode.None, false);
			BaseLine edge = new BaseLine(doc, false, new Vector3(-20, 20, 0), new Vector3(60, 20, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(edge, view.ActiveFoil, Document.UndoMode.None, false);

			doc.ToolStack.Push(new ToolTrimLines(doc, view.ActiveFoil, poly), true);
			System.Drawing.Point onEdge = map.WCtoDC(new Vector3(20, 20, 0)), below = map.WCtoDC(new Vector3(20, 10, 0));
			Press(view, onEdge.X, onEdge.Y);
			Press(view, below.X, below.Y);
			Assert.Equal(2, Count<BasePoly>(view));

			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			BasePoly whole = Assert.Single(System.Linq.Enumerable.OfType<BasePoly>(view.ActiveFoil.BaseObjectList));
			Assert.Equal(4, whole.Polygon.PointCount);
			doc.DocUndoManager.Redo();
			doc.DocUndoManager.Redo();
			Assert.Equal(2, Count<BasePoly>(view));
		}

		// A line from 0 to 40 crossed at 10 and 30, split by a click on its middle piece.
		static BaseLine SplitLineInTwo(IView view)
		{
			Document doc = view.Document;
			BaseLine line = Line(view, 0, 40, 0);
			foreach (double x in new[] { 10.0, 30.0 })
				doc.Insert(new BaseLine(doc, false, new Vector3(x, -10, 0), new Vector3(x, 10, 0), new Line2DProperties(typeof(BaseLine), 0), true), view.ActiveFoil, Document.UndoMode.None, false);

			doc.ToolStack.Push(new ToolSplitLines(doc, view.ActiveFoil, line), true);
			System.Drawing.Point middle = ((ViewMap2D)view.ViewMap).WCtoDC(new Vector3(20, 0, 0));
			Press(view, middle.X, middle.Y);
			return line;
		}

		[Fact]
		public void SplitLineLosesThePickedPieceBetweenTheLinesCrossingIt()
		{
			IView view = NewPlan();
			BaseLine line = SplitLineInTwo(view);

			// The line keeps the first piece; the last becomes a line of its own.
			Assert.Equal(4, Count<BaseLine>(view));
			Assert.Equal(0.0, line.StartPoint.x, 3);
			Assert.Equal(10.0, line.EndPoint.x, 3);
			bool last = false;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
			{
				BaseLine piece = obj as BaseLine;
				last |= piece != null && Math.Abs(piece.StartPoint.x - 30) < 1e-3 && Math.Abs(piece.EndPoint.x - 40) < 1e-3;
			}
			Assert.True(last);
		}

		// A line touched only at its end by a line joined to it has nothing to split: a click leaves
		// it whole (the touch made a piece of no length there, and the click cut the line to it).
		[Fact]
		public void SplitLineTouchedOnlyAtItsEndByAJoinedLineStaysWhole()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			BaseLine line = Line(view, 0, 40, 0);
			doc.Insert(new BaseLine(doc, false, new Vector3(40, 0, 0), new Vector3(40, 10, 0), new Line2DProperties(typeof(BaseLine), 0), true), view.ActiveFoil, Document.UndoMode.None, false);

			doc.ToolStack.Push(new ToolSplitLines(doc, view.ActiveFoil, line), true);
			System.Drawing.Point middle = ((ViewMap2D)view.ViewMap).WCtoDC(new Vector3(20, 0, 0));
			Press(view, middle.X, middle.Y);

			Assert.Equal(0.0, line.StartPoint.x, 3);
			Assert.Equal(40.0, line.EndPoint.x, 3);
		}

		[Fact]
		public void ALineSplitIntoTwoPiecesIsWholeAndAloneAgainAfterBothUndoSteps()
		{
			IView view = NewPlan();
			SplitLineInTwo(view);

			view.Document.DocUndoManager.Undo();
			view.Document.DocUndoManager.Undo();
			Assert.Equal(3, Count<BaseLine>(view));
			Assert.Contains(view.ActiveFoil.BaseObjectList, obj => obj is BaseLine && ((BaseLine)obj).EndPoint.x - ((BaseLine)obj).StartPoint.x > 39.999);
		}

		[Fact]
		public void ASelected2DObjectCanBeMovedAndCopiedFromTheHowToolbar()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			BaseLine line = Line(view, 0, 4, 0);
			doc.SelectObject(line, true);

			Modifications mods = doc.GetSelectedObjectsModifications();
			Assert.Equal(Modifications.Move, mods & Modifications.Move);
			Assert.Equal(Modifications.Copy, mods & Modifications.Copy);
			Assert.Equal((Modifications)0, mods & Modifications.RotateZ);
			UltraToolbarsManager toolbars = (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			ToolsCollection how = toolbars.Toolbars["How"].Tools;
			Assert.Equal(DefaultableBoolean.True, how["MoveSelection"].InstanceProps.Visible);
			Assert.Equal(DefaultableBoolean.True, how["CopySelectionPoint"].InstanceProps.Visible);
			Assert.Equal(DefaultableBoolean.True, how["RotateSelectionViewPlane"].InstanceProps.Visible);
		}

		[Fact]
		public void AWidthTypedOnTheFillPageIsWrittenToTheRectanglesProperties()
		{
			Filled2DProperties props = new Filled2DProperties(typeof(BaseRect), 0, Filled2DType.Rectangle);
			props.Width = 19.0;
			using (Filled2DPropertyPage page = new Filled2DPropertyPage())
			{
				page.SetDataReference(props);
				Brivelin.CyGUI.Controls.NumericEditor width = (Brivelin.CyGUI.Controls.NumericEditor)page.Controls.Find("numWidth", true)[0];
				TextBox field = null;
				foreach (Control control in width.Controls)
					field = field ?? control as TextBox;
				field.Text = "10";
				typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field, new object[] { EventArgs.Empty });
			}
			Assert.Equal(10.0, props.Width, 6);
		}

		[Fact]
		public void ASymbolSavedFromThePlanIsDroppedFromTheCatalogAndPlacedByAClick()
		{
			IView view = NewPlan();
			string symbol = Path.Combine(Path.GetTempPath(), "symbol-" + Guid.NewGuid().ToString("N") + ".cys");
			try
			{
				// Written as "Save selection as symbol" writes the selection; the catalog drags its path as text.
				view.Document.SelectObject(Line(view, 0, 2, 0), true);
				PersistentSymbol selection = new PersistentSymbol(((ViewMan2D)view.ViewMap.ViewMan).GetSelectedV2DObjects(true));
				Assert.True(new SymbolWriter().Write(selection, symbol, null));
				DataObject data = new DataObject(symbol);
				view.ViewMap.OnDragEnter(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.None));
				view.ViewMap.OnDragDrop(view, new DragEventArgs(data, 0, 100, 120, DragDropEffects.All, DragDropEffects.Copy));
				Press(view, 100, 120);

				Assert.Equal(1, Count<BSymbol>(view));
			}
			finally
			{
				File.Delete(symbol);
			}
		}

		// Trim two lines: once the line and the cutting line are picked the tool waits for the side
		// to cut off (its NoPoint goes on) and trims there; two parallel lines meet nowhere, and the
		// tool trims nothing (their preview threw).
		[Fact]
		public void TrimTwoLinesWaitsForTheSideToCutOffAndTrimsNothingOnParallelLines()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			BaseLine line = Line(view, 0, 40, 0);
			BaseLine edge = new BaseLine(doc, false, new Vector3(20, -10, 0), new Vector3(20, 10, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			doc.Insert(edge, view.ActiveFoil, Document.UndoMode.None, false);
			ToolTrimTwoLines trim = new ToolTrimTwoLines(doc, view.ActiveFoil, line);
			doc.ToolStack.Push(trim, true);

			System.Drawing.Point onEdge = map.WCtoDC(new Vector3(20, -5, 0)), side = map.WCtoDC(new Vector3(30, 5, 0));
			Press(view, onEdge.X, onEdge.Y);
			Assert.Same(trim, doc.ToolStack.Peek());
			Press(view, side.X, side.Y);
			Assert.Equal(20.0, line.EndPoint.x, 3);
			Assert.True(Math.Abs(edge.StartPoint.y) < 1e-3 || Math.Abs(edge.EndPoint.y) < 1e-3);
			Assert.True(doc.ToolStack.IsEmpty);

			BaseLine a = Line(view, 0, 40, -30), b = Line(view, 0, 40, -40);
			ToolTrimTwoLines parallel = new ToolTrimTwoLines(doc, view.ActiveFoil, a);
			doc.ToolStack.Push(parallel, true);
			System.Drawing.Point onB = map.WCtoDC(new Vector3(10, -40, 0)), between = map.WCtoDC(new Vector3(10, -35, 0));
			Press(view, onB.X, onB.Y);
			Press(view, between.X, between.Y);
			Assert.Equal(40.0, a.EndPoint.x, 3);
			Assert.Equal(40.0, b.EndPoint.x, 3);
		}

		// Snap on: a line started a few pixels beside another line's end starts exactly on that
		// end (the point the view snapped to); with Snap off it starts where clicked.
		[Fact]
		public void WithSnapOnALineClickedBesideAnotherLinesEndStartsOnThatEnd()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			BaseLine first = Line(view, 0, 10, 0);
			System.Drawing.Point end = map.WCtoDC(first.EndPoint), far = map.WCtoDC(new Vector3(30, 30, 0));
			bool snap = Brivelin.CyCore.Application.Settings.Snap.Enabled;
			try
			{
				foreach (bool on in new[] { true, false })
				{
					Brivelin.CyCore.Application.Settings.Snap.Enabled = on;
					doc.ToolStack.Push(new LineTool(doc, view.ActiveFoil), true);
					Press(view, end.X + 3, end.Y + 2);
					Press(view, far.X, far.Y);
					doc.ToolStack.AbortAllTools();
					BaseLine second = (BaseLine)view.ActiveFoil.BaseObjectList[view.ActiveFoil.BaseObjectList.Count - 1];
					Assert.Equal(on, second.StartPoint.NearEqual(first.EndPoint));
				}
			}
			finally
			{
				Brivelin.CyCore.Application.Settings.Snap.Enabled = snap;
			}
		}

		// Rotate about a point in the plan, "Rot left 90" on its panel: the line turns counter-clockwise
		// (the plan negated the angle, and it turned clockwise).
		[Fact]
		public void RotateLeft90OnThePanelTurnsTheSelectionCounterClockwise()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			BaseLine line = Line(view, 0, 10, 0);
			doc.SelectObject(line, true);
			doc.RotateSelectionInViewPlane(view, true);
			System.Drawing.Point center = map.WCtoDC(line.StartPoint), axis = map.WCtoDC(line.EndPoint);
			Press(view, center.X, center.Y);
			Press(view, axis.X, axis.Y);

			Control panel = doc.ToolStack.Peek().OptionsControl;
			((Button)panel.Controls.Find("btnRotLeft90", true)[0]).PerformClick();
			Assert.Equal(0.0, line.EndPoint.x, 3);
			Assert.Equal(10.0, line.EndPoint.y, 3);
		}

		// Ungroup, and an undone Group: the lines select one by one again (they kept the removed
		// group and selected together).
		[Fact]
		public void UngroupedLinesAndThoseOfAnUndoneGroupSelectOneByOne()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			BaseLine a = Line(view, 0, 10, 0), b = Line(view, 0, 10, 5);
			doc.SelectObject(a, true);
			doc.SelectObject(b, false);
			doc.GroupSelectedObjects(view);
			Assert.NotNull(a.Group);

			doc.UngroupSelectedObjects(view);
			Assert.Null(a.Group);
			Assert.Null(b.Group);
			doc.SelectObject(a, true);
			Assert.Equal(1, doc.SelectedObjects.Count);

			doc.SelectObject(b, false);
			doc.GroupSelectedObjects(view);
			Assert.Same(a.Group, b.Group);
			doc.DocUndoManager.Undo();
			Assert.Null(a.Group);
			Assert.Null(b.Group);
		}

		// Properties... of two selected lines: each line's node in the tree holds the line's own page
		// (it stood apart at the top, without a caption to choose it by), and a length typed there is
		// applied to that line on OK.
		[Fact]
		public void PropertiesOfTwoLinesShowEachLinesPageUnderItsNodeAndApplyItOnOk()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			BaseLine a = Line(view, 0, 4, 0), b = Line(view, 0, 4, 5);
			doc.SelectObject(a, true);
			doc.SelectObject(b, false);
			// The plug-in adds the 2D pages through the handler its Initialize joins (the plug-in
			// itself is started by its own test, and can be started once a run).
			Delegate pages = (Delegate)typeof(BaseProperties).GetField("addingDialogPages", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Brivelin.CyGUI.Base.AddDialogPagesEventHandler handler = null;
			if (pages == null || !Array.Exists(pages.GetInvocationList(), d => d.Method.DeclaringType == typeof(Brivelin.PlugIns.Graphics2D.Graphics2D)))
				BaseProperties.AddingDialogPages += handler = (Brivelin.CyGUI.Base.AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(Brivelin.CyGUI.Base.AddDialogPagesEventHandler),
					typeof(Brivelin.PlugIns.Graphics2D.Graphics2D).GetMethod("onAddingControlPages", BindingFlags.NonPublic | BindingFlags.Static));
			int members = -1;
			Line2DPropertyPage page = null;
			string caption = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Brivelin.CyGUI.Base.CyTreeDialog dialog = null;
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					dialog = (form as Brivelin.CyGUI.Base.CyTreeDialog) ?? dialog;
				if (dialog == null || !dialog.Visible)
					return;
				timer.Stop();
				Brivelin.CyGUI.Base.CyPageNodeCollection nodes = dialog.PageContainer.PageNodes;
				members = nodes.Count;
				if (nodes[1].PageNodes.Count > 0)
				{
					dialog.PageContainer.SelectedPageNode = nodes[1].PageNodes[0];
					page = nodes[1].PageNodes[0].DialogPage as Line2DPropertyPage;
					// The member's child node is named by its page's caption.
					caption = nodes[1].PageNodes[0].Text;
				}
				if (page != null)
				{
					TextBox field = null;
					foreach (Control control in page.Controls.Find("numLength", true)[0].Controls)
						field = field ?? control as TextBox;
					field.Text = "2";
					typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field, new object[] { EventArgs.Empty });
				}
				(page != null ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
			};
			timer.Start();
			doc.PropertiesDialog(view.ViewMap);
			timer.Dispose();
			if (handler != null)
				BaseProperties.AddingDialogPages -= handler;
			Assert.Equal(2, members);
			Assert.NotNull(page);
			Assert.Equal("Line", caption);
			Assert.Equal(2.0, b.Length, 6);
			Assert.Equal(4.0, a.Length, 6);
		}

		// Properties... of a rectangle, a click on its Border box: the line dialog opens on the
		// border, and the colour, pen style and width chosen there are the rectangle's after both
		// OKs (the box only drew the border).
		[Fact]
		public void TheBorderEditedFromTheRectanglesBorderBoxIsTheRectanglesOnOk()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			BaseRect rect = new BaseRect(doc, false, new Vector3(0, 5, 0), new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 5, 0),
				new Filled2DProperties(typeof(BaseRect), 0, Filled2DType.Rectangle), true);
			doc.Insert(rect, view.ActiveFoil, Document.UndoMode.None, false);
			doc.SelectObject(rect, true);
			Delegate pages = (Delegate)typeof(BaseProperties).GetField("addingDialogPages", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Brivelin.CyGUI.Base.AddDialogPagesEventHandler handler = null;
			if (pages == null || !Array.Exists(pages.GetInvocationList(), d => d.Method.DeclaringType == typeof(Brivelin.PlugIns.Graphics2D.Graphics2D)))
				BaseProperties.AddingDialogPages += handler = (Brivelin.CyGUI.Base.AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(Brivelin.CyGUI.Base.AddDialogPagesEventHandler),
					typeof(Brivelin.PlugIns.Graphics2D.Graphics2D).GetMethod("onAddingControlPages", BindingFlags.NonPublic | BindingFlags.Static));
			Timer outer = new Timer { Interval = 100 }, inner = new Timer { Interval = 100 };
			inner.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					Control[] width = form.Controls.Find("cboPenWidth", true);
					if (width.Length == 0 || !form.Visible)
						continue;
					inner.Stop();
					((Brivelin.CyGUI.Controls.ColorSelection.ColorSelector)form.Controls.Find("colColor", true)[0]).Color = System.Drawing.Color.Red;
					((Brivelin.CyGUI.Drawing.PenStyleComboBox)form.Controls.Find("cboPenStyle", true)[0]).SelectedPenStyle = Brivelin.CyGUI.Drawing.PenStyle.Dash;
					((ComboBox)width[0]).SelectedIndex = 7;
					form.AcceptButton.PerformClick();
					return;
				}
			};
			outer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					Control[] border = form.Controls.Find("prvLineProperties", true);
					if (border.Length == 0 || !form.Visible)
						continue;
					outer.Stop();
					inner.Start();
					typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(border[0], new object[] { EventArgs.Empty });
					inner.Stop();
					form.AcceptButton.PerformClick();
					return;
				}
			};
			outer.Start();
			doc.PropertiesDialog(view.ViewMap);
			outer.Dispose();
			inner.Dispose();
			if (handler != null)
				BaseProperties.AddingDialogPages -= handler;
			Assert.Equal(System.Drawing.Color.Red.ToArgb(), rect.Props2D.LineProps.LineColor.ToArgb());
			Assert.Equal(Brivelin.CyGUI.Drawing.PenStyle.Dash, rect.Props2D.LineProps.PenStyle);
			Assert.Equal(1.0f, rect.Props2D.LineProps.Width);
		}

		// A click on a hatched fill's Filling box: the fill dialog's labels show their texts (Mono
		// draws no text in a label lower than its line).
		[Fact]
		public void TheFillDialogOfTheFillingBoxShowsTheTextsOfItsLabels()
		{
			Brivelin.CyGUI.Drawing.FillPropertiesPreview box = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			box.FillProperties = new Brivelin.CyGUI.Drawing.FillProperties(Brivelin.CyGUI.Drawing.FillStyle.Hatch, System.Drawing.Color.Black, System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal);
			string[] shown = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					if (form is Brivelin.CyGUI.Drawing.FillPropertiesDialog && form.Visible)
					{
						timer.Stop();
						shown = Array.ConvertAll(new[] { "lblFillColor", "lblBackColor", "lblHatchStyle", "lblLinearGradientMode", "lblPath" }, name =>
						{
							Control label = form.Controls.Find(name, true)[0];
							return label.Height >= label.PreferredSize.Height ? label.Text : "";
						});
						form.DialogResult = DialogResult.Cancel;
						return;
					}
			};
			timer.Start();
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
			timer.Dispose();
			Assert.Equal(new[] { "Hatch color:", "Background color:", "Hatch style:", "Gradient direction:", "Image:" }, shown);
		}

		// A rectangle's corner handle dragged: the opposite corner stays, whichever of the eight
		// handles (corners and side middles, in the order the plan lays them out) is taken.
		[Fact]
		public void DraggingARectanglesCornerHandleKeepsTheOppositeCorner()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			BaseRect rect = new BaseRect(doc, false, new Vector3(0, 5, 0), new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 5, 0),
				new Filled2DProperties(typeof(BaseRect), 0, Filled2DType.Rectangle), true);
			doc.Insert(rect, view.ActiveFoil, Document.UndoMode.None, false);

			// the handle at the left top corner (0, 5), as the plan hit-tests it
			ViewMap2D.HookInformation hook = new ViewMap2D.HookInformation(map, rect, rect.GeometricData);
			int corner = -1;
			for (int i = 0; i < hook.hookPoints2D.Count; i++)
				if (map.ViewMan2D.ViewManCtoWC(new Vector3(hook.hookPoints2D[i].x, hook.hookPoints2D[i].y, 0)).NearEqual(new Vector3(0, 5, 0)))
					corner = i;
			Tool tool = new ToolReshapeObject(doc, view.ActiveFoil, hook, corner, "Reshape");
			doc.ToolStack.Push(tool, true);
			System.Drawing.Point to = map.WCtoDC(new Vector3(-2, 8, 0));
			Press(view, to.X, to.Y);

			Brivelin.CyMath.Geo3D.Rect3 after = (Brivelin.CyMath.Geo3D.Rect3)rect.GeometricData;
			Assert.True(after.RightBottom.NearEqual(new Vector3(10, 0, 0)));
			Assert.True(after.leftTop.NearEqual(map.DCtoWC(to)));
		}

		// Adjust scaling of a flat polyline (no height), its span taken upright beside it and a
		// doubled length typed: the polyline is twice as long and stays flat.
		[Fact]
		public void AdjustScalingOfAFlatPolylineByAnUprightSpanDoublesItsLength()
		{
			IView view = NewPlan();
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			Vector3List flat = new Vector3List { new Vector3(0, 0, 0), new Vector3(40, 0, 0) };
			BasePoly poly = new BasePoly(doc, false, new Poly3(flat, false), new Filled2DProperties(typeof(BasePoly), 0), true, true);
			doc.Insert(poly, view.ActiveFoil, Document.UndoMode.None, false);

			doc.ToolStack.Push(new ToolScaleGraphics2D(poly, "Scale"), true);
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					if (form is Brivelin.CyGUI.EditValueDialog)
					{
						timer.Stop();
						Brivelin.CyGUI.Controls.NumericEditor value = (Brivelin.CyGUI.Controls.NumericEditor)form.Controls.Find("numValue", true)[0];
						Tests.CyCore.SettingsTests.Type(value, (2 * value.Value).ToString(System.Globalization.CultureInfo.InvariantCulture));
						form.AcceptButton.PerformClick();
						return;
					}
			};
			timer.Start();
			System.Drawing.Point from = map.WCtoDC(new Vector3(20, 10, 0)), to = map.WCtoDC(new Vector3(20, 30, 0));
			Press(view, from.X, from.Y);
			Press(view, to.X, to.Y);
			timer.Dispose();

			Assert.Equal(80, poly.Width, 6);
			Assert.Equal(0, poly.Height, 6);
		}
	}
}
