/*
 * Immutable event data describing the mouse hovering over an item or column: the kind of hover,
 * the item and column indices, and the list region involved.
 */
namespace Brivelin.CyGUI.Controls.ControlListView {
    using System;
    using System.Drawing;

    // Information about a mouse over item/column and his region
    public class HoverEventArgs : EventArgs {
        private int itemIndex;
        private int columnIndex;
        private CLVListRegion region;
        private HoverType htType;

        /// <summary>
        /// Takes the hover kind first and the region last, unlike the field order.
        /// </summary>
        public HoverEventArgs(HoverType hovertype,
                              int itemIndex, int columnIndex, CLVListRegion region) {
            this.region = region;
            this.itemIndex = itemIndex;
            this.columnIndex = columnIndex;
            this.htType = hovertype;
        }

        public HoverType HoverType {
            get { return htType; }
        }

        public CLVListRegion Region {
            get { return region; }
        }

        public int ItemIndex {
            get { return itemIndex; }
        }

        public int ColumnIndex {
            get { return columnIndex; }
        }
    }
}
