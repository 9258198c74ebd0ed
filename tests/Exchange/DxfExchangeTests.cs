using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.Exchange
{
	/// <summary>
	/// "mnuFileExport" of the DXF export writes the 2D view as a drawing that "mnuFileImport" of
	/// the DXF import reads back; "mnuBatchExport" opens the batch output wizard: Next leads from
	/// the chosen views to the page of format and folder, and Finish writes a drawing per chosen
	/// view into that folder.
	/// </summary>
	public class DxfExchangeTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;
		readonly string folder = Path.Combine(Path.GetTempPath(), "batch-" + Guid.NewGuid().ToString("N"));

		public DxfExchangeTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window != null)
				return;
			window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			mainWindowField.SetValue(null, window);
			new Brivelin.PlugIns.DxfExport.DxfExport().Initialize(Brivelin.CyCore.Application.PlugInHost);
			new Brivelin.PlugIns.DxfImport.DxfImport().Initialize(Brivelin.CyCore.Application.PlugInHost);
			if (!Brivelin.CyCore.Application.Categories.CreateTypeList().Contains(typeof(BaseLine)))
				Brivelin.CyCore.Application.RegisterCoreBaseObjectTypes();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		[Fact]
		public void ALineOfThe2DViewExportedIsImportedWithItsLength()
		{
			Directory.CreateDirectory(folder);
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document document = Brivelin.CyCore.Application.ActiveDocument;
			ViewMap2D viewMap = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			BaseLine line = new BaseLine(document, false, new Vector3(0, 0, 0), new Vector3(6, 8, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			document.Insert(line, viewMap.View.ActiveFoil, "Line");
			System.Windows.Forms.Application.DoEvents();
			Brivelin.PlugIns.DxfExport.AcadExportData export = new Brivelin.PlugIns.DxfExport.AcadExportData(viewMap.ViewMan2D);
			export.Initialize();
			Brivelin.PlugIns.DxfExport.AcadDrawingWriter writer = (Brivelin.PlugIns.DxfExport.AcadDrawingWriter)IOManager.IORegistry[CyFileType.Drawing].FindWriterByExtension("x.dwg");
			writer.ExportData = export;
			string file = Path.Combine(folder, "plan.dxf");
			writer.Write(export.SelectedV2DObjects, file);

			Brivelin.PlugIns.DxfImport.AcadImportData import = new Brivelin.PlugIns.DxfImport.AcadImportData(file, viewMap.View);
			import.Initialize();
			List<double> lengths = new List<double>();
			foreach (V2DObject obj in import.CreateV2DObjectList(false))
				if (obj is V2DLine)
					lengths.Add(((V2DLine)obj).Line.Length);
			Assert.Contains(lengths, length => Math.Abs(length - 10) < 1e-6);
		}

		[Fact]
		public void TheTerrainOfADocumentGoesIntoTheDrawingWithItsFoil()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			ViewMap2D viewMap = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			BaseObject terrain = Brivelin.CyAEC.AECManager.GetEnvironment(viewMap.View.Document).Terrain.TerrainObject;
			Brivelin.PlugIns.DxfExport.AcadExportData export = new Brivelin.PlugIns.DxfExport.AcadExportData(viewMap.ViewMan2D);
			export.Initialize();

			Assert.Contains(export.SelectedV2DObjects, obj => obj.Owner == terrain);
			export.FoilSelection.SetSelected(terrain.Foil, false);
			export.Initialize();
			Assert.DoesNotContain(export.SelectedV2DObjects, obj => obj.Owner == terrain);
		}

		[Fact]
		public void NextShowsTheFolderPageAndFinishWritesADrawingOfTheViewThere()
		{
			Directory.CreateDirectory(folder);
			Brivelin.CyCore.Application.DocManager.NewDocument();
			Document document = Brivelin.CyCore.Application.ActiveDocument;
			List<string> pages = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				CyWizard wizard = null;
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
					wizard = wizard ?? form as CyWizard;
				if (wizard == null || !wizard.Visible)
					return;
				Control page = wizard.Controls.Find("panelPage", true)[0].Controls[0];
				if (pages.Count > 0 && pages[pages.Count - 1] == page.GetType().Name)
					return;
				pages.Add(page.GetType().Name);
				if (page is Brivelin.PlugIns.DxfExport.BatchExportPage)
					((Brivelin.CyGUI.Controls.FolderPicker)page.Controls.Find("folderPicker", true)[0]).Path = folder;
				((Button)wizard.Controls.Find("btnNext", true)[0]).PerformClick();
			};
			timer.Start();
			try
			{
				Brivelin.PlugIns.DxfExport.BatchOutputWizard.BatchOutput(document);
			}
			finally
			{
				timer.Dispose();
			}

			Assert.Equal(new[] { "ChooseViewsPage", "BatchExportPage" }, pages.ToArray());
			string drawing = Assert.Single(Directory.GetFiles(folder, "*.dxf"));
			Assert.Contains("ENTITIES", File.ReadAllText(drawing));
		}
	}
}
