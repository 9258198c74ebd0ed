using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCatalog;
using Brivelin.CyCatalog.Addresses;
using Brivelin.CyCatalog.ProducerCatalog;
using Brivelin.CyGUI.Controls.CatalogTreeView;
using Brivelin.PrilaZo;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Tests.CyCatalog
{
	public class CatalogDatabaseTests
	{
		// The producer and address database that ships with the catalog (Database/ beside Objects/)
		// answers the producer, product and address searches as the catalog pane runs them: the
		// database view is built (Producers), then each search form's filter is handed to the pane.
		[Fact]
		public void TheShippedDatabaseAnswersTheProducerProductAndAddressSearches()
		{
			InTheShippedDatabase(delegate
			{
				using (Catalog catalog = new Catalog())
				{
					TreeView tree = (TreeView)Field(catalog, "producerCatalogTreeView");
					Call(catalog, "BuildProducerCatalog", true, false, false);
					Assert.Equal(new[] { "Alder Furniture", "Birch Sanitary" }, Texts(tree.Nodes));

					Call(catalog, "productCatalogSearchClicked", null,
						new ProducerCatalogSearchEventArgs(new ProducerCatalogFilterProducer("", "birch")));
					Assert.Equal(new[] { "Birch Sanitary" }, Texts(tree.Nodes));

					Call(catalog, "ProducerCatalogSearchClicked", null, new ProducerCatalogSearchEventArgs(
						new ProducerCatalogFilterProduct("", "chair", CatalogFilterEnum.Textphrase, false)));
					Assert.Equal(new[] { "Alder Furniture" }, Texts(tree.Nodes));
					Assert.Equal(new[] { "Alder chair" }, Texts(tree.Nodes[0].Nodes));

					AddressDataFilter filter = new AddressDataFilter();
					filter.Name = "elm";
					Call(catalog, "addressCatalogSearchClicked", null, new AddressCatalogSearchEventArgs(filter));
					ListView addresses = (ListView)Field(Field(catalog, "addressDataInfo"), "listViewAddresses");
					Assert.Equal(new[] { "Elm Eric" }, addresses.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
				}
			});
		}

		// Searches from the open producer database as a user types them: a producer name with
		// capitals finds the producer, the "No entries" line of a product search without hits can
		// be double-clicked, and the search result is offered in the view list to come back to.
		[Fact]
		public void SearchesFromTheOpenDatabaseFindTheProducerAndKeepTheirResult()
		{
			InTheShippedDatabase(delegate
			{
				using (Panel dock = new Panel())
				using (Catalog catalog = new Catalog())
				{
					// The pane sits two levels deep, as in the program's dock, for its width changes.
					dock.Controls.Add(new Panel());
					dock.Controls[0].Controls.Add(catalog);
					TreeView tree = (TreeView)Field(catalog, "producerCatalogTreeView");
					UltraToolbarsManager tools = (UltraToolbarsManager)Field(catalog, "ultraToolbarsManager1");
					Call(catalog, "ultraToolbarsManager1_ToolClick", null, new ToolClickEventArgs(tools.Tools["ShowProducer"], null));

					Call(catalog, "productCatalogSearchClicked", null,
						new ProducerCatalogSearchEventArgs(new ProducerCatalogFilterProducer("", "Birch")));
					Assert.Equal(new[] { "Birch Sanitary" }, Texts(tree.Nodes));

					Call(catalog, "ProducerCatalogSearchClicked", null, new ProducerCatalogSearchEventArgs(
						new ProducerCatalogFilterProduct("", "sofa", CatalogFilterEnum.Textphrase, false)));
					Assert.Equal(new[] { "No entries" }, Texts(tree.Nodes));
					CatalogTreeViewEventArgs click = new CatalogTreeViewEventArgs();
					click.Node = tree.Nodes[0];
					Call(catalog, "producerCatalogTreeView_TreeNodeDoubleClick", null, click);

					ComboBoxTool views = (ComboBoxTool)Field(catalog, "_cmbProducerOptions");
					Assert.Contains(views.ValueList.ValueListItems, i => "CategorySearch".Equals(i.Tag));
				}
			});
		}

		// The producer and address database that ships with the catalog, as the catalog's database
		// path while the job runs.
		private static void InTheShippedDatabase(Action job)
		{
			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
			FieldInfo field = typeof(GlobalConfig).GetField("databasePath", BindingFlags.NonPublic | BindingFlags.Static);
			object old = field.GetValue(null);
			try
			{
				field.SetValue(null, Path.Combine(root, "Database"));
				job();
			}
			finally
			{
				field.SetValue(null, old);
			}
		}

		private static string[] Texts(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		private static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void Call(object owner, string name, params object[] args)
		{
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}
	}
}
