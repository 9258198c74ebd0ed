using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using NineRays.Obfuscator;

namespace Brivelin.PrilaZo.IO
{
	#region FileTypeDescriptionList (class)

	/// <summary>
	/// The IFileTypeDescriptionList implementation.
	/// </summary>
	[Serializable]
	public class FileTypeDescriptionList : IFileTypeDescriptionList, IFileTypeDescriptionCollection, IList, ICollection, IEnumerable, System.ICloneable
	{
		#region Fields

		/// <summary>
		/// The only state. Items, Count and the uniqueness flag all live in Data so that a
		/// read-only wrapper can share them.
		/// </summary>
		[NotObfuscate]
		private readonly Data _data;

		#endregion

		#region Ctors

		/// <summary>
		/// Shares the given Data rather than copying it. ReadOnly relies on this: the wrapper sees
		/// every later change made through the source list.
		/// </summary>
		private FileTypeDescriptionList(Data data)
		{
			_data = data;
		}

		/// <summary>
		/// Initializes a new instance of the FileTypeDescriptionList class.
		/// </summary>
		public FileTypeDescriptionList()
		{
			_data = new Data();
			_data.Items = new IFileTypeDescription[Data.DefaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the FileTypeDescriptionList class with the specified capacity.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public FileTypeDescriptionList(int capacity)
		{
			if (capacity < 0)
			{
				throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}

			_data = new Data();
			// A capacity of 0 gives a zero-length array. The first Add then grows it to
			// DefaultCapacity (16).
			_data.Items = new IFileTypeDescription[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the FileTypeDescriptionList class containing
		/// all the elements of the specified collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public FileTypeDescriptionList(FileTypeDescriptionList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			_data = new Data();
			_data.Items = new IFileTypeDescription[collection.Count];
			// Passes Count so only the live part of the source's backing array is copied. The
			// uniqueness flag is not carried over, so the new list starts non-unique and the copy
			// is not validated.
			AddRange(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Initializes a new instance of the FileTypeDescriptionList class containing
		/// the specified elements.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public FileTypeDescriptionList(IFileTypeDescription[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}

			_data = new Data();
			_data.Items = new IFileTypeDescription[array.Length];
			AddRange(array, array.Length);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the number of elements that the collection can contain.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public virtual int Capacity
		{
			get
			{
				return _data.Items.Length;
			}
			set
			{
				// A capacity below Count would drop elements, hence the check.
				if (value < _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				}

				// SetCapacity(0) allocates DefaultCapacity slots, so setting 0 on an empty list
				// leaves Capacity at 16, not 0.
				_data.SetCapacity(value);
			}
		}

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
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
		/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the collection can contain duplicate elements.
		/// </summary>
		public virtual bool IsUnique
		{
			get
			{
				return _data.IsUnique;
			}
			set
			{
				if (value == _data.IsUnique)
				{
					return;
				}

				// Existing contents are checked before the flag is set. A failed check throws and
				// leaves the list non-unique.
				if (value)
				{
					ValidateUniqueness();
				}

				_data.IsUnique = value;
			}
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2233", Justification = "Overloading inflates OO types unnecessarily.")]
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public virtual IFileTypeDescription this[int index]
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

				// Passing index lets an element be stored back at its own position without
				// counting as a duplicate of itself.
				if (_data.IsUnique)
				{
					ValidateUniqueness(value, index);
				}

				_data.Items[index] = value;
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
				// A non-null value that is not an IFileTypeDescription throws InvalidCastException
				// here.
				this[index] = (IFileTypeDescription)value;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Implementing non-virtual IList.SyncRoot.")]
		public object SyncRoot
		{
			get
			{
				// Returns the shared Data, so a read-only wrapper and its source lock on the same
				// object.
				return _data;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds an element to the end of the collection.
		/// </summary>
		public virtual int Add(IFileTypeDescription value)
		{
			// Uniqueness is by reference, through IndexOf. Two distinct objects describing the
			// same type are both accepted.
			if (_data.IsUnique)
			{
				ValidateUniqueness(value);
			}

			int index = _data.Count;;

			// Grows only when full. EnsureCapacity doubles the length, e.g. 16 -> 32, or jumps
			// from an empty array to 16.
			if (index == _data.Items.Length)
			{
				_data.EnsureCapacity(index + 1);
			}

			_data.Items[index] = value;
			// Post-increment returns the index just filled, which is the old Count.
			return _data.Count++;
		}

		int IList.Add(object value)
		{
			return Add((IFileTypeDescription)value);
		}

		/// <summary>
		/// Adds a range of elements to the end of the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public virtual void AddRange(FileTypeDescriptionList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			AddRange(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Adds a range of elements to the end of the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public virtual void AddRange(IFileTypeDescription[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}

			AddRange(array, array.Length);
		}

		/// <summary>
		/// Searches the entire sorted collection for an element using the specified
		/// comparer and returns the zero-based index of the element.
		/// </summary>
		public int BinarySearch(IFileTypeDescription value, IComparer comparer)
		{
			// The range must already be sorted by the same comparer for the result to be
			// meaningful. A negative result is the bitwise complement of the insertion point, as
			// with Array.BinarySearch.
			return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}

		/// <summary>
		/// Searches a range of elements in the sorted collection for an
		/// element using the specified comparer and returns the
		/// zero-based index of that element.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public int BinarySearch(int index, int count, IFileTypeDescription value, IComparer comparer)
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
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}

			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public virtual void Clear()
		{
			if (_data.Count == 0)
			{
				return;
			}

			// Clears only the used slots so the removed references can be collected. Capacity is
			// kept.
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the collection.
		/// </summary>
		public virtual object Clone()
		{
			// Capacity equals Count, so a clone of an empty list has a zero-length array that
			// grows to 16 on first Add. Elements are copied as references, so both lists hold the
			// same description objects.
			FileTypeDescriptionList clone = new FileTypeDescriptionList(_data.Count);
			Array.Copy(_data.Items, 0, clone._data.Items, 0, _data.Count);

			clone._data.Count = _data.Count;
			// Set directly, so the copied contents are not re-validated.
			clone._data.IsUnique = _data.IsUnique;

			return clone;
		}

		/// <summary>
		/// Determines whether the collection contains the specified element.
		/// </summary>
		public bool Contains(IFileTypeDescription value)
		{
			return IndexOf(value) >= 0;
		}

		bool IList.Contains(object value)
		{
			return Contains((IFileTypeDescription)value);
		}

		/// <summary>
		/// Copies the entire collection to an array.
		/// </summary>
		public void CopyTo(IFileTypeDescription[] array)
		{
			((ICollection)this).CopyTo(array, 0);
		}

		/// <summary>
		/// Copies the entire collection to an array, starting at the specified index of the target array.
		/// </summary>
		public void CopyTo(IFileTypeDescription[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			// Validates first, so nothing is written when the target is too small.
			_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033", Justification = "Implementing non-virtual interface method.")]
		public IFileTypeDescriptionEnumerator GetEnumerator()
		{
			// The enumerator reads the shared Data, so it tracks the live list.
			return new Enumerator(_data);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		/// <summary>
		/// Searches for the specified element and returns the zero-based index of the first occurrence within the entire collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2233", Justification = "Overloading inflates OO types unnecessarily.")]
		public int IndexOf(IFileTypeDescription value)
		{
			int count = _data.Count;
			IFileTypeDescription[] items = _data.Items;

			// Null entries may be stored and are found like any other value.
			if (value == null)
			{
				for (int i = 0; i < count; i++)
				{
					if (items[i] == null)
					{
						return i;
					}
				}

				return -1;
			}

			// Reference comparison (== on the interface type). The elements' own Equals is not
			// consulted.
			for (int i = 0; i < count; i++)
			{
				if (value == items[i])
				{
					return i;
				}
			}

			return -1;
		}

		int IList.IndexOf(object value)
		{
			return IndexOf((IFileTypeDescription)value);
		}

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public virtual void Insert(int index, IFileTypeDescription value)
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

			if (_data.IsUnique)
			{
				ValidateUniqueness(value);
			}

			// Grow before shifting so the copy to index + 1 has room for the last element.
			if (count == _data.Items.Length)
			{
				_data.EnsureCapacity(count + 1);
			}

			if (index < count) // shift elements by one
			{
				// Array.Copy handles an overlapping source and destination as if through a
				// temporary copy, so shifting right within the same array is correct.
				Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);
			}

			_data.Items[index] = value;
			_data.Count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (IFileTypeDescription)value);
		}

		/// <summary>
		/// Returns a read-only wrapper for the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		public static FileTypeDescriptionList ReadOnly(FileTypeDescriptionList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			// The wrapper shares the collection's Data. Later changes to the collection show
			// through it, while every mutator on the wrapper throws.
			return new ReadOnlyList(collection._data);
		}

		/// <summary>
		/// Removes the first occurrence of the specified element from the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2233", Justification = "Overloading inflates OO types unnecessarily.")]
		public void Remove(IFileTypeDescription value)
		{
			int index = IndexOf(value);

			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		void IList.Remove(object value)
		{
			Remove((IFileTypeDescription)value);
		}

		/// <summary>
		/// Removes the element at the specified index from the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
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

			IFileTypeDescription[] items = _data.Items;

			// Count is lowered first so curCount is both the number of elements kept and the index
			// of the slot freed at the end. Example: Count 5, index 1 -> curCount 4, items 2..4
			// move to 1..3, and slot 4 is cleared.
			int curCount = --_data.Count;

			if (index < curCount) // shift elements by one
			{
				Array.Copy(items, index + 1, items, index, curCount - index);
			}

			items[curCount] = null; // unreference any previous element
		}

		/// <summary>
		/// Removes a range of elements from the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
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
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}

			if (count == 0)
			{
				return;
			}

			// Example: Count 10, index 2, count 3 -> Count becomes 7, items 5..9 move to 2..6, and
			// slots 7..9 are cleared.
			_data.Count -= count;

			if (index < _data.Count) // shift elements by count
			{
				Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
			}

			Array.Clear(_data.Items, _data.Count, count);
		}

		/// <summary>
		/// Reverses the elements in the collection.
		/// </summary>
		public virtual void Reverse()
		{
			if (_data.Count > 1)
			{
				Array.Reverse(_data.Items, 0, _data.Count);
			}
		}

		/// <summary>
		/// Reverses the elements in a range of elements in the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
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
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}

			if (count > 1 && _data.Count > 1)
			{
				Array.Reverse(_data.Items, index, count);
			}
		}

		/// <summary>
		/// Sorts the elements in the entire collection with the default comparer.
		/// </summary>
		public virtual void Sort()
		{
			if (_data.Count > 1)
			{
				// The default comparer needs the elements to implement IComparable, otherwise
				// Array.Sort throws InvalidOperationException.
				Array.Sort<IFileTypeDescription>(_data.Items, 0, _data.Count);
			}
		}

		/// <summary>
		/// Sorts the elements in the entire collection using the specified comparer.
		/// </summary>
		public virtual void Sort(IComparer comparer)
		{
			if (_data.Count > 1)
			{
				Array.Sort(_data.Items, 0, _data.Count, comparer);
			}
		}

		/// <summary>
		/// Sorts the elements in a range of elements in the collection using the specified comparer.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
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
				throw new ArgumentException("Arguments denote invalid range of elements.");
			}

			if (count > 1 && _data.Count > 1)
			{
				Array.Sort(_data.Items, index, count, comparer);
			}
		}

		/// <summary>
		/// Copies the elements of the collection to a new array.
		/// </summary>
		public IFileTypeDescription[] ToArray()
		{
			IFileTypeDescription[] array = new IFileTypeDescription[_data.Count];
			Array.Copy(_data.Items, array, _data.Count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the collection.
		/// </summary>
		[SuppressMessage("Microsoft.Sync", "MS0002", Justification = "Reviewed per MSDN Library.")]
		public virtual void TrimToSize()
		{
			// On an empty list this allocates DefaultCapacity slots (see SetCapacity), so Capacity
			// becomes 16, not 0.
			_data.SetCapacity(_data.Count);
		}

		/// <summary>
		/// Returns true as soon as one non-null entry reports that it covers the extension, and
		/// false for an empty list. How a match is decided rests with each entry's
		/// IncludesExtension.
		/// </summary>
		public bool IncludesExtension(string extension)
		{
			// we are going to manually look for the extension in the various type descriptions
			// so that we aren't having to use the IndexOf method needlessly.  we can exit our
			// search as soon as we find the extension in one of the entries, so a for loop
			// accomplishes this more efficiently and effectively.
			int count = _data.Count;
			IFileTypeDescription[] items = _data.Items;

			for (int i = 0; i < count; i++)
			{
				if ((items[i] != null) && items[i].IncludesExtension(extension))
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Utility

		/// <summary>
		/// arrayCount limits the copy to the first arrayCount slots, so another list's backing
		/// array can be passed together with its spare capacity.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
		private void AddRange(IFileTypeDescription[] array, int arrayCount)
		{
			if (arrayCount == 0)
			{
				return;
			}

			// Values are checked before anything is copied, so a failed check leaves the list
			// unchanged.
			if (_data.IsUnique)
			{
				for (int i = 0; i < arrayCount; i++)
				{
					ValidateUniqueness(array[i]);
					for (int j = 0; j < i; j++)
					{
						if (array[j] == array[i])
						{
							throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
						}
					}
				}
			}

			if ((_data.Count + arrayCount) > _data.Items.Length)
			{
				// Example: capacity 16, Count 10, adding 20 -> doubling gives 32, which covers 30,
				// so capacity becomes 32.
				_data.EnsureCapacity(_data.Count + arrayCount);
			}

			Array.Copy(array, 0, _data.Items, _data.Count, arrayCount);
			_data.Count += arrayCount;
		}

		private void ValidateUniqueness()
		{
			IFileTypeDescription[] items = _data.Items;

			// IndexOf returns the first match, so any i whose first match lies before it is a
			// later duplicate. Index 0 cannot be a later copy and is skipped.
			for (int i = (_data.Count - 1); i > 0; --i) // backwards optimizes Contains() calls
			{
				if (IndexOf(items[i]) < i) // duplicate
				{
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2233", Justification = "Overloading inflates OO types unnecessarily.")]
		private void ValidateUniqueness(IFileTypeDescription value)
		{
			if (IndexOf(value) >= 0)
			{
				throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2233", Justification = "Overloading inflates OO types unnecessarily.")]
		private void ValidateUniqueness(IFileTypeDescription value, int index)
		{
			int indexOf = IndexOf(value);

			if ((indexOf >= 0) && (indexOf != index))
			{
				throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		#endregion

		#region Data (class)

		/// <summary>
		/// Underlying data for the collection.
		/// </summary>
		[Serializable]
		[NotObfuscate]
		private sealed class Data
		{
			#region Fields

			[NotObfuscate]
			public const int DefaultCapacity = 16;

			[NotObfuscate]
			public IFileTypeDescription[] Items;

			[NotObfuscate]
			public int Count;

			[NotObfuscate]
			public bool IsUnique;

			#endregion

			#region Methods

			[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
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

				// An empty list may be copied to index 0 of any array, including an empty one,
				// which the arrayIndex >= array.Length check would otherwise reject.
				if ((arrayIndex == 0) && (Count == 0))
				{
					return;
				}

				if (arrayIndex < 0)
				{
					throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}

				if (arrayIndex >= array.Length)
				{
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
				}

				if (Count > (array.Length - arrayIndex))
				{
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
				}
			}

			public void EnsureCapacity(int minimum)
			{
				// Doubles the current length, or starts at 16 from an empty array, but never goes
				// below minimum.
				int capacity = (Items.Length == 0) ? DefaultCapacity : (Items.Length * 2);

				if (capacity < minimum)
				{
					capacity = minimum;
				}

				SetCapacity(capacity);
			}

			public void SetCapacity(int capacity)
			{
				if (capacity == Items.Length)
				{
					return;
				}

				// Zero is not honoured: it yields DefaultCapacity slots. This is reached only when
				// Count is 0, since callers never pass a capacity below Count.
				if (capacity == 0)
				{
					Items = new IFileTypeDescription[DefaultCapacity]; // default
					return;
				}

				IFileTypeDescription[] array = new IFileTypeDescription[capacity];
				// Only the first Count slots are copied. The rest of the new array stays null.
				Array.Copy(Items, array, Count);

				Items = array;
			}

			#endregion
		}

		#endregion
		
		#region Enumerator (class)

		/// <summary>
		/// IFileTypeDescriptionEnumerator implementation.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : IFileTypeDescriptionEnumerator, IEnumerator
		{
			#region Fields

			private readonly Data _data;
			private int _index;
			private int _enumCount;

			#endregion

			#region Ctors

			internal Enumerator(Data data)
			{
				_data = data;
				// Count is captured here. MoveNext throws once Count differs, so adds and removes
				// during enumeration are detected.
				_enumCount = data.Count;
				_index = -1;
			}

			#endregion

			#region Methods

			public IFileTypeDescription Current
			{
				get
				{
					// Current throws before the first MoveNext (_index -1) and after the end.
					if (_index < 0 || _index >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}

					return _data.Items[_index];
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			public bool MoveNext()
			{
				if (_enumCount != _data.Count)
				{
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}

				return (++_index < _enumCount);
			}

			public void Reset()
			{
				// Re-captures Count, so an enumerator can be reused after the list has changed.
				_enumCount = _data.Count;
				_index = -1;
			}

			#endregion
		}

		#endregion

		#region ReadOnly List (class)

		/// <summary>
		/// ReadOnlyList implementation.
		/// </summary>
		private sealed class ReadOnlyList : FileTypeDescriptionList
		{
			#region Ctors

			[SuppressMessage("Microsoft.Usage", "CA2208", Justification = "Use standard exception's inherited ParamName property.")]
			public ReadOnlyList(Data data) : base(data)
			{
			}

			#endregion

			#region Methods
			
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
				get
				{
					return base.IsUnique;
				}
				set
				{
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override IFileTypeDescription this[int index]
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

			public override int Add(IFileTypeDescription value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(FileTypeDescriptionList collection)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(IFileTypeDescription[] array)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override object Clone()
			{
				// base.Clone copies into fresh Data, so this gives an independent read-only
				// snapshot, unlike ReadOnly, which shares the source's Data.
				FileTypeDescriptionList collection = (FileTypeDescriptionList)base.Clone();
				return new ReadOnlyList(collection._data);
			}

			public override void Insert(int index, IFileTypeDescription value)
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
	}

	#endregion
}
