/*
 * Dialog page that shows and edits a DocumentData, where UpdateDialogData copies values between
 * the data object and the name, editor and date controls in either direction.
 */
using System.Windows.Forms;

using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
	public partial class DocumentDataPage : CyUserDialogPage
	{
		public DocumentDataPage()
		{
			InitializeComponent();
			// An edit marks the data changed, so OK takes the page's values (see OnFinishingDialogPage).
			edtName.TextChanged += OnDialogPageChanging;
			edtLastEditUser.TextChanged += OnDialogPageChanging;
			lasteEditDatePicker.ValueChanged += OnDialogPageChanging;
		}

		/// <summary>
		/// False fills the controls from the data and returns GotData; true writes the controls
		/// into the data and returns SetData. If Data is not a DocumentData, the result is Error.
		/// </summary>
		protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A nested call during an update returns None, so filling the controls cannot start
			// another copy midway.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.None;
			}

			DocumentData documentData = Data as DocumentData;
			if (documentData == null)
			{
				return UpdateDialogDataResult.Error;
			}

			updatingDialogData = true;
			Brivelin.CyGUI.Base.UpdateDialogDataResult result = Brivelin.CyGUI.Base.UpdateDialogDataResult.None;

			if (!updateDialogData)
			{
				// update GUI from data object
				edtName.Text = documentData.Name;
				edtLastEditUser.Text = documentData.LastEditUser;
				lasteEditDatePicker.Value = documentData.LastEditDate;

				result = Brivelin.CyGUI.Base.UpdateDialogDataResult.GotData;
			}
			else
			{
				// update data object from GUI
				documentData.Name = edtName.Text;
				documentData.LastEditUser = edtLastEditUser.Text;
				documentData.LastEditDate = lasteEditDatePicker.Value;

				result = Brivelin.CyGUI.Base.UpdateDialogDataResult.SetData;
			}

			updatingDialogData = false;
			return result;
		}
	}
}
