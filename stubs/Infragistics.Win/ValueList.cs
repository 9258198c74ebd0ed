// Stand-in for Infragistics.Win.ValueList and ValueListItem (Infragistics Windows Forms): value/text pairs
// of the editors' and tools' drop-down lists.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win
{
    public class ValueListItem
    {
        private string displayText;
        public ValueListItem() { }
        public ValueListItem(object dataValue) { DataValue = dataValue; }
        public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
        public object DataValue { get; set; }
        public string DisplayText { get => displayText ?? DataValue?.ToString() ?? ""; set => displayText = value; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; }
        public string ForceApplyResources { get; set; }
        public override string ToString() => DisplayText;
    }

    /// <summary>The items of a value list or editor; kept in the given list (e.g. a ComboBox's items).</summary>
    public class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        private readonly IList list;
        public ValueListItemsCollection() : this(new ArrayList()) { }
        public ValueListItemsCollection(IList list) { this.list = list; }
        public event EventHandler Changed;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public int Count => list.Count;
        public ValueListItem this[int index] => (ValueListItem)list[index];
        public ValueListItem Add(ValueListItem item) { list.Add(item); OnChanged(); return item; }
        public ValueListItem Add(object dataValue) => Add(new ValueListItem(dataValue));
        public ValueListItem Add(object dataValue, string displayText) => Add(new ValueListItem(dataValue, displayText));
        public void AddRange(ValueListItem[] items) { foreach (var i in items) list.Add(i); OnChanged(); }
        public void Insert(int index, ValueListItem item) { list.Insert(index, item); OnChanged(); }
        public void Remove(ValueListItem item) { list.Remove(item); OnChanged(); }
        public void RemoveAt(int index) { list.RemoveAt(index); OnChanged(); }
        public void Clear() { list.Clear(); OnChanged(); }
        public int IndexOf(ValueListItem item) => list.IndexOf(item);
        public bool Contains(ValueListItem item) => list.Contains(item);
        public int IndexOfDataValue(object value) { for (int i = 0; i < list.Count; i++) if (Equals(this[i].DataValue, value)) return i; return -1; }
        public ValueListItem[] All { get { var a = new ValueListItem[list.Count]; list.CopyTo(a, 0); return a; } }
        public IEnumerator<ValueListItem> GetEnumerator() { foreach (ValueListItem i in list) yield return i; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ValueList
    {
        public ValueList() { }
        public ValueList(int key) { }
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
        public ValueListSortStyle SortStyle { get; set; }
        public int SelectedIndex { get; set; } = -1;
        public int DropDownListWidth { get; set; }
        public int MaxDropDownItems { get; set; }
        public string Key { get; set; }
    }
}
