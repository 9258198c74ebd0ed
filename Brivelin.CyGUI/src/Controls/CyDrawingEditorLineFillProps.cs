/*
 * Declares the pen width change delegate, called with a sender and PenWidthChangedEventArgs.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using Brivelin.CyGUI.Controls.Design;

using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Controls
{
    #region Event Handler
    public delegate void PenWidthChangedEventHandler(object sender, PenWidthChangedEventArgs e);
    #endregion

}
