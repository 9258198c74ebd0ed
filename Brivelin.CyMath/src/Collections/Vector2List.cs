using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using NineRays.Obfuscator;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// Represents a strongly typed list of Vector2 objects.
    /// </summary>
    [Serializable()]
    public class Vector2List : IVector2List, IVector2Collection, IList, ICollection, IEnumerable, ICloneable
    {
        [NotObfuscate]
        private readonly Data _data;
        /// <summary>
        /// The tag is skipped by serialization and is not carried over by Clone or Copy, so it
        /// comes back null in those lists.
        /// </summary>
        [NonSerialized]
        private object _tag;

        /// <summary>
        /// Shares the given Data instead of copying it, so the read-only wrapper sees every later
        /// change made through the source list.
        /// </summary>
        private Vector2List(Data data)
        {
            _data = data;
        }
        /// <summary>
        /// Initializes a new instance of the Vector2List class that is
        /// empty and has the default initial capacity.
        /// </summary>
        public Vector2List()
        {
            _data = new Data();
            // Starts with DefaultCapacity (16) empty slots while Count stays 0.
            _data.Items = new Vector2[Data.DefaultCapacity];
        }
        /// <summary>
        /// Initializes a new instance of the Vector2List class that is
        /// empty and has the specified initial capacity.
        /// </summary>
        public Vector2List(int capacity)
        {
            if (capacity < 0)
                throw new BaseArgumentOutOfRangeException(
                    "capacity", capacity, "Argument cannot be negative.");

            _data = new Data();
            // A capacity of 0 gives an empty array, and the first Add then grows it straight to
            // DefaultCapacity.
            _data.Items = new Vector2[capacity];
        }
        /// <summary>
        /// Initializes a new instance of the Vector2List class that contains
        /// elements copied from the specified collection.
        /// </summary>
        public Vector2List(Vector2List collection)
        {
            if (collection == null)
                throw new BaseArgumentNullException("collection");

            _data = new Data();
            // Sized exactly to the source, so Insert never has to grow it; a new Data has IsUnique
            // false, so no uniqueness check runs.
            _data.Items = new Vector2[collection.Count];

            // Only the first Count slots are copied, and the new list holds the same point
            // instances as the source.
            Insert(collection._data.Items, collection.Count);
        }
        /// <summary>
        /// Initializes a new instance of the Vector2List class that contains
        /// elements copied from the specified array.
        /// </summary>
        public Vector2List(Vector2[] array)
        {
            if (array == null)
                throw new BaseArgumentNullException("array");

            _data = new Data();
            _data.Items = new Vector2[array.Length];

            Insert(array, array.Length);
        }

        /// <summary>
        /// Gets or sets the number of elements the Vector2List can contain.
        /// </summary>
        public virtual int Capacity
        {
            get { return _data.Items.Length; }
            set
            {
                // Going below Count would drop stored elements.
                if (value < _data.Count)
                    throw new BaseArgumentOutOfRangeException(
                        "Capacity", value, "Value cannot be less than Count.");

                // Setting 0 on an empty list leaves 16 slots, because SetCapacity turns a zero
                // request into DefaultCapacity.
                _data.SetCapacity(value);
            }
        }
        /// <summary>
        /// Gets the number of elements actually contained in the Vector2List.
        /// </summary>
        public int Count
        {
            get { return _data.Count; }
        }
        /// <summary>
        /// This member supports the Brivelin infrastructure and is not intended
        /// to be used directly from your code.
        /// Gets a value indicating whether the Vector2List has a fixed size.
        /// </summary>
        public virtual bool IsFixedSize
        {
            get { return false; }
        }
        /// <summary>
        /// This member supports the Brivelin infrastructure and is not intended
        /// to be used directly from your code.
        /// Gets a value indicating whether the Vector2List is read-only.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// Gets an value indicating whether access to the Vector2List is
        /// synchronized (thread-safe).
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the Vector2List contains
        /// only unique elements.
        /// </summary>
        public virtual bool IsUnique
        {
            get { return _data.IsUnique; }
            set
            {
                if (value == _data.IsUnique)
                    return;

                // Existing items are checked before the flag is set; if duplicates exist,
                // EnsureUnique throws and the flag stays false.
                if (value)
                    EnsureUnique();

                _data.IsUnique = value;
            }
        }
        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        public virtual Vector2 this[int index]
        {
            get
            {
                if (index < 0)
                    throw new BaseArgumentOutOfRangeException(
                        "index", index, "Argument cannot be negative.");
                if (index >= _data.Count)
                    throw new BaseArgumentOutOfRangeException(
                        "index", index, "Argument must be less than Count.");

                return _data.Items[index];
            }
            set
            {
                if (index < 0)
                    throw new BaseArgumentOutOfRangeException(
                        "index", index, "Argument cannot be negative.");
                if (index >= _data.Count)
                    throw new BaseArgumentOutOfRangeException(
                        "index", index, "Argument must be less than Count.");
                // The slot being replaced is left out of the check, so writing an equal value back
                // to the same index is allowed.
                if (_data.IsUnique)
                    EnsureUnique(value, index);

                _data.Items[index] = value;
            }
        }
        object IList.this[int index]
        {
            get { return this[index]; }
            // The cast throws for anything but a Vector2 or null.
            set { this[index] = (Vector2)value; }
        }
        /// <summary>
        /// Gets an object that can be used to synchronize access to the
        /// Vector2List.
        /// </summary>
        public object SyncRoot
        {
            // The read-only wrapper shares this Data, so it and its source list lock on the same
            // object.
            get { return _data; }
        }
        /// <summary>
        /// Use the Tag for whatever you want. It was put here due the lacks of 
        /// the POO f#*ck Array with all his properties and methods and silly items.
        /// </summary>
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Adds a value to the end of the Vector2List.
        /// </summary>
        /// <param name="value">
        /// The Vector2 value to be added to the end of the Vector2List. 
        /// The value can be null.
        /// </param>
        /// <returns>
        /// The Vector2List index at which the value has been added.
        /// </returns>
        public virtual int Add(Vector2 value)
        {
            if (_data.IsUnique)
                EnsureUnique(value);

            int count = _data.Count;
            // Grows only when the array is full; EnsureCapacity doubles it, e.g. 16 slots become
            // 32.
            if (count == _data.Items.Length)
                _data.EnsureCapacity(count + 1);

            _data.Items[count] = value;

            // The post-increment returns the index just written and then counts the new element.
            return _data.Count++;
        }
        int IList.Add(object value)
        {
            return Add((Vector2)value);
        }
        /// <summary>
        /// Adds the elements of a Vector2List to the end of the Vector2List.
        /// </summary>
        /// <param name="collection">
        /// The Vector2List whose elements should be added to the end of the
        /// list. The collection itself cannot be null.
        /// </param>
        public virtual void AddRange(Vector2List collection)
        {
            if (collection == null)
                throw new BaseArgumentNullException("collection");

            Insert(collection._data.Items, collection.Count);
        }
        /// <summary>
        /// Adds the elements of a Vector2 array to the end of the Vector2List.
        /// </summary>
        /// <param name="array">
        /// The Vector2 array whose elements should be added to the end of the 
        /// list. The array itself cannot be null.
        /// </param>
        public virtual void AddRange(Vector2[] array)
        {
            if (array == null)
                throw new BaseArgumentNullException("array");
            
            Insert(array, array.Length);
        }
        /// <summary>
        /// Searches the entire sorted Vector2List for a Vector2 object using
        /// the default comparer and returns the zero-based index of the
        /// element.
        /// </summary>
        public int BinarySearch(Vector2 value)
        {
            // ~0 is -1, meaning "insert at index 0".
            if (_data.Count == 0)
                return ~0;

            int mid;
            int lo = 0;
            int hi = _data.Count - 1;
            Vector2[] items = _data.Items;

            // Nulls are taken to sort before every point, so the search only moves left; it
            // returns the index of a null it lands on, or ~0 when it finds none.
            if ((object)value == null)
            {
                do
                {
                    mid = (lo + hi) / 2;
                    if ((object)items[mid] == null)
                        return mid;

                    hi = mid - 1;
                } while (lo <= hi);
                return ~lo;
            }

            do
            {
                mid = (lo + hi) / 2;
                Vector2 element = items[mid];
                // Uses the Vector2 == and < operators; a hit is not always the first equal
                // element, and a miss returns the complement of the insertion point, e.g. ~2 = -3.
                if (value == element)
                    return mid;

                if (value < element)
                    hi = mid - 1;
                else
                    lo = mid + 1;
            } while (lo <= hi);
            return ~lo;
        }
        /// <summary>
        /// Searches the entire sorted Vector2List for a Vector2 object using
        /// the specified comparer and returns the zero-based index of the
        /// element.
        /// The comparer customizes how the list is searched.
        /// </summary>
        public int BinarySearch(Vector2 value, IComparer comparer)
        {
            // Only the first Count slots are searched, because the spare capacity past them holds
            // nulls.
            return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
        }
        /// <summary>
        /// Searches a range of elements in the sorted Vector2List for an
        /// element using the specified comparer and returns the zero-based
        /// index of the element.
        /// The comparer customizes how the list is searched.
        /// </summary>
        public int BinarySearch(int index, int count, Vector2 value,
                                IComparer comparer)
        {
            if (index < 0)
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            if (count < 0)
                throw new BaseArgumentOutOfRangeException(
                    "count", count, "Argument cannot be negative.");
            // e.g. index 3 with count 2 needs Count of at least 5.
            if (index + count > _data.Count)
                throw new BaseArgumentException(
                    "Arguments denote invalid range of elements.");

            return Array.BinarySearch(_data.Items, index, count, value, comparer);
        }
        /// <summary>
        /// Removes all elements from the Vector2List.
        /// </summary>
        public virtual void Clear()
        {
            if (_data.Count == 0)
                return;

            // Drops the references so the removed points can be collected; the capacity is kept.
            Array.Clear(_data.Items, 0, _data.Count);
            _data.Count = 0;
        }
        /// <summary>
        /// This member supports the Brivelin infrastructure and is not intended
        /// to be used directly from your code.
        /// Creates a shallow copy of the Vector2List.
        /// </summary>
        public virtual object Clone()
        {
            // A shallow copy: the new list holds the same Vector2 instances, and IsUnique is
            // carried over but the Tag is not.
            Vector2List newCollection = new Vector2List(_data.Count);

            Array.Copy(_data.Items, 0, newCollection._data.Items, 0, _data.Count);
            newCollection._data.Count = _data.Count;
            newCollection._data.IsUnique = _data.IsUnique;

            return newCollection;
        }
        /// <summary>
        /// Determines whether an element is in the Vector2List.
        /// </summary>
        public bool Contains(Vector2 value)
        {
            return IndexOf(value) >= 0;
        }
        bool IList.Contains(object value)
        {
            return Contains((Vector2)value);
        }
        /// <summary>
        /// Returns a copy of the Vextor2List.
        /// </summary>
        public Vector2List Copy()
        {
            int numItems = _data.Count;

            // Unlike Clone, each non-null point is cloned and null slots stay null; IsUnique and
            // Tag are not carried over.
            Vector2List newList = new Vector2List(numItems);

            Vector2[] items = _data.Items;
            Vector2[] newItems = newList._data.Items;

            for (int i = 0; i < numItems; i++)
            {
                if ((object)items[i] != null)
                    newItems[i] = (Vector2)items[i].Clone();
            }

            newList._data.Count = numItems;

            return newList;
        }
        /// <summary>
        /// Copies the entire Vector2List to a compatible one-dimensional array,
        /// starting at the beginning of the target array.
        /// </summary>
        public void CopyTo(Vector2[] array)
        {
            ((ICollection)this).CopyTo(array, 0);
        }
        /// <summary>
        /// Copies the entire Vector2List to a compatible one-dimensional array,
        /// starting at the specified index of the target array.
        /// </summary>
        public void CopyTo(Vector2[] array, int arrayIndex)
        {
            ((ICollection)this).CopyTo(array, arrayIndex);
        }
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            // Every argument check runs before anything is copied, so a bad target is left
            // untouched.
            _data.CheckTargetArray(array, arrayIndex);

            Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
        }
        /// <summary>
        /// Returns an enumerator for the entire Vector2List.
        /// </summary>
        public IVector2Enumerator GetEnumerator()
        {
            // The enumerator reads the live Data and stops with an exception once Count changes.
            return new VectorEnumerator(_data);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)GetEnumerator();
        }
        /// <summary>
        /// Searches for the specified object and returns the zero-based index
        /// of the first occurrence within the entire Vector2List.
        /// </summary>
        public int IndexOf(Vector2 value)
        {
            int count = _data.Count;
            Vector2[] items = _data.Items;

            // Null is matched by reference; every other value is matched with the Vector2 ==
            // operator.
            if ((object)value == null)
            {
                for (int i = 0; i < count; i++)
                {
                    if ((object)items[i] == null)
                        return i;
                }
                return -1;
            }

            for (int i = 0; i < count; i++)
            {
                if (value == items[i])
                    return i;
            }
            return -1;
        }
        int IList.IndexOf(object value)
        {
            return IndexOf((Vector2)value);
        }
        /// <summary>
        /// Inserts an element into the Vector2List at the specified index.
        /// </summary>
        public virtual void Insert(int index, Vector2 value)
        {
            int count = _data.Count;

            if (index < 0)
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            if (index > count)
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot exceed Count.");
            // Uniqueness is checked before any change, so a rejected value leaves the list
            // unchanged.
            if (_data.IsUnique)
                EnsureUnique(value);

            // Grows before the shift so the extra slot exists.
            if (count == _data.Items.Length)
                _data.EnsureCapacity(count + 1);

            // Shifts the tail right by one; when index equals Count the value is appended with no
            // shift.
            if (index < count)
            {
                Array.Copy(_data.Items, index, _data.Items, index + 1,
                           count - index);
            }

            _data.Items[index] = value;
            _data.Count++;
        }
        void IList.Insert(int index, object value)
        {
            Insert(index, (Vector2)value);
        }
        /// <summary>
        /// Returns a read-only Vector2List wrapper.
        /// </summary>
        public static Vector2List ReadOnly(Vector2List collection)
        {
            if (collection == null)
                throw new BaseArgumentNullException("collection");

            // The wrapper shares the source's Data, so an Add on the source also raises the
            // wrapper's Count.
            return new FixedSizeVector2List(collection._data);
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the
        /// Vector2List.
        /// </summary>
        public void Remove(Vector2 value)
        {
            // Only the first element that IndexOf matches is removed.
            int index = IndexOf(value);
            if (index >= 0)
                RemoveAt(index);
        }
        void IList.Remove(object value)
        {
            Remove((Vector2)value);
        }
        /// <summary>
        /// Removes the element at the specified index of the Vector2List.
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            if (index < 0)
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            if (index >= _data.Count)
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument must be less than Count.");
            
            // Count drops first, so nextIndex is the old last slot; e.g. with Count 5, RemoveAt(1)
            // moves items 2..4 into 1..3 and clears slot 4.
            int nextIndex = --_data.Count;
            Vector2[] items = _data.Items;
            if (index < nextIndex)
            {
                Array.Copy(items, index + 1, items, index, nextIndex - index);
            }
            items[nextIndex] = null;
        }
        /// <summary>
        /// Removes a range of elements from the Vector2List.
        /// </summary>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            if (count < 0)
                throw new BaseArgumentOutOfRangeException(
                    "count", count, "Argument cannot be negative.");
            // e.g. index 2 with count 3 needs Count of at least 5.
            if (index + count > _data.Count)
                throw new BaseArgumentException(
                    "Arguments denote invalid range of elements.");

            if (count == 0)
                return;

            // e.g. with Count 10, RemoveRange(2, 3) sets Count to 7, moves items 5..9 into 2..6
            // and clears slots 7..9.
            _data.Count -= count;
            if (index < _data.Count)
            {
                Array.Copy(_data.Items, index + count,
                           _data.Items, index, _data.Count - index);
            }
            Array.Clear(_data.Items, _data.Count, count);
        }
        /// <summary>
        /// Reverses the order of the elements in the Vector2List.
        /// </summary>
        public virtual void Reverse()
        {
            if (_data.Count <= 1)
                return;

            Array.Reverse(_data.Items, 0, _data.Count);
        }
        /// <summary>
        /// Reverses the order of the elements in the specified range of the Vector2List.
        /// </summary>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            if (count < 0)
                throw new BaseArgumentOutOfRangeException(
                    "count", count, "Argument cannot be negative.");
            if (index + count > _data.Count)
                throw new BaseArgumentException(
                    "Arguments denote invalid range of elements.");

            if (count <= 1 || _data.Count <= 1)
                return;

            Array.Reverse(_data.Items, index, count);
        }
        /// <summary>
        /// Sorts the elements in the entire Vector2List using the default comparer.
        /// </summary>
        public virtual void Sort()
        {
            if (_data.Count <= 1)
                return;

            // The default comparer orders the points through their IComparable implementation.
            Array.Sort(_data.Items, 0, _data.Count);
        }
        /// <summary>
        /// Sorts the elements in the entire Vector2List using the specified comparer.
        /// </summary>
        public virtual void Sort(IComparer comparer)
        {
            if (_data.Count <= 1)
                return;

            // A VectorDistanceComparer here orders the points by their distance to its reference
            // point.
            Array.Sort(_data.Items, 0, _data.Count, comparer);
        }
        /// <summary>
        /// Sorts the elements in a range of elements in the Vector2List using the specified comparer.
        /// </summary>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
                throw new BaseArgumentOutOfRangeException(
                    "index", index, "Argument cannot be negative.");
            if (count < 0)
                throw new BaseArgumentOutOfRangeException(
                    "count", count, "Argument cannot be negative.");
            if (index + count > _data.Count)
                throw new BaseArgumentException(
                    "Arguments denote invalid range of elements.");

            if (count <= 1 || _data.Count <= 1)
                return;

            Array.Sort(_data.Items, index, count, comparer);
        }
        /// <summary>
        /// Converts a Vector2List to an array.
        /// </summary>
        public Vector2[] ToArray()
        {
            Vector2[] objArray = new Vector2[_data.Count];

            Array.Copy(_data.Items, objArray, _data.Count);

            return objArray;
        }
        /// <summary>
        /// Converts a Vector2List to an array of PointF objects.
        /// </summary>
        public PointF[] ToPointFs()
        {
            PointF[] points = new PointF[Count];
            for (int i = 0; i < Count; i++)
            {
                // Each double is narrowed to float, and every item must be non-null.
                points[i] = new PointF((float)_data.Items[i].x, (float)_data.Items[i].y);
            }
            return points;
        }
        /// <summary>
        /// This member supports the Brivelin infrastructure and is not intended
        /// to be used directly from your code.
        /// Sets the capacity to the actual number of elements.
        /// </summary>
        public virtual void TrimToSize()
        {
            // An empty list ends with 16 slots, not 0, because SetCapacity never keeps a
            // zero-length array.
            _data.SetCapacity(_data.Count);
        }
        /// <summary>
        /// Remove the duplicated Vector2 objects of the list, only the first instance 
        /// is preserved.
        /// </summary>
        public void RemoveDuplicates()
        {
            RemoveDuplicates(Util.GeoEps2D);
        }
        /// <summary>
        /// Remove the duplicated Vector2 objects of the list, only the first instance 
        /// is preserved using the defined numeric tolerance.
        /// </summary>
        /// <param name="tolerance"></param>
        public void RemoveDuplicates(double tolerance)
        {
            // Duplicates are collected first and removed after the full scan, so the indexes used
            // in the scan stay valid.
            Vector2List duplicatedPoints = null;
            int i, j;
            int count = this.Count;

            for (i = 0; i < count; i++)
            {
                // Control for repeated values
                bool isAlreadyIn = false;
                if (duplicatedPoints != null)
                {
                    foreach (Vector2 tmpPoint in duplicatedPoints)
                    {
                        // A point already collected as a duplicate of an earlier one is skipped,
                        // so it cannot mark that earlier point; e.g. for A, A', A'' all
                        // near-equal, i=0 collects A' and A'', and A is kept.
                        if (Object.ReferenceEquals(tmpPoint, this[i]))
                        {
                            isAlreadyIn = true;
                            break;
                        }
                    }
                }

                // If not in the list
                if (isAlreadyIn == false)
                {
                    // Looking for duplicated ocurrences in all array
                    for (j = 0; j < count; j++)
                    {
                        if (j != i && this[i].NearEqual(this[j], tolerance))
                        {
                            if (duplicatedPoints == null) duplicatedPoints = new Vector2List();
                            duplicatedPoints.Add(this[j]);
                        }
                    }
                }
            }

            // Remove the duplicated points
            if (duplicatedPoints != null)
            {
                foreach (Vector2 tmpPoint in duplicatedPoints)
                {
                    // Remove finds each point through IndexOf, which uses the == operator.
                    Remove(tmpPoint);
                }
            }

        }
        /// <summary>
        /// Removes the confluent and colinear points of the surface provided it is closed.
        /// </summary>
        public void RemoveColinearPoints(bool closed, double tolerance)
        {
            // Points are collected during the scan and removed afterwards, so Count and the
            // indexes stay fixed while scanning.
            Vector2List removedList = null;
            if (closed)
            {
                for (int a = 0; a < Count; a++)
                {
                    // Get the before and after points.
                    int before = (a - 1) < 0 ? this.Count - 1 : a - 1;
                    // In a closed outline the neighbours wrap around the ends; with a single point
                    // both neighbours are the point itself, and the test below skips it.
                    int after = (a + 1) >= this.Count ? 0 : a + 1;

                    if (a != before && a != after)
                    {
                        // And eliminate the current if it is colinear
                        Vector2 v1 = this[a].SubtractNormalized(this[before]);
                        Vector2 v2 = this[after].SubtractNormalized(this[a]);
                        // When the step into a and the step out of it point the same way, a is an
                        // intermediate point on a straight run; e.g. for (0,0), (1,0), (2,0) the
                        // middle point is collected.
                        if (v1.NearEqual(v2, tolerance))
                        {
                            if (removedList == null) removedList = new Vector2List();
                            removedList.Add(this[a]);
                        }
                        else if (v1.NearEqual(v2.Inverted()) && this[after].OnLineSegment(this[before], this[a]))
                        {
                            if (removedList == null) removedList = new Vector2List();
                            removedList.Add(this[a]);
                        }
                    }
                }
            }
            else
            {
                // Each pass compares points a+1 and a+2 as seen from a; because a stops before
                // Count-2, a+2 is always in range and the wrap-around branches below never fire.
                for (int a = 0; a < this.Count - 2; a++)
                {
                    // Get the before an after points.
                    int before = (a + 1) >= this.Count ? 0 : a + 1;
                    int after = (a + 2) >= this.Count ? 0 : a + 2;

                    if (a != before && a != after)
                    {
                        // Look for the confluent and colinear lines
                        Vector2 v1 = this[before].SubtractNormalized(this[a]);
                        Vector2 v2 = this[after].SubtractNormalized(this[a]);
                        if (v1.NearEqual(v2, tolerance))
                        {
                            if (removedList == null) removedList = new Vector2List();
                            // Both directions agree, so the middle point a+1 is collected.
                            removedList.Add(this[before]);
                        }
                        else if (v1.NearEqual(v2.Inverted()) && this[after].OnLineSegment(this[before], this[a]))
                        {
                            if (removedList == null) removedList = new Vector2List();
                            // a+2 lies back on the segment between a and a+1, so a+2 is collected.
                            removedList.Add(this[after]);
                        }

                    }
                }
            }
            // Remove the points
            if (removedList != null)
            {
                for (int a = 0; a < removedList.Count; a++)
                {
                    this.Remove(removedList[a]);
                }
            }
        }
        /// <summary>
        /// Removes the confluent and colinear points of the surface provided it is closed.
        /// </summary>
        public void RemoveColinearPoints(bool closed)
        {
            RemoveColinearPoints(closed, Util.GeoEps2D);
        }
        /// <summary>
        /// Gets the list minimum bounding box.
        /// </summary>
        public BBox2 GetBBox()
        {
            // Start at the extremes so the first point sets both corners; an empty or all-null
            // list yields lower at MaxValue and upper at MinValue.
            Vector2 lower = new Vector2(double.MaxValue, double.MaxValue);
            Vector2 upper = new Vector2(double.MinValue, double.MinValue);
            foreach (Vector2 point in this)
            {
                if (point != null)
                {
                    lower.x = Util.Min(lower.x, point.x);
                    lower.y = Util.Min(lower.y, point.y);
                    upper.x = Util.Max(upper.x, point.x);
                    upper.y = Util.Max(upper.y, point.y);
                }
            }
            return new BBox2(lower, upper);
        }
        /// <summary>
        /// Gets the ones of the list points located near to referenced point
        /// </summary>
        public Vector2 GetNearestPoint(Vector2 point)
        {
            // The strict < keeps the earlier point on ties; an empty list returns null.
            Vector2 nearestPoint = null;
            double distance = double.MaxValue;
            foreach (Vector2 refVec in this)
            {
                double d = refVec.GetDistanceTo(point);
                if (d < distance)
                {
                    distance = d;
                    nearestPoint = refVec;
                }
            }
            return nearestPoint;
        }
        /// <summary>
        /// Yields an array that back up the Vector2 items Tag refs
        /// </summary>
        public object[] BackupTags()
        {
            int iCount = _data.Count;
            // An empty list gives null, not an empty array.
            if (iCount < 1) return null;
            object[] tags = new object[iCount];

            for (int index = 0; index < iCount; index++)
            {
                if (_data.Items[index] != null && _data.Items[index].Tag != null)
                {
                    tags[index] = _data.Items[index].Tag;
                }
                else
                {
                    tags[index] = null;
                }
            }
            return tags;
        }
        /// <summary>
        /// Restore the Vector2 items Tags
        /// </summary>
        public void RestoreTags(object[] backup)
        {
            int iCount = _data.Count;
            // The backup must have exactly Count entries or nothing is restored; tags are matched
            // by index, so the order must not change between backup and restore.
            if (iCount < 1 || backup == null || backup.Length != iCount) return;

            for (int index = 0; index < iCount; index++)
            {
                if (_data.Items[index] != null)
                {
                    _data.Items[index].Tag = backup[index];
                }
            }
        }
        /// <summary>
        /// Remove of the list the value instance if it is near equal to member found at the list.
        /// </summary>
        public void RemoveNearEqual(Vector2 value)
        {
            // Only the first match is removed, and NearEqual's default tolerance applies.
            if (value == null) return;

            int numItems = this.Count;
            Vector2[] items = _data.Items;
            int foundIndex = -1;
            for (int index = 0; index < numItems; index++)
            {
                if (value.NearEqual(items[index]))
                {
                    foundIndex = index;
                    break;
                }
            }
            if (foundIndex >= 0)
            {
                this.RemoveAt(foundIndex);
            }
        }
        /// <summary>
        /// Compares two lists
        /// </summary>
        public bool NearEqual(Vector2List vl, double tolerance)
        {
            int iCount1 = this.Count;
            int iCount2 = vl.Count;

            // Lists of different length never match; items are compared pairwise by index, so the
            // same points in another order do not match.
            if (iCount1 != iCount2) return false;
            for (int index = 0; index < iCount1; index++)
            {
                if (!this[index].NearEqual(vl[index], tolerance) == true)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Compares two lists
        /// </summary>
        public bool NearEqual(Vector2List vl)
        {
            return NearEqual(vl, Util.GeoEps2D);
        }
        /// <summary>
        /// Sorts with the rapidsort algorithm
        /// </summary>
        public void Quicksort()
        {
            if (IsReadOnly)
                throw new BaseNotSupportedException("Read-only collections cannot be modified.");

            // On an empty list highIndex is -1, so the helper returns at once.
            Sort(_data.Items, 0, this.Count - 1);
        }
        /// <summary>
        /// Recursive helper method for Quicksort
        /// <remarks>
        /// Very unlikely situations may cause a stack overflow error due to
        /// excessive nesting of recursive calls.
        /// </remarks>
        /// </summary>
        private static void Sort(Vector2[] array, int lowIndex, int highIndex)
        {
            if (lowIndex < highIndex)
            {
                int lo = lowIndex;
                int hi = highIndex;
                // The middle element is the pivot; lo and hi sweep toward each other and swap
                // pairs until they cross.
                Vector2 pivot = array[(lo + hi) / 2];

                while (lo <= hi)
                {
                    // Perform partition func, find postion for pivot
                    while (array[lo].IsLexicographicallyLess(pivot)) lo++;
                    while (pivot.IsLexicographicallyLess(array[hi])) hi--;

                    // make sure we don't start re-sorting sorted arrays
                    if (lo <= hi)
                    {
                        // Swap lo and hi
                        Swap(array, lo, hi);

                        // Push pointers closer to pivot
                        lo++;
                        // Both pointers move after a swap, so the loop ends with hi < lo and the
                        // ranges [lowIndex, hi] and [lo, highIndex] are sorted on their own.
                        hi--;
                    }
                }

                // Recursively operate on new 'sub'-arrays
                Sort(array, lowIndex, hi);
                // Both sides recurse, so the stack depth grows with how unevenly the pivot splits
                // the range.
                Sort(array, lo, highIndex);
            }
        }
        /// <summary>
        /// Swaps a and b entries
        /// </summary>
        private static void Swap(Vector2[] array, int a, int b)
        {
            Vector2 temp = array[a];
            array[a] = array[b];
            array[b] = temp;
        }
        /// <summary>
        /// AddRange using the first item of array as the first
        /// item of the array.
        /// </summary>
        public virtual void AddRange(Vector2List collection, int startAt)
        {
            // A startAt outside the collection falls back to a plain append in the original order.
            if (startAt < 0 || startAt >= collection.Count)
            {
                AddRange(collection);
            }
            else
            {
                for (int i = 0; i < collection.Count; i++)
                {
                    // Walks the collection once, wrapping past its end; e.g. with 4 items and
                    // startAt 2 it adds items 2, 3, 0, 1.
                    Add(collection[startAt]);
                    startAt++;
                    if (startAt >= collection.Count) startAt = 0;
                }
            }
        }
        /// <summary>
        /// Searches for the specified object and returns the zero-based index
        /// of the first occurrence within the entire Vector2List.
        /// </summary>
        public int IndexOf(Vector2 value, bool compareNearEqual)
        {
            if (compareNearEqual == false)
                return IndexOf(value);

            // Unlike plain IndexOf, a null value is never found here.
            if (value == null) return - 1;

            for (int index = 0; index < this._data.Count; index++)
            {
                if (value.NearEqual(this._data.Items[index]))
                {
                    return index;
                }
            }
            return -1;
        }
        /// <summary>
        /// Translate the values of the list. 
        /// </summary>
        /// <remarks>
        /// All the actual list members as well as their tags that are not null get 
        /// their Add operator overloaded and called
        /// </remarks>
        public void Translate(Vector2 translation)
        {
            // Each point is moved in place, so a list that shares these instances (such as a
            // Clone) sees the move too.
            foreach (Vector2 vector in this)
            {
                vector.Translate(translation);
            }
        }
        /// <summary>
        /// Copy the values of the Vector2 objects from the source.
        /// </summary>
        /// <remarks>
        /// If the source list hasn't the same number of items the items
        /// are either added or removed from the list to make the lists match.
        /// </remarks>
        public void CopyValuesFrom(Vector2List source)
        {
            if (source == null) throw new BaseArgumentNullException("source");
            // Extra items are dropped first, existing points are then overwritten in place so
            // their instances stay the same, and any missing ones are added as new copies; e.g. 5
            // items against 3 removes 2, and 2 against 4 adds 2.
            if (this.Count > source.Count)
            {
                this.RemoveRange(source.Count, this.Count - source.Count);
            }
            for (int i = 0; i < source.Count; i++)
            {
                if (i < this.Count)
                {
                    this[i].CopyValuesFrom(source[i]);
                }
                else
                {
                    this.Add(new Vector2(source[i]));
                }
            }
        }
        /// <summary>
        /// Copy the values from the list to the target
        /// </summary>
        public void CopyValuesTo(Vector2List target)
        {
            if (target == null) throw new BaseArgumentNullException("target");
            target.CopyValuesFrom(this);
        }
        /// <summary>
        /// Appends the first count items of the array to the end of the list.
        /// </summary>
        private void Insert(Vector2[] array, int count)
        {
            if (count == 0)
                return;

            if (_data.IsUnique)
            {
                // The values are checked against the current list and against the earlier values
                // of the batch before anything is copied, so a rejected value leaves the list
                // unchanged.
                for (int i = 0; i < count; i++)
                {
                    EnsureUnique(array[i]);
                    for (int j = 0; j < i; j++)
                        if (array[j] == array[i])
                            throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
                }
            }

            // Grows once for the whole batch; e.g. 16 slots with Count 10 and 20 incoming become
            // max(32, 30) = 32.
            if (_data.Count + count > _data.Items.Length)
                _data.EnsureCapacity(_data.Count + count);

            Array.Copy(array, 0, _data.Items, _data.Count, count);
            _data.Count += count;
        }
        /// <summary>
        /// Checks that the list holds no duplicated elements.
        /// </summary>
        private void EnsureUnique()
        {
            Vector2[] items = _data.Items;
            // Walks backward; an item whose first match lies at a lower index is a duplicate, e.g.
            // for [A, B, A], i=2 finds A at 0 and throws. Item 0 has no earlier item, so it is not
            // checked.
            for (int i = _data.Count - 1; i > 0; i--)
            {
                if (IndexOf(items[i]) < i)
                    throw new InvalidOperationException(
                        "Collection cannot contain duplicate elements.");
            }
        }
        /// <summary>
        /// Checks that the value is not already in the list.
        /// </summary>
        private void EnsureUnique(Vector2 value)
        {
            if (IndexOf(value) >= 0)
                throw new BaseNotSupportedException(
                    "Unique collections cannot contain duplicate elements.");
        }
        /// <summary>
        /// Checks that the value is not in the list at another index.
        /// </summary>
        private void EnsureUnique(Vector2 value, int index)
        {
            int existing = IndexOf(value);
            if (existing >= 0 && existing != index)
                throw new BaseNotSupportedException(
                    "Unique collections cannot contain duplicate elements.");
        }

        private sealed class FixedSizeVector2List : Vector2List
        {
            /// <summary>
            /// Wraps the given Data without copying, so changes made through the source list show
            /// through this view.
            /// </summary>
            public FixedSizeVector2List(Data data) : base(data) {}

            public override int Capacity
            {
                get { return base.Capacity; }
                set
                {
                    throw new BaseNotSupportedException(
                        "Read-only collections cannot be modified.");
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
                    throw new BaseNotSupportedException(
                        "Read-only collections cannot be modified.");
                }
            }
            public override Vector2 this[int index]
            {
                get { return base[index]; }
                set
                {
                    throw new BaseNotSupportedException(
                        "Read-only collections cannot be modified.");
                }
            }
            public override int Add(Vector2 value)
            {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }
            public override void AddRange(Vector2List collection)
            {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }
            public override void AddRange(Vector2[] array)
            {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }
            public override void Clear()
            {
                throw new BaseNotSupportedException(
                    "Read-only collections cannot be modified.");
            }
            public override object Clone()
            {
                // The clone has its own Data, so this wrapper is independent of the original
                // source.
                Vector2List clone = (Vector2List)base.Clone();
                return new FixedSizeVector2List(clone._data);
            }
            public override void Insert(int index, Vector2 value)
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

        /// <summary>
        /// Must be serializable because Vector2List serializes its _data field.
        /// </summary>
        [Serializable()]
        [NotObfuscate]
        private sealed class Data
        {
            [NotObfuscate]
            public const int DefaultCapacity = 16;

            [NotObfuscate]
            public Vector2[] Items;
            [NotObfuscate]
            public int Count;
            [NotObfuscate]
            public bool IsUnique;

            public void CheckTargetArray(Array array, int arrayIndex)
            {
                if (array == null)
                    throw new BaseArgumentNullException("array");

                if (array.Rank > 1)
                    throw new BaseArgumentException(
                        "Argument cannot be multidimensional.", "array");

                // An empty list may be copied to index 0 of any array, even a zero-length one that
                // the checks below would reject.
                if (arrayIndex == 0 && Count == 0)
                    return;

                if (arrayIndex < 0)
                    throw new BaseArgumentOutOfRangeException(
                        "arrayIndex", arrayIndex, "Argument cannot be negative.");
                if (arrayIndex >= array.Length)
                    throw new BaseArgumentException(
                        "Argument must be less than array length.", "arrayIndex");

                // e.g. a 10-slot array at arrayIndex 7 holds at most 3 items.
                if (Count > array.Length - arrayIndex)
                    throw new BaseArgumentException(
                        "Argument section must be large enough for collection.", "array");
            }
            public void EnsureCapacity(int minimum)
            {
                // Doubles the array, starting at DefaultCapacity when it is empty, and never goes
                // below the requested minimum.
                int length = (Items.Length == 0) ? DefaultCapacity : Items.Length * 2;

                if (length < minimum)
                    length = minimum;

                SetCapacity(length);
            }
            public void SetCapacity(int capacity)
            {
                if (capacity == Items.Length)
                    return;

                if (capacity == 0)
                {
                    // A zero-length array is never kept; a zero request gives 16 slots, and the
                    // callers only ask for zero when Count is 0.
                    Items = new Vector2[DefaultCapacity];
                    return;
                }

                Vector2[] newItems = new Vector2[capacity];
                // Only the first Count slots are copied, so the new capacity must not be below
                // Count.
                Array.Copy(Items, newItems, Count);
                Items = newItems;
            }
        }

        [Serializable()]
        private sealed class VectorEnumerator : IVector2Enumerator, IEnumerator
        {
            private readonly Data _data;
            private int _index;
            private int _count;

            internal VectorEnumerator(Data data)
            {
                _data = data;
                // Snapshots Count; Add and remove calls change it and make MoveNext throw, but
                // replacing an item in place does not.
                _count = data.Count;
                _index = -1;
            }

            public Vector2 Current
            {
                get
                {
                    // Checked against the live Count, so a shrunken list makes Current throw.
                    if (_index < 0 || _index >= _data.Count)
                        throw new InvalidOperationException(
                            "Enumerator is not on a collection element.");

                    return _data.Items[_index];
                }
            }
            object IEnumerator.Current
            {
                get { return Current; }
            }
            public bool MoveNext()
            {
                if (_count != _data.Count)
                    throw new InvalidOperationException(
                        "Enumerator invalidated by modification to collection.");

                return ++_index < _count;
            }
            public void Reset()
            {
                // Reset takes a new snapshot, so the enumerator can be used again after the list
                // changes.
                _count = _data.Count;
                _index = -1;
            }
        }
    }
}
