using System;
using System.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A collection of elements of type Tristrip3.
	/// </summary>
	[Serializable]
	public class Tristrip3List : ITristrip3List
	{
		/// <summary>
		/// Logic to maintain capacity. Used as a reference type to share data between read-only collection and its source.
		/// </summary>
		[Serializable]
		[NineRays.Obfuscator.NotObfuscate]
		private sealed class Data
		{
			#region Fields

			/// <summary>
			/// The default capacity.
			/// </summary>
			[NineRays.Obfuscator.NotObfuscate]
			public const int DefaultCapacity = 16;

			/// <summary>
			/// The collection items.
			/// </summary>
			[NineRays.Obfuscator.NotObfuscate]
			public Tristrip3[] Items;

			/// <summary>
			/// The number of contained items.
			/// </summary>
			[NineRays.Obfuscator.NotObfuscate]
			public int	Count;

			/// <summary>
			/// Value determining whether duplicate items are allowed.
			/// </summary>
			[NineRays.Obfuscator.NotObfuscate]
			public bool IsUnique;

			#endregion


			#region Methods

			/// <summary>
			/// Validates argument as target array for range.
			/// </summary>
			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if(array == null)
				{
					throw new Brivelin.PrilaZo.BaseArgumentNullException("array");
				}
				if(array.Rank > 1)
				{
					throw new Brivelin.PrilaZo.BaseArgumentException("Argument cannot be multidimensional.", "array");
				}

				// An empty collection may be copied to index zero of any array, including a
				// zero-length one, which the index checks below would otherwise reject.
				if(arrayIndex == 0 && Count == 0)
				{
					return;
				}
				if(arrayIndex < 0)
				{
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}
				if(arrayIndex >= array.Length)
				{
					throw new Brivelin.PrilaZo.BaseArgumentException("Argument must be less than array length.", "arrayIndex");
				}
				// The section from arrayIndex to the end must hold every item. For example, 5
				// items into a 10-slot array need arrayIndex of 5 or less.
				if(Count > array.Length - arrayIndex)
				{
					throw new Brivelin.PrilaZo.BaseArgumentException("Argument section must be large enough for collection.", "array");
				}
			}

			/// <summary>
			/// Ensures new capacity of collection.
			/// </summary>
			public void EnsureCapacity(int minimum)
			{
				// Growth doubles the current length, or starts at DefaultCapacity when the array
				// is empty. For example, 16 full slots plus one Add gives 32; adding 40 items to
				// 16 full slots gives 56, because doubling to 32 is below the minimum of 56.
				int capacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
				if(capacity < minimum)
				{
					capacity = minimum;
				}
				SetCapacity(capacity);
			}

			/// <summary>
			/// Sets new capacity of collection.
			/// </summary>
			public void SetCapacity(int capacity)
			{
				if(capacity == Items.Length)
				{
					return;
				}

				// A requested capacity of zero still allocates DefaultCapacity slots, so
				// TrimToSize on an empty list keeps 16 slots rather than an empty array. Only
				// items below Count are copied when growing or shrinking.
				if(capacity == 0)
				{
					Items = new Tristrip3[DefaultCapacity];
					return;
				}

				Tristrip3[] array = new Tristrip3[capacity];
				Array.Copy(Items, array, Count);
				Items = array;
			}

			#endregion
		}


		#region Fields

		[NineRays.Obfuscator.NotObfuscate]
		private readonly Data _data;

		#endregion


		#region Constructors

		/// <summary>
		/// Shares the given Data rather than copying it, so a read-only wrapper sees every later
		/// change made through its source list.
		/// </summary>
		private Tristrip3List(Data data)
		{
			_data = data;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Tristrip3List"/> class that is empty and has the default initial capacity.
		/// </summary>
		public Tristrip3List()
		{
			_data = new Data();
			_data.Items = new Tristrip3[Data.DefaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Tristrip3List"/> class that is empty and has the specified initial capacity.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Capacity must be non-negative.</exception>
		public Tristrip3List(int capacity)
		{
			if(capacity < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}

			_data = new Data();
			_data.Items = new Tristrip3[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Tristrip3List"/> class that contains elements copied from the specified collection and has sufficient capacity to accommodate the number of elements copied.
		/// </summary>
		/// <exception cref="ArgumentNullException">Collection is a null reference (Nothing in Visual Basic).</exception>
		public Tristrip3List(Tristrip3List collection)
		{
			if(collection == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("collection");
			}

			_data = new Data();
			_data.Items = new Tristrip3[collection.Count];
			// Only the first Count slots of the source are copied; slots past Count are spare
			// capacity.
			InternalAddRange(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Tristrip3List"/> class that contains elements copied from the specified array and has sufficient capacity to accommodate the number of elements copied.
		/// </summary>
		/// <exception cref="ArgumentNullException">Array is a null reference (Nothing in Visual Basic).</exception>
		public Tristrip3List(Tristrip3[] array)
		{
			if(array == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("array");
			}

			_data = new Data();
			_data.Items = new Tristrip3[array.Length];
			InternalAddRange(array, array.Length);
		}

		#endregion


		#region Properties

		/// <summary>
		/// Gets or sets the number of elements that the collection can contain.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Capacity cannot be less than number of collection items.</exception>
		public virtual int Capacity
		{
			get { return _data.Items.Length; }
			set
			{
				if(value < _data.Count)
				{
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				}
				_data.SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets the number of elements contained in the collection.
		/// </summary>
		public int Count
		{
			get { return _data.Count; }
		}

		/// <summary>
		/// Gets a value indicating whether the size of the collection is fixed.
		/// </summary>
		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether duplicate elements are allowed.
		/// </summary>
		/// <exception cref="InvalidOperationException">Collection cannot be set unique because it contains duplicate elements.</exception>
		public virtual bool IsUnique
		{
			get { return _data.IsUnique; }
			set
			{
				if(value == _data.IsUnique)
				{
					return;
				}

				// Only turning uniqueness on is checked; turning it off never fails.
				if(value)
				{
					AssertDuplicates();
				}
				_data.IsUnique = value;
			}
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Index must be non-negative and less than collection count.</exception>
		/// <exception cref="NotSupportedException">Unique collection cannot be set to same value as another element.</exception>
		public virtual Tristrip3 this[int index]
		{
			get
			{
				if(index < 0)
				{
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if(index >= _data.Count)
				{
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				return _data.Items[index];
			}
			set
			{
				if(index < 0)
				{
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				}
				if(index >= _data.Count)
				{
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				}
				if(_data.IsUnique)
				{
					// The index being replaced is ignored in the duplicate check, so writing back
					// the element already at that index is allowed.
					AssertDuplicate(value, index);
				}
				_data.Items[index] = value;
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (Tristrip3)value; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot
		{
			// The shared Data object is returned, so a read-only view and its source lock on the
			// same object.
			get { return _data; }
		}

		#endregion


		#region Methods

		/// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		/// <returns>The index for the object added.</returns>
		/// <exception cref="NotSupportedException">Unique collection cannot be set to same value as another element.</exception>
		public virtual int Add(Tristrip3 value)
		{
			if(_data.IsUnique)
			{
				AssertDuplicate(value);
			}

			int index = _data.Count;
			// The array grows only when it is completely full; EnsureCapacity normally doubles it
			// rather than adding one slot.
			if(index == _data.Items.Length)
			{
				_data.EnsureCapacity(index + 1);
			}

			_data.Items[index] = value;
			// Stores the new Count and returns the index the value was written to, which is the
			// old Count.
			return (_data.Count = index + 1) - 1;
		}

		int IList.Add(object value)
		{
			return Add((Tristrip3)value);
		}

		/// <summary>
		/// Adds the elements of the specified collection to the end of the collection.
		/// </summary>
		/// <exception cref="ArgumentNullException">Collection is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="NotSupportedException">Unique collection cannot be set to same value as another element.</exception>
		public virtual void AddRange(Tristrip3List collection)
		{
			if(collection == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("collection");
			}

			InternalAddRange(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Adds the elements of the specified array to the end of the collection.
		/// </summary>
		/// <exception cref="ArgumentNullException">Array is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="NotSupportedException">Unique collection cannot be set to same value as another element.</exception>
		public virtual void AddRange(Tristrip3[] array)
		{
			if(array == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("array");
			}

			InternalAddRange(array, array.Length);
		}

		/// <summary>
		/// Searches the whole sorted collection for the specified element and returns the zero-based index of the element.
		/// </summary>
		/// <exception cref="InvalidOperationException">Value type does not support relative comparison.</exception> 
		public int BinarySearch(Tristrip3 value, IComparer comparer)
		{
			// The search covers only the first Count slots, so spare capacity never takes part in
			// the comparison.
			return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}

		/// <summary>
		/// Searches a range of elements in the sorted collection for an element using the specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Index cannot be negative.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Count cannot be negative.</exception>
		/// <exception cref="ArgumentException">Indexes define range that is partially outside collection.</exception>
		/// <exception cref="InvalidOperationException">Value does not implement <see cref="IComparable"/>, and comparer is null reference.</exception>
		/// <exception cref="InvalidOperationException">Value type does not support relative comparison.</exception> 
		public int BinarySearch(int index, int count, Tristrip3 value, IComparer comparer)
		{
			if(index < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if(count < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			// A range may end exactly at Count; with Count 10, index 7 and count 3 is accepted,
			// while count 4 throws.
			if(index + count > _data.Count)
			{
				throw new Brivelin.PrilaZo.BaseArgumentException("Arguments denote invalid range of elements.");
			}

			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public virtual void Clear()
		{
			if(_data.Count == 0)
			{
				return;
			}

			// Releases the references so the cleared items can be collected; the capacity is kept.
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the collection.
		/// </summary>
		public virtual object Clone()
		{
			// The copy gets capacity equal to Count, so a clone of an empty list has the default
			// 16 slots.
			Tristrip3List result = new Tristrip3List(_data.Count);

			Array.Copy(_data.Items, 0, result._data.Items, 0, _data.Count);
			result._data.Count = _data.Count;
			// Uniqueness is carried over, unlike Copy, which leaves the copy non-unique.
			result._data.IsUnique = _data.IsUnique;
			return result;
		}

		/// <summary>
		/// Determines whether an element is in the collection.
		/// </summary>
		public bool Contains(Tristrip3 value)
		{
			return IndexOf(value) >= 0;
		}

		bool IList.Contains(object value)
		{
			return Contains((Tristrip3)value);
		}

		/// <summary>
		/// Creates a deep copy of the collection.
		/// </summary>
		public Tristrip3List Copy()
		{
			int count = _data.Count;
			Tristrip3List result = new Tristrip3List(count);

			Tristrip3[] itemsSource = _data.Items;
			Tristrip3[] itemsTarget = result._data.Items;

			for(int i = 0; i < count; i++)
			{
				// Null entries stay null in the copy, since there is nothing to clone.
				if(itemsSource[i] != null)
				{
					itemsTarget[i] = (Tristrip3)itemsSource[i].Clone();
				}
			}

			result._data.Count = count;
			return result;
		}

		/// <summary>
		/// Copies the entire collection to a compatible one-dimensional array.
		/// </summary>
		/// <exception cref="ArgumentNullException">Array is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="ArgumentException">Array must be single dimension.</exception>
		public void CopyTo(Tristrip3[] array)
		{
			((ICollection)this).CopyTo(array, 0);
		}

		/// <summary>
		/// Copies the entire collection to a compatible one-dimensional array.
		/// </summary>
		/// <exception cref="ArgumentNullException">Array is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="ArgumentException">Array must be single dimension.</exception>
		/// <exception cref="ArgumentException">Index is outside target array dimension.</exception>
		public void CopyTo(Tristrip3[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			// Validation happens before any element is copied, so a rejected call leaves the
			// target array untouched.
			_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public ITristrip3Enumerator GetEnumerator()
		{
			return new Enumerator(_data);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
		/// </summary>
		/// <returns>The zero-based index of the first occurrence, if found; otherwise, -1.</returns>
		public int IndexOf(Tristrip3 value)
		{
			int count = _data.Count;
			Tristrip3[] items = _data.Items;

			// A null value matches the first null entry, so null can be stored, found and removed
			// like any other element.
			if(value == null)
			{
				for(int i = 0; i < count; i++)
				{
					if(items[i] == null)
					{
						return i;
					}
				}
				return -1;
			}

			for(int i = 0; i < count; i++)
			{
				// Matching is by reference only; an equal but distinct Tristrip3 instance is not
				// found. Duplicate checks for unique collections follow the same rule.
				if((object)value == items[i])
				{
					return i;
				}
			}

			return -1;
		}

		int IList.IndexOf(object value)
		{
			return IndexOf((Tristrip3)value);
		}

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Index must be non-negative and not greater than collection count.</exception>
		/// <exception cref="NotSupportedException">Unique collection cannot contain duplicate element.</exception>
		public virtual void Insert(int index, Tristrip3 value)
		{
			int count = _data.Count;
			if(index < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if(index > count)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			}
			if(_data.IsUnique)
			{
				// The duplicate check comes before the array grows or shifts, so a rejected insert
				// leaves the collection unchanged.
				AssertDuplicate(value);
			}

			if(count == _data.Items.Length)
			{
				_data.EnsureCapacity(count + 1);
			}

			// Inserting at Count appends, so no elements need to shift.
			if(index < count)
			{
				// Shifts the tail up by one slot to open a gap at index; capacity was ensured
				// above, so the last element fits.
				Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
			}

			_data.Items[index] = value;
			_data.Count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (Tristrip3)value);
		}

		/// <summary>
		/// Returns a read-only copy of the specified collection.
		/// </summary>
		/// <exception cref="ArgumentNullException">Collection is a null reference (Nothing in Visual Basic).</exception>
		public static Tristrip3List ReadOnly(Tristrip3List collection)
		{
			if(collection == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("collection");
			}

			// The view shares the source's Data, so it reflects later changes to the source
			// instead of holding a snapshot.
			return new ReadOnlyCollection(collection._data);
		}

		/// <summary>
		/// Removes the first occurrence of a specific element from the collection.
		/// </summary>
		public void Remove(Tristrip3 value)
		{
			int index = IndexOf(value);
			if(index >= 0)
			{
				RemoveAt(index);
			}
		}

		void IList.Remove(object value)
		{
			Remove((Tristrip3)value);
		}

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Index must be non-negative and less than collection count.</exception>
		public virtual void RemoveAt(int index)
		{
			if(index < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if(index >= _data.Count)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}

			// Count is decremented first, so count now indexes the last occupied slot, which the
			// shift leaves as a stale copy.
			int count = _data.Count = _data.Count - 1;
			Tristrip3[] items = _data.Items;

			if(index < count)
			{
				Array.Copy(items, index + 1, items, index, count - index);
			}
			// Clears the vacated last slot so it no longer holds a reference.
			items[count] = null;
		}

		/// <summary>
		/// Removes range of elements.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Index cannot be negative.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Count cannot be negative.</exception>
		/// <exception cref="ArgumentException">Indexes define range that is partially outside collection.</exception>
		public virtual void RemoveRange(int index, int count)
		{
			if(index < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if(count < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if(index + count > _data.Count)
			{
				throw new Brivelin.PrilaZo.BaseArgumentException("Arguments denote invalid range of elements.");
			}
			if(count == 0)
			{
				return;
			}

			// After this, Count is the new size, and the tail beginning at index + count moves
			// down to fill the gap. For example, removing 2 items at index 1 from 5 moves items 3
			// and 4 to slots 1 and 2.
			_data.Count -= count;
			if(index < _data.Count)
			{
				Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
			}
			// The count slots after the new end hold stale references after the shift and are
			// cleared.
			Array.Clear(_data.Items, _data.Count, count);
		}

		/// <summary>
		/// Reverses the order of the collection.
		/// </summary>
		public virtual void Reverse()
		{
			if(_data.Count > 1)
			{
				Array.Reverse(_data.Items, 0, _data.Count);
			}
		}

		/// <summary>
		/// Reverses the order of elements in the range.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Index cannot be negative.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Count cannot be negative.</exception>
		/// <exception cref="ArgumentException">Indexes define range that is partially outside collection.</exception>
		public virtual void Reverse(int index, int count)
		{
			if(index < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if(count < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if(index + count > _data.Count)
			{
				throw new Brivelin.PrilaZo.BaseArgumentException("Arguments denote invalid range of elements.");
			}

			// A range of zero or one element is already in reverse order, so nothing is done.
			if(count > 1 && _data.Count > 1)
			{
				Array.Reverse(_data.Items, index, count);
			}
		}

		/// <summary>
		/// Sorts the order of the collection.
		/// </summary>
		/// <exception cref="InvalidOperationException">Value type does not support relative comparison.</exception> 
		public virtual void Sort()
		{
			if(_data.Count > 1)
			{
				Array.Sort(_data.Items, 0, _data.Count);
			}
		}

		/// <summary>
		/// Sorts the order of the collection.
		/// </summary>
		/// <exception cref="InvalidOperationException">Value does not implement <see cref="IComparable"/>, and comparer is null reference.</exception>
		/// <exception cref="InvalidOperationException">Value type does not support relative comparison.</exception> 
		public virtual void Sort(IComparer comparer)
		{
			if(_data.Count > 1)
			{
				Array.Sort(_data.Items, 0, _data.Count, comparer);
			}
		}

		/// <summary>
		/// Sorts the order of the elements in the range.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Index cannot be negative.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Count cannot be negative.</exception>
		/// <exception cref="ArgumentException">Indexes define range that is partially outside collection.</exception>
		/// <exception cref="InvalidOperationException">Value does not implement <see cref="IComparable"/>, and comparer is null reference.</exception>
		/// <exception cref="InvalidOperationException">Value type does not support relative comparison.</exception> 
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if(index < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if(count < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}
			if(index + count > _data.Count)
			{
				throw new Brivelin.PrilaZo.BaseArgumentException("Arguments denote invalid range of elements.");
			}

			if(count > 1 && _data.Count > 1)
			{
				Array.Sort(_data.Items, index, count, comparer);
			}
		}

		/// <summary>
		/// Copies the elements to new array.
		/// </summary>
		public Tristrip3[] ToArray()
		{
			Tristrip3[] array = new Tristrip3[_data.Count];
			Array.Copy(_data.Items, array, _data.Count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the collection.
		/// </summary>
		public virtual void TrimToSize()
		{
			_data.SetCapacity(_data.Count);
		}

		private void InternalAddRange(Tristrip3[] incoming, int incomingCount)
		{
			if(incomingCount == 0)
			{
				return;
			}

			if(_data.IsUnique)
			{
				// Every incoming item is checked, against the existing items and the earlier
				// incoming ones, before anything is copied, so a duplicate leaves the collection
				// unchanged.
				for(int i = 0; i < incomingCount; i++)
				{
					AssertDuplicate(incoming[i]);
					for(int j = 0; j < i; j++)
						if((object)incoming[j] == incoming[i])
							throw new Brivelin.PrilaZo.BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
				}
			}

			// Capacity grows at most once for the whole range instead of once per item.
			int total = _data.Count + incomingCount;
			if(total > _data.Items.Length)
			{
				_data.EnsureCapacity(total);
			}

			Array.Copy(incoming, 0, _data.Items, _data.Count, incomingCount);
			_data.Count += incomingCount;
		}

		/// <summary>
		/// Walks from the end; an item whose first occurrence lies at a lower index has an earlier
		/// duplicate. Index zero needs no check because nothing comes before it.
		/// </summary>
		private void AssertDuplicates()
		{
			Tristrip3[] items = _data.Items;
			for(int i = _data.Count - 1; i > 0; i--)
			{
				if(IndexOf(items[i]) < i)
				{
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}

		private void AssertDuplicate(Tristrip3 value)
		{
			if(IndexOf(value) >= 0)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		private void AssertDuplicate(Tristrip3 value, int index)
		{
			int resultIndex = IndexOf(value);
			if(resultIndex >= 0 && resultIndex != index)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		#endregion


		#region Type: Enumerator

		[Serializable]
		private sealed class Enumerator : ITristrip3Enumerator
		{
			private readonly Data _data;
			/// <summary>
			/// The Count when enumeration began or was last reset; any change to Count is treated
			/// as a modification.
			/// </summary>
			private int _count;
			private int _index;

			//-----------------------------------
			internal Enumerator(Data data)
			{
				_data			= data;
				_count			= data.Count;
				_index			= -1;
			}

			//----------
			public Tristrip3 Current
			{
				get
				{
					// Checks against the live Count, so an element removed after MoveNext makes
					// Current throw instead of reading a cleared slot.
					if(_index < 0 || _index >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return _data.Items[_index];
				}
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			//-----------------------------------
			public bool MoveNext()
			{
				// Only changes to Count are detected; replacing, sorting or reversing items keeps
				// the count and does not invalidate the enumerator.
				if(_count != _data.Count)
				{
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}
				return ++_index < _count;
			}

			//-----------------------------------
			public void Reset()
			{
				// Reset takes the current Count, so an enumerator can be reused after the
				// collection changes.
				_count	= _data.Count;
				_index	= -1;
			}
		}

		#endregion


		#region Type: ReadOnlyCollection

		/// <summary>
		/// Mutating members throw, but the shared Data can still change through the source list, so
		/// contents seen here may change.
		/// </summary>
		private sealed class ReadOnlyCollection : Tristrip3List
		{
			//-----------------------------------
			public ReadOnlyCollection(Data data) : base(data)
			{
			}

			//----------
			public override int Capacity
			{
				get { return base.Capacity; }
				set { throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified."); }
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
				set { throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified."); }
			}

			public override Tristrip3 this[int index]
			{
				get { return base[index]; }
				set { throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified."); }
			}

			//-----------------------------------
			public override int Add(Tristrip3 value)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void AddRange(Tristrip3List collection)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void AddRange(Tristrip3[] array)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void Clear()
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override object Clone()
			{
				// The clone is wrapped again, so a read-only collection's Clone stays read-only
				// while sharing no data with the original.
				Tristrip3List copy = (Tristrip3List)base.Clone();
				return new ReadOnlyCollection(copy._data);
			}

			//----------
			public override void Insert(int index, Tristrip3 value)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void RemoveAt(int index)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void RemoveRange(int index, int count)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void Reverse()
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void Reverse(int index, int count)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void Sort()
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void Sort(IComparer comparer)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void Sort(int index, int count, IComparer comparer)
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			//----------
			public override void TrimToSize()
			{
				throw new Brivelin.PrilaZo.BaseNotSupportedException("Read-only collections cannot be modified.");
			}
		}

		#endregion
	}
}
