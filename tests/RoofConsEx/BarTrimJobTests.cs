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
	/// "Trim on one plane" (007) in a plan of the main window, the mouse and keys handed to its tools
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
			IViewMapGeo viewMap = (IViewMapGeo)view.ViewMap;
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0), viewMap);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0), viewMap);
			doc.ToolStack.OnMouseUp(view, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0), viewMap, null);

			Assert.Same(pick, doc.ToolStack.Peek());
			Assert.Contains(bar, pick.selectedObj);

			doc.ToolStack.OnKeyDown(view, new KeyEventArgs(Keys.Return), viewMap);
			Assert.IsType<DortaRo.Common.Tools.CadToolSelectPlanes>(doc.ToolStack.Peek());

			BarToolSelect again = new BarToolSelect(doc, foil, null, "Bar", null, null);
			doc.ToolStack.Push(again, false);
			doc.ToolStack.Pop(Brivelin.CyCore.Tools.Tool.Result.Done);
			Assert.False(doc.ToolStack.Contains(again));
		}
	}
}
