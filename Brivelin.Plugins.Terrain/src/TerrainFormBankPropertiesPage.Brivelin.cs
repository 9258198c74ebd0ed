/*
 * Designer half of the bank properties page. It builds two group boxes: one holds the fill and
 * line previews, and the other holds the height, segment and slope editors plus three radio
 * buttons. Text and layout for each control are read from the page's resources.
 */
namespace Brivelin.Plugins.Terrain
{
	partial class TerrainFormBankPropertiesPage
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on explicit disposal, not on the finalizer path.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Brivelin.Plugins.Terrain.TerrainFormBankPropertiesPage));
            this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
            this.prvFillProperties = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
            this.lblFill = new System.Windows.Forms.Label();
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
            this.numSlope = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblSlope = new System.Windows.Forms.Label();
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
            ((System.ComponentModel.ISupportInitialize)(this.numSlope)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpRepresentation
            // 
            resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
            this.grpRepresentation.Controls.Add(this.prvFillProperties);
            this.grpRepresentation.Controls.Add(this.lblFill);
            this.grpRepresentation.Controls.Add(this.lblLineProperties);
            this.grpRepresentation.Controls.Add(this.prvLineProperties);
            this.grpRepresentation.Name = "grpRepresentation";
            this.grpRepresentation.SupportThemes = false;
            // 
            // prvFillProperties
            // 
            resources.ApplyResources(this.prvFillProperties, "prvFillProperties");
            this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvFillProperties.FillProperties = null;
            this.prvFillProperties.Name = "prvFillProperties";
            // 
            // lblFill
            // 
            resources.ApplyResources(this.lblFill, "lblFill");
            this.lblFill.Name = "lblFill";
            // 
            // lblLineProperties
            // 
            resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
            this.lblLineProperties.Name = "lblLineProperties";
            // 
            // prvLineProperties
            // 
            resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
            this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvLineProperties.Name = "prvLineProperties";
            // 
            // grpDimensions
            // 
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Controls.Add(this.numSlope);
            this.grpDimensions.Controls.Add(this.lblSlope);
            this.grpDimensions.Controls.Add(this.radioInsert);
            this.grpDimensions.Controls.Add(this.radioAdd);
            this.grpDimensions.Controls.Add(this.radioReplace);
            this.grpDimensions.Controls.Add(this.numSegments);
            this.grpDimensions.Controls.Add(this.lblSegments);
            this.grpDimensions.Controls.Add(this.numHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.SupportThemes = false;
            // 
            // numSlope
            // 
            this.numSlope.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numSlope, "numSlope");
            this.numSlope.MaxValue = 1.3962634015954636;
            this.numSlope.MinValue = 0.17453292519943295;
            this.numSlope.Name = "numSlope";
            this.numSlope.Value = 1;
            this.numSlope.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            // 
            // lblSlope
            // 
            resources.ApplyResources(this.lblSlope, "lblSlope");
            this.lblSlope.Name = "lblSlope";
            // 
            // radioInsert
            // 
            resources.ApplyResources(this.radioInsert, "radioInsert");
            this.radioInsert.Name = "radioInsert";
            // 
            // radioAdd
            // 
            resources.ApplyResources(this.radioAdd, "radioAdd");
            this.radioAdd.Checked = true;
            this.radioAdd.Name = "radioAdd";
            this.radioAdd.TabStop = true;
            // 
            // radioReplace
            // 
            resources.ApplyResources(this.radioReplace, "radioReplace");
            this.radioReplace.Name = "radioReplace";
            // 
            // numSegments
            // 
            this.numSegments.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numSegments, "numSegments");
            this.numSegments.DecimalPlaces = 0;
            this.numSegments.MinValue = 3;
            this.numSegments.Name = "numSegments";
            this.numSegments.Value = 5;
            // 
            // lblSegments
            // 
            resources.ApplyResources(this.lblSegments, "lblSegments");
            this.lblSegments.Name = "lblSegments";
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MinValue = 0.1;
            this.numHeight.Name = "numHeight";
            this.numHeight.Value = 1;
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // TerrainFormBankPropertiesPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpRepresentation);
            this.Controls.Add(this.grpDimensions);
            this.Name = "TerrainFormBankPropertiesPage";
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
            this.grpDimensions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numSlope)).EndInit();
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
        /// <summary>
        /// Angle editor clamped to the designer's min and max, starting at 1; UpdateDialogData
        /// stores the complement of the bank slope in it.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numSlope;
        private System.Windows.Forms.Label lblSlope;
        private System.Windows.Forms.RadioButton radioInsert;
        private System.Windows.Forms.RadioButton radioAdd;
        private System.Windows.Forms.RadioButton radioReplace;
        /// <summary>
        /// Whole-number editor with minimum 3, starting at 5.
        /// </summary>
        private Brivelin.CyGUI.Controls.NumericEditor numSegments;
        private System.Windows.Forms.Label lblSegments;
        private Brivelin.CyGUI.Controls.NumericEditor numHeight;
        private System.Windows.Forms.Label lblHeight;
	}
}
