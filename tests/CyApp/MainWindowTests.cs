using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.PlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.CyApp
{
	/// <summary>
	/// The main window as MDIParent.Main builds it: created, its own handlers hooked, shown (Load
	/// registers the core tools), then driven through its menus and toolbars.
	/// </summary>
	public class MainWindowTests : IDisposable
	{
		static readonly FieldInfo mainWindowField = typeof(Brivelin.CyCore.Application).GetField("mdiParent", BindingFlags.NonPublic | BindingFlags.Static);
		static MDIParent window;
		readonly object previousMainWindow;

		/// <summary>
		/// One main window for the run, as the program has one; other tests' main window stand-in
		/// is put aside while these tests run.
		/// </summary>
		public MainWindowTests()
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
			Call("InitializeFormComponent");
			window.Show();
			System.Windows.Forms.Application.DoEvents();
		}

		public void Dispose()
		{
			foreach (Document doc in Brivelin.CyCore.Application.DocList.ToArray())
				doc.IsModified = false;
			mainWindowField.SetValue(null, previousMainWindow);
		}

		object Call(string method, params object[] args)
		{
			return typeof(MDIParent).InvokeMember(method, BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, window, args);
		}

		UltraToolbarsManager Toolbars
		{
			get { return (UltraToolbarsManager)typeof(MDIParent).GetField("MainToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window); }
		}

		void Click(ToolBase tool)
		{
			Call("OnMenuToolClick", Toolbars, new ToolClickEventArgs(tool, null));
		}

		[Fact]
		public void StartSetsUpTheMainWindowWithTheCoreTools()
		{
			Assert.Same(window, Brivelin.CyCore.Application.MDIParent);
			foreach (string key in new[] { "MainMenubar", "Standard", "Window", "What", "How", "View3D", "PlugIn", "Modification", "PlugInMenubar" })
				Assert.True(Toolbars.Toolbars.Exists(key), key);
			// The core editing wizards went into the modification categories when the window loaded.
			PopupMenuTool categories = (PopupMenuTool)Toolbars.Tools["ModificationCategories"];
			Assert.NotEmpty(categories.Tools.All);
			// The document loader and writer are registered for the native files.
			Assert.NotEmpty(IOManager.IORegistry[CyFileType.Document].Writers);
		}

		[Fact]
		public void FileNewFromTheMenuOpensATopViewWithGridAndOrigin()
		{
			int count = Brivelin.CyCore.Application.DocList.Count;
			PopupMenuTool fileMenu = (PopupMenuTool)Toolbars.Tools["FileMenu"];

			Click(fileMenu.Tools["New"]);

			Assert.Equal(count + 1, Brivelin.CyCore.Application.DocList.Count);
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			Assert.IsType<View2D>(window.ActiveMdiChild);
			Assert.Same(doc, ((IView)window.ActiveMdiChild).Document);
			bool grid = false, origin = false;
			foreach (IBaseObject item in doc.DocumentGroup.BaseObjectList)
			{
				BFoil foil = item as BFoil;
				if (foil == null)
					continue;
				foreach (IBaseObject obj in foil.BaseObjectList)
				{
					grid |= obj is BGridRectangular;
					origin |= obj is BOrigin;
				}
			}
			Assert.True(grid && origin);
			// With a document open, the document commands are enabled.
			Assert.True(Toolbars.Tools["SaveAs"].SharedProps.Enabled);
		}

		[Fact]
		public void PlugInMenuEntryReachesItsHandlerAndKeysStayUnique()
		{
			string clicked = null;
			PlugInMenuEntry entry = new PlugInMenuEntry(null, "Export test", MenuCategories.File, SubMenuCategories.FileTopLevel,
				delegate(IView view, string key) { clicked = key; });
			window.AddPlugInMenuEntry(entry);
			PopupMenuTool fileMenu = (PopupMenuTool)Toolbars.Tools["FileMenu"];

			Click(fileMenu.Tools[entry.Key]);

			Assert.Equal(entry.Key, clicked);
			Assert.Throws<BaseArgumentOutOfRangeException>(() => window.AddPlugInMenuEntry(entry));
		}

		[Fact]
		public void EmergencySaveWritesModifiedDocumentsAsProjectFiles()
		{
			Click(((PopupMenuTool)Toolbars.Tools["FileMenu"]).Tools["New"]);
			Document doc = Brivelin.CyCore.Application.ActiveDocument;
			doc.IsModified = true;
			IOManager.IORegistry[CyFileType.Document].DefaultPaths.LastUsedPath = Path.GetTempPath();

			var saved = Brivelin.CyCore.Application.DocManager.EmergencySaveAllDocuments();

			string file = saved.Find(f => f != null && f.Contains(doc.DocumentGuid.ToString()));
			Assert.NotNull(file);
			Assert.EndsWith(".cyp", file);
			Assert.True(File.Exists(file));
			File.Delete(file);
		}
	}
}
