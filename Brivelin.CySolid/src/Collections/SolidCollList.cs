using System;
using System.Collections;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.CyMath;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CySolid.Collections
{
	/// <summary>
	/// Represents a list of <see cref="ISolid"/> instances.
	/// </summary>
	[Serializable]
	public class SolidCollList : ISolidList, ISolidCollection, IList, ICollection, IEnumerable, ICloneable
	{
		#region privates
		
		/// <summary>
		/// Shared with any read-only view made by ReadOnly, so a change made through this list
		/// shows through the view at once.
		/// </summary>
		[NineRays.Obfuscator.NotObfuscateAttribute] private readonly SolidCollList.Data _data;

		/// <summary>
		/// Initializes a new instance sharing the specified data instance. Used for ReadOnly variant.
		/// </summary>
		private SolidCollList(SolidCollList.Data data) {
			// Does not copy. The new instance works on the same storage as the list the data came
			// from.
			_data = data;
		}
		#endregion
	
	
		#region Construction
		/// <summary>
		/// Initializes a new instance of the <see cref="SolidCollList"/> class that is
		/// empty and has the default initial capacity.
		/// </summary>
		public SolidCollList() {
			_data = new Data();
			// The list starts with room for DefaultCapacity (16) elements and no elements in use.
			_data.Items = new Solid[Data.DefaultCapacity];
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SolidCollList"/> class that is
		/// empty and has the specified initial capacity.
		/// </summary>
		/// <param name="capacity">The number of elements that the new list can initially store.</param>
		public SolidCollList(int capacity) {
			if (capacity < 0)
				throw new System.ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			_data = new Data();
			// A capacity of zero is allowed here. The first Add then grows the array to
			// DefaultCapacity.
			_data.Items = new Solid[capacity];
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SolidCollList"/> class
		/// as a copy of the specified collection.
		/// </summary>
		/// <param name="collection">The collection to copy of.</param>
		public SolidCollList(SolidCollList collection) {
			if (collection == null)
				throw new System.ArgumentNullException("collection");
			_data = new Data();
			_data.Items = new Solid[collection.Count];
			// IsUnique is still false at this point, so duplicates in the source are copied
			// without any check.
			ArrayInsertAt(collection._data.Items, collection.Count);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SolidCollList"/> class
		/// containing elements copied from the specified array.
		/// </summary>
		/// <param name="array">The array whose elements are copied to the new list.</param>
		public SolidCollList(Solid[] array) {
			if (array == null)
				throw new System.ArgumentNullException("array");
			_data = new Data();
			_data.Items = new Solid[array.Length];
			// Copies the references, not the solids. Both the array and this list then point to
			// the same Solid objects.
			ArrayInsertAt(array, array.Length);
		}
		#endregion
	
	
		#region Capacity, Count, IsFixedSize, IsReadOnly, IsSynchronized, IsUnique
		/// <summary>
		/// Gets or sets the total number of elements
		/// the internal data structure can hold without resizing.
		/// </summary>
		/// <value>The number of elements that the list can contain before resizing is required.</value>
		public virtual int Capacity {
			get {
				return _data.Items.Length;
			}
			set {
				// Lowering the capacity below Count would drop elements, so it is refused. Setting
				// it to 0 on an empty list gives an array of DefaultCapacity rather than an empty
				// one.
				if (value < _data.Count)
					throw new System.ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				_data.SetCapacity(value);
			}
		}
		/// <summary>
		/// Gets the number of elements actually contained in the list.
		/// </summary>
		/// <value>The number of elements contained in the list.</value>
		public int Count {
			get {
				return _data.Count;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the list has a fixed size.
		/// </summary>
		/// <value><c>true</c> if the list has a fixed size; otherwise, <c>false</c>.</value>
		public virtual bool IsFixedSize {
			get {
				return false;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the list is read-only.
		/// </summary>
		/// <value><c>true</c> if the list is read-only; otherwise, <c>false</c>.</value>
		public virtual bool IsReadOnly {
			get {
				return false;
			}
		}
		/// <summary>
		/// Gets a value indicating whether access to the <see cref="ICollection"/> is synchronized (thread-safe).
		/// </summary>
		/// <value><c>true</c> if access to the <see cref="ICollection"/> is synchronized (thread-safe); otherwise, <c>false</c>.</value>
		public bool IsSynchronized {
			get {
				return false;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the list contains only unique elements.
		/// </summary>
		/// <value><c>true</c> to indicate that the list contains only unique elements; otherwise, <c>false</c>.</value>
		public virtual bool IsUnique{
			get {
				return _data.IsUnique;
			}
			set {
				// Setting the same value again skips the check on the whole list, which costs
				// O(n²).
				if (value == _data.IsUnique)
					return;
				// validate the list if change is false to true
				if (value)
                    ValidateUnique();
				// This is set only after ValidateUnique has passed. If the list holds duplicates,
				// the exception leaves the flag false.
				_data.IsUnique = value;
			}
		}
		#endregion
	
	
		#region Item, SyncRoot
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <value>The element at the specified index.</value>
		public virtual Solid this[int index] {
			get {
				// validate index
				if (index < 0)
					throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				if (index >= _data.Count)
					throw new System.ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				return _data.Items[index];
			}
			set {
				// validate index
				if (index < 0)
					throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				if (index >= _data.Count)
					throw new System.ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				// validate value
				if (_data.IsUnique)
					ValidateUnique(value, index);
				// Writing through the indexer leaves Count unchanged, so an enumerator already
				// running does not detect it.
				_data.Items[index] = value;
			}
		}
		object IList.this[int index] {
			get {
				return this[index];
			}
			set {
				// A value that is not a Solid fails the cast with InvalidCastException. A null
				// goes through as a null element.
				this[index] = (Solid)value;
			}
		}
		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="ICollection"/>.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the <see cref="ICollection"/>.</value>
		public object SyncRoot {
			get {
				// The shared Data instance is returned, so a list and its read-only views lock on
				// the same object.
				return _data;
			}
		}
		#endregion
	
	
		#region Methods: Add, AddRange, BinarySearch
		/// <summary>
		/// Adds an object to the end of the list.
		/// </summary>
		/// <param name="value">The object to be added to the end of the list.</param>
		/// <returns>The list index at which the value has been added.</returns>
		public virtual int Add(Solid value) {
			// validate value
			if (_data.IsUnique)
				ValidateUnique(value);
			// The new element goes at the old Count. That same value is returned, because Count is
			// incremented after it is read.
			int index = _data.Count;
			// The array grows only when it is full. EnsureCapacity doubles it, for example from 16
			// to 32.
			if (index == _data.Items.Length)
				_data.EnsureCapacity(index + 1);
			_data.Items[index] = value;
			return _data.Count++;
		}
		int IList.Add(object value) {
			return Add((Solid)value);
		}
		/// <summary>
		/// Adds the elements of a list to the end of this list.
		/// </summary>
		/// <param name="collection">The list whose elements are to be added to the end of this list.
		/// The collection itself cannot be <c>null</c>, but it can contain elements that are <c>null</c>.</param>
		/// <exception cref="ArgumentNullException">The <c>collection</c> argument cannot be null.</exception>
		public virtual void AddRange(SolidCollList collection) {
			if (collection == null)
				throw new System.ArgumentNullException("collection");
            // When this list and collection are the same instance, the snapshot of Count taken
            // here keeps the copy finite.
            ArrayInsertAt(collection._data.Items, collection.Count);
		}
		/// <summary>
		/// Adds the elements of an array to the end of this list.
		/// </summary>
		/// <param name="array">The array whose elements are to be added to the end of this list.
		/// The array itself cannot be <c>null</c>, but it can contain elements that are <c>null</c>.</param>
		/// <exception cref="ArgumentNullException">The <c>array</c> argument cannot be null.</exception>
		public virtual void AddRange(Solid[] array) {
			if (array == null)
				throw new System.ArgumentNullException("array");
            ArrayInsertAt(array, array.Length);
		}
		/// <summary>
		/// Searches the entire sorted <see cref="SolidCollList"/> for an element
		/// using the specified <see cref="IComparer"/> and returns the zero-based index of the element.
		/// </summary>
		/// <param name="value">
		/// The object to locate. The value can be <c>null</c>.
		/// </param>
		/// <param name="comparer">
		/// The <see cref="IComparer"/> implementation to use when comparing elements.
		/// </param>
		/// <returns>The zero-based index of <c>value</c> in the sorted <see cref="SolidCollList"/>,
		/// if <c>value</c> is found; otherwise, a negative number that is the bitwise complement
		/// of the index of the next element that is larger than <c>value</c> or, if there is
		/// no larger element, the bitwise complement of <c>Count</c>.</returns>
		public int BinarySearch(Solid value, IComparer comparer) {
			// The result is only meaningful if the first Count elements are sorted by the same
			// comparer.
			return System.Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}
		/// <summary>
		/// Searches a range of elements in the sorted <see cref="SolidCollList"/> for an element
		/// using the specified <see cref="IComparer"/> and returns the zero-based index of the element.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to search.</param>
		/// <param name="count">The length of the range to search.</param>
		/// <param name="value">
		/// The object to locate. The value can be <c>null</c>.
		/// </param>
		/// <param name="comparer">
		/// The <see cref="IComparer"/> implementation to use when comparing elements.
		/// </param>
		/// <returns>The zero-based index of <c>value</c> in the sorted <see cref="SolidCollList"/>,
		/// if <c>value</c> is found; otherwise, a negative number that is the bitwise complement
		/// of the index of the next element that is larger than <c>value</c> or, if there is
		/// no larger element, the bitwise complement of <c>Count</c>.</returns>
		public int BinarySearch(int index, int count, Solid value, IComparer comparer) {
			// validate index
			if (index < 0)
				throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			// validate count
			if (count < 0)
				throw new System.ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			// validate that this points at valid elements
			if (index + count > _data.Count)
				throw new System.ArgumentException("Arguments denote invalid range of elements.");
			// Array.BinarySearch treats index as an absolute position. A result that is not found
			// is the complement of that absolute position, not of a position within the range.
			return System.Array.BinarySearch(_data.Items, index, count, value, comparer);
		}
		#endregion
	
	
		#region Methods: Clear
		/// <summary>
		/// Removes all elements from the list.
		/// </summary>
		public virtual void Clear() {
			if (_data.Count == 0)
				return;
			// Only the used slots are nulled so the solids can be collected. The array keeps its
			// capacity.
			System.Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}
		#endregion
	
	
		#region Methods: Clone, Copy, Contains
		/// <summary>
		/// Creates a shallow copy of the <see cref="SolidCollList"/>.
		/// </summary>
		/// <returns>A shallow copy of the <see cref="SolidCollList"/>.</returns>
		public virtual object Clone() {
			SolidCollList list = new SolidCollList(_data.Count);
			// Shallow copy. The clone and this list share the same Solid objects.
			System.Array.Copy(_data.Items, 0, list._data.Items, 0, _data.Count);
			list._data.Count = _data.Count;
			// The unique flag is copied straight across without checking again, since the elements
			// are the same.
			list._data.IsUnique = _data.IsUnique;
			return list;
		}
		/// <summary>
		/// Determines whether an element is in the <see cref="SolidCollList"/>.
		/// </summary>
		/// <param name="value">The object to locate in the <see cref="SolidCollList"/>. The value can be <c>null</c>.</param>
		/// <returns><c>true</c> if value is found in the <see cref="SolidCollList"/>; otherwise, <c>false</c>.</returns>
		public bool Contains(Solid value) {
			return IndexOf(value) >= 0;
		}
		bool IList.Contains(object value) {
			return Contains((Solid)value);
		}
		/// <summary>
		/// Gets a clone of list. Objects are cloned.
		/// </summary>
		/// <returns>Clone of list.</returns>
		public SolidCollList Copy() {
			int count = _data.Count;
			SolidCollList clone = new SolidCollList(count);
			Solid[] items = _data.Items,
				cloneItems = clone._data.Items;
			for (int i = 0; i < count; ++i) {
				// Null slots stay null in the copy. Every other solid is cloned on its own.
				if (items[i] != null)
					cloneItems[i] = (Solid)items[i].Clone();
			}
			// IsUnique is not carried over, so the copy always starts non-unique.
			clone._data.Count = count;
			return clone;
		}
		#endregion

		#region Methods: CopyTo
		/// <summary>
		/// Copies the whole <see cref="SolidCollList"/> to a compatible one-dimensional array,
		/// starting at the beginning of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied
		/// from <see cref="SolidCollList"/>. The <see cref="Array"/> must have zero-based indexing.</param>
		public void CopyTo(Solid[] array) {
			((ICollection)this).CopyTo(array, 0);
		}
		/// <summary>
		/// Copies the elements of the <see cref="SolidCollList"/> to a compatible
		/// one-dimensional array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied
		/// from <see cref="SolidCollList"/>. The <see cref="Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public void CopyTo(Solid[] array, int arrayIndex) {
			((ICollection)this).CopyTo(array, arrayIndex);
		}
		void ICollection.CopyTo(Array array, int arrayIndex) {
			// Throws before copying anything if the array is null, multidimensional, or too small
			// to take Count elements from arrayIndex.
			_data.CheckTargetArray(array, arrayIndex);
			System.Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}
		#endregion
	
	
		#region Methods: GetEnumerator
		/// <summary>
		/// Returns an enumerator that can iterate through the <see cref="SolidCollList"/>.
		/// </summary>
		/// <returns>An <see cref="ISolidEnumerator"/> for the <see cref="SolidCollList"/>.</returns>
		public ISolidEnumerator GetEnumerator() {
			// Each enumerator keeps the Data, not the list, so enumerating a read-only view walks
			// the source's storage.
			return new Enumerator(_data);
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return (IEnumerator)GetEnumerator();
		}
		[Serializable]
		private sealed class Enumerator : ISolidEnumerator, IEnumerator
		{
			private readonly SolidCollList.Data _data;
			private int _version;
			private int _index;

			// Called by SolidCollList.Enumerator property which is called by foreach.
			// The constructor is private and can only be called by the parent list.
			internal Enumerator(SolidCollList.Data data) {
				_data = data;
				// Count serves as the version stamp. Only changes that alter Count invalidate the
				// enumerator; a replacement, sort or reverse does not.
				_version = data.Count;
				_index = -1;
			}
			public Solid Current {
				get {
					// validate that current position is valid
					if (_index < 0 || _index >= _data.Count)
						throw new System.InvalidOperationException("Enumerator is not on a collection element.");
					// return the item at this position
					return _data.Items[_index];
				}
			}
			object IEnumerator.Current {
				get {
					return Current;
				}
			}
			public bool MoveNext() {
				// detect modification to list during enumeration
				if (_version != _data.Count)
					throw new System.InvalidOperationException("Enumerator invalidated by modification to collection.");
				// increment index and return true if the new index points to a valid position
				return ++_index < _version;
			}
			public void Reset() {
				// set the current position to before the start of the list
				_version = _data.Count;
				_index = -1;
			}
		}
		#endregion
	
	
		#region Methods: IndexOf
		/// <summary>
		/// Searches for the specified object and returns the zero-based index
		/// of the first occurrence within the entire <see cref="SolidCollList"/>.
		/// </summary>
		/// <param name="value">The object to locate in the <see cref="SolidCollList"/>.</param>
		/// <returns>The zero-based index of the first occurrence of value within the entire
		/// <see cref="SolidCollList"/>, if found; otherwise, -1.</returns>
		public int IndexOf(Solid value) {
			// get a local reference
			int count = _data.Count;
			Solid[] items = _data.Items;
			// if the element sought is null, use the fastest method
			if (value == null) {
				for (int i = 0; i < count; ++i) {
					// Null is compared by reference, because null.Equals cannot be called.
					if (items[i] == null)
						return i;
				}
				return -1;
			}
			// element is not null, use standard method
			for (int i = 0; i < count; ++i) {
				// Equality is Solid.Equals, so uniqueness and Remove follow whatever that method
				// defines, not reference identity.
				if (value.Equals(items[i]))
					return i;
			}
			return -1;
		}
		int IList.IndexOf(object value) {
			return IndexOf((Solid)value);
		}
		#endregion
	
	
		#region Methods: Insert
		/// <summary>
		/// Inserts an element into the <see cref="SolidCollList"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The object to insert.</param>
		public virtual void Insert(int index, Solid value) {
			// get a local copy
			int count = _data.Count;
			// validate index
			if (index < 0)
				throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			// An index equal to Count is allowed and appends at the end.
			if (index > count)
				throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			// validate value
			if (_data.IsUnique)
				ValidateUnique(value);
			// handle increased size, if necessary
			if (count == _data.Items.Length)
				_data.EnsureCapacity(count + 1);
			// move the element currently in the position to one position up, if necessary
			if (index < count)
				System.Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
			// set the new element, update count
			_data.Items[index] = value;
			// Count is incremented only after the element has been shifted in, so a failed
			// EnsureCapacity leaves the list unchanged.
			_data.Count++;
		}
		void IList.Insert(int index, object value) {
			Insert(index, (Solid)value);
		}
		#endregion
	
	
		#region Methods: ReadOnly, Synchronized
		/// <summary>
		/// Returns a read-only version of a specified <see cref="SolidCollList"/>.
		/// </summary>
		/// <param name="collection">The <see cref="SolidCollList"/> to wrap.</param>
		/// <returns>A read-only <see cref="SolidCollList"/> wrapper around <c>collection</c>.</returns>
		public static SolidCollList ReadOnly(SolidCollList collection) {
			if (collection == null)
				throw new System.ArgumentNullException("collection");
			// The wrapper shares the source's storage. It reflects later changes to the source but
			// blocks every change made through itself.
			return new ReadOnlySolidCollList(collection._data);
		}
		private sealed class ReadOnlySolidCollList : SolidCollList
		{
			/// <summary>
			/// Every member that changes the list is overridden to throw NotSupportedException.
			/// Members that are not virtual, such as Remove, reach the blocked RemoveAt.
			/// </summary>
			public ReadOnlySolidCollList(SolidCollList.Data data) : base(data) { }
			public override int Capacity {
				get {
					return base.Capacity;
				}
				set {
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
				}
			}
			public override bool IsFixedSize {
				get {
					return true;
				}
			}
			public override bool IsReadOnly {
				get {
					return true;
				}
			}
			public override bool IsUnique {
				get {
					return base.IsUnique;
				}
				set {
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
				}
			}
			public override Solid this[int index] {
				get {
					return base[index];
				}
				set {
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
				}
			}
			public override int Add(Solid value) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void AddRange(SolidCollList collection) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void AddRange(Solid[] array) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Clear() {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override object Clone() {
				SolidCollList collection = (SolidCollList)base.Clone();
				// The copy gets its own storage, so it no longer follows the source list.
				return new ReadOnlySolidCollList(collection._data);
			}
			public override void Insert(int index, Solid value) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void RemoveAt(int index) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void RemoveRange(int index, int count) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Reverse() {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Reverse(int index, int count) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort() {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort(IComparer comparer) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort(int index, int count, IComparer comparer) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void TrimToSize() {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
		}
		#endregion
	
	
		#region Methods: Remove, RemoveAt, RemoveRange
		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="SolidCollList"/>.
		/// </summary>
		/// <param name="value">The object to remove from the <see cref="SolidCollList"/>.
		/// The value can be <c>null</c>.</param>
		public void Remove(Solid value) {
			// Only the first match is removed. On a non-unique list, later duplicates stay.
			int index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}
		void IList.Remove(object value) {
			Remove((Solid)value);
		}
		/// <summary>
		/// Removes the element at the specified index of the <see cref="SolidCollList"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public virtual void RemoveAt(int index) {
			// validate index
			if (index < 0)
				throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			// Count is decremented before the shift, and the shift moves count - index elements.
			// For example, removing index 1 from 4 elements moves the 2 elements at 2 and 3 down
			// by one.
			if (index >= _data.Count)
				throw new System.ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			// decrement count
			int count = --_data.Count;
			// set local copy
			Solid[] items = _data.Items;
			// move the element following the one removed to one position up, if necessary
			if (index < count)
				System.Array.Copy(items, index + 1, items, index, count - index);
			// dereference removed element
			items[count] = null;
		}
		/// <summary>
		/// Removes a range of elements from the <see cref="SolidCollList"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		public virtual void RemoveRange(int index, int count) {
			// validate index
			if (index < 0)
				throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			// validate count
			if (count < 0)
				throw new System.ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			// validate that this points at valid elements
			if (index + count > _data.Count)
				throw new System.ArgumentException("Arguments denote invalid range of elements.");
			// if nothing to remove, return
			if (count == 0)
				return;
			// reduce count
			_data.Count -= count;
			// move the elements following the range removed as close to the start position as possible, if necessary
			if (index < _data.Count)
				System.Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
			// dereference the removed elements
			System.Array.Clear(_data.Items, _data.Count, count);
		}
		#endregion
	
	
		#region Methods: Reverse
		/// <summary>
		/// Reverses the order of the items in the entiry list.
		/// </summary>
		public virtual void Reverse() {
			// Lists with fewer than two elements are already in reversed order.
			if (_data.Count > 1)
				System.Array.Reverse(_data.Items, 0, _data.Count);
		}
		/// <summary>
		/// Reverses the order of the elements in the specified range.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		public virtual void Reverse(int index, int count) {
			// validate index
			if (index < 0)
				throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			// validate count
			if (count < 0)
				throw new System.ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			// validate that this points at valid elements
			if (index + count > _data.Count)
				throw new System.ArgumentException("Arguments denote invalid range of elements.");
			// A range of 0 or 1 element is left unchanged. The range was already checked against
			// Count.
			if (count > 1 && _data.Count > 1)
				System.Array.Reverse(_data.Items, index, count);
		}
		#endregion
	
	
		#region Methods: Sort
		/// <summary>
		/// Sorts the elements in the entire list.
		/// </summary>
		public virtual void Sort() {
			// Array.Sort needs every element to be comparable. Without a comparer, null elements
			// or elements that cannot be compared make it throw.
			if (_data.Count > 1)
				System.Array.Sort<Solid>(_data.Items, 0, _data.Count);
		}
		/// <summary>
		/// Sorts the elements in the entire list using the specified comparer.
		/// </summary>
		/// <param name="comparer">The <see cref="IComparer"/> implementation to use
		/// when comparing elements, or <c>null</c> to use the <see cref="Comparer"/> instance.</param>
		public virtual void Sort(IComparer comparer) {
			// A null comparer falls back to the default Comparer, as in Array.Sort.
			if (_data.Count > 1)
				System.Array.Sort(_data.Items, 0, _data.Count, comparer);
		}
		/// <summary>
		/// Sorts the elements in the specified range.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The number of elements in the range to sort.</param>
		/// <param name="comparer">The <see cref="IComparer"/> implementation to use
		/// when comparing elements, or <c>null</c> to use the <see cref="Comparer"/> instance.</param>
		public virtual void Sort(int index, int count, IComparer comparer) {
			// validate index
			if (index < 0)
				throw new System.ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			// validate count
			if (count < 0)
				throw new System.ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			// validate that this points at valid elements
			if (index + count > _data.Count)
				throw new System.ArgumentException("Arguments denote invalid range of elements.");
			if (count > 1 && _data.Count > 1)
				System.Array.Sort(_data.Items, index, count, comparer);
		}
		#endregion
	
	
		#region Methods: ToArray, TrimToSize
		/// <summary>
		/// Copies the elements of the <see cref="SolidCollList"/> to a new array.
		/// </summary>
		/// <returns>An array containing copies of the elements of the <see cref="SolidCollList"/>.</returns>
		public Solid[] ToArray() {
			Solid[] items = new Solid[_data.Count];
			// The returned array is sized to Count, so the spare capacity is not included.
			System.Array.Copy(_data.Items, items, _data.Count);
			return items;
		}
		/// <summary>
		/// Sets the capacity to the actual number of elements
		/// in the <see cref="SolidCollList"/>.
		/// </summary>
		public virtual void TrimToSize() {
			// On an empty list this does not give an empty array; SetCapacity(0) gives
			// DefaultCapacity.
			_data.SetCapacity(_data.Count);
		}
		#endregion

		#region Instance: Data
		/// <summary>
		/// Represents internal data storage used by <see cref="SolidCollList"/>.
		/// </summary>
		[Serializable, NineRays.Obfuscator.NotObfuscate]
		private sealed class Data
		{
			/// <summary>
			/// The minimum list capacity.
			/// </summary>
			[NineRays.Obfuscator.NotObfuscateAttribute] public const int DefaultCapacity = 16;

			/// <summary>
			/// The dynamically sized array of list elements.
			/// </summary>
			[NineRays.Obfuscator.NotObfuscateAttribute] public Solid[] Items;
			/// <summary>
			/// The actual number of elements contained in the list.
			/// </summary>
			[NineRays.Obfuscator.NotObfuscateAttribute] public int Count;
			/// <summary>
			/// Value indicating whether the list contains only unique elements.
			/// </summary>
			[NineRays.Obfuscator.NotObfuscateAttribute] public bool IsUnique;

            /// <summary>
            /// Validates that the target array is not null, has a start index that
            /// is not negative, has a lenth that is not negative, is not multidimensional,
            /// and has enough room to hold elements.
            /// </summary>
            public void CheckTargetArray(System.Array array, int arrayIndex) {
                // verify that array is not null
                if (array == null)
                    throw new System.ArgumentNullException("array");
                // verify that array is not multidimensional
                if (array.Rank > 1)
                    throw new System.ArgumentException("Argument cannot be multidimensional.", "array");
                // During an empty collection, arrayIndex can be '0', so do not check.
                // but if collection is not empty, check condition.
                if (arrayIndex == 0 && Count == 0)
                    return;

                // negative index
                if (arrayIndex < 0)
                    throw new System.ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
                // index outside the array
                if (arrayIndex >= array.Length)
                    throw new System.ArgumentException("Argument must be less than array length.", "arrayIndex");
                // length of collection, beyond end of subsection of given array
                if (Count > array.Length - arrayIndex)
                    throw new System.ArgumentException("Argument section must be large enough for collection.", "array");
            }
			/// <summary>
			/// Sets the internal array size to a value at least as large as specified.
			/// </summary>
			/// <param name="minimum">The minimum size to ensure.</param>
			public void EnsureCapacity(int minimum) {
				// The array grows by doubling, with DefaultCapacity as the floor for an empty
				// array. If that is still short, the minimum is used: 16 elements plus 40 needed
				// gives 56, not 32.
				int capacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
				if (capacity < minimum)
					capacity = minimum;
				SetCapacity(capacity);
			}
			/// <summary>
			/// Sets the internal array size to the specified amount.
			/// </summary>
			/// <param name="capacity">The new capacity for the internal array.</param>
			public void SetCapacity(int capacity) {
				// Nothing is copied when the size is unchanged.
				if (capacity == Items.Length)
					return;
				if (capacity == 0) {
                    // A capacity of zero is changed to DefaultCapacity, so Items never becomes a
                    // zero-length array through this path.
                    Items = new Solid[DefaultCapacity];
					return;
				}
				Solid[] newItems = new Solid[capacity];
				// Only the first Count slots are copied. The caller must make sure capacity is at
				// least Count.
				System.Array.Copy(Items, newItems, Count);
				Items = newItems;
			}
		}
		#endregion


		#region aux methods
        /// <summary>
        /// Disposes all solids in list and clears the list.
        /// </summary>
        public virtual void ClearAndDispose()
        {
            // Each solid is disposed while its reference is still in the list. Clear then drops
            // the references.
            foreach (Solid obs in this)
                if (obs != null)
                    obs.Dispose();
            Clear();
        }

        /// <summary>
        /// Translates all solids in list.
        /// </summary>
        /// <param name="translationVector">Translation vector.</param>
		public void Translate(Vector3 translationVector)
		{
			// Solids are changed in place. Null slots are skipped.
			foreach (Solid obs in this)
				if (obs != null)
					obs.Translate(translationVector);
		}

        /// <summary>
        /// Rotates all solids in list.
        /// </summary>
        /// <param name="center">Center of rotation.</param>
        /// <param name="axis">Rotation axis.</param>
        /// <param name="angle">Angle in degrees.</param>
		public void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			// The angle is in degrees, as the parameter documentation states.
			foreach (Solid obs in this)
				if (obs != null)
					obs.Rotate(center, axis, angle);
		}

        /// <summary>
        /// Gets the bounds of all of the solids in list.
        /// </summary>
        /// <returns>The combined bounds.</returns>
        public Brivelin.CyVisu.Public.IBounds GetBounds()
        {
            // Starts as a new box and grows by each solid's box. With no solids, or only nulls,
            // the empty box is returned.
            Brivelin.CyVisu.Public.IBounds bounds = new Brivelin.CyVisu.SceneGraph.BoundingBox();
            // These vectors are reused for every solid. GetBounds writes into them and AddBox
            // reads them before the next call.
            Vector3 t = new Vector3(), 
                s = new Vector3();
            foreach (Solid obs in this)
                if (obs != null)
                {
                    // t and s are filled by GetBounds and passed to AddBox as two corner triples.
                    obs.GetBounds(t, s);
                    bounds.AddBox(t.x, t.y, t.z, s.x, s.y, s.z);
                }
            return bounds;
        }

        /// <summary>
        /// Substracts the specified solids in list.
        /// </summary>
        /// <param name="clipSolids">List of clip solids.</param>
        public void SubtractSolids(SolidCollList clipSolids)
        {
            foreach (Solid obs in this)
            {
                // Solids that are not computable are left untouched and do not act as targets.
                if (obs == null || !obs.IsComputable)
                    continue;
                // The target's bounds are taken once, before any subtraction. Later clip solids
                // are tested against this box, even after earlier differences have changed the
                // solid.
                Brivelin.CyVisu.Public.IBounds bounds = obs.GetBounds();
                foreach (Solid clipSolid in clipSolids)
                {
                    try
                    {
                        if (clipSolid == null || !clipSolid.IsComputable)
                            continue;
                        Brivelin.CyVisu.Public.IBounds clipBounds = clipSolid.GetBounds();
                        // The cheap bounds test runs first, so the boolean difference is only
                        // tried where the boxes overlap.
                        if (bounds.IntersectsBounds(clipBounds))
                        {
                            // A clone is subtracted, so the clip solid in clipSolids is never
                            // changed by Difference. The clone is disposed afterwards.
                            Solid localClipSolid = (Solid)clipSolid.Clone();
                            obs.Difference(localClipSolid);
                            // If Difference throws, this line is skipped and the clone is not
                            // disposed.
                            localClipSolid.Dispose();
                        }
                    }
                    catch (CyUtil.BaseException)
                    {
                        // continue with next clip solid
                    }
                    catch (Exception ex)
                    {
                        // Other failures are logged and the loop goes on with the next clip solid.
                        // A BaseException above is passed over without logging.
                        Logging.Log(this, ex);
                    }
                }
            }
        }
		#endregion
		
		
		#region helpers
		/// <summary>
		/// Appends the specified number of elements of the specified array to the end of this list.
		/// </summary>
		/// <param name="items">An array containing the elements to be appended.</param>
		/// <param name="count">The number of elements to append.</param>
		private void ArrayInsertAt(Solid[] items, int count) {
			// An empty append changes nothing and skips the uniqueness scan.
			if (count == 0)
				return;
			if (_data.IsUnique)
				for (int i = 0; i < count; i++) {
					ValidateUnique(items[i]);
					for (int j = 0; j < i; j++)
						if (Equals(items[i], items[j]))
							throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
				}
			// The array grows before the copy so the appended block fits at once, rather than
			// doubling once per element.
			if (_data.Count + count > _data.Items.Length)
				_data.EnsureCapacity(_data.Count + count);
			System.Array.Copy(items, 0, _data.Items, _data.Count, count);
			// Count is raised only after the copy, so elements beyond Count are never visible
			// half-written.
			_data.Count += count;
		}
		/// <summary>
		/// Throws an <c>InvalidOperationException</c> if the list contains duplicates.
		/// </summary>
		private void ValidateUnique() {
			// Working back from the last element, an IndexOf below i means an earlier equal
			// element exists. This is O(n²) overall.
			Solid[] items = _data.Items;
			// check the whole sub-list for each previous index
			for (int i = _data.Count - 1; i > 0; --i)
				// we only have to search as far as IndexOf found so we'll already have the index
				if (IndexOf(items[i]) < i)
					throw new System.InvalidOperationException("Collection cannot contain duplicate elements.");
		}
		/// <summary>
		/// Validates the value intended to be added.
		/// </summary>
		/// <param name="value">The value intended to be added.</param>
		private void ValidateUnique(Solid value) {
			// Used for Add and Insert. Any equal element, null included, makes the call throw.
			if (IndexOf(value) >= 0)
				throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
		}
		/// <summary>
		/// Used by the indexer setter. Assigning a value already stored at the same index is
		/// allowed, since it only replaces itself.
		/// </summary>
		private void ValidateUnique(Solid value, int index) {
			// get the index of the item specified
			int i = IndexOf(value);
			// if the items are not the same and if the value is currently in the list
			// then throw an exception on uniqueness validation
			if (i >= 0 && i != index)
				throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
		}
		#endregion
	}
}
