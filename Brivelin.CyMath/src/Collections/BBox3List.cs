/*
 * Keeps BBox3 references in a growable array and exposes them through a typed list API plus the
 * non-generic IList and ICollection members, which cast and forward to the typed ones. All state
 * sits in one nested Data object: the backing array, the live element count and an optional
 * uniqueness flag. Enumerators and read-only wrappers hold that same Data object, so they see
 * later changes made through the owning list. Growth runs through Data.EnsureCapacity and
 * Data.SetCapacity. When the uniqueness flag is set, every insertion path checks for duplicates
 * before it changes anything, and it compares elements by reference identity.
 */
#region Using Directives

using System;
using System.Collections;
using NineRays.Obfuscator;

using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

#endregion

namespace Brivelin.CyMath.Collections {
  //##################################################################################################################
  /// <summary>
  /// Represents typesafe collection of objects of type <see cref="BBox3"/>.
  /// </summary>
  //##################################################################################################################
  [Serializable]
  public class BBox3List : IBBox3List {
    //==================================================================================================================
    #region Data and constructors
    //==================================================================================================================

    [NotObfuscate]
    private readonly Data _data;

    /// <summary Constructor used to create read-only instances. />
    private BBox3List(Data data) {
      // Stores the given Data without copying it, so the new instance and whoever supplied the
      // Data share one array, count and flag; the read-only wrapper is built this way.
      this._data = data;
    }

    /// <summary> Initializes a new instance of the <see cref="BBox3List"/> class 
    /// that is empty and has the default initial capacity. </summary>
    public BBox3List() {
      this._data = new Data();
      // Starts with DefaultCapacity (16) slots, so the first 16 Add calls never reallocate.
      this._data.Items = new BBox3[Data.DefaultCapacity];
    }

    /// <summary> Initializes a new instance of the <see cref="BBox3List"/> class 
    /// that is empty and has the specified initial capacity. </summary>
    /// <param name="capacity"> The number of elements that the new list can 
    /// initially store. </param>
    /// <exception cref="BaseArgumentOutOfRangeException">
    /// Argument cannot be negative.</exception>
    public BBox3List(int capacity) {
      // A capacity of zero is accepted; the first Add then goes through EnsureCapacity, which
      // grows an empty array to DefaultCapacity.
      if (capacity < 0) {
        throw new BaseArgumentOutOfRangeException("capacity", capacity,
          "Argument cannot be negative.");
      }
      this._data = new Data();
      // IsUnique starts false here and in every public constructor, so a new list accepts
      // duplicates until the flag is turned on.
      this._data.Items = new BBox3[capacity];
    }

    /// <summary> Initializes a new instance of the <see cref="BBox3List"/> class 
    /// that contains the specified collection. </summary>
    /// <param name="collection"> A <see cref="BBox3List"/> whose elements 
    /// are copied to the new list. </param>
    /// <exception cref="BaseArgumentNullException"><paramref name="collection"/> 
    /// is null.</exception>
    public BBox3List(BBox3List collection) {
      if (collection == null) {
        throw new BaseArgumentNullException("collection");
      }
      this._data = new Data();
      // The array is sized to exactly the source count, so AddRangeCore below never has to grow
      // it.
      this._data.Items = new BBox3[collection.Count];
      // Only the first Count slots of the source array are read; its spare capacity is ignored,
      // and its IsUnique flag is not carried over.
      AddRangeCore(collection._data.Items, collection.Count);
    }

    /// <summary> Initializes a new instance of the <see cref="BBox3List"/> class 
    /// that contains the specified array. </summary>
    /// <param name="array">A <see cref="BBox3"/> array whose elements 
    /// are copied to the new list.</param>
    /// <exception cref="BaseArgumentNullException">
    /// <paramref name="array"/> is null.</exception>
    public BBox3List(BBox3[] array) {
      if (array == null) {
        throw new BaseArgumentNullException("array");
      }
      this._data = new Data();
      // An empty source array gives a zero-length backing array, and AddRangeCore returns at once
      // for a count of zero.
      this._data.Items = new BBox3[array.Length];
      AddRangeCore(array, array.Length);
    }

    #endregion // Data and constructors

    //==================================================================================================================
    #region Properties
    //==================================================================================================================

    /// <inheritdoc/>
    public virtual int Capacity {
      get { return this._data.Items.Length; }
      set {
        // Shrinking below Count would drop live elements, so it is refused; a value equal to Count
        // is allowed.
        if (value < this._data.Count) {
          throw new BaseArgumentOutOfRangeException("Capacity", value,
            "Value cannot be less than Count.");
        }
        // SetCapacity copies the live elements into a new array of the requested size, and does
        // nothing when the size is unchanged.
        this._data.SetCapacity(value);
      }
    }

    /// <inheritdoc/>
    public int Count {
      get { return this._data.Count; }
    }

    /// <inheritdoc/>
    public virtual bool IsFixedSize {
      get { return false; }
    }

    /// <inheritdoc/>
    public virtual bool IsReadOnly {
      get { return false; }
    }

    /// <inheritdoc/>
    public bool IsSynchronized {
      get { return false; }
    }

    /// <inheritdoc/>
    public virtual bool IsUnique {
      get { return this._data.IsUnique; }
      set {
        // Setting the same value is a no-op, so no duplicate scan runs.
        if (value == this._data.IsUnique) return;

        // When uniqueness is switched on, the current contents are scanned first; if duplicates
        // exist the scan throws and the flag stays false.
        if (value) CheckIsUnique();
        this._data.IsUnique = value;
      }
    }

    /// <inheritdoc/>
    public virtual BBox3 this[int index] {
      get {
        // Index checks run against Count, not against the array length, so spare slots beyond
        // Count can never be read or written.
        if (index < 0) {
          throw new BaseArgumentOutOfRangeException("index", index,
            "Argument cannot be negative.");
        }
        if (index >= this._data.Count) {
          throw new BaseArgumentOutOfRangeException("index", index,
            "Argument must be less than Count.");
        }

        return this._data.Items[index];
      }
      set {
        if (index < 0) {
          throw new BaseArgumentOutOfRangeException("index", index,
            "Argument cannot be negative.");
        }
        if (index >= this._data.Count) {
          throw new BaseArgumentOutOfRangeException("index", index,
            "Argument must be less than Count.");
        }

        // Passing the index lets a value that already sits at this same position be assigned
        // again, while a match at any other position is rejected.
        if (this._data.IsUnique) CheckIsUnique(value, index);

        this._data.Items[index] = value;
      }
    }

    /// <summary>
    /// Non-generic access casts to BBox3, so a value of another type fails with
    /// InvalidCastException before the list changes.
    /// </summary>
    object IList.this[int index] {
      get { return this[index]; }
      set { this[index] = (BBox3)value; }
    }

    /// <inheritdoc/>
    public object SyncRoot {
      // Returns the shared Data object, so the list, its read-only wrappers and its enumerators
      // all report the same lock object.
      get { return this._data; }
    }

    #endregion // Properties

    //==================================================================================================================
    #region Methods
    //==================================================================================================================

    /// <inheritdoc/>
    public virtual int Add(BBox3 value) {
      // The duplicate check runs before any slot is written, so a rejected value leaves the list
      // unchanged.
      if (this._data.IsUnique) CheckIsUnique(value);

      int count = this._data.Count;
      if (count == this._data.Items.Length) {
        // Growth happens only when the array is completely full; for example, Count 16 with 16
        // slots grows to 32.
        this._data.EnsureCapacity(count + 1);
      }
      this._data.Items[count] = value;
      // Post-increment returns the old count, which is the index of the new element: with Count 3
      // the value goes into slot 3, 3 is returned, and Count becomes 4.
      return this._data.Count++;
    }

    int IList.Add(object value) {
      return Add((BBox3)value);
    }

    /// <inheritdoc/>
    public virtual void AddRange(BBox3List collection) {
      // Only the live part of the other list is appended, and it is read straight from its backing
      // array.
      if (collection == null) {
        throw new BaseArgumentNullException("collection");
      }
      // Passing the list itself also works: the source array reference is taken before any growth,
      // so the copy still reads the original elements.
      AddRangeCore(collection._data.Items, collection.Count);
    }

    /// <inheritdoc/>
    public virtual void AddRange(BBox3[] array) {
      if (array == null) {
        throw new BaseArgumentNullException("array");
      }
      AddRangeCore(array, array.Length);
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public int BinarySearch(BBox3 value, IComparer comparer) {
      // Searches only the live range. The result follows Array.BinarySearch: the index when found,
      // otherwise the bitwise complement of the insertion point. It is meaningful only if the list
      // is sorted by the same comparer.
      return Array.BinarySearch(this._data.Items, 0, this._data.Count, value,
          comparer);
    }

    /// <inheritdoc/>
    public int BinarySearch(int index, int count, BBox3 value,
      IComparer comparer) {

      if (index < 0) {
        throw new BaseArgumentOutOfRangeException("index", index,
          "Argument cannot be negative.");
      }
      if (count < 0) {
        throw new BaseArgumentOutOfRangeException("count", count,
          "Argument cannot be negative.");
      }
      // Together with the two sign checks, this keeps the range inside the live elements; for
      // example, with Count 5, index 3 and count 3 the range is rejected.
      if (index + count > this._data.Count) {
        throw new BaseArgumentException(
          "Arguments denote invalid range of elements.");
      }

      // The index returned is relative to the whole list, not to the searched range.
      return Array.BinarySearch(this._data.Items, index, count,
        value, comparer);
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public virtual void Clear() {
      // An empty list is left alone, so clearing it costs nothing.
      if (this._data.Count == 0) return;

      // Nulls the used slots so the removed boxes are no longer referenced, but the capacity stays
      // as it is.
      Array.Clear(this._data.Items, 0, this._data.Count);
      this._data.Count = 0;
    }

    /// <inheritdoc/>
    public virtual object Clone() {
      // The clone gets exactly Count slots, so its capacity may be smaller than this list's
      // capacity.
      var copy = new BBox3List(this._data.Count);

      // Shallow copy: both lists then refer to the same BBox3 instances, unlike Copy, which clones
      // each element.
      Array.Copy(this._data.Items, 0, copy._data.Items, 0, this._data.Count);
      copy._data.Count = this._data.Count;
      // Uniqueness carries over to the clone; duplicates cannot be present, because the source
      // kept the same rule.
      copy._data.IsUnique = this._data.IsUnique;

      return copy;
    }

    /// <inheritdoc/>
    public bool Contains(BBox3 value) {
      // Membership is decided by IndexOf, so it is by reference identity.
      return IndexOf(value) >= 0;
    }

    bool IList.Contains(object value) {
      return Contains((BBox3)value);
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public BBox3List Copy() {
      // Deep copy: each element is replaced by its own Clone result, so later changes to the
      // copied boxes do not reach this list.
      int count = this._data.Count;
      var copy = new BBox3List(count);

      BBox3[] source = this._data.Items;
      BBox3[] target = copy._data.Items;
      for (int i = 0; i < count; i ++) {
        // Null entries stay null in the copy, because there is no object to clone.
        if (source[i] != null) {
          target[i] = (BBox3)source[i].Clone();
        }
      }
      // Count is set only after all slots are filled. IsUnique keeps its default of false in the
      // copy.
      copy._data.Count = count;

      return copy;
    }

    /// <inheritdoc/>
    public void CopyTo(BBox3[] array) {
      ((ICollection)this).CopyTo(array, 0);
    }

    /// <inheritdoc/>
    public void CopyTo(BBox3[] array, int arrayIndex) {
      ((ICollection)this).CopyTo(array, arrayIndex);
    }

    void ICollection.CopyTo(Array array, int arrayIndex) {
      // Validates the target first, so a bad target throws before any element is written.
      this._data.CheckTargetArray(array, arrayIndex);
      // Copies only the live elements; target slots past arrayIndex + Count are left as they were.
      Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public IBBox3Enumerator GetEnumerator() {
      // The enumerator takes the shared Data, not a snapshot of the elements, so it reads the live
      // array.
      return new Enumerator(this._data);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      // Enumerator implements IEnumerator, so this cast succeeds for the object GetEnumerator
      // returns.
      return (IEnumerator)GetEnumerator();
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public int IndexOf(BBox3 value) {
      int count = this._data.Count;
      // The array and count are read once, before both loops.
      BBox3[] Items = this._data.Items;

      // A null value matches the first null slot.
      if (value == null) {
        for (int i = 0; i < count; i++) {
          if (Items[i] == null) return i;
        }
        return -1;
      }
      for (int i = 0; i < count; i++) {
        // The casts to object force a reference comparison, so a distinct instance never matches,
        // whatever its equality members say. Uniqueness checks rely on this too.
        if ((object)value == (object)Items[i]) return i;
      }
      return -1;
    }

    int IList.IndexOf(object value) {
      return IndexOf((BBox3)value);
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public virtual void Insert(int index, BBox3 value) {
      int count = this._data.Count;

      if (index < 0) {
        throw new BaseArgumentOutOfRangeException("index", index,
          "Argument cannot be negative.");
      }
      if (index > count) {
        throw new BaseArgumentOutOfRangeException("index", index,
          "Argument cannot exceed Count.");
      }
      // Checked before the array grows or shifts, so a rejected duplicate leaves capacity and
      // contents as they were.
      if (this._data.IsUnique) CheckIsUnique(value);

      // Grows before shifting, because the shift needs one free slot past the end.
      if (count == this._data.Items.Length) {
        this._data.EnsureCapacity(count + 1);
      }
      if (index < count) {
        // Moves the tail up by one to open a slot; for example, with Count 4 and index 1, three
        // elements move from slots 1 to 3 into slots 2 to 4. At index == Count nothing moves, and
        // this acts as an append.
        Array.Copy(this._data.Items, index, this._data.Items, index + 1,
            count - index);
      }
      this._data.Items[index] = value;
      this._data.Count++;
    }

    void IList.Insert(int index, object value) {
      Insert(index, (BBox3)value);
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public static BBox3List ReadOnly(BBox3List collection) {
      if (collection == null) {
        throw new BaseArgumentNullException("collection");
      }
      // The wrapper shares the source's Data, so later changes made through the original list are
      // visible through it; it is a view, not a copy.
      return new ReadOnlyBBox3List(collection._data);
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public void Remove(BBox3 value) {
      // Only the first match by reference is removed; later duplicates stay.
      int index = IndexOf(value);
      if (index >= 0) {
        RemoveAt(index);
      }
    }

    void IList.Remove(object value) {
      Remove((BBox3)value);
    }

    /// <inheritdoc/>
    public virtual void RemoveAt(int index) {
      if (index < 0) {
        throw new BaseArgumentOutOfRangeException("index", index,
          "Argument cannot be negative.");
      }
      if (index >= this._data.Count) {
        throw new BaseArgumentOutOfRangeException("index", index,
          "Argument must be less than Count.");
      }

      // Count is reduced first, so count now indexes the last live slot, which the shift leaves
      // vacant.
      int count = --this._data.Count;
      BBox3[] Items = this._data.Items;
      if (index < count) {
        // Closes the gap; for example, with Count 5 and index 1, count becomes 4 and the three
        // elements in slots 2 to 4 move down to slots 1 to 3.
        Array.Copy(Items, index + 1, Items, index, count - index);
      }
      // Nulls the freed tail slot, so the array keeps no reference to the removed element and
      // every slot past Count stays null.
      Items[count] = null;
    }

    /// <inheritdoc/>
    public virtual void RemoveRange(int index, int count) {
      if (index < 0) {
        throw new BaseArgumentOutOfRangeException("index", index,
          "Argument cannot be negative.");
      }
      if (count < 0) {
        throw new BaseArgumentOutOfRangeException("count", count,
          "Argument cannot be negative.");
      }
      if (index + count > this._data.Count) {
        throw new BaseArgumentException(
          "Arguments denote invalid range of elements.");
      }

      // A zero-length range passes validation and does nothing, even at index == Count.
      if (count == 0) return;

      // Count is reduced first, so afterwards it equals the number of elements that remain.
      this._data.Count -= count;
      if (index < this._data.Count) {
        // Moves the elements after the range down over it; for example, with Count 10, index 2 and
        // count 3, Count becomes 7 and the five elements in slots 5 to 9 move to slots 2 to 6.
        Array.Copy(this._data.Items, index + count, this._data.Items, index, this._data.Count - index);
      }
      // Nulls the count slots now past the end (7 to 9 in that example), keeping the tail of the
      // array empty.
      Array.Clear(this._data.Items, this._data.Count, count);
    }

    //------------------------------------------------------------------------------------------------------------------

    /// <inheritdoc/>
    public virtual void Reverse() {
      if (this._data.Count > 1) {
        Array.Reverse(this._data.Items, 0, this._data.Count);
      }
    }

    /// <inheritdoc/>
    public virtual void Reverse(int index, int count) {
      if (index < 0) {
        throw new BaseArgumentOutOfRangeException("index", index,
          "Argument cannot be negative.");
      }
      if (count < 0) {
        throw new BaseArgumentOutOfRangeException("count", count,
          "Argument cannot be negative.");
      }
      if (index + count > this._data.Count) {
        throw new BaseArgumentException(
          "Arguments denote invalid range of elements.");
      }

      // A range of zero or one element is already its own reverse, so no call is made.
      if (count > 1 && this._data.Count > 1) {
        Array.Reverse(this._data.Items, index, count);
      }
    }

    /// <inheritdoc/>
    public virtual void Sort() {
      if (this._data.Count > 1) {
        // Without a comparer, Array.Sort uses each element's IComparable implementation and throws
        // InvalidOperationException if the elements lack one. The sort is not stable.
        Array.Sort(this._data.Items, 0, this._data.Count);
      }
    }

    /// <inheritdoc/>
    public virtual void Sort(IComparer comparer) {
      if (this._data.Count > 1) {
        // Only the live range is sorted, so the null slots past Count never reach the comparer.
        Array.Sort(this._data.Items, 0, this._data.Count, comparer);
      }
    }

    /// <inheritdoc/>
    public virtual void Sort(int index, int count, IComparer comparer) {
      if (index < 0) {
        throw new BaseArgumentOutOfRangeException("index", index,
          "Argument cannot be negative.");
      }
      if (count < 0) {
        throw new BaseArgumentOutOfRangeException("count", count,
          "Argument cannot be negative.");
      }
      if (index + count > this._data.Count) {
        throw new BaseArgumentException(
          "Arguments denote invalid range of elements.");
      }

      if (count > 1 && this._data.Count > 1) {
        // The range is validated above against Count, so the sort never touches spare slots.
        Array.Sort(this._data.Items, index, count, comparer);
      }
    }

    public BBox3[] ToArray() {
      // The result has exactly Count slots and holds the same BBox3 references, not clones.
      var array = new BBox3[this._data.Count];
      Array.Copy(this._data.Items, (Array)array, this._data.Count);
      return array;
    }

    /// <inheritdoc/>
    public virtual void TrimToSize() {
      // Cuts capacity down to Count. Through SetCapacity, a Count of zero yields DefaultCapacity
      // slots rather than an empty array.
      this._data.SetCapacity(this._data.Count);
    }

    #endregion // Methods

    //==================================================================================================================
    #region Implementation
    //==================================================================================================================

    private void AddRangeCore(BBox3[] array, int count) {
      // Nothing to add; this also keeps empty sources from reaching the growth logic.
      if (count == 0) return;

      // When uniqueness is on, every incoming element is checked against the current contents and
      // against the incoming elements before it. All checks finish before anything is copied, so a
      // duplicate anywhere leaves the list unchanged.
      if (this._data.IsUnique) {
        for (int i = 0; i < count; i++) {
          CheckIsUnique(array[i]);
          // This inner loop catches duplicates inside the source itself; for example, [a, b, a]
          // fails at i = 2, because slot 0 refers to the same object.
          for (int j = 0; j < i; j++)
            if ((object)array[j] == (object)array[i]) throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
        }
      }

      // Grows only when the combined size exceeds the array; EnsureCapacity then picks the larger
      // of double the size and the exact need.
      if (this._data.Count + count > this._data.Items.Length) {
        this._data.EnsureCapacity(this._data.Count + count);
      }
      // One block copy appends all elements after the current live range.
      Array.Copy(array, 0, this._data.Items, this._data.Count, count);
      this._data.Count += count;
    }

    //------------------------------------------------------------------------------------------------------------------

    private void CheckIsUnique() {
      BBox3[] Items = this._data.Items;
      // Walks from the last element down to slot 1; slot 0 cannot have an earlier duplicate.
      for (int index = this._data.Count - 1; index > 0; index--) {
        // IndexOf returns the first occurrence, so a result below the current position means an
        // earlier slot refers to the same object; for example, in [a, b, a], position 2 finds a at
        // 0. The scan cost grows with the square of Count.
        if (IndexOf(Items[index]) < index) {
          throw new InvalidOperationException(
            "Collection cannot contain duplicate elements.");
        }
      }
    }

    private void CheckIsUnique(BBox3 value) {
      if (IndexOf(value) >= 0) {
        throw new BaseNotSupportedException(
          "Unique collections cannot contain duplicate elements.");
      }
    }

    private void CheckIsUnique(BBox3 value, int index) {
      // The search covers the whole live range, including the slot about to be overwritten.
      int found = IndexOf(value);
      // Only a match at a different position counts as a duplicate.
      if (found >= 0 && found != index) {
        throw new BaseNotSupportedException(
          "Unique collections cannot contain duplicate elements.");
      }
    }

    #endregion // Implementation

    //==================================================================================================================
    #region Nested data class
    //==================================================================================================================

    /// <summary Private class that provides actual data and functionality for 
    /// list containers />
    [Serializable, NotObfuscate]
    private sealed class Data {
      //================================================================================================================
      #region Data
      //================================================================================================================

      [NotObfuscate]
      public const int DefaultCapacity = 16;

      /// <summary>
      /// Backing array; only slots below Count hold live elements, and the removal paths null the
      /// slots they free.
      /// </summary>
      [NotObfuscate]
      public BBox3[] Items;
      /// <summary>
      /// Number of live elements, always between zero and Items.Length; enumerators compare it to
      /// detect changes.
      /// </summary>
      [NotObfuscate]
      public int Count;
      /// <summary>
      /// When true, every insertion path rejects a value that is already present by reference.
      /// </summary>
      [NotObfuscate]
      public bool IsUnique;

      #endregion // Data

      //================================================================================================================
      #region Methods
      //================================================================================================================

      public void CheckTargetArray(Array array, int arrayIndex) {
        if (array == null) {
          throw new BaseArgumentNullException("array");
        }
        if (array.Rank > 1) {
          throw new BaseArgumentException(
            "Argument cannot be multidimensional.", "array");
        }
        // Copying an empty list to the start of a target is allowed before the index checks, so
        // even a zero-length array is accepted.
        if (arrayIndex == 0 && Count == 0) return;

        if (arrayIndex < 0) {
          throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex,
              "Argument cannot be negative.");
        }
        if (arrayIndex >= array.Length) {
          throw new BaseArgumentException(
            "Argument must be less than array length.", "arrayIndex");
        }
        // The target must have room from arrayIndex onward; for example, a length-5 array with
        // arrayIndex 3 holds only two elements, so a Count of 3 is rejected.
        if (Count > array.Length - arrayIndex) {
          throw new BaseArgumentException(
            "Argument section must be large enough for collection.", "array");
        }
      }

      public void EnsureCapacity(int minimum) {
        // An empty array grows to DefaultCapacity, otherwise the array doubles, which keeps
        // repeated single adds at amortized constant cost.
        int capacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
        // A bulk add that needs more than double gets exactly what it needs; for example, 16 slots
        // needing 40 give 40, not 32.
        if (capacity < minimum) capacity = minimum;

        SetCapacity(capacity);
      }

      public void SetCapacity(int capacity) {
        // The same size means nothing to do, which avoids a needless copy.
        if (capacity == Items.Length) return;

        // A request for zero slots allocates DefaultCapacity slots; no element is lost, because
        // callers never ask for fewer slots than Count.
        if (capacity == 0) {
          Items = new BBox3[DefaultCapacity];
          return;
        }

        var array = new BBox3[capacity];
        // Only the live elements are copied, so the new array's tail starts out null.
        Array.Copy(Items, array, Count);
        Items = array;
      }

      #endregion // Methods
    }

    #endregion // Nested classes
    //==================================================================================================================
    #region Nested types for read-only wrappers
    //==================================================================================================================

    /// <summary> Implements the collection enumerator capable of preserving
    /// modification invalidation. </summary>
    [Serializable]
    private sealed class Enumerator : IBBox3Enumerator, IEnumerator {
      //================================================================================================================
      #region Enumerator Data and constructor
      //================================================================================================================

      /// <summary Associated collection data />
      private readonly Data _data;
      /// <summary>
      /// Count at the moment of creation or the last Reset, used to detect changes during
      /// enumeration.
      /// </summary>
      private int _count;
      /// <summary>
      /// Starts at -1, before the first element, so the first MoveNext lands on index 0.
      /// </summary>
      private int _index;

      internal Enumerator(Data data) {
        this._data = data;
        // Only a change in Count is detected; replacing an element through the indexer or
        // reordering the list does not invalidate the enumerator.
        this._count = data.Count;
        this._index = -1;
      }

      #endregion // Enumerator Data and constructor

      //================================================================================================================
      #region Enumerator Properties and methods
      //================================================================================================================

      public BBox3 Current {
        get {
          // The bounds use the live Count, so Current throws before the first MoveNext, after the
          // end, and when the list has shrunk under the enumerator.
          if (this._index < 0 || this._index >= this._data.Count) {
            throw new InvalidOperationException(
              "Enumerator is not on a collection element.");
          }
          return this._data.Items[this._index];
        }
      }

      object IEnumerator.Current {
        get { return Current; }
      }

      public bool MoveNext() {
        // Any Add, Insert, Remove or Clear made through the list or another view of the same Data
        // changes Count and makes the next MoveNext throw.
        if (this._count != this._data.Count) {
          throw new InvalidOperationException(
            "Enumerator invalidated by modification to collection.");
        }
        // Advances first and then tests, so the return is false once the index passes the snapshot
        // count and stays false on later calls.
        return ++this._index < this._count;
      }

      /// <inheritdoc/>    
      public void Reset() {
        // Takes a new count snapshot, so an enumerator invalidated by a change can be used again
        // after Reset.
        this._count = this._data.Count;
        this._index = -1;
      }

      #endregion // Enumerator Properties and methods
    }

    //==================================================================================================================
    /// <summary Provides read-only functionality for collections />
    private sealed class ReadOnlyBBox3List : BBox3List {
      //================================================================================================================
      #region Wrapper Data and constructor
      //================================================================================================================

      public ReadOnlyBBox3List(Data data)
        : base(data) {
      }

      #endregion // Wrapper Data and constructor

      //================================================================================================================
      #region Wrapper Properties and methods
      //================================================================================================================

      /// <inheritdoc/>
      public override int Capacity {
        get { return base.Capacity; }
        set {
          // Every member that would change the shared Data is overridden to throw, so the wrapper
          // cannot alter the list it wraps. Reading members and Copy, ToArray and enumeration are
          // inherited unchanged.
          throw new BaseNotSupportedException(
            "Read-only collections cannot be modified.");
        }
      }

      /// <inheritdoc/>
      public override bool IsFixedSize {
        get { return true; }
      }

      /// <inheritdoc/>
      public override bool IsReadOnly {
        get { return true; }
      }

      /// <inheritdoc/>
      public override bool IsUnique {
        get { return base.IsUnique; }
        set {
          throw new BaseNotSupportedException(
            "Read-only collections cannot be modified.");
        }
      }

      /// <inheritdoc/>
      public override BBox3 this[int index] {
        get { return base[index]; }
        set {
          throw new BaseNotSupportedException(
            "Read-only collections cannot be modified.");
        }
      }

      /// <inheritdoc/>
      public override int Add(BBox3 value) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void AddRange(BBox3List collection) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void AddRange(BBox3[] array) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void Clear() {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override object Clone() {
        // The base Clone makes an independent, writable copy with its own Data, including the
        // IsUnique flag.
        var v = (BBox3List)base.Clone();
        // Wrapping the copy's Data gives a read-only clone that no longer follows changes to the
        // original list.
        return new ReadOnlyBBox3List(v._data);
      }

      /// <inheritdoc/>
      public override void Insert(int index, BBox3 value) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void RemoveAt(int index) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void RemoveRange(int index, int count) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void Reverse() {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void Reverse(int index, int count) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void Sort() {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void Sort(IComparer comparer) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void Sort(int index, int count, IComparer comparer) {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      /// <inheritdoc/>
      public override void TrimToSize() {
        throw new BaseNotSupportedException(
          "Read-only collections cannot be modified.");
      }

      #endregion // Wrapper Properties and methods
    }

    #endregion // Nested types
  }
}
