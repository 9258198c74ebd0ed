/*
 * Editor for one ExportOptions object. Setting Data copies its color flag and three scale values
 * into the controls. Each control's change handler writes the new value back into that same object
 * and raises DataChanged with it, so listeners receive the live object, not a copy.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.PlugIns.DxfExport.Controls
{
	public class ExportOptionsControl : UserControl
	{
		private ExportOptions data = null;
		private ExportOptionsChangedEventHandler dataChanged = null;
		private System.ComponentModel.IContainer components = null;
		private CheckBox chkScaled;
		private ComboBox cboHeight;
		private GroupBox grpColors;
		private CheckBox chkExportColors;
		private GroupBox grpHatches;
		private CyGUI.Controls.NumericEditor numScaleNormal;
		private Label lblScaleSmall;
		private Label lblScaleNormal;
		private CyGUI.Controls.NumericEditor numScaleSmall;
		private GroupBox grpLines;
		private Label lblScaleLineType;
		private CyGUI.Controls.NumericEditor numScaleLineType;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExportOptionsControl"/> class.
		/// </summary>
		public ExportOptionsControl()
		{
			this.InitializeComponent();
		}

		[Description("Occurs when the user changed the data object.")]
		public event ExportOptionsChangedEventHandler DataChanged
		{
			add { this.dataChanged += value; }
			remove { this.dataChanged -= value; }
		}

		public ExportOptions Data
		{
			get { return this.data; }
			set
			{
				// The field is replaced before the controls are set because those assignments can
				// run the change handlers, which then write into the new object rather than the
				// previous one. A null value leaves the controls showing their old values.
				this.data = value;
				if (this.data != null)
				{
					this.chkExportColors.Checked = this.data.ExportColors;

					this.numScaleNormal.Value = this.data.ScaleNormal;
					this.numScaleSmall.Value = this.data.ScaleSmall;
					this.numScaleLineType.Value = this.data.ScaleLineType;
				}
			}
		}

		/// <summary>
		/// Raises DataChanged only when a handler is attached; it is virtual, so a derived control
		/// can intercept it.
		/// </summary>
		protected virtual void FireExportOptionsChanged(ExportOptionsChangedEventArgs e)
		{
			if (this.dataChanged != null)
			{
				this.dataChanged(this, e);
			}
		}

		private void checkExportColors_CheckedChanged(object sender, System.EventArgs e)
		{
			// Expects Data to have been set. Each handler writes one field and then reports the
			// whole object.
			this.data.ExportColors = chkExportColors.Checked;
			this.FireExportOptionsChanged(new ExportOptionsChangedEventArgs(this.data));
		}

		private void valueScaleNormal_ValueChanged(object sender, System.EventArgs e)
		{
			this.data.ScaleNormal = numScaleNormal.Value;
			this.FireExportOptionsChanged(new ExportOptionsChangedEventArgs(this.data));
		}

		private void valueScaleSmall_ValueChanged(object sender, System.EventArgs e)
		{
			this.data.ScaleSmall = numScaleSmall.Value;
			this.FireExportOptionsChanged(new ExportOptionsChangedEventArgs(this.data));
		}

		private void valueScaleLineType_ValueChanged(object sender, System.EventArgs e)
		{
			this.data.ScaleLineType = numScaleLineType.Value;
			this.FireExportOptionsChanged(new ExportOptionsChangedEventArgs(this.data));
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.ComponentModel.Component"></see> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The three scale editors accept at least 0.0001 with four decimal places and show 1 until
		/// Data is set.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOptionsControl));
			this.chkScaled = new System.Windows.Forms.CheckBox();
			this.cboHeight = new System.Windows.Forms.ComboBox();
			this.grpColors = new System.Windows.Forms.GroupBox();
			this.chkExportColors = new System.Windows.Forms.CheckBox();
			this.grpHatches = new System.Windows.Forms.GroupBox();
			this.lblScaleSmall = new System.Windows.Forms.Label();
			this.lblScaleNormal = new System.Windows.Forms.Label();
			this.numScaleSmall = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numScaleNormal = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpLines = new System.Windows.Forms.GroupBox();
			this.lblScaleLineType = new System.Windows.Forms.Label();
			this.numScaleLineType = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpColors.SuspendLayout();
			this.grpHatches.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScaleSmall)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numScaleNormal)).BeginInit();
			this.grpLines.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScaleLineType)).BeginInit();
			this.SuspendLayout();
			// 
			// chkScaled
			// 
			resources.ApplyResources(this.chkScaled, "chkScaled");
			this.chkScaled.Name = "chkScaled";
			this.chkScaled.UseVisualStyleBackColor = true;
			// 
			// cboHeight
			// 
			this.cboHeight.FormattingEnabled = true;
			resources.ApplyResources(this.cboHeight, "cboHeight");
			this.cboHeight.Name = "cboHeight";
			// 
			// grpColors
			// 
			this.grpColors.Controls.Add(this.chkExportColors);
			resources.ApplyResources(this.grpColors, "grpColors");
			this.grpColors.Name = "grpColors";
			this.grpColors.TabStop = false;
			// 
			// chkExportColors
			// 
			resources.ApplyResources(this.chkExportColors, "chkExportColors");
			this.chkExportColors.Name = "chkExportColors";
			this.chkExportColors.UseVisualStyleBackColor = true;
			this.chkExportColors.CheckedChanged += new System.EventHandler(this.checkExportColors_CheckedChanged);
			// 
			// grpHatches
			// 
			this.grpHatches.Controls.Add(this.lblScaleSmall);
			this.grpHatches.Controls.Add(this.lblScaleNormal);
			this.grpHatches.Controls.Add(this.numScaleSmall);
			this.grpHatches.Controls.Add(this.numScaleNormal);
			resources.ApplyResources(this.grpHatches, "grpHatches");
			this.grpHatches.Name = "grpHatches";
			this.grpHatches.TabStop = false;
			// 
			// lblScaleSmall
			// 
			resources.ApplyResources(this.lblScaleSmall, "lblScaleSmall");
			this.lblScaleSmall.Name = "lblScaleSmall";
			// 
			// lblScaleNormal
			// 
			resources.ApplyResources(this.lblScaleNormal, "lblScaleNormal");
			this.lblScaleNormal.Name = "lblScaleNormal";
			// 
			// numScaleSmall
			// 
			this.numScaleSmall.BackColor = System.Drawing.Color.Transparent;
			this.numScaleSmall.DecimalPlaces = 4;
			this.numScaleSmall.LabelWidth = 24;
			resources.ApplyResources(this.numScaleSmall, "numScaleSmall");
			this.numScaleSmall.MinValue = 0.0001;
			this.numScaleSmall.Name = "numScaleSmall";
			this.numScaleSmall.Value = 1;
			this.numScaleSmall.ValueChanged += new System.EventHandler(this.valueScaleSmall_ValueChanged);
			// 
			// numScaleNormal
			// 
			this.numScaleNormal.BackColor = System.Drawing.Color.Transparent;
			this.numScaleNormal.DecimalPlaces = 4;
			this.numScaleNormal.LabelWidth = 24;
			resources.ApplyResources(this.numScaleNormal, "numScaleNormal");
			this.numScaleNormal.MinValue = 0.0001;
			this.numScaleNormal.Name = "numScaleNormal";
			this.numScaleNormal.Value = 1;
			this.numScaleNormal.ValueChanged += new System.EventHandler(this.valueScaleNormal_ValueChanged);
			// 
			// grpLines
			// 
			this.grpLines.Controls.Add(this.lblScaleLineType);
			this.grpLines.Controls.Add(this.numScaleLineType);
			resources.ApplyResources(this.grpLines, "grpLines");
			this.grpLines.Name = "grpLines";
			this.grpLines.TabStop = false;
			// 
			// lblScaleLineType
			// 
			resources.ApplyResources(this.lblScaleLineType, "lblScaleLineType");
			this.lblScaleLineType.Name = "lblScaleLineType";
			// 
			// numScaleLineType
			// 
			this.numScaleLineType.BackColor = System.Drawing.Color.Transparent;
			this.numScaleLineType.DecimalPlaces = 4;
			this.numScaleLineType.LabelWidth = 24;
			resources.ApplyResources(this.numScaleLineType, "numScaleLineType");
			this.numScaleLineType.MinValue = 0.0001;
			this.numScaleLineType.Name = "numScaleLineType";
			this.numScaleLineType.Value = 1;
			this.numScaleLineType.ValueChanged += new System.EventHandler(this.valueScaleLineType_ValueChanged);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpLines);
			this.Controls.Add(this.grpHatches);
			this.Controls.Add(this.grpColors);
			this.Name = "ExportOptionsControl";
			this.grpColors.ResumeLayout(false);
			this.grpColors.PerformLayout();
			this.grpHatches.ResumeLayout(false);
			this.grpHatches.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScaleSmall)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numScaleNormal)).EndInit();
			this.grpLines.ResumeLayout(false);
			this.grpLines.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScaleLineType)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
