using System;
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
	/// The solar panels (016) placed freely on a roof in a plan of the main window, the mouse handed
	/// to the tool as the view hands it.
	/// </summary>
	public class SolarPanelJobTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		public SolarPanelJobTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			// the tool's cursor shows the panel as a scene node
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		static void Press(IView view, Vector3 point)
		{
			System.Drawing.Point p = view.ViewMap.WCtoDC(point);
			view.Document.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0), (IViewMapGeo)view.ViewMap);
			view.Document.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0), (IViewMapGeo)view.ViewMap);
		}

		// "Place freely" answers OK after each panel (OK stands for Done, which the stack ends a
		// tool on) and stays for the next, as the roof window tool does.
		[Fact]
		public void PlaceFreelyStaysForTheNextPanel()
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

			SolarPanelTool tool = new SolarPanelTool(doc, foil);
			tool.Initialize(null);
			doc.ToolStack.Push(tool, true);
			Press(view, new Vector3(4, 1.5, 0));
			Press(view, new Vector3(6, 1.5, 0));

			Assert.Equal(2, roof.FindChildren(typeof(BaseSolarPanel), true).Count);
			Assert.Same(tool, doc.ToolStack.Peek());
		}

		// The position type is chosen by name on the panel's page: one entry per position type, in
		// the order of the type.
		[Fact]
		public void PanelPageNamesEachPositionType()
		{
			using (SolarPanelPropertiesPage page = new SolarPanelPropertiesPage())
			{
				ComboBox positionType = (ComboBox)page.Controls.Find("cboPositionType", true)[0];
				Assert.Equal(Enum.GetValues(typeof(Brivelin.CyAEC.Elements.RoofPanels.BaseRoofPanelProperties.RoofPanelPositionType)).Length, positionType.Items.Count);
				foreach (object item in positionType.Items)
					Assert.False(string.IsNullOrEmpty(item as string));
			}
		}
	}
}
