/*
 * Shows a timber parts list for an NcTree in a ListView. When the form loads, TimberList builds a
 * part collection from the tree. Each part becomes one row with position, name, count, rounded
 * cross-section and length, and the count-multiplied length, surface and volume. A blank row and a
 * totals row follow. If the collection is null, the list stays empty.
 */
using System;
using System.Drawing;

using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.PrilaZo;

namespace Brivelin.CyNcStruct
{
    /// <summary>
    /// Eine Beispieldarstellung fuer Holzliste
    /// </summary>
    public class FormTimberPartsListExample : Form
    {
        /// <summary>
        /// Tree handed in by the caller and read again in RefreshExplorer each time the form loads.
        /// </summary>
        private readonly NcTree refTree;
        private System.Windows.Forms.ListView listView1;
        internal System.Windows.Forms.ColumnHeader Pos;
        internal System.Windows.Forms.ColumnHeader Anzahl;
        internal System.Windows.Forms.ColumnHeader Breite;
        private System.Windows.Forms.ColumnHeader Dicke;
        internal System.Windows.Forms.ColumnHeader Laenge;
        private System.Windows.Forms.ColumnHeader commLen;
        private System.Windows.Forms.ColumnHeader columnSurface;
        private System.Windows.Forms.ColumnHeader columnVol;
        private System.Windows.Forms.ColumnHeader colName;
        private System.ComponentModel.Container components = null;

        public FormTimberPartsListExample(NcTree tree)
        {
            InitializeComponent();
            refTree = tree;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void RefreshExplorer(object sender, EventArgs e)
        {
            // The window title comes from the resource strTimberList.
            this.Text = ResourceHelper.GetString("strTimberList");

            CyNcStruct.PartsList.TimberList pl = new CyNcStruct.PartsList.TimberList(refTree);
            CyNcStruct.PartsList.TimberPartCollection col = pl.Create();

            if (col != null)
            {
                ListViewItem item;
                double dSumL = 0.0;
                double dSumS = 0.0;
                double dSumV = 0.0;
                int iCnt = 1;

                foreach (CyNcStruct.PartsList.TimberPart iepart in col)
                {
                    // Cross-section values are multiplied by 100 and rounded to one decimal, so a
                    // Size.y of 0.12 shows as 12. The length keeps two decimals.
                    double z = CyMath.Util.Round(100 * iepart.Size.z, 1);
                    double y = CyMath.Util.Round(100 * iepart.Size.y, 1);
                    double x = CyMath.Util.Round(iepart.Size.x, 2);
                    // Length, surface and volume are the per-part values times Cnt. For example, x
                    // 4.5 with Cnt 3 gives 13.5.
                    double l = CyMath.Util.Round(x * iepart.Cnt, 2);
                    double s = CyMath.Util.Round(iepart.SurfaceValue * iepart.Cnt, 2);
                    double v = CyMath.Util.Round(iepart.Volume * iepart.Cnt, 3);

                    // Values follow the column order set in InitializeComponent: position, name,
                    // count, y, z, x, total length, surface, volume. -1 is the image index and
                    // means no image.
                    item = new ListViewItem(new string[]
                        {
                            (iCnt).ToString(),
                            iepart.NodeRef.Name,
                            (iepart.Cnt).ToString(),
                            y.ToString(),
                            z.ToString(),
                            x.ToString(),
                            l.ToString(),
                            s.ToString(),
                            v.ToString()
                        }, -1);

                    listView1.Items.Add(item);
                    // The sums add the already rounded row values and are rounded again below, so
                    // the totals agree with the rows shown.
                    dSumL += l;
                    dSumS += s;
                    dSumV += v;
                    iCnt++;
                }
                // An empty row separates the parts from the totals.
                item = new ListViewItem("");
                listView1.Items.Add(item);

                dSumL = CyMath.Util.Round(dSumL, 2);
                dSumS = CyMath.Util.Round(dSumS, 2);
                dSumV = CyMath.Util.Round(dSumV, 3);
                // The totals row fills only the label column and the last three columns.
                item = new ListViewItem(new string[]
                    {
                        "",
                        ResourceHelper.GetString("strTotal"),
                        "",
                        "",
                        "",
                        "",
                        dSumL.ToString(),
                        dSumS.ToString(),
                        dSumV.ToString()
                    }, -1);
                listView1.Items.Add(item);
            }           
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode fuer die Designerunterstuetzung. Der Inhalt der
        /// Methode darf nicht mit dem Code-Editor geaendert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTimberPartsListExample));
            this.listView1 = new System.Windows.Forms.ListView();
            this.Pos = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.Anzahl = new System.Windows.Forms.ColumnHeader();
            this.Breite = new System.Windows.Forms.ColumnHeader();
            this.Dicke = new System.Windows.Forms.ColumnHeader();
            this.Laenge = new System.Windows.Forms.ColumnHeader();
            this.commLen = new System.Windows.Forms.ColumnHeader();
            this.columnSurface = new System.Windows.Forms.ColumnHeader();
            this.columnVol = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Pos,
            this.colName,
            this.Anzahl,
            this.Breite,
            this.Dicke,
            this.Laenge,
            this.commLen,
            this.columnSurface,
            this.columnVol});
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // Pos
            // 
            resources.ApplyResources(this.Pos, "Pos");
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            // 
            // Anzahl
            // 
            resources.ApplyResources(this.Anzahl, "Anzahl");
            // 
            // Breite
            // 
            resources.ApplyResources(this.Breite, "Breite");
            // 
            // Dicke
            // 
            resources.ApplyResources(this.Dicke, "Dicke");
            // 
            // Laenge
            // 
            resources.ApplyResources(this.Laenge, "Laenge");
            // 
            // commLen
            // 
            resources.ApplyResources(this.commLen, "commLen");
            // 
            // columnSurface
            // 
            resources.ApplyResources(this.columnSurface, "columnSurface");
            // 
            // columnVol
            // 
            resources.ApplyResources(this.columnVol, "columnVol");
            // 
            // FormTimberPartsListExample
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listView1);
            this.Name = "FormTimberPartsListExample";
            this.Load += new System.EventHandler(this.RefreshExplorer);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
