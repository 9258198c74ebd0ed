// Stand-in for Infragistics.Win.UltraWinDock (Infragistics Windows Forms): the dock manager built on Windows
// Forms panels docked at the sides of the host form; each dock area shows its panes' controls on tabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public enum DockedLocation { DockedLeft, DockedRight, DockedTop, DockedBottom, Floating }
    public enum ChildPaneStyle { TabGroup }

    public abstract class DockablePaneBase
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public DockableGroupPane Parent { get; internal set; }
        public UltraDockManager Manager => Parent?.Manager ?? (this as DockAreaPane)?.manager;
        public virtual bool Closed { get; set; }
        public virtual bool Pinned { get; set; } = true;
    }

    /// <summary>A pane holding one control.</summary>
    public class DockableControlPane : DockablePaneBase
    {
        internal TabPage Page;
        public DockableControlPane() { }
        public DockableControlPane(string key, string text, Control control) { Key = key; Text = text; Control = control; }
        public Control Control { get; set; }
        public object Tag { get; set; }
        public PaneSettings Settings { get; } = new PaneSettings();
        public Size FlyoutSize { get; set; }
        public Size Size { get; set; }
        public override bool Closed { get => base.Closed; set { base.Closed = value; Parent?.Refresh(); } }
        public override bool Pinned { get => base.Pinned; set { base.Pinned = value; Parent?.Refresh(); } }
        public void Activate() { Closed = false; if (Page?.Parent is TabControl t) t.SelectedTab = Page; Control?.Focus(); }
        public void Show() => Activate();
        public void Close() => Closed = true;
    }

    public class PaneSettings
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class DockablePaneBaseEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
    {
        public DockablePaneBaseEnumerator(IEnumerable panes) : base(panes) { }
        public new DockablePaneBase Current => (DockablePaneBase)base.Current;
    }

    public class DockablePanesCollection : IEnumerable
    {
        private readonly List<DockablePaneBase> list = new List<DockablePaneBase>();
        private readonly DockableGroupPane owner;
        internal DockablePanesCollection(DockableGroupPane owner) { this.owner = owner; }
        public int Count => list.Count;
        public DockablePaneBase this[int index] => list[index];
        public DockablePaneBase this[string key] => list.Find(p => p.Key == key);
        public DockablePaneBase Add(DockablePaneBase pane) { pane.Parent = owner; list.Add(pane); owner.Refresh(); return pane; }
        public void AddRange(DockablePaneBase[] panes) { foreach (var p in panes) Add(p); }
        public void Remove(DockablePaneBase pane) { if (list.Remove(pane)) { pane.Parent = null; owner.Refresh(); } }
        public void Remove(string key) { var p = this[key]; if (p != null) Remove(p); }
        public int IndexOf(string key) => list.FindIndex(p => p.Key == key);
        public int IndexOf(DockablePaneBase pane) => list.IndexOf(pane);
        public bool Exists(string key) => IndexOf(key) >= 0;
        public DockablePaneBaseEnumerator GetEnumerator() => new DockablePaneBaseEnumerator(list);
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A group of panes, shown as tabs.</summary>
    public class DockableGroupPane : DockablePaneBase
    {
        public DockableGroupPane() { Panes = new DockablePanesCollection(this); }
        public DockableGroupPane(string key) : this() { Key = key; }
        public DockablePanesCollection Panes { get; }
        public ChildPaneStyle ChildPaneStyle { get; set; }
        internal virtual void Refresh() => Parent?.Refresh();
    }

    /// <summary>A dock area at a side of the host: a panel with a splitter and a tab per visible pane.</summary>
    public class DockAreaPane : DockableGroupPane
    {
        internal UltraDockManager manager;
        private Panel panel;
        private Splitter splitter;
        private TabControl tabs;
        public DockAreaPane(DockedLocation location) { DockedLocation = location; }
        public DockAreaPane(DockedLocation location, string key) : this(location) { Key = key; }
        public DockedLocation DockedLocation { get; set; }
        public Size Size { get; set; } = new Size(220, 220);

        internal override void Refresh()
        {
            var host = manager?.HostControl;
            if (host == null) return;
            if (panel == null)
            {
                // A Floating area falls through to DockStyle.Left here, so it is docked at the
                // left side of the host; Infragistics shows a floating pane in its own window.
                var dock = DockedLocation == DockedLocation.DockedRight ? DockStyle.Right : DockedLocation == DockedLocation.DockedTop ? DockStyle.Top : DockedLocation == DockedLocation.DockedBottom ? DockStyle.Bottom : DockStyle.Left;
                panel = new Panel { Dock = dock, Size = Size };
                tabs = new TabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
                panel.Controls.Add(tabs);
                splitter = new Splitter { Dock = dock };
                host.Controls.Add(splitter);
                host.Controls.Add(panel);
            }
            tabs.TabPages.Clear();
            foreach (DockablePaneBase p in Panes)
            {
                // Pinned is not checked, so an unpinned pane stays on its tab in this stub; in
                // Infragistics an unpinned pane is hidden to a tab at the edge and slides out when
                // pointed at.
                if (!(p is DockableControlPane cp) || cp.Closed || cp.Control == null) continue;
                if (cp.Page == null) { cp.Page = new TabPage(); cp.Control.Dock = DockStyle.Fill; cp.Page.Controls.Add(cp.Control); }
                cp.Page.Text = cp.Text;
                tabs.TabPages.Add(cp.Page);
            }
            panel.Visible = splitter.Visible = tabs.TabPages.Count > 0;
        }
    }

    public class DockAreasCollection : List<DockAreaPane>
    {
        private readonly UltraDockManager manager;
        internal DockAreasCollection(UltraDockManager manager) { this.manager = manager; }
        public DockAreaPane this[string key] => Find(a => a.Key == key);
        public new DockAreaPane Add(DockAreaPane area) { area.manager = manager; base.Add(area); area.Refresh(); return area; }
        public DockAreaPane Add(DockedLocation location) => Add(new DockAreaPane(location));
        public new void AddRange(IEnumerable<DockAreaPane> areas) { foreach (var a in areas) Add(a); }
    }

    public class PaneEventArgs : EventArgs { public PaneEventArgs(DockableControlPane pane) { Pane = pane; } public DockableControlPane Pane { get; } }

    /// <summary>Docks panes of controls at the sides of its host control (a form).</summary>
    public class UltraDockManager : Component, ISupportInitialize
    {
        private Control host;
        public UltraDockManager() { DockAreas = new DockAreasCollection(this); }
        public UltraDockManager(IContainer container) : this() { container?.Add(this); }
        public DockAreasCollection DockAreas { get; }
        public ImageList ImageList { get; set; } = new ImageList();
        public Control HostControl { get => host; set { host = value; foreach (var a in DockAreas) a.Refresh(); } }
        public Control DockWithinContainer { get => HostControl; set => HostControl = value; }
        public DefaultableBoolean UseOsThemes { get; set; }
        /// <summary>
        /// Stored only: no close button is drawn on any pane in this stub, where Infragistics shows
        /// one on the pane's caption.
        /// </summary>
        public bool ShowCloseButton { get; set; } = true;

        public DockAreaPane DockControls(Control[] controls, DockedLocation location, ChildPaneStyle style)
        {
            var area = new DockAreaPane(location) { ChildPaneStyle = style };
            foreach (var c in controls) area.Panes.Add(new DockableControlPane(c.Name, c.Text, c));
            return DockAreas.Add(area);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Designer parts of the real dock manager; plain controls here.</summary>
    public class UnpinnedTabArea : Control { public UnpinnedTabArea() { Size = Size.Empty; } public UltraDockManager Owner { get; set; } }
    public class AutoHideControl : Control { public AutoHideControl() { Size = Size.Empty; } public UltraDockManager Owner { get; set; } }
    public class WindowDockingArea : Panel { public UltraDockManager Owner { get; set; } }
    public class DockableWindow : Panel { public UltraDockManager Owner { get; set; } }
}
