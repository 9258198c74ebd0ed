/*
 * Edits a dormer's width, optional top width, local X/Y position, eaves break and side overhang,
 * on a page whose Data must be a DormerBaseProperties. UpdateDialogData(false) loads the object
 * into the controls, and UpdateDialogData(true) stores the controls back. Both directions end by
 * clamping the top width to the width. DialogPageValueChanged ignores control events while the
 * inherited updatingDialogData flag is set, so values written during loading are not reported as
 * user edits.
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
	public class DormerMainPage : CyUserDialogPage
	{
		Label labelWidth;
		NumericEditor editWidth;
		Label label;
		Label label2;
		NumericEditor editPositionX;
		NumericEditor editPositionY;
		NumericEditor editWidthTop;
		UltraGroupBox grpCommon;
		UltraCheckEditor chkEavesBreak;
		UltraCheckEditor chkWidthOnTop;
		UltraGroupBox boxEavesBreak;
		Label lblSideOverhang;
		NumericEditor numSideOverhang;
		Label lblEavesBreak;
		System.ComponentModel.IContainer components;

		public DormerMainPage()
		{
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Reentrant calls return Nothing. A Data object of another type returns Error, and the
		/// flag is cleared before returning.
		/// </summary>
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
			this.lblEavesBreak.Visible = true;
			this.chkEavesBreak.Visible = true;
			this.boxEavesBreak.Visible = true;
			// Visible reads false while the page or its parent tab is not displayed, so loading
			// and storing do not depend on it.
			UpdateDialogDataResult result;
			if (updateDialogData == false)
			{
				// Top width can be edited only for TrapezUp and TrapezUp2 dormers. For every other
				// type both controls stay disabled.
				this.chkWidthOnTop.Enabled = false;
				this.editWidthTop.Enabled = false;
				if (_dormer.Typ == eDormerTypes.TrapezUp || _dormer.Typ == eDormerTypes.TrapezUp2)
				{
					this.chkWidthOnTop.Enabled = true;
					this.editWidthTop.Enabled = true;
				}
				this.chkEavesBreak.Checked = _dormer.EavesBreak;
				// Synced here because DialogPageValueChanged returns early while the flag is set,
				// so it would not enable or disable the group box during loading.
				this.boxEavesBreak.Enabled = this.chkEavesBreak.Checked;
				numSideOverhang.Value = _dormer.SideOverhang;
				editWidth.Value = _dormer.Width;
				chkWidthOnTop.Checked = _dormer.WithWidthTop;
				editWidthTop.Value = _dormer.WidthTop;
				editPositionX.Value = _dormer.LocalPosition.x;
				editPositionY.Value = _dormer.LocalPosition.y;
				result = UpdateDialogDataResult.FromBase;
			}
			else
			{
				_dormer.Width = editWidth.Value;
				_dormer.WithWidthTop = chkWidthOnTop.Checked;
				// With the check cleared, WidthTop keeps its previous value. SideOverhang below
				// follows the same rule with EavesBreak.
				if (_dormer.WithWidthTop)
					_dormer.WidthTop = editWidthTop.Value;
				_dormer.LocalPosition.x = editPositionX.Value;
				_dormer.LocalPosition.y = editPositionY.Value;
				_dormer.EavesBreak = this.chkEavesBreak.Checked;
				if (_dormer.EavesBreak)
					_dormer.SideOverhang = numSideOverhang.Value;
				result = UpdateDialogDataResult.ToBase;
			}
			// Runs after either direction, and only if the last load enabled the top-width check.
			// For example, Width 2.0 with WidthTop 2.5 leaves WidthTop at 2.0 on the dormer.
			if (this.chkWidthOnTop.Enabled)
			{
				this.editWidthTop.Enabled = _dormer.WithWidthTop;
				if (_dormer.WithWidthTop && _dormer.WidthTop > _dormer.Width)
					_dormer.WidthTop = _dormer.Width;
			}
			updatingDialogData = false;
			return result;
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DormerMainPage));
			this.editWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.labelWidth = new System.Windows.Forms.Label();
			this.editPositionX = new Brivelin.CyGUI.Controls.NumericEditor();
			this.editPositionY = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label2 = new System.Windows.Forms.Label();
			this.label = new System.Windows.Forms.Label();
			this.editWidthTop = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpCommon = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblEavesBreak = new System.Windows.Forms.Label();
			this.chkEavesBreak = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.boxEavesBreak = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblSideOverhang = new System.Windows.Forms.Label();
			this.numSideOverhang = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkWidthOnTop = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.editWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editPositionX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editPositionY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editWidthTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).BeginInit();
			this.grpCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.boxEavesBreak)).BeginInit();
			this.boxEavesBreak.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSideOverhang)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// editWidth
			// 
			this.editWidth.BackColor = System.Drawing.Color.Transparent;
			this.editWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.editWidth, "numWidth");
			this.editWidth.MaxValue = 1000D;
			this.editWidth.MinValue = -1000D;
			this.editWidth.Name = "numWidth";
			this.editWidth.Value = 1D;
			this.editWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.editWidth.Leave += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// labelWidth
			// 
			resources.ApplyResources(this.labelWidth, "label1");
			this.labelWidth.Name = "label1";
			// 
			// editPositionX
			// 
			this.editPositionX.BackColor = System.Drawing.Color.Transparent;
			this.editPositionX.DecimalPlaces = -4;
			resources.ApplyResources(this.editPositionX, "numDisX");
			this.editPositionX.MaxValue = 1000D;
			this.editPositionX.MinValue = -1000D;
			this.editPositionX.Name = "numDisX";
			this.editPositionX.Value = 1D;
			this.editPositionX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.editPositionX.Leave += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// editPositionY
			// 
			this.editPositionY.BackColor = System.Drawing.Color.Transparent;
			this.editPositionY.DecimalPlaces = -4;
			resources.ApplyResources(this.editPositionY, "numDisY");
			this.editPositionY.MaxValue = 1000D;
			this.editPositionY.MinValue = -1000D;
			this.editPositionY.Name = "numDisY";
			this.editPositionY.Value = 1D;
			this.editPositionY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.editPositionY.Leave += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label
			// 
			resources.ApplyResources(this.label, "label3");
			this.label.Name = "label3";
			// 
			// editWidthTop
			// 
			this.editWidthTop.BackColor = System.Drawing.Color.Transparent;
			this.editWidthTop.DecimalPlaces = -4;
			resources.ApplyResources(this.editWidthTop, "numWidthTop");
			this.editWidthTop.MaxValue = 1000D;
			this.editWidthTop.MinValue = -1000D;
			this.editWidthTop.Name = "numWidthTop";
			this.editWidthTop.Value = 1D;
			this.editWidthTop.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.editWidthTop.Leave += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.lblEavesBreak);
			this.grpCommon.Controls.Add(this.chkEavesBreak);
			this.grpCommon.Controls.Add(this.boxEavesBreak);
			this.grpCommon.Controls.Add(this.chkWidthOnTop);
			this.grpCommon.Controls.Add(this.label);
			this.grpCommon.Controls.Add(this.label2);
			this.grpCommon.Controls.Add(this.editPositionY);
			this.grpCommon.Controls.Add(this.editPositionX);
			this.grpCommon.Controls.Add(this.labelWidth);
			this.grpCommon.Controls.Add(this.editWidth);
			this.grpCommon.Controls.Add(this.editWidthTop);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			// 
			// lblEavesBreak
			// 
			resources.ApplyResources(this.lblEavesBreak, "lblEavesBreak");
			this.lblEavesBreak.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEavesBreak.Name = "lblEavesBreak";
			// 
			// chkEavesBreak
			// 
			resources.ApplyResources(this.chkEavesBreak, "chkEavesBreak");
			this.chkEavesBreak.Name = "chkEavesBreak";
			this.chkEavesBreak.CheckedChanged += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// boxEavesBreak
			// 
			this.boxEavesBreak.Controls.Add(this.lblSideOverhang);
			this.boxEavesBreak.Controls.Add(this.numSideOverhang);
			resources.ApplyResources(this.boxEavesBreak, "boxEavesBreak");
			this.boxEavesBreak.Name = "boxEavesBreak";
			// 
			// lblSideOverhang
			// 
			resources.ApplyResources(this.lblSideOverhang, "lblSideOverhang");
			this.lblSideOverhang.Name = "lblSideOverhang";
			// 
			// numSideOverhang
			// 
			this.numSideOverhang.BackColor = System.Drawing.Color.Transparent;
			this.numSideOverhang.DecimalPlaces = -4;
			resources.ApplyResources(this.numSideOverhang, "numSideOverhang");
			this.numSideOverhang.MaxValue = 1000D;
			this.numSideOverhang.MinValue = -1000D;
			this.numSideOverhang.Name = "numSideOverhang";
			this.numSideOverhang.Value = 1D;
			this.numSideOverhang.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.numSideOverhang.ValueChanged += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// chkWidthOnTop
			// 
			resources.ApplyResources(this.chkWidthOnTop, "chkWidthOnTop");
			this.chkWidthOnTop.Name = "chkWidthOnTop";
			this.chkWidthOnTop.CheckedChanged += new System.EventHandler(this.DialogPageValueChanged);
			// 
			// DormerMainPage
			// 
			this.Controls.Add(this.grpCommon);
			this.Name = "DormerMainPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.editWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editPositionX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editPositionY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editWidthTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).EndInit();
			this.grpCommon.ResumeLayout(false);
			this.grpCommon.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.boxEavesBreak)).EndInit();
			this.boxEavesBreak.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numSideOverhang)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Editors report on Leave, while the checkboxes and the side overhang report on every
		/// change. Only the eaves-break box needs local syncing before the change is passed on.
		/// </summary>
		private void DialogPageValueChanged(object sender, EventArgs e)
		{
			if (updatingDialogData)
				return;

			if (sender == chkEavesBreak)
				boxEavesBreak.Enabled = chkEavesBreak.Checked;

			this.OnDialogPageChanged(sender, e);
		}
	}
}
