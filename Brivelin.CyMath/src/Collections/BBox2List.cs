/*
 * Keeps a growable, typed list of BBox2 references in an array that doubles when full, with the
 * non-generic IList, ICollection and cloning contracts layered over the typed members. Its state
 * (array, count, uniqueness flag) lives in a separate Data holder so a read-only wrapper can share
 * it and see every later change made through the original list. When the uniqueness flag is on,
 * each insertion path checks the new value with IndexOf first and throws on a duplicate.
 * Enumerators detect a change in Count between steps and then refuse to continue.
 */
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Collections {
    [System.Serializable]
    public class BBox2List : 
        IBBox2List, IBBox2Collection, System.Collections.IList, System.Collections.ICollection,
        System.Collections.IEnumerable, System.ICloneable
    {
        /// <summary>
        /// Shared with any ReadOnly wrapper built from this list, so both views read and write the
        /// same array and count.
        /// </summary>
        [NineRays.Obfuscator.NotObfuscate]
        private readonly Data _data;

        [System.Serializable]
        [NineRays.Obfuscator.NotObfuscate]
        private sealed class Data
        {
            [NineRays.Obfuscator.NotObfuscate]
            public const int DefaultCapacity = 16;

            [NineRays.Obfuscator.NotObfuscate]
            public BBox2[] Items;

            [NineRays.Obfuscator.NotObfuscate]
            public int Count;

            [NineRays.Obfuscator.NotObfuscate]
            public bool IsUnique;

            /// <summary>
            /// Checks that array can take Count elements starting at arrayIndex, throwing before
            /// any element is copied.
            /// </summary>
            public void CheckTargetArray(System.Array array, int arrayIndex) 
            {
                if (array == null) 
                {
                    throw new BaseArgumentNullException("array");                     
                }
                if (array.Rank > 1) 
                {
                    throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
                }
                // Lets an empty list copy into an empty array, where the index check below would
                // otherwise throw because 0 is not less than a length of 0.
                if (arrayIndex == 0 && Count == 0) 
                {
                    return;
                }
                if (arrayIndex < 0) 
                {
                    throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex,
                        "Argument cannot be negative.");                    
                }
                if (arrayIndex >= array.Length) 
                {
                    throw new BaseArgumentException("Argument must be less than array length.", 
                        "arrayIndex");
                }
                if (Count > array.Length - arrayIndex) 
                {
                    throw new BaseArgumentException(
                        "Argument section must be large enough for collection.", "array");
                }
            }

            /// <summary>
            /// Grows to double the current length, or to DefaultCapacity from a zero-length array,
            /// but never below minimum; for example length 16 with minimum 56 gives 32, which is
            /// raised to 56.
            /// </summary>
            public void EnsureCapacity(int minimum)
            {
                int newCapacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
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
                // A request for zero capacity yields a fresh DefaultCapacity array rather than an
                // empty one, dropping the old array without copying; TrimToSize on an empty list
                // reaches this branch.
                if (capacity == 0) 
                {
                    Items = new BBox2[DefaultCapacity];
                    return;
                }
                BBox2[] objArray = new BBox2[capacity];
                // Copies only the Count live elements, so capacity must not be set below Count;
                // the Capacity setter checks this.
                System.Array.Copy(Items, objArray, Count);
                Items = objArray;
            }
        }

        /// <summary>
        /// Walks the shared Data directly instead of a snapshot, remembering the Count seen at
        /// creation or Reset to notice additions and removals.
        /// </summary>
        [System.Serializable]
        private sealed class DataEnumerator : 
            IBBox2Enumerator, System.Collections.IEnumerator
        {
            private readonly Data _data;
            private int _count;
            private int _index;

            internal DataEnumerator(Data data)
            {
                _data = data;
                _count = data.Count;
                _index = -1;
            }

            public BBox2 Current
            {
                get
                {
                    // Throws before the first MoveNext and once MoveNext has returned false, since
                    // _index is then -1 or at least Count.
                    if (_index < 0 || _index >= _data.Count)
                    {
                        throw new System.InvalidOperationException(
                            "Enumerator is not on a collection element.");
                    }
                    return _data.Items[_index];
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                // Only a change in Count is detected; the check runs before the index advances, so
                // an invalidated enumerator stays on its last position.
                if (_count != _data.Count) 
                {
                    throw new System.InvalidOperationException(
                        "Enumerator invalidated by modification to collection.");
                }
                return ++_index < _count;
            }

            /// <summary>
            /// Re-reads Count, so a Reset after a modification makes the enumerator usable again.
            /// </summary>
            public void Reset()
            {
                _count = _data.Count;
                _index = -1;
            }
        }

        /// <summary>
        /// Wraps an existing Data without copying it, so it reflects later changes made through the
        /// source list while rejecting every mutating member that is overridden here.
        /// </summary>
        private sealed class ReadOnlyList : BBox2List
        {
            public ReadOnlyList(Data data) : base(data) 
            {                
            }

            public override int Capacity
            {
                get { return base.Capacity; }
                set { throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified."); }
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
                set { throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified."); }
            }

            public override BBox2 this[int index]
            {
                get { return base[index]; }
                set { throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified."); }
            }

            public override int Add(BBox2 value) 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified."); 
            }

            public override void AddRange(BBox2List collection) 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void AddRange(BBox2[] array) 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void Clear()
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Clones through the base to get an independent array, then wraps that copy so the
            /// clone is read-only too.
            /// </summary>
            public override object Clone()
            {
                var copy = (BBox2List)base.Clone();
                return new ReadOnlyList(copy._data);
            }

            public override void Insert(int index, BBox2 value) 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void RemoveAt(int index) 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void RemoveRange(int index, int count) 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void Reverse() 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void Reverse(int index, int count) 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void Sort() 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void Sort(System.Collections.IComparer comparer) 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void Sort(int index, int count, System.Collections.IComparer comparer)
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }

            public override void TrimToSize() 
            { 
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified."); 
            }
        }

        /// <summary>
        /// Used by ReadOnlyList to share another list's Data instead of allocating one.
        /// </summary>
        private BBox2List(Data data) 
        {
            _data = data;
        }

        public BBox2List()
        {
            _data = new Data();
            // Starts with DefaultCapacity slots, which matches the Data constant.
            _data.Items = new BBox2[16];
        }

        public BBox2List(int capacity)
        {
            if (capacity < 0) 
            {
                throw new BaseArgumentOutOfRangeException("capacity", capacity,
                    "Argument cannot be negative.");
            }
            _data = new Data();
            // A capacity of 0 is allowed and leaves a zero-length array; the first Add then grows
            // it to DefaultCapacity through EnsureCapacity.
            _data.Items = new BBox2[capacity];
        }

        public BBox2List(BBox2List collection)
        {
            if (collection == null) 
            {
                throw new BaseArgumentNullException("collection");                
            }
            _data = new Data();
            // Sizes the array exactly to the source, so the AddRange below never needs to grow it;
            // IsUnique is false at this point, so no duplicate checks run.
            _data.Items = new BBox2[collection.Count];
            AddRange(collection._data.Items, collection.Count);
        }

        public BBox2List(BBox2[] array)
        {
            if (array == null) 
            {
                throw new BaseArgumentNullException("array");
            }
            _data = new Data();
            _data.Items = new BBox2[array.Length];
            AddRange(array, array.Length);
        }

        public virtual int Capacity
        {
            get 
            {
                return _data.Items.Length;
            }
            set 
            {
                // Rejecting values below Count keeps SetCapacity from truncating live elements.
                if (value < _data.Count) 
                {
                    throw new BaseArgumentOutOfRangeException("Capacity", value,
                        "Value cannot be less than Count.");                    
                }                     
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
                if (value == _data.IsUnique)
                {
                    return;
                }
                // Switching uniqueness on first scans the current contents and throws
                // InvalidOperationException on a duplicate, leaving the flag false; switching it
                // off needs no check.
                if (value) 
                {
                    VerifyUnique();
                }
                _data.IsUnique = value;
            }
        }

        public virtual BBox2 this[int index]
        {
            get
            {
                if (index < 0) 
                {
                    throw new BaseArgumentOutOfRangeException("index", index,
                        "Argument cannot be negative.");
                }
                if (index >= _data.Count) 
                {
                    throw new BaseArgumentOutOfRangeException("index", index,
                        "Argument must be less than Count.");
                }
                return _data.Items[index];
            }

            set
            {
                if (index < 0) 
                {
                    throw new BaseArgumentOutOfRangeException("index", index,
                        "Argument cannot be negative.");
                }
                if (index >= _data.Count) 
                {
                    throw new BaseArgumentOutOfRangeException("index", index,
                        "Argument must be less than Count.");
                }
                // Excludes the slot being replaced, so writing back the value already at that
                // index is allowed.
                if (_data.IsUnique) 
                {
                    VerifyUnique(value, index);
                }
                _data.Items[index] = value;
            }         
        }

        /// <summary>
        /// The cast throws InvalidCastException for values that are not BBox2; null passes through
        /// as a null element.
        /// </summary>
        object System.Collections.IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (BBox2)value; }
        }

        public object SyncRoot
        {
            // Returns the shared Data, so a list and its read-only wrappers lock on the same
            // object.
            get { return _data; }
        }

        public virtual int Add(BBox2 value)
        {
            if (_data.IsUnique) 
            {
                VerifyUnique(value);
            }
            // Checks growth against the array length rather than Count, so a full array grows
            // before the write.
            int index = _data.Count;
            if (index == _data.Items.Length) 
            {
                _data.EnsureCapacity(index + 1);
            }
            _data.Items[index] = value;
            // Returns the index the value was stored at, the old Count, and then increments Count.
            return _data.Count++;
        }

        int System.Collections.IList.Add(object value)
        {
            return Add((BBox2)value);
        }

        /// <summary>
        /// Shared bulk path for both public AddRange overloads and the copy constructors; it copies
        /// the first count elements of array in order.
        /// </summary>
        private void AddRange(BBox2[] array, int count) 
        {
            if (count == 0)
            {
                return;
            }
            if (_data.IsUnique) 
            {
                // Each element is checked against entries already in the list and against the
                // earlier elements of the same batch.
                for (int i = 0; i < count; i++)
                {
                    // Any duplicate throws before anything is copied, so a rejected batch leaves
                    // the list unchanged.
                    VerifyUnique(array[i]);
                    for (int j = 0; j < i; j++)
                        if (array[j] == array[i]) throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
                }
            }
            // One growth for the whole batch, sized by EnsureCapacity to at least Count plus
            // count.
            if (_data.Count + count > _data.Items.Length) 
            {
                _data.EnsureCapacity(_data.Count + count);
            }
            // Appends after the existing elements, then publishes the new Count.
            System.Array.Copy(array, 0, _data.Items, _data.Count, count);
            _data.Count += count;
        }


        public virtual void AddRange(BBox2List collection)
        {
            if (collection == null)
            {
                throw new BaseArgumentNullException("collection");
            }
            AddRange(collection._data.Items, collection.Count);
        }

        public virtual void AddRange(BBox2[] array)
        {
            if (array == null)
            {
                throw new BaseArgumentNullException("array");
            }
            AddRange(array, array.Length);
        }

        /// <summary>
        /// Searches only the live elements; as with Array.BinarySearch, the list must already be
        /// sorted by the same comparer, and a miss returns the bitwise complement of the insertion
        /// point.
        /// </summary>
        public int BinarySearch(BBox2 value, System.Collections.IComparer comparer)
        {
            return System.Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
        }

        /// <summary>
        /// Validates the sub-range against Count first, so the spare slots past Count are never
        /// searched.
        /// </summary>
        public int BinarySearch(int index, int count, BBox2 value, 
            System.Collections.IComparer comparer)
        {
            if (index < 0) 
            {
                throw new BaseArgumentOutOfRangeException("index", index,
                    "Argument cannot be negative.");
            }
            if (count < 0) 
            {
                throw new BaseArgumentOutOfRangeException("count", count,
                    "Argument cannot be negative.");
            }
            if (index + count > _data.Count) 
            {
                throw new BaseArgumentException("Arguments denote invalid range of elements.");
            }
            return System.Array.BinarySearch(
                _data.Items, index, count, value, comparer);
        }

        public virtual void Clear() 
        {
            if (_data.Count == 0) 
            {
                return;
            }
            // Nulls the used slots so removed boxes are no longer referenced, while keeping the
            // array's capacity.
            System.Array.Clear(_data.Items, 0, _data.Count);
            _data.Count = 0;
        }

        /// <summary>
        /// Shallow copy that keeps the same element references and the IsUnique flag; its array is
        /// sized to Count, so an empty list clones to a zero-length array.
        /// </summary>
        public virtual object Clone()
        {
            var copy = new BBox2List(_data.Count);
            System.Array.Copy(_data.Items, 0, copy._data.Items, 0, _data.Count);
            copy._data.Count = _data.Count;
            copy._data.IsUnique = _data.IsUnique;
            return copy;
        }

        public bool Contains(BBox2 value) 
        {
            return IndexOf(value) >= 0;
        }

        bool System.Collections.IList.Contains(object value)
        {
            return Contains((BBox2)value);
        }

        /// <summary>
        /// Deep copy: each non-null element is replaced by its own Clone, nulls stay null, and the
        /// array is sized exactly to Count.
        /// </summary>
        public BBox2List Copy() 
        {
            int count = _data.Count;
            var copy = new BBox2List(count);
            BBox2[] src = _data.Items, dst = copy._data.Items;
            for (int i = 0; i < count; i++) 
            {
                if (src[i] != null) 
                {
                    dst[i] = (BBox2)src[i].Clone();
                }
            }
            copy._data.Count = count;
            return copy;
        }

        public void CopyTo(BBox2[] array) 
        {
            ((System.Collections.ICollection)this).CopyTo(array, 0);
        }

        public void CopyTo(BBox2[] array, int arrayIndex)
        {
            ((System.Collections.ICollection)this).CopyTo(array, arrayIndex);
        }

        void System.Collections.ICollection.CopyTo(System.Array array, int arrayIndex) 
        {
            // Validates the whole target range first so that a failing call writes nothing.
            _data.CheckTargetArray(array, arrayIndex);
            System.Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
        }

        /// <summary>
        /// The enumerator shares Data, so any Add or Remove that changes Count makes it throw on
        /// the next MoveNext.
        /// </summary>
        public IBBox2Enumerator GetEnumerator() 
        {
            return new DataEnumerator(_data);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
        {
            return (System.Collections.IEnumerator)GetEnumerator();
        }

        /// <summary>
        /// Returns the first matching index or -1, comparing with the == operator over the live
        /// elements only.
        /// </summary>
        public int IndexOf(BBox2 value) 
        {
            int count = _data.Count;
            BBox2[] items = _data.Items;
            // Null is searched separately so that null slots are matched without applying == to a
            // null value.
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

            for (int j = 0; j < count; j++) 
            {
                if (value == items[j]) 
                {
                    return j;
                }
            }
            return -1;
        }

        int System.Collections.IList.IndexOf(object value)
        {
            return IndexOf((BBox2)value);
        }

        public virtual void Insert(int index, BBox2 value) 
        {
            int count = _data.Count;
            if (index < 0) 
            {
                throw new BaseArgumentOutOfRangeException("index", index, 
                    "Argument cannot be negative.");
            }
            if (index > count) 
            {
                throw new BaseArgumentOutOfRangeException("index", index,
                    "Argument cannot exceed Count.");
            }
            if (_data.IsUnique) 
            {
                VerifyUnique(value);
            }
            // Grows before shifting, so the shift below always has a free slot at index Count.
            if (count == _data.Items.Length) 
            {
                _data.EnsureCapacity(count + 1);
            }
            // Moves the tail up one slot; inserting at 1 into [A, B, C] copies B and C to indexes
            // 2 and 3 and then writes the value at 1.
            if (index < count) 
            {
                System.Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
            }
            _data.Items[index] = value;
            _data.Count++;
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            Insert(index, (BBox2)value);
        }

        /// <summary>
        /// Returns a view over the same Data, not a copy; changes made through collection remain
        /// visible in it.
        /// </summary>
        public static BBox2List ReadOnly(BBox2List collection)
        {
            if (collection == null) 
            {
                throw new BaseArgumentNullException("collection"); 
            }

            return new ReadOnlyList(collection._data);
        }

        /// <summary>
        /// Removes only the first match; a missing value is ignored, and on a ReadOnly view the
        /// call throws only when the value is present, because it reaches the overridden RemoveAt.
        /// </summary>
        public void Remove(BBox2 value) 
        {
            int index = IndexOf(value);
            if (index >= 0) 
            {
                RemoveAt(index);
            }
        }

        void System.Collections.IList.Remove(object value)
        {
            Remove((BBox2)value);
        }

        public virtual void RemoveAt(int index)
        {
            if (index < 0) 
            {
                throw new BaseArgumentOutOfRangeException("index", index, 
                    "Argument cannot be negative.");
            }
            if (index >= _data.Count) 
            {
                throw new BaseArgumentOutOfRangeException("index", index,
                    "Argument must be less than Count.");
            }
            // Count is decremented first, so last is the index of the final element before
            // removal.
            int last = --_data.Count;
            BBox2[] items = _data.Items;
            if (index < last) 
            {
                System.Array.Copy(items, index + 1, items, index, last - index);
            }
            // Clears the vacated final slot so the array no longer holds a reference to the
            // element that was shifted out or removed.
            items[last] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0) 
            {
                throw new BaseArgumentOutOfRangeException("index", index,
                    "Argument cannot be negative.");
            }
            if (count < 0) 
            {
                throw new BaseArgumentOutOfRangeException("count", count,
                    "Argument cannot be negative.");
            }
            if (index + count > _data.Count) 
            {
                throw new BaseArgumentException("Arguments denote invalid range of elements.");
            }
            if (count == 0) 
            {
                return;
            }
            // With Count 10, index 2 and count 3, Count becomes 7, items 5 to 9 move to 2 to 6,
            // and slots 7 to 9 are then cleared.
            _data.Count -= count;
            if (index < _data.Count) 
            {
                System.Array.Copy(_data.Items, index + count, _data.Items, 
                    index, _data.Count - index);
            }
            System.Array.Clear(_data.Items, _data.Count, count);
        }

        public virtual void Reverse() 
        {
            if (_data.Count > 1) 
            {
                System.Array.Reverse(_data.Items, 0, _data.Count);
            }
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0) 
            {
                throw new BaseArgumentOutOfRangeException("index", index, 
                    "Argument cannot be negative.");
            }
            if (count < 0) 
            {
                throw new BaseArgumentOutOfRangeException("count", count, 
                    "Argument cannot be negative.");
            }
            if (index + count > _data.Count) 
            {
                throw new BaseArgumentException("Arguments denote invalid range of elements.");
            }
            // Ranges of zero or one element are valid but left as they are.
            if (count > 1 && _data.Count > 1)
            {
                System.Array.Reverse(_data.Items, index, count);
            }
        }

        /// <summary>
        /// Without a comparer, Array.Sort relies on the elements implementing IComparable and
        /// throws InvalidOperationException otherwise.
        /// </summary>
        public virtual void Sort()
        {
            if (_data.Count > 1) 
            {
                System.Array.Sort(_data.Items, 0, _data.Count);
            }
        }

        public virtual void Sort(System.Collections.IComparer comparer)
        {
            if (_data.Count > 1) 
            {
                System.Array.Sort(_data.Items, 0, _data.Count, comparer);
            }
        }

        public virtual void Sort(int index, int count, System.Collections.IComparer comparer)
        {
            if (index < 0) 
            {
                throw new BaseArgumentOutOfRangeException("index", index,
                    "Argument cannot be negative.");
            }
            if (count < 0) 
            {
                throw new BaseArgumentOutOfRangeException("count", count,
                    "Argument cannot be negative.");
            }
            if (index + count > _data.Count) 
            {
                throw new BaseArgumentException("Arguments denote invalid range of elements.");
            }
            if (count > 1 && _data.Count > 1) 
            {
                System.Array.Sort(_data.Items, index, count, comparer);
            }
        }

        /// <summary>
        /// Returns a new array of exactly Count elements, sharing the element references.
        /// </summary>
        public BBox2[] ToArray()
        {
            var elements = new BBox2[_data.Count];
            System.Array.Copy(_data.Items, elements, _data.Count);
            return elements;
        }

        public virtual void TrimToSize() 
        {
            // On an empty list SetCapacity gives DefaultCapacity rather than zero slots.
            _data.SetCapacity(_data.Count);
        }

        /// <summary>
        /// Scans from the end; an element whose first IndexOf position is earlier than its own has
        /// a duplicate before it, so [A, B, A] throws when i is 2.
        /// </summary>
        private void VerifyUnique()
        {
            BBox2[] items = _data.Items;
            for (int i = _data.Count - 1; i > 0; i--) 
            {
                if (IndexOf(items[i]) < i) 
                {
                    throw new System.InvalidOperationException(
                        "Collection cannot contain duplicate elements.");
                }
            }
        }

        /// <summary>
        /// Used before adding a new value: any existing equal element, including an existing null
        /// when value is null, is a duplicate.
        /// </summary>
        private void VerifyUnique(BBox2 value)
        {
            if (IndexOf(value) >= 0) 
            {
                throw new BaseNotSupportedException(
                    "Unique collections cannot contain duplicate elements.");
            }
        }

        /// <summary>
        /// Used when overwriting a slot: a match only at that same index is the value being
        /// replaced and is allowed.
        /// </summary>
        private void VerifyUnique(BBox2 value, int index) 
        {
            int existing = IndexOf(value);
            if (existing >= 0 && existing != index) 
            {
                throw new BaseNotSupportedException(
                    "Unique collections cannot contain duplicate elements.");
            }
        }
    }
}
