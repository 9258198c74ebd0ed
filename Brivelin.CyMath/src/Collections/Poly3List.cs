using System;
using System.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo3D;
using NineRays.Obfuscator;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Represents a list of Poly3 objects which do not implement IEquatable[T].
	/// </summary>
	[Serializable()]
	public class Poly3List : IPoly3List, IList, ICloneable
	{
		[Serializable()]
		[NotObfuscate()]
		private sealed class Data
		{
			/// <summary>
			/// Data holds every piece of list state so that a read-only wrapper can share it. Slots
			/// from Count up to Items.Length are kept null by Clear, RemoveAt and RemoveRange.
			/// </summary>
			[NotObfuscate()] public const int DefaultCapacity = 16;
			[NotObfuscate()] public Poly3[] Items;
			[NotObfuscate()] public int Count;
			[NotObfuscate()] public bool IsUnique;

			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null) {
					throw new BaseArgumentNullException("array");
				}
				if (array.Rank > 1) {
					throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
				}
				// Lets an empty collection copy into a zero-length array at index 0. Without this
				// return, the arrayIndex >= array.Length test below would reject that array.
				if (arrayIndex == 0 && this.Count == 0) {
					return; // in case the target is an empty, nonInitialized array
				}
				if (arrayIndex < 0) {
					throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}
				if (arrayIndex >= array.Length) {
					throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
				}
				// For example, with Count 3 and an array of length 5, arrayIndex 2 fits, but
				// arrayIndex 3 leaves only 2 slots and throws.
				if (this.Count > array.Length - arrayIndex) {
					throw new BaseArgumentException("Argument section must be large enough for collection.", "array");
				}
			}

			public void EnsureCapacity(int minimum)
			{
				// Grows geometrically. For example, length 16 with minimum 17 gives 32; length 0
				// gives 16; length 4 with minimum 20 gives 20, because doubling to 8 is not
				// enough.
				int tryCapacity = this.Items.Length == 0 ? DefaultCapacity : this.Items.Length * 2;
				if (tryCapacity < minimum) {
					tryCapacity = minimum;
				}
				this.SetCapacity(tryCapacity);
			}

			public void SetCapacity(int capacity)
			{
				if (capacity == this.Items.Length) {
					return;
				}
				// A capacity of zero is never stored; it becomes DefaultCapacity. TrimToSize on an
				// empty list therefore leaves 16 slots, not 0.
				if (capacity == 0) {
					this.Items = new Poly3[DefaultCapacity];
					return;
				}
				Poly3[] items = new Poly3[capacity];
				Array.Copy(this.Items, items, this.Count);
				this.Items = items;
			}
		}

		[Serializable()]
		private sealed class Enumerator : IPoly3Enumerator, IEnumerator
		{
			private readonly Data m_data;
			private int m_version;
			private int m_currentIndex;

			internal Enumerator(Data data)
			{
				this.m_data = data;
				// Count serves as the version snapshot. MoveNext throws once Count differs from
				// it, so any Add, Insert or Remove that changes Count invalidates this enumerator.
				this.m_version = data.Count;
				this.m_currentIndex = -1;
			}

			public Poly3 Current
			{
				get
				{
					// Throws before the first MoveNext and after enumeration has passed the last
					// element.
					if (this.m_currentIndex < 0 || this.m_currentIndex >= this.m_data.Count) {
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return this.m_data.Items[this.m_currentIndex];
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
				if (this.m_version != this.m_data.Count) {
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}
				// Compares against the snapshot count, which equals the current Count once the
				// check above has passed.
				return ++this.m_currentIndex < this.m_version;
			}

			public void Reset()
			{
				// Re-snapshots Count, so a reset enumerator accepts changes made before the reset.
				this.m_version = this.m_data.Count;
				this.m_currentIndex = -1;
			}
		}

		private sealed class ReadOnlyPoly3List : Poly3List
		{

			public ReadOnlyPoly3List(Data data)
				: base(data)
			{
			}

			public override int Capacity
			{
				get
				{
					return base.Capacity;
				}
				set
				{
					throw new BaseNotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override bool IsFixedSize
			{
				get
				{
					// The shared list can still change size through the original, but not through
					// this wrapper.
					return true;
				}
			}

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override bool IsUnique
			{
				get
				{
					return base.IsUnique;
				}
				set
				{
					throw new BaseNotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override Poly3 this[int index]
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

			public override int Add(Poly3 value)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(Poly3List collection)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(Poly3[] array)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override object Clone()
			{
				// The base Clone copies the items into a new Data, so this wrapper is detached
				// from the list the original wrapper viewed.
				Poly3List list = (Poly3List)base.Clone();
				return new ReadOnlyPoly3List(list.m_data);
			}

			public override void Insert(int index, Poly3 value)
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

		[NotObfuscate()] private readonly Data m_data;
		/// <summary>
		/// Not serialized, so Tag is null after deserialization.
		/// </summary>
		[NonSerialized()]
		private object m_tag = null;

		/// <summary>
		/// Used by the read-only wrapper to share an existing Data instead of allocating one.
		/// </summary>
		private Poly3List(Data data)
		{
			m_data = data;
		}

		/// <summary>
		/// Initializes a new instance of the Poly3List class.
		/// </summary>
		public Poly3List()
		{
			this.m_data = new Data();
			this.m_data.Items = new Poly3[Data.DefaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the Poly3List class with the specified initial capacity.
		/// </summary>
		/// <param name="capacity">Number of elements the collection can initially store.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">The initial capacity cannot be negative.</exception>
		public Poly3List(int capacity)
		{
			if (capacity < 0) {
				throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}
			this.m_data = new Data();
			// A capacity of 0 is allowed. The first Add then grows the buffer to DefaultCapacity.
			this.m_data.Items = new Poly3[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the Poly3List class with the specified collection's elements.
		/// </summary>
		/// <param name="collection">A Poly3List whose elements are copied to the new collection.</param>
		/// <exception cref="BaseArgumentNullException">The specified collection cannot be a null reference (Nothing in Visual Basic).</exception>
		public Poly3List(Poly3List collection)
		{
			if (collection == null) {
				throw new BaseArgumentNullException("collection");
			}
			this.m_data = new Data();
			// The initial capacity is exactly the source Count. IsUnique is not carried over, so
			// the new list starts non-unique.
			this.m_data.Items = new Poly3[collection.Count];
			AddBlock(collection.m_data.Items, collection.Count);
		}

		/// <summary>
		/// Initializes a new instance of the Poly3List class with the specified array.
		/// </summary>
		/// <param name="array">An array whose elements are copied to the new collection.</param>
		/// <exception cref="BaseArgumentNullException">The specified array cannot be a null reference (Nothing in Visual Basic).</exception>
		public Poly3List(Poly3[] array)
		{
			if (array == null) {
				throw new BaseArgumentNullException("array");
			}
			this.m_data = new Data();
			this.m_data.Items = new Poly3[array.Length];
			AddBlock(array, array.Length);
		}

		/// <summary>
		/// Initializes a new instance of the Poly3List class with the specified 2D collection.
		/// </summary>
		/// <param name="collection">A collection whose elements are copied to the new collection.</param>
		/// <param name="defaultZ">The z value assigned to the copied coordinates.</param>
		/// <exception cref="BaseArgumentNullException">The specified collection cannot be a null reference (Nothing in Visual Basic).</exception>
		public Poly3List(Poly2List collection, double defaultZ)
		{
			if (collection == null) {
				throw new BaseArgumentNullException("collection");
			}
			this.m_data = new Data();
			this.m_data.Items = new Poly3[collection.Count];
			for (int i = 0; i < collection.Count; i++) {
				// Each 2D polygon becomes a new Poly3 with defaultZ as its z value. The 2D list's
				// IsUnique setting is carried over.
				this.m_data.Items[i] = new Poly3(collection[i], defaultZ);
			}
			this.m_data.Count = collection.Count;
			this.m_data.IsUnique = collection.IsUnique;
		}
		/// <summary>
		/// Places the polygons at z = 0.
		/// </summary>
		public Poly3List(Poly2List collection) : this(collection, 0) { }

		#region IPoly3Collection Members and Explicits

		#region IPoly3Collection Members

		/// <summary>
		/// Gets the number of Poly3 the current collection can store, or modifies the number of elements the current collection can store.
		/// </summary>
		/// <value>The number of Poly3 the current collection can store.</value>
		/// <exception cref="BaseArgumentOutOfRangeException">Capacity cannot be less than zero.</exception>
		public virtual int Capacity
		{
			get
			{
				return this.m_data.Items.Length;
			}
			set
			{
				// Capacity can never drop below Count. Setting 0 on an empty list yields
				// DefaultCapacity.
				if (value < this.m_data.Count) {
					throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				}
				this.m_data.SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets the number of elements actually contained in the Poly3 collection.
		/// </summary>
		/// <value>The number of Poly3 actually contained in the current collection.</value>
		public int Count
		{
			get
			{
				return this.m_data.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Poly3 collection has a fixed size.
		/// </summary>
		/// <value>true if the Poly3 collection has a fixed size; otherwise, false.</value>
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Poly3 collection is read-only.
		/// </summary>
		/// <value>true if the Poly3 collection is read-only; otherwise, false.</value>
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the Poly3 collection is synchronized (thread safe).
		/// </summary>
		/// <value>true if access to the Poly3 collection is synchronized (thread safe); otherwise, false.</value>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the elements of the Poly3 collection must be unique.
		/// </summary>
		/// <value>true if it must be unique; otherwise, false.</value>
		/// <exception cref="InvalidOperationException">The collection contains duplicate elements.</exception>
		public virtual bool IsUnique
		{
			get
			{
				return this.m_data.IsUnique;
			}
			set
			{
				if (value == this.m_data.IsUnique) {
					return;
				}
				// Only switching uniqueness on needs validation. If duplicates exist, the
				// exception leaves the flag unchanged.
				if (value) {
					this.CheckForUnique();
				}
				this.m_data.IsUnique = value;
			}
		}

		/// <summary>
		/// Gets or sets the Poly3 element at the specified index.
		/// </summary>
		/// <value>The Poly3 element at the specified index.</value>
		/// <param name="index">The zero-based index of the element to get or set.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">index cannot be negative.
		/// -or-
		/// index cannot equal or exceed Count.</exception>
		/// <exception cref="BaseNotSupportedException">IsUnique is true and value already exists in the collection.</exception>
		public virtual Poly3 this[int index]
		{
			get
			{
				if (index < 0) {
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if (index >= this.m_data.Count) {
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				return this.m_data.Items[index];
			}
			set
			{
				if (index < 0) {
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if (index >= this.m_data.Count) {
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				if (this.m_data.IsUnique) {
					// Passes index so that assigning a reference already stored in this same slot
					// is allowed under IsUnique.
					CheckForUnique(value, index);
				}
				this.m_data.Items[index] = value;
			}
		}
		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = (Poly3)value;
			}
		}

		/// <summary>
		/// Adds a Poly3 to the end of the Poly3 collection.
		/// </summary>
		/// <returns>The Poly3 collection index at which the value has been added.</returns>
		/// <param name="value">The Poly3 to be added to the collection.</param>
		/// <exception cref="BaseNotSupportedException">IsUnique is true and value already exists in the collection.</exception>
		public virtual int Add(
			Poly3 value)
		{
			if (this.m_data.IsUnique) {
				CheckForUnique(value);
			}
			int index = this.m_data.Count;
			// Grows only when full. With a zero-capacity list, the first Add allocates
			// DefaultCapacity slots.
			if (index == this.m_data.Items.Length) {
				this.m_data.EnsureCapacity(index + 1);
			}
			this.m_data.Items[index] = value;
			// Returns the index the value was stored at, which is Count before the increment.
			return this.m_data.Count++;
		}
		int IList.Add(object value)
		{
			return this.Add((Poly3)value);
		}

		/// <summary>
		/// Adds the Poly3 of the specified collection to the end of the Poly3 collection.
		/// </summary>
		/// <param name="collection">The Poly3List whose elements are to be added to the end of the collection.</param>
		/// <exception cref="BaseArgumentNullException">The specified collection cannot be a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="BaseNotSupportedException">IsUnique is true and the collection contains duplicate elements.</exception>
		public virtual void AddRange(
			Poly3List collection)
		{
			if (collection == null) {
				throw new BaseArgumentNullException("collection");
			}
			AddBlock(collection.m_data.Items, collection.Count);
		}

		/// <summary>
		/// Adds the specified array to the end of a Poly3 collection.
		/// </summary>
		/// <param name="array">The array to be added to the end of the collection.</param>
		/// <exception cref="BaseArgumentNullException">The specified collection cannot be a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="BaseNotSupportedException">IsUnique is true and the array contains duplicate elements.</exception>
		public virtual void AddRange(Poly3[] array)
		{
			if (array == null) {
				throw new BaseArgumentNullException("array");
			}
			AddBlock(array, array.Length);
		}

		/// <summary>
		/// Searches the entire sorted Poly3 collection for a Poly3 using the specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <returns>The zero-based index of value in the sorted Poly3 collection, if value is found; otherwise, a negative number.</returns>
		/// <param name="value">The object to search for.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.
		/// -or-
		/// A null reference (Nothing in Visual Basic) to use the IComparable implementation on each element.</param>
		/// <exception cref="InvalidCastException">comparer is a null reference (Nothing in Visual Basic), and at least one of the elements in the collection is of a type that does not implement IComparable.</exception>
		/// <exception cref="InvalidOperationException">comparer is a null reference (Nothing in Visual Basic), and value does not implement the IComparable interface.</exception>
		public int BinarySearch(Poly3 value, IComparer comparer)
		{
			// Searches only the first Count slots, never the null tail. The list must already be
			// sorted with the same comparer. A negative result is the bitwise complement of the
			// insertion point, as Array.BinarySearch defines it.
			return Array.BinarySearch(this.m_data.Items, 0, this.m_data.Count, value, comparer);
		}

		/// <summary>
		/// Searches the specified range of a sorted Poly3 collection for a Poly3 using the specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <returns>The zero-based index of value in the sorted Poly3 collection, if value is found; otherwise, a negative number.</returns>
		/// <param name="index">The left boundary position of the range to search.</param>
		/// <param name="count">The number of elements in the range to search.</param>
		/// <param name="value">The object to search for.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.
		/// -or-
		/// A null reference (Nothing in Visual Basic) to use the IComparable implementation on each element.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">index cannot be negative.
		/// -or-
		/// count cannot be negative.</exception>
		/// <exception cref="BaseArgumentException">index and count do not denote a valid range of elements.</exception>
		/// <exception cref="InvalidCastException">comparer is a null reference (Nothing in Visual Basic), and at least one of the elements in the collection is of a type that does not implement IComparable.</exception>
		/// <exception cref="InvalidOperationException">comparer is a null reference (Nothing in Visual Basic), and value does not implement the IComparable interface.</exception>
		public int BinarySearch(int index, int count, Poly3 value, IComparer comparer)
		{
			if (index < 0) {
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0) {
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			// For example, with Count 10, index 8 and count 3 reach past the last element and are
			// rejected.
			if (index + count > this.m_data.Count) {
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			return Array.BinarySearch(this.m_data.Items, index, count, value, comparer);
		}

		/// <summary>
		/// Removes all elements from the Poly3 collection.
		/// </summary>
		/// <exception cref="BaseNotSupportedException">IsFixedSize or IsReadOnly is true.</exception>
		public virtual void Clear()
		{
			if (this.m_data.Count == 0) {
				return;
			}
			// Only used slots are cleared. Capacity is kept for reuse.
			Array.Clear(this.m_data.Items, 0, this.m_data.Count);
			this.m_data.Count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the Poly3 collection.
		/// </summary>
		/// <returns>A shallow copy of the Poly3 collection.</returns>
		public virtual object Clone()
		{
			// Shallow: the new list holds the same Poly3 references and keeps IsUnique. Tag is not
			// copied.
			Poly3List list = new Poly3List(this.m_data.Count);
			Array.Copy(this.m_data.Items, 0, list.m_data.Items, 0, this.m_data.Count);
			list.m_data.Count = this.m_data.Count;
			list.m_data.IsUnique = this.m_data.IsUnique;
			return list;
		}

		/// <summary>
		/// Determines whether a Poly3 is in the Poly3 collection.
		/// </summary>
		/// <returns>true if value is found in the Poly3 collection; otherwise, false.</returns>
		/// <param name="value">The Poly3 to locate in the Poly3 collection.</param>
		public bool Contains(Poly3 value)
		{
			// Inherits the reference-equality rule of IndexOf.
			return (this.IndexOf(value) >= 0);
		}
		bool IList.Contains(object value)
		{
			return this.Contains((Poly3)value);
		}

		/// <summary>
		/// Returns a value-copy of the Poly3 collection.
		/// </summary>
		/// <returns>A new Poly3 collection containing a copy of the elements.</returns>
		public Poly3List Copy()
		{
			int count = this.m_data.Count;
			Poly3List list = new Poly3List(count);
			Poly3[] items = this.m_data.Items;
			Poly3[] listItems = list.m_data.Items;
			for (int i = 0; i < count; i++) {
				if (items[i] != null) {
					// Deep copy through each element's Clone; null entries stay null. Capacity
					// equals Count.
					listItems[i] = (Poly3)items[i].Clone();
				}
			}
			list.m_data.Count = count;
			// the copy operation only copies the data, not the properties
			return list;
		}

		/// <summary>
		/// Copies all the elements of the current Poly3 collection to the specified one-dimensional array.
		/// </summary>
		/// <param name="array">The target array after CopyTo method called.</param>
		/// <exception cref="BaseArgumentNullException">The specified array cannot be a null reference (Nothing in Visual Basic).</exception>
		public void CopyTo(Poly3[] array)
		{
			this.CopyTo(array, 0);
		}

		/// <summary>
		/// Copies the elements of the current Poly3 collection to the specified one-dimensional array, starting at the specified source index.
		/// </summary>
		/// <param name="array">The target array after CopyTo method called.</param>
		/// <param name="arrayIndex">The zero-based index in the array at which copying begins.</param>
		/// <exception cref="BaseArgumentNullException">The specified array cannot be a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">arrayIndex cannot be negative.
		/// -or-
		/// arrayIndex cannot equal or exceed array length.</exception>
		/// <exception cref="BaseArgumentException">Count from given index cannot exceed array length.
		/// -or-
		/// array is multidimensional.</exception>
		public void CopyTo(Poly3[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			this.m_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(this.m_data.Items, 0, array, arrayIndex, this.m_data.Count);
		}

		/// <summary>
		/// Retrieves an enumerator which can be used to move sequentially through the collection.
		/// </summary>
		/// <returns>An IPoly3Enumerator object for the Poly3 collection.</returns>
		public IPoly3Enumerator GetEnumerator()
		{
			return new Enumerator(m_data);
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)this.GetEnumerator();
		}

		/// <summary>
		/// Searches for the specified Poly3 and returns the zero-based index of the first occurrence within the entire collection.
		/// </summary>
		/// <returns>The zero-based index of the first occurrence of value within the entire collection, if found; otherwise, -1.</returns>
		/// <param name="value">The Poly3 to locate in the Poly3 collection.</param>
		public int IndexOf(Poly3 value)
		{
			int count = this.m_data.Count;
			Poly3[] items = this.m_data.Items;
			// Equality is by reference only: two Poly3 instances with identical coordinates are
			// different entries. Contains, Remove and every uniqueness check inherit this rule. A
			// null value matches the first null slot.
			if (value == null) {
				for (int i = 0; i < count; i++) {
					if (items[i] == null) {
						return i;
					}
				}
				return -1;
			}
			for (int i = 0; i < count; i++) {
				if (object.ReferenceEquals(value, items[i])) {
					return i;
				}
			}
			return -1;
		}
		int IList.IndexOf(object value)
		{
			return this.IndexOf((Poly3)value);
		}

		/// <summary>
		/// Inserts a Poly3 into the Poly3 collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which Poly3 should be inserted.</param>
		/// <param name="value">The Poly3 to insert.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">index cannot be negative.
		/// -or-
		/// index cannot exceed Count.</exception>
		/// <exception cref="BaseNotSupportedException">IsUnique is true and value already exists in the collection.</exception>
		public virtual void Insert(int index, Poly3 value)
		{
			int count = this.m_data.Count;
			if (index < 0) {
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index > count) {
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			}
			// The uniqueness check runs before any growth or shifting, so a rejected insert leaves
			// the list unchanged.
			if (this.m_data.IsUnique) {
				CheckForUnique(value);
			}
			if (count == this.m_data.Items.Length) {
				this.m_data.EnsureCapacity(count + 1);
			}
			if (index < count) {
				// Shifts the tail up one slot. For example, with Count 4 and index 1, items 1..3
				// move to 2..4. Array.Copy handles the overlapping ranges.
				Array.Copy(this.m_data.Items, index, this.m_data.Items, index + 1, count - index);
			}
			this.m_data.Items[index] = value;
			this.m_data.Count++;
		}
		void IList.Insert(int index, object value)
		{
			this.Insert(index, (Poly3)value);
		}

		/// <summary>
		/// Returns a read-only Poly3List wrapper for the specified list.
		/// </summary>
		/// <returns>A read-only Poly3List wrapper around collection.</returns>
		/// <param name="collection">The Poly3List to wrap.</param>
		/// <exception cref="BaseArgumentNullException">The specified collection cannot be a null reference (Nothing in Visual Basic).</exception>
		public static Poly3List ReadOnly(Poly3List collection)
		{
			if (collection == null) {
				throw new BaseArgumentNullException("collection");
			}
			// The wrapper shares the same Data rather than a copy. Later changes made through the
			// original list are visible through the wrapper.
			return new ReadOnlyPoly3List(collection.m_data);
		}

		/// <summary>
		/// Removes the first occurence of a specific Poly3 from the Poly3 collection.
		/// </summary>
		/// <param name="value">The Poly3 to remove from the collection.</param>
		/// <exception cref="BaseNotSupportedException">IsFixedSize or IsReadOnly is true.</exception>
		public void Remove(Poly3 value)
		{
			// Removes only the first entry with the same reference. Absence is silently ignored.
			int index = this.IndexOf(value);
			if (index >= 0) {
				this.RemoveAt(index);
			}
		}
		void IList.Remove(object value)
		{
			this.Remove((Poly3)value);
		}

		/// <summary>
		/// Removes the Poly3 at the specified index of the Poly3 collection.
		/// </summary>
		/// <param name="index">The zero-based index of the Poly3 to remove.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">index cannot be negative.
		/// -or-
		/// index cannot equal or exceed Count.</exception>
		/// <exception cref="BaseNotSupportedException">IsFixedSize or IsReadOnly is true.</exception>
		public virtual void RemoveAt(int index)
		{
			if (index < 0) {
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index >= this.m_data.Count) {
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}
			int count = --this.m_data.Count;
			Poly3[] items = this.m_data.Items;
			if (index < count) {
				// Closes the gap. With Count 5 and index 1, Count becomes 4 and items 2..4 move to
				// 1..3.
				Array.Copy(items, index + 1, items, index, count - index);
			}
			// Clears the now-unused last slot so the list no longer holds that reference.
			items[count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the Poly3 collection.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements in the range to remove.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">index cannot be negative.
		/// -or-
		/// count cannot be negative.</exception>
		/// <exception cref="BaseArgumentException">index and count do not denote a valid range of elements.</exception>
		/// <exception cref="BaseNotSupportedException">IsFixedSize or IsReadOnly is true.</exception>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0) {
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0) {
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this.m_data.Count) {
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			if (count == 0) {
				return;
			}
			// Example: with Count 10, index 2 and count 3, Count becomes 7, items 5..9 move to
			// 2..6, and slots 7..9 are cleared.
			this.m_data.Count -= count;
			if (index < this.m_data.Count) {
				Array.Copy(this.m_data.Items, index + count, this.m_data.Items, index, this.m_data.Count - index);
			}
			Array.Clear(this.m_data.Items, this.m_data.Count, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the entire Poly3 collection.
		/// </summary>
		/// <exception cref="BaseNotSupportedException">IsReadOnly is true.</exception>
		public virtual void Reverse()
		{
			if (this.m_data.Count > 1) {
				Array.Reverse(this.m_data.Items, 0, this.m_data.Count);
			}
		}

		/// <summary>
		/// Reverses the order of the elements in the specified range.
		/// </summary>
		/// <param name="index">The starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">index cannot be negative.
		/// -or-
		/// count cannot be negative.</exception>
		/// <exception cref="BaseArgumentException">index and count do not denote a valid range of elements.</exception>
		/// <exception cref="BaseNotSupportedException">IsReadOnly is true.</exception>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0) {
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0) {
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this.m_data.Count) {
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			if (count > 1 && this.m_data.Count > 1) {
				Array.Reverse(this.m_data.Items, index, count);
			}
		}

		/// <summary>
		/// Sorts the Poly3 collection using the Array.Sort(Object[]) method.
		/// </summary>
		/// <exception cref="BaseNotSupportedException">IsReadOnly is true.</exception>
		/// <exception cref="InvalidOperationException">null reference (Nothing in Visual Basic) when an element in the collection does not implement IComparable.</exception>
		public virtual void Sort()
		{
			if (this.m_data.Count > 1) {
				// Limited to 0..Count so the unused null slots take no part in the sort.
				Array.Sort(this.m_data.Items, 0, this.m_data.Count);
			}
		}

		/// <summary>
		/// Sorts the Poly3 collection using the Array.Sort(Object[], IComparer) method.
		/// </summary>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.
		/// -or-
		/// A null reference (Nothing in Visual Basic) to use the IComparable implementation on each element.</param>
		/// <exception cref="BaseNotSupportedException">IsReadOnly is true.</exception>
		/// <exception cref="InvalidCastException">comparer is a null reference (Nothing in Visual Basic), and at least one of the elements in the collection is of a type that does not implement IComparable.</exception>
		/// <exception cref="InvalidOperationException">comparer is a null reference (Nothing in Visual Basic), and value does not implement the IComparable interface.</exception>
		public virtual void Sort(IComparer comparer)
		{
			if (this.m_data.Count > 1) {
				Array.Sort(this.m_data.Items, 0, this.m_data.Count, comparer);
			}
		}

		/// <summary>
		/// Sorts the elements in a range of elements in Poly3 collection using the specified comparer.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The number of elements in the range to sort.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.
		/// -or-
		/// A null reference (Nothing in Visual Basic) to use the IComparable implementation on each element.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">index cannot be negative.
		/// -or-
		/// count cannot be negative.</exception>
		/// <exception cref="BaseArgumentException">index and count do not denote a valid range of elements.</exception>
		/// <exception cref="BaseNotSupportedException">IsReadOnly is true.</exception>
		/// <exception cref="InvalidCastException">comparer is a null reference (Nothing in Visual Basic), and at least one of the elements in the collection is of a type that does not implement IComparable.</exception>
		/// <exception cref="InvalidOperationException">comparer is a null reference (Nothing in Visual Basic), and value does not implement the IComparable interface.</exception>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0) {
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0) {
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if (index + count > this.m_data.Count) {
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			if (count > 1 && this.m_data.Count > 1) {
				Array.Sort(this.m_data.Items, index, count, comparer);
			}
		}

		/// <summary>
		/// Copies the Poly3 collection to a new Poly3 array.
		/// </summary>
		/// <returns>A Poly3 array containing copies of the collection Poly3.</returns>
		public Poly3[] ToArray()
		{
			// The array is new, but it holds the same Poly3 references.
			Poly3[] array = new Poly3[this.m_data.Count];
			Array.Copy(this.m_data.Items, array, this.m_data.Count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the Poly3 collection, if that number is less than a threshold value.
		/// </summary>
		/// <exception cref="BaseNotSupportedException">IsReadOnly is true.</exception>
		public virtual void TrimToSize()
		{
			// Shrinks the buffer to Count, except that an empty list goes back to DefaultCapacity.
			this.m_data.SetCapacity(this.m_data.Count);
		}
		#endregion

		#region Own additions

		/// <summary>
		/// Translate by coordinates along their axis of specified translation.
		/// </summary>
		/// <param name="translation">Translation to add.</param>
		public void Translate(Vector3 translation)
		{
			// Moves each polygon in place. Lists built with Clone or ReadOnly share these objects
			// and see the change.
			foreach (Poly3 poly in this) {
				poly.Translate(translation);
			}
		}

		/// <summary>
		/// Transforms each coordinates in each poly with the specified matrix.
		/// Transform order is A=M*V.
		/// </summary>
		public void Transform(Matrix4 matrix)
		{
			// Mutates the shared Poly3 instances in place, like Translate.
			foreach (Poly3 poly in this) {
				poly.Transform(matrix);
			}
		}

		public void CopyValuesFrom(Poly3List source)
		{
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}

			// Check if we need to trim down our list
			if (this.Count > source.Count) {
				this.RemoveRange(source.Count, this.Count - source.Count);
			}

			for (int i = 0; i < source.Count; i++) {
				if (i < this.Count) {
					this[i].CopyValuesFrom(source[i]);
				} else {
					// Our list needs to be larger
					this.Add(new Poly3(source[i]));
				}
			}
		}

		public void CopyValuesTo(Poly3List target)
		{
			if (target == null) {
				throw new BaseArgumentNullException("target");
			}

			// Data flows from this list into target; target is resized to match this list.
			target.CopyValuesFrom(this);
		}
		#endregion

		#endregion

		#region Own methods

		private void AddBlock(Poly3[] array, int elementCount)
		{
			if (elementCount == 0) {
				return;
			}
			if (this.m_data.IsUnique) {
				// Throw an exception if the array contains a double.
				for (int i = 0; i < elementCount; i++) {
					CheckForUnique(array[i]);
					for (int j = 0; j < i; j++) {
						if (object.ReferenceEquals(array[j], array[i])) {
							throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
						}
					}
				}
			}
			if (this.m_data.Count + elementCount > this.m_data.Items.Length) {
				// Reserves room for the whole block at once, so a large block causes a single
				// reallocation.
				this.m_data.EnsureCapacity(this.m_data.Count + elementCount);
			}
			// Copies only the first elementCount items of array. When the source is another list's
			// Items buffer, the null tail beyond its Count is not taken.
			Array.Copy(array, 0, this.m_data.Items, this.m_data.Count, elementCount);
			this.m_data.Count += elementCount;
		}

		private void CheckForUnique()
		{
			Poly3[] items = this.m_data.Items;
			for (int i = this.m_data.Count - 1; i > 0; i--) {
				// Walks from the end down to index 1, because an item is a duplicate exactly when
				// IndexOf finds an earlier slot holding the same reference. Index 0 has nothing
				// before it. Two null entries count as duplicates. The cost is quadratic in Count.
				if (this.IndexOf(items[i]) < i) {
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}

		private void CheckForUnique(Poly3 value)
		{
			if (this.IndexOf(value) >= 0) {
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		private void CheckForUnique(Poly3 value, int index)
		{
			int checkIndex = this.IndexOf(value);
			if (checkIndex >= 0 && checkIndex != index) {
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}
		#endregion
		#region Class members

		public object SyncRoot
		{
			// Returns the shared Data, so a list and its read-only wrappers lock on the same
			// object.
			get { return m_data; }
		}

		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}
		#endregion
	}
}
