using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Views;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using DortaRo.Elements.BarElements;
using DortaRo.Elements.BarTools;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// "Trim on one plane" (Brivelin.PlugIns.RoofConsEx) in a plan of the main window, the mouse and keys handed to its tools
	/// as the view hands them.
	/// </summary>
	public class BarTrimJobTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;
		readonly IView view;
		readonly Document doc;
		readonly BFoil foil;

		public BarTrimJobTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			// the 3D cursors (the bar pick's) are scene nodes
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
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

		// The bar pick answers OK for a pick and for the release (OK goes on, as for the other tools
		// that answer it for a step taken): it stays until Return and hands the picked bar to the
		// trim tool, which then asks for the plane; a Done ends it (the stack kept it on any OK or
		// Done, both one value).
		[Fact]
		public void TheBarPickStaysUntilReturnAndTheTrimThenAsksForAPlane()
		{
			BarBaseProperties props = new BarBaseProperties(typeof(BarBaseElement), 0, true);
			Vector3 start = ((ViewMap2D)view.ViewMap).DCtoWC(new System.Drawing.Point(150, 150));
			// a bar as "Bar by two points" leaves it: the copy of the dialog's bar placed on the points
			BarBaseElement bar = (BarBaseElement)new BarBaseElement(doc, new Matrix34(), 2.0, props).Clone();
			bar.Bough.TransformCoordinates(true, Matrix34.Translation(start.x, start.y, 0));
			bar.ConstructSolidGeometry();
			doc.Insert(bar, foil, "Bar");

			typeof(Brivelin.PlugIns.RoofConsEx.RoofConsEx).InvokeMember("ToolTrimOnOnePlane_click", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				null, new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), new object[] { view, Guid.Empty });
			BarToolSelect pick = (BarToolSelect)doc.ToolStack.Peek();

			// a click inside the bar's outline in the plan
			ViewMap2D plan = (ViewMap2D)view.ViewMap;
			BBox2 outline = bar.GetPoly2D(plan.ViewMan2D).GetBBox();
			System.Drawing.Point p = plan.ViewManCtoDC((outline.min + outline.max) * 0.5);
			Click(p.X, p.Y);

			Assert.Same(pick, doc.ToolStack.Peek());
			Assert.Contains(bar, pick.selectedObj);

			Return();
			Assert.IsType<DortaRo.Common.Tools.CadToolSelectPlanes>(doc.ToolStack.Peek());

			BarToolSelect again = new BarToolSelect(doc, foil, null, "Bar", null, null);
			doc.ToolStack.Push(again, false);
			doc.ToolStack.Pop(Brivelin.CyCore.Tools.Tool.Result.Done);
			Assert.False(doc.ToolStack.Contains(again));
		}

		// Trim on one plane of a roof's rafter, as the roof tools lay it: it is cut back to the plane (the
		// trim marked it as set by hand in its rotation only, so the change rebuilt it from its
		// roof and the cut was lost).
		[Fact]
		public void ARoofsRafterTrimmedOnAPlaneIsCutThere()
		{
			ViewMap2D plan = (ViewMap2D)view.ViewMap;
			BaseObject rafter = (BaseObject)Roof().FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Beams.BeamRafter), true)[0];
			BBox2 outline = rafter.GetPoly2D(plan.ViewMan2D).GetBBox();

			Trim(outline);

			BBox2 cut = rafter.GetPoly2D(plan.ViewMan2D).GetBBox();
			// about half of it is left (its end cuts stand out of the plane a little in the plan, and
			// the rafter, a jack rafter, is cut on the hip)
			Assert.InRange(cut.Width, 0.4 * outline.Width, 0.55 * outline.Width);
		}

		// Trim on one plane of a roof's rafter: the timber parts list of the roof (its Common page)
		// gives the rafter with its length as cut (it gave the node's length, which the cut leaves).
		[Fact]
		public void ARoofsRafterTrimmedOnAPlaneIsListedWithItsLengthAsCut()
		{
			ViewMap2D plan = (ViewMap2D)view.ViewMap;
			global::FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof = Roof();
			BaseObject rafter = (BaseObject)roof.FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Beams.BeamRafter), true)[0];
			double whole = RaftersLength(roof);

			Trim(rafter.GetPoly2D(plan.ViewMan2D).GetBBox());

			// about half of it is left (its end cuts stand out of the plane a little)
			double length = ((global::FenviVan.MelvaTix.Elements.Beams.BeamRafter)rafter).Bough.Parameter.Find("LX").mVal.dVal;
			Assert.InRange(whole - RaftersLength(roof), 0.3 * length, 0.7 * length);
		}

		// The rafters' total length in the roof's timber parts list, as ShowTimberPartsList makes it
		static double RaftersLength(global::FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof)
		{
			Brivelin.CyNcStruct.NcTree tree = roof.CreateRoofStructureTree();
			tree.CreateSolids(null);
			double sum = 0.0;
			foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(tree).Create())
				if (part.NodeRef.Name == "Rafter" || part.NodeRef.Name == "Jack rafter")
					sum += part.Size.x * part.Cnt;
			return sum;
		}

		// Trim on one plane as the user runs it on two crossing bars that Roof > Timber bars > Bar by
		// two points lays beside a roof (the tool hangs them under the roof): the bar clicked, Return,
		// the crossing bar as the plane, Return, the dialog's OK: the bar is cut back to the crossing
		// bar, in an undo step of its own.
		[Fact]
		public void ABarLaidByTheBarToolTrimmedOnACrossingBarIsCutThereAndTheCutIsUndone()
		{
			ViewMap2D plan = (ViewMap2D)view.ViewMap;
			// the plan at the scale the clicks below are laid out for (a new plan shows the whole terrain)
			plan.ZoomRect(new BBox2(new Vector2(-15, -15), new Vector2(15, 15)));
			global::FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof = Roof();
			typeof(Brivelin.PlugIns.RoofConsEx.RoofConsEx).InvokeMember("ToolInsertBarEle2P_click", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				null, new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), new object[] { view, Guid.Empty });
			// the roof, then the two points of each bar (clear of the roof's timber), each bar's dialog answered OK
			Answered(delegate { Click(140, 110); Click(270, 130); Click(360, 130); Click(315, 115); Click(315, 145); });
			BaseObject bar = (BaseObject)roof.FindChildren(typeof(BarBaseElement), false)[0];
			BaseObject crossing = (BaseObject)roof.FindChildren(typeof(BarBaseElement), false)[1];
			BBox2 outline = bar.GetPoly2D(plan.ViewMan2D).GetBBox(), across = crossing.GetPoly2D(plan.ViewMan2D).GetBBox();
			doc.ToolStack.OnKeyDown(view, new KeyEventArgs(Keys.Escape), (IViewMapGeo)view.ViewMap);

			typeof(Brivelin.PlugIns.RoofConsEx.RoofConsEx).InvokeMember("ToolTrimOnOnePlane_click", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				null, new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), new object[] { view, Guid.Empty });
			// zoomed in on the crossing, the bar clicked a metre before it, the crossing bar a metre beside it
			plan.ZoomRect(across);
			Vector2 middle = (outline.min + outline.max) * 0.5, crossingMiddle = (across.min + across.max) * 0.5;
			System.Drawing.Point onBar = plan.ViewManCtoDC(new Vector2(crossingMiddle.x - 1, middle.y));
			System.Drawing.Point onCrossing = plan.ViewManCtoDC(new Vector2(crossingMiddle.x, middle.y + 1));
			Answered(delegate { Click(onBar.X, onBar.Y); Return(); Click(onCrossing.X, onCrossing.Y); Return(); });

			// cut back to the crossing bar
			BBox2 cut = bar.GetPoly2D(plan.ViewMan2D).GetBBox();
			Assert.InRange(Math.Min(Math.Abs(cut.min.x - crossingMiddle.x), Math.Abs(cut.max.x - crossingMiddle.x)), 0, 0.1);
			Assert.True(cut.Width < outline.Width - 1);
			doc.DocUndoManager.Undo();
			Assert.Equal(outline.Width, bar.GetPoly2D(plan.ViewMan2D).GetBBox().Width, 2);
		}

		// Roof > Roof hole by polygon on the roof: its surface clicked, two corners, Return: the hole
		// tool goes on drawing, as a click needs a third corner to close (Return put the two-corner
		// outline into the roof and ended the tool).
		[Fact]
		public void AReturnAfterTwoCornersOfARoofHoleKeepsTheToolDrawing()
		{
			((ViewMap2D)view.ViewMap).ZoomRect(new BBox2(new Vector2(-15, -15), new Vector2(15, 15)));
			global::FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof = Roof();
			typeof(Brivelin.PlugIns.RoofConsEx.RoofConsEx).InvokeMember("ToolInsertRoofHolePoly_click", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				null, new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), new object[] { view, Guid.Empty });
			Click(140, 110); Click(130, 115); Click(150, 115); Return();

			Assert.Empty(roof.FindChildren(typeof(global::FenviVan.MelvaTix.Elements.Roof.RoofOpening), true));
			Assert.IsType<DortaRo.Common.Tools.Roof.ToolRoofHolePoly>(doc.ToolStack.Peek());
		}

		// A hip roof over a rectangle of the plan, as the roof tools lay it
		global::FenviVan.MelvaTix.Elements.Roof.BaseRoofShape Roof()
		{
			ViewMap2D plan = (ViewMap2D)view.ViewMap;
			Brivelin.CyMath.Collections.Vector3List corners = new Brivelin.CyMath.Collections.Vector3List();
			Vector3 a = plan.DCtoWC(new System.Drawing.Point(100, 100)), c = plan.DCtoWC(new System.Drawing.Point(250, 150));
			corners.Add(new Vector3(a.x, a.y, 0));
			corners.Add(new Vector3(a.x, c.y, 0));
			corners.Add(new Vector3(c.x, c.y, 0));
			corners.Add(new Vector3(c.x, a.y, 0));
			Brivelin.CyAEC.Model.BStory story = Brivelin.CyAEC.AECManager.GetStoryFromFoil(doc, foil);
			global::FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof = new global::FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx(doc, story, new Brivelin.CyMath.Geo3D.Poly3(corners, true), new global::FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");
			return roof;
		}

		void Click(int x, int y)
		{
			IViewMapGeo viewMap = (IViewMapGeo)view.ViewMap;
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, x, y, 0), viewMap);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0), viewMap);
			doc.ToolStack.OnMouseUp(view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0), viewMap, null);
		}

		void Return()
		{
			doc.ToolStack.OnKeyDown(view, new KeyEventArgs(Keys.Return), (IViewMapGeo)view.ViewMap);
		}

		// Runs the clicks with each dialog they open answered OK (the trim's page as the roof
		// extension hands it in).
		void Answered(Action clicks)
		{
			EventHandler answer = delegate
			{
				foreach (Form form in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<Form>(System.Windows.Forms.Application.OpenForms)))
					if (form is Brivelin.CyGUI.Base.CyPageDialog)
						form.AcceptButton.PerformClick();
			};
			Brivelin.CyGUI.Base.AddDialogPagesEventHandler pages = (Brivelin.CyGUI.Base.AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(Brivelin.CyGUI.Base.AddDialogPagesEventHandler),
				new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), "BaseProperties_AddingDialogPages");
			BaseProperties.AddingDialogPages += pages;
			System.Windows.Forms.Application.Idle += answer;
			try
			{
				clicks();
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= answer;
				BaseProperties.AddingDialogPages -= pages;
			}
		}

		// Trim on one plane as the user runs it: the bar clicked in the plan at a quarter of its
		// length, Return, a plane through a line drawn across its middle, Return, the dialog's OK.
		void Trim(BBox2 outline)
		{
			ViewMap2D plan = (ViewMap2D)view.ViewMap;
			Vector2 middle = (outline.min + outline.max) * 0.5;
			Brivelin.CyCore.Graphics2D.BaseLine across = new Brivelin.CyCore.Graphics2D.BaseLine(doc, false,
				plan.ViewMan2D.ViewManCtoWC(new Vector3(middle.x, outline.min.y - 1, 0)), plan.ViewMan2D.ViewManCtoWC(new Vector3(middle.x, outline.max.y + 1, 0)),
				new Brivelin.CyCore.Graphics2D.Line2DProperties(typeof(Brivelin.CyCore.Graphics2D.BaseLine), 0), true);
			doc.Insert(across, foil, Document.UndoMode.None, false);

			typeof(Brivelin.PlugIns.RoofConsEx.RoofConsEx).InvokeMember("ToolTrimOnOnePlane_click", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
				null, new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), new object[] { view, Guid.Empty });
			System.Drawing.Point onBar = plan.ViewManCtoDC(new Vector2(outline.min.x + 0.25 * outline.Width, middle.y));
			System.Drawing.Point onLine = plan.ViewManCtoDC(new Vector2(middle.x, outline.max.y + 0.5));
			Answered(delegate { Click(onBar.X, onBar.Y); Return(); Click(onLine.X, onLine.Y); Return(); });
		}
	}
}
