/*
 * Edits a BaseRoofWindowProperties object held in Data: the size, the height position with a
 * parapet or clearance height, the catalog model file, and a reveal type and angle for each reveal
 * side. UpdateDialogData either copies the controls into the properties or loads the properties
 * into the controls, then SetDataToFields enables only the editors that apply. The width and
 * height editors report visual changes and the other editors report non-visual ones. The reveal
 * side combo reloads that side's values, and a new catalog file can reset width and height from
 * the model. The updatingDialogData flag keeps control writes from re-entering UpdateDialogData.
 */
namespace Brivelin.PlugIns.RoofConstruction.Openings
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Text;
	using System.Windows.Forms;

	using Brivelin.CyGUI.Controls;
	using Brivelin.PrilaZo.IO;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyAEC;
	using Brivelin.CyAEC.Elements;
	using Brivelin.CyAEC.Elements.Openings;
	using Brivelin.PrilaZo;
	using Brivelin.CyCore;
	using Brivelin.CyMath;
	using Brivelin.CyVisu.Public;
	using Brivelin.CyAEC.Elements.Roof;

	/// <summary>
	/// Dialog page for roof window size, height position, reveals and catalog model.
	/// </summary>
	public class RoofWindowPropertiesPage : CyUserDialogPage
	{
		#region controls
		private System.Windows.Forms.GroupBox grpDimensions;
		private System.Windows.Forms.Label lblWidth;
		private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
		private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
		private System.Windows.Forms.Label lblHeight;
		private Brivelin.CyGUI.Controls.NumericEditor edtParapetHeight;
		private System.Windows.Forms.GroupBox grpElement;
		private System.Windows.Forms.Label lblFile;
		private Brivelin.CyGUI.Controls.CatalogFileSelector catalogFileSelector;
		private Brivelin.CyGUI.Controls.NumericEditor edtClearanceHeight;
		/// <summary>
		/// Its three items carry data values 0, 1 and 2, which UpdateDialogData casts to and from
		/// HeightPositionType.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraOptionSet optHeight;
		private System.Windows.Forms.GroupBox grpReveal;
		/// <summary>
		/// A drop-down list of four reveal sides; its index picks the slot used in the per-side
		/// reveal arrays.
		/// </summary>
		private System.Windows.Forms.ComboBox cboRevealSide;
		private System.Windows.Forms.Label lblRevealSide;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAlwaysVertical;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAlwaysHorizontal;
		/// <summary>
		/// It has two items with data values 0 and 1, stored as the selected side's reveal type.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraOptionSet optRevealSide;
		private Brivelin.CyGUI.Controls.NumericEditor numAngle;
		#endregion

		#region constructor
		public RoofWindowPropertiesPage()
		{
			this.InitializeComponent();
			this.initiallyFocusedControl = this.edtWidth;
			this.catalogFileSelector.FileTypeCategory = Brivelin.PrilaZo.IO.IOManager.IOCategories[AECCategoryType.ROOF_WINDOW];
			// Only width and height go to the visual handler; the remaining editors and check
			// boxes go to the non-visual one.
			this.edtWidth.ValueChanged += new EventHandler(OnVisualSubParamChanged);
			this.edtHeight.ValueChanged += new EventHandler(OnVisualSubParamChanged);
			this.optHeight.ValueChanged += new EventHandler(OnNonVisualParamChanged);
			this.edtParapetHeight.ValueChanged += new EventHandler(OnNonVisualParamChanged);
			this.edtClearanceHeight.ValueChanged += new EventHandler(OnNonVisualParamChanged);
			this.catalogFileSelector.FileChanged += new Brivelin.CyGUI.Controls.FileChangedEventHandler(OnCatalogFileSelector_FileChanged);
			// The side combo reports no parameter change; it only reloads the page from the data.
			this.cboRevealSide.SelectedIndexChanged += new EventHandler(OnCboRevealSide_SelectedIndexChanged);
			this.optRevealSide.ValueChanged += new EventHandler(OnNonVisualParamChanged);
			this.numAngle.ValueChanged += new EventHandler(OnNonVisualParamChanged);
			this.chkAlwaysHorizontal.CheckedChanged += new EventHandler(OnNonVisualParamChanged);
			this.chkAlwaysVertical.CheckedChanged += new EventHandler(OnNonVisualParamChanged);
		}
		#endregion

		#region UpdateDialogData
		/// <summary>
		/// Returns eStay on re-entry and ePageChangeFailed when Data is not roof window properties.
		/// Otherwise it returns eDataUpdated when writing or eUsingDialogDataUpdated when loading.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// Controls set below raise change events that land back here; this flag stops that
			// recursion.
			if (this.updatingDialogData) return UpdateDialogDataResult.eStay;
			BaseRoofWindowProperties windowProps = this.Data as BaseRoofWindowProperties;
			if (windowProps == null) return UpdateDialogDataResult.ePageChangeFailed;

			// This is set before the combo default below, because assigning SelectedIndex raises
			// OnCboRevealSide_SelectedIndexChanged. That handler calls this method again, and the
			// call must stop at the flag check.
			this.updatingDialogData = true;
			UpdateDialogDataResult result;
			// With no side selected yet, the first side is used, so the reveal arrays are never
			// indexed with -1.
			int sideIndex = this.cboRevealSide.SelectedIndex;
			if (sideIndex < 0)
			{
				this.cboRevealSide.SelectedIndex = 0;
				sideIndex = 0;
			}
			// The combo index is cast straight to the enum, so the item order must match
			// RevealSide.
			BaseRoofWindowProperties.RevealSide rSide = (BaseRoofWindowProperties.RevealSide)sideIndex;
			// True writes controls into the data; false loads the data into the controls.
			if (updateDialogData) {
				windowProps.Width = this.edtWidth.Value;
				windowProps.Height = this.edtHeight.Value;
				windowProps.HeightPosition = (BaseRoofWindowProperties.HeightPositionType) this.optHeight.Value;
				windowProps.ParapetHeight = this.edtParapetHeight.Value;
				windowProps.ClearanceHeight = this.edtClearanceHeight.Value;
				windowProps.ObjectFile = this.catalogFileSelector.File;
				// Reveal type and angle are stored per side; only the selected side is read or
				// written.
				windowProps.RevealTypes[(int)rSide] = (int) this.optRevealSide.Value;
				windowProps.RevealAngles[(int)rSide] = this.numAngle.Value;
				windowProps.RevealTopHorizontal = this.chkAlwaysHorizontal.Checked;
				windowProps.RevealBottomVertical = this.chkAlwaysVertical.Checked;
				result = UpdateDialogDataResult.eDataUpdated;
			}
			else {
				this.edtWidth.Value = windowProps.Width;
				this.edtHeight.Value = windowProps.Height;
				this.optHeight.Value = (int) windowProps.HeightPosition;
				this.edtParapetHeight.Value = windowProps.ParapetHeight;
				this.edtClearanceHeight.Value = windowProps.ClearanceHeight;
				this.catalogFileSelector.File = windowProps.ObjectFile;
				this.optRevealSide.Value = windowProps.RevealTypes[(int)rSide];
				this.numAngle.Value = windowProps.RevealAngles[(int)rSide];
				this.chkAlwaysHorizontal.Checked = windowProps.RevealTopHorizontal;
				this.chkAlwaysVertical.Checked = windowProps.RevealBottomVertical;
				result = UpdateDialogDataResult.eUsingDialogDataUpdated;
			}
			// Enabling depends on the data as now stored, so it must run after either direction.
			this.SetDataToFields(windowProps, rSide);
			this.updatingDialogData = false;
			return result;
		}
		#endregion

		#region event handlers
		private void OnCboRevealSide_SelectedIndexChanged(object sender, EventArgs e) {
			// Switching sides only reloads that side's values. Edits made to the previous side
			// must already be stored by a change event before the switch.
			this.UpdateDialogData(false);
		}

		/// <summary>
		/// Without UseObjectSize the sizes stay as typed. With it, a model whose extents are
		/// 0.78126 in x and 1.18 in z gives width 0.7813 and height 1.18.
		/// </summary>
		private void OnCatalogFileSelector_FileChanged(object sender, FileChangedEventArgs e) {
			// With UseObjectSize the model's own extents set width (x) and height (z), rounded to
			// 4 decimals.
			if(e.UseObjectSize) {
				ISceneNode node = SceneManager.LoadSceneNode(e.FileName);
				if (node != null) {
					Vector3 extends = node.GetWorldExtends();
					if(extends != null) {
						this.edtWidth.Value = Util.Round(extends.x, 4);
						this.edtHeight.Value = Util.Round(extends.z, 4);
					}
				}
			}
			// The page change is reported for every file change, whether or not the sizes were
			// replaced.
			OnDialogPageChanged(this, null);
		}
		#endregion

		#region SetDataToFields
		/// <summary>
		/// Reads the properties rather than the controls, so after a write it reflects the values
		/// just stored. A height position that is neither parapet height nor clearance height
		/// leaves both height editors disabled.
		/// </summary>
		private void SetDataToFields(BaseRoofWindowProperties windowProps, BaseRoofWindowProperties.RevealSide rSide)
		{
			// Only the height field that belongs to the chosen height position is editable.
			this.edtParapetHeight.Enabled			= windowProps.HeightPosition			== BaseRoofWindowProperties.HeightPositionType.eParapetHeight;
			this.edtClearanceHeight.Enabled			= windowProps.HeightPosition			== BaseRoofWindowProperties.HeightPositionType.eClearanceHeight;
			// The angle is only editable when the selected side uses angle cutting.
			this.numAngle.Enabled					= windowProps.RevealTypes[(int)rSide]	== (int)BaseRoofWindowProperties.RevealType.eAngleCutting;
			// Both check box values are written on every update whatever the side; the side only
			// decides whether each box can be edited.
			this.chkAlwaysHorizontal.Enabled		= rSide									== BaseRoofWindowProperties.RevealSide.eOutside;
			this.chkAlwaysVertical.Enabled			= rSide									== BaseRoofWindowProperties.RevealSide.eBottom;
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Captions, sizes and positions come from the page's resources through ApplyResources; the
		/// code here sets names, item values and numeric value types.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofWindowPropertiesPage));
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.optHeight = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.edtClearanceHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtParapetHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.grpElement = new System.Windows.Forms.GroupBox();
			this.catalogFileSelector = new Brivelin.CyGUI.Controls.CatalogFileSelector();
			this.lblFile = new System.Windows.Forms.Label();
			this.grpReveal = new System.Windows.Forms.GroupBox();
			this.chkAlwaysHorizontal = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkAlwaysVertical = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numAngle = new Brivelin.CyGUI.Controls.NumericEditor();
			this.optRevealSide = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.lblRevealSide = new System.Windows.Forms.Label();
			this.cboRevealSide = new System.Windows.Forms.ComboBox();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtClearanceHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
			this.grpElement.SuspendLayout();
			this.grpReveal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optRevealSide)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.optHeight);
			this.grpDimensions.Controls.Add(this.edtClearanceHeight);
			this.grpDimensions.Controls.Add(this.edtParapetHeight);
			this.grpDimensions.Controls.Add(this.edtHeight);
			this.grpDimensions.Controls.Add(this.edtWidth);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.lblWidth);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			// 
			// optHeight
			// 
			this.optHeight.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem6.DataValue = 0;
			resources.ApplyResources(valueListItem6, "valueListItem6");
			valueListItem7.DataValue = 1;
			resources.ApplyResources(valueListItem7, "valueListItem7");
			valueListItem8.DataValue = 2;
			resources.ApplyResources(valueListItem8, "valueListItem8");
			this.optHeight.Items.AddRange(new Infragistics.Win.ValueListItem[] {
				valueListItem6,
				valueListItem7,
				valueListItem8});
			this.optHeight.ItemSpacingVertical = 6;
			resources.ApplyResources(this.optHeight, "optHeight");
			this.optHeight.Name = "optHeight";
			this.optHeight.TextIndentation = 2;
			// 
			// edtClearanceHeight
			// 
			this.edtClearanceHeight.BackColor = System.Drawing.Color.Transparent;
			this.edtClearanceHeight.LabelWidth = 24;
			resources.ApplyResources(this.edtClearanceHeight, "edtClearanceHeight");
			this.edtClearanceHeight.Name = "edtClearanceHeight";
			this.edtClearanceHeight.Value = 1D;
			this.edtClearanceHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eLength;
			// 
			// edtParapetHeight
			// 
			this.edtParapetHeight.BackColor = System.Drawing.Color.Transparent;
			this.edtParapetHeight.LabelWidth = 24;
			resources.ApplyResources(this.edtParapetHeight, "edtParapetHeight");
			this.edtParapetHeight.Name = "edtParapetHeight";
			this.edtParapetHeight.Value = 1D;
			this.edtParapetHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eLength;
			// 
			// edtHeight
			// 
			this.edtHeight.BackColor = System.Drawing.Color.Transparent;
			this.edtHeight.LabelWidth = 24;
			resources.ApplyResources(this.edtHeight, "edtHeight");
			this.edtHeight.Name = "edtHeight";
			this.edtHeight.Value = 1D;
			this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eLength;
			// 
			// edtWidth
			// 
			this.edtWidth.BackColor = System.Drawing.Color.Transparent;
			this.edtWidth.LabelWidth = 24;
			resources.ApplyResources(this.edtWidth, "edtWidth");
			this.edtWidth.Name = "edtWidth";
			this.edtWidth.Value = 1D;
			this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eLength;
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
			this.grpElement.Controls.Add(this.catalogFileSelector);
			this.grpElement.Controls.Add(this.lblFile);
			resources.ApplyResources(this.grpElement, "grpElement");
			this.grpElement.Name = "grpElement";
			// 
			// catalogFileSelector
			// 
			this.catalogFileSelector.Category = Brivelin.CyGUI.Controls.CatalogCategoryType.eRoofWindow;
			resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
			this.catalogFileSelector.Name = "catalogFileSelector";
			this.catalogFileSelector.SplitButton = false;
			// 
			// lblFile
			// 
			resources.ApplyResources(this.lblFile, "lblFile");
			this.lblFile.Name = "lblFile";
			// 
			// grpReveal
			// 
			this.grpReveal.Controls.Add(this.chkAlwaysHorizontal);
			this.grpReveal.Controls.Add(this.chkAlwaysVertical);
			this.grpReveal.Controls.Add(this.numAngle);
			this.grpReveal.Controls.Add(this.optRevealSide);
			this.grpReveal.Controls.Add(this.lblRevealSide);
			this.grpReveal.Controls.Add(this.cboRevealSide);
			resources.ApplyResources(this.grpReveal, "grpReveal");
			this.grpReveal.Name = "grpReveal";
			// 
			// chkAlwaysHorizontal
			// 
			resources.ApplyResources(this.chkAlwaysHorizontal, "chkAlwaysHorizontal");
			this.chkAlwaysHorizontal.Name = "chkAlwaysHorizontal";
			// 
			// chkAlwaysVertical
			// 
			resources.ApplyResources(this.chkAlwaysVertical, "chkAlwaysVertical");
			this.chkAlwaysVertical.Name = "chkAlwaysVertical";
			// 
			// numAngle
			// 
			this.numAngle.BackColor = System.Drawing.Color.Transparent;
			this.numAngle.LabelWidth = 24;
			resources.ApplyResources(this.numAngle, "numAngle");
			this.numAngle.Name = "numAngle";
			this.numAngle.Value = 1D;
			this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eAngle;
			// 
			// optRevealSide
			// 
			this.optRevealSide.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem9.DataValue = 0;
			resources.ApplyResources(valueListItem9, "valueListItem9");
			valueListItem10.DataValue = 1;
			resources.ApplyResources(valueListItem10, "valueListItem10");
			this.optRevealSide.Items.AddRange(new Infragistics.Win.ValueListItem[] {
				valueListItem9,
				valueListItem10});
			this.optRevealSide.ItemSpacingVertical = 2;
			resources.ApplyResources(this.optRevealSide, "optRevealSide");
			this.optRevealSide.Name = "optRevealSide";
			// 
			// lblRevealSide
			// 
			resources.ApplyResources(this.lblRevealSide, "lblRevealSide");
			this.lblRevealSide.Name = "lblRevealSide";
			// 
			// cboRevealSide
			// 
			this.cboRevealSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboRevealSide, "cboRevealSide");
			this.cboRevealSide.Items.AddRange(new object[] {
				resources.GetString("cboRevealSide.Items"),
				resources.GetString("cboRevealSide.Items1"),
				resources.GetString("cboRevealSide.Items2"),
				resources.GetString("cboRevealSide.Items3")});
			this.cboRevealSide.Name = "cboRevealSide";
			// 
			// RoofWindowPropertiesPage
			// 
			this.Controls.Add(this.grpReveal);
			this.Controls.Add(this.grpElement);
			this.Controls.Add(this.grpDimensions);
			this.Name = "RoofWindowPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.optHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtClearanceHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
			this.grpElement.ResumeLayout(false);
			this.grpElement.PerformLayout();
			this.grpReveal.ResumeLayout(false);
			this.grpReveal.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optRevealSide)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
