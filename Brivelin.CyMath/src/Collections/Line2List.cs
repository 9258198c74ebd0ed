using System;
using System.Collections;
using System.Collections.Generic;
using Brivelin.PrilaZo;
using NineRays.Obfuscator;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
    /// <summary>An array-like container of <see cref="Line2"/> instances.</summary>
    /// <remarks>
    /// <b>Thread safety:</b> Any public static (shared in Visual Basic) members of this type
    /// are safe for multithreaded operations. Any instance members are not guaranteed to be thread safe.
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    [Serializable]
    public class Line2List : ILine2List
    {
        #region Type

        /// <summary>
        /// Holds the storage that a list and any read-only wrapper made from it share, so a change
        /// made through the list is seen through the wrapper.
        /// </summary>
        [Serializable]
        [NotObfuscate]
        private sealed class Data
        {
            [NotObfuscate]
            public const int DefaultCapacity = 16;

            [NotObfuscate]
            public Line2[] Items;

            [NotObfuscate]
            public int Count;

            [NotObfuscate]
            public bool IsUnique;

            public void CheckTargetArray(Array array, int arrayIndex)
            {
                if (array == (Array) null) throw new BaseArgumentNullException("array");
                if (array.Rank > 1) throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
                // An empty list copied at index 0 is accepted even when the target array has
                // length 0, because the later index checks would reject it.
                if (arrayIndex == 0 && Count == 0) return;
                if (arrayIndex < 0) throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
                if (arrayIndex >= array.Length) throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
                // The target must have room for every element from arrayIndex on. For example, a
                // length of 10 with arrayIndex 7 fits at most 3 elements.
                if (Count > array.Length - arrayIndex) throw new BaseArgumentException("Argument section must be large enough for collection.", "array");
            }

            public void EnsureCapacity(int minimum)
            {
                // Growth doubles the array, or starts at DefaultCapacity when it is empty. For
                // example, a length of 16 with a minimum of 17 grows to 32, and a length of 0
                // grows to 16.
                int capacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
                // A bulk insert can need more than double. For example, a length of 16 with a
                // minimum of 40 grows to exactly 40.
                if (capacity < minimum) capacity = minimum;

                SetCapacity(capacity);
            }

            public void SetCapacity(int capacity)
            {
                if (capacity == Items.Length) return;
                // A request for zero capacity allocates DefaultCapacity slots, not an empty array,
                // so TrimToSize on an empty list leaves 16 slots.
                if (capacity == 0)
                {
                    Items = new Line2[DefaultCapacity];
                    return;
                }

                Line2[] destinationArray = new Line2[capacity];
                // Only the first Count slots are copied. Anything past Count is never carried
                // over.
                Array.Copy(Items, destinationArray, Count);
                Items = destinationArray;
            }
        }

        #endregion

        #region Fields

        [NotObfuscate]
        private readonly Data _data;
        /// <summary>
        /// The tag is not serialized, and Clone and Copy do not carry it.
        /// </summary>
        [NonSerialized]
        private object m_tag;

        /// <summary>
        /// Wraps existing storage without copying it. The read-only view relies on this to share
        /// the caller's data.
        /// </summary>
        private Line2List(Data data)
        {
            _data = data;
        }

        #endregion

        #region Constructor

        /// <summary>Instantiates an empty collection.</summary>
        public Line2List()
        {
            _data = new Data();
            _data.Items = new Line2[Data.DefaultCapacity];
        }

        /// <summary>Instantiates an empty collection with the specified initial capacity.</summary>
        /// <param name="capacity">The number of initial elements the collection can contain.</param>
        public Line2List(int capacity)
        {
            if (capacity < 0)
                throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");

            _data = new Data();
            _data.Items = new Line2[capacity];
        }

        /// <summary>Instantiates a collection with the same data, size, and capacity as the specified collection.</summary>
        /// <param name="collection">The collection whose elements are copied to the new collection.</param>
        public Line2List(Line2List collection)
        {
            if (collection == (Line2List) null) throw new BaseArgumentNullException("collection");

            _data = new Data();
            // Capacity starts at the source's Count. An empty source therefore starts with 0
            // slots, and its first Add grows to 16.
            _data.Items = new Line2[collection.Count];

            // The source's count bounds the copy, so spare capacity slots past Count are not
            // appended.
            DoInsertRange(collection._data.Items, collection.Count);
        }

        /// <summary>Instantiates a collection with the same data, size, and capacity as the specified collection.</summary>
        /// <param name="collection">The collection whose elements are copied to the new collection.</param>
        public Line2List(Line3List collection)
        {
            if (collection == (Line3List) null) throw new BaseArgumentNullException("collection");

            _data = new Data();
            _data.Items = new Line2[collection.Count];
            // Each 3D line is converted through the Line2(Line3) constructor and added one at a
            // time. If IsUnique is set, Add also runs the uniqueness check.
            foreach (Line3 lin in collection)
                Add(new Line2(lin));
        }

        /// <summary>Instantiates a collection with the same data, size, and capacity as the specified array.</summary>
        /// <param name="array">The array to initialize the collection.</param>
        public Line2List(Line2[] array)
        {
            if (array == (Line2[]) null) throw new BaseArgumentNullException("array");

            _data = new Data();
            _data.Items = new Line2[array.Length];

            DoInsertRange(array, array.Length);
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the number of elements that the collection can contain.</summary>
        public virtual int Capacity
        {
            get { return _data.Items.Length; }
            set
            {
                // Capacity may never drop below Count. Setting it to 0 on an empty list still
                // leaves DefaultCapacity slots.
                if (value < _data.Count)
                    throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");

                _data.SetCapacity(value);
            }
        }

        /// <summary>Gets the number of elements in the collection.</summary>
        public int Count
        {
            get { return _data.Count; }
        }

        /// <summary>Gets a value indicating whether the collection has a fixed size.</summary>
        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>Gets a value indicating whether the collection is read-only.</summary>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>Gets a value indicating whether access to the collection is synchronized (thread safe).</summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>Gets or sets a value indicating whether the collection is unique.</summary>
        public virtual bool IsUnique
        {
            get { return _data.IsUnique; }
            set
            {
                // Setting the flag to its current value does nothing. Turning it on scans the
                // existing elements first, and the flag stays false if that scan throws.
                if (value == _data.IsUnique) return;
                if (value) CheckDuplicates();

                _data.IsUnique = value;
            }
        }

        /// <summary>Gets or sets the element at the specified index.</summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        public virtual Line2 this[int index]
        {
            get
            {
                if (index < 0)
                    throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                if (index >= _data.Count)
                    throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

                return _data.Items[index];
            }
            set
            {
                if (index < 0)
                    throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                if (index >= _data.Count)
                    throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

                // Uniqueness is checked before the write, so a rejected value leaves the slot
                // unchanged.
                if (_data.IsUnique) DoCheckDuplicates(value, index);

                _data.Items[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (Line2) value; }
        }

        /// <summary>Gets an object that can be used to synchronize access to the collection.</summary>
        public object SyncRoot
        {
            // The storage object is the lock, so the list and its read-only wrappers synchronize
            // on the same object.
            get { return _data; }
        }

        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        #endregion

        #region Methods: Add and Insert

        /// <summary>Adds an object to the end of the collection.</summary>
        /// <param name="value">The object to be added to the end of the collection.</param>
        public virtual int Add(Line2 value)
        {
            // The duplicate check runs before growing, so a rejected Add leaves both Count and
            // capacity unchanged.
            if (_data.IsUnique) DoCheckDuplicates(value);

            int index = _data.Count;
            if (index == _data.Items.Length)
                _data.EnsureCapacity(index + 1);

            _data.Items[index] = value;

            // Returns the index of the new element, which is Count before the increment.
            return _data.Count++;
        }

        int IList.Add(object value)
        {
            return Add((Line2) value);
        }

        /// <summary>Adds the elements of a collection to the end of the collection.</summary>
        /// <param name="collection">The collection of elements to be added to the end of the collection.</param>
        public virtual void AddRange(Line2List collection)
        {
            if (collection == (Line2List) null) throw new BaseArgumentNullException("collection");

            DoInsertRange(collection._data.Items, collection.Count);
        }

        /// <summary>Adds the elements of an array to the end of the collection.</summary>
        /// <param name="array">The array of elements to be added to the end of the collection.</param>
        public virtual void AddRange(Line2[] array)
        {
            if (array == (Line2[]) null) throw new BaseArgumentNullException("array");

            DoInsertRange(array, array.Length);
        }

        #endregion

        #region Methods: BinarySearch

        /// <summary>Searches the entire sorted collection for an element using the specified comparer and returns the zero-based index of the element.</summary>
        /// <param name="value">The object to locate.</param>
        /// <param name="comparer">The comparer implementation to use when comparing elements.
        /// <p/>-or-<p/>
        /// A null reference to use the <see cref="IComparable"/> implementation of each element.
        /// </param>
        public int BinarySearch(Line2 value, IComparer comparer)
        {
            // The result is meaningful only if the range is already sorted by the same comparer. A
            // negative result follows Array.BinarySearch's complement-of-insertion-point rule.
            return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
        }

        /// <summary>Searches a range of elements in the sorted collection for an element using the specified comparer and returns the zero-based index of the element.</summary>
        /// <param name="index">The zero-based starting index of the range to search.</param>
        /// <param name="count">The length of the range to search.</param>
        /// <param name="value">The object to locate.</param>
        /// <param name="comparer">The comparer implementation to use when comparing elements.
        /// <p/>-or-<p/>
        /// A null reference to use the <see cref="IComparable"/> implementation of each element.
        /// </param>
        public int BinarySearch(int index, int count, Line2 value, IComparer comparer)
        {
            if (index < 0)
                throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0)
                throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count)
                throw new BaseArgumentException("Arguments denote invalid range of elements.");

            return Array.BinarySearch(_data.Items, index, count, value, comparer);
        }

        #endregion

        #region Methods: Clear

        /// <summary>Removes all elements from the collection.</summary>
        public virtual void Clear()
        {
            if (_data.Count == 0) return;

            // Clears only the used slots, so the references are released while the capacity is
            // kept.
            Array.Clear(_data.Items, 0, _data.Count);
            _data.Count = 0;
        }

        #endregion

        #region Methods: Clone

        /// <summary>Creates a shallow copy of the collection.</summary>
        public virtual Object Clone()
        {
            // The copy shares the same Line2 instances as this list, so mutating a line affects
            // both lists.
            Line2List collection = new Line2List(_data.Count);
            Array.Copy(_data.Items, 0, collection._data.Items, 0, _data.Count);

            collection._data.Count = _data.Count;
            // The unique flag is carried over, but the tag is not.
            collection._data.IsUnique = _data.IsUnique;

            return collection;
        }

        #endregion

        #region Methods: Contains

        /// <summary>Determines whether an element is in the collection.</summary>
        /// <param name="value">The element to locate in the collection.</param>
        public bool Contains(Line2 value)
        {
            return IndexOf(value) >= 0;
        }

        bool IList.Contains(object value)
        {
            return Contains((Line2) value);
        }

        #endregion

        #region Methods: Copy

        /// <summary>
        /// Unlike Clone, this clones each non-null line, so the result can be mutated
        /// independently. IsUnique is not carried over, so the result is not unique.
        /// </summary>
        public Line2List Copy()
        {
            int count = _data.Count;
            Line2List result = new Line2List(count);

            Line2[] src = _data.Items;
            Line2[] dest = result._data.Items;

            for (int i = 0; i < count; i++)
            {
                // Null entries stay null in the copy.
                if ((object) src[i] != null)
                    dest[i] = (Line2) src[i].Clone();
            }

            result._data.Count = count;
            return result;
        }

        #endregion

        #region Methods: CopyTo

        /// <summary>Copies the entire collection to a compatible one-dimensional array, starting at the beginning of the target array.</summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection.
        /// The array must have zero-based indexing.</param>
        public void CopyTo(Line2[] array)
        {
            ((ICollection) this).CopyTo(array, 0);
        }

        /// <summary>Copies the entire collection to a compatible one-dimensional array, starting at the specified index of the target array.</summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection.
        /// The array must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(Line2[] array, int arrayIndex)
        {
            ((ICollection) this).CopyTo(array, arrayIndex);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            _data.CheckTargetArray(array, arrayIndex);
            Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
        }

        #endregion

        #region Methods: Enumeration

        /// <summary>Gets an enumerator that can iterate through the collection.</summary>
        /// <returns><see cref="IEnumerator"/> for the entire collection.</returns>
        public ILine2Enumerator GetEnumerator()
        {
            return new Enumerator(_data);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        [Serializable]
        private sealed class Enumerator : ILine2Enumerator
        {
            private readonly Data _data;
            private int _count;
            private int _index;

            internal Enumerator(Data data)
            {
                _data = data;

                // The count is captured at creation and compared on every MoveNext.
                _count = data.Count;
                _index = -1;
            }

            public Line2 Current
            {
                get
                {
                    // Reads live storage, so an element replaced after MoveNext is returned as it
                    // now is.
                    if (_index < 0 || _index >= _data.Count)
                        throw new InvalidOperationException("Enumerator is not on a collection element.");

                    return _data.Items[_index];
                }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                // Only a change in Count invalidates the enumerator. Replacing an element through
                // the indexer during enumeration is not detected.
                if (_count != _data.Count)
                    throw new InvalidOperationException("Enumerator invalidated by modification to collection.");

                _index++;
                return (_index < _count);
            }

            public void Reset()
            {
                _count = _data.Count;
                _index = -1;
            }
        }

        #endregion

        #region Methods: IndexOf

        /// <summary>Searches the collection for a specific object and returns the zero-based index of the first occurrence.</summary>
        /// <returns>The zero-based index of the first occurrence of value within the entire collection, if found; otherwise, -1.</returns>
        /// <param name="value">The object to locate in the collection.</param>
        public int IndexOf(Line2 value)
        {
            // Equality uses Line2's == operator, not reference identity. The null case casts to
            // object so that it compares references.
            int count = _data.Count;
            Line2[] items = _data.Items;

            if ((object) value == null)
            {
                for (int i = 0; i < count; i++)
                    if ((object) items[i] == null) return i;
                return -1;
            }

            for (int i = 0; i < count; i++)
                if (value == items[i]) return i;

            return -1;
        }

        int IList.IndexOf(object value)
        {
            return IndexOf((Line2) value);
        }

        #endregion

        #region Methods: Insert

        /// <summary>Inserts an element into the collection at the specified index.</summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="value">The element to be inserted in the collection.</param>
        public virtual void Insert(int index, Line2 value)
        {
            int count = _data.Count;
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (index > count) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");

            if (_data.IsUnique) DoCheckDuplicates(value);

            if (count == _data.Items.Length)
                _data.EnsureCapacity(count + 1);

            // Shifts the tail up by one. For example, inserting at 1 into [a,b,c] moves b and c to
            // slots 2 and 3 before writing slot 1.
            if (index < count)
                Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);

            _data.Items[index] = value;
            _data.Count++;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (Line2) value);
        }

        #endregion

        #region Methods: ReadOnly

        /// <summary>Creates a read-only wrapper for the specified collection.</summary>
        /// <param name="collection">The collection to be wrapped.</param>
        public static Line2List ReadOnly(Line2List collection)
        {
            if (collection == (Line2List) null) throw new BaseArgumentNullException("collection");

            // The wrapper shares this list's storage, so later changes to the list show through
            // it.
            return new ReadOnlyCollection(collection._data);
        }

        private sealed class ReadOnlyCollection : Line2List
        {
            public ReadOnlyCollection(Data data) : base(data)
            {
            }

            public override int Capacity
            {
                get { return base.Capacity; }
                set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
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
                set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
            }

            public override Line2 this[int index]
            {
                get { return base[index]; }
                set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
            }

            public override int Add(Line2 value)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void AddRange(Line2List collection)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void AddRange(Line2[] array)
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Clear()
            {
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Clones the shared storage and wraps the copy, so the clone no longer follows the
            /// original list.
            /// </summary>
            public override Object Clone()
            {
                Line2List collection = (Line2List) base.Clone();
                return new ReadOnlyCollection(collection._data);
            }

            public override void Insert(int index, Line2 value)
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

        #endregion

        #region Methods: Remove

        /// <summary>Removes the first occurrence of the specified object from the collection.</summary>
        /// <param name="value">The object to be removed from the collection.</param>
        public void Remove(Line2 value)
        {
            int index = IndexOf(value);
            if (index >= 0) RemoveAt(index);
        }

        void IList.Remove(object value)
        {
            Remove((Line2) value);
        }

        /// <summary>Removes the element at the specified index of the collection.</summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        public virtual void RemoveAt(int index)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (index >= _data.Count) throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

            // Count is decremented first, so count is now the index of the last slot that will be
            // vacated.
            int count = --_data.Count;
            Line2[] items = _data.Items;

            if (index < count)
                Array.Copy(items, index + 1, items, index, count - index);

            // Clears the vacated last slot so the storage holds no reference to the removed
            // element.
            items[count] = (Line2) null;
        }

        /// <summary>Removes a range of elements from the collection.</summary>
        /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
        /// <param name="count">The number of elements to remove.</param>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count) throw new BaseArgumentException("Arguments denote invalid range of elements.");

            if (count == 0) return;

            // For example, removing 2 elements at index 1 from 5 leaves Count at 3. The elements
            // at 3 and 4 move down to 1 and 2, and slots 3 and 4 are then cleared.
            _data.Count -= count;
            if (index < _data.Count)
                Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);

            Array.Clear(_data.Items, _data.Count, count);
        }

        #endregion

        #region Methods: Reverse

        /// <summary>Reverses the elements in the entire collection.</summary>
        public virtual void Reverse()
        {
            if (_data.Count > 1) Array.Reverse(_data.Items, 0, _data.Count);
        }

        /// <summary>Reverses the elements in a range of elements in the collection.</summary>
        /// <param name="index">The zero-based starting index of the range to reverse.</param>
        /// <param name="count">The number of elements in the range to reverse.</param>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count) throw new BaseArgumentException("Arguments denote invalid range of elements.");

            // A single element or an empty range needs no work, so the call is skipped.
            if (count > 1 && _data.Count > 1) Array.Reverse(_data.Items, index, count);
        }

        #endregion

        #region Methods: Sort

        /// <summary>Sorts the entire collection using the default comparer.</summary>
        public virtual void Sort()
        {
            // Uses Line2's IComparable<Line2> implementation and sorts only the used slots.
            if (_data.Count > 1)
                Array.Sort<Line2>(_data.Items, 0, _data.Count);
        }

        /// <summary>Sorts the entire collection using the specified comparer.</summary>
        /// <param name="comparer">The comparer implementation to use when comparing elements.
        /// <p/>-or-<p/>
        /// A null reference to use the <see cref="IComparable"/> implementation of each element.
        /// </param>
        public virtual void Sort(IComparer comparer)
        {
            if (_data.Count > 1)
                Array.Sort(_data.Items, 0, _data.Count, comparer);
        }

        /// <summary>Sorts the elements in a range of elements using the specified comparer.</summary>
        /// <param name="index">The zero-based starting index of the range to sort.</param>
        /// <param name="count">The number of elements in the range to sort.</param>
        /// <param name="comparer">The comparer implementation to use when comparing elements.
        /// <p/>-or-<p/>
        /// A null reference to use the <see cref="IComparable"/> implementation of each element.
        /// </param>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count) throw new BaseArgumentException("Arguments denote invalid range of elements.");

            if (count > 1 && _data.Count > 1) Array.Sort(_data.Items, index, count, comparer);
        }

        #endregion

        #region Methods: ToArray

        /// <summary>Copies the elements of the collection to a new array.</summary>
        public Line2[] ToArray()
        {
            Line2[] result = new Line2[_data.Count];
            Array.Copy(_data.Items, result, _data.Count);

            return result;
        }

        #endregion

        #region Methods: TrimToSize

        /// <summary>Sets the capacity to the actual number of elements in the collection.</summary>
        public virtual void TrimToSize()
        {
            _data.SetCapacity(_data.Count);
        }

        #endregion

        #region Methods: Private

        private void DoInsertRange(Line2[] array, int count)
        {
            if (count == 0) return;

            if (_data.IsUnique)
            {
                for (int i = 0; i < count; i++)
                {
                    DoCheckDuplicates(array[i]);
                    for (int j = 0; j < i; j++)
                        if (array[j] == array[i]) throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
                }
            }

            // Growth happens at most once per bulk insert, and it reaches at least Count + count.
            if (_data.Count + count > _data.Items.Length)
                _data.EnsureCapacity(_data.Count + count);

            // The elements are appended at the end. The source array itself is not modified.
            Array.Copy(array, 0, _data.Items, _data.Count, count);
            _data.Count += count;
        }

        /// <summary>
        /// Walks from the end. If an equal element sits at a lower index, IndexOf returns that
        /// lower index, which marks list[i] as a duplicate. Index 0 has nothing before it, so the
        /// loop stops at 1.
        /// </summary>
        private void CheckDuplicates()
        {
            Line2[] list = _data.Items;
            for (int i = _data.Count - 1; i > 0; i--)
            {
                if (IndexOf(list[i]) < i)
                    throw new InvalidOperationException("Collection cannot contain duplicate elements.");
            }
        }

        private void DoCheckDuplicates(Line2 value)
        {
            if (IndexOf(value) >= 0)
                throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
        }

        /// <summary>
        /// The indexer setter uses this. It lets a slot be set to a value equal to the one it
        /// already holds, and rejects a value that equals any other element.
        /// </summary>
        private void DoCheckDuplicates(Line2 value, int index)
        {
            // note: put logic in private method for performance
            int i = IndexOf(value);
            if (i >= 0 && i != index)
                throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
        }
        #endregion

        #region ToolBox Methods

        public BBox2 GetBBox()
        {
            // The bounds start inverted so the first point always replaces them. An empty list
            // therefore returns lower = (MaxValue, MaxValue) and upper = (MinValue, MinValue).
            const double max = double.MaxValue;
            const double min = double.MinValue;

            Vector2 lowerBound = new Vector2( max, max );
            Vector2 upperBound = new Vector2( min, min );

            Vector2 test;

            // Both endpoints of every line are folded in. For example, lines (0,0)-(2,1) and
            // (-1,3)-(1,1) give the box (-1,0)-(2,3).
            foreach ( Line2 line in this )
            {
                //Point1
                test = line.p1;
                lowerBound.x = Util.Min( lowerBound.x, test.x );
                lowerBound.y = Util.Min( lowerBound.y, test.y );

                upperBound.x = Util.Max( upperBound.x, test.x );
                upperBound.y = Util.Max( upperBound.y, test.y );

                //P2
                test = line.p2;
                lowerBound.x = Util.Min( lowerBound.x, test.x );
                lowerBound.y = Util.Min( lowerBound.y, test.y );

                upperBound.x = Util.Max( upperBound.x, test.x );
                upperBound.y = Util.Max( upperBound.y, test.y );
            }

            return new BBox2( lowerBound, upperBound );
        }

        /// <summary>
        /// Returns null for an empty list. When two lines are equally near, the first one found
        /// wins, because the comparison is strict.
        /// </summary>
        public Line2 GetNearestLine( Vector2 point )
        {
            Line2 bestLine = null;
            double bestDist = double.MaxValue;

            foreach ( Line2 line in this )
            {
                Vector2 cPoint = new Vector2();
                double dist, t;

                // The 1e-05 is the tolerance passed to OnLineSegment. t is the projection
                // parameter along the line.
                line.OnLineSegment( point, cPoint, 1e-05, out dist, out t );

                // A projection past an end uses the distance to the nearer endpoint, so the result
                // is a segment distance, not an infinite-line distance. For example, with p1
                // (0,0), p2 (1,0) and point (3,0), t = 3, so the distance is 2 (to p2).
                if ( t > 1 )
                    dist = line.p2.GetDistanceTo( point );
                else if ( t < 0 )
                    dist = line.p1.GetDistanceTo( point );

                if ( dist < bestDist )
                {
                    bestDist = dist;
                    bestLine = line;
                }
            }

            return bestLine;
        }

        /// <summary>
        /// Each line not yet marked collects every other line that is NearEqual to it. Marked lines
        /// are skipped as group leaders, so the first line of each near-equal group is the one
        /// kept.
        /// </summary>
        public void RemoveDuplicates()
        {
            Line2List duplicateLines = new Line2List();

            int lineCount = Count;
            for ( int lIdx = 0; lIdx < lineCount; lIdx++ )
            {
                bool lineIsSecondary = false;

                foreach ( Line2 reduntantLine in duplicateLines )
                {
                    // Membership uses reference identity so that only the exact instances
                    // collected are treated as marked.
                    if ( ReferenceEquals( reduntantLine, this[lIdx] ) )
                    {
                        lineIsSecondary = true;
                        break;
                    }
                }

                if ( !lineIsSecondary )
                {
                    for ( int lIdx2 = 0; lIdx2 < lineCount; lIdx2++ )
                    {
                        if ( lIdx2 == lIdx )
                            continue;

                        if ( this[lIdx].NearEqual( this[lIdx2] ) )
                            duplicateLines.Add( this[lIdx2] );
                    }
                }
            }

            // remove duplicates
            foreach ( Line2 line in duplicateLines )
                Remove( line );
        }

        /// <summary>
        /// Each line is moved in place. Lists made with Clone share these instances and see the
        /// change too.
        /// </summary>
        public void Translate( Vector2 translation )
        {
            foreach ( Line2 line in this )
                line.Translate( translation );
        }

        /// <summary>
        /// Transforms every line in place, with the same sharing effect as Translate.
        /// </summary>
        public void Transform( Matrix4 matrix )
        {
            foreach ( Line2 line in this )
                line.Transform( matrix );
        }

        /// <summary>
        /// Builds polygons by chaining lines whose endpoints match exactly with Equals. There is no
        /// tolerance, so endpoints that differ only slightly end a chain.
        /// </summary>
        public Poly2List CreatePolygons( Boolean closed, Util.WindingRule winding )
        {
            Poly2List result = new Poly2List();
            // Works on a copy so that this list is left intact while lines are consumed.
            Line2List remainingLines = new Line2List( this );

            Poly2 polygon = new Poly2();

            while ( remainingLines.Count > 0 )
            {
                if ( polygon.PointCount == 0 )
                {
                    // Each new polygon is seeded from the last remaining line.
                    Line2 line = remainingLines[remainingLines.Count - 1];
                    polygon.Points.Add( new Vector2( line.p1 ) );
                    polygon.Points.Add( new Vector2( line.p2 ) );
                    remainingLines.Remove( line );
                    continue;
                }

                Line2 pickedLine = null;

                // first point

                foreach ( Line2 line in remainingLines )
                {
                    // Extends at the front first. A line touching the first point adds its other
                    // end there. For example, a chain (1,0),(2,0) with line (0,0)-(1,0) becomes
                    // (0,0),(1,0),(2,0).
                    if ( line.p1.Equals( polygon.Points[0] ) )
                    {
                        polygon.Points.Insert( 0, new Vector2( line.p2 ) );
                        pickedLine = line;
                        break;
                    }
                    if ( line.p2.Equals( polygon.Points[0] ) )
                    {
                        polygon.Points.Insert( 0, new Vector2( line.p1 ) );
                        pickedLine = line;
                        break;
                    }
                }

                if ( pickedLine != null )
                {
                    remainingLines.Remove( pickedLine );
                    continue;
                }

                // last point

                foreach ( Line2 line in remainingLines )
                {
                    // Only when nothing fits the front does it try to extend the back end.
                    if ( line.p1.Equals( polygon.Points[polygon.PointCount - 1] ) )
                    {
                        polygon.Points.Add( new Vector2( line.p2 ) );
                        pickedLine = line;
                        break;
                    }
                    if ( line.p2.Equals( polygon.Points[polygon.PointCount - 1] ) )
                    {
                        polygon.Points.Add( new Vector2( line.p1 ) );
                        pickedLine = line;
                        break;
                    }
                }

                if ( pickedLine != null )
                {
                    remainingLines.Remove( pickedLine );
                    continue;
                }

                if ( polygon.PointCount == 0 )
                    break;

                // Add remaing points to new polygon
                polygon.Closed = closed;

                // An Undefined winding leaves the polygon's own winding as it is.
                if ( winding != Util.WindingRule.Undefined )
                    polygon.Winding = winding;

                polygon.RemoveUnnecessaryPoints();
                result.Add( polygon );

                // Start new Polygon
                polygon = new Poly2();
            }

            // Add last polygon
            if ( polygon.PointCount > 0 )
            {
                polygon.Closed = closed;

                if ( winding != Util.WindingRule.Undefined )
                    polygon.Winding = winding;

                polygon.RemoveUnnecessaryPoints();
                result.Add( polygon );
            }

            return result;
        }

        /// <summary>
        /// Returns null, not an empty list, when no line matches. Directions are compared as unit
        /// vectors with NearEqual, so length does not matter.
        /// </summary>
        public Line2List GetLinesInDirection( Line2 direction, Boolean allowInverseDirection )
        {
            Line2List result = null;

            Vector2 baseDir = direction.GetDirection( true );
            // When inverse directions are allowed, a line running opposite to direction also
            // matches. For example, with base (1,0), a line whose direction is (-1,0) is selected.
            Vector2 negDir = allowInverseDirection ? baseDir.Inverted() : null;

            foreach ( Line2 line in this )
            {
                Vector2 lineDir = line.GetDirection( true );

                if ( lineDir.NearEqual( baseDir ) || negDir != null && lineDir.NearEqual( negDir ) )
                {
                    if ( result == null )
                        result = new Line2List();

                    result.Add( line );
                }
            }

            return result;
        }
        #endregion
    }
}
