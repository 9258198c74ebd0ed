/*
 * Provides a dialog page that edits a QuantitiesVisualizerProperties object. Its checkboxes and
 * two numeric threshold editors map to matching properties of that object, and the text data
 * selector receives the area formula text data when the page initializes. Each UpdateDialogData
 * call moves values in one direction only, then UpdateControlStates sets which controls are
 * enabled from the current checkbox states. A flag shared across those calls blocks nested
 * updates.
 */
namespace Brivelin.PlugIns.Quantities {
	public class QuantitiesVisualizerPropertiesPage : QuantitiesDialogPage {
		public QuantitiesVisualizerPropertiesPage() {
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Called when the dialog page is initialized.
		/// </summary>
		protected override void OnInitDialogPage(object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e) {
			QuantitiesVisualizerProperties data = this.Data as QuantitiesVisualizerProperties;
			// If Data is not a QuantitiesVisualizerProperties, the method returns early and the
			// base initialization is skipped as well.
			if (null == data) {
				return;
			}
			this.textDataSelector.TextData = data.AreaFormulaTextData;

			base.OnInitDialogPage(sender, e);
		}


		protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// A nested call made while an update is in progress returns None and leaves both the
			// data and the controls alone.
			if (this.updatingDialogData) {
				return Brivelin.CyGUI.Base.UpdateDialogDataResult.None;
			}
			QuantitiesVisualizerProperties data = this.Data as QuantitiesVisualizerProperties;
			if (null == data) {
				return Brivelin.CyGUI.Base.UpdateDialogDataResult.Failed;
			}
			this.updatingDialogData = true;
			Brivelin.CyGUI.Base.UpdateDialogDataResult result;
			// True copies control values into the data object and reports DataUpdated; false loads
			// the data into the controls and reports DialogUpdated.
			if (updateDialogData) {
				data.AutoAdjustElements = this.chkAutoAdjustElements.Checked;
				data.ShowDissectedAreas = this.chkShowDissectedAreas.Checked;
				data.ShowAreaFormula = this.chkShowAreaFormula.Checked;
				data.ShowDissectedVolumes = this.chkShowDissectedVolumes.Checked;
				data.VolumeDissectionThreshold = this.numDissectionThreshold.Value;
				data.VolumeOutputThreshold = this.numOutputThreshold.Value;
				result = Brivelin.CyGUI.Base.UpdateDialogDataResult.DataUpdated;
			}
			else {
				this.chkAutoAdjustElements.Checked = data.AutoAdjustElements;
				this.chkShowDissectedAreas.Checked = data.ShowDissectedAreas;
				this.chkShowAreaFormula.Checked = data.ShowAreaFormula;
				this.chkShowDissectedVolumes.Checked = data.ShowDissectedVolumes;
				this.numDissectionThreshold.Value = data.VolumeDissectionThreshold;
				this.numOutputThreshold.Value = data.VolumeOutputThreshold;
				result = Brivelin.CyGUI.Base.UpdateDialogDataResult.DialogUpdated;
			}
			// This runs after either direction, so the enabled states match the checkbox values
			// just written or read.
			UpdateControlStates(data);
			this.updatingDialogData = false;
			return result;
		}


		private void UpdateControlStates(QuantitiesVisualizerProperties data) {
			if (null == data) {
				return;
			}
			this.chkShowAreaFormula.Enabled = this.chkShowDissectedAreas.Checked;
			// The selector needs both conditions. With dissected areas unchecked, the formula
			// checkbox is disabled, and the selector stays disabled even if the formula box is
			// checked.
			this.textDataSelector.Enabled = this.chkShowAreaFormula.Enabled && this.chkShowAreaFormula.Checked;
			// All four threshold controls follow the single dissected-volumes checkbox.
			this.lblDissectionThreshold.Enabled = this.chkShowDissectedVolumes.Checked;
			this.numDissectionThreshold.Enabled = this.chkShowDissectedVolumes.Checked;
			this.lblOutputThreshold.Enabled = this.chkShowDissectedVolumes.Checked;
			this.numOutputThreshold.Enabled = this.chkShowDissectedVolumes.Checked;
		}


		#region -/+ Dynamic part -/+
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(typeof(QuantitiesVisualizerPropertiesPage));
			this.chkAutoAdjustElements = new System.Windows.Forms.CheckBox();
			this.grpAreaDissection = new System.Windows.Forms.GroupBox();
			this.textDataSelector = new Brivelin.CyGUI.Controls.TextDataSelector();
			this.chkShowAreaFormula = new System.Windows.Forms.CheckBox();
			this.chkShowDissectedAreas = new System.Windows.Forms.CheckBox();
			this.grpVolumeDissection = new System.Windows.Forms.GroupBox();
			this.lblOutputThreshold = new System.Windows.Forms.Label();
			this.numOutputThreshold = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDissectionThreshold = new System.Windows.Forms.Label();
			this.numDissectionThreshold = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkShowDissectedVolumes = new System.Windows.Forms.CheckBox();
			this.grpAreaDissection.SuspendLayout();
			this.grpVolumeDissection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numOutputThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDissectionThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// chkAutoAdjustElements
			// 
			resources.ApplyResources(this.chkAutoAdjustElements, "chkAutoAdjustElements");
			this.chkAutoAdjustElements.Name = "chkAutoAdjustElements";
			this.chkAutoAdjustElements.UseVisualStyleBackColor = true;
			// 
			// grpAreaDissection
			// 
			this.grpAreaDissection.Controls.Add(this.textDataSelector);
			this.grpAreaDissection.Controls.Add(this.chkShowAreaFormula);
			this.grpAreaDissection.Controls.Add(this.chkShowDissectedAreas);
			resources.ApplyResources(this.grpAreaDissection, "grpAreaDissection");
			this.grpAreaDissection.Name = "grpAreaDissection";
			this.grpAreaDissection.TabStop = false;
			// 
			// textDataSelector
			// 
			resources.ApplyResources(this.textDataSelector, "textDataSelector");
			this.textDataSelector.Name = "textDataSelector";
			this.textDataSelector.TextPositionControlsEnabled = true;
			// 
			// chkShowAreaFormula
			// 
			resources.ApplyResources(this.chkShowAreaFormula, "chkShowAreaFormula");
			this.chkShowAreaFormula.Name = "chkShowAreaFormula";
			this.chkShowAreaFormula.UseVisualStyleBackColor = true;
			// 
			// chkShowDissectedAreas
			// 
			resources.ApplyResources(this.chkShowDissectedAreas, "chkShowDissectedAreas");
			this.chkShowDissectedAreas.Name = "chkShowDissectedAreas";
			this.chkShowDissectedAreas.UseVisualStyleBackColor = true;
			// 
			// grpVolumeDissection
			// 
			this.grpVolumeDissection.Controls.Add(this.lblOutputThreshold);
			this.grpVolumeDissection.Controls.Add(this.numOutputThreshold);
			this.grpVolumeDissection.Controls.Add(this.lblDissectionThreshold);
			this.grpVolumeDissection.Controls.Add(this.numDissectionThreshold);
			this.grpVolumeDissection.Controls.Add(this.chkShowDissectedVolumes);
			resources.ApplyResources(this.grpVolumeDissection, "grpVolumeDissection");
			this.grpVolumeDissection.Name = "grpVolumeDissection";
			this.grpVolumeDissection.TabStop = false;
			// 
			// lblOutputThreshold
			// 
			resources.ApplyResources(this.lblOutputThreshold, "lblOutputThreshold");
			this.lblOutputThreshold.Name = "lblOutputThreshold";
			// 
			// numOutputThreshold
			// 
			this.numOutputThreshold.BackColor = System.Drawing.Color.Transparent;
			this.numOutputThreshold.DecimalPlaces = 6;
			resources.ApplyResources(this.numOutputThreshold, "numOutputThreshold");
			this.numOutputThreshold.Name = "numOutputThreshold";
			this.numOutputThreshold.Value = 1;
			this.numOutputThreshold.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UNITLength;
			// 
			// lblDissectionThreshold
			// 
			resources.ApplyResources(this.lblDissectionThreshold, "lblDissectionThreshold");
			this.lblDissectionThreshold.Name = "lblDissectionThreshold";
			// 
			// numDissectionThreshold
			// 
			this.numDissectionThreshold.BackColor = System.Drawing.Color.Transparent;
			this.numDissectionThreshold.DecimalPlaces = 6;
			resources.ApplyResources(this.numDissectionThreshold, "numDissectionThreshold");
			this.numDissectionThreshold.Name = "numDissectionThreshold";
			this.numDissectionThreshold.Value = 1;
			this.numDissectionThreshold.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UNITLength;
			// 
			// chkShowDissectedVolumes
			// 
			resources.ApplyResources(this.chkShowDissectedVolumes, "chkShowDissectedVolumes");
			this.chkShowDissectedVolumes.Name = "chkShowDissectedVolumes";
			this.chkShowDissectedVolumes.UseVisualStyleBackColor = true;
			// 
			// QuantitiesVisualizerPropertiesPage
			// 
			this.Controls.Add(this.grpVolumeDissection);
			this.Controls.Add(this.grpAreaDissection);
			this.Controls.Add(this.chkAutoAdjustElements);
			this.Name = "QuantitiesVisualizerPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpAreaDissection.ResumeLayout(false);
			this.grpAreaDissection.PerformLayout();
			this.grpVolumeDissection.ResumeLayout(false);
			this.grpVolumeDissection.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numOutputThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDissectionThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion

		#region Private class data

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox chkAutoAdjustElements;
		private System.Windows.Forms.GroupBox grpAreaDissection;
		private Brivelin.CyGUI.Controls.TextDataSelector textDataSelector;
		private System.Windows.Forms.CheckBox chkShowAreaFormula;
		private System.Windows.Forms.CheckBox chkShowDissectedAreas;
		private System.Windows.Forms.GroupBox grpVolumeDissection;
		private System.Windows.Forms.CheckBox chkShowDissectedVolumes;
		private Brivelin.CyGUI.Controls.NumericEditor numDissectionThreshold;
		private System.Windows.Forms.Label lblDissectionThreshold;
		private System.Windows.Forms.Label lblOutputThreshold;
		private Brivelin.CyGUI.Controls.NumericEditor numOutputThreshold;
		#endregion

	}
}
