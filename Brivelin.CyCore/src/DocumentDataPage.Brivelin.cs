/*
 * Builds the page's controls: a name box with its label, plus a group holding the last editor box
 * and the edit date picker. Each control is sized and placed from resources, and layout stays
 * suspended until all are added.
 */
using System.Windows.Forms;

namespace Brivelin.CyCore
{
	public partial class DocumentDataPage
	{
		private System.ComponentModel.IContainer components = null;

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

		#region private void InitializeComponent()
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentDataPage));
			this.lblName = new Label();
			this.grpLastEdit = new GroupBox();
			this.lasteEditDatePicker = new DateTimePicker();
			this.lblLastEditDate = new Label();
			this.edtLastEditUser = new TextBox();
			this.edtName = new TextBox();
			this.lblLastEditUser = new Label();
			this.grpLastEdit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// grpLastEdit
			// 
			this.grpLastEdit.Controls.Add(this.lblLastEditUser);
			this.grpLastEdit.Controls.Add(this.edtLastEditUser);
			this.grpLastEdit.Controls.Add(this.lblLastEditDate);
			this.grpLastEdit.Controls.Add(this.lasteEditDatePicker);
			resources.ApplyResources(this.grpLastEdit, "grpLastEdit");
			this.grpLastEdit.Name = "grpLastEdit";
			this.grpLastEdit.TabStop = false;
			// 
			// lasteEditDatePicker
			// 
			resources.ApplyResources(this.lasteEditDatePicker, "lasteEditDatePicker");
			this.lasteEditDatePicker.Name = "lasteEditDatePicker";
			// 
			// lblLastEditDate
			// 
			resources.ApplyResources(this.lblLastEditDate, "lblLastEditDate");
			this.lblLastEditDate.Name = "lblLastEditDate";
			// 
			// edtLastEditUser
			// 
			resources.ApplyResources(this.edtLastEditUser, "edtLastEditUser");
			this.edtLastEditUser.Name = "edtLastEditUser";
			// 
			// edtName
			// 
			resources.ApplyResources(this.edtName, "edtName");
			this.edtName.Name = "edtName";
			// 
			// lblLastEditUser
			// 
			resources.ApplyResources(this.lblLastEditUser, "lblLastEditUser");
			this.lblLastEditUser.Name = "lblLastEditUser";
			// 
			// DocumentDataPage
			// 
			this.Controls.Add(this.edtName);
			this.Controls.Add(this.grpLastEdit);
			this.Controls.Add(this.lblName);
			this.Name = "DocumentDataPage";
			resources.ApplyResources(this, "$this");
			this.grpLastEdit.ResumeLayout(false);
			this.grpLastEdit.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private Label lblName;
		private GroupBox grpLastEdit;
		private Label lblLastEditDate;
		private TextBox edtLastEditUser;
		private TextBox edtName;
		private Label lblLastEditUser;
		private DateTimePicker lasteEditDatePicker;
	}
}
