using System;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.PlugIns.RoofConstruction.Openings;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.RoofConstruction
{
	/// <summary>
	/// A roof window (016) placed on a roof with its timber in a plan of the main window.
	/// </summary>
	public class RoofWindowJobTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public RoofWindowJobTests()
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

		// "Place freely": the window clicked onto a roof surface stands on the roof and is handed
		// to the crease under it, whose timber is trimmed around the crease's windows.
		[Fact]
		public void PlaceFreelyPutsTheWindowOnItsCrease()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView view = (IView)window.ActiveMdiChild;
			Document doc = view.Document;
			BFoil foil = view.ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");

			RoofWindowTool tool = new RoofWindowTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			System.Drawing.Point p = view.ViewMap.WCtoDC(new Vector3(5, 1.5, 0));
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0), (IViewMapGeo)view.ViewMap);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0), (IViewMapGeo)view.ViewMap);

			BaseObjectCollList windows = roof.FindChildren(typeof(BaseRoofWindow), true);
			Assert.Equal(1, windows.Count);
			BaseRoofWindow placed = (BaseRoofWindow)windows[0];
			Assert.Contains(placed, placed.ParentRoofCrease.RoofWindowList.ToArray());
			Assert.Same(tool, doc.ToolStack.Peek());
		}
	}
}
