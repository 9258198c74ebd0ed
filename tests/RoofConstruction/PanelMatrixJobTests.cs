using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.PlugIns.RoofConstruction.RoofPanels;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConstruction
{
	/// <summary>
	/// A matrix of solar panels (016) placed on a roof in a plan of the main window.
	/// </summary>
	public class PanelMatrixJobTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public PanelMatrixJobTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		// On the roof's west face the columns run along its eaves (north to south) and the rows up
		// the slope (to the east): five columns of three rows.
		[Fact]
		public void MatrixPlacesEveryColumnAndRow()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BFoil foil = view.ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape roof = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");

			PanelMatrixTool tool = new PanelMatrixTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			System.Drawing.Point p = view.ViewMap.WCtoDC(new Vector3(0.3, 3, 0));
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0), (IViewMapGeo)view.ViewMap);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0), (IViewMapGeo)view.ViewMap);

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
	}
}
