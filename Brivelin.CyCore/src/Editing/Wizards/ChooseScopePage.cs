/*
 * A wizard page with an option set and a foil selection list box that edits a ChooseScopeData.
 * UpdateDialogData moves values in either direction. Toward the data it writes only the scope
 * type. Toward the controls it gives the list box the data's FoilSelection and sets the option
 * value. Both directions enable the list box only for ChosenFoils. When the wizard finishes with
 * OK, the page runs CollectResultingObjects and warns if nothing was found.
 */
using System.Data;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyCore.Editing.Wizards
{
	/// <summary>
	/// WizardPage is used to choose the scope of foils to be filtered.
	/// </summary>
	public class ChooseScopePage : CyWizardPage
	{
		#region private member variables

		private System.ComponentModel.IContainer components;
		private Label lblDescription;
		private UltraOptionSet optChooseTarget;
		private FoilSelectionListBox foilSelectionListBox;

		#endregion

		#region constructors

		public ChooseScopePage()
		{
			#region Designer

			InitializeComponent();

			#endregion

			// event handlings
			optChooseTarget.ValueChanged += OnWizardPageChanged;
			// Both controls report changes through the same page-changed handler.
			foilSelectionListBox.FoilSelectionChanged += OnWizardPageChanged;
		}

		#endregion

		#region protected methods

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guards against reentry while this method is setting control values, since setting
			// the option value raises ValueChanged.
			if (updatingDialogData)
				return UpdateDialogDataResult.None;

			// check access to the DialogData object
			ChooseScopeData data = Data as ChooseScopeData;
			if (data == null)
				return UpdateDialogDataResult.Error;

			// update internal variable
			updatingDialogData = true;

			// if the data should be updated
			UpdateDialogDataResult result;
			if (updateDialogData)
			{
				// The cast depends on the option items' DataValue 0, 1 and 2 lining up with the
				// enum order.
				data.ScopeType = (ChooseScopeData.ChooseScopeType) optChooseTarget.Value;

				result = UpdateDialogDataResult.DialogValuesToCaller;
			}

			// update the dialog itself
			else
			{
				foilSelectionListBox.FoilSelection = data.FoilSelection;

				optChooseTarget.Value = (int) data.ScopeType;

				result = UpdateDialogDataResult.CallerValuesToDialog;
			}

			// update internal variable
			updatingDialogData = false;
			// Runs for both directions, so the list box follows the scope type now stored in the
			// data.
			foilSelectionListBox.Enabled = ((data.ScopeType == ChooseScopeData.ChooseScopeType.ChosenFoils));

			return result;
		}

		/// <summary>
		/// Only an OK result collects objects. An empty result shows a warning and sets Validated
		/// to false; the base method is still called afterwards.
		/// </summary>
		protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			if (e.Result == DialogResult.OK)
			{
				// get the dialog data
				ChooseScopeData data = Data as ChooseScopeData;
				if (data != null && !data.CollectResultingObjects())
				{
					string text = Brivelin.CyCore.ResourceHelper.GetString("msgNoResultingObjectsInScope");
					MessageBox.Show(text, ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					data.Validated = false;
				}
			}

			base.OnFinishingDialogPage(sender, e);
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Designer Erstellter Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseScopePage));
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			this.lblDescription = new System.Windows.Forms.Label();
			this.optChooseTarget = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.foilSelectionListBox = new FoilSelectionListBox();
			((System.ComponentModel.ISupportInitialize)(this.optChooseTarget)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// optChooseTarget
			// 
			this.optChooseTarget.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			valueListItem1.DataValue = ((int)(0));
			resources.ApplyResources(valueListItem1, "valueListItem1");
			valueListItem2.DataValue = ((int)(1));
			resources.ApplyResources(valueListItem2, "valueListItem2");
			valueListItem3.DataValue = ((int)(2));
			resources.ApplyResources(valueListItem3, "valueListItem3");
			this.optChooseTarget.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
			this.optChooseTarget.ItemSpacingVertical = 4;
			resources.ApplyResources(this.optChooseTarget, "optChooseTarget");
			this.optChooseTarget.Name = "optChooseTarget";
			this.optChooseTarget.TextIndentation = 2;
			// 
			// foilSelectionListBox
			// 
			this.foilSelectionListBox.FormattingEnabled = true;
			resources.ApplyResources(this.foilSelectionListBox, "foilSelectionListBox");
			this.foilSelectionListBox.Name = "foilSelectionListBox";
			// 
			// ChooseScopePage
			// 
			this.Controls.Add(this.foilSelectionListBox);
			this.Controls.Add(this.optChooseTarget);
			this.Controls.Add(this.lblDescription);
			resources.ApplyResources(this, "$this");
			this.Name = "ChooseScopePage";
			((System.ComponentModel.ISupportInitialize)(this.optChooseTarget)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
