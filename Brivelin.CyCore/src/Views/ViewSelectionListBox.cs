/*
 * A CheckedListBox that mirrors a ViewSelectionList: each non-null view appears as its ViewName
 * with a check state taken from the list, and a user click writes the new state back and raises
 * ViewSelectionChanged. Each rebuild clears the items and re-adds them with their check states,
 * which raises ItemCheck, so the localUpdate flag stays set during rebuilds to keep these
 * programmatic checks from being written back. SelectAll, SelectNone and SelectionInvert change
 * the storage first, rebuild the list and then raise the event once.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Brivelin.CyCore.Views
{
[ToolboxItem(true)]
public class ViewSelectionListBox : CheckedListBox
{
#region Construction and Destruction

	public ViewSelectionListBox() : base()
	{
		// A single click toggles an item's check instead of first selecting it.
		CheckOnClick = true;
	}

#endregion

	[Category("ViewSelectionListBox")]
	[Description("Occurs when the checked-state of an item changed.")]
	public event EventHandler ViewSelectionChanged;

#region Public Interface

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ViewSelectionList ViewSelection
	{
		get
		{
			return viewSelection;
		}
		// Assigning null only clears the items; the previously assigned list is still stored and
		// still returned by the getter.
		set
		{
			// Clear if no assigned change storage.
			if(value == null)
			{
				Items.Clear();
				return;
			}
			// Change storage.
			viewSelection = value;
			localUpdate = true;
			UpdateContent();
			localUpdate = false;
		}
	}

	/// <summary>
	/// Requires ViewSelection to have been assigned a non-null list first.
	/// </summary>
	public void SelectAll()
	{
		viewSelection.SetSelected(-1, true);
		// Update list.
		localUpdate = true;
		UpdateContent();
		localUpdate = false;
		// Notify selection change.
		FireViewSelectionChanged(EventArgs.Empty);
	}

	public void SelectNone()
	{
		viewSelection.SetSelected(-1, false);
		// Update list.
		localUpdate = true;
		UpdateContent();
		localUpdate = false;
		// Notify selection change.
		FireViewSelectionChanged(EventArgs.Empty);
	}

	public void SelectionInvert()
	{
		viewSelection.InvertSelection();
		// Update list.
		localUpdate = true;
		UpdateContent();
		localUpdate = false;
		// Notify selection change.
		FireViewSelectionChanged(EventArgs.Empty);
	}

#endregion

#region Overridden Methods of Control

	/// <summary>
	/// The base call runs before the skip test, so outside ItemCheck subscribers still see
	/// programmatic changes.
	/// </summary>
	protected override void OnItemCheck(ItemCheckEventArgs ice)
	{
		base.OnItemCheck(ice);
		// Skip this change when not initiated by the user.
		if(localUpdate)
			return;
		// Write change to storage vector.
		ProcessItemCheck(ice);
	}

#endregion

#region Protected Event Firing Methods

	protected virtual void FireViewSelectionChanged(EventArgs e)
	{
		if(ViewSelectionChanged != null)
			ViewSelectionChanged(this, e);
	}

#endregion

#region Local Utility Methods

	/// <summary>
	/// Views for which GetView returns null are not added to the list.
	/// </summary>
	private void UpdateContent()
	{
		// Clear list.
		Items.Clear();
		// Update list.
		for(int i = 0; i < viewSelection.Count; ++i)
		{
			IView view = viewSelection.GetView(i);
			if(view != null)
				Items.Add(view.ViewName, viewSelection.IsSelected(i));
		}
	}

	/// <summary>
	/// ItemCheck is raised before the item's state changes, so the new value comes from e.NewValue;
	/// e.Index, the list position, is used directly as the storage index.
	/// </summary>
	private void ProcessItemCheck(ItemCheckEventArgs e)
	{
		// Set storage to new value.
		viewSelection.SetSelected(e.Index, e.NewValue == CheckState.Checked);
		// Notify selection change.
		FireViewSelectionChanged(e);
	}

#endregion

#region Member Variables

	private ViewSelectionList viewSelection;
	/// <summary>
	/// True only while the list is rebuilt from code, so that OnItemCheck ignores those check
	/// changes.
	/// </summary>
	private bool localUpdate;

#endregion
}
}
