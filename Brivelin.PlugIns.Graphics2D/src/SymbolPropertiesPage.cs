/*
 * Edits a symbol's width and height, which can be tied by its aspect ratio. UpdateDialogData loads
 * or writes back the SymbolProperties in Data. When the ratio is kept, it then recomputes the
 * unkept dimension and shows it, and UpdateState enables the matching controls. All handlers share
 * the updatingDialogData flag, so control changes made by code do not re-enter them.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.Graphics2D
{
	/**StyleGuideCs.Redesigned**/
	public class SymbolPropertiesPage : CyUserDialogPage
	{
		private RadioButton optKeepHeight;
		private RadioButton optKeepWidth;
		private CheckBox chkKeepAspectRatio;
		private Label lblHeight;
		private NumericEditor numHeight;
		private NumericEditor numWidth;
		private Label lblWidth;
		private GroupBox grpDimensions;
		private readonly Container components;

		public SymbolPropertiesPage()
		{
			InitializeComponent();
			// Each control reports its change to the page, which writes the values back (UpdateDialogData).
			numWidth.ValueChanged += new EventHandler(OnDialogPageChanged);
			numHeight.ValueChanged += new EventHandler(OnDialogPageChanged);
			chkKeepAspectRatio.CheckedChanged += new EventHandler(OnDialogPageChanged);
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

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A nested call raised by the control changes below returns NoData here.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.NoData;
			}

			SymbolProperties props = this.Data as SymbolProperties;
			if (props == null)
			{
				return UpdateDialogDataResult.NoProperty;
			}

			this.updatingDialogData = true;
			UpdateDialogDataResult result;

			if (!updateDialogData)
			{
				numWidth.Value = props.Width;
				numHeight.Value = props.Height;
				chkKeepAspectRatio.Checked = props.KeepAspectRatio;
				optKeepWidth.Checked = props.KeepWidth;
				// The two options are always shown opposite, so keep-height is checked whenever
				// KeepWidth is false.
				optKeepHeight.Checked = !props.KeepWidth;

				result = UpdateDialogDataResult.Updated;
			}
			else
			{
				props.Width = numWidth.Value;
				props.Height = numHeight.Value;
				props.KeepAspectRatio = chkKeepAspectRatio.Checked;
				props.KeepWidth = optKeepWidth.Checked;

				result = UpdateDialogDataResult.Transferred;
			}

			// This runs in both directions while the flag is still set, so rewriting the editors
			// does not start another update.
			if (CalculateProportionalDimensions(props))
			{
				numWidth.Value = props.Width;
				numHeight.Value = props.Height;
			}

			UpdateState(props);

			this.updatingDialogData = false;

			return result;
		}

		private void optKeepHeight_CheckedChanged(object sender, EventArgs e)
		{
			if (this.updatingDialogData)
			{
				return;
			}
			this.updatingDialogData = true;
			// The flag stops the other option's handler from mirroring back; the page is told only
			// afterwards, with null args.
			optKeepWidth.Checked = !optKeepHeight.Checked;
			this.updatingDialogData = false;
			OnDialogPageChanged(optKeepHeight, null);
		}

		private void optKeepWidth_CheckedChanged(object sender, EventArgs e)
		{
			if (this.updatingDialogData)
			{
				return;
			}
			this.updatingDialogData = true;
			optKeepHeight.Checked = !optKeepWidth.Checked;
			this.updatingDialogData = false;
			OnDialogPageChanged(optKeepWidth, null);
		}

		private void UpdateState(SymbolProperties props)
		{
			if (props != null && props.KeepAspectRatio)
			{
				// With the ratio kept, only the kept dimension is editable because the other is
				// derived; without it, both editors are open and the keep options are disabled.
				numWidth.Enabled = props.KeepWidth;
				numHeight.Enabled = !props.KeepWidth;
				optKeepWidth.Enabled = true;
				optKeepHeight.Enabled = true;
			}
			else
			{
				numWidth.Enabled = true;
				numHeight.Enabled = true;
				optKeepWidth.Enabled = false;
				optKeepHeight.Enabled = false;
			}
		}

		private static bool CalculateProportionalDimensions(SymbolProperties props)
		{
			if (props == null || !props.KeepAspectRatio)
			{
				return false;
			}

			if (props.KeepWidth)
			{
				// The ratio acts as width over height: with ratio 2, keeping width 10 gives height
				// 5, and keeping height 3 gives width 6.
				props.Height = props.Width / props.GetSymbolAspectRatio();
			}
			else
			{
				props.Width = props.Height * props.GetSymbolAspectRatio();
			}

			return true;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolPropertiesPage));
			this.optKeepHeight = new System.Windows.Forms.RadioButton();
			this.optKeepWidth = new System.Windows.Forms.RadioButton();
			this.chkKeepAspectRatio = new System.Windows.Forms.CheckBox();
			this.lblHeight = new System.Windows.Forms.Label();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblWidth = new System.Windows.Forms.Label();
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// optKeepHeight
			// 
			resources.ApplyResources(this.optKeepHeight, "optKeepHeight");
			this.optKeepHeight.Name = "optKeepHeight";
			this.optKeepHeight.TabStop = true;
			this.optKeepHeight.UseVisualStyleBackColor = true;
			this.optKeepHeight.CheckedChanged += new System.EventHandler(this.optKeepHeight_CheckedChanged);
			// 
			// optKeepWidth
			// 
			resources.ApplyResources(this.optKeepWidth, "optKeepWidth");
			this.optKeepWidth.Name = "optKeepWidth";
			this.optKeepWidth.TabStop = true;
			this.optKeepWidth.UseVisualStyleBackColor = true;
			this.optKeepWidth.CheckedChanged += new System.EventHandler(this.optKeepWidth_CheckedChanged);
			// 
			// chkKeepAspectRatio
			// 
			resources.ApplyResources(this.chkKeepAspectRatio, "chkKeepAspectRatio");
			this.chkKeepAspectRatio.Name = "chkKeepAspectRatio";
			this.chkKeepAspectRatio.UseVisualStyleBackColor = true;
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MaxValue = 100000;
			this.numHeight.MinValue = 0.001;
			this.numHeight.Name = "numHeight";
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.MaxValue = 100000;
			this.numWidth.MinValue = 0.001;
			this.numWidth.Name = "numWidth";
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblWidth
			// 
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.optKeepHeight);
			this.grpDimensions.Controls.Add(this.lblWidth);
			this.grpDimensions.Controls.Add(this.optKeepWidth);
			this.grpDimensions.Controls.Add(this.numWidth);
			this.grpDimensions.Controls.Add(this.chkKeepAspectRatio);
			this.grpDimensions.Controls.Add(this.numHeight);
			this.grpDimensions.Controls.Add(this.lblHeight);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			// 
			// SymbolPropertiesPage
			// 
			this.Controls.Add(this.grpDimensions);
			this.Name = "SymbolPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
