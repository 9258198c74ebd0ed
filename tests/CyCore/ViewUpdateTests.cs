using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Xunit;

namespace Tests.CyCore
{
	/// <summary>
	/// The plan while the document's views are disabled for a change (Document.DisableAllViewMans
	/// with the flags of the objects changed, or of the tool that changes them).
	/// </summary>
	public class ViewUpdateTests : System.IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public ViewUpdateTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		// A dimension text scaled to 2 and then to 3 shows the value scaled to 3, as the font is.
		[Fact]
		public void ADimensionTextScaledTwiceShowsItsValueAtTheLastScale()
		{
			Brivelin.CyCore.V2D.V2DDimText twice = new Brivelin.CyCore.V2D.V2DDimText(new Vector2(0, 0), "1.5", new Font(FontFamily.GenericSansSerif, 10), 0.2, 1, false, 0, Color.Black, 1,
				Brivelin.CyGUI.Drawing.HAlignment.Left, Brivelin.CyGUI.Drawing.VAlignment.Bottom, Brivelin.CyCore.V2D.V2DObjectBehaviorFlags.Visible, 10);
			Brivelin.CyCore.V2D.V2DDimText once = (Brivelin.CyCore.V2D.V2DDimText)twice.Clone();
			twice.Scale(2.0);
			twice.Scale(3.0);
			once.Scale(3.0);
			Assert.Equal(once.Text, twice.Text);
		}

		// A plan surface (a solid's faces seen from above) moved by a transform, as a symbol's
		// objects are centred when saved, is redrawn where it went.
		[Fact]
		public void AMovedPlanSurfaceIsRedrawnWhereItWent()
		{
			Poly2 square = new Poly2(4, true);
			foreach (Vector2 corner in new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) })
				square.AddPoint(corner);
			Brivelin.CyMath.Collections.Poly2ExList polys = new Brivelin.CyMath.Collections.Poly2ExList();
			polys.Add(new Poly2Ex(square));
			Brivelin.CyCore.V2D.V2DPolyList surface = new Brivelin.CyCore.V2D.V2DPolyList(polys, null, null, Brivelin.CyCore.V2D.V2DObjectBehaviorFlags.Visible);
			Matrix4 move = new Matrix4();
			move.InitTranslated(10, 0, 0);
			surface.Transform(move);
			Assert.True(surface.GetDrawingRect(null, null).min.x > 9, surface.GetDrawingRect(null, null).min.ToString());
		}

		// Disabled with the flags that collect updates (an object's own, as the document's edits
		// use them, AllowUpdate of the solid tools, EnableCollect of the dormer), the plan keeps
		// where an object was drawn that is taken out of it, and redraws that place once it is
		// enabled again, also without a redraw of the whole view.
		[Fact]
		public void ThePlanRedrawsWhereAnObjectWasTakenOutWhileItCollectedUpdates()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			foreach (ViewManEnableToggleFlags flags in new ViewManEnableToggleFlags[] { ViewMan.DefaultViewManUpdateFlags, ViewManEnableToggleFlags.AllowUpdate, ViewManEnableToggleFlags.EnableCollect })
			{
				BaseLine line = new BaseLine(doc, false, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Line2DProperties(typeof(BaseLine), 0), true);
				doc.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
				System.Windows.Forms.Application.DoEvents();
				List<Rectangle> redrawn = new List<Rectangle>();
				InvalidateEventHandler record = delegate(object sender, InvalidateEventArgs e) { redrawn.Add(e.InvalidRect); };
				map.ViewControl.Invalidated += record;
				try
				{
					Assert.True(doc.DisableAllViewMans(flags));
					doc.ViewManRemove(line, false);
					doc.EnableAllViewMans(false);
				}
				finally
				{
					map.ViewControl.Invalidated -= record;
				}

				Point middle = map.WCtoDC(new Vector3(2, 0, 0));
				Assert.Contains(redrawn, area => area.Contains(middle));
			}
		}

		// The label of an angle measure drawn in a section view, moved by the user, moves by just
		// that distance: the section redrawing it keeps its place.
		[Fact]
		public void AnAngleLabelMovedInASectionViewMovesByTheDistanceGiven()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView plan = (IView)window.ActiveMdiChild;
			Document doc = plan.Document;
			Brivelin.CyCore.Sections.Sections.StartStraightSectionTool(plan);
			foreach (int[] p in new[] { new[] { 100, 100 }, new[] { 250, 100 }, new[] { 250, 130 } })
				Press(plan, p[0], p[1]);
			IView section = doc.Views[doc.Views.Count - 1];
			Brivelin.CyCore.Measurement.Measures.OnMeasureHow1Click(section, "AngleMeasurement");
			foreach (int[] p in new[] { new[] { 100, 100 }, new[] { 200, 100 }, new[] { 100, 40 }, new[] { 150, 70 } })
				Press(section, p[0], p[1]);
			Brivelin.CyCore.Measurement.BMeasureText label = null;
			foreach (IBaseObject o in section.ViewMap.ViewFoil.BaseObjectList)
				label = o as Brivelin.CyCore.Measurement.BMeasureText ?? label;
			Vector3 before = new Vector3(label.Transformation.Matrix.Origin);

			doc.MoveObjects(new Brivelin.CyCore.Collections.BaseObjectCollList { label }, new Brivelin.CyMath.Collections.Vector3List { new Vector3(1, 0, 0) }, true);
			Vector3 after = label.Transformation.Matrix.Origin;
			Assert.Equal(before.x + 1, after.x, 6);
			Assert.Equal(before.y, after.y, 6);
			Assert.Equal(before.z, after.z, 6);
		}

		static void Press(IView view, int x, int y)
		{
			view.Document.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, x, y, 0), (IViewMapGeo)view.ViewMap);
			view.Document.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0), (IViewMapGeo)view.ViewMap);
		}

		// A custom view without a referenced object (its object filter off) shows what the base
		// visibility shows; with a reference, only that object's type.
		[Fact]
		public void ACustomViewWithoutAReferencedObjectShowsThePlansObjects()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView view = (IView)window.ActiveMdiChild;
			BaseLine line = new BaseLine(view.Document, false, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			view.Document.Insert(line, view.ActiveFoil, Document.UndoMode.None, false);
			ViewManCustom custom = new ViewManCustom(view.Document, null);

			Assert.True(custom.IsObjectVisible(line));
			custom.ReferencedObject = line;
			Assert.True(custom.IsObjectVisible(line));
		}
	}
}
