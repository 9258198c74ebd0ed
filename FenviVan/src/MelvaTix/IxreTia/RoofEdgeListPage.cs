/*
 * Dialog page of the roof edge report whose one action is a preview button. A click looks up the
 * page's data as RoofEdgeListData and calls CreateRoofEdgeList(true), which opens the preview
 * dialog. The page can be constructed pre-initialised, reading only its size and title from
 * resources, with its controls created in PostInitialize. UpdateDialogData has no fields to move,
 * so it only reports whether data is attached.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyAEC;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary>
    /// Summary description for RoofEdgeListPage.
    /// </summary>
    public class RoofEdgeListPage : Brivelin.CyGUI.Base.CyUserDialogPage
    {
        #region Designer
        private Infragistics.Win.Misc.UltraButton btn_preview;
        private Infragistics.Win.Misc.UltraLabel lbl_info;

        /// <summary> 
        /// Designer Variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Konstruktor
        public RoofEdgeListPage() :
            this(false)
        {
        }

        /// <summary>
        /// With preInitialize true no controls are created, and the UI engine gets size and text
        /// from the resources; PostInitialize builds the controls later. Otherwise the controls are
        /// built right away.
        /// </summary>
        public RoofEdgeListPage(bool preInitialize)
            : base()
        {
            if (preInitialize)
            {
                preInitialized = true;
                ResourceManager resMan = new ResourceManager(this.GetType());

                // Set the pre-init variables so that the UI engine will have information for loading without actually
                //  having to create the control itself
                preInitSize = (Size)resMan.GetObject("$this.Size");
                preInitText = resMan.GetString("$this.Text");
            }
            else
                this.InitializeControls();
        }
        /// <summary> 
        /// Clean up all used resources.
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
        #endregion

        #region Help methods
        private void InitializeControls()
        {
            InitializeComponent();
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofEdgeListPage));
            this.btn_preview = new Infragistics.Win.Misc.UltraButton();
            this.lbl_info = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_preview
            // 
            resources.ApplyResources(this.btn_preview, "btnPreview");
            this.btn_preview.Name = "btnPreview";
            this.btn_preview.Click += new System.EventHandler(this.btn_preview_Click);
            // 
            // lbl_info
            // 
            resources.ApplyResources(this.lbl_info, "lblInfo");
            this.lbl_info.Name = "lblInfo";
            // 
            // RoofEdgeListPage
            // 
            this.Controls.Add(this.lbl_info);
            this.Controls.Add(this.btn_preview);
            resources.ApplyResources(this, "$this");
            this.Name = "RoofEdgeListPage";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Override CyUserDialogPage
        protected override UpdateDialogDataResult
            UpdateDialogData(bool updateDialogData)
        {
            // Re-entrant calls made while an update is in progress return at once.
            if (updatingDialogData)
                return UpdateDialogDataResult.NoValidationNeeded;

            // Without RoofEdgeListData behind the page, no result other than
            // NoValidationPossible is returned.
            RoofEdgeListData data = Data as RoofEdgeListData;
            if (data == null)
                return UpdateDialogDataResult.NoValidationPossible;

            // No value moves in either direction; only the result differs, UpdateOK when
            // updateDialogData is false and ValidationOK when true. The flag is cleared again
            // before returning in both cases.
            UpdateDialogDataResult result;
            if (!updateDialogData)
            {
                updatingDialogData = true;
                result = UpdateDialogDataResult.UpdateOK;
            }
            else
                result = UpdateDialogDataResult.ValidationOK;

            updatingDialogData = false;

            return result;
        }
        #endregion
        #endregion

        #region Methods
        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializeControls();
        }
        #endregion

        #region Events
        private void Dialog_OnChanged(object sender, EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }

        /// <summary>
        /// Nothing happens when no RoofEdgeListData is attached. The return value of
        /// CreateRoofEdgeList is ignored, since errors are already logged there.
        /// </summary>
        private void btn_preview_Click(object sender, EventArgs e)
        {
            RoofEdgeListData data = Data as RoofEdgeListData;
            if(data != null)
                data.CreateRoofEdgeList(true);
        }
        #endregion
    }
}
