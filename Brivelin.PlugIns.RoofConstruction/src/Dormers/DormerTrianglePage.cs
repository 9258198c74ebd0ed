/*
 * Edits separate left and right roof pitches of a dormer on a page whose Data must be a
 * DormerBaseProperties. In both directions each editor maps to the first crease of its own
 * section, SecLeft or SecRight, so the two sides may hold different pitches.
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
	public class DormerTrianglePage : CyUserDialogPage
	{
		Label labelL;
		NumericEditor editGradientL;
		Label label2;
		NumericEditor editGradientR;
		UltraGroupBox grpCommon;
		System.ComponentModel.IContainer components;

		public DormerTrianglePage()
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
			// The finally block resets updatingDialogData even if indexing a section's RoofCreases
			// throws, so the page does not stay locked.
			try
			{
				if (updateDialogData == false)
				{
					editGradientL.Value = _dormer.SecLeft.RoofCreases[0].Pitch;
					editGradientR.Value = _dormer.SecRight.RoofCreases[0].Pitch;
					result = UpdateDialogDataResult.FromBase;
				}
				else
				{
					_dormer.SecLeft.RoofCreases[0].Pitch = editGradientL.Value;
					_dormer.SecRight.RoofCreases[0].Pitch = editGradientR.Value;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DormerTrianglePage));
			this.labelL = new System.Windows.Forms.Label();
			this.editGradientL = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label2 = new System.Windows.Forms.Label();
			this.editGradientR = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpCommon = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.editGradientL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editGradientR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).BeginInit();
			this.grpCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// labelL
			// 
			resources.ApplyResources(this.labelL, "label1");
			this.labelL.Name = "label1";
			// 
			// editGradientL
			// 
			this.editGradientL.BackColor = System.Drawing.Color.Transparent;
			this.editGradientL.DecimalPlaces = -4;
			resources.ApplyResources(this.editGradientL, "numGradientLeft");
			this.editGradientL.MaxValue = 1000D;
			this.editGradientL.MinValue = -1000D;
			this.editGradientL.Name = "numGradientLeft";
			this.editGradientL.Value = 1D;
			this.editGradientL.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			this.editGradientL.Leave += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// editGradientR
			// 
			this.editGradientR.BackColor = System.Drawing.Color.Transparent;
			this.editGradientR.DecimalPlaces = -4;
			resources.ApplyResources(this.editGradientR, "numGradientRight");
			this.editGradientR.MaxValue = 1000D;
			this.editGradientR.MinValue = -1000D;
			this.editGradientR.Name = "numGradientRight";
			this.editGradientR.Value = 1D;
			this.editGradientR.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			this.editGradientR.Leave += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.editGradientL);
			this.grpCommon.Controls.Add(this.labelL);
			this.grpCommon.Controls.Add(this.editGradientR);
			this.grpCommon.Controls.Add(this.label2);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			// 
			// DormerTrianglePage
			// 
			this.Controls.Add(this.grpCommon);
			this.Name = "DormerTrianglePage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.editGradientL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editGradientR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).EndInit();
			this.grpCommon.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Both editors report on Leave, so a pitch change is passed on once focus leaves the
		/// field, not on each keystroke. Events raised while loading are dropped.
		/// </summary>
		private void DialogPageValueChanged(object sender, EventArgs e)
		{
			if (updatingDialogData)
				return;
			this.OnDialogPageChanged(sender, e);
		}
	}
}
