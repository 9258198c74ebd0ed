using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Tests.CyAEC
{
	/// <summary>
	/// What MDIParent.Main and MDIParent.InitializeContainer set up before the first document,
	/// done once per test run: configuration, IO registry, application, the document loader and
	/// writer, and the AEC model.
	/// </summary>
	internal static class ProgramStart
	{
		private static bool started;
		private static Brivelin.CyDocMan.DocumentViewer projectTree;

		public static void Run()
		{
			MainWindowDouble.Install();
			if (started)
				return;
			started = true;
			// As MDIParent.Main: the scene's material factories, which the elements' visualization
			// materials come from when a document is read back.
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			if (Brivelin.CyCore.Application.Settings == null)
			{
				GlobalConfig.Initialize();
				IOManager.Initialize();
				GlobalConfig.ReadExeConfigFile();
				Brivelin.CyCore.Application.Initialize();
				IORegister documents = IOManager.IORegistry[CyFileType.Document];
				documents.Loaders.Add(new DocumentLoader());
				documents.Writers.Add(new DocumentWriter());
			}
			AECManager.Initialize();
			// The main window's project tree follows every document from its creation on.
			projectTree = new Brivelin.CyDocMan.DocumentViewer();
		}

		private static bool formsKept;

		/// <summary>
		/// A test run ends with its main windows and the forms they own still open: their
		/// finalizers would reach the display after Mono has closed it and hang the unloading of
		/// the tests, so they are left unfinalized when the tests' domain unloads.
		/// </summary>
		public static void KeepFormsAtUnload()
		{
			if (formsKept)
				return;
			formsKept = true;
			System.AppDomain.CurrentDomain.DomainUnload += delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					System.GC.SuppressFinalize(form);
					foreach (System.Windows.Forms.Form owned in form.OwnedForms)
						System.GC.SuppressFinalize(owned);
					KeepDropDownHosts(form);
				}
			};
		}

		// The same for the controls a toolbar's drop-down holds (the undo list of the main window):
		// their hosts' finalizers lay the drop-down out anew.
		private static void KeepDropDownHosts(System.Windows.Forms.Control control)
		{
			System.Windows.Forms.ToolStrip strip = control as System.Windows.Forms.ToolStrip;
			if (strip != null)
				KeepDropDownHosts(strip.Items);
			foreach (System.Windows.Forms.Control child in control.Controls)
				KeepDropDownHosts(child);
		}

		private static void KeepDropDownHosts(System.Windows.Forms.ToolStripItemCollection items)
		{
			foreach (System.Windows.Forms.ToolStripItem item in items)
			{
				if (item is System.Windows.Forms.ToolStripControlHost)
					System.GC.SuppressFinalize(item);
				System.Windows.Forms.ToolStripDropDownItem dropDownItem = item as System.Windows.Forms.ToolStripDropDownItem;
				if (dropDownItem != null && dropDownItem.HasDropDownItems)
					KeepDropDownHosts(dropDownItem.DropDownItems);
			}
		}

		/// <summary>
		/// What MDIParent.Main sets up before its main window: configuration, IO registry and
		/// application.
		/// </summary>
		public static void InitializeApplication()
		{
			if (Brivelin.CyCore.Application.Settings != null)
				return;
			GlobalConfig.Initialize();
			IOManager.Initialize();
			GlobalConfig.ReadExeConfigFile();
			Brivelin.CyCore.Application.Initialize();
		}

		/// <summary>
		/// The program's main window as MDIParent.Main builds and shows it.
		/// </summary>
		public static Brivelin.CyApp.MDIParent ShowMainWindow()
		{
			InitializeApplication();
			Brivelin.CyApp.MDIParent window = new Brivelin.CyApp.MDIParent();
			KeepFormsAtUnload();
			typeof(Brivelin.CyApp.MDIParent).InvokeMember("InitializeFormComponent", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, window, null);
			window.Show();
			System.Windows.Forms.Application.DoEvents();
			return window;
		}

		/// <summary>
		/// The length of the program's log file, from which LoggedSince reads what is logged next.
		/// </summary>
		public static long LogLength()
		{
			string log = LogFileWriter.GetLogFileName();
			return System.IO.File.Exists(log) ? new System.IO.FileInfo(log).Length : 0;
		}

		/// <summary>
		/// What the program logged after its log file had the given length.
		/// </summary>
		public static string LoggedSince(long length)
		{
			string log = LogFileWriter.GetLogFileName();
			if (!System.IO.File.Exists(log))
				return "";
			using (System.IO.StreamReader reader = new System.IO.StreamReader(log))
			{
				reader.BaseStream.Seek(length, System.IO.SeekOrigin.Begin);
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// A new document as File/New makes it.
		/// </summary>
		public static Document NewDocument()
		{
			Run();
			Brivelin.CyCore.Application.DocManager.NewDocument();
			return (Document) Brivelin.CyCore.Application.DocList[Brivelin.CyCore.Application.DocList.Count - 1];
		}
	}
}
