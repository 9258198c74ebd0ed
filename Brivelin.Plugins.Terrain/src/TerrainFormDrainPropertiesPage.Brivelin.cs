/*
 * Designer part of the drain properties page, which lays out a dimensions group (depth, width and
 * segment editors, plus Add, Replace and Height points options) and a representation group with
 * line and fill previews.
 */
namespace Brivelin.Plugins.Terrain
{
	partial class TerrainFormDrainPropertiesPage
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			// Components are only released on an explicit Dispose, not on the finalizer path.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Default values: depth 0.5 and width 1, each with a minimum of 0.1; segments 5 with a
		/// minimum of 3 and no decimals; Add is preselected.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
			this.prvFillProperties = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
			this.lblFill = new System.Windows.Forms.Label();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblWidth = new System.Windows.Forms.Label();
			this.radioInsert = new System.Windows.Forms.RadioButton();
			this.radioAdd = new System.Windows.Forms.RadioButton();
			this.radioReplace = new System.Windows.Forms.RadioButton();
			this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblSegments = new System.Windows.Forms.Label();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
			this.grpRepresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.numWidth);
			this.grpDimensions.Controls.Add(this.lblWidth);
			this.grpDimensions.Controls.Add(this.radioInsert);
			this.grpDimensions.Controls.Add(this.radioAdd);
			this.grpDimensions.Controls.Add(this.radioReplace);
			this.grpDimensions.Controls.Add(this.numSegments);
			this.grpDimensions.Controls.Add(this.lblSegments);
			this.grpDimensions.Controls.Add(this.numHeight);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Location = new System.Drawing.Point(8, 8);
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.Size = new System.Drawing.Size(380, 136);
			this.grpDimensions.SupportThemes = false;
			this.grpDimensions.Text = "Drain";
			// 
			// lblHeight
			// 
			this.lblHeight.Location = new System.Drawing.Point(12, 24);
			this.lblHeight.Name = "lblHeight";
			this.lblHeight.Size = new System.Drawing.Size(100, 20);
			this.lblHeight.Text = "Depth:";
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			this.numHeight.Location = new System.Drawing.Point(120, 22);
			this.numHeight.MinValue = 0.1;
			this.numHeight.Name = "numHeight";
			this.numHeight.Size = new System.Drawing.Size(100, 20);
			this.numHeight.Value = 0.5;
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblWidth
			// 
			this.lblWidth.Location = new System.Drawing.Point(12, 50);
			this.lblWidth.Name = "lblWidth";
			this.lblWidth.Size = new System.Drawing.Size(100, 20);
			this.lblWidth.Text = "Width:";
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			this.numWidth.Location = new System.Drawing.Point(120, 48);
			this.numWidth.MinValue = 0.1;
			this.numWidth.Name = "numWidth";
			this.numWidth.Size = new System.Drawing.Size(100, 20);
			this.numWidth.Value = 1;
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblSegments
			// 
			this.lblSegments.Location = new System.Drawing.Point(12, 76);
			this.lblSegments.Name = "lblSegments";
			this.lblSegments.Size = new System.Drawing.Size(100, 20);
			this.lblSegments.Text = "Segments:";
			// 
			// numSegments
			// 
			this.numSegments.BackColor = System.Drawing.Color.Transparent;
			this.numSegments.DecimalPlaces = 0;
			this.numSegments.Location = new System.Drawing.Point(120, 74);
			this.numSegments.MinValue = 3;
			this.numSegments.Name = "numSegments";
			this.numSegments.Size = new System.Drawing.Size(100, 20);
			this.numSegments.Value = 5;
			// 
			// radioAdd
			// 
			this.radioAdd.Checked = true;
			this.radioAdd.Location = new System.Drawing.Point(240, 22);
			this.radioAdd.Name = "radioAdd";
			this.radioAdd.Size = new System.Drawing.Size(130, 20);
			this.radioAdd.TabStop = true;
			this.radioAdd.Text = "Add";
			// 
			// radioReplace
			// 
			this.radioReplace.Location = new System.Drawing.Point(240, 48);
			this.radioReplace.Name = "radioReplace";
			this.radioReplace.Size = new System.Drawing.Size(130, 20);
			this.radioReplace.Text = "Replace";
			// 
			// radioInsert
			// 
			this.radioInsert.Location = new System.Drawing.Point(240, 74);
			this.radioInsert.Name = "radioInsert";
			this.radioInsert.Size = new System.Drawing.Size(130, 20);
			this.radioInsert.Text = "Height points";
			// 
			// grpRepresentation
			// 
			this.grpRepresentation.Controls.Add(this.prvFillProperties);
			this.grpRepresentation.Controls.Add(this.lblFill);
			this.grpRepresentation.Controls.Add(this.lblLineProperties);
			this.grpRepresentation.Controls.Add(this.prvLineProperties);
			this.grpRepresentation.Location = new System.Drawing.Point(8, 152);
			this.grpRepresentation.Name = "grpRepresentation";
			this.grpRepresentation.Size = new System.Drawing.Size(380, 84);
			this.grpRepresentation.SupportThemes = false;
			this.grpRepresentation.Text = "Representation";
			// 
			// lblLineProperties
			// 
			this.lblLineProperties.Location = new System.Drawing.Point(12, 24);
			this.lblLineProperties.Name = "lblLineProperties";
			this.lblLineProperties.Size = new System.Drawing.Size(100, 20);
			this.lblLineProperties.Text = "Line:";
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvLineProperties.Location = new System.Drawing.Point(120, 22);
			this.prvLineProperties.Name = "prvLineProperties";
			this.prvLineProperties.Size = new System.Drawing.Size(240, 20);
			// 
			// lblFill
			// 
			this.lblFill.Location = new System.Drawing.Point(12, 50);
			this.lblFill.Name = "lblFill";
			this.lblFill.Size = new System.Drawing.Size(100, 20);
			this.lblFill.Text = "Fill:";
			// 
			// prvFillProperties
			// 
			this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvFillProperties.FillProperties = null;
			this.prvFillProperties.Location = new System.Drawing.Point(120, 48);
			this.prvFillProperties.Name = "prvFillProperties";
			this.prvFillProperties.Size = new System.Drawing.Size(240, 20);
			// 
			// TerrainFormDrainPropertiesPage
			// 
			this.Controls.Add(this.grpRepresentation);
			this.Controls.Add(this.grpDimensions);
			this.Name = "TerrainFormDrainPropertiesPage";
			this.Size = new System.Drawing.Size(400, 248);
			this.Text = "Drain";
			((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
			this.grpRepresentation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private Infragistics.Win.Misc.UltraGroupBox grpRepresentation;
		private Brivelin.CyGUI.Drawing.FillPropertiesPreview prvFillProperties;
		private System.Windows.Forms.Label lblFill;
		private System.Windows.Forms.Label lblLineProperties;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProperties;
		private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
		private Brivelin.CyGUI.Controls.NumericEditor numWidth;
		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.RadioButton radioInsert;
		private System.Windows.Forms.RadioButton radioAdd;
		private System.Windows.Forms.RadioButton radioReplace;
		private Brivelin.CyGUI.Controls.NumericEditor numSegments;
		private System.Windows.Forms.Label lblSegments;
		private Brivelin.CyGUI.Controls.NumericEditor numHeight;
		private System.Windows.Forms.Label lblHeight;
	}
}
