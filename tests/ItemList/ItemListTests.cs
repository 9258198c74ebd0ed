using System;
using System.Data;
using System.IO;
using System.Reflection;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.ItemList;
using Xunit;

namespace Tests.ItemList
{
	/// <summary>
	/// The item list of "Item list..." as ItemsList_Click writes it: one row per object file, counted,
	/// with the article data of the data file.
	/// </summary>
	public class ItemListTests
	{
		static BMeshObject Placed(Document doc, string file)
		{
			return new BMeshObject(doc, SceneManager.CreateGeometryNode(), file);
		}

		[Fact]
		public void ObjectsOfOneFileAreCountedInOneRowWithTheirArticleData()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			// As MDIParent.Main, with the file registry up: the scene's node factories.
			SceneManager.StartupInitialize();
			string dataFile = Path.GetTempFileName();
			File.WriteAllText(dataFile, "File;Article;Number;Price\nchair.cyg;Chair;A-17;120\n");
			ItemListReportData data = new ItemListReportData();
			data.DataFile = dataFile;
			BaseObjectCollList objects = new BaseObjectCollList();
			objects.Add(Placed(doc, "chair.cyg"));
			objects.Add(Placed(doc, "/catalog/chair.cyg"));
			objects.Add(Placed(doc, "table.cyg"));
			Type writerType = typeof(ItemListReportData).Assembly.GetType("ItemListExport.ItemListReportWriter", true);
			ReportWriter writer = (ReportWriter)Activator.CreateInstance(writerType, objects, data);

			// The designer mode fills the list without asking for an export file (the report
			// designer of the List & Label stand-in then declines).
			writer.Write(ExportMode.Designer);

			DataTable table = writer.ExportTable;
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal(2, Convert.ToInt32(table.Rows[0][0]));
			Assert.Equal("Chair", table.Rows[0][2]);
			Assert.Equal(1, Convert.ToInt32(table.Rows[1][0]));
			Assert.Equal("table.cyg", table.Rows[1][1]);
			File.Delete(dataFile);
		}

		// "Item list..." with its dialog cancelled: no list is made, so no export file is asked for.
		[Fact]
		public void ACancelledItemListDialogMakesNoList()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			SceneManager.StartupInitialize();
			doc.Insert(Placed(doc, "chair.cyg"), doc.Views[0].ActiveFoil, "Chair");
			// Each window that opens is closed: the item list dialog first, then any that follows.
			System.Collections.Generic.List<System.Windows.Forms.Form> shown = new System.Collections.Generic.List<System.Windows.Forms.Form>();
			int open = System.Windows.Forms.Application.OpenForms.Count;
			EventHandler idle = delegate
			{
				System.Windows.Forms.FormCollection forms = System.Windows.Forms.Application.OpenForms;
				if (forms.Count > open)
				{
					shown.Add(forms[forms.Count - 1]);
					forms[forms.Count - 1].Close();
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				typeof(Brivelin.PlugIns.ItemList.ItemList).GetMethod("ItemsList_Click", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(new Brivelin.PlugIns.ItemList.ItemList(), new object[] { doc.Views[0], null });
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
			}

			Assert.IsType<Brivelin.CyGUI.Base.CyListDialog>(Assert.Single(shown));
		}

		// The item list dialog's page: the data file the user picks is the one the list then reads.
		[Fact]
		public void TheDataFilePickedOnThePageIsTheOneTheListReads()
		{
			Tests.CyAEC.ProgramStart.NewDocument();
			ItemListReportData data = new ItemListReportData();
			using (ItemListReportDataPage page = new ItemListReportDataPage())
			{
				page.SetDataReference(data);
				Brivelin.CyGUI.Controls.FilePicker picker = (Brivelin.CyGUI.Controls.FilePicker)typeof(ItemListReportDataPage)
					.GetField("textBoxFileName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
				picker.Path = "/articles/ItemList.csv";
				Assert.Equal("/articles/ItemList.csv", data.DataFile);
			}
		}
	}
}
