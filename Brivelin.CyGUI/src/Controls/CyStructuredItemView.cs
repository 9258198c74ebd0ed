/*
 * Declares the structured view types and the item event delegate. StructuredViewType has
 * LargeItems 0 and SmallItems 3, with no members for 1 and 2.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Brivelin.PrilaZo;
using Brivelin.CyGUI.Controls.Design;

using Brivelin.CyGUI.Controls.ControlListView;

namespace Brivelin.CyGUI.Controls
{
    #region Enumerations

    public enum StructuredViewType { LargeItems = 0, SmallItems = 3 }

    #endregion

    #region Event Handler

    public delegate void StructuredItemEventHandler(object sender, StructuredItemEventArgs e);
    #endregion
}
