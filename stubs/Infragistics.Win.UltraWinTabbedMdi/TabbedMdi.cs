// Stand-in for Infragistics.Win.UltraWinTabbedMdi (Infragistics Windows Forms): the tabbed MDI manager built on
// Windows Forms MDI children; while enabled, the children are maximized and a strip of tabs above the MDI client
// area switches between them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabbedMdi
{
    public class MdiTabGroupSettings
    {
        public int MaxTabWidth { get; set; }
    }
    public class MdiTabSettings
    {
        public Appearance TabAppearance { get; set; } = new Appearance();
    }

    public class MdiTab
    {
        internal MdiTab(Form form) { Form = form; }
        public Form Form { get; }
        public string Text => Form.Text;
        public void Activate() => Form.Activate();
    }

    public class MdiTabEventArgs : EventArgs { public MdiTabEventArgs(MdiTab tab) { Tab = tab; } public MdiTab Tab { get; } }

    public class UltraTabbedMdiManager : Component, ISupportInitialize
    {
        private Form mdiParent;
        private bool enabled = true;
        private ToolStrip strip;
        public UltraTabbedMdiManager() { }
        public UltraTabbedMdiManager(IContainer container) { container?.Add(this); }
        public MdiTabGroupSettings TabGroupSettings { get; } = new MdiTabGroupSettings();
        public MdiTabSettings TabSettings { get; } = new MdiTabSettings();
        public ImageList ImageList { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public int SplitterWidth { get; set; }
        public UIElementBorderStyle SplitterBorderStyle { get; set; }

        public Form MdiParent
        {
            get => mdiParent;
            set
            {
                if (mdiParent != null) mdiParent.MdiChildActivate -= OnChildActivate;
                mdiParent = value;
                if (mdiParent != null) mdiParent.MdiChildActivate += OnChildActivate;
                Refresh();
            }
        }

        public bool Enabled { get => enabled; set { enabled = value; Refresh(); } }

        public MdiTab TabFromForm(Form form) => form == null ? null : new MdiTab(form);
        public MdiTab ActiveTab => TabFromForm(mdiParent?.ActiveMdiChild);

        /// <summary>A child came, went, was activated or renamed: the tabs are rebuilt once the change is done.</summary>
        private void OnChildActivate(object sender, EventArgs e)
        {
            // The active child fills the area at once, as its tab does, before the code showing it goes on
            // (a new view shows all at the size it opens with); Mono would size the maximized child later.
            Form active = mdiParent?.ActiveMdiChild;
            if (enabled && active != null && active.WindowState != FormWindowState.Maximized)
            {
                active.WindowState = FormWindowState.Maximized;
                active.Bounds = new System.Drawing.Rectangle(System.Drawing.Point.Empty, active.Parent.ClientSize);
            }
            if (mdiParent != null && mdiParent.IsHandleCreated) mdiParent.BeginInvoke(Refresh);
            else Refresh();
        }

        /// <summary>Rebuilds the tab strip: a checked button per MDI child, the active one checked.</summary>
        private void Refresh()
        {
            if (mdiParent == null) return;
            if (strip == null)
            {
                strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
                mdiParent.Controls.Add(strip);
            }
            strip.Items.Clear();
            strip.Visible = enabled;
            if (!enabled) return;
            foreach (var child in mdiParent.MdiChildren)
            {
                var form = child;
                if (form.IsDisposed || !form.Visible) continue;
                var button = new ToolStripButton(form.Text) { Checked = form == mdiParent.ActiveMdiChild, AutoToolTip = true };
                button.Click += (s, e) => form.Activate();
                strip.Items.Add(button);
                // Sized once on the strip; only a caption wider than the limit is cut.
                if (TabGroupSettings.MaxTabWidth > 0 && button.Width > TabGroupSettings.MaxTabWidth) { button.AutoSize = false; button.Width = TabGroupSettings.MaxTabWidth; }
                form.TextChanged -= OnChildActivate;
                form.TextChanged += OnChildActivate;
                form.FormClosed -= OnChildActivate;
                form.FormClosed += OnChildActivate;
                // Only the active child is sized: maximizing another one under Mono activates it, and a
                // click on a tab then ended in the window that was active before.
                if (form != mdiParent.ActiveMdiChild) continue;
                if (form.WindowState != FormWindowState.Maximized) form.WindowState = FormWindowState.Maximized;
                // Mono puts a maximized child back to its normal bounds when another child comes, its state
                // still saying Maximized: such a child is given the whole client area again.
                MdiClient client = null;
                foreach (Control control in mdiParent.Controls) client = (control as MdiClient) ?? client;
                if (client != null && form.Width < client.ClientSize.Width) form.Bounds = new System.Drawing.Rectangle(System.Drawing.Point.Empty, client.ClientSize);
            }
        }

        public void BeginInit() { }
        public void EndInit() => Refresh();
    }
}
