/*
 * Edits a point-of-view tool's settings: height, angle, field of view and orthographic mode,
 * whether the result goes to a new view or an existing view map, and whether all views are
 * updated. OnInitDialogPage lists the names of the data's view maps in the combo in the same order
 * as ViewMaps, so a combo index doubles as a ViewMaps index. UpdateDialogData copies values
 * between the controls and the ToolPOVData in either direction. Every control change goes to
 * OnNonVisualParamChanged, and while updatingDialogData is set, a nested UpdateDialogData call
 * returns Ignored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// Summary description for ToolPOVDataPage.
	/// </summary>
	public class ToolPOVDataPage : CyUserDialogPage
	{
		public ToolPOVDataPage()
		{
			InitializeComponent();

			// The viewpoint's fields and the choice of view hand their edits to the data, so the
			// dialog's OK gives the tool what was entered.
			EventHandler changed = new EventHandler(OnNonVisualParamChanged);
			this.numHeight.ValueChanged += changed;
			this.numAngle.ValueChanged += changed;
			this.numFOV.ValueChanged += changed;
			this.chkOrtho.CheckedChanged += changed;
			this.radioNew.CheckedChanged += changed;
			this.radioAvailable.CheckedChanged += changed;
			this.comboViews.SelectedIndexChanged += changed;
			this.checkAllViews.CheckedChanged += changed;
		}

		#region Private Members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		
		private Infragistics.Win.Misc.UltraGroupBox groupCommon;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkOrtho;
		private NumericEditor numHeight;
		private System.Windows.Forms.Label lblHeight;
		private NumericEditor numAngle;
		private System.Windows.Forms.Label lblAngle;
		private Infragistics.Win.Misc.UltraGroupBox grpInput;
		private System.Windows.Forms.RadioButton radioAvailable;
		private System.Windows.Forms.RadioButton radioNew;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkAllViews;
		private System.Windows.Forms.ComboBox comboViews;
		private NumericEditor numFOV;
		private System.Windows.Forms.Label lblOpeningAngle;
		#endregion

		#region Protected Methods
		
		/// <summary>
		/// Handler for <see cref="BaseDialogPage.OnInitDialogPage"/> event of the <see cref="CyUserDialogPage"/>.
		/// </summary>
		/// <steroetype>Overrides</steroetype>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			ToolPOVData data = this.Data as ToolPOVData;
			if (data != null)
			{
				foreach (IViewMap map in data.ViewMaps)
				{
					comboViews.Items.Add(map.View.ViewName);
				}
				// With no view maps the combo stays empty and no selection is made.
				if (comboViews.Items.Count > 0)
				{
					// The flag marks the selection changes below as made by the page, so an
					// UpdateDialogData reached from them returns Ignored.
					this.updatingDialogData = true;
					if (data.TargetViewMap != null)
					{
						// IndexOf gives -1 if the target is not in ViewMaps, which leaves the
						// combo without a selection.
						comboViews.SelectedIndex = data.ViewMaps.IndexOf(data.TargetViewMap);
						radioAvailable.Checked = true;
					}
					else
					{
						comboViews.SelectedIndex = 0;
					}
					this.updatingDialogData = false;
				}
			}
			base.OnInitDialogPage (sender, e);
		}
 
		/// <summary>
		/// function to be called on updating the dialog.
		/// 
		/// </summary>
		/// <param name="updateDialogData">TRUE to save the values within the dialog to the <see cref="CyDialogPage.Data"/>; false to retrieve the values within the <see cref="CyDialogPage.Data"/> and write them to the values within the dialog</param>
		/// <method></method>
		/// <CreateAutomatically/>
		protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.Ignored;
			}
			
			ToolPOVData data = this.Data as ToolPOVData;
			if (data == null)
			{
				return UpdateDialogDataResult.Failed;
			}

			// The flag is set only after the data check, so a Failed return leaves it clear.
			updatingDialogData = true;
			UpdateDialogDataResult retVal;
			if (updateDialogData)
			{
				data.Height = numHeight.Value;
				data.Angle = numAngle.Value;
				data.FieldOfView = numFOV.Value;
				data.Ortho = chkOrtho.Checked;
				data.UpdateAll = checkAllViews.Checked;
				// radioNew takes precedence: a new view means no target map, whatever the combo
				// shows.
				if (radioNew.Checked)
				{
					data.TargetViewMap = null;
				}
				else if (comboViews.SelectedIndex >= 0)
				{
					// This relies on comboViews holding one item per view map in the same order;
					// when no item is selected SelectedIndex is -1 and the current target view
					// map is kept.
					data.TargetViewMap = data.ViewMaps[comboViews.SelectedIndex];
				}
				retVal = UpdateDialogDataResult.WrittenSuccessful;
			}
			else
			{
				numHeight.Value = data.Height;
				numAngle.Value = data.Angle;
				numFOV.Value = data.FieldOfView;
				chkOrtho.Checked = data.Ortho;
				checkAllViews.Checked = data.UpdateAll;
				
				// A target that is set while there are no view maps is still shown as a new view.
				if (data.TargetViewMap == null || data.ViewMaps.Count == 0)
				{
					radioNew.Checked = true;
				}
				else
				{
					radioAvailable.Checked = true;
				}
				// Without view maps, neither choosing an existing view nor updating all views can
				// be selected.
				radioAvailable.Enabled = data.ViewMaps.Count > 0;
				checkAllViews.Enabled = data.ViewMaps.Count > 0;
				retVal = UpdateDialogDataResult.ReadSuccessful;
			}
			UpdateControls();
			updatingDialogData = false;
			return retVal;
		}
		#endregion
		
		#region Private Methods
		
		private void UpdateControls()
		{
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolPOVDataPage));
			this.groupCommon = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkOrtho = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numHeight = new NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.numAngle = new NumericEditor();
			this.lblAngle = new System.Windows.Forms.Label();
			this.grpInput = new Infragistics.Win.Misc.UltraGroupBox();
			this.radioNew = new System.Windows.Forms.RadioButton();
			this.radioAvailable = new System.Windows.Forms.RadioButton();
			this.comboViews = new System.Windows.Forms.ComboBox();
			this.checkAllViews = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numFOV = new NumericEditor();
			this.lblOpeningAngle = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.groupCommon)).BeginInit();
			this.groupCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpInput)).BeginInit();
			this.grpInput.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFOV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// groupCommon
			this.groupCommon.Controls.Add(this.numFOV);
			this.groupCommon.Controls.Add(this.lblOpeningAngle);
			this.groupCommon.Controls.Add(this.numAngle);
			this.groupCommon.Controls.Add(this.lblAngle);
			this.groupCommon.Controls.Add(this.chkOrtho);
			this.groupCommon.Controls.Add(this.numHeight);
			this.groupCommon.Controls.Add(this.lblHeight);
			resources.ApplyResources(this.groupCommon, "groupCommon");
			this.groupCommon.Name = "groupCommon";
			// chkOrtho
			resources.ApplyResources(this.chkOrtho, "chkOrtho");
			this.chkOrtho.Name = "chkOrtho";
			// numHeight
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MaxValue = ((double)(10));
			this.numHeight.Name = "numHeight";
			this.numHeight.Value = ((double)(1.75));
			this.numHeight.ValueType = NumericValueType.Linear;
			// lblHeight
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// numAngle
			this.numAngle.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numAngle, "numAngle");
			this.numAngle.MaxValue = ((double)(0.7853981633974483));
			this.numAngle.MinValue = -0.7853981633974483;
			this.numAngle.Name = "numAngle";
			this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angular;
			// lblAngle
			resources.ApplyResources(this.lblAngle, "lblAngle");
			this.lblAngle.Name = "lblAngle";
			// grpInput
			this.grpInput.Controls.Add(this.checkAllViews);
			this.grpInput.Controls.Add(this.comboViews);
			this.grpInput.Controls.Add(this.radioAvailable);
			this.grpInput.Controls.Add(this.radioNew);
			resources.ApplyResources(this.grpInput, "grpInput");
			this.grpInput.Name = "grpInput";
			// radioNew
			resources.ApplyResources(this.radioNew, "radioNew");
			this.radioNew.Name = "radioNew";
			this.radioNew.TabStop = true;
			this.radioNew.UseVisualStyleBackColor = true;
			// radioAvailable
			resources.ApplyResources(this.radioAvailable, "radioAvailable");
			this.radioAvailable.Name = "radioAvailable";
			this.radioAvailable.TabStop = true;
			this.radioAvailable.UseVisualStyleBackColor = true;
			// comboViews
			this.comboViews.FormattingEnabled = true;
			resources.ApplyResources(this.comboViews, "comboViews");
			this.comboViews.Name = "comboViews";
			// checkAllViews
			resources.ApplyResources(this.checkAllViews, "checkAllViews");
			this.checkAllViews.Name = "checkAllViews";
			// numFOV
			this.numFOV.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numFOV, "numFOV");
			this.numFOV.MaxValue = 3.125;
			this.numFOV.MinValue = 0.045;
			this.numFOV.Name = "numFOV";
			this.numFOV.Value = 0.7853981633974483;
			this.numFOV.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angular;
			// lblOpeningAngle
			resources.ApplyResources(this.lblOpeningAngle, "lblOpeningAngle");
			this.lblOpeningAngle.Name = "lblOpeningAngle";
			// ToolPOVDataPage
			this.Controls.Add(this.grpInput);
			this.Controls.Add(this.groupCommon);
			this.Name = "ToolPOVDataPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.groupCommon)).EndInit();
			this.groupCommon.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpInput)).EndInit();
			this.grpInput.ResumeLayout(false);
			this.grpInput.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFOV)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion /* "Component Designer generated code" */
		#endregion
	}
}
