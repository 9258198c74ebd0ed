using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyVisu.Public;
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
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		// Box.cyg clicked in the objects' list, its node in the scene tree clicked, a rename begun
		// and cancelled with Escape: the object keeps its name.
		[Fact]
		public void EscapeCancelsARename()
		{
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"), Path.Combine(folder, "Box.cyg"));
			using (new Tests.CyApp.MainWindowTests())
			{
				SceneManager.StartupInitialize();
				IOManager.UpdateSupportedFileTypes();
				PathList objectPaths = IOManager.IORegistry[CyFileType.Object].DefaultPaths;
				objectPaths.Insert(0, new PathListItem(folder));
				try
				{
					ConvControl control = FolderTreeTests.Open();
					ToolBar explorer = (ToolBar)typeof(ConvControl).GetField("tbExplorer", Private).GetValue(control);
					typeof(ConvControl).GetMethod("tbExplorer_ButtonClick", Private).Invoke(control, new object[] { explorer, new ToolBarButtonClickEventArgs(explorer.Buttons[7]) });
					ListView files = (ListView)typeof(ConvControl).GetField("listFiles", Private).GetValue(control);
					files.Items.Cast<ListViewItem>().Single(item => item.Text == "Box.cyg").Selected = true;
					SceneGraphTree sceneGraph = (SceneGraphTree)typeof(ConvControl).GetField("sceneGraphTree", Private).GetValue(control);
					TreeView tree = (TreeView)typeof(SceneGraphTree).GetField("sceneTree", Private).GetValue(sceneGraph);
					for (DateTime end = DateTime.Now.AddSeconds(30); tree.Nodes.Count == 0 && DateTime.Now < end; )
						Application.DoEvents();

					TreeNode box = tree.Nodes[0].Nodes[0];
					tree.SelectedNode = box;
					typeof(Control).GetMethod("OnClick", Private).Invoke(tree, new object[] { EventArgs.Empty });
					box.BeginEdit();
					TextBox edit = tree.Controls.OfType<TextBox>().Single();
					typeof(Control).GetMethod("OnKeyDown", Private).Invoke(edit, new object[] { new KeyEventArgs(Keys.Escape) });

					Assert.Equal("Box", ((ISceneNode)box.Tag).Name);
				}
				finally
				{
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
				typeof(ConvControl).GetMethod("ReadObject", Private).Invoke(control, new object[] { box });
				typeof(ConvControl).GetMethod("ConvControl_GotFocus", Private).Invoke(control, new object[] { control, EventArgs.Empty });
				for (DateTime end = DateTime.Now.AddSeconds(2); DateTime.Now < end; )
					Application.DoEvents();

				object loader = IOManager.IORegistry[CyFileType.Object].FindLoaderByExtension(box);
				Delegate handlers = (Delegate)typeof(Brivelin.PrilaZo.Threading.ThreadBase).GetField("eventStatusTickhandler", Private).GetValue(loader);
				Assert.True(handlers == null || !handlers.GetInvocationList().Any(handler => handler.Target == control));
			}
		}
	}
}
