using System;
using System.Collections;
using Brivelin.PrilaZo;
using System.Collections.Generic;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Collections {
	/// <summary>Manages a strongly typed list of Triangle3 instances.</summary>
	[Serializable]
	[NineRays.Obfuscator.NotObfuscate]
	public class Triangle3List: ITriangle3List, IList, ICloneable {
		#region ReadOnly implementation

		/// <summary>
		/// Shares the ListData of the wrapped list, so changes made through the original list are
		/// visible through this view; only mutation through the view is blocked.
		/// </summary>
		private sealed class ReadOnlyList: Triangle3List {
			public ReadOnlyList(ListData data): base(data) {
			}
			public override Int32 Capacity {
				get { return base.Capacity; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}
			public override Boolean IsFixedSize {
				get { return true; }
			}
			public override Boolean IsReadOnly {
				get { return true; }
			}
			public override Boolean IsUnique {
				get { return base.IsUnique; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}
			public override Triangle3 this[Int32 index] {
				get { return base[index]; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}
			public override Int32 Add(Triangle3 value) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void AddRange(Triangle3List collection) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void AddRange(Triangle3[] array) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Clear() {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			/// <summary>
			/// Clones the underlying items into fresh storage and wraps that copy, so the clone is
			/// also read-only but no longer tracks the source list.
			/// </summary>
			public override object Clone() {
				Triangle3List clone = (Triangle3List)base.Clone();
				return new ReadOnlyList(clone._data);
			}
			public override void Insert(Int32 index, Triangle3 value) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void RemoveAt(Int32 index) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void RemoveRange(Int32 index, Int32 count) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Reverse() {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Reverse(Int32 index, Int32 count) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort() {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort(IComparer comparer) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort(Int32 index, Int32 count, IComparer comparer) {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			public override void TrimToSize() {
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
		}

		#endregion
		#region Data implementation

		[Serializable]
		private sealed class ListData {
			[NineRays.Obfuscator.NotObfuscate]
			public const Int32 DefaultCapacity = 16;
			[NineRays.Obfuscator.NotObfuscate]
			public Triangle3[] Items;          // storage for collection elements
			[NineRays.Obfuscator.NotObfuscate]
			public Int32 Count;                // number of elements in the collection
			[NineRays.Obfuscator.NotObfuscate]
			public Boolean IsUnique;           // prevents insertion of duplicate elements

			/// <summary>
			/// A zero arrayIndex with an empty list returns early, so an empty list can be copied
			/// into a zero-length array without the length checks failing.
			/// </summary>
			public void CheckTargetArray(Array array, Int32 arrayIndex) {
				if (array == null)
					throw new BaseArgumentNullException("array");
				if (array.Rank > 1)
					throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
				if ((arrayIndex == 0) && (Count == 0))
					return;
				if (arrayIndex < 0)
					throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				if (arrayIndex >= array.Length)
					throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
				if (Count > (array.Length - arrayIndex))
					throw new BaseArgumentException("Argument section must be large enough for collection.", "array");
			}

			/// <summary>
			/// Doubles the current length, or starts at DefaultCapacity when it is zero; if that is
			/// still too small the requested minimum wins. For example, length 16 and minimum 40
			/// gives 40, minimum 20 gives 32.
			/// </summary>
			public void EnsureCapacity(Int32 minimum) {
				Int32 newCapacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
				if (newCapacity < minimum)
					newCapacity = minimum;
				SetCapacity(newCapacity);
			}

			public void SetCapacity(Int32 capacity) {
				if (capacity == Items.Length)
					return;
				// A requested capacity of zero allocates DefaultCapacity slots rather than an
				// empty array, so TrimToSize on an empty list leaves 16 slots.
				if (capacity == 0) {
					Items = new Triangle3[DefaultCapacity];
					return;
				}
				Triangle3[] newItems = new Triangle3[capacity];
				// Only the first Count elements are copied; capacity must not be below Count,
				// which the Capacity setter enforces.
				Array.Copy(Items, 0, newItems, 0, Count);
				Items = newItems;
			}
		}

		#endregion
		#region Enumerator implementation

		[Serializable]
		private sealed class Enumerator: ITriangle3Enumerator, IEnumerator {
			private readonly ListData _data;
			private Int32 _count;
			private Int32 _index;
			internal Enumerator(ListData data) {
				_data = data;
				// The count is captured at creation; any Add or Remove that changes Count makes
				// the next MoveNext throw. Replacing an element through the indexer, or Sort and
				// Reverse, keep Count and are not detected.
				_count = data.Count;
				_index = -1;
			}
			public Triangle3 Current {
				get {
					if ((_index < 0) || (_index >= _data.Count))
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return _data.Items[_index];
				}
			}
			Object IEnumerator.Current {
				get { return Current; }
			}
			public Boolean MoveNext() {
				if (_count != _data.Count)
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				return (++_index < _count);
			}
			public void Reset() {
				_count = _data.Count;
				_index = -1;
			}
		}

		#endregion

		[NineRays.Obfuscator.NotObfuscate]
		private readonly ListData _data;            // collection state

		/// <summary>
		/// Used by ReadOnlyList to share existing storage instead of allocating.
		/// </summary>
		private Triangle3List(ListData data) {
			_data = data;
		}

		#region constructors

		/// <summary>Initializes a new empty instance of the Triangle3List class.</summary>
		public Triangle3List() {
			_data = new ListData();
			_data.Items = new Triangle3[ListData.DefaultCapacity];
		}
		/// <summary>Initializes a new empty instance of the Triangle3List class with the specified capacity. </summary>
		/// <param name="capacity">The size of the inital array of elements needed.</param>
		public Triangle3List(Int32 capacity) {
			if (capacity < 0)
				throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			_data = new ListData();
			// A zero capacity gives an empty array; the first Add then grows it to DefaultCapacity
			// through EnsureCapacity.
			_data.Items = new Triangle3[capacity];
		}
		/// <summary>Initializes a new instance of the Triangle3List class as a copy of the specified collection.</summary>
		/// <param name="collection">A Triangle3List to copy elements from.</param>
		public Triangle3List(Triangle3List collection) {
			if (collection == null)
				throw new BaseArgumentNullException("collection");
			_data = new ListData();
			// Sized exactly to the source count; a source of zero elements leaves an empty array,
			// which grows on first Add.
			_data.Items = new Triangle3[collection.Count];
			AppendItems(collection._data.Items, collection.Count);
		}
		/// <summary>Initializes a new instance of the Triangle3List class as a copy of the specified array.</summary>
		/// <param name="array">A Triangle3 array to copy elements from.</param>
		public Triangle3List(Triangle3[] array) {
			if (array == null)
				throw new BaseArgumentNullException("array");
			_data = new ListData();
			_data.Items = new Triangle3[array.Length];
			AppendItems(array, array.Length);
		}

		#endregion
		#region properties

		/// <summary>Gets or sets the number of elements the Triangle3List can contain.</summary>
		public virtual Int32 Capacity {
			get { return _data.Items.Length; }
			set {
				if (value < _data.Count)
					throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				_data.SetCapacity(value);
			}
		}
		/// <summary>Gets the number of elements actually contained in the Triangle3List.</summary>
		public Int32 Count {
			get { return _data.Count; }
		}
		/// <summary>Gets a value indicating whether the IList has a fixed size. [Expected to be read-only.]</summary>
		public virtual Boolean IsFixedSize {
			get { return false; }
		}
		/// <summary>Gets a value indicating whether the IList is read-only. [Expected to be read-only.]</summary>
		public virtual Boolean IsReadOnly {
			get { return false; }
		}
		/// <summary>Gets a value indicating whether access to the ICollection is synchronized (thread-safe). [Expected to be read-only.]</summary>
		public Boolean IsSynchronized {
			get { return false; }
		}
		/// <summary>Gets or sets a value that prohibits the entry of duplicate elements into the list.</summary>
		public virtual Boolean IsUnique {
			get { return _data.IsUnique; }
			set {
				if (value == _data.IsUnique)
					return;
				// Turning uniqueness on first scans existing elements and throws if any duplicate
				// is present, leaving the flag unchanged.
				if (value) CheckUnique();
				_data.IsUnique = value;
			}
		}
		/// <summary>Gets or sets the Triangle3 element at the specified index.</summary>
		[System.Runtime.CompilerServices.IndexerName("Item")]
		public virtual Triangle3 this[Int32 index] {
			get {
				if (index < 0)
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				if (index >= _data.Count)
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				return _data.Items[index];
			}
			set {
				if (index < 0)
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				if (index >= _data.Count)
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				// Replacing an element with itself at the same index is allowed; only a match at
				// another index is a duplicate.
				if (_data.IsUnique) CheckUnique(value, index);
				_data.Items[index] = value;
			}
		}
		/// <summary>Gets or sets the element at the specified index. [Expected to be read-only.]</summary>
		Object IList.this[Int32 index] {
			get { return this[index]; }
			set { this[index] = (Triangle3)value; }
		}
		/// <summary>Gets an object that can be used to synchronize access to the ICollection. [Expected to be read-only.]</summary>
		public Object SyncRoot {
			get { return _data; }
		}
		/// <summary>
		/// Sums the area of each triangle; throws if the list holds a null element. An empty list
		/// gives 0.
		/// </summary>
		public double Area {
			get {
				double area = 0;
				foreach (var t in this)
					area += t.Area;
				return area;
			}
		}

		#endregion
		#region methods

		/// <summary>Adds an object to the end of the IList.</summary>
		/// <param name="value">The Triangle3 to be added to the end of the IList.</param>
		public virtual Int32 Add(Triangle3 value) {
			if (_data.IsUnique) CheckUnique(value);
			Int32 index = _data.Count;
			// constraint: count small enough such that addition does not overflow
			if (index == _data.Items.Length)                // prefer equality rather than greater-than for branch-to-jump
				_data.EnsureCapacity(index + 1);
			_data.Items[index] = value;
			// Returns the index of the new element and then increments Count, so the slot is
			// written before it becomes visible.
			return _data.Count++;
		}
		Int32 IList.Add(Object value) {
			return Add((Triangle3)value);
		}
		/// <summary>Adds the elements of the specified collection to the end of the Triangle3List.</summary>
		/// <param name="collection">The Triangle3List whose elements should be added to the end of the Triangle3List.</param>
		public virtual void AddRange(Triangle3List collection) {
			if (collection == null)
				throw new BaseArgumentNullException("collection");
			AppendItems(collection._data.Items, collection.Count);
		}
		/// <summary>Adds the elements of the specified Triangle3 array to the end of the Triangle3List.</summary>
		/// <param name="array">The Triangle3 array whose elements should be added to the end of the Triangle3List.</param>
		public virtual void AddRange(Triangle3[] array) {
			if (array == null)
				throw new BaseArgumentNullException("array");
			AppendItems(array, array.Length);
		}
		/// <summary>Searches a range of elements in the sorted Triangle3List for an element using the specified comparer and returns the zero-based index of the element.</summary>
		/// <param name="value">The Triangle3 to locate.</param>
		/// <param name="comparer">The IComparer to use when comparing elements; or null to use the IComparable implementation of each element.</param>
		public Int32 BinarySearch(Triangle3 value, System.Collections.IComparer comparer) {
			// The list must already be sorted by the same comparer; otherwise the result is
			// undefined.
			return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}
		/// <summary>Searches a range of elements in the sorted Triangle3List for an element using the specified comparer and returns the zero-based index of the element.</summary>
		/// <param name="index">The zero-based starting index of the search range.</param>
		/// <param name="count">The length of the search range.</param>
		/// <param name="value">The Triangle3 to locate.</param>
		/// <param name="comparer">The IComparer to use when comparing elements; or null to use the IComparable implementation of each element.</param>
		public Int32 BinarySearch(Int32 index, Int32 count, Triangle3 value, System.Collections.IComparer comparer) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if ((index + count) > _data.Count)
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}
		/// <summary>Removes all elements from the IList.</summary>
		public virtual void Clear() {
			if (_data.Count == 0)
				return;
			// Clearing the used slots drops references so the triangles can be collected; capacity
			// is kept.
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}
		/// <summary>Creates a shallow copy of the Triangle3List.</summary>
		public virtual object Clone() {
			// Shallow copy: both lists hold the same Triangle3 references, so changing a triangle
			// is seen in both.
			var clone = new Triangle3List(_data.Count);
			Array.Copy(_data.Items, 0, clone._data.Items, 0, _data.Count);
			clone._data.Count = _data.Count;
			clone._data.IsUnique = _data.IsUnique;
			return clone;
		}
		/// <summary>Determines whether the IList contains a specific element.</summary>
		/// <param name="value">The Triangle3 to locate in the IList.</param>
		public Boolean Contains(Triangle3 value) {
			return IndexOf(value) >= 0;
		}
		Boolean IList.Contains(Object value) {
			return Contains((Triangle3)value);
		}
		/// <summary>Creates a deep copy of the Triangle3List by cloning each element.</summary>
		public Triangle3List Copy() {
			Int32 size = _data.Count;
			var copy = new Triangle3List(size);
			Triangle3[] items = _data.Items;
			Triangle3[] copyItems = copy._data.Items;
			for (Int32 i = 0; i < size; i++)
				if (items[i] != null)
					copyItems[i] = (Triangle3)items[i].Clone();
			copy._data.Count = size;
			return copy;
		}
		/// <summary>Copies the elements of the Triangle3List to a new Triangle3 array.</summary>
		/// <param name="array">An array that is the destination of the elements copied from the Triangle3List.</param>
		public void CopyTo(Triangle3[] array) {
			((ICollection)this).CopyTo(array, 0);
		}
		/// <summary>Copies the elements of the Triangle3List to an existing one-dimensional Triangle3 array, starting at the specified array index.</summary>
		/// <param name="array">An array that is the destination of the elements copied from the Triangle3List.</param>
		/// <param name="arrayIndex">The zero-based index in the target array at which copying begins.</param>
		public void CopyTo(Triangle3[] array, Int32 arrayIndex) {
			((ICollection)this).CopyTo(array, arrayIndex);
		}
		/// <summary>Copies the elements of the IList to an Array, starting at a particular index. [Expected to be read-only.]</summary>
		/// <param name="array">An array that is the destination of the elements copied from the Triangle3List. The array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in the target array at which copying begins.</param>
		void ICollection.CopyTo(Array array, Int32 arrayIndex) {
			_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}
		/// <summary>Returns an enumerator that can iterate through the Triangle3List.</summary>
		/// <returns>An Enumerator for the entire Triangle3List.</returns>
		public ITriangle3Enumerator GetEnumerator() {
			return new Enumerator(_data);
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		/// <summary>Searches for the specified Triangle3 and returns the zero-based index of the first occurrence within the Triangle3List.</summary>
		/// <param name="value">The Triangle3 to locate in the Triangle3List.</param>
		/// <returns>The zero-based index of the first occurrence of value in the Triangle3List, if found; otherwise, -1.</returns>
		public Int32 IndexOf(Triangle3 value) {
			Int32 size = _data.Count;
			Triangle3[] items = _data.Items;
			if (value == null) {
				// We need to compare null since we cannot call .Equals on a null reference.
				for (Int32 i = 0; i < size; i++)
					if (items[i] == null)
						return i;
				return -1;
			}
			// Elements are compared by reference.
			for (Int32 i = 0; i < size; i++)
				if (object.ReferenceEquals(value, (object)items[i]))
					return i;
			return -1;
		}
		Int32 IList.IndexOf(Object value) {
			return IndexOf((Triangle3)value);
		}
		/// <summary>Inserts an element into the Triangle3List at the specified index.</summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The Triangle3 to insert.</param>
		public virtual void Insert(Int32 index, Triangle3 value) {
			Int32 size = _data.Count;
			// constraint: index in range inclusive
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (index > size)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			if (_data.IsUnique) CheckUnique(value);
			// constraint: count small enough such that addition does not overflow
			if (size == _data.Items.Length)                // prefer equality rather than greater-than for branch-to-jump
				_data.EnsureCapacity(size + 1);
			if (index < size)                               // prefer less-than rather than greater-than or equal-to for branch-to-jump
				Array.Copy(_data.Items, index, _data.Items, index + 1, size - index);
			_data.Items[index] = value;
			_data.Count++;
		}
		void IList.Insert(Int32 index, Object value) {
			Insert(index, (Triangle3)value);
		}
		/// <summary>Returns a read-only IList wrapper for the specified Triangle3List.</summary>
		/// <param name="collection">The Triangle3List to wrap.</param>
		/// <returns>A read-only IList wrapper around collection.</returns>
		public static Triangle3List ReadOnly(Triangle3List collection) {
			if (collection == null)
				throw new BaseArgumentNullException("collection");
			// The wrapper shares storage with the given list, so it is a live view, not a
			// snapshot.
			return new ReadOnlyList(collection._data);
		}
		/// <summary>Removes the first occurrence of the specified object from the IList.</summary>
		/// <param name="value">The Triangle3 to remove from the IList.</param>
		public void Remove(Triangle3 value) {
			Int32 index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}
		void IList.Remove(Object value) {
			Remove((Triangle3)value);
		}
		/// <summary>Removes the element at the specified index of the IList.</summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public virtual void RemoveAt(Int32 index) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (index >= _data.Count)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			// Count is decremented first, so size is the index of the last old element, which is
			// cleared after the shift.
			Int32 size = --_data.Count;
			Triangle3[] items = _data.Items;
			if (index < size)                           // prefer less-than rather than greater-than or equal-to for branch-to-jump
				Array.Copy(items, index + 1, items, index, size - index);
			items[size] = null;
		}
		/// <summary>Removes a range of elements from the Triangle3List.</summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		public virtual void RemoveRange(Int32 index, Int32 count) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if ((index + count) > _data.Count)
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			if (count == 0)
				return;
			_data.Count -= count;
			if (index < _data.Count)                        // prefer less-than rather than greater-than or equal-to for branch-to-jump
				Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
			// Clears the vacated tail slots so removed triangles are no longer referenced.
			Array.Clear(_data.Items, _data.Count, count);
		}
		/// <summary>Reverses the order of the elements in the entire Triangle3List.</summary>
		public virtual void Reverse() {
			if (_data.Count > 1) {
				Array.Reverse(_data.Items, 0, _data.Count);
			}
		}
		/// <summary>Reverses the order of the elements in the specified range.</summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		public virtual void Reverse(Int32 index, Int32 count) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if ((index + count) > _data.Count)
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			if ((count > 1) && (_data.Count > 1)) {
				Array.Reverse(_data.Items, index, count);
			}
		}
		/// <summary>Sorts the elements in the entire Triangle3List using the Triangle3's IComparable implementation.</summary>
		public virtual void Sort() {
			if (_data.Count > 1) {
				Array.Sort(_data.Items, 0, _data.Count);
			}
		}
		/// <summary>Sorts the elements in the entire Triangle3List using the specified comparer.</summary>
		/// <param name="comparer">The IComparer implementation to use when comparing elements, or null to use the IComparable implementation of each element.</param>
		public virtual void Sort(System.Collections.IComparer comparer) {
			if (_data.Count > 1) {
				Array.Sort(_data.Items, 0, _data.Count, comparer);
			}
		}
		/// <summary>Sorts the elements in a range of elements in Triangle3List using the specified comparer.</summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The length of the range to sort.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements, or null to use the IComparable implementation of each element.</param>
		public virtual void Sort(Int32 index, Int32 count, System.Collections.IComparer comparer) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if ((index + count) > _data.Count)
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			if ((count > 1) && (_data.Count > 1)) {
				Array.Sort(_data.Items, index, count, comparer);
			}
		}
		/// <summary>Copies the elements of the Triangle3List to a new Triangle3 array.</summary>
		public Triangle3[] ToArray() {
			Triangle3[] array = new Triangle3[_data.Count];
			Array.Copy(_data.Items, array, _data.Count);
			return array;
		}
		/// <summary>Sets the capacity to the actual number of elements.</summary>
		public virtual void TrimToSize() {
			_data.SetCapacity(_data.Count);
		}

		#endregion

		#region internal methods

		private void AppendItems(Triangle3[] items, Int32 count) {
			if (count == 0)
				return;
			// Each incoming item within count is checked against existing elements and against
			// earlier items in the batch.
			if (_data.IsUnique)
				for (int i = 0; i < count; i++) {
					CheckUnique(items[i]);
					for (int k = 0; k < i; k++)
						if (object.ReferenceEquals(items[k], items[i]))
							throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
				}
			// constraint: count small enough such that addition does not overflow
			if ((_data.Count + count) > _data.Items.Length)
				_data.EnsureCapacity(_data.Count + count);
			Array.Copy(items, 0, _data.Items, _data.Count, count);
			_data.Count += count;
		}
		private void CheckUnique() {
			Triangle3[] items = _data.Items;
			// For each element from the end, an earlier occurrence means IndexOf returns a smaller
			// index, which marks a duplicate; index 0 needs no check.
			for (Int32 i = _data.Count - 1; i > 0; i--)
				if (IndexOf(items[i]) < i)
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
		}
		private void CheckUnique(Triangle3 value) {
			if (IndexOf(value) >= 0)
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
		}
		private void CheckUnique(Triangle3 value, Int32 index) {
			Int32 temp = IndexOf(value);
			if (temp >= 0 && temp != index)
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
		}

		#endregion

		#region Polygons
		/// <summary>
		/// Pairs valid triangles that share a full edge (SharesEdgeWith returns 2) into rectangles,
		/// and removes every paired triangle from this list. Each triangle is used in at most one
		/// rectangle.
		/// </summary>
		public Rect3List ExtractRectangles() {
			var res = new Rect3List();
			var chunk = new Triangle3List();
			int n = Count;
			for (int i = 0; i < n; i++)
			{
				if (!this[i].IsValid)
					continue;
				// A triangle already used in a rectangle is skipped as either member of a pair.
				bool alreadyOk = false;
				foreach (var t in chunk)
					if (object.ReferenceEquals(t, this[i]))
					{
						alreadyOk = true;
						break;
					}

				if (!alreadyOk)
					for (int j = 0; j < n; j++)
						if (j != i && chunk.IndexOf(this[j]) < 0) {
							// Only a count of 2 shared vertices means a whole shared edge; 0 or 1
							// means the triangles touch at most at a point.
							int cnt = this[i].SharesEdgeWith(this[j]);
							if (cnt == 2)
							{
								Rect3 rect = this[i].RectangleFromJoint(this[j]);
								// RectangleFromJoint can return null when the two triangles do not
								// form a rectangle; such pairs are left in the list.
								if (rect != null) {
									res.Add(rect);
									chunk.Add(this[i]);
									chunk.Add(this[j]);
									break;
								}
							}
						}
			}

			// Removal is done after the scan so the indices i and j stay valid while the list is
			// walked; removing inside the loop would shift elements and change Count.
			foreach (var t in chunk)
				Remove(t);

			return res;
		}

		/// <summary>
		/// Projects every triangle into the 2D frame of the plane, unions them, and lifts the first
		/// resulting polygon back into 3D. Returns null when the union is empty or the result is
		/// invalid or self-intersecting. Triangles not lying in the plane are flattened onto it
		/// without a check.
		/// </summary>
		public Poly3 CreatePolygon(Plane plane) {
			Matrix4 inv = plane.CreateInverseMatrix();
			var set = new Poly2List(Count);
			foreach (var t in this)
			{
				var p1 = new Vector3(t.p1);
				var p2 = new Vector3(t.p2);
				var p3 = new Vector3(t.p3);
				// The inverse matrix maps world points into plane coordinates, so the dropped
				// third coordinate is the distance from the plane.
				p1.Transform(inv);
				p2.Transform(inv);
				p3.Transform(inv);
				var p = new Poly2(3, true);
				p.Points.Add(new Vector2(p1));
				p.Points.Add(new Vector2(p2));
				p.Points.Add(new Vector2(p3));
				set.Add(p);
			}

			// The union can yield several polygons when the triangles form disjoint pieces; only
			// the first survives, so other pieces are lost.
			var union = Poly2Clipper.UnifyPolygons(set);

			union.RemoveEmptyPolygons(false);
			union.RemoveInvalidPolygons();
			if (union.Count > 0)
			{
				var pp = new Poly3(union[0]);
				pp.Closed = true;
				// Inverting the inverse gives the plane-to-world transform, returning the 2D
				// outline to the original 3D position.
				pp.Transform(inv.Inverse());
				if (pp.IsValid && !pp.IsSelfIntersecting)
					return pp;
			}

			return null;
		}
		#endregion
	}
}
