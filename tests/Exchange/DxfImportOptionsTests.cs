using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.PlugIns.DxfImport;
using Xunit;

namespace Tests.Exchange
{
	/// <summary>
	/// The import dialog of a drawing (File > Import > DXF, after the file is chosen) with its
	/// options: what is set there is how the drawing is read.
	/// </summary>
	public class DxfImportOptionsTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static Brivelin.CyApp.MDIParent window;
		readonly object previousMainWindow;
		readonly string file = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N") + ".dxf");

		public DxfImportOptionsTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window == null)
				window = Tests.CyAEC.ProgramStart.ShowMainWindow();
			// The DXF plug-ins as the program starts them, unless another test did.
			if (typeof(DxfImport).GetField("s_acadApplication", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) == null)
			{
				new Brivelin.PlugIns.DxfExport.DxfExport().Initialize(Brivelin.CyCore.Application.PlugInHost);
				new DxfImport().Initialize(Brivelin.CyCore.Application.PlugInHost);
			}
			// The 2D graphics that the core registers at the program's start.
			if (!Brivelin.CyCore.Application.Categories.CreateTypeList().Contains(typeof(Brivelin.CyCore.Graphics2D.BaseLine)))
				Brivelin.CyCore.Application.RegisterCoreBaseObjectTypes();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
			File.Delete(file);
		}

		// A drawing with a 10 m line is imported with the scale typed as 2 in the dialog's options
		// and the dialog confirmed: the line is read 20 m long.
		[Fact]
		public void TheScaleTypedInTheImportOptionsScalesTheDrawing()
		{
			// The drawing: a plan with a 10 m line, written by the DXF export.
			Brivelin.CyCore.Application.DocManager.NewDocument();
			IView view = (IView)window.ActiveMdiChild;
			ViewMap2D viewMap = (ViewMap2D)view.ViewMap;
			Brivelin.CyCore.Graphics2D.BaseLine drawn = new Brivelin.CyCore.Graphics2D.BaseLine(view.Document, false, new Brivelin.CyMath.Vector3(0, 0, 0), new Brivelin.CyMath.Vector3(6, 8, 0), new Brivelin.CyCore.Graphics2D.Line2DProperties(typeof(Brivelin.CyCore.Graphics2D.BaseLine), 0), true);
			view.Document.Insert(drawn, view.ActiveFoil, "Line");
			System.Windows.Forms.Application.DoEvents();
			Brivelin.PlugIns.DxfExport.AcadExportData export = new Brivelin.PlugIns.DxfExport.AcadExportData(viewMap.ViewMan2D);
			export.Initialize();
			Brivelin.PlugIns.DxfExport.AcadDrawingWriter writer = new Brivelin.PlugIns.DxfExport.AcadDrawingWriter();
			writer.ExportData = export;
			writer.Write(export.SelectedV2DObjects, file);

			AcadImportData imported = null;
			int ticks = 0;
			Timer user = new Timer { Interval = 200 };
			user.Tick += delegate
			{
				// A dialog that is not the import dialog (a message) is closed after a while.
				if (++ticks > 50)
					foreach (Form form in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
						if (form.Modal)
							form.Close();
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					AcadImportDialog dialog = form as AcadImportDialog;
					if (imported != null || dialog == null || !dialog.Visible)
						continue;
					imported = (AcadImportData)dialog.Data;
					// The options button drops down the options, whose scale is typed.
					BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
					Control selector = dialog.Controls.Find("importOptionsSelector", true)[0];
					selector.GetType().GetMethod("onDropDownButtonPopupOpening", hidden).Invoke(selector, new object[] { selector, new System.ComponentModel.CancelEventArgs() });
					Control options = (Control)selector.GetType().GetField("_dlgContent", hidden).GetValue(selector);
					Control scale = options.Controls.Find("numScale", true)[0];
					foreach (Control c in scale.Controls)
						if (c is TextBox)
							c.Text = (2.0).ToString(System.Globalization.CultureInfo.CurrentCulture);
					// The field is left.
					scale.GetType().GetMethod("edtNum_Leave", hidden).Invoke(scale, new object[] { scale, EventArgs.Empty });
					((Button)dialog.Controls.Find("btnOk", true)[0]).PerformClick();
					return;
				}
			};
			user.Start();
			try
			{
				new DxfImport().ImportFile(view, file, new AcadDrawingLoader());
			}
			finally
			{
				user.Dispose();
			}

			Assert.NotNull(imported);
			// The drawing is placed with a click.
			System.Drawing.Point click = viewMap.WCtoDC(new Brivelin.CyMath.Vector3(20, 0, 0));
			view.Document.ToolStack.OnMouseMove(view, new MouseEventArgs(MouseButtons.None, 0, click.X, click.Y, 0), viewMap);
			view.Document.ToolStack.OnMouseDown(view, new MouseEventArgs(MouseButtons.Left, 1, click.X, click.Y, 0), viewMap);
			BAcadDrawing drawing = null;
			foreach (IBaseObject obj in view.ActiveFoil.BaseObjectList)
				drawing = drawing ?? obj as BAcadDrawing;
			Assert.NotNull(drawing);
			System.Collections.Generic.List<double> lengths = new System.Collections.Generic.List<double>();
			foreach (V2DObject obj in drawing.V2DObjects)
				if (obj is V2DLine)
					lengths.Add(((V2DLine)obj).Line.Length);
			Assert.Contains(lengths, length => Math.Abs(length - 20) < 1e-6);
			Assert.DoesNotContain(lengths, length => Math.Abs(length - 10) < 1e-6);
		}
	}
}
