using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Brivelin.CyCore.Views;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Infragistics.Win;

namespace Brivelin.CyCore.Editing.Wizards
{
	/// <summary>
	/// The CloseViewsWizard can be used to close some views of the current document.
	/// The wizard process consists of one page that realizes the choice of the views to be closed.
	/// </summary>
	public sealed class CloseViewsWizard
	{
		#region private member variables
		/// <summary>
		/// Holds data only while a wizard is open. OnDisposed resets it, and OnFinished does
		/// nothing while it is null.
		/// </summary>
		private static ChooseViewsData m_chooseViewsInstanceData = null;
		#endregion

		#region private constructors
		private CloseViewsWizard()
		{
		}
		#endregion

		#region public methods

		/// <summary>
		/// activeView must not be null. ShowDialog is modal, so OnFinished runs before Dispose, and
		/// Dispose then triggers OnDisposed.
		/// </summary>
		public static void OnCloseViewsWizard(IView activeView, Guid parentToolID)
		{
			m_chooseViewsInstanceData = new ChooseViewsData(new ViewSelectionList(activeView.Document, null));
			// initially no view is selected
			m_chooseViewsInstanceData.ViewSelection.SetSelected(-1, false);

			// prepare the closing data object
			CyDialogDataList dialogData = new CyDialogDataList(null, 1);
			dialogData.Add(m_chooseViewsInstanceData);

			// instantiate the wizard
			CyWizard wizDeleteData = new CyWizard();
			wizDeleteData.Text = Brivelin.CyCore.ResourceHelper.GetString("strEditingCloseViewsWizard");
			wizDeleteData.FinishedDialog += OnFinished;
			wizDeleteData.Disposed += OnDisposed;

			wizDeleteData.ShowDialog(Application.MDIWindow, dialogData);

			// clean up the wizard
			wizDeleteData.Dispose();
		}
		
		#endregion

		#region private methods

		private static void OnDisposed(object sender, EventArgs e)
		{
			CyWizard wizard = sender as CyWizard;
			if (wizard != null)
			{
				wizard.FinishedDialog -= OnFinished;
				wizard.Disposed -= OnDisposed;
			}

			m_chooseViewsInstanceData = null;
		}

		/// <summary>
		/// Closes the views chosen in the wizard.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void OnFinished(object sender, CyFinishDialogEventArgs e)
		{
			// no changes if the user cancelled the wizard
			if (e.Result != DialogResult.OK)
				return;

			if (m_chooseViewsInstanceData == null)
				return;

			// once more check whether there are view specific data inside views to be closed
			bool hasViewSpecificData = false;
			// Only selected views whose view foil holds at least one object count as carrying
			// view-specific data.
			for (int i = 0; i < m_chooseViewsInstanceData.ViewSelection.Count; i++)
			{
				IView view = m_chooseViewsInstanceData.ViewSelection.GetView(i);
				if (view != null && m_chooseViewsInstanceData.ViewSelection.IsSelected(i) && view.ViewMap != null && view.ViewMap.ViewFoil != null && view.ViewMap.ViewFoil.BaseObjectList.Count > 0)
				{
					hasViewSpecificData = true;
					break;
				}
			}
			if (hasViewSpecificData)
			{
				// Message Box to warn the user about lost data
				DialogResult dr = MessageBox.Show(Application.MDIWindow, Brivelin.CyCore.ResourceHelper.GetString("msgWarningAnyViewSpecificData"), Brivelin.CyCore.ResourceHelper.GetString("strEditingCloseViewsWizard"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				// Cancel aborts the whole operation, so no view is closed.
				if (dr == DialogResult.Cancel)
					return;
			}

			CyProgressDialog prg = new CyProgressDialog();
			prg.Text = Brivelin.CyCore.ResourceHelper.GetString("strEditingCloseViewsWizard");
			prg.OverallText = Brivelin.CyCore.ResourceHelper.GetString("strEditingClosingViews");
			// The maximum is the number of selected views. The value only advances for views that
			// have a form.
			prg.OverallMaximum = m_chooseViewsInstanceData.ViewSelection.SelectionCount;
			prg.OverallValue = 0;
			prg.ShowBothBars = false;
			prg.Show(sender as IWin32Window);

			try
			{
				// Public flag for the duration of the loop. The finally resets it and closes the
				// progress dialog even if a Close throws.
				IsClosingViews = true;
				// do the action selected by the user in the wizards!
				for (int i = 0; i < m_chooseViewsInstanceData.ViewSelection.Count; i++)
				{
					IView view = m_chooseViewsInstanceData.ViewSelection.GetView(i);
					if (view != null && m_chooseViewsInstanceData.ViewSelection.IsSelected(i) && view.ViewMap != null && view.ViewMap.ViewForm != null)
					{
						view.ViewMap.ViewForm.Close();
						prg.OverallValue++;
					}
				}
			}
			finally
			{
				IsClosingViews = false;
				prg.Close();
			}
			// last step always is to reset to selection mode
			Application.MDIParent.SetSelectionMode(true);
		}

		/// <summary>
		/// Static, so it is shared by every caller in the process.
		/// </summary>
		public static bool IsClosingViews;

		#endregion
	}
}
