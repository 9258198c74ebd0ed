/*
 * Drives the plan's edge translation tool through a document's tool stack with made-up mouse
 * events and checks where the picked edge ends up. One test does this on a plain rectangle with a
 * typed distance, the other on a roof after its properties dialog was cancelled. All tests share
 * one main window, kept in a static field. Each test instance puts that window into the
 * application's private main-window field and puts the earlier value back in Dispose.
 */
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.CyCore
{
	public class ReshapeToolTests : System.IDisposable
	{
		/// <summary>
		/// Reflection on a private static field, so a renamed field makes GetField return null and
		/// every test fail in the constructor.
		/// </summary>
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		/// <summary>
		/// Static so the window is created once, by the first instance that finds it null, and
		/// reused by every later test.
		/// </summary>
		static MDIParent window;
		readonly object previousMainWindow;

		public ReshapeToolTests()
		{
			// Saved before the swap so Dispose can restore exactly what was there before this
			// test.
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
		}

		public void Dispose()
		{
			// ToArray takes a snapshot, so the loop does not enumerate DocList itself while it
			// changes each document's flag.
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		// As Edge translation of the plan's context menu reshapes a selected polygon: a click picks
		// the edge under it, the tool shows its options, and the distance typed there moves the edge
		// on Apply.
		[Fact]
		public void TheEdgeTranslationMovesThePickedEdgeByTheTypedDistance()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			// A rectangle from (0,0) to (4,2): its right edge lies at x = 4 and its left edge at x
			// = 0.
			BasePoly poly = new BasePoly(doc, false, Poly3.CreateShapeRectangular(new Vector3(0, 0, 0), new Vector3(4, 2, 0)), new Filled2DProperties(typeof(BasePoly), 0), true, true);
			doc.Insert(poly, view.ActiveFoil, Document.UndoMode.None, false);
			ToolReshapeEdgeTranslation tool = new ToolReshapeEdgeTranslation(doc, poly.Foil, false, new ViewMap2D.HookInformation(map, poly, poly.Polygon), "Edge translation");
			doc.ToolStack.Push(tool, true);

			// The click on the right edge, x = 4.
			System.Drawing.Point edge = map.WCtoDC(new Vector3(4, 1, 0));
			// The move comes before the press, as with a real mouse, so the tool sees the pointer
			// over the edge when the button goes down.
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, edge.X, edge.Y, 0), map);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, edge.X, edge.Y, 0), map);
			ToolOptionsControl options = tool.OptionsControl;
			Assert.NotNull(options);
			BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
			((Brivelin.CyGUI.Controls.NumericEditor)options.GetType().GetField("numDistance", field).GetValue(options)).Value = 1.0;
			// Invokes the Apply button's private click handler directly with the distance of 1.0
			// set just before.
			options.GetType().GetMethod("btnDistance_Click", field).Invoke(options, new object[] { options, System.EventArgs.Empty });

			// Only the moved edge may change: |right - 4| must be 1, whichever way the edge went,
			// left must stay 0, and the tool must have left the stack.
			double right = double.MinValue, left = double.MaxValue;
			foreach (Vector3 point in poly.Polygon.Points)
			{
				right = System.Math.Max(right, point.x);
				left = System.Math.Min(left, point.x);
			}
			Assert.Equal(1.0, System.Math.Abs(right - 4.0), 6);
			Assert.Equal(0.0, left, 6);
			Assert.True(doc.ToolStack.IsEmpty);
		}

		// As Edge translation moves a roof's edge in the plan after the roof's Properties... dialog
		// was opened and closed with Cancel: the second click puts the picked edge where clicked
		// (the dialog's copy of the roof, left behind, took the roof's place at the rebuild).
		[Fact]
		public void ARoofsEdgeIsMovedAfterItsPropertiesDialogWasCancelled()
		{
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			Brivelin.CyAEC.AECManager.Initialize();
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			ViewMap2D map = (ViewMap2D)view.ViewMap;
			Brivelin.CyAEC.Model.BStory story = Brivelin.CyAEC.AECManager.GetStoryFromFoil(doc, view.ActiveFoil);
			BaseRoofShape roof = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			story.AddRoof(roof);
			doc.Insert(roof, view.ActiveFoil, "Roof");

			// Binds the roof plug-in's private static page handler, so the roof dialog gets its
			// pages; it is subscribed only while the dialog is shown.
			Brivelin.CyGUI.Base.AddDialogPagesEventHandler pages = (Brivelin.CyGUI.Base.AddDialogPagesEventHandler)System.Delegate.CreateDelegate(typeof(Brivelin.CyGUI.Base.AddDialogPagesEventHandler), typeof(Brivelin.PlugIns.RoofConstruction.RoofConstruction), "BaseProperties_AddingDialogPages");
			System.EventHandler cancel = null;
			// Removes itself from Idle before pressing Cancel, so it acts once; it is declared as
			// null first so the delegate can refer to itself.
			cancel = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (form is Brivelin.CyGUI.Base.CyPageDialog)
					{
						System.Windows.Forms.Application.Idle -= cancel;
						form.CancelButton.PerformClick();
						return;
					}
				}
			};
			BaseProperties.AddingDialogPages += pages;
			System.Windows.Forms.Application.Idle += cancel;
			try
			{
				Assert.Equal(DialogResult.Cancel, roof.ShowDialog(window));
			}
			finally
			{
				BaseProperties.AddingDialogPages -= pages;
			}

			// The edge x = 10 picked and the click 2 m beside it, at x = 12 (to a pixel).
			Poly3 outline = (Poly3)((IReshapeable)roof).GeometricData;
			doc.ToolStack.Push(new ToolReshapeEdgeTranslation(doc, roof.Foil, false, new ViewMap2D.HookInformation(map, roof, outline), "Edge translation"), true);
			// Two move-and-press pairs: the first picks the edge at x = 10, the second places it
			// at x = 12.
			System.Drawing.Point edge = map.WCtoDC(new Vector3(10, 3, 0)), target = map.WCtoDC(new Vector3(12, 3, 0));
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, edge.X, edge.Y, 0), map);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, edge.X, edge.Y, 0), map);
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, target.X, target.Y, 0), map);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, target.X, target.Y, 0), map);

			double right = double.MinValue;
			foreach (Vector3 point in ((Poly3)((IReshapeable)roof).GeometricData).Points)
				right = System.Math.Max(right, point.x);
			// Zero decimal places, so a pixel's rounding in WCtoDC still passes; for example, 12.3
			// rounds to 12.
			Assert.Equal(12.0, right, 0);
		}
	}
}
