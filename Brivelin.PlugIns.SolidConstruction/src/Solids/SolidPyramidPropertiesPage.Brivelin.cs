/*
 * Builds the controls of the pyramid page. A common group holds the name, the side and bottom
 * material combos, and the transform and bounds selectors. A parameters group holds the width,
 * depth and height editors. Layout and texts come from resources. The handlers are attached only
 * at the end, after every value has been set.
 */
namespace Brivelin.PlugIns.SolidConstruction.Solids {
	partial class SolidPyramidPropertiesPage {
		#region Windows Forms Designer generated code

		/// <summary>
		/// Each length editor has a minimum of 0.001. Bounds changes go to OnBoundsChanged, and
		/// every other control change goes to OnVisualParamChanged.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolidPyramidPropertiesPage));

			txtName = new System.Windows.Forms.TextBox();
			lblName = new System.Windows.Forms.Label();
			numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			lblWidth = new System.Windows.Forms.Label();
			numDepth = new Brivelin.CyGUI.Controls.NumericEditor();
			lblDepth = new System.Windows.Forms.Label();
			numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			lblHeight = new System.Windows.Forms.Label();
			grpParameters = new System.Windows.Forms.GroupBox();
			grpCommon = new System.Windows.Forms.GroupBox();
			lblBounds = new System.Windows.Forms.Label();
			boundsSelector = new Brivelin.CyGUI.Controls.BoundsSelector();
			lblMaterialBottom = new System.Windows.Forms.Label();
			cboMaterialBottom = new Brivelin.CyGUI.Controls.MaterialComboBox();
			transformSelector = new Brivelin.CyGUI.Controls.TransformSelector();
			cboMaterial = new Brivelin.CyGUI.Controls.MaterialComboBox();
			lblMaterial = new System.Windows.Forms.Label();
			lblTransformation = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)numWidth).BeginInit();
			((System.ComponentModel.ISupportInitialize)numDepth).BeginInit();
			((System.ComponentModel.ISupportInitialize)numHeight).BeginInit();
			grpParameters.SuspendLayout();
			grpCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			SuspendLayout();
			// 
			// txtName
			// 
			resources.ApplyResources(txtName, "txtName");
			txtName.Name = "txtName";
			// 
			// lblName
			// 
			resources.ApplyResources(lblName, "lblName");
			lblName.Name = "lblName";
			// 
			// numWidth
			// 
			numWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(numWidth, "numWidth");
			numWidth.MinValue = 0.001D;
			numWidth.Name = "numWidth";
			numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.BaseLength;
			// 
			// lblWidth
			// 
			resources.ApplyResources(lblWidth, "lblWidth");
			lblWidth.Name = "lblWidth";
			// 
			// numDepth
			// 
			numDepth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(numDepth, "numDepth");
			numDepth.MinValue = 0.001D;
			numDepth.Name = "numDepth";
			numDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.BaseLength;
			// 
			// lblDepth
			// 
			resources.ApplyResources(lblDepth, "lblDepth");
			lblDepth.Name = "lblDepth";
			// 
			// numHeight
			// 
			numHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(numHeight, "numHeight");
			numHeight.MinValue = 0.001D;
			numHeight.Name = "numHeight";
			numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.BaseLength;
			// 
			// lblHeight
			// 
			resources.ApplyResources(lblHeight, "lblHeight");
			lblHeight.Name = "lblHeight";
			// 
			// grpParameters
			// 
			grpParameters.Controls.Add(lblHeight);
			grpParameters.Controls.Add(numHeight);
			grpParameters.Controls.Add(lblDepth);
			grpParameters.Controls.Add(numDepth);
			grpParameters.Controls.Add(lblWidth);
			grpParameters.Controls.Add(numWidth);
			resources.ApplyResources(grpParameters, "grpParameters");
			grpParameters.Name = "grpParameters";
			grpParameters.TabStop = false;
			// 
			// grpCommon
			// 
			grpCommon.Controls.Add(lblBounds);
			grpCommon.Controls.Add(boundsSelector);
			grpCommon.Controls.Add(lblMaterialBottom);
			grpCommon.Controls.Add(cboMaterialBottom);
			grpCommon.Controls.Add(transformSelector);
			grpCommon.Controls.Add(cboMaterial);
			grpCommon.Controls.Add(lblMaterial);
			grpCommon.Controls.Add(lblTransformation);
			grpCommon.Controls.Add(txtName);
			grpCommon.Controls.Add(lblName);
			resources.ApplyResources(grpCommon, "grpCommon");
			grpCommon.Name = "grpCommon";
			grpCommon.TabStop = false;
			// 
			// lblBounds
			// 
			resources.ApplyResources(lblBounds, "lblBounds");
			lblBounds.Name = "lblBounds";
			// 
			// boundsSelector
			// 
			resources.ApplyResources(boundsSelector, "boundsSelector");
			boundsSelector.Name = "boundsSelector";
			boundsSelector.SplitButton = false;
			boundsSelector.UseVisualStyleBackColor = true;
			// 
			// lblMaterialBottom
			// 
			resources.ApplyResources(lblMaterialBottom, "lblMaterialBottom");
			lblMaterialBottom.Name = "lblMaterialBottom";
			// 
			// cboMaterialBottom
			// 
			cboMaterialBottom.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			cboMaterialBottom.DropDownHeight = 274;
			cboMaterialBottom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboMaterialBottom.DropDownWidth = 180;
			resources.ApplyResources(cboMaterialBottom, "cboMaterialBottom");
			cboMaterialBottom.Name = "cboMaterialBottom";
			// 
			// transformSelector
			// 
			resources.ApplyResources(transformSelector, "transformSelector");
			transformSelector.Name = "transformSelector";
			transformSelector.SplitButton = false;
			transformSelector.UseVisualStyleBackColor = true;
			// 
			// cboMaterial
			// 
			cboMaterial.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			cboMaterial.DropDownHeight = 274;
			cboMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboMaterial.DropDownWidth = 180;
			resources.ApplyResources(cboMaterial, "cboMaterial");
			cboMaterial.Name = "cboMaterial";
			// 
			// lblMaterial
			// 
			resources.ApplyResources(lblMaterial, "lblMaterial");
			lblMaterial.Name = "lblMaterial";
			// 
			// lblTransformation
			// 
			resources.ApplyResources(lblTransformation, "lblTransformation");
			lblTransformation.Name = "lblTransformation";
			// 
			// SolidPyramidPropertiesPage
			// 
			Controls.Add(grpParameters);
			Controls.Add(grpCommon);
			Name = "SolidPyramidPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)numWidth).EndInit();
			((System.ComponentModel.ISupportInitialize)numDepth).EndInit();
			((System.ComponentModel.ISupportInitialize)numHeight).EndInit();
			grpParameters.ResumeLayout(false);
			grpParameters.PerformLayout();
			grpCommon.ResumeLayout(false);
			grpCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			ResumeLayout(false);
			// A changed control hands its value to the node at once (as the cylinder page does);
			// the dialog's OK takes the data as the page left it.
			txtName.TextChanged += new System.EventHandler(OnVisualParamChanged);
			numWidth.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			numDepth.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			numHeight.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			cboMaterial.SelectedIndexChanged += new System.EventHandler(OnVisualParamChanged);
			cboMaterialBottom.SelectedIndexChanged += new System.EventHandler(OnVisualParamChanged);
			transformSelector.TransformationChanged += new Brivelin.CyGUI.Controls.TransformationEventHandler(OnVisualParamChanged);
			boundsSelector.BoundsChanged += new System.EventHandler(OnBoundsChanged);
		}

		#endregion

		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private Brivelin.CyGUI.Controls.NumericEditor numWidth;
		private System.Windows.Forms.Label lblWidth;
		private Brivelin.CyGUI.Controls.NumericEditor numDepth;
		private System.Windows.Forms.Label lblDepth;
		private Brivelin.CyGUI.Controls.NumericEditor numHeight;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.GroupBox grpParameters;
		private Brivelin.CyGUI.Controls.TransformSelector transformSelector;
		private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterial;
		private System.Windows.Forms.Label lblMaterial;
		private System.Windows.Forms.Label lblTransformation;
		private System.Windows.Forms.Label lblMaterialBottom;
		private System.Windows.Forms.Label lblBounds;
		private Brivelin.CyGUI.Controls.BoundsSelector boundsSelector;
		private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterialBottom;
		private System.Windows.Forms.GroupBox grpCommon;
	}
}
