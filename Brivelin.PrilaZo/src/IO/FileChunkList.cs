namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Provides strongly-typed list operations.
	/// </summary>
	[System.Serializable]
	public class FileChunkList : IFileChunkList, IFileChunkCollection, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable, System.ICloneable
	{
		#region Data structure.
		[System.Serializable, NineRays.Obfuscator.NotObfuscate]
		private sealed class Data
		{
			[NineRays.Obfuscator.NotObfuscate]
			public const int DefaultCapacity = 16;
			[NineRays.Obfuscator.NotObfuscate]
			public FileChunk[] Items;
			[NineRays.Obfuscator.NotObfuscate]
			public int Count;
			[NineRays.Obfuscator.NotObfuscate]
			public bool IsUnique;

			/// <summary>
			/// Validates target array and copy index.
			/// </summary>
			public void CheckTargetArray(System.Array array, int arrayIndex)
			{
				if (array == null) throw new BaseArgumentNullException("array");
				if (array.Rank > 1) throw new System.ArgumentException("Argument cannot be multidimensional.", "array");
				// Copying an empty list to index 0 is accepted even for a zero-length array, which
				// the later checks would reject.
				if (arrayIndex == 0 && Count == 0) return;
				if (arrayIndex < 0) throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				if (arrayIndex >= array.Length) throw new System.ArgumentException("Argument must be less than array length.", "arrayIndex");
				// For example, Count 5 into an array of length 8 works from arrayIndex 3 or lower.
				if (Count > array.Length - arrayIndex) throw new System.ArgumentException("Argument section must be large enough for collection.", "array");
			}
			/// <summary>
			/// Ensures sufficient capacity.
			/// </summary>
			public void EnsureCapacity(int minimum)
			{
				// Doubles the current capacity, or uses 16 when the array is empty, and never goes
				// below minimum. For example, length 16 with minimum 17 gives 32, and length 0
				// with minimum 40 gives 40.
				int capacity = (this.Items.Length == 0) ? DefaultCapacity : this.Items.Length * 2;
				if (capacity < minimum) capacity = minimum;
				SetCapacity(capacity);
			}
			/// <summary>
			/// Resizes the backing array exactly.
			/// </summary>
			public void SetCapacity(int capacity)
			{
				if (capacity == this.Items.Length) return;
				// A request for zero capacity gives a fresh array of the default size, not an
				// empty one. TrimToSize on an empty list therefore leaves a capacity of 16.
				if (capacity == 0) { this.Items = new FileChunk[DefaultCapacity]; return; }
				FileChunk[] tempList = new FileChunk[capacity];
				// Only the first Count slots are carried over. Callers must not pass a capacity
				// below Count.
				System.Array.Copy(Items, tempList, Count);
				this.Items = tempList;
			}
		}
		#endregion

		#region Constructors.
		[NineRays.Obfuscator.NotObfuscate]
		private readonly Data _data;

		/// <summary>
		/// Used by the read-only wrapper so that it shares the same Data. Changes made through the
		/// source list are seen through the wrapper.
		/// </summary>
		private FileChunkList(Data data) { _data = data; }
		/// <summary>
		/// Initializes a new instance of the FileChunkList class with the default 
		/// initial capacity.
		/// </summary>
		public FileChunkList()
		{
			_data = new Data();
			_data.Items = new FileChunk[Data.DefaultCapacity];
		}
		/// <summary>
		/// Initializes a new instance of the FileChunkList class with the specified
		/// initial capacity.
		/// </summary>
		public FileChunkList(int capacity)
		{
			if (capacity < 0) throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
				_data = new Data();
			_data.Items = new FileChunk[capacity];
		}
		/// <summary>
		/// Initializes a new instance of the FileChunkList class containing elements
		/// copied from the specified collection.
		/// </summary>
		public FileChunkList(FileChunkList collection)
		{
			if (collection == null) throw new BaseArgumentNullException("collection");
			_data = new Data();
			_data.Items = new FileChunk[collection.Count];
			// The source's backing array may be longer than its Count, so only Count elements are
			// taken. The new list starts with IsUnique false and does no duplicate check.
			AddRange(collection._data.Items, collection.Count);
		}
		/// <summary>
		/// Initializes a new instance of the FileChunkList class containing
		/// elements copied from the specified array.
		/// </summary>
		public FileChunkList(FileChunk[] array)
		{
			if (array == null) throw new BaseArgumentNullException("array");
			_data = new Data();
			_data.Items = new FileChunk[array.Length];
			AddRange(array, array.Length);
		}
		#endregion

		#region ICollection and IList.
		#region Properties.
		/// <summary>
		/// Gets or sets the number of elements the collection can store.
		/// </summary>
		public virtual int Capacity
		{
			get { return _data.Items.Length; }
			set
			{
				// The capacity cannot drop below Count, so that SetCapacity never loses elements.
				if (value < _data.Count) throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				_data.SetCapacity(value);
			}
		}
		/// <summary>
		/// Gets the number of elements contained in the collection.
		/// </summary>
		public int Count { get { return _data.Count; } }
		/// <summary>
		/// Gets a value indicating whether the collection has a fixed size.
		/// </summary>
		public virtual bool IsFixedSize { get { return false; } }
		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public virtual bool IsReadOnly { get { return false; } }
		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized
		/// (thread-safe).
		/// </summary>
		public bool IsSynchronized { get { return false; } }
		/// <summary>
		/// Gets or sets a value indicating whether the collection contains unique
		/// elements.
		/// </summary>
		public virtual bool IsUnique
		{
			get { return _data.IsUnique; }
			set
			{
				if (value == _data.IsUnique) return;
				// Turning uniqueness on fails if the current contents already hold the same
				// reference twice. The flag is then left unchanged.
				if (value) ThrowDuplicates();
				_data.IsUnique = value;
			}
		}
		/// <summary>
		/// Gets or sets the element at the specified zero-based index.
		/// </summary>
		public virtual FileChunk this[int index]
		{
			get
			{
				if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				if (index >= _data.Count) throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				return _data.Items[index];
			}
			set
			{
				if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				if (index >= _data.Count) throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
				// The check runs before the slot is overwritten. A rejected value leaves the list
				// unchanged.
				if (_data.IsUnique) ThrowDuplicates(value, index);
				_data.Items[index] = value;
			}
		}
		object System.Collections.IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (FileChunk)value; }
		}
		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot { get { return _data; } }
		#endregion

		#region Methods.
		/// <summary>
		/// Adds a value to the end of the collection.
		/// </summary>
		public virtual int Add(FileChunk value)
		{
			// The uniqueness check runs before any growth, so a rejected value never changes the
			// capacity.
			if (_data.IsUnique) ThrowDuplicates(value);
			int count = _data.Count;
			if (count == _data.Items.Length) _data.EnsureCapacity(count + 1);
			_data.Items[count] = value;
			// Returns the index of the new element, which is the count before the increment.
			return _data.Count++;
		}
		int System.Collections.IList.Add(object value) { return Add((FileChunk)value); }
		/// <summary>
		/// Copies the elements of a collection to the end of the collection.
		/// </summary>
		public virtual void AddRange(FileChunkList collection)
		{
			if (collection == null) throw new BaseArgumentNullException("collection");
			AddRange(collection._data.Items, collection.Count);
		}
		/// <summary>
		/// Copies the elements of an array to the end of the collection.
		/// </summary>
		public virtual void AddRange(FileChunk[] array)
		{
			if (array == null) throw new BaseArgumentNullException("array");
			AddRange(array, array.Length);
		}
		/// <summary>
		/// Searches a sorted collection for a value with an IComparer.
		/// </summary>
		/// <remarks>
		/// This only works correctly when the collection is already sorted.
		/// </remarks>
		public int BinarySearch(FileChunk value, System.Collections.IComparer comparer)
		{
			// The search covers only the first Count slots. Unused capacity holds nulls that would
			// otherwise take part in comparisons.
			return System.Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}
		/// <summary>
		/// Searches a subrange of a sorted collection for a value with an IComparer.
		/// </summary>
		/// <remarks>
		/// This only works correctly when the collection is already sorted.
		/// </remarks>
		public int BinarySearch(int index, int count, FileChunk value, System.Collections.IComparer comparer)
		{
			if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count) throw new System.ArgumentException("Arguments denote invalid range of elements.");
			return System.Array.BinarySearch(_data.Items, index, count, value, comparer);
		}
		/// <summary>
		/// Clears the contents of the collection.
		/// </summary>
		public virtual void Clear()
		{
			if (_data.Count == 0) return;
			// The used slots are set to null so that removed chunks are not still referenced by
			// the backing array.
			System.Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}
		/// <summary>
		/// Creates a shallow copy of the collection.
		/// </summary>
		public virtual object Clone()
		{
			// The copy's capacity equals Count. The chunks themselves are shared with this list,
			// not cloned.
			FileChunkList list = new FileChunkList(_data.Count);
			System.Array.Copy(_data.Items, 0, list._data.Items, 0, _data.Count);
			list._data.Count = _data.Count;
			list._data.IsUnique = _data.IsUnique;
			return list;
		}
		/// <summary>
		/// Determines whether the collection contains a specific value.
		/// </summary>
		public bool Contains(FileChunk value) { return IndexOf(value) >= 0; }
		/// <summary>
		/// Determines whether the collection contains any file chunks with the
		/// specified FourCC ID.
		/// </summary>
		public bool ContainsChunk(FourCC chunkID)
		{
			// Chunks are read through the indexer, so a null element raises an exception here.
			for (int i = Count, j = 0; j < i; j++) if (this[j].ChunkID == chunkID) return true;
			return false;
		}
		/// <summary>
		/// Creates a deep copy of the collection.
		/// </summary>
		public FileChunkList Copy()
		{
			int count = _data.Count;
			FileChunkList result = new FileChunkList(count);
			FileChunk[] from = _data.Items;
			FileChunk[] to = result._data.Items;
			// Each non-null chunk is cloned. Null slots stay null. The result's IsUnique is left
			// false.
			for (int i = 0; i < count; i++) if (from[i] != null) to[i] = (FileChunk)from[i].Clone();
			result._data.Count = count;
			return result;
		}
		bool System.Collections.IList.Contains(object value) { return Contains((FileChunk)value); }
		/// <summary>
		/// Copies the collection to an array.
		/// </summary>
		public void CopyTo(FileChunk[] array) { System.Collections.ICollection collection = this; collection.CopyTo(array, 0); }
		/// <summary>
		/// Copies the collection to an array, starting at the specified array
		/// index.
		/// </summary>
		public void CopyTo(FileChunk[] array, int arrayIndex) { System.Collections.ICollection collection = this; collection.CopyTo(array, arrayIndex); }
		void System.Collections.ICollection.CopyTo(System.Array array, int arrayIndex)
		{
			_data.CheckTargetArray(array, arrayIndex);
			System.Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}
		/// <summary>
		/// Gets an enumerator for the collection.
		/// </summary>
		public IFileChunkEnumerator GetEnumerator() { return new Enumerator(_data); }
		/// <summary>
		/// The cast works because Enumerator also implements the non-generic IEnumerator.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return (System.Collections.IEnumerator)this.GetEnumerator(); }
		/// <summary>
		/// Searches for the specified value and returns the zero-based index of
		/// the first occurrence within the entire collection.
		/// </summary>
		public int IndexOf(FileChunk value)
		{
			int count = _data.Count;
			FileChunk[] items = _data.Items;
			if (value == null)
			{
				for (int i = 0; i < count; i++) if (items[i] == null) return i;
				return -1;
			}
			// Matching is by reference, not by Equals. A separate chunk with equal content is not
			// found.
			for (int i = 0; i < count; i++) if (ReferenceEquals(value, items[i])) return i;
			return -1;
		}
		int System.Collections.IList.IndexOf(object value) { return IndexOf((FileChunk)value); }
		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		public virtual void Insert(int index, FileChunk value)
		{
			int count = _data.Count;
			if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (index > count) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			if (_data.IsUnique) ThrowDuplicates(value);
			if (count == _data.Items.Length) _data.EnsureCapacity(count + 1);
			if (index < count)
			{
				// Moves the tail up by one slot, starting at index, to open a gap. Array.Copy
				// handles the overlapping source and destination.
				System.Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
			}
			_data.Items[index] = value;
			_data.Count++;
		}
		void System.Collections.IList.Insert(int index, object value) { Insert(index, (FileChunk)value); }
		/// <summary>
		/// Returns a read-only collection wrapper.
		/// </summary>
		public static FileChunkList ReadOnly(FileChunkList collection)
		{
			if (collection == null) throw new BaseArgumentNullException("collection");
			// The wrapper shares Data with the source list. It blocks changes made through itself,
			// not changes made through the source.
			return new ReadOnlyList(collection._data);
		}
		/// <summary>
		/// Removes the first occurrence of the specified value from the collection.
		/// If the value is not present in the collection, the collection is not
		/// modified.
		/// </summary>
		public void Remove(FileChunk value)
		{
			int index = IndexOf(value);
			if (index >= 0) RemoveAt(index);
		}
		void System.Collections.IList.Remove(object value) { Remove((FileChunk)value); }
		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		public virtual void RemoveAt(int index)
		{
			int lastIndex;
			if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (index >= _data.Count) throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			FileChunk[] items = _data.Items;
			// Count is reduced first so that lastIndex names the slot that becomes free after the
			// shift.
			lastIndex = --_data.Count;
			if (index < lastIndex) System.Array.Copy(items, index + 1, items, index, lastIndex - index);
			// Clears the freed last slot so that it no longer holds a chunk reference.
			items[lastIndex] = null;
		}
		/// <summary>
		/// Removes a range of elements from the collection.
		/// </summary>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count) throw new System.ArgumentException("Arguments denote invalid range of elements.");
			if (count == 0) return;
			// For example, with Count 10 and removing index 2, count 3, Count becomes 7. Elements
			// 5 to 9 move to 2 to 6, and slots 7 to 9 are cleared.
			_data.Count -= count;
			if (index < _data.Count) System.Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
			System.Array.Clear(_data.Items, _data.Count, count);
		}
		/// <summary>
		/// Deletes all file chunks with the specified FourCC ID, if any.
		/// </summary>
		public virtual void RemoveChunk(FourCC chunkID)
		{
			FileChunkList list = new FileChunkList();
			// Matches are gathered first and removed afterwards. Removing inside this loop would
			// shift later elements past j.
			for (int i = Count, j = 0; j < i; j++) if (this[j].ChunkID == chunkID) list.Add(this[j]);
			// Each removal finds the first reference match, so a chunk listed twice removes both
			// of its occurrences.
			foreach (FileChunk deadChunk in list) Remove(deadChunk);
		}
		/// <summary>
		/// Reverses the order of the elements in the entire collection.
		/// </summary>
		public virtual void Reverse()
		{
			if (_data.Count > 1) System.Array.Reverse(_data.Items, 0, _data.Count);
		}
		/// <summary>
		/// Reverses the order of the elements in a range of the collection.
		/// </summary>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count) throw new System.ArgumentException("Arguments denote invalid range of elements.");
			if (count > 1 && _data.Count > 1) System.Array.Reverse(_data.Items, index, count);
		}
		/// <summary>
		/// Sorts the entire collection using the default comparer.
		/// </summary>
		public virtual void Sort()
		{
			if (_data.Count > 1) System.Array.Sort(_data.Items, 0, _data.Count);
		}
		/// <summary>
		/// Sorts the entire collection using a specified comparer.
		/// </summary>
		public virtual void Sort(System.Collections.IComparer comparer)
		{
			if (_data.Count > 1) System.Array.Sort(_data.Items, 0, _data.Count, comparer);
		}
		/// <summary>
		/// Sorts a range of the collection using a specified comparer.
		/// </summary>
		public virtual void Sort(int index, int count, System.Collections.IComparer comparer)
		{
			if (index < 0) throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0) throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			if (index + count > _data.Count) throw new System.ArgumentException("Arguments denote invalid range of elements.");
			if (count > 1 && _data.Count > 1) System.Array.Sort(_data.Items, index, count, comparer);
		}
		/// <summary>
		/// Creates an array containing all the elements of the collection.
		/// </summary>
		public FileChunk[] ToArray()
		{
			FileChunk[] result = new FileChunk[_data.Count];
			System.Array.Copy(_data.Items, result, _data.Count);
			return result;
		}
		/// <summary>
		/// Sets the capacity to the actual number of elements in the collection.
		/// </summary>
		public virtual void TrimToSize() { _data.SetCapacity(_data.Count); }
		#endregion
		#endregion

		#region Private implementation.
		/// <summary>
		/// Shared by the constructors and the public AddRange overloads. count is the number of
		/// leading elements taken from array. When a FileChunkList is the source, count is its
		/// Count, not the length of its backing array.
		/// </summary>
		private void AddRange(FileChunk[] array, int count)
		{
			if (count == 0) return;
			// The first count elements of array are checked against the current contents and
			// against the earlier elements of array.
			if (_data.IsUnique) for (int i = 0; i < count; i++) { ThrowDuplicates(array[i]); for (int j = 0; j < i; j++) if (ReferenceEquals(array[j], array[i])) throw new System.NotSupportedException("Unique collections cannot contain duplicate elements."); }
			// Grows at most once per range. For example, with Count 10, capacity 16 and 20
			// incoming, doubling gives 32, which covers the needed 30.
			if (_data.Count + count > _data.Items.Length) _data.EnsureCapacity(_data.Count + count);
			System.Array.Copy(array, 0, _data.Items, _data.Count, count);
			_data.Count += count;
		}
		private void ThrowDuplicates()
		{
			FileChunk[] items = _data.Items;
			// Walks from the end. An element whose first match by reference lies at a lower index
			// occurs more than once. Index 0 is never tested because it can only be a first
			// occurrence.
			for (int i = _data.Count - 1; i > 0; i--) if (IndexOf(items[i]) < i) throw new System.InvalidOperationException("Collection cannot contain duplicate elements.");
		}
		/// <summary>
		/// Used before adding or inserting. Any existing reference equal to value, including a
		/// second null, is rejected.
		/// </summary>
		private void ThrowDuplicates(FileChunk value) { if (IndexOf(value) >= 0) throw new System.NotSupportedException("Unique collections cannot contain duplicate elements."); }
		/// <summary>
		/// Used when replacing at index. Finding the same reference at index itself is allowed, so
		/// assigning an element back to its own slot succeeds.
		/// </summary>
		private void ThrowDuplicates(FileChunk value, int index) { int i = IndexOf(value); if (i >= 0 && i != index) throw new System.NotSupportedException("Unique collections cannot contain duplicate elements."); }
		#endregion

		#region Enumerator.
		[System.Serializable]
		private sealed class Enumerator : IFileChunkEnumerator, System.Collections.IEnumerator
		{
			private readonly Data list;
			private int index, revision;
			internal Enumerator(Data data)
			{
				list = data;
				// The count at creation is the limit for MoveNext and the marker for detecting
				// changes.
				revision = data.Count;
				index = -1;
			}
			public FileChunk Current
			{
				get
				{
					if (index < 0 || index >= list.Count) throw new System.InvalidOperationException("Enumerator is not on a collection element.");
					return list.Items[index];
				}
			}
			object System.Collections.IEnumerator.Current { get { return Current; } }
			public bool MoveNext()
			{
				// The check compares element counts, so only changes that alter Count stop the
				// enumeration. Past the end, MoveNext keeps returning false.
				if (revision != list.Count) throw new System.InvalidOperationException("Enumerator invalidated by modification to collection.");
				return (++index < revision);
			}
			public void Reset() { revision = list.Count; index = -1; }
		}
		#endregion

		#region Read-only wrapper.
		private sealed class ReadOnlyList : FileChunkList
		{
			public ReadOnlyList(Data data) : base(data) { }
			public override int Capacity { get { return base.Capacity; } set { throw new System.NotSupportedException("Read-only collections cannot be modified."); } }
			public override bool IsFixedSize { get { return true; } }
			public override bool IsReadOnly { get { return true; } }
			public override bool IsUnique { get { return base.IsUnique; } set { throw new System.NotSupportedException("Read-only collections cannot be modified."); } }
			public override FileChunk this[int index]
			{
				get { return base[index]; }
				set { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			}
			public override int Add(FileChunk value) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void AddRange(FileChunkList collection) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void AddRange(FileChunk[] array) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void Clear() { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			/// <summary>
			/// The clone has its own Data, so it no longer follows changes to the original source
			/// list.
			/// </summary>
			public override object Clone() { FileChunkList list = (FileChunkList)base.Clone(); return new ReadOnlyList(list._data); }
			public override void Insert(int index, FileChunk value) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void RemoveAt(int index) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void RemoveRange(int index, int count) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void Reverse() { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void Reverse(int index, int count) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void Sort() { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void Sort(System.Collections.IComparer comparer) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void Sort(int index, int count, System.Collections.IComparer comparer) { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
			public override void TrimToSize() { throw new System.NotSupportedException("Read-only collections cannot be modified."); }
		}
		#endregion
	}
}
