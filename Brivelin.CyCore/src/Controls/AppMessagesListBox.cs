namespace Brivelin.CyCore.Controls
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Brivelin.PrilaZo.Collections;


	/// <summary>
	/// A ListBox with checkboxes that lists all available messages from the AppMessages dictionary.
	/// </summary>
	[ToolboxItem (true)]
	public class AppMessagesListBox : CheckedListBox
	{
		BaseDictionary<string, bool> m_states;

		//Used to disable the item check handler while adding items
		bool m_initializingItems;
		EventHandler m_messageStateChanged;


		public AppMessagesListBox ()
		{
			this.CheckOnClick = true;
		}


		#region Properties

		/// <summary>
		/// Gets or sets the message states.
		/// </summary>
		/// <value>The message states.</value>
		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public BaseDictionary<string, bool> MessageStates
		{
			get { return m_states; }
			set
			{
				// A null value clears the list but keeps the previous m_states, so the getter
				// still returns the old dictionary.
				if (value == null)
				{
					this.Items.Clear ();
					return;
				}

				m_states = value;

				// Raised while items are added so that SetItemChecked in InitializeItems neither
				// updates item states nor fires MessageStateChanged.
				m_initializingItems = true;
				InitializeItems ();
				m_initializingItems = false;
			}
		}

		#endregion


		#region Events

		/// <summary>
		/// Occurs when the checked-state of an item changed.
		/// </summary>
		[Category ("AppMessagesListBox")]
		[Description ("Occurs when the checked-state of an item changed.")]
		public event EventHandler MessageStateChanged
		{
			add { m_messageStateChanged = (EventHandler)Delegate.Combine (m_messageStateChanged, value); }
			remove { m_messageStateChanged = (EventHandler)Delegate.Remove (m_messageStateChanged, value); }
		}

		#endregion


		#region Virtual Methods

		/// <summary>
		/// Called when the item check handler fires.
		/// </summary>
		/// <param name="ice">Event args.</param>
		protected override void OnItemCheck (ItemCheckEventArgs ice)
		{
			// The ItemCheck event is raised before the checked state changes, so NewValue holds
			// the state the user is moving to.
			base.OnItemCheck (ice);

			//Dont do any of this when we are initializing the items
			//It would only cause unneeded messages to be fired 
			//because items are checked immediately while being added
			if (m_initializingItems)
				return;

			OnItemChecked (ice);
		}

		/// <summary>
		/// Fires the MessageStateChanged event. Derived classes should
		/// override if they want more control over where and when this
		/// event is dispatched.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected virtual void FireMessageStateChanged (EventArgs e)
		{
			if (m_messageStateChanged != null)
				m_messageStateChanged (this, e);
		}

		#endregion


		#region Private Methods

		void InitializeItems ()
		{
			Items.Clear ();
			// The cast throws if the dictionary is not a Dictionary<string, bool>; an empty one
			// leaves the list empty.
			foreach (KeyValuePair<string, bool> kvp in (Dictionary<string, bool>)m_states)
			{
				int index = Items.Add (new AppMessagesListBoxItem (kvp.Key, kvp.Value));
				// The index returned by Add is the row that was just added, even when the
				// list is sorted.
				SetItemChecked (index, kvp.Value);
			}
		}

		void OnItemChecked (ItemCheckEventArgs e)
		{
			// Rows that are not AppMessagesListBoxItem are skipped and raise no event.
			AppMessagesListBoxItem item = Items[e.Index] as AppMessagesListBoxItem;
			if (item == null)
				return;

			// Any value other than Checked, including Indeterminate, is stored as off.
			item.State = (e.NewValue == CheckState.Checked);
			FireMessageStateChanged (e);
		}

		#endregion
	}
}
