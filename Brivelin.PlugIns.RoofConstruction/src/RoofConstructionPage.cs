/*
 * A dialog page shows a roof base-height editor and its label inside a group box, with layout,
 * text and accessibility values read from resources. It can be built in one step, or in two: the
 * preinitializing constructor reads only the page size and title, and PostInitialize builds the
 * controls later. UpdateDialogData accepts only RoofStyleProperties data and uses a re-entry flag
 * to report failure, unload, success or commit.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.Roof;
using System.Resources;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// Summary description for RoofConstructionPage.
	/// </summary>
    public partial class RoofConstructionPage : CyUserDialogPage
	{
        /// <summary>
        /// These controls are created only in InitializeComponent, so they stay null on a
        /// preinitialized page until PostInitialize runs.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox grpCommon;
        private Brivelin.CyGUI.Controls.NumericEditor numBaseHeight;
        private System.Windows.Forms.Label lblBaseHeight;

		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Passing false builds the controls at once.
        /// </summary>
        public RoofConstructionPage() : this(false)
		{
		}

        /// <summary>
        /// With preInitialize true, only the page size and title are read from resources and no
        /// controls are built; PostInitialize builds them later.
        /// </summary>
        public RoofConstructionPage(bool preInitialize)
		{
			if(preInitialize)
			{
				preInitialized = true;

				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RoofConstructionPage));

				// The size and title come from the same resource entries that InitializeComponent
				// uses for the page, so a preinitialized page reports the same size and title as
				// the built one.
				preInitSize = (System.Drawing.Size)(resources.GetObject("$this.Size"));
                preInitText = FenviVan.MelvaTix.ResourceHelper.GetString("strRoofConstDlg");
                // Returning here skips InitializePage, so no controls exist yet.
                return;
			}

			InitializePage();
		}

        private void roofConstructionPage_Load(object sender, EventArgs e)
        {
            Trace.WriteLine("HALLO");
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The designer code shown never assigns components, so the null check keeps
				// disposal from failing.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // if called by inside e.g. UpdateValue then return
            if (updatingDialogData)
                return UpdateDialogDataResult.Failed;

            // Guard flag against re-entry; it must be cleared on every return path, or later calls
            // would always fail.
            updatingDialogData = true;

            // The "as" cast yields null for any other type instead of throwing.
            RoofStyleProperties pages = base.Data as RoofStyleProperties;

            // Data that is not RoofStyleProperties, including null, tells the dialog to unload
            // this page.
            if (pages == null)
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.UnloadMe;
            }

            // Returning UpdateCommit when updateDialogData is true reports that the page's values
            // should be committed; otherwise Success only confirms the data can be shown.
            UpdateDialogDataResult result = updateDialogData ? UpdateDialogDataResult.UpdateCommit : UpdateDialogDataResult.Success;

            // Clears the guard on the success path as well.
            updatingDialogData = false;

            return result;
        }

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RoofConstructionPage));
            this.grpCommon = new Infragistics.Win.Misc.UltraGroupBox();
            this.numBaseHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblBaseHeight = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grpCommon)).BeginInit();
            this.grpCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBaseHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpCommon
            // 
            this.grpCommon.AccessibleDescription = resources.GetString("grpCommon.AccessibleDescription");
            this.grpCommon.AccessibleName = resources.GetString("grpCommon.AccessibleName");
            this.grpCommon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpCommon.Anchor")));
            this.grpCommon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpCommon.BackgroundImage")));
            this.grpCommon.Controls.Add(this.numBaseHeight);
            this.grpCommon.Controls.Add(this.lblBaseHeight);
            this.grpCommon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpCommon.Dock")));
            this.grpCommon.Enabled = ((bool)(resources.GetObject("grpCommon.Enabled")));
            this.grpCommon.Font = ((System.Drawing.Font)(resources.GetObject("grpCommon.Font")));
            this.grpCommon.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpCommon.ImeMode")));
            this.grpCommon.Location = ((System.Drawing.Point)(resources.GetObject("grpCommon.Location")));
            this.grpCommon.Name = "grpCommon";
            this.grpCommon.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpCommon.RightToLeft")));
            this.grpCommon.Size = ((System.Drawing.Size)(resources.GetObject("grpCommon.Size")));
            this.grpCommon.SupportThemes = false;
            this.grpCommon.TabIndex = ((int)(resources.GetObject("grpCommon.TabIndex")));
            this.grpCommon.Text = resources.GetString("grpCommon.Text");
            this.grpCommon.Visible = ((bool)(resources.GetObject("grpCommon.Visible")));
            // 
            // numBaseHeight
            // 
            this.numBaseHeight.AccessibleDescription = resources.GetString("numBaseHeight.AccessibleDescription");
            this.numBaseHeight.AccessibleName = resources.GetString("numBaseHeight.AccessibleName");
            this.numBaseHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numBaseHeight.Anchor")));
            this.numBaseHeight.AutoScroll = ((bool)(resources.GetObject("numBaseHeight.AutoScroll")));
            this.numBaseHeight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numBaseHeight.AutoScrollMargin")));
            this.numBaseHeight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numBaseHeight.AutoScrollMinSize")));
            this.numBaseHeight.BackColor = System.Drawing.Color.Transparent;
            this.numBaseHeight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numBaseHeight.BackgroundImage")));
            this.numBaseHeight.DecimalPlaces = -4;
            this.numBaseHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numBaseHeight.Dock")));
            this.numBaseHeight.Editable = false;
            this.numBaseHeight.Enabled = ((bool)(resources.GetObject("numBaseHeight.Enabled")));
            this.numBaseHeight.Font = ((System.Drawing.Font)(resources.GetObject("numBaseHeight.Font")));
            this.numBaseHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numBaseHeight.ImeMode")));
            this.numBaseHeight.Location = ((System.Drawing.Point)(resources.GetObject("numBaseHeight.Location")));
            this.numBaseHeight.MaxValue = 1000;
            this.numBaseHeight.MinValue = -1000;
            this.numBaseHeight.Name = "numBaseHeight";
            this.numBaseHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numBaseHeight.RightToLeft")));
            this.numBaseHeight.Size = ((System.Drawing.Size)(resources.GetObject("numBaseHeight.Size")));
            this.numBaseHeight.TabIndex = ((int)(resources.GetObject("numBaseHeight.TabIndex")));
            this.numBaseHeight.Value = 0;
            this.numBaseHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Meter;
            this.numBaseHeight.Visible = ((bool)(resources.GetObject("numBaseHeight.Visible")));
            // 
            // lblBaseHeight
            // 
            this.lblBaseHeight.AccessibleDescription = resources.GetString("lblBaseHeight.AccessibleDescription");
            this.lblBaseHeight.AccessibleName = resources.GetString("lblBaseHeight.AccessibleName");
            this.lblBaseHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblBaseHeight.Anchor")));
            this.lblBaseHeight.AutoSize = ((bool)(resources.GetObject("lblBaseHeight.AutoSize")));
            this.lblBaseHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblBaseHeight.Dock")));
            this.lblBaseHeight.Enabled = ((bool)(resources.GetObject("lblBaseHeight.Enabled")));
            this.lblBaseHeight.Font = ((System.Drawing.Font)(resources.GetObject("lblBaseHeight.Font")));
            this.lblBaseHeight.Image = ((System.Drawing.Image)(resources.GetObject("lblBaseHeight.Image")));
            this.lblBaseHeight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblBaseHeight.ImageAlign")));
            this.lblBaseHeight.ImageIndex = ((int)(resources.GetObject("lblBaseHeight.ImageIndex")));
            this.lblBaseHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblBaseHeight.ImeMode")));
            this.lblBaseHeight.Location = ((System.Drawing.Point)(resources.GetObject("lblBaseHeight.Location")));
            this.lblBaseHeight.Name = "lblBaseHeight";
            this.lblBaseHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblBaseHeight.RightToLeft")));
            this.lblBaseHeight.Size = ((System.Drawing.Size)(resources.GetObject("lblBaseHeight.Size")));
            this.lblBaseHeight.TabIndex = ((int)(resources.GetObject("lblBaseHeight.TabIndex")));
            this.lblBaseHeight.Text = resources.GetString("lblBaseHeight.Text");
            this.lblBaseHeight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblBaseHeight.TextAlign")));
            this.lblBaseHeight.Visible = ((bool)(resources.GetObject("lblBaseHeight.Visible")));
            // 
            // RoofConstructionPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.grpCommon);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "RoofConstructionPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Text = FenviVan.MelvaTix.ResourceHelper.GetString("strRoofConstDlg");
            ((System.ComponentModel.ISupportInitialize)(this.grpCommon)).EndInit();
            this.grpCommon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numBaseHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Completes the two-stage construction begun by the preinitializing constructor.
        /// </summary>
        public override void PostInitialize()
        {
            // Base post-initialization runs before the controls are created by InitializePage.
            base.PostInitialize();

            InitializePage();
        }

        /// <summary>
        /// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
        /// </summary>
        private void InitializePage()
        {
            InitializeComponent();
        }
    }
}
