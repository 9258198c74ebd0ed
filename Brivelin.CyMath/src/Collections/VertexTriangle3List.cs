namespace Brivelin.CyMath.Collections {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using NineRays.Obfuscator;
	using Brivelin.PrilaZo;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Geo3D;

	#region VertexTriangle3List

	 /// <summary>A list of VertexTriangle3.</summary>
	/// <remarks>
	/// The <see cref="VertexTriangle3List"/> class implements <see cref="IVertexTriangle3List"/> 
	/// as an array-backed list.
	/// </remarks>
	[Serializable]
	public class VertexTriangle3List : IVertexTriangle3List, ICloneable {

		// private instance storage
		[NotObfuscate] private readonly Data _data;

		/// <summary>Initializes a new instance of the 
		/// <see cref="VertexTriangle3List"/> class that is empty and contains 
		/// the specified shared data.</summary>
		/// <param name="data">The shared data for the list.</param>
		private VertexTriangle3List(Data data) {
			// The wrapper and the list it wraps share this one Data instance, so changes made
			// through the list are seen through the wrapper.
			_data = data;
		}
		
		/// <summary>Initializes a new instance of the 
		/// <see cref="VertexTriangle3List"/> class that is empty and has default 
		/// initial parameters.</summary>
		public VertexTriangle3List() {
			// Creating Data and then its Items array is the order every public constructor
			// follows, because everything else in the class reads Items.Length and expects it to
			// be set.
			this._data = new Data();
			// Starts with 16 slots, so the first 16 Add calls cause no reallocation.
			this._data.Items = new VertexTriangle3[Data.DefaultCapacity];
		}

		/// <summary>Initializes a new instance of the 
		/// <see cref="VertexTriangle3List"/> class that is empty and has the 
		/// specified initial capacity.</summary>
		/// <param name="capacity"> The initial capacity of the list. </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="capacity"/> is less than zero.
		/// </exception>
		public VertexTriangle3List(int capacity) {
			// Zero is allowed and gives an empty array. The first Add then grows it to
			// DefaultCapacity, because EnsureCapacity treats a zero length as a special case.
			if (capacity < 0)
				throw new BaseArgumentOutOfRangeException(
					 "capacity", capacity, "Argument cannot be negative.");

			this._data = new Data();
			this._data.Items = new VertexTriangle3[capacity];
		}

		/// <summary>Initializes a new instance of the 
		/// <see cref="VertexTriangle3List"/> class and copies the elements of the 
		/// specified collection to it.</summary>
		/// <param name="collection">
		/// The collection whose elements are copied to the new collection.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="collection"/> is null.
		/// </exception>
		public VertexTriangle3List(VertexTriangle3List collection) {
			if (collection == null)
				throw new BaseArgumentNullException("collection");

			this._data = new Data();
			// The array is sized to the source's Count rather than its Capacity. InsertRange then
			// fills it exactly with no extra growth.
			this._data.Items = new VertexTriangle3[collection.Count];
			// IsUnique is still false on a new list, so the source's items are copied without any
			// duplicate check.
			InsertRange(collection._data.Items, collection.Count);
		}

		/// <summary>Initializes a new instance of the 
		/// <see cref="VertexTriangle3List"/> class and copies the elements of the 
		/// specified array to it.</summary>
		/// <param name="array">
		/// The array whose elements are copied to the new collection.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="array"/> is null.
		/// </exception>
		public VertexTriangle3List(VertexTriangle3[] array) {
			if (array == null)
				throw new BaseArgumentNullException("array");

			this._data = new Data();
			// An empty array gives a zero-length Items. InsertRange returns at once when the
			// length is zero.
			this._data.Items = new VertexTriangle3[array.Length];
			InsertRange(array, array.Length);
		}
		
		/// <summary>Gets or sets the number of elements that can be contained in the 
		/// collection.</summary>
		/// <value> 
		/// The number of elements that the collection can contain.
		/// </value>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="value"/> is less than <see cref="Count"/>.
		/// </exception>
		/// <remarks>
		/// <para>The <b>Capacity</b> property provides explicit control of the
		/// amount of memory allocated for the collection. Setting the value of this
		/// property requires re-allocating the internal memory. Setting the value
		/// to one smaller than <see cref="Count"/> will throw an exception, since the
		/// capacity cannot be less than the number of elements.</para>
		/// </remarks>
		public virtual int Capacity {
			get {
				return this._data.Items.Length;
			}
			set {
				// Only Count is checked here. SetCapacity treats zero as a reset to
				// DefaultCapacity, so setting Capacity to 0 on an empty list leaves 16 slots, not
				// 0.
				if (value < this._data.Count)
					throw new BaseArgumentOutOfRangeException(
						"Capacity", value, "Value cannot be less than Count.");

				// The virtual setter lets the read-only wrapper block resizing. The getter always
				// reads the live array length.
				this._data.SetCapacity(value);
			}
		}

		/// <summary>Gets the number of elements contained in the collection.</summary>
		/// <value> 
		/// The number of elements contained in the collection.
		/// </value>
		public int Count {
			get {
				return this._data.Count;
			}
		}

		/// <summary>Gets a value indicating whether the collection has a fixed
		/// size.</summary>
		/// <value> 
		/// This property always returns false.
		/// </value>
		public virtual bool IsFixedSize {
			get {
				return false;
			}
		}

		/// <summary>Gets a value indicating whether the collection is read-only.
		/// </summary>
		/// <value> 
		/// <b>true</b> if the collection is read-only; otherwise <b>false</b>.
		/// </value>
		public virtual bool IsReadOnly {
			get {
				return false;
			}
		}

		/// <summary>Gets a value indicating whether access to the collection is
		/// synchronized (thread-safe).</summary>
		/// <value> 
		/// This property always returns false.
		/// </value>
		public bool IsSynchronized {
			get {
				return false;
			}
		}

		/// <summary>Gets or sets a value indicating whether the collection contains
		/// unique elements.</summary>
		/// <value> 
		/// <b>true</b> if the  collection contains unique elements; otherwise
		/// <b>false</b>.
		/// </value>
		/// <exception cref="InvalidOperationException">
		/// Cannot set the value to true if the collection contains duplicate
		/// elements.
		/// </exception>
		/// <remarks>
		/// <para>If the value of this property is true then no duplicate elements
		/// are allowed in the collection. Methods that attempt to insert duplicate
		/// values, such as the <see cref="Add"/> method, will throw an exception.
		/// This property can be set to true only if the collection contains no
		/// duplicate elements.</para>
		/// </remarks>
		public virtual bool IsUnique {
			get {
				return this._data.IsUnique;
			}
			set {
				// Setting the current value again returns early, so turning uniqueness on twice
				// does not rescan the list twice.
				if (value == this._data.IsUnique)
					return;

				// setting to true requires verification
				if (value)
					VerifyNoDuplicates();

				// The flag is set only after the scan succeeds. A failed verification leaves
				// IsUnique false.
				this._data.IsUnique = value;
			}
		}
		
		/// <summary>Gets or sets the element at the specified index.</summary>
		/// <param name="index">The zero-based index of the element to get or set.
		/// </param>
		/// <value>
		/// The element at the specified index.
		/// </value>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="index"/> is equal to or greater than <see cref="Count"/>.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only or the index has fixed size.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <see cref="IsUnique"/> is true and the specified element already
		/// exists in the collection at a different index.
		/// </exception>
		public virtual VertexTriangle3 this[int index] {
			get {
				if (index < 0)
					throw new BaseArgumentOutOfRangeException(
						 "index", index, "Argument cannot be negative.");
				if (index >= this._data.Count)
					throw new BaseArgumentOutOfRangeException(
						 "index", index, "Argument must be less than Count.");

				// Items may be longer than Count. The checks above keep reads out of the unused
				// tail, which holds nulls.
				return this._data.Items[index];
			}
			set {
				if (index < 0)
					throw new BaseArgumentOutOfRangeException(
						 "index", index, "Argument cannot be negative.");
				if (index >= this._data.Count)
					throw new BaseArgumentOutOfRangeException(
						 "index", index, "Argument must be less than Count.");

				// check the given item at the given index
				if (this._data.IsUnique)
					VerifyContainsNone(value, index);

				// assign the new value
				this._data.Items[index] = value;
			}
		}
		
		/// <summary>Gets or sets the element at the specified index.</summary>
		/// <param name="index">The zero-based index of the element to get or set.
		/// </param>
		/// <value>
		/// The element at the specified index.
		/// </value>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="index"/> is equal to or greater than <see cref="Count"/>.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only or the index has fixed size.
		/// </exception>
		/// <exception cref="InvalidCastException">
		/// <paramref name="value"/> is not the correct data type.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <see cref="IsUnique"/> is true and the specified element already
		/// exists in the collection at a different index.
		/// </exception>
		object IList.this[int index] {
			get {
				return this[index];
			}
			set {
				// A value that is not a VertexTriangle3 throws InvalidCastException here, before
				// any index or uniqueness check runs.
				this[index] = (VertexTriangle3)value;
			}
		}

		/// <summary>Gets a value that can be used to synchronize access to the
		/// collection.</summary>
		/// <value>
		/// An object that can be used to synchronize access to the collection.
		/// </value>
		/// <remarks>
		/// <para>The current class implementation does not support multithreaded
		/// access and this property actually returns an instance object that should
		/// not be used for synchronization.</para>
		/// </remarks>
		public object SyncRoot {
			get {
				// The shared Data object is returned, so a list and its read-only wrapper report
				// the same SyncRoot.
				return this._data;
			}
		}

		/// <summary>Adds an object to the end of the collection.</summary>
		/// <param name="value">The object to be added to the end of the collection.
		/// </param>
		/// <returns> 
		/// The index at which the item has been added.
		/// </returns>
		/// <exception cref="ArgumentException">
		/// <see cref="IsUnique"/> is true and the specified element already
		/// exists in the collection.
		/// </exception>
		public virtual int Add(VertexTriangle3 value) {
			// check the given item no longer exists in the collection
			if (this._data.IsUnique)
				VerifyContainsNone(value);

			// Count is also the first free slot. When it equals the array length, the array is
			// full and must grow before the write.
			int index = this._data.Count;
			if (index == this._data.Items.Length)
				this._data.EnsureCapacity(index + 1);

			this._data.Items[index] = value;
			// The post-increment returns the index just written, then bumps Count. For example,
			// adding to a list of 3 writes slot 3, returns 3, and leaves Count at 4.
			return this._data.Count++;
		}

		/// <summary>Adds an object to the end of the collection.</summary>
		/// <param name="value">The object to be added to the end of the collection.
		/// </param>
		/// <exception cref="ArgumentException">
		/// <see cref="IsUnique"/> is true and the specified element already
		/// exists in the collection.
		/// </exception>
		/// <exception cref="InvalidCastException">
		/// <paramref name="value"/> is not the correct data type.
		/// </exception>
		int IList.Add(object value) {
			return this.Add((VertexTriangle3)value);
		}

		/// <summary>Adds the elements of a collection to the end of the collection.
		/// </summary>
		/// <param name="collection">The collection whose elements should be added
		/// to the collection.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="collection"/> is null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <see cref="IsUnique"/> is true and an element of the specified collection
		/// already exists in the collection.
		/// </exception>
		public virtual void AddRange(VertexTriangle3List collection) {
			if (collection == null)
				throw new BaseArgumentNullException("collection");

			// Only the first Count entries of the source's backing array are appended, never its
			// unused tail.
			InsertRange(collection._data.Items, collection.Count);
		}

		/// <summary>Adds the elements of an array to the end of the collection.
		/// </summary>
		/// <param name="array">The array whose elements should be added to the
		/// collection.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="array"/> is null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <see cref="IsUnique"/> is true and an element of the specified array
		/// already exists in the collection.
		/// </exception>
		public virtual void AddRange(VertexTriangle3[] array) {
			if (array == null)
				throw new BaseArgumentNullException("array");

			InsertRange(array, array.Length);
		}

		/// <summary>Determines whether an element is in the collection using a
		/// specific comparer.</summary>
		/// <param name="value">The element to locate.</param>
		/// <param name="comparer">The comparer to compare two elements to each
		/// other.</param>
		/// <returns> 
		/// The index of item within the collection, if found; otherwise, a negative
		/// number.
		/// </returns>
		public int BinarySearch(VertexTriangle3 value, IComparer comparer) {
			// The search is limited to the first Count entries, so the null slots past Count are
			// never compared. The list must already be ordered by the same comparer, or the result
			// is not meaningful.
			return Array.BinarySearch(this._data.Items, 0, this._data.Count, value, comparer);
		}

		/// <summary>Determines whether an element is in the collection using a
		/// specific comparer.</summary>
		/// <param name="index">The zero-based index of the range of elements to
		/// search.</param>
		/// <param name="count">The number of elements in the range.</param>
		/// <param name="value">The element to locate.</param>
		/// <param name="comparer">The comparer to compare two elements to each
		/// other.</param>
		/// <returns> 
		/// The index of item within the collection, if found; otherwise, a negative
		/// number.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="count"/> is less than zero.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <em>index</em> and <em>count</em> do not denote a valid range of 
		/// elements in the collection.
		/// </exception>
		public int BinarySearch(
			int index, int count, VertexTriangle3 value, IComparer comparer) {

			if (index < 0)
				throw new BaseArgumentOutOfRangeException(
					 "index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException(
					 "count", count, "Argument cannot be negative.");
			// Both index and count are already non-negative here, so this check bounds the range's
			// end against Count, not against Capacity.
			if (index + count > this._data.Count)
				throw new BaseArgumentException(
					 "Arguments denote invalid range of elements.");

			// A negative result is the bitwise complement of the insertion point, as
			// Array.BinarySearch defines it.
			return Array.BinarySearch(this._data.Items, index, count, value, 
				comparer);
		}

		/// <summary>Removes all elements from the collection.</summary>
		/// <remarks>
		/// <para>This method does not change the internal <see cref="Capacity"/>
		/// of the collection.</para>
		/// </remarks>
		public virtual void Clear() {
			// quick exit
			if (this._data.Count == 0) return;

			// Used slots are nulled so the array no longer holds references to removed triangles.
			// The array itself is kept at its current length.
			Array.Clear(this._data.Items, 0, this._data.Count);
			this._data.Count = 0;
		}

		/// <summary>Creates a shallow copy of the <see cref="VertexTriangle3List"/>.
		/// </summary>
		/// <returns> 
		/// A shallow copy of the <see cref="VertexTriangle3List"/>.
		/// </returns>
		/// <remarks>
		/// <para>The new collection will have a capacity equal to the number of
		/// elements in the current collection.</para>
		/// <para>A <em>shallow</em> copy means the references in the new collection
		/// point to same objects as the references in the current collection.</para>
		/// </remarks>
		public virtual object Clone() {
			// The clone's capacity equals Count. An empty source gives a zero-length array, which
			// grows to DefaultCapacity on its first Add.
			VertexTriangle3List list = new VertexTriangle3List(this._data.Count);
			// Only references are copied, so both lists point to the same triangle objects.
			Array.Copy(this._data.Items, 0, list._data.Items, 0, this._data.Count);
			list._data.Count = this._data.Count;
			// The uniqueness flag is carried over without a new scan, because the copied contents
			// are the same.
			list._data.IsUnique = this._data.IsUnique;
			return list;
		}

		/// <summary>Determines whether an element is in the collection.</summary>
		/// <param name="value">
		/// The object to locate in the collection. The value can be null.
		/// </param>
		/// <returns> 
		/// <b>true</b> if item is found in the collection; otherwise, <b>false</b>.
		/// </returns>
		public bool Contains(VertexTriangle3 value) {
			return this.IndexOf(value) >= 0;
		}

		/// <summary>Determines whether an element is in the collection.</summary>
		/// <param name="value">
		/// The object to locate in the collection. The value can be null.
		/// </param>
		/// <returns> 
		/// <b>true</b> if item is found in the collection; otherwise, <b>false</b>.
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <paramref name="value"/> is not the correct data type.
		/// </exception>
		bool IList.Contains(object value) {
			return this.Contains((VertexTriangle3)value);
		}

		/// <summary>Creates a deep copy of the <see cref="VertexTriangle3List"/>.
		/// </summary>
		/// <returns> 
		/// A deep copy of the <see cref="VertexTriangle3List"/>.
		/// </returns>
		/// <remarks>
		/// <para>The new collection will have a capacity equal to the number of
		/// elements in the current collection.</para>
		/// <para>A <em>deep</em> copy means the references in collection point to
		/// cloned copies of the objects in the current collection.</para>
		/// </remarks>
		public VertexTriangle3List Copy() {
			// Every element is cloned. Null slots stay null, and the new list's IsUnique is left
			// at false.
			int n = _data.Count;
			VertexTriangle3List copy = new VertexTriangle3List(n);
			VertexTriangle3[] src = this._data.Items;
			VertexTriangle3[] dst = copy._data.Items;
			for (int i = 0; i < n; ++i)
				if (src[i] != null) dst[i] = (VertexTriangle3)src[i].Clone();
			// Count is set only after the loop, so the copy is never seen with a Count that runs
			// ahead of its filled slots.
			copy._data.Count = n;
			return copy;
		}

		/// <summary>Copies the entire collection to a one-dimensional array.
		/// </summary>
		/// <param name="array">The one-dimensional array that is the destination
		/// of the elements copied from the collection.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="array"/> is null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <paramref name="array"/> is multidimensional.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The number of elements in the collection is greater than the available
		/// space in the <paramref name="array"/>.
		/// </exception>
		public void CopyTo(VertexTriangle3[] array) {
			CopyTo(array, 0);
		}

		/// <summary>Copies the entire collection to a one-dimensional array,
		/// starting at the specified index of the target array.</summary>
		/// <param name="array">The one-dimensional array that is the destination
		/// of the elements copied from the collection.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying
		/// begins.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="array"/> is null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <paramref name="array"/> is multidimensional.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The number of elements in the collection is greater than the available
		/// space in the <paramref name="array"/> from <paramref name="arrayIndex"/>
		/// to the end of <paramref name="array"/>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="arrayIndex"/> is less than zero.
		/// </exception>
		public void CopyTo(VertexTriangle3[] array, int arrayIndex) {
			((ICollection)this).CopyTo((Array)array, arrayIndex);
		}

		/// <summary>Copies the entire collection to a one-dimensional array,
		/// starting at the specified index of the target array.</summary>
		/// <param name="array">The one-dimensional array that is the destination
		/// of the elements copied from the collection.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying
		/// begins.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="array"/> is null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <paramref name="array"/> is multidimensional.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The number of elements in the collection is greater than the available
		/// space in the <paramref name="array"/> from <paramref name="arrayIndex"/>
		/// to the end of <paramref name="array"/>.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="arrayIndex"/> is less than zero.
		/// </exception>
		void ICollection.CopyTo(Array array, int arrayIndex) {
 			// The target is validated first, so a bad array or index throws the list's own
 			// exceptions before Array.Copy runs.
 			this._data.CheckTargetArray(array, arrayIndex);
		 	// Exactly Count items are copied, starting at arrayIndex. Nothing past the end of the
		 	// list is touched.
		 	Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
		}

		/// <summary>Returns an enumerator that can iterate through the collection.
		/// </summary>
		/// <returns> 
		/// An <see cref="IVertexTriangle3Enumerator"/> for the collection. 
		/// </returns>
		public IVertexTriangle3Enumerator GetEnumerator() {
			// The enumerator takes the shared Data, not this list, so enumerators from a read-only
			// wrapper see the same items.
			return new Enumerator(this._data);
		}
		
		/// <summary>Returns an enumerator that can iterate through the collection.
		/// </summary>
		/// <returns> 
		/// An <see cref="System.Collections.IEnumerator"/> for the collection. 
		/// </returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// The cast relies on the enumerator also implementing the non-generic IEnumerator.
			return (System.Collections.IEnumerator)GetEnumerator();
		}

		/// <summary>Searches for the specified object and returns the index of
		/// its first occurrence in the collection.</summary>
		/// <param name="value">The object to locate in the collection. The value
		/// can be null.</param>
		/// <returns> 
		/// The zero-based index of the first occurrence of item within the entire 
		/// collection, if found; otherwise, -1.
		/// </returns>
		/// <remarks>
		/// <para>Linear search is performed from the beginning of the collection
		/// using reference equality.</para>
		/// </remarks>
		public int IndexOf(VertexTriangle3 value) {
			// Count and Items are read into locals once, so the loops below do not reread the
			// fields on every pass.
			int n = this._data.Count;
			VertexTriangle3[] items = this._data.Items;

			// locate the same object in memory
			// should be the most efficient for reference types
			if (value == null) {
				// A null value matches the first null entry. Without this branch, a null value
				// would never match anything.
				for (int i = 0; i < n; i++)
					if (items[i] == null) return i;
				return -1;
			}
			// Matching is by reference identity only. A separate triangle with equal contents is
			// not found, and Equals overrides are ignored.
			for (int i = 0; i < n; i++)
				if ((object)value == (object)items[i]) return i;

			return -1;
		}

		/// <summary>Searches for the specified object and returns the index of
		/// its first occurrence in the collection.</summary>
		/// <param name="value">
		/// The object to locate in the collection. The value can be null.
		/// </param>
		/// <returns> 
		/// The zero-based index of the first occurrence of item within the entire 
		/// collection, if found; otherwise, -1.
		/// </returns>
		/// <exception cref="InvalidCastException">
		/// <paramref name="value"/> is not the correct data type.
		/// </exception>
		/// <remarks>
		/// <para>Linear search is performed from the beginning of the collection
		/// using reference equality.</para>
		/// </remarks>
		int IList.IndexOf(object value) {
			return this.IndexOf((VertexTriangle3)value);
		}

		/// <summary>Inserts an element into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the element should be
		/// inserted.</param>
		/// <param name="value">The element to insert.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="index"/> is greater then <see cref="Count"/>.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only or the collection has fixed size.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <see cref="IsUnique"/> is true and the specified element already
		/// exists in the collection.
		/// </exception>
		public virtual void Insert(int index, VertexTriangle3 value) {
			// An index equal to Count is accepted and appends to the end.
			int n = this._data.Count;
			// check the index
			if (index < 0)
				throw new BaseArgumentOutOfRangeException(
					 "index", index, "Argument cannot be negative.");
			if (index > n)
				throw new BaseArgumentOutOfRangeException(
					 "index", index, "Argument cannot exceed Count.");

			// check the given item no longer exists in the collection
			if (this._data.IsUnique)
				VerifyContainsNone(value);

			// check the capacity
			if (n == this._data.Items.Length)
				this._data.EnsureCapacity(n + 1);

			// shift to make room if not inserting at the end of the collection
			if (index < n) 
				Array.Copy(this._data.Items, index, this._data.Items, index + 1, n - index);

			// After the shift, slot index holds a stale copy of the element that moved to index+1,
			// and this write replaces it.
			this._data.Items[index] = value;
			this._data.Count++;
		}

		/// <summary>Inserts an element into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the element should be
		/// inserted.</param>
		/// <param name="value">The element to insert.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="index"/> is greater then <see cref="Count"/>.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only or the collection has fixed size.
		/// </exception>
		/// <exception cref="InvalidCastException">
		/// <paramref name="value"/> is not the correct data type.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <see cref="IsUnique"/> is true and the specified element already
		/// exists in the collection.
		/// </exception>
		void IList.Insert(int index, object value) {
			this.Insert(index, (VertexTriangle3)value);
		}

		/// <summary>Declare a <see cref="VertexTriangle3List"/> to be read-only.
		/// </summary>
		/// <param name="collection">
		/// The collection being declared as read-only.
		/// </param>
		/// <returns> 
		/// The read-only collection wrapper.
		/// </returns>
		/// <remarks>
		/// <para>The wrapper shares the data of the original collection; any
		/// attempt to modify it through the wrapper throws an exception.</para>
		/// <para>This method is an O(1) operation.</para>
		/// </remarks>
		public static VertexTriangle3List ReadOnly(VertexTriangle3List collection) {
			if (collection == null)
				throw new BaseArgumentNullException("collection");

			// The wrapper costs O(1) and copies nothing. Later changes made through the original
			// list are visible through it.
			return new ReadOnlyList(collection._data);
		}
		
		/// <summary>Removes the first occurrence of a specific object from the
		/// collection.</summary>
		/// <param name="value">
		/// The object to remove from the collection. The value can be null.
		/// </param>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only or has a fixed size.
		/// </exception>
		public void Remove(VertexTriangle3 value) {
			// Only the first identical reference is removed. A null value removes the first null
			// entry, and a value that is not found does nothing.
			int index = this.IndexOf(value);
			if (index >= 0) this.RemoveAt(index);
		}

		/// <summary>Removes the first occurrence of a specific object from the
		/// collection.</summary>
		/// <param name="value">
		/// The object to remove from the collection. The value can be null.
		/// </param>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only or has a fixed size.
		/// </exception>
		/// <exception cref="InvalidCastException">
		/// <paramref name="value"/> is not the correct data type.
		/// </exception>
		void IList.Remove(object value) {
			this.Remove((VertexTriangle3)value);
		}

		/// <summary>Removes the item at the specified index of the collection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="index"/> is equal to or greater than <see cref="Count"/>.
		/// </exception>
		public virtual void RemoveAt(int index) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException(
					 "index", index, "Argument cannot be negative.");
			if (index >= this._data.Count)
				throw new BaseArgumentOutOfRangeException(
					 "index", index, "Argument must be less than Count.");

			// Count is decremented first, so last is the index of the old final element. That slot
			// is cleared after the shift.
			int last = --this._data.Count;
			VertexTriangle3[] items = this._data.Items;

			// shift to cover the deleted element, when removing not last item
			if (index < last)
				Array.Copy(items, index + 1, items, index, last - index);

			// don't want to waste a spot, clear the last element
			items[last] = null;
		}

		/// <summary>Removes a range of elements from the collection.</summary>
		/// <param name="index">The zero-based starting index of the range of
		/// elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="count"/> is less than zero.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <em>index</em> and <em>count</em> do not denote a valid range of 
		/// elements in the collection.
		/// </exception>
		public virtual void RemoveRange(int index, int count) {
			// The same three range checks as BinarySearch, Reverse and Sort guard this method.
			if (index < 0)
				throw new BaseArgumentOutOfRangeException(
					 "index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException(
					 "count", count, "Argument cannot be negative.");
			if (index + count > this._data.Count)
				throw new BaseArgumentException(
					 "Arguments denote invalid range of elements.");

			// A zero count returns before any change, even when index equals Count.
			if (count == 0) return;

			// After this, Count is the new length. For example, with Count 10, index 2 and count
			// 3, it becomes 7, items 5 to 9 move to 2 to 6, and slots 7 to 9 are cleared.
			this._data.Count -= count;
			if (index < this._data.Count) {
				Array.Copy(this._data.Items, index + count, 
					this._data.Items, index, this._data.Count - index);
			}
			// The vacated tail slots are nulled, so they no longer hold removed references.
			Array.Clear(this._data.Items, this._data.Count, count);
		}

		/// <summary>Reverses the order of the elements within the collection.
		/// </summary>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only.
		/// </exception>
		public virtual void Reverse() {
			if (this._data.Count > 1)
				Array.Reverse(this._data.Items, 0, this._data.Count);
		}

		/// <summary>Reverses the order of the elements within the specified range
		/// within the collection.</summary>
		/// <param name="index">The starting zero-based index of the range to
		/// reverse.</param>
		/// <param name="count">The number of indexes to reverse.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="count"/> is less than zero.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <em>index</em> and <em>count</em> do not denote a valid range of 
		/// elements in the collection.
		/// </exception>
		public virtual void Reverse(int index, int count) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException(
					 "index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException(
					 "count", count, "Argument cannot be negative.");
			if (index + count > this._data.Count)
				throw new BaseArgumentException(
					 "Arguments denote invalid range of elements.");

			// A range of 0 or 1 elements is already in reversed order, so it is skipped.
			if (count > 1 && this._data.Count > 1)
				Array.Reverse(this._data.Items, index, count);
		}

		/// <summary>Sorts the elements of the collection by their values.</summary>
		/// <remarks>
		/// <para>The default sort function is based on the default comparer of
		/// the <see cref="VertexTriangle3"/> elements in the collection.
		/// </para>
		/// <para>The array is sorted in ascending order defined by the default
		/// sort function.</para>
		/// </remarks>
		public virtual void Sort() {
			// The default comparer uses each element's IComparable. Null entries sort first under
			// Array.Sort rules.
			if (this._data.Count > 1)
				Array.Sort(this._data.Items, 0, this._data.Count);
		}

		/// <summary>Sorts the elements of the collection with a specified
		/// comparer.</summary>
		/// <param name="comparer">
		/// The <see cref="IComparer"/> implementation to use when comparing 
		/// elements, or a null reference to use the default sort method and sort
		/// elements in ascending order. 
		/// </param>
		/// <exception cref="InvalidCastException">
		/// One or more elements in the collection do not implement the 
		/// <b>IComparer</b> interface.
		/// </exception>
		public virtual void Sort(IComparer comparer) {
			// A null comparer falls back to the elements' IComparable implementation.
			if (this._data.Count > 1)
				Array.Sort(this._data.Items, 0, this._data.Count, comparer);
		}

		/// <summary>Sorts the elements in a range of elements in the collection 
		/// using a specified comparer.</summary>
		/// <param name="index">The zero-based starting index of the range of
		/// elements to sort.</param>
		/// <param name="count">The number of elements in the range to sort.</param>
		/// <param name="comparer">
		/// The <see cref="IComparer"/> implementation to use when comparing 
		/// elements, or a null reference to use the default sort method and sort
		/// elements in ascending order. 
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="index"/> is less than zero.
		/// -or-
		/// <paramref name="count"/> is less than zero.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <em>index</em> and <em>count</em> do not denote a valid range of 
		/// elements in the collection.
		/// </exception>
		/// <exception cref="InvalidCastException">
		/// One or more elements in the collection do not implement the 
		/// <b>IComparer</b> interface.
		/// </exception>
		public virtual void Sort(int index, int count, IComparer comparer) {
			if (index < 0)
				throw new BaseArgumentOutOfRangeException(
					 "index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException(
					 "count", count, "Argument cannot be negative.");
			if (index + count > this._data.Count)
				throw new BaseArgumentException(
					 "Arguments denote invalid range of elements.");

			// A range of 0 or 1 elements is already sorted, so the call is skipped.
			if (count > 1 && this._data.Count > 1)
				Array.Sort(this._data.Items, index, count, comparer);
		}

		/// <summary>Copy the elements of the collection to a new array.</summary>
		/// <returns> 
		/// An array containing tThe elements of the collection.
		/// </returns>
		public VertexTriangle3[] ToArray() {
			// The result has exactly Count elements, so an empty list gives an empty array.
			VertexTriangle3[] items = new VertexTriangle3[this._data.Count];
			Array.Copy(this._data.Items, items, this._data.Count);
			return items;
		}

		/// <summary>Sets the capacity to the actual number of elements in the 
		/// collection.</summary>
		/// <exception cref="NotSupportedException">
		/// The collection is read-only.
		/// </exception>
		/// <remarks>
		/// <para>The TrimToSize method helps reduce the memory footprint of the
		/// collection. The method provides the same functionality as setting the
		/// <see cref="Capacity"/> property equal to the <see cref="Count"/>
		/// property.</para>
		/// </remarks>
		public virtual void TrimToSize() {
			// On an empty list this gives DefaultCapacity, not zero, because SetCapacity treats 0
			// as a reset.
			this._data.SetCapacity(this._data.Count);
		}

		/// <summary>Appends the elements of an array to the end of the 
		/// collection.</summary>
		/// <param name="array">The array whose elements should be inserted
		/// to the collection.</param>
		/// <param name="length">The number of elements in the array to insert
		/// into the collection.</param>
		private void InsertRange(VertexTriangle3[] array, int length) {
			// An empty input returns before any duplicate check or growth.
			if (length == 0)
				return;

			// check for duplicates when preventing duplicates
			if (this._data.IsUnique) {
				// Each incoming value is checked against the current contents and the earlier
				// incoming values. The check runs before any copy, so a failure leaves the list
				// unchanged.
				for (int i = 0; i < length; i++) {
					VerifyContainsNone(array[i]);
					for (int j = 0; j < i; j++)
						if (array[j] == array[i])
							throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
				}
			}

			// Growth goes to at least Count + length. EnsureCapacity may double past that.
			if ((this._data.Count + length) > this._data.Items.Length)
				this._data.EnsureCapacity(this._data.Count + length);

			// insert data at end of existing list
			Array.Copy(array, 0, this._data.Items, this._data.Count, length);

			// adjust count
			this._data.Count += length;
		}

		/// <summary>Verifies there are no duplicates when the collection is set
		/// to unique.</summary>
		private void VerifyNoDuplicates() {
			int n = this._data.Count;
			VertexTriangle3[] items = this._data.Items;
			// The scan walks down from the last element. An element whose first occurrence by
			// IndexOf lies at a lower index is a duplicate. The loop stops at 1 because element 0
			// has nothing before it. This costs O(n²).
			for (int i = n - 1; i > 0; i--) {
				if (IndexOf(items[i]) < i) {
					throw new InvalidOperationException(
						 "Collection cannot contain duplicate elements.");
				}
			}
		}

		/// <summary>Verifies the given value does not exist.</summary>
		/// <param name="value">The object to not locate in the collection.
		/// </param>
		private void VerifyContainsNone(VertexTriangle3 value) {
			// This throws NotSupportedException, which differs from the ArgumentException named in
			// the public documentation.
			if (IndexOf(value) >= 0)
				throw new BaseNotSupportedException(
					 "Unique collections cannot contain duplicate elements.");
		}

		/// <summary>Verifies the given value does not exist or is at the given
		/// index.</summary>
		/// <param name="value">The object to not locate in the collection.
		/// </param>
		/// <param name="index">The index of the object to exclude from validation.
		/// </param>
		private void VerifyContainsNone(VertexTriangle3 value, int index) {
			// Finding the value at the excluded index is allowed, so an element can be assigned to
			// its own slot again.
			int i = IndexOf(value);
			if (i >= 0 && i != index) throw new BaseNotSupportedException(
				 "Unique collections cannot contain duplicate elements.");
		}

		#region Data

		/// <summary>Represents the shared data for an VertexTriangle3List.</summary>
		/// <remarks>
		/// This data is shared by the <see cref="VertexTriangle3List"/> container
		/// and the <see cref="Enumerator"/> iterator. It must not store or
		/// contain a direct reference to the container instance.
		/// </remarks>
		[Serializable]
		[NotObfuscate]
		private sealed class Data {
			// default capacity of the collection 
			[NotObfuscate] public const int DefaultCapacity = 16;

			/// <summary>
			/// Only the first Count entries are live. The entries after them are null or stale.
			/// </summary>
			[NotObfuscate] public VertexTriangle3[] Items;
			[NotObfuscate] public int Count;
			[NotObfuscate] public bool IsUnique;

			/// <summary>Verifies the target array for generic copy operations.
			/// </summary>
			/// <param name="array">The one-dimensional array that is the destination
			/// of the elements copied from the collection.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying
			/// begins.</param>
			public void CheckTargetArray(Array array, int arrayIndex) {
				if (array == null)
					throw new BaseArgumentNullException("array");

				if (array.Rank > 1)
					throw new BaseArgumentException(
						 "Argument cannot be multidimensional.", "array");

				// Copying an empty list to index 0 is allowed, even into an empty array. This
				// early return must come before the length checks below, or that case would throw.
				if (arrayIndex == 0 && this.Count == 0)
					// nothing to do 
					return;

				if (arrayIndex < 0)
					throw new BaseArgumentOutOfRangeException(
						 "arrayIndex", arrayIndex, "Argument cannot be negative.");
				// An index equal to the array length is rejected, even though such a copy would
				// write nothing.
				if (arrayIndex >= array.Length)
					throw new BaseArgumentException(
						 "Argument must be less than array length.", "arrayIndex");
				// For example, a list of 5 into an array of 8 starting at index 4 fails, because
				// only 4 slots remain.
				if (this.Count > (array.Length - arrayIndex))
					throw new BaseArgumentException(
						 "Argument section must be large enough for collection.", "array");
			}

			/// <summary>Ensures the internal capacity is sufficient.</summary>
			/// <param name="minimum">The minimum capacity desired.</param>
			/// <remarks>
			/// The internal capacity will be at least as large as the requested 
			/// <paramref name="minimum"/>.
			/// 
			/// When resizing the collection, the collection will be set to the greater
			/// of two values: (1) twice the current capacity; and (2) the
			/// requested <paramref name="minimum"/>.
			/// </remarks>
			public void EnsureCapacity(int minimum) {
				// determine the expanded capacity, start with twice
				int capacity = (this.Items.Length == 0) ? DefaultCapacity : 
					this.Items.Length * 2;

				// check if capacity was too small
				if (capacity < minimum)
					capacity = minimum;

				// set to the determined capacity
				SetCapacity(capacity);
			}

			/// <summary>Sets the capacity to a specific value.</summary>
			/// <param name="capacity">The new capacity value.</param>
			/// <remarks>
			/// The capacity is set to <paramref name="capacity"/>; a capacity of
			/// zero resets the storage to the default capacity.
			/// </remarks>
			public void SetCapacity(int capacity) {
				// Resizing to the current length returns without reallocating.
				if (capacity == this.Items.Length)
					return;

				// A request for zero capacity produces DefaultCapacity slots instead, so the
				// backing array is never sized to zero through this path.
				if (capacity == 0) {
					// clear the data with a default initialization
					this.Items = new VertexTriangle3[DefaultCapacity];
					// Any existing items are dropped here. The callers reach this branch only when
					// Count is 0.
					return;
				}

				// need to resize, allocation new memory for items array
				VertexTriangle3[] expanded = new VertexTriangle3[capacity];
				// Only the live items are copied. The caller must make sure capacity is at least
				// Count, or this copy throws.
				Array.Copy(this.Items, expanded, this.Count);
				this.Items = expanded;
			}
		}
		#endregion

		#region Enumerator

		/// <summary>Iterator to read the <see cref="VertexTriangle3List"/>.</summary>
		[Serializable]
		private sealed class Enumerator : IVertexTriangle3Enumerator, System.Collections.IEnumerator {
			/// <summary>
			/// This is shared with the list, so Count changes made after creation are seen here.
			/// </summary>
			private readonly Data _data;

			// the size of the container at the time of enumeration
			private int _count;

			// the current position of enumeration
			private int _current;

			/// <summary>Initializes a new instance of the 
			/// <see cref="Enumerator"/> class.</summary>
			/// <param name="data">
			/// The internal storage of the collection to enumerator.
			/// </param>
			internal Enumerator(Data data) {
				this._data = data;
				// This snapshot of Count is what MoveNext uses to detect modification.
				this._count = data.Count;
				// Starting at -1 means Current throws until the first call to MoveNext.
				this._current = -1;
			}

			/// <summary>Get the object at the current element.</summary>
			/// <value>
			/// The object at the current element.
			/// </value>
			/// <exception cref="InvalidOperationException">
			/// The enumerator is positioned before the first element of the collection.
			/// -or-
			/// The enumerator is positioned after the last element of the collection.
			/// </exception>
			public VertexTriangle3 Current {
				get {
					// The bound is the live Count, not the snapshot, so a Clear makes Current
					// throw.
					if (this._current < 0 || this._current >= this._data.Count)
						throw new InvalidOperationException(
							 "Enumerator is not on a collection element.");

					// An in-place set, sort or reverse leaves Count unchanged and is not detected,
					// so the current value comes from whatever the array holds now.
					return this._data.Items[this._current];
				}
			}

			/// <summary>Get the object at the current element.</summary>
			/// <value>
			/// The object at the current element.
			/// </value>
			/// <exception cref="InvalidOperationException">
			/// The enumerator is positioned before the first element of the collection.
			/// -or-
			/// The enumerator is positioned after the last element of the collection.
			/// </exception>
			object System.Collections.IEnumerator.Current {
				get {
					return this.Current;
				}
			}

			/// <summary>Move the enumerator to the next element of the collection.
			/// </summary>
			/// <returns> 
			/// <b>true</b> if the enumerator was successfully advanced to the next
			/// element; false if the enumerator has passed the end of the collection.
			/// </returns>
			/// <exception cref="InvalidOperationException">
			/// The collection was modified after the enumerator was created.
			/// </exception>
			public bool MoveNext() {
				// Only a change in Count invalidates the enumerator. An add followed by a remove
				// goes unnoticed.
				if (this._count != this._data.Count)
					throw new InvalidOperationException(
						"Enumerator invalidated by modification to collection.");
				// The index keeps increasing after the end is reached, so repeated calls keep
				// returning false.
				return ++this._current < this._count;
			}

			/// <summary>Resets the enumerator to the beginning of the collection.
			/// </summary>
			public void Reset() {
				// Reset takes a fresh Count snapshot, so an enumerator becomes usable again after
				// the collection changes.
				this._count = this._data.Count;
				this._current = -1;
			}

		}

		#endregion

		#region ReadOnlyList

		/// <summary>Wrapper for a declared <see cref="VertexTriangle3List"/>.</summary>
		private sealed class ReadOnlyList : VertexTriangle3List {
			// initialize the wrapper
			public ReadOnlyList(Data data) : base(data) {}

			/// <summary>
			/// Reading is allowed. Resizing would reallocate the shared array.
			/// </summary>
			public override int Capacity {
				get {
					return base.Capacity;
				}
				set {
					throw new BaseNotSupportedException(
						 "Read-only collections cannot be modified.");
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

			/// <summary>
			/// The flag is readable, but setting it is blocked even when the value would not
			/// change.
			/// </summary>
			public override bool IsUnique {
				get {
					return base.IsUnique;
				}
				set {
					throw new BaseNotSupportedException(
						 "Read-only collections cannot be modified.");
				}
			}

			/// <summary>
			/// Reads go through the base bounds checks. All writes are refused.
			/// </summary>
			public override VertexTriangle3 this[int index] {
				get {
					return base[index];
				}
				set {
					throw new BaseNotSupportedException(
						 "Read-only collections cannot be modified.");
				}
			}

			public override int Add(VertexTriangle3 value) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void AddRange(VertexTriangle3List collection) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void AddRange(VertexTriangle3[] array) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void Clear() {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			/// <summary>
			/// The clone copies the data into a new array and wraps that copy, so the result is
			/// read-only but independent of the original list.
			/// </summary>
			public override object Clone() {
				VertexTriangle3List list = (VertexTriangle3List)base.Clone();
				return new ReadOnlyList(list._data);
			}

			public override void Insert(int index, VertexTriangle3 value) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void RemoveAt(int index) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void RemoveRange(int index, int count) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void Reverse() {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void Reverse(int index, int count) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void Sort() {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void Sort(IComparer comparer) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void Sort(int index, int count, IComparer comparer) {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}

			public override void TrimToSize() {
				throw new BaseNotSupportedException(
					 "Read-only collections cannot be modified.");
			}
		}
		#endregion
	}
	#endregion
}
