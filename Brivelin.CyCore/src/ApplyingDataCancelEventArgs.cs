/*
 * Holds the same payload as the applied-data args, but derives from CancelEventArgs so a handler
 * of ApplyingData can set Cancel. Each constructor fills either the list or the single
 * CyDialogData and leaves the other null.
 */
namespace Brivelin.CyCore
{
	using System;
	using System.Collections;
	using System.ComponentModel;

	using Brivelin.CyGUI.Base;


	/// <summary>
	/// Provides data for the <see cref="ICyDialog.ApplyingData"/> event.
	/// </summary>
	public class ApplyingDataCancelEventArgs : CancelEventArgs
	{
		IList m_dataObjects;
		CyDialogData m_data;
		CyDialogChangeEventArgs m_eventArgs;


		public ApplyingDataCancelEventArgs (IList dataObjects, CyDialogChangeEventArgs eventArgs)
		{
			m_dataObjects = dataObjects;
			m_data = null;
			m_eventArgs = eventArgs;
		}


		/// <summary>
		/// Used for a single CyDialogData; DataObjects then returns null, so callers must check
		/// which of the two payloads is set.
		/// </summary>
		public ApplyingDataCancelEventArgs (CyDialogData data, CyDialogChangeEventArgs eventArgs)
		{
			m_dataObjects = null;
			m_data = data;
			m_eventArgs = eventArgs;
		}


		public IList DataObjects 
			{ get { return m_dataObjects; } }


		public CyDialogData Data 
			{ get { return m_data; } }


		public CyDialogChangeEventArgs EventArgs 
			{ get { return m_eventArgs; } }
	}
}
