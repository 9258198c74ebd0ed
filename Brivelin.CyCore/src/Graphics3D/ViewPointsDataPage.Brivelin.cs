/*
 * Creates the page's controls: a group box holding a delete button wired to btnDelete_Click and a
 * tree without cell editing, with sizes and texts applied from resources.
 */
namespace Brivelin.CyCore.Graphics3D
{
    partial class ViewPointsDataPage
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPointsDataPage));
            Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
            this.grpAllViewPoints = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.treeViewPoints = new Infragistics.Win.UltraWinTree.UltraTree();
            ((System.ComponentModel.ISupportInitialize)(this.grpAllViewPoints)).BeginInit();
            this.grpAllViewPoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpAllViewPoints
            // 
            resources.ApplyResources(this.grpAllViewPoints, "grpAllViewPoints");
            this.grpAllViewPoints.Controls.Add(this.btnDelete);
            this.grpAllViewPoints.Controls.Add(this.treeViewPoints);
            this.grpAllViewPoints.Name = "grpAllViewPoints";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // treeViewPoints
            // 
            this.treeViewPoints.ColumnSettings.AllowCellEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.DisallowEditing;
            ultraTreeColumnSet1.AllowCellEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.DisallowEditing;
            this.treeViewPoints.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
            resources.ApplyResources(this.treeViewPoints, "treeViewPoints");
            this.treeViewPoints.Name = "treeViewPoints";
            // 
            // ViewPointsDataPage
            // 
            this.Controls.Add(this.grpAllViewPoints);
            this.Name = "ViewPointsDataPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpAllViewPoints)).EndInit();
            this.grpAllViewPoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeViewPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox grpAllViewPoints;
        private Infragistics.Win.Misc.UltraButton btnDelete;
        private Infragistics.Win.UltraWinTree.UltraTree treeViewPoints;
    }
}
