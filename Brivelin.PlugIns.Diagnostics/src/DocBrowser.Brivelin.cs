/*
 * Builds the document browser window's layout. It creates the tree, the refresh button, two group
 * boxes holding checkboxes and a remove-all button, and a three-item context menu. It applies
 * their resource-based layout and wires each control's events to the handlers defined in the other
 * part of the class.
 */
namespace Brivelin.PlugIns.Diagnostics
{
    partial class DocBrowser
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the context menu, which is created with this container, so the Dispose override
        /// releases it along with the container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinTree.UltraTree docTree;
        private System.Windows.Forms.GroupBox grpInternals;
        private System.Windows.Forms.CheckBox chkTextures;
        private System.Windows.Forms.CheckBox chkMaterials;
        private System.Windows.Forms.GroupBox grpBlackBox;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.Label lblShowUsage;
        private System.Windows.Forms.CheckBox chkShowInternals;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItemRemove;
        private System.Windows.Forms.ToolStripMenuItem menuItemProperties;
        private System.Windows.Forms.ToolStripMenuItem menuItemSelect;
        private System.Windows.Forms.CheckBox chkSceneManager;
        private Infragistics.Win.Misc.UltraButton btnRefresh;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocBrowser));
            this.docTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.btnRefresh = new Infragistics.Win.Misc.UltraButton();
            this.grpInternals = new System.Windows.Forms.GroupBox();
            this.lblShowUsage = new System.Windows.Forms.Label();
            this.chkShowInternals = new System.Windows.Forms.CheckBox();
            this.chkTextures = new System.Windows.Forms.CheckBox();
            this.chkMaterials = new System.Windows.Forms.CheckBox();
            this.grpBlackBox = new System.Windows.Forms.GroupBox();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.chkSceneManager = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.docTree)).BeginInit();
            this.grpInternals.SuspendLayout();
            this.grpBlackBox.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // docTree
            // 
            resources.ApplyResources(this.docTree, "docTree");
            this.docTree.Name = "docTree";
            this.docTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.tree_AfterSelect);
            this.docTree.DoubleClick += new System.EventHandler(this.docTree_DoubleClick);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // grpInternals
            // 
            resources.ApplyResources(this.grpInternals, "grpInternals");
            this.grpInternals.Controls.Add(this.chkSceneManager);
            this.grpInternals.Controls.Add(this.lblShowUsage);
            this.grpInternals.Controls.Add(this.chkShowInternals);
            this.grpInternals.Controls.Add(this.chkTextures);
            this.grpInternals.Controls.Add(this.chkMaterials);
            this.grpInternals.Name = "grpInternals";
            this.grpInternals.TabStop = false;
            // 
            // lblShowUsage
            // 
            resources.ApplyResources(this.lblShowUsage, "lblShowUsage");
            this.lblShowUsage.Name = "lblShowUsage";
            // 
            // chkShowInternals
            // 
            resources.ApplyResources(this.chkShowInternals, "chkShowInternals");
            this.chkShowInternals.Name = "chkShowInternals";
            this.chkShowInternals.UseVisualStyleBackColor = true;
            this.chkShowInternals.CheckedChanged += new System.EventHandler(this.RefreshNeeded);
            // 
            // chkTextures
            // 
            resources.ApplyResources(this.chkTextures, "chkTextures");
            this.chkTextures.Name = "chkTextures";
            this.chkTextures.CheckedChanged += new System.EventHandler(this.chkTextures_CheckedChanged);
            // 
            // chkMaterials
            // 
            resources.ApplyResources(this.chkMaterials, "chkMaterials");
            this.chkMaterials.Name = "chkMaterials";
            this.chkMaterials.CheckedChanged += new System.EventHandler(this.RefreshNeeded);
            // 
            // grpBlackBox
            // 
            resources.ApplyResources(this.grpBlackBox, "grpBlackBox");
            this.grpBlackBox.Controls.Add(this.btnRemoveAll);
            this.grpBlackBox.Name = "grpBlackBox";
            this.grpBlackBox.TabStop = false;
            // 
            // btnRemoveAll
            // 
            resources.ApplyResources(this.btnRemoveAll, "btnRemoveAll");
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSelect,
            this.menuItemRemove,
            this.menuItemProperties});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // menuItemRemove
            // 
            this.menuItemRemove.Name = "menuItemRemove";
            resources.ApplyResources(this.menuItemRemove, "menuItemRemove");
            this.menuItemRemove.Click += new System.EventHandler(this.MenuItemRemove_Click);
            // 
            // menuItemProperties
            // 
            this.menuItemProperties.Name = "menuItemProperties";
            resources.ApplyResources(this.menuItemProperties, "menuItemProperties");
            this.menuItemProperties.Click += new System.EventHandler(this.MenuItemProperties_Click);
            // 
            // menuItemSelect
            // 
            this.menuItemSelect.Name = "menuItemSelect";
            resources.ApplyResources(this.menuItemSelect, "menuItemSelect");
            this.menuItemSelect.Click += new System.EventHandler(this.MenuItemSelect_Click);
            // 
            // chkSceneManager
            // 
            resources.ApplyResources(this.chkSceneManager, "chkSceneManager");
            this.chkSceneManager.Name = "chkSceneManager";
            this.chkSceneManager.UseVisualStyleBackColor = true;
            this.chkSceneManager.CheckedChanged += new System.EventHandler(this.chkSceneManager_CheckedChanged);
            // 
            // DocBrowser
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpInternals);
            this.Controls.Add(this.grpBlackBox);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.docTree);
            this.Name = "DocBrowser";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DocBrowser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.docTree)).EndInit();
            this.grpInternals.ResumeLayout(false);
            this.grpInternals.PerformLayout();
            this.grpBlackBox.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
