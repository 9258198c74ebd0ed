/*
 * A wizard page with a categories tree and three buttons that check all, check none, or invert the
 * checked types. On init it hands the ChooseTypeData's ObjectTypes list to the tree's
 * CheckedTypes. UpdateDialogData moves no values in either direction and only reports the
 * direction, so the list changes only through what the tree does with it. ChooseScopeData later
 * reads that list to build its type filter.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Infragistics.Win.UltraWinListView;
using Brivelin.CyCore.Controls;

namespace Brivelin.CyCore.Editing.Wizards
{
	/// <summary>
	/// WizardPage is used to select the data type to be filtered.
	/// </summary>
	public class ChooseTypePage : CyWizardPage
	{
		#region private member variables

		private System.ComponentModel.IContainer components;
		private Button btnSelectNothing;
		private Button btnInvertSelection;
		private Button btnSelectAll;
		private Brivelin.CyCore.Controls.CategoriesTree categoriesTree;
		#endregion

		#region constructors

		public ChooseTypePage()
		{
			#region Designer

			InitializeComponent();

			#endregion

			// event handling
			categoriesTree.CheckedTypesChanged += OnWizardPageChanged;
		}

		#endregion

		#region protected methods

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// get the dialog data
			ChooseTypeData data = Data as ChooseTypeData;
			if (data != null)
			{
				// The data's own list object is assigned to the tree, not a new list.
				categoriesTree.CheckedTypes = data.ObjectTypes;
			}

			// call the base method
			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Reentry guard, kept in the same form as on the other wizard pages.
			if (updatingDialogData)
				return UpdateDialogDataResult.None;

			// check access to the DialogData object
			ChooseTypeData data = Data as ChooseTypeData;
			if (data == null)
				return UpdateDialogDataResult.Error;

			// update internal variable
			updatingDialogData = true;
			// Both branches set only the result; no values are exchanged.
			UpdateDialogDataResult result;

			// if the data should be updated
			if (updateDialogData)
			{
				// no data update at the moment
				result = UpdateDialogDataResult.DialogValuesToCaller;
			}

			// update the dialog itself
			else
			{
				// no data update at the moment
				result = UpdateDialogDataResult.CallerValuesToDialog;
			}

			// update internal variable
			updatingDialogData = false;
			return result;
		}

		#endregion

		#region private methods

		/// <summary>
		/// The three button handlers act on the tree only, and the checked types reach the data
		/// only through the list given to the tree on init.
		/// </summary>
		private void OnBtnSelectAllClick(object sender, EventArgs e)
		{
			categoriesTree.SelectAll();
		}

		private void OnBtnSelectNothingClick(object sender, EventArgs e)
		{
			categoriesTree.SelectNone();
		}

		private void OnBtnInvertSelectionClick(object sender, EventArgs e)
		{
			categoriesTree.SelectionInvert();
		}


		/// <summary>
		/// Disposes the container created in InitializeComponent before the base cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
				components.Dispose();

			base.Dispose(disposing);
		}

		#endregion

		#region Designer Erstellter Code
		/// <summary>
		/// Builds the controls from resources and wires each button's Click to its handler above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseTypePage));
			this.btnSelectNothing = new System.Windows.Forms.Button();
			this.btnInvertSelection = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.categoriesTree = new Brivelin.CyCore.Controls.CategoriesTree();
			this.SuspendLayout();
			// 
			// btnSelectNothing
			// 
			resources.ApplyResources(this.btnSelectNothing, "btnSelectNothing");
			this.btnSelectNothing.Name = "btnSelectNothing";
			this.btnSelectNothing.Click += new EventHandler(this.OnBtnSelectNothingClick);
			// 
			// btnInvertSelection
			// 
			resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
			this.btnInvertSelection.Name = "btnInvertSelection";
			this.btnInvertSelection.Click += new EventHandler(this.OnBtnInvertSelectionClick);
			// 
			// btnSelectAll
			// 
			resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Click += new EventHandler(this.OnBtnSelectAllClick);
			// 
			// categoriesTree
			// 
			this.categoriesTree.ExtendedCheckBoxes = true;
			resources.ApplyResources(this.categoriesTree, "categoriesTree");
			this.categoriesTree.Name = "categoriesTree";
			// 
			// ChooseTypePage
			// 
			this.Controls.Add(this.btnSelectNothing);
			this.Controls.Add(this.btnInvertSelection);
			this.Controls.Add(this.btnSelectAll);
			this.Controls.Add(this.categoriesTree);
			resources.ApplyResources(this, "$this");
			this.Name = "ChooseTypePage";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
