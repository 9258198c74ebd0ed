using System;
using System.Collections;
using System.Collections.Generic;

using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

using NineRays.Obfuscator;

namespace Brivelin.CyMath.Collections
{
  /// <summary>
  /// Represents a strongly typed list of objects that can be accessed by index. Provides methods to search, sort, and manipulate lists.
  /// </summary>
  [Serializable]
  public class Rect2List : IRect2List, IRect2Collection, IList, ICollection, IEnumerable, System.ICloneable
  {
    #region Data

    // NOTE:  This is a code generated file.  If you need to change the implementation of this type, edit 
    // the template or the code generator itself.

    /// <summary>
    /// Represents the inline data fields for the Rect2List type.
    /// </summary>
    [Serializable]
    [NotObfuscate]
    private sealed class Data
    {
      /// <summary>
      /// The default capacity for an Rect2List when not otherwise specified.
      /// </summary>
      [NotObfuscate]
      public const int DefaultCapacity = 16;

      /// <summary>
      /// The items stored in the list. This array is grown as needed.
      /// </summary>
      [NotObfuscate]
      public Rect2[] Items;

      /// <summary>
      /// The number of items stored in the list.
      /// </summary>
      [NotObfuscate]
      public int Count;

      /// <summary>
      /// Whether or not the list contains only unique items.
      /// </summary>
      [NotObfuscate]
      public bool IsUnique;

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
        // An empty list may be copied to index 0 of any array, including one of length zero, which
        // the later arrayIndex < Length check would otherwise reject.
        if (arrayIndex == 0 && this.Count == 0)
        {
          return;
        }
        if (arrayIndex < 0)
        {
          throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
        }
        if (arrayIndex >= array.Length)
        {
          throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
        }
        // Ensures the Count elements fit between arrayIndex and the end of the array. For example,
        // Count 3 into length 5 is allowed at index 2 but rejected at index 3.
        if (this.Count > array.Length - arrayIndex)
        {
          throw new BaseArgumentException("Argument section must be large enough for collection.", "array");
        }
      }

      public void EnsureCapacity(int minimum)
      {
        // Growth doubles the current length, or starts at DefaultCapacity from an empty array, so
        // repeated Adds cost amortised constant time. For example, a length of 16 needing 17 grows
        // to 32, and a requested minimum larger than double wins.
        int capacity = (this.Items.Length == 0) ? Rect2List.Data.DefaultCapacity : (this.Items.Length * 2);
        if (capacity < minimum)
        {
          capacity = minimum;
        }
        this.SetCapacity(capacity);
      }

      public void SetCapacity(int capacity)
      {
        if (capacity == this.Items.Length)
        {
          return;
        }
        // A requested capacity of zero, for example from TrimToSize on an empty list, allocates
        // DefaultCapacity slots instead of an empty array.
        if (capacity == 0)
        {
          this.Items = new Rect2[Rect2List.Data.DefaultCapacity];
          return;
        }

        Rect2[] array = new Rect2[capacity];
        // Only the first Count slots are copied, so slots beyond Count never carry stale
        // references into the new array.
        System.Array.Copy(this.Items, array, this.Count);
        this.Items = array;
      }

    }
    /// <summary>
    /// The inline data fields for this collection.
    /// </summary>
    [NotObfuscate]
    private readonly Rect2List.Data _data;
    #endregion

    #region Construction

    private Rect2List(Rect2List.Data data)
    {
      this._data = data;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Rect2List"/> class that is empty and has the 
    /// default initial capacity.
    /// </summary>
    public Rect2List()
    {
      this._data = new Rect2List.Data();
      this._data.Items = new Rect2[Rect2List.Data.DefaultCapacity];
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Rect2List"/> class that is empty and has the 
    /// specified initial capacity.
    /// </summary>
    /// <param name="capacity">The number of elements that the new list can initially store.</param>
    /// <exception cref="ArgumentOutOfRangeException">The <paramref name="capacity"/> is negative.</exception>
    public Rect2List(int capacity)
    {
      if (capacity < 0)
      {
        throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
      }

      this._data = new Rect2List.Data();
      this._data.Items = new Rect2[capacity];
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Rect2List"/> class that contains elements copied from 
    /// the specified list and has sufficient capacity to accommodate the number of elements copied.
    /// </summary>
    /// <param name="collection">The list whose elements are copied to the new list.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="collection"/> argument is <see langword="null"/>.</exception>
    public Rect2List(Rect2List collection)
    {
      if (collection == null)
      {
        throw new BaseArgumentNullException("collection");
      }

      this._data = new Rect2List.Data();
      // The initial capacity equals the source count exactly. A source count of zero gives a
      // zero-length array, which the first Add grows to DefaultCapacity.
      this._data.Items = new Rect2[collection.Count];
      // The source list's backing array may be longer than its Count, so only Count elements are
      // passed on.
      this.InsertRange(collection._data.Items, collection.Count);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Rect2List"/> class that contains elements copied from 
    /// the specified array and has sufficient capacity to accommodate the number of elements copied.
    /// </summary>
    /// <param name="array">The array whose elements are copied to the new list.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="array"/> argument is <see langword="null"/>.</exception>
    public Rect2List(Rect2[] array)
    {
      if (array == null)
      {
        throw new BaseArgumentNullException("array");
      }

      this._data = new Rect2List.Data();
      this._data.Items = new Rect2[array.Length];
      this.InsertRange(array, array.Length);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the number of elements that the list can contain without resizing.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"><see cref="Rect2List.Capacity"/> is set to a value that is less than <see cref="Rect2List.Count"/>.</exception>
    public virtual int Capacity
    {
      get { return this._data.Items.Length; }

      set
      {
        if (value < this._data.Count)
        {
          throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
        }

        this._data.SetCapacity(value);
      }
    }

    /// <summary>
    /// Gets the number of elements currently contained in the list.
    /// </summary>
    public int Count
    {
      get { return this._data.Count; }
    }

    /// <summary>
    /// Gets a value indicating whether the list has a fixed size.
    /// </summary>
    public virtual bool IsFixedSize
    {
      get { return false; }
    }

    /// <summary>
    /// Gets a value indicating whether the list is read-only.
    /// </summary>
    public virtual bool IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// Gets a value indicating whether access to the list is synchronized (thread-safe).
    /// </summary>
    public bool IsSynchronized
    {
      get { return false; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the list is composed only of unique items.
    /// </summary>
    public virtual bool IsUnique
    {
      get { return this._data.IsUnique; }

      set
      {
        if (value == this._data.IsUnique)
        {
          return;
        }

        if (value)
        {
          // Existing contents are validated before the flag is set, so a failed check leaves
          // IsUnique false. Turning the flag off never validates.
          this.EnsureIsUnique();
        }

        this._data.IsUnique = value;
      }
    }

    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the item to get or set.</param>
    /// <returns>The element at the specified index.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is outside the range of valid indexes for this collection.</exception>
    public virtual Rect2 this[int index]
    {
      get
      {
        if (index < 0)
        {
          throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
        }
        if (index >= this._data.Count)
        {
          throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
        }

        return this._data.Items[index];
      }

      set
      {
        if (index < 0)
        {
          throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
        }
        if (index >= this._data.Count)
        {
          throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
        }
        if (this._data.IsUnique)
        {
          this.EnsureIsUnique(value, index);
        }

        this._data.Items[index] = value;
      }
    }

    object IList.this[int index]
    {
      // Routes through the typed indexer, so range and uniqueness checks, and read-only overrides,
      // still apply. A value of the wrong type fails at the cast.
      get { return ((Rect2List)(this))[index]; }

      set { ((Rect2List)(this))[index] = (Rect2)value; }
    }

    /// <summary>
    /// Gets an object that can be used to synchronize access to the list.
    /// </summary>
    /// <remarks><see cref="Rect2List"/> doesn't support synchronization; this property returns 
    /// the list's internal data object.</remarks>
    public object SyncRoot
    {
      // Exposes the shared Data object, so a list and every read-only wrapper around it return the
      // same SyncRoot.
      get { return this._data; }
    }

    #region Polygone
    /// <summary>
    /// Gets total area of rectangles in list
    /// </summary>
    /// <value>Total area of rectangles</value>
    public double Area
    {
      get
      {
        double dblArea = 0.0;
        foreach (Rect2 rect in this)
          dblArea += rect.Area;
        return dblArea;
      }
    }

    /// <summary>
    /// Merges joinable pairs: for each item not yet consumed, every other item is tried with
    /// Combine, and each non-null result is queued while both inputs are queued for removal.
    /// Removals and additions are applied only after the scan, so indexes stay valid during the
    /// loops.
    /// </summary>
    public void CombineRectangles()
    {
      Rect2List lstNewRect = new Rect2List();
      Rect2List lstRemoveRect = new Rect2List();

      int nCount = this.Count;
      for (int i = 0; i < nCount; i++)
      {
        bool bFound = false;
        // Skips item i once it has already been merged with an earlier item. Item j is not checked
        // against this list, so one rectangle can be combined with several partners and both
        // orders of a pair can produce a result.
        foreach (Rect2 rect in lstRemoveRect)
          if (object.ReferenceEquals(rect, this[i]))
          {
            bFound = true;
            break;
          }

        if (!bFound)
        {
          for (int j = 0; j < nCount; j++)
          {
            if (i == j)
              continue;

            Rect2 rect1 = this[i];
            Rect2 rect2 = this[j];
            Rect2 rectNew = rect1.MergeWith(rect2);
            if (rectNew != null)
            {
              lstNewRect.Add(rectNew);
              lstRemoveRect.Add(rect1);
              lstRemoveRect.Add(rect2);
            }
          }
        }
      }

      // Each entry removes one matching reference; an entry that was queued more than once, or is
      // no longer present, finds nothing on later passes and is ignored by Remove.
      foreach (Rect2 rect in lstRemoveRect)
        this.Remove(rect);

      // The merged rectangles are appended after all removals, so they are not themselves merged
      // again in this call.
      AddRange(lstNewRect);
    }
    #endregion
    #endregion

    #region IRect2List Members

    /// <summary>
    /// Adds an object to the end of the list.
    /// </summary>
    /// <param name="value">The element to add to the list.</param>
    /// <returns>The index at which the <paramref name="value"/> has been added to the list.</returns>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
    /// <exception cref="NotSupportedException">The list is unique and already contains <paramref name="value"/>.</exception>
    public virtual int Add(Rect2 value)
    {
      if (this._data.IsUnique)
      {
        this.EnsureIsUnique(value);
      }

      int index = this._data.Count;
      // Grows only when the array is full, by asking for one more slot, so EnsureCapacity's
      // doubling decides the real new size.
      if (index == this._data.Items.Length)
      {
        this._data.EnsureCapacity(index + 1);
      }

      this._data.Items[index] = value;
      // Stores the item, then increments Count, and returns the index the item was stored at,
      // which is the old count.
      return this._data.Count++;
    }

    int IList.Add(object value)
    {
      return this.Add((Rect2)value);
    }

    /// <summary>
    /// Adds the elements of the specified list to the end of the list.
    /// </summary>
    /// <param name="collection">The list whose elements should be added to the end of the list.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="collection"/> argument is <see langword="null"/>.</exception>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
    /// <exception cref="NotSupportedException">The list is unique and already contains one or more of the elements being inserted.</exception>
    /// <exception cref="NotSupportedException">The list is unique and <paramref name="collection"/> contains duplicates.</exception>
    public virtual void AddRange(Rect2List collection)
    {
      if (collection == null)
      {
        throw new BaseArgumentNullException("collection");
      }

      this.InsertRange(collection._data.Items, collection.Count);
    }

    /// <summary> 
    /// Adds the elements of the specified array to the end of the list.
    /// </summary>
    /// <param name="array">The array whose elements should be added to the end of the list.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="array"/> argument is <see langword="null"/>.</exception>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
    /// <exception cref="NotSupportedException">The list is unique and already contains one or more of the elements being inserted.</exception>
    /// <exception cref="NotSupportedException">The list is unique and <paramref name="array"/> contains duplicates.</exception>
    public virtual void AddRange(Rect2[] array)
    {
      if (array == null)
      {
        throw new BaseArgumentNullException("array");
      }

      this.InsertRange(array, array.Length);
    }

    /// <summary>
    /// Searches a range of elements in the sorted list for an element using the specified comparer 
    /// and returns the zero-based index of the element.
    /// </summary>
    /// <param name="value">The object to locate.</param>
    /// <param name="comparer">The implementation to use when comparing elements
    /// - or -
    /// a null reference to use the default comparer
    /// <see cref="Comparer{T}.Default"/>
    /// .</param>
    /// <returns>The zero-based index of <paramref name="value"/> in the sorted list, if <paramref name="value"/> is found;
    /// otherwise, a negative number.</returns>
    /// <exception cref="InvalidOperationException">
    /// The default comparer <see cref="Comparer{T}.Default"/> cannot 
    /// find an implementation of the <see cref="IComparable{T}"/> generic interface or the IComparable interface for type Rect2.</exception>
    public int BinarySearch(Rect2 value, IComparer comparer)
    {
      // The search is limited to the first Count slots, so spare capacity slots are never
      // compared. The result follows Array.BinarySearch: when the value is not found, it is the
      // bitwise complement of the insertion point.
      return Array.BinarySearch(this._data.Items, 0, this._data.Count, value, comparer);
    }

    /// <summary>
    /// Searches a range of elements in the sorted list for an element using the specified comparer 
    /// and returns the zero-based index of the element.
    /// </summary>
    /// <param name="index">The zero-based starting index of the range to search.</param>
    /// <param name="count">The length of the range to search.</param>
    /// <param name="value">The object to locate.</param>
    /// <param name="comparer">The implementation to use when comparing elements
    /// - or -
    /// a null reference to use the default comparer
    /// <see cref="Comparer{T}.Default"/>
    /// </param>
    /// <returns>The zero-based index of <paramref name="value"/> in the sorted list, if <paramref name="value"/> is found;
    /// otherwise, a negative number.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> 
    /// is not in the range of valid indexes for this collection.
    /// - or - 
    /// <paramref name="count"/> is less than zero.
    /// </exception>
    /// <exception cref="ArgumentException"><paramref name="index"/> and <paramref name="count"/> do not denote 
    /// a valid range of elements in the list.</exception>
    /// <exception cref="InvalidOperationException">
    /// The default comparer <see cref="Comparer{T}.Default"/> cannot 
    /// find an implementation of the <see cref="IComparable{T}"/> generic interface or the IComparable interface for type Rect2.</exception>
    public int BinarySearch(int index, int count, Rect2 value, IComparer comparer)
    {
      if (index < 0)
      {
        throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
      }
      if (count < 0)
      {
        throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
      }
      if (index + count > this._data.Count)
      {
        throw new BaseArgumentException("Arguments denote invalid range of elements.");
      }

      return Array.BinarySearch(this._data.Items, index, count, value, comparer);
    }

    /// <summary>
    /// Removes all elements from the list.
    /// </summary>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
    public virtual void Clear()
    {
      if (this._data.Count == 0)
      {
        return;
      }

      // Only the used slots are cleared, so their references are released. The capacity is kept.
      Array.Clear(this._data.Items, 0, this._data.Count);
      this._data.Count = 0;
    }

    /// <summary>
    /// Creates a shallow copy of the list.
    /// </summary>
    /// <returns>A shallow copy of the list.</returns>
    public virtual object Clone()
    {
      // Shallow copy: the new list holds the same Rect2 references and keeps the IsUnique setting.
      Rect2List nClone = new Rect2List(this._data.Count);
      Array.Copy(this._data.Items, 0, nClone._data.Items, 0, this._data.Count);
      nClone._data.Count = this._data.Count;
      nClone._data.IsUnique = this._data.IsUnique;
      return nClone;
    }

    /// <summary>
    /// Determines whether an element is in the list.
    /// </summary>
    /// <param name="value">The object to locate in the list.</param>
    /// <returns>
    /// <see langword="true"/> if <paramref name="value"/> is found in the list; 
    /// otherwise <see langword="false"/>.
    /// </returns>
    public bool Contains(Rect2 value)
    {
      return this.IndexOf(value) >= 0;
    }

    bool IList.Contains(object value)
    {
      return this.Contains((Rect2)value);
    }

    /// <summary>
    /// Creates new list and copies elements from the original list.
    /// </summary>
    /// <returns>A new list that contains copy of original list elements.</returns>
    public Rect2List Copy()
    {
      int nCount = this._data.Count;
      Rect2List nClone = new Rect2List(nCount);

      Rect2[] nOriginalItems = this._data.Items;
      Rect2[] nCloneItems = nClone._data.Items;

      // Deep copy: each non-null item is cloned and null slots stay null. Unlike Clone, the
      // IsUnique flag is not carried over.
      for (int i = 0; i < nCount; ++i)
      {
        if (nOriginalItems[i] != null)
          nCloneItems[i] = (Rect2)nOriginalItems[i].Clone();
      }

      nClone._data.Count = nCount;
      return nClone;
    }

    /// <summary>
    /// Copies the entire list to a compatible one-dimensional array, starting at the beginning of the target array.
    /// </summary>
    /// <param name="array">The one-dimensional array that is the destination of the elements copied from the list. The array must have zero-based indexing.</param>
    /// <exception cref="ArgumentNullException"><paramref name="array"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentException"><paramref name="array"/> is multidimensional.</exception>
    /// <exception cref="ArgumentException">The number of elements in the source <see cref="Rect2List"/> is greater than the available space in the destination <paramref name="array"/>.</exception>
    public void CopyTo(Rect2[] array)
    {
      ((ICollection)(this)).CopyTo(array, 0);
    }

    /// <summary>
    /// Copies the entire list to a compatible one-dimensional array, starting at the specified index of the target array.
    /// </summary>
    /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from the list. The array must have zero-based indexing.</param>
    /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
    /// <exception cref="ArgumentNullException"><paramref name="array"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentException"><paramref name="array"/> is multidimensional.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than zero.</exception>
    /// <exception cref="ArgumentException"><paramref name="array"/> is too small.</exception>
    public void CopyTo(Rect2[] array, int arrayIndex)
    {
      ((ICollection)(this)).CopyTo(array, arrayIndex);
    }

    void ICollection.CopyTo(Array array, int arrayIndex)
    {
      this._data.CheckTargetArray(array, arrayIndex);
      Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
    }

    /// <summary>
    /// Gets enumerator for this list.
    /// </summary>
    /// <returns>Enumerator for this list.</returns>
    public IRect2Enumerator GetEnumerator()
    {
      return new Enumerator(this._data);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return (IEnumerator)this.GetEnumerator();
    }

    /// <summary>
    /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire list.
    /// </summary>
    /// <param name="value">The object to locate in the list.</param>
    /// <returns>The zero-based index of the first occurrence of <paramref name="value"/> in the entire list, if found; otherwise, -1.</returns>
    public int IndexOf(Rect2 value)
    {
      int nCount = this._data.Count;
      Rect2[] nItems = this._data.Items;
      if (value == null)
      {
        for (int nIndex = 0; nIndex < nCount; nIndex++)
        {
          if (nItems[nIndex] == null)
          {
            return nIndex;
          }
        }

        return -1;
      }

      for (int i = 0; i < nCount; i++)
      {
        // Items are matched by reference, not by value, so two distinct Rect2 instances with equal
        // coordinates are different items for IndexOf, Contains, Remove and the uniqueness checks.
        if ((object)value == (object)nItems[i])
        {
          return i;
        }
      }

      return -1;
    }

    int IList.IndexOf(object value)
    {
      return this.IndexOf((Rect2)value);
    }

    /// <summary>
    /// Inserts an element into the list at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which <paramref name="value"/> should be inserted.</param>
    /// <param name="value">The object to insert.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is not in the range of valid indexes for this list.</exception>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
    /// <exception cref="NotSupportedException">The list is unique and already contains <paramref name="value"/>.</exception>
    public virtual void Insert(int index, Rect2 value)
    {
      int count = this._data.Count;
      if (index < 0)
      {
        throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
      }
      if (index > count)
      {
        throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
      }
      if (this._data.IsUnique)
      {
        this.EnsureIsUnique(value);
      }
      if (count == this._data.Items.Length)
      {
        this._data.EnsureCapacity(count + 1);
      }
      if (index < count)
      {
        // Shifts the tail right by one to open the slot. Array.Copy handles the overlapping source
        // and destination correctly.
        Array.Copy(this._data.Items, index, this._data.Items, index + 1, count - index);
      }
      this._data.Items[index] = value;
      this._data.Count++;
    }

    void IList.Insert(int index, object value)
    {
      this.Insert(index, (Rect2)value);
    }

    /// <summary>
    /// Wraps a list as a read-only list.
    /// </summary>
    /// <param name="collection">The list to wrap.</param>
    /// <returns>A read-only wrapper around <paramref name="collection"/>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="collection"/> is <see langword="null"/>.</exception>
    public static Rect2List ReadOnly(Rect2List collection)
    {
      if (collection == null)
      {
        throw new BaseArgumentNullException("collection");
      }

      // The read-only wrapper shares the same Data object as the source list, so later changes
      // made through the source list are visible through the wrapper.
      return new ReadOnlyRect2List(collection._data);
    }

    /// <summary>
    /// Removes the first occurrence of a value from the list.
    /// </summary>
    /// <param name="value">The value to remove from the list.</param>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
    public void Remove(Rect2 value)
    {
      int index = this.IndexOf(value);
      if (index >= 0)
      {
        this.RemoveAt(index);
      }
    }

    void IList.Remove(object value)
    {
      this.Remove((Rect2)value);
    }

    /// <summary>
    /// Removes the element at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the item to remove.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the list.</exception>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
    public virtual void RemoveAt(int index)
    {
      if (index < 0)
      {
        throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
      }
      if (index >= this._data.Count)
      {
        throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
      }

      int nCount = --this._data.Count;

      Rect2[] nItems = this._data.Items;

      if (index < nCount)
      {
        Array.Copy(nItems, index + 1, nItems, index, nCount - index);
      }

      // Clears the vacated last slot so the array does not keep a reference to the removed item.
      nItems[nCount] = null;
    }

    /// <summary>
    /// Removes a range of elements from the list.
    /// </summary>
    /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
    /// <param name="count">The number of elements to remove.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the list.
    /// - or -
    /// <paramref name="count"/> is less than zero.
    /// </exception>
    /// <exception cref="ArgumentException"><paramref name="index"/> and <paramref name="count"/> do not denote a valid range of elements in the list.</exception>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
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
      if (index + count > this._data.Count)
      {
        throw new BaseArgumentException("Arguments denote invalid range of elements.");
      }
      if (count == 0)
        return;

      // Count is reduced first, so the shift length and the range cleared afterwards use the new
      // count. For example, count 10 with 3 removed at index 2 moves 5 items from index 5 to index
      // 2, then clears slots 7 to 9.
      this._data.Count -= count;
      if (index < this._data.Count)
      {
        Array.Copy(this._data.Items, index + count, this._data.Items, index, this._data.Count - index);
      }
      Array.Clear(this._data.Items, this._data.Count, count);
    }

    /// <summary>
    /// Reverses the order of the elements in the entire list.
    /// </summary>
    /// <exception cref="NotSupportedException">The list is read-only.</exception>
    public virtual void Reverse()
    {
      if (this._data.Count > 1)
      {
        Array.Reverse(this._data.Items, 0, this._data.Count);
      }
    }

    /// <summary>
    /// Reverses the order of the elements in the specified range.
    /// </summary>
    /// <param name="index">The zero-based starting index of the range to reverse.</param>
    /// <param name="count">The number of elements in the range to reverse.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the list.
    /// - or -
    /// <paramref name="count"/> is less than zero.
    /// </exception>
    /// <exception cref="ArgumentException"><paramref name="index"/> and <paramref name="count"/> do not denote 
    /// a valid range of elements in the list.</exception>
    /// <exception cref="NotSupportedException">The list is read-only or has a fixed size.</exception>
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
      if (index + count > this._data.Count)
      {
        throw new BaseArgumentException("Arguments denote invalid range of elements.");
      }

      // Ranges of zero or one element are already in their final order, so no call is made.
      if (count <= 1 || this._data.Count <= 1)
      {
        return;
      }

      Array.Reverse(this._data.Items, index, count);
    }

    /// <summary>
    /// Sorts the elements in the list using the default comparer.
    /// </summary>
    /// <exception cref="NotSupportedException">The list is read-only.</exception>
    /// <exception cref="InvalidOperationException">The elements of the list do not implement <see cref="IComparable"/>.</exception>
    public virtual void Sort()
    {
      if (this._data.Count > 1)
      {
        // Only the used range is sorted, so unused slots do not take part in comparisons.
        Array.Sort<Rect2>(this._data.Items, 0, this._data.Count);
      }
    }

    /// <summary>
    /// Sorts the elements in the list using the specified comparer.
    /// </summary>
    /// <param name="comparer">The implementation to use when comparing elements.
    /// - or -
    /// <see langword="null"/> to use the default comparer <see cref="Comparer{T}.Default"/>
    /// .</param>
    /// <exception cref="NotSupportedException">The list is read-only.</exception>
    /// <exception cref="InvalidOperationException">
    /// The default comparer <see cref="Comparer{T}.Default"/> cannot 
    /// find an implementation of the <see cref="IComparable"/> interface.
    /// </exception>
    public virtual void Sort(IComparer comparer)
    {
      if (this._data.Count > 1)
      {
        Array.Sort(this._data.Items, 0, this._data.Count, comparer);
      }
    }

    /// <summary>
    /// Sorts the elements in a range in the list using the specified comparer.
    /// </summary>
    /// <param name="index">The zero-based starting index of the range to sort.</param>
    /// <param name="count">The size of the range.</param>
    /// <param name="comparer">The implementation to use when comparing elements.
    /// - or -
    /// <see langword="null"/> to use the default comparer <see cref="Comparer{T}.Default"/>
    /// .</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the list.
    /// - or -
    /// <paramref name="count"/> is less than zero.
    /// </exception>
    /// <exception cref="ArgumentException"><paramref name="index"/> and <paramref name="count"/> do not denote 
    /// a valid range of elements in the list.</exception>
    /// <exception cref="NotSupportedException">The list is read-only.</exception>
    /// <exception cref="InvalidOperationException">
    /// The default comparer <see cref="Comparer{T}.Default"/> cannot 
    /// find an implementation of the <see cref="IComparable"/> interface.
    /// </exception>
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
      if (index + count > this._data.Count)
      {
        throw new BaseArgumentException("Arguments denote invalid range of elements.");
      }

      if (count <= 1 || this._data.Count <= 1)
      {
        return;
      }

      Array.Sort(this._data.Items, index, count, comparer);
    }

    /// <summary>
    /// Copies all the elements of the current list to a new array.
    /// </summary>
    /// <returns>A new array containing elements copied from the list.</returns>
    public Rect2[] ToArray()
    {
      Rect2[] nArray = new Rect2[this._data.Count];
      Array.Copy(this._data.Items, nArray, this._data.Count);
      return nArray;
    }

    /// <summary>
    /// Sets the capacity to the actual number of elements in the list.
    /// </summary>
    /// <remarks>
    /// This method can be used to minimize a list's memory overhead if no new elements will be added to the list.
    /// </remarks>
    public virtual void TrimToSize()
    {
      this._data.SetCapacity(this._data.Count);
    }
    #endregion

    #region Private Members

    private void InsertRange(Rect2[] array, int count)
    {
      if (count == 0)
      {
        return;
      }

      if (this._data.IsUnique)
      {
        // Each incoming item is checked against items already in the list and against earlier
        // incoming items, before anything is copied.
        for (int i = 0; i < count; i++)
        {
          this.EnsureIsUnique(array[i]);
          for (int j = 0; j < i; j++)
          {
            if ((object)array[j] == (object)array[i])
              throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
          }
        }
      }

      if (this._data.Count + count > this._data.Items.Length)
      {
        this._data.EnsureCapacity(this._data.Count + count);
      }

      Array.Copy(array, 0, this._data.Items, this._data.Count, count);
      this._data.Count += count;
    }

    private void EnsureIsUnique()
    {
      Rect2[] items = this._data.Items;
      // Walks from the end toward index 1. When IndexOf finds an earlier position than i, an
      // identical reference occurs twice. Index 0 needs no check because nothing lies before it.
      for (int i = this._data.Count - 1; i > 0; i--)
      {
        if (IndexOf(items[i]) < i)
        {
          throw new InvalidOperationException("Collection cannot contain duplicate elements.");
        }
      }
    }

    private void EnsureIsUnique(Rect2 value)
    {
      if (IndexOf(value) >= 0)
      {
        throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
      }
    }

    /// <summary>
    /// Used by the indexer setter, so assigning an item back to its own slot is allowed. Only a
    /// copy found at some other index counts as a duplicate.
    /// </summary>
    private void EnsureIsUnique(Rect2 value, int index)
    {
      int nPos = this.IndexOf(value);
      if (nPos >= 0 && nPos != index)
      {
        throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
      }
    }
    #endregion

    #region Nested Types

    [Serializable]
    private sealed class Enumerator : IRect2Enumerator, IEnumerator
    {
      private readonly Rect2List.Data _data;
      private int _listVersion;
      private int _index;

      internal Enumerator(Rect2List.Data data)
      {
        this._data = data;
        // The enumerator records Count, not a version number, so it only detects changes that
        // alter the element count; replacing an item through the indexer, sorting or reversing
        // during enumeration is not detected.
        this._listVersion = data.Count;
        this._index = -1;
      }

      public Rect2 Current
      {
        get
        {
          // Throws before the first MoveNext, after the end of the list, and when the list has
          // shrunk below the current position.
          if (this._index < 0 || this._index >= this._data.Count)
          {
            throw new InvalidOperationException("Enumerator is not on a collection element.");
          }

          return this._data.Items[this._index];
        }
      }

      object IEnumerator.Current
      {
        get
        {
          return this.Current;
        }
      }

      public bool MoveNext()
      {
        if (this._listVersion != this._data.Count)
        {
          throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
        }

        // Iteration stops at the count captured when enumeration started (or at Reset), and
        // MoveNext throws as soon as the live count differs from it.
        return ++this._index < this._listVersion;
      }

      public void Reset()
      {
        this._listVersion = this._data.Count;
        this._index = -1;
      }
    }

    private sealed class ReadOnlyRect2List : Rect2List
    {
      public ReadOnlyRect2List(Rect2List.Data data)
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

      public override Rect2 this[int index]
      {
        get
        {
          return base[index];
        }

        set
        {
          throw new BaseNotSupportedException("Read-only collections cannot be modified.");
        }
      }

      public override int Add(Rect2 value)
      {
        throw new BaseNotSupportedException("Read-only collections cannot be modified.");
      }

      public override void AddRange(Rect2List collection)
      {
        throw new BaseNotSupportedException("Read-only collections cannot be modified.");
      }

      public override void AddRange(Rect2[] array)
      {
        throw new BaseNotSupportedException("Read-only collections cannot be modified.");
      }

      public override void Clear()
      {
        throw new BaseNotSupportedException("Read-only collections cannot be modified.");
      }

      public override object Clone()
      {
        // The base clone copies the items into a new Data object, so the returned read-only list
        // no longer shares storage with the list this wrapper was made from.
        Rect2List nBase = (Rect2List)base.Clone();
        return new ReadOnlyRect2List(nBase._data);
      }

      public override void Insert(int index, Rect2 value)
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

      public override void Sort(System.Collections.IComparer comparer)
      {
        throw new BaseNotSupportedException("Read-only collections cannot be modified.");
      }

      public override void Sort(int index, int count, System.Collections.IComparer comparer)
      {
        throw new BaseNotSupportedException("Read-only collections cannot be modified.");
      }

      public override void TrimToSize()
      {
        throw new BaseNotSupportedException("Read-only collections cannot be modified.");
      }
    }
    #endregion
  }
}
