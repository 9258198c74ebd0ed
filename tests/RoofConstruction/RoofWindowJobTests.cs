using System;
using System.IO;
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
		}
	}
}
