/*
 * A WinForms property page edits a positional light source: its name, enabled state, colour,
 * intensity, XYZ position, distance attenuation mode with one strength value, and shadow settings.
 * The constructor builds the controls and then routes each control's change event to one of two
 * base handlers, visual or non-visual. UpdateDialogData moves values in either direction between
 * the controls and the LightSourceProperties object held in base Data. A flag guards it against
 * reentry, and it finishes by calling EnableControls so the dependent editors follow the radio
 * buttons and check boxes. OnDialogPageChangedExternal is a handler that reloads the controls from
 * the data.
 */
namespace Brivelin.CyCore.Graphics3D
{
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Controls.ColorSelection;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class PositionalLightSourcePropertyPage : CyUserDialogPage
    {
        /// <summary>
        /// InitializeComponent has to run first, since every control field is null until it creates
        /// them. Wiring the handlers afterwards also keeps the designer defaults set there from
        /// reaching the base change handlers.
        /// </summary>
        public PositionalLightSourcePropertyPage()
        {
            InitializeComponent();

            // The fields report their changes as the ambient light page's do: name, intensity and
            // shadow settings as non-visual ones, the rest as visual ones (the preview follows them).
            EventHandler visual = new EventHandler(base.OnVisualParamChanged);
            EventHandler nonVisual = new EventHandler(base.OnNonVisualParamChanged);
            this.edtName.TextChanged += nonVisual;
            this.numIntensity.ValueChanged += nonVisual;
            this.chkCastsShadows.CheckedChanged += nonVisual;
            this.chkCastsSmoothShadows.CheckedChanged += nonVisual;
            this.numRadius.ValueChanged += nonVisual;
            this.numShadowSamples.ValueChanged += nonVisual;
            this.chkEnabled.CheckedChanged += visual;
            this.colLightColor.ColorChanged += visual;
            this.chkLightPreview.CheckedChanged += visual;
            this.numPositionX.ValueChanged += visual;
            this.numPositionY.ValueChanged += visual;
            this.numPositionZ.ValueChanged += visual;
            this.radioConstant.CheckedChanged += visual;
            this.radioLinear.CheckedChanged += visual;
            this.radioQuadratic.CheckedChanged += visual;
            this.numAttStrength.ValueChanged += visual;
        }

        private UltraGroupBox groupCommon;
        private Label lblName;
        private UltraTextEditor edtName;
        private Label lblAmbient;
        private Label lblLightColor;
        private NumericEditor numIntensity;
        private UltraCheckEditor chkEnabled;
        private UltraCheckEditor chkCastsShadows;
        private UltraGroupBox groupPosition;
        private Label lblX;
        private NumericEditor numPositionX;
        private Label lblZ;
        private Label lblY;
        private NumericEditor numPositionZ;
        private NumericEditor numPositionY;
        private UltraGroupBox groupDistanceAttenuation;
        private NumericEditor numAttStrength;
        private Label lblAttStrength;
        private RadioButton radioConstant;
        private RadioButton radioLinear;
        private RadioButton radioQuadratic;
        private UltraCheckEditor chkLightPreview;
        private ColorSelector colLightColor;
        private UltraGroupBox groupSmoothShadows;
        private NumericEditor numShadowSamples;
        private UltraCheckEditor chkCastsSmoothShadows;
        private Label lblShadowSamples;
        private Label lblRadius;
        private NumericEditor numRadius;
        private IContainer components;

        /// <summary>
        /// If components has been assigned, it is disposed before the base call, which releases the
        /// page and, as Control.Dispose does, its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, nests them in four group boxes and applies the resource file's
        /// localized text and layout. Each BeginInit and SuspendLayout at the top is matched by an
        /// EndInit and ResumeLayout at the bottom, so layout runs once after all properties are
        /// set; a new control needs both halves. Until UpdateDialogData(false) loads real values,
        /// the defaults leave quadratic attenuation selected with strength 0.4 and all three
        /// coordinates at 0.4.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PositionalLightSourcePropertyPage));
            this.groupCommon = new UltraGroupBox();
            this.colLightColor = new ColorSelector();
            this.chkLightPreview = new UltraCheckEditor();
            this.chkCastsShadows = new UltraCheckEditor();
            this.lblAmbient = new Label();
            this.lblLightColor = new Label();
            this.numIntensity = new NumericEditor();
            this.lblName = new Label();
            this.edtName = new UltraTextEditor();
            this.chkEnabled = new UltraCheckEditor();
            this.groupPosition = new UltraGroupBox();
            this.numPositionZ = new NumericEditor();
            this.numPositionY = new NumericEditor();
            this.lblZ = new Label();
            this.lblY = new Label();
            this.lblX = new Label();
            this.numPositionX = new NumericEditor();
            this.groupDistanceAttenuation = new UltraGroupBox();
            this.radioQuadratic = new RadioButton();
            this.radioLinear = new RadioButton();
            this.radioConstant = new RadioButton();
            this.lblAttStrength = new Label();
            this.numAttStrength = new NumericEditor();
            this.groupSmoothShadows = new UltraGroupBox();
            this.numShadowSamples = new NumericEditor();
            this.chkCastsSmoothShadows = new UltraCheckEditor();
            this.lblShadowSamples = new Label();
            this.lblRadius = new Label();
            this.numRadius = new NumericEditor();
            this.groupCommon.BeginInit();
            this.groupCommon.SuspendLayout();
            this.numIntensity.BeginInit();
            this.edtName.BeginInit();
            this.groupPosition.BeginInit();
            this.groupPosition.SuspendLayout();
            this.numPositionZ.BeginInit();
            this.numPositionY.BeginInit();
            this.numPositionX.BeginInit();
            this.groupDistanceAttenuation.BeginInit();
            this.groupDistanceAttenuation.SuspendLayout();
            this.numAttStrength.BeginInit();
            this.groupSmoothShadows.BeginInit();
            this.groupSmoothShadows.SuspendLayout();
            this.numShadowSamples.BeginInit();
            this.numRadius.BeginInit();
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            this.groupCommon.Controls.Add(this.colLightColor);
            this.groupCommon.Controls.Add(this.chkLightPreview);
            this.groupCommon.Controls.Add(this.chkCastsShadows);
            this.groupCommon.Controls.Add(this.lblAmbient);
            this.groupCommon.Controls.Add(this.lblLightColor);
            this.groupCommon.Controls.Add(this.numIntensity);
            this.groupCommon.Controls.Add(this.lblName);
            this.groupCommon.Controls.Add(this.edtName);
            this.groupCommon.Controls.Add(this.chkEnabled);
            resources.ApplyResources(this.groupCommon, "groupCommon");
            this.groupCommon.Name = "groupCommon";
            this.colLightColor.Color = Color.White;
            resources.ApplyResources(this.colLightColor, "colLightColor");
            this.colLightColor.Name = "colLightColor";
            resources.ApplyResources(this.chkLightPreview, "chkLightPreview");
            this.chkLightPreview.Name = "chkLightPreview";
            resources.ApplyResources(this.chkCastsShadows, "chkCastsShadows");
            this.chkCastsShadows.Name = "chkCastsShadows";
            resources.ApplyResources(this.lblAmbient, "lblAmbient");
            this.lblAmbient.Name = "lblAmbient";
            resources.ApplyResources(this.lblLightColor, "lblLightColor");
            this.lblLightColor.Name = "lblLightColor";
            this.numIntensity.BackColor = Color.Transparent;
            this.numIntensity.LabelWidth = 0x11;
            resources.ApplyResources(this.numIntensity, "numIntensity");
            this.numIntensity.MaxValue = 1.0;
            this.numIntensity.Name = "numIntensity";
            this.numIntensity.Value = 0.4;
            this.numIntensity.ValueType = NumericValueType.Percent;
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.Name = "edtName";
            resources.ApplyResources(this.chkEnabled, "chkEnabled");
            this.chkEnabled.Name = "chkEnabled";
            this.groupPosition.Controls.Add(this.numPositionZ);
            this.groupPosition.Controls.Add(this.numPositionY);
            this.groupPosition.Controls.Add(this.lblZ);
            this.groupPosition.Controls.Add(this.lblY);
            this.groupPosition.Controls.Add(this.lblX);
            this.groupPosition.Controls.Add(this.numPositionX);
            resources.ApplyResources(this.groupPosition, "groupPosition");
            this.groupPosition.Name = "groupPosition";
            this.numPositionZ.BackColor = Color.Transparent;
            this.numPositionZ.LabelWidth = 0x11;
            resources.ApplyResources(this.numPositionZ, "numPositionZ");
            this.numPositionZ.MaxValue = 10000.0;
            this.numPositionZ.MinValue = -10000.0;
            this.numPositionZ.Name = "numPositionZ";
            this.numPositionZ.Value = 0.4;
            this.numPositionZ.ValueType = NumericValueType.Static;
            this.numPositionY.BackColor = Color.Transparent;
            this.numPositionY.LabelWidth = 0x11;
            resources.ApplyResources(this.numPositionY, "numPositionY");
            this.numPositionY.MaxValue = 10000.0;
            this.numPositionY.MinValue = -10000.0;
            this.numPositionY.Name = "numPositionY";
            this.numPositionY.Value = 0.4;
            this.numPositionY.ValueType = NumericValueType.Static;
            resources.ApplyResources(this.lblZ, "lblZ");
            this.lblZ.Name = "lblZ";
            resources.ApplyResources(this.lblY, "lblY");
            this.lblY.Name = "lblY";
            resources.ApplyResources(this.lblX, "lblX");
            this.lblX.Name = "lblX";
            this.numPositionX.BackColor = Color.Transparent;
            this.numPositionX.LabelWidth = 0x11;
            resources.ApplyResources(this.numPositionX, "numPositionX");
            this.numPositionX.MaxValue = 10000.0;
            this.numPositionX.MinValue = -10000.0;
            this.numPositionX.Name = "numPositionX";
            this.numPositionX.Value = 0.4;
            this.numPositionX.ValueType = NumericValueType.Static;
            this.groupDistanceAttenuation.Controls.Add(this.radioQuadratic);
            this.groupDistanceAttenuation.Controls.Add(this.radioLinear);
            this.groupDistanceAttenuation.Controls.Add(this.radioConstant);
            this.groupDistanceAttenuation.Controls.Add(this.lblAttStrength);
            this.groupDistanceAttenuation.Controls.Add(this.numAttStrength);
            resources.ApplyResources(this.groupDistanceAttenuation, "groupDistanceAttenuation");
            this.groupDistanceAttenuation.Name = "groupDistanceAttenuation";
            this.radioQuadratic.Checked = true;
            resources.ApplyResources(this.radioQuadratic, "radioQuadratic");
            this.radioQuadratic.Name = "radioQuadratic";
            this.radioQuadratic.TabStop = true;
            resources.ApplyResources(this.radioLinear, "radioLinear");
            this.radioLinear.Name = "radioLinear";
            resources.ApplyResources(this.radioConstant, "radioConstant");
            this.radioConstant.Name = "radioConstant";
            resources.ApplyResources(this.lblAttStrength, "lblAttStrength");
            this.lblAttStrength.Name = "lblAttStrength";
            this.numAttStrength.BackColor = Color.Transparent;
            this.numAttStrength.LabelWidth = 0x11;
            resources.ApplyResources(this.numAttStrength, "numAttStrength");
            this.numAttStrength.MaxValue = 1.0;
            this.numAttStrength.Name = "numAttStrength";
            this.numAttStrength.Value = 0.4;
            this.numAttStrength.ValueType = NumericValueType.Percent;
            this.groupSmoothShadows.Controls.Add(this.numShadowSamples);
            this.groupSmoothShadows.Controls.Add(this.chkCastsSmoothShadows);
            this.groupSmoothShadows.Controls.Add(this.lblShadowSamples);
            this.groupSmoothShadows.Controls.Add(this.lblRadius);
            this.groupSmoothShadows.Controls.Add(this.numRadius);
            resources.ApplyResources(this.groupSmoothShadows, "groupSmoothShadows");
            this.groupSmoothShadows.Name = "groupSmoothShadows";
            this.numShadowSamples.BackColor = Color.Transparent;
            this.numShadowSamples.LabelWidth = 20;
            resources.ApplyResources(this.numShadowSamples, "numShadowSamples");
            this.numShadowSamples.MaxValue = 35.0;
            this.numShadowSamples.MinValue = 1.0;
            this.numShadowSamples.Name = "numShadowSamples";
            this.numShadowSamples.Value = 1.0;
            resources.ApplyResources(this.chkCastsSmoothShadows, "chkCastsSmoothShadows");
            this.chkCastsSmoothShadows.Name = "chkCastsSmoothShadows";
            resources.ApplyResources(this.lblShadowSamples, "lblShadowSamples");
            this.lblShadowSamples.Name = "lblShadowSamples";
            resources.ApplyResources(this.lblRadius, "lblRadius");
            this.lblRadius.Name = "lblRadius";
            this.numRadius.BackColor = Color.Transparent;
            resources.ApplyResources(this.numRadius, "numRadius");
            this.numRadius.MaxValue = 1.0;
            this.numRadius.Name = "numRadius";
            this.numRadius.ValueType = NumericValueType.Static;
            base.Controls.Add(this.groupSmoothShadows);
            base.Controls.Add(this.groupCommon);
            base.Controls.Add(this.groupPosition);
            base.Controls.Add(this.groupDistanceAttenuation);
            base.Name = "PositionalLightSourcePropertyPage";
            resources.ApplyResources(this, "$this");
            this.groupCommon.EndInit();
            this.groupCommon.ResumeLayout(false);
            this.groupCommon.PerformLayout();
            this.numIntensity.EndInit();
            this.edtName.EndInit();
            this.groupPosition.EndInit();
            this.groupPosition.ResumeLayout(false);
            this.numPositionZ.EndInit();
            this.numPositionY.EndInit();
            this.numPositionX.EndInit();
            this.groupDistanceAttenuation.EndInit();
            this.groupDistanceAttenuation.ResumeLayout(false);
            this.numAttStrength.EndInit();
            this.groupSmoothShadows.EndInit();
            this.groupSmoothShadows.ResumeLayout(false);
            this.numShadowSamples.EndInit();
            this.numRadius.EndInit();
            ((ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// When updateDialogData is true the controls are written to the light's properties and Ok
        /// is returned; when false the properties are loaded into the controls and Changed is
        /// returned. Any data other than LightSourceProperties gives DataNotOk without touching
        /// either side.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Setting control values below fires change handlers that may call back in here; this
            // flag turns that nested call into an Updating result instead of a second pass.
            if (this.updatingDialogData)
            {
                // A nested call returns here without touching the flag, so the outer call still
                // clears it when it finishes.
                return UpdateDialogDataResult.Updating;
            }
            this.updatingDialogData = true;
            // A null Data and Data of another type both give null here, and both lead to
            // DataNotOk.
            LightSourceProperties data = base.Data as LightSourceProperties;
            if (data == null)
            {
                // The flag must be cleared on this early exit too, or every later call would
                // return Updating.
                this.updatingDialogData = false;
                return UpdateDialogDataResult.DataNotOk;
            }
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                data.Name = this.edtName.Text;
                data.Enabled = this.chkEnabled.Checked;
                data.CastsShadows = this.chkCastsShadows.Checked;
                data.LightColor = this.colLightColor.Color;
                data.Intensity = this.numIntensity.Value;
                data.Position.x = this.numPositionX.Value;
                data.Position.y = this.numPositionY.Value;
                data.Position.z = this.numPositionZ.Value;
                // Each mode writes all three terms with the constant fixed at 1.0, so only the
                // chosen term is nonzero. With linear selected and strength 0.4 the result is 1.0,
                // 0.4, 0.0.
                if (this.radioConstant.Checked)
                {
                    data.ConstantAttenuation = 1.0;
                    data.LinearAttenuation = 0.0;
                    data.QuadraticAttenuation = 0.0;
                }
                else if (this.radioLinear.Checked)
                {
                    data.ConstantAttenuation = 1.0;
                    data.LinearAttenuation = this.numAttStrength.Value;
                    data.QuadraticAttenuation = 0.0;
                }
                else if (this.radioQuadratic.Checked)
                {
                    data.ConstantAttenuation = 1.0;
                    data.LinearAttenuation = 0.0;
                    data.QuadraticAttenuation = this.numAttStrength.Value;
                }
                data.ShowLightPreview = this.chkLightPreview.Checked;
                // Radius and sample count are saved even when smooth shadows are off; in that case
                // their editors are only disabled, and their values are still written.
                data.Radius = this.numRadius.Value;
                // The editor holds a double, and the cast truncates, so 3.9 is stored as 3
                // samples.
                data.ShadowSamples = (int) this.numShadowSamples.Value;
                data.CastsSmoothShadows = this.chkCastsSmoothShadows.Checked;
                result = UpdateDialogDataResult.Ok;
            }
            else
            {
                this.edtName.Text = data.Name;
                this.chkEnabled.Checked = data.Enabled;
                this.chkCastsShadows.Checked = data.CastsShadows;
                this.colLightColor.Color = data.LightColor;
                this.numIntensity.Value = data.Intensity;
                this.numPositionX.Value = data.Position.x;
                this.numPositionY.Value = data.Position.y;
                this.numPositionZ.Value = data.Position.z;
                // Reading back picks quadratic over linear over constant; a light with both terms
                // set shows only the quadratic one, and saving it again zeroes the linear term.
                if (data.QuadraticAttenuation > 0.0001)
                {
                    this.radioQuadratic.Checked = true;
                    this.numAttStrength.Value = data.QuadraticAttenuation;
                }
                else if (data.LinearAttenuation > 0.0001)
                {
                    this.radioLinear.Checked = true;
                    this.numAttStrength.Value = data.LinearAttenuation;
                }
                else
                {
                    this.radioConstant.Checked = true;
                    // Constant mode has no strength of its own; the editor is reset to 1.0 so a
                    // later switch to linear or quadratic starts from a visible value.
                    this.numAttStrength.Value = 1.0;
                }
                this.chkLightPreview.Checked = data.ShowLightPreview;
                this.numRadius.Value = data.Radius;
                // The stored int widens to double implicitly, so 12 samples show as 12 in the
                // editor.
                this.numShadowSamples.Value = data.ShadowSamples;
                this.chkCastsSmoothShadows.Checked = data.CastsSmoothShadows;
                // Changed marks a load and Ok marks a save, so the result tells the caller which
                // direction ran.
                result = UpdateDialogDataResult.Changed;
            }
            // Runs after both load and save so the strength, radius and sample editors match the
            // current radio and check state.
            this.EnableControls();
            // The flag is cleared last, so any change handler raised by the loads above that calls
            // back in still gets Updating.
            this.updatingDialogData = false;
            return result;
        }

        private void EnableControls()
        {
            // The strength editor only means something for linear or quadratic fading, so it is
            // disabled in constant mode.
            this.numAttStrength.Enabled = this.radioQuadratic.Checked || this.radioLinear.Checked;
            // Radius and sample count apply only to smooth shadows, so both follow that check box;
            // the plain shadow check box has no effect on them.
            this.numRadius.Enabled = this.chkCastsSmoothShadows.Checked;
            this.numShadowSamples.Enabled = this.chkCastsSmoothShadows.Checked;
        }

        /// <summary>
        /// Reloads the controls when the page is changed from outside, without saving what is on
        /// screen.
        /// </summary>
        public void OnDialogPageChangedExternal(object sender, CyUpdateDialogEventArgs e)
        {
            // The result is discarded. If a load or save is already running, this call returns
            // Updating and the controls are not reloaded.
            this.UpdateDialogData(false);
        }
    }
}
