using System.Drawing;

namespace Brivelin.PlugIns.ItemList
{
    // Layout of the page; size and title come from ItemListReportDataPage.resx, as in the pre-initialized path.
    public partial class ItemListReportDataPage
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListReportDataPage));
            this.components = new System.ComponentModel.Container();
            this.groupBoxSearchOptions = new Infragistics.Win.Misc.UltraGroupBox();
            this.optionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.groupBoxDataFile = new Infragistics.Win.Misc.UltraGroupBox();
            this.labelDataFile = new System.Windows.Forms.Label();
            this.textBoxFileName = new Brivelin.CyGUI.Controls.FilePicker();
            this.reportDataControl = new Brivelin.CyCore.Export.ReportDataControl();
            this.SuspendLayout();
            // One option per ItemListSearchOptions value, in the enum's order (CheckedIndex is the value).
            foreach (string name in new string[] { "All", "Buildings", "CurrentBuilding", "CurrentStory", "SelectedObjects", "Terrain", "User" })
            {
                Infragistics.Win.ValueListItem item = new Infragistics.Win.ValueListItem();
                item.DataValue = name;
                item.DisplayText = resources.GetString("optionSet." + name);
                this.optionSet.Items.Add(item);
            }
            this.optionSet.Location = new Point(6, 19);
            this.optionSet.Size = new Size(200, 170);
            this.optionSet.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.groupBoxSearchOptions.Controls.Add(this.optionSet);
            this.groupBoxSearchOptions.Location = new Point(8, 8);
            this.groupBoxSearchOptions.Size = new Size(220, 196);
            this.groupBoxSearchOptions.Text = resources.GetString("groupBoxSearchOptions.Text");
            this.labelDataFile.Location = new Point(6, 22);
            this.labelDataFile.Size = new Size(80, 20);
            this.labelDataFile.Text = resources.GetString("labelDataFile.Text");
            this.textBoxFileName.Location = new Point(90, 20);
            this.textBoxFileName.Size = new Size(300, 22);
            this.textBoxFileName.FileType = Brivelin.PrilaZo.IO.CyFileType.Any;
            this.textBoxFileName.PathChanged += new System.EventHandler(this.OnDialogPageChanged);
            this.groupBoxDataFile.Controls.Add(this.labelDataFile);
            this.groupBoxDataFile.Controls.Add(this.textBoxFileName);
            this.groupBoxDataFile.Location = new Point(8, 210);
            this.groupBoxDataFile.Size = new Size(400, 52);
            this.groupBoxDataFile.Text = resources.GetString("groupBoxDataFile.Text");
            this.reportDataControl.Location = new Point(236, 8);
            this.Controls.Add(this.groupBoxSearchOptions);
            this.Controls.Add(this.groupBoxDataFile);
            this.Controls.Add(this.reportDataControl);
            this.Name = "ItemListReportDataPage";
            this.Size = (Size)resources.GetObject("$this.Size");
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }
    }
}
