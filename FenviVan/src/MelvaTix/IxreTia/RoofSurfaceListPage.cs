/*
 * Shows a settings page with a preview button that asks the page's RoofSurfaceListData to build
 * the roof surface list, passing true. When preInitialize is true, the constructor reads only the
 * size and caption from resources, and the controls are built later in PostInitialize.
 * UpdateDialogData moves no field values. It only checks that Data is a RoofSurfaceListData and
 * reports Ok or DataChanged depending on the direction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Base;
using Infragistics.Win.Misc;
using Infragistics.Win;



namespace FenviVan.MelvaTix.IxreTia
{
    public class RoofSurfaceListPage : CyUserDialogPage
    {
        #region Methods

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public RoofSurfaceListPage() : this(false)
        {
        }

        /// <summary>
        /// Constructor with pre initialization
        /// </summary>
        public RoofSurfaceListPage(bool preInitialize)
        {
            // With pre-initialization no controls are created here, so the page relies on
            // PostInitialize to build them.
            if(preInitialize)
            {
                preInitialized = true;
                // GetType() returns the runtime type, so a derived page reads its own resource set
                // rather than this class's.
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(GetType());
                preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializeLayout();
            }
        }
        #endregion //Constructor

        #region Overrides
        /// <summary>
        /// Clear the used resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed cleanup runs when disposing; the container is null-checked because the
            // designer code never assigns it.
            if(disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Re-entry guard: a call that arrives while the flag is set returns Unchanged and does
            // not touch Data.
            if (updatingDialogData)
                return UpdateDialogDataResult.Unchanged;

            RoofSurfaceListData roofSurfaceListData = Data as RoofSurfaceListData;
            
            // Data that is null or of any other type reports Error rather than throwing.
            if (roofSurfaceListData == null)
                return UpdateDialogDataResult.Error;

            UpdateDialogDataResult result;
        
            // True yields Ok and false yields DataChanged; neither branch copies values between
            // the dialog and the data object.
            if (updateDialogData)
                result = UpdateDialogDataResult.Ok;
            else
            {
                updatingDialogData = true;
                result = UpdateDialogDataResult.DataChanged;
            }

            // The flag is cleared on every path that gets this far, so later calls are never
            // blocked by it.
            updatingDialogData = false;

            return result;
        }
        #endregion //Overrides

        /// <summary>
        /// Build the page layout
        /// </summary>
        private void InitializeLayout()
        {
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Initialize the layout components
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RoofSurfaceListPage));
            this.btnPreview = new UltraButton();
            this.lblInfo = new UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPreview
            // 
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Click += this.btnPreview_Click;
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            // 
            // RoofSurfaceListPage
            // 
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnPreview);
            resources.ApplyResources(this, "$this");
            this.Name = "RoofSurfaceListPage";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public override void PostInitialize()
        {
            base.PostInitialize();
            // The base post-initialization runs first, then the controls are built, which is how a
            // pre-initialized page gets its layout.
            InitializeLayout();
        }

        #region Events
        /// <summary>
        /// Do the internal actions that are necessary when a value changes in the dialog
        /// </summary>
        private void Changed(object sender, System.EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }
        #endregion //Events

        #region Event Handling
        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            // If Data is not a RoofSurfaceListData, the click silently does nothing.
            RoofSurfaceListData roofSurfaceListData = Data as RoofSurfaceListData;
            if (roofSurfaceListData != null)
                roofSurfaceListData.CreateRoofSurfaceList(true);
        }
        #endregion
        #endregion //Methods

        #region Data
        private UltraButton btnPreview;
        private UltraLabel lblInfo;
        private System.ComponentModel.IContainer components;
        #endregion //Data    

    }   //public class RoofSurfaceListPage : CyUserDialogPage
}   //namespace FenviVan.MelvaTix.IxreTia
