/*
 * Builds the controls of the window construction page. These are a dimensions group with the clear
 * width, height and parapet editors, an element group with the element sizes (minimum 0.01) and
 * the file selector, and a details group holding the construction control. The selector's and
 * control's change events are wired to OnFileChanged and OnConstructionChanged.
 */
namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// Base Window (Constructed)
	/// </summary>
	partial class WindowConstructionPropertiesPage
	{
		/// <summary>
		/// Initialize controls
		/// </summary>
		void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowConstructionPropertiesPage));
			this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
			this.edtParapetHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblParapetHeight = new System.Windows.Forms.Label();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.grpElement = new Infragistics.Win.Misc.UltraGroupBox();
			this.numElementHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numElementWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblElementHeight = new System.Windows.Forms.Label();
			this.lblElementWidth = new System.Windows.Forms.Label();
			this.catalogFileSelector = new Brivelin.CyGUI.Controls.CatalogFileSelector();
			this.grpDetails = new System.Windows.Forms.GroupBox();
			this.constructionControl = new ConstructionControl();
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpElement)).BeginInit();
			this.grpElement.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).BeginInit();
			this.grpDetails.SuspendLayout();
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
			// 
			// edtParapetHeight
			// 
			this.edtParapetHeight.BackColor = System.Drawing.Color.Transparent;
			this.edtParapetHeight.LabelWidth = 24;
			resources.ApplyResources(this.edtParapetHeight, "edtParapetHeight");
			this.edtParapetHeight.Name = "edtParapetHeight";
			this.edtParapetHeight.Value = 1D;
			this.edtParapetHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Absolute;
			// 
			// edtHeight
			// 
			this.edtHeight.BackColor = System.Drawing.Color.Transparent;
			this.edtHeight.LabelWidth = 24;
			resources.ApplyResources(this.edtHeight, "edtHeight");
			this.edtHeight.Name = "edtHeight";
			this.edtHeight.Value = 1D;
			this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Absolute;
			// 
			// edtWidth
			// 
			this.edtWidth.BackColor = System.Drawing.Color.Transparent;
			this.edtWidth.LabelWidth = 24;
			resources.ApplyResources(this.edtWidth, "edtWidth");
			this.edtWidth.Name = "edtWidth";
			this.edtWidth.Value = 1D;
			this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Absolute;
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
			this.grpElement.Controls.Add(this.catalogFileSelector);
			resources.ApplyResources(this.grpElement, "grpElement");
			this.grpElement.Name = "grpElement";
			// 
			// numElementHeight
			// 
			this.numElementHeight.BackColor = System.Drawing.Color.Transparent;
			this.numElementHeight.LabelWidth = 24;
			resources.ApplyResources(this.numElementHeight, "numElementHeight");
			this.numElementHeight.MinValue = 0.01D;
			this.numElementHeight.Name = "numElementHeight";
			this.numElementHeight.Value = 1D;
			this.numElementHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Absolute;
			// 
			// numElementWidth
			// 
			this.numElementWidth.BackColor = System.Drawing.Color.Transparent;
			this.numElementWidth.LabelWidth = 24;
			resources.ApplyResources(this.numElementWidth, "numElementWidth");
			this.numElementWidth.MinValue = 0.01D;
			this.numElementWidth.Name = "numElementWidth";
			this.numElementWidth.Value = 1D;
			this.numElementWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Absolute;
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
			this.catalogFileSelector.Category = Brivelin.CyGUI.Controls.CatalogCategoryType.FileIO;
			resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
			this.catalogFileSelector.Name = "catalogFileSelector";
			this.catalogFileSelector.SplitButton = false;
			this.catalogFileSelector.FileChanged += new Brivelin.CyGUI.Controls.FileChangedEventHandler(this.OnFileChanged);
			// 
			// grpDetails
			// 
			this.grpDetails.Controls.Add(this.constructionControl);
			resources.ApplyResources(this.grpDetails, "grpDetails");
			this.grpDetails.Name = "grpDetails";
			this.grpDetails.TabStop = false;
			// 
			// constructionControl
			// 
			resources.ApplyResources(this.constructionControl, "constructionControl");
			this.constructionControl.Name = "constructionControl";
			this.constructionControl.ConstructionChanged += new Brivelin.PlugIns.ConstructionalParts.OpeningConstruction.ConstructionChangedEventHandler(this.OnConstructionChanged);
			// 
			// WindowConstructionPropertiesPage
			// 
			this.Controls.Add(this.grpDetails);
			this.Controls.Add(this.grpElement);
			this.Controls.Add(this.grpDimensions);
			this.Name = "WindowConstructionPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpElement)).EndInit();
			this.grpElement.ResumeLayout(false);
			this.grpElement.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).EndInit();
			this.grpDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
		private System.Windows.Forms.Label lblParapetHeight;
		private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
		private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
		private System.Windows.Forms.Label lblHeight;
		private Brivelin.CyGUI.Controls.NumericEditor edtParapetHeight;
		private System.Windows.Forms.Label lblWidth;
		private Infragistics.Win.Misc.UltraGroupBox grpElement;
		private Brivelin.CyGUI.Controls.CatalogFileSelector catalogFileSelector;
		private System.Windows.Forms.GroupBox grpDetails;
		private Brivelin.CyGUI.Controls.NumericEditor numElementHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numElementWidth;
		private System.Windows.Forms.Label lblElementHeight;
		private System.Windows.Forms.Label lblElementWidth;
		private ConstructionControl constructionControl;
	}
}
