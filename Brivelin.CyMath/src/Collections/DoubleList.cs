/*
 * A growable list of double values, stored in an array inside a shared Data object that holds the
 * items, the live count and a uniqueness flag. Each public operation checks its arguments and then
 * edits Data.Items in place, growing it through Data.EnsureCapacity and zeroing the slots past
 * Count after removals. When IsUnique is on, every insertion path rejects a value already present,
 * using exact == comparison. Enumerator and ReadOnlyList hold a reference to the same Data
 * instance rather than a copy, so they see later changes made through the list that created them.
 */
namespace Brivelin.CyMath.Collections
{
    using System.Collections;
    using System;

    [Serializable]  
    public class DoubleList : Brivelin.CyMath.Collections.IdoubleList, Brivelin.CyMath.Collections.IdoubleCollection, System.Collections.IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Holds all of the list's state. The field is readonly, but the array and counters inside
        /// it still change, and any ReadOnlyList or Enumerator built from this list points at this
        /// same instance.
        /// </summary>
        [NineRays.Obfuscator.NotObfuscate]
        readonly Data _data;
        /// <summary>
        /// Wraps an existing Data without copying it; only ReadOnlyList uses this, so the wrapper
        /// and its source stay in step.
        /// </summary>
        private DoubleList(DoubleList.Data data) => 
            this._data = data;

        /// <summary>
        /// Starts with room for 16 items, the same size as Data.DefaultCapacity.
        /// </summary>
        public DoubleList()
        {
            this._data = new Data();
            this._data.Items = new double[0x10];
        }

        /// <summary>
        /// A capacity of 0 is allowed; the first Add then grows the array to 16 through
        /// EnsureCapacity.
        /// </summary>
        public DoubleList(int capacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
            }
            this._data = new Data();
            this._data.Items = new double[capacity];
        }

        /// <summary>
        /// Allocates exactly the source's Count, so AddRangeInternal never has to grow the array.
        /// The new list starts with IsUnique off, so the source's flag is not carried over.
        /// </summary>
        public DoubleList(DoubleList collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            this._data = new Data();
            this._data.Items = new double[collection.Count];
            this.AddRangeInternal(collection._data.Items, collection.Count);
        }

        /// <summary>
        /// The values are copied, so later writes to the caller's array do not reach the list.
        /// </summary>
        public DoubleList(double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            this._data = new Data();
            this._data.Items = new double[array.Length];
            this.AddRangeInternal(array, array.Length);
        }

        /// <summary>
        /// Capacity counts allocated slots, not items. Setting it reallocates and keeps the first
        /// Count values; a value below Count is refused.
        /// </summary>
        public virtual int Capacity
        {
            get => 
                this._data.Items.Length;
            set
            {
                if (value < this._data.Count)
                {
                    throw new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
                }
                this._data.SetCapacity(value);
            }
        }

        public int Count =>
            this._data.Count;

        public virtual bool IsFixedSize =>
            false;

        public virtual bool IsReadOnly =>
            false;

        public bool IsSynchronized =>
            false;

        /// <summary>
        /// Turning uniqueness on first scans the current items and throws InvalidOperationException
        /// on any repeat, which leaves the flag off. Turning it off needs no check.
        /// </summary>
        public virtual bool IsUnique
        {
            get => 
                this._data.IsUnique;
            set
            {
                if (value != this._data.IsUnique)
                {
                    if (value)
                    {
                        this.CheckUnique();
                    }
                    this._data.IsUnique = value;
                }
            }
        }

        public virtual double this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                }
                if (index >= this._data.Count)
                {
                    throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
                }
                return this._data.Items[index];
            }
            set
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
                }
                if (index >= this._data.Count)
                {
                    throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
                }
                // The target index is excluded from the duplicate check, so writing back the value
                // already stored there is allowed.
                if (this._data.IsUnique)
                {
                    this.CheckIsUnique(value, index);
                }
                this._data.Items[index] = value;
            }
        }

        /// <summary>
        /// The object members unbox with a (double) cast, so a boxed int throws
        /// InvalidCastException and null throws NullReferenceException instead of being converted.
        /// </summary>
        object IList.this[int index]
        {
            get => 
                this[index];
            set => 
                this[index] = (double) value;
        }

        /// <summary>
        /// Locking on Data means a list and any read-only wrapper of it share one lock object.
        /// </summary>
        public object SyncRoot =>
            this._data;

        /// <summary>
        /// Returns the index of the new item: Count++ yields the old count, so adding to a list of
        /// 3 returns 3 and leaves Count at 4.
        /// </summary>
        public virtual int Add(double value)
        {
            if (this._data.IsUnique)
            {
                this.CheckIsUnique(value);
            }
            int index = this._data.Count;
            // The array is full only when Count equals its length; growth then at least doubles
            // it, so repeated Adds reallocate rarely.
            if (index == this._data.Items.Length)
            {
                this._data.EnsureCapacity(index + 1);
            }
            this._data.Items[index] = value;
            return this._data.Count++;
        }

        int IList.Add(object value) => 
            this.Add((double) value);

        public virtual void AddRange(DoubleList collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            this.AddRangeInternal(collection._data.Items, collection.Count);
        }

        public virtual void AddRange(double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            this.AddRangeInternal(array, array.Length);
        }

        /// <summary>
        /// Searches only the first Count items. The result is meaningful only if that range is
        /// sorted with the same comparer; a miss returns the bitwise complement of the insertion
        /// point, as Array.BinarySearch does.
        /// </summary>
        public int BinarySearch(double value, IComparer comparer) => 
            Array.BinarySearch(this._data.Items, 0, this._data.Count, value, comparer);

        public int BinarySearch(int index, int count, double value, IComparer comparer)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            }
            // Example: with Count 10, index 8 and count 3 give 11 > 10, so the call throws.
            if (index + count > this._data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            return Array.BinarySearch(this._data.Items, index, count, value, comparer);
        }

        /// <summary>
        /// The used slots are zeroed but the array is kept, so Capacity does not change.
        /// </summary>
        public virtual void Clear()
        {
            if (this._data.Count != 0)
            {
                Array.Clear(this._data.Items, 0, this._data.Count);
                this._data.Count = 0;
            }
        }

        /// <summary>
        /// The clone gets its own array sized to Count and keeps IsUnique, so edits to the clone do
        /// not affect this list.
        /// </summary>
        public virtual object Clone()
        {
            DoubleList list = new DoubleList(this._data.Count);
            Array.Copy(this._data.Items, 0, list._data.Items, 0, this._data.Count);
            list._data.Count = this._data.Count;
            list._data.IsUnique = this._data.IsUnique;
            return list;
        }

        public bool Contains(double value) => 
            (this.IndexOf(value) >= 0);

        bool IList.Contains(object value) => 
            this.Contains((double) value);

        public void CopyTo(double[] array) => 
            ((ICollection) this).CopyTo(array, 0);

        public void CopyTo(double[] array, int arrayIndex) => 
            ((ICollection) this).CopyTo(array, arrayIndex);

        /// <summary>
        /// Writes Count values starting at arrayIndex, once CheckTargetArray has confirmed the
        /// target is one-dimensional and long enough.
        /// </summary>
        void System.Collections.ICollection.CopyTo(Array array, int arrayIndex)
        {
            this._data.CheckTargetArray(array, arrayIndex);
            Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
        }

        /// <summary>
        /// The enumerator reads the shared Data live, not a snapshot of the values.
        /// </summary>
        public IdoubleEnumerator GetEnumerator() => 
            new Enumerator(this._data);

        IEnumerator IEnumerable.GetEnumerator() => 
            (IEnumerator) this.GetEnumerator();

        /// <summary>
        /// Matching uses exact ==, so IndexOf and Contains never find NaN, and a unique list
        /// accepts any number of NaN values.
        /// </summary>
        public int IndexOf(double value)
        {
            int count = this._data.Count;
            double[] items = this._data.Items;
            for (int i = 0; i < count; i++)
            {
                if (value == items[i])
                {
                    return i;
                }
            }
            return -1;
        }

        int IList.IndexOf(object value) => 
            this.IndexOf((double) value);

        public virtual void Insert(int index, double value)
        {
            int count = this._data.Count;
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (index > count)
            {
                throw new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
            }
            if (this._data.IsUnique)
            {
                this.CheckIsUnique(value);
            }
            // Growth happens before the shift, so the one-slot move below always has a free slot
            // at the end.
            if (count == this._data.Items.Length)
            {
                this._data.EnsureCapacity(count + 1);
            }
            // Items from index to the end move up one slot; inserting at index == Count is an
            // append and moves nothing.
            if (index < count)
            {
                Array.Copy(this._data.Items, index, this._data.Items, index + 1, count - index);
            }
            this._data.Items[index] = value;
            this._data.Count++;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, (double) value);
        }

        /// <summary>
        /// The wrapper shares this collection's Data, so later changes to the source show through
        /// it, while every mutator on the wrapper throws NotSupportedException.
        /// </summary>
        public static DoubleList ReadOnly(DoubleList collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            return new ReadOnlyList(collection._data);
        }

        /// <summary>
        /// Only the first matching item is removed; a value that is not present is ignored.
        /// </summary>
        public void Remove(double value)
        {
            int index = this.IndexOf(value);
            if (index >= 0)
            {
                this.RemoveAt(index);
            }
        }

        void IList.Remove(object value)
        {
            this.Remove((double) value);
        }

        public virtual void RemoveAt(int index)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (index >= this._data.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
            }
            // Count is lowered first, then the tail shifts down one slot and the freed last slot
            // is reset. Example: Count 5, index 1 gives Count 4, items 2..4 move to 1..3, and slot
            // 4 becomes 0.0.
            int count = this._data.Count - 1;
            this._data.Count = count;
            double[] items = this._data.Items;
            if (index < count)
            {
                Array.Copy(items, index + 1, items, index, count - index);
            }
            items[count] = 0.0;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            }
            if (index + count > this._data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            if (count != 0)
            {
                // Example: Count 10, index 2, count 3 gives Count 7; items 5..9 move to 2..6, and
                // slots 7..9 are cleared.
                this._data.Count -= count;
                if (index < this._data.Count)
                {
                    Array.Copy(this._data.Items, index + count, this._data.Items, index, this._data.Count - index);
                }
                Array.Clear(this._data.Items, this._data.Count, count);
            }
        }

        public virtual void Reverse()
        {
            if (this._data.Count > 1)
            {
                Array.Reverse(this._data.Items, 0, this._data.Count);
            }
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            }
            if (index + count > this._data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            // Ranges shorter than two items are left untouched.
            if ((count > 1) && (this._data.Count > 1))
            {
                Array.Reverse(this._data.Items, index, count);
            }
        }

        public virtual void Sort()
        {
            if (this._data.Count > 1)
            {
                // Only the first Count items are sorted, so the unused tail of the array stays out
                // of the sort.
                Array.Sort<double>(this._data.Items, 0, this._data.Count);
            }
        }

        public virtual void Sort(IComparer comparer)
        {
            if (this._data.Count > 1)
            {
                Array.Sort(this._data.Items, 0, this._data.Count, comparer);
            }
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
            }
            if (index + count > this._data.Count)
            {
                throw new ArgumentException("Arguments denote invalid range of elements.");
            }
            if ((count > 1) && (this._data.Count > 1))
            {
                Array.Sort(this._data.Items, index, count, comparer);
            }
        }

        /// <summary>
        /// Returns a new array of exactly Count items, independent of the list.
        /// </summary>
        public double[] ToArray()
        {
            double[] array = new double[this._data.Count];
            Array.Copy(this._data.Items, array, this._data.Count);
            return array;
        }

        /// <summary>
        /// Shrinks the array to hold exactly Count items through SetCapacity.
        /// </summary>
        public virtual void TrimToSize()
        {
            this._data.SetCapacity(this._data.Count);
        }

        /// <summary>
        /// Scans ordered pairs (i, j) with j != i. At the first pair whose values are NearEqual
        /// within tolerance, it removes the item at j, keeps the one at i and returns true; it
        /// returns false when no such pair remains. Each call restarts from the beginning.
        /// </summary>
        private bool removeFirstDuplicate(double tolerance)
        {
            for (int i = 0; i < this.Count; i ++)
            {
                for (int j = 0; j < this.Count; j++)
                {
                    if (j != i)
                    {
                        if (Util.NearEqual(this[i], this[j], tolerance))
                        {
                            this.RemoveAt(j);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Repeats removeFirstDuplicate until no near-equal pair is left, but stops without further
        /// checks after 10000 removals. On a ReadOnlyList the removal path throws as soon as a pair
        /// is found.
        /// </summary>
        public void RemoveDuplicates(double tolerance)
        {

            int wdSecu = 10000;
            while (this.removeFirstDuplicate(tolerance))
            {
                wdSecu--;
                if (wdSecu <= 0)
                    return;
            }
        }

        /// <summary>
        /// Shared by the copying constructor, the array constructor and both AddRange overloads. It
        /// appends the first count items of array after the current items, growing the array at
        /// most once.
        /// </summary>
        void AddRangeInternal(double[] array, int count)
        {
            if (count != 0)
            {
                // Every incoming value is checked against the existing items and the earlier
                // incoming values before anything is copied, so a rejected range adds nothing.
                if (this._data.IsUnique)
                {
                    for (int i = 0; i < count; i++)
                    {
                        double value = array[i];
                        this.CheckIsUnique(value);
                        for (int j = 0; j < i; j++)
                            if (array[j] == value) throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
                    }
                }
                // Example: Count 10 in 16 slots plus 20 new items needs 30, so EnsureCapacity(30)
                // doubles the array to 32.
                if ((this._data.Count + count) > this._data.Items.Length)
                {
                    this._data.EnsureCapacity(this._data.Count + count);
                }
                Array.Copy(array, 0, this._data.Items, this._data.Count, count);
                this._data.Count += count;
            }
        }

        /// <summary>
        /// Walks from the last item down. IndexOf returns the first match, so a result below i
        /// means an equal value sits earlier; for [1, 2, 1], i = 2 finds 1 at index 0 and throws.
        /// </summary>
        void CheckUnique()
        {
            double[] items = this._data.Items;
            for (int i = this._data.Count - 1; i > 0; i--)
            {
                if (this.IndexOf(items[i]) < i)
                {
                    throw new InvalidOperationException("Collection cannot contain duplicate elements.");
                }
            }
        }

        /// <summary>
        /// Used by Add, Insert and AddRangeInternal. It throws NotSupportedException, unlike the
        /// InvalidOperationException raised by CheckUnique.
        /// </summary>
        void CheckIsUnique(double value)
        {
            if (this.IndexOf(value) >= 0)
            {
                throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
            }
        }

        void CheckIsUnique(double value, int index)
        {
            int found = this.IndexOf(value);
            if ((found >= 0) && (found != index))
            {
                throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
            }
        }

        /// <summary>
        /// Its fields are public so that the list, its read-only wrapper and the enumerator can all
        /// work on one shared instance.
        /// </summary>
        [Serializable]
        [NineRays.Obfuscator.NotObfuscate]
        sealed class Data
        {
            [NineRays.Obfuscator.NotObfuscate]
            public const int DefaultCapacity = 0x10;
            [NineRays.Obfuscator.NotObfuscate]
            public double[] Items;
            [NineRays.Obfuscator.NotObfuscate]
            public int Count;
            [NineRays.Obfuscator.NotObfuscate]
            public bool IsUnique;

            /// <summary>
            /// An empty list may be copied to index 0 of any array, even one of length zero.
            /// Otherwise arrayIndex must lie inside the array and leave at least Count slots; for
            /// example, Count 5, length 10 and arrayIndex 6 leave only 4 slots and throw.
            /// </summary>
            public void CheckTargetArray(Array array, int arrayIndex)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array");
                }
                if (array.Rank > 1)
                {
                    throw new ArgumentException("Argument cannot be multidimensional.", "array");
                }
                if ((arrayIndex != 0) || (this.Count != 0))
                {
                    if (arrayIndex < 0)
                    {
                        throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
                    }
                    if (arrayIndex >= array.Length)
                    {
                        throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
                    }
                    if (this.Count > (array.Length - arrayIndex))
                    {
                        throw new ArgumentException("Argument section must be large enough for collection.", "array");
                    }
                }
            }

            /// <summary>
            /// Grows to double the current length, or to 16 from an empty array, unless minimum
            /// asks for more. Example: length 16 with minimum 17 gives 32; length 16 with minimum
            /// 40 gives 40.
            /// </summary>
            public void EnsureCapacity(int minimum)
            {
                int capacity = (this.Items.Length == 0) ? DefaultCapacity : (this.Items.Length * 2);
                if (capacity < minimum)
                {
                    capacity = minimum;
                }
                this.SetCapacity(capacity);
            }

            /// <summary>
            /// Reallocates only when the length actually changes, copying the first Count values
            /// into the new array.
            /// </summary>
            public void SetCapacity(int capacity)
            {
                if (capacity != this.Items.Length)
                {
                    if (capacity == 0)
                    {
                        this.Items = new double[0x10];
                    }
                    else
                    {
                        double[] items = new double[capacity];
                        Array.Copy(this.Items, items, this.Count);
                        this.Items = items;
                    }
                }
            }
        }

        /// <summary>
        /// Captures Count when created and on Reset. MoveNext throws if Count has changed since
        /// then, while Current checks the index against the live Count.
        /// </summary>
        [Serializable]
        sealed class Enumerator : IdoubleEnumerator, IEnumerator
        {
            readonly Data _data;
            int _length;
            int _index;

            internal Enumerator(DoubleList.Data data)
            {
                this._data = data;
                this._length = data.Count;
                this._index = -1;
            }

            public double Current
            {
                get
                {
                    if ((this._index < 0) || (this._index >= this._data.Count))
                    {
                        throw new InvalidOperationException("Enumerator is not on a collection element.");
                    }
                    return this._data.Items[this._index];
                }
            }

            object IEnumerator.Current =>
                this.Current;

            public bool MoveNext()
            {
                if (this._length != this._data.Count)
                {
                    throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
                }
                // The index is pre-incremented, so the first call moves from -1 to 0 and the call
                // after the last item returns false.
                return (++this._index < this._length);
            }

            public void Reset()
            {
                this._length = this._data.Count;
                this._index = -1;
            }
        }

        

        /// <summary>
        /// Every virtual mutator is overridden to throw NotSupportedException. Non-virtual members
        /// that reach a mutator, such as Remove through RemoveAt, also throw whenever they would
        /// change something, and reads go to the shared Data.
        /// </summary>
        sealed class ReadOnlyList : DoubleList
        {
            public ReadOnlyList(DoubleList.Data data) : base(data)
            {
            }

            public override int Capacity
            {
                get => 
                    base.Capacity;
                set
                {
                    throw new NotSupportedException("Read-only collections cannot be modified.");
                }
            }

            public override bool IsFixedSize =>
                true;

            public override bool IsReadOnly =>
                true;

            public override bool IsUnique
            {
                get => 
                    base.IsUnique;
                set
                {
                    throw new NotSupportedException("Read-only collections cannot be modified.");
                }
            }

            public override double this[int index]
            {
                get => 
                    base[index];
                set
                {
                    throw new NotSupportedException("Read-only collections cannot be modified.");
                }
            }

            public override int Add(double value)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void AddRange(DoubleList collection)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void AddRange(double[] array)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Clear()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            /// <summary>
            /// Copies the values through the base Clone and wraps the copy, so the result is
            /// read-only but no longer tied to the source list.
            /// </summary>
            public override object Clone() => 
                new DoubleList.ReadOnlyList(((DoubleList) base.Clone())._data);

            public override void Insert(int index, double value)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void RemoveAt(int index)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void RemoveRange(int index, int count)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Reverse()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Reverse(int index, int count)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort(IComparer comparer)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void Sort(int index, int count, IComparer comparer)
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }

            public override void TrimToSize()
            {
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }
        }
    }
}
