using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI;
using Infragistics.Win;
using Brivelin.CyMath;
using Brivelin.CyCore.Editing;

namespace Brivelin.CyCore.Editing.Wizards
{
	/// <summary>
	/// The SelectWizard can be used to select some objects or foils of the current document view.
	/// The wizard process consists of two pages:
	/// The first page realizes the choice of the type of objects (or foils, resp.) that shall be selceted.
	/// The second page realizes the choice of the foils in the document in which the objects/foils are searched.
	/// </summary>
	public sealed class SelectWizard
	{
		#region private member variables
		/// <summary>
		/// Per-run data, cleared by OnDisposed. Preferences carried between runs live in the _local
		/// fields below.
		/// </summary>
		private static ChooseTypeData m_chooseTypeInstanceData = null;
		private static ChooseScopeData m_chooseScopeInstanceData = null;
		#endregion

		#region private constructors
		private SelectWizard()
		{
		}
		#endregion

		#region public methods

		/// <summary>
		/// A previous completed run supplies the settings. Otherwise the types come from the
		/// defaults and the scope uses the active view's document.
		/// </summary>
		public static void OnSelectWizard(IView activeView, Guid parentToolID)
		{
			// prepare the selection settings
			m_chooseTypeInstanceData = new ChooseTypeData();
			if (m_chooseTypeInstanceData_local != null)
				m_chooseTypeInstanceData.CopyValuesFrom(m_chooseTypeInstanceData_local);
			else
				m_chooseTypeInstanceData.SetDefaults();

			m_chooseScopeInstanceData = new ChooseScopeData(activeView.Document);
			if (m_chooseScopeInstanceData_local != null)
				m_chooseScopeInstanceData.CopyValuesFrom(m_chooseScopeInstanceData_local);

			// prepare the selection data object
			CyDialogDataList dialogData = new CyDialogDataList(null, 2);
			dialogData.Add(m_chooseTypeInstanceData);
			dialogData.Add(m_chooseScopeInstanceData);

			// instantiate the wizard
			CyWizard wizSelectData = new CyWizard();
			wizSelectData.Text = Brivelin.CyCore.ResourceHelper.GetString("strEditingSelectWizard");
			wizSelectData.FinishedDialog += OnFinished;
			wizSelectData.Disposed += OnDisposed;

			wizSelectData.ShowDialog(Application.MDIWindow, dialogData);

			// clean up the wizard
			wizSelectData.Dispose();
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

			m_chooseTypeInstanceData = null;
			m_chooseScopeInstanceData = null;
		}

		/// <summary>
		/// Selects the objects collected by the wizard.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void OnFinished(object sender, CyFinishDialogEventArgs e)
		{
			// no changes if the user cancelled the wizard
			if (e.Result != DialogResult.OK)
				return;

			// Both are null once the wizard has been disposed.
			if (m_chooseTypeInstanceData == null || m_chooseScopeInstanceData == null)
				return;

			// store these preferences in the tool object
			if (m_chooseTypeInstanceData_local == null)
				m_chooseTypeInstanceData_local = new ChooseTypeData(m_chooseTypeInstanceData);
			else
				m_chooseTypeInstanceData_local.CopyValuesFrom(m_chooseTypeInstanceData);
			// The copies outlive the wizard, so the next run starts from these choices.
			if (m_chooseScopeInstanceData_local == null)
				m_chooseScopeInstanceData_local = new ChooseScopeData(m_chooseScopeInstanceData);
			else
				m_chooseScopeInstanceData_local.CopyValuesFrom(m_chooseScopeInstanceData);


			// create new object selection and show this selection (do not show the selected foil objects!)
			m_chooseScopeInstanceData_local.ResultingObjects.Clear();
			// The stored copy was cleared just above so it keeps only preferences. Selection mode
			// is switched on before the new selection is applied.
			Application.MDIParent.SetSelectionMode(true);
			SelectionList newSelectionList = new SelectionList();
			foreach (IBaseObject iBaseObject in m_chooseScopeInstanceData.ResultingObjects)
			{
				// Each result must be a BaseObject, or the cast throws. Unlike the delete wizard,
				// locked objects are not filtered out here.
				BaseObject baseObject = (BaseObject)iBaseObject;
				newSelectionList.Add(new Selection(baseObject, 0));
			}
			m_chooseScopeInstanceData.Document.SelectObjects(newSelectionList, true);
		}
		#endregion

		/// <summary>
		/// Static, so the preferences last for the whole process and are shared by all runs.
		/// </summary>
		private static ChooseTypeData m_chooseTypeInstanceData_local  = null;
		private static ChooseScopeData m_chooseScopeInstanceData_local = null;
	}
}
