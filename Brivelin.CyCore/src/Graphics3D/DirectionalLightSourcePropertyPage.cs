/*
 * Binds a light's LightSourceProperties to the editor controls of a dialog page. The constructor
 * builds the controls, then routes their change events to the base page as visual or non-visual
 * changes. UpdateDialogData copies values one way or the other: from the controls into the
 * properties, or from the properties into the controls. The light direction is edited as two
 * angles, azimuth and elevation, and is turned into a direction vector on the way in and back into
 * angles on the way out. The updatingDialogData flag keeps control events fired during a copy from
 * starting a nested copy.
 */
namespace Brivelin.CyCore.Graphics3D
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Brivelin.CyGUI;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyGUI.Controls.ColorSelection;
	using Brivelin.CyMath;
	using Brivelin.PrilaZo;

	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinEditors;

	/// <summary>
	/// Pages for displaying and changing the properties of <see cref="LightSourceProperties"/>.
	/// </summary>
	public class DirectionalLightSourcePropertyPage : CyUserDialogPage
	{
		public DirectionalLightSourcePropertyPage()
		{
			// Must run before the handlers are attached, because it creates the controls the
			// handlers are added to.
			InitializeComponent();

			// The fields report their changes as the ambient light page's do: name, intensity and
			// shadow settings as non-visual ones, the rest as visual ones (the preview follows them).
			EventHandler visual = new EventHandler(base.OnVisualParamChanged);
			EventHandler nonVisual = new EventHandler(base.OnNonVisualParamChanged);
			this.editName.TextChanged += nonVisual;
			this.numIntensity.ValueChanged += nonVisual;
			this.checkCastsShadows.CheckedChanged += nonVisual;
			this.chkSmoothShadows.CheckedChanged += nonVisual;
			this.numRadius.ValueChanged += nonVisual;
			this.numShadowSamples.ValueChanged += nonVisual;
			this.checkEnabled.CheckedChanged += visual;
			this.colLightColor.ColorChanged += visual;
			this.chkShowLightPreview.CheckedChanged += visual;
			this.numDirectionXY.ValueChanged += visual;
			this.numDirectionZ.ValueChanged += visual;
		}

		#region Instance fields

		/// <summary>
		/// Dispose releases this container only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// common
		private Infragistics.Win.Misc.UltraGroupBox groupCommon;
		private System.Windows.Forms.Label labelName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor editName;
		private System.Windows.Forms.Label labelAmbient;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkEnabled;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkCastsShadows;
		private NumericEditor numIntensity;
		private System.Windows.Forms.Label textLightColor;
		private ColorSelector colLightColor;
		private UltraCheckEditor chkShowLightPreview;

		// direction
		private UltraGroupBox groupDirection;
		/// <summary>
		/// Elevation angle of the light direction, limited to ±π/2 in InitializeComponent.
		/// </summary>
		private NumericEditor numDirectionZ;
		private Label label3;
		/// <summary>
		/// Azimuth angle in the XY plane, with a maximum of 2π.
		/// </summary>
		private NumericEditor numDirectionXY;
		private Label label1;
		private UltraGroupBox groupSmoothShadows;
		private NumericEditor numShadowSamples;
		private Label label6;
		private NumericEditor numRadius;
		private Label label5;
		private UltraCheckEditor chkSmoothShadows;

		#endregion // Instance fields

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region Overrides

		/// <summary>
		/// Exchanges the data in the property page and the data source.
		/// </summary>
		/// <param name="updateDialogData">
		/// If this parameter is <b>true</b> then data must be sent from the dialog
		/// page to the data source, otherwise from the data source
		/// to the dialog page.
		/// </param>
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// Guard against re-entry, since setting control values below can fire change events
			// that call back into this method.
			if ( updatingDialogData )
			{
				// A nested call reports None, so only the outer call's result reaches the caller.
				return UpdateDialogDataResult.None;
			}

			// Every return after this point must reset the flag first, as the Leave path and the
			// end of the method do. Otherwise later calls would all return None and the page would
			// stop updating.
			updatingDialogData = true;
			LightSourceProperties properties = Data as LightSourceProperties;

			// Without LightSourceProperties data, the page reports Leave and changes nothing.
			if ( properties == null )
			{
				updatingDialogData = false;
				return UpdateDialogDataResult.Leave;
			}

			UpdateDialogDataResult result;

			if ( updateDialogData )
			{
				properties.Name = editName.Text;
				properties.Enabled = checkEnabled.Checked;
				properties.CastsShadows = this.checkCastsShadows.Checked;
				properties.LightColor = this.colLightColor.Color;
				properties.Intensity = this.numIntensity.Value;

				// The elevation angle becomes z = tan(elev) against a unit XY vector (cos az, sin
				// az); after normalizing, the elevation is preserved. Example: elev 45°, az 0°
				// gives (1, 0, 1) → (0.707, 0, 0.707). Elevation is limited to ±π/2, where tan
				// diverges.
				properties.Direction.z = Util.Tan( this.numDirectionZ.Value );
				properties.Direction.x = Util.Cos( this.numDirectionXY.Value );
				properties.Direction.y = Util.Sin( this.numDirectionXY.Value );
				// Before normalizing, the length is 1/cos(elev). For example, 45° gives about
				// 1.414.
				properties.Direction.Normalize();

				properties.ShowLightPreview = this.chkShowLightPreview.Checked;

				properties.Radius = this.numRadius.Value;
				properties.ShadowSamples = (int) this.numShadowSamples.Value;
				properties.CastsSmoothShadows = this.chkSmoothShadows.Checked;

				// Data reports that the data source was changed; the read branch reports NoData
				// instead.
				result = UpdateDialogDataResult.Data;
			}
			else
			{
				editName.Text = properties.Name;

				checkEnabled.Checked = properties.Enabled;
				checkCastsShadows.Checked = properties.CastsShadows;
				colLightColor.Color = properties.LightColor;
				numIntensity.Value = properties.Intensity;

				// direction
				double dirSqrt = Util.Sqrt( properties.Direction.x * properties.Direction.x + properties.Direction.y * properties.Direction.y );
				// Reverses the write path: elevation is atan2(z, length of the XY part) and
				// azimuth is atan2(y, x). Example: (0.707, 0, 0.707) gives 45° elevation and 0°
				// azimuth. Atan2 uses only ratios, so a vector that is not unit length still
				// yields the same angles.
				double dirZ = properties.Direction.z;

				this.numDirectionZ.Value = Util.Atan2( dirZ, dirSqrt );
				this.numDirectionXY.Value = Util.Atan2( properties.Direction.y, properties.Direction.x );

				this.chkShowLightPreview.Checked = properties.ShowLightPreview;

				// shadowing
				this.numRadius.Value = properties.Radius;
				// The editor allows 1 to 35 samples; the write path truncates the value to int.
				this.numShadowSamples.Value = properties.ShadowSamples;
				this.chkSmoothShadows.Checked = properties.CastsSmoothShadows;

				result = UpdateDialogDataResult.NoData;
			}

			// Radius and sample count only apply to smooth shadows, so they follow the checkbox in
			// both directions.
			this.numRadius.Enabled = this.chkSmoothShadows.Checked;
			// This runs after both branches, so loading also sets the enabled state from the
			// stored CastsSmoothShadows value.
			this.numShadowSamples.Enabled = this.chkSmoothShadows.Checked;

			updatingDialogData = false;
			return result;
		}

		#endregion // Overrides

		#region Instanziated from designer

		/// <summary>
		/// Creates the controls, places them in three group boxes and applies texts and layout from
		/// the resource keys. Initialization and layout stay suspended until all controls are
		/// configured. It also sets the editor ranges: intensity up to 1, radius up to 1, shadow
		/// samples from 1 to 35.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DirectionalLightSourcePropertyPage ) );

			this.groupCommon = new Infragistics.Win.Misc.UltraGroupBox();
			this.colLightColor = new ColorSelector();
			this.chkShowLightPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkCastsShadows = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.labelAmbient = new System.Windows.Forms.Label();
			this.textLightColor = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.editName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.checkEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numIntensity = new NumericEditor();
			this.groupDirection = new Infragistics.Win.Misc.UltraGroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.numDirectionXY = new NumericEditor();
			this.numDirectionZ = new NumericEditor();
			this.groupSmoothShadows = new Infragistics.Win.Misc.UltraGroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.numRadius = new NumericEditor();
			this.chkSmoothShadows = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numShadowSamples = new NumericEditor();
			((System.ComponentModel.ISupportInitialize)(this.groupCommon)).BeginInit();
			this.groupCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numIntensity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupDirection)).BeginInit();
			this.groupDirection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDirectionXY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDirectionZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupSmoothShadows)).BeginInit();
			this.groupSmoothShadows.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRadius)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numShadowSamples)).BeginInit();
			this.BeginInit();
			this.SuspendLayout();
			// 
			// groupCommon
			// 
			this.groupCommon.Controls.Add( this.colLightColor );
			this.groupCommon.Controls.Add( this.chkShowLightPreview );
			this.groupCommon.Controls.Add( this.checkCastsShadows );
			this.groupCommon.Controls.Add( this.labelAmbient );
			this.groupCommon.Controls.Add( this.textLightColor );
			this.groupCommon.Controls.Add( this.labelName );
			this.groupCommon.Controls.Add( this.editName );
			this.groupCommon.Controls.Add( this.checkEnabled );
			this.groupCommon.Controls.Add( this.numIntensity );
			resources.ApplyResources( this.groupCommon, "groupCommon" );
			this.groupCommon.Name = "groupCommon";
			// 
			// colLightColor
			// 
			this.colLightColor.Color = System.Drawing.Color.White;
			resources.ApplyResources( this.colLightColor, "colLightColor" );
			this.colLightColor.Name = "colLightColor";
			// 
			// chkShowLightPreview
			// 
			resources.ApplyResources( this.chkShowLightPreview, "chkLightPreview" );
			this.chkShowLightPreview.Name = "chkLightPreview";
			// 
			// checkCastsShadows
			// 
			resources.ApplyResources( this.checkCastsShadows, "chkCastsShadows" );
			this.checkCastsShadows.Name = "chkCastsShadows";
			// 
			// labelAmbient
			// 
			resources.ApplyResources( this.labelAmbient, "lblAmbient" );
			this.labelAmbient.Name = "lblAmbient";
			// 
			// textLightColor
			// 
			resources.ApplyResources( this.textLightColor, "lblLightColor" );
			this.textLightColor.Name = "lblLightColor";
			// 
			// labelName
			// 
			resources.ApplyResources( this.labelName, "lblName" );
			this.labelName.Name = "lblName";
			// 
			// editName
			// 
			resources.ApplyResources( this.editName, "edtName" );
			this.editName.Name = "edtName";
			// 
			// checkEnabled
			// 
			resources.ApplyResources( this.checkEnabled, "chkEnabled" );
			this.checkEnabled.Name = "chkEnabled";
			// 
			// numIntensity
			// 
			this.numIntensity.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.numIntensity, "numIntensity" );
			this.numIntensity.MaxValue = 1;
			this.numIntensity.Name = "numIntensity";
			this.numIntensity.Value = 1;
			this.numIntensity.ValueType = NumericValueType.Constant;
			// 
			// groupDirection
			// 
			this.groupDirection.Controls.Add( this.label1 );
			this.groupDirection.Controls.Add( this.label3 );
			this.groupDirection.Controls.Add( this.numDirectionXY );
			this.groupDirection.Controls.Add( this.numDirectionZ );
			resources.ApplyResources( this.groupDirection, "groupDirection" );
			this.groupDirection.Name = "groupDirection";
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "lblDirectionXY" );
			this.label1.Name = "lblDirectionXY";
			// 
			// label3
			// 
			resources.ApplyResources( this.label3, "lblDirectionZ" );
			this.label3.Name = "lblDirectionZ";
			// 
			// numDirectionXY
			// 
			this.numDirectionXY.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.numDirectionXY, "numDirectionXY" );
			this.numDirectionXY.MaxValue = 2 * Math.PI;
			this.numDirectionXY.Name = "numDirectionXY";
			this.numDirectionXY.Value = 1;
			this.numDirectionXY.ValueType = NumericValueType.Angle;
			// 
			// numDirectionZ
			// 
			this.numDirectionZ.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.numDirectionZ, "numDirectionZ" );
			this.numDirectionZ.MaxValue = Math.PI / 2;
			this.numDirectionZ.MinValue = -Math.PI / 2;
			this.numDirectionZ.Name = "numDirectionZ";
			this.numDirectionZ.Value = 1;
			this.numDirectionZ.ValueType = NumericValueType.Angle;
			// 
			// groupSmoothShadows
			// 
			this.groupSmoothShadows.Controls.Add( this.numShadowSamples );
			this.groupSmoothShadows.Controls.Add( this.chkSmoothShadows );
			this.groupSmoothShadows.Controls.Add( this.label6 );
			this.groupSmoothShadows.Controls.Add( this.label5 );
			this.groupSmoothShadows.Controls.Add( this.numRadius );
			resources.ApplyResources( this.groupSmoothShadows, "groupSmoothShadows" );
			this.groupSmoothShadows.Name = "groupSmoothShadows";
			// 
			// label6
			// 
			resources.ApplyResources( this.label6, "lblShadowSamples" );
			this.label6.Name = "lblShadowSamples";
			// 
			// label5
			// 
			resources.ApplyResources( this.label5, "lblRadius" );
			this.label5.Name = "lblRadius";
			// 
			// numRadius
			// 
			this.numRadius.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.numRadius, "numRadius" );
			this.numRadius.MaxValue = 1;
			this.numRadius.Name = "numRadius";
			this.numRadius.ValueType = NumericValueType.Length;
			// 
			// chkSmoothShadows
			// 
			resources.ApplyResources( this.chkSmoothShadows, "chkCastsSmoothShadows" );
			this.chkSmoothShadows.Name = "chkCastsSmoothShadows";
			// 
			// numShadowSamples
			// 
			this.numShadowSamples.BackColor = System.Drawing.Color.Transparent;
			this.numShadowSamples.LabelWidth = 20;
			resources.ApplyResources( this.numShadowSamples, "numShadowSamples" );
			this.numShadowSamples.MaxValue = 35;
			this.numShadowSamples.MinValue = 1;
			this.numShadowSamples.Name = "numShadowSamples";
			this.numShadowSamples.Value = 1;
			// 
			// DirectionalLightSourcePropertyPage
			// 
			this.Controls.Add( this.groupSmoothShadows );
			this.Controls.Add( this.groupCommon );
			this.Controls.Add( this.groupDirection );
			this.Name = "DirectionalLightSourcePropertyPage";
			resources.ApplyResources( this, "$this" );
			((System.ComponentModel.ISupportInitialize)(this.groupCommon)).EndInit();
			this.groupCommon.ResumeLayout( false );
			this.groupCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numIntensity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupDirection)).EndInit();
			this.groupDirection.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(this.numDirectionXY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDirectionZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupSmoothShadows)).EndInit();
			this.groupSmoothShadows.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(this.numRadius)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numShadowSamples)).EndInit();
			this.EndInit();
			this.ResumeLayout( false );

		}

		#endregion // Instanziated from designer
	}
}
