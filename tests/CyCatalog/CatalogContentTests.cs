using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCatalog;
using Brivelin.CyGUI.Controls;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.CyCatalog
{
	public class CatalogContentTests
	{
		// The catalog that ships with the program (Objects/ beside bin/) is listed by the catalog
		// pane, and its object loads as a scene to be placed.
		[Fact]
		public void TheShippedObjectIsListedAndLoads()
		{
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			// As the main window does once the plug-ins are in (OnMdiParentLoaded).
			IOManager.UpdateSupportedFileTypes();
			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));

			using (Catalog catalog = new Catalog())
			{
				catalog.RootDirectory = root;
				CatalogListView list = (CatalogListView)typeof(Catalog).GetField("catListView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(catalog);
				Assert.Contains(list.Items.Cast<ListViewItem>(), item => item.Text.StartsWith("Box"));
			}

			ISceneNode box = SceneManager.LoadSceneNode(Path.Combine(root, "Objects", "Box.cyg"));
			Assert.NotNull(box);
			Assert.True(box.WorldBounds.BoxMax.GetDistanceTo(box.WorldBounds.BoxMin) > 0.5);
		}
	}
}
