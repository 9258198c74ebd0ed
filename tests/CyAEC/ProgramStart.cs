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
			if (started)
				return;
			started = true;
			MainWindowDouble.Install();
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
				}
			};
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
