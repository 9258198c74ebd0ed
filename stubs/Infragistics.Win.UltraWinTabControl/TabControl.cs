// Stand-in for Infragistics.Win.UltraWinTabControl (Infragistics Windows Forms): the tab control built on the
// Windows Forms TabControl. Each UltraTab shows its UltraTabPageControl (a TabPage); the shared controls page
// is kept aside (its controls are not shown).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Default, Flat, PropertyPage, Wizard, Excel, VisualStudio, OneNote, Office2007Ribbon, StateButtons, Office2003 }
    public enum ViewStyle { Default, Standard, Office2003, VisualStudio2005, Office2007 }

    public class UltraTab
    {
        private string text;
        public UltraTab() { }
        public UltraTab(string key) { Key = key; }
        public string Key { get; set; }
        public object Tag { get; set; }
        public string Text { get => text ?? TabPage?.Text; set { text = value; if (TabPage != null) TabPage.Text = value; } }
        public UltraTabPageControl TabPage { get; set; }
        public string ForceApplyResources { get; set; }
        /// <summary>
        /// Visible and Enabled are only stored. Unlike in the Infragistics tab control, a hidden or
        /// disabled tab still shows and can be selected.
        /// </summary>
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraTabControl TabControl { get; internal set; }
        public int Index => TabControl?.Tabs.IndexOf(this) ?? -1;
        public bool Selected => TabControl?.SelectedTab == this;
    }

    public class UltraTabsCollection : List<UltraTab>
    {
        private readonly UltraTabControl control;
        internal UltraTabsCollection(UltraTabControl control) { this.control = control; }
        public UltraTab this[string key] => Find(t => t.Key == key);
        public new UltraTab Add(UltraTab tab) { base.Add(tab); control.Attach(tab); return tab; }
        public UltraTab Add(string key, string text) => Add(new UltraTab(key) { Text = text });
        public new void AddRange(IEnumerable<UltraTab> tabs) { foreach (var t in tabs) Add(t); }
        public bool Exists(string key) => this[key] != null;
    }

    public class UltraTabPageControl : TabPage
    {
        public UltraTab Tab { get; internal set; }
    }

    public class UltraTabSharedControlsPage : UltraTabPageControl { }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab previous, UltraTab tab) { PreviousSelectedTab = previous; Tab = tab; }
        public UltraTab PreviousSelectedTab { get; }
        public UltraTab Tab { get; }
    }
    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        private UltraTab previous;
        public UltraTabControl() { Tabs = new UltraTabsCollection(this); }
        public UltraTabsCollection Tabs { get; }
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        /// <summary>
        /// Style, ViewStyle and Appearance are stored but never change how the control is drawn.
        /// </summary>
        public UltraTabControlStyle Style { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public DefaultableBoolean UseOsThemes { get; set; }
        public event SelectedTabChangedEventHandler SelectedTabChanged;

        public new UltraTab SelectedTab
        {
            get => (base.SelectedTab as UltraTabPageControl)?.Tab;
            set { if (value?.TabPage != null) base.SelectedTab = value.TabPage; }
        }
        public UltraTab ActiveTab { get => SelectedTab; set => SelectedTab = value; }

        internal void Attach(UltraTab tab)
        {
            tab.TabControl = this;
            if (tab.TabPage == null) tab.TabPage = new UltraTabPageControl();
            tab.TabPage.Tab = tab;
            if (tab.Text != null) tab.TabPage.Text = tab.Text;
            if (!TabPages.Contains(tab.TabPage)) TabPages.Add(tab.TabPage);
        }

        protected override Control.ControlCollection CreateControlsInstance() => new TabControlsCollection(this);

        /// <summary>Accepts the shared controls page without showing it as a tab.</summary>
        private class TabControlsCollection : TabControl.ControlCollection
        {
            public TabControlsCollection(UltraTabControl owner) : base(owner) { }
            public override void Add(Control value)
            {
                if (value is UltraTabSharedControlsPage page) { ((UltraTabControl)Owner).SharedControlsPage = page; return; }
                base.Add(value);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var tab = SelectedTab;
            SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(previous, tab));
            previous = tab;
        }

        public void BeginInit() { }
        /// <summary>The tabs' pages in the tabs' order; page controls that no tab shows (left over in a designer's list) are not shown.</summary>
        public void EndInit()
        {
            if (Tabs.Count > 0)
            {
                // the pages in the order of their tabs
                TabPages.Clear();
                foreach (UltraTab tab in Tabs) TabPages.Add(tab.TabPage);
            }
            previous = SelectedTab;
        }
    }
}
