/*
 * Shows and edits the 2D settings of a plan child: its scale, whether that scale is fixed, how 3D
 * objects are represented, and hidden-line handling for section views. UpdateDialogData moves
 * values in either direction between the PlanChild2DProperties object held in Data and the
 * controls, while the controls' change handlers report edits through OnDialogPageChanged. The
 * scale is either one of six presets picked in cboScale and mapped by index into scaleValues, or a
 * free value typed into numScale while chkScaleEdit is checked.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
	/// <summary>
	/// CyUserDialogPage derivate.
	/// </summary>
	public class PlanChild2DPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Scale values.
		/// </summary>
		private double[] scaleValues;

		/// <summary>
		/// Builds the page's controls; the preset scales follow the items of the scale list.
		/// </summary>
		public PlanChild2DPropertiesPage()
		{
			InitializeComponent();
			// Entry i must match item i of cboScale, so both need the same order and count; for
			// example, item 2 stands for 50.
			this.scaleValues = new double[] { 200, 100, 50, 25, 20, 10 };
		}



		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// When updateDialogData is true the controls are written into the properties; otherwise
		/// the properties are loaded into the controls. The updatingDialogData flag stays raised
		/// for the whole transfer, so any call that arrives while it is set gets
		/// UpdateDialogDataNotAllowed instead of overwriting data.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (updatingDialogData)
			{
				//  update dialog data not allowed now!
				return UpdateDialogDataResult.UpdateDialogDataNotAllowed;
			}

			PlanChild2DProperties properties = (Data as PlanChild2DProperties);
			if (properties == null)
				return UpdateDialogDataResult.DialogDataInValid;

			// The section controls are shown only for section views, and their value is read and
			// written below under the same condition.
			if (properties.SectionView)
			{
				this.grpSectionOptions.Visible = true;
				this.chkSectionHiddenLine.Visible = true;
			}


			updatingDialogData = true;
			UpdateDialogDataResult result;
			if (updateDialogData)
			{
				// Fetch dialog data and store in data.
				int index = this.cboScale.SelectedIndex;
				// With nothing selected and free editing off, the first preset is used, so the
				// stored scale becomes 200.
				if (index < 0) index = 0;

				if (this.chkScaleEdit.Checked)
					properties.Scale = this.numScale.Value;
				else
					properties.Scale = this.scaleValues[index];

				properties.FixedScale = this.chkFixedScale.Checked;
				properties.Exact3DObjects = chkExactRepr.Checked;
				properties.Contour3DObjects = rbtnContour.Checked;

				if (properties.SectionView)
				{
					properties.SectionHiddenLine = this.chkSectionHiddenLine.Checked;
				}

				result = UpdateDialogDataResult.DataUpdated;
			}
			else
			{
				// Set dialog data
				this.cboScale.SelectedIndex = this.GetScaleIndex(properties.Scale);
				this.numScale.Value = properties.Scale;

				// A scale that matches no preset, such as 30, gives index -1 and switches to free
				// editing, with the value already placed in numScale.
				if (this.cboScale.SelectedIndex < 0) chkScaleEdit.Checked = true;

				this.chkFixedScale.Checked = properties.FixedScale;
				chkExactRepr.Checked = properties.Exact3DObjects;
				// Contour and mesh only apply to exact representation, so they start disabled when
				// it is off; chkExactRepr_CheckedChanged switches them later.
				if (!properties.Exact3DObjects)
				{
					this.rbtnContour.Enabled = false;
					this.rbtnMesh.Enabled = false;
				}

				rbtnContour.Checked = properties.Contour3DObjects;
				rbtnMesh.Checked = !properties.Contour3DObjects;

				if (properties.SectionView)
				{
					this.chkSectionHiddenLine.Checked = properties.SectionHiddenLine;
				}

				result = UpdateDialogDataResult.DataSet;
			}

			// Runs after either direction so that only one of the preset list and the free editor
			// can be used.
			this.cboScale.Enabled = !this.chkScaleEdit.Checked;
			this.numScale.Enabled = this.chkScaleEdit.Checked;


			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Returns the zero-based index for the given scale.
		/// </summary>
		private int GetScaleIndex(double scale)
		{
			// Compares with NearEqual rather than ==, so a stored scale with rounding noise still
			// finds its preset. Returns -1 when no preset matches.
			for (int i = 0; i < this.scaleValues.Length; i++)
			{
				if (Brivelin.CyMath.Util.NearEqual(this.scaleValues[i], scale))
				{
					return i;
				}
			}
			return -1;
		}


		#region Initialize Component

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanChild2DPropertiesPage));
			this.grpScale = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkFixedScale = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkScaleEdit = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.cboScale = new System.Windows.Forms.ComboBox();
			this.lblScale = new System.Windows.Forms.Label();
			this.numScale = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpSectionOptions = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkSectionHiddenLine = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.grpMeshRepr = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkExactRepr = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.rbtnContour = new System.Windows.Forms.RadioButton();
			this.rbtnMesh = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.grpScale)).BeginInit();
			this.grpScale.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScale)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpSectionOptions)).BeginInit();
			this.grpSectionOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpMeshRepr)).BeginInit();
			this.grpMeshRepr.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpScale
			// 
			this.grpScale.Controls.Add(this.chkFixedScale);
			this.grpScale.Controls.Add(this.chkScaleEdit);
			this.grpScale.Controls.Add(this.cboScale);
			this.grpScale.Controls.Add(this.lblScale);
			this.grpScale.Controls.Add(this.numScale);
			resources.ApplyResources(this.grpScale, "grpScale");
			this.grpScale.Name = "grpScale";
			// 
			// chkFixedScale
			// 
			resources.ApplyResources(this.chkFixedScale, "chkFixedScale");
			this.chkFixedScale.Name = "chkFixedScale";
			this.chkFixedScale.CheckedChanged += new System.EventHandler(this.chkFixedScale_CheckedChanged);
			// 
			// chkScaleEdit
			// 
			resources.ApplyResources(this.chkScaleEdit, "chkScaleEdit");
			this.chkScaleEdit.Name = "chkScaleEdit";
			this.chkScaleEdit.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// cboScale
			// 
			this.cboScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboScale, "cboScale");
			this.cboScale.Items.AddRange(new object[] {
            resources.GetString("cboScale.Items"),
            resources.GetString("cboScale.Items1"),
            resources.GetString("cboScale.Items2"),
            resources.GetString("cboScale.Items3"),
            resources.GetString("cboScale.Items4"),
            resources.GetString("cboScale.Items5")});
			this.cboScale.Name = "cboScale";
			this.cboScale.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// lblScale
			// 
			resources.ApplyResources(this.lblScale, "lblScale");
			this.lblScale.Name = "lblScale";
			// 
			// numScale
			// 
			this.numScale.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numScale, "numScale");
			this.numScale.MaxValue = 10000D;
			this.numScale.MinValue = 1D;
			this.numScale.Name = "numScale";
			this.numScale.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// grpSectionOptions
			// 
			this.grpSectionOptions.Controls.Add(this.chkSectionHiddenLine);
			resources.ApplyResources(this.grpSectionOptions, "grpSectionOptions");
			this.grpSectionOptions.Name = "grpSectionOptions";
			// 
			// chkSectionHiddenLine
			// 
			resources.ApplyResources(this.chkSectionHiddenLine, "chkSectionHiddenLine");
			this.chkSectionHiddenLine.Name = "chkSectionHiddenLine";
			this.chkSectionHiddenLine.CheckedChanged += new System.EventHandler(this.chkSectionHiddenLine_CheckedChanged);
			// 
			// grpMeshRepr
			// 
			this.grpMeshRepr.Controls.Add(this.chkExactRepr);
			this.grpMeshRepr.Controls.Add(this.rbtnContour);
			this.grpMeshRepr.Controls.Add(this.rbtnMesh);
			resources.ApplyResources(this.grpMeshRepr, "grpMeshRepr");
			this.grpMeshRepr.Name = "grpMeshRepr";
			// 
			// chkExactRepr
			// 
			resources.ApplyResources(this.chkExactRepr, "chkExactRepr");
			this.chkExactRepr.Name = "chkExactRepr";
			this.chkExactRepr.CheckedChanged += new System.EventHandler(this.chkExactRepr_CheckedChanged);
			// 
			// rbtnContour
			// 
			resources.ApplyResources(this.rbtnContour, "rbtnContour");
			this.rbtnContour.Name = "rbtnContour";
			this.rbtnContour.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// rbtnMesh
			// 
			resources.ApplyResources(this.rbtnMesh, "rbtnMesh");
			this.rbtnMesh.Name = "rbtnMesh";
			this.rbtnMesh.TabStop = true;
			// 
			// PlanChild2DPropertiesPage
			// 
			this.Controls.Add(this.grpSectionOptions);
			this.Controls.Add(this.grpMeshRepr);
			this.Controls.Add(this.grpScale);
			this.Name = "PlanChild2DPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpScale)).EndInit();
			this.grpScale.ResumeLayout(false);
			this.grpScale.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpSectionOptions)).EndInit();
			this.grpSectionOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpMeshRepr)).EndInit();
			this.grpMeshRepr.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion Initialize Component

		#region Declarations

		private Infragistics.Win.Misc.UltraGroupBox grpScale;
		private System.Windows.Forms.Label lblScale;
		private UltraCheckEditor chkScaleEdit;
		private System.Windows.Forms.ComboBox cboScale;
		private Brivelin.CyGUI.Controls.NumericEditor numScale;
		private Infragistics.Win.Misc.UltraGroupBox grpSectionOptions;
		private UltraCheckEditor chkSectionHiddenLine;
		private Infragistics.Win.Misc.UltraGroupBox grpMeshRepr;
		private UltraCheckEditor chkExactRepr;
		private System.Windows.Forms.RadioButton rbtnContour;
		private System.Windows.Forms.RadioButton rbtnMesh;
		private UltraCheckEditor chkFixedScale;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Events

		#endregion  Events

		private void chkExactRepr_CheckedChanged(object sender, EventArgs e)
		{
			rbtnContour.Enabled = chkExactRepr.Checked;
			rbtnMesh.Enabled = chkExactRepr.Checked;
			base.OnDialogPageChanged(sender, e);
		}

		private void chkSectionView_CheckedChanged(object sender, EventArgs e)
		{
			base.OnDialogPageChanged(sender, e);
		}

		private void chkSectionHiddenLine_CheckedChanged(object sender, EventArgs e)
		{
			base.OnDialogPageChanged(sender, e);
		}

		private void chkFixedScale_CheckedChanged(object sender, EventArgs e)
		{
			base.OnDialogPageChanged(sender, e);
		}
	}
}
