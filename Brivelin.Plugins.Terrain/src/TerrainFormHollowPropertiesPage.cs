/*
 * Edits a TerrainFormHollowProperties object taken from the page's Data: its height, segment
 * count, combine mode, and line and fill properties. OnInitDialogPage gives the line and fill
 * property objects to the two preview controls. UpdateDialogData copies values from the object
 * into the controls when its argument is false, and from the controls back into the object when it
 * is true. The updatingDialogData flag guards against nested calls while this happens. Control
 * change events are wired once in the constructor and passed to the base class's visual and
 * non-visual change handlers.
 */
using System;
using Brivelin.CyAEC.Model;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// Properties page for hollow terrain form properties.
    /// </summary>
    public class TerrainFormHollowPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TerrainFormHollowPropertiesPage"/> class.
        /// </summary>
        public TerrainFormHollowPropertiesPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the controls whose events are subscribed
            // are created there.
            HookIntoEvents();
        }

        /// <summary>
        /// Disposes resources
        /// </summary>
        /// <param name="disposing">
        /// True - called from IDisposable.Dispose.
        /// False - called from finalizer.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when the dialog is initialized.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            TerrainFormHollowProperties props = Data as TerrainFormHollowProperties;
            if (props != null)
            {
                // Set before base initialization runs; if Data is not a
                // TerrainFormHollowProperties, the previews keep whatever they already hold.
                linePropertiesPreview.LineProperties = props.LineProps;
                fillPropertiesPreview.FillProperties = props.FillProps;
            }
            base.OnInitDialogPage(sender, e);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Setting control values below raises the change events wired in HookIntoEvents; while
            // the flag is set, any nested call returns Success without touching the data.
            if (updatingDialogData)
                return UpdateDialogDataResult.Success;
            updatingDialogData = true;
            TerrainFormHollowProperties props = Data as TerrainFormHollowProperties;
            if (props == null)
            {
                // The flag is cleared before the early return, so later calls are not blocked.
                updatingDialogData = false;
                return UpdateDialogDataResult.Failure;
            }
            UpdateDialogDataResult retCode;

            // False loads the controls from props and reports DataUpdated; true stores the control
            // values into props and reports DisplayDataUpdate.
            if (!updateDialogData)
            {
                numDepth.Value = props.Height;
                numSegments.Value = props.Segments;

                // A CombineMode outside these three cases leaves the radio buttons as they were.
                switch (props.CombineMode)
                {
                    case BTerrain.TerrainOp.Add:
                        radioAdd.Checked = true;
                        break;
                    case BTerrain.TerrainOp.Replace:
                        radioReplace.Checked = true;
                        break;
                    case BTerrain.TerrainOp.Negative:
                        radioInsert.Checked = true;
                        break;
                }
                retCode = UpdateDialogDataResult.DataUpdated;
            }
            else
            {
                props.Height = numDepth.Value;
                // The cast truncates any fraction, but numSegments has DecimalPlaces 0 and
                // MinValue 3, so a shown 5 is stored as 5.
                props.Segments = (int)numSegments.Value;

                // If no radio button is checked, CombineMode keeps its previous value.
                if (radioAdd.Checked)
                    props.CombineMode = BTerrain.TerrainOp.Add;
                else if (radioReplace.Checked)
                    props.CombineMode = BTerrain.TerrainOp.Replace;
                else if (radioInsert.Checked)
                    props.CombineMode = BTerrain.TerrainOp.Negative;

                retCode = UpdateDialogDataResult.DisplayDataUpdate;
            }

            // Runs after either direction, so the enabled state follows the radio selection just
            // loaded or read.
            UpdateDialogDataEnabled();

            updatingDialogData = false;
            return retCode;
        }

        private void UpdateDialogDataEnabled()
        {
            // Line and fill properties become disabled if the form is
            // inserted into the terrain.
            linePropertiesPreview.Enabled = !radioInsert.Checked;
            fillPropertiesPreview.Enabled = !radioInsert.Checked;

            // The insert option is enabled only when EditInDialog is true, and stays disabled when
            // Data is not usable.
            TerrainFormHollowProperties props = Data as TerrainFormHollowProperties;
            if (props != null)
                radioInsert.Enabled = props.EditInDialog;
            else
                radioInsert.Enabled = false;
        }

        /// <summary>
        /// Line and fill preview edits are reported as non-visual changes, like the combine-mode
        /// radios; segments and depth go through OnVisualParamChanged.
        /// </summary>
        private void OnLinePropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            OnNonVisualParamChanged(sender, e);
        }

        private void OnFillPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            OnNonVisualParamChanged(sender, e);
        }

        private void HookIntoEvents()
        {
            // Hook into form-specific events.
            fillPropertiesPreview.PropertiesChanged += new PropertiesChangedEventHandler(OnFillPropertiesChanged);
            linePropertiesPreview.PropertiesChanged += new PropertiesChangedEventHandler(OnLinePropertiesChanged);
            radioInsert.CheckedChanged += new EventHandler(OnNonVisualParamChanged);
            radioAdd.CheckedChanged += new EventHandler(OnNonVisualParamChanged);
            radioReplace.CheckedChanged += new EventHandler(OnNonVisualParamChanged);
            numSegments.ValueChanged += new EventHandler(OnVisualParamChanged);
            numDepth.ValueChanged += new EventHandler(OnVisualParamChanged);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TerrainFormHollowPropertiesPage));
            this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
            this.fillPropertiesPreview = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
            this.lblFill = new System.Windows.Forms.Label();
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.linePropertiesPreview = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
            this.radioInsert = new System.Windows.Forms.RadioButton();
            this.radioAdd = new System.Windows.Forms.RadioButton();
            this.radioReplace = new System.Windows.Forms.RadioButton();
            this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblSegments = new System.Windows.Forms.Label();
            this.numDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblDepth = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpRepresentation
            // 
            this.grpRepresentation.AccessibleDescription = resources.GetString("grpRepresentation.AccessibleDescription");
            this.grpRepresentation.AccessibleName = resources.GetString("grpRepresentation.AccessibleName");
            this.grpRepresentation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpRepresentation.Anchor")));
            this.grpRepresentation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpRepresentation.BackgroundImage")));
            this.grpRepresentation.Controls.Add(this.fillPropertiesPreview);
            this.grpRepresentation.Controls.Add(this.lblFill);
            this.grpRepresentation.Controls.Add(this.lblLineProperties);
            this.grpRepresentation.Controls.Add(this.linePropertiesPreview);
            this.grpRepresentation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpRepresentation.Dock")));
            this.grpRepresentation.Enabled = ((bool)(resources.GetObject("grpRepresentation.Enabled")));
            this.grpRepresentation.Font = ((System.Drawing.Font)(resources.GetObject("grpRepresentation.Font")));
            this.grpRepresentation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpRepresentation.ImeMode")));
            this.grpRepresentation.Location = ((System.Drawing.Point)(resources.GetObject("grpRepresentation.Location")));
            this.grpRepresentation.Name = "grpRepresentation";
            this.grpRepresentation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpRepresentation.RightToLeft")));
            this.grpRepresentation.Size = ((System.Drawing.Size)(resources.GetObject("grpRepresentation.Size")));
            this.grpRepresentation.SupportThemes = false;
            this.grpRepresentation.TabIndex = ((int)(resources.GetObject("grpRepresentation.TabIndex")));
            this.grpRepresentation.Text = resources.GetString("grpRepresentation.Text");
            this.grpRepresentation.Visible = ((bool)(resources.GetObject("grpRepresentation.Visible")));
            // 
            // fillPropertiesPreview
            // 
            this.fillPropertiesPreview.AccessibleDescription = resources.GetString("prvFillProperties.AccessibleDescription");
            this.fillPropertiesPreview.AccessibleName = resources.GetString("prvFillProperties.AccessibleName");
            this.fillPropertiesPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("prvFillProperties.Anchor")));
            this.fillPropertiesPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prvFillProperties.BackgroundImage")));
            this.fillPropertiesPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.fillPropertiesPreview.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("prvFillProperties.Dock")));
            this.fillPropertiesPreview.Enabled = ((bool)(resources.GetObject("prvFillProperties.Enabled")));
            this.fillPropertiesPreview.FillProperties = null;
            this.fillPropertiesPreview.Font = ((System.Drawing.Font)(resources.GetObject("prvFillProperties.Font")));
            this.fillPropertiesPreview.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("prvFillProperties.ImeMode")));
            this.fillPropertiesPreview.Location = ((System.Drawing.Point)(resources.GetObject("prvFillProperties.Location")));
            this.fillPropertiesPreview.Name = "prvFillProperties";
            this.fillPropertiesPreview.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("prvFillProperties.RightToLeft")));
            this.fillPropertiesPreview.Size = ((System.Drawing.Size)(resources.GetObject("prvFillProperties.Size")));
            this.fillPropertiesPreview.TabIndex = ((int)(resources.GetObject("prvFillProperties.TabIndex")));
            this.fillPropertiesPreview.Text = resources.GetString("prvFillProperties.Text");
            this.fillPropertiesPreview.Visible = ((bool)(resources.GetObject("prvFillProperties.Visible")));
            // 
            // lblFill
            // 
            this.lblFill.AccessibleDescription = resources.GetString("lblFill.AccessibleDescription");
            this.lblFill.AccessibleName = resources.GetString("lblFill.AccessibleName");
            this.lblFill.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFill.Anchor")));
            this.lblFill.AutoSize = ((bool)(resources.GetObject("lblFill.AutoSize")));
            this.lblFill.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFill.Dock")));
            this.lblFill.Enabled = ((bool)(resources.GetObject("lblFill.Enabled")));
            this.lblFill.Font = ((System.Drawing.Font)(resources.GetObject("lblFill.Font")));
            this.lblFill.Image = ((System.Drawing.Image)(resources.GetObject("lblFill.Image")));
            this.lblFill.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFill.ImageAlign")));
            this.lblFill.ImageIndex = ((int)(resources.GetObject("lblFill.ImageIndex")));
            this.lblFill.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFill.ImeMode")));
            this.lblFill.Location = ((System.Drawing.Point)(resources.GetObject("lblFill.Location")));
            this.lblFill.Name = "lblFill";
            this.lblFill.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFill.RightToLeft")));
            this.lblFill.Size = ((System.Drawing.Size)(resources.GetObject("lblFill.Size")));
            this.lblFill.TabIndex = ((int)(resources.GetObject("lblFill.TabIndex")));
            this.lblFill.Text = resources.GetString("lblFill.Text");
            this.lblFill.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFill.TextAlign")));
            this.lblFill.Visible = ((bool)(resources.GetObject("lblFill.Visible")));
            // 
            // lblLineProperties
            // 
            this.lblLineProperties.AccessibleDescription = resources.GetString("lblLineProperties.AccessibleDescription");
            this.lblLineProperties.AccessibleName = resources.GetString("lblLineProperties.AccessibleName");
            this.lblLineProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLineProperties.Anchor")));
            this.lblLineProperties.AutoSize = ((bool)(resources.GetObject("lblLineProperties.AutoSize")));
            this.lblLineProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLineProperties.Dock")));
            this.lblLineProperties.Enabled = ((bool)(resources.GetObject("lblLineProperties.Enabled")));
            this.lblLineProperties.Font = ((System.Drawing.Font)(resources.GetObject("lblLineProperties.Font")));
            this.lblLineProperties.Image = ((System.Drawing.Image)(resources.GetObject("lblLineProperties.Image")));
            this.lblLineProperties.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLineProperties.ImageAlign")));
            this.lblLineProperties.ImageIndex = ((int)(resources.GetObject("lblLineProperties.ImageIndex")));
            this.lblLineProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLineProperties.ImeMode")));
            this.lblLineProperties.Location = ((System.Drawing.Point)(resources.GetObject("lblLineProperties.Location")));
            this.lblLineProperties.Name = "lblLineProperties";
            this.lblLineProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLineProperties.RightToLeft")));
            this.lblLineProperties.Size = ((System.Drawing.Size)(resources.GetObject("lblLineProperties.Size")));
            this.lblLineProperties.TabIndex = ((int)(resources.GetObject("lblLineProperties.TabIndex")));
            this.lblLineProperties.Text = resources.GetString("lblLineProperties.Text");
            this.lblLineProperties.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLineProperties.TextAlign")));
            this.lblLineProperties.Visible = ((bool)(resources.GetObject("lblLineProperties.Visible")));
            // 
            // linePropertiesPreview
            // 
            this.linePropertiesPreview.AccessibleDescription = resources.GetString("prvLineProperties.AccessibleDescription");
            this.linePropertiesPreview.AccessibleName = resources.GetString("prvLineProperties.AccessibleName");
            this.linePropertiesPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("prvLineProperties.Anchor")));
            this.linePropertiesPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prvLineProperties.BackgroundImage")));
            this.linePropertiesPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linePropertiesPreview.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("prvLineProperties.Dock")));
            this.linePropertiesPreview.Enabled = ((bool)(resources.GetObject("prvLineProperties.Enabled")));
            this.linePropertiesPreview.Font = ((System.Drawing.Font)(resources.GetObject("prvLineProperties.Font")));
            this.linePropertiesPreview.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("prvLineProperties.ImeMode")));
            this.linePropertiesPreview.Location = ((System.Drawing.Point)(resources.GetObject("prvLineProperties.Location")));
            this.linePropertiesPreview.Name = "prvLineProperties";
            this.linePropertiesPreview.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("prvLineProperties.RightToLeft")));
            this.linePropertiesPreview.Size = ((System.Drawing.Size)(resources.GetObject("prvLineProperties.Size")));
            this.linePropertiesPreview.TabIndex = ((int)(resources.GetObject("prvLineProperties.TabIndex")));
            this.linePropertiesPreview.Text = resources.GetString("prvLineProperties.Text");
            this.linePropertiesPreview.Visible = ((bool)(resources.GetObject("prvLineProperties.Visible")));
            // 
            // grpDimensions
            // 
            this.grpDimensions.AccessibleDescription = resources.GetString("grpDimensions.AccessibleDescription");
            this.grpDimensions.AccessibleName = resources.GetString("grpDimensions.AccessibleName");
            this.grpDimensions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpDimensions.Anchor")));
            this.grpDimensions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpDimensions.BackgroundImage")));
            this.grpDimensions.Controls.Add(this.radioInsert);
            this.grpDimensions.Controls.Add(this.radioAdd);
            this.grpDimensions.Controls.Add(this.radioReplace);
            this.grpDimensions.Controls.Add(this.numSegments);
            this.grpDimensions.Controls.Add(this.lblSegments);
            this.grpDimensions.Controls.Add(this.numDepth);
            this.grpDimensions.Controls.Add(this.lblDepth);
            this.grpDimensions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpDimensions.Dock")));
            this.grpDimensions.Enabled = ((bool)(resources.GetObject("grpDimensions.Enabled")));
            this.grpDimensions.Font = ((System.Drawing.Font)(resources.GetObject("grpDimensions.Font")));
            this.grpDimensions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpDimensions.ImeMode")));
            this.grpDimensions.Location = ((System.Drawing.Point)(resources.GetObject("grpDimensions.Location")));
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpDimensions.RightToLeft")));
            this.grpDimensions.Size = ((System.Drawing.Size)(resources.GetObject("grpDimensions.Size")));
            this.grpDimensions.SupportThemes = false;
            this.grpDimensions.TabIndex = ((int)(resources.GetObject("grpDimensions.TabIndex")));
            this.grpDimensions.Text = resources.GetString("grpDimensions.Text");
            this.grpDimensions.Visible = ((bool)(resources.GetObject("grpDimensions.Visible")));
            // 
            // radioInsert
            // 
            this.radioInsert.AccessibleDescription = resources.GetString("radioInsert.AccessibleDescription");
            this.radioInsert.AccessibleName = resources.GetString("radioInsert.AccessibleName");
            this.radioInsert.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioInsert.Anchor")));
            this.radioInsert.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioInsert.Appearance")));
            this.radioInsert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioInsert.BackgroundImage")));
            this.radioInsert.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioInsert.CheckAlign")));
            this.radioInsert.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioInsert.Dock")));
            this.radioInsert.Enabled = ((bool)(resources.GetObject("radioInsert.Enabled")));
            this.radioInsert.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioInsert.FlatStyle")));
            this.radioInsert.Font = ((System.Drawing.Font)(resources.GetObject("radioInsert.Font")));
            this.radioInsert.Image = ((System.Drawing.Image)(resources.GetObject("radioInsert.Image")));
            this.radioInsert.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioInsert.ImageAlign")));
            this.radioInsert.ImageIndex = ((int)(resources.GetObject("radioInsert.ImageIndex")));
            this.radioInsert.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioInsert.ImeMode")));
            this.radioInsert.Location = ((System.Drawing.Point)(resources.GetObject("radioInsert.Location")));
            this.radioInsert.Name = "radioInsert";
            this.radioInsert.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioInsert.RightToLeft")));
            this.radioInsert.Size = ((System.Drawing.Size)(resources.GetObject("radioInsert.Size")));
            this.radioInsert.TabIndex = ((int)(resources.GetObject("radioInsert.TabIndex")));
            this.radioInsert.Text = resources.GetString("radioInsert.Text");
            this.radioInsert.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioInsert.TextAlign")));
            this.radioInsert.Visible = ((bool)(resources.GetObject("radioInsert.Visible")));
            // 
            // radioAdd
            // 
            this.radioAdd.AccessibleDescription = resources.GetString("radioAdd.AccessibleDescription");
            this.radioAdd.AccessibleName = resources.GetString("radioAdd.AccessibleName");
            this.radioAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioAdd.Anchor")));
            this.radioAdd.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioAdd.Appearance")));
            this.radioAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioAdd.BackgroundImage")));
            this.radioAdd.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAdd.CheckAlign")));
            this.radioAdd.Checked = true;
            this.radioAdd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioAdd.Dock")));
            this.radioAdd.Enabled = ((bool)(resources.GetObject("radioAdd.Enabled")));
            this.radioAdd.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioAdd.FlatStyle")));
            this.radioAdd.Font = ((System.Drawing.Font)(resources.GetObject("radioAdd.Font")));
            this.radioAdd.Image = ((System.Drawing.Image)(resources.GetObject("radioAdd.Image")));
            this.radioAdd.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAdd.ImageAlign")));
            this.radioAdd.ImageIndex = ((int)(resources.GetObject("radioAdd.ImageIndex")));
            this.radioAdd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioAdd.ImeMode")));
            this.radioAdd.Location = ((System.Drawing.Point)(resources.GetObject("radioAdd.Location")));
            this.radioAdd.Name = "radioAdd";
            this.radioAdd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioAdd.RightToLeft")));
            this.radioAdd.Size = ((System.Drawing.Size)(resources.GetObject("radioAdd.Size")));
            this.radioAdd.TabIndex = ((int)(resources.GetObject("radioAdd.TabIndex")));
            this.radioAdd.TabStop = true;
            this.radioAdd.Text = resources.GetString("radioAdd.Text");
            this.radioAdd.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAdd.TextAlign")));
            this.radioAdd.Visible = ((bool)(resources.GetObject("radioAdd.Visible")));
            // 
            // radioReplace
            // 
            this.radioReplace.AccessibleDescription = resources.GetString("radioReplace.AccessibleDescription");
            this.radioReplace.AccessibleName = resources.GetString("radioReplace.AccessibleName");
            this.radioReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioReplace.Anchor")));
            this.radioReplace.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioReplace.Appearance")));
            this.radioReplace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioReplace.BackgroundImage")));
            this.radioReplace.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioReplace.CheckAlign")));
            this.radioReplace.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioReplace.Dock")));
            this.radioReplace.Enabled = ((bool)(resources.GetObject("radioReplace.Enabled")));
            this.radioReplace.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioReplace.FlatStyle")));
            this.radioReplace.Font = ((System.Drawing.Font)(resources.GetObject("radioReplace.Font")));
            this.radioReplace.Image = ((System.Drawing.Image)(resources.GetObject("radioReplace.Image")));
            this.radioReplace.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioReplace.ImageAlign")));
            this.radioReplace.ImageIndex = ((int)(resources.GetObject("radioReplace.ImageIndex")));
            this.radioReplace.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioReplace.ImeMode")));
            this.radioReplace.Location = ((System.Drawing.Point)(resources.GetObject("radioReplace.Location")));
            this.radioReplace.Name = "radioReplace";
            this.radioReplace.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioReplace.RightToLeft")));
            this.radioReplace.Size = ((System.Drawing.Size)(resources.GetObject("radioReplace.Size")));
            this.radioReplace.TabIndex = ((int)(resources.GetObject("radioReplace.TabIndex")));
            this.radioReplace.Text = resources.GetString("radioReplace.Text");
            this.radioReplace.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioReplace.TextAlign")));
            this.radioReplace.Visible = ((bool)(resources.GetObject("radioReplace.Visible")));
            // 
            // numSegments
            // 
            this.numSegments.AccessibleDescription = resources.GetString("numSegments.AccessibleDescription");
            this.numSegments.AccessibleName = resources.GetString("numSegments.AccessibleName");
            this.numSegments.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numSegments.Anchor")));
            this.numSegments.AutoScroll = ((bool)(resources.GetObject("numSegments.AutoScroll")));
            this.numSegments.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numSegments.AutoScrollMargin")));
            this.numSegments.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numSegments.AutoScrollMinSize")));
            this.numSegments.BackColor = System.Drawing.Color.Transparent;
            this.numSegments.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numSegments.BackgroundImage")));
            this.numSegments.DecimalPlaces = 0;
            this.numSegments.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numSegments.Dock")));
            this.numSegments.Enabled = ((bool)(resources.GetObject("numSegments.Enabled")));
            this.numSegments.Font = ((System.Drawing.Font)(resources.GetObject("numSegments.Font")));
            this.numSegments.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numSegments.ImeMode")));
            this.numSegments.Location = ((System.Drawing.Point)(resources.GetObject("numSegments.Location")));
            this.numSegments.MinValue = 3;
            this.numSegments.Name = "numSegments";
            this.numSegments.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numSegments.RightToLeft")));
            this.numSegments.Size = ((System.Drawing.Size)(resources.GetObject("numSegments.Size")));
            this.numSegments.TabIndex = ((int)(resources.GetObject("numSegments.TabIndex")));
            this.numSegments.Value = 5;
            this.numSegments.Visible = ((bool)(resources.GetObject("numSegments.Visible")));
            // 
            // lblSegments
            // 
            this.lblSegments.AccessibleDescription = resources.GetString("lblSegments.AccessibleDescription");
            this.lblSegments.AccessibleName = resources.GetString("lblSegments.AccessibleName");
            this.lblSegments.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSegments.Anchor")));
            this.lblSegments.AutoSize = ((bool)(resources.GetObject("lblSegments.AutoSize")));
            this.lblSegments.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSegments.Dock")));
            this.lblSegments.Enabled = ((bool)(resources.GetObject("lblSegments.Enabled")));
            this.lblSegments.Font = ((System.Drawing.Font)(resources.GetObject("lblSegments.Font")));
            this.lblSegments.Image = ((System.Drawing.Image)(resources.GetObject("lblSegments.Image")));
            this.lblSegments.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSegments.ImageAlign")));
            this.lblSegments.ImageIndex = ((int)(resources.GetObject("lblSegments.ImageIndex")));
            this.lblSegments.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSegments.ImeMode")));
            this.lblSegments.Location = ((System.Drawing.Point)(resources.GetObject("lblSegments.Location")));
            this.lblSegments.Name = "lblSegments";
            this.lblSegments.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSegments.RightToLeft")));
            this.lblSegments.Size = ((System.Drawing.Size)(resources.GetObject("lblSegments.Size")));
            this.lblSegments.TabIndex = ((int)(resources.GetObject("lblSegments.TabIndex")));
            this.lblSegments.Text = resources.GetString("lblSegments.Text");
            this.lblSegments.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSegments.TextAlign")));
            this.lblSegments.Visible = ((bool)(resources.GetObject("lblSegments.Visible")));
            // 
            // numDepth
            // 
            this.numDepth.AccessibleDescription = resources.GetString("numDepth.AccessibleDescription");
            this.numDepth.AccessibleName = resources.GetString("numDepth.AccessibleName");
            this.numDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numDepth.Anchor")));
            this.numDepth.AutoScroll = ((bool)(resources.GetObject("numDepth.AutoScroll")));
            this.numDepth.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("numDepth.AutoScrollMargin")));
            this.numDepth.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("numDepth.AutoScrollMinSize")));
            this.numDepth.BackColor = System.Drawing.Color.Transparent;
            this.numDepth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numDepth.BackgroundImage")));
            this.numDepth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numDepth.Dock")));
            this.numDepth.Enabled = ((bool)(resources.GetObject("numDepth.Enabled")));
            this.numDepth.Font = ((System.Drawing.Font)(resources.GetObject("numDepth.Font")));
            this.numDepth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numDepth.ImeMode")));
            this.numDepth.Location = ((System.Drawing.Point)(resources.GetObject("numDepth.Location")));
            this.numDepth.MinValue = 0.10;
            this.numDepth.Name = "numDepth";
            this.numDepth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numDepth.RightToLeft")));
            this.numDepth.Size = ((System.Drawing.Size)(resources.GetObject("numDepth.Size")));
            this.numDepth.TabIndex = ((int)(resources.GetObject("numDepth.TabIndex")));
            this.numDepth.Value = 1;
            this.numDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            this.numDepth.Visible = ((bool)(resources.GetObject("numDepth.Visible")));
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
            this.lblDepth.Text = resources.GetString("lblDepth.Text");
            this.lblDepth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDepth.TextAlign")));
            this.lblDepth.Visible = ((bool)(resources.GetObject("lblDepth.Visible")));
            // 
            // $this
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.grpRepresentation);
            this.Controls.Add(this.grpDimensions);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "TerrainFormHollowPropertiesPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
            this.grpDimensions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private Infragistics.Win.Misc.UltraGroupBox grpRepresentation;
        private System.Windows.Forms.Label lblLineProperties;
        private System.Windows.Forms.Label lblFill;
        private Brivelin.CyGUI.Drawing.FillPropertiesPreview fillPropertiesPreview;
        private Brivelin.CyGUI.Drawing.LinePropertiesPreview linePropertiesPreview;
        private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
        /// <summary>
        /// All three radio buttons sit in grpDimensions, so WinForms keeps only one checked at a
        /// time; radioAdd starts checked.
        /// </summary>
        private System.Windows.Forms.RadioButton radioInsert;
        private System.Windows.Forms.RadioButton radioAdd;
        private System.Windows.Forms.RadioButton radioReplace;
        private Brivelin.CyGUI.Controls.NumericEditor numSegments;
        private System.Windows.Forms.Label lblSegments;
        /// <summary>
        /// Edits a Distance value with a minimum of 0.10 and a default of 1; it is read from and
        /// written to props.Height.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numDepth;
        private System.Windows.Forms.Label lblDepth;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
