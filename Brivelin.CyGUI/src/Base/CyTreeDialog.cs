/*
 * A page dialog whose pages live in a CyDialogTree placed on the form. The tree serves as the page
 * container, and layout sizes the form around the tree plus the control bar, with a minimum
 * height.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// 带树的模块化分页对话框  控件
    /// </summary>
    public class CyTreeDialog : CyPageDialog
    {
        protected CyDialogTree dialogTree;
        private System.ComponentModel.IContainer components = null;

        public CyTreeDialog() : this(DialogCreateFlags.ApplyButton 
            | DialogCreateFlags.DefaultButton 
            | DialogCreateFlags.HelpButton
            | DialogCreateFlags.PresetNewButton
            | DialogCreateFlags.PresetOpenButton
            | DialogCreateFlags.PresetSaveButton
            | DialogCreateFlags.Preview3DButton)
        {
        }

        public CyTreeDialog(DialogCreateFlags createFlags) : base(createFlags)
        {
            InitializeComponent();
            // Set after InitializeComponent, which assigns null to this property.
            dialogTree.ParentPageDialog = this;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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

        #region Component Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager global = new System.Resources.ResourceManager(typeof(CyTreeDialog));
            this.dialogTree = new CyDialogTree();
            ((System.ComponentModel.ISupportInitialize)(this.dialogTree)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogTree
            // 
            this.dialogTree.AccessibleDescription = ((string)(global.GetObject("dialogTree.AccessibleDescription")));
            this.dialogTree.AccessibleName = ((string)(global.GetObject("dialogTree.AccessibleName")));
            this.dialogTree.Anchor = ((System.Windows.Forms.AnchorStyles)(global.GetObject("dialogTree.Anchor")));
            this.dialogTree.AutoScroll = ((bool)(global.GetObject("dialogTree.AutoScroll")));
            this.dialogTree.AutoScrollMargin = ((System.Drawing.Size)(global.GetObject("dialogTree.AutoScrollMargin")));
            this.dialogTree.AutoScrollMinSize = ((System.Drawing.Size)(global.GetObject("dialogTree.AutoScrollMinSize")));
            this.dialogTree.BackgroundImage = ((System.Drawing.Image)(global.GetObject("dialogTree.BackgroundImage")));
            this.dialogTree.Dock = ((System.Windows.Forms.DockStyle)(global.GetObject("dialogTree.Dock")));
            this.dialogTree.Enabled = ((bool)(global.GetObject("dialogTree.Enabled")));
            this.dialogTree.Font = ((System.Drawing.Font)(global.GetObject("dialogTree.Font")));
            this.dialogTree.ImageList = null;
            this.dialogTree.ImeMode = ((System.Windows.Forms.ImeMode)(global.GetObject("dialogTree.ImeMode")));
            this.dialogTree.Indent = 19;
            this.dialogTree.Location = ((System.Drawing.Point)(global.GetObject("dialogTree.Location")));
            this.dialogTree.Name = "dialogTree";
            this.dialogTree.ParentPageDialog = null;
            this.dialogTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(global.GetObject("dialogTree.RightToLeft")));
            this.dialogTree.SelectedPageNode = null;
            this.dialogTree.ShowLines = true;
            this.dialogTree.ShowRootLines = true;
            this.dialogTree.Size = ((System.Drawing.Size)(global.GetObject("dialogTree.Size")));
            this.dialogTree.SplitterColor = System.Drawing.SystemColors.AppWorkspace;
            this.dialogTree.SplitterLeft = 128;
            this.dialogTree.TabIndex = ((int)(global.GetObject("dialogTree.TabIndex")));
            this.dialogTree.Visible = ((bool)(global.GetObject("dialogTree.Visible")));
            // 
            // CyTreeDialog
            // 
            this.AccessibleDescription = ((string)(global.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(global.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(global.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(global.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(global.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(global.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(global.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(global.GetObject("$this.ClientSize")));
            this.Controls.Add(this.dialogTree);
            this.Enabled = ((bool)(global.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(global.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(global.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(global.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(global.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(global.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(global.GetObject("$this.MinimumSize")));
            this.Name = "CyTreeDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(global.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(global.GetObject("$this.StartPosition")));
            this.Text = ((string)(global.GetObject("$this.Text")));
            this.Controls.SetChildIndex(this.dialogTree, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dialogTree)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public override CyDialogPageContainer PageContainer
        {
            get { return (dialogTree as CyDialogPageContainer); }
        }
        #region CyDialog 重载

        internal override void InitializeLayout()
        {
            // The tree lays itself out first; AdjustLayout then fits the form to it.
            dialogTree.InitializeLayout();
            AdjustLayout();
        }

        internal override void AdjustLayout()
        {
            dialogTree.AdjustLayout();
            // dy is the non-client height (title bar and borders), so the tree fills the client
            // area exactly. Example: tree 300 high, dy 30, minimum 400: the form becomes 400 high
            // and the tree is stretched to 370.
            int dy = this.Height - this.ClientSize.Height;
            this.Height = dialogTree.Height + dy;
            this.Width = dialogTree.Width + this.ControlBarWidth;
            if (this.Height < minimumDialogHeight)
            {
                this.Height = minimumDialogHeight; //最小高度限制
                dialogTree.Height = this.Height - dy;
            }
        }

        #endregion
    }
}
