/*
 * Two list types for the dialog layer wrap an ArrayList behind typed, IList and custom-enumerator
 * faces. CyDialogDataList stamps its owner and each entry's position onto the CyDialogData it
 * holds. After an insert or removal it renumbers the later entries, so DataIndex keeps matching
 * the slot. CyDialogFellowObjectList keeps fellow objects without touching them. Both hand out
 * read-only views that share the underlying ArrayList with their source, so later changes to the
 * source show through the view, while Clone builds a separate writable list of the same objects.
 */
using System;
using System.Collections;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// The list of <see cref="CyDialogData"/> of a dialog object. Data added to a list that has an owner gets the
    /// owner as its <see cref="CyDialogData.Parent"/> and its position as <see cref="CyDialogData.DataIndex"/>,
    /// which is how edited copies find their way back to the owner.
    /// </summary>
    [Serializable]
    public class CyDialogDataList : ICyDialogDataList, IList, ICloneable
    {
        /// <summary>
        /// Shared with any read-only view made by ReadOnly and never replaced after construction.
        /// </summary>
        private readonly ArrayList list;
        /// <summary>
        /// May be null; with no owner, Attach leaves added data untouched.
        /// </summary>
        private readonly object owner;
        private readonly bool readOnly;
        private ArrayList dataBlackBox;

        public CyDialogDataList()
            : this(null, 0)
        {
        }

        /// <summary>
        /// capacity only presizes the ArrayList; Count starts at zero.
        /// </summary>
        public CyDialogDataList(object owner, int capacity)
        {
            this.owner = owner;
            this.list = new ArrayList(capacity);
        }

        /// <summary>
        /// Wraps the source's own ArrayList rather than copying it, so the view stays live.
        /// </summary>
        private CyDialogDataList(CyDialogDataList source, bool readOnly)
        {
            this.owner = source.owner;
            this.list = source.list;
            this.readOnly = readOnly;
        }

        public object Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// Data the list keeps without knowing it, as the properties' and foils' black boxes do; null while
        /// there is none.
        /// </summary>
        public ArrayList DataBlackBox
        {
            get { return dataBlackBox; }
        }

        /// <summary>
        /// Unlike CyDialogFellowObjectList.ReadOnly, a null list throws here instead of yielding
        /// null.
        /// </summary>
        public static CyDialogDataList ReadOnly(CyDialogDataList list)
        {
            if (list == null)
                throw new ArgumentNullException("list");
            return new CyDialogDataList(list, true);
        }

        public CyDialogData this[int index]
        {
            get { return (CyDialogData)list[index]; }
            set
            {
                CheckWritable();
                // The replaced entry is not detached; only the new value gets the owner and this
                // index.
                list[index] = value;
                Attach(value, index);
            }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public bool IsReadOnly
        {
            get { return readOnly; }
        }

        public bool IsFixedSize
        {
            get { return readOnly; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return list.SyncRoot; }
        }

        public int Add(CyDialogData value)
        {
            CheckWritable();
            // ArrayList.Add returns the new slot, which becomes the data's DataIndex; for a list
            // of three entries it is 3.
            int index = list.Add(value);
            Attach(value, index);
            return index;
        }

        public void Insert(int index, CyDialogData value)
        {
            CheckWritable();
            list.Insert(index, value);
            // Every entry from index on has moved up by one, so all of them are restamped:
            // inserting at 1 into a list of four renumbers slots 1 to 4.
            Renumber(index);
        }

        public void Remove(CyDialogData value)
        {
            // A value not in the list is ignored before any writability check, so this does not
            // throw on a read-only view; only a found value reaches RemoveAt.
            int index = list.IndexOf(value);
            if (index >= 0)
                RemoveAt(index);
        }

        public void RemoveAt(int index)
        {
            CheckWritable();
            list.RemoveAt(index);
            // The removed entry keeps its old Parent and DataIndex; the entries that shifted down
            // are renumbered starting at the vacated slot.
            Renumber(index);
        }

        public void Clear()
        {
            CheckWritable();
            // Cleared entries keep their Parent and DataIndex.
            list.Clear();
        }

        public bool Contains(CyDialogData value)
        {
            return list.Contains(value);
        }

        public int IndexOf(CyDialogData value)
        {
            return list.IndexOf(value);
        }

        public void CopyTo(CyDialogData[] array, int arrayIndex)
        {
            list.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns the first data of exactly the given type, or null.
        /// </summary>
        public CyDialogData GetTypedObject(Type dataType)
        {
            foreach (CyDialogData data in list)
            {
                // Compares exact runtime types, so an instance of a subclass of dataType does not
                // match; null entries are skipped.
                if (data != null && data.GetType() == dataType)
                    return data;
            }
            return null;
        }

        /// <summary>
        /// A list of clones of the data, with the same owner.
        /// </summary>
        public CyDialogDataList Copy()
        {
            // The new list has its own ArrayList, so it is writable even when this list is a
            // read-only view.
            CyDialogDataList copy = new CyDialogDataList(owner, list.Count);
            foreach (CyDialogData data in list)
            {
                // Adds straight to the inner list, bypassing Attach, so the clones' Parent and
                // DataIndex are whatever Clone gave them; null entries stay null.
                copy.list.Add(data != null ? (CyDialogData)data.Clone() : null);
            }
            return copy;
        }

        /// <summary>
        /// A writable list holding the same data objects.
        /// </summary>
        public object Clone()
        {
            CyDialogDataList clone = new CyDialogDataList(owner, list.Count);
            // Shallow: both lists then hold the same data objects, and no entry is restamped.
            clone.list.AddRange(list);
            return clone;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        private void Attach(CyDialogData data, int index)
        {
            // Both must be present; a null entry or an ownerless list skips stamping.
            if (data != null && owner != null)
            {
                data.Parent = owner;
                data.DataIndex = index;
            }
        }

        private void Renumber(int from)
        {
            // Walks to the end of the list; from equal to Count does nothing.
            for (int i = from; i < list.Count; i++)
                Attach((CyDialogData)list[i], i);
        }

        private void CheckWritable()
        {
            if (readOnly)
                throw new NotSupportedException("The list is read-only.");
        }

        #region Interface implementations

        /// <summary>
        /// Gives ICyDialogDataCollection callers a typed enumerator over the same inner list.
        /// </summary>
        ICyDialogDataEnumerator ICyDialogDataCollection.GetEnumerator()
        {
            return new Enumerator(list.GetEnumerator());
        }

        object IList.this[int index]
        {
            get { return list[index]; }
            // Routes through the typed indexer, so writes made through IList are also checked and
            // stamped; a non-CyDialogData value fails the cast.
            set { this[index] = (CyDialogData)value; }
        }

        /// <summary>
        /// Direct cast, so adding an object of another type throws InvalidCastException before
        /// anything is stored.
        /// </summary>
        int IList.Add(object value) { return Add((CyDialogData)value); }
        void IList.Insert(int index, object value) { Insert(index, (CyDialogData)value); }
        void IList.Remove(object value) { Remove(value as CyDialogData); }
        /// <summary>
        /// Query members skip type conversion and ask the inner list directly.
        /// </summary>
        bool IList.Contains(object value) { return list.Contains(value); }
        int IList.IndexOf(object value) { return list.IndexOf(value); }
        void ICollection.CopyTo(Array array, int index) { list.CopyTo(array, index); }

        /// <summary>
        /// Thin adapter that casts each item; it uses the inner ArrayList enumerator, so it follows
        /// that enumerator's rules, including failing once the list has changed.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : ICyDialogDataEnumerator
        {
            private readonly IEnumerator inner;

            public Enumerator(IEnumerator inner)
            {
                this.inner = inner;
            }

            public CyDialogData Current { get { return (CyDialogData)inner.Current; } }
            public void Reset() { inner.Reset(); }
            public bool MoveNext() { return inner.MoveNext(); }
        }

        #endregion
    }

    /// <summary>
    /// The fellow objects of a dialog object: other objects whose dialog pages are shown along with the owner's.
    /// </summary>
    [Serializable]
    public class CyDialogFellowObjectList : ICyDialogFellowObjectList, IList, ICloneable
    {
        private readonly ArrayList list;
        private readonly object owner;
        private readonly bool readOnly;

        /// <summary>
        /// Unlike in CyDialogDataList, the owner is only carried over to clones; nothing stamps it
        /// onto the fellow objects.
        /// </summary>
        public CyDialogFellowObjectList(object owner, int capacity)
        {
            this.owner = owner;
            this.list = new ArrayList(capacity);
        }

        private CyDialogFellowObjectList(CyDialogFellowObjectList source, bool readOnly)
        {
            this.owner = source.owner;
            this.list = source.list;
            this.readOnly = readOnly;
        }

        /// <summary>
        /// A read-only view of <paramref name="list"/>; null stays null.
        /// </summary>
        public static CyDialogFellowObjectList ReadOnly(CyDialogFellowObjectList list)
        {
            // Null yields null, so callers can pass an absent list straight through.
            return list == null ? null : new CyDialogFellowObjectList(list, true);
        }

        public ICyDialogFellowObject this[int index]
        {
            get { return (ICyDialogFellowObject)list[index]; }
            // No owner or index stamping happens for fellow objects.
            set { CheckWritable(); list[index] = value; }
        }

        public int Count { get { return list.Count; } }
        public bool IsReadOnly { get { return readOnly; } }
        public bool IsFixedSize { get { return readOnly; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return list.SyncRoot; } }

        public int Add(ICyDialogFellowObject value) { CheckWritable(); return list.Add(value); }
        public void Insert(int index, ICyDialogFellowObject value) { CheckWritable(); list.Insert(index, value); }
        /// <summary>
        /// The writability check runs first, so even removing an absent value throws on a read-only
        /// view.
        /// </summary>
        public void Remove(ICyDialogFellowObject value) { CheckWritable(); list.Remove(value); }
        public void RemoveAt(int index) { CheckWritable(); list.RemoveAt(index); }
        public void Clear() { CheckWritable(); list.Clear(); }
        public bool Contains(ICyDialogFellowObject value) { return list.Contains(value); }
        public int IndexOf(ICyDialogFellowObject value) { return list.IndexOf(value); }
        public void CopyTo(ICyDialogFellowObject[] array, int arrayIndex) { list.CopyTo(array, arrayIndex); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

        public object Clone()
        {
            // Same shallow copy as CyDialogDataList.Clone: separate and writable, sharing the
            // objects.
            CyDialogFellowObjectList clone = new CyDialogFellowObjectList(owner, list.Count);
            clone.list.AddRange(list);
            return clone;
        }

        private void CheckWritable()
        {
            if (readOnly)
                throw new NotSupportedException("The list is read-only.");
        }

        ICyDialogFellowObjectEnumerator ICyDialogFellowObjectCollection.GetEnumerator()
        {
            return new Enumerator(list.GetEnumerator());
        }

        object IList.this[int index]
        {
            get { return list[index]; }
            set { this[index] = (ICyDialogFellowObject)value; }
        }

        /// <summary>
        /// Casts directly, so a value that is not an ICyDialogFellowObject throws
        /// InvalidCastException.
        /// </summary>
        int IList.Add(object value) { return Add((ICyDialogFellowObject)value); }
        void IList.Insert(int index, object value) { Insert(index, (ICyDialogFellowObject)value); }
        void IList.Remove(object value) { Remove(value as ICyDialogFellowObject); }
        bool IList.Contains(object value) { return list.Contains(value); }
        int IList.IndexOf(object value) { return list.IndexOf(value); }
        void ICollection.CopyTo(Array array, int index) { list.CopyTo(array, index); }

        /// <summary>
        /// Same adapter as the data list's enumerator, casting to ICyDialogFellowObject.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : ICyDialogFellowObjectEnumerator
        {
            private readonly IEnumerator inner;

            public Enumerator(IEnumerator inner)
            {
                this.inner = inner;
            }

            public ICyDialogFellowObject Current { get { return (ICyDialogFellowObject)inner.Current; } }
            public void Reset() { inner.Reset(); }
            public bool MoveNext() { return inner.MoveNext(); }
        }
    }
}
