/*
 * Builds the controls of the address search form. Name, category and federal-state editors, each
 * with a keyed drop-down button, and a collapsed postal-area group sit inside two nested group
 * boxes. The search button, the postal filter checkbox and the group's expansion are wired to
 * handlers in the other half of the class. Layout of each container is suspended while its
 * children are added and resumed at the end.
 */
namespace Brivelin.CyCatalog.Addresses
{
	partial class AddressSearchForm
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer container only on an explicit Dispose call, not from a finalizer,
		/// then lets the base form release its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The keys given to the drop-down buttons here must match the keys looked up in the Fill
		/// methods of the other half of the class, or those methods find no button to attach their
		/// tree to.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressSearchForm));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton1 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("FederaleStates");
			Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton2 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("ActivitiesList");
			Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton3 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("ActivitiesList");
			Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton4 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("CategoryTree");
			this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
			this.grpControls = new Brivelin.CyGUI.Controls.CyGroupBox();
			this.expGroupPostalArea = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel4 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.pnlPostalCodes = new System.Windows.Forms.Panel();
			this.chkLowerPostalCode = new System.Windows.Forms.CheckBox();
			this.edtUpperPostalCode = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkUpperPostalCode = new System.Windows.Forms.CheckBox();
			this.edtLowerPostalCode = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkWithPostalCodeFilter = new System.Windows.Forms.CheckBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.ultraTextEditFederalStates = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnStartSearch = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.ultraTextEditMainCategories = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label2 = new System.Windows.Forms.Label();
			this.ultraTextEditCategories = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraTextEditorNames = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblSearchFor = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.numericEditor1 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.numericEditor2 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.ultraExpandableGroupBoxPanel2 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.numericEditor3 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.numericEditor4 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
			this.grpBackground.SuspendLayout();
			this.grpControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.expGroupPostalArea)).BeginInit();
			this.expGroupPostalArea.SuspendLayout();
			this.ultraExpandableGroupBoxPanel4.SuspendLayout();
			this.pnlPostalCodes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtUpperPostalCode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtLowerPostalCode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditFederalStates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditMainCategories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditCategories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorNames)).BeginInit();
			this.ultraExpandableGroupBoxPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor2)).BeginInit();
			this.ultraExpandableGroupBoxPanel2.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor4)).BeginInit();
			this.SuspendLayout();
			// 
			// grpBackground
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(139, 169, 229);
			appearance1.BackColor2 = System.Drawing.Color.FromArgb(100, 135, 220);
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.grpBackground.Appearance = appearance1;
			this.grpBackground.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.grpBackground.Controls.Add(this.grpControls);
			resources.ApplyResources(this.grpBackground, "grpBackground");
			this.grpBackground.Name = "grpBackground";
			// 
			// grpControls
			// 
			resources.ApplyResources(this.grpControls, "grpControls");
			this.grpControls.BackgroundColor = System.Drawing.Color.FromArgb(214, 223, 247);
			this.grpControls.BorderColor = System.Drawing.Color.White;
			this.grpControls.BorderWidth = 1F;
			this.grpControls.Controls.Add(this.expGroupPostalArea);
			this.grpControls.Controls.Add(this.lblName);
			this.grpControls.Controls.Add(this.txtName);
			this.grpControls.Controls.Add(this.label4);
			this.grpControls.Controls.Add(this.ultraTextEditFederalStates);
			this.grpControls.Controls.Add(this.btnStartSearch);
			this.grpControls.Controls.Add(this.label3);
			this.grpControls.Controls.Add(this.ultraTextEditMainCategories);
			this.grpControls.Controls.Add(this.label2);
			this.grpControls.Controls.Add(this.ultraTextEditCategories);
			this.grpControls.Controls.Add(this.ultraTextEditorNames);
			this.grpControls.Controls.Add(this.lblSearchFor);
			this.grpControls.Controls.Add(this.label1);
			this.grpControls.CornerRadius = 6;
			this.grpControls.GroupTitle = "";
			this.grpControls.Name = "grpControls";
			// 
			// expGroupPostalArea
			// 
			resources.ApplyResources(this.expGroupPostalArea, "expGroupPostalArea");
			this.expGroupPostalArea.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			appearance2.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
			this.expGroupPostalArea.ContentAreaAppearance = appearance2;
			this.expGroupPostalArea.Controls.Add(this.ultraExpandableGroupBoxPanel4);
			this.expGroupPostalArea.Expanded = false;
			this.expGroupPostalArea.ExpandedSize = new System.Drawing.Size(345, 122);
			this.expGroupPostalArea.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
			appearance3.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance3.BorderColor = System.Drawing.Color.FromArgb(214, 223, 247);
			this.expGroupPostalArea.HeaderAppearance = appearance3;
			this.expGroupPostalArea.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.expGroupPostalArea.Name = "expGroupPostalArea";
			this.expGroupPostalArea.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			this.expGroupPostalArea.ExpandedStateChanging += new System.ComponentModel.CancelEventHandler(this.expGroupPostalArea_ExpandedStateChanging);
			// 
			// ultraExpandableGroupBoxPanel4
			// 
			this.ultraExpandableGroupBoxPanel4.Controls.Add(this.pnlPostalCodes);
			this.ultraExpandableGroupBoxPanel4.Controls.Add(this.chkWithPostalCodeFilter);
			resources.ApplyResources(this.ultraExpandableGroupBoxPanel4, "ultraExpandableGroupBoxPanel4");
			this.ultraExpandableGroupBoxPanel4.Name = "ultraExpandableGroupBoxPanel4";
			// 
			// pnlPostalCodes
			// 
			resources.ApplyResources(this.pnlPostalCodes, "pnlPostalCodes");
			this.pnlPostalCodes.Controls.Add(this.chkLowerPostalCode);
			this.pnlPostalCodes.Controls.Add(this.edtUpperPostalCode);
			this.pnlPostalCodes.Controls.Add(this.chkUpperPostalCode);
			this.pnlPostalCodes.Controls.Add(this.edtLowerPostalCode);
			this.pnlPostalCodes.Name = "pnlPostalCodes";
			// 
			// chkLowerPostalCode
			// 
			resources.ApplyResources(this.chkLowerPostalCode, "chkLowerPostalCode");
			this.chkLowerPostalCode.Name = "chkLowerPostalCode";
			this.chkLowerPostalCode.UseVisualStyleBackColor = true;
			// 
			// edtUpperPostalCode
			// 
			this.edtUpperPostalCode.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtUpperPostalCode, "edtUpperPostalCode");
			this.edtUpperPostalCode.MaxValue = 99999D;
			this.edtUpperPostalCode.Name = "edtUpperPostalCode";
			this.edtUpperPostalCode.Value = 99999D;
			// 
			// chkUpperPostalCode
			// 
			resources.ApplyResources(this.chkUpperPostalCode, "chkUpperPostalCode");
			this.chkUpperPostalCode.Name = "chkUpperPostalCode";
			this.chkUpperPostalCode.UseVisualStyleBackColor = true;
			// 
			// edtLowerPostalCode
			// 
			this.edtLowerPostalCode.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtLowerPostalCode, "edtLowerPostalCode");
			this.edtLowerPostalCode.MaxValue = 99999D;
			this.edtLowerPostalCode.Name = "edtLowerPostalCode";
			// 
			// chkWithPostalCodeFilter
			// 
			resources.ApplyResources(this.chkWithPostalCodeFilter, "chkWithPostalCodeFilter");
			this.chkWithPostalCodeFilter.Name = "chkWithPostalCodeFilter";
			this.chkWithPostalCodeFilter.UseVisualStyleBackColor = true;
			this.chkWithPostalCodeFilter.CheckedChanged += new System.EventHandler(this.chkWithPostalCodeFilter_CheckedChanged);
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// txtName
			// 
			resources.ApplyResources(this.txtName, "txtName");
			this.txtName.Name = "txtName";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// ultraTextEditFederalStates
			// 
			dropDownEditorButton1.Key = "FederaleStates";
			this.ultraTextEditFederalStates.ButtonsRight.Add(dropDownEditorButton1);
			resources.ApplyResources(this.ultraTextEditFederalStates, "ultraTextEditFederalStates");
			this.ultraTextEditFederalStates.Name = "ultraTextEditFederalStates";
			this.ultraTextEditFederalStates.ShowOverflowIndicator = true;
			// 
			// btnStartSearch
			// 
			resources.ApplyResources(this.btnStartSearch, "btnStartSearch");
			this.btnStartSearch.Name = "btnStartSearch";
			this.btnStartSearch.UseVisualStyleBackColor = true;
			this.btnStartSearch.Click += new System.EventHandler(this.btnStartSearch_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// ultraTextEditMainCategories
			// 
			dropDownEditorButton2.Key = "ActivitiesList";
			this.ultraTextEditMainCategories.ButtonsRight.Add(dropDownEditorButton2);
			resources.ApplyResources(this.ultraTextEditMainCategories, "ultraTextEditMainCategories");
			this.ultraTextEditMainCategories.Name = "ultraTextEditMainCategories";
			this.ultraTextEditMainCategories.ShowOverflowIndicator = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// ultraTextEditCategories
			// 
			dropDownEditorButton3.Key = "ActivitiesList";
			this.ultraTextEditCategories.ButtonsRight.Add(dropDownEditorButton3);
			resources.ApplyResources(this.ultraTextEditCategories, "ultraTextEditCategories");
			this.ultraTextEditCategories.Name = "ultraTextEditCategories";
			this.ultraTextEditCategories.ShowOverflowIndicator = true;
			// 
			// ultraTextEditorNames
			// 
			dropDownEditorButton4.Key = "CategoryTree";
			this.ultraTextEditorNames.ButtonsRight.Add(dropDownEditorButton4);
			resources.ApplyResources(this.ultraTextEditorNames, "ultraTextEditorNames");
			this.ultraTextEditorNames.Name = "ultraTextEditorNames";
			this.ultraTextEditorNames.ShowOverflowIndicator = true;
			// 
			// lblSearchFor
			// 
			resources.ApplyResources(this.lblSearchFor, "lblSearchFor");
			this.lblSearchFor.Name = "lblSearchFor";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ultraExpandableGroupBoxPanel1
			// 
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.panel1);
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.checkBox3);
			resources.ApplyResources(this.ultraExpandableGroupBoxPanel1, "ultraExpandableGroupBoxPanel1");
			this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.numericEditor1);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Controls.Add(this.numericEditor2);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// checkBox1
			// 
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// numericEditor1
			// 
			this.numericEditor1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numericEditor1, "numericEditor1");
			this.numericEditor1.MaxValue = 99999D;
			this.numericEditor1.Name = "numericEditor1";
			this.numericEditor1.Value = 99999D;
			// 
			// checkBox2
			// 
			resources.ApplyResources(this.checkBox2, "checkBox2");
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// numericEditor2
			// 
			this.numericEditor2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numericEditor2, "numericEditor2");
			this.numericEditor2.MaxValue = 99999D;
			this.numericEditor2.Name = "numericEditor2";
			// 
			// checkBox3
			// 
			resources.ApplyResources(this.checkBox3, "checkBox3");
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// ultraExpandableGroupBoxPanel2
			// 
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this.panel2);
			this.ultraExpandableGroupBoxPanel2.Controls.Add(this.checkBox6);
			resources.ApplyResources(this.ultraExpandableGroupBoxPanel2, "ultraExpandableGroupBoxPanel2");
			this.ultraExpandableGroupBoxPanel2.Name = "ultraExpandableGroupBoxPanel2";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.checkBox4);
			this.panel2.Controls.Add(this.numericEditor3);
			this.panel2.Controls.Add(this.checkBox5);
			this.panel2.Controls.Add(this.numericEditor4);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// checkBox4
			// 
			resources.ApplyResources(this.checkBox4, "checkBox4");
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.UseVisualStyleBackColor = true;
			// 
			// numericEditor3
			// 
			this.numericEditor3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numericEditor3, "numericEditor3");
			this.numericEditor3.MaxValue = 99999D;
			this.numericEditor3.Name = "numericEditor3";
			this.numericEditor3.Value = 99999D;
			// 
			// checkBox5
			// 
			resources.ApplyResources(this.checkBox5, "checkBox5");
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.UseVisualStyleBackColor = true;
			// 
			// numericEditor4
			// 
			this.numericEditor4.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numericEditor4, "numericEditor4");
			this.numericEditor4.MaxValue = 99999D;
			this.numericEditor4.Name = "numericEditor4";
			// 
			// checkBox6
			// 
			resources.ApplyResources(this.checkBox6, "checkBox6");
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.UseVisualStyleBackColor = true;
			// 
			// AddressSearchForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AddressSearchForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
			this.grpBackground.ResumeLayout(false);
			this.grpControls.ResumeLayout(false);
			this.grpControls.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.expGroupPostalArea)).EndInit();
			this.expGroupPostalArea.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel4.ResumeLayout(false);
			this.pnlPostalCodes.ResumeLayout(false);
			this.pnlPostalCodes.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtUpperPostalCode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtLowerPostalCode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditFederalStates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditMainCategories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditCategories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorNames)).EndInit();
			this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor2)).EndInit();
			this.ultraExpandableGroupBoxPanel2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericEditor4)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private Infragistics.Win.Misc.UltraGroupBox grpBackground;
		private Brivelin.CyGUI.Controls.CyGroupBox grpControls;
		private System.Windows.Forms.Button btnStartSearch;
		private System.Windows.Forms.Label lblSearchFor;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox checkBox1;
		private Brivelin.CyGUI.Controls.NumericEditor numericEditor1;
		private System.Windows.Forms.CheckBox checkBox2;
		private Brivelin.CyGUI.Controls.NumericEditor numericEditor2;
		private System.Windows.Forms.CheckBox checkBox3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorNames;
		private System.Windows.Forms.Label label2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditCategories;
		private System.Windows.Forms.Label label4;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditFederalStates;
		private System.Windows.Forms.Label label3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditMainCategories;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox checkBox4;
		private Brivelin.CyGUI.Controls.NumericEditor numericEditor3;
		private System.Windows.Forms.CheckBox checkBox5;
		private Brivelin.CyGUI.Controls.NumericEditor numericEditor4;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private Infragistics.Win.Misc.UltraExpandableGroupBox expGroupPostalArea;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel4;
		private System.Windows.Forms.Panel pnlPostalCodes;
		private System.Windows.Forms.CheckBox chkLowerPostalCode;
		/// <summary>
		/// The upper postal-code editor starts at its maximum of 99999, while the lower editor
		/// keeps the control's default value.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor edtUpperPostalCode;
		private System.Windows.Forms.CheckBox chkUpperPostalCode;
		private Brivelin.CyGUI.Controls.NumericEditor edtLowerPostalCode;
		private System.Windows.Forms.CheckBox chkWithPostalCodeFilter;
	}
}
