using System;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Collections 
{
    /// <summary>
    /// Represents a strongly-typed list of objects handled efficiently by value.
    /// </summary>
    [Serializable]
    public class PathElementList : IPathElementList, IPathElementCollection,
        System.Collections.IList, System.Collections.ICollection,
        System.Collections.IEnumerable, System.ICloneable
    {
        [NineRays.Obfuscator.NotObfuscate]
        private readonly Data _data;

        /// <summary>
        /// Used only by the read-only wrapper, so that both instances share one Data object.
        /// </summary>
        private PathElementList(Data data) {
            _data = data;
        }

        /// <summary>
        /// Initializes a new empty instance of <see cref="PathElementList"/>.
        /// </summary>
        public PathElementList() {
            _data = new Data();
            _data.Items = new PathElement[Data.DefaultCapacity];
        }
        /// <summary>
        /// Initializes an empty list with a given initial capacity.
        /// </summary>
        /// <param name="capacity">
        /// Initial capacity of the collection.
        /// </param>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="capacity"/> is less than zero.
        /// </exception>
        public PathElementList(int capacity) {
            if (capacity < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "capacity", capacity, "Argument cannot be negative.");
            }
            _data = new Data();
            _data.Items = new PathElement[capacity];
        }
        /// <summary>
        /// Initializes a list with the contents of a given collection.
        /// </summary>
        /// <param name="collection">
        /// Collection whose contents to copy.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="collection"/> is null.
        /// </exception>
        public PathElementList(PathElementList collection) {
            // Checked before allocation so that a null source throws without creating any state.
            if (collection == null) {
                throw new BaseArgumentNullException("collection");
            }
            _data = new Data();
            // Sized exactly to the source, so AddRangeCore fills it without growing the array.
            _data.Items = new PathElement[collection.Count];
            AddRangeCore(collection._data.Items, collection.Count);
        }
        /// <summary>
        /// Initializes a list with the contents of a given collection.
        /// </summary>
        /// <param name="array">
        /// Array to copy entries from.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="array"/> is null.
        /// </exception>
        public PathElementList(PathElement[] array) {
            if (array == null) {
                throw new BaseArgumentNullException("array");
            }
            _data = new Data();
            _data.Items = new PathElement[array.Length];
            AddRangeCore(array, array.Length);
        }

        /// <summary>
        /// Gets or sets the number of items the list can accommodate.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// the specified value is less than the collection's <see cref="Count"/>.
        /// </exception>
        virtual public int Capacity {
            get { return _data.Items.Length; }
            set {
                // Shrinking below Count would drop live items, because SetCapacity copies only
                // Count entries.
                if (value < _data.Count) {
                    throw new BaseArgumentOutOfRangeException(
                        "Capacity", value, "Value cannot be less than Count.");
                }
                _data.SetCapacity(value);
            }
        }

        /// <summary>
        /// Gets the number of objects currently stored in the collection.
        /// </summary>
        public int Count {
            get { return _data.Count; }
        }

        /// <summary>
        /// Returns false since collection is not fixed size.
        /// </summary>
        virtual public bool IsFixedSize {
            get { return false; }
        }

        /// <summary>
        /// Returns false, indicating collection is not read-only.
        /// </summary>
        virtual public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// Returns false, indicating collection is not thread synchronized.
        /// </summary>
        public bool IsSynchronized {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets whether the collection contains only unique items.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Setting to true while collection contains duplicates.
        /// </exception>
        /// <exception cref="BaseNotSupportedException">
        /// Inserting duplicate after setting to true.
        /// </exception>
        virtual public bool IsUnique {
            get { return _data.IsUnique; }
            set {
                // Setting the flag to its current value skips the duplicate scan entirely.
                if (value == _data.IsUnique) {
                    return;
                }
                if (value) {
                    // The scan runs before the flag is set, so a failed switch leaves IsUnique
                    // false.
                    CheckDuplicates();
                }
                _data.IsUnique = value;
            }
        }

        /// <summary>
        /// Gets or sets an element of the collection.
        /// </summary>
        /// <exception cref="BaseNotSupportedException">
        /// Inserting duplicate after setting <see cref="IsUnique"/> to true.
        /// </exception>
        virtual public PathElement this[int index] {
            get {
                if (index < 0) {
                    throw new BaseArgumentOutOfRangeException(
                        "index", index, "Argument cannot be negative.");
                }
                if (index >= _data.Count) {
                    throw new BaseArgumentOutOfRangeException(
                        "index", index, "Argument must be less than Count.");
                }
                return _data.Items[index];
            }
            set {
                if (index < 0) {
                    throw new BaseArgumentOutOfRangeException(
                        "index", index, "Argument cannot be negative.");
                }
                if (index >= _data.Count) {
                    throw new BaseArgumentOutOfRangeException(
                        "index", index, "Argument must be less than Count.");
                }
                // The duplicate check runs after the bounds checks, so an index that is out of
                // range always throws ArgumentOutOfRange first.
                if (_data.IsUnique) {
                    CheckDuplicateOnIndexedSet(value, index);
                }
                _data.Items[index] = value;
            }
        }

        /// <summary>
        /// Gets or sets an element of the collection.
        /// </summary>
        /// <exception cref="BaseNotSupportedException">
        /// Inserting duplicate after setting <see cref="IsUnique"/> to true.
        /// </exception>
        object System.Collections.IList.this[int index] {
            get { return this[index]; }
            set { this[index] = (PathElement)value; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot {
            // Returns the shared Data, so a read-only wrapper and its source lock on the same
            // object.
            get { return _data; }
        }

        /// <summary>
        /// Adds a new item to the end of the collection.
        /// </summary>
        /// <param name="value">Object being added.</param>
        /// <exception cref="BaseNotSupportedException">
        /// Adding duplicate after setting <see cref="IsUnique"/> to true.
        /// </exception>
        virtual public int Add(PathElement value) {
            if (_data.IsUnique) {
                CheckDuplicateOnAdd(value);
            }
            int count = _data.Count;
            // Growth happens only when the array is full. A zero-length array grows to
            // DefaultCapacity.
            if (count == _data.Items.Length) {
                _data.EnsureCapacity(count + 1);
            }
            _data.Items[count] = value;
            // Post-increment returns the index the item was stored at, which is the old Count.
            return _data.Count++;
        }
        /// <summary>
        /// Adds a new item to the end of the collection.
        /// </summary>
        /// <param name="value">Object being added.</param>
        int System.Collections.IList.Add(object value) {
            return Add((PathElement)value);
        }

        /// <summary>
        /// Adds the contents of a given collection at the end of the collection.
        /// </summary>
        /// <param name="collection">
        /// Collection whose contents to copy.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="collection"/> is null.
        /// </exception>
        /// <exception cref="BaseNotSupportedException">
        /// Adding duplicate after setting <see cref="IsUnique"/> to true.
        /// </exception>
        virtual public void AddRange(PathElementList collection) {
            if (collection == null) {
                throw new BaseArgumentNullException("collection");
            }
            AddRangeCore(collection._data.Items, collection.Count);
        }
        /// <summary>
        /// Adds the contents of a given collection at the end of the collection.
        /// </summary>
        /// <param name="array">
        /// Array to copy entries from.
        /// </param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="array"/> is null.
        /// </exception>
        /// <exception cref="BaseNotSupportedException">
        /// Adding duplicate after setting <see cref="IsUnique"/> to true.
        /// </exception>
        virtual public void AddRange(PathElement[] array) {
            if (array == null) {
                throw new BaseArgumentNullException("array");
            }
            AddRangeCore(array, array.Length);
        }

        /// <summary>
        /// Searches the entire sorted collection for an element
        /// using the specified comparer and returns the zero-based index
        /// of the element.
        /// </summary>
        /// <param name="value">The object to locate.</param>
        /// <param name="comparer">The comparer implementation to use
        /// when comparing elements; or a null reference to use the
        /// IComparable implementation of each element.</param>
        /// <returns>
        /// The zero-based index of <paramref name="value"/> in the sorted collection,
        /// if <paramref name="value"/> is found; otherwise, a negative number that
        /// is the bitwise complement of the index of the next element that is
        /// larger than <paramref name="value"/> or, if there 
        /// is no larger element, the bitwise complement of the collection's <see cref="Count"/>.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// <paramref name="comparer"/> is a null reference,
        /// and neither <paramref name="value"/> nor the elements of the collection
        /// implement the IComparable interface.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="comparer"/> is a null reference,
        /// and <paramref name="value"/> does not implement the IComparable interface.
        /// </exception>
        public int BinarySearch(PathElement value, System.Collections.IComparer comparer) {
            // The search covers only the live items, never the unused slots past Count.
            return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
        }
        /// <summary>
        /// Searches a section of the sorted collection for an element
        /// using the specified comparer and returns the zero-based index
        /// of the element.
        /// </summary>
        /// <param name="index">The zero-based index of the start of the range to search.</param>
        /// <param name="count">The length of the range to search.</param>
        /// <param name="value">The object to locate.</param>
        /// <param name="comparer">The comparer implementation to use
        /// when comparing elements; or a null reference to use the
        /// IComparable implementation of each element.</param>
        /// <returns>
        /// The zero-based index of <paramref name="value"/> in the sorted collection,
        /// if <paramref name="value"/> is found; otherwise, a negative number that
        /// is the bitwise complement of the index of the next element that is
        /// larger than <paramref name="value"/> or, if there 
        /// is no larger element, the bitwise complement of the collection's <see cref="Count"/>.
        /// </returns>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="index"/> or <paramref name="count"/> is negative.
        /// </exception>
        /// <exception cref="BaseArgumentException">
        /// <paramref name="index"/> and <paramref name="count"/> do not denote
        /// a valid range of elements in the collection.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <paramref name="comparer"/> is a null reference,
        /// and neither <paramref name="value"/> nor the elements of the collection
        /// implement the IComparable interface.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="comparer"/> is a null reference,
        /// and <paramref name="value"/> does not implement the IComparable interface.
        /// </exception>
        public int BinarySearch(int index, int count, PathElement value,
            System.Collections.IComparer comparer
        ) {
            if (index < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            }
            if (count < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "count", count, "Argument cannot be negative.");
            }
            // Example: Count 10, index 7 and count 4 give 11, which is out of range. Index 10 with
            // count 0 is accepted as an empty range.
            if (index + count > _data.Count) {
                throw new BaseArgumentException(
                    "Arguments denote invalid range of elements.");
            }
            return Array.BinarySearch(_data.Items, index, count, value, comparer);
        }

        /// <summary>
        /// Removes all objects from the collection.
        /// </summary>
        virtual public void Clear() {
            if (_data.Count == 0) {
                return;
            }
            // Live slots are nulled so the array stops referencing the removed elements. Capacity
            // is kept.
            Array.Clear(_data.Items, 0, _data.Count);
            _data.Count = 0;
        }

        /// <summary>
        /// Creates a shallow copy of the collection.
        /// </summary>
        virtual public object Clone() {
            // Sized to Count, not to the source capacity. An empty source therefore gets a
            // zero-length array, which the next Add grows to DefaultCapacity.
            var clone = new PathElementList(_data.Count);

            Array.Copy(_data.Items, 0, clone._data.Items, 0, _data.Count);
            clone._data.Count = _data.Count;
            // The uniqueness flag is carried over. Copy does not do this, so a deep copy always
            // starts non-unique.
            clone._data.IsUnique = _data.IsUnique;

            return clone;
        }

        /// <summary>
        /// Determines whether a given object is in the collection.
        /// </summary>
        /// <param name="value">The object being searched for.</param>
        public bool Contains(PathElement value) {
            return (IndexOf(value) >= 0);
        }
        /// <summary>
        /// Determines whether a given object is in the collection.
        /// </summary>
        /// <param name="value">The object being searched for.</param>
        bool System.Collections.IList.Contains(object value) {
            return Contains((PathElement)value);
        }

        /// <summary>
        /// Creates a deep copy of the collection.
        /// </summary>
        public PathElementList Copy() {
            int count = _data.Count;
            var copy = new PathElementList(count);

            // copy, cloning each element
            PathElement[] source = _data.Items;
            PathElement[] target = copy._data.Items;
            for (int i = 0; i < count; i++) {
                // Null entries stay null, since a null entry has no Clone to call.
                if (source[i] != null) {
                    target[i] = (PathElement)source[i].Clone();
                }
            }
            copy._data.Count = count;

            return copy;
        }

        /// <summary>
        /// Copies all elements of the collection to the specified
        /// one-dimensional array, beginning at its first position.
        /// </summary>
        /// <param name="array">The target array.</param>
        public void CopyTo(PathElement[] array) {
            ((System.Collections.ICollection)this).CopyTo(array, 0);
        }
        /// <summary>
        /// Copies all elements of the collection to the specified
        /// one-dimensional array, beginning at the given array index.
        /// </summary>
        /// <param name="array">The target array.</param>
        /// <param name="arrayIndex">The zero-based relative index in
        /// <paramref name="array"/> at which copying begins.</param>
        public void CopyTo(PathElement[] array, int arrayIndex) {
            ((System.Collections.ICollection)this).CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// Copies all items of the collection to the specified
        /// one-dimensional array, beginning at the given array index.
        /// </summary>
        /// <param name="array">The target array.</param>
        /// <param name="arrayIndex">The zero-based relative index in
        /// <paramref name="array"/> at which copying begins.</param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="array"/> is a null reference.
        /// </exception>
        /// <exception cref="BaseArgumentException">
        /// <paramref name="array"/> is multidimensional.
        /// <para>-or-</para>
        /// <paramref name="arrayIndex"/> is equal to or greater than the
        /// <see cref="System.Array.Length">length</see> of <paramref name="array"/>.
        /// <para>-or-</para>
        /// The number of items in the collection is greater than the available
        /// space from <paramref name="arrayIndex"/> to the end of <paramref name="array"/>.
        /// </exception>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="arrayIndex"/> is negative.
        /// </exception>
        void System.Collections.ICollection.CopyTo(Array array, int arrayIndex) {
            // Validation happens before the copy, so a bad target leaves the array untouched.
            _data.CheckTargetArray(array, arrayIndex);
            Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        public IPathElementEnumerator GetEnumerator() {
            return new Enumerator(_data);
        }
        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return (System.Collections.IEnumerator)GetEnumerator();
        }

        /// <summary>
        /// Searches for the specified object.
        /// </summary>
        /// <param name="value">
        /// The object to locate within the collection.
        /// </param>
        /// <returns>
        /// The zero-based index of the first occurrence of
        /// <paramref name="value"/> within the collection,
        /// if found; otherwise, -1
        /// </returns>
        public int IndexOf(PathElement value) {
            int count = _data.Count;
            PathElement[] items = _data.Items;

            // Null gets its own loop because the main loop compares references and must not call
            // anything on a null value.
            if (value == null) {
                // search for null
                for (int i = 0; i < count; i++) {
                    if (items[i] == null) {
                        return i;
                    }
                }
                // not found
                return -1;
            }

            // not null, use reference equality
            for (int i = 0; i < count; i++) {
                // Casting to object forces reference comparison, so any == overload on PathElement
                // is bypassed. Equal but distinct elements do not match.
                if ((object)value == (object)items[i]) {
                    return i;
                }
            }

            // not found, return -1
            return -1;
        }
        /// <summary>
        /// Searches for the specified object.
        /// </summary>
        /// <param name="value">
        /// The object to locate within the collection.
        /// </param>
        /// <returns>
        /// The zero-based index of the first occurrence of
        /// <paramref name="value"/> within the collection,
        /// if found; otherwise, -1
        /// </returns>
        int System.Collections.IList.IndexOf(object value) {
            return IndexOf((PathElement)value);
        }

        /// <summary>
        /// Inserts a given object at a given index.
        /// If index equals the number of items in the collection,
        /// then the new item is appended to the end.
        /// </summary>
        /// <param name="index">The zero-bases index to be used.</param>
        /// <param name="value">The object to be inserted.</param>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="index"/> is either negative or greater than
        /// the number of items in the list.
        /// </exception>
        /// <exception cref="BaseNotSupportedException">
        /// Inserting duplicate after setting <see cref="IsUnique"/> to true.
        /// </exception>
        virtual public void Insert(int index, PathElement value) {
            int count = _data.Count;
            if (index < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            }
            if (index > count) {
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot exceed Count.");
            }
            if (_data.IsUnique) {
                // Insert uses the same rule as Add, where any existing reference is a duplicate.
                CheckDuplicateOnAdd(value);
            }
            if (count == _data.Items.Length) {
                _data.EnsureCapacity(count + 1);
            }
            // Existing items from index onward shift up by one. Inserting at Count is a plain
            // append with no shift.
            if (index < count) {
                Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
            }
            _data.Items[index] = value;
            _data.Count++;
        }
        /// <summary>
        /// Inserts a given object at a given index.
        /// If index equals the number of items in the collection,
        /// then the new item is appended to the end.
        /// </summary>
        /// <param name="index">The zero-bases index to be used.</param>
        /// <param name="value">The object to be inserted.</param>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="index"/> is either negative or greater than
        /// the number of items in the list.
        /// </exception>
        /// <exception cref="BaseNotSupportedException">
        /// Inserting duplicate after setting <see cref="IsUnique"/> to true.
        /// </exception>
        void System.Collections.IList.Insert(int index, object value) {
            Insert(index, (PathElement)value);
        }

        /// <summary>
        /// Returns a read-only wrapper for the given collection.
        /// </summary>
        /// <param name="collection">The collection to wrap.</param>
        /// <exception cref="BaseArgumentNullException">
        /// <paramref name="collection"/> is a null reference.
        /// </exception>
        public static PathElementList ReadOnly(PathElementList collection) {
            if (collection == null) {
                throw new BaseArgumentNullException("collection");
            }
            // The wrapper receives this list's Data, not a copy of it.
            return new ReadOnlyPathElementList(collection._data);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="value">The object to remove.</param>
        public void Remove(PathElement value) {
            // Removes only the first reference match, and does nothing when the value is absent.
            int index = IndexOf(value);
            if (index >= 0) {
                RemoveAt(index);
            }
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="value">The object to remove.</param>
        void System.Collections.IList.Remove(object value) {
            Remove((PathElement)value);
        }

        /// <summary>
        /// Removes an object at a particular index.
        /// </summary>
        /// <param name="index">The index of the object to remove.</param>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="index"/> is either negative or larger
        /// than or equal to the number of items in the collection.
        /// </exception>
        virtual public void RemoveAt(int index) {
            if (index < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            }
            if (index >= _data.Count) {
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument must be less than Count.");
            }

            // Count is decremented first, and last becomes the index of the slot that is vacated.
            int last = --_data.Count;
            PathElement[] items = _data.Items;
            if (index < last) {
                Array.Copy(items, index + 1, items, index, last - index);
            }
            // The vacated tail slot is nulled so the array does not keep the removed element
            // alive.
            items[last] = null;
        }

        /// <summary>
        /// Removes a range of elements from the collection.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
        /// <param name="count">The number of elements to remove.</param>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="index"/> or <paramref name="count"/> is negative.
        /// </exception>
        /// <exception cref="BaseArgumentException">
        /// <paramref name="index"/> and <paramref name="count"/> do not denote
        /// a valid range of elements in the collection.
        /// </exception>
        virtual public void RemoveRange(int index, int count) {
            if (index < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            }
            if (count < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "count", count, "Argument cannot be negative.");
            }
            if (index + count > _data.Count) {
                throw new BaseArgumentException(
                    "Arguments denote invalid range of elements.");
            }

            // A zero-length range at index Count passes the checks and returns here without
            // changes.
            if (count == 0) {
                return;
            }

            // Example: Count 10, removing 3 at index 2 leaves Count 7. Items 5 to 9 move down to 2
            // to 6, then slots 7 to 9 are cleared.
            _data.Count -= count;
            if (index < _data.Count) {
                Array.Copy(_data.Items, index + count,
                    _data.Items, index, _data.Count - index);
            }

            Array.Clear(_data.Items, _data.Count, count);
        }

        /// <summary>
        /// Reverses the order of the elements in the entire collection.
        /// </summary>
        /// <exception cref="BaseNotSupportedException">
        /// The collection is fixed size.
        /// </exception>
        virtual public void Reverse() {
            // With zero or one item there is nothing to swap.
            if (_data.Count > 1) {
                Array.Reverse(_data.Items, 0, _data.Count);
            }
        }

        /// <summary>
        /// Reverses the order of the elements in a section
        /// of the collection.
        /// </summary>
        /// <param name="index">
        /// The zero-based index of the start of the section to reverse.
        /// </param>
        /// <param name="count">
        /// The number of elements in the section.
        /// </param>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="index"/> or <paramref name="count"/> is negative.
        /// </exception>
        /// <exception cref="BaseArgumentException">
        /// <paramref name="index"/> and <paramref name="count"/> do not denote
        /// a valid range of elements in the collection.
        /// </exception>
        /// <exception cref="BaseNotSupportedException">
        /// The collection is fixed size.
        /// </exception>
        virtual public void Reverse(int index, int count) {
            if (index < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            }
            if (count < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "count", count, "Argument cannot be negative.");
            }
            if (index + count > _data.Count) {
                throw new BaseArgumentException(
                    "Arguments denote invalid range of elements.");
            }
            // A range of zero or one item is left as it is.
            if (count > 1 && _data.Count > 1) {
                Array.Reverse(_data.Items, index, count);
            }
        }

        /// <summary>
        /// Sorts the entire collection using the IComparable implementation
        /// of each element.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// One or more elements in the collection do not implement the
        /// IComparable interface.
        /// </exception>
        virtual public void Sort() {
            if (_data.Count > 1) {
                // Only the live items are sorted, so null slots past Count never reach the
                // comparison.
                Array.Sort(_data.Items, 0, _data.Count);
            }
        }
        /// <summary>
        /// Sorts the entire collection using the specified comparer.
        /// </summary>
        /// <param name="comparer">
        /// The comparer implementation to use when comparing elements; 
        /// or a null reference to use the IComparable implementation
        /// of each element.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// <paramref name="comparer"/> is a null reference,
        /// and one or more elements in the collection do not implement the
        /// IComparable interface.
        /// </exception>
        virtual public void Sort(System.Collections.IComparer comparer) {
            if (_data.Count > 1) {
                Array.Sort(_data.Items, 0, _data.Count, comparer);
            }
        }
        /// <summary>
        /// Sorts a section of the collection using the specified comparer.
        /// </summary>
        /// <param name="index">
        /// The zero-based index of the start of the section to sort.
        /// </param>
        /// <param name="count">
        /// The number of elements in the section.
        /// </param>
        /// <param name="comparer">
        /// The comparer implementation to use when comparing elements; 
        /// or a null reference to use the IComparable implementation
        /// of each element.
        /// </param>
        /// <exception cref="BaseArgumentOutOfRangeException">
        /// <paramref name="index"/> or <paramref name="count"/> is negative.
        /// </exception>
        /// <exception cref="BaseArgumentException">
        /// <paramref name="index"/> and <paramref name="count"/> do not denote
        /// a valid range of elements in the collection.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <paramref name="comparer"/> is a null reference,
        /// and one or more elements in the collection do not implement the
        /// IComparable interface.
        /// </exception>
        virtual public void Sort(int index, int count, System.Collections.IComparer comparer) {
            if (index < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            }
            if (count < 0) {
                throw new BaseArgumentOutOfRangeException(
                    "count", count, "Argument cannot be negative.");
            }
            if (index + count > _data.Count) {
                throw new BaseArgumentException(
                    "Arguments denote invalid range of elements.");
            }
            if (count > 1 && _data.Count > 1) {
                Array.Sort(_data.Items, index, count, comparer);
            }
        }

        /// <summary>
        /// Creates an array of the same dimension and with the same length as the collection,
        /// and copies all objects of the collection into it.
        /// </summary>
        /// <returns>
        /// One-dimensional array containing a shallow copy of the collection.
        /// </returns>
        public PathElement[] ToArray() {
            PathElement[] array = new PathElement[_data.Count];
            // The new array is exactly Count long. The elements are shared, not cloned.
            Array.Copy(_data.Items, array, _data.Count);
            return array;
        }

        /// <summary>
        /// Changes the capacity of the collection to be equal to current
        /// <see cref="Count"/> of the collection.
        /// </summary>
        virtual public void TrimToSize() {
            // When Count is zero this yields DefaultCapacity slots rather than zero.
            _data.SetCapacity(_data.Count);
        }

        /// <summary>
        /// Shared append path for the constructors and both AddRange overloads. A count of zero
        /// returns before any duplicate check or reallocation, so an empty source never changes
        /// capacity.
        /// </summary>
        void AddRangeCore(PathElement[] items, int count) {
            if (count == 0) {
                return;
            }

            // In unique mode the duplicate checks run before anything is copied, so a rejected
            // range leaves the list unchanged. The loop walks only the first count entries of the
            // source array, each checked against the list and the earlier entries.
            if (_data.IsUnique) {
                for (int i = 0; i < count; i++) {
                    CheckDuplicateOnAdd(items[i]);
                    for (int j = 0; j < i; j++) {
                        if (items[j] == items[i]) {
                            throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
                        }
                    }
                }
            }

            // Grows only when the appended block does not fit. EnsureCapacity takes the larger of
            // double the current length and the exact requirement, so a large range is allocated
            // once.
            if (_data.Count + count > _data.Items.Length) {
                _data.EnsureCapacity(_data.Count + count);
            }
            // The copy lands at the old Count, and Count is raised only after it finishes.
            Array.Copy(items, 0, _data.Items, _data.Count, count);
            _data.Count += count;

            return;
        }

        /// <summary>
        /// Walks from the end and asks IndexOf for the first match of each item. Any match before
        /// position i means an earlier copy exists. Because IndexOf compares references, two
        /// distinct but equal elements are not counted as duplicates. An empty or one-item list
        /// passes without entering the loop.
        /// </summary>
        void CheckDuplicates() {
            PathElement[] items = _data.Items;
            for (int i = _data.Count - 1; i > 0; i--) {
                if (IndexOf(items[i]) < i) {
                    throw new InvalidOperationException(
                        "Collection cannot contain duplicate elements.");
                }
            }
        }

        /// <summary>
        /// Any existing reference equal to the item is rejected, including null when a null is
        /// already stored.
        /// </summary>
        void CheckDuplicateOnAdd(PathElement item) {
            if (IndexOf(item) >= 0) {
                throw new BaseNotSupportedException(
                    "Unique collections cannot contain duplicate elements.");
            }
        }

        /// <summary>
        /// Storing an item over its own slot is allowed. Only a match at another index is a
        /// duplicate, so a list holding A at index 2 accepts this[2] = A.
        /// </summary>
        void CheckDuplicateOnIndexedSet(PathElement item, int index) {
            int otherIndex = IndexOf(item);
            if (otherIndex >= 0 && otherIndex != index) {
                throw new BaseNotSupportedException(
                    "Unique collections cannot contain duplicate elements.");
            }
        }

        [Serializable]
        [NineRays.Obfuscator.NotObfuscate]
        private sealed class Data
        {
            [NineRays.Obfuscator.NotObfuscate]
            public PathElement[] Items;
            [NineRays.Obfuscator.NotObfuscate]
            public int Count;
            [NineRays.Obfuscator.NotObfuscate]
            public bool IsUnique;

            /// <summary>
            /// Used both by the default constructor and by growth from a zero-length array.
            /// </summary>
            public const int DefaultCapacity = 16;

            public void CheckTargetArray(Array array, int arrayIndex) {
                if (array == null) {
                    throw new BaseArgumentNullException("array");
                }
                if (array.Rank > 1) {
                    throw new BaseArgumentException(
                        "Argument cannot be multidimensional.", "array");
                }
                // Copying an empty list to index 0 is accepted even when the target array is
                // empty. The index checks below would otherwise reject arrayIndex 0 against a
                // zero-length array.
                if (arrayIndex == 0 && Count == 0) {
                    return;
                }
                if (arrayIndex < 0) {
                    throw new BaseArgumentOutOfRangeException(
                        "arrayIndex", arrayIndex, "Argument cannot be negative.");
                }
                if (arrayIndex >= array.Length) {
                    throw new BaseArgumentException(
                        "Argument must be less than array length.", "arrayIndex");
                }
                // Example: 5 items into a 7-slot array starting at index 3 leaves 4 slots, which
                // is too few, so this throws.
                if (Count > array.Length - arrayIndex) {
                    throw new BaseArgumentException(
                        "Argument section must be large enough for collection.", "array");
                }
            }

            /// <summary>
            /// Doubles the length, or starts at DefaultCapacity when the array is empty, and never
            /// goes below the minimum. A length of 16 needing 40 jumps straight to 40, not to 32.
            /// </summary>
            public void EnsureCapacity(int minimum) {
                int newCapacity = ((Items.Length) == 0) ? DefaultCapacity : Items.Length * 2;
                if (newCapacity < minimum) {
                    newCapacity = minimum;
                }
                SetCapacity(newCapacity);
            }

            public void SetCapacity(int capacity) {
                if (capacity == Items.Length) {
                    return;
                }
                // A capacity of zero allocates DefaultCapacity slots instead of an empty array, so
                // TrimToSize on an empty list leaves 16 slots.
                if (capacity == 0) {
                    Items = new PathElement[DefaultCapacity];
                    return;
                }
                var items = new PathElement[capacity];
                // Only the first Count entries are carried over, so the caller must never pass a
                // capacity below Count. Capacity's setter guards this, and TrimToSize passes Count
                // itself.
                Array.Copy(Items, items, Count);
                Items = items;
            }
        }

        /// <summary>
        /// The saved value is the element count at creation or Reset, not a modification counter.
        /// MoveNext detects only operations that change Count. Replacing, sorting or reversing
        /// items during enumeration goes unnoticed.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IPathElementEnumerator, System.Collections.IEnumerator
        {
            private readonly Data _data;
            private int _version;
            private int _index;

            internal Enumerator(Data data) {
                _data = data;
                // Captures the current Count, which MoveNext compares against on each call.
                _version = data.Count;
                _index = -1;
            }

            public PathElement Current {
                get {
                    // Current is checked against the live Count, so it throws before the first
                    // MoveNext, after the end, and when the list has shrunk under it.
                    if (_index < 0 || _index >= _data.Count) {
                        throw new System.InvalidOperationException(
                            "Enumerator is not on a collection element.");
                    }
                    return _data.Items[_index];
                }
            }

            object System.Collections.IEnumerator.Current {
                get { return Current; }
            }

            public bool MoveNext() {
                if (_version != _data.Count) {
                    throw new System.InvalidOperationException(
                        "Enumerator invalidated by modification to collection.");
                }
                // Iteration stops at the count saved in _version. Since MoveNext has already
                // confirmed that it equals the live Count, the bound matches the current list.
                return (++_index < _version);
            }

            public void Reset() {
                // Reset re-reads Count, so enumeration can restart after the list has changed.
                _version = _data.Count;
                _index = -1;
            }
        }

        /// <summary>
        /// Shares the wrapped list's Data rather than copying it. Every mutating member is
        /// overridden to throw, but reads still reflect changes made through the original
        /// reference.
        /// </summary>
        private sealed class ReadOnlyPathElementList : PathElementList
        {
            public ReadOnlyPathElementList(Data data) : base(data) { }

            override public int Capacity {
                get { return base.Capacity; }
                set { throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified."); }
            }

            override public bool IsFixedSize {
                get { return true; }
            }

            override public bool IsReadOnly {
                get { return true; }
            }

            override public bool IsUnique {
                get { return base.IsUnique; }
                set { throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified."); }
            }

            override public PathElement this[int index] {
                get { return base[index]; }
                set { throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified."); }
            }

            override public int Add(PathElement value) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void AddRange(PathElementList collection) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void AddRange(PathElement[] array) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void Clear() {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            /// <summary>
            /// The base Clone copies items, Count and IsUnique into fresh Data. Wrapping that Data
            /// gives a read-only clone that no longer tracks the source.
            /// </summary>
            override public object Clone() {
                var clone = (PathElementList)base.Clone();
                return new ReadOnlyPathElementList(clone._data);
            }

            override public void Insert(int index, PathElement value) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void RemoveAt(int index) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void RemoveRange(int index, int count) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void Reverse() {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void Reverse(int index, int count) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void Sort() {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }
            
            override public void Sort(System.Collections.IComparer comparer) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void Sort(int index, int count, System.Collections.IComparer comparer) {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            override public void TrimToSize() {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }
        }
    }
}
