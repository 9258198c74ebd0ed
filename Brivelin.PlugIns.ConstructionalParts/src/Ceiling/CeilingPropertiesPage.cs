/*
 * Edits a ceiling's level, thickness, material, line properties, texture transform and
 * material-fill flag, all held in a BaseCeilingProperties object passed as the page data.
 * OnInitDialogPage loads these values into the controls. If a BaseLayoutProperties object is among
 * the dialog data objects, it also subscribes the ceiling properties to that layout's thickness
 * changes, and Dispose removes the subscription. UpdateDialogData moves values both ways: true
 * writes the controls into the properties and resizes the layout, and false reads the layout or
 * the properties back into the editors. For an automatic ceiling, the sum of level and thickness
 * stays fixed, so the level follows thickness edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.ConstructionalParts.Ceiling {
	public class CeilingPropertiesPage : CyUserDialogPage {
		public CeilingPropertiesPage()
			: this(false) {
		}

		/// <summary>
		/// With preInitialize true, only the page size and text are read from resources, and
		/// building the controls waits for PostInitialize; otherwise the controls are built at
		/// once.
		/// </summary>
		public CeilingPropertiesPage(bool preInitialize) {
			if (preInitialize) {
				this.preInitialized = true;
				ResourceManager resManager = new ResourceManager(typeof(CeilingPropertiesPage));
				this.preInitSize = (Size)resManager.GetObject("$this.Size");
				this.preInitText = resManager.GetString("$this.Text");
				return;
			}
			InitializeControls();
		}

		#region instance methods
		/// <summary>
		/// Removes the handler added in OnInitDialogPage; a new delegate with the same target and
		/// method matches the subscribed one.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			BaseCeilingProperties ceilingProperties = base.Data as BaseCeilingProperties;
			if (this.baseLayout != null && ceilingProperties != null) {
				this.baseLayout.ThicknessChanged -= new ThicknessChangedFunc(ceilingProperties.OnThicknessChanged);
			}
		}

		public override void PostInitialize() {
			base.PostInitialize();
			InitializeControls();
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
			BaseCeilingProperties ceilingProps = base.Data as BaseCeilingProperties;
			if (ceilingProps != null && ceilingProps.Materials.Count > 0) {
				this.aecMaterialSelector.InitializeSelection(ceilingProps.Materials, 0);
			}
			if (ceilingProps != null) {
				this.prvLineProperties.LineProperties = ceilingProps.LineProps;
				this.textureTransformSelector.TextureTransform = ceilingProps.TextureTransform;

				if (ceilingProps.Parent != null) {
					BaseCeiling ceiling = ceilingProps.Parent as BaseCeiling;
					if (ceiling != null) {
						// For an automatic ceiling, level plus thickness is stored, for example
						// level 2.5 and thickness 0.2 give 2.7. The level editor is disabled,
						// because the level is later derived as 2.7 minus the height.
						if (ceiling.Automatic) {
							this.levelUseDeltaValue = true;
							this.deltaValue = ceilingProps.Level + ceilingProps.Thickness;
							this.edtLevel.Enabled = false;
						}
					}
				}
			}
			// The layout subscription lets layer thickness changes reach the ceiling properties
			// through OnThicknessChanged.
			this.baseLayout = GetLayoutProperties();
			if (this.baseLayout != null && ceilingProps != null) {
				this.baseLayout.ThicknessChanged += new ThicknessChangedFunc(ceilingProps.OnThicknessChanged);
			}
			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// Blocks a nested transfer while one is running, because setting editor values below
			// raises their change events.
			if (this.updatingDialogData) {
				return UpdateDialogDataResult.NoUpdate;
			}
			BaseCeilingProperties ceilingProps = base.Data as BaseCeilingProperties;
			if (ceilingProps == null) {
				return UpdateDialogDataResult.Error;
			}
			this.updatingDialogData = true;
			UpdateDialogDataResult result;

			if (updateDialogData) {
				// set ceiling properties
				ceilingProps.Level = this.edtLevel.Value;
				ceilingProps.Thickness = this.edtHeight.Value;
				ceilingProps.UseMaterialFillProps = this.chkUseMaterialFillProps.Checked;
				if (this.baseLayout != null) {
					// Keeps the layout thickness in step with the ceiling thickness just stored.
					this.baseLayout.AdjustLayout(ceilingProps.Thickness);
				}
				result = UpdateDialogDataResult.Updated;
			}
			else {
				// show layout values
				if (this.baseLayout != null) {
					// The layout thickness takes priority over the stored ceiling thickness and is
					// copied back into the properties.
					this.edtHeight.Value = this.baseLayout.Thickness;
					ceilingProps.Thickness = this.baseLayout.Thickness;
				}
				else {
					this.edtHeight.Value = ceilingProps.Thickness;
				}
				if (this.levelUseDeltaValue) {
					// For example, a delta of 2.7 and a height of 0.3 give a level of 2.4, which
					// is also stored so the properties match the display.
					this.edtLevel.Value = this.deltaValue - this.edtHeight.Value;
					ceilingProps.Level = this.edtLevel.Value;
				}
				else {
					this.edtLevel.Value = ceilingProps.Level;
				}

				// set gui to ceiling properties
				this.chkUseMaterialFillProps.Checked = ceilingProps.UseMaterialFillProps;
				result = UpdateDialogDataResult.DataTransfered;
			}
			this.updatingDialogData = false;
			return result;
		}

		#endregion

		#region event methods
		private void OnPreviewPropertiesChange(object sender, PropertiesPreviewEventArgs e) {
			base.OnNonVisualParamChanged(sender, e);
		}

		/// <summary>
		/// While the height is edited, the level is recomputed for automatic ceilings so their sum
		/// stays fixed, then a custom page change is reported.
		/// </summary>
		void edtHeight_ValueChanged(object sender, EventArgs e) {
			if (this.levelUseDeltaValue) {
				this.edtLevel.Value = this.deltaValue - this.edtHeight.Value;
			}
			OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.Custom, null));
		}
		#endregion

		#region private methods
		/// <summary>
		/// InitializeComponent already attaches the height editor's own handler; the other
		/// controls' change events go to the base class handlers here.
		/// </summary>
		private void InitializeControls() {
			InitializeComponent();
			this.edtLevel.ValueChanged += new EventHandler(base.OnNonVisualParamChanged);
			this.aecMaterialSelector.MaterialChanged += new EventHandler(base.OnMaterialChanged);
			this.textureTransformSelector.TextureTransformed += new EventHandler(base.OnTextureTransformed);
			this.chkUseMaterialFillProps.CheckedChanged += new EventHandler(base.OnNonVisualParamChanged);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CeilingPropertiesPage));
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtLevel = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblLevel = new System.Windows.Forms.Label();
			this.grpRepresentation = new System.Windows.Forms.GroupBox();
			this.chkUseMaterialFillProps = new System.Windows.Forms.CheckBox();
			this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.prvLineProperties = new LinePropertiesPreview();
			this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtLevel)).BeginInit();
			this.grpRepresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.edtHeight);
			this.grpDimensions.Controls.Add(this.edtLevel);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.lblLevel);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// edtHeight
			// 
			this.edtHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtHeight, "edtHeight");
			this.edtHeight.MaxValue = 10;
			this.edtHeight.MinValue = 0.001;
			this.edtHeight.Name = "edtHeight";
			this.edtHeight.Value = 1;
			this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.edtHeight.ValueChanged += new System.EventHandler(this.edtHeight_ValueChanged);
			// 
			// edtLevel
			// 
			this.edtLevel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtLevel, "edtLevel");
			this.edtLevel.MaxValue = 1000;
			this.edtLevel.MinValue = -1000;
			this.edtLevel.Name = "edtLevel";
			this.edtLevel.Value = 1;
			this.edtLevel.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblLevel
			// 
			resources.ApplyResources(this.lblLevel, "lblLevel");
			this.lblLevel.Name = "lblLevel";
			// 
			// grpRepresentation
			// 
			this.grpRepresentation.Controls.Add(this.chkUseMaterialFillProps);
			this.grpRepresentation.Controls.Add(this.aecMaterialSelector);
			this.grpRepresentation.Controls.Add(this.lblLineProperties);
			this.grpRepresentation.Controls.Add(this.prvLineProperties);
			this.grpRepresentation.Controls.Add(this.textureTransformSelector);
			resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
			this.grpRepresentation.Name = "grpRepresentation";
			this.grpRepresentation.TabStop = false;
			// 
			// chkUseMaterialFillProps
			// 
			resources.ApplyResources(this.chkUseMaterialFillProps, "chkUseMaterialFillProps");
			this.chkUseMaterialFillProps.Name = "chkUseMaterialFillProps";
			this.chkUseMaterialFillProps.UseVisualStyleBackColor = true;
			// 
			// aecMaterialSelector
			// 
			resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
			this.aecMaterialSelector.Name = "aecMaterialSelector";
			// 
			// lblLineProperties
			// 
			resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
			this.lblLineProperties.Name = "lblLineProperties";
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
			this.prvLineProperties.Name = "prvLineProperties";
			this.prvLineProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.OnPreviewPropertiesChange);
			// 
			// textureTransformSelector
			// 
			resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
			this.textureTransformSelector.Name = "textureTransformSelector";
			this.textureTransformSelector.TextureTransform = null;
			// 
			// CeilingPropertiesPage
			// 
			this.Controls.Add(this.grpRepresentation);
			this.Controls.Add(this.grpDimensions);
			this.Name = "CeilingPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtLevel)).EndInit();
			this.grpRepresentation.ResumeLayout(false);
			this.grpRepresentation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Returns the first BaseLayoutProperties among the dialog data objects, or null when the
		/// list is null or holds none.
		/// </summary>
		private BaseLayoutProperties GetLayoutProperties() {
			if (base.Data.DialogDataObjects != null) {
				foreach (object item in base.Data.DialogDataObjects) {
					if (item is BaseLayoutProperties) {
						return item as BaseLayoutProperties;
					}
				}
			}
			return null;
		}
		#endregion

		#region instance fields
		private GroupBox grpDimensions;
		private NumericEditor edtHeight;
		private Label lblHeight;
		private NumericEditor edtLevel;
		private Label lblLevel;
		private GroupBox grpRepresentation;
		private Label lblLineProperties;
		private LinePropertiesPreview prvLineProperties;
		private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelector;
		private TextureTransformSelector textureTransformSelector;
		private CheckBox chkUseMaterialFillProps;
		private BaseLayoutProperties baseLayout;
		/// <summary>
		/// True only for automatic ceilings; deltaValue then holds the level plus thickness taken
		/// at page initialization.
		/// </summary>
		private bool levelUseDeltaValue;
		private double deltaValue;
		#endregion
	}
}
