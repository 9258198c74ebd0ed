using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.ControlListView;

namespace Brivelin.CyGUI.Controls
{
    #region Event Handler

    /// <summary>
    /// Raised when a carousel item is clicked or double-clicked.
    /// </summary>
    public delegate void CarouselItemClicked( object sender, CarouselItemClickedEventArgs e );
    public delegate void CarouselItemDoubleClicked( object sender, CarouselItemClickedEventArgs e );
    #endregion
}
