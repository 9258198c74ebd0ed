/*
 * Modal window that lists roof edge lengths for a list of stories in one details-view ListView.
 * The constructor only stores the list; rows are built in the Load handler, one ListViewGroup per
 * story. Each group starts with a shaded row of localised column titles, then has a row for each
 * roof followed right away by a row for each of its dormers. The ListView's own header is hidden,
 * so these title rows stand in for column headers at the top of every group.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;

namespace FenviVan.MelvaTix.IxreTia
{
    public class RoofEdgeListPreviewDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set once by the constructor and read only when the form loads. A null list makes the
        /// Load foreach throw, and the exception is logged.
        /// </summary>
        List<StoryWithRoofElements> _storysWithRoofs;

        #region Desiger
        private System.Windows.Forms.ListView listView1;
        internal System.Windows.Forms.ColumnHeader title;
        internal System.Windows.Forms.ColumnHeader vergeLeft;
        internal System.Windows.Forms.ColumnHeader vergeRight;
        internal System.Windows.Forms.ColumnHeader eaves;
        internal System.Windows.Forms.ColumnHeader ridge;
        internal System.Windows.Forms.ColumnHeader halfRidge;
        internal System.Windows.Forms.ColumnHeader angle;
        internal System.Windows.Forms.ColumnHeader valley;
        internal System.Windows.Forms.ColumnHeader hole;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region Konstruktoren

        public RoofEdgeListPreviewDlg(List<StoryWithRoofElements> storysWithRoofs)
            : base()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //

            this.InitializeComponent();

            _storysWithRoofs = storysWithRoofs;
        }
        #endregion

        #region Weitere Initialisierung
        /// <summary>
        /// Bereinigung aller verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofEdgeListPreviewDlg));
            this.listView1 = new System.Windows.Forms.ListView();
            this.title = new System.Windows.Forms.ColumnHeader();
            this.vergeLeft = new System.Windows.Forms.ColumnHeader();
            this.vergeRight = new System.Windows.Forms.ColumnHeader();
            this.eaves = new System.Windows.Forms.ColumnHeader();
            this.ridge = new System.Windows.Forms.ColumnHeader();
            this.halfRidge = new System.Windows.Forms.ColumnHeader();
            this.angle = new System.Windows.Forms.ColumnHeader();
            this.valley = new System.Windows.Forms.ColumnHeader();
            this.hole = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.title,
            this.vergeLeft,
            this.vergeRight,
            this.eaves,
            this.ridge,
            this.halfRidge,
            this.angle,
            this.valley,
            this.hole});
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // title
            // 
            resources.ApplyResources(this.title, "title");
            // 
            // vergeLeft
            // 
            resources.ApplyResources(this.vergeLeft, "vergeLeft");
            // 
            // vergeRight
            // 
            resources.ApplyResources(this.vergeRight, "vergeRight");
            // 
            // eaves
            // 
            resources.ApplyResources(this.eaves, "eaves");
            // 
            // ridge
            // 
            resources.ApplyResources(this.ridge, "ridge");
            // 
            // halfRidge
            // 
            resources.ApplyResources(this.halfRidge, "halfRidge");
            // 
            // angle
            // 
            resources.ApplyResources(this.angle, "angle");
            // 
            // valley
            // 
            resources.ApplyResources(this.valley, "valley");
            // 
            // hole
            // 
            resources.ApplyResources(this.hole, "hole");
            // 
            // RoofEdgeListPreviewDlg
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listView1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RoofEdgeListPreviewDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.RoofEdgeListPreviewDlg_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methods
        /// <summary>
        /// Linear search of groups for one whose Header equals title exactly, using ordinal,
        /// case-sensitive comparison. Every element of the ArrayList must be a ListViewGroup, or
        /// the foreach cast throws.
        /// </summary>
        private bool AlreadyAdded(ArrayList groups, string title)
        {
            foreach (ListViewGroup group in groups)
            {
                if (group.Header == title)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same search as AlreadyAdded, but returns the first matching group, or null when none
        /// matches.
        /// </summary>
        private ListViewGroup GetAddedGroup(ArrayList groups, string title)
        {
            foreach (ListViewGroup group in groups)
            {
                if (group.Header == title)
                {
                    return group;
                }
            }
            return null;
        }
        #endregion

        #region Events

        private void RoofEdgeListPreviewDlg_Load(object sender, EventArgs e)
        {
            // Any exception is logged and swallowed, leaving the dialog open with whatever rows
            // were added before it.
            try
            {
                Text = ResourceHelper.GetString("strRoofEdgeList");

                ListViewItem lvItem = null;
                ListViewGroup lvGroup;
                foreach (StoryWithRoofElements story in _storysWithRoofs)
                {
                    lvGroup = new ListViewGroup(story.name);

                    // The nine title strings line up with the nine columns created in
                    // InitializeComponent, from title to hole. A new column needs an entry here
                    // and in both value rows below.
                    string[] arr = new string[9] { ResourceHelper.GetString("strRoofEdgeListTitle"), ResourceHelper.GetString("strRoofEdgeListVergeL"), ResourceHelper.GetString("strRoofEdgeListVergeR"), ResourceHelper.GetString("strRoofEdgeListEaves"), ResourceHelper.GetString("strRoofEdgeListRidge"), ResourceHelper.GetString("strRoofEdgeListHalfRidge"), ResourceHelper.GetString("strRoofEdgeListAngle"), ResourceHelper.GetString("strRoofEdgeListValley"), ResourceHelper.GetString("strRoofEdgeListHole") };
                    lvItem = new ListViewItem(arr, -1);
                    lvItem.Group = lvGroup;
                    lvItem.BackColor = Color.WhiteSmoke;
                    lvItem.ForeColor = Color.Black;
                    listView1.Items.Add(lvItem);

                    // foreach casts each entry of story.objects to RoofValues, so an object of
                    // another type throws and ends the filling.
                    foreach (RoofValues roof in story.objects)
                    {
                        // Each value goes through Util.Round(value, 2) and is formatted with the
                        // general "G" format, in the same column order as the title row.
                        arr = new string[9] { roof.name, Util.Round(roof.vergeLeft, 2).ToString("G"), Util.Round(roof.vergeRight, 2).ToString("G"), Util.Round(roof.eaves, 2).ToString("G"), Util.Round(roof.ridge, 2).ToString("G"), Util.Round(roof.halfRidge, 2).ToString("G"), Util.Round(roof.angle, 2).ToString("G"), Util.Round(roof.valley, 2).ToString("G"), Util.Round(roof.hole, 2).ToString("G") };
                        lvItem = new ListViewItem(arr, -1);
                        lvItem.Group = lvGroup;
                        listView1.Items.Add(lvItem);

                        foreach (DormerValues dormer in roof.dormers)
                        {
                            arr = new string[9] { dormer.name, Util.Round(dormer.vergeLeft, 2).ToString("G"), Util.Round(dormer.vergeRight, 2).ToString("G"), Util.Round(dormer.eaves, 2).ToString("G"), Util.Round(dormer.ridge, 2).ToString("G"), Util.Round(dormer.halfRidge, 2).ToString("G"), Util.Round(dormer.angle, 2).ToString("G"), Util.Round(dormer.valley, 2).ToString("G"), Util.Round(dormer.hole, 2).ToString("G") };
                            lvItem = new ListViewItem(arr, -1);
                            lvItem.Group = lvGroup;
                            listView1.Items.Add(lvItem);
                        }
                    }

                    // The group is added after its items were assigned to it. This happens once
                    // per story even when the story has no roofs, so such a story shows only its
                    // title row.
                    listView1.Groups.Add(lvGroup);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        #endregion
    }
}
