using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI;
using Infragistics.Win;
using Brivelin.CyMath;
using Brivelin.CyCore.Editing;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Editing.Wizards
{
	/// <summary>
	/// The DeleteWizard can be used to delete some objects or foils of the current document.
	/// The wizard process consists of two pages:
	/// The first page realizes the choice of the type of objects (or foils, resp.) that shall be deleted.
	/// The second page realizes the choice of the foils in the document in which the objects/foils are searched.
	/// </summary>
	public sealed class DeleteWizard
	{
		#region private member variables
		/// <summary>
		/// Per-run data, cleared by OnDisposed. The settings carried between runs live in the
		/// _local fields below.
		/// </summary>
		private static ChooseTypeData m_chooseTypeInstanceData = null;
		private static ChooseScopeData m_chooseScopeInstanceData = null;
		#endregion

		#region private constructors
		private DeleteWizard()
		{
		}
		#endregion

		#region public methods

		/// <summary>
		/// A previous completed run supplies the settings. Otherwise the types come from the
		/// defaults and the scope uses the active view's document.
		/// </summary>
		public static void OnDeleteWizard(IView activeView, Guid parentToolID)
		{
			// prepare the deleting settings
			m_chooseTypeInstanceData = new ChooseTypeData();
			if (m_chooseTypeInstanceData_local != null)
				m_chooseTypeInstanceData.CopyValuesFrom(m_chooseTypeInstanceData_local);
			else
				m_chooseTypeInstanceData.SetDefaults();

			m_chooseScopeInstanceData = new ChooseScopeData(activeView.Document);
			if (m_chooseScopeInstanceData_local != null)
				m_chooseScopeInstanceData.CopyValuesFrom(m_chooseScopeInstanceData_local);

			// prepare the deleting data object
			CyDialogDataList dialogData = new CyDialogDataList(null, 2);
			dialogData.Add(m_chooseTypeInstanceData);
			dialogData.Add(m_chooseScopeInstanceData);

			// instantiate the wizard
			CyWizard wizDeleteData = new CyWizard();
			wizDeleteData.Text = Brivelin.CyCore.ResourceHelper.GetString("strEditingDeleteWizard");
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

			m_chooseTypeInstanceData = null;
			m_chooseScopeInstanceData = null;
		}

		/// <summary>
		/// Deletes the objects collected by the wizard.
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

			#region remove achored view objects from resulting objects


			// The stored copy keeps only preferences, not references to objects about to be
			// deleted.
			m_chooseScopeInstanceData_local.ResultingObjects.Clear();
			BaseObjectCollList lockedObjects = new BaseObjectCollList();

			// Locked candidates are gathered first and removed afterwards, so the list is never
			// changed while it is being enumerated. Objects not mutable by Delete are left
			// untouched.
			foreach (IBaseObject candidate in m_chooseScopeInstanceData.ResultingObjects)
			{
				// if the candidate is view-anchored
				if (!candidate.IsMutableBy(Modifications.Delete))
				{
					lockedObjects.Add(candidate);
				}
			}
			foreach (IBaseObject locked in lockedObjects)
			{
				m_chooseScopeInstanceData.ResultingObjects.Remove(locked);
			}

			#endregion

			// do the action selected by the user in the wizards!
			m_chooseScopeInstanceData.Document.Remove(m_chooseScopeInstanceData.ResultingObjects, Document.UndoMode.CreateItem);
			Application.MDIParent.SetSelectionMode(true);

		}
		#endregion


		/// <summary>
		/// Static, so the preferences last for the whole process and are shared by all runs.
		/// </summary>
		private static ChooseTypeData m_chooseTypeInstanceData_local = null;
		private static ChooseScopeData m_chooseScopeInstanceData_local = null;
	}
}
