using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.Exchange
{
	/// <summary>
	/// "mnuBatchExport" opens the batch output wizard: Next leads from the chosen views to the
	/// page of format and folder, and Finish writes a drawing per chosen view into that folder.
	/// </summary>
	public class BatchOutputTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;
		readonly string folder = Path.Combine(Path.GetTempPath(), "batch-" + Guid.NewGuid().ToString("N"));

		public BatchOutputTests()
		{
			previousMainWindow = mainWindowField.GetValue(null);
			mainWindowField.SetValue(null, window);
			if (window != null)
				return;
			if (Brivelin.CyCore.Application.Settings == null)
			{
				GlobalConfig.Initialize();
				IOManager.Initialize();
				GlobalConfig.ReadExeConfigFile();
				Brivelin.CyCore.Application.Initialize();
			}
			window = new MDIParent();
			Tests.CyAEC.ProgramStart.KeepFormsAtUnload();
			typeof(MDIParent).InvokeMember("InitializeFormComponent", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, window, null);
			window.Show();
			System.Windows.Forms.Application.DoEvents();
			mainWindowField.SetValue(null, window);
			new Brivelin.PlugIns.DxfExport.DxfExport().Initialize(Brivelin.CyCore.Application.PlugInHost);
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
