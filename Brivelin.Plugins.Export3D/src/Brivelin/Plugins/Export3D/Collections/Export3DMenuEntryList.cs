using System;
using Brivelin.PrilaZo;
using System.Collections;
using System.Security.Permissions;
using NineRays.Obfuscator;

namespace Brivelin.Plugins.Export3D.Collections
{
    /// <summary>
    /// Stores a collection of objects of a certain type.
    /// </summary>
    [Serializable]
    public class Export3DMenuEntryList : IExport3DMenuEntryList, IExport3DMenuEntryCollection, IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Reference to named part of Export3DMenuEntryList.
        /// </summary>
        [NotObfuscate()]
        readonly Data _data;

        /// <summary>
        /// This properties can be altered by constructor which is
        /// called from this.ReadOnly() method.
        /// </summary>
        private Export3DMenuEntryList(Data ar)
        {
            // Shares the given Data rather than copying it, so a list built here sees every later
            // change made through the list that owns that Data. ReadOnly relies on this to make a
            // live view.
            _data = ar;
        }

        /// <summary>
        /// Initializes a new instance of Export3DMenuEntryList, using default capacity.
        /// </summary>
        public Export3DMenuEntryList()
        {
            _data = new Data();
            // The list starts empty with room for Data.DefaultCapacity (16) entries, so the first
            // 16 Add calls need no reallocation.
            _data.Items = new Export3DMenuEntry[Data.DefaultCapacity];
        }

        /// <summary>
        /// Initializes a new instance of Export3DMenuEntryList, using specified capacity.
        /// </summary>
        /// <param name="capacity">Initial capacity.</param>
        /// <exception cref="BaseArgumentOutOfRangeException">Capacity is negative.</exception>
        public Export3DMenuEntryList(int capacity)
        {
            if (capacity < 0)
            {
                throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
            }
            _data = new Data();
            // A capacity of 0 is accepted. The first Add then grows the array to DefaultCapacity,
            // because EnsureCapacity starts from 16 when the array is empty.
            _data.Items = new Export3DMenuEntry[capacity];
        }

        /// <summary>
        /// Initializes a new instance of Export3DMenuEntryList, copying contents of given collection.
        /// </summary>
        /// <exception cref="BaseArgumentNullException"><paramref>collection</paramref> is a null reference.</exception>
        public Export3DMenuEntryList(Export3DMenuEntryList collection)
        {
            if (collection == null)
            {
                throw new BaseArgumentNullException("collection");
            }
            _data = new Data();
            // The array is sized exactly to the source count. AddRange then copies into it without
            // growing it, and the new list is not unique, so no duplicate check runs.
            _data.Items = new Export3DMenuEntry[collection.Count];
            // Only the first Count slots of the source are copied. Unused slots past Count in the
            // source array are ignored.
            AddRange(collection._data.Items, collection.Count);
        }

        /// <summary>
        /// Initializes a new instance of Export3DMenuEntryList, containing given objects.
        /// </summary>
        /// <exception cref="BaseArgumentNullException"><paramref>array</paramref> is a null reference.</exception>
        public Export3DMenuEntryList(Export3DMenuEntry[] array)
        {
            if (array == null)
            {
                throw new BaseArgumentNullException("array");
            }
            _data = new Data();
            // The copy keeps the array's order and any null entries. Duplicates are allowed
            // because IsUnique is still false at this point.
            _data.Items = new Export3DMenuEntry[array.Length];
            AddRange(array, array.Length);
        }

        #region Properties
        /// <summary>
        /// Gets or sets the number of objects that can be contained by list.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Value cannot be less than count.</exception>
        public virtual int Capacity
        {
            get { return _data.Items.Length; }
            set
            {
                // Shrinking below Count would drop live entries, so it is refused. Setting
                // Capacity to 0 on an empty list still yields DefaultCapacity slots, because
                // SetCapacity treats 0 specially.
                if (value < _data.Count)
                {
                    throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
                }
                _data.SetCapacity(value);
            }
        }

        /// <summary>
        /// Gets the number of objects contained by list.
        /// </summary>
        public int Count
        {
            get { return _data.Count; }
        }

        /// <summary>
        /// Gets a boolean value indicating whether list has fixed size.
        /// </summary>
        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a boolean value indicating whether list is read-only.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a boolean value indicating whether access to list is synchronized (thread-safe).
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether list can contain only unique objects.
        /// </summary>
        /// <exception cref="InvalidOperationException">List contains duplicate elements</exception>
        public virtual bool IsUnique
        {
            get
            {
                return _data.IsUnique;
            }
            set
            {
                // Setting the current value again does nothing, so an existing list of duplicates
                // is not scanned when uniqueness is already off.
                if (value == _data.IsUnique)
                {
                    return;
                }
                if (value)
                {
                    // The scan must run before the flag is set. If duplicates are found it throws
                    // and IsUnique stays false, so the flag is never true for a list that holds
                    // duplicates.
                    CheckListForDuplicates();
                }
                _data.IsUnique = value;
            }
        }

        /// <summary>
        /// Gets or sets the object at the specified index.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative or not less than Count.</exception>
        public virtual Export3DMenuEntry this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                }
                if (index >= _data.Count)
                {
                    throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
                }
                return _data.Items[index];
            }
            set
            {
                if (index < 0)
                {
                    throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                }
                if (index >= _data.Count)
                {
                    throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
                }
                // Assigning an entry back to its own slot is allowed. Only a match at a different
                // index counts as a duplicate.
                if (_data.IsUnique)
                {
                    CheckItemIsNotPresent(value, index);
                }
                _data.Items[index] = value;
            }
        }

        /// <summary>
        /// Gets or sets the object at the specified index.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative or not less than Count.</exception>
        object IList.this[int index]
        {
            get { return this[index]; }
            // A value of the wrong type throws InvalidCastException from the cast. A null value
            // passes through as a null entry.
            set { this[index] = (Export3DMenuEntry)value; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to list.
        /// </summary>
        public object SyncRoot
        {
            // The shared Data object is the lock target. A read-only wrapper and the list it wraps
            // therefore return the same SyncRoot.
            get { return _data; }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Adds a given object to list.
        /// </summary>
        /// <exception cref="NotSupportedException">List is unique and already contains the object.</exception>
        public virtual int Add(Export3DMenuEntry value)
        {
            // The duplicate check runs before any state changes, so a rejected Add leaves Count
            // and the array untouched.
            if (_data.IsUnique)
            {
                CheckItemIsNotPresent(value);
            }
            int count = _data.Count;
            if (count == _data.Items.Length)
            {
                // Growth doubles the array (16 -> 32 -> 64) so that repeated Add calls take
                // amortised constant time.
                _data.EnsureCapacity(count + 1);
            }
            _data.Items[count] = value;
            // Post-increment returns the index the value was stored at, which is the old Count, as
            // IList.Add requires.
            return _data.Count++;
        }

        /// <summary>
        /// Adds a given object to the list.
        /// </summary>
        /// <exception cref="InvalidCastException">Object is not of the appropriate type.</exception>
        /// <exception cref="NotSupportedException">List is unique and already contains the object.</exception>
        int IList.Add(object value)
        {
            return Add((Export3DMenuEntry)value);
        }

        /// <summary>
        /// Adds objects of the given collection to the list.
        /// </summary>
        /// <exception cref="BaseArgumentNullException"><paramref>collection</paramref> is a null reference.</exception>
        /// <exception cref="NotSupportedException">One of the objects of collection is already added.</exception>
        public virtual void AddRange(Export3DMenuEntryList collection)
        {
            if (collection == null)
            {
                throw new BaseArgumentNullException("collection");
            }
            // Reads the source's backing array directly and limits the copy to its Count. Slots
            // past Count may be non-null spare capacity and must not be copied.
            AddRange(collection._data.Items, collection.Count);
        }

        /// <summary>
        /// Adds objects of the given array to the list.
        /// </summary>
        /// <exception cref="BaseArgumentNullException"><paramref>array</paramref> is a null reference.</exception>
        /// <exception cref="NotSupportedException">One of the objects in array is already added.</exception>
        public virtual void AddRange(Export3DMenuEntry[] array)
        {
            if (array == null)
            {
                throw new BaseArgumentNullException("array");
            }
            AddRange(array, array.Length);
        }

        /// <summary>
        /// Searches a specified object and returns the zero-based index of its occurrence.
        /// </summary>
        public int BinarySearch(Export3DMenuEntry value, IComparer comparer)
        {
            // The search covers only the first Count entries, so null padding past Count never
            // reaches the comparer. The list must already be sorted by the same comparer for the
            // result to mean anything.
            return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
        }

        /// <summary>
        /// Searches a specified object in the specified range, using a specified comparer, and returns the zero-based index of its occurrence.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative.</exception>
        /// <exception cref="BaseArgumentOutOfRangeException">Count is negative.</exception>
        /// <exception cref="ArgumentException">Index and count do not denote a valid range.</exception>
        public int BinarySearch(int index, int count, Export3DMenuEntry value, IComparer comparer)
        {
            if (index < 0)
            {
                throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            }
            // The range [index, index + count) must lie inside the live entries. For example, with
            // Count 5, index 3 and count 2 is accepted, but index 3 and count 3 is rejected.
            if (index + count > _data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            return Array.BinarySearch(_data.Items, index, count, value, comparer);
        }

        /// <summary>
        /// Removes all objects from the list.
        /// </summary>
        public virtual void Clear()
        {
            if (_data.Count == 0)
            {
                return;
            }
            // Nulls out the released slots so the list no longer holds references to removed
            // entries. Capacity is kept.
            Array.Clear(_data.Items, 0, _data.Count);
            _data.Count = 0;
        }

        /// <summary>
        /// Creates a shallow copy list.
        /// </summary>
        public virtual object Clone()
        {
            // The new array is sized to Count, not to this list's capacity. When Count is 0, the
            // copy still ends up with a 0-length array and grows to 16 on its first Add.
            Export3DMenuEntryList ar = new Export3DMenuEntryList(_data.Count);
            Array.Copy(_data.Items, 0, ar._data.Items, 0, _data.Count);
            ar._data.Count = _data.Count;
            // Uniqueness is copied. Entries are shared by reference, so this is a shallow copy.
            ar._data.IsUnique = _data.IsUnique;
            return ar;
        }

        /// <summary>
        /// Determines whether list contains a specific object.
        /// </summary>
        public bool Contains(Export3DMenuEntry value)
        {
            return (IndexOf(value) >= 0);
        }

        /// <summary>
        /// Determines whether list contains a specific object.
        /// </summary>
        bool IList.Contains(object value)
        {
            return Contains((Export3DMenuEntry)value);
        }

        /// <summary>
        /// Copies the entire list to a compatible one-dimensional array.
        /// </summary>
        public void CopyTo(Export3DMenuEntry[] array)
        {
            CopyTo(array, 0);
        }

        /// <summary>
        /// Copies the list to a compatible one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        public void CopyTo(Export3DMenuEntry[] array, int arrayIndex)
        {
            ((ICollection)this).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Copies the list to a compatible one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            // Validates rank, index and room before copying. An empty list copied to index 0 is
            // accepted even when the target array is empty.
            _data.CheckTargetArray(array, arrayIndex);
            Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
        }

        /// <summary>
        /// Creates an enumerator object used to interate collection.
        /// </summary>
        public IExport3DMenuEntryEnumerator GetEnumerator()
        {
            // The enumerator reads the same Data as the list, so it sees in-place changes to the
            // entries as they happen.
            return new Enumerator(_data);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the list.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)GetEnumerator();
        }

        /// <summary>
        /// Retrieves the index of a specified object in the list.
        /// </summary>
        public int IndexOf(Export3DMenuEntry value)
        {
            int count = _data.Count;
            Export3DMenuEntry[] items = _data.Items;
            // Null is handled separately, so null entries can be found and removed like any other
            // value.
            if (value == null)
            {
                for (int i = 0; i < count; i++)
                {
                    if (items[i] == null)
                    {
                        return i;
                    }
                }
                return -1;
            }
            for (int i = 0; i < count; i++)
            {
                // Matching uses reference identity, not Equals. Two distinct entries with equal
                // content are therefore both found, both removable, and neither counts as a
                // duplicate of the other in a unique list.
                if (object.ReferenceEquals(value, items[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Retrieves the index of a specified key in the list.
        /// </summary>
        int IList.IndexOf(object value)
        {
            return IndexOf((Export3DMenuEntry)value);
        }

        /// <summary>
        /// Insert an object into the list at specified zero-based index.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative.</exception>
        /// <exception cref="BaseArgumentOutOfRangeException">Index cannot exceed Count.</exception>
        /// <exception cref="NotSupportedException">List is unique and already contains the object.</exception>
        public virtual void Insert(int index, Export3DMenuEntry value)
        {
            int count = _data.Count;
            if (index < 0)
            {
                throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (index > count)
            {
                throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
            }
            if (_data.IsUnique)
            {
                // The duplicate check runs before the shift, so a rejected insert leaves the array
                // unchanged.
                CheckItemIsNotPresent(value);
            }
            if (count == _data.Items.Length)
            {
                _data.EnsureCapacity(count + 1);
            }
            // index == Count appends, and no entries need to move. For example, with Count 3 and
            // index 1, entries 1..2 shift to 2..3 before slot 1 is written.
            if (index < count)
            {
                Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
            }
            _data.Items[index] = value;
            _data.Count++;
        }

        /// <summary>
        /// Insert an object into the list at specified zero-based index.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative.</exception>
        /// <exception cref="BaseArgumentOutOfRangeException">Index cannot exceed Count.</exception>
        /// <exception cref="InvalidCastException">Object is not of the appropriate type.</exception>
        /// <exception cref="NotSupportedException">List is unique and already contains the object.</exception>
        void IList.Insert(int index, object value)
        {
            Insert(index, (Export3DMenuEntry)value);
        }
 
        /// <summary>
        /// Returns a read-only wrapper for specified list.
        /// </summary>
        /// <exception cref="BaseArgumentNullException"><paramref>collection</paramref> is a null reference.</exception>
        public static Export3DMenuEntryList ReadOnly(Export3DMenuEntryList collection)
        {
            if (collection == null)
            {
                throw new BaseArgumentNullException("collection");
            }
            // Returns a live view over the same Data, not a snapshot. Changes made through the
            // original list remain visible through the wrapper.
            return new ReadOnlyExport3DMenuEntryList(collection._data);
        }

        /// <summary>
        /// Removes a specified object from the list.
        /// </summary>
        public void Remove(Export3DMenuEntry value)
        {
            // Only the first occurrence, matched by reference, is removed. A value that is not
            // present is ignored without an error.
            int i = IndexOf(value);
            if (i >= 0)
            {
                RemoveAt(i);
            }
        }

        /// <summary>
        /// Removes a specified object from the list.
        /// </summary>
        void IList.Remove(object value)
        {
            Remove((Export3DMenuEntry)value);
        }

        /// <summary>
        /// Removes the option from the list by specified position.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative.</exception>
        /// <exception cref="BaseArgumentOutOfRangeException">Index must be less than Count.</exception>
        public virtual void RemoveAt(int index)
        {
            if (index < 0)
            {
                throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (index >= _data.Count)
            {
                throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
            }
            // Count is decremented first, so lastIndex is the slot that becomes free after the
            // shift.
            int lastIndex = --_data.Count;
            Export3DMenuEntry[] items = _data.Items;
            if (index < lastIndex)
            {
                // Closes the gap. For example, with Count 4 and index 1, entries 2..3 move to
                // 1..2, and slot 3 is cleared below.
                Array.Copy(items, index + 1, items, index, lastIndex - index);
            }
            items[lastIndex] = null;
        }

        /// <summary>
        /// Remove the  options in the specified range.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative.</exception>
        /// <exception cref="BaseArgumentOutOfRangeException">Count is negative.</exception>
        /// <exception cref="ArgumentException">Index and count do not denote a valid range.</exception>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            }
            if (index + count > _data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            // Returning early on an empty range leaves Count and the array untouched.
            if (count == 0)
            {
                return;
            }
            // Count now marks where the tail ends. For example, with Count 6, index 1 and count 2,
            // Count becomes 4, entries 3..5 move to 1..3, and slots 4..5 are cleared.
            _data.Count -= count;
            if (index < _data.Count)
            {
                Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
            }
            // Clears the vacated tail so removed entries are no longer referenced.
            Array.Clear(_data.Items, _data.Count, count);
        }

        /// <summary>
        /// Reverses the order of the elements in the entire list.
        /// </summary>
        public virtual void Reverse()
        {
            if (_data.Count > 1)
            {
                Array.Reverse(_data.Items, 0, _data.Count);
            }
        }

        /// <summary>
        /// Reverses the order of the elements in the specified range.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative.</exception>
        /// <exception cref="BaseArgumentOutOfRangeException">Count is negative.</exception>
        /// <exception cref="ArgumentException">Index and count do not denote a valid range.</exception>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            }
            if (index + count > _data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            if (count > 1 && _data.Count > 1)
            {
                Array.Reverse(_data.Items, index, count);
            }
        }

        /// <summary>
        /// Sorts the objects in the entire list, using default comparer.
        /// </summary>
        public virtual void Sort()
        {
            if (_data.Count > 1)
            {
                // The default comparer requires the entries to implement IComparable. Only the
                // live range is sorted, so the null padding past Count is never compared.
                Array.Sort(_data.Items, 0, _data.Count);
            }
        }

        /// <summary>
        /// Sorts the objects in the entire list, using specified comparer.
        /// </summary>
        public virtual void Sort(IComparer comparer)
        {
            if (_data.Count > 1)
            {
                Array.Sort(_data.Items, 0, _data.Count, comparer);
            }
        }

        /// <summary>
        /// Sorts the objects in the specified range, using specified comparer.
        /// </summary>
        /// <exception cref="BaseArgumentOutOfRangeException">Index is negative.</exception>
        /// <exception cref="BaseArgumentOutOfRangeException">Count is negative.</exception>
        /// <exception cref="ArgumentException">Index and count do not denote a valid range.</exception>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
            {
                throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            }
            if (index + count > _data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            if (count > 1 && _data.Count > 1)
            {
                Array.Sort(_data.Items, index, count, comparer);
            }
        }

        /// <summary>
        /// Creates a copy of the list as a new array.
        /// </summary>
        public Export3DMenuEntry[] ToArray()
        {
            Export3DMenuEntry[] array = new Export3DMenuEntry[_data.Count];
            Array.Copy(_data.Items, array, _data.Count);
            return array;
        }

        /// <summary>
        /// Sets the capacity to the actual number of objects.
        /// </summary>
        public virtual void TrimToSize()
        {
            // On an empty list this allocates DefaultCapacity (16) slots instead of 0, because
            // SetCapacity treats 0 specially.
            _data.SetCapacity(_data.Count);
        }
        #endregion

        #region Actions
        /// <summary>
        /// Shared by the constructors and the public AddRange overloads. count limits how much of
        /// array is copied, which lets a source list's backing array be passed with its spare
        /// slots.
        /// </summary>
        private void AddRange(Export3DMenuEntry[] array, int count)
        {
            if (count == 0)
            {
                return;
            }
            // In a unique list each item is checked against the entries already present and the
            // earlier items of the array. All checks run before any copy, so a rejection leaves
            // the list unchanged.
            if (_data.IsUnique)
            {
                // This loop checks only the first count slots of the array.
                for (int i = 0; i < count; i++)
                {
                    CheckItemIsNotPresent(array[i]);
                    for (int j = 0; j < i; j++)
                    {
                        if (object.ReferenceEquals(array[j], array[i]))
                        {
                            throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
                        }
                    }
                }
            }
            if (_data.Count + count > _data.Items.Length)
            {
                // Grows to at least Count + count in one step. For example, with 10 of 16 slots
                // used and 20 to add, the array grows to max(32, 30) = 32.
                _data.EnsureCapacity(_data.Count + count);
            }
            Array.Copy(array, 0, _data.Items, _data.Count, count);
            _data.Count += count;
        }

        private void CheckListForDuplicates()
        {
            Export3DMenuEntry[] items = _data.Items;
            // IndexOf returns the first match by reference. If that match lies before i, an
            // earlier slot holds the same entry. Slot 0 has no earlier slot, so the loop stops at
            // 1.
            for (int i = _data.Count - 1; i > 0; i--)
            {
                if (IndexOf(items[i]) < i)
                {
                    throw new InvalidOperationException("Collection cannot contain duplicate elements.");
                }
            }
        }

        private void CheckItemIsNotPresent(Export3DMenuEntry item)
        {
            if (IndexOf(item) >= 0)
            {
                throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
            }
        }

        /// <summary>
        /// The overload used by the indexer setter. A match at index is the slot being overwritten,
        /// so it is not treated as a duplicate.
        /// </summary>
        private void CheckItemIsNotPresent(Export3DMenuEntry item, int index)
        {
            int i = IndexOf(item);
            if (i >= 0 && i != index)
            {
                throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
            }
        }
        #endregion

        #region Ecapsulated Classes
        /// <summary>
        /// Holds all of a list's state in one object, so that a read-only wrapper can share it and
        /// the enumerator can read it. Items.Length is the capacity, and only the first Count slots
        /// are live.
        /// </summary>
        [Serializable()]
        [NotObfuscate()]
        sealed class Data
        {
            [NotObfuscate()]
            public const int DefaultCapacity = 16;
            [NotObfuscate()]
            public Export3DMenuEntry[] Items;
            [NotObfuscate()]
            public int Count;
            [NotObfuscate()]
            public bool IsUnique;

            public void CheckTargetArray(Array array, int arrayIndex)
            {
                if (array == null)
                {
                    throw new BaseArgumentNullException("array");
                }
                if (array.Rank > 1)
                {
                    throw new ArgumentException("Argument cannot be multidimensional.", "array");
                }
                // An empty copy to index 0 is allowed before the bounds checks, which would
                // otherwise reject index 0 on a 0-length array.
                if (arrayIndex == 0 && Count == 0)
                {
                    return;
                }
                if (arrayIndex < 0)
                {
                    throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
                }
                if (arrayIndex >= array.Length)
                {
                    throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
                }
                // Checks that the target has room. For example, with an array length of 10,
                // arrayIndex 7 and Count 4, only 3 slots remain, so the call throws.
                if (Count > array.Length - arrayIndex)
                {
                    throw new ArgumentException("Argument section must be large enough for collection.", "array");
                }
            }

            public void EnsureCapacity(int minimum)
            {
                // Doubles the current size, or starts at 16 when the array is empty. It takes
                // minimum instead when doubling is not enough.
                int newCapacity = (Items.Length == 0) ? DefaultCapacity : (Items.Length * 2);
                if (newCapacity < minimum)
                {
                    newCapacity = minimum;
                }
                SetCapacity(newCapacity);
            }

            public void SetCapacity(int capacity)
            {
                if (capacity == Items.Length)
                {
                    return;
                }
                // A requested capacity of 0 allocates DefaultCapacity slots instead, so the
                // backing array never ends up with length 0 through this path. Callers keep Count
                // at 0 here, so no entries are lost.
                if (capacity == 0)
                {
                    Items = new Export3DMenuEntry[DefaultCapacity];
                    return;
                }
                Export3DMenuEntry[] items = new Export3DMenuEntry[capacity];
                // Only the first Count live entries are copied. Callers must make sure capacity is
                // at least Count.
                Array.Copy(Items, items, Count);
                Items = items;
            }
        }

        [Serializable()]
        sealed class Enumerator : IExport3DMenuEntryEnumerator, IEnumerator
        {
            private readonly Data _data;
            private int _version;
            private int _index;

            internal Enumerator(Data item)
            {
                _data = item;
                // The Count at creation serves as the version. MoveNext throws when Count differs
                // from it, and enumeration stops at that Count.
                _version = item.Count;
                _index = -1;
            }

            public Export3DMenuEntry Current
            {
                get
                {
                    // Before the first MoveNext, and after the end has been passed, index is out
                    // of range, so Current throws instead of returning padding.
                    if (_index < 0 || _index >= _data.Count)
                    {
                        throw new InvalidOperationException("Enumerator is not on a collection element.");
                    }
                    return _data.Items[_index];
                }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                if (_version != _data.Count)
                {
                    throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
                }
                // Pre-increment moves to the next slot. This returns false once the index reaches
                // the Count recorded as the version.
                return (++_index < _version);
            }

            public void Reset()
            {
                // Takes the current Count as the new version, so an enumerator can be reused after
                // the list changes size.
                _version = _data.Count;
                _index = -1;
            }
        }

        /// <summary>
        /// A view that shares the wrapped list's Data. Every mutating override throws
        /// NotSupportedException, and all reads go through the base class.
        /// </summary>
        private sealed class ReadOnlyExport3DMenuEntryList : Export3DMenuEntryList
        {
            public ReadOnlyExport3DMenuEntryList(Data data)
                : base(data)
            { }

            public override int Capacity
            {
                get { return base.Capacity; }
                // Capacity is blocked because changing it would reallocate the shared array that
                // the wrapped list also uses.
                set { throw new NotSupportedException("Read-only collections cannot be modified."); }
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
                set { throw new NotSupportedException("Read-only collections cannot be modified."); }
            }

            /// <summary>
            /// Get option of this collection by specified index
            /// </summary>
            /// <param name="index">The index of option to be get</param>
            /// <returns>The option</returns>
            public override Export3DMenuEntry this[int index]
            {
                get
                {
                    return base[index];
                }
                set
                {
                    throw new NotSupportedException("Read-only collections cannot be modified.");
                }
            }

            /// <summary>
            /// Add an option to this collection - must throws exception if this method called
            /// </summary>
            /// <param name="value">The option to be added</param>
            public override int Add(Export3DMenuEntry value)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Add options contained in specified collection to this collection - must throws exception if this method called
            /// </summary>
            /// <param name="collection">The collection with options to be added</param>
            public override void AddRange(Export3DMenuEntryList collection)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Add options contained in specified array to this collection - must throws exception if this method called
            /// </summary>
            /// <param name="array">The array with options to be added</param>
            public override void AddRange(Export3DMenuEntry[] array)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Removes the all options in this collection - must throws exception if this method called
            /// </summary>
            public override void Clear()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override object Clone()
            {
                // The base Clone copies the entries into new Data. Wrapping that copy makes the
                // result read-only but detached from the original list.
                Export3DMenuEntryList list = (Export3DMenuEntryList)base.Clone();
                return new ReadOnlyExport3DMenuEntryList(list._data);
            }

            /// <summary>
            /// Insert an option to the specified position
            /// </summary>
            /// <param name="index">The index of the position to insert of option</param>
            /// <param name="value">The option to be inserted</param>
            public override void Insert(int index, Export3DMenuEntry value)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Removes an option at the specified index - must throws exception if this method called
            /// </summary>
            /// <param name="index">The index of option to be removed</param>
            public override void RemoveAt(int index)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Removes the options in the specified range - must throws exception if this method called
            /// </summary>
            /// <param name="index">The index of position of first option to be removed</param>
            /// <param name="count">The count of options to be removed</param>
            public override void RemoveRange(int index, int count)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Reverses the order of options in this collection - must throws exception if this method called.
            /// </summary>
            public override void Reverse()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Reverses the order of options in the specified range - must throws exception if this method called.
            /// </summary>
            /// <param name="index">The index of position of first option to be reversed</param>
            /// <param name="count">The count of options to be reversed</param>
            public override void Reverse(int index, int count)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Sorts the options in this collection - must throws exception if this method called.
            /// </summary>
            public override void Sort()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Sorts the options in this collection using specified comparer - must throws exception if this method called.
            /// </summary>
            /// <param name="comparer">The comparer to be used</param>
            public override void Sort(IComparer comparer)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Sorts the options in the specified range using specified comparer - must throws exception if this method called.
            /// </summary>
            /// <param name="index">The index of position of first option to be sorted</param>
            /// <param name="count">The count of options to be sorted</param>
            /// <param name="comparer">The comparer to be used</param>
            public override void Sort(int index, int count, IComparer comparer)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Trims the capacity of this list to current count of options - must throws exception if this method called.
            /// </summary>
            public override void TrimToSize()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
        }
        #endregion
    }
}
