// Stand-in for Infragistics.Win.UltraWinToolbars (Infragistics Windows Forms): the toolbars manager and its
// tools built on the Windows Forms MenuStrip, ToolStrip, ContextMenuStrip and their items. The tools are the
// model; the strips are rebuilt from it when the structure changes and updated when a property changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Top, Bottom, Left, Right, Floating }
    public enum RuntimeCustomizationOptions { None, All }
    public enum ToolDisplayStyle { Default, TextOnlyAlways, TextOnlyInMenus, ImageOnlyOnToolbars, ImageAndText }
    public enum ToolbarEventIds { ToolClick, ToolValueChanged, BeforeToolDropdown, AfterToolCloseup, ToolbarModified, BeforeToolbarListDropdown }
    public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007 }
    public enum StateButtonMenuDisplayStyle { Default, DisplayCheckmark, DisplayToolImage }
    public enum DropDownArrowStyle { Default, None, Standard, Segmented }
    public enum ToolbarChangeType { Docked, Floating, PositionChanged, RowCount, Style, Displayed, Size }

    /// <summary>The images of a tool; Appearance.Image is an Image or an index into the manager's image list.</summary>
    public class AppearancesHolder
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance AppearanceOnToolbar { get; set; }
    }

    /// <summary>Properties that all instances of a tool share.</summary>
    public class SharedProps
    {
        private readonly ToolBase tool;
        private string caption = "", toolTipText, category;
        private bool visible = true, enabled = true;
        private Shortcut shortcut;
        internal SharedProps(ToolBase tool) { this.tool = tool; }
        private void Changed() => (tool.Root ?? tool).SyncAll();
        public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }
        public string CustomizerCaption { get; set; }
        public string Category { get => category; set => category = value; }
        public string ToolTipText { get => toolTipText; set { toolTipText = value; Changed(); } }
        public string StatusText { get; set; }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        public bool Enabled { get => enabled; set { enabled = value; Changed(); } }
        public Shortcut Shortcut { get => shortcut; set { shortcut = value; Changed(); } }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
    }

    /// <summary>Properties of one instance of a tool (on one toolbar or menu).</summary>
    public class InstanceProps
    {
        private readonly ToolBase tool;
        private bool isFirstInGroup;
        private DefaultableBoolean visible;
        internal InstanceProps(ToolBase tool) { this.tool = tool; }
        public bool IsFirstInGroup { get => isFirstInGroup; set { isFirstInGroup = value; tool.Manager?.Invalidate(); } }
        public DefaultableBoolean Visible { get => visible; set { visible = value; tool.Sync(); } }
        public string Caption { get; set; }
        public int Width { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>A tool: the root tool lives in the manager's Tools, its instances on toolbars and menus.</summary>
    public abstract class ToolBase : ICloneable
    {
        private List<ToolBase> instances = new List<ToolBase>();
        internal List<ToolStripItem> Items = new List<ToolStripItem>();
        private SharedProps sharedProps;
        private InstanceProps instanceProps;

        protected ToolBase(string key) { Key = key; }
        public string Key { get; set; }
        public object Tag { get; set; }
        internal ToolBase Root { get; private set; }
        internal UltraToolbarsManager Manager => ownerCollection?.Manager;
        internal ToolsCollectionBase ownerCollection;
        public SharedProps SharedProps => Root == null ? sharedProps ?? (sharedProps = new SharedProps(this)) : Root.SharedProps;
        public InstanceProps InstanceProps => instanceProps ?? (instanceProps = new InstanceProps(this));
        public UltraToolbarsManager ToolbarsManager => Manager;
        public bool IsRootTool => Root == null;
        /// <summary>The toolbar or menu instance holding this tool; a menu shared by several instances answers with the
        /// instance it was last shown through, so a tool of a submenu leads up to the menu bar.</summary>
        public object Owner => ownerCollection?.Owner is PopupMenuTool m && m.IsRootTool && m.shownInstance != null ? m.shownInstance : ownerCollection?.Owner;
        public bool OwnerIsMenu => Owner is PopupMenuTool;
        public bool OwnerIsToolbar => Owner is UltraToolbar;
        public PopupMenuTool OwningMenu => Owner as PopupMenuTool;
        public UltraToolbar OwningToolbar => Owner as UltraToolbar;
        public bool VisibleResolved => SharedProps.Visible && InstanceProps.Visible != DefaultableBoolean.False;

        /// <summary>An instance of this root tool for a toolbar or menu.</summary>
        internal ToolBase CreateInstance()
        {
            var root = Root ?? this;
            var copy = (ToolBase)MemberwiseClone();
            copy.Root = root;
            copy.instanceProps = null;
            copy.ownerCollection = null;
            copy.instances = new List<ToolBase>();
            copy.Items = new List<ToolStripItem>();
            root.instances.Add(copy);
            return copy;
        }

        public object Clone() => CreateInstance();
        /// <summary>An instance of the manager's root tool that takes over this placeholder's instance settings.</summary>
        internal ToolBase Rebind(ToolBase root)
        {
            var copy = root.CreateInstance();
            if (instanceProps != null) copy.instanceProps = new InstanceProps(copy) { IsFirstInGroup = instanceProps.IsFirstInGroup, Visible = instanceProps.Visible, Caption = instanceProps.Caption, Width = instanceProps.Width, Tag = instanceProps.Tag };
            return copy;
        }

        internal void SyncAll() { Sync(); foreach (var i in instances) i.Sync(); }
        internal IEnumerable<ToolBase> AllInstances { get { yield return this; foreach (var i in instances) yield return i; } }

        /// <summary>Copies the tool's state onto the strip items built for it.</summary>
        internal virtual void Sync()
        {
            foreach (var item in Items)
            {
                item.Text = InstanceProps.Caption ?? SharedProps.Caption;
                item.ToolTipText = SharedProps.ToolTipText;
                item.Enabled = SharedProps.Enabled;
                item.Visible = VisibleResolved;
                item.Image = ImageOf(SharedProps.AppearancesSmall.Appearance.Image);
                if (item is ToolStripMenuItem mi && !(this is PopupMenuTool)) mi.ShortcutKeys = IsValidShortcut(SharedProps.Shortcut) ? (Keys)SharedProps.Shortcut : Keys.None;
                item.Owner?.PerformLayout();   // Mono left an item shown again at its old place, over its neighbours
            }
        }

        // Del and Ins stand alone as shortcuts (Edit > Delete); Mono's ToolStripManager takes only F keys and modified keys.
        private static bool IsValidShortcut(Shortcut s) => s == Shortcut.Del || s == Shortcut.Ins || (s != Shortcut.None && ToolStripManager.IsValidShortcut((Keys)s));

        private Image ImageOf(object image)
        {
            if (image is Image img) return img;
            var list = Manager?.ImageListSmall;
            if (image is int index && list != null && index >= 0 && index < list.Images.Count) return list.Images[index];
            return null;
        }

        /// <summary>Builds the item of this instance for a toolbar (inMenu false) or a menu.</summary>
        internal virtual ToolStripItem CreateItem(bool inMenu)
        {
            ToolStripItem item = inMenu ? new ToolStripMenuItem() : new ToolStripButton();
            item.Click += (s, e) => Manager?.OnToolClick(this);
            return item;
        }

        internal ToolStripItem BuildItem(bool inMenu)
        {
            var item = CreateItem(inMenu);
            Items.Add(item);
            Sync();
            return item;
        }
    }

    public class ButtonTool : ToolBase { public ButtonTool(string key) : base(key) { } }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key) { }
        internal override ToolStripItem CreateItem(bool inMenu) => new ToolStripLabel();
    }

    public class StateButtonTool : ButtonTool
    {
        private bool isChecked;
        public StateButtonTool(string key) : base(key) { }
        public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }
        public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }
        public string OptionSetKey { get; set; }
        public bool Checked
        {
            get => ((StateButtonTool)(Root ?? this)).isChecked;
            set
            {
                var root = (StateButtonTool)(Root ?? this);
                if (root.isChecked == value) return;
                root.isChecked = value;
                // A checked tool of an option set unchecks the others of the set.
                if (value && OptionSetKey != null && Manager != null)
                    foreach (ToolBase t in Manager.Tools)
                        if (t is StateButtonTool s && s != root && s.OptionSetKey == OptionSetKey) s.Checked = false;
                root.SyncAll();
                Manager?.OnToolValueChanged(this);
            }
        }
        internal override void Sync()
        {
            base.Sync();
            foreach (var item in Items)
            {
                if (item is ToolStripButton b) b.Checked = Checked;
                if (item is ToolStripMenuItem m) m.Checked = Checked;
            }
        }
        internal override ToolStripItem CreateItem(bool inMenu)
        {
            ToolStripItem item = inMenu ? new ToolStripMenuItem() : new ToolStripButton();
            // The state changes before the click is reported, so the click handlers see the new state.
            item.Click += (s, e) => { var set = OptionSetKey != null ? Manager?.OptionSets[OptionSetKey] : null; if (!Checked || set == null || set.AllowAllUp) Checked = !Checked; Manager?.OnToolClick(this); };
            return item;
        }
    }

    public class PopupMenuTool : ToolBase
    {
        private ToolsCollection tools;
        public PopupMenuTool(string key) : base(key) { tools = new ToolsCollection(this); }
        /// <summary>The tools of the menu (shared by all instances of the menu).</summary>
        public ToolsCollection Tools => ((PopupMenuTool)(Root ?? this)).tools;
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        private ContextMenuStrip contextMenu;
        internal PopupMenuTool shownInstance;

        internal void Fill(ToolStripItemCollection target)
        {
            ((PopupMenuTool)(Root ?? this)).shownInstance = this;
            target.Clear();
            foreach (ToolBase t in Tools)
            {
                if (t.InstanceProps.IsFirstInGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(t.BuildItem(true));
            }
        }

        internal override ToolStripItem CreateItem(bool inMenu)
        {
            ToolStripDropDownItem item = inMenu ? new ToolStripMenuItem() : DropDownArrowStyle == DropDownArrowStyle.Segmented ? new ToolStripSplitButton() : new ToolStripDropDownButton();
            // A segmented button reports a press on its button part as a click of the menu tool.
            if (item is ToolStripSplitButton split) split.ButtonClick += (s, e) => Manager?.OnToolClick(this);
            // Filled now as well (refilled on opening), so the shortcuts of its tools work before it is first opened.
            Fill(item.DropDownItems);
            if (item.DropDownItems.Count == 0) item.DropDownItems.Add(new ToolStripMenuItem());
            item.DropDownOpening += (s, e) => { Manager?.OnBeforeToolDropdown(this); Fill(item.DropDownItems); };
            item.DropDownClosed += (s, e) => Manager?.OnAfterToolCloseup(this);
            return item;
        }

        internal ContextMenuStrip CreateContextMenu()
        {
            var menu = new ContextMenuStrip();
            menu.Opening += (s, e) => { Manager?.OnBeforeToolDropdown(this); Fill(menu.Items); e.Cancel = false; };
            menu.Closed += (s, e) => Manager?.OnAfterToolCloseup(this);
            return menu;
        }

        public void ShowPopup() => ShowPopup(Cursor.Position);
        public void ShowPopup(Point screenLocation)
        {
            if (contextMenu == null) contextMenu = CreateContextMenu();
            contextMenu.Show(screenLocation);
        }
        public void ClosePopup() => contextMenu?.Close();
    }

    public class TextBoxTool : ToolBase
    {
        private string text = "";
        public TextBoxTool(string key) : base(key) { }
        public string Text
        {
            get => ((TextBoxTool)(Root ?? this)).text;
            set { var r = (TextBoxTool)(Root ?? this); r.text = value ?? ""; foreach (var t in r.AllInstances) foreach (var i in t.Items) if (i.Text != r.text) i.Text = r.text; }
        }
        internal override void Sync() { base.Sync(); foreach (var i in Items) i.Text = Text; }
        internal override ToolStripItem CreateItem(bool inMenu)
        {
            var box = new ToolStripTextBox();
            box.TextChanged += (s, e) => { if (Text != box.Text) { Text = box.Text; Manager?.OnToolValueChanged(this); } };
            return box;
        }
    }

    public class ComboBoxTool : ToolBase
    {
        private ValueList valueList = new ValueList();
        private int selectedIndex = -1;
        public ComboBoxTool(string key) : base(key) { }
        private ComboBoxTool RootCombo => (ComboBoxTool)(Root ?? this);
        public ValueList ValueList { get => RootCombo.valueList; set { RootCombo.valueList = value ?? new ValueList(); RootCombo.SyncAll(); } }
        public int MaxLength { get; set; }
        public DropDownStyle DropDownStyle { get; set; }
        public int SelectedIndex
        {
            get => RootCombo.selectedIndex;
            set { if (RootCombo.selectedIndex == value) return; RootCombo.selectedIndex = value; ValueList.SelectedIndex = value; RootCombo.SyncAll(); Manager?.OnToolValueChanged(this); }
        }
        public ValueListItem SelectedItem
        {
            get => SelectedIndex >= 0 && SelectedIndex < ValueList.ValueListItems.Count ? ValueList.ValueListItems[SelectedIndex] : null;
            set => SelectedIndex = value == null ? -1 : ValueList.ValueListItems.IndexOf(value);
        }
        public object Value
        {
            get => SelectedItem?.DataValue;
            set => SelectedIndex = ValueList.ValueListItems.IndexOfDataValue(value);
        }
        private string text;
        /// <summary>The selected item's text; with nothing selected, the text set last (e.g. a hint).</summary>
        public string Text { get => SelectedItem?.DisplayText ?? RootCombo.text ?? ""; set => RootCombo.text = value; }
        internal override void Sync()
        {
            var caption = SharedProps.Caption;
            foreach (var item in Items)
            {
                var combo = (ToolStripComboBox)item;
                combo.Enabled = SharedProps.Enabled;
                combo.Visible = VisibleResolved;
                combo.ToolTipText = SharedProps.ToolTipText ?? caption;
                combo.Items.Clear();
                foreach (var v in ValueList.ValueListItems) combo.Items.Add(v);
                combo.SelectedIndex = SelectedIndex < combo.Items.Count ? SelectedIndex : -1;
            }
        }
        internal override ToolStripItem CreateItem(bool inMenu)
        {
            var combo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            if (SharedProps.Width > 0) combo.Width = SharedProps.Width;
            combo.SelectedIndexChanged += (s, e) => SelectedIndex = combo.SelectedIndex;
            // The list shows the value list's items as they are when it drops down (they are added after the tool).
            combo.DropDown += (s, e) => Sync();
            // Mono's control host disposes its control from the finalizer thread, which lays out
            // the tool strip there and hangs; a combo that was replaced is left to the collector.
            GC.SuppressFinalize(combo);
            return combo;
        }
    }

    public class ControlContainerTool : ToolBase
    {
        private Control control;
        public ControlContainerTool(string key) : base(key) { }
        public Control Control { get => ((ControlContainerTool)(Root ?? this)).control; set => ((ControlContainerTool)(Root ?? this)).control = value; }
        internal override ToolStripItem CreateItem(bool inMenu) => Control == null ? new ToolStripLabel() : new ControlHost(Control);

        /// <summary>A control on a toolbar at its own size (Mono sizes a hosted control to its preferred size, which
        /// for a user control whose content is docked is 1 pixel wide).</summary>
        private class ControlHost : ToolStripControlHost
        {
            public ControlHost(Control control) : base(control) { }
            public override Size GetPreferredSize(Size constrainingSize) => Control.Size;
        }
        internal override void Sync() { foreach (var i in Items) { i.Enabled = SharedProps.Enabled; i.Visible = VisibleResolved; } }
    }

    /// <summary>A button with a drop-down that shows a control (e.g. an undo list): on a toolbar a split button whose
    /// button part clicks the tool, in a menu a plain entry that clicks it.</summary>
    public class PopupControlContainerTool : ToolBase
    {
        private Control control;
        public PopupControlContainerTool(string key) : base(key) { }
        public Control Control { get => ((PopupControlContainerTool)(Root ?? this)).control; set => ((PopupControlContainerTool)(Root ?? this)).control = value; }
        internal override ToolStripItem CreateItem(bool inMenu)
        {
            if (inMenu) return base.CreateItem(true);
            var item = new ToolStripSplitButton();
            item.DropDownItems.Add(new ToolStripSeparator());
            item.DropDownOpening += (s, e) =>
            {
                if (item.DropDownItems.Count > 0 && item.DropDownItems[0] is ToolStripSeparator) item.DropDownItems.RemoveAt(0);
                if (Control != null && item.DropDownItems.Count == 0)
                {
                    // As the combo's: a host left to the finalizer disposes the list there (Mono's control host).
                    var host = new ToolStripControlHost(Control);
                    GC.SuppressFinalize(host);
                    item.DropDownItems.Add(host);
                }
                Manager?.OnBeforeToolDropdown(this);
            };
            item.ButtonClick += (s, e) => Manager?.OnToolClick(this);
            return item;
        }
        public void ClosePopup() { foreach (var t in (Root ?? this).AllInstances) foreach (var i in t.Items) (i as ToolStripDropDownItem)?.HideDropDown(); }
    }

    public class ListToolItem
    {
        public ListToolItem(string key) { Key = key; Text = key; }
        public ListToolItem(string key, string text) { Key = key; Text = text; }
        public string Key { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
    }

    public class ListToolItemsCollection : List<ListToolItem>
    {
        public ListToolItem Add(string key) { var i = new ListToolItem(key); Add(i); return i; }
        public ListToolItem Add(string key, string text) { var i = new ListToolItem(key, text); Add(i); return i; }
        public ListToolItem Insert(int index, string key, string text) { var i = new ListToolItem(key, text); Insert(index, i); return i; }
        public ListToolItem this[string key] => Find(i => i.Key == key);
        public bool Exists(string key) => this[key] != null;
        public void Remove(string key) => RemoveAll(i => i.Key == key);
    }

    /// <summary>A list of items shown as menu entries (e.g. the recently used files).</summary>
    public class ListTool : ToolBase
    {
        private ListToolItemsCollection items = new ListToolItemsCollection();
        public ListTool(string key) : base(key) { }
        public ListToolItemsCollection ListToolItems => ((ListTool)(Root ?? this)).items;
        public ListToolItem SelectedItem { get; private set; }
        public bool DisplayCheckmark { get; set; }
        public int MaxItemsToDisplay { get; set; }
        /// <summary>The list's own item only marks its place in the menu.</summary>
        internal override void Sync() { base.Sync(); foreach (var i in Items) i.Visible = false; }

        /// <summary>
        /// The items are entries of the menu the list stands in, put after its place each time that menu
        /// opens; an empty list shows nothing there (it was an empty submenu without a name).
        /// </summary>
        internal override ToolStripItem CreateItem(bool inMenu)
        {
            var place = new ToolStripSeparator { Visible = false };
            var entries = new List<ToolStripItem>();
            CancelEventHandler opening = (s, e) =>
            {
                ToolStrip menu = place.Owner;
                if (menu == null) return;
                foreach (var old in entries) menu.Items.Remove(old);
                entries.Clear();
                int index = menu.Items.IndexOf(place);
                foreach (var li in ListToolItems)
                {
                    var entry = new ToolStripMenuItem(li.Text);
                    var chosen = li;
                    entry.Click += (s2, e2) => { ((ListTool)(Root ?? this)).SelectedItem = chosen; SelectedItem = chosen; Manager?.OnToolClick(this); };
                    entries.Add(entry);
                    menu.Items.Insert(++index, entry);
                }
            };
            ToolStripDropDown shownIn = null;
            place.OwnerChanged += (s, e) =>
            {
                if (shownIn != null) shownIn.Opening -= opening;
                shownIn = place.Owner as ToolStripDropDown;
                if (shownIn != null) shownIn.Opening += opening;
            };
            return place;
        }
    }

    /// <summary>A set of state buttons of which one is checked.</summary>
    public class OptionSet
    {
        public OptionSet() { }
        public OptionSet(string key) { Key = key; }
        public string Key { get; set; }
        public bool AllowAllUp { get; set; } = true;
    }

    public class OptionSetCollection : List<OptionSet>
    {
        public OptionSet this[string key] => Find(o => o.Key == key);
        public OptionSet Add(string key) { var o = new OptionSet(key); Add(o); return o; }
        public bool Exists(string key) => this[key] != null;
    }

    public class ToolEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
    {
        public ToolEnumerator(IEnumerable tools) : base(tools) { }
        public new ToolBase Current => (ToolBase)base.Current;
    }

    /// <summary>Tools of the manager, of a toolbar or of a menu, by key.</summary>
    public class ToolsCollectionBase : IEnumerable
    {
        protected readonly List<ToolBase> list = new List<ToolBase>();
        internal ToolsCollectionBase(object owner) { Owner = owner; }
        internal object Owner { get; }
        internal virtual UltraToolbarsManager Manager =>
            Owner as UltraToolbarsManager ?? (Owner as UltraToolbar)?.Manager ?? (Owner as ToolBase)?.Manager ?? ((Owner as ToolBase)?.Root as PopupMenuTool)?.Manager;
        public int Count => list.Count;
        public ToolBase this[int index] => list[index];
        // Keys are matched without regard to case, as by the toolbars manager (the exact key first).
        public ToolBase this[string key] => list.Find(t => t.Key == key) ?? list.Find(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No tool with the key " + key);
        public bool Exists(string key) => list.Exists(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));
        public int IndexOf(string key) => list.FindIndex(t => t.Key == key) is int i && i >= 0 ? i : list.FindIndex(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));
        public int IndexOf(ToolBase tool) => list.IndexOf(tool);
        public bool Contains(ToolBase tool) => list.Contains(tool);
        public ToolBase GetItem(int index) => list[index];
        public ToolEnumerator GetEnumerator() => new ToolEnumerator(list);
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        protected void Changed() => Manager?.Invalidate();
        protected ToolBase Insert(int index, ToolBase tool) { tool.ownerCollection = this; list.Insert(index, tool); Changed(); return tool; }
        public void Remove(ToolBase tool) { if (list.Remove(tool)) Changed(); }
        public void Remove(string key) { var i = IndexOf(key); if (i >= 0) RemoveAt(i); }
        // A tool taken from the manager's tools leaves every toolbar and menu that shows it.
        public void RemoveAt(int index) { var tool = list[index]; list.RemoveAt(index); if (Owner is UltraToolbarsManager) foreach (var i in tool.AllInstances) i.ownerCollection?.list.Remove(i); Changed(); }
        public void Clear() { list.Clear(); Changed(); }
        public ToolBase[] All => list.ToArray();
    }

    /// <summary>The manager's tools: the root tools.</summary>
    public class RootToolsCollection : ToolsCollectionBase
    {
        internal RootToolsCollection(UltraToolbarsManager manager) : base(manager) { }
        public ToolBase Add(ToolBase tool) { Insert(Count, tool); Manager.BindAll(); return tool; }
        public void AddRange(ToolBase[] tools) { foreach (var t in tools) Insert(Count, t); Manager.BindAll(); }
    }

    /// <summary>The tools of a toolbar or menu: instances of the manager's root tools.</summary>
    public class ToolsCollection : ToolsCollectionBase
    {
        internal ToolsCollection(object owner) : base(owner) { }
        /// <summary>An instance of the manager's tool with the key of the given one; the given tool itself while the
        /// manager does not know the key yet (designer code fills menus before the manager's tools).</summary>
        private ToolBase InstanceOf(ToolBase tool)
        {
            var m = Manager;
            return m != null && m.Tools.Exists(tool.Key) && m.Tools[tool.Key] != tool ? tool.Rebind(m.Tools[tool.Key]) : tool;
        }
        public ToolBase AddTool(string key) => InsertTool(Count, key);
        public ToolBase InsertTool(int index, string key)
        {
            var m = Manager ?? throw new InvalidOperationException("The owner is not on a toolbars manager.");
            return Insert(index, m.Tools[key].CreateInstance());
        }
        public void AddTools(string[] keys) { foreach (var k in keys) AddTool(k); }
        /// <summary>Adds instances of the given tools (designer code passes copies of the root tools).</summary>
        public void AddRange(ToolBase[] tools) { foreach (var t in tools) Insert(Count, InstanceOf(t)); }
        public ToolBase Add(ToolBase tool) => Insert(Count, InstanceOf(tool));
        /// <summary>Replaces the placeholders by instances of the manager's tools.</summary>
        internal void Bind()
        {
            for (int i = 0; i < list.Count; i++)
                if (list[i].IsRootTool) { var t = InstanceOf(list[i]); if (t != list[i]) { t.ownerCollection = this; list[i] = t; } }
        }
    }

    public class UltraToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean ShowToolTips { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class UltraToolbar
    {
        private bool visible = true;
        private DockedPosition dockedPosition = DockedPosition.Top;
        public UltraToolbar(string key) { Key = key; Text = key; Tools = new ToolsCollection(this); }
        public string Key { get; set; }
        public string Text { get; set; }
        internal UltraToolbarsManager Manager { get; set; }
        public UltraToolbarsManager ToolbarsManager => Manager;
        public ToolsCollection Tools { get; }
        public ToolsCollection NonInheritedTools => Tools;
        public UltraToolbarSettings Settings { get; } = new UltraToolbarSettings();
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public DockedPosition DockedPosition { get => dockedPosition; set { dockedPosition = value; Manager?.Invalidate(); } }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public bool IsMainMenuBar { get; set; }
        public bool IsStockToolbar { get; set; }
        public bool ShowInToolbarList { get; set; } = true;
        public bool Visible { get => visible; set { visible = value; if (Strip != null) Strip.Visible = value; } }
        internal ToolStrip Strip;
    }

    public class ToolbarsCollection : List<UltraToolbar>
    {
        private readonly UltraToolbarsManager manager;
        internal ToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }
        public UltraToolbar this[string key] => Find(t => t.Key == key) ?? throw new ArgumentException("No toolbar with the key " + key);
        public bool Exists(string key) => Exists(t => t.Key == key);
        public new UltraToolbar Add(UltraToolbar toolbar) { toolbar.Manager = manager; base.Add(toolbar); toolbar.Tools.Bind(); manager.Invalidate(); return toolbar; }
        public UltraToolbar AddToolbar(string key) => Add(new UltraToolbar(key));
        public new void AddRange(IEnumerable<UltraToolbar> toolbars) { foreach (var t in toolbars) Add(t); }
        public void Remove(string key) { RemoveAll(t => t.Key == key); manager.Invalidate(); }
    }

    /// <summary>Switches the manager's events on and off: each event on its own, and all of them at once by a
    /// switch of its own, so turning all events off and back on leaves each event as it was set.</summary>
    public class EventManager
    {
        private readonly HashSet<ToolbarEventIds> disabled = new HashSet<ToolbarEventIds>();
        public void SetEnabled(ToolbarEventIds id, bool enabled) { if (enabled) disabled.Remove(id); else disabled.Add(id); }
        public bool IsEnabled(ToolbarEventIds id) => AllEventsEnabled && !disabled.Contains(id);
        public bool AllEventsEnabled { get; set; } = true;
    }

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }
    public class ToolClickEventArgs : ToolEventArgs { public ToolClickEventArgs(ToolBase tool, ListToolItem item) : base(tool) { ListToolItem = item; } public ListToolItem ListToolItem { get; } }
    public class CancelableToolEventArgs : CancelEventArgs { public CancelableToolEventArgs(ToolBase tool) { Tool = tool; } public ToolBase Tool { get; } }
    public class BeforeToolDropdownEventArgs : CancelableToolEventArgs { public BeforeToolDropdownEventArgs(ToolBase tool) : base(tool) { } }
    public class ToolDropdownEventArgs : ToolEventArgs { public ToolDropdownEventArgs(ToolBase tool) : base(tool) { } }
    public class ToolbarModifiedEventArgs : EventArgs { public ToolbarModifiedEventArgs(UltraToolbar toolbar, ToolbarChangeType type) { Toolbar = toolbar; ToolbarChangeType = type; } public UltraToolbar Toolbar { get; } public ToolbarChangeType ToolbarChangeType { get; } }
    public class BeforeToolbarListDropdownEventArgs : CancelEventArgs { }
    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);
    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
    public delegate void ToolbarModifiedEventHandler(object sender, ToolbarModifiedEventArgs e);
    public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
    }

    /// <summary>Manages the toolbars and menus of a form; builds them as tool strips docked in DockWithinContainer.</summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private Control dockWithinContainer;
        private int updating;
        private bool initializing, pending, changed;
        private readonly Dictionary<Control, string> contextMenus = new Dictionary<Control, string>();

        public UltraToolbarsManager() { Tools = new RootToolsCollection(this); Toolbars = new ToolbarsCollection(this); }
        public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

        public RootToolsCollection Tools { get; }
        public ToolbarsCollection Toolbars { get; }
        public OptionSetCollection OptionSets { get; } = new OptionSetCollection();
        public EventManager EventManager { get; } = new EventManager();
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public Appearance Appearance { get; set; } = new Appearance();
        public ImageList ImageListSmall { get; set; }
        public Size ImageSizeSmall { get; set; } = new Size(16, 16);
        public Size ImageSizeLarge { get; set; } = new Size(32, 32);
        public DefaultableBoolean AlwaysShowMenusExpanded { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public int DesignerFlags { get; set; }
        public bool LockToolbars { get; set; }
        public bool MdiMergeable { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public bool ShowShortcutsInToolTips { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public ToolbarStyle Style { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public ToolBase ActiveTool { get; private set; }
        public bool IsUpdating => updating > 0;

        public event ToolClickEventHandler ToolClick;
        public event ToolEventHandler ToolValueChanged;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolDropdownEventHandler AfterToolCloseup;
        public event ToolbarModifiedEventHandler ToolbarModified;
        public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

        public Control DockWithinContainer
        {
            get => dockWithinContainer;
            set { dockWithinContainer = value; Invalidate(); }
        }

        public void BeginInit() => initializing = true;
        public void EndInit() { initializing = false; Invalidate(); }
        public void BeginUpdate() => updating++;
        /// <summary>Ends an update; the strips are rebuilt only if their structure changed meanwhile.</summary>
        public void EndUpdate() { if (updating > 0 && --updating == 0 && changed) Invalidate(); }

        /// <summary>Shows the menu with the given key as the control's context menu.</summary>
        public void SetContextMenuUltra(Control control, string menuKey)
        {
            contextMenus[control] = menuKey;
            control.ContextMenuStrip = menuKey != null && Tools.Exists(menuKey) && Tools[menuKey] is PopupMenuTool p ? p.CreateContextMenu() : null;
        }

        internal void OnToolClick(ToolBase tool)
        {
            ActiveTool = tool;
            try { if (EventManager.IsEnabled(ToolbarEventIds.ToolClick)) ToolClick?.Invoke(this, new ToolClickEventArgs(tool, (tool as ListTool)?.SelectedItem)); }
            finally { ActiveTool = null; }
        }
        internal void OnToolValueChanged(ToolBase tool)
        {
            // The tool whose value changes is the active one while its handlers run.
            var previous = ActiveTool;
            ActiveTool = tool;
            try { if (EventManager.IsEnabled(ToolbarEventIds.ToolValueChanged)) ToolValueChanged?.Invoke(this, new ToolEventArgs(tool)); }
            finally { ActiveTool = previous; }
        }
        internal void OnBeforeToolDropdown(ToolBase tool) { if (EventManager.IsEnabled(ToolbarEventIds.BeforeToolDropdown)) BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(tool)); }
        internal void OnAfterToolCloseup(ToolBase tool) { if (EventManager.IsEnabled(ToolbarEventIds.AfterToolCloseup)) AfterToolCloseup?.Invoke(this, new ToolDropdownEventArgs(tool)); }
        /// <summary>A right click on a tool of a toolbar: the tool is the active one while the handlers run.</summary>
        internal void OnBeforeToolbarListDropdown(ToolBase tool)
        {
            ActiveTool = tool;
            try { if (EventManager.IsEnabled(ToolbarEventIds.BeforeToolbarListDropdown)) BeforeToolbarListDropdown?.Invoke(this, new BeforeToolbarListDropdownEventArgs()); }
            finally { ActiveTool = null; }
        }

        /// <summary>Asks for the strips to be rebuilt (at once if the container has a window, else when it gets one).</summary>
        internal void Invalidate()
        {
            if (initializing || updating > 0 || dockWithinContainer == null) { changed = true; return; }
            if (pending) return;
            pending = true;
            if (dockWithinContainer.IsHandleCreated) dockWithinContainer.BeginInvoke(Rebuild);
            else dockWithinContainer.HandleCreated += OnContainerHandleCreated;
        }

        private void OnContainerHandleCreated(object sender, EventArgs e) { dockWithinContainer.HandleCreated -= OnContainerHandleCreated; Rebuild(); }

        internal void BindAll()
        {
            foreach (ToolBase t in Tools) if (t is PopupMenuTool p) p.Tools.Bind();
            foreach (var tb in Toolbars) tb.Tools.Bind();
        }

        private void Rebuild()
        {
            BindAll();
            pending = changed = false;
            var container = dockWithinContainer;
            if (container == null || container.IsDisposed) return;
            container.SuspendLayout();
            foreach (var tb in Toolbars)
            {
                tb.Strip?.Dispose();
                bool side = tb.DockedPosition == DockedPosition.Left || tb.DockedPosition == DockedPosition.Right;
                ToolStrip strip = tb.IsMainMenuBar ? new MenuStrip() : side ? new SideStrip() : new ToolStrip();
                strip.Text = tb.Text;
                strip.ShowItemToolTips = ShowToolTips;
                strip.ImageScalingSize = ImageSizeSmall;
                strip.Dock = tb.DockedPosition == DockedPosition.Bottom ? DockStyle.Bottom : tb.DockedPosition == DockedPosition.Left ? DockStyle.Left : tb.DockedPosition == DockedPosition.Right ? DockStyle.Right : DockStyle.Top;
                if (side) strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                // Mono hands a split button the strip's coordinates and so opens only the first item's
                // drop-down from its arrow: the strip opens the drop-down of the arrow pressed. A right click on a tool
                // reports the tool (the program opens its own settings instead of the toolbar list).
                strip.MouseDown += (s, e) =>
                {
                    ToolStripItem hit = strip.GetItemAt(e.Location);
                    if (hit is ToolStripSplitButton split && !split.DropDownButtonPressed
                        && e.X >= split.Bounds.Right - split.DropDownButtonWidth - 2) split.ShowDropDown();
                    if (e.Button == MouseButtons.Right && hit != null)
                        foreach (ToolBase t in tb.Tools) if (t.Items.Contains(hit)) { OnBeforeToolbarListDropdown(t); break; }
                };
                foreach (ToolBase t in tb.Tools)
                {
                    if (t.InstanceProps.IsFirstInGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(t.BuildItem(tb.IsMainMenuBar));
                }
                strip.Visible = tb.Visible;
                tb.Strip = strip;
                if (strip is MenuStrip ms && container is Form form && (form.MainMenuStrip == null || form.MainMenuStrip.IsDisposed)) form.MainMenuStrip = ms;
                container.Controls.Add(strip);
            }
            foreach (var kv in contextMenus) SetContextMenuUltra(kv.Key, kv.Value);
            container.ResumeLayout(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var tb in Toolbars) tb.Strip?.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A strip docked at a side: as wide as its widest tool, shown or not (at most 150 pixels; a longer caption is
    /// cut, whole in its tool tip), so that tools shown and hidden by a click don't move the views beside it.
    /// </summary>
    internal class SideStrip : ToolStrip
    {
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = base.GetPreferredSize(proposedSize);
            size.Width = 0;
            foreach (ToolStripItem item in Items)
                size.Width = Math.Max(size.Width, Math.Min(item.GetPreferredSize(Size.Empty).Width + item.Margin.Horizontal, 150));
            return size;
        }
    }

    /// <summary>A dock area of the toolbars manager; the stand-in docks its strips in the container itself.</summary>
    public class UltraToolbarsDockArea : Panel
    {
        public UltraToolbarsDockArea() { Size = Size.Empty; Visible = false; }
        public DockedPosition DockedPosition { get; set; }
        public UltraToolbarsManager ToolbarsManager { get; set; }
    }
}
