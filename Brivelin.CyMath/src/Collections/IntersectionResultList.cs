/*
 * A growable, array-backed list of IntersectionResult items that implements
 * IIntersectionResultList and ICloneable, with optional rejection of duplicates. All state lives
 * in a nested Data object that holds the item array, the live count and the uniqueness flag. The
 * list, its enumerators and any view made by ReadOnly hold references to that same Data object, so
 * they all see one set of items. Mutators validate their arguments, run the uniqueness checks when
 * IsUnique is set, grow the array through EnsureCapacity, then shift or copy items and adjust
 * Count. ReadOnlyList overrides each virtual mutator to throw and lets reads fall through to the
 * base class.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Holds the array, count and uniqueness flag in one object so that wrappers and enumerators
	/// can share them by reference.
	/// </summary>
	[Serializable]
	public class IntersectionResultList : IIntersectionResultList, ICloneable
	{
		// Internal sub-class
		[Serializable]
    [NineRays.Obfuscator.NotObfuscateAttribute]
		private sealed class Data
		{
			// Public constants
      [NineRays.Obfuscator.NotObfuscateAttribute]
      public const int DefaultCapacity = 16;

			// Public data fields
      [NineRays.Obfuscator.NotObfuscateAttribute]
      public IntersectionResult[] Items; // array of items
      /// <summary>
      /// Number of live slots at the front of Items; Clear, RemoveAt and RemoveRange set the slots
      /// they vacate to null.
      /// </summary>
      [NineRays.Obfuscator.NotObfuscateAttribute]
      public int Count;                  // count of items
      /// <summary>
      /// When true, Add, Insert, the indexer setter and Wrap reject any value that IndexOf already
      /// finds in the list.
      /// </summary>
      [NineRays.Obfuscator.NotObfuscateAttribute]
      public bool IsUnique;              // enforce unique items

			// Public methods
			public void CheckTargetArray(Array array, int arrayIndex)
			{
					// Null array
					if (array == null) {
						// Runs before Array.Copy in ICollection.CopyTo so that a bad target fails
						// with this library's argument exceptions rather than a partial copy.
						throw new BaseArgumentNullException("array");
					}

					// Multidimensional
					if (array.Rank > 1) {
						throw new BaseArgumentException(
								"Argument cannot be multidimensional.", "array");
					}

					// Check bounds
					if (arrayIndex == 0 && Count == 0) {
						// An empty list may be copied to index 0 of any single-dimension array,
						// even a zero-length one, which the arrayIndex >= array.Length test below
						// would otherwise reject.
						return;
					}
					if (arrayIndex < 0) {
						throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex,
								"Argument cannot be negative.");
					}
					if (arrayIndex >= array.Length) {
						throw new BaseArgumentException(
								"Argument must be less than array length.", "arrayIndex");
					}
					// Example: with array.Length 10 and arrayIndex 7 only 3 slots remain, so a
					// Count of 4 is rejected.
					if (Count > array.Length - arrayIndex) {
						throw new BaseArgumentException(
								"Argument section must be large enough for collection.", "array");
					}
			}

			/// <summary>
			/// Growth rule: an empty array jumps to DefaultCapacity, any other array doubles, and
			/// the result is raised to minimum if doubling is not enough. Example: Length 16 and
			/// minimum 17 give 32; Length 16 and minimum 50 give 50.
			/// </summary>
			public void EnsureCapacity(int minimum)
			{
					// Calculate new size
					int size = (Items.Length == 0 ? DefaultCapacity : Items.Length * 2);
					if (size < minimum) {
						size = minimum;
					}
					SetCapacity(size);
			}

			/// <summary>
			/// Reallocates to exactly the requested size and keeps the first Count items. Every
			/// shown caller passes a value of at least Count.
			/// </summary>
			public void SetCapacity(int capacity)
			{
					// No change
					if (capacity == Items.Length) {
						return;
					}

					// Set new capacity
					if (capacity == 0) {
						// A request for zero yields a fresh DefaultCapacity array instead of an
						// empty one. Count is 0 whenever this branch is reached from the shown
						// callers, so no items are dropped.
						Items = new IntersectionResult[DefaultCapacity];
					}
					else {
						IntersectionResult[] array = new IntersectionResult[capacity];
						Array.Copy(Items, array, Count);
						Items = array;
					}
			}
		}

		// Internal sub-class
		[Serializable]
		private sealed class Enumerator : IIntersectionResultEnumerator
		{
			// Private data fields
			private readonly Data _data;  // list data
			/// <summary>
			/// Snapshot of Count taken at construction and at Reset. MoveNext compares it with the
			/// live count.
			/// </summary>
			private int _count;           // count of items
			private int _index;           // item index

			// Constructors
			internal Enumerator(Data data)
			{
					_data = data;
					_count = data.Count;
					// Starting at -1 puts the enumerator before the first item, so Current throws
					// until MoveNext has been called.
					_index = -1;
			}

			// Public properties
			public IntersectionResult Current
			{
					get {
						// Checked against the live count, so Current throws if items were removed
						// after the last MoveNext.
						if (_index < 0 || _index >= _data.Count) {
							throw new InvalidOperationException(
									"Enumerator is not on a collection element.");
						}
						return _data.Items[_index];
					}
			}

			// Implicit properties
			object IEnumerator.Current
			{
					get {
						return Current;
					}
			}

			// Public methods
			public bool MoveNext()
			{
					// Check for collection modification
					if (_count != _data.Count) {
						// Only a change in Count is detected here. Replacing an item through the
						// indexer, or a sort, leaves Count unchanged, and the next MoveNext
						// succeeds.
						throw new InvalidOperationException(
								"Enumerator invalidated by modification to collection.");
					}

					// Advance
					_index++;

					// Test end
					return (_index < _count);
			}

			public void Reset()
			{
					// Taking a new count snapshot lets enumeration restart cleanly after the list
					// has changed size.
					_count = _data.Count;
					_index = -1;
			}
		}

		// Internal sub-class
		private sealed class ReadOnlyList : IntersectionResultList
		{
			// Constructors
			public ReadOnlyList(Data data) : base(data)
			{
			}

			// Public properties
			public override int Capacity
			{
					// The wrapper shares Data with its source, so the base getters report the
					// source's current state.
					get {
						return base.Capacity;
					}
					set {
						throw new BaseNotSupportedException(
								"Read-only collections cannot be modified.");
					}
			}
			public override bool IsFixedSize
			{
					get {
						return true;
					}
			}
			public override bool IsReadOnly
			{
					get {
						return true;
					}
			}
			public override bool IsUnique
			{
					get {
						return base.IsUnique;
					}
					set {
						throw new BaseNotSupportedException(
								"Read-only collections cannot be modified.");
					}
			}
			public override IntersectionResult this[int index]
			{
					get {
						return base[index];
					}
					set {
						throw new BaseNotSupportedException(
								"Read-only collections cannot be modified.");
					}
			}

			// Public methods
			public override int Add(IntersectionResult value)
			{
					// Throwing here keeps the shared Data untouched. Every mutating override in
					// this class follows the same pattern.
					throw new BaseNotSupportedException(
							"Read-only collections cannot be modified.");
			}
			public override void AddRange(IntersectionResultList collection)
			{
					throw new BaseNotSupportedException(
							"Read-only collections cannot be modified.");
			}
			public override void AddRange(IntersectionResult[] array)
			{
					throw new BaseNotSupportedException(
							"Read-only collections cannot be modified.");
			}
			public override void Clear()
			{
					throw new BaseNotSupportedException(
							"Read-only collections cannot be modified.");
			}
			public override Object Clone()
			{
					// base.Clone builds a new, independent Data object, so the returned read-only
					// list no longer follows the original list.
					IntersectionResultList clone = (IntersectionResultList)base.Clone();
					return new ReadOnlyList(clone._data);
			}
			public override void Insert(int index, IntersectionResult value)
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
			public override void Sort(IComparer comparer)
			{
					throw new BaseNotSupportedException(
							"Read-only collections cannot be modified.");
			}
			public override void Sort(int index, int count, IComparer comparer)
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

		// Private data fields
    [NineRays.Obfuscator.NotObfuscateAttribute]
    private readonly Data _data;

		// Private constructors
    private IntersectionResultList(Data data)
    {
        // Adopts an existing Data object without copying it; ReadOnlyList uses this to share
        // storage with its source.
        _data = data;
    }

		// Public constructors
    public IntersectionResultList()
    {
        _data = new Data();
        // Preallocates DefaultCapacity slots so that the first sixteen Add calls need no
        // reallocation.
        _data.Items = new IntersectionResult[Data.DefaultCapacity];
    }

    public IntersectionResultList(int capacity)
    {
        if (capacity < 0) {
          throw new BaseArgumentOutOfRangeException("capacity", capacity,
              "Argument cannot be negative.");
        }
        _data = new Data();
        // A capacity of zero is allowed; on the first Add, EnsureCapacity then picks
        // DefaultCapacity.
        _data.Items = new IntersectionResult[capacity];
    }

    public IntersectionResultList(IntersectionResultList collection)
    {
        if (collection == null) {
          throw new BaseArgumentNullException("collection");
        }
        _data = new Data();
        _data.Items = new IntersectionResult[collection.Count];
        // The new Data has IsUnique false, so Wrap skips the duplicate checks. The array is sized
        // exactly to the source count, so no growth happens.
        Wrap(collection._data.Items, collection.Count);
    }

    public IntersectionResultList(IntersectionResult[] array)
    {
        if (array == null) {
          throw new BaseArgumentNullException("array");
        }
        _data = new Data();
        _data.Items = new IntersectionResult[array.Length];
        Wrap(array, array.Length);
    }

		// Public interface properties
    public virtual int Capacity
    {
        get {
          return _data.Items.Length;
        }
        set {
          // Shrinking below Count would drop live items, so it is rejected before SetCapacity
          // runs.
          if (value < _data.Count) {
            throw new BaseArgumentOutOfRangeException("Capacity", value,
                "Value cannot be less than Count.");
          }
          _data.SetCapacity(value);
        }
    }

    public int Count
    {
        get {
          return _data.Count;
        }
    }

    public virtual bool IsFixedSize
    {
        get {
          return false;
        }
    }

    public virtual bool IsReadOnly
    {
        get {
          return false;
        }
    }

    public bool IsSynchronized
    {
        get {
          return false;
        }
    }

    public virtual bool IsUnique
    {
        get {
          return _data.IsUnique;
        }
        set {
          // Turning uniqueness on first scans the existing items; if a duplicate is found the
          // exception leaves the flag false.
          if (value == _data.IsUnique) {
            return;
          }
          if (value) {
            CheckUnique();
          }
          _data.IsUnique = value;
        }
    }

    public virtual IntersectionResult this[int index]
    {
        get {
          if (index < 0) {
            throw new BaseArgumentOutOfRangeException("index", index,
                "Argument cannot be negative.");
          }
          if (index >= _data.Count) {
            throw new BaseArgumentOutOfRangeException("index", index,
                "Argument must be less than Count.");
          }
          return _data.Items[index];
        }
        set {
          if (index < 0) {
            throw new BaseArgumentOutOfRangeException("index", index,
                "Argument cannot be negative.");
          }
          if (index >= _data.Count) {
            throw new BaseArgumentOutOfRangeException("index", index,
                "Argument must be less than Count.");
          }
          // Passing the index lets an item be reassigned to its own slot without counting as a
          // duplicate of itself.
          if (_data.IsUnique) {
            CheckUnique(value, index);
          }
          _data.Items[index] = value;
        }
    }

    // Implicit interface properties
    object IList.this[int index]
    {
        get {
          return this[index];
        }
        set {
          // The cast throws InvalidCastException for a value of another type; null passes through.
          this[index] = (IntersectionResult)value;
        }
    }

    public object SyncRoot
    {
        get {
          // Returns the shared Data object, so read-only views of this list report the same
          // SyncRoot.
          return _data;
        }
    }

		// Public interface methods
    public virtual int Add(IntersectionResult value)
    {
        if (_data.IsUnique) {
          CheckUnique(value);
        }

        // Expand if necessary
        int index = _data.Count;
        // Grows only when every slot is used. Example: Count 16 in a 16-slot array grows the array
        // to 32 before the store.
        if (index == _data.Items.Length) {
          _data.EnsureCapacity(index + 1);
        }

        // Add to collection
        _data.Items[index] = value;
        // The post-increment returns the slot the value was stored in and then counts it.
        return _data.Count++;
    }

    int IList.Add(object value)
    {
        return Add((IntersectionResult)value);
    }

    public virtual void AddRange(IntersectionResultList collection)
    {
        if (collection == null) {
          throw new BaseArgumentNullException("collection");
        }
        Wrap(collection._data.Items, collection.Count);
    }

    public virtual void AddRange(IntersectionResult[] array)
    {
        if (array == null) {
          throw new BaseArgumentNullException("array");
        }
        Wrap(array, array.Length);
    }

    public int BinarySearch(IntersectionResult value, IComparer comparer)
    {
        // Searches only the live range. The result is meaningful only if that range is sorted by
        // the same comparer; a negative result follows the Array.BinarySearch convention.
        return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
    }

    public int BinarySearch(int index, int count, IntersectionResult value,
        IComparer comparer)
    {
        if (index < 0) {
          throw new BaseArgumentOutOfRangeException("index", index,
              "Argument cannot be negative.");
        }
        if (count < 0) {
          throw new BaseArgumentOutOfRangeException("count", count,
              "Argument cannot be negative.");
        }
        // Example: with Count 5, index 3 and count 3 reach position 6 and are rejected.
        if (index + count > _data.Count) {
          throw new BaseArgumentException("Arguments denote invalid range of elements.");
        }
        return Array.BinarySearch(_data.Items, index, count, value, comparer);
    }

    public virtual void Clear()
    {
        if (_data.Count == 0) {
          return;
        }
        // Nulls the used slots so the list stops referencing removed items; the capacity is kept.
        Array.Clear(_data.Items, 0, _data.Count);
        _data.Count = 0;
    }

    public virtual Object Clone()
    {
        // Shallow copy: the clone shares the item objects and keeps the IsUnique flag. Its
        // capacity equals Count, which is zero for an empty list.
        IntersectionResultList clone = new IntersectionResultList(_data.Count);
        Array.Copy(_data.Items, 0, clone._data.Items, 0, _data.Count);
        clone._data.Count = _data.Count;
        clone._data.IsUnique = _data.IsUnique;
        return clone;
    }

    public bool Contains(IntersectionResult value)
    {
        return ((IndexOf(value) >= 0));
    }

    bool IList.Contains(object value)
    {
        return Contains((IntersectionResult)value);
    }

    /// <summary>
    /// Deep copy: each non-null item is cloned through its own Clone method, and null slots stay
    /// null.
    /// </summary>
    public IntersectionResultList Copy()
    {
        // Allocate new collection
        int count = _data.Count;
        IntersectionResultList result = new IntersectionResultList(count);

        // Copy new items
        IntersectionResult[] source = _data.Items;
        IntersectionResult[] target = result._data.Items;
        for (int i = 0; i < count; i++) {
          if (source[i] != null) {
            target[i] = (IntersectionResult)source[i].Clone();
          }
        }
        result._data.Count = count;

        // Return result
        return result;
    }

    public void CopyTo(IntersectionResult[] array)
    {
        ((ICollection)this).CopyTo(array, 0);
    }

    public void CopyTo(IntersectionResult[] array, int arrayIndex)
    {
        ((ICollection)this).CopyTo(array, arrayIndex);
    }

    void ICollection.CopyTo(Array array, int arrayIndex)
    {
        _data.CheckTargetArray(array, arrayIndex);
        // Copies Count items only; the spare capacity beyond Count is never written to the target.
        Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
    }

    public IIntersectionResultEnumerator GetEnumerator()
    {
        // Each enumerator reads the live Data object, so changes to the list during enumeration
        // are visible through it.
        return new Enumerator(_data);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return (IEnumerator)GetEnumerator();
    }

    public int IndexOf(IntersectionResult value)
    {
        int count = _data.Count;
        IntersectionResult[] items = _data.Items;
        // Null is searched for separately. Other values are matched with the == operator, which
        // compares references unless IntersectionResult defines it otherwise.
        if (value == null) {
          for (int i = 0; i < count; i++) {
            if (items[i] == null) {
              return i;
            }
          }
          return -1;
        }
        for (int i = 0; i < count; i++) {
          if (value == items[i]) {
            return i;
          }
        }
        return -1;
    }

    int IList.IndexOf(object value)
    {
        return IndexOf((IntersectionResult)value);
    }

    public virtual void Insert(int index, IntersectionResult value)
    {
        int count = _data.Count;
        if (index < 0) {
          throw new BaseArgumentOutOfRangeException("index", index,
              "Argument cannot be negative.");
        }
        if (index > count) {
          throw new BaseArgumentOutOfRangeException("index", index,
              "Argument cannot exceed Count.");
        }
        // Uniqueness is checked before growing or shifting, so a rejected insert leaves the list
        // unchanged.
        if (_data.IsUnique) {
          CheckUnique(value);
        }

        // Expand if necessary
        if (count == _data.Items.Length) {
          _data.EnsureCapacity(count + 1);
        }

        // Insert item in collection
        if (index < count) {
          // Opens a gap at index. Example: with Count 5 and index 2, items 2 to 4 move to slots 3
          // to 5.
          Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
        }
        _data.Items[index] = value;
        _data.Count++;
    }

    void IList.Insert(int index, object value)
    {
        Insert(index, (IntersectionResult)value);
    }

    public static IntersectionResultList ReadOnly(IntersectionResultList collection)
    {
        if (collection == null) {
          throw new BaseArgumentNullException("collection");
        }
        // Returns a live view over the same Data object, not a snapshot; later changes to the
        // source show through it.
        return new ReadOnlyList(collection._data);
    }

    public void Remove(IntersectionResult value)
    {
        int index = IndexOf(value);
        if (index >= 0) {
          // Only the first match found by IndexOf is removed; an absent value is silently ignored.
          RemoveAt(index);
        }
    }

    void IList.Remove(object value)
    {
        Remove((IntersectionResult)value);
    }

    public virtual void RemoveAt(int index)
    {
        if (index < 0) {
          throw new BaseArgumentOutOfRangeException("index", index,
              "Argument cannot be negative.");
        }
        if (index >= _data.Count) {
          throw new BaseArgumentOutOfRangeException("index", index,
              "Argument must be less than Count.");
        }

        // Shift items and clear junk
        int count = --_data.Count;
        IntersectionResult[] items = _data.Items;
        if (index < count) {
          Array.Copy(items, index + 1, items, index, count - index);
        }
        items[count] = null;
    }

    public virtual void RemoveRange(int index, int count)
    {
        if (index < 0) {
          throw new BaseArgumentOutOfRangeException("index", index,
              "Argument cannot be negative.");
        }
        if (count < 0) {
          throw new BaseArgumentOutOfRangeException("count", count,
              "Argument cannot be negative.");
        }
        if (index + count > _data.Count) {
          throw new BaseArgumentException("Arguments denote invalid range of elements.");
        }

        // Check for no work
        if (count == 0) {
          return;
        }

        // Remove items and clear junk
        _data.Count -= count;
        if (index < _data.Count) {
          Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
        }
        Array.Clear(_data.Items, _data.Count, count);
    }

    public virtual void Reverse()
    {
        if (_data.Count > 1) {
          Array.Reverse(_data.Items, 0, _data.Count);
        }
    }

    public virtual void Reverse(int index, int count)
    {
        if (index < 0) {
          throw new BaseArgumentOutOfRangeException("index", index,
              "Argument cannot be negative.");
        }
        if (count < 0) {
          throw new BaseArgumentOutOfRangeException("count", count,
              "Argument cannot be negative.");
        }
        if (index + count > _data.Count) {
          throw new BaseArgumentException("Arguments denote invalid range of elements.");
        }
        // Ranges of zero or one item are already in reversed order, so no call is made for them.
        if (count > 1 && _data.Count > 1) {
          Array.Reverse(_data.Items, index, count);
        }
    }

    public virtual void Sort()
    {
        if (_data.Count > 1) {
          // Without a comparer, Array.Sort relies on the items' IComparable implementation and
          // throws if they lack one.
          Array.Sort(_data.Items, 0, _data.Count);
        }
    }

    public virtual void Sort(IComparer comparer)
    {
        if (_data.Count > 1) {
          Array.Sort(_data.Items, 0, _data.Count, comparer);
        }
    }

    public virtual void Sort(int index, int count, IComparer comparer)
    {
        if (index < 0) {
          throw new BaseArgumentOutOfRangeException("index", index,
              "Argument cannot be negative.");
        }
        if (count < 0) {
          throw new BaseArgumentOutOfRangeException("count", count,
              "Argument cannot be negative.");
        }
        if (index + count > _data.Count) {
          throw new BaseArgumentException("Arguments denote invalid range of elements.");
        }
        if (count > 1 && _data.Count > 1) {
          Array.Sort(_data.Items, index, count, comparer);
        }
    }

    public IntersectionResult[] ToArray()
    {
        // Copy items into new array
        IntersectionResult[] array = new IntersectionResult[_data.Count];
        // The result is sized to Count, so the spare capacity is not included.
        Array.Copy(_data.Items, array, _data.Count);
        return array;
    }

    public virtual void TrimToSize()
    {
        // Shrinks the array to Count; for an empty list SetCapacity gives DefaultCapacity slots
        // rather than zero.
        _data.SetCapacity(_data.Count);
    }

		// Private methods
    private void Wrap(IntersectionResult[] items, int count)
    {
        // Check for no work
        if (count == 0) {
          // Returning early on an empty source skips both the duplicate checks and any
          // reallocation.
          return;
        }

        // Detect duplicates
        if (_data.IsUnique) {
          // Each incoming item is checked against the existing items and against the incoming
          // items before it. All checks finish before any copy, so a duplicate leaves the list
          // unchanged.
          for (int i = 0; i < count; i++) {
            CheckUnique(items[i]);
            for (int j = 0; j < i; j++) {
              if (items[j] == items[i]) throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
            }
          }
        }

        // Expand if necessary
        if (_data.Count + count > _data.Items.Length) {
          // Grows once for the whole batch. Example: Count 10 in 16 slots plus 40 items gives 50
          // slots.
          _data.EnsureCapacity(_data.Count + count);
        }

        // Add items to collection
        Array.Copy(items, 0, _data.Items, _data.Count, count);
        _data.Count += count;
    }

    private void CheckUnique()
    {
        IntersectionResult[] items = _data.Items;
        // Scans from the end down to index 1; IndexOf returning a smaller index means an earlier
        // duplicate exists. Index 0 has nothing before it.
        for (int i = _data.Count - 1; i > 0; i--) {
          if (IndexOf(items[i]) < i) {
            throw new InvalidOperationException(
              "Collection cannot contain duplicate elements.");
          }
        }
    }

    private void CheckUnique(IntersectionResult item)
    {
        // Used by Add, Insert and Wrap: any existing match, at any position, is a duplicate.
        if (IndexOf(item) >= 0) {
          throw new BaseNotSupportedException(
            "Unique collections cannot contain duplicate elements.");
        }
    }

    private void CheckUnique(IntersectionResult item, int index)
    {
        // A match at the target index itself is allowed, because that slot is the one being
        // overwritten.
        int i = IndexOf(item);
        if (i >= 0 && i != index) {
          throw new BaseNotSupportedException(
              "Unique collections cannot contain duplicate elements.");
        }
    }
	}
}
