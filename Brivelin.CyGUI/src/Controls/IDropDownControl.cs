/*
 * Lets a control react to its drop-down container closing; the arguments allow cancelling.
 */
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    public interface IDropDownControl
    {
        void OnDropDownContainerClosing(ToolStripDropDownClosingEventArgs e);
    }
}
