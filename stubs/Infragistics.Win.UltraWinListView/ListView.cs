// Stand-in for Infragistics.Win.UltraWinListView (Infragistics Windows Forms): the list view built on the
// Windows Forms ListView (details view: the main column and the sub-item columns, items in groups).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { List, Details, Icons, Thumbnails, Tiles }

    public class UltraListViewColumnBase
    {
        internal readonly ColumnHeader Header = new ColumnHeader();
        public string Key { get => Header.Name; set => Header.Name = value; }
        public string Text { get => Header.Text; set => Header.Text = value; }
        public int Width { get => Header.Width; set => Header.Width = value; }
    }
    public class UltraListViewMainColumn : UltraListViewColumnBase { }
    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        public UltraListViewSubItemColumn() { }
        public UltraListViewSubItemColumn(string key) { Key = key; Text = key; }
    }

    public class UltraListViewSubItemColumnsCollection : List<UltraListViewSubItemColumn>
    {
        private readonly UltraListView view;
        internal UltraListViewSubItemColumnsCollection(UltraListView view) { this.view = view; }
        public new UltraListViewSubItemColumn Add(UltraListViewSubItemColumn c) { base.Add(c); view.Columns.Add(c.Header); return c; }
        public UltraListViewSubItemColumn Add(string key) => Add(new UltraListViewSubItemColumn(key));
        public new void AddRange(IEnumerable<UltraListViewSubItemColumn> columns) { foreach (var c in columns) Add(c); }
    }

    public class UltraListViewSubItem
    {
        public UltraListViewSubItem() { }
        public UltraListViewSubItem(object value, Appearance appearance) { Value = value; Appearance = appearance ?? new Appearance(); }
        public object Value { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public override string ToString() => Value?.ToString() ?? "";
    }

    public class UltraListViewGroup
    {
        internal readonly ListViewGroup Group = new ListViewGroup();
        public string Key { get => Group.Name; set { Group.Name = value; if (string.IsNullOrEmpty(Text)) Group.Header = value; } }
        public string Text { get => Group.Header; set => Group.Header = value; }
    }

    public class UltraListViewItem
    {
        internal readonly ListViewItem Item = new ListViewItem();
        private UltraListViewGroup group;
        private object value;
        public UltraListViewItem() { }
        public UltraListViewItem(object value, UltraListViewSubItem[] subItems, Appearance appearance)
        {
            if (subItems != null) SubItems.AddRange(subItems);
            Appearance = appearance ?? new Appearance();
            Value = value;
        }
        public object Value { get => value; set { this.value = value; Item.Text = value?.ToString() ?? ""; } }
        public List<UltraListViewSubItem> SubItems { get; } = new List<UltraListViewSubItem>();
        public Appearance Appearance { get; set; } = new Appearance();
        public object Tag { get; set; }
        public string Key { get; set; }
        public UltraListViewGroup Group { get => group; set { group = value; Item.Group = value?.Group; } }

        /// <summary>Fills the Windows Forms item from the value, the sub-items and the image.</summary>
        internal ListViewItem Build(UltraListView view)
        {
            Item.SubItems.Clear();
            Item.Text = value?.ToString() ?? "";
            // Each sub-item shows only as text. Sub-item appearances are ignored, unlike in the
            // Infragistics list view.
            foreach (var s in SubItems) Item.SubItems.Add(s.ToString());
            // Of an item's appearance, only the image is used.
            if (Appearance?.Image is Image img)
            {
                // The image size is taken only when the first image list is made. Setting
                // ViewSettingsDetails.ImageSize afterwards changes nothing shown.
                var list = view.LargeImageList ?? (view.SmallImageList = view.LargeImageList = new ImageList { ImageSize = view.ViewSettingsDetails.ImageSize, ColorDepth = ColorDepth.Depth32Bit });
                list.Images.Add(img);
                Item.ImageIndex = list.Images.Count - 1;
            }
            return Item;
        }
    }

    public class UltraListViewItemsCollection : List<UltraListViewItem>
    {
        private readonly UltraListView view;
        internal UltraListViewItemsCollection(UltraListView view) { this.view = view; }
        /// <summary>
        /// The Windows Forms item is filled once, when it is added. Sub-items or an image changed
        /// afterwards do not show, unlike in the Infragistics list view; only a new Value or Group
        /// reaches the shown item.
        /// </summary>
        public new UltraListViewItem Add(UltraListViewItem item) { base.Add(item); view.BaseItems.Add(item.Build(view)); return item; }
        public new void AddRange(IEnumerable<UltraListViewItem> items) { foreach (var i in items) Add(i); }
        public new void Clear() { base.Clear(); view.BaseItems.Clear(); }
    }

    public class UltraListViewGroupsCollection : List<UltraListViewGroup>
    {
        private readonly UltraListView view;
        internal UltraListViewGroupsCollection(UltraListView view) { this.view = view; }
        public new UltraListViewGroup Add(UltraListViewGroup g) { base.Add(g); view.BaseGroups.Add(g.Group); view.ShowGroups = true; return g; }
        public UltraListViewGroup Add(string key) => Add(new UltraListViewGroup { Key = key });
    }

    public class UltraListViewSettingsBase
    {
        public Size ImageSize { get; set; } = new Size(16, 16);
    }
    public class UltraListViewDetailsSettings : UltraListViewSettingsBase
    {
    }

    public class UltraListView : ListView, ISupportInitialize
    {
        private UltraListViewStyle view = UltraListViewStyle.Details;
        public UltraListView()
        {
            base.View = System.Windows.Forms.View.Details;
            FullRowSelect = true;
            Columns.Add(MainColumn.Header);
            SubItemColumns = new UltraListViewSubItemColumnsCollection(this);
            Items = new UltraListViewItemsCollection(this);
            Groups = new UltraListViewGroupsCollection(this);
        }
        internal ListViewItemCollection BaseItems => base.Items;
        internal ListViewGroupCollection BaseGroups => base.Groups;
        public UltraListViewMainColumn MainColumn { get; } = new UltraListViewMainColumn();
        public UltraListViewSubItemColumnsCollection SubItemColumns { get; }
        public new UltraListViewItemsCollection Items { get; }
        public new UltraListViewGroupsCollection Groups { get; }
        public UltraListViewDetailsSettings ViewSettingsDetails { get; } = new UltraListViewDetailsSettings();
        public Appearance Appearance { get; set; } = new Appearance();
        public new UltraListViewStyle View
        {
            get => view;
            // Icons and Thumbnails both fall back to the Windows Forms LargeIcon view, so
            // thumbnails are not drawn as the Infragistics list view draws them.
            set { view = value; base.View = value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : value == UltraListViewStyle.List ? System.Windows.Forms.View.List : value == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile : System.Windows.Forms.View.LargeIcon; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
