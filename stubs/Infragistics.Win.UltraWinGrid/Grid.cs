// Stand-in for Infragistics.Win.UltraWinGrid (Infragistics Windows Forms): the grid built on the Windows Forms
// DataGridView. It shows the top band of its DataSource; the band's column settings (caption, width, order,
// hidden) are applied to the DataGridView's columns of the same key.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum HeaderPlacement { Default, RepeatOnBreak }
    public enum MultiCellSelectionMode { Default, Standard }
    public enum RowConnectorStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised }
    public enum RowLayoutStyle { None, ColumnLayout }
    public enum RowSelectorHeaderStyle { Default, None, ExtendFirstColumn, SeparateElement, ColumnChooserButton }
    public enum RowSizing { Default, Fixed, Free, Sychronized, AutoFixed }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }

    public class UltraGridOverride
    {
        public DefaultableBoolean RowSelectors { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public RowSizing RowSizing { get; set; }
        public MultiCellSelectionMode MultiCellSelectionMode { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public HeaderPlacement HeaderPlacement { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance CellButtonAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
    }

    public class ColumnHeader
    {
        internal ColumnHeader(UltraGridColumn column) { this.column = column; }
        private readonly UltraGridColumn column;
        public string Caption { get => column.caption ?? column.Key; set { column.caption = value; column.Apply(); } }
        public int VisiblePosition { get => column.visiblePosition; set { column.visiblePosition = value; column.Apply(); } }
    }

    public class UltraGridColumn
    {
        internal string caption;
        internal int visiblePosition = -1;
        private int width;
        private bool hidden;
        public UltraGridColumn(string key) { Key = key; Header = new ColumnHeader(this); }
        public string Key { get; }
        public ColumnHeader Header { get; }
        internal UltraGridBand Band { get; set; }
        public int Width { get => width; set { width = value; Apply(); } }
        public bool Hidden { get => hidden; set { hidden = value; Apply(); } }
        public Appearance CellAppearance { get; set; }
        public Appearance CellButtonAppearance { get; set; }

        /// <summary>Copies the settings onto the grid's column of this key.</summary>
        internal void Apply()
        {
            var grid = Band?.Layout?.Grid;
            if (grid == null || Band.Index != 0 || !grid.Columns.Contains(Key)) return;
            var c = grid.Columns[Key];
            if (caption != null) c.HeaderText = caption;
            if (width > 0) c.Width = width;
            c.Visible = !hidden;
            if (visiblePosition >= 0 && visiblePosition < grid.Columns.Count) c.DisplayIndex = visiblePosition;
            if (CellAppearance != null && !CellAppearance.BackColor.IsEmpty) c.DefaultCellStyle.BackColor = CellAppearance.BackColor;
        }
    }

    public class ColumnsCollection : List<UltraGridColumn>
    {
        private readonly UltraGridBand band;
        internal ColumnsCollection(UltraGridBand band) { this.band = band; }
        public UltraGridColumn this[string key]
        {
            get
            {
                // Unlike the Infragistics grid, where an unknown key in the column indexer throws,
                // this stub never throws: a missing key makes a new column, adds it to the band
                // and returns it.
                var c = Find(x => x.Key == key);
                if (c == null) { c = new UltraGridColumn(key); Add(c); }
                return c;
            }
        }
        public new UltraGridColumn Add(UltraGridColumn column) { column.Band = band; base.Add(column); return column; }
        public void AddRange(object[] columns) { foreach (UltraGridColumn c in columns) Add(c); }
        public bool Exists(string key) => Exists(x => x.Key == key);
        /// <summary>The number of columns bound to the data source.</summary>
        public int BoundColumnsCount => Count;
    }

    public class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex) { Key = key; Columns = new ColumnsCollection(this); }
        public string Key { get; }
        public ColumnsCollection Columns { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public bool HeaderVisible { get; set; }
        public int Indentation { get; set; }
        public int LevelCount { get; set; }
        public RowLayoutStyle RowLayoutStyle { get; set; }
        public bool Hidden { get; set; }
        internal UltraGridLayout Layout { get; set; }
        public int Index => Layout?.Bands.IndexOf(this) ?? -1;
    }

    public class BandsCollection : List<UltraGridBand>
    {
        private readonly UltraGridLayout layout;
        internal BandsCollection(UltraGridLayout layout) { this.layout = layout; }
        public new UltraGridBand this[int index]
        {
            // Unlike the Infragistics collection, where an index past the end throws, this stub
            // adds empty bands until the index exists. For example, reading Bands[2] on an empty
            // layout adds three bands first.
            get { while (Count <= index) Add(new UltraGridBand("", Count - 1)); return base[index]; }
        }
        public new UltraGridBand Add(UltraGridBand band) { band.Layout = layout; base.Add(band); return band; }
    }

    public class AddNewBox
    {
        public UIElementBorderStyle BorderStyle { get; set; }
        public Appearance ButtonAppearance { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public bool Hidden { get; set; } = true;
    }

    public class UltraGridLayout
    {
        public UltraGridLayout() { Bands = new BandsCollection(this); }
        public UltraGridLayout(string key) : this() { Key = key; }
        public string Key { get; set; }
        public BandsCollection Bands { get; }
        public BandsCollection BandsSerializer => Bands;
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public AddNewBox AddNewBox { get; } = new AddNewBox();
        public Appearance Appearance { get; set; } = new Appearance();
        public AutoFitStyle AutoFitStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle BorderStyleCaption { get; set; }
        public Color RowConnectorColor { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; }
        internal UltraGrid Grid { get; set; }
    }

    public class LayoutsCollection : List<UltraGridLayout> { }

    public class UltraGrid : DataGridView, System.ComponentModel.ISupportInitialize
    {
        private UltraGridLayout displayLayout;
        public UltraGrid()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            DisplayLayout = new UltraGridLayout();
        }
        public UltraGridLayout DisplayLayout { get => displayLayout; set { displayLayout = value ?? new UltraGridLayout(); displayLayout.Grid = this; ApplyLayout(); } }
        public LayoutsCollection Layouts { get; } = new LayoutsCollection();
        public DefaultableBoolean UseOsThemes { get; set; }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            ApplyLayout();
        }

        private void ApplyLayout()
        {
            var layout = displayLayout;
            if (layout.Bands.Count == 0) return;
            // Only the first band's columns and that band's RowSelectors reach the grid. The
            // override appearances, header and sizing settings are stored here but never applied,
            // whereas the Infragistics grid draws with them.
            foreach (var c in layout.Bands[0].Columns) c.Apply();
            AutoSizeColumnsMode = layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            // The row headers follow only the first band's Override.RowSelectors, and anything but
            // True hides them. The layout-level Override is never read.
            RowHeadersVisible = layout.Bands[0].Override.RowSelectors == DefaultableBoolean.True;
        }

        /// <summary>The designer's first layout becomes the display layout.</summary>
        public void EndInit() { if (Layouts.Count > 0 && displayLayout.Bands.Count == 0) DisplayLayout = Layouts[0]; else ApplyLayout(); }
        public void BeginInit() { }
    }
}
