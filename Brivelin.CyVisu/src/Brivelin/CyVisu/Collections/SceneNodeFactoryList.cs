#region Using Directives
using System;
using System.Collections;
using NineRays.Obfuscator;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
#endregion

namespace Brivelin.CyVisu.Collections
{
	/// <summary>
	/// This class represents a strongly typed list of ISceneNodeFactory.
	/// </summary>
	[Serializable]
	public class SceneNodeFactoryList :
		ISceneNodeFactoryList, IList, ICloneable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of SceneNodeFactoryList.
		/// </summary>
		public SceneNodeFactoryList()
		{
			this._data = new Data();
			this._data.Items = new ISceneNodeFactory[Data.DefaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of SceneNodeFactoryList.
		/// </summary>
		/// <param name="capacity">Size of initial memory allocation.</param>
		public SceneNodeFactoryList(int capacity)
		{
			if (capacity < 0)
			{
				throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}

			this._data = new Data();
			this._data.Items = new ISceneNodeFactory[capacity];
		}

		/// <summary>
		/// Initializes a new instance of SceneNodeFactoryList.
		/// </summary>
		/// <param name="collection">Collection to copy.</param>
		public SceneNodeFactoryList(SceneNodeFactoryList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			this._data = new Data();
			// The new array is sized exactly to the source. An empty source therefore gives a
			// zero-length array, and the first Add then grows it to DefaultCapacity.
			this._data.Items = new ISceneNodeFactory[collection.Count];
			// The source's Count is passed, not its array length. Its spare slots are not copied.
			this.Add_ItemsArray(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Initializes a new instance of SceneNodeFactoryList.
		/// </summary>
		/// <param name="array">Array to copy.</param>
		public SceneNodeFactoryList(ISceneNodeFactory[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}

			this._data = new Data();
			this._data.Items = new ISceneNodeFactory[array.Length];
			this.Add_ItemsArray(array, array.Length);
		}

		/// <summary>
		/// This constructor shares the given Data instead of allocating one. The read-only view
		/// depends on it.
		/// </summary>
		private SceneNodeFactoryList(Data data)
		{
			this._data = data;
		}

		#endregion

		#region Methods

		#region Virtuals

		/// <summary>
		/// Gets or sets number of elements the SceneNodeFactoryList can contain.
		/// </summary>
		public virtual int Capacity
		{
			get{return this._data.Items.Length;}
			set
			{
				// Capacity may never drop below Count, so no elements are lost.
				if (value < this._data.Count)
				{
					throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				}

				this._data.SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets number of elements actually contained in the SceneNodeFactoryList.
		/// </summary>
		public int Count
		{
			get{return this._data.Count;}
		}

		/// <summary>
		/// Gets a value indicating if the SceneNodeFactoryList has a fixed size.
		/// </summary>
		public virtual bool IsFixedSize
		{
			get{return false;}
		}

		/// <summary>
		/// Gets a value indicating if the SceneNodeFactoryList is read-only.
		/// </summary>
		public virtual bool IsReadOnly
		{
			get{return false;}
		}

		/// <summary>
		/// Gets a value indicating if access to the SceneNodeFactoryList is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{
			get{return false;}
		}

		/// <summary>
		/// Gets or sets a value indicating if the SceneNodeFactoryList can contain only unique elements.
		/// </summary>
		public virtual bool IsUnique
		{
			get{return this._data.IsUnique;}
			set
			{
				if (value == this._data.IsUnique)
				{
					return;
				}

				if (value)
				{
					// The current contents are checked before the flag is set. If duplicates
					// exist, this throws and the list stays non-unique.
					this.EnsureUniqueElements();
				}

				this._data.IsUnique = value;
			}
		}

		/// <summary>
		/// Gets or sets the ISceneNodeFactory at the given index in the SceneNodeFactoryList.
		/// </summary>
		public virtual ISceneNodeFactory this[int index]
		{
			get
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "SceneNodeFactoryCollection.get[]: Argument cannot be negative.");
				}

				if (index >= this._data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "SceneNodeFactoryCollection.get[]: Argument must be less than Count.");
				}

				return this._data.Items[index];
			}
			set
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "SceneNodeFactoryCollection.set[]: Argument cannot be negative.");
				}

				if (index >= this._data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index", index, "SceneNodeFactoryCollection.set[]: Argument must be less than Count.");
				}

				if (this._data.IsUnique)
				{
					// The check runs before the assignment, so a rejected value leaves the slot
					// unchanged.
					this.EnsureUniqueElements(value, index);
				}

				this._data.Items[index] = value;
			}
		}
		object IList.this[int index]
		{
			get{return (object)this[index];}
			set
			{
				// A value of the wrong type makes the cast throw InvalidCastException before any
				// change.
				this[index] = (ISceneNodeFactory)value;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the SceneNodeFactoryList.
		/// </summary>
		public object SyncRoot
		{
			// The shared Data instance is the lock object, so a read-only view and its source list
			// lock the same object.
			get{return (object)this._data;}
		}

		/// <summary>
		/// Adds a ISceneNodeFactory to the end of the SceneNodeFactoryList.
		/// </summary>
		/// <param name="value">ISceneNodeFactory to be added to the end of the SceneNodeFactoryList.</param>
		/// <returns>The index at which the value has been added.</returns>
		public virtual int Add(ISceneNodeFactory value)
		{
			if (this._data.IsUnique)
			{
				this.EnsureUniqueElements(value);
			}

			int index = this._data.Count;

			// The array grows only when it is exactly full. Count never exceeds Items.Length.
			if (index == this._data.Items.Length)
			{	// Capacity is full
				this._data.EnsureCapacity(index + 1);
			}

			this._data.Items[index] = value;
			// The post-increment returns the old Count, which is the index the value was just
			// written to.
			return this._data.Count++;
		}
		int IList.Add(object value)
		{
			return this.Add((ISceneNodeFactory)value);
		}

		/// <summary>
		/// Adds the contents of another SceneNodeFactoryList to the end of the SceneNodeFactoryList.
		/// </summary>
		/// <param name="collection">SceneNodeFactoryList to be added to the end of the SceneNodeFactoryList.</param>
		public virtual void AddRange(SceneNodeFactoryList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			this.Add_ItemsArray(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Adds the contents of a ISceneNodeFactory array to the end of the SceneNodeFactoryList.
		/// </summary>
		/// <param name="array">ISceneNodeFactory array to be added to the end of the SceneNodeFactoryList.</param>
		public virtual void AddRange(ISceneNodeFactory[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}

			this.Add_ItemsArray(array, array.Length);
		}

		/// <summary>
		/// Searches the entire sorted SceneNodeFactoryList for a ISceneNodeFactory using the specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <param name="value">The ISceneNodeFactory object to locate. The value can be null.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.<br/>-or-<br/>null to use the IComparable implementation of each element.</param>
		/// <returns>The zero-based index of value in the sorted SceneNodeFactoryList, if value is found; otherwise, a negative number, which is the bitwise complement of the index of the next element that is larger than value or, if there is no larger element, the bitwise complement of Count.</returns>
		public int BinarySearch(ISceneNodeFactory value, IComparer comparer)
		{
			// The search is limited to the first Count slots. The result is meaningful only if
			// that range is sorted by the same comparer.
			return Array.BinarySearch(this._data.Items, 0, this._data.Count, value, comparer);
		}

		/// <summary>
		/// Searches a range of elements in the sorted SceneNodeFactoryList for a ISceneNodeFactory using the specified comparer and returns the zero-based index of the element.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to search.</param>
		/// <param name="count">The length of the range to search.</param>
		/// <param name="value">The ISceneNodeFactory object to locate. The value can be null.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.<br/>-or-<br/>null to use the IComparable implementation of each element.</param>
		/// <returns>The zero-based index of value in the sorted SceneNodeFactoryList, if value is found; otherwise, a negative number, which is the bitwise complement of the index of the next element that is larger than value or, if there is no larger element, the bitwise complement of Count.</returns>
		public int BinarySearch(int index, int count, ISceneNodeFactory value, IComparer comparer)
		{
			if (index < 0)
			{	// Check for argument out of range.
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}

			if (count < 0)
			{	// Check for argument out of range.
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}

			// This rejects ranges that run past Count, not just past the array length. Slots after
			// Count are never searched.
			if (index + count > this._data.Count)
			{	// Check for argument out of range.
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}

			return Array.BinarySearch(this._data.Items, index, count, value, comparer);
		}

		/// <summary>
		/// Removes all elements from the SceneNodeFactoryList.
		/// </summary>
		public virtual void Clear()
		{
			if (this._data.Count == 0)
			{	// Nothing to do
				return;
			}

			// Only the used slots are cleared. Capacity is kept, and the references are dropped.
			Array.Clear(this._data.Items, 0, this._data.Count);
			this._data.Count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the SceneNodeFactoryList.
		/// </summary>
		public virtual object Clone()
		{
			// The clone's array is sized to Count. A Count of zero gives a zero-length array.
			SceneNodeFactoryList collection = new SceneNodeFactoryList(this._data.Count);
			Array.Copy(this._data.Items, 0, collection._data.Items, 0, this._data.Count);
			collection._data.Count = this._data.Count;
			// The clone keeps the uniqueness flag. Its contents came from a list that already held
			// it, so no recheck is made.
			collection._data.IsUnique = this._data.IsUnique;
			return collection;
		}

		/// <summary>
		/// Returns true if the SceneNodeFactoryList contains the specified ISceneNodeFactory.
		/// </summary>
		/// <param name="value">The ISceneNodeFactory to locate. The element to locate can be null.</param>
		/// <returns>true if the SceneNodeFactoryList contains the specified value, otherwise false.</returns>
		public bool Contains(ISceneNodeFactory value)
		{
			return this.IndexOf(value) >= 0;
		}
		bool IList.Contains(object value)
		{
			return this.Contains((ISceneNodeFactory)value);
		}

		/// <summary>
		/// Copies the entire SceneNodeFactoryList to a one-dimensional Array.
		/// </summary>
		/// <param name="array">The one-dimensional Array to copy elements to.</param>
		public void CopyTo(ISceneNodeFactory[] array)
		{
			this.CopyTo(array, 0);
		}

		/// <summary>
		/// Copies the entire SceneNodeFactoryList to a one-dimensional Array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array to copy elements to.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public void CopyTo(ISceneNodeFactory[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			this._data.CheckTargetArray(array, arrayIndex);
			Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the SceneNodeFactoryList.
		/// </summary>
		/// <returns>An ISceneNodeFactoryEnumerator for the entire SceneNodeFactoryList.</returns>
		public ISceneNodeFactoryEnumerator GetEnumerator()
		{
			return new SceneNodeFactoryEnumerator(this._data);
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)this.GetEnumerator();
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a ISceneNodeFactory in the SceneNodeFactoryList.
		/// </summary>
		/// <param name="value">The ISceneNodeFactory to locate. The element to locate can be null.</param>
		/// <returns>The zero-based index of the first occurrence of value in the SceneNodeFactoryList, if found; otherwise, -1.</returns>
		public int IndexOf(ISceneNodeFactory value)
		{
			int count = this._data.Count;
			ISceneNodeFactory[] items = this._data.Items;

			// Null gets its own loop. Null entries are allowed and match each other.
			if (value == null)
			{	// Special case for nulls.
				for (int i = 0; i < count; ++i)
				{
					if (items[i] == null)
					{
						return i;
					}
				}

				return -1;
			}

			// Non-null values are matched by reference identity, not by Equals. Two distinct but
			// equal factories are both found as different entries.
			for (int i = 0; i < count; ++i)
			{
				if (object.ReferenceEquals(value, items[i]))
				{
					return i;
				}
			}

			return -1; // Not found
		}
		int IList.IndexOf(object value)
		{
			return this.IndexOf((ISceneNodeFactory)value);
		}

		/// <summary>
		/// Inserts a ISceneNodeFactory into the SceneNodeFactoryList at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The ISceneNodeFactory to insert.</param>
		public virtual void Insert(int index, ISceneNodeFactory value)
		{
			var count = this._data.Count;

			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}

			// Index may equal Count, which appends at the end.
			if (index > count)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			}

			if (this._data.IsUnique)
			{
				// The uniqueness check runs before growing or shifting, so a rejected value leaves
				// the list unchanged.
				this.EnsureUniqueElements(value);
			}

			if (count == this._data.Items.Length)
			{	// Capacity is full
				this._data.EnsureCapacity(count + 1);
			}

			if (index < count)
			{
				// The tail moves up one place before the write. Array.Copy handles overlapping
				// source and destination ranges within the same array.
				Array.Copy(this._data.Items, index, this._data.Items, index + 1, count - index);
			}

			this._data.Items[index] = value;
			++this._data.Count;
		}
		void IList.Insert(int index, object value)
		{
			this.Insert(index, (ISceneNodeFactory)value);
		}

		/// <summary>Returns a read - only IList wrapper for the specified SceneNodeFactoryList.</summary>
		public static SceneNodeFactoryList ReadOnly(SceneNodeFactoryList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			// The view shares the same Data instance as the source list. Later changes made
			// through the source are visible through the view, and no items are copied.
			return new ReadOnlySceneNodeFactoryList(collection._data);
		}

		/// <summary>
		/// Removes the first occurrence of a specific ISceneNodeFactory from the SceneNodeFactoryList.
		/// </summary>
		/// <param name="value">The ISceneNodeFactory to remove from the SceneNodeFactoryList. The value can be null.</param>
		public void Remove(ISceneNodeFactory value)
		{
			int index = this.IndexOf(value);

			if (index >= 0)
			{
				this.RemoveAt(index);
			}
		}
		void IList.Remove(object value)
		{
			this.Remove((ISceneNodeFactory)value);
		}

		/// <summary>
		/// Removes the ISceneNodeFactory at the specified index from the SceneNodeFactoryList.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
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

			// Count is decremented first, so lastIndex is the old last slot. That slot is nulled
			// after the shift so the array keeps no stale reference.
			int lastIndex = --this._data.Count;
			ISceneNodeFactory[] items = this._data.Items;

			if (index < lastIndex)
			{
				// The tail after index moves down one place. For example, with Count 5 and index
				// 1, three items move from slots 2 to 4 into slots 1 to 3.
				Array.Copy(items, index + 1, items, index, lastIndex - index);
			}

			items[lastIndex] = null;
		}

		/// <summary>
		/// Removes a range of elements from the SceneNodeFactoryList.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
			{	// Check for argument out of range.
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}

			if (count < 0)
			{	// Check for argument out of range.
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}

			if (index + count > this._data.Count)
			{	// Check for argument out of range.
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}

			if (count == 0)
			{	// Nothing to do
				return;
			}

			// Count is lowered first. The remaining tail then starts at index + count and has the
			// new Count minus index items.
			this._data.Count -= count;

			if (index < this._data.Count)
			{
				// For example, with Count 10, index 2 and count 3, the new Count is 7. Five items
				// move from slot 5 to slot 2, and slots 7 to 9 are cleared.
				Array.Copy(this._data.Items, index + count, this._data.Items, index, this._data.Count - index);
			}

			// The slots freed at the end are cleared, so they hold no stale references.
			Array.Clear(this._data.Items, this._data.Count, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the SceneNodeFactoryList.
		/// </summary>
		public virtual void Reverse()
		{
			if (this._data.Count <= 1)
			{	// Nothing to do
				return;
			}

			Array.Reverse(this._data.Items, 0, this._data.Count);
		}

		/// <summary>
		/// Reverses the order of elements in the specified range.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
			{	// Check for argument out of range.
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}

			if (count < 0)
			{	// Check for argument out of range.
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}

			if (index + count > this._data.Count)
			{	// Check for argument out of range.
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}

			// When count is zero or one, reversing would change nothing, so the method returns
			// after the range checks.
			if (count <= 1 || this._data.Count <= 1)
			{	// Nothing to do
				return;
			}

			Array.Reverse(this._data.Items, index, count);
		}

		/// <summary>
		/// Sorts the elements in the SceneNodeFactoryList.
		/// </summary>
		public virtual void Sort()
		{
			if (this._data.Count <= 1)
			{
				return;
			}

			// Without a comparer, the elements must implement IComparable, or Array.Sort throws.
			Array.Sort(this._data.Items, 0, this._data.Count);
		}

		/// <summary>
		/// Sorts the elements in the SceneNodeFactoryList using the specified comparer.
		/// </summary>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.<br/>-or-<br/>null to use the IComparable implementation of each element.</param>
		public virtual void Sort(IComparer comparer)
		{
			if (this._data.Count <= 1)
			{
				return;
			}

			Array.Sort(this._data.Items, 0, this._data.Count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in SceneNodeFactoryList using the specified comparer.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The length of the range to sort.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.<br/>-or-<br/>null to use the IComparable implementation of each element.</param>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
			{	// Check for argument out of range.
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}

			if (count < 0)
			{	// Check for argument out of range.
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}

			if (index + count > this._data.Count)
			{	// Check for argument out of range.
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}

			// The arguments are still validated when there is nothing to sort.
			if (count <= 1 || this._data.Count <= 1)
			{
				return;
			}

			Array.Sort(this._data.Items, index, count, comparer);
		}

		/// <summary>
		/// Copies the SceneNodeFactoryList to a new ISceneNodeFactory array.
		/// </summary>
		public ISceneNodeFactory[] ToArray()
		{
			ISceneNodeFactory[] items = new ISceneNodeFactory[this._data.Count];
			// The new array has exactly Count slots, so the spare capacity is not exposed.
			Array.Copy(this._data.Items, items, this._data.Count);
			return items;
		}
		
		/// <summary>
		/// Sets the capacity to the actual number of elements.
		/// </summary>
		public virtual void TrimToSize()
		{
			this._data.SetCapacity(this._data.Count);
		}

		#endregion
		
		#region Non Public

		private void Add_ItemsArray(ISceneNodeFactory[] items, int count)
		{
			if (count == 0)
			{	// Nothing to do
				return;
			}

			if (this._data.IsUnique)
			{	// Ensure that elements are unique, also within the batch
				for (int i = 0; i < count; i++)
				{
					this.EnsureUniqueElements(items[i]);
					for (int j = 0; j < i; j++)
					{
						if (object.ReferenceEquals(items[j], items[i]))
						{
							throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
						}
					}
				}
			}

			// Growth happens once for the whole batch instead of once per item.
			if (this._data.Count + count > this._data.Items.Length)
			{	// Capacity is full
				this._data.EnsureCapacity(this._data.Count + count);
			}

			// Only the first count items of the source are copied. This lets a list's oversized
			// backing array be passed in with its own Count.
			Array.Copy(items, 0, this._data.Items, this._data.Count, count);
			this._data.Count += count;
		}
		private void EnsureUniqueElements()
		{
			var items = this._data.Items;

			for (int i = this._data.Count - 1; i > 0; --i)
			{
				// IndexOf returns the first match by reference. A lower index therefore means
				// items[i] also appears earlier. The loop stops at i > 0 because index 0 has
				// nothing before it.
				if (this.IndexOf(items[i]) < i)
				{
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}
		private void EnsureUniqueElements(ISceneNodeFactory item)
		{
			if (this.IndexOf(item) >= 0)
			{
				throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}
		private void EnsureUniqueElements(ISceneNodeFactory item, int index)
		{
			int itemIndex = this.IndexOf(item);

			// Assigning the same reference back to its own slot is allowed. Only a match at a
			// different index counts as a duplicate.
			if (itemIndex >= 0 && itemIndex != index)
			{
				throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		#endregion
		
		#endregion

		#region Types

		[Serializable, NotObfuscate]
		private sealed class Data
		{
			[NotObfuscate]
			public const int DefaultCapacity = 16;
			[NotObfuscate]
			public ISceneNodeFactory[] Items;
			[NotObfuscate]
			public int Count;
			[NotObfuscate]
			public bool IsUnique;
			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null)
				{
					throw new BaseArgumentNullException("array");
				}

				if (array.Rank > 1)
				{
					throw new ArgumentException("Argument cannot be multidimensional.", "array");
				}

				// Copying an empty list to index 0 is allowed even when the target array has
				// length zero.
				if (arrayIndex == 0 && this.Count == 0)
				{
					return;
				}

				if (arrayIndex < 0)
				{
					throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}

				// This check runs only when there is something to copy or the index is non-zero,
				// so a non-empty list into an empty array fails here.
				if (arrayIndex >= array.Length)
				{
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
				}

				// For example, 3 items into an array of length 5 fit at arrayIndex 2 but not at 3.
				if (this.Count > array.Length - arrayIndex)
				{
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
				}
			}
			public void EnsureCapacity(int minimum)
			{
				// Growth doubles the array, or starts at DefaultCapacity when it is empty, and
				// never goes below the requested minimum. For example, a length of 16 with a
				// minimum of 17 grows to 32, and a length of 4 with a minimum of 20 grows to 20.
				int capacity = this.Items.Length == 0 ? DefaultCapacity : this.Items.Length * 2;

				if (capacity < minimum)
				{
					capacity = minimum;
				}

				this.SetCapacity(capacity);
			}
			public void SetCapacity(int capacity)
			{
				if (capacity == this.Items.Length)
				{	// Capacity is already ok
					return;
				}

				// A capacity of zero still allocates DefaultCapacity slots, so TrimToSize on an
				// empty list leaves 16 slots rather than none.
				if (capacity == 0)
				{
					this.Items = new ISceneNodeFactory[DefaultCapacity];
					return;
				}

				ISceneNodeFactory[] items = new ISceneNodeFactory[capacity];
				// Only the first Count slots are copied. Callers must never pass a capacity below
				// Count; the Capacity setter guards this.
				Array.Copy(this.Items, items, this.Count);
				this.Items = items;
			}
		}

		[Serializable]
		private sealed class SceneNodeFactoryEnumerator :
			ISceneNodeFactoryEnumerator, IEnumerator
		{
			public SceneNodeFactoryEnumerator(Data data)
			{
				this._data = data;
				// The Count at creation is remembered. MoveNext throws if Count differs later. A
				// change that keeps Count the same, such as setting an element, is not detected.
				this._end = data.Count;
				this._current = -1;
			}
			public ISceneNodeFactory Current
			{
				get
				{
					int index = this._current;

					// Before the first MoveNext, the index is -1. After the last element it equals
					// Count. Reading Current in either state throws.
					if (index < 0 || index >= this._data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}

					return this._data.Items[index];
				}
			}
			object IEnumerator.Current
			{
				get{return this.Current;}
			}
			public bool MoveNext()
			{
				if (this._end != this._data.Count)
				{	// Collection has changed.
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}

				// The index is incremented even when it passes the end. Current keeps throwing
				// until Reset is called.
				return ++this._current < this._end;
			}
			public void Reset()
			{
				// Reset re-reads Count, so an enumerator that was invalidated can be reused after
				// Reset.
				this._end = this._data.Count;
				this._current = -1;
			}
			private readonly Data _data;
			private int _end;
			private int _current;
		}

		private sealed class ReadOnlySceneNodeFactoryList :
			SceneNodeFactoryList
		{
			public ReadOnlySceneNodeFactoryList(Data data) :
				base(data)
			{
			}
			public override int Capacity
			{
				get{return base.Capacity;}
				// Every mutating member of the view throws NotSupportedException. The getters pass
				// through to the shared data.
				set{throw new NotSupportedException("Read-only collections cannot be modified.");}
			}
			public override bool IsFixedSize
			{
				get{return true;}
			}
			public override bool IsReadOnly
			{
				get{return true;}
			}
			public override bool IsUnique
			{
				get{return base.IsUnique;}
				set{throw new NotSupportedException("Read-only collections cannot be modified.");}
			}
			public override ISceneNodeFactory this[int index]
			{
				get{return base[index];}
				set{throw new NotSupportedException("Read-only collections cannot be modified.");}
			}
			public override int Add(ISceneNodeFactory value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void AddRange(SceneNodeFactoryList collection)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void AddRange(ISceneNodeFactory[] array)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
			public override object Clone()
			{
				// The base clone copies the items into a fresh Data. The result is wrapped again,
				// so the clone is also read-only but independent of the source.
				var collection = (SceneNodeFactoryList)base.Clone();
				return new ReadOnlySceneNodeFactoryList(collection._data);
			}
			public override void Insert(int index, ISceneNodeFactory value)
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
		}

		#endregion

		#region Fields

		[NotObfuscate]
		private readonly Data _data;

		#endregion
	}
}
