/*
 * Stores Tristrip2 references in a growable array and offers list operations, sorting, binary
 * search and an optional mode that rejects a second reference to an element already held. All
 * state lives in one Data object that the list, the read-only wrapper made by ReadOnly and each
 * enumerator reference directly, so changes made through the list show through the wrapper and
 * reach live enumerators. Elements occupy Items[0..Count), and Clear, RemoveAt and RemoveRange
 * null the slots they vacate. Growth goes through Data.EnsureCapacity, and every equality test,
 * including the uniqueness checks, is reference identity via IndexOf.
 */
namespace Brivelin.CyMath.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Brivelin.PrilaZo;
    using Brivelin.CyMath.Geo2D;
    using NineRays.Obfuscator;

    [Serializable]
    public class Tristrip2List
        : ITristrip2List
    {
        /// <summary>
        /// Readonly, so a list keeps one Data for its lifetime; Clone and Copy build lists with new
        /// Data, whereas ReadOnly shares this one.
        /// </summary>
        [NotObfuscate]
        readonly Data _data;

        /// <summary>
        /// Mutable state of a list: the backing array, the number of slots in use and the
        /// uniqueness flag, kept together so that several wrappers can see the same contents.
        /// </summary>
        [Serializable]
        [NotObfuscate]
        sealed class Data
        {
            /// <summary>
            /// Length of the array made by the parameterless constructor, by growth from an empty
            /// array and by a request for zero capacity.
            /// </summary>
            [NotObfuscate]
            public const int DefaultCapacity = 0x10;

            [NotObfuscate]
            public Tristrip2[] Items;
            [NotObfuscate]
            public int Count;
            /// <summary>
            /// When true, Add, Insert, AddRange and the indexer setter reject a value whose
            /// reference is already in the list.
            /// </summary>
            [NotObfuscate]
            public bool IsUnique;

            /// <summary>
            /// Validates a CopyTo destination. The empty-copy case at index zero returns before the
            /// range tests, so an empty list can be copied into an empty array. Example: Count 3,
            /// array length 5 and arrayIndex 3 leave room for only 2 elements, so the last test
            /// throws.
            /// </summary>
            public void CheckTargetArray(Array array, int arrayIndex)
            {
                if (array == null) throw new BaseArgumentNullException("array");
                if (array.Rank > 1) throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
                if (arrayIndex == 0 && this.Count == 0) return;
                if (arrayIndex < 0) throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
                if (arrayIndex >= array.Length) throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
                if (this.Count > array.Length - arrayIndex) throw new BaseArgumentException("Argument section must be large enough for collection.", "array");
            }

            public void EnsureCapacity(int minimum)
            {
                // Doubles the current length, or starts at DefaultCapacity from an empty array,
                // then raises the result to minimum if that is larger. Example: length 16 and
                // minimum 17 give 32; length 0 gives 16; length 16 with minimum 40 gives 40.
                int capacity = (this.Items.Length == 0) ? DefaultCapacity : (this.Items.Length * 2);
                if (capacity < minimum) capacity = minimum;
                this.SetCapacity(capacity);
            }

            public void SetCapacity(int capacity)
            {
                // Equal capacity is a no-op, so the Capacity setter can be assigned its own value
                // cheaply.
                if (capacity == this.Items.Length) return;

                // Zero yields a DefaultCapacity array rather than an empty one, so TrimToSize on
                // an empty list leaves 16 slots. Nothing needs copying here, since every caller
                // that asks for zero does so with Count at zero.
                if (capacity == 0) this.Items = new Tristrip2[DefaultCapacity];
                else
                {
                    Tristrip2[] items = new Tristrip2[capacity];
                    // Only the Count slots in use are copied; the rest of the new array stays
                    // null.
                    Array.Copy(this.Items, items, this.Count);
                    this.Items = items;
                }
            }
        }

        /// <summary>
        /// Reads Data live rather than a snapshot; _version holds the Count captured at
        /// construction or Reset, not a modification counter.
        /// </summary>
        [Serializable]
        sealed class Enumerator
            : ITristrip2Enumerator
        {
            readonly Tristrip2List.Data _data;
            int _version;
            int _index;

            public Enumerator(Tristrip2List.Data data)
            {
                _data = data;
                _version = data.Count;
                _index = -1;
            }

            public Tristrip2 Current
            {
                get
                {
                    // Throws before the first MoveNext and after MoveNext has returned false.
                    if (_index < 0 || _index >= _data.Count) throw new InvalidOperationException("Enumerator is not on a collection element.");
                    return _data.Items[_index];
                }
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }

            public bool MoveNext()
            {
                // Detection compares Count only, so operations that keep Count the same, such as
                // setting an element, Sort or Reverse, let enumeration continue over the changed
                // contents.
                if (_version != _data.Count) throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
                // Bounded by the captured Count. Example: with Count 2, calls return true, true,
                // then false, leaving _index at 2 so Current throws.
                return (++_index < _version);
            }

            public void Reset()
            {
                _version = _data.Count;
                _index = -1;
            }
        }

        /// <summary>
        /// View returned by ReadOnly. It shares the source's Data, so reads reflect later changes
        /// made through the source list, while each mutating member here throws
        /// BaseNotSupportedException.
        /// </summary>
        sealed class ReadOnlyTristrip2List
            : Tristrip2List
        {
            public ReadOnlyTristrip2List(Data data)
                : base(data)
            {
            }

            public override int Capacity
            {
                get { return base.Capacity; }
                set
                {
                    throw new BaseNotSupportedException("Read-only collections cannot be modified.");
                }
            }

            public override bool IsFixedSize
            {
                get { return true; }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override bool IsUnique
            {
                get { return base.IsUnique; }
                set
                {
                    throw new BaseNotSupportedException("Read-only collections cannot be modified.");
                }
            }

            public override Tristrip2 this[int index]
            {
                get { return base[index]; }
                set
                {
                    throw new BaseNotSupportedException("Read-only collections cannot be modified.");
                }
            }

            public override int Add(Tristrip2 value)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void AddRange(Tristrip2List collection)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void AddRange(Tristrip2[] array)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Clear()
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// The base clone is an independent copy; wrapping its Data keeps the result read-only
            /// yet detached from the source.
            /// </summary>
            public override object Clone()
            {
                Tristrip2List list = (Tristrip2List)base.Clone();
                return new ReadOnlyTristrip2List(list._data);
            }

            public override void Insert(int index, Tristrip2 value)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void RemoveAt(int index)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void RemoveRange(int index, int count)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Reverse()
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Reverse(int index, int count)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort()
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort(IComparer comparer)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort(int index, int count, IComparer comparer)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void TrimToSize()
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }
        }

        /// <summary>
        /// Adopts an existing Data without copying; the read-only view relies on this to share
        /// state with its source.
        /// </summary>
        private Tristrip2List(Data data)
        {
            _data = data;
        }

        public Tristrip2List()
        {
            _data = new Data();
            _data.Items = new Tristrip2[Data.DefaultCapacity];
        }

        /// <summary>
        /// A capacity of zero gives an empty array, and the first Add then grows it to
        /// DefaultCapacity.
        /// </summary>
        public Tristrip2List(int capacity)
        {
            if (capacity < 0) throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");

            _data = new Data();
            _data.Items = new Tristrip2[capacity];
        }

        public Tristrip2List(Tristrip2List collection)
        {
            if (collection == null) throw new BaseArgumentNullException("collection");

            _data = new Data();
            // Sized exactly to the source count. A new Data has IsUnique false, so
            // InternalAddRange copies without duplicate checks and the source's flag is not
            // carried over.
            _data.Items = new Tristrip2[collection.Count];
            this.InternalAddRange(collection._data.Items, collection.Count);
        }

        public Tristrip2List(Tristrip2[] array)
        {
            if (array == null) throw new BaseArgumentNullException("array");

            _data = new Data();
            _data.Items = new Tristrip2[array.Length];
            this.InternalAddRange(array, array.Length);
        }

        public virtual int Capacity
        {
            get { return _data.Items.Length; }
            set
            {
                // Going below Count would drop elements, so it is refused before SetCapacity runs.
                if (value < _data.Count) throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
                _data.SetCapacity(value);
            }
        }

        public int Count
        {
            get { return _data.Count; }
        }

        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public virtual bool IsUnique
        {
            get { return _data.IsUnique; }
            set
            {
                // Setting the current value again does nothing, so no scan runs.
                if (value == _data.IsUnique) return;

                // Turning the flag on first scans existing elements; if a duplicate is found the
                // exception leaves the flag false.
                if (value) this.CheckUnique();
                _data.IsUnique = value;
            }
        }

        public virtual Tristrip2 this[int index]
        {
            get
            {
                if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                if (index >= _data.Count) throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
                return _data.Items[index];
            }
            set
            {
                if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                if (index >= _data.Count) throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
                // Passing index lets the element already in that slot be assigned again without
                // counting as a duplicate of itself.
                if (_data.IsUnique) this.CheckUnique(value, index);

                _data.Items[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // The cast throws InvalidCastException for an object that is not a Tristrip2; null
            // passes through.
            set { this[index] = (Tristrip2)value; }
        }

        public object SyncRoot
        {
            // Returns the shared Data, so a list and its read-only views lock the same object.
            get { return _data; }
        }

        public virtual int Add(Tristrip2 value)
        {
            if (_data.IsUnique) this.CheckUnique(value);

            int index = _data.Count;
            // Grows only when the array is full, so most Adds just write a slot.
            if (index == _data.Items.Length) _data.EnsureCapacity(index + 1);

            _data.Items[index] = value;
            // Post-increment returns the slot just written: with Count 4 the value goes to slot 4,
            // 4 is returned and Count becomes 5.
            return _data.Count++;
        }

        int IList.Add(object value)
        {
            return this.Add((Tristrip2)value);
        }

        public virtual void AddRange(Tristrip2List collection)
        {
            if (collection == null) throw new BaseArgumentNullException("collection");
            this.InternalAddRange(collection._data.Items, collection.Count);
        }

        public virtual void AddRange(Tristrip2[] array)
        {
            if (array == null) throw new BaseArgumentNullException("array");
            this.InternalAddRange(array, array.Length);
        }

        /// <summary>
        /// The range must already be sorted by the same comparer; a miss gives Array.BinarySearch's
        /// negative result, the bitwise complement of the insertion point.
        /// </summary>
        public int BinarySearch(Tristrip2 value, IComparer comparer)
        {
            return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
        }
        public int BinarySearch(int index, int count, Tristrip2 value, IComparer comparer)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count) throw new BaseArgumentException("Arguments denote invalid range of elements.");

            return Array.BinarySearch(_data.Items, index, count, value, comparer);
        }

        public virtual void Clear()
        {
            if (_data.Count == 0) return;
            // Nulls the used slots so the array stops referencing removed elements; capacity is
            // kept.
            Array.Clear(_data.Items, 0, _data.Count);
            _data.Count = 0;
        }

        /// <summary>
        /// Shallow copy: the new list holds the same element references and the same uniqueness
        /// flag, in an array sized to Count, so an empty source yields an empty array.
        /// </summary>
        public virtual object Clone()
        {
            Tristrip2List list = new Tristrip2List(_data.Count);
            Array.Copy(_data.Items, 0, list._data.Items, 0, _data.Count);
            list._data.Count = _data.Count;
            list._data.IsUnique = _data.IsUnique;
            return list;
        }

        public bool Contains(Tristrip2 value)
        {
            return (this.IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return this.Contains((Tristrip2)value);
        }

        /// <summary>
        /// Deep copy: each non-null element is cloned and cast back, and null slots stay null.
        /// IsUnique is not copied, so the result starts with the flag off.
        /// </summary>
        public Tristrip2List Copy()
        {
            int count = _data.Count;
            Tristrip2List list = new Tristrip2List(count);
            Tristrip2[] items = _data.Items;
            Tristrip2[] items2 = list._data.Items;

            for (int i = 0; i < count; i++)
            {
                if (items[i] != null) items2[i] = (Tristrip2)items[i].Clone();
            }

            list._data.Count = count;
            return list;
        }

        public void CopyTo(Tristrip2[] array)
        {
            this.CopyTo(array, 0);
        }
        /// <summary>
        /// Routes through the ICollection implementation so both overloads share the same target
        /// checks.
        /// </summary>
        public void CopyTo(Tristrip2[] array, int arrayIndex)
        {
            ((ICollection)this).CopyTo(array, arrayIndex);
        }
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            _data.CheckTargetArray(array, arrayIndex);
            Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
        }

        public ITristrip2Enumerator GetEnumerator()
        {
            return new Enumerator(_data);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Compares by reference, not Equals, so two distinct strips with equal contents are
        /// different here. A null value finds the first null slot; -1 means not found.
        /// </summary>
        public int IndexOf(Tristrip2 value)
        {
            int count = _data.Count;
            Tristrip2[] items = _data.Items;

            if (value == null)
            {
                for (int i = 0; i < count; i++)
                {
                    if (items[i] == null) return i;
                }
                return -1;
            }

            for (int j = 0; j < count; j++)
            {
                if (((object)value) == ((object)items[j])) return j;
            }

            return -1;
        }
        int IList.IndexOf(object value)
        {
            return this.IndexOf((Tristrip2)value);
        }

        /// <summary>
        /// An index equal to Count appends; anything above Count is rejected.
        /// </summary>
        public virtual void Insert(int index, Tristrip2 value)
        {
            int count = _data.Count;

            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (index > count) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
            // Uniqueness is checked before any shift, so a rejected value leaves the list
            // unchanged.
            if (_data.IsUnique) this.CheckUnique(value);
            if (count == _data.Items.Length) _data.EnsureCapacity(count + 1);

            if (index < count)
            {
                // Example: Count 5 and index 2 move slots 2..4 to 3..5, freeing slot 2; Array.Copy
                // handles the overlapping ranges.
                Array.Copy(_data.Items, index, _data.Items, index + 1, (count - index));
            }

            _data.Items[index] = value;
            _data.Count++;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, (Tristrip2)value);
        }

        /// <summary>
        /// Wraps without copying, so the wrapper's contents change whenever the source changes.
        /// </summary>
        public static Tristrip2List ReadOnly(Tristrip2List collection)
        {
            if (collection == null) throw new BaseArgumentNullException("collection");
            return new ReadOnlyTristrip2List(collection._data);
        }

        /// <summary>
        /// Removes only the first reference match; an absent value leaves the list as it is and
        /// raises nothing.
        /// </summary>
        public void Remove(Tristrip2 value)
        {
            int index = this.IndexOf(value);

            if (index >= 0) this.RemoveAt(index);
        }

        void IList.Remove(object value)
        {
            this.Remove((Tristrip2)value);
        }

        public virtual void RemoveAt(int index)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (index >= _data.Count) throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

            // Example: Count 5 and index 1 make Count 4, shift slots 2..4 down to 1..3, and null
            // slot 4 so the array drops the moved-out reference.
            int lastIndex = --_data.Count;
            Tristrip2[] items = _data.Items;

            if (index < lastIndex)
            {
                Array.Copy(items, (index + 1), items, index, (lastIndex - index));
            }

            items[lastIndex] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count) throw new BaseArgumentException("Arguments denote invalid range of elements.");
            if (count == 0) return;

            // Example: Count 10, index 2 and count 3 make Count 7, move slots 5..9 to 2..6, then
            // clear slots 7..9.
            _data.Count -= count;

            if (index < _data.Count)
            {
                Array.Copy(_data.Items, (index + count), _data.Items, index, (_data.Count - index));
            }

            Array.Clear(_data.Items, _data.Count, count);
        }

        public virtual void Reverse()
        {
            if (_data.Count > 1)
            {
                Array.Reverse(_data.Items, 0, _data.Count);
            }
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count) throw new BaseArgumentException("Arguments denote invalid range of elements.");

            if ((count > 1) && (_data.Count > 1))
            {
                Array.Reverse(_data.Items, index, count);
            }
        }

        /// <summary>
        /// Without a comparer, Array.Sort orders by each element's IComparable implementation and
        /// throws when elements lack one.
        /// </summary>
        public virtual void Sort()
        {
            if (_data.Count > 1)
            {
                Array.Sort(_data.Items, 0, _data.Count);
            }
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_data.Count > 1)
            {
                Array.Sort(_data.Items, 0, _data.Count, comparer);
            }
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count) throw new BaseArgumentException("Arguments denote invalid range of elements.");

            if ((count > 1) && (_data.Count > 1))
            {
                Array.Sort(_data.Items, index, count, comparer);
            }
        }

        public Tristrip2[] ToArray()
        {
            // The result is sized exactly to Count and is independent of the backing array, though
            // it holds the same element references.
            Tristrip2[] items = new Tristrip2[_data.Count];
            Array.Copy(_data.Items, items, _data.Count);
            return items;
        }

        public virtual void TrimToSize()
        {
            _data.SetCapacity(_data.Count);
        }

        /// <summary>
        /// Copies the first size elements of array after the current end. When IsUnique is set,
        /// every check runs before anything is copied, so a duplicate leaves the list unchanged.
        /// </summary>
        private void InternalAddRange(Tristrip2[] array, int size)
        {
            if (size == 0) return;

            if (_data.IsUnique)
            {
                // Checks the first size elements of the array against existing items and
                // against the earlier elements of the array.
                for (int i = 0; i < size; i++)
                {
                    this.CheckUnique(array[i]);
                    for (int j = 0; j < i; j++)
                        if (((object)array[j]) == ((object)array[i])) throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
                }
            }

            // One growth step covers the whole range. Example: Count 10, length 16 and size 20
            // need 30, doubling gives 32.
            if (_data.Count + size > _data.Items.Length) _data.EnsureCapacity(_data.Count + size);

            Array.Copy(array, 0, _data.Items, _data.Count, size);
            // Count moves only after the copy, so a failure above leaves Count as it was.
            _data.Count += size;
        }

        /// <summary>
        /// Scans from the end; an element whose first reference match lies before its own position
        /// is a duplicate. Example: with A, B, A, the step at position 2 finds A at 0 and throws.
        /// Unlike the single-value checks it throws InvalidOperationException.
        /// </summary>
        private void CheckUnique()
        {
            Tristrip2[] items = _data.Items;
            for (int i = _data.Count - 1; i > 0; --i)
            {
                if (this.IndexOf(items[i]) < i) throw new InvalidOperationException("Collection cannot contain duplicate elements.");
            }
        }
        /// <summary>
        /// Rejects any value already present; used for additions and inserts, where no existing
        /// slot is being replaced.
        /// </summary>
        private void CheckUnique(Tristrip2 value)
        {
            if (this.IndexOf(value) >= 0) throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
        }
        private void CheckUnique(Tristrip2 value, int index)
        {
            int i = this.IndexOf(value);
            if (i >= 0 && i != index) throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
        }
    }
}
