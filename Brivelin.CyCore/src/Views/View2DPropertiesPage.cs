/*
 * Edits a View2DProperties object as one page of a dialog, covering its name, scale, mesh
 * representation and, for section views only, section options. OnInitDialogPage shows the section
 * controls and binds the previews to the data's clip objects. UpdateDialogData then moves values
 * between the controls and the data in either direction, using GetScaleIndex to map a scale onto
 * the preset list. The scale is either a combo preset or a free numeric value, chosen by a
 * checkbox.
 */
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyCore.Views
{
	public class View2DPropertiesPage : CyUserDialogPage
	{
		public View2DPropertiesPage()
		{
			InitializeComponent();
			// The preset scales, in the order of the items of the scale list.
			this.scales = new double[] { 200, 100, 50, 25, 20, 10 };
		}

		/// <summary>
		/// Searched by GetScaleIndex and indexed with the combo's SelectedIndex in
		/// UpdateDialogData, so its length must match the six combo items.
		/// </summary>
		private readonly double[] scales;

		private readonly System.ComponentModel.IContainer components;

		private Label lblName;

		private UltraTextEditor edtName;

		private UltraGroupBox grpScale;

		private UltraCheckEditor chkScaleEdit;

		private ComboBox cboScale;

		private Label lblScale;

		/// <summary>
		/// Limited to 1 to 10000 in InitializeComponent, and read back only while free entry is
		/// checked.
		/// </summary>
		private NumericEditor numScale;

		private UltraGroupBox grpMeshRepr;

		private UltraCheckEditor chkExactRepr;

		/// <summary>
		/// Only this button's state is written back as Contour3DObjects, and rbtnMesh is set to its
		/// inverse when the data is loaded.
		/// </summary>
		private RadioButton rbtnContour;

		private RadioButton rbtnMesh;

		private UltraGroupBox grpSectionOptions;

		private UltraGroupBox grpSectionRepr;

		private UltraCheckEditor chkSectionHiddenLine;

		private Label lblFillProps;

		private FillPropertiesPreview prvFillProps;

		private Label lblLineProps;

		private LinePropertiesPreview prvLineProps;

		private UltraCheckEditor chkApplyClipFillProps;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// The section controls are only shown for section data. The previews are bound to the
			// data's own clip objects, so edits there act on them directly.
			View2DProperties view2DProperties = base.Data as View2DProperties;
			if (view2DProperties != null && view2DProperties.SectionView)
			{
				this.grpSectionOptions.Visible = true;
				this.chkSectionHiddenLine.Visible = true;
				this.grpSectionRepr.Visible = true;
				this.lblLineProps.Visible = true;
				this.prvLineProps.Visible = true;
				this.lblFillProps.Visible = true;
				this.prvFillProps.Visible = true;
				this.prvLineProps.LineProperties = view2DProperties.ClipLineProps;
				this.prvFillProps.FillProperties = view2DProperties.ClipFillProps;
				this.chkApplyClipFillProps.Visible = true;
			}
			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// Guards against re-entry from control events raised while values are being transferred.
		/// True copies controls to data, false copies data to controls.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (this.updatingDialogData)
			{
				// A nested call changes nothing and reports Unchanged.
				return UpdateDialogDataResult.Unchanged;
			}
			View2DProperties view2DProperties = base.Data as View2DProperties;
			if (view2DProperties == null)
			{
				return UpdateDialogDataResult.ParentNotFound;
			}
			// Set before any control is written, because those writes raise the change events
			// wired to OnDialogPageChanged.
			this.updatingDialogData = true;
			UpdateDialogDataResult result;
			if (updateDialogData)
			{
				view2DProperties.ObjectName = this.edtName.Text;
				// With no selection, index 0 is used, so the first entry of scales is taken.
				int scaleIndex = this.cboScale.SelectedIndex;
				if (scaleIndex < 0)
				{
					scaleIndex = 0;
				}
				if (this.chkScaleEdit.Checked)
				{
					// The preset index computed above is ignored in this branch.
					view2DProperties.Scale = this.numScale.Value;
				}
				else
				{
					// scales must have an entry for every combo item, in the same order.
					view2DProperties.Scale = this.scales[scaleIndex];
				}
				view2DProperties.Exact3DObjects = this.chkExactRepr.Checked;
				view2DProperties.Contour3DObjects = this.rbtnContour.Checked;
				// Section options are only read or written for section views, because their
				// controls are shown only for them.
				if (view2DProperties.SectionView)
				{
					view2DProperties.SectionHiddenLine = this.chkSectionHiddenLine.Checked;
					view2DProperties.ApplyClipFillPropsGenerally = this.chkApplyClipFillProps.Checked;
				}
				result = UpdateDialogDataResult.Changed;
			}
			else
			{
				this.edtName.Text = view2DProperties.ObjectName;
				// For example, a scale of 100 gives index 1. A scale of 75 gives -1, which clears
				// the combo selection, and free entry is then checked below.
				this.cboScale.SelectedIndex = this.GetScaleIndex(view2DProperties.Scale);
				this.numScale.Value = view2DProperties.Scale;
				// A scale that matches no preset switches to free entry so the exact value is
				// kept.
				if (this.cboScale.SelectedIndex < 0)
				{
					// Only ever set to true here, so a scale that matches a preset leaves an
					// earlier free-entry choice checked.
					this.chkScaleEdit.Checked = true;
				}
				this.chkExactRepr.Checked = view2DProperties.Exact3DObjects;
				this.rbtnContour.Checked = view2DProperties.Contour3DObjects;
				// Both buttons are set explicitly rather than relying on the radio group to clear
				// the other one.
				this.rbtnMesh.Checked = !view2DProperties.Contour3DObjects;
				if (view2DProperties.SectionView)
				{
					this.chkSectionHiddenLine.Checked = view2DProperties.SectionHiddenLine;
					this.chkApplyClipFillProps.Checked = view2DProperties.ApplyClipFillPropsGenerally;
				}
				result = UpdateDialogDataResult.ChangesTransferred;
			}
			// Runs after either transfer, so the enabled state always follows the current
			// free-entry checkbox.
			this.cboScale.Enabled = !this.chkScaleEdit.Checked;
			this.numScale.Enabled = this.chkScaleEdit.Checked;
			// Contour or mesh can only be chosen when exact representation is on.
			this.rbtnContour.Enabled = this.chkExactRepr.Checked;
			this.rbtnMesh.Enabled = this.chkExactRepr.Checked;
			this.updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Compares with NearEqual, so small rounding differences still match a preset. Returns -1
		/// when nothing matches.
		/// </summary>
		private int GetScaleIndex(double curScale)
		{
			// A linear search in which the first near match wins.
			for (int i = 0; i < this.scales.Length; i++)
			{
				if (Util.NearEqual(this.scales[i], curScale))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Creates the controls, applies their texts and layout from the resources and wires their
		/// change events to OnDialogPageChanged. The six combo item strings come from the resources
		/// and must pair with the scales entries by position.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Brivelin.CyCore.Views.View2DPropertiesPage));
			this.lblName = new Label();
			this.edtName = new UltraTextEditor();
			this.grpScale = new UltraGroupBox();
			this.chkScaleEdit = new UltraCheckEditor();
			this.cboScale = new ComboBox();
			this.lblScale = new Label();
			this.numScale = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpMeshRepr = new UltraGroupBox();
			this.chkExactRepr = new UltraCheckEditor();
			this.rbtnContour = new RadioButton();
			this.rbtnMesh = new RadioButton();
			this.grpSectionOptions = new UltraGroupBox();
			this.grpSectionRepr = new UltraGroupBox();
			this.chkApplyClipFillProps = new UltraCheckEditor();
			this.lblFillProps = new Label();
			this.prvFillProps = new FillPropertiesPreview();
			this.lblLineProps = new Label();
			this.prvLineProps = new LinePropertiesPreview();
			this.chkSectionHiddenLine = new UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)this.edtName).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.grpScale).BeginInit();
			this.grpScale.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.numScale).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.grpMeshRepr).BeginInit();
			this.grpMeshRepr.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.grpSectionOptions).BeginInit();
			this.grpSectionOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.grpSectionRepr).BeginInit();
			this.grpSectionRepr.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			base.SuspendLayout();
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			resources.ApplyResources(this.edtName, "edtName");
			this.edtName.Name = "edtName";
			this.edtName.TextChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.grpScale.Controls.Add(this.chkScaleEdit);
			this.grpScale.Controls.Add(this.cboScale);
			this.grpScale.Controls.Add(this.lblScale);
			this.grpScale.Controls.Add(this.numScale);
			resources.ApplyResources(this.grpScale, "grpScale");
			this.grpScale.Name = "grpScale";
			resources.ApplyResources(this.chkScaleEdit, "chkScaleEdit");
			this.chkScaleEdit.Name = "chkScaleEdit";
			this.chkScaleEdit.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.cboScale.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboScale, "cboScale");
			this.cboScale.Items.AddRange(new object[]
			{
				resources.GetString("cboScale.Items"),
				resources.GetString("cboScale.Items1"),
				resources.GetString("cboScale.Items2"),
				resources.GetString("cboScale.Items3"),
				resources.GetString("cboScale.Items4"),
				resources.GetString("cboScale.Items5")
			});
			this.cboScale.Name = "cboScale";
			this.cboScale.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			resources.ApplyResources(this.lblScale, "lblScale");
			this.lblScale.Name = "lblScale";
			this.numScale.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numScale, "numScale");
			this.numScale.MaxValue = 10000.0;
			this.numScale.MinValue = 1.0;
			this.numScale.Name = "numScale";
			this.numScale.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numScale.Value = 1.0;
			this.grpMeshRepr.Controls.Add(this.chkExactRepr);
			this.grpMeshRepr.Controls.Add(this.rbtnContour);
			this.grpMeshRepr.Controls.Add(this.rbtnMesh);
			resources.ApplyResources(this.grpMeshRepr, "grpMeshRepr");
			this.grpMeshRepr.Name = "grpMeshRepr";
			resources.ApplyResources(this.chkExactRepr, "chkExactRepr");
			this.chkExactRepr.Name = "chkExactRepr";
			this.chkExactRepr.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			resources.ApplyResources(this.rbtnContour, "rbtnContour");
			this.rbtnContour.Name = "rbtnContour";
			this.rbtnContour.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			resources.ApplyResources(this.rbtnMesh, "rbtnMesh");
			this.rbtnMesh.Name = "rbtnMesh";
			this.rbtnMesh.TabStop = true;
			this.grpSectionOptions.Controls.Add(this.grpSectionRepr);
			this.grpSectionOptions.Controls.Add(this.chkSectionHiddenLine);
			resources.ApplyResources(this.grpSectionOptions, "grpSectionOptions");
			this.grpSectionOptions.Name = "grpSectionOptions";
			this.grpSectionRepr.Controls.Add(this.chkApplyClipFillProps);
			this.grpSectionRepr.Controls.Add(this.lblFillProps);
			this.grpSectionRepr.Controls.Add(this.prvFillProps);
			this.grpSectionRepr.Controls.Add(this.lblLineProps);
			this.grpSectionRepr.Controls.Add(this.prvLineProps);
			resources.ApplyResources(this.grpSectionRepr, "grpSectionRepr");
			this.grpSectionRepr.Name = "grpSectionRepr";
			resources.ApplyResources(this.chkApplyClipFillProps, "chkApplyClipFillProps");
			this.chkApplyClipFillProps.Name = "chkApplyClipFillProps";
			this.chkApplyClipFillProps.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			resources.ApplyResources(this.lblFillProps, "lblFillProps");
			this.lblFillProps.Name = "lblFillProps";
			this.prvFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prvFillProps.FillProperties = null;
			resources.ApplyResources(this.prvFillProps, "prvFillProps");
			this.prvFillProps.Name = "prvFillProps";
			resources.ApplyResources(this.lblLineProps, "lblLineProps");
			this.lblLineProps.Name = "lblLineProps";
			this.prvLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvLineProps, "prvLineProps");
			this.prvLineProps.Name = "prvLineProps";
			resources.ApplyResources(this.chkSectionHiddenLine, "chkSectionHiddenLine");
			this.chkSectionHiddenLine.Name = "chkSectionHiddenLine";
			this.chkSectionHiddenLine.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			base.Controls.Add(this.grpSectionOptions);
			base.Controls.Add(this.grpMeshRepr);
			base.Controls.Add(this.grpScale);
			base.Controls.Add(this.edtName);
			base.Controls.Add(this.lblName);
			base.Name = "View2DPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)this.edtName).EndInit();
			((System.ComponentModel.ISupportInitialize)this.grpScale).EndInit();
			this.grpScale.ResumeLayout(false);
			this.grpScale.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.numScale).EndInit();
			((System.ComponentModel.ISupportInitialize)this.grpMeshRepr).EndInit();
			this.grpMeshRepr.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.grpSectionOptions).EndInit();
			this.grpSectionOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.grpSectionRepr).EndInit();
			this.grpSectionRepr.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
