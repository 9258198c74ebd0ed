using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyVisu.Files;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Serialization {
    public class ReplaceableItemsListBox : ListBox {
        #region Fields
        private static readonly StringFormat       stringFormat = CreateToolTipStringFormat();
        private int toolTipRow = -1;
        private readonly ToolTip toolTip = new ToolTip();
        #endregion Fields
        
        #region Constructors
        public ReplaceableItemsListBox(): base() {
            InitializeComponent();
        }
        #endregion Constructors
        
        #region Methods
        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            
            // chosen item if a missing search path, than change!
            IReplaceableItem replaceItem = this.SelectedItem as IReplaceableItem;
            if (replaceItem != null
                    && replaceItem.ReplaceItem(this, this.SelectedIndex)) {
                this.Refresh();
            }
        }
        
        protected override void OnDrawItem(DrawItemEventArgs e) {
            e.DrawBackground();
             
            // Draw the ListBox item represented by the text 
            if (e.Index >= 0 && e.Index < Items.Count) {
                IReplaceableItem replaceItem = Items[e.Index] as IReplaceableItem;
                if (replaceItem != null) {
                    Brush currentBrush = replaceItem.IsMissing 
                        ? Brushes.Red : Brushes.Green;
                    // paint the path (may be truncated with "...", if the dialog item
                    // is too small
                    e.Graphics.DrawString(replaceItem.Text, e.Font, currentBrush, e.Bounds, stringFormat);
                }
            }
            
            e.DrawFocusRectangle();
        }

        /// 
        /// Creates neccessary <see cref="StringFormat">string format object</see>
        /// for drawing the labels.
        /// 
        /// The filled string drawing format.
        private static StringFormat CreateToolTipStringFormat() {
            StringFormat format    = new StringFormat();
            format.FormatFlags     = StringFormatFlags.NoWrap;
            format.Trimming        = StringTrimming.EllipsisPath;
            format.Alignment       = StringAlignment.Near;
            format.LineAlignment   = StringAlignment.Center;
            
            return format;
        }
        
        /// 
        /// Handles the mouse move operation to update the appropriate tool tip, if there's any.
        /// 
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            
            Point clientMousePos = PointToClient(Control.MousePosition);
            int row = IndexFromPoint(clientMousePos);
            
            if (row != toolTipRow) {
                toolTipRow = row;
                if (row >= 0 && row < Items.Count) {
                    // display ttip
                    IReplaceableItem replaceItem = Items[row] as IReplaceableItem;
                    if (replaceItem == null) {
                        return;
                    }

                    this.toolTip.SetToolTip(this, replaceItem.Text);
                }
                else {
                    // remove any existing ttips
                    this.toolTip.SetToolTip(this, null);
                }
            }
        }
  
        /// 
        /// If the mouse leaves the list box, the tool tip is removed.
        /// 
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            
            toolTipRow = -1;
            this.toolTip.SetToolTip(this, null);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                this.toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Methods
        
        #region Component Designer generated code
        /// 
        /// Designer Method
        /// 
        private void InitializeComponent() {
            this.SuspendLayout();
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code
    }
    
    public class ReplaceableItemsDialog : CyDialog {
        private GroupBox grpCommon;
        private Button   btnSettings;
        private Button   btnSearchFiles;
        private GroupBox grpItems;
        private ReplaceableItemsListBox lbItems;
        private readonly IContainer components;

        public ReplaceableItemsDialog() : base(DialogCreateFlags.CyAutoSetData) {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        protected override void OnInitDialog(object sender, CyInitDialogEventArgs e) {
            MissingFilesData missingData = Data as MissingFilesData;
            if (missingData != null) {
                // initialize the missing items list
                foreach (ReplaceableMissingFile missingItem in missingData.MissingFiles) {
                    lbItems.Items.Add(missingItem);
                }
            }
            
            base.OnInitDialog(sender, e);
        }

        /// 
        /// Called when the originator of a requested update (for example when the dlg is opened for showing its data or the
        /// OK Button is clicked) has to became the chance to update its physical data (determined with the bool parameter), to
        /// cancel the complete update or to wait until all other updates are finished.
        /// 
        /// If true, the updater can fill his data with the values of the other objects. If false, the updater has to be filled
        /// with the values and the particular GUI-Elements (edit boxes, buttons etc) have to be filled with the updater's values.
        /// 
        /// Information if the updater indicates an not successfull update, so that the update cycle break an request an OK from the user.
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
            if (updatingDialogData) {
                // update cycles are not allowed
                return UpdateDialogDataResult.NewCycle;
            }
            
            MissingFilesData missingData = Data as MissingFilesData;
            if (missingData != null) {
                UpdateDialogDataResult dlgResult;

                updatingDialogData = true;
                if (updateDialogData) {
                    dlgResult = UpdateDialogDataResult.Cancelled;
                } 
                else {
                    dlgResult = UpdateDialogDataResult.Successful;
                }
                updatingDialogData = false;
                return dlgResult;
            }
            
            return UpdateDialogDataResult.NoData;
        }

        private void OnOpenSettings(object sender, EventArgs e) {
            // open application setiings
            Application.Settings.ShowDialog(this, DialogCreateFlags.CyAutoSetData | DialogCreateFlags.CyModal, 4);
            // Result of search paths behind index 4!
        }
        private void OnClickSearch(object sender, EventArgs e) {
            MissingFilesData data = Data as MissingFilesData;
            if (data != null) {
                // search all missing files
                data.CheckMissingFiles(this);
                lbItems.Refresh();
            }
        }
        
        private static void AddSearchPath(System.Collections.Specialized.StringCollection paths, string newSearch) {
            if (paths == null || !System.IO.Directory.Exists(newSearch)) {
                return;
            }

            if (paths.Contains(newSearch)) {
                return;
            }

            paths.Add(newSearch);
        }

        #region Dialog Editor Method
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplaceableItemsDialog));
            this.grpItems = new System.Windows.Forms.GroupBox();
            this.lbItems = new Brivelin.CyCore.Serialization.ReplaceableItemsListBox();
            this.grpCommon = new System.Windows.Forms.GroupBox();
            this.btnSearchFiles = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.grpItems.SuspendLayout();
            this.grpCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpItems
            // 
            this.grpItems.Controls.Add(this.lbItems);
            resources.ApplyResources(this.grpItems, "grpItems");
            this.grpItems.Name = "grpItems";
            this.grpItems.TabStop = false;
            // 
            // lbItems
            // 
            resources.ApplyResources(this.lbItems, "lbObjects");
            this.lbItems.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbItems.FormattingEnabled = true;
            this.lbItems.Name = "lbObjects";
            // 
            // grpCommon
            // 
            this.grpCommon.Controls.Add(this.btnSearchFiles);
            this.grpCommon.Controls.Add(this.btnSettings);
            resources.ApplyResources(this.grpCommon, "grpCommon");
            this.grpCommon.Name = "grpCommon";
            this.grpCommon.TabStop = false;
            // 
            // btnSearchFiles
            // 
            resources.ApplyResources(this.btnSearchFiles, "btnSearchFiles");
            this.btnSearchFiles.Name = "btnSearchFiles";
            this.btnSearchFiles.UseVisualStyleBackColor = true;
            this.btnSearchFiles.Click += new System.EventHandler(this.OnClickSearch);
            // 
            // btnSettings
            // 
            resources.ApplyResources(this.btnSettings, "btnSettings");
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.OnOpenSettings);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpCommon);
            this.Controls.Add(this.grpItems);
            this.Name = "ReplaceableItemsDialog";
            this.Controls.SetChildIndex(this.grpItems, 0);
            this.Controls.SetChildIndex(this.grpCommon, 0);
            this.grpItems.ResumeLayout(false);
            this.grpCommon.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Dialog Editor Method
    }
}
