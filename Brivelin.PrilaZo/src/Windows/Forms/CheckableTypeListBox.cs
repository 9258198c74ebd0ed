using System;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.PrilaZo.Collections;

namespace Brivelin.PrilaZo.Windows.Forms
{
	/// <summary>
	/// Represents a list of types which can be marked as checked or unchecked.
	/// </summary>
	[ToolboxItem(true)]
	public class CheckableTypeListBox : CheckedListBox
	{
		private CheckableTypeList typeSelection;
		/// <summary>
		/// True while the items are rebuilt from code. OnItemCheck then skips UpdateItemCheck, so
		/// the rebuild neither writes check states back into typeSelection nor fires
		/// TypeSelectionChanged.
		/// </summary>
		private bool checkByCode;

		private EventHandler typeSelectionChangedHandler;

		/// <summary>
		/// Occurs when the checked-state of an item changed.
		/// </summary>
		[
		Description("Occurs when the checked-state of an item changed."),
		Category("CheckableTypeListBox")
		]
		public event EventHandler TypeSelectionChanged
		{
			add { typeSelectionChangedHandler += value; }
			remove { typeSelectionChangedHandler -= value; }
		}

		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="CheckableTypeListBox"/> class.
		/// </summary>
		public CheckableTypeListBox()
		{
			CheckOnClick = true;
		}
		#endregion

		/// <summary>
		/// Gets/Sets the TypeSelection which is displayed.
		/// </summary>
		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CheckableTypeList TypeSelection
		{
			get { return typeSelection; }
			set 
			{
				// Null clears the shown items but leaves typeSelection as it was.
				if(value == null)
				{
					Items.Clear();
					return;
				}
				typeSelection = value; 
				checkByCode = true;
				InitializeItems();
				checkByCode = false;
			}
		}

		/// <summary>
		/// Selects and checks all items in the ListBox.
		/// </summary>
		public void SelectAll()
		{
			// TypeSelection must have been set first; a null list throws here. One change event is
			// fired for the whole batch, not one per item.
			foreach(CheckableType type in typeSelection)
				type.Checked = true;
			checkByCode = true;
			InitializeItems();
			checkByCode = false;
			FireTypeSelectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Selects and checks none of the items in the ListBox.
		/// </summary>
		public void SelectNone()
		{
			foreach(CheckableType type in typeSelection)
				type.Checked = false;
			checkByCode = true;
			InitializeItems();
			checkByCode = false;
			FireTypeSelectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Inverts the currently checked items.
		/// </summary>
		public void SelectionInvert()
		{
			foreach(CheckableType type in typeSelection)
				type.Checked = !type.Checked;
			checkByCode = true;
			InitializeItems();
			checkByCode = false;
			FireTypeSelectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// ItemCheck is raised before the new state is applied, so UpdateItemCheck reads e.NewValue
		/// rather than the item's current state.
		/// </summary>
		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			base.OnItemCheck(ice);
			if(checkByCode)
				return;
			UpdateItemCheck(ice);
		}

		protected virtual void FireTypeSelectionChanged(EventArgs e)
		{
			if(typeSelectionChangedHandler != null)
				typeSelectionChangedHandler(this, e);
		}

		private void InitializeItems()
		{
			// Items are added in typeSelection order, so list index i maps to typeSelection[i];
			// UpdateItemCheck relies on this.
			Items.Clear();
			foreach(CheckableType type in typeSelection)
				Items.Add(type.LocalizedTypeName, type.Checked);
		}

		private void UpdateItemCheck(ItemCheckEventArgs e)
		{
			if(e.Index >= 0 && e.Index < typeSelection.Count)
				typeSelection[e.Index].Checked = e.NewValue == CheckState.Checked;
			// Fired even when the index is out of range. Handlers receive the ItemCheckEventArgs
			// typed as EventArgs.
			FireTypeSelectionChanged(e);
		}
	}
}
