using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyRoof;
using DortaRo.Elements.BarElements;
using DortaRo.Tools.BarElements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// Timber bars that "Bar by two points" (Brivelin.PlugIns.RoofConsEx) puts on a roof, undone, then a dormer on that roof.
	/// </summary>
	public class RoofBarUndoTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow = mainWindowField.GetValue(null);

		public void Dispose()
		{
			foreach (Document d in Brivelin.CyCore.Application.DocList.ToArray())
				d.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		// Bar by two points on the roof picked first: its dialog's OK places the bar, a child of the roof.
		private static void PlaceBar(ToolInsertBar2P tool, Vector3 p1, Vector3 p2, string insert = "InsertBar")
		{
			tool.P1 = p1;
			tool.P2 = p2;
			// the bar's dialog, its pages as the RoofConsEx plug-in adds them, OK
			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler),
				new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), "BaseProperties_AddingDialogPages");
			BaseProperties.AddingDialogPages += pages;
			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					if (form is CyPageDialog)
					{
						System.Windows.Forms.Application.Idle -= idle;
						((CyPageDialog)form).AcceptButton.PerformClick();
						return;
					}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				typeof(ToolRoofBarBase).InvokeMember(insert, BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
					null, tool, new object[] { true, new BasePropertiesCollList() });
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				BaseProperties.AddingDialogPages -= pages;
			}
		}

		// "Plumb rafter" on a roof as the roof tools make it with RoofConsEx in (with its rafters):
		// the surface picked first, then the rafter's two points, the bar's dialog OK.
		private static Document PlacePlumbRafter(out int rafters)
		{
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			BFoil foil = doc.Views[0].ActiveFoil;
			// as the roof tools make it with RoofConsEx in: with its rafters and wind zones
			BaseRoofShape roof = RoofWindZoneTests.InsertedRoof(doc, foil);
			rafters = roof.FindChildren(typeof(BeamRafter), true).Count;

			// "Plumb rafter": the surface picked first, then the rafter's two points
			ToolInsertBar2P tool = new ToolInsertBar2P(doc, foil, "Rafter", null, Tool.ExclusiveMode.SingleExclusiveHandler, new BarBaseProperties(typeof(BarBaseElement), 0, true));
			typeof(ToolRoofBarBase).GetField("currRoofShape", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tool, roof);
			typeof(DortaRo.Common.Tools.CadTool3dUniversal).GetField("currAecElement", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tool, roof.FindChildren(typeof(BaseRoofSurface), true)[0]);
			PlaceBar(tool, new Vector3(2, 1, 3), new Vector3(2, 5, 3), "InsertRafter");
			return doc;
		}

		// A plumb rafter on a roof surface (its bar taken out, the roof's crease rebuilt with the
		// rafter), undone and redone: the roof stays with all its parts.
		[Fact]
		public void APlumbRafterUndoneAndRedoneLeavesTheRoofWithItsParts()
		{
			Document doc = PlacePlumbRafter(out _);
			BFoil foil = doc.Views[0].ActiveFoil;
			int parts = foil.BaseObjectList.Count;

			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Redo();
			Assert.Single(foil.BaseObjectList.Cast<IBaseObject>().OfType<BaseRoofShape>());
			Assert.Equal(parts, foil.BaseObjectList.Count);
		}

		// The plumb rafter's side is built again with it: its rafters are laid once on its roof
		// surface, not once more on the wind zone lying on that surface.
		[Fact]
		public void APlumbRafterAddsOnlyItselfToTheRoofsRafters()
		{
			int rafters;
			Document doc = PlacePlumbRafter(out rafters);
			BaseRoofShape roof = doc.Views[0].ActiveFoil.BaseObjectList.Cast<IBaseObject>().OfType<BaseRoofShape>().Single();
			Assert.InRange(roof.FindChildren(typeof(BeamRafter), true).Count, rafters, rafters + 1);
		}

		// Undo back to the plumb rafter's bar ("Bar deleted"): the bar comes back with its solids
		// whole, though the rafter's node it gave was rebuilt in the roof meanwhile.
		[Fact]
		public void APlumbRafterUndoneBackToItsBarGivesTheBarWholeSolids()
		{
			Document doc = PlacePlumbRafter(out _);
			BFoil foil = doc.Views[0].ActiveFoil;

			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();
			BarBaseElement bar = foil.BaseObjectList.Cast<IBaseObject>().OfType<BarBaseElement>().Single();
			Assert.NotEmpty(bar.Solids);
			foreach (Brivelin.CySolid.Solid solid in bar.Solids)
				Assert.NotEmpty(solid.FacesPolys());
		}

		// Two bars by two points on a roof, both undone, then a dormer: the roof built anew around the
		// dormer puts no undone bar back into the document (they stayed the roof's children).
		[Fact]
		public void ADormerOnARoofWhoseTwoBarsWereUndoneBringsNoBarBack()
		{
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			// File > New: a document with its plan in the main window
			UltraToolbarsManager toolbars = (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			typeof(MDIParent).InvokeMember("OnMenuToolClick", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, window,
				new object[] { toolbars, new ToolClickEventArgs(((PopupMenuTool)toolbars.Tools["FileMenu"]).Tools["New"], null) });
			Document doc = ((IView)window.ActiveMdiChild).Document;
			BFoil foil = ((IView)window.ActiveMdiChild).ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape roof = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			roof.Document = doc;
			roof.RebuildSurfaces(true);
			roof.ConstructSolidGeometryEx(true, true);
			story.AddRoof(roof);
			doc.Insert(roof, foil, "Roof");

			ToolInsertBar2P tool = new ToolInsertBar2P(doc, foil, "Bar", null, Tool.ExclusiveMode.SingleExclusiveHandler, new BarBaseProperties(typeof(BarBaseElement), 0, true));
			typeof(ToolRoofBarBase).GetField("currRoofShape", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tool, roof);
			PlaceBar(tool, new Vector3(2, 1, 3), new Vector3(2, 5, 3));
			PlaceBar(tool, new Vector3(4, 1, 3), new Vector3(4, 5, 3));
			Assert.Equal(2, roof.FindChildren(typeof(BarBaseElement), false).Count);
			doc.DocUndoManager.Undo();
			doc.DocUndoManager.Undo();

			// the dormer as the dormer tool places it after its dialog's OK
			RoofSection section = ((BaseRoofSection)roof.FindChildren(typeof(BaseRoofSection), false)[0]).SectionProperties.Data;
			DormerShapeProperties props = new DormerShapeProperties(eDormerTypes.eTriangle);
			props.ParentSection = section;
			props.LocalPosition = new Vector2(3, 1);
			props.Width = 2;
			BasePropertiesCollList list = new BasePropertiesCollList();
			list.Add(props);
			BaseDormerShape dormer = new BaseDormerShape(doc, section, false, list);
			dormer.CreateShapeStructure();
			Assert.True(dormer.InsertIntoRoof(dormer.GetSectionElement(section)));
			doc.Insert(dormer, foil, "Dormer");

			Assert.Empty(System.Linq.Enumerable.OfType<BarBaseElement>(foil.BaseObjectList));
			Assert.Empty(roof.FindChildren(typeof(BarBaseElement), false));
		}
	}
}
