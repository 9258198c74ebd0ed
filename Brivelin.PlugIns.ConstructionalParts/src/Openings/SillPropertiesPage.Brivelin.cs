/*
 * Designer half of the sill properties page. It creates every control, applies text and layout
 * from the resources, and nests the controls into groups: a sill selector combo, a type option set
 * with an angle panel, four dimension editors, inside and outside material groups, and a sketch.
 * It hooks the combo's selection change to OnComboBoxSelectionChanged. Each Infragistics or custom
 * control is wrapped in BeginInit/EndInit and each container in SuspendLayout/ResumeLayout, so
 * properties settle before layout runs.
 */
#pragma warning disable 1591

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	partial class SillPropertiesPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SillPropertiesPage));
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			this.cboSelectSill = new System.Windows.Forms.ComboBox();
			this.grpMaterialInside = new Infragistics.Win.Misc.UltraGroupBox();
			this.aecMaterialSelectorInside = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.textureTransformSelectorInside = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.sketchSill = new Brivelin.CyGUI.Sketches.SketchDynamic();
			this.grpAppearance = new Infragistics.Win.Misc.UltraGroupBox();
			this.optSillType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.pnlAngle = new System.Windows.Forms.Panel();
			this.chkBottomUsesAngle = new System.Windows.Forms.CheckBox();
			this.chkFrontOrthogonalToTop = new System.Windows.Forms.CheckBox();
			this.lblAngle = new System.Windows.Forms.Label();
			this.edtAngle = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblExtendRight = new System.Windows.Forms.Label();
			this.lblExtendLeft = new System.Windows.Forms.Label();
			this.lblExtend = new System.Windows.Forms.Label();
			this.lblThickness = new System.Windows.Forms.Label();
			this.edtExtendDepth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtExtendRight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtExtendLeft = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtThickness = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpMaterialOutside = new Infragistics.Win.Misc.UltraGroupBox();
			this.aecMaterialSelectorOutside = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.textureTransformSelectorOutside = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			((System.ComponentModel.ISupportInitialize)(this.grpMaterialInside)).BeginInit();
			this.grpMaterialInside.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelectorInside)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpAppearance)).BeginInit();
			this.grpAppearance.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optSillType)).BeginInit();
			this.pnlAngle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtExtendDepth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtExtendRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtExtendLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtThickness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpMaterialOutside)).BeginInit();
			this.grpMaterialOutside.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelectorOutside)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// cboSelectSill
			// 
			this.cboSelectSill.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboSelectSill, "cboSelectSill");
			this.cboSelectSill.Items.AddRange(new object[] {
            resources.GetString("cboSelectSill.Items"),
            resources.GetString("cboSelectSill.Items1")});
			this.cboSelectSill.Name = "cboSelectSill";
			this.cboSelectSill.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectionChanged);
			// 
			// grpMaterialInside
			// 
			this.grpMaterialInside.Controls.Add(this.aecMaterialSelectorInside);
			this.grpMaterialInside.Controls.Add(this.textureTransformSelectorInside);
			resources.ApplyResources(this.grpMaterialInside, "grpMaterialInside");
			this.grpMaterialInside.Name = "grpMaterialInside";
			// 
			// aecMaterialSelectorInside
			// 
			resources.ApplyResources(this.aecMaterialSelectorInside, "aecMaterialSelectorInside");
			this.aecMaterialSelectorInside.Name = "aecMaterialSelectorInside";
			// 
			// textureTransformSelectorInside
			// 
			resources.ApplyResources(this.textureTransformSelectorInside, "textureTransformSelectorInside");
			this.textureTransformSelectorInside.Name = "textureTransformSelectorInside";
			this.textureTransformSelectorInside.TextureTransform = null;
			// 
			// sketchSill
			// 
			resources.ApplyResources(this.sketchSill, "sketchSill");
			this.sketchSill.BackColor = System.Drawing.Color.White;
			this.sketchSill.DecimalPlaces = 4;
			this.sketchSill.Name = "sketchSill";
			this.sketchSill.VirtualSize = new System.Drawing.Size(240, 318);
			// 
			// grpAppearance
			// 
			this.grpAppearance.Controls.Add(this.optSillType);
			this.grpAppearance.Controls.Add(this.pnlAngle);
			resources.ApplyResources(this.grpAppearance, "grpAppearance");
			this.grpAppearance.Name = "grpAppearance";
			this.grpAppearance.UseMnemonic = false;
			// 
			// optSillType
			// 
			this.optSillType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem1.DataValue = "Default Item";
			resources.ApplyResources(valueListItem1, "valueListItem1");
			valueListItem2.DataValue = "ValueListItem1";
			resources.ApplyResources(valueListItem2, "valueListItem2");
			valueListItem3.DataValue = "ValueListItem2";
			resources.ApplyResources(valueListItem3, "valueListItem3");
			this.optSillType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
			this.optSillType.ItemSpacingHorizontal = 25;
			resources.ApplyResources(this.optSillType, "optSillType");
			this.optSillType.Name = "optSillType";
			// 
			// pnlAngle
			// 
			this.pnlAngle.Controls.Add(this.chkBottomUsesAngle);
			this.pnlAngle.Controls.Add(this.chkFrontOrthogonalToTop);
			this.pnlAngle.Controls.Add(this.lblAngle);
			this.pnlAngle.Controls.Add(this.edtAngle);
			resources.ApplyResources(this.pnlAngle, "pnlAngle");
			this.pnlAngle.Name = "pnlAngle";
			// 
			// chkBottomUsesAngle
			// 
			resources.ApplyResources(this.chkBottomUsesAngle, "chkBottomUsesAngle");
			this.chkBottomUsesAngle.Name = "chkBottomUsesAngle";
			// 
			// chkFrontOrthogonalToTop
			// 
			resources.ApplyResources(this.chkFrontOrthogonalToTop, "chkFrontOrthogonalToTop");
			this.chkFrontOrthogonalToTop.Name = "chkFrontOrthogonalToTop";
			// 
			// lblAngle
			// 
			resources.ApplyResources(this.lblAngle, "lblAngle");
			this.lblAngle.Name = "lblAngle";
			// 
			// edtAngle
			// 
			this.edtAngle.BackColor = System.Drawing.Color.Transparent;
			this.edtAngle.LabelVisibility = Brivelin.CyGUI.Controls.LabelVisibility.Hidden;
			resources.ApplyResources(this.edtAngle, "edtAngle");
			this.edtAngle.MaxValue = 3.0543D;
			this.edtAngle.MinValue = 1.5708D;
			this.edtAngle.Name = "edtAngle";
			this.edtAngle.Value = 1.5708D;
			this.edtAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle360;
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.lblExtendRight);
			this.grpDimensions.Controls.Add(this.lblExtendLeft);
			this.grpDimensions.Controls.Add(this.lblExtend);
			this.grpDimensions.Controls.Add(this.lblThickness);
			this.grpDimensions.Controls.Add(this.edtExtendDepth);
			this.grpDimensions.Controls.Add(this.edtExtendRight);
			this.grpDimensions.Controls.Add(this.edtExtendLeft);
			this.grpDimensions.Controls.Add(this.edtThickness);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			// 
			// lblExtendRight
			// 
			resources.ApplyResources(this.lblExtendRight, "lblExtendRight");
			this.lblExtendRight.Name = "lblExtendRight";
			// 
			// lblExtendLeft
			// 
			resources.ApplyResources(this.lblExtendLeft, "lblExtendLeft");
			this.lblExtendLeft.Name = "lblExtendLeft";
			// 
			// lblExtend
			// 
			resources.ApplyResources(this.lblExtend, "lblExtend");
			this.lblExtend.Name = "lblExtend";
			// 
			// lblThickness
			// 
			resources.ApplyResources(this.lblThickness, "lblThickness");
			this.lblThickness.Name = "lblThickness";
			// 
			// edtExtendDepth
			// 
			resources.ApplyResources(this.edtExtendDepth, "edtExtendDepth");
			this.edtExtendDepth.BackColor = System.Drawing.Color.Transparent;
			this.edtExtendDepth.LabelVisibility = Brivelin.CyGUI.Controls.LabelVisibility.Hidden;
			this.edtExtendDepth.MaxValue = 1D;
			this.edtExtendDepth.Name = "edtExtendDepth";
			this.edtExtendDepth.Value = 1D;
			this.edtExtendDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.General;
			// 
			// edtExtendRight
			// 
			resources.ApplyResources(this.edtExtendRight, "edtExtendRight");
			this.edtExtendRight.BackColor = System.Drawing.Color.Transparent;
			this.edtExtendRight.LabelVisibility = Brivelin.CyGUI.Controls.LabelVisibility.Hidden;
			this.edtExtendRight.MaxValue = 3D;
			this.edtExtendRight.Name = "edtExtendRight";
			this.edtExtendRight.Value = 1D;
			this.edtExtendRight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.General;
			// 
			// edtExtendLeft
			// 
			resources.ApplyResources(this.edtExtendLeft, "edtExtendLeft");
			this.edtExtendLeft.BackColor = System.Drawing.Color.Transparent;
			this.edtExtendLeft.LabelVisibility = Brivelin.CyGUI.Controls.LabelVisibility.Hidden;
			this.edtExtendLeft.MaxValue = 3D;
			this.edtExtendLeft.Name = "edtExtendLeft";
			this.edtExtendLeft.Value = 1D;
			this.edtExtendLeft.ValueType = Brivelin.CyGUI.Controls.NumericValueType.General;
			// 
			// edtThickness
			// 
			resources.ApplyResources(this.edtThickness, "edtThickness");
			this.edtThickness.BackColor = System.Drawing.Color.Transparent;
			this.edtThickness.LabelVisibility = Brivelin.CyGUI.Controls.LabelVisibility.Hidden;
			this.edtThickness.MaxValue = 1D;
			this.edtThickness.MinValue = 0.001D;
			this.edtThickness.Name = "edtThickness";
			this.edtThickness.Value = 1D;
			this.edtThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.General;
			// 
			// grpMaterialOutside
			// 
			this.grpMaterialOutside.Controls.Add(this.aecMaterialSelectorOutside);
			this.grpMaterialOutside.Controls.Add(this.textureTransformSelectorOutside);
			resources.ApplyResources(this.grpMaterialOutside, "grpMaterialOutside");
			this.grpMaterialOutside.Name = "grpMaterialOutside";
			// 
			// aecMaterialSelectorOutside
			// 
			resources.ApplyResources(this.aecMaterialSelectorOutside, "aecMaterialSelectorOutside");
			this.aecMaterialSelectorOutside.Name = "aecMaterialSelectorOutside";
			// 
			// textureTransformSelectorOutside
			// 
			resources.ApplyResources(this.textureTransformSelectorOutside, "textureTransformSelectorOutside");
			this.textureTransformSelectorOutside.Name = "textureTransformSelectorOutside";
			this.textureTransformSelectorOutside.TextureTransform = null;
			// 
			// SillPropertiesPage
			// 
			this.Controls.Add(this.grpMaterialOutside);
			this.Controls.Add(this.grpMaterialInside);
			this.Controls.Add(this.sketchSill);
			this.Controls.Add(this.grpAppearance);
			this.Controls.Add(this.grpDimensions);
			this.Controls.Add(this.cboSelectSill);
			this.Name = "SillPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpMaterialInside)).EndInit();
			this.grpMaterialInside.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelectorInside)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpAppearance)).EndInit();
			this.grpAppearance.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.optSillType)).EndInit();
			this.pnlAngle.ResumeLayout(false);
			this.pnlAngle.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtExtendDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtExtendRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtExtendLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpMaterialOutside)).EndInit();
			this.grpMaterialOutside.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelectorOutside)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Item order matters: index 0 maps to the outside sill data and index 1 to the inside
		/// data, both when saving and when loading.
		/// </summary>
		private System.Windows.Forms.ComboBox cboSelectSill;
		private Infragistics.Win.Misc.UltraGroupBox grpMaterialInside;
		private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelectorInside;
		private Brivelin.CyCore.Graphics3D.TextureTransformSelector textureTransformSelectorInside;
		/// <summary>
		/// Cleared and redrawn by DrawSketch on every control-state update.
		/// </summary>
		private Brivelin.CyGUI.Sketches.SketchDynamic sketchSill;
		private Infragistics.Win.Misc.UltraGroupBox grpAppearance;
		/// <summary>
		/// CheckedIndex is cast straight to SillType, so the three items must stay in the enum's
		/// order.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraOptionSet optSillType;
		private System.Windows.Forms.Panel pnlAngle;
		private System.Windows.Forms.CheckBox chkBottomUsesAngle;
		private System.Windows.Forms.CheckBox chkFrontOrthogonalToTop;
		private System.Windows.Forms.Label lblAngle;
		private Brivelin.CyGUI.Controls.NumericEditor edtAngle;
		private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
		private System.Windows.Forms.Label lblExtendRight;
		private System.Windows.Forms.Label lblExtendLeft;
		private System.Windows.Forms.Label lblExtend;
		private System.Windows.Forms.Label lblThickness;
		private Brivelin.CyGUI.Controls.NumericEditor edtExtendDepth;
		private Brivelin.CyGUI.Controls.NumericEditor edtExtendRight;
		private Brivelin.CyGUI.Controls.NumericEditor edtExtendLeft;
		private Brivelin.CyGUI.Controls.NumericEditor edtThickness;
		private Infragistics.Win.Misc.UltraGroupBox grpMaterialOutside;
		private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelectorOutside;
		private Brivelin.CyCore.Graphics3D.TextureTransformSelector textureTransformSelectorOutside;
	}
}
#pragma warning restore 1591
