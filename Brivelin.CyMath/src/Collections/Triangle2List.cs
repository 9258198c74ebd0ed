using System;
using System.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using NineRays.Obfuscator;

namespace Brivelin.CyMath.Collections
{
	#region Triangle2List

	/// <summary>
	/// Specialized collection of Triangle2 objects.
	/// As opposed to standard fixed-indexed access and modification,
	/// the collection provides extra access inteface of
	/// freely adding, inserting, and removing objects.
	/// </summary>
	[Serializable]
	public class Triangle2List : ITriangle2List, ICloneable
	{
		#region Private Data

		/// <summary>
		/// Holds all state of a list; a read-only view and its source share one instance, so
		/// changes made through the source show through the view, and SyncRoot returns it.
		/// </summary>
		[Serializable]
		[NotObfuscate]
		private sealed class Data
		{
			[NotObfuscate]
			public const int DefaultCapacity = 16;
			[NotObfuscate]
			public Triangle2[] Items;
			[NotObfuscate]
			public int Count;
			[NotObfuscate]
			public bool IsUnique;

			/// <summary>
			/// Validates a CopyTo target; an empty list may copy to index 0 of any array, even one
			/// of length 0, before the index range checks run.
			/// </summary>
			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null)
					throw new BaseArgumentNullException("array");
				// array must be ...
				if (array.Rank > 1)
					throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
				// arrayIndex must be ...
				if (arrayIndex == 0 && Count == 0)
					return;
				if (arrayIndex < 0)
					throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				if (arrayIndex >= array.Length)
					throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
				// copy target section must suffice the collection ...
				if (Count > array.Length - arrayIndex)
					throw new BaseArgumentException("Argument section must be large enough for collection.", "array");
			}

			/// <summary>
			/// Grows to double the current length (or to DefaultCapacity when the array is empty),
			/// but never below minimum; for example, length 16 with minimum 40 gives 40, and with
			/// minimum 20 gives 32.
			/// </summary>
			public void EnsureCapacity(int minimum)
			{
				// at least one element? double the storage
				var capacity = (this.Items.Length == 0) ? DefaultCapacity : (this.Items.Length * 2);

				if (capacity < minimum)
					capacity = minimum;

				this.SetCapacity(capacity);
			}

			/// <summary>
			/// Callers must pass a capacity no smaller than Count, because only Count items are
			/// copied into the new array.
			/// </summary>
			public void SetCapacity(int capacity)
			{
				// do not update with same value
				if (capacity == Items.Length)
					return;

				// special case for default
				if (capacity == 0)
				{
					// A requested capacity of 0 allocates DefaultCapacity slots instead, so
					// TrimToSize on an empty list leaves Capacity at 16, not 0.
					Items = new Triangle2[DefaultCapacity];
					return;
				}

				// note that both Capacity and TrimToSize can pass count rather than capacity
				// count is guaranteed to be valid, because it will pass Count property getter,
				// or it will pass TrimToSize function, which has validated the value

				// allocate storage for new data
				var array = new Triangle2[capacity];
				// copy from old storage to new storage ... right bound is current number of items
				Array.Copy(Items, array, Count);
				// now refer to new storage
				Items = array;
			}
		}

		#endregion

		#region Fields

		[NotObfuscate]
		private readonly Data _data;

		#endregion

		#region Constructors

		/// <summary>
		/// Used by the read-only view to wrap another list's Data without copying it.
		/// </summary>
		private Triangle2List(Data data)
		{
			_data = data;
		}

		/// <summary>
		/// Instantiates new list of Triangle2 objects with default capacity.
		/// </summary>
		public Triangle2List()
		{
			_data = new Data();
			_data.Items = new Triangle2[Data.DefaultCapacity];
		}

		/// <summary>
		/// Instantiates new list of Triangle2 objects of specified initial capacity.
		/// </summary>
		/// <param name="capacity">Initial capacity of the list.</param>
		public Triangle2List(int capacity)
		{
			if (capacity < 0)
				throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			_data = new Data();
			// A capacity of 0 is allowed here; the first Add then grows the array to
			// DefaultCapacity.
			_data.Items = new Triangle2[capacity];
		}

		/// <summary>
		/// Instantiates new list of Triangle2 with contents of other Triangle2List.
		/// </summary>
		/// <param name="collection">Source of initial content for new list.</param>
		public Triangle2List(Triangle2List collection)
		{
			if (collection == null)
				throw new BaseArgumentNullException("collection");
			_data = new Data();
			// IsUnique is still false at this point, so InsertCollection copies without any
			// duplicate check.
			_data.Items = new Triangle2[collection.Count];
			InsertCollection(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Instantiates new list of Triangle2 with contents of plain array of Triangle2.
		/// </summary>
		/// <param name="array">Source of initial content for new list.</param>
		public Triangle2List(Triangle2[] array)
		{
			if (array == null)
				throw new BaseArgumentNullException("array");
			_data = new Data();
			_data.Items = new Triangle2[array.Length];
			// Null elements in the array are copied as they are.
			InsertCollection(array, array.Length);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets/Sets capacity of the collection.
		/// Capacity is number of elements the collection is able to store without reallocation of internal storage.
		/// When capacity is reached by adding elements to the collection,
		/// the storage is reallocated to larger size.
		/// You can use TrimToSize method to reduce the capacity
		/// to its minimum size necessary for the collection.
		/// </summary>
		public virtual int Capacity
		{
			get { return _data.Items.Length; }
			set
			{
				// Rejecting values below Count keeps SetCapacity from dropping items.
				if (value < _data.Count)
					throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				_data.SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets number of Triangle2. 
		/// For empty collection returns 0.
		/// </summary>
		public int Count { get { return _data.Count; } }

		/// <summary>
		/// Gets a value whether list has fixed size.
		/// Set to true forbidds operations which increase number of elements of the list.
		/// </summary>
		public virtual bool IsFixedSize { get { return false; } }

		/// <summary>
		/// Gets a value whether this list can be modified.
		/// </summary>
		public virtual bool IsReadOnly { get { return false; } }

		/// <summary>
		/// Gets a value whether this collection uses synchronized calls.
		/// Value is constantly set to false.
		/// </summary>
		public bool IsSynchronized { get { return false; } }

		/// <summary>
		/// Gets/Sets a value whether collection accepts only unique elements - no copies allowed.
		/// </summary>
		public virtual bool IsUnique
		{
			get { return _data.IsUnique; }

			set
			{
				// Setting the same value again skips the O(N^2) duplicate scan.
				if (value == _data.IsUnique)
					return;

				// Only the switch to true scans the list; it throws if duplicates already exist
				// and leaves the flag unchanged.
				if (value)
				{
					// check for copies
					CheckDuplicity();
				}

				_data.IsUnique = value;
			}
		}

		/// <summary>
	    /// Energetic getter and setter for element at specified index.
		/// </summary>
		public virtual Triangle2 this[int index]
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

				// The check allows value to be the element already at index, so writing an item
				// back to its own slot does not throw.
				if (_data.IsUnique)
					CheckDuplicity(value, index);

				_data.Items[index] = value;
			}
		}

		/// <summary>
        /// Explicit implementation of this[].
		/// </summary>
		object IList.this[int index]
		{
			get { return this[index]; }

			// A value that is not a Triangle2 fails the cast with InvalidCastException.
			set { this[index] = (Triangle2)value; }
		}

		/// <summary>
		/// Gets object capable of synchronizing consumers of this collection.
		/// </summary>
		public object SyncRoot { get { return _data; } }


		/// <summary>
		/// Gets the sum of area of triangles.
		/// </summary>
		public double Area
		{
			get
			{
				// An empty list gives 0.
				double area = 0;
				// Every element, null included, is used as t, so a null element fails on t.Area.
				foreach (Triangle2 t in this)
				{
					area += t.Area;
				}
				return area;
			}
		}


		#endregion

		#region Custom Methods

		/// <summary>
		/// Extracts set of valid rectangles and
		/// removes all pairs of triangles forming object rectangles.
		/// </summary>
		public Rect2List ExtractRectangles()
		{
			var rects = new Rect2List();

			// Triangles that were approved as parts of a rectangle
			var approvedTriangles = new Triangle2List();

			// l is taken once at the start; the loop never removes items, so this[i] and this[j]
			// stay valid throughout.
			for (int l = Count, i = 0; i < l; ++i)
			{
				// Triangles that are not valid are never paired.
				if (!this[i].IsValid) continue;

				bool approved = false;
				// The check uses reference identity, the same rule IndexOf uses.
				foreach (Triangle2 ti in approvedTriangles)
				{
					// if thisi already in Approved, skip the rect forming part
					if (ReferenceEquals(ti, this[i]))
					{
						// The flag lets the outer loop continue from outside the inner foreach.
						approved = true; // don't want to use continue for 2 loops
						break;
					}
				}
				if (approved) continue; // thisi approved

				// j covers the whole list, not just j > i, so a pair is met from both ends; the
				// check above skips the second visit once i was approved.
				for (int j = 0; j < l; ++j)
				{
					// A triangle already used in a rectangle is not paired again.
					if (j == i || approvedTriangles.IndexOf(this[j]) >= 0) continue;

					int ijc = this[i].CountSharedVertices(this[j]);
					// Only a comparison result of 2 moves on to the rectangle search.
					if (ijc != 2) continue; // not interesting: different or exactly same shape

					var r = this[i].MergeToRectangle(this[j]);
					if (r == null) continue; // not common rectangle
					rects.Add(r);

					// we've used thisi and thisj to produce the rect
					// thisi and thisj will be removed later
					// so they will lost reference to the rect
					approvedTriangles.Add(this[i]);
					approvedTriangles.Add(this[j]);
					break;
				}
			}

			// remove all leftovers
			foreach (var t in approvedTriangles)
			{
				// Removal is delayed until after the scan so that indices stay stable while pairs
				// are being searched; each call costs O(N).
				Remove(t);
			}

			return rects;
		}

		#endregion

		#region Custom Functions

		/// <summary>
		/// Appends the first k items of a; the caller makes sure k &lt;= a.Length.
		/// </summary>
		private void InsertCollection(Triangle2[] a, int k)
		{
			if (k == 0)
				return;

			// The check covers the first k items of a, against items already in the list and
			// against earlier items of a itself.
			if (_data.IsUnique)
			{
				// BEWARE O(N*k)
				for (int i = 0; i < k; i++)
				{
					CheckDuplicity(a[i]);
					for (int j = 0; j < i; j++)
						if ((object)a[j] == (object)a[i])
							throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
				}
			}
			// Growing happens once for the whole batch, not once per item.
			if (_data.Count + k > _data.Items.Length)
			{
				// ensure the necessary capacity in one expensive shot :-/
				_data.EnsureCapacity(_data.Count + k);
			}

			// Count rises only after the copy, so an exception thrown earlier leaves the list
			// unchanged.
			Array.Copy(a, 0, _data.Items, _data.Count, k);
			_data.Count += k;
		}

		// BEWARE O(N^2) - for each position in collection do search for comrades behind it; for M-sized collection there are ~M^2/2 searches
		private void CheckDuplicity()
		{
			// compare element at i to its following friends
			// i.e. search for [index of element i] smaller than [current i position]
			// this must be true for all elements i

			var aItems = _data.Items;
			// IndexOf returns the first match, so any element whose first match sits before it has
			// an earlier duplicate; index 0 cannot have one.
			for (int i = _data.Count - 1; i > 0; --i) // discard the 1st element because it can have no following friends
			{
				if (IndexOf(aItems[i]) < i)
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
			}
		}

		// BEWARE O(N)
		private void CheckDuplicity(Triangle2 value)
		{
			// single value version
			// search for [index of current] value greater than zero
			// must be false
			// no check for this[index] in original list, since this value is to be inserted
			if ((IndexOf(value)) >= 0)
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
		}

		// BEWARE O(N)
		private void CheckDuplicity(Triangle2 value, int index)
		{
			// for energetic setter
			// search for [index of current] value greater than zero
			// must be false or exactly equals to [given position]
			int i = (IndexOf(value));
			// Finding the value at index itself means it is being written back to its own slot,
			// which is allowed.
			if (i >= 0 && i != index)
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Inserts value at the end of the collection.
		/// </summary>
		/// <param name="value">Value to insert.</param>
		/// <returns>Index of newly inserted value.</returns>
		public virtual int Add(Triangle2 value)
		{
			if (_data.IsUnique)
				CheckDuplicity(value);
			int index = _data.Count;
			// Growth is needed only when every slot is in use.
			if (index == _data.Items.Length)
			{
				// we're full? get another bigger storage then
				_data.EnsureCapacity(index + 1);
			}
			_data.Items[index] = value;
			// Count goes up after the store, and the value returned is the index the item was
			// placed at.
			return _data.Count++;
		}

		// explicit implementation
		int IList.Add(object value)
		{
			return Add((Triangle2)value);
		}

		/// <summary>
		/// Inserts contents of specified list of Triangle2s to this list.
		/// </summary>
		/// <param name="collection">Source of elements.</param>
		public virtual void AddRange(Triangle2List collection)
		{
			if (collection == null)
				throw new BaseArgumentNullException("collection");
			InsertCollection(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Inserts contents of specified array of Triangle2s to this list.
		/// </summary>
		/// <param name="array">Source of elements.</param>
		public virtual void AddRange(Triangle2[] array)
		{
			if (array == null)
				throw new BaseArgumentNullException("array");
			InsertCollection(array, array.Length);
		}

		/// <summary>
		/// Searches for specified value using the binary search algorithm
		/// and the specified custom comparer.
		/// </summary>
		/// <remarks>
		/// Complexity: O(ln(N))
		/// </remarks>
		/// <param name="value">Value to search for.</param>
		/// <param name="comparer">
		/// Custom comparer. If null, default comparer is used.
		/// </param>
		/// <returns>Index of first occurence of given Triangle2.</returns>
		public int BinarySearch(Triangle2 value, IComparer comparer)
		{
			// The result is defined only if the first Count items are sorted under the same
			// comparer; the search never reads the unused slots past Count.
			return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}

		/// <summary>
		/// Searches for specified value in the subsection of this list
		/// using the binary search algorithm and the specified custom comparer.
		/// </summary>
		/// <remarks>
		/// Complexity: O(ln(N))
		/// </remarks>
		/// <param name="index">Initial index of subsection.</param>
		/// <param name="count">Length of subsection.</param>
		/// <param name="value">Value to search for.</param>
		/// <param name="comparer">
		/// Custom comparer. If null, default comparer is used.
		/// </param>
		/// <returns></returns>
		public int BinarySearch(int index, int count, Triangle2 value, IComparer comparer)
		{
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			// For example, with Count 5, index 3 and count 2 pass, and index 3 with count 3
			// throws.
			if (index + count > _data.Count)
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}

		/// <summary>
		/// Nullifies each element in the collection.
		/// Complexity: O(N)
		/// </summary>
		/// <remarks>
		/// Sets number of elements to zero.
		/// Does not change capacity.
		/// </remarks>
		public virtual void Clear()
		{
			if (_data.Count == 0)
				return;

			// null out references - for Garbage Collector
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}

		/// <summary>
		/// Creates a copy of the collection.
		/// </summary>
		public virtual object Clone()
		{
			// Uses Capacity = Count, and the elements themselves are shared, not cloned.
			var clone = new Triangle2List(_data.Count);
			Array.Copy(_data.Items, 0, clone._data.Items, 0, _data.Count);
			clone._data.Count = _data.Count;
			// The flag is copied directly, because the items are already known to be unique.
			clone._data.IsUnique = _data.IsUnique;
			return clone;
		}

		/// <summary>
		/// Seeks for specified Triangle2 in the list.
		/// </summary>
		/// <param name="value">Triangle2 to search for.</param>
		/// <returns>True if the Triangle2 is in the list.</returns>
		public bool Contains(Triangle2 value)
		{
			return IndexOf(value) >= 0;
		}

		// explicit implementation
		bool IList.Contains(object value)
		{
			return Contains((Triangle2)value);
		}

		/// <summary>
		/// Makes an exact copy of the list
		/// with all member Triangle2s cloned.
		/// </summary>
		/// <returns>Triangle2List copy.</returns>
		public Triangle2List Copy()
		{
			int count = _data.Count;
			// The list built here has IsUnique false, whatever this list has.
			var clone = new Triangle2List(count);

			var thisItems = _data.Items;
			var cloneItems = clone._data.Items;

			for (int i = 0; i < count; ++i)
			{
				// Null slots are left as null; other elements are cloned one by one.
				if ((thisItems[i]) != null)
					cloneItems[i] = (Triangle2)thisItems[i].Clone();
				// else: omit; no need to fill anything with nulls since it's exact copy
			}

			clone._data.Count = count;
			return clone;
		}

		/// <summary>
		/// Copies content of this list to specified array.
		/// </summary>
		/// <remarks>
		/// Complexity: O(N)
		/// </remarks>
		/// <param name="array">
		/// Array of Triangle2s ... must be enough large
		/// to hold all items of the collection
		/// </param>
		public void CopyTo(Triangle2[] array)
		{
			((ICollection)this).CopyTo(array, 0);
		}

		/// <summary>
		/// Copies content of this list to specified array with given index.
		/// </summary>
		/// <remarks>
		/// Complexity: O(N)
		/// </remarks>
		/// <param name="array">
		/// Array of Triangle2s, must be enough large to hold all items of the collection
		/// </param>
		/// <param name="arrayIndex">Target index for first value of this collection</param>
		public void CopyTo(Triangle2[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		// explicit implementation
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			// The checks run before anything is copied, so a bad target receives nothing.
			_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}

		/// <summary>
		/// Creates forward enumerator of the collection.
		/// </summary>
		public ITriangle2Enumerator GetEnumerator()
		{
			// The enumerator reads the shared Data, so an enumerator of a read-only view also sees
			// changes made through the source list.
			return new UnsafeEnumerator(_data);
		}

		// explicit implementation
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Gets position of the Triangle2 in this list, described by 'value'.
		/// </summary>
		/// <remarks>
		/// Complexity: O(N)
		/// </remarks>
		/// <param name="value">Value to search for.</param>
		/// <returns>Index of the value or -1 if not found.</returns>
		public int IndexOf(Triangle2 value)
		{
			int count = _data.Count;
			var items = _data.Items;

			// special case - value is null
			if (value == null)
			{
				// A null value is found by matching a null slot.
				for (int i = 0; i < count; ++i)
				{
					// find null
					if (items[i] == null)
						return i;
				}
				return -1;
			}

			// main search loop
			for (int i = 0; i < count; ++i)
			{
				// specific search - use ReferenceEquals() operator for comparison;
				// this is much quicker than using Equals(), especially for complex objects
				if ((object)value == (object)items[i])
					return i;
			}

			// not found
			return -1;
		}

		// explicit implementation
		int IList.IndexOf(object value)
		{
			return IndexOf((Triangle2)value);
		}

		/// <summary>
		/// Inserts specified object to specified position in the list.
		/// </summary>
		/// <remarks>
		/// Complexity: O(N)
		/// </remarks>
		/// <param name="index">Position to insert.</param>
		/// <param name="value">Object to insert into the collection.</param>
		public virtual void Insert(int index, Triangle2 value)
		{
			int count = _data.Count;
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			// index == Count is allowed and appends at the end.
			if (index > count)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			if (_data.IsUnique)
				CheckDuplicity(value);
			// Growth happens before the shift, so there is room for the shifted item at position
			// Count.
			if (count == _data.Items.Length) // storage full?
			{
				// so get a bigger one
				_data.EnsureCapacity(count + 1);
			}
			// Array.Copy handles overlapping source and target, so the shift to the right keeps
			// every item.
			if (index < count)
			{
				// make a hole i.e. move right elements of destination collection to right
				Array.Copy(_data.Items, index, _data.Items, index + 1, count - index); // right bound not checked here
			}
			// place value to its place
			_data.Items[index] = value;
			_data.Count++;
		}

		// explicit implementation
		void IList.Insert(int index, object value)
		{
			Insert(index, (Triangle2)value);
		}

		/// <summary>
		/// Makes read-only view on the collection.
		/// </summary>
		public static Triangle2List ReadOnly(Triangle2List collection)
		{
			if (collection == null)
				throw new BaseArgumentNullException("collection");
			// The view shares this list's Data, so it is a live window on the list, not a
			// snapshot.
			return new ReadOnlyTriangle2List(collection._data);
		}

		/// <summary>
		/// Removes specified Triangle2 from the list.
		/// </summary>
		/// <param name="value">Value to remove.</param>
		public void Remove(Triangle2 value)
		{
			// Removes only the first match found by reference; a missing value is ignored without
			// error.
			int index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}

		// explicit implementation
		void IList.Remove(object value)
		{
			Remove((Triangle2)value);
		}

		/// <summary>
		/// Removes single element at given position.
		/// </summary>
		public virtual void RemoveAt(int index)
		{
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (index >= _data.Count)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

			// Count drops first, so newCount is also the index of the slot that is emptied
			// afterwards.
			int newCount = --_data.Count;
			var items = _data.Items;
			if (index < newCount)
			{
				Array.Copy(items, index + 1, items, index, newCount - index);
			}
			items[newCount] = default(Triangle2); // clear reference to GC
		}

		/// <summary>
		/// Performs removal of elements in specified subsection of this collection.
		/// </summary>
		/// <param name="index">Start of the subsection.</param>
		/// <param name="count">Length of the subsection.</param>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count)
				throw new BaseArgumentException("Arguments denote invalid range of elements.");

			if (count == 0)
				return;

			// reduce the number of values and move right values to the left
			_data.Count -= count;
			if (index < _data.Count)
			{
				Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
			}

			// release the collection - null out references
			// this must be done after right values are moved to the left,
			// so no value will disappear
			Array.Clear(_data.Items, _data.Count, count);
		}

		/// <summary>
		/// Performs reversal of order of items in collection.
		/// </summary>
		public virtual void Reverse()
		{
			if (_data.Count > 1)
				Array.Reverse(_data.Items, 0, _data.Count);
		}

		/// <summary>
		/// Performs reversal of order of items in collection's subsection.
		/// </summary>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count)
				throw new BaseArgumentException("Arguments denote invalid range of elements.");

			// Checking _data.Count > 1 adds nothing once count > 1 has passed, since index + count
			// <= Count.
			if (count > 1 && _data.Count > 1)
				Array.Reverse(_data.Items, index, count);
		}

		/// <summary>
		/// Sorts all items of the collection
		/// using default comparer.
		/// </summary>
		public virtual void Sort()
		{
			// Without a comparer, each element must implement IComparable or Array.Sort throws.
			if (_data.Count > 1)
				Array.Sort(_data.Items, 0, _data.Count);
		}

		/// <summary>
		/// Sorts all items of the collection
		/// using specified custom comparer.
		/// </summary>
		public virtual void Sort(IComparer comparer)
		{
			if (_data.Count > 1)
				Array.Sort(_data.Items, 0, _data.Count, comparer);
		}

		/// <summary>
		/// Sorts items of the collection in specified subsection
		/// using specified comparer.
		/// </summary>
		/// <param name="index">Initial index of subsection.</param>
		/// <param name="count">Length of subsection.</param>
		/// <param name="comparer">
		/// Comparer to use. Comparer must be non-null object.
		/// </param>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count)
				throw new BaseArgumentException("Arguments denote invalid range of elements.");

			if (count > 1 && _data.Count > 1)
				Array.Sort(_data.Items, index, count, comparer);
		}

		/// <summary>
		/// Converts this list to plain array of Triangle2.
		/// </summary>
		public Triangle2[] ToArray()
		{
			var array = new Triangle2[_data.Count];
			Array.Copy(_data.Items, array, _data.Count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the list.
		/// </summary>
		/// <remarks>
		/// Complexity O(N)
		/// </remarks>
		public virtual void TrimToSize()
		{
			// set capacity to exact same value as count has
			_data.SetCapacity(_data.Count);
		}

		#endregion

		#region Nested Readonly Class

		/// <summary>
		/// Every mutator throws; reads go straight through to the shared Data.
		/// </summary>
		private sealed class ReadOnlyTriangle2List : Triangle2List
		{
			public ReadOnlyTriangle2List(Triangle2List.Data data) : base(data)
			{
			}

			public override int Capacity
			{
				get { return base.Capacity; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}

			public override bool IsFixedSize { get { return true; } }

			public override bool IsReadOnly { get { return true; } }

			public override bool IsUnique
			{
				get { return base.IsUnique; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}

			public override Triangle2 this[int index]
			{
				get { return base[index]; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}

			public override int Add(Triangle2 value)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(Triangle2List collection)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(Triangle2[] array)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override object Clone()
			{
				// The copy has its own Data, so the cloned view is not tied to the source list.
				var clone = (Triangle2List) base.Clone();
				return new ReadOnlyTriangle2List(clone._data);
			}

			public override void Insert(int index, Triangle2 value)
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

		#region Nested Enumerator Class

		[Serializable]
		private sealed class UnsafeEnumerator : ITriangle2Enumerator, IEnumerator
		{
			private readonly Data _data;
			private int _count;
			private int _index;

			internal UnsafeEnumerator(Data data)
			{
				_data = data;
				// Remembers Count so that MoveNext can detect a change in length.
				_count = data.Count;
				_index = -1;
			}

			public Triangle2 Current
			{
				get
				{
					// can throw exception
					if ((_index < 0) || _index >= _data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return _data.Items[_index];
				}
			}

			// explicit implementation
			object IEnumerator.Current
			{
				get { return Current; }
			}

			/// <summary>
			/// Only a change in Count invalidates the enumerator; replacing items through the
			/// indexer, or sorting or reversing, goes unnoticed.
			/// </summary>
			public bool MoveNext()
			{
				// here we are trying to improve control over the collection,
				// which can be changed during enumeration
				if (_count != _data.Count)
					// can throw exception
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				// After the end is reached, _index keeps rising on every call, and Current throws
				// from then on.
				return (++_index < _count);
			}

			public void Reset()
			{
				// Reset takes the current Count, so an enumerator that was invalidated becomes
				// usable again.
				_count = _data.Count;
				_index = -1;
			}
		}

		#endregion
	}

	#endregion
}
