/*
 * Drives the opening construction plug-in through the real main window. Each test opens a new
 * document through the File menu's New tool and turns its view into a construction window with one
 * of the plug-in's private static handlers. From there, simulated clicks go through the document's
 * tool stack, or an Application.Idle handler fills in and confirms the modal dialog a handler
 * opens. The main window is made once and kept in a static field. Each instance puts that window
 * into the Application's private mdiParent field. On Dispose it restores the field's earlier value
 * and clears the modified flag of every open document.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC.Controls.OpeningConstruction;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PlugIns.OpeningConstruction;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using ResourceHelper = Brivelin.PlugIns.OpeningConstruction.ResourceHelper;
using Brivelin.PlugIns.OpeningConstruction.Tools;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.OpeningConstruction
{
	/// <summary>
	/// Jobs in a new window construction, from its toolbar handlers in the main window: the raster
	/// dimension and the glazing bars.
	/// </summary>
	public class DimensionToolJobTests : IDisposable
	{
		/// <summary>
		/// Reflection handle to the private static field in which Application holds the main
		/// window; the constructor and Dispose swap its value.
		/// </summary>
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		/// <summary>
		/// Shared by all tests of the class; it stays null until the first instance creates the
		/// window.
		/// </summary>
		static MDIParent window;
		readonly object previousMainWindow;

		public DimensionToolJobTests()
		{
			// Saved before the swap so Dispose can put back whatever value was there before this
			// test.
			previousMainWindow = mainWindowField.GetValue(null);
			// On the first instance window is still null, so the field is cleared until
			// ShowMainWindow below makes the window.
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			// Called on every instance, after the main window exists.
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
		}

		public void Dispose()
		{
			// Loops over a copy of DocList and clears IsModified on every document, including
			// those the test opened.
			foreach (Document d in Brivelin.CyCore.Application.DocList.ToArray())
				d.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		static IView NewWindowConstruction()
		{
			// Reads the main window's private toolbar manager and raises the same tool click that
			// FileMenu > New would, so the new document's view becomes the active MDI child.
			UltraToolbarsManager toolbars = (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			typeof(MDIParent).InvokeMember("OnMenuToolClick", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, window,
				new object[] { toolbars, new ToolClickEventArgs(((PopupMenuTool)toolbars.Tools["FileMenu"]).Tools["New"], null) });
			// The plug-in's NewConstructionWindow handler turns that view into a construction
			// window. ActiveMdiChild is read again afterwards, so the view returned is whichever
			// child the handler left active.
			Handler("NewConstructionWindow", (IView)window.ActiveMdiChild, "ToolNew");
			return (IView)window.ActiveMdiChild;
		}

		/// <summary>
		/// Calls a private static handler of the plug-in by name, with the view and the GUID
		/// ResourceHelper gives for the resource key; InvokeMember throws if no such method exists.
		/// </summary>
		static void Handler(string name, IView view, string guid)
		{
			typeof(Brivelin.PlugIns.OpeningConstruction.OpeningConstruction).InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Static, null, null,
				new object[] { view, ResourceHelper.GetGuid(guid) });
		}

		/// <summary>
		/// One left click at a world point: WCtoDC maps the point to pixels, then move, down and up
		/// pass through the tool stack in that order, so the active tool sees the cursor there
		/// before the button.
		/// </summary>
		static void Press(IView view, Vector3 point)
		{
			IViewMapGeo viewMap = (IViewMapGeo)view.ViewMap;
			System.Drawing.Point at = ((ViewMap2D)view.ViewMap).WCtoDC(point);
			view.Document.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0), viewMap);
			view.Document.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0), viewMap);
			view.Document.ToolStack.OnMouseUp(view, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0), viewMap, null);
		}

		// A casement drawn over the whole raster, then the Glazing bars button: 2 vertical and 1
		// horizontal bar typed, OK; they stay when the construction is built again from the view.
		[Fact]
		public void GlazingBarsTypedInTheBarDialogAreLaidIntoTheCasements()
		{
			IView view = NewWindowConstruction();
			BViewConstruction foil = (BViewConstruction)view.ViewMap.ViewFoil;
			// The rectangle tool gets the raster's origin and its far corner (Width, Height), so
			// the casement spans every field.
			Handler("CreateCasementRectangleTool", view, "CasementTools");
			Press(view, new Vector3(0, 0, 0));
			Press(view, new Vector3(foil.Construction.Raster.Width, foil.Construction.Raster.Height, 0));
			// Abort pops the tool, which is still waiting for another casement; exactly one
			// casement must be in the construction by now.
			view.Document.ToolStack.Pop(Brivelin.CyCore.Tools.Tool.Result.Abort);
			Assert.Single(foil.Construction.Casements);

			EventHandler idle = null;
			// Runs on every idle pass while OpenBarsSettings shows its dialog modally, and does
			// nothing until a BarEditorDialog is open.
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					BarEditorDialog dialog = form as BarEditorDialog;
					if (dialog == null)
						continue;
					// Unhooked before OK is clicked, so the dialog's fields are filled only once.
					System.Windows.Forms.Application.Idle -= idle;
					((NumericUpDown)typeof(BarEditorDialog).GetField("numColumns", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = "2";
					((NumericUpDown)typeof(BarEditorDialog).GetField("numRows", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = "1";
					// The accept button closes the dialog with the typed 2 columns and 1 row.
					dialog.AcceptButton.PerformClick();
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				// Returns only once the dialog has closed, so the asserts below see the values it
				// applied.
				Handler("OpenBarsSettings", view, "ToolBars");
			}
			finally
			{
				// Removing a handler that already unhooked itself does nothing; this still covers
				// the case where no dialog ever appeared.
				System.Windows.Forms.Application.Idle -= idle;
			}

			BarArrangement bars = foil.Construction.Casements[0].Filling.BarArrangement;
			Assert.Equal(2, bars.Columns);
			Assert.Equal(1, bars.Rows);
			// The casement as the view draws it.
			CasementObject shown = foil.BaseObjectList.OfType<CasementObject>().Single();
			// Two columns and one row give 3 bar contours: 2 vertical and 1 horizontal.
			Assert.Equal(3, shown.Casement.Filling.BarArrangement.BarContours.Count);
			// The object's casement is what is saved; a loaded view builds its construction from it.
			typeof(BViewConstruction).InvokeMember("CreateConstructionFromViewProps", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, foil, null);
			Assert.Equal(2, foil.Construction.Casements[0].Filling.BarArrangement.Columns);
			Assert.Equal(1, foil.Construction.Casements[0].Filling.BarArrangement.Rows);
		}

		// A construction with a file, Save as, and the file dialog cancelled: the file keeps what it
		// held (the cancel went on and wrote the construction over it).
		[Fact]
		public void SaveAsCancelledLeavesTheFileAsItWas()
		{
			IView view = NewWindowConstruction();
			BViewConstruction foil = (BViewConstruction)view.ViewMap.ViewFoil;
			// A new GUID in the name gives each run its own .afm file in the temp folder.
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "opening" + Guid.NewGuid().ToString("N") + ".afm");
			// Known content, so any write by the save shows up as changed text.
			System.IO.File.WriteAllText(file, "kept");
			// With a path set, Save as starts from an existing file.
			foil.Path = file;

			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					Brivelin.CyGUI.CySaveFileDialog dialog = form as Brivelin.CyGUI.CySaveFileDialog;
					if (dialog == null)
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					// Setting DialogResult on a modally shown form closes it with Cancel.
					dialog.DialogResult = DialogResult.Cancel;
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				// The assert sits inside try, so the file is deleted and the writer option is
				// reset even if it fails.
				Handler("SaveAsConstruction", view, "ToolSave");
				Assert.Equal("kept", System.IO.File.ReadAllText(file));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				System.IO.File.Delete(file);
				// The save handed the construction's name to the shared writer.
				Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.CyAEC.AECManager.CustomOpeningConstructionFileTypeID].Writers[0].WriterOptions["Name"] = null;
			}
		}

		// Each point of the dimension answers Success (the name of Done): the tool takes it and
		// waits for the next point instead of ending.
		[Fact]
		public void TheDimensionToolStaysForItsNextPoint()
		{
			IView view = NewWindowConstruction();
			// The two-point parameter tool is pushed onto the stack; Peek must then return it as a
			// ParameterTool.
			Handler("CreateTwoPointsParameterTool", view, "ParameterTools");
			Document doc = view.Document;
			ParameterTool tool = Assert.IsType<ParameterTool>(doc.ToolStack.Peek());

			IViewMapGeo viewMap = (IViewMapGeo)view.ViewMap;
			// Raw pixels (40, 40) rather than a world point; wherever that lands, one click must
			// add exactly one point.
			doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, 40, 40, 0), viewMap);
			doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, 40, 40, 0), viewMap);
			doc.ToolStack.OnMouseUp(view, new MouseEventArgs(MouseButtons.Left, 1, 40, 40, 0), viewMap, null);

			// After the click, the same tool is still on top and holds 1 point.
			Assert.Same(tool, doc.ToolStack.Peek());
			Assert.Equal(1, tool.Points.Count);
		}

		// The frame's top corners, then the line's place above them: the dimension is made, and
		// a name typed on its Properties page is kept on OK (the page handed nothing on).
		[Fact]
		public void ARasterDimensionKeepsTheNameTypedOnItsPage()
		{
			// The same steps as NewWindowConstruction and Handler, written out inline.
			UltraToolbarsManager toolbars = (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
			typeof(MDIParent).InvokeMember("OnMenuToolClick", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, window,
				new object[] { toolbars, new ToolClickEventArgs(((PopupMenuTool)toolbars.Tools["FileMenu"]).Tools["New"], null) });
			Type plugIn = typeof(Brivelin.PlugIns.OpeningConstruction.OpeningConstruction);
			plugIn.InvokeMember("NewConstructionWindow", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Static, null, null,
				new object[] { (IView)window.ActiveMdiChild, ResourceHelper.GetGuid("ToolNew") });
			IView view = (IView)window.ActiveMdiChild;
			plugIn.InvokeMember("CreateTwoPointsParameterTool", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Static, null, null,
				new object[] { view, ResourceHelper.GetGuid("ParameterTools") });
			Document doc = view.Document;
			IViewMapGeo viewMap = (IViewMapGeo)view.ViewMap;
			// Three clicks in world units: (0, 3) and (3, 3) are the measured points, and (1.5,
			// 3.4) lies midway between them and 0.4 above.
			foreach (Vector3 point in new Vector3[] { new Vector3(0, 3, 0), new Vector3(3, 3, 0), new Vector3(1.5, 3.4, 0) })
			{
				System.Drawing.Point at = viewMap.WCtoDC(point);
				doc.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0), viewMap);
				doc.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0), viewMap);
				doc.ToolStack.OnMouseUp(view, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0), viewMap, null);
			}

			// The dimension as the view draws it.
			ParameterObject dimension = ((BViewConstruction)view.ViewMap.ViewFoil).BaseObjectList.OfType<ParameterObject>().Single();

			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					CyPageDialog dialog = form as CyPageDialog;
					if (dialog == null)
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					// A helper from another test class finds the ParameterPropertiesPage in the
					// dialog; "Width" is then written into that page's private name box.
					Control page = Tests.RoofConsEx.BarEditTests.Find(dialog, typeof(ParameterPropertiesPage));
					((TextBox)page.GetType().GetField("txtEditWindowName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Text = "Width";
					dialog.AcceptButton.PerformClick();
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				// ShowDialog(null) blocks until the idle handler clicks OK, and it must return OK.
				Assert.Equal(DialogResult.OK, dimension.ShowDialog(null));
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
			}
			// The name typed on the page must now be on the dimension's Parameter.
			Assert.Equal("Width", dimension.Parameter.Name);
		}
	}
}
