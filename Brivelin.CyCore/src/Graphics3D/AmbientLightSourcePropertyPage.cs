/*
 * Provides a dialog page that edits a LightSourceProperties object through a name text box, an
 * enabled check box, a color selector, an intensity editor and a preview check box. The
 * constructor builds the controls and routes their change events to the base page's handlers,
 * separating visual from non-visual changes. UpdateDialogData copies all five values in one
 * direction, chosen by its argument. A reentry flag makes nested calls return without doing
 * anything, and any other data type is rejected.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ColorSelection;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>
    /// Allows configuring the functionality of an ambient light source.
    /// </summary>
    public class AmbientLightSourcePropertyPage : CyUserDialogPage
    {
        private UltraGroupBox groupCommon;
        private Label lblName;
        private UltraTextEditor edtName;
        private Label lblAmbient;
        private Label lblLightColor;
        /// <summary>
        /// Configured in InitializeComponent as a double editor with MaxValue 1 and a starting
        /// value of 1.
        /// </summary>
        private NumericEditor numIntensity;
        private UltraCheckEditor chkEnabled;
        private UltraCheckEditor chkLightPreview;
        /// <summary>
        /// Starts as white until UpdateDialogData loads the stored color.
        /// </summary>
        private ColorSelector colLightColor;
        private IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        public AmbientLightSourcePropertyPage()
        {
            // Must run before the event wiring below, because the controls are only created here
            // and subscribing earlier would dereference null fields.
            InitializeComponent();

            // Register for value changed events of the data relevant dialog controls
            this.chkLightPreview.CheckedChanged += new EventHandler(base.OnVisualParamChanged);
            // Intensity and name changes go to the non-visual handler, while the preview, enabled
            // and color controls go to the visual handler.
            this.numIntensity.ValueChanged += new EventHandler(base.OnNonVisualParamChanged);
            this.edtName.TextChanged += new EventHandler(base.OnNonVisualParamChanged);
            this.chkEnabled.CheckedChanged += new EventHandler(base.OnVisualParamChanged);
            this.colLightColor.ColorChanged += new EventHandler(base.OnVisualParamChanged);        

        }

	    /// <summary>
        /// Dispose override
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from a finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs in both cases so the base page can release its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handler for transfer of data from the Plugin into the dialog and vice versa.
        /// </summary>
        /// <param name="updateDialogData">Indicates whether the data has to be transferred from the dialog into the Plugin or vice versa.
        /// If true the data shall be transferred from the dialog to the Plugin.
        /// If false it shall be vice versa.</param>
        /// <returns>Either UpdateDialogDataResult.CompleteUpdate, UpdateDialogDataResult.DialogUpdated, UpdateDialogDataResult.NoUpdateNecessary or UpdateDialogDataResult.DataNotAccepted</returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Check whether the update routine was already called and protect against consecutively reentering this function
            if (this.updatingDialogData)
            {
                // The flag stays set for the whole exchange, so a nested call returns here without
                // touching the data or the controls. Loading values into the controls can raise
                // the change events wired in the constructor.
                return UpdateDialogDataResult.NoUpdateNecessary;
            }
            else
            {
                // Store the state whether the dialog data update has already been called
                this.updatingDialogData = true;
            }

            // Safe cast data assigned to this page to the type it is supposed to be
            LightSourceProperties data = this.Data as LightSourceProperties;

            // Check what data we received. The property page for a light source only supports the LightSourceProperties object
            if (data == null)
            {
                // Error, unsupported data object assigned
                this.updatingDialogData = false;
                // The flag is cleared before leaving, otherwise every later call would stop at the
                // reentry check.
                return UpdateDialogDataResult.DataNotAccepted;
            }

            {
                // Set in exactly one of the two branches and returned after the flag is cleared.
                UpdateDialogDataResult alreadyExistingResult;

                // Do the real data exchange
                if (updateDialogData == true)
                {
                    // Transfer data from dialog into the Plugin
                    data.Name = this.edtName.Text;
                    // The check box state is copied directly into data.Enabled.
                    data.Enabled = this.chkEnabled.Checked;
                    data.LightColor = this.colLightColor.Color;
                    // Stores the editor's value, which is capped by MaxValue 1.
                    data.AmbientIntensity = this.numIntensity.Value;
                    data.ShowLightPreview = this.chkLightPreview.Checked;

                    // Default return value: Complete update succeeeded
                    alreadyExistingResult = UpdateDialogDataResult.CompleteUpdate;
                }
                else
                {
                    // Transfer data into the dialog from the Plugin
                    this.edtName.Text = data.Name;
                    // Setting this property can raise CheckedChanged, which is wired to the visual
                    // handler in the constructor.
                    this.chkEnabled.Checked = data.Enabled;
                    this.colLightColor.Color = data.LightColor;
                    // Replaces the editor's starting value of 1 with the stored intensity.
                    this.numIntensity.Value = (data.AmbientIntensity);
                    this.chkLightPreview.Checked = data.ShowLightPreview;

                    // Default return value: Dialog update succeeded
                    alreadyExistingResult = UpdateDialogDataResult.DialogUpdated;
                }

                // Return the information whether the update operation was successful
                this.updatingDialogData = false;
                // DialogUpdated for a load into the controls, CompleteUpdate for a store into the
                // data.
                return alreadyExistingResult;
            }
        }

        /// <summary>
        /// Creates and lays out the dialog controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AmbientLightSourcePropertyPage));
            this.groupCommon = new UltraGroupBox();
            this.chkLightPreview = new UltraCheckEditor();
            this.numIntensity = new NumericEditor();
            this.lblAmbient = new Label();
            this.lblLightColor = new Label();
            this.lblName = new Label();
            this.edtName = new UltraTextEditor();
            this.chkEnabled = new UltraCheckEditor();
            this.colLightColor = new ColorSelector();
            ((ISupportInitialize)(this.groupCommon)).BeginInit();
            this.groupCommon.SuspendLayout();
            ((ISupportInitialize)(this.numIntensity)).BeginInit();
            ((ISupportInitialize)(this.edtName)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupCommon
            // 
            this.groupCommon.AccessibleDescription = resources.GetString("groupCommon.AccessibleDescription");
            this.groupCommon.AccessibleName = resources.GetString("groupCommon.AccessibleName");
            this.groupCommon.Anchor = ((AnchorStyles)(resources.GetObject("groupCommon.Anchor")));
            this.groupCommon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupCommon.BackgroundImage")));
            this.groupCommon.Controls.Add(this.colLightColor);
            this.groupCommon.Controls.Add(this.chkLightPreview);
            this.groupCommon.Controls.Add(this.numIntensity);
            this.groupCommon.Controls.Add(this.lblAmbient);
            this.groupCommon.Controls.Add(this.lblLightColor);
            this.groupCommon.Controls.Add(this.lblName);
            this.groupCommon.Controls.Add(this.edtName);
            this.groupCommon.Controls.Add(this.chkEnabled);
            this.groupCommon.Dock = ((DockStyle)(resources.GetObject("groupCommon.Dock")));
            this.groupCommon.Enabled = ((bool)(resources.GetObject("groupCommon.Enabled")));
            this.groupCommon.Font = ((System.Drawing.Font)(resources.GetObject("groupCommon.Font")));
            this.groupCommon.ImeMode = ((ImeMode)(resources.GetObject("groupCommon.ImeMode")));
            this.groupCommon.Location = ((System.Drawing.Point)(resources.GetObject("groupCommon.Location")));
            this.groupCommon.Name = "groupCommon";
            this.groupCommon.RightToLeft = ((RightToLeft)(resources.GetObject("groupCommon.RightToLeft")));
            this.groupCommon.Size = ((System.Drawing.Size)(resources.GetObject("groupCommon.Size")));
            this.groupCommon.SupportThemes = false;
            this.groupCommon.TabIndex = ((int)(resources.GetObject("groupCommon.TabIndex")));
            this.groupCommon.Text = resources.GetString("groupCommon.Text");
            this.groupCommon.Visible = ((bool)(resources.GetObject("groupCommon.Visible")));
            // 
            // chkLightPreview
            // 
            this.chkLightPreview.AccessibleDescription = resources.GetString("chkLightPreview.AccessibleDescription");
            this.chkLightPreview.AccessibleName = resources.GetString("chkLightPreview.AccessibleName");
            this.chkLightPreview.Anchor = ((AnchorStyles)(resources.GetObject("chkLightPreview.Anchor")));
            this.chkLightPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkLightPreview.BackgroundImage")));
            this.chkLightPreview.Dock = ((DockStyle)(resources.GetObject("chkLightPreview.Dock")));
            this.chkLightPreview.Enabled = ((bool)(resources.GetObject("chkLightPreview.Enabled")));
            this.chkLightPreview.Font = ((System.Drawing.Font)(resources.GetObject("chkLightPreview.Font")));
            this.chkLightPreview.ImeMode = ((ImeMode)(resources.GetObject("chkLightPreview.ImeMode")));
            this.chkLightPreview.Location = ((System.Drawing.Point)(resources.GetObject("chkLightPreview.Location")));
            this.chkLightPreview.Name = "chkLightPreview";
            this.chkLightPreview.RightToLeft = ((RightToLeft)(resources.GetObject("chkLightPreview.RightToLeft")));
            this.chkLightPreview.Size = ((System.Drawing.Size)(resources.GetObject("chkLightPreview.Size")));
            this.chkLightPreview.TabIndex = ((int)(resources.GetObject("chkLightPreview.TabIndex")));
            this.chkLightPreview.Text = resources.GetString("chkLightPreview.Text");
            this.chkLightPreview.Visible = ((bool)(resources.GetObject("chkLightPreview.Visible")));
            // 
            // numIntensity
            // 
            this.numIntensity.AccessibleDescription = resources.GetString("numIntensity.AccessibleDescription");
            this.numIntensity.AccessibleName = resources.GetString("numIntensity.AccessibleName");
            this.numIntensity.Anchor = ((AnchorStyles)(resources.GetObject("numIntensity.Anchor")));
            this.numIntensity.AutoScroll = ((bool)(resources.GetObject("numIntensity.AutoScroll")));
            this.numIntensity.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numIntensity.AutoScrollMargin")));
            this.numIntensity.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numIntensity.AutoScrollMinSize")));
            this.numIntensity.BackColor = System.Drawing.Color.Transparent;
            this.numIntensity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numIntensity.BackgroundImage")));
            this.numIntensity.Dock = ((DockStyle)(resources.GetObject("numIntensity.Dock")));
            this.numIntensity.Enabled = ((bool)(resources.GetObject("numIntensity.Enabled")));
            this.numIntensity.Font = ((System.Drawing.Font)(resources.GetObject("numIntensity.Font")));
            this.numIntensity.ImeMode = ((ImeMode)(resources.GetObject("numIntensity.ImeMode")));
            this.numIntensity.Location = ((System.Drawing.Point)(resources.GetObject("numIntensity.Location")));
            this.numIntensity.MaxValue = 1D;
            this.numIntensity.Name = "numIntensity";
            this.numIntensity.RightToLeft = ((RightToLeft)(resources.GetObject("numIntensity.RightToLeft")));
            this.numIntensity.Size = ((System.Drawing.Size)(resources.GetObject("numIntensity.Size")));
            this.numIntensity.TabIndex = ((int)(resources.GetObject("numIntensity.TabIndex")));
            this.numIntensity.Value = 1D;
            this.numIntensity.ValueType = NumericValueType.Double;
            this.numIntensity.Visible = ((bool)(resources.GetObject("numIntensity.Visible")));
            // 
            // lblAmbient
            // 
            this.lblAmbient.AccessibleDescription = resources.GetString("lblAmbient.AccessibleDescription");
            this.lblAmbient.AccessibleName = resources.GetString("lblAmbient.AccessibleName");
            this.lblAmbient.Anchor = ((AnchorStyles)(resources.GetObject("lblAmbient.Anchor")));
            this.lblAmbient.AutoSize = ((bool)(resources.GetObject("lblAmbient.AutoSize")));
            this.lblAmbient.Dock = ((DockStyle)(resources.GetObject("lblAmbient.Dock")));
            this.lblAmbient.Enabled = ((bool)(resources.GetObject("lblAmbient.Enabled")));
            this.lblAmbient.Font = ((System.Drawing.Font)(resources.GetObject("lblAmbient.Font")));
            this.lblAmbient.Image = ((System.Drawing.Image)(resources.GetObject("lblAmbient.Image")));
            this.lblAmbient.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAmbient.ImageAlign")));
            this.lblAmbient.ImageIndex = ((int)(resources.GetObject("lblAmbient.ImageIndex")));
            this.lblAmbient.ImeMode = ((ImeMode)(resources.GetObject("lblAmbient.ImeMode")));
            this.lblAmbient.Location = ((System.Drawing.Point)(resources.GetObject("lblAmbient.Location")));
            this.lblAmbient.Name = "lblAmbient";
            this.lblAmbient.RightToLeft = ((RightToLeft)(resources.GetObject("lblAmbient.RightToLeft")));
            this.lblAmbient.Size = ((System.Drawing.Size)(resources.GetObject("lblAmbient.Size")));
            this.lblAmbient.TabIndex = ((int)(resources.GetObject("lblAmbient.TabIndex")));
            this.lblAmbient.Text = resources.GetString("lblAmbient.Text");
            this.lblAmbient.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAmbient.TextAlign")));
            this.lblAmbient.Visible = ((bool)(resources.GetObject("lblAmbient.Visible")));
            // 
            // lblLightColor
            // 
            this.lblLightColor.AccessibleDescription = resources.GetString("lblLightColor.AccessibleDescription");
            this.lblLightColor.AccessibleName = resources.GetString("lblLightColor.AccessibleName");
            this.lblLightColor.Anchor = ((AnchorStyles)(resources.GetObject("lblLightColor.Anchor")));
            this.lblLightColor.AutoSize = ((bool)(resources.GetObject("lblLightColor.AutoSize")));
            this.lblLightColor.Dock = ((DockStyle)(resources.GetObject("lblLightColor.Dock")));
            this.lblLightColor.Enabled = ((bool)(resources.GetObject("lblLightColor.Enabled")));
            this.lblLightColor.Font = ((System.Drawing.Font)(resources.GetObject("lblLightColor.Font")));
            this.lblLightColor.Image = ((System.Drawing.Image)(resources.GetObject("lblLightColor.Image")));
            this.lblLightColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLightColor.ImageAlign")));
            this.lblLightColor.ImageIndex = ((int)(resources.GetObject("lblLightColor.ImageIndex")));
            this.lblLightColor.ImeMode = ((ImeMode)(resources.GetObject("lblLightColor.ImeMode")));
            this.lblLightColor.Location = ((System.Drawing.Point)(resources.GetObject("lblLightColor.Location")));
            this.lblLightColor.Name = "lblLightColor";
            this.lblLightColor.RightToLeft = ((RightToLeft)(resources.GetObject("lblLightColor.RightToLeft")));
            this.lblLightColor.Size = ((System.Drawing.Size)(resources.GetObject("lblLightColor.Size")));
            this.lblLightColor.TabIndex = ((int)(resources.GetObject("lblLightColor.TabIndex")));
            this.lblLightColor.Text = resources.GetString("lblLightColor.Text");
            this.lblLightColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLightColor.TextAlign")));
            this.lblLightColor.Visible = ((bool)(resources.GetObject("lblLightColor.Visible")));
            // 
            // lblName
            // 
            this.lblName.AccessibleDescription = resources.GetString("lblName.AccessibleDescription");
            this.lblName.AccessibleName = resources.GetString("lblName.AccessibleName");
            this.lblName.Anchor = ((AnchorStyles)(resources.GetObject("lblName.Anchor")));
            this.lblName.AutoSize = ((bool)(resources.GetObject("lblName.AutoSize")));
            this.lblName.Dock = ((DockStyle)(resources.GetObject("lblName.Dock")));
            this.lblName.Enabled = ((bool)(resources.GetObject("lblName.Enabled")));
            this.lblName.Font = ((System.Drawing.Font)(resources.GetObject("lblName.Font")));
            this.lblName.Image = ((System.Drawing.Image)(resources.GetObject("lblName.Image")));
            this.lblName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblName.ImageAlign")));
            this.lblName.ImageIndex = ((int)(resources.GetObject("lblName.ImageIndex")));
            this.lblName.ImeMode = ((ImeMode)(resources.GetObject("lblName.ImeMode")));
            this.lblName.Location = ((System.Drawing.Point)(resources.GetObject("lblName.Location")));
            this.lblName.Name = "lblName";
            this.lblName.RightToLeft = ((RightToLeft)(resources.GetObject("lblName.RightToLeft")));
            this.lblName.Size = ((System.Drawing.Size)(resources.GetObject("lblName.Size")));
            this.lblName.TabIndex = ((int)(resources.GetObject("lblName.TabIndex")));
            this.lblName.Text = resources.GetString("lblName.Text");
            this.lblName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblName.TextAlign")));
            this.lblName.Visible = ((bool)(resources.GetObject("lblName.Visible")));
            // 
            // edtName
            // 
            this.edtName.AccessibleDescription = resources.GetString("edtName.AccessibleDescription");
            this.edtName.AccessibleName = resources.GetString("edtName.AccessibleName");
            this.edtName.Anchor = ((AnchorStyles)(resources.GetObject("edtName.Anchor")));
            this.edtName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtName.BackgroundImage")));
            this.edtName.Dock = ((DockStyle)(resources.GetObject("edtName.Dock")));
            this.edtName.Enabled = ((bool)(resources.GetObject("edtName.Enabled")));
            this.edtName.Font = ((System.Drawing.Font)(resources.GetObject("edtName.Font")));
            this.edtName.ImeMode = ((ImeMode)(resources.GetObject("edtName.ImeMode")));
            this.edtName.Location = ((System.Drawing.Point)(resources.GetObject("edtName.Location")));
            this.edtName.Multiline = ((bool)(resources.GetObject("edtName.Multiline")));
            this.edtName.Name = "edtName";
            this.edtName.RightToLeft = ((RightToLeft)(resources.GetObject("edtName.RightToLeft")));
            this.edtName.Size = ((System.Drawing.Size)(resources.GetObject("edtName.Size")));
            this.edtName.TabIndex = ((int)(resources.GetObject("edtName.TabIndex")));
            this.edtName.Text = resources.GetString("edtName.Text");
            this.edtName.Visible = ((bool)(resources.GetObject("edtName.Visible")));
            // 
            // chkEnabled
            // 
            this.chkEnabled.AccessibleDescription = resources.GetString("chkEnabled.AccessibleDescription");
            this.chkEnabled.AccessibleName = resources.GetString("chkEnabled.AccessibleName");
            this.chkEnabled.Anchor = ((AnchorStyles)(resources.GetObject("chkEnabled.Anchor")));
            this.chkEnabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkEnabled.BackgroundImage")));
            this.chkEnabled.Dock = ((DockStyle)(resources.GetObject("chkEnabled.Dock")));
            this.chkEnabled.Enabled = ((bool)(resources.GetObject("chkEnabled.Enabled")));
            this.chkEnabled.Font = ((System.Drawing.Font)(resources.GetObject("chkEnabled.Font")));
            this.chkEnabled.ImeMode = ((ImeMode)(resources.GetObject("chkEnabled.ImeMode")));
            this.chkEnabled.Location = ((System.Drawing.Point)(resources.GetObject("chkEnabled.Location")));
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.RightToLeft = ((RightToLeft)(resources.GetObject("chkEnabled.RightToLeft")));
            this.chkEnabled.Size = ((System.Drawing.Size)(resources.GetObject("chkEnabled.Size")));
            this.chkEnabled.TabIndex = ((int)(resources.GetObject("chkEnabled.TabIndex")));
            this.chkEnabled.Text = resources.GetString("chkEnabled.Text");
            this.chkEnabled.Visible = ((bool)(resources.GetObject("chkEnabled.Visible")));
            // 
            // colLightColor
            // 
            this.colLightColor.AccessibleDescription = resources.GetString("colLightColor.AccessibleDescription");
            this.colLightColor.AccessibleName = resources.GetString("colLightColor.AccessibleName");
            this.colLightColor.Anchor = ((AnchorStyles)(resources.GetObject("colLightColor.Anchor")));
            this.colLightColor.AutoScroll = ((bool)(resources.GetObject("colLightColor.AutoScroll")));
            this.colLightColor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("colLightColor.AutoScrollMargin")));
            this.colLightColor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("colLightColor.AutoScrollMinSize")));
            this.colLightColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colLightColor.BackgroundImage")));
            this.colLightColor.Color = System.Drawing.Color.White;
            this.colLightColor.Dock = ((DockStyle)(resources.GetObject("colLightColor.Dock")));
            this.colLightColor.Enabled = ((bool)(resources.GetObject("colLightColor.Enabled")));
            this.colLightColor.Font = ((System.Drawing.Font)(resources.GetObject("colLightColor.Font")));
            this.colLightColor.ImeMode = ((ImeMode)(resources.GetObject("colLightColor.ImeMode")));
            this.colLightColor.Location = ((System.Drawing.Point)(resources.GetObject("colLightColor.Location")));
            this.colLightColor.Name = "colLightColor";
            this.colLightColor.RightToLeft = ((RightToLeft)(resources.GetObject("colLightColor.RightToLeft")));
            this.colLightColor.Size = ((System.Drawing.Size)(resources.GetObject("colLightColor.Size")));
            this.colLightColor.TabIndex = ((int)(resources.GetObject("colLightColor.TabIndex")));
            this.colLightColor.Visible = ((bool)(resources.GetObject("colLightColor.Visible")));
            // 
            // AmbientLightSourcePropertyPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.groupCommon);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "AmbientLightSourcePropertyPage";
            this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Text = resources.GetString("$this.Text");
            ((ISupportInitialize)(this.groupCommon)).EndInit();
            this.groupCommon.ResumeLayout(false);
            ((ISupportInitialize)(this.numIntensity)).EndInit();
            ((ISupportInitialize)(this.edtName)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
