/*
 * Declares two click delegates that share CarouselItemClickedEventArgs, which carries a fixed item
 * index and a replaceable item name.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.ControlListView;

namespace Brivelin.CyGUI.Controls
{
    #region Event Handler

    /// <summary>
    /// This delegate has the same signature as the double-click delegate, but the two types are
    /// distinct and cannot be converted to each other.
    /// </summary>
    public delegate void CarouselItemClicked( object sender, CarouselItemClickedEventArgs e );
    public delegate void CarouselItemDoubleClicked( object sender, CarouselItemClickedEventArgs e );
    #endregion
}

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Arguments of the carousel click events: the index of the item and its name (file), if any.
    /// </summary>
    public class CarouselItemClickedEventArgs : System.EventArgs
    {
        private readonly int index;
        /// <summary>
        /// Not readonly, because the ItemName setter lets a handler replace the name after
        /// construction.
        /// </summary>
        private string itemName;

        public CarouselItemClickedEventArgs(int index, string itemName)
        {
            this.index = index;
            this.itemName = itemName;
        }

        public int Index { get { return index; } }
        public string ItemName { get { return itemName; } set { itemName = value; } }
    }
}
