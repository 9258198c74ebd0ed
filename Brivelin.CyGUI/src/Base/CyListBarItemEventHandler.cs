/*
 * Three event-argument classes carry list bar event data: one holds an item, one holds an item
 * plus the mouse button that clicked it, and one holds an item state for image changes. Each class
 * sets its private fields only in its constructors and exposes them through get-only properties,
 * so the values stay fixed once the arguments are built.
 */
namespace Brivelin.CyGUI.Base
{
    using System;
    using System.Windows.Forms;


    public class CyListBarItemEventArgs : EventArgs
    {
        private CyListBarItem listBarItem;

        /// <summary>
        /// Leaves ListBarItem null, so handlers must check for null before using it.
        /// </summary>
        public CyListBarItemEventArgs()
        {
            this.listBarItem = null;
        }

        public CyListBarItemEventArgs(CyListBarItem listBarItem)
        {
            this.listBarItem = listBarItem;
        }

        public CyListBarItem ListBarItem
        {
            get
            {
                return this.listBarItem;
            }
        }
    }

    public class CyListBarItemClickEventArgs : EventArgs
    {
        private CyListBarItem listBarItem;
        private MouseButtons button;

        /// <summary>
        /// Gives a null item and reports the Left button, even though no click took place.
        /// </summary>
        public CyListBarItemClickEventArgs()
        {
            this.listBarItem = null;
            this.button = MouseButtons.Left;
        }

        public CyListBarItemClickEventArgs(CyListBarItem listBarItem, MouseButtons button)
        {
            this.listBarItem = listBarItem;
            this.button = button;
        }

        public CyListBarItem ListBarItem
        {
            get
            {
                return this.listBarItem;
            }
        }

        public MouseButtons Button
        {
            get
            {
                return this.button;
            }
        }
    }

    public class ImageChangedEventArgs : EventArgs
    {
        private ListBarItemState state;

        /// <summary>
        /// Reports the Normal state when no state is given.
        /// </summary>
        public ImageChangedEventArgs()
        {
            this.state = ListBarItemState.Normal;
        }

        public ImageChangedEventArgs(ListBarItemState itemState)
        {
            this.state = itemState;
        }

        public ListBarItemState State
        {
            get
            {
                return this.state;
            }
        }
    }
}
