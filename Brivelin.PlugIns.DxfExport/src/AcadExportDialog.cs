/*
 * Shows a modal export dialog for a drawing that is bound to an AcadExportData object: you pick
 * one of the 18 formats, the export options, the layers ("foils") and the object types. The two
 * selection controls and the view control's first load all lead to UpdateView. UpdateView rebuilds
 * the preview, the "selected/total" entity count and the width and height of the selection's
 * bounding box. UpdateDialogData moves state between the data object and the controls in both
 * directions, and a guard flag stops it from re-entering itself. Closing with OK is refused while
 * the selection contains no entities.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Controls;
using Brivelin.CyCore.Views;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo.IO;
using Brivelin.PlugIns.DxfExport.Controls;

namespace Brivelin.PlugIns.DxfExport {
	/// <summary>
	/// Brivelin AcadExportDialog class
	/// </summary>
	public class AcadExportDialog : CyDialog {
		private GroupBox grpDimensions;
		private GroupBox grpPreview;
		private View2DControl view2DControl;
		private GroupBox grpCommon;
		private Label lblElementCountValue;
		private Label lblElementCount;
		private Label lblFormat;
		private Label lblHeight;
		private Label lblWidth;
		private NumericEditor numHeight;
		private NumericEditor numWidth;
		private TabControl tabControl;
		private TabPage tabPageLayer;
		private TabPage tabPageBlocks;
		private Button btnFoilInvert;
		private Button btnFoilNone;
		private Button btnFoilAll;
		private Button btnTypesInvert;
		private Button btnTypesNone;
		private Button btnTypesAll;
		private FoilSelectionListBox foilSelectionListBox;
		private CategoriesTree typeSelectionTree;
		private ComboBox cboFormat;
		private ExportOptionsSelector exportOptionsSelector;
		private IContainer components;

		/// <summary>
		/// Creates a new AcadExportDialog object.
		/// </summary>
		public AcadExportDialog() : base (DialogCreateFlags.Modal | DialogCreateFlags.Apply)
		{
			InitializeComponent();
			// The view control can only scale and zoom after it has loaded, so the first preview
			// waits for this event instead of being built here.
			view2DControl.Loaded += new EventHandler(OnViewControlLoaded);
			// Changing either the layer checks or the type checks goes to the same OnDialogChanged
			// handler.
			foilSelectionListBox.FoilSelectionChanged += new EventHandler(OnDialogChanged);
			typeSelectionTree.CheckedTypesChanged += new EventHandler(OnDialogChanged);
		}

		/// <summary>
		/// Disposes all components that cannot be disposed from outside.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the child controls are released by
			// base.Dispose.
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Overrides base method, sets data to the user interface.
		/// </summary>
		protected override void OnInitDialog(object sender, CyInitDialogEventArgs e) {
			AcadExportData data = Data as AcadExportData;
			// With no AcadExportData the format list stays empty, so InitFileType later finds no
			// match and leaves the combo with no selection.
			if (data != null) {
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR09_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR10_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR12_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR12_dwg));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR13_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR13_dwg));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR14_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.AcR14_dwg));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2000_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2000_dwg));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2004_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2004_dwg));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2007_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2007_dwg));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2010_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2010_dwg));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2013_dxf));
				cboFormat.Items.Add(new AcadFileTypeItem(AcadFileType.Ac2013_dwg));
				// Makes the drop-down tall enough for all 18 entries, so the list opens without a
				// scrollbar.
				cboFormat.DropDownHeight = cboFormat.ItemHeight * cboFormat.Items.Count;
				exportOptionsSelector.ExportOptions = data.ExportOptions;
				typeSelectionTree.CheckedTypes = data.TypeSelection;
			}
			base.OnInitDialog(sender, e);
		}

		#region Update Data

		/// <summary>
		/// Updates the user interface or the data object.
		/// </summary>
		/// <param name="updateDialogData">
		/// Set it to true, if dialog data is to be updated,
		/// otherwise set it to false, if the user interface is to be updated.
		/// </param>
		/// <returns>An enum value that describes if and what has been updated.</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// Code that runs during an update, such as a change event raised by setting a control,
			// can call back into this method; the flag turns that nested call into a no-op.
			if (updatingDialogData) {
				return UpdateDialogDataResult.NoUpdate;
			}
			AcadExportData data = Data as AcadExportData;
			if (data == null) {
				return UpdateDialogDataResult.Error;
			}
			updatingDialogData = true;
			UpdateDialogDataResult result;
			if (updateDialogData) {
				// user interface --> data object
				data.ApplyExportOptions();
				UpdateView();
				result = UpdateDialogDataResult.Updated;
			} else {
				// data object --> user interface
				InitFileType(data.FileType);
				foilSelectionListBox.FoilSelection = data.FoilSelection;
				result = UpdateDialogDataResult.UpdatedInterface;
			}
			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Overrides base method to perform additional data checks before closing the dialog.
		/// </summary>
		protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e) {
			base.OnFinishingDialog(sender, e);
			// Cancel and other results close without the content check.
			if (e.Result != DialogResult.OK) {
				return;
			}
			AcadExportData data = Data as AcadExportData;
			if (data != null && data.SelectedEntityCount == 0) {
				MessageBox.Show(ResourceHelper.GetString("msgNoContent"), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Cancelling keeps the dialog open so the user can change the layer or type
				// selection.
				e.Cancel = true;
			}
		}

		#endregion Update Data

		private void OnViewControlLoaded(object sender, EventArgs e) {
			AcadExportData data = Data as AcadExportData;
			if (data != null) {
				// The view scale must be set before UpdateView calls ZoomAll, or the fit is
				// computed at the wrong scale.
				view2DControl.ViewManScale = data.ViewManScale;
			}
			UpdateView();
			// A new delegate for the same instance and method compares equal, so this unsubscribes
			// the handler and the setup runs only once.
			view2DControl.Loaded -= new EventHandler(OnViewControlLoaded);
		}

		// operates like UpdateDialogData, but only updates user interface and does *not* change the data object.
		private void UpdateView() {
			AcadExportData data = Data as AcadExportData;
			if (data == null) {
				return;
			}
			//
			// create preview
			//
			view2DControl.DisableUpdate();
			try {
				view2DControl.ClearView();
				view2DControl.Add(data.SelectedV2DObjects.Copy(), false);
			} finally {
				view2DControl.EnableUpdate(false);
				view2DControl.ZoomAll();
				view2DControl.Refresh();
			}
			//
			// entity count
			//
			lblElementCountValue.Text = string.Format("{0}/{1}", data.SelectedEntityCount, data.EntityCount);
			//
			// bounding box
			//
			V2DBoundingBox bbox = data.SelectedV2DObjects.GetBoundingBox();
			// The width and height editors are read-only (Editable = false) and only report the
			// size of the selection's extent.
			numWidth.Value = bbox.Width;
			numHeight.Value = bbox.Height;
		}

		private void OnFormatChanged(object sender, EventArgs e) {
			AcadExportData data = Data as AcadExportData;
			AcadFileTypeItem item = cboFormat.SelectedItem as AcadFileTypeItem;
			// SelectedItem is null after InitFileType finds no match (index -1), so the file type
			// is left unchanged in that case.
			if (data != null && item != null) {
				data.FileType = item.FileType;
			}
		}

		private void OnExportOptionsChanged(object sender, ExportOptionsChangedEventArgs e) {
		}

		// selection buttons (foil list)
		private void OnSelectAllLayers(object sender, EventArgs e) { foilSelectionListBox.SelectAll(); }
		private void OnSelectNoLayers(object sender, EventArgs e) { foilSelectionListBox.SelectNone(); }
		private void OnInvertLayers(object sender, EventArgs e) { foilSelectionListBox.SelectionInvert(); }

		// selection buttons (type selection)
		private void OnSelectAllTypes(object sender, EventArgs e) { typeSelectionTree.SelectAll(); }
		private void OnSelectNoTypes(object sender, EventArgs e) { typeSelectionTree.SelectNone(); }
		private void OnInvertTypes(object sender, EventArgs e) { typeSelectionTree.SelectionInvert(); }

		private void InitFileType(AcadFileType fileType) {
			int index = -1;
			// A linear search by file type: for Ac2000_dxf it stops at index 8, the ninth entry
			// added in OnInitDialog.
			for (int i = 0; i < cboFormat.Items.Count; i++) {
				AcadFileTypeItem item = cboFormat.Items[i] as AcadFileTypeItem;
				if (item != null && item.FileType == fileType) {
					index = i;
					break;
				}
			}
			// If no item matches, -1 clears the combo's selection.
			cboFormat.SelectedIndex = index;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The buttons call the select all, none and invert handlers of their list, and the format
		/// combo calls OnFormatChanged. SetChildIndex(…, 0) is called in turn for each group, so
		/// tabControl, set last, ends up in front.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AcadExportDialog));
			grpDimensions = new GroupBox();
			numHeight = new NumericEditor();
			numWidth = new NumericEditor();
			lblHeight = new Label();
			lblWidth = new Label();
			grpPreview = new GroupBox();
			view2DControl = new View2DControl();
			grpCommon = new GroupBox();
			cboFormat = new ComboBox();
			lblElementCountValue = new Label();
			lblElementCount = new Label();
			lblFormat = new Label();
			tabControl = new TabControl();
			tabPageLayer = new TabPage();
			foilSelectionListBox = new FoilSelectionListBox();
			btnFoilInvert = new Button();
			btnFoilNone = new Button();
			btnFoilAll = new Button();
			tabPageBlocks = new TabPage();
			typeSelectionTree = new CategoriesTree();
			btnTypesInvert = new Button();
			btnTypesNone = new Button();
			btnTypesAll = new Button();
			exportOptionsSelector = new ExportOptionsSelector();
			grpDimensions.SuspendLayout();
			((ISupportInitialize)numHeight).BeginInit();
			((ISupportInitialize)numWidth).BeginInit();
			grpPreview.SuspendLayout();
			((ISupportInitialize)view2DControl).BeginInit();
			grpCommon.SuspendLayout();
			tabControl.SuspendLayout();
			tabPageLayer.SuspendLayout();
			tabPageBlocks.SuspendLayout();
			SuspendLayout();
			//
			// grpDimensions
			//
			grpDimensions.Controls.Add(numHeight);
			grpDimensions.Controls.Add(numWidth);
			grpDimensions.Controls.Add(lblHeight);
			grpDimensions.Controls.Add(lblWidth);
			resources.ApplyResources(grpDimensions, "grpDimensions");
			grpDimensions.Name = "grpDimensions";
			grpDimensions.TabStop = false;
			//
			// numHeight
			//
			numHeight.BackColor = Color.Transparent;
			numHeight.Editable = false;
			numHeight.LabelWidth = 24;
			resources.ApplyResources(numHeight, "numHeight");
			numHeight.MaxValue = 2e+09;
			numHeight.Name = "numHeight";
			numHeight.ValueType = NumericValueType.Length;
			//
			// numWidth
			//
			numWidth.BackColor = Color.Transparent;
			numWidth.Editable = false;
			numWidth.LabelWidth = 24;
			resources.ApplyResources(numWidth, "numWidth");
			numWidth.MaxValue = 2e+09;
			numWidth.Name = "numWidth";
			numWidth.ValueType = NumericValueType.Length;
			//
			// lblHeight
			//
			resources.ApplyResources(lblHeight, "lblHeight");
			lblHeight.Name = "lblHeight";
			//
			// lblWidth
			//
			resources.ApplyResources(lblWidth, "lblWidth");
			lblWidth.Name = "lblWidth";
			//
			// grpPreview
			//
			grpPreview.Controls.Add(view2DControl);
			resources.ApplyResources(grpPreview, "grpPreview");
			grpPreview.Name = "grpPreview";
			grpPreview.TabStop = false;
			//
			// view2DControl
			//
			view2DControl.BackColor = Color.White;
			view2DControl.BorderStyle = BorderStyle.FixedSingle;
			resources.ApplyResources(view2DControl, "view2DControl");
			view2DControl.Name = "view2DControl";
			//
			// grpCommon
			//
			grpCommon.Controls.Add(exportOptionsSelector);
			grpCommon.Controls.Add(cboFormat);
			grpCommon.Controls.Add(lblElementCountValue);
			grpCommon.Controls.Add(lblElementCount);
			grpCommon.Controls.Add(lblFormat);
			resources.ApplyResources(grpCommon, "grpCommon");
			grpCommon.Name = "grpCommon";
			grpCommon.TabStop = false;
			//
			// cboFormat
			//
			cboFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			cboFormat.FormattingEnabled = true;
			resources.ApplyResources(cboFormat, "cboFormat");
			cboFormat.Name = "cboFormat";
			cboFormat.SelectedIndexChanged += new EventHandler(OnFormatChanged);
			//
			// lblElementCountValue
			//
			resources.ApplyResources(lblElementCountValue, "lblElementCountValue");
			lblElementCountValue.Name = "lblElementCountValue";
			//
			// lblElementCount
			//
			resources.ApplyResources(lblElementCount, "lblElementCount");
			lblElementCount.Name = "lblElementCount";
			//
			// lblFormat
			//
			resources.ApplyResources(lblFormat, "lblFormat");
			lblFormat.Name = "lblFormat";
			//
			// tabControl
			//
			tabControl.Controls.Add(tabPageLayer);
			tabControl.Controls.Add(tabPageBlocks);
			resources.ApplyResources(tabControl, "tabControl");
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			//
			// tabPageLayer
			//
			tabPageLayer.Controls.Add(foilSelectionListBox);
			tabPageLayer.Controls.Add(btnFoilInvert);
			tabPageLayer.Controls.Add(btnFoilNone);
			tabPageLayer.Controls.Add(btnFoilAll);
			resources.ApplyResources(tabPageLayer, "tabPageLayer");
			tabPageLayer.Name = "tabPageLayer";
			tabPageLayer.UseVisualStyleBackColor = true;
			//
			// foilSelectionListBox
			//
			foilSelectionListBox.CheckOnClick = true;
			foilSelectionListBox.FormattingEnabled = true;
			resources.ApplyResources(foilSelectionListBox, "foilSelectionListBox");
			foilSelectionListBox.Name = "foilSelectionListBox";
			//
			// btnFoilInvert
			//
			resources.ApplyResources(btnFoilInvert, "btnFoilInvert");
			btnFoilInvert.Name = "btnFoilInvert";
			btnFoilInvert.UseVisualStyleBackColor = true;
			btnFoilInvert.Click += new EventHandler(OnInvertLayers);
			//
			// btnFoilNone
			//
			resources.ApplyResources(btnFoilNone, "btnFoilNone");
			btnFoilNone.Name = "btnFoilNone";
			btnFoilNone.UseVisualStyleBackColor = true;
			btnFoilNone.Click += new EventHandler(OnSelectNoLayers);
			//
			// btnFoilAll
			//
			resources.ApplyResources(btnFoilAll, "btnFoilAll");
			btnFoilAll.Name = "btnFoilAll";
			btnFoilAll.UseVisualStyleBackColor = true;
			btnFoilAll.Click += new EventHandler(OnSelectAllLayers);
			//
			// tabPageBlocks
			//
			tabPageBlocks.Controls.Add(typeSelectionTree);
			tabPageBlocks.Controls.Add(btnTypesInvert);
			tabPageBlocks.Controls.Add(btnTypesNone);
			tabPageBlocks.Controls.Add(btnTypesAll);
			resources.ApplyResources(tabPageBlocks, "tabPageBlocks");
			tabPageBlocks.Name = "tabPageBlocks";
			tabPageBlocks.UseVisualStyleBackColor = true;
			//
			// typeSelectionTree
			//
			typeSelectionTree.ExtendedCheckBoxes = true;
			resources.ApplyResources(typeSelectionTree, "typeSelectionTree");
			typeSelectionTree.Name = "typeSelectionTree";
			//
			// btnTypesInvert
			//
			resources.ApplyResources(btnTypesInvert, "btnTypesInvert");
			btnTypesInvert.Name = "btnTypesInvert";
			btnTypesInvert.UseVisualStyleBackColor = true;
			btnTypesInvert.Click += new EventHandler(OnInvertTypes);
			//
			// btnTypesNone
			//
			resources.ApplyResources(btnTypesNone, "btnTypesNone");
			btnTypesNone.Name = "btnTypesNone";
			btnTypesNone.UseVisualStyleBackColor = true;
			btnTypesNone.Click += new EventHandler(OnSelectNoTypes);
			//
			// btnTypesAll
			//
			resources.ApplyResources(btnTypesAll, "btnTypesAll");
			btnTypesAll.Name = "btnTypesAll";
			btnTypesAll.UseVisualStyleBackColor = true;
			btnTypesAll.Click += new EventHandler(OnSelectAllTypes);
			//
			// exportOptionsSelector
			//
			resources.ApplyResources(exportOptionsSelector, "exportOptionsSelector");
			exportOptionsSelector.Name = "exportOptionsSelector";
			exportOptionsSelector.ExportOptionsChanged += new ExportOptionsChangedEventHandler(OnExportOptionsChanged);
			//
			// AcadExportDialog
			//
			resources.ApplyResources(this, "$this");
			Controls.Add(tabControl);
			Controls.Add(grpCommon);
			Controls.Add(grpDimensions);
			Controls.Add(grpPreview);
			Name = "AcadExportDialog";
			Controls.SetChildIndex(grpPreview, 0);
			Controls.SetChildIndex(grpDimensions, 0);
			Controls.SetChildIndex(grpCommon, 0);
			Controls.SetChildIndex(tabControl, 0);
			grpDimensions.ResumeLayout(false);
			grpDimensions.PerformLayout();
			((ISupportInitialize)numHeight).EndInit();
			((ISupportInitialize)numWidth).EndInit();
			grpPreview.ResumeLayout(false);
			((ISupportInitialize)view2DControl).EndInit();
			grpCommon.ResumeLayout(false);
			grpCommon.PerformLayout();
			tabControl.ResumeLayout(false);
			tabPageLayer.ResumeLayout(false);
			tabPageBlocks.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
