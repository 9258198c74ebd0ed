/*
 * A small dialog that edits a parallel distance and a remember-distance flag for guide tools.
 * UpdateDialogData copies both values between the controls and the GuideToolData held by the base
 * dialog, in the direction its argument selects. The events registered in the constructor report
 * edits back to the base dialog.
 */
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Guides
{
	public class GuideDistanceDialog : CyDialog
	{
        #region Components

        private NumericEditor edtDistance;
		private Label lblDistance;
		private CheckBox chkRememberDistance;
		private Label label1;
		private System.ComponentModel.Container components = null;

        #endregion // Components

		#region Constructor/Destructor

        public GuideDistanceDialog()
			: base(DialogCreateFlags.BusyCursorWhenApply |
				   DialogCreateFlags.BusyCursorWhenOK |
				   DialogCreateFlags.InitiallyRecalculate)
		{
			InitializeComponent();

			// The distance editor gets focus when the dialog opens.
			initiallyFocusedControl = edtDistance;

			// Edits still in progress go to the base's OnDialogChanging; committed values and
			// checkbox changes go to OnDialogChanged.
			edtDistance.ValueChanging += new System.EventHandler(base.OnDialogChanging);
			edtDistance.ValueChanged += new System.EventHandler(this.OnDialogChanged);
			chkRememberDistance.CheckedChanged += new System.EventHandler(this.OnDialogChanged);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Overriden Dialog code

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guards against a nested exchange: a call made while one is running returns
			// NotUpdated and changes nothing.
			if (updatingDialogData)
			{
				// return no success if we are still busy
				return UpdateDialogDataResult.NotUpdated;
			}

			// Data of any other type, or none, makes the exchange fail before the busy flag is
			// set.
			GuideToolData pd = base.Data as GuideToolData;

			if (pd == null)
			{
				// return failure if we don't have the ToolData
				return UpdateDialogDataResult.Failed;
			}

			updatingDialogData = true;

			UpdateDialogDataResult resulta;

			// True moves control values into the data; false writes the data into the controls.
			if (updateDialogData)
			{
				// we shall update the dialogs data, so read
				pd.ParallelDistance = edtDistance.Value;
				pd.RememberDistance = chkRememberDistance.Checked;

				resulta = UpdateDialogDataResult.Updated;
			}
			else
			{
				// we shall update the controls, so write
				edtDistance.Value = pd.ParallelDistance;
				chkRememberDistance.Checked = pd.RememberDistance;

				resulta = UpdateDialogDataResult.ControlsUpdated;
			}

			updatingDialogData = false;

			return resulta;
		}

		#endregion

		#region Designer

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuideDistanceDialog));
			this.edtDistance = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDistance = new System.Windows.Forms.Label();
			this.chkRememberDistance = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.edtDistance)).BeginInit();
			this.SuspendLayout();
			// 
			// edtDistance
			// 
			this.edtDistance.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtDistance, "edtDistance");
			this.edtDistance.Name = "edtDistance";
			this.edtDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			// 
			// lblDistance
			// 
			resources.ApplyResources(this.lblDistance, "lblDistance");
			this.lblDistance.Name = "lblDistance";
			// 
			// chkRememberDistance
			// 
			resources.ApplyResources(this.chkRememberDistance, "chkRememberDistance");
			this.chkRememberDistance.Name = "chkRememberDistance";
			this.chkRememberDistance.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// GuideDistanceDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chkRememberDistance);
			this.Controls.Add(this.lblDistance);
			this.Controls.Add(this.edtDistance);
			this.Name = "GuideDistanceDialog";
			this.Controls.SetChildIndex(this.edtDistance, 0);
			this.Controls.SetChildIndex(this.lblDistance, 0);
			this.Controls.SetChildIndex(this.chkRememberDistance, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			((System.ComponentModel.ISupportInitialize)(this.edtDistance)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
    }
}
