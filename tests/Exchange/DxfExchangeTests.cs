/*
 * Runs the DXF export and import plug-ins against the active 2D view. Lines and texts are written
 * with the export's drawing writer and then checked in the file or read back through
 * AcadImportData. Hand-written DXF files check how block insertions place and turn what the blocks
 * contain, and the batch output wizard is driven page by page from a timer. The first instance
 * initializes both plug-ins with the host and shows the main window that the class shares. Each
 * instance swaps that window into the main window field and restores the earlier value in Dispose,
 * which also deletes the temporary folder.
 */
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
			// Only the first instance shows the main window, initializes both plug-ins and
			// registers the core object types, the last only when BaseLine is not yet among the
			// known types.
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
			// From (0, 0) to (6, 8), so the length is sqrt(36 + 64) = 10, the value looked for
			// after the import.
			BaseLine line = new BaseLine(document, false, new Vector3(0, 0, 0), new Vector3(6, 8, 0), new Line2DProperties(typeof(BaseLine), 0), true);
			document.Insert(line, viewMap.View.ActiveFoil, "Line");
			// Lets pending window messages run before the export collects the view's objects.
			System.Windows.Forms.Application.DoEvents();
			Brivelin.PlugIns.DxfExport.AcadExportData export = new Brivelin.PlugIns.DxfExport.AcadExportData(viewMap.ViewMan2D);
			export.Initialize();
			// The drawing writer registered for the extension of "x.dwg"; it writes to the .dxf
			// path given below.
			Brivelin.PlugIns.DxfExport.AcadDrawingWriter writer = (Brivelin.PlugIns.DxfExport.AcadDrawingWriter)IOManager.IORegistry[CyFileType.Drawing].FindWriterByExtension("x.dwg");
			writer.ExportData = export;
			string file = Path.Combine(folder, "plan.dxf");
			writer.Write(export.SelectedV2DObjects, file);

			Brivelin.PlugIns.DxfImport.AcadImportData import = new Brivelin.PlugIns.DxfImport.AcadImportData(file, viewMap.View);
			import.Initialize();
			List<double> lengths = new List<double>();
			// Other object types are ignored, and any imported line within 1e-6 of length 10
			// passes.
			foreach (V2DObject obj in import.CreateV2DObjectList(false))
				if (obj is V2DLine)
					lengths.Add(((V2DLine)obj).Line.Length);
			Assert.Contains(lengths, length => Math.Abs(length - 10) < 1e-6);
		}

		// A text with two raised (or two lowered) characters is written with each in its own stack,
		// a raised one above the stack's empty part, a lowered one below it.
		[Theory]
		[InlineData(V2DTextModificationType.Superscript, @"p34;m\H0.7x;\S2^;x\H0.7x;\S3^;}")]
		[InlineData(V2DTextModificationType.Subscript, @"p34;m\H0.7x;\S^2;x\H0.7x;\S^3;}")]
		public void EachRaisedOrLoweredCharacterOfATextIsWrittenInItsStack(V2DTextModificationType type, string written)
		{
			Directory.CreateDirectory(folder);
			Brivelin.CyCore.Application.DocManager.NewDocument();
			ViewMap2D viewMap = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			V2DText text = new V2DText(new Vector2(0, 0), "m2x3", new System.Drawing.Font("Arial", 10), 1, 4, 0, System.Drawing.Color.Black, 1, V2DObjectBehaviorFlags.Visible);
			text.TextModifier = new V2DTextModifier();
			// Positions 1 and 3 of "m2x3" are changed, the characters 2 and 3, which the expected
			// text shows in separate stacks.
			text.TextModifier.AddModification(1, type);
			text.TextModifier.AddModification(3, type);
			// The text is only owned by the active foil, not inserted into the document, and is
			// handed to the writer in its own list.
			text.Owner = viewMap.View.ActiveFoil;
			Brivelin.PlugIns.DxfExport.AcadExportData export = new Brivelin.PlugIns.DxfExport.AcadExportData(viewMap.ViewMan2D);
			export.Initialize();
			Brivelin.PlugIns.DxfExport.AcadDrawingWriter writer = (Brivelin.PlugIns.DxfExport.AcadDrawingWriter)IOManager.IORegistry[CyFileType.Drawing].FindWriterByExtension("x.dwg");
			writer.ExportData = export;
			string file = Path.Combine(folder, "text.dxf");
			writer.Write(new V2DObjectList { text }, file);

			// Only this substring of the file is checked.
			Assert.Contains(written, File.ReadAllText(file));
		}

		/// <summary>
		/// A block B (base point (5, 0), a line from (5, 0) to (6, 0)) inserted turned by 180 degrees
		/// at (10, 0) into a block A that the model inserts at (100, 0), imported at the scale 2:
		/// the line lies from (218, 0) to (220, 0).
		/// </summary>
		[Fact]
		public void ALineOfANestedBlockIsImportedWhereItsInsertionsPlaceIt()
		{
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, "blocks.dxf");
			// DXF group codes: 0 starts an entity, 2 names a block, 8 is the layer, 10, 20 and 30
			// are a point, 11, 21 and 31 a second point, 50 a rotation in degrees and 70 the block
			// flags.
			File.WriteAllText(file, string.Join("\n", new[] {
				"0", "SECTION", "2", "BLOCKS",
				"0", "BLOCK", "2", "B", "70", "0", "10", "5", "20", "0", "30", "0",
				"0", "LINE", "8", "0", "10", "5", "20", "0", "30", "0", "11", "6", "21", "0", "31", "0",
				"0", "ENDBLK",
				"0", "BLOCK", "2", "A", "70", "0", "10", "0", "20", "0", "30", "0",
				"0", "INSERT", "8", "0", "2", "B", "10", "10", "20", "0", "30", "0", "50", "180",
				"0", "ENDBLK", "0", "ENDSEC",
				"0", "SECTION", "2", "ENTITIES",
				"0", "INSERT", "8", "0", "2", "A", "10", "100", "20", "0", "30", "0",
				"0", "ENDSEC", "0", "EOF", "" }));
			Brivelin.CyCore.Application.DocManager.NewDocument();
			ViewMap2D viewMap = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			// Scaling is set after Initialize, and ReImport(null) is called before the objects are
			// listed.
			Brivelin.PlugIns.DxfImport.AcadImportData import = new Brivelin.PlugIns.DxfImport.AcadImportData(file, viewMap.View);
			import.Initialize();
			import.ImportOptions.Scaling = 2;
			import.ReImport(null);

			// Traced: the line (5, 0)-(6, 0) is (0, 0)-(1, 0) relative to B's base point, (0,
			// 0)-(-1, 0) after 180 degrees, (10, 0)-(9, 0) inside A, (110, 0)-(109, 0) in the
			// model and (220, 0)-(218, 0) at scale 2, so p1 lies right of p2.
			V2DLine line = null;
			foreach (V2DObject obj in import.CreateV2DObjectList(false))
				line = line ?? obj as V2DLine;
			Assert.NotNull(line);
			Assert.Equal(220, line.Line.p1.x, 6);
			Assert.Equal(0, line.Line.p1.y, 6);
			Assert.Equal(218, line.Line.p2.x, 6);
			Assert.Equal(0, line.Line.p2.y, 6);
		}

		// A text at the base point of a block that the model inserts turned by 90 degrees is
		// imported turned with it.
		[Fact]
		public void ATextOfABlockInsertedTurnedIsImportedTurnedWithIt()
		{
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, "text.dxf");
			// Block T holds a text of height 1 reading Room at its base point, and the model
			// inserts T at (10, 0) turned by 90 degrees.
			File.WriteAllText(file, string.Join("\n", new[] {
				"0", "SECTION", "2", "BLOCKS",
				"0", "BLOCK", "2", "T", "70", "0", "10", "0", "20", "0", "30", "0",
				"0", "TEXT", "8", "0", "10", "0", "20", "0", "30", "0", "40", "1", "1", "Room",
				"0", "ENDBLK", "0", "ENDSEC",
				"0", "SECTION", "2", "ENTITIES",
				"0", "INSERT", "8", "0", "2", "T", "10", "10", "20", "0", "30", "0", "50", "90",
				"0", "ENDSEC", "0", "EOF", "" }));
			Brivelin.CyCore.Application.DocManager.NewDocument();
			ViewMap2D viewMap = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			Brivelin.PlugIns.DxfImport.AcadImportData import = new Brivelin.PlugIns.DxfImport.AcadImportData(file, viewMap.View);
			import.Initialize();

			V2DText text = null;
			foreach (V2DObject obj in import.CreateV2DObjectList(false))
				text = text ?? obj as V2DText;
			Assert.NotNull(text);
			// The insertion's 90 degrees come back as pi / 2 radians.
			Assert.Equal(Math.PI / 2, text.Angle, 6);
		}

		[Fact]
		public void TheTerrainOfADocumentGoesIntoTheDrawingWithItsFoil()
		{
			Brivelin.CyCore.Application.DocManager.NewDocument();
			ViewMap2D viewMap = (ViewMap2D)Brivelin.CyCore.Application.ActiveViewMap;
			BaseObject terrain = Brivelin.CyAEC.AECManager.GetEnvironment(viewMap.View.Document).Terrain.TerrainObject;
			Brivelin.PlugIns.DxfExport.AcadExportData export = new Brivelin.PlugIns.DxfExport.AcadExportData(viewMap.ViewMan2D);
			export.Initialize();

			// After the first Initialize, objects owned by the terrain object are among those to
			// export.
			Assert.Contains(export.SelectedV2DObjects, obj => obj.Owner == terrain);
			// Initialize is run again after deselecting the terrain's foil, and the terrain's
			// objects must then be gone.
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
			// Each tick finds the first open CyWizard, reads its current page as the first control
			// of panelPage and presses btnNext once for each page; a tick that sees the same page
			// as the last one recorded does nothing, so no page is pressed twice.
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
				// On the folder page the picker is pointed at the test folder before the button is
				// pressed, and pressing btnNext there is what ends the wizard with the export.
				if (page is Brivelin.PlugIns.DxfExport.BatchExportPage)
					((Brivelin.CyGUI.Controls.FolderPicker)page.Controls.Find("folderPicker", true)[0]).Path = folder;
				((Button)wizard.Controls.Find("btnNext", true)[0]).PerformClick();
			};
			timer.Start();
			try
			{
				// Returns only after the wizard has closed, so the timer is started before this
				// call; it is disposed even if the wizard throws.
				Brivelin.PlugIns.DxfExport.BatchOutputWizard.BatchOutput(document);
			}
			finally
			{
				timer.Dispose();
			}

			// Exactly these two pages in this order: the chosen views first, then the folder page.
			Assert.Equal(new[] { "ChooseViewsPage", "BatchExportPage" }, pages.ToArray());
			// Exactly one drawing lands in the folder, and it has an ENTITIES section.
			string drawing = Assert.Single(Directory.GetFiles(folder, "*.dxf"));
			Assert.Contains("ENTITIES", File.ReadAllText(drawing));
		}
	}
}
