using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Misc;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// A control for selecting text variables. It's browse-button style.
	/// </summary>
	[System.ComponentModel.ToolboxItem ( true )]
	[System.ComponentModel.DefaultEvent("TextVariableInsert")]
	public partial class TextVariableSelector : UserControl
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TextVariableSelector ()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent ();

			// Hooks the popup to the button here rather than in the designer, so opening the
			// drop-down part raises the container's Opening event that builds the list.
			this.dropDownButton.PopupItem = this.popupControlContainer;
			UpdateButtonText ();
		} // TextVariableSelector ()

		#region TextVariableInsert event

		/// <summary>
		/// Occurs when the user pushed the button to insert the selected text variable.
		/// </summary>
		[System.ComponentModel.Description("Occurs when the user pushed the button to insert the selected text variable.")]
		public event TextVariableInsertEventHandler TextVariableInsert;

		#endregion

		#region event handling

		/// <summary>
		/// Initialize variable list.
		/// </summary>
		private void popupControlContainer_Opening ( object sender, System.ComponentModel.CancelEventArgs e )
		{
			// The list is built once, on first opening, and reused afterwards. Variables added to
			// DrawUtil.GlobalTextVariables later will not appear in it.
			if ( this.varList == null )
			{
				this.varList = new ListBox ();
				this.varList.ClientSize = new Size ( this.Bounds.Width, 300 );
				this.varList.HorizontalScrollbar = false;
				// Items are added in the same order as GlobalTextVariables, so a list index maps
				// straight back to a variable in SelectedTextVariable.
				foreach ( TextVariable tv in DrawUtil.GlobalTextVariables )
				{
					this.varList.Items.Add ( tv.Name );
				}
				this.varList.KeyDown += new KeyEventHandler ( varList_KeyDown );
				this.varList.Click += new EventHandler ( varList_Click );
				// A double click is handled like a single click and only closes the popup.
				// Inserting happens through the button click, not the list.
				this.varList.DoubleClick += new EventHandler ( varList_Click );
				this.popupControlContainer.PopupControl = this.varList;
			}
		} // popupControlContainer_Opening ()

		private void varList_Click ( object sender, EventArgs e )
		{
			this.popupControlContainer.Close ();
		} // varList_Click ()

		/// <summary>
		/// Focus the list, so the the customer fill select with the keyboard, too.
		/// </summary>
		private void popupControlContainer_Opened ( object sender, EventArgs e )
		{
			UltraPopupControlContainer box = sender as UltraPopupControlContainer;
			if ( box != null && box.PopupControl != null && !box.PopupControl.ContainsFocus )
			{
				box.PopupControl.Focus ();
			}
		} // popupControlContainer_Opened ()

		/// <summary>
		/// Update the button's text.
		/// </summary>
		private void popupControlContainer_Closed ( object sender, EventArgs e )
		{
			UpdateButtonText ();
		} // popupControlContainer_Closed ()

		private void varList_KeyDown ( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Escape )
			{
				this.popupControlContainer.Close ();
			}
		} // varList_KeyDown () 

		/// <summary>
		/// Fire the TextVariableInsert event.
		/// </summary>
		private void dropDownButton_Click ( object sender, EventArgs e )
		{
			// With no variable available, clicking the button does nothing and no event is raised.
			TextVariable tv = SelectedTextVariable;
			if ( tv == null )
			{
				return;
			}
			FireTextVariableInsert ( new TextVariableInsertEventArgs ( tv ) );
		} // dropDownButton_Click ()

		/// <summary>
		/// Fires the TextVariableInsert event.
		/// </summary>
		/// <param name="e">Contains the text variable.</param>
		protected virtual void FireTextVariableInsert ( TextVariableInsertEventArgs e )
		{
			if ( TextVariableInsert != null )
			{
				TextVariableInsert ( this, e );
			}
		} // FireTextVariableInsert ()

		#endregion event handling

		#region helpers

		private TextVariable SelectedTextVariable
		{
			get
			{
				// Before the list exists, or while nothing is selected, index 0 is used, so the
				// button shows and inserts the first variable by default.
				int index = 0;
				if ( this.varList != null )
				{
					index = this.varList.SelectedIndex;
				}
				if ( index < 0 ) index = 0;

				// Returns null when there are no variables or the index is past the end, for
				// example after the global list shrank. Callers must handle null.
				if ( DrawUtil.GlobalTextVariables.Count < 1 || index >= DrawUtil.GlobalTextVariables.Count )
				{
					return null;
				}

				return DrawUtil.GlobalTextVariables[index];
			} // get
		} // SelectedTextVariable

		/// <summary>
		/// Display the current value in button text.
		/// </summary>
		private void UpdateButtonText ()
		{
			// When there is no variable, the button keeps its previous text, such as the resource
			// default from construction.
			TextVariable tv = SelectedTextVariable;
			if ( tv != null )
			{
				this.dropDownButton.Text = tv.Name;
			}
		} // UpdateButtonText ()

		#endregion helpers
	}

	#region EventArgs

	public class TextVariableInsertEventArgs : EventArgs
	{
		private TextVariable _textVariable;

		public TextVariableInsertEventArgs ( TextVariable textVariable )
		{
			this._textVariable = textVariable;
		} // EventArgs

		public TextVariable TextVariable
		{
			get
			{
				return this._textVariable;
			} // get
		}
	}

	#endregion EventArgs
}
