using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Base of the custom child windows that plug-ins add to the application's main window (see
    /// the MDI parent's AddCustomView).
    /// </summary>
    public class CyBaseChild : Form
    {
        /// <summary>Designer constructor.</summary>
        public CyBaseChild() : this(null, false) { }

        /// <param name="parent">The application's main window, or null.</param>
        /// <param name="mdiChild">Whether the window becomes an MDI child of <paramref name="parent"/>
        /// (when the parent is an MDI container); otherwise the parent only owns it.</param>
        public CyBaseChild(Form parent, bool mdiChild)
        {
            if (parent == null) return;
            if (mdiChild && parent.IsMdiContainer) MdiParent = parent;
            else Owner = parent;
        }
    }
}
