namespace Brivelin.PlugIns.SolidConstruction.Solids {
	partial class SolidTorusPropertiesPage {
		#region Windows Forms Designer generated code

		/// <summary>
		/// The segment editors show whole numbers with a minimum of 4. The radius editors are base
		/// lengths with a minimum of 0.001.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolidTorusPropertiesPage));

			txtName = new System.Windows.Forms.TextBox();
			lblName = new System.Windows.Forms.Label();
			numTorusRadius = new Brivelin.CyGUI.Controls.NumericEditor();
			lblTorusRadius = new System.Windows.Forms.Label();
			numTorusSegments = new Brivelin.CyGUI.Controls.NumericEditor();
			lblTorusSegments = new System.Windows.Forms.Label();
			grpParameters = new System.Windows.Forms.GroupBox();
			lblTubeRadius = new System.Windows.Forms.Label();
			numTubeRadius = new Brivelin.CyGUI.Controls.NumericEditor();
			lblSegments = new System.Windows.Forms.Label();
			numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
			grpCommon = new System.Windows.Forms.GroupBox();

			lblBounds = new System.Windows.Forms.Label();
			boundsSelector = new Brivelin.CyGUI.Controls.BoundsSelector();
			transformSelector = new Brivelin.CyGUI.Controls.TransformSelector();
			cboMaterial = new Brivelin.CyGUI.Controls.MaterialComboBox();
			lblMaterial = new System.Windows.Forms.Label();
			lblTransformation = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)numTorusRadius).BeginInit();
			((System.ComponentModel.ISupportInitialize)numTorusSegments).BeginInit();
			grpParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)numTubeRadius).BeginInit();
			((System.ComponentModel.ISupportInitialize)numSegments).BeginInit();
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
			// numTorusRadius
			// 
			numTorusRadius.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(numTorusRadius, "numTorusRadius");
			numTorusRadius.MinValue = 0.001D;
			numTorusRadius.Name = "numTorusRadius";
			numTorusRadius.ValueType = Brivelin.CyGUI.Controls.NumericValueType.BaseLength;
			// 
			// lblTorusRadius
			// 
			resources.ApplyResources(lblTorusRadius, "lblTorusRadius");
			lblTorusRadius.Name = "lblTorusRadius";
			// 
			// numTorusSegments
			// 
			numTorusSegments.BackColor = System.Drawing.Color.Transparent;
			numTorusSegments.DecimalPlaces = 0;
			resources.ApplyResources(numTorusSegments, "numTorusSegments");
			numTorusSegments.MinValue = 4;
			numTorusSegments.Name = "numTorusSegments";
			numTorusSegments.Value = 4;
			// 
			// lblTorusSegments
			// 
			resources.ApplyResources(lblTorusSegments, "lblTorusSegments");
			lblTorusSegments.Name = "lblTorusSegments";
			// 
			// grpParameters
			// 
			grpParameters.Controls.Add(lblTubeRadius);
			grpParameters.Controls.Add(numTubeRadius);
			grpParameters.Controls.Add(lblSegments);
			grpParameters.Controls.Add(numSegments);
			grpParameters.Controls.Add(lblTorusSegments);
			grpParameters.Controls.Add(numTorusSegments);
			grpParameters.Controls.Add(lblTorusRadius);
			grpParameters.Controls.Add(numTorusRadius);
			resources.ApplyResources(grpParameters, "grpParameters");
			grpParameters.Name = "grpParameters";
			grpParameters.TabStop = false;
			// 
			// lblTubeRadius
			// 
			resources.ApplyResources(lblTubeRadius, "lblTubeRadius");
			lblTubeRadius.Name = "lblTubeRadius";
			// 
			// numTubeRadius
			// 
			numTubeRadius.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(numTubeRadius, "numTubeRadius");
			numTubeRadius.MinValue = 0.001D;
			numTubeRadius.Name = "numTubeRadius";
			numTubeRadius.ValueType = Brivelin.CyGUI.Controls.NumericValueType.BaseLength;
			// 
			// lblSegments
			// 
			resources.ApplyResources(lblSegments, "lblSegments");
			lblSegments.Name = "lblSegments";
			// 
			// numSegments
			// 
			numSegments.BackColor = System.Drawing.Color.Transparent;
			numSegments.DecimalPlaces = 0;
			resources.ApplyResources(numSegments, "numSegments");
			numSegments.MinValue = 4;
			numSegments.Name = "numSegments";
			numSegments.Value = 4;
			// 
			// grpCommon
			// 
			grpCommon.Controls.Add(lblBounds);
			grpCommon.Controls.Add(boundsSelector);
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
			// SolidTorusPropertiesPage
			// 
			Controls.Add(grpParameters);
			Controls.Add(grpCommon);
			Name = "SolidTorusPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)numTorusRadius).EndInit();
			((System.ComponentModel.ISupportInitialize)numTorusSegments).EndInit();
			grpParameters.ResumeLayout(false);
			grpParameters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)numTubeRadius).EndInit();
			((System.ComponentModel.ISupportInitialize)numSegments).EndInit();
			grpCommon.ResumeLayout(false);
			grpCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			ResumeLayout(false);
			// A changed control hands its value to the node at once (as the cylinder page does);
			// the dialog's OK takes the data as the page left it.
			txtName.TextChanged += new System.EventHandler(OnVisualParamChanged);
			numTorusRadius.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			numTubeRadius.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			numTorusSegments.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			numSegments.ValueChanged += new System.EventHandler(OnVisualParamChanged);
			cboMaterial.SelectedIndexChanged += new System.EventHandler(OnVisualParamChanged);
			transformSelector.TransformationChanged += new Brivelin.CyGUI.Controls.TransformationEventHandler(OnVisualParamChanged);
			boundsSelector.BoundsChanged += new System.EventHandler(OnBoundsChanged);
		}

		#endregion

		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private Brivelin.CyGUI.Controls.NumericEditor numTorusRadius;
		private System.Windows.Forms.Label lblTorusRadius;
		private Brivelin.CyGUI.Controls.NumericEditor numTorusSegments;
		private System.Windows.Forms.Label lblTorusSegments;
		private System.Windows.Forms.GroupBox grpParameters;
		private Brivelin.CyGUI.Controls.TransformSelector transformSelector;
		private Brivelin.CyGUI.Controls.MaterialComboBox cboMaterial;
		private System.Windows.Forms.Label lblMaterial;
		private System.Windows.Forms.Label lblTransformation;
		private System.Windows.Forms.Label lblBounds;
		private Brivelin.CyGUI.Controls.BoundsSelector boundsSelector;
		private System.Windows.Forms.GroupBox grpCommon;
		private System.Windows.Forms.Label lblTubeRadius;
		private Brivelin.CyGUI.Controls.NumericEditor numTubeRadius;
		private System.Windows.Forms.Label lblSegments;
		/// <summary>
		/// Holds the tube segment count, which is written to the node's TubeSegments.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numSegments;
	}
}
