/*
 * Declares the properties-changed delegate, whose arguments are of type
 * PropertiesPreviewEventArgs.
 */
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;

using Brivelin.CyGUI.Controls.Design;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Drawing
{
    #region Event Handler

    public delegate void PropertiesChangedEventHandler(object sender, PropertiesPreviewEventArgs e);

    #endregion
}
