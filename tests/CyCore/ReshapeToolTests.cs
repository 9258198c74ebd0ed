using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Xunit;

namespace Tests.CyCore
{
	public class ReshapeToolTests : System.IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public ReshapeToolTests()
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
			BasePoly poly = new BasePoly(doc, false, Poly3.CreateShapeRectangular(new Vector3(0, 0, 0), new Vector3(4, 2, 0)), new Filled2DProperties(typeof(BasePoly), 0), true, true);
			doc.Insert(poly, view.ActiveFoil, Document.UndoMode.None, false);
			ToolReshapeEdgeTranslation tool = new ToolReshapeEdgeTranslation(doc, poly.Foil, false, new ViewMap2D.HookInformation(map, poly, poly.Polygon), "Edge translation");
			doc.ToolStack.Push(tool, true);

			// The click on the right edge, x = 4.
			System.Drawing.Point edge = map.WCtoDC(new Vector3(4, 1, 0));
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, edge.X, edge.Y, 0), map);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, edge.X, edge.Y, 0), map);
			ToolOptionsControl options = tool.OptionsControl;
			Assert.NotNull(options);
			BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
			((Brivelin.CyGUI.Controls.NumericEditor)options.GetType().GetField("numDistance", field).GetValue(options)).Value = 1.0;
			options.GetType().GetMethod("btnDistance_Click", field).Invoke(options, new object[] { options, System.EventArgs.Empty });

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
	}
}
