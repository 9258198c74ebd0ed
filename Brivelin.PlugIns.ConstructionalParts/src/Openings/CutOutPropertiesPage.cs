/*
 * Shows and edits the dimensions of a cut-out opening (width, depth, height, parapet height and an
 * automatic-height switch) on a dialog page derived from CyUserDialogPage. The constructor builds
 * every control from this type's resources. UpdateDialogData then copies values in one direction
 * at a time, either from the editors into the BaseCutOutProperties object held in Data or back
 * from it into the editors. After each copy, UpdateDialog disables the two height editors whenever
 * AutoHeight is set. An inherited updatingDialogData flag brackets each copy, so a nested call
 * made while controls are being filled is refused instead of starting a second copy.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    /// <summary>
    /// Dialog page whose controls all sit inside one group box. The numeric editors hold length
    /// values, and those values move to and from the cut-out properties only through
    /// UpdateDialogData.
    /// </summary>
    public class CutOutPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Parent of all nine inputs and labels, and the only control added directly to the page,
        /// so its Enabled and Visible settings reach every child.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
        private System.Windows.Forms.Label lblWidth;
        /// <summary>
        /// Four numeric editors hold the lengths. Of these, edtHeight and edtParapetHeight are the
        /// two that UpdateDialog switches off when automatic height is on.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
        private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
        private System.Windows.Forms.Label lblHeight;
        private Brivelin.CyGUI.Controls.NumericEditor edtParapetHeight;
        private System.Windows.Forms.Label lblParapetHeight;
        private Brivelin.CyGUI.Controls.NumericEditor edtDepth;
        private System.Windows.Forms.Label lblDepth;
        /// <summary>
        /// Automatic-height switch. Its Checked state is copied to and from AutoHeight, and that
        /// property then decides whether the height and parapet-height editors are enabled.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoHeight;
        /// <summary>
        /// Component container created at the start of InitializePage and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the whole control tree before returning, so the editors exist and hold their
        /// initial value of 1 before the first UpdateDialogData call.
        /// </summary>
        public CutOutPropertiesPage()
        {
            InitializePage();
        }

        /// <summary>
        /// Disposes the component container only on the explicit path (disposing true) and only if
        /// it was created, then always calls the base implementation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// updateDialogData true reads the editors into the properties, and false writes the
        /// properties into the editors. Returns ConnectionRefused for a nested call and
        /// InvalidProperties when Data is null or of another type. Otherwise it returns
        /// HasModifiedDialogData or HasUpdatedDialog, matching the direction taken.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Assigning editor values below can raise ValueChanged and CheckedChanged. If handling
            // those events leads back to this method, this check refuses the nested call, so one
            // copy never runs inside another.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.ConnectionRefused;
            }

            // The as-cast yields null both when Data is null and when it holds some other type, so
            // both cases end in InvalidProperties without touching any control or the flag.
            var properties = Data as CyAEC.Elements.Openings.BaseCutOutProperties;
            if (properties == null)
            {
                return UpdateDialogDataResult.InvalidProperties;
            }

            // Set only after both early returns, so a refused or invalid call leaves the flag
            // exactly as it found it.
            updatingDialogData = true;

            UpdateDialogDataResult result;
            // Model direction: every field is read from its control, including Height and
            // ParapetHeight while their editors are disabled. The value a disabled editor still
            // shows is therefore written to the properties as well.
            if (updateDialogData)
            {
                properties.Width = edtWidth.Value;
                properties.Depth = edtDepth.Value;
                properties.AutoHeight = chkAutoHeight.Checked;
                properties.Height = edtHeight.Value;
                properties.ParapetHeight = edtParapetHeight.Value;
                result = UpdateDialogDataResult.HasModifiedDialogData;
            }
            else
            {
                // View direction: each assignment may raise the control's change event. Any
                // UpdateDialogData call those events cause is refused by the flag set above.
                edtWidth.Value = properties.Width;
                edtDepth.Value = properties.Depth;
                chkAutoHeight.Checked = properties.AutoHeight;
                edtHeight.Value = properties.Height;
                edtParapetHeight.Value = properties.ParapetHeight;
                result = UpdateDialogDataResult.HasUpdatedDialog;
            }

            // Runs after either branch. It reads AutoHeight from the properties object, not from
            // the checkbox, so the enabled state follows whatever the properties report after the
            // copy.
            UpdateDialog(properties);

            // Cleared only after UpdateDialog, so enabling or disabling the height editors also
            // happens inside the guarded window.
            updatingDialogData = false;

            return result;
        }

        /// <summary>
        /// Enables the height and parapet-height editors only when AutoHeight is false. Example:
        /// with AutoHeight true both get Enabled false, while the width editor, depth editor and
        /// checkbox keep the Enabled state they already had. A null argument returns without
        /// changing anything.
        /// </summary>
        private void UpdateDialog(CyAEC.Elements.Openings.BaseCutOutProperties properties)
        {
            if (properties == null)
            {
                return;
            }

            edtHeight.Enabled = !properties.AutoHeight;
            edtParapetHeight.Enabled = !properties.AutoHeight;
        }

        /// <summary>
        /// Builds the controls in designer style. Nearly every layout, text, font, tab order and
        /// visibility setting is read from this type's resources, so changing the page's look or
        /// wording means editing those resources rather than this method.
        /// </summary>
        private void InitializePage()
        {
            this.components = new System.ComponentModel.Container();
            // Resources are looked up by this class's type, and the lookup honours the current UI
            // culture. Unboxing casts such as (bool), (int) or an enum cast throw when GetObject
            // returns null for a missing key, so every key read below must be present.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CutOutPropertiesPage));
            // All controls are created before any property is set, because the group box's
            // Controls.Add calls further down need every child to exist already.
            this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkAutoHeight = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.edtDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblDepth = new System.Windows.Forms.Label();
            this.edtParapetHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblParapetHeight = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
            // BeginInit on the group box, the editors and the page, plus SuspendLayout on the
            // group box and the page, defer initialization and layout. This lasts until the
            // matching EndInit and ResumeLayout calls at the end, so the many property assignments
            // in between don't each trigger a layout pass.
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // The page's own layout is suspended last, after all its children have begun
            // initialization.
            this.SuspendLayout();
            // 
            // grpDimensions
            // 
            this.grpDimensions.AccessibleDescription = resources.GetString("grpDimensions.AccessibleDescription");
            this.grpDimensions.AccessibleName = resources.GetString("grpDimensions.AccessibleName");
            this.grpDimensions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpDimensions.Anchor")));
            this.grpDimensions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpDimensions.BackgroundImage")));
            // Adds every input and label to the group box rather than to the page, so positions
            // read from resources are relative to the box.
            this.grpDimensions.Controls.Add(this.chkAutoHeight);
            this.grpDimensions.Controls.Add(this.edtDepth);
            this.grpDimensions.Controls.Add(this.lblDepth);
            this.grpDimensions.Controls.Add(this.edtParapetHeight);
            this.grpDimensions.Controls.Add(this.edtHeight);
            this.grpDimensions.Controls.Add(this.edtWidth);
            this.grpDimensions.Controls.Add(this.lblParapetHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.lblWidth);
            this.grpDimensions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpDimensions.Dock")));
            // Because this Enabled value also reaches every child, a false value here would leave
            // all editors unusable whatever UpdateDialog sets.
            this.grpDimensions.Enabled = ((bool)(resources.GetObject("grpDimensions.Enabled")));
            this.grpDimensions.Font = ((System.Drawing.Font)(resources.GetObject("grpDimensions.Font")));
            this.grpDimensions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpDimensions.ImeMode")));
            this.grpDimensions.Location = ((System.Drawing.Point)(resources.GetObject("grpDimensions.Location")));
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpDimensions.RightToLeft")));
            this.grpDimensions.Size = ((System.Drawing.Size)(resources.GetObject("grpDimensions.Size")));
            this.grpDimensions.SupportThemes = false;
            this.grpDimensions.TabIndex = ((int)(resources.GetObject("grpDimensions.TabIndex")));
            // Group box caption comes from the resources, like every other visible text on the
            // page.
            this.grpDimensions.Text = resources.GetString("grpDimensions.Text");
            this.grpDimensions.Visible = ((bool)(resources.GetObject("grpDimensions.Visible")));
            // 
            // chkAutoHeight
            // 
            this.chkAutoHeight.AccessibleDescription = resources.GetString("chkAutoHeight.AccessibleDescription");
            this.chkAutoHeight.AccessibleName = resources.GetString("chkAutoHeight.AccessibleName");
            this.chkAutoHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkAutoHeight.Anchor")));
            this.chkAutoHeight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkAutoHeight.BackgroundImage")));
            this.chkAutoHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkAutoHeight.Dock")));
            this.chkAutoHeight.Enabled = ((bool)(resources.GetObject("chkAutoHeight.Enabled")));
            this.chkAutoHeight.Font = ((System.Drawing.Font)(resources.GetObject("chkAutoHeight.Font")));
            this.chkAutoHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkAutoHeight.ImeMode")));
            this.chkAutoHeight.Location = ((System.Drawing.Point)(resources.GetObject("chkAutoHeight.Location")));
            this.chkAutoHeight.Name = "chkAutoHeight";
            this.chkAutoHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkAutoHeight.RightToLeft")));
            this.chkAutoHeight.Size = ((System.Drawing.Size)(resources.GetObject("chkAutoHeight.Size")));
            this.chkAutoHeight.TabIndex = ((int)(resources.GetObject("chkAutoHeight.TabIndex")));
            this.chkAutoHeight.Text = resources.GetString("chkAutoHeight.Text");
            this.chkAutoHeight.Visible = ((bool)(resources.GetObject("chkAutoHeight.Visible")));
            // Toggling automatic height calls OnVisualParamChanged. No Checked value is assigned
            // here, so the checkbox keeps the control's default state until UpdateDialogData fills
            // it from the properties.
            this.chkAutoHeight.CheckedChanged += new System.EventHandler(this.OnVisualParamChanged);
            // 
            // edtDepth
            // 
            this.edtDepth.AccessibleDescription = resources.GetString("edtDepth.AccessibleDescription");
            this.edtDepth.AccessibleName = resources.GetString("edtDepth.AccessibleName");
            this.edtDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtDepth.Anchor")));
            this.edtDepth.AutoScroll = ((bool)(resources.GetObject("edtDepth.AutoScroll")));
            this.edtDepth.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("edtDepth.AutoScrollMargin")));
            this.edtDepth.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("edtDepth.AutoScrollMinSize")));
            this.edtDepth.BackColor = System.Drawing.Color.Transparent;
            this.edtDepth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtDepth.BackgroundImage")));
            this.edtDepth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtDepth.Dock")));
            this.edtDepth.Enabled = ((bool)(resources.GetObject("edtDepth.Enabled")));
            this.edtDepth.Font = ((System.Drawing.Font)(resources.GetObject("edtDepth.Font")));
            this.edtDepth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtDepth.ImeMode")));
            // The same LabelWidth of 24 is used on all four numeric editors.
            this.edtDepth.LabelWidth = 24;
            this.edtDepth.Location = ((System.Drawing.Point)(resources.GetObject("edtDepth.Location")));
            this.edtDepth.Name = "edtDepth";
            this.edtDepth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtDepth.RightToLeft")));
            this.edtDepth.Size = ((System.Drawing.Size)(resources.GetObject("edtDepth.Size")));
            this.edtDepth.TabIndex = ((int)(resources.GetObject("edtDepth.TabIndex")));
            // The initial value 1 is assigned before ValueChanged is subscribed below, so this
            // assignment never reaches OnVisualParamChanged. All four editors follow the same
            // order.
            this.edtDepth.Value = 1;
            // All four editors use the Length value type, so width, depth, height and parapet
            // height are entered the same way.
            this.edtDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.edtDepth.Visible = ((bool)(resources.GetObject("edtDepth.Visible")));
            // Depth changes go to OnVisualParamChanged, the same handler used for width, height
            // and the checkbox.
            this.edtDepth.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
            // 
            // lblDepth
            // 
            this.lblDepth.AccessibleDescription = resources.GetString("lblDepth.AccessibleDescription");
            this.lblDepth.AccessibleName = resources.GetString("lblDepth.AccessibleName");
            this.lblDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDepth.Anchor")));
            this.lblDepth.AutoSize = ((bool)(resources.GetObject("lblDepth.AutoSize")));
            this.lblDepth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDepth.Dock")));
            this.lblDepth.Enabled = ((bool)(resources.GetObject("lblDepth.Enabled")));
            this.lblDepth.Font = ((System.Drawing.Font)(resources.GetObject("lblDepth.Font")));
            this.lblDepth.Image = ((System.Drawing.Image)(resources.GetObject("lblDepth.Image")));
            this.lblDepth.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDepth.ImageAlign")));
            this.lblDepth.ImageIndex = ((int)(resources.GetObject("lblDepth.ImageIndex")));
            this.lblDepth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDepth.ImeMode")));
            this.lblDepth.Location = ((System.Drawing.Point)(resources.GetObject("lblDepth.Location")));
            this.lblDepth.Name = "lblDepth";
            this.lblDepth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDepth.RightToLeft")));
            this.lblDepth.Size = ((System.Drawing.Size)(resources.GetObject("lblDepth.Size")));
            this.lblDepth.TabIndex = ((int)(resources.GetObject("lblDepth.TabIndex")));
            // Labels get only resource-driven text and layout. They have no event handlers and
            // UpdateDialogData never touches them.
            this.lblDepth.Text = resources.GetString("lblDepth.Text");
            this.lblDepth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDepth.TextAlign")));
            this.lblDepth.Visible = ((bool)(resources.GetObject("lblDepth.Visible")));
            // 
            // edtParapetHeight
            // 
            this.edtParapetHeight.AccessibleDescription = resources.GetString("edtParapetHeight.AccessibleDescription");
            this.edtParapetHeight.AccessibleName = resources.GetString("edtParapetHeight.AccessibleName");
            this.edtParapetHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtParapetHeight.Anchor")));
            this.edtParapetHeight.AutoScroll = ((bool)(resources.GetObject("edtParapetHeight.AutoScroll")));
            this.edtParapetHeight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("edtParapetHeight.AutoScrollMargin")));
            this.edtParapetHeight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("edtParapetHeight.AutoScrollMinSize")));
            this.edtParapetHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtParapetHeight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtParapetHeight.BackgroundImage")));
            this.edtParapetHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtParapetHeight.Dock")));
            this.edtParapetHeight.Enabled = ((bool)(resources.GetObject("edtParapetHeight.Enabled")));
            this.edtParapetHeight.Font = ((System.Drawing.Font)(resources.GetObject("edtParapetHeight.Font")));
            this.edtParapetHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtParapetHeight.ImeMode")));
            this.edtParapetHeight.LabelWidth = 24;
            this.edtParapetHeight.Location = ((System.Drawing.Point)(resources.GetObject("edtParapetHeight.Location")));
            this.edtParapetHeight.Name = "edtParapetHeight";
            this.edtParapetHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtParapetHeight.RightToLeft")));
            this.edtParapetHeight.Size = ((System.Drawing.Size)(resources.GetObject("edtParapetHeight.Size")));
            this.edtParapetHeight.TabIndex = ((int)(resources.GetObject("edtParapetHeight.TabIndex")));
            // Replaced by the stored parapet height whenever UpdateDialogData runs with
            // updateDialogData false.
            this.edtParapetHeight.Value = 1;
            this.edtParapetHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.edtParapetHeight.Visible = ((bool)(resources.GetObject("edtParapetHeight.Visible")));
            // Parapet height is the only value routed to OnNonVisualParamChanged. Every other
            // editor and the checkbox use OnVisualParamChanged.
            this.edtParapetHeight.ValueChanged += new System.EventHandler(this.OnNonVisualParamChanged);
            // 
            // edtHeight
            // 
            this.edtHeight.AccessibleDescription = resources.GetString("edtHeight.AccessibleDescription");
            this.edtHeight.AccessibleName = resources.GetString("edtHeight.AccessibleName");
            this.edtHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtHeight.Anchor")));
            this.edtHeight.AutoScroll = ((bool)(resources.GetObject("edtHeight.AutoScroll")));
            this.edtHeight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("edtHeight.AutoScrollMargin")));
            this.edtHeight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("edtHeight.AutoScrollMinSize")));
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtHeight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtHeight.BackgroundImage")));
            this.edtHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtHeight.Dock")));
            this.edtHeight.Enabled = ((bool)(resources.GetObject("edtHeight.Enabled")));
            this.edtHeight.Font = ((System.Drawing.Font)(resources.GetObject("edtHeight.Font")));
            this.edtHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtHeight.ImeMode")));
            this.edtHeight.LabelWidth = 24;
            this.edtHeight.Location = ((System.Drawing.Point)(resources.GetObject("edtHeight.Location")));
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtHeight.RightToLeft")));
            this.edtHeight.Size = ((System.Drawing.Size)(resources.GetObject("edtHeight.Size")));
            this.edtHeight.TabIndex = ((int)(resources.GetObject("edtHeight.TabIndex")));
            // As with parapet height, this starting value is overwritten from the properties on
            // the view-direction copy.
            this.edtHeight.Value = 1;
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.edtHeight.Visible = ((bool)(resources.GetObject("edtHeight.Visible")));
            // edtHeight shares its enable rule with edtParapetHeight but reports changes to
            // OnVisualParamChanged, not the non-visual handler.
            this.edtHeight.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
            // 
            // edtWidth
            // 
            this.edtWidth.AccessibleDescription = resources.GetString("edtWidth.AccessibleDescription");
            this.edtWidth.AccessibleName = resources.GetString("edtWidth.AccessibleName");
            this.edtWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtWidth.Anchor")));
            this.edtWidth.AutoScroll = ((bool)(resources.GetObject("edtWidth.AutoScroll")));
            this.edtWidth.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("edtWidth.AutoScrollMargin")));
            this.edtWidth.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("edtWidth.AutoScrollMinSize")));
            this.edtWidth.BackColor = System.Drawing.Color.Transparent;
            this.edtWidth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtWidth.BackgroundImage")));
            this.edtWidth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtWidth.Dock")));
            this.edtWidth.Enabled = ((bool)(resources.GetObject("edtWidth.Enabled")));
            this.edtWidth.Font = ((System.Drawing.Font)(resources.GetObject("edtWidth.Font")));
            this.edtWidth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtWidth.ImeMode")));
            this.edtWidth.LabelWidth = 24;
            this.edtWidth.Location = ((System.Drawing.Point)(resources.GetObject("edtWidth.Location")));
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtWidth.RightToLeft")));
            this.edtWidth.Size = ((System.Drawing.Size)(resources.GetObject("edtWidth.Size")));
            this.edtWidth.TabIndex = ((int)(resources.GetObject("edtWidth.TabIndex")));
            // Replaced by the stored width when UpdateDialogData copies properties into the
            // editors.
            this.edtWidth.Value = 1;
            this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.edtWidth.Visible = ((bool)(resources.GetObject("edtWidth.Visible")));
            // Subscribed only after the initial value is set, matching the order used for the
            // other editors.
            this.edtWidth.ValueChanged += new System.EventHandler(this.OnVisualParamChanged);
            // 
            // lblParapetHeight
            // 
            this.lblParapetHeight.AccessibleDescription = resources.GetString("lblParapetHeight.AccessibleDescription");
            this.lblParapetHeight.AccessibleName = resources.GetString("lblParapetHeight.AccessibleName");
            this.lblParapetHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblParapetHeight.Anchor")));
            this.lblParapetHeight.AutoSize = ((bool)(resources.GetObject("lblParapetHeight.AutoSize")));
            this.lblParapetHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblParapetHeight.Dock")));
            this.lblParapetHeight.Enabled = ((bool)(resources.GetObject("lblParapetHeight.Enabled")));
            this.lblParapetHeight.Font = ((System.Drawing.Font)(resources.GetObject("lblParapetHeight.Font")));
            this.lblParapetHeight.Image = ((System.Drawing.Image)(resources.GetObject("lblParapetHeight.Image")));
            this.lblParapetHeight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblParapetHeight.ImageAlign")));
            this.lblParapetHeight.ImageIndex = ((int)(resources.GetObject("lblParapetHeight.ImageIndex")));
            this.lblParapetHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblParapetHeight.ImeMode")));
            this.lblParapetHeight.Location = ((System.Drawing.Point)(resources.GetObject("lblParapetHeight.Location")));
            this.lblParapetHeight.Name = "lblParapetHeight";
            this.lblParapetHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblParapetHeight.RightToLeft")));
            this.lblParapetHeight.Size = ((System.Drawing.Size)(resources.GetObject("lblParapetHeight.Size")));
            this.lblParapetHeight.TabIndex = ((int)(resources.GetObject("lblParapetHeight.TabIndex")));
            // Label text is read from the resources for the current UI culture, so each culture's
            // resources can supply different wording without code changes.
            this.lblParapetHeight.Text = resources.GetString("lblParapetHeight.Text");
            this.lblParapetHeight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblParapetHeight.TextAlign")));
            this.lblParapetHeight.Visible = ((bool)(resources.GetObject("lblParapetHeight.Visible")));
            // 
            // lblHeight
            // 
            this.lblHeight.AccessibleDescription = resources.GetString("lblHeight.AccessibleDescription");
            this.lblHeight.AccessibleName = resources.GetString("lblHeight.AccessibleName");
            this.lblHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblHeight.Anchor")));
            this.lblHeight.AutoSize = ((bool)(resources.GetObject("lblHeight.AutoSize")));
            this.lblHeight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblHeight.Dock")));
            this.lblHeight.Enabled = ((bool)(resources.GetObject("lblHeight.Enabled")));
            this.lblHeight.Font = ((System.Drawing.Font)(resources.GetObject("lblHeight.Font")));
            this.lblHeight.Image = ((System.Drawing.Image)(resources.GetObject("lblHeight.Image")));
            this.lblHeight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHeight.ImageAlign")));
            this.lblHeight.ImageIndex = ((int)(resources.GetObject("lblHeight.ImageIndex")));
            this.lblHeight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblHeight.ImeMode")));
            this.lblHeight.Location = ((System.Drawing.Point)(resources.GetObject("lblHeight.Location")));
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblHeight.RightToLeft")));
            this.lblHeight.Size = ((System.Drawing.Size)(resources.GetObject("lblHeight.Size")));
            this.lblHeight.TabIndex = ((int)(resources.GetObject("lblHeight.TabIndex")));
            // Height label settings come entirely from resources, like the other labels.
            this.lblHeight.Text = resources.GetString("lblHeight.Text");
            this.lblHeight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHeight.TextAlign")));
            this.lblHeight.Visible = ((bool)(resources.GetObject("lblHeight.Visible")));
            // 
            // lblWidth
            // 
            this.lblWidth.AccessibleDescription = resources.GetString("lblWidth.AccessibleDescription");
            this.lblWidth.AccessibleName = resources.GetString("lblWidth.AccessibleName");
            this.lblWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblWidth.Anchor")));
            this.lblWidth.AutoSize = ((bool)(resources.GetObject("lblWidth.AutoSize")));
            this.lblWidth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblWidth.Dock")));
            this.lblWidth.Enabled = ((bool)(resources.GetObject("lblWidth.Enabled")));
            this.lblWidth.Font = ((System.Drawing.Font)(resources.GetObject("lblWidth.Font")));
            this.lblWidth.Image = ((System.Drawing.Image)(resources.GetObject("lblWidth.Image")));
            this.lblWidth.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblWidth.ImageAlign")));
            this.lblWidth.ImageIndex = ((int)(resources.GetObject("lblWidth.ImageIndex")));
            this.lblWidth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblWidth.ImeMode")));
            this.lblWidth.Location = ((System.Drawing.Point)(resources.GetObject("lblWidth.Location")));
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblWidth.RightToLeft")));
            this.lblWidth.Size = ((System.Drawing.Size)(resources.GetObject("lblWidth.Size")));
            this.lblWidth.TabIndex = ((int)(resources.GetObject("lblWidth.TabIndex")));
            // Width label settings follow the same resource pattern as the other three labels.
            this.lblWidth.Text = resources.GetString("lblWidth.Text");
            this.lblWidth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblWidth.TextAlign")));
            this.lblWidth.Visible = ((bool)(resources.GetObject("lblWidth.Visible")));
            // 
            // CutOutPropertiesPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            // Only the group box is added to the page. Every input reaches the page through it.
            this.Controls.Add(this.grpDimensions);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "CutOutPropertiesPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            // Page title text is also read from the resources.
            this.Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
            // EndInit closes the BeginInit batch for the group box. ResumeLayout(false) re-enables
            // layout without forcing an immediate layout pass.
            this.grpDimensions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            // The page resumes layout last, after every child has finished initialization,
            // mirroring the order in which layout was suspended at the start.
            this.ResumeLayout(false);
        }
    }
}
