/*
 * Edits one roof pitch shared by both dormer sections, plus the capped-wing setting, on a page
 * whose Data must be a DormerBaseProperties. Loading reads only the first crease pitch of the left
 * section. Storing writes the one edited pitch to the first crease of both sections, so left and
 * right always end up equal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyMath;
using Brivelin.CyAEC.Controls;
using Brivelin.CyAEC.Elements.Roof;


namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	public class DormerTrapezPage : CyUserDialogPage
	{
		Label label5;
		NumericEditor editGradient;
		UltraGroupBox grpCommon;
		UltraCheckEditor chkCappedWing;
		System.ComponentModel.IContainer components;

		public DormerTrapezPage()
		{
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (updatingDialogData)
				return UpdateDialogDataResult.Nothing;
			updatingDialogData = true;
			DormerBaseProperties _dormer = base.Data as DormerBaseProperties;
			if (_dormer == null)
			{
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}
			UpdateDialogDataResult result;
			// The finally block clears the guard flag even if indexing RoofCreases throws, so
			// later loads and stores are not blocked.
			try
			{
				if (updateDialogData == false)
				{
					editGradient.Value = _dormer.SecLeft.RoofCreases[0].Pitch;
					chkCappedWing.Checked = _dormer.CappedWing;
					result = UpdateDialogDataResult.FromBase;
				}
				else
				{
					// For example, entering 40 sets both SecLeft.RoofCreases[0].Pitch and
					// SecRight.RoofCreases[0].Pitch to 40.
					_dormer.SecLeft.RoofCreases[0].Pitch = editGradient.Value;
					_dormer.SecRight.RoofCreases[0].Pitch = editGradient.Value;
					_dormer.CappedWing = chkCappedWing.Checked;
					result = UpdateDialogDataResult.ToBase;
				}
			}
			finally
			{
				updatingDialogData = false;
			}
			return result;
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DormerTrapezPage));
			this.label5 = new System.Windows.Forms.Label();
			this.editGradient = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkCappedWing = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.grpCommon = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.editGradient)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).BeginInit();
			this.grpCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label2");
			this.label5.Name = "label2";
			// 
			// editGradient
			// 
			this.editGradient.BackColor = System.Drawing.Color.Transparent;
			this.editGradient.DecimalPlaces = -4;
			resources.ApplyResources(this.editGradient, "numGradient");
			this.editGradient.MaxValue = 1000D;
			this.editGradient.MinValue = -1000D;
			this.editGradient.Name = "numGradient";
			this.editGradient.Value = 1D;
			this.editGradient.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			this.editGradient.Leave += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// chkCappedWing
			// 
			resources.ApplyResources(this.chkCappedWing, "chkCappedWing");
			this.chkCappedWing.Name = "chkCappedWing";
			this.chkCappedWing.CheckedChanged += new System.EventHandler(this.chkCappedWing_CheckedChanged);
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.editGradient);
			this.grpCommon.Controls.Add(this.label5);
			this.grpCommon.Controls.Add(this.chkCappedWing);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			// 
			// DormerTrapezPage
			// 
			this.Controls.Add(this.grpCommon);
			this.Name = "DormerTrapezPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.editGradient)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).EndInit();
			this.grpCommon.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		private void DialogPageValueChanged(object sender, EventArgs e)
		{
			if (updatingDialogData)
				return;
			this.OnDialogPageChanged(sender, e);
		}

		/// <summary>
		/// Routes through DialogPageValueChanged, so checkbox changes made while loading are
		/// ignored as well.
		/// </summary>
		private void chkCappedWing_CheckedChanged(object sender, EventArgs e)
		{
			this.DialogPageValueChanged(sender, e);
		}
	}
}
