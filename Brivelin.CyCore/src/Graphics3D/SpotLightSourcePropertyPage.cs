/*
 * Edits a spot light held in the page's Data as a LightSourceProperties, copying values in both
 * directions through UpdateDialogData. When saving, it turns two angles into a normalized
 * direction vector and turns one attenuation mode plus strength into three coefficients. When
 * loading, it reverses both conversions. The constructor routes every control's change event to
 * the base class's visual or non-visual handler. After each transfer, UpdateFields enables or
 * disables the dependent editors, and a flag blocks a transfer from re-entering itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.ColorSelection;
using Infragistics.Win.Misc;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	/// Eigenschaften-Seite eines SpotLightSource.
	/// </summary>
	public class SpotLightSourcePropertyPage : CyUserDialogPage
	{
		public SpotLightSourcePropertyPage()
		{
			// Handlers are attached only after InitializeComponent, so the designer's initial
			// values do not reach the base change handlers.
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
			// Checking one radio button unchecks the previously checked one, and both raise
			// CheckedChanged, so one mode switch calls the visual handler twice.
			this.radioConstant.CheckedChanged += visual;
			this.radioLinear.CheckedChanged += visual;
			this.radioQuadratic.CheckedChanged += visual;
			this.numAttStrength.ValueChanged += visual;
			this.numDirectionXY.ValueChanged += visual;
			this.numDirectionZ.ValueChanged += visual;
			this.numCutoffAngle.ValueChanged += visual;
			this.numCutoffExponent.ValueChanged += visual;
		}

		#region - Auto-generated Windows Form Designer code -

		private UltraGroupBox groupCommon;
		private Label lblLightColor;
		private UltraTextEditor edtName;
		private Label lblAmbient;
		private Label lblName;
		private NumericEditor numIntensity;
		private UltraCheckEditor chkCastsShadows;
		private NumericEditor numCutoffAngle;
		private Label lblCutoffAngle;
		private UltraGroupBox groupCone;
		private NumericEditor numCutoffExponent;
		private Label lblCutoffExponent;
		private UltraGroupBox groupDirection;
		private NumericEditor numDirectionXY;
		private Label lblDirectionZ;
		private NumericEditor numPositionZ;
		private Label lblZ;
		private Label lblY;
		private Label lblX;
		private UltraGroupBox groupPosition;
		private UltraGroupBox groupDistanceAttenuation;
		private System.Windows.Forms.Label lblAttStrength;
		private NumericEditor numAttStrength;
		private System.Windows.Forms.RadioButton radioQuadratic;
		private System.Windows.Forms.RadioButton radioLinear;
		private System.Windows.Forms.RadioButton radioConstant;
		private NumericEditor numDirectionZ;
		private NumericEditor numPositionY;
		private NumericEditor numPositionX;
		private UltraCheckEditor chkEnabled;
		private Label lblDirectionXY;
		private UltraCheckEditor chkLightPreview;
		private ColorSelector colLightColor;
		private UltraGroupBox groupSmoothShadows;
		private NumericEditor numShadowSamples;
		private UltraCheckEditor chkCastsSmoothShadows;
		private Label lblShadowSamples;
		private Label lblRadius;
		private NumericEditor numRadius;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the designer's component container only on an explicit dispose, then lets the
		/// base class release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-generated setup: texts and layout come from the resource file, and ranges are
		/// set here, e.g. position ±10000, direction elevation ±pi/2, azimuth up to 2 pi, cutoff
		/// angle up to pi and shadow samples 1 to 35; quadratic attenuation starts checked.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpotLightSourcePropertyPage));
			this.groupCommon = new Infragistics.Win.Misc.UltraGroupBox();
			this.colLightColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
			this.chkLightPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkCastsShadows = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.lblAmbient = new System.Windows.Forms.Label();
			this.lblLightColor = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.edtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.chkEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numIntensity = new Brivelin.CyGUI.Controls.NumericEditor();
			this.groupCone = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblCutoffExponent = new System.Windows.Forms.Label();
			this.lblCutoffAngle = new System.Windows.Forms.Label();
			this.numCutoffExponent = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numCutoffAngle = new Brivelin.CyGUI.Controls.NumericEditor();
			this.groupDirection = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblDirectionXY = new System.Windows.Forms.Label();
			this.lblDirectionZ = new System.Windows.Forms.Label();
			this.numDirectionZ = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numDirectionXY = new Brivelin.CyGUI.Controls.NumericEditor();
			this.groupPosition = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblZ = new System.Windows.Forms.Label();
			this.lblY = new System.Windows.Forms.Label();
			this.lblX = new System.Windows.Forms.Label();
			this.numPositionX = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numPositionY = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numPositionZ = new Brivelin.CyGUI.Controls.NumericEditor();
			this.groupDistanceAttenuation = new Infragistics.Win.Misc.UltraGroupBox();
			this.radioQuadratic = new System.Windows.Forms.RadioButton();
			this.radioLinear = new System.Windows.Forms.RadioButton();
			this.radioConstant = new System.Windows.Forms.RadioButton();
			this.lblAttStrength = new System.Windows.Forms.Label();
			this.numAttStrength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.groupSmoothShadows = new Infragistics.Win.Misc.UltraGroupBox();
			this.numShadowSamples = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkCastsSmoothShadows = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.lblShadowSamples = new System.Windows.Forms.Label();
			this.lblRadius = new System.Windows.Forms.Label();
			this.numRadius = new Brivelin.CyGUI.Controls.NumericEditor();
			((System.ComponentModel.ISupportInitialize)(this.groupCommon)).BeginInit();
			this.groupCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numIntensity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupCone)).BeginInit();
			this.groupCone.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCutoffExponent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCutoffAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupDirection)).BeginInit();
			this.groupDirection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDirectionZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDirectionXY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupPosition)).BeginInit();
			this.groupPosition.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPositionX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPositionY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPositionZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupDistanceAttenuation)).BeginInit();
			this.groupDistanceAttenuation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAttStrength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupSmoothShadows)).BeginInit();
			this.groupSmoothShadows.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numShadowSamples)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRadius)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// groupCommon
			// 
			this.groupCommon.Controls.Add(this.colLightColor);
			this.groupCommon.Controls.Add(this.chkLightPreview);
			this.groupCommon.Controls.Add(this.chkCastsShadows);
			this.groupCommon.Controls.Add(this.lblAmbient);
			this.groupCommon.Controls.Add(this.lblLightColor);
			this.groupCommon.Controls.Add(this.lblName);
			this.groupCommon.Controls.Add(this.edtName);
			this.groupCommon.Controls.Add(this.chkEnabled);
			this.groupCommon.Controls.Add(this.numIntensity);
			resources.ApplyResources(this.groupCommon, "groupCommon");
			this.groupCommon.Name = "groupCommon";
			// 
			// colLightColor
			// 
			this.colLightColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colLightColor, "colLightColor");
			this.colLightColor.Name = "colLightColor";
			// 
			// chkLightPreview
			// 
			resources.ApplyResources(this.chkLightPreview, "chkLightPreview");
			this.chkLightPreview.Name = "chkLightPreview";
			// 
			// chkCastsShadows
			// 
			resources.ApplyResources(this.chkCastsShadows, "chkCastsShadows");
			this.chkCastsShadows.Name = "chkCastsShadows";
			// 
			// lblAmbient
			// 
			resources.ApplyResources(this.lblAmbient, "lblAmbient");
			this.lblAmbient.Name = "lblAmbient";
			// 
			// lblLightColor
			// 
			resources.ApplyResources(this.lblLightColor, "lblLightColor");
			this.lblLightColor.Name = "lblLightColor";
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// edtName
			// 
			resources.ApplyResources(this.edtName, "edtName");
			this.edtName.Name = "edtName";
			// 
			// chkEnabled
			// 
			resources.ApplyResources(this.chkEnabled, "chkEnabled");
			this.chkEnabled.Name = "chkEnabled";
			// 
			// numIntensity
			// 
			this.numIntensity.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numIntensity, "numIntensity");
			this.numIntensity.MaxValue = 1D;
			this.numIntensity.Name = "numIntensity";
			this.numIntensity.Value = 1D;
			this.numIntensity.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// groupCone
			// 
			this.groupCone.Controls.Add(this.lblCutoffExponent);
			this.groupCone.Controls.Add(this.lblCutoffAngle);
			this.groupCone.Controls.Add(this.numCutoffExponent);
			this.groupCone.Controls.Add(this.numCutoffAngle);
			resources.ApplyResources(this.groupCone, "groupCone");
			this.groupCone.Name = "groupCone";
			// 
			// lblCutoffExponent
			// 
			resources.ApplyResources(this.lblCutoffExponent, "lblCutoffExponent");
			this.lblCutoffExponent.Name = "lblCutoffExponent";
			// 
			// lblCutoffAngle
			// 
			resources.ApplyResources(this.lblCutoffAngle, "lblCutoffAngle");
			this.lblCutoffAngle.Name = "lblCutoffAngle";
			// 
			// numCutoffExponent
			// 
			this.numCutoffExponent.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numCutoffExponent, "numCutoffExponent");
			this.numCutoffExponent.MaxValue = 1D;
			this.numCutoffExponent.Name = "numCutoffExponent";
			this.numCutoffExponent.Value = 1D;
			this.numCutoffExponent.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// numCutoffAngle
			// 
			this.numCutoffAngle.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numCutoffAngle, "numCutoffAngle");
			this.numCutoffAngle.MaxValue = 3.1415926535897931D;
			this.numCutoffAngle.Name = "numCutoffAngle";
			this.numCutoffAngle.Value = 1D;
			this.numCutoffAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			// 
			// groupDirection
			// 
			this.groupDirection.Controls.Add(this.lblDirectionXY);
			this.groupDirection.Controls.Add(this.lblDirectionZ);
			this.groupDirection.Controls.Add(this.numDirectionZ);
			this.groupDirection.Controls.Add(this.numDirectionXY);
			resources.ApplyResources(this.groupDirection, "groupDirection");
			this.groupDirection.Name = "groupDirection";
			// 
			// lblDirectionXY
			// 
			resources.ApplyResources(this.lblDirectionXY, "lblDirectionXY");
			this.lblDirectionXY.Name = "lblDirectionXY";
			// 
			// lblDirectionZ
			// 
			resources.ApplyResources(this.lblDirectionZ, "lblDirectionZ");
			this.lblDirectionZ.Name = "lblDirectionZ";
			// 
			// numDirectionZ
			// 
			this.numDirectionZ.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDirectionZ, "numDirectionZ");
			this.numDirectionZ.MaxValue = 1.5707963267948966D;
			this.numDirectionZ.MinValue = -1.5707963267948966D;
			this.numDirectionZ.Name = "numDirectionZ";
			this.numDirectionZ.Value = 1D;
			this.numDirectionZ.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			// 
			// numDirectionXY
			// 
			this.numDirectionXY.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDirectionXY, "numDirectionXY");
			this.numDirectionXY.MaxValue = 6.2831853071795862D;
			this.numDirectionXY.Name = "numDirectionXY";
			this.numDirectionXY.Value = 1D;
			this.numDirectionXY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			// 
			// groupPosition
			// 
			this.groupPosition.Controls.Add(this.lblZ);
			this.groupPosition.Controls.Add(this.lblY);
			this.groupPosition.Controls.Add(this.lblX);
			this.groupPosition.Controls.Add(this.numPositionX);
			this.groupPosition.Controls.Add(this.numPositionY);
			this.groupPosition.Controls.Add(this.numPositionZ);
			resources.ApplyResources(this.groupPosition, "groupPosition");
			this.groupPosition.Name = "groupPosition";
			// 
			// lblZ
			// 
			resources.ApplyResources(this.lblZ, "lblZ");
			this.lblZ.Name = "lblZ";
			// 
			// lblY
			// 
			resources.ApplyResources(this.lblY, "lblY");
			this.lblY.Name = "lblY";
			// 
			// lblX
			// 
			resources.ApplyResources(this.lblX, "lblX");
			this.lblX.Name = "lblX";
			// 
			// numPositionX
			// 
			this.numPositionX.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numPositionX, "numPositionX");
			this.numPositionX.MaxValue = 10000D;
			this.numPositionX.MinValue = -10000D;
			this.numPositionX.Name = "numPositionX";
			this.numPositionX.Value = 1D;
			this.numPositionX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Raw;
			// 
			// numPositionY
			// 
			this.numPositionY.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numPositionY, "numPositionY");
			this.numPositionY.MaxValue = 10000D;
			this.numPositionY.MinValue = -10000D;
			this.numPositionY.Name = "numPositionY";
			this.numPositionY.Value = 1D;
			this.numPositionY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Raw;
			// 
			// numPositionZ
			// 
			this.numPositionZ.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numPositionZ, "numPositionZ");
			this.numPositionZ.MaxValue = 10000D;
			this.numPositionZ.MinValue = -10000D;
			this.numPositionZ.Name = "numPositionZ";
			this.numPositionZ.Value = 1D;
			this.numPositionZ.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Raw;
			// 
			// groupDistanceAttenuation
			// 
			this.groupDistanceAttenuation.Controls.Add(this.radioQuadratic);
			this.groupDistanceAttenuation.Controls.Add(this.radioLinear);
			this.groupDistanceAttenuation.Controls.Add(this.radioConstant);
			this.groupDistanceAttenuation.Controls.Add(this.lblAttStrength);
			this.groupDistanceAttenuation.Controls.Add(this.numAttStrength);
			resources.ApplyResources(this.groupDistanceAttenuation, "groupDistanceAttenuation");
			this.groupDistanceAttenuation.Name = "groupDistanceAttenuation";
			// 
			// radioQuadratic
			// 
			this.radioQuadratic.Checked = true;
			resources.ApplyResources(this.radioQuadratic, "radioQuadratic");
			this.radioQuadratic.Name = "radioQuadratic";
			this.radioQuadratic.TabStop = true;
			// 
			// radioLinear
			// 
			resources.ApplyResources(this.radioLinear, "radioLinear");
			this.radioLinear.Name = "radioLinear";
			// 
			// radioConstant
			// 
			resources.ApplyResources(this.radioConstant, "radioConstant");
			this.radioConstant.Name = "radioConstant";
			// 
			// lblAttStrength
			// 
			resources.ApplyResources(this.lblAttStrength, "lblAttStrength");
			this.lblAttStrength.Name = "lblAttStrength";
			// 
			// numAttStrength
			// 
			this.numAttStrength.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numAttStrength, "numAttStrength");
			this.numAttStrength.MaxValue = 1D;
			this.numAttStrength.Name = "numAttStrength";
			this.numAttStrength.Value = 1D;
			this.numAttStrength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
			// 
			// groupSmoothShadows
			// 
			this.groupSmoothShadows.Controls.Add(this.numShadowSamples);
			this.groupSmoothShadows.Controls.Add(this.chkCastsSmoothShadows);
			this.groupSmoothShadows.Controls.Add(this.lblShadowSamples);
			this.groupSmoothShadows.Controls.Add(this.lblRadius);
			this.groupSmoothShadows.Controls.Add(this.numRadius);
			resources.ApplyResources(this.groupSmoothShadows, "groupSmoothShadows");
			this.groupSmoothShadows.Name = "groupSmoothShadows";
			// 
			// numShadowSamples
			// 
			this.numShadowSamples.BackColor = System.Drawing.Color.Transparent;
			this.numShadowSamples.LabelWidth = 20;
			resources.ApplyResources(this.numShadowSamples, "numShadowSamples");
			this.numShadowSamples.MaxValue = 35D;
			this.numShadowSamples.MinValue = 1D;
			this.numShadowSamples.Name = "numShadowSamples";
			this.numShadowSamples.Value = 1D;
			// 
			// chkCastsSmoothShadows
			// 
			resources.ApplyResources(this.chkCastsSmoothShadows, "chkCastsSmoothShadows");
			this.chkCastsSmoothShadows.Name = "chkCastsSmoothShadows";
			// 
			// lblShadowSamples
			// 
			resources.ApplyResources(this.lblShadowSamples, "lblShadowSamples");
			this.lblShadowSamples.Name = "lblShadowSamples";
			// 
			// lblRadius
			// 
			resources.ApplyResources(this.lblRadius, "lblRadius");
			this.lblRadius.Name = "lblRadius";
			// 
			// numRadius
			// 
			this.numRadius.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numRadius, "numRadius");
			this.numRadius.MaxValue = 1D;
			this.numRadius.Name = "numRadius";
			this.numRadius.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Raw;
			// 
			// SpotLightSourcePropertyPage
			// 
			this.Controls.Add(this.groupSmoothShadows);
			this.Controls.Add(this.groupCommon);
			this.Controls.Add(this.groupCone);
			this.Controls.Add(this.groupDirection);
			this.Controls.Add(this.groupPosition);
			this.Controls.Add(this.groupDistanceAttenuation);
			this.Name = "SpotLightSourcePropertyPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.groupCommon)).EndInit();
			this.groupCommon.ResumeLayout(false);
			this.groupCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numIntensity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupCone)).EndInit();
			this.groupCone.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numCutoffExponent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCutoffAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupDirection)).EndInit();
			this.groupDirection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numDirectionZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDirectionXY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupPosition)).EndInit();
			this.groupPosition.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numPositionX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPositionY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPositionZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupDistanceAttenuation)).EndInit();
			this.groupDistanceAttenuation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numAttStrength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupSmoothShadows)).EndInit();
			this.groupSmoothShadows.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numShadowSamples)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRadius)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region - methods -
    
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// Guards against re-entry, since setting control values here can cause another update
			// to run while this one is still in progress.
			if(updatingDialogData)
				return UpdateDialogDataResult.None;

			updatingDialogData = true;
      
			// A null Data or one of another type yields Failed without touching any control or
			// value.
			LightSourceProperties light = Data as LightSourceProperties;
			if(light==null)
			{
				// The flag is cleared before the early return so that later calls are not blocked.
				updatingDialogData = false;
				return UpdateDialogDataResult.Failed;
			}

			UpdateDialogDataResult result;
			if(updateDialogData)
			{				// Update data with dialog-content:

				// Save direction: every light property handled by the page is overwritten from its
				// control, with no validation beyond the editors' own ranges.
				light.Name     		= edtName.Text;
				light.Enabled  		= chkEnabled.Checked;
				light.CastsShadows = chkCastsShadows.Checked;

				light.LightColor   = colLightColor.Color;
				light.Intensity    = numIntensity.Value;

				light.Position.x    = numPositionX.Value;
				light.Position.y    = numPositionY.Value;
				light.Position.z    = numPositionZ.Value;

				// Convert direction angles to vector
				light.Direction.z = Math.Tan(numDirectionZ.Value);
				// Azimuth angle in the XY plane gives a unit XY component, e.g. 90 degrees gives
				// (0, 1).
				light.Direction.x = Math.Cos(numDirectionXY.Value);
				light.Direction.y = Math.Sin(numDirectionXY.Value);
				// Elevation is stored as tan(elev) over a unit XY length, so normalizing yields
				// the elevation angle; e.g. 45 degrees gives (1, 0, 1) which normalizes to about
				// (0.707, 0, 0.707). Near plus or minus 90 degrees the tangent grows without
				// bound.
				light.Direction.Normalize();

				// Constant attenuation is always 1, and at most one of the linear or quadratic
				// terms takes the strength value. If no radio button is checked, the attenuation
				// values stay unchanged.
				if(radioConstant.Checked)
				{
					light.ConstantAttenuation  = 1.0d;
					light.LinearAttenuation    = 0.0d;
					light.QuadraticAttenuation = 0.0d;
				}
				else if(radioLinear.Checked)
				{
					light.ConstantAttenuation  = 1.0d;
					light.LinearAttenuation    = numAttStrength.Value;
					light.QuadraticAttenuation = 0.0d;
				}
				else if(radioQuadratic.Checked)
				{
					light.ConstantAttenuation  = 1.0d;
					light.LinearAttenuation    = 0.0d;
					light.QuadraticAttenuation = numAttStrength.Value;
				}

				// The cutoff values are passed through unconverted, so the light receives the same
				// units the editors hold.
				light.CutoffAngle     = numCutoffAngle.Value;
				light.CutoffExponent  = numCutoffExponent.Value;

				light.ShowLightPreview = chkLightPreview.Checked;

				light.Radius							= numRadius.Value;
				// The cast truncates the value; the editor limits samples to the range 1 to 35.
				light.ShadowSamples				= (int)numShadowSamples.Value;
				light.CastsSmoothShadows	= chkCastsSmoothShadows.Checked;

				result = UpdateDialogDataResult.SavedData;
			}
			else
			{				// Write current data to dialog:

				// Load direction: writing these controls raises their change events, but any
				// UpdateDialogData call they trigger returns None because the flag is still set.
				edtName.Text 			= light.Name;
				chkEnabled.Checked	= light.Enabled;
				chkCastsShadows.Checked = light.CastsShadows;

				colLightColor.Color = light.LightColor;
				numIntensity.Value  = light.Intensity;

				numPositionX.Value = light.Position.x;
				numPositionY.Value = light.Position.y;
				numPositionZ.Value = light.Position.z;

				// Convert direction vector to angles
				double xyLength = Math.Sqrt(light.Direction.x*light.Direction.x+light.Direction.y*light.Direction.y);
				// This is the signed z component, not a length: for a direction (0, 0, -1)
				// xyLength is 0 and Atan2(-1, 0) gives -pi/2, while Atan2(0, 0) gives an azimuth
				// of 0.
				double zLength  = light.Direction.z;
				// Inverse of the save path: elevation is measured against the XY length, so the
				// result stays within plus or minus 90 degrees, matching the range of
				// numDirectionZ.
				numDirectionZ.Value  = System.Math.Atan2(zLength,xyLength);
				// Atan2 returns minus pi to pi, while numDirectionXY ranges from 0 to 2 pi; how a
				// negative azimuth is handled depends on NumericEditor.
				numDirectionXY.Value = System.Math.Atan2(light.Direction.y, light.Direction.x);
      
				// Set attenuation mode radio button
				// Quadratic has priority, then linear, then constant
				if(light.QuadraticAttenuation>0.0001)
				{
					// With both coefficients above the threshold, e.g. quadratic 0.2 and linear
					// 0.5, quadratic mode is shown with 0.2, and a later save writes linear as 0.
					radioQuadratic.Checked = true;
					numAttStrength.Value   = light.QuadraticAttenuation;
				}
				else if(light.LinearAttenuation>0.0001)
				{
					radioLinear.Checked 	= true;
					numAttStrength.Value  = light.LinearAttenuation;
				}
				else
				{
					radioConstant.Checked = true;
					numAttStrength.Value  = 1.0d;			// c = 1 for each radio button - therefore a = 1
				}

				// Loaded without range handling here; a stored angle above pi relies on
				// NumericEditor to deal with it.
				numCutoffAngle.Value    = light.CutoffAngle;
				numCutoffExponent.Value = light.CutoffExponent;

				chkLightPreview.Checked = light.ShowLightPreview;

				numRadius.Value 					= light.Radius;
				// The integer sample count widens to the editor's double value, so a load followed
				// by a save returns the same count.
				numShadowSamples.Value		= light.ShadowSamples;
				chkCastsSmoothShadows.Checked = light.CastsSmoothShadows;

				// Updated tells the caller that controls were refreshed, as opposed to SavedData
				// for the save direction.
				result = UpdateDialogDataResult.Updated;
			}
			// This runs after both directions so that the enabled states of dependent controls
			// match the loaded or saved values.
			UpdateFields();
			// Cleared only after UpdateFields, so control changes made there cannot start a nested
			// transfer.
			updatingDialogData = false;
			return result;
		}
    
		/// <summary>
		/// Aktualisiert häufig gebrauchte Felder, wenn ein Feld direkt von einem anderen abhängt.
		/// </summary>
		private void UpdateFields()
		{
			// The strength value is only used by the linear and quadratic modes, so it is disabled
			// for constant mode.
			numAttStrength.Enabled = (radioQuadratic.Checked||radioLinear.Checked);
			// Radius and sample count matter only for smooth shadows, so both follow that
			// checkbox; this runs only after a transfer, not on each click.
			numRadius.Enabled = chkCastsSmoothShadows.Checked;
			numShadowSamples.Enabled = chkCastsSmoothShadows.Checked;
		}
    
		/// <summary>
		/// Reloads the controls from the light whenever another page changes the shared data.
		/// </summary>
		public void OnDialogPageChangedExternal( object sender, CyUpdateDialogEventArgs e )
		{
			// Always the load direction, so control values not yet saved are replaced by the
			// light's current state; during a running transfer the call returns None and does
			// nothing.
			UpdateDialogData(false);
		}
 
		#endregion
  }
}
