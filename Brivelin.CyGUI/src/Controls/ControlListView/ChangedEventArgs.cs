/*
 * Event data describing a change to a ControlListView's columns or items. The kind of change is
 * fixed at construction, but the column, item and subitem can be replaced afterwards.
 */
namespace Brivelin.CyGUI.Controls.ControlListView {
    using System;

    public class ChangedEventArgs : EventArgs {
        private CLVColumn column;
        private CLVItem item;
        private CLVSubItem subItem;
        private ChangedType ctType;
        // Store information about a change of items or columns in the ControlListView instance 
        public ChangedEventArgs(ChangedType ctType,
                                CLVColumn column, CLVItem item, CLVSubItem subItem) {

            this.column = column;
            this.item = item;
            this.subItem = subItem;
            this.ctType = ctType;
        }

        public CLVColumn Column {
            get { return column; }
            set { column = value; }
        }

        public CLVItem Item {
            get { return item; }
            set { item = value; }
        }

        public CLVSubItem SubItem {
            get { return subItem; }
            set { subItem = value; }
        }

        /// <summary>
        /// Read-only, unlike the other three properties.
        /// </summary>
        public ChangedType ChangedType {
            get { return ctType; }
        }
    }
}
