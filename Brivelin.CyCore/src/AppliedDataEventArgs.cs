/*
 * Carries the payload of an AppliedData notification, which is either a list of data objects or a
 * single CyDialogData, plus the change event args that came with it. Each constructor sets one of
 * the two payloads and leaves the other null.
 */
namespace Brivelin.CyCore
{
	using System;
	using System.Collections;

	using Brivelin.CyGUI.Base;


	/// <summary>
	/// Provides data for the <see cref="ICyDialog.AppliedData"/> event.
	/// </summary>
	public class AppliedDataEventArgs : EventArgs
	{
		IList m_dataObjects;
		CyDialogData m_data;
		CyDialogChangeEventArgs m_eventArgs;


		/// <summary>
		/// Used when the applied data is a list; Data then returns null.
		/// </summary>
		public AppliedDataEventArgs (IList dataObjects, CyDialogChangeEventArgs eventArgs)
		{
			m_dataObjects = dataObjects;
			m_data = null;
			m_eventArgs = eventArgs;
		}


		public AppliedDataEventArgs (CyDialogData data, CyDialogChangeEventArgs eventArgs)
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
