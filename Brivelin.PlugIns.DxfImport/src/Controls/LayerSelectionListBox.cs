using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.PlugIns.DxfImport.Controls
{
	#region Delegates

	/// <summary>
	/// Represents a method that will be called when import options changed.
	/// </summary>
	/// <param name="sender">The object where the event handler is attached.</param>
	/// <param name="e">A <see cref="ImportOptionsChangedEventArgs"/> object that contains the event data.</param>
	public delegate void ImportOptionsChangedEventHandler(object sender, ImportOptionsChangedEventArgs e);

	#endregion // Delegates

	/// <summary>
	/// A layer selection dialog helper class.
	/// </summary>
	[ToolboxItem(true)]
	public class LayerSelectionListBox : CheckedListBox
	{
		private AcadImportLayerList _layerSelection;
		/// <summary>
		/// Set while the list is being rebuilt, so the ItemCheck events that Items.Add raises are
		/// not taken as user edits.
		/// </summary>
		private bool _locked;

		/// <summary>
		/// Initializes a new instance of the <see cref="LayerSelectionListBox"/> class.
		/// </summary>
		public LayerSelectionListBox()
		{
			CheckOnClick = true;
		}

		#region Events

		//----------------------------------------------------------------------

		/// <summary>
		/// Occurs when the checked-state of an item changed.
		/// </summary>
		[Description("Occurs when the checked-state of an item changed.")]
		[Category("LayerSelectionListBox")]
		public event EventHandler LayerSelectionChanged;

		#endregion // Events
		#region Public Methods

		public void SelectAll()
		{
			// Throws when no LayerSelection has been assigned; the same applies to SelectNone and
			// SelectionInvert.
			foreach(AcadImportLayer layer in _layerSelection)
			{
				layer.Selected = true;
			}

			// The layer objects are changed first and the list is then rebuilt from them under the
			// lock, so the rebuild does not write back.
			_locked = true;
			FillControls();
			_locked = false;

			// Raised once for the whole bulk change rather than once for each item.
			FireLayerSelectionChanged(EventArgs.Empty);
		}

		public void SelectNone()
		{
			foreach(AcadImportLayer layer in _layerSelection)
			{
				layer.Selected = false;
			}

			_locked = true;
			FillControls();
			_locked = false;

			FireLayerSelectionChanged(EventArgs.Empty);
		}

		public void SelectionInvert()
		{
			foreach(AcadImportLayer layer in _layerSelection)
			{
				layer.Selected = !layer.Selected;
			}

			_locked = true;
			FillControls();
			_locked = false;

			FireLayerSelectionChanged(EventArgs.Empty);
		}

		#endregion // Public Methods
		#region Protected Methods

		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			// ItemCheck fires before the checked state changes, so e.NewValue is used rather than
			// the item's current state.
			base.OnItemCheck(ice);

			if(_locked)
				return;

			UpdateLayerSelection(ice);
		}

		/// <summary>
		/// Raises the <see cref="LayerSelectionChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void FireLayerSelectionChanged(EventArgs e)
		{
			if(LayerSelectionChanged != null)
				LayerSelectionChanged(this, e);
		}

		#endregion // Protected Methods
		#region Public Properties

		/// <summary>
		/// Get or sets the layer selection.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AcadImportLayerList LayerSelection
		{
			get { return _layerSelection; }
			set
			{
				// Null clears the visible list but keeps the previous _layerSelection, so later
				// bulk operations still act on the old layers.
				if(value == null)
				{
					Items.Clear();
					return;
				}

				_layerSelection = value;

				_locked = true;
				FillControls();
				_locked = false;
			}
		}

		#endregion // Public properties
		#region Methods

		//----------------------------------------------------------------------

		/// <summary>
		/// Fills the controls.
		/// </summary>
		private void FillControls()
		{
			Items.Clear();

			foreach(AcadImportLayer layer in _layerSelection)
			{
				// Item order follows the layer list, so an item index is also the layer index used
				// in UpdateLayerSelection.
				base.Items.Add(layer, layer.Selected);
			}
		}

		private void UpdateLayerSelection(ItemCheckEventArgs e)
		{
			// Guards against an index past the layer list if Items and _layerSelection have
			// drifted apart.
			if(e.Index >= 0 && e.Index < _layerSelection.Count)
			{
				_layerSelection[e.Index].Selected = e.NewValue == CheckState.Checked;
				FireLayerSelectionChanged(e);
			}
		}

		#endregion // Methods
	}
}
