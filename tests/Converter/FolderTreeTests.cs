using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.PlugIns.Converter;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.Converter
{
	/// <summary>
	/// The converter's folder tree on this machine's paths, as "Explore" opens it.
	/// </summary>
	public class FolderTreeTests
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		// The catalog button goes to the objects' folder in the tree and lists its files.
		[Fact]
		public void TheCatalogButtonListsTheObjectsFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Box.cyg"), string.Empty);
			using (new Tests.CyApp.MainWindowTests())
			{
				PathList objectPaths = IOManager.IORegistry[CyFileType.Object].DefaultPaths;
				objectPaths.Insert(0, new PathListItem(folder));
				try
				{
					Brivelin.PlugIns.Converter.Converter converter = new Brivelin.PlugIns.Converter.Converter();
					converter.Initialize(Brivelin.CyCore.Application.PlugInHost);
					typeof(Brivelin.PlugIns.Converter.Converter).GetMethod("OnConverterStart", Private).Invoke(converter, new object[] { null, Guid.Empty });
					ConvControl control = (ConvControl)typeof(Brivelin.PlugIns.Converter.Converter).GetField("_convControl", Private).GetValue(converter);
					ToolBar explorer = (ToolBar)typeof(ConvControl).GetField("tbExplorer", Private).GetValue(control);

					typeof(ConvControl).GetMethod("tbExplorer_ButtonClick", Private).Invoke(control, new object[] { explorer, new ToolBarButtonClickEventArgs(explorer.Buttons[7]) });

					TreeView tree = (TreeView)typeof(ConvControl).GetField("treeFiles", Private).GetValue(control);
					Assert.Equal(folder, FileHandler.LogPath(tree.SelectedNode.FullPath));
					ListView files = (ListView)typeof(ConvControl).GetField("listFiles", Private).GetValue(control);
					Assert.Contains("Box.cyg", files.Items.Cast<ListViewItem>().Select(item => item.Text));
				}
				finally
				{
					objectPaths.RemoveAt(0);
					Directory.Delete(folder, true);
				}
			}
		}
	}
}
