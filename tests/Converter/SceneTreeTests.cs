/*
 * Three tests drive the converter window through its private fields and handlers, reached by
 * reflection, with the WinForms message loop pumped by hand while objects load. The first two copy
 * Box.cyg into a fresh temp folder and put that folder first among the object search paths. They
 * open the converter, press toolbar button 7, select Box.cyg in the file list and wait for it to
 * appear. The first then renames the object and cancels, and the second saves it through a test
 * writer. The third starts a load, fires the focus handler mid-load and inspects the loader's
 * event subscribers; finally blocks undo registry changes so later tests see the registry
 * unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using Brivelin.PlugIns.Converter;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.Converter
{
	/// <summary>
	/// The converter's scene tree of an object chosen in its file list.
	/// </summary>
	public class SceneTreeTests
	{
		/// <summary>
		/// Non-public instance members only, so GetField and GetMethod below find private fields
		/// and protected or private methods but never statics.
		/// </summary>
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		// Box.cyg clicked in the objects' list, its node in the scene tree clicked, a rename begun
		// and cancelled with Escape: the object keeps its name.
		[Fact]
		public void EscapeCancelsARename()
		{
			// Format "N" gives 32 hex digits with no hyphens, so each run gets its own folder,
			// deleted recursively in the finally block.
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// The sample object lives in an Objects folder two levels above the test binaries'
			// folder.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"), Path.Combine(folder, "Box.cyg"));
			using (new Tests.CyApp.MainWindowTests())
			{
				SceneManager.StartupInitialize();
				IOManager.UpdateSupportedFileTypes();
				PathList objectPaths = IOManager.IORegistry[CyFileType.Object].DefaultPaths;
				// Index 0 puts the temp folder ahead of the default paths; the finally block
				// removes index 0, which assumes nothing else was inserted at the front meanwhile.
				objectPaths.Insert(0, new PathListItem(folder));
				try
				{
					ConvControl control = FolderTreeTests.Open();
					ToolBar explorer = (ToolBar)typeof(ConvControl).GetField("tbExplorer", Private).GetValue(control);
					// The handler is called directly with the button at index 7, so the test
					// depends on that button's position.
					typeof(ConvControl).GetMethod("tbExplorer_ButtonClick", Private).Invoke(control, new object[] { explorer, new ToolBarButtonClickEventArgs(explorer.Buttons[7]) });
					ListView files = (ListView)typeof(ConvControl).GetField("listFiles", Private).GetValue(control);
					// Single throws unless Box.cyg is listed exactly once; selecting it starts the
					// load.
					files.Items.Cast<ListViewItem>().Single(item => item.Text == "Box.cyg").Selected = true;
					SceneGraphTree sceneGraph = (SceneGraphTree)typeof(ConvControl).GetField("sceneGraphTree", Private).GetValue(control);
					TreeView tree = (TreeView)typeof(SceneGraphTree).GetField("sceneTree", Private).GetValue(sceneGraph);
					// Pumps messages until the tree has a root or 30 seconds pass; on timeout the
					// node lookup below throws instead of hanging.
					for (DateTime end = DateTime.Now.AddSeconds(30); tree.Nodes.Count == 0 && DateTime.Now < end; )
						Application.DoEvents();

					TreeNode box = tree.Nodes[0].Nodes[0];
					tree.SelectedNode = box;
					// OnClick is protected on Control, so it is looked up on that type and invoked
					// on the tree.
					typeof(Control).GetMethod("OnClick", Private).Invoke(tree, new object[] { EventArgs.Empty });
					box.BeginEdit();
					// BeginEdit puts the label editor into the tree's controls; Single fails if
					// there is not exactly one TextBox.
					TextBox edit = tree.Controls.OfType<TextBox>().Single();
					typeof(Control).GetMethod("OnKeyDown", Private).Invoke(edit, new object[] { new KeyEventArgs(Keys.Escape) });

					// The node's Tag carries the scene node whose name is checked.
					Assert.Equal("Box", ((ISceneNode)box.Tag).Name);
				}
				finally
				{
					objectPaths.RemoveAt(0);
					Directory.Delete(folder, true);
				}
			}
		}

		// A writer that writes at once, of a format of its own; it keeps the file it was given.
		class ListWriter : ISceneNodeWriter
		{
			/// <summary>
			/// Stays null unless Write(ISceneNode, string) is called; every other write overload
			/// returns false or null without recording.
			/// </summary>
			internal string Written;
			readonly FileTypeDescriptionList types = new FileTypeDescriptionList();
			public ListWriter() { types.Add(new FileTypeDescription("List", ".lst")); }
			public string Name { get { return "List"; } }
			public FileTypeDescriptionList SupportedFileTypes { get { return types; } }
			public WriterOptions WriterOptions { get { return new WriterOptions(); } }
			public bool AsynchronousSupport { get { return false; } }
			public bool Write(ISceneNode node, string fileName) { Written = fileName; return true; }
			public bool Write(ISceneNode obj, Stream inStream, string ext) { return false; }
			public bool Write(ISceneNodeList nodes, string fileName) { return false; }
			public bool Write(ISceneNodeList objs, Stream inStream, string ext) { return false; }
			public Brivelin.CyVisu.Files.AsyncIoSink AsyncWrite(Brivelin.CyVisu.Files.AsyncIoData data) { return null; }
			public Brivelin.CyVisu.Files.AsyncIoSink AsyncWrite() { return null; }
		}

		// Box.cyg shown, "Convert and save as...", the list format chosen and Box.lst named (a No
		// to any question after): that format's writer writes Box to Box.lst.
		[Fact]
		public void SaveAsWritesTheObjectWithTheChosenWriterToTheChosenFile()
		{
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"), Path.Combine(folder, "Box.cyg"));
			ListWriter writer = new ListWriter();
			// Runs on Application.Idle; it types Box.lst into the save dialog's file box and
			// accepts, and any other modal form gets No. ToArray snapshots OpenForms because
			// closing forms would change it during the loop.
			EventHandler answer = delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form is Brivelin.CyGUI.CySaveFileDialog)
					{
						((Control)typeof(Brivelin.CyGUI.CyFileDialog).GetField("cboFile", Private).GetValue(form)).Text = "Box.lst";
						form.AcceptButton.PerformClick();
					}
					else if (form.Modal)
						form.DialogResult = DialogResult.No;
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				SceneManager.StartupInitialize();
				IOManager.UpdateSupportedFileTypes();
				PathList objectPaths = IOManager.IORegistry[CyFileType.Object].DefaultPaths;
				objectPaths.Insert(0, new PathListItem(folder));
				// Inserted at index 0 and later removed by reference, so the registry's own
				// writers keep their order.
				IOManager.IORegistry[CyFileType.Object].Writers.Insert(0, writer);
				try
				{
					ConvControl control = FolderTreeTests.Open();
					ToolBar explorer = (ToolBar)typeof(ConvControl).GetField("tbExplorer", Private).GetValue(control);
					typeof(ConvControl).GetMethod("tbExplorer_ButtonClick", Private).Invoke(control, new object[] { explorer, new ToolBarButtonClickEventArgs(explorer.Buttons[7]) });
					ListView files = (ListView)typeof(ConvControl).GetField("listFiles", Private).GetValue(control);
					files.Items.Cast<ListViewItem>().Single(item => item.Text == "Box.cyg").Selected = true;
					BrivelinPreview preview = control.BrivelinPreview;
					for (DateTime end = DateTime.Now.AddSeconds(30); preview.CurrentObject == null && DateTime.Now < end; )
						Application.DoEvents();
					ToolBar style = (ToolBar)typeof(ConvControl).GetField("tbAppearenceStyle", Private).GetValue(control);
					// Subscribed before the click because ShowDialog runs a modal loop that raises
					// Idle, letting answer close the dialogs the click opens.
					Application.Idle += answer;
					typeof(ConvControl).GetMethod("tbAppearenceStyle_ButtonClick", Private).Invoke(control, new object[] { style, new ToolBarButtonClickEventArgs(style.Buttons[11]) });

					// The relative name Box.lst is expected to end up in the temp folder, giving
					// folder plus Box.lst.
					Assert.Equal(Path.Combine(folder, "Box.lst"), writer.Written);
				}
				finally
				{
					// Unsubscribed first so dialogs in later tests are not answered.
					Application.Idle -= answer;
					IOManager.IORegistry[CyFileType.Object].Writers.Remove(writer);
					objectPaths.RemoveAt(0);
					Directory.Delete(folder, true);
				}
			}
		}

		// Box.cyg chosen and the view clicked before it is loaded: the view's status handler comes
		// off the shared loader, so the next load does not end twice.
		[Fact]
		public void AClickWhileAnObjectLoadsTakesTheViewOffTheLoader()
		{
			string box = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg");
			using (new Tests.CyApp.MainWindowTests())
			{
				SceneManager.StartupInitialize();
				IOManager.UpdateSupportedFileTypes();
				ConvControl control = FolderTreeTests.Open();
				// Starts the load of Box.cyg straight from the test outputs; the focus handler
				// below runs before the load can finish.
				typeof(ConvControl).GetMethod("ReadObject", Private).Invoke(control, new object[] { box });
				typeof(ConvControl).GetMethod("ConvControl_GotFocus", Private).Invoke(control, new object[] { control, EventArgs.Empty });
				// Pumps for a fixed two seconds with no early exit, letting the load complete.
				for (DateTime end = DateTime.Now.AddSeconds(2); DateTime.Now < end; )
					Application.DoEvents();

				object loader = IOManager.IORegistry[CyFileType.Object].FindLoaderByExtension(box);
				// Reads the loader's private status-tick delegate; a handler whose Target is the
				// control means the control is still subscribed.
				Delegate handlers = (Delegate)typeof(Brivelin.PrilaZo.Threading.ThreadBase).GetField("eventStatusTickhandler", Private).GetValue(loader);
				// A null delegate passes too, since then nothing is subscribed.
				Assert.True(handlers == null || !handlers.GetInvocationList().Any(handler => handler.Target == control));
			}
		}
	}
}
