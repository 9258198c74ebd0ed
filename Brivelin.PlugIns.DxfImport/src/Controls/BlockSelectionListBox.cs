/*
 * Shows a list of AcadImportBlock items as check boxes and keeps each item's Selected flag in step
 * with its check mark, in both directions. Assigning BlockSelection fills the list from the items'
 * flags. A user's click goes through OnItemCheck into SetListItemData, which writes the new state
 * back to the item at the same index and raises BlockSelectionChanged. SelectAll, SelectNone and
 * SelectionInvert change the flags first, refill the list, and then raise the event once.
 * _isInternalCall is true only while the list is being refilled, so checks made by refilling are
 * neither written back nor reported.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Brivelin.CyMath;

namespace Brivelin.PlugIns.DxfImport.Controls
{
	/// <summary>
	/// Summary description for BlockSelectionListBox.
	/// </summary>
	[ToolboxItem(true)
	]
	public class BlockSelectionListBox : CheckedListBox
	{
		#region Member Variables
        private AcadImportBlockList _foilSelection = null;
        /// <summary>
        /// True only around calls to SetListBoxItems made by this class, so OnItemCheck ignores
        /// check changes that come from rebuilding the list.
        /// </summary>
        private bool _isInternalCall = false;
        private EventHandler _selChanged;
		#endregion
	
		#region Constructors
		public BlockSelectionListBox()
		{
            // A single click toggles the check mark, instead of one click selecting the row and a
            // second click checking it.
            this.CheckOnClick = true;
		}
		#endregion


        #region Events
        /// <summary>
        /// Occurs when the checked-state of an item changed.
        /// </summary>
        [Description("Occurs when the checked-state of an item changed.")]
        [Category("BlockSelectionListBox")]
        public event EventHandler BlockSelectionChanged
        {
            add
            {
                this._selChanged += value;
            }
            remove
            {
                this._selChanged -= value;
            }
        }
        #endregion


		#region Methods
		public void SelectAll()
		{
            // Needs BlockSelection to have been assigned. The flags are changed on the data, and
            // the list is rebuilt from them afterwards.
            foreach ( AcadImportBlock item in this._foilSelection )
            {
                item.Selected = true;
            }

			// Update list data.
			this._isInternalCall = true;
            this.SetListBoxItems();
            this._isInternalCall = false;

            FireFoilSelectionChanged( EventArgs.Empty );
		}

		public void SelectNone()
		{
            foreach ( AcadImportBlock item in this._foilSelection )
            {
                item.Selected = false;
            }
			
            // Update list data.
			this._isInternalCall = true;
			this.SetListBoxItems();
            this._isInternalCall = false;

            FireFoilSelectionChanged( EventArgs.Empty );
        }

        public void SelectionInvert()
        {
            foreach ( AcadImportBlock item in this._foilSelection )
            {
                // Example: items flagged true, false become false, true, and the rebuilt list then
                // shows that.
                item.Selected = !item.Selected;
            }

            // Update list data.
            this._isInternalCall = true;
            this.SetListBoxItems();
            this._isInternalCall = false;

            FireFoilSelectionChanged( EventArgs.Empty );
        }
        #endregion

        #region Properties
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public AcadImportBlockList BlockSelection
        {
            get
            {
                return this._foilSelection;
            }
			set
			{
				if (value == null)
				{
					this.Items.Clear();
				}
				else
				{
					this._foilSelection = value;
	
					// Update list data.
					this._isInternalCall = true;
					this.SetListBoxItems();
					this._isInternalCall = false;
				}
			}
		}
		#endregion

		#region Overridden Methods

		protected override void OnItemCheck( ItemCheckEventArgs ice )
		{
			base.OnItemCheck( ice );

			// Skip updates caused by refilling the list.
			if ( this._isInternalCall )
			{
				return;
			}

			// Update item data.
			SetListItemData( ice );
		}
		#endregion

		#region Methods
		/// <summary>
		/// Fires the BlockSelectionChanged event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void FireFoilSelectionChanged( EventArgs e )
		{
			// Raise the BlockSelectionChanged event.
			if ( this._selChanged != null )
			{
                this._selChanged( this, e );
			}
		}

        private void SetListBoxItems()
        {
            this.Items.Clear();
            foreach ( AcadImportBlock item in this._foilSelection )
            {
                // Each block is added as the item itself, with its Selected flag as the initial
                // check state, in collection order, so list indices match collection indices.
                this.Items.Add( item, item.Selected );
            }
        }

        private void SetListItemData( ItemCheckEventArgs e )
        {
            if ( ( e.Index >= 0 ) &&
                ( e.Index < this._foilSelection.Count ) )
            {
                // ItemCheck arrives before the check state changes, so NewValue holds the state
                // being set. Indeterminate counts as not selected. Indices outside the collection
                // are ignored; for example, index 5 with five blocks changes nothing and raises no
                // event.
                this._foilSelection[ e.Index ].Selected = (e.NewValue == CheckState.Checked);

				// Fire event.
				FireFoilSelectionChanged( e );
			}
        }
        #endregion
    }
}
