/*
 * Builds the door page's controls in three group boxes: opening dimensions, the door element
 * (catalog file, element size, hinge, overlap, rebate) and frame parameters (frame type, frame
 * sizes, material, texture transform). Texts and layout are applied from the page's resources
 * through ApplyResources, and code sets only numeric limits, defaults and option values.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    partial class DoorPropertiesPage
    {
        private System.Windows.Forms.GroupBox grpDimensions;
        private System.Windows.Forms.Label lblHeight;
        private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
        private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
        private System.Windows.Forms.Label lblWidth;
        private Brivelin.CyGUI.Controls.NumericEditor edtParapetHeight;
        private System.Windows.Forms.Label lblParapetHeight;
        private System.Windows.Forms.GroupBox grpElement;
        private System.Windows.Forms.Label lblFile;
        private Brivelin.CyGUI.Controls.CatalogFileSelector catalogFileSelector;
        private System.Windows.Forms.GroupBox grpParams;
        /// <summary>
        /// Holds three items with data values 0, 1 and 2. The other file casts CheckedIndex
        /// straight to DoorFrameType, so the item order must match that enum.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optFrameType;
        private Brivelin.CyGUI.Controls.NumericEditor numRevealDepth;
        private Brivelin.CyGUI.Controls.NumericEditor numFrameDepth;
        private Brivelin.CyGUI.Controls.NumericEditor numFrameWidth;
        private System.Windows.Forms.Label lblRevealDepth;
        private System.Windows.Forms.Label lblFrameWidth;
        private System.Windows.Forms.Label lblFrameDepth;
        private Brivelin.CyAEC.Materials.AECMaterialSelector materialSelector;
        private Brivelin.CyCore.Graphics3D.TextureTransformSelector transformSelector;
        private System.Windows.Forms.Label lblMaterial;
        private System.Windows.Forms.Label lblDoorOverlap;
        private Brivelin.CyGUI.Controls.NumericEditor numDoorOverlap;
        private Brivelin.CyGUI.Controls.NumericEditor numDoorRebate;
        private System.Windows.Forms.Label lblDoorRebate;
        /// <summary>
        /// Holds two items, and the other file reads index 0 as a left hinge.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optHinge;
        private Brivelin.CyGUI.Controls.NumericEditor numElementHeight;
        private Brivelin.CyGUI.Controls.NumericEditor numElementWidth;
        private System.Windows.Forms.Label lblElementHeight;
        private System.Windows.Forms.Label lblElementWidth;

        #region InitializeComponent
        /// <summary>
        /// Layout is suspended and BeginInit called before any property is set, with the matching
        /// ResumeLayout and EndInit at the end. Only numDoorRebate allows negative values (-1 to
        /// 1). The grpParams box uses the resource key and name grpFrame.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorPropertiesPage));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.edtParapetHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblParapetHeight = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.grpElement = new System.Windows.Forms.GroupBox();
            this.optHinge = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.numDoorRebate = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblDoorRebate = new System.Windows.Forms.Label();
            this.numDoorOverlap = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblDoorOverlap = new System.Windows.Forms.Label();
            this.numElementHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numElementWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblElementHeight = new System.Windows.Forms.Label();
            this.lblElementWidth = new System.Windows.Forms.Label();
            this.catalogFileSelector = new Brivelin.CyGUI.Controls.CatalogFileSelector();
            this.lblFile = new System.Windows.Forms.Label();
            this.grpParams = new System.Windows.Forms.GroupBox();
            this.transformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.materialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.lblFrameWidth = new System.Windows.Forms.Label();
            this.optFrameType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.numRevealDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numFrameDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numFrameWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblRevealDepth = new System.Windows.Forms.Label();
            this.lblFrameDepth = new System.Windows.Forms.Label();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
            this.grpElement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optHinge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDoorRebate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDoorOverlap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).BeginInit();
            this.grpParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.materialSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optFrameType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRevealDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFrameDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFrameWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.edtParapetHeight);
            this.grpDimensions.Controls.Add(this.edtHeight);
            this.grpDimensions.Controls.Add(this.edtWidth);
            this.grpDimensions.Controls.Add(this.lblParapetHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.lblWidth);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // edtParapetHeight
            // 
            this.edtParapetHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtParapetHeight.LabelWidth = 24;
            resources.ApplyResources(this.edtParapetHeight, "edtParapetHeight");
            this.edtParapetHeight.Name = "edtParapetHeight";
            this.edtParapetHeight.Value = 1;
            this.edtParapetHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // edtHeight
            // 
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtHeight.LabelWidth = 24;
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.MinValue = 0.01;
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.Value = 1;
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // edtWidth
            // 
            this.edtWidth.BackColor = System.Drawing.Color.Transparent;
            this.edtWidth.LabelWidth = 24;
            resources.ApplyResources(this.edtWidth, "edtWidth");
            this.edtWidth.MinValue = 0.01;
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.Value = 1;
            this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblParapetHeight
            // 
            resources.ApplyResources(this.lblParapetHeight, "lblParapetHeight");
            this.lblParapetHeight.Name = "lblParapetHeight";
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // grpElement
            // 
            this.grpElement.Controls.Add(this.numElementHeight);
            this.grpElement.Controls.Add(this.numElementWidth);
            this.grpElement.Controls.Add(this.lblElementHeight);
            this.grpElement.Controls.Add(this.lblElementWidth);
            this.grpElement.Controls.Add(this.optHinge);
            this.grpElement.Controls.Add(this.lblDoorRebate);
            this.grpElement.Controls.Add(this.numDoorRebate);
            this.grpElement.Controls.Add(this.lblDoorOverlap);
            this.grpElement.Controls.Add(this.numDoorOverlap);
            this.grpElement.Controls.Add(this.catalogFileSelector);
            this.grpElement.Controls.Add(this.lblFile);
            resources.ApplyResources(this.grpElement, "grpElement");
            this.grpElement.Name = "grpElement";
            this.grpElement.TabStop = false;
            // 
            // optHinge
            // 
            this.optHinge.BackColor = System.Drawing.Color.Transparent;
            this.optHinge.BackColorInternal = System.Drawing.Color.Transparent;
            this.optHinge.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = 0;
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = 1;
            resources.ApplyResources(valueListItem2, "valueListItem2");
            this.optHinge.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.optHinge.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optHinge, "optHinge");
            this.optHinge.Name = "optHinge";
            this.optHinge.TextIndentation = 2;
            // 
            // numDoorRebate
            // 
            this.numDoorRebate.BackColor = System.Drawing.Color.Transparent;
            this.numDoorRebate.LabelWidth = 24;
            resources.ApplyResources(this.numDoorRebate, "numDoorRebate");
            this.numDoorRebate.MaxValue = 1D;
            this.numDoorRebate.MinValue = -1D;
            this.numDoorRebate.Name = "numDoorRebate";
            this.numDoorRebate.Value = 1;
            this.numDoorRebate.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblDoorRebate
            // 
            resources.ApplyResources(this.lblDoorRebate, "lblDoorRebate");
            this.lblDoorRebate.Name = "lblDoorRebate";
            // 
            // numDoorOverlap
            // 
            this.numDoorOverlap.BackColor = System.Drawing.Color.Transparent;
            this.numDoorOverlap.LabelWidth = 24;
            resources.ApplyResources(this.numDoorOverlap, "numDoorOverlap");
            this.numDoorOverlap.MaxValue = 1D;
            this.numDoorOverlap.Name = "numDoorOverlap";
            this.numDoorOverlap.Value = 1;
            this.numDoorOverlap.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblDoorOverlap
            // 
            resources.ApplyResources(this.lblDoorOverlap, "lblDoorOverlap");
            this.lblDoorOverlap.Name = "lblDoorOverlap";
            // 
            // numElementHeight
            // 
            this.numElementHeight.BackColor = System.Drawing.Color.Transparent;
            this.numElementHeight.LabelWidth = 24;
            resources.ApplyResources(this.numElementHeight, "numElementHeight");
            this.numElementHeight.MinValue = 0.01;
            this.numElementHeight.Name = "numElementHeight";
            this.numElementHeight.Value = 1;
            this.numElementHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numElementWidth
            // 
            this.numElementWidth.BackColor = System.Drawing.Color.Transparent;
            this.numElementWidth.LabelWidth = 24;
            resources.ApplyResources(this.numElementWidth, "numElementWidth");
            this.numElementWidth.MinValue = 0.01;
            this.numElementWidth.Name = "numElementWidth";
            this.numElementWidth.Value = 1;
            this.numElementWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblElementHeight
            // 
            resources.ApplyResources(this.lblElementHeight, "lblElementHeight");
            this.lblElementHeight.Name = "lblElementHeight";
            // 
            // lblElementWidth
            // 
            resources.ApplyResources(this.lblElementWidth, "lblElementWidth");
            this.lblElementWidth.Name = "lblElementWidth";
            // 
            // catalogFileSelector
            // 
            this.catalogFileSelector.Category = Brivelin.CyGUI.Controls.CatalogCategoryType.Opening;
            resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
            this.catalogFileSelector.Name = "catalogFileSelector";
            ((Brivelin.CyGUI.Controls.DropDownSplitButton)(this.catalogFileSelector)).SplitButton = false;
            this.catalogFileSelector.FileChanged += new Brivelin.CyGUI.Controls.FileChangedEventHandler(this.catalogFileSelector_FileChanged);
            // 
            // lblFile
            // 
            resources.ApplyResources(this.lblFile, "lblFile");
            this.lblFile.Name = "lblFile";
            // 
            // grpParams
            // 
            this.grpParams.Controls.Add(this.transformSelector);
            this.grpParams.Controls.Add(this.materialSelector);
            this.grpParams.Controls.Add(this.lblMaterial);
            this.grpParams.Controls.Add(this.lblFrameWidth);
            this.grpParams.Controls.Add(this.optFrameType);
            this.grpParams.Controls.Add(this.numRevealDepth);
            this.grpParams.Controls.Add(this.numFrameDepth);
            this.grpParams.Controls.Add(this.numFrameWidth);
            this.grpParams.Controls.Add(this.lblRevealDepth);
            this.grpParams.Controls.Add(this.lblFrameDepth);
            resources.ApplyResources(this.grpParams, "grpFrame");
            this.grpParams.Name = "grpFrame";
            this.grpParams.TabStop = false;
            // 
            // transformSelector
            // 
            resources.ApplyResources(this.transformSelector, "transformSelector");
            this.transformSelector.Name = "transformSelector";
            this.transformSelector.TextureTransform = null;
            // 
            // materialSelector
            // 
            resources.ApplyResources(this.materialSelector, "materialSelector");
            this.materialSelector.Name = "materialSelector";
            // 
            // lblMaterial
            // 
            resources.ApplyResources(this.lblMaterial, "lblMaterial");
            this.lblMaterial.Name = "lblMaterial";
            // 
            // lblFrameWidth
            // 
            resources.ApplyResources(this.lblFrameWidth, "lblFrameWidth");
            this.lblFrameWidth.Name = "lblFrameWidth";
            // 
            // optFrameType
            // 
            this.optFrameType.BackColor = System.Drawing.Color.Transparent;
            this.optFrameType.BackColorInternal = System.Drawing.Color.Transparent;
            this.optFrameType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem3.DataValue = 0;
            resources.ApplyResources(valueListItem3, "valueListItem3");
            valueListItem4.DataValue = 1;
            resources.ApplyResources(valueListItem4, "valueListItem4");
            valueListItem5.DataValue = 2;
            resources.ApplyResources(valueListItem5, "valueListItem5");
            this.optFrameType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4,
            valueListItem5});
            this.optFrameType.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optFrameType, "optFrameType");
            this.optFrameType.Name = "optFrameType";
            this.optFrameType.TextIndentation = 2;
            // 
            // numRevealDepth
            // 
            this.numRevealDepth.BackColor = System.Drawing.Color.Transparent;
            this.numRevealDepth.LabelWidth = 24;
            resources.ApplyResources(this.numRevealDepth, "numRevealDepth");
            this.numRevealDepth.MaxValue = 1D;
            this.numRevealDepth.MinValue = 0.001D;
            this.numRevealDepth.Name = "numRevealDepth";
            this.numRevealDepth.Value = 1;
            this.numRevealDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numFrameDepth
            // 
            this.numFrameDepth.BackColor = System.Drawing.Color.Transparent;
            this.numFrameDepth.LabelWidth = 24;
            resources.ApplyResources(this.numFrameDepth, "numFrameDepth");
            this.numFrameDepth.MaxValue = 1D;
            this.numFrameDepth.MinValue = 0.001D;
            this.numFrameDepth.Name = "numFrameDepth";
            this.numFrameDepth.Value = 1;
            this.numFrameDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numFrameWidth
            // 
            this.numFrameWidth.BackColor = System.Drawing.Color.Transparent;
            this.numFrameWidth.LabelWidth = 24;
            resources.ApplyResources(this.numFrameWidth, "numFrameWidth");
            this.numFrameWidth.MaxValue = 1D;
            this.numFrameWidth.MinValue = 0.001D;
            this.numFrameWidth.Name = "numFrameWidth";
            this.numFrameWidth.Value = 1;
            this.numFrameWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblRevealDepth
            // 
            resources.ApplyResources(this.lblRevealDepth, "lblRevealDepth");
            this.lblRevealDepth.Name = "lblRevealDepth";
            // 
            // lblFrameDepth
            // 
            resources.ApplyResources(this.lblFrameDepth, "lblFrameDepth");
            this.lblFrameDepth.Name = "lblFrameDepth";
            // 
            // DoorPropertiesPage
            // 
            this.Controls.Add(this.grpParams);
            this.Controls.Add(this.grpElement);
            this.Controls.Add(this.grpDimensions);
            this.Name = "DoorPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
            this.grpElement.ResumeLayout(false);
            this.grpElement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optHinge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDoorRebate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDoorOverlap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).EndInit();
            this.grpParams.ResumeLayout(false);
            this.grpParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.materialSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optFrameType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRevealDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFrameDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFrameWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
