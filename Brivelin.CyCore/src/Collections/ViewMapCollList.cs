using System;
using System.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// Represents a strongly typed list of <see cref="IViewMap"/> items, similar to <see cref="System.Collections.ArrayList">ArrayList</see>.
	/// Iteration is supported through typed property return values. Additionally, the collection may be configured to contain only references to unique items based on reference equality.
	/// </summary>
	[Serializable]
	public class ViewMapCollList : IIViewMapCollList, IIViewMapCollection, IList, ICollection, IEnumerable, ICloneable {
		//
		//	PRIVATE CONSTRUCTOR
		//

		private ViewMapCollList(ViewMapCollList.Data data) {
			// Used only by the read-only wrapper, which shares this storage object, so changes
			// made through the original list show through the wrapper.
			_data = data;
		}

        //
        //  ICONSTRUCTORS
        //

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewMapCollList" /> class.
        /// </summary>
        public ViewMapCollList() {
            _data = new ViewMapCollList.Data();
            // Starts with 16 empty slots; Count stays 0 until items are added.
            _data.Items = new IViewMap[Data.DefaultCapacity];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewMapCollList" /> class with an initial capacity.
        /// </summary>
        /// <param name="capacity">The size of the underlying storage to allow for.</param>
        public ViewMapCollList(int capacity) {
            if (capacity < 0) throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");

            _data = new ViewMapCollList.Data();
            // A capacity of zero is allowed here; the first Add then grows the storage to the
            // default of 16 slots.
            _data.Items = new IViewMap[capacity];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewMapCollList" /> class by copying elements from an existing collection.
        /// </summary>
        /// <param name="collection">The collection from which to copy elements.</param>
        public ViewMapCollList(ViewMapCollList collection) {
            if (collection == null) throw new ArgumentNullException("collection"); // Collection cannot be null.

            _data = new ViewMapCollList.Data();
            _data.Items = new IViewMap[collection.Count];

            // Only the first Count slots of the source are copied, so spare capacity in the source
            // is never read.
            this.ProcessItems(collection._data.Items, collection.Count);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewMapCollList" /> class by copying elements from an array.
        /// </summary>
        /// <param name="array">The array from which to copy elements.</param>
        public ViewMapCollList(IViewMap[] array) {
            if (array == null) throw new ArgumentNullException("array"); // Collection cannot be null.

            _data = new ViewMapCollList.Data();
            _data.Items = new IViewMap[array.Length];

            // IsUnique is still false on a new list, so duplicates in the array are accepted here.
            this.ProcessItems(array, array.Length);
        }

        //
        //  PROPERTIES
        //

        /// <summary>
        /// Gets or sets the number of elements the collection can support.
        /// </summary>
        /// <remarks>As new items are added to a collection, the capacity is automatically increased as required.</remarks>
        public virtual int Capacity {
            get {
                return _data.Items.Length;
            }
            set {
                // Shrinking below Count would lose items, so it is refused before storage is
                // resized.
                if (value < _data.Count) throw new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
                _data.SetCapacity(value);
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        public int Count {
            get {
                return _data.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the collection has a fixed size.
        /// </summary>
        public virtual bool IsFixedSize {
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public virtual bool IsReadOnly {
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is synchronized. This property always returns false.
        /// </summary>
        public bool IsSynchronized {
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to maintain a collection of unique items based on reference equality.
        /// </summary>
        /// <remarks>When this property is set to <b>True</b>, duplicate items may not be added to this collection. Additionally, the collection is diagnosed for the existence of duplicate items and an exception is thrown if any are found.</remarks>
        public virtual bool IsUnique {
            get {
                return _data.IsUnique;
            }
            set {
                // Turning uniqueness on checks the current items first; if a duplicate exists, the
                // exception leaves the flag unchanged.
                if (value == _data.IsUnique) return;
                if (value) this.EnsureUnique();
                _data.IsUnique = value;
            }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        public virtual IViewMap this[int index] {
            get {
                if (index < 0) throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                if (index >= _data.Count) throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

                return _data.Items[index];
            }
            set {
                if (index < 0) throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                if (index >= _data.Count) throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

                // Passing the index lets the slot be reassigned to the item it already holds
                // without counting that as a duplicate.
                if (_data.IsUnique) this.EnsureUnique(value, index);
                _data.Items[index] = value;
            }
        }
        object IList.this[int index] {
            get {
                return this[index];
            }
            set {
                // A value that is not an IViewMap fails the cast here with InvalidCastException.
                this[index] = (IViewMap)value;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot {
            get {
                // The shared storage object is the lock, so a read-only wrapper over the same list
                // gives the same SyncRoot.
                return _data;
            }
        }

        //
        //  METHODS
        //

        /// <summary>
        /// Adds an item to the collection.
        /// If the collection is <see cref="ViewMapCollList.IsUnique">unique</see> and the item
        /// already belongs to the collection, an exception is thrown.
        /// </summary>
        /// <param name="value">The element to add to the end of the collection.</param>
        /// <returns>The collection index at which the value has been added.</returns>
        public virtual int Add(IViewMap value) {
            if (_data.IsUnique) this.EnsureUnique(value);

            int count = _data.Count;
            // Grows only when full; storage doubles, so with 16 slots the seventeenth Add moves
            // the items into 32.
            if (count == _data.Items.Length) _data.EnsureCapacity(count + 1);

            _data.Items[count] = value;

            // Post-increment returns the index just filled, then counts the new item.
            return _data.Count++;
        }
        int IList.Add(object value) {
            return this.Add((IViewMap)value);
        }

        /// <summary>
        /// Adds a collection of items to the collection.
        /// </summary>
        /// <param name="collection">The items to add.</param>
        public virtual void AddRange(ViewMapCollList collection) {
            if (collection == null) throw new ArgumentNullException("collection"); // Collection cannot be null.
            this.ProcessItems(collection._data.Items, collection.Count);
        }

        /// <summary>
        /// Adds an array of items to the collection.
        /// </summary>
        /// <param name="array">The items to add.</param>
        public virtual void AddRange(IViewMap[] array) {
            if (array == null) throw new ArgumentNullException("array"); // Collection cannot be null.
            this.ProcessItems(array, array.Length);
        }

        /// <summary>
        /// Searches the collection for a given element using a binary search algorithm.
        /// </summary>
        /// <param name="value">The value to locate.</param>
        /// <param name="comparer">The comparer implementation to use in comparing elements.-or-
        /// A null reference (Nothing in Visual Basic) to use the <see cref="IComparable"/> implementation of each element.</param>
        /// <returns>The zero-based index of the element, if found; otherwise, a negative number, which is the bitwise complement of the index where value is to be inserted.</returns>
        public int BinarySearch(IViewMap value, IComparer comparer) {
            // Only the first Count slots are searched, so the null slots past the end never take
            // part. The items must already be sorted by the same comparer.
            return System.Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
        }

        /// <summary>
        /// Searches the collection for a given element using a binary search algorithm.
        /// </summary>
        /// <param name="index">The beginning of the collection segment to search.</param>
        /// <param name="count">The number of elements to search.</param>
        /// <param name="value">The value to locate.</param>
        /// <param name="comparer">The comparer implementation to use in comparing elements.-or-
        /// A null reference (Nothing in Visual Basic) to use the <see cref="IComparable" /> implementation of each element.</param>
        /// <returns>The zero-based index of the element, if found; otherwise, a negative number, which is the bitwise complement of the index where value is to be inserted.</returns>
        public int BinarySearch(int index, int count, IViewMap value, IComparer comparer) {
            if (index < 0) throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            // The range must end at or before Count; for example, index 3 with count 2 needs Count
            // of at least 5.
            if (index + count > _data.Count) throw new ArgumentException("Arguments denote invalid range of elements.");

            return System.Array.BinarySearch(_data.Items, index, count, value, comparer);
        }

        /// <summary>
        /// Removes all items from the collection.
        /// <para>Note that elements with external references will not be strictly disposed, they will simply leave the collection; see List&lt;T&gt;.Clear for more details.</para>
        /// </summary>
        public virtual void Clear() {
            int count = _data.Count;
            // An empty list skips the array clear.
            if (count == 0) return;

            // In the case of IViewMap objects T, there may be external references
            // and they will not be strictly disposed, they just leave the collection;
            System.Array.Clear(_data.Items, 0, count);

            _data.Count = 0;
        }

        /// <summary>
        /// Creates a shallow copy of the <see cref="ViewMapCollList" />.
        /// </summary>
        /// <returns>A shallow copy of the <see cref="ViewMapCollList" />.</returns>
        /// <remarks>
        /// <para>Shallow copy of collection means a new collection is created, and the references to child objects are copied to it.</para>
        /// <para>CLONE VS COPY: Clone in general means the new object has duplicate data, but has no relationship to the original - changes to one do not affect the other. Copying means the new object points to the same underlying data as the original - changes to one do affect the other.</para>
        /// </remarks>
        public virtual object Clone() {
            ViewMapCollList collection = new ViewMapCollList(_data.Count);

            // Only item references are copied, so the clone and the original hold the same view
            // maps but have separate storage and count.
            System.Array.Copy(_data.Items, 0, collection._data.Items, 0, _data.Count);
            collection._data.Count = _data.Count;
            // The copy is exact, so a unique source holds no duplicates and the flag is set
            // directly without a check.
            collection._data.IsUnique = _data.IsUnique;

            return collection;
        }

        /// <summary>
        /// Determines whether an element is in the collection.
        /// </summary>
        /// <param name="value">The value to locate in the collection. The element to locate can be a null reference (Nothing in Visual Basic).</param>
        /// <returns><b>True</b> if value is found in the collection; otherwise, <b>false</b>.</returns>
        public bool Contains(IViewMap value) {
            return this.IndexOf(value) >= 0;
        }
        bool IList.Contains(object value) {
            return this.Contains((IViewMap)value);
        }

        /// <summary>
        /// Copies the entire collection to a one-dimensional array.
        /// </summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection.</param>
        public void CopyTo(IViewMap[] array) {
            ((ICollection)this).CopyTo(array, 0);
        }

        /// <summary>
        /// Copies the entire collection to a one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(IViewMap[] array, int arrayIndex) {
            ((ICollection)this).CopyTo(array, arrayIndex);
        }
        void ICollection.CopyTo(Array array, int arrayIndex) {
            // Checks the target and index first, so a failing Array.Copy cannot leave a partial
            // copy.
            _data.CheckTargetArray(array, arrayIndex);

            System.Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        /// <returns>A <see cref="IIViewMapEnumerator" /> for the entire <see cref="ViewMapCollList" />.</returns>
        public IIViewMapEnumerator GetEnumerator() {
            // The enumerator remembers the Count at this moment; any add or remove afterwards
            // makes MoveNext throw.
            return new Enumerator(_data);
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return (IEnumerator)this.GetEnumerator();
        }

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of its position in the collection.
        /// </summary>
        /// <param name="value">The element to locate.</param>
        /// <returns>The zero-based index of the position of value, if located; otherwise, -1.</returns>
        public int IndexOf(IViewMap value) {
           int count = _data.Count;
           IViewMap[] items = _data.Items;

            // A null search uses reference comparison, since Equals cannot be called on null.
            if (value == null) {
                for (int index = 0; index < count; index++) {
    				if (items[index] == null) return index;
    			}
                return -1;

            } else
                for (int index = 0; index < count; index++) {
                    // Equals is called on the value being searched for, so that type's override
                    // decides what counts as a match, not reference equality alone.
                    if (value.Equals(items[index])) return index;
                }
            return -1;
        }
        int IList.IndexOf(object value) {
            return this.IndexOf((IViewMap)value);
        }

        /// <summary>
        /// Inserts an item into the collection at the specified index. Items at that index and higher are shifted down by one position.
        /// If the collection is <see cref="ViewMapCollList.IsUnique">unique</see> and the item
        /// already belongs to the collection, an exception is thrown.
        /// </summary>
        /// <param name="index">The index at which value should be inserted.</param>
        /// <param name="value">The element to add to the collection.</param>
        public virtual void Insert(int index, IViewMap value) {
            int count = _data.Count;

            if (index < 0) throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            // An index equal to Count is allowed and appends at the end.
            if (index > count) throw new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");

            if (_data.IsUnique) this.EnsureUnique(value);

            // Grow before shifting, so the copy below always has one free slot at the end.
            if (count == _data.Items.Length) _data.EnsureCapacity(count + 1);

            // Shifts the tail up by one; for Count 5 and index 2, items 2..4 move to 3..5.
            if (index < count)
                System.Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);

            _data.Items[index] = value;
            _data.Count++;
        }
        void IList.Insert(int index, object value) {
            this.Insert(index, (IViewMap)value);
        }

        /// <summary>
        /// Returns a read-only <see cref="ViewMapCollList" />.
        /// </summary>
        /// <param name="collection">The collection to make read only.</param>
        /// <returns>A read-only <see cref="ViewMapCollList" />.</returns>
        /// <remarks>
        /// <para>In read-only <see cref="ViewMapCollList" /> all methods which modify list 
        /// and indexer set are overriden for throwing the exception insted of actual operations.</para>
        /// <para>Note that read-only collection is strictly read-only and cannot be cloned for 
        /// changeability, so use <see cref="ViewMapCollList.Clone">ViewMapCollList.Clone</see> for cloning list
        /// prior using <see cref="ViewMapCollList.ReadOnly">ViewMapCollList.ReadOnly</see>.</para>
        /// </remarks>
        public static ViewMapCollList ReadOnly(ViewMapCollList collection) {
            if (collection == null) throw new ArgumentNullException("collection");
            // The wrapper shares the storage object, so it is a live read-only view, not a
            // snapshot.
            return new ReadOnlyViewMapCollList(collection._data);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="value">The element to remove from the list.</param>
        public void Remove(IViewMap value) {
            // Only the first match is removed; an item that is not found is ignored without an
            // error.
            int index = this.IndexOf(value); if (index >= 0) this.RemoveAt(index);
        }
        void IList.Remove(object value) {
            this.Remove((IViewMap)value);
        }

        /// <summary>
        /// Removes the item at the specified location from the collection.
        /// </summary>
        /// <param name="index">The index of the value to remove.</param>
        public virtual void RemoveAt(int index) {
            ViewMapCollList.Data data = _data;
            int count = data.Count;

            if (index < 0) throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (index >= count) throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

            IViewMap[] items = data.Items;

            // Count is lowered first, so it now equals the index of the last slot, which is
            // cleared below.
            count = data.Count = data.Count - 1;

            // Only a tail after the removed index needs moving; removing the last item skips the
            // copy.
            if (index < count)
                System.Array.Copy(items, index + 1, items, index, count - index);

            // In the case of IViewMap objects T, there may be external references
            // and they will not be strictly disposed, they just leave the collection;
            items[count] = null;
        }

        /// <summary>
        /// Removes a range of elements from the collection.
        /// <para>Note that elements with external references will not be strictly disposed, they will simply leave the collection; see List&lt;T&gt;.RemoveRange for more details.</para>
        /// </summary>
        /// <param name="index">The zero-based index of where to begin removing elements.</param>
        /// <param name="count">The number of elements to remove.</param>
        public virtual void RemoveRange(int index, int count) {
            if (index < 0) throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            // Count is checked for negative values first, so index + count can only exceed Count
            // from a real overrun.
            if (index + count > _data.Count) throw new ArgumentException("Arguments denote invalid range of elements.");

            if (count == 0) return;

            // After this subtraction, Count is also the start of the stale tail that is cleared
            // below.
            _data.Count -= count;

            // For Count 10, index 2 and count 3: Count becomes 7, items 5..9 move to 2..6, and
            // slots 7..9 are cleared.
            if (index < _data.Count)
                System.Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);

            // In the case of IViewMap objects T, there may be external references
            // and they will not be strictly disposed, they just leave the collection;
            System.Array.Clear(_data.Items, _data.Count, count);
        }

        /// <summary>
        /// Reverses the order of the elements in the collection.
        /// </summary>
        public virtual void Reverse() {
            if (_data.Count > 1) System.Array.Reverse(_data.Items, 0, _data.Count);
        }

        /// <summary>
        /// Reverses the order of the elements in the specified range.
        /// </summary>
        /// <param name="index">The zero-based index of where to begin the reversal.</param>
        /// <param name="count">The number of elements to reverse.</param>
        public virtual void Reverse(int index, int count) {
            if (index < 0) throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            if (index + count > _data.Count) throw new ArgumentException("Arguments denote invalid range of elements.");

            // A range of one item or less is already in order, so it is left as it is.
            if (count > 1 && _data.Count > 1)
                System.Array.Reverse(_data.Items, index, count);
        }

        /// <summary>
        /// Sorts the entire <see cref="ViewMapCollList" />.
        /// </summary>
        public virtual void Sort() {
            // Uses each item's IComparable; items that do not implement it make the sort throw.
            if (_data.Count > 1) System.Array.Sort<IViewMap>(_data.Items, 0, _data.Count);
        }

        /// <summary>
        /// Sorts the entire <see cref="ViewMapCollList" /> using the specified comparer.
        /// </summary>
        /// <param name="comparer">The implementation to use when comparing elements.<para>-or-</para><para>A null reference (Nothing in Visual Basic) to use the <see cref="IComparable" /> implementation of each element.</para></param>
        public virtual void Sort(IComparer comparer) {
            if (_data.Count > 1) System.Array.Sort(_data.Items, 0, _data.Count, comparer);
        }

        /// <summary>
        /// Sorts a range of elements in the <see cref="ViewMapCollList" /> using the specified comparer.
        /// </summary>
        /// <param name="index">The zero-based index of the collection segment to sort.</param>
        /// <param name="count">The number of elements to sort.</param>
        /// <param name="comparer">The implementation to use when comparing elements.<para>-or-</para><para>A null reference (Nothing in Visual Basic) to use the <see cref="IComparable" /> implementation of each element.</para></param>
        public virtual void Sort(int index, int count, IComparer comparer) {
            if (index < 0) throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            if (count < 0) throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            // The end of the range must not go past Count, the same rule as BinarySearch and
            // Reverse.
            if (index + count > _data.Count) throw new ArgumentException("Arguments denote invalid range of elements.");

            if (count > 1 && _data.Count > 1)
                System.Array.Sort(_data.Items, index, count, comparer);
        }

        /// <summary>
        /// Copies all the items of the <see cref="ViewMapCollList" /> into a new one-dimensional array.
        /// </summary>
        /// <returns>A new <see cref="IViewMap" /> array that contains the items of the <see cref="ViewMapCollList" />.</returns>
        public IViewMap[] ToArray() {
            IViewMap[] array = new IViewMap[_data.Count];
            // The new array has exactly Count slots, so no unused trailing slots are returned.
            System.Array.Copy(_data.Items, array, _data.Count);
            return array;
        }

        /// <summary>
        /// Sets the capacity to the actual number of elements in the collection.
        /// </summary>
        /// <remarks>As new items are added to a collection, the capacity is automatically increased as required.</remarks>
        public virtual void TrimToSize() {
            // When Count is 0, SetCapacity resets storage to the default 16 slots, not to zero.
            _data.SetCapacity(_data.Count);
        }

        //
        //  INTERNAL METHODS
        //
        private void ProcessItems(IViewMap[] items, int count) {
            // An empty source returns before the uniqueness check and before any growth.
            if (count == 0) return;

            // Each source item is checked against the existing items and against the earlier
            // items in the same batch. Only the first count slots of the array are checked.
            if (_data.IsUnique)
                for (int i = 0; i < count; i++) {
                    this.EnsureUnique(items[i]);
                    for (int j = 0; j < i; j++)
                        if (Equals(items[i], items[j])) throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
                }

            // Grows once for the whole batch, to at least Count plus the batch size.
            if (_data.Count + count > _data.Items.Length) _data.EnsureCapacity(_data.Count + count);

            // Items are copied in order to the end of the list, after the current items.
            System.Array.Copy(items, 0, _data.Items, _data.Count, count);
            _data.Count += count;
        }

        /// <summary>
        /// Quadratic check: each item from the end is compared with the first position of an equal
        /// item.
        /// </summary>
        private void EnsureUnique() {
            IViewMap[] items = _data.Items;

            // Stops at index 1, because the item at index 0 has nothing before it to duplicate.
            for (int index = _data.Count - 1; index > 0; index--)
                if (this.IndexOf(items[index]) < index) throw new InvalidOperationException("Collection cannot contain duplicate elements.");
        }
        /// <summary>
        /// Inserting uses this overload, because a new item must not match any existing one.
        /// </summary>
        private void EnsureUnique(IViewMap value) {
            if (this.IndexOf(value) >= 0) throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
        }
        private void EnsureUnique(IViewMap value, int index) {
            int indexOf = this.IndexOf(value);
            // A match at the slot being replaced is allowed, because that item is the one being
            // overwritten.
            if (indexOf >= 0 && indexOf != index) throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
        }

        //
        //  SERIALIZED FIELDS
        //

        [Serializable]
        [NineRays.Obfuscator.NotObfuscateAttribute]
        private sealed class Data {
            //
            //  FIELDS
            //

            [NineRays.Obfuscator.NotObfuscateAttribute]
            public const int DefaultCapacity = 16;

            /// <summary>
            /// Only slots below Count hold items; the slots above are kept null by the remove and
            /// clear methods.
            /// </summary>
            [NineRays.Obfuscator.NotObfuscateAttribute]
            public IViewMap[] Items;

            [NineRays.Obfuscator.NotObfuscateAttribute]
            public int Count;

            [NineRays.Obfuscator.NotObfuscateAttribute]
            public bool IsUnique;

            //
            //  METHODS
            //

            public void CheckTargetArray(Array array, int arrayIndex) {
                if (array == null) throw new ArgumentNullException("array"); // Collection cannot be null.
                if (array.Rank > 1) throw new ArgumentException("Argument cannot be multidimensional.", "array"); // Collection cannot be multidimensional.
                // An empty list copied to index 0 is allowed even into an empty array, which would
                // fail the length check below.
                if (arrayIndex == 0 && Count == 0) return;

                if (arrayIndex < 0) throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
                // A copy that starts at or after the end of the array is refused even when there
                // is nothing to copy, except for the case above.
                if (arrayIndex >= array.Length) throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
                if (Count > array.Length - arrayIndex) throw new ArgumentException("Argument section must be large enough for collection.", "array");
            }

            public void EnsureCapacity(int minimum) {
                // Doubling keeps repeated Adds cheap; a zero-length array jumps to 16 instead of
                // staying at 0.
                int capacity; capacity = (Items.Length == 0 ? DefaultCapacity : Items.Length * 2);
                if (capacity < minimum) capacity = minimum;

                SetCapacity(capacity);
            }

            public void SetCapacity(int capacity) {
                // The same size means no new array is allocated.
                if (capacity == Items.Length) return;

                // Reset storage.
                if (capacity == 0) {
                    // A request for zero slots still allocates 16, so Items is never a zero-length
                    // array after this reset.
                    Items = new IViewMap[DefaultCapacity];

                } else {
                    IViewMap[] items = new IViewMap[capacity];

                    // Copy existing elements.
                    System.Array.Copy(Items, items, Count);

                    // The old array is replaced, so a reference to it held elsewhere no longer
                    // reflects this list.
                    Items = items;
                }
            }
        }

        [NineRays.Obfuscator.NotObfuscateAttribute]
        private readonly Data _data;

        //
        //  NESTED TYPES
        //

        [Serializable]
        private sealed class Enumerator : IIViewMapEnumerator, IEnumerator {
            //
            //  PRIVATE FIELDS
            //

            private int _count;
            /// <summary>
            /// -1 means the enumerator is before the first item, so Current throws until MoveNext
            /// succeeds.
            /// </summary>
            private int _index;

            [NineRays.Obfuscator.NotObfuscateAttribute]
            private readonly Data _data;

            //
            //  PUBLIC PROPERTIES
            //

            public IViewMap Current {
                get {
                    // Checked against the live Count, so a Current read after a removal throws
                    // instead of returning a stale slot.
                    if (_index < 0 || _index >= _data.Count) throw new InvalidOperationException("Enumerator is not on a collection element.");
                    return _data.Items[_index];
                }
            }
            object IEnumerator.Current {
                get {
                    return this.Current;
                }
            }

            //
            //  INTERNAL CONSTRUCTORS
            //

            internal Enumerator(Data data) {
                _data = data;
                // This snapshot is the only means of spotting changes; a set through the indexer
                // does not change Count, so it is not detected.
                _count = data.Count;
                _index = -1;
            }

            //
            //  PUBLIC INTERFACE
            //

            public bool MoveNext() {
                if (_count != _data.Count) throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
                // Moves first and then compares, so after the end is passed, _index stays at least
                // _count and Current keeps throwing.
                return ++_index < _count;
            }

            public void Reset() {
                // Reset takes a new snapshot, so the enumerator becomes usable again after the
                // list changes.
                _count = _data.Count;
                _index = -1;
            }
        }

        /// <summary>
        /// Changing methods throw; methods that are not virtual, such as Remove, still act on the
        /// shared storage.
        /// </summary>
        private sealed class ReadOnlyViewMapCollList : ViewMapCollList {
            public ReadOnlyViewMapCollList(Data data) : base(data) { }

            public override int Capacity {
                get {
                    return base.Capacity;
                }
                set {
                    throw new NotSupportedException("Read-only collections cannot be modified.");
                }
            }
            public override bool IsFixedSize {
                get {
                    // Reports fixed size so IList users know that adds and removes will fail.
                    return true;
                }
            }
            public override bool IsReadOnly {
                get {
                    return true;
                }
            }
            public override bool IsUnique {
                get {
                    return base.IsUnique;
                }
                set {
                    throw new NotSupportedException("Read-only collections cannot be modified.");
                }
            }
            public override IViewMap this[int index] {
                get {
                    return base[index];
                }
                set {
                    throw new NotSupportedException("Read-only collections cannot be modified.");
                }
            }

            public override int Add(IViewMap value) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
            public override void AddRange(ViewMapCollList collection) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
            public override void AddRange(IViewMap[] array) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Clear() {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
            public override object Clone() {
                // The base clone gives a new storage object, so the result is read-only but no
                // longer tracks the original.
                ViewMapCollList collection = (ViewMapCollList)base.Clone();

                return new ReadOnlyViewMapCollList(collection._data);
            }

            public override void Insert(int index, IViewMap value) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void RemoveAt(int index) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
            public override void RemoveRange(int index, int count) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Reverse() {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
            public override void Reverse(int index, int count) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort() {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
            public override void Sort(IComparer comparer) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
            public override void Sort(int index, int count, IComparer comparer) {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void TrimToSize() {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
        }
	}
}
