using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls.ComboListView
{
    /// <summary>
    /// The list view of a <see cref="ComboListViewControl"/>: a list view that reports scrolling, so the
    /// combo boxes placed over its cells can follow.
    /// </summary>
    public class ComboListView : ListView
    {
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;

        /// <summary>
        /// Occurs after the list scrolled horizontally or vertically.
        /// </summary>
        public event EventHandler Scroll;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if ((m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL) && Scroll != null)
                Scroll(this, EventArgs.Empty);
        }
    }
}
