using System;
using System.Collections;
using System.ComponentModel;
using System.Text;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// A strongly typed list of <see cref="ILoader"/> objects.
	/// </summary>
	[Serializable]
	public class LoaderList : ILoaderList, ILoaderCollection, IList, ICollection, IEnumerable, ICloneable
	{
		[global::NineRays.Obfuscator.NotObfuscate]
		private readonly Data _data;

		#region Construction and destruction

		/// <summary>
		/// Constructor for internal use only.
		/// </summary>
		private LoaderList(Data data)
		{
			// Used only by ReadOnlyLoaderList. The wrapper shares this Data object and does not
			// copy it.
			_data = data;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoaderList"/> class that is empty and has the default initial capacity.
		/// </summary>
		public LoaderList()
		{
			_data = new Data();
			_data.Items = new ILoader[Data.DefaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoaderList"/> class that is empty and has the specified initial capacity.
		/// </summary>
		/// <param name="capacity">The initial number of elements that the collection can contain.</param>
		public LoaderList(int capacity)
		{
			// Argument validation
			if (capacity < 0)
				throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			
			_data = new Data();
			_data.Items = new ILoader[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoaderList"/> class containing the elements of the specified source collection.
		/// </summary>
		/// <param name="collection">A <see cref="LoaderList"/> from which the elements are copied.</param>
		public LoaderList(LoaderList collection)
		{
			// Argument validation
			if (collection == null)
				throw new BaseArgumentNullException("collection");

			_data = new Data();
			_data.Items = new ILoader[collection.Count];
			// A new Data has IsUnique false, so the copy never checks items for duplicates.
			InitializeWithoutValidation(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LoaderList"/> class
		/// that contains elements copied from the specified array.
		/// </summary>
		/// <param name="array">The array whose elements are copied to the new collection.</param>
		public LoaderList(ILoader[] array)
		{
			// Argument validation
			if (array == null)
				throw new BaseArgumentNullException("array");

			// Initialization
			_data = new Data();
			_data.Items = new ILoader[array.Length];
			InitializeWithoutValidation(array, array.Length);
		}

		#endregion

		#region ICollectionPropExt Members

		/// <summary>
		/// Gets or sets the number of elements that the <see cref="LoaderList"/> can contain.
		/// </summary>
		public virtual int Capacity
		{
			get
			{
				return _data.Items.Length;
			}
			set
			{
				// Argument validation
				if (value < _data.Count)
					throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");

				_data.SetCapacity(value);
			}
		}

		#endregion

		#region ICollection Members

		/// <summary>
		/// Gets the number of elements actually contained in the <see cref="LoaderList"/>.
		/// </summary>
		public int Count
		{
			get
			{
				return _data.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection has a fixed size.
		/// </summary>
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the <see cref="LoaderList"/> is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the collection only contains unique items.
		/// </summary>
		/// <exception cref="InvalidOperationException">The collection already contains duplicate elements.</exception>
		public virtual bool IsUnique
		{
			get { return _data.IsUnique; }
			set
			{
				// Shortcut
                if (value == _data.IsUnique)
                    return;

				// Check list before changing
                if (value)
                	CheckNoItemContainedMoreThanOnce();

                _data.IsUnique = value;
			}
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		public virtual ILoader this[int index]
		{
			get
			{
				// Argument validation
				if (index < 0)
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				if (index >= _data.Count)
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

				return _data.Items[index];
			}
			set
			{
				// Argument validation
				if (index < 0)
					throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				if (index >= _data.Count)
					throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

                // Item validation
                if (_data.IsUnique)
                	EnsureItemIsUnique(value, index);

				_data.Items[index] = value;
			}
		}
		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (ILoader)value; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="LoaderList"/>.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return _data;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Adds an object to the end of the <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="value">The <see cref="ILoader"/> to be added to the end of the <see cref="LoaderList"/>.</param>
		/// <returns>The <see cref="LoaderList"/> index at which the value has been added, or -1 if a loader with the same name exists.</returns>
		public virtual int Add(ILoader value)
		{
			// Duplicate loader names are rejected with -1 before the IsUnique check runs. A null
			// value throws NullReferenceException here.
			ILoader existing = this.FindLoader(value.Name);
            if(existing != null)
            {
            	return -1;
            }

            // Item validation
            if (_data.IsUnique)
            	EnsureItemIsUnique(value);

  			int index = _data.Count;
			// Grows only when full. EnsureCapacity doubles the size, for example 16 slots become
			// 32.
			if (index == _data.Items.Length)
				_data.EnsureCapacity(index + 1);

			_data.Items[index] = value;
			// Returns the index the item went into, then increments Count.
			return _data.Count++;
		}
		int IList.Add(object value)
		{
			return this.Add((ILoader)value);
		}

		/// <summary>
		/// Adds the elements of a <see cref="LoaderList"/> to the end of the <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="collection">The <see cref="LoaderList"/> whose elements should be added to the end of the <see cref="LoaderList"/>.</param>
		public virtual void AddRange(LoaderList collection)
		{
			// Argument validation
			if (collection == null)
				throw new BaseArgumentNullException("collection");

			// This path skips the name check in Add, so loaders with the same name can enter the
			// list this way.
			InitializeWithoutValidation(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Adds the elements of an <see cref="ILoader"/> array to the end of the <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="array">The <see cref="ILoader"/> array whose elements should be added to the end of the <see cref="LoaderList"/>.</param>
		public virtual void AddRange(ILoader[] array)
		{
			// Argument validation
			if (array == null)
				throw new BaseArgumentNullException("array");

			InitializeWithoutValidation(array, array.Length);
		}

		/// <overloads>
		/// Searches the entire sorted <see cref="LoaderList"/> for an element using the specified comparer
		/// and returns the zero-based index of the element.
		/// </overloads>
		/// <summary>
		/// Searches the entire sorted <see cref="LoaderList"/> for an element using the
		/// specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <param name="value">The <see cref="ILoader"/> to locate. The value can be null.</param>
		/// <param name="comparer"><para>The <see cref="IComparer"/> implementation to use when comparing elements,
		/// or null to use the <see cref="IComparable"/> implementation of each element.</para></param>
		/// <returns>The zero-based index of value in the sorted <see cref="LoaderList"/>,
		/// if value is found; otherwise, a negative number.</returns>
		public int BinarySearch(ILoader value, IComparer comparer)
		{
			// Searches only the live range. The list must already be sorted with the same
			// comparer, or the result is meaningless.
			return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}

		/// <summary>
		/// Searches a section of the sorted <see cref="LoaderList"/> for an element using the
		/// specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to search.</param>
		/// <param name="count">The length of the range to search.</param>
		/// <param name="value">The <see cref="ILoader"/> to locate. The value can be null.</param>
		/// <param name="comparer"><para>The <see cref="IComparer"/> implementation to use when comparing elements,
		/// or null to use the <see cref="IComparable"/> implementation of each element.</para></param>
		/// <returns>The zero-based index of value in the sorted <see cref="LoaderList"/>,
		/// if value is found; otherwise, a negative number.</returns>
		public int BinarySearch(int index, int count, ILoader value, IComparer comparer)
		{
			// Argument validation
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");

			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}

		/// <summary>
		/// Removes all elements from the <see cref="LoaderList"/>.
		/// </summary>
		public virtual void Clear()
		{
			// Shortcut
			if (_data.Count == 0)
				return;

			// Clears the references so loaders can be collected. Capacity is kept.
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the <see cref="LoaderList"/>.
		/// </summary>
		/// <returns>A shallow copy of the <see cref="LoaderList"/>.</returns>
		public virtual object Clone()
		{
			LoaderList list = new LoaderList(_data.Count);
			// Shallow copy: both lists refer to the same loader objects.
			Array.Copy(_data.Items, 0, list._data.Items, 0, _data.Count);
			list._data.Count = _data.Count;

            // IsUnique is copied after the items, so copying runs no uniqueness check. The source
            // already satisfied it.
            list._data.IsUnique = _data.IsUnique;
			return list;
		}

		/// <summary>
		/// Determines whether an element is in the <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="value">The <see cref="ILoader"/> to locate in the <see cref="LoaderList"/>. The value can be null.</param>
		/// <returns>true if value is found in the <see cref="LoaderList"/>; otherwise, false.</returns>
		public bool Contains(ILoader value)
		{
			// If value is not in the list, IndexOf() will return -1 in which case we'll return false
			return this.IndexOf(value) >= 0;
		}
		bool IList.Contains(object value)
		{
			return this.Contains((ILoader)value);
		}

		/// <overloads>Copies the entire <see cref="LoaderList"/> to a compatible one-dimensional array.</overloads>
		/// <summary>
		/// Copies the entire <see cref="LoaderList"/> to a compatible one-dimensional <see cref="ILoader"/> array, starting at the beginning of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="ILoader"/> array that is the destination of the elements copied from <see cref="LoaderList"/>.</param>
		public void CopyTo(ILoader[] array)
		{
			this.CopyTo(array, 0);
		}

		/// <summary>
		/// Copies the entire <see cref="LoaderList"/> to a compatible one-dimensional <see cref="ILoader"/> array, starting at the specified index of the target array.
		/// </summary> 
		/// <param name="array">The one-dimensional <see cref="ILoader"/> array that is the destination of the elements copied from <see cref="LoaderList"/>.</param>
		/// <param name="arrayIndex">The zero-based index in the <paramref name="array"/> at which copying begins.</param>
		public void CopyTo(ILoader[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			this._data.CheckTargetArray(array, arrayIndex);
			// Copies only Count items. The items are not cloned.
			Array.Copy(this._data.Items, 0, array, arrayIndex, _data.Count);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the <see cref="LoaderList"/>.
		/// </summary>
		/// <returns>An <see cref="ILoaderEnumerator"/> for the entire <see cref="LoaderList"/>.</returns>
		public ILoaderEnumerator GetEnumerator()
		{
			// The enumerator shares Data, so it sees changes made after it was created.
			return new Enumerator(_data);
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		/// <summary>
		/// Searches the <see cref="LoaderList"/> for a value and returns the zero-based index of
		/// the first occurrence within the entire <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="value">The <see cref="ILoader"/> to locate. The value can be null.</param>
		/// <returns>The zero-based index of the first occurrence of value within the list,
		/// if found; otherwise, -1.</returns>
		public int IndexOf(ILoader value)
		{
			int count = _data.Count;
			ILoader[] items = _data.Items;
			if (value == null)
			{
				for (int index = 0; index < count; index++)
				{
					if (items[index] == null)
						return index;
				}
				return -1;
			}
			for (int index = 0; index < count; index++)
			{
				// Compares by reference, not with Equals. Two distinct loaders with the same name
				// are not found as equal.
				if (value == items[index])
					return index;
			}
			return -1;
		}
		int IList.IndexOf(object value)
		{
			return this.IndexOf((ILoader)value);
		}

		/// <summary>
		/// Inserts an element into the <see cref="LoaderList"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the new element should be inserted.</param>
		/// <param name="value">The <see cref="ILoader"/> to insert. The value can be null.</param>
		public virtual void Insert(int index, ILoader value)
		{
			int count = _data.Count;
			// Argument validation
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (index > count)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");

            // Item validation
            if (_data.IsUnique)
            	EnsureItemIsUnique(value);

			// The array grows before the shift so that the Array.Copy below has room for one more
			// item.
			if (count == _data.Items.Length)
				_data.EnsureCapacity(count + 1);

			// Shifts the tail up one slot. Copying within the same array is supported by
			// Array.Copy for overlapping ranges.
			if (index < count)
				Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);

			_data.Items[index] = value;
			_data.Count++;
		}
		void IList.Insert(int index, object value)
		{
			this.Insert(index, (ILoader)value);
		}

		/// <summary>
		/// Returns a read-only <see cref="LoaderList"/> wrapper for the specified list.
		/// </summary>
		/// <param name="collection">The <see cref="LoaderList"/> to wrap.</param>
		/// <returns>The created read-only <see cref="LoaderList"/> wrapper.</returns>
		public static LoaderList ReadOnly(LoaderList collection)
		{
			// Argument validation
			if (collection == null)
				throw new BaseArgumentNullException("collection");

			// The wrapper shares Data, so later changes to the original list show through it.
			return new ReadOnlyLoaderList(collection._data);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="value">The <see cref="ILoader"/> to remove from the <see cref="LoaderList"/>.</param>
		/// <remarks>The element value can be null.</remarks>
		public void Remove(ILoader value)
		{
			int index = this.IndexOf(value);
			if (index >= 0)
				this.RemoveAt(index);
		}
		void IList.Remove(object value)
		{
			this.Remove((ILoader)value);
		}

		/// <summary>
		/// Removes the element at the specified index of the <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public virtual void RemoveAt(int index)
		{
			// Argument validation
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (index >= _data.Count)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

			// Count is decremented first, so count now indexes the old last slot, which is nulled
			// after the shift.
			int count = --_data.Count;
			ILoader[] items = _data.Items;
			if (index < count)
				Array.Copy(items, index + 1, items, index, count - index);
			items[count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		public virtual void RemoveRange(int index, int count)
		{
			// Argument validation
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");

			// Shortcut
			if (count == 0)
				return;

			// For example, Count 10, index 2, count 3: Count becomes 7, items 5..9 move to 2..6,
			// and slots 7..9 are cleared.
			_data.Count -= count;
			if (index < _data.Count)
				Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);

			Array.Clear(_data.Items, _data.Count, count);
		}

		/// <overloads>Reverses the order of the elements in the entire <see cref="LoaderList"/> or in a portion of it.</overloads>
		/// <summary>
		/// Reverses the order of the elements in the entire <see cref="LoaderList"/>.
		/// </summary>
		public virtual void Reverse()
		{
			// Shortcut
			if (_data.Count > 1)
				Array.Reverse(_data.Items, 0, _data.Count);
		}

		/// <summary>
		/// Reverses the order of the elements in a range of elements in the <see cref="LoaderList"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		public virtual void Reverse(int index, int count)
		{
			// Argument validation
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");

			// Shortcut
			if (count > 1 && _data.Count > 1)
				Array.Reverse(_data.Items, index, count);
		}

		/// <overloads>Sorts the elements in the entire <see cref="LoaderList"/> or in a portion
		/// of it using the <see cref="IComparable"/> implementation of each
		/// element or using the specified <see cref="IComparer"/>.</overloads>
		/// <summary>
		/// Sorts the elements in the entire <see cref="LoaderList"/>
		/// using the <see cref="IComparable"/> implementation of each element.
		/// </summary>
		/// <exception cref="NotSupportedException">The <see cref="IsReadOnly">IsReadOnly</see> property is true.</exception>
		public virtual void Sort()
		{
			// Shortcut
			if (_data.Count > 1)
				Array.Sort(_data.Items, 0, _data.Count);
		}

		/// <summary>
		/// Sorts the elements in the entire <see cref="LoaderList"/>
		/// using the specified comparer.
		/// </summary>
		/// <param name="comparer"><para>The <see cref="IComparer"/> implementation to use when comparing elements,
		/// or null to use the <see cref="IComparable"/> implementation of each element.</para></param>
		/// <exception cref="NotSupportedException">The <see cref="IsReadOnly">IsReadOnly</see> property is true.</exception>
		public virtual void Sort(IComparer comparer)
		{
			// Shortcut
			if (_data.Count > 1)
				Array.Sort(_data.Items, 0, _data.Count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a section of the <see cref="LoaderList"/>
		/// using the specified comparer.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The length of the range to sort.</param>
		/// <param name="comparer"><para>The <see cref="IComparer"/> implementation to use when comparing elements,
		/// or null to use the <see cref="IComparable"/> implementation of each element.</para></param>
		/// <exception cref="NotSupportedException">The <see cref="IsReadOnly">IsReadOnly</see> property is true.</exception>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			// Argument validation
			if (index < 0)
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");

			// Shortcut
			if (count > 1 && _data.Count > 1)
				Array.Sort(_data.Items, index, count, comparer);
		}

		/// <summary>
		/// Copies the elements of the <see cref="LoaderList"/> to a new <see cref="ILoader"/> array.
		/// </summary>
		/// <returns>An <see cref="ILoader"/> array containing copies of the elements of the <see cref="LoaderList"/>.</returns>
		public ILoader[] ToArray()
		{
			ILoader[] array = new ILoader[_data.Count];
			Array.Copy(_data.Items, array, _data.Count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the <see cref="LoaderList"/>.
		/// </summary>
		public virtual void TrimToSize()
		{
			_data.SetCapacity(_data.Count);
		}
		#endregion

		#region Data

		/// <summary>
		/// This nested class represents the actual data for the encompassing <see cref="LoaderList"/>.
		/// This type exists so that a read-only wrapper could contain a reference to the read-write
		/// data without marking the exposed members as explicit implementations.
		/// </summary>
		/// <remarks>
		/// Explicitly define a copy constructor and Clone() DeepCopy() method if changing any of the members,
		/// otherwise <see cref="LoaderList"/>.Clone() will become broken!
		/// </remarks>
		[global::NineRays.Obfuscator.NotObfuscate]
		[Serializable]
		private sealed class Data
		{
			/// <summary>
			/// Default initial capacity for the internal items array allocated upon construction when no capacity was specified.
			/// </summary>
			[global::NineRays.Obfuscator.NotObfuscate]
			public const int DefaultCapacity = 16;
			/// <summary>
			/// Collection of <see cref="ILoader"/> objects stored in the <see cref="LoaderList"/>.
			/// </summary>
			[global::NineRays.Obfuscator.NotObfuscate]
			public ILoader[] Items;
			/// <summary>
			/// Number of elements stored in the <see cref="LoaderList"/>.
			/// </summary>
			[global::NineRays.Obfuscator.NotObfuscate]
			public int Count;
            /// <summary>
            /// Stores whether the collection only contains unique items.
            /// </summary>
			[global::NineRays.Obfuscator.NotObfuscate]
			public bool IsUnique;

			/// <summary>
			/// Checks the sanity of a target array when copying to it.
			/// </summary>
			/// <param name="array">The target array.</param>
			/// <param name="arrayIndex">The target array index.</param>
			public void CheckTargetArray(Array array, int arrayIndex)
			{
				// Argument validation
				if (array == null)
					throw new BaseArgumentNullException("array");
				if (array.Rank > 1)
					throw new ArgumentException("Argument cannot be multidimensional.", "array");
				// An empty list copied to index 0 is accepted even into a zero-length array,
				// before the index checks run.
				if (arrayIndex == 0 && Count == 0)
					return;
				if (arrayIndex < 0)
					throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				if (arrayIndex >= array.Length)
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
				// For example, Count 3 into an array of length 5 works only with arrayIndex 0, 1
				// or 2.
				if (Count > array.Length - arrayIndex)
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
			}

			/// <summary>
			/// Ensure that at least <paramref name="minimum"/> items can be stored in the internal <see cref="Items"/> array.
			/// </summary>
			/// <param name="minimum">The minimum capacity required.</param>
			public void EnsureCapacity(int minimum)
			{
				// Growth example: a length of 0 becomes 16, a length of 16 becomes 32, and if
				// minimum is larger, minimum is used.
				int newCapacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
				if (newCapacity < minimum)
					newCapacity = minimum;

				SetCapacity(newCapacity);
			}

			/// <summary>
			/// Sets the capacity to the specified value.
			/// </summary>
			/// <param name="capacity">The new capacity.</param>
			public void SetCapacity(int capacity)
			{
				// Shortcut
				if (capacity == Items.Length)
					return;

				// A capacity of 0 gives 16 slots, not an empty array. So TrimToSize on an empty
				// list leaves 16 slots.
				if (capacity == 0)
				{
					Items = new ILoader[DefaultCapacity];
					return;
				}

				ILoader[] newItems = new ILoader[capacity];
				// Only the Count live items are copied. The caller must ensure that capacity >=
				// Count.
				Array.Copy(Items, newItems, Count);
				Items = newItems;
			}
		}

		#endregion

		#region Enumerator class

		/// <summary>
		/// Implements <see cref="ILoaderEnumerator"/> for a <see cref="LoaderList"/>.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : ILoaderEnumerator, IEnumerator
		{
			private readonly Data _data;
			private int _count;
			private int _index;

			internal Enumerator(Data data)
			{
				_data = data;
				// A snapshot of Count, used to detect additions and removals. Replacing an item
				// through the indexer is not detected.
				_count = data.Count;
				_index = -1;
			}

			/// <summary>
			/// Gets the <see cref="ILoader"/> at the current position of the enumerator.
			/// </summary>
			/// <exception cref="InvalidOperationException">The enumerator is positioned
			/// before the first element or after the last element.</exception>
			public ILoader Current
			{
				get
				{
					// This checks the live Count, so Current throws once the list has shrunk below
					// _index.
					if (_index < 0 || _index >= _data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return _data.Items[_index];
				}
			}
			object IEnumerator.Current
			{
				get { return Current; }
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>true if the enumerator was successfully advanced to the next element;
			/// false if the enumerator has passed the end of the collection.</returns>
			/// <exception cref="InvalidOperationException">The collection was modified after the enumerator was created.</exception>
			public bool MoveNext()
			{
				// Only a change in Count invalidates the enumerator.
				if (_count != _data.Count)
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				return ++_index < _count;
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				_count = _data.Count;
				_index = -1;
			}
		}

		/// <summary>
		/// Implements a read-only wrapper around a <see cref="LoaderList"/>.
		/// </summary>		
		private sealed class ReadOnlyLoaderList : LoaderList
		{
			public ReadOnlyLoaderList(Data data)
				: base(data)
			{
			}

			#region ICollectionPropExt Members

			public override int Capacity
			{
				get
				{
					return base.Capacity;
				}
				set
				{
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			#endregion

			#region ICollection Members

			public override bool IsFixedSize
			{
				get
				{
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
				get { return base.IsUnique; }
				set
				{
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override ILoader this[int index]
			{
				get
				{
					return base[index];
				}
				set
				{
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			#endregion

			#region Public methods

			public override int Add(ILoader value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(LoaderList collection)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(ILoader[] array)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override object Clone()
			{
				// Clones into a fresh Data, then wraps it, so the clone is also read-only and no
				// longer shares data with the source.
				LoaderList list = (LoaderList)base.Clone();
				return new ReadOnlyLoaderList(list._data);
			}

			public override void Insert(int index, ILoader value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveAt(int index)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveRange(int index, int count)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Reverse()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Reverse(int index, int count)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(IComparer comparer)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(int index, int count, IComparer comparer)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void TrimToSize()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			#endregion
		}

		#endregion
		
		#region Utility functions

		/// <summary>
		/// This method adds the specified elements without calling any public methods,
		/// which makes it safe to use for internal purposes.
		/// </summary>
		private void InitializeWithoutValidation(ILoader[] array, int count)
		{
			// Shortcut
			if (count == 0)
				return;

			// Copy of AddRange, without any argument validation,
			// to make it safe for usage by other constructors.
			if (_data.IsUnique)
			{
				for (int i = 0; i < count; i++)
				{
					EnsureItemIsUnique(array[i]);
					for (int j = 0; j < i; j++)
						if (array[j] == array[i])
							throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
				}
			}

			// Capacity is grown once for the whole batch, not one item at a time.
			if (_data.Count + count > _data.Items.Length)
				_data.EnsureCapacity(_data.Count + count);

			// Appends after the live items. The source array is not modified.
			Array.Copy(array, 0, _data.Items, _data.Count, count);
			_data.Count += count;
		}

		/// <summary>
		/// Validates that no item is contained twice in the list.
		/// </summary>
		/// <remarks>
		/// This function can only be called to check the list in its entirety.
		/// </remarks>
		private void CheckNoItemContainedMoreThanOnce()
		{
			ILoader[] items = _data.Items;
			// Walks from the end down to index 1. IndexOf returns the first match, so a result
			// below upperIndex means an earlier duplicate exists. Index 0 has nothing before it to
			// check.
			for (int upperIndex = _data.Count - 1; upperIndex > 0; upperIndex--)
			{
				if (IndexOf(items[upperIndex]) < upperIndex)
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
			}
		}

        /// <summary>
        /// Validates the specified item before inserting it into element collection.
        /// </summary>
        /// <param name="item">The item to go into the collection.</param>
        /// <exception cref="NotSupportedException">The specified item is already contained in the collection.</exception>
		private void EnsureItemIsUnique(ILoader item)
		{
			if (IndexOf(item) >= 0)
				throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
		}

        /// <summary>
        /// Makes sure the new item can be set at the specified index position.
        /// </summary>
        /// <param name="item">The new item to set at the specified position.</param>
        /// <param name="index">The index position to check.</param>
        /// <exception cref="NotSupportedException">The new item for the specified index position is already contained in the collection.</exception>
		private void EnsureItemIsUnique(ILoader item, int index)
		{
			int existingIndex = IndexOf(item);
			// Matching the item at its own index is allowed, so setting a slot to the loader it
			// already holds passes.
			if (existingIndex >= 0 && existingIndex != index)
				throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
		}

		#endregion

        #region ILoaderCollection Members

		/// <summary>
		/// Composes the filter string for Open File Dialog from supported files of all loaders in the list.
		/// </summary>
		/// <returns>Filter string.</returns>
		public	string	ComposeOpenFilter()
		{
			int count = _data.Count;
			ILoader[] items = _data.Items;
			// The "all supported" entry comes first, then one entry per file type, then "all
			// files". The result looks like "All|*.bmp;*.png|Bitmap|*.bmp|Png|*.png|All
			// files|*.*", assuming each extension is stored with its leading dot.
			StringBuilder sbAllSupported = new StringBuilder(
				Brivelin.PrilaZo.ResourceHelper.GetString("strAllSupportedFiles"));
			sbAllSupported.Append("|");
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < count; ++i)
			{
				// Null loaders, loaders without types, and types with no extensions are skipped.
				if(items[i] != null && items[i].SupportedFileTypes != null)
				{
					foreach(IFileTypeDescription ftd in items[i].SupportedFileTypes)
					{
						string[] extensions = ftd.Extensions;

						// Some types may reference multiple file types in the same filter.

						if (extensions != null && extensions.Length > 0)
						{
							if (sb.Length > 0)
								sb.Append("|");

							sb.Append(ftd.Description);
							sb.Append("|");
							// Add each extension to the All Supported filter as well
							for (int j = 0; j < extensions.Length; j++)
							{
								// Within one type, extensions are joined with ';', for example
								// "*.jpg;*.jpeg".
								sb.Append(j == 0 ? "*" : ";*");
								sb.Append(extensions[j]);
								sbAllSupported.Append("*");
								sbAllSupported.Append(extensions[j]);
								sbAllSupported.Append(";");
							}
						}
					}
				}
			}
			// Drops the trailing ';' left by the loop. If no extensions were added, the last
			// character is '|' and nothing is removed.
			if(sbAllSupported[sbAllSupported.Length-1]==';')
			{
				sbAllSupported.Remove(sbAllSupported.Length-1, 1);
			}
			sbAllSupported.Append("|");
			sb.Append("|");
			sb.Append(Brivelin.PrilaZo.ResourceHelper.GetString("strAllFilesFilterText"));
			sb.Append("|*.*");
			
			return sbAllSupported.ToString() + sb.ToString();
		}

		/// <summary>
		/// Finds the loader in the list by its name. Returns <b>null</b> if not found.
		/// </summary>
		/// <param name="loaderName">The name of the loader to find.</param>
		public ILoader FindLoader(string loaderName)
		{
			// A null or empty name never matches any loader.
			if(loaderName==null || loaderName.Length==0)
				return null;

			int count = _data.Count;
			ILoader[] items = _data.Items;
			for(int i=0; i<count; ++i)
				if(items[i] != null && items[i].Name == loaderName)
					return items[i];
			return null;
		}

		/// <summary>
		/// Adds a loader to the list if not exists yet.
		/// </summary>
		/// <param name="loader">The instance of the loader to register.</param>
		public void RegisterLoader(ILoader loader)
		{
			if (loader == null) throw new BaseArgumentNullException("loader");

			// If there exists a loader with the same name already, exit.
			if(FindLoader(loader.Name) != null)
				return;

			Add(loader);
		}

		/// <summary>
		/// Removes a loader from the list if found by its name.
		/// </summary>
		/// <param name="loaderName">The name of the loader to find in the list.</param>
		/// <returns>A reference to the removed loader if found or <b>null</b> if there was no loader with such name.</returns>
		public ILoader UnregisterLoader(string loaderName)
		{
			// An empty name is reported as a null argument as well.
			if(loaderName==null || loaderName.Length==0)
				throw new BaseArgumentNullException("loaderName");

			ILoader res;
			if((res = FindLoader(loaderName)) == null)
				return null;

			// Removes by reference the instance that was found, which is the first one with this
			// name.
			Remove(res);
			return res;
		}

		#endregion
	}
}
