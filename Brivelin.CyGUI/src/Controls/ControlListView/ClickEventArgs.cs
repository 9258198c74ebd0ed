/*
 * Immutable event data holding the item and column indices of a click, set once in the
 * constructor.
 */
namespace Brivelin.CyGUI.Controls.ControlListView {
    using System;

    // Information about a clicked item or column header
    public class ClickEventArgs : EventArgs {
        private int itemIndex;
        private int columnIndex;

        public ClickEventArgs(int itemIndex, int columnIndex) {
            this.itemIndex = itemIndex;
            this.columnIndex = columnIndex;
        }

        public int ItemIndex {
            get { return itemIndex; }
        }

        public int ColumnIndex {
            get { return columnIndex; }
        }
    }
}
