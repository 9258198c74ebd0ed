namespace Brivelin.CyMath.Collections
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Brivelin.CyMath.Geo3D;
	using Brivelin.PrilaZo;

	/// <summary>This type represents a strongly typed array of <see cref="DissectionResult3"/> objects that may be accessed by index.</summary>
	/// <seealso cref="IList"/>
	/// <seealso cref="IDissectionResult3Collection"/>
	[Serializable]
	[NineRays.Obfuscator.NotObfuscate]
	#pragma warning disable 702
	public class DissectionResult3List : IDissectionResult3List, ICloneable
	#pragma warning restore 702
	{
		/// <summary>This type represents encapsulated collection data.</summary>
		#pragma warning disable 659
		[NineRays.Obfuscator.NotObfuscate]
		private readonly CollectionData _data;
		#pragma warning restore 659
		
		private DissectionResult3List(CollectionData data)
		{
			// A read-only wrapper made this way shares the same storage as its source, so changes
			// made through the source show through the wrapper.
			_data = data;
		}
		
		/// <summary>Initializes a new instance of the <see cref="DissectionResult3List"/> type.</summary>
		public DissectionResult3List()
		{
			_data = new CollectionData();
			_data.Items = new DissectionResult3[CollectionData.DefaultCapacity];
		}
		
		/// <summary>Initializes a new instance of the <see cref="DissectionResult3List"/> type with a specified value for its capacity.</summary>
		/// <param name="capacity">The initial value for the capacity of the initialized instance.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="capacity"/> cannot be negative.</exception>
		public DissectionResult3List(int capacity)
		{
			if (capacity < 0)
			{
				throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}
			_data = new CollectionData();
			_data.Items = new DissectionResult3[capacity];
		}
		
		/// <summary>Initializes a new instance of the <see cref="DissectionResult3List"/> type by copying elements from another specified collection.</summary>
		/// <param name="collection">The instance of <see cref="DissectionResult3List"/> from which elements are copied.</param>
		/// <exception cref="BaseArgumentNullException">Argument <paramref name="collection"/> cannot be <see langword="null"/>.</exception>
		public DissectionResult3List(DissectionResult3List collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			_data = new CollectionData();
			_data.Items = new DissectionResult3[collection.Count];
			AddCollection(collection._data.Items, collection.Count);
		}
		
		/// <summary>Initializes a new instance of the <see cref="DissectionResult3List"/> type by copying elements from a specified array of <see cref="DissectionResult3"/> objects.</summary>
		/// <param name="array">The array of <see cref="DissectionResult3"/> objects from which elements are copied.</param>
		/// <exception cref="BaseArgumentNullException">Argument <paramref name="array"/> cannot be <see langword="null"/>.</exception>
		public DissectionResult3List(DissectionResult3[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}
			_data = new CollectionData();
			_data.Items = new DissectionResult3[array.Length];
			AddCollection(array, array.Length);
		}

		/// <summary>Gets or sets value indicating the current capacity of the collection.</summary>
		/// <exception cref="BaseArgumentOutOfRangeException">Property value cannot be less than <see cref="Count"/>.</exception>
		public virtual int Capacity
		{
			get {return _data.Items.Length;}
			set
			{
				if (value < _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				}
				_data.SetCapacity(value);
			}
		}
		
		/// <summary>Gets value indicating the current number of items in the collection.</summary>
		public int Count {get {return _data.Count;}}
		
		/// <summary>Gets value indicating whether the collection has a fixed size.</summary>
		public virtual bool IsFixedSize {get {return false;}}
		
		/// <summary>Gets value indicating whether the collection is read-only.</summary>
		public virtual bool IsReadOnly {get {return false;}}
		
		/// <summary>Gets value indicating whether the collection is synchronized.</summary>
		public bool IsSynchronized {get {return false;}}
		
		/// <summary>Gets or sets value indicating whether the collection only accepts unique items.</summary>
		/// <exception cref="InvalidOperationException">Property value cannot be changed to <see langword="true"/> if the collection contains duplicates.</exception>
		/// <remarks>
		///    <para>The default value of this property is <see langword="false"/>. When the value of this property is changed from <see langword="false"/> to <see langword="true"/>, the contents of the collection will be scanned for duplicate elements. If duplicates are found, <see cref="InvalidOperationException"/> is thrown.</para>
		///    <para>Subsequent change of this property from <see langword="true"/> to <see langword="false"/> has no effect on duplicate elements already existing within the collection.</para>
		/// </remarks>
		public virtual bool IsUnique
		{
			get {return _data.IsUnique;}
			set
			{
				// Setting the same value again is a no-op, so the duplicate scan only runs on a
				// change from false to true.
				if (value == _data.IsUnique) {return;}
				if (value) {CheckForDuplicates();}
				_data.IsUnique = value;
			}
		}
		
		/// <summary>Gets or sets a <see cref="DissectionResult3"/> object at the specified index.</summary>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> must be less than <see cref="Count"/>.</exception>
		/// <exception cref="BaseNotSupportedException">Property set value cannot be duplicate if <see cref="IsUnique"/> property is <see langword="true"/>.</exception>
		public virtual DissectionResult3 this[int index]
		{
			get
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if (index >= _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				return _data.Items[index];
			}
			set
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if (index >= _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				if (_data.IsUnique) {RejectDuplicate(value, index);}
				_data.Items[index] = value;
			}
		}
		
		object IList.this[int index]
		{
			get {return this[index];}
			set {this[index] = (DissectionResult3)value;}
		}
		
		/// <summary>Gets an object that can be used to synchronize access the collection.</summary>
		public object SyncRoot {get {return _data;}}

		/// <summary>Inserts a specified object at the end of the collection.</summary>
		/// <param name="value">The object to add to the collection.</param>
		/// <returns>The zero-based index of the object in the collection.</returns>
		/// <exception cref="BaseNotSupportedException">Argument <paramref name="value"/> cannot be duplicate if <see cref="IsUnique"/> property is <see langword="true"/>.</exception>
		public virtual int Add(DissectionResult3 value)
		{
			if (_data.IsUnique) {RejectDuplicate(value);}
			int index = _data.Count;
			// The array only grows when it is exactly full.
			if (index == _data.Items.Length) {_data.EnsureCapacity(index + 1);}
			_data.Items[index] = value;
			// The post-increment returns the index the item was stored at, which is the old Count.
			return _data.Count++;
		}
		
		int IList.Add(object value)
		{
			return Add((DissectionResult3)value);
		}
		
		/// <summary>Copies the contents of a specified collection to the end of the current collection.</summary>
		/// <param name="collection">The instance of <see cref="DissectionResult3List"/> from which the elements are copied.</param>
		/// <exception cref="BaseArgumentNullException">Argument <paramref name="collection"/> cannot be <see langword="null"/>.</exception>
		public virtual void AddRange(DissectionResult3List collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			AddCollection(collection._data.Items, collection.Count);
		}
		
		/// <summary>Copies the contents of a specified array to the end of the current collection.</summary>
		/// <param name="array">The array of <see cref="DissectionResult3"/> objects from which the elements are copied.</param>
		/// <exception cref="BaseArgumentNullException">Argument <paramref name="array"/> cannot be <see langword="null"/>.</exception>
		public virtual void AddRange(DissectionResult3[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}
			AddCollection(array, array.Length);
		}

		/// <summary>Searches the collection for a value using binary search algorithm, and returns the zero-based index of the  collection of indexes of the entire collection.</summary>
		/// <param name="value">The object value to search for.</param>
		/// <param name="comparer">The implementation of the <see cref="IComparer"/> interface which is used to compare the value of a specified element to the value of the specified object. If <see langword="null"/> is specified for this parameter, the default comparer is used.</param>
		/// <returns>The zero-based index of the value if found in the collection; otherwise, negative value.</returns>
		public int BinarySearch(DissectionResult3 value, IComparer comparer)
		{
			// Binary search results are only meaningful if the used part of the list is sorted by
			// the same comparer; Count bounds the search so unused slots are never compared.
			return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}
		
		/// <summary>Searches the collection for a value using binary search algorithm, and returns the zero-based index of the  collection within a specified range of indexes of the collection.</summary>
		/// <param name="index">The zero-based index at which to begin the search.</param>
		/// <param name="count">The number of elements to search.</param>
		/// <param name="value">The object value to search for.</param>
		/// <param name="comparer">The implementation of the <see cref="IComparer"/> interface which is used to compare the value of a specified element to the value of the specified object. If <see langword="null"/> is specified for this parameter, the default comparer is used.</param>
		/// <returns>The zero-based index of the value if found in the collection; otherwise, negative value.</returns>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="count"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentException">Arguments <paramref name="index"/> and <paramref name="count"/> denote invalid range of elements.</exception>
		public int BinarySearch(int index, int count, DissectionResult3 value, IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			// The range must lie inside the used items, so unused slots beyond Count are never
			// searched.
			if (index + count > _data.Count)
			{
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}
		
		/// <summary>Removes all objects from the collection.</summary>
		public virtual void Clear()
		{
			if (_data.Count == 0) {return;}
			// Only the used slots are cleared; the capacity is kept for reuse.
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}
		
		/// <summary>Creates and returns a copy of the collection.</summary>
		/// <returns>A new instance of <see cref="DissectionResult3List"/> that is a copy of the collection.</returns>
		public virtual object Clone()
		{
			DissectionResult3List collection = new DissectionResult3List(_data.Count);
			// The new list holds the same item references, so item changes show through both
			// lists; Copy clones the items instead.
			Array.Copy(_data.Items, 0, collection._data.Items, 0, _data.Count);
			collection._data.Count = _data.Count;
			// Uniqueness carries over to the clone; Copy does not carry it, so a copy always
			// starts non-unique.
			collection._data.IsUnique = _data.IsUnique;
			return collection;
		}
		
		/// <summary>Determines whether the collection contains a specific object.</summary>
		/// <param name="value">The object which is checked by the method.</param>
		/// <returns><see langword="true"/> if the collection contains the specified object; otherwise, <see langword="false"/>.</returns>
		public bool Contains(DissectionResult3 value)
		{
			return IndexOf(value) >= 0;
		}
		
		bool IList.Contains(object value)
		{
			return Contains((DissectionResult3)value);
		}

		/// <summary>Creates a deep copy of the whole collection including items.</summary>
		/// <returns>The instance of <see cref="DissectionResult3List"/> that is the deep copy.</returns>
		public DissectionResult3List Copy()
		{
			int _count = _data.Count;
			DissectionResult3List collection = new DissectionResult3List(_count);
			DissectionResult3[] _items = _data.Items;
			DissectionResult3[] items = collection._data.Items;
			for (int i = 0; i < _count; i++)
			{
				// Null slots stay null in the copy rather than being cloned.
				if (_items[i] != null)
				{
					items[i] = (DissectionResult3)_items[i].Clone();
				}
			}
			collection._data.Count = _count;
			return collection;
		}
		
		/// <summary>Copies items to a specified array.</summary>
		/// <param name="array">The target array.</param>
		public void CopyTo(DissectionResult3[] array)
		{
			((ICollection)this).CopyTo(array, 0);
		}
		
		/// <summary>Copies items to a specified array, starting at a particular target array's index.</summary>
		/// <param name="array">The target array.</param>
		/// <param name="arrayIndex">The zero-based index in the target array at which an item from the collection is copied to the array.</param>
		public void CopyTo(DissectionResult3[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}
		
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}
		
		/// <summary>Returns an enumerator that enables enumeration of all objects in the collection.</summary>
		/// <returns>An instance of <see cref="IDissectionResult3Enumerator"/> used to enumerate the collection's items.</returns>
		public IDissectionResult3Enumerator GetEnumerator()
		{
			return new Enumerator(_data);
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}
		
		/// <summary>Searches for the specified <see cref="DissectionResult3"/> and returns the zero-based index of the first occurrence within the entire collection.</summary>
		/// <param name="value">The object to locate in the collection.</param>
		/// <returns>The zero-based index of the first occurrence of <paramref name="value"/> within the entire collection, if found; otherwise, -1.</returns>
		public int IndexOf(DissectionResult3 value)
		{
			int index = _data.Count;
			DissectionResult3[] items = _data.Items;
			// Null items are allowed and are found by a separate scan, so == is never called with
			// a null left operand.
			if (value == null)
			{
				for (int i = 0; i < index; i++)
				{
					if (items[i] == null) {return i;}
				}
				return -1;
			}
			for (int i = 0; i < index; i++)
			{
				// Equality here uses the == operator for the item type, which may be reference or
				// value equality depending on how that type defines it; Contains, Remove and the
				// uniqueness checks all follow the same rule.
				if (value == items[i]) {return i;}
			}
			return -1;
		}
		
		int IList.IndexOf(object value)
		{
			return IndexOf((DissectionResult3)value);
		}

		/// <summary>Inserts a specified object into the collection at the specified index.</summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The object to insert.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> cannot exceed <see cref="Count"/>.</exception>
		/// <exception cref="BaseNotSupportedException">Argument <paramref name="value"/> cannot be duplicate if <see cref="IsUnique"/> property is <see langword="true"/>.</exception>
		public virtual void Insert(int index, DissectionResult3 value)
		{
			int count = _data.Count;
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index > count)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			}
			if (_data.IsUnique) {RejectDuplicate(value);}
			// Growth happens before the shift so the move of count - index items always has a free
			// slot at the end.
			if (count == _data.Items.Length) {_data.EnsureCapacity(count + 1);}
			if (index < count)
			{
				// Items from index onward move up one place, opening a gap; inserting at Count
				// skips the move and acts like Add.
				Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
			}
    		_data.Items[index] = value;
		    _data.Count++;
		}
		
		void IList.Insert(int index, object value)
		{
			Insert(index, (DissectionResult3)value);
		}
		
		/// <summary>Creates read-only instance of <see cref="DissectionResult3List"/> type.</summary>
		/// <param name="collection">The instance of <see cref="DissectionResult3List"/> from which read-only collection is created.</param>
		/// <returns>The newly created instance of <see cref="DissectionResult3List"/> that is read-only collection.</returns>
		/// <exception cref="BaseArgumentNullException">Argument <paramref name="collection"/> cannot be <see langword="null"/>.</exception>
		public static DissectionResult3List ReadOnly(DissectionResult3List collection)
		{
			if (collection == null) {throw new BaseArgumentNullException("collection");}
			return new ReadOnlyList(collection._data);
		}

		/// <summary>Removes the first occurrence of a specific object from the collection.</summary>
		/// <param name="value">The object to remove from the collection.</param>
		/// <exception cref="BaseNotSupportedException">This collection has a fixed size.</exception>
		/// <exception cref="BaseNotSupportedException">The collection is read-only.</exception>
		public void Remove(DissectionResult3 value)
		{
			int index = IndexOf(value);
			if (index >= 0)
			{
				RemoveAt(index);
			}
		}
		
		void IList.Remove(object value)
		{
			Remove((DissectionResult3)value);
		}
		
		/// <summary>Removes the object at the specified index from the collection.</summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> must be less than <see cref="Count"/>.</exception>
		public virtual void RemoveAt(int index)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index >= _data.Count)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}
			// Count is decremented first so that index_ is the old last slot; items after the
			// removed one shift down by one, for example removing index 1 of 4 moves slots 2 and 3
			// to 1 and 2.
			int index_ = --_data.Count;
			DissectionResult3[] items = _data.Items;
			if (index < index_) {Array.Copy(items, index + 1, items, index, index_ - index);}
			// The vacated last slot is cleared so the array keeps no stale reference and slots
			// past Count stay null.
			items[index_] = null;
		}
		
		/// <summary>Removes a range of objects from the collection.</summary>
		/// <param name="index">The zero-based index of the range of objects to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="count"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentException">Arguments <paramref name="index"/> and <paramref name="count"/> denote invalid range of elements.</exception>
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
			if (index + count > _data.Count)
			{
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			if (count == 0) {return;}
			// After shrinking Count, the tail starting at index + count moves down to index; for
			// example removing 2 items at index 1 from 5 moves slots 3 and 4 to 1 and 2, then
			// clears slots 3 and 4.
			_data.Count -= count;
			if (index < _data.Count)
			{
				Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
			}
    		// Clearing the freed tail keeps every slot past Count null.
    		Array.Clear(_data.Items, _data.Count, count);
		}
		
		/// <summary>Reverses the contents of the collection.</summary>
		public virtual void Reverse()
		{
			if (_data.Count <= 1) {return;}
			Array.Reverse(_data.Items, 0, _data.Count);
		}
		
		/// <summary>Reverses the contents of the collection within specified range.</summary>
		/// <param name="index">The zero-based index of the first element to reverse.</param>
		/// <param name="count">The number of elements to reverse.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="count"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentException">Arguments <paramref name="index"/> and <paramref name="count"/> denote invalid range of elements.</exception>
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
			if (index + count > _data.Count)
			{
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			// A range of zero or one item is already in reverse order.
			if (count <= 1 || _data.Count <= 1) {return;}
			Array.Reverse(_data.Items, index, count);
		}
		
		/// <summary>Sorts the elements in the collection.</summary>
		public virtual void Sort()
		{
			if (_data.Count <= 1) {return;}
			Array.Sort(_data.Items, 0, _data.Count);
		}
		
		/// <summary>Sorts the elements in the collection using the specified comparer.</summary>
		/// <param name="comparer">The implementation of the <see cref="IComparer"/> interface which is used to compare values. If <see langword="null"/> is specified for this parameter, the default comparer is used.</param>
		public virtual void Sort(IComparer comparer)
		{
			if (_data.Count <= 1) {return;}
			Array.Sort(_data.Items, 0, _data.Count, comparer);
		}
		
		/// <summary>Sorts the elements in the collection using the user-supplied comparer.</summary>
		/// <param name="index">The starting index of the range to sort.</param>
		/// <param name="count">The number of elements to sort.</param>
		/// <param name="comparer">The implementation of the <see cref="IComparer"/> interface which is used to compare values. If <see langword="null"/> is specified for this parameter, the default comparer is used.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="index"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentOutOfRangeException">Argument <paramref name="count"/> cannot be negative.</exception>
		/// <exception cref="BaseArgumentException">Arguments <paramref name="index"/> and <paramref name="count"/> denote invalid range of elements.</exception>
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
			if (index + count > _data.Count)
			{
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			// A range of zero or one item is already sorted.
			if (count <= 1 || _data.Count <= 1) {return;}
			Array.Sort(_data.Items, index, count, comparer);
		}
		
		/// <summary>Copies the elements of the collection to a new array of <see cref="DissectionResult3"/> objects.</summary>
		/// <returns>An array of <see cref="DissectionResult3"/> objects containing copies of the elements of the collection.</returns>
		public DissectionResult3[] ToArray()
		{
			DissectionResult3[] items = new DissectionResult3[_data.Count];
			Array.Copy(_data.Items, items, _data.Count);
			return items;
		}

		/// <summary>Sets the capacity of the collection to the actual number of items in the collection.</summary>
		/// <remarks>This method can be used to minimize the collection's memory overhead if no new items are to be added. Calling this method has no effect if the current capacity equals count already.</remarks>
		public virtual void TrimToSize()
		{
			_data.SetCapacity(_data.Count);
		}

		/// <exclude/>
		#pragma warning disable 702
		public Poly3List CreatePolygons()
		{
			Poly3List idL = new Poly3List();
			// Each item's polygons are appended in list order; a null item would throw here.
			foreach (DissectionResult3 item in this)
			{
				idL.AddRange(item.CreatePolygons());
			}
			return idL;
		}
		#pragma warning restore 702

		private void AddCollection(DissectionResult3[] items, int count)
		{
			if (count == 0) {return;}
			// Only the first count slots of the source array are checked (when the source is
			// another list its unused slots are not), against the items held here and against the
			// earlier items of the same batch.
			if (_data.IsUnique) {for (int i = 0; i < count; i++) {RejectDuplicate(items[i]);
				for (int j = 0; j < i; j++) {if (items[j] == items[i]) {throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");}}}}
			// Capacity is grown once for the whole batch rather than per item.
			if (_data.Count + count > _data.Items.Length) {_data.EnsureCapacity(_data.Count + count);}
			Array.Copy(items, 0, _data.Items, _data.Count, count);
			_data.Count += count;
		}

		private void CheckForDuplicates()
		{
			DissectionResult3[] items = _data.Items;
			// Walking from the end, each item is compared with the first index of an equal item; a
			// smaller index means an earlier copy exists. Index 0 needs no check since nothing
			// comes before it.
			for (int i = _data.Count - 1; i > 0; i--)
			{
				if (IndexOf(items[i]) < i)
				{
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}

		private void RejectDuplicate(DissectionResult3 value)
		{
			if (IndexOf(value) >= 0)
			{
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}
		
		private void RejectDuplicate(DissectionResult3 value, int index)
		{
			int _index = IndexOf(value);
			// The slot being overwritten is allowed to hold the same value, so writing an item
			// back to its own index does not count as a duplicate.
			if (_index >= 0 && _index != index)
			{
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		// encapsulated collection data
		[Serializable]
		private sealed class CollectionData
		{
			// 'default' capacity
			[NineRays.Obfuscator.NotObfuscate]
			public const int DefaultCapacity = 16;

			// item data section
			[NineRays.Obfuscator.NotObfuscate]
			public DissectionResult3[] Items;

			// item count section
			[NineRays.Obfuscator.NotObfuscate]
			public int Count;

			// duplicate item section
			[NineRays.Obfuscator.NotObfuscate]
			public bool IsUnique;

			// checks target array
			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null)
				{
					throw new BaseArgumentNullException("array");
				}
				if (array.Rank > 1)
				{
					throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
				}
				// Copying an empty list to index 0 always succeeds, even into a zero-length array,
				// where the later bounds checks would otherwise throw.
				if (arrayIndex == 0 && Count == 0) {return;}
				if (arrayIndex < 0)
				{
					throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}
				if (arrayIndex >= array.Length)
				{
					throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
				}
				// The target needs at least Count free slots from arrayIndex; for example 3 items
				// into a length-5 array fit from index 2 but not from index 3.
				if (Count > array.Length - arrayIndex)
				{
					throw new BaseArgumentException("Argument section must be large enough for collection.", "array");
				}
			}

			// ensures capacity
			public void EnsureCapacity(int minimum)
			{
				// Growth doubles the current length, or starts at DefaultCapacity from an empty
				// array; for example a full array of 16 grows to 32, and adding 40 items to 16
				// grows straight to 56 because doubling would fall short.
				int capacity = (Items.Length == 0 ? DefaultCapacity : Items.Length * 2);
				if (capacity < minimum) {capacity = minimum;}
				SetCapacity(capacity);
			}

			// sets capacity
			public void SetCapacity(int capacity)
			{
				// Setting capacity to zero still allocates DefaultCapacity slots, so Capacity
				// reads 16 afterwards and Add never indexes into an empty array.
				if (capacity == Items.Length) {return;}
				if (capacity == 0)
				{
					Items = new DissectionResult3[DefaultCapacity];
					return;
				}
				DissectionResult3[] items = new DissectionResult3[capacity];
				// Only the first Count slots are copied; slots past Count are always null, so
				// nothing is lost.
				Array.Copy(Items, items, Count);
				Items = items;
			}
		}
		
		// default enumerator class
		[Serializable]
		private sealed class Enumerator : IDissectionResult3Enumerator, IEnumerator
		{
			private readonly CollectionData _data; // collection
			private int _count; // item count
			private int _index; // item index
			
			internal Enumerator(CollectionData data)
			{
				_data = data;
				// The count taken here is what MoveNext compares against; a change that leaves
				// Count the same, such as setting an item, Sort or Reverse, does not invalidate
				// the enumerator.
				_count = data.Count;
				_index = -1;
			}
			
			public DissectionResult3 Current
			{
				get
				{
					// Current checks against the live Count, so it throws before the first
					// MoveNext and after the last one.
					if (_index < 0 || _index >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return _data.Items[_index];
				}
			}
			
			object IEnumerator.Current {get {return Current;}}
			
			public bool MoveNext()
			{
				if (_count != _data.Count)
				{
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}
				return ++_index < _count;
			}
			
			public void Reset()
			{
				// Reset takes the current Count again, so an enumerator invalidated by a change
				// becomes usable after Reset.
				_count = _data.Count;
				_index = -1;
			}
		}
		
		// read-only collection class
		private sealed class ReadOnlyList : DissectionResult3List
		{
			/// <summary>
			/// The wrapper reuses the given data rather than copying it, so it always reflects
			/// later changes made through the original list.
			/// </summary>
			public ReadOnlyList(CollectionData data) : base(data) {}
			
			public override int Capacity
			{
				get {return base.Capacity;}
				set {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			}
			
			public override bool IsFixedSize {get {return true;}}
			
			public override bool IsReadOnly {get {return true;}}
			
			public override bool IsUnique
			{
				get {return base.IsUnique;}
				set {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			}
			
			public override DissectionResult3 this[int index]
			{
				get {return base[index];}
				set {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			}
			
			public override int Add(DissectionResult3 value)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			
			public override void AddRange(DissectionResult3List collection)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			
			public override void AddRange(DissectionResult3[] array)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			
			public override void Clear()
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
			
			public override object Clone()
			{
				// The base clone copies the items into new storage, so the returned read-only list
				// no longer follows the original.
				DissectionResult3List collection = (DissectionResult3List)base.Clone();
				return new ReadOnlyList(collection._data);
			}
			
			public override void Insert(int index, DissectionResult3 value)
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
	}
}
