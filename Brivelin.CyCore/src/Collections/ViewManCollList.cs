/*
 * Keeps an ordered, growable list of ViewMan objects in an array that doubles in size when it
 * fills. It implements IList with typed overloads, lookup by ViewManGuid and an optional
 * uniqueness mode. All state lives in a nested Data object. The list, its enumerators and any
 * ReadOnly wrapper hold that same Data, so each of them sees changes made through the list. Add,
 * AddRange, Insert and the indexer setter run the CheckUnique overloads first when IsUnique is
 * set, grow the array through EnsureCapacity, then place or shift elements with Array.Copy and
 * update Count. The ReadOnlyList subclass overrides the virtual mutators so that they throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using Brivelin.CyMath;
using NineRays.Obfuscator;


namespace Brivelin.CyCore.Collections
{
	//----------------------------------------------------------------------------

	[ Serializable ]
	public class ViewManCollList : IViewManCollList, ICloneable, IList, ICollection, IEnumerable
	{
		#region Data Class

		/// <summary>
		/// Holds the backing array, the live element count and the uniqueness flag. Clear, RemoveAt
		/// and RemoveRange null the slots at and beyond Count, so the array keeps no stale
		/// references past the live items.
		/// </summary>
		[ Serializable ]
		[ NotObfuscateAttribute ]
		private sealed class Data
		{
			/// <summary>
			/// Used by the default constructor, by EnsureCapacity when the array is empty, and by
			/// SetCapacity when it is asked for zero.
			/// </summary>
			public const int DefaultCapacity = 16;
			[ NotObfuscateAttribute ]
			public ViewMan[] Items;
			[ NotObfuscateAttribute ]
			public int Count;
			[ NotObfuscateAttribute ]
			public bool IsUnique;

			/// <summary>
			/// Checks a CopyTo destination. An empty list copying to index 0 returns early, so it
			/// passes even with a zero-length array, which the arrayIndex &gt;= Length test would
			/// otherwise reject. Example: array length 10, arrayIndex 7 and Count 4 leave only 3
			/// slots, so it throws.
			/// </summary>
			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null)
				{
					throw new ArgumentNullException("array");
				}
				if (array.Rank > 1)
				{
					throw new ArgumentException("Argument cannot be multidimensional.", "array");
				}
				if (arrayIndex == 0 && Count == 0)
				{
					return;
				}
				if (arrayIndex < 0)
				{
					throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}
				if (arrayIndex >= array.Length)
				{
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
				}
				if (Count > array.Length - arrayIndex)
				{
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
				}
			}

			/// <summary>
			/// Grows to double the current length, or to DefaultCapacity from an empty array, but
			/// never below minimum. Example: length 16 and minimum 17 give 32, while length 16 and
			/// minimum 40 give 40.
			/// </summary>
			public void EnsureCapacity(int minimum)
			{
				int capacity = (Items.Length == 0 ? DefaultCapacity : Items.Length * 2);
				if (capacity < minimum)
				{
					capacity = minimum;
				}
				SetCapacity(capacity);
			}

			/// <summary>
			/// Reallocates the array and copies the first Count items, so the new capacity must not
			/// be below Count; the Capacity setter enforces this. Asking for zero allocates
			/// DefaultCapacity instead, so TrimToSize on an empty list leaves 16 slots.
			/// </summary>
			public void SetCapacity(int capacity)
			{
				if (capacity == Items.Length)
				{
					return;
				}
				if (capacity == 0)
				{
					Items = new ViewMan[DefaultCapacity];
					return;
				}
				ViewMan[] destinationArray = new ViewMan[capacity];
				Array.Copy(Items, destinationArray, Count);
				Items = destinationArray;
			}
		}

		#endregion

		#region Data Fields

		/// <summary>
		/// The only state of the list. Being readonly, it stays the same Data object that
		/// enumerators and ReadOnly wrappers were given.
		/// </summary>
		[ NotObfuscateAttribute ]
		readonly private ViewManCollList.Data _data;

		#endregion

		#region Constructors / Destructor

		/// <summary>
		/// Wraps an existing Data without copying it; ReadOnlyList uses this to share the source
		/// list's storage.
		/// </summary>
		private ViewManCollList( ViewManCollList.Data data )
		{
			_data = data;
		}

		public ViewManCollList()
		{
			_data = new Data();
			_data.Items = new ViewMan[ Data.DefaultCapacity ];
		}

		/// <summary>
		/// Zero is accepted and gives an empty array; the first Add then grows it to
		/// DefaultCapacity.
		/// </summary>
		public ViewManCollList( int capacity )
		{
			if (capacity < 0)
			{
				throw new ArgumentOutOfRangeException( "capacity", capacity, "Argument cannot be negative." );
			}
			_data = new Data();
			_data.Items = new ViewMan[ capacity ];
		}

		/// <summary>
		/// Sizes the array to exactly the source's Count. The new list is not unique, so AddItems
		/// runs no duplicate checks even if the source is unique.
		/// </summary>
		public ViewManCollList( ViewManCollList collection )
		{
			if (collection == null)
			{
				throw new ArgumentNullException( "collection" );
			}
			_data = new Data();
			_data.Items = new ViewMan[ collection.Count ];
			this.AddItems( collection._data.Items, collection.Count );
		}

		/// <summary>
		/// Array.Copy copies the references, not the ViewMan objects. Duplicates are accepted
		/// because the new list starts non-unique.
		/// </summary>
		public ViewManCollList( ViewMan[] array )
		{
			if (array == null)
			{
				throw new ArgumentNullException( "array" );
			}
			_data = new Data();
			_data.Items = new ViewMan[ array.Length ];
			this.AddItems( array, array.Length );
		}

		#endregion

		#region Properties

		public virtual int Capacity
		{
			get
			{
				return _data.Items.Length;
			}

			set
			{
				// Shrinking below Count would drop live items, so it is refused. Setting the
				// current length does nothing.
				if (value < _data.Count)
				{
					throw new ArgumentOutOfRangeException( "Capacity", value, "Value cannot be less than Count." );
				}
				_data.SetCapacity( value );
			}
		}

		public int Count
		{
			get
			{
				return _data.Count;
			}
		}

		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsUnique
		{
			get
			{
				return _data.IsUnique;
			}
			set
			{
				// Turning uniqueness on scans the current items first and throws before the flag
				// is set if any duplicate exists. Turning it off needs no check.
				if (value == _data.IsUnique)
				{
					return;
				}
				if (value)
				{
					this.CheckUnique();
				}
				_data.IsUnique = value;
			}
		}

		/// <summary>
		/// Returns null, rather than throwing, when no element has this ViewManGuid.
		/// </summary>
		public ViewMan this[ System.Guid key ]
		{
			get
			{
				return this.GetByKey( key );
			}
		}

		public virtual ViewMan this[ int index ]
		{
			get
			{
				if (index < 0)
				{
					throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
				}
				if (index >= _data.Count)
				{
					throw new ArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
				}
				return _data.Items[ index ];
			}

			set
			{
				if (index < 0)
				{
					throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
				}
				if (index >= _data.Count)
				{
					throw new ArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
				}
				// Passing index lets an element be stored back into its own slot, or replaced
				// there by an equal one, without counting as a duplicate.
				if (_data.IsUnique)
				{
					this.CheckUnique( value, index );
				}
				_data.Items[ index ] = value;
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException for a non-ViewMan value; null passes through.
		/// </summary>
		object System.Collections.IList.this[ int index ]
		{
			get
			{
				return this[ index ];
			}
			set
			{
				this[ index ] = (ViewMan)value;
			}
		}

		/// <summary>
		/// Returns the shared Data, so a list and its ReadOnly wrapper lock on the same object.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return _data;
			}
		}

		#endregion

		#region Methods

		public virtual int Add( ViewMan value )
		{
			if (_data.IsUnique)
			{
				this.CheckUnique( value );
			}
			int index = _data.Count;
			// The array grows only when it is full.
			if (index == _data.Items.Length)
			{
				_data.EnsureCapacity( index + 1 );
			}
			_data.Items[ index ] = value;
			// Post-increment returns the old Count, which is the index just written. Example: with
			// 3 items, the value goes to slot 3, 3 is returned and Count becomes 4.
			return _data.Count++;
		}

		int System.Collections.IList.Add( object value )
		{
			return this.Add( (ViewMan)value );
		}

		public virtual void AddRange( ViewManCollList collection )
		{
			if (collection == null)
			{
				throw new ArgumentNullException( "collection" );
			}
			this.AddItems( collection._data.Items, collection.Count );
		}

		public virtual void AddRange( ViewMan[] array )
		{
			if (array == null)
			{
				throw new ArgumentNullException( "array" );
			}
			this.AddItems( array, array.Length );
		}

		public int BinarySearch( ViewMan value, IComparer comparer )
		{
			// Searches only the live items. Array.BinarySearch needs them sorted by the same
			// comparer and returns the bitwise complement of the insertion point when the value is
			// missing.
			return Array.BinarySearch( _data.Items, 0, _data.Count, value, comparer );
		}

		public int BinarySearch( int index, int count, ViewMan value, IComparer comparer )
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			}
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			}
			if (index + count > _data.Count)
			{
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			}
			return Array.BinarySearch( _data.Items, index, count, value, comparer );
		}

		public virtual void Clear()
		{
			if (_data.Count == 0)
			{
				return;
			}
			// Nulls only the used slots and keeps the capacity.
			System.Array.Clear( _data.Items, 0, _data.Count );
			_data.Count = 0;
		}

		/// <summary>
		/// Makes a shallow copy: the new list holds the same ViewMan references and keeps the
		/// IsUnique setting.
		/// </summary>
		public virtual object Clone()
		{
			ViewManCollList collection = new ViewManCollList( _data.Count );
			Array.Copy( _data.Items, 0, collection._data.Items, 0, _data.Count );
			collection._data.Count = _data.Count;
			collection._data.IsUnique = _data.IsUnique;
			return collection;
		}

		public bool Contains( ViewMan value )
		{
			return (this.IndexOf( value ) >= 0);
		}

		bool IList.Contains( object value )
		{
			return this.Contains( (ViewMan)value );
		}

		public bool ContainsKey( System.Guid key )
		{
			return (this.IndexOfKey( key ) >= 0);
		}

		/// <summary>
		/// Makes a deep copy: each non-null element is replaced by its Clone, and null slots stay
		/// null. Elements are written straight into the array, so no uniqueness checks run and the
		/// new list is not marked unique.
		/// </summary>
		public ViewManCollList Copy()
		{
			int count = _data.Count;
			ViewManCollList collection = new ViewManCollList( count );
			ViewMan[] items = this._data.Items;
			ViewMan[] collectionItems = collection._data.Items;
			for (int i = 0; i < count; i++)
			{
				if (items[ i ] != null)
				{
					collectionItems[ i ] = (ViewMan)items[ i ].Clone();
				}
			}
			collection._data.Count = count;
			return collection;
		}

		public void CopyTo( ViewMan[] array )
		{
			( (ICollection)this ).CopyTo( array, 0 );
		}

		public void CopyTo( ViewMan[] array, int arrayIndex )
		{
			( (ICollection)this ).CopyTo( array, arrayIndex );
		}

		/// <summary>
		/// Both typed CopyTo overloads end here, so CheckTargetArray validates the bounds before
		/// the single copy.
		/// </summary>
		void ICollection.CopyTo( Array array, int arrayIndex )
		{
			_data.CheckTargetArray( array, arrayIndex );
			Array.Copy( _data.Items, 0, array, arrayIndex, _data.Count );
		}

		public ViewMan GetByKey( System.Guid key )
		{
			int index = this.IndexOfKey( key );
			if (index >= 0)
			{
				return _data.Items[ index ];
			}
			return null;
		}

		public IViewManEnumerator GetEnumerator()
		{
			// The enumerator reads the shared Data and captures Count now. Adding or removing
			// items during a foreach therefore makes the next MoveNext throw.
			return new ViewManCollList.Enumerator( _data );
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)this.GetEnumerator();
		}

		/// <summary>
		/// Compares with value.Equals, so the element type's Equals decides what matches; a null
		/// value is looked for by reference. Returns the first match or -1.
		/// </summary>
		public int IndexOf( ViewMan value )
		{
			int count = _data.Count;
			ViewMan[] items = _data.Items;
			if (value == null)
			{
				for (int i = 0; i < count; i++)
				{
					if (items[ i ] == null)
					{
						return i;
					}
				}
				return -1;
			}
			for (int i = 0; i < count; i++)
			{
				if (value.Equals( items[ i ] ))
				{
					return i;
				}
			}
			return -1;
		}

		int System.Collections.IList.IndexOf( object value )
		{
			return this.IndexOf( (ViewMan)value );
		}

		/// <summary>
		/// Linear scan that returns the first element whose ViewManGuid equals key. Null elements
		/// are skipped, so they never match.
		/// </summary>
		public int IndexOfKey( System.Guid key )
		{
			int count = _data.Count;
			ViewMan[] items = _data.Items;
			for (int i = 0; i < count; i++)
			{
				if (items[ i ] != null && key.Equals( items[ i ].ViewManGuid ))
				{
					return i;
				}
			}
			return -1;
		}

		public virtual void Insert( int index, ViewMan value )
		{
			int count = this._data.Count;
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			}
			if (index > count)
			{
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot exceed Count." );
			}
			if (_data.IsUnique)
			{
				this.CheckUnique( value );
			}
			// Capacity grows before the shift so the tail has a free slot to move into. Example:
			// Count 4 and index 1 move items 1 to 3 into 2 to 4, then slot 1 is written. Index
			// equal to Count appends without a shift.
			if (count == _data.Items.Length)
			{
				_data.EnsureCapacity( count + 1 );
			}
			if (index < count)
			{
				System.Array.Copy( _data.Items, index, _data.Items, index + 1, count - index );
			}
			_data.Items[ index ] = value;
			_data.Count++;
		}

		void System.Collections.IList.Insert( int index, object value )
		{
			this.Insert( index, (ViewMan)value );
		}

		public static ViewManCollList ReadOnly( ViewManCollList collection )
		{
			if (collection == null)
			{
				throw new ArgumentNullException( "collection" );
			}
			// Wraps the same Data, not a copy, so later changes made through the original list
			// show through the read-only view.
			return new ViewManCollList.ReadOnlyList( collection._data );
		}

		public void Remove( ViewMan value )
		{
			// Only the first match is removed; a missing value is ignored.
			int index = this.IndexOf( value );
			if (index >= 0)
			{
				this.RemoveAt( index );
			}
		}

		void System.Collections.IList.Remove( object value )
		{
			this.Remove( (ViewMan)value );
		}

		public virtual void RemoveAt( int index )
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			}
			if (index >= _data.Count)
			{
				throw new ArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
			}
			ViewMan[] items = _data.Items;
			// Example: Count 5 and index 1 make Count 4, move items 2 to 4 into 1 to 3, and clear
			// slot 4 to drop the old last reference.
			int newCount = --_data.Count;
			if (index < newCount)
			{
				Array.Copy( items, index + 1, items, index, newCount - index );
			}
			items[ newCount ] = null;
		}

		public virtual void RemoveRange( int index, int count )
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			}
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			}
			if (index + count > _data.Count)
			{
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			}
			if (count == 0)
			{
				return;
			}
			// Example: Count 6, index 1 and count 2 make Count 4, move the 3 items from slot 3 to
			// slot 1, and clear slots 4 and 5.
			_data.Count -= count;
			if (index < _data.Count)
			{
				Array.Copy( _data.Items, index + count, _data.Items, index, _data.Count - index );
			}
			System.Array.Clear( _data.Items, _data.Count, count );
		}

		public virtual void Reverse()
		{
			if (_data.Count > 1)
			{
				Array.Reverse( _data.Items, 0, _data.Count );
			}
		}

		public virtual void Reverse( int index, int count )
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			}
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			}
			if (index + count > _data.Count)
			{
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			}
			// Ranges of zero or one element are left as they are.
			if (count > 1 && _data.Count > 1)
			{
				Array.Reverse( _data.Items, index, count );
			}
		}

		public virtual void Sort()
		{
			if (_data.Count > 1)
			{
				// Without a comparer, Array.Sort relies on each element's IComparable
				// implementation.
				Array.Sort( _data.Items, 0, _data.Count );
			}
		}

		public virtual void Sort( System.Collections.IComparer comparer )
		{
			if (_data.Count > 1)
			{
				Array.Sort( _data.Items, 0, _data.Count, comparer );
			}
		}

		public virtual void Sort( int index, int count, System.Collections.IComparer comparer )
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			}
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			}
			if (index + count > _data.Count)
			{
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			}
			if (count > 1 && _data.Count > 1)
			{
				Array.Sort( _data.Items, index, count, comparer );
			}
		}

		public ViewMan[] ToArray()
		{
			ViewMan[] arr = new ViewMan[ _data.Count ];
			Array.Copy( _data.Items, arr, _data.Count );
			return arr;
		}

		public virtual void TrimToSize()
		{
			// Trimming an empty list leaves DefaultCapacity slots, not zero, because SetCapacity
			// treats zero that way.
			_data.SetCapacity( _data.Count );
		}

		// Geometric methods

		// returns first ViewMan2D object that represent a view in 2d
		public ViewMan2D GetViewMan2D()
		{
			foreach (ViewMan vm in this)
			{
				// The first match by position wins. Null elements fail the as test and are passed
				// over.
				if (vm as ViewMan2D != null)
				{
					return vm as ViewMan2D;
				}
			}
			return null;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Shared by the copy constructors and AddRange, and it reads only the first count entries
		/// of value. Uniqueness is checked for the whole batch before anything is copied, so a
		/// rejected batch leaves the list unchanged.
		/// </summary>
		private void AddItems( ViewMan[] value, int count )
		{
			if (count == 0)
			{
				return;
			}
			if (_data.IsUnique)
			{
				// This loops over the first count items of the source array only. Each
				// item is checked against the items already in the list and against the
				// earlier ones in the same batch.
				for (int i = 0; i < count; i++)
				{
					this.CheckUnique( value[i] );
					for (int j = 0; j < i; j++)
					{
						// The static Object.Equals also handles null entries, so two nulls in one
						// batch count as duplicates.
						if (Equals( value[i], value[j] ))
						{
							throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
						}
					}
				}
			}
			// Grows once for the whole batch rather than once per item.
			if (_data.Count + count > _data.Items.Length)
			{
				_data.EnsureCapacity( _data.Count + count );
			}
			Array.Copy( value, 0, _data.Items, _data.Count, count );
			_data.Count += count;
		}

		/// <summary>
		/// Walks backward and throws when an earlier index holds an equal element. Example: for
		/// items A, B, A, at i = 2 IndexOf returns 0, which is below 2. This overload throws
		/// InvalidOperationException, unlike the two below.
		/// </summary>
		private void CheckUnique()
		{
			ViewMan[] items = _data.Items;
			for (int i = _data.Count - 1; i > 0; i--)
			{
				if (this.IndexOf( items[ i ] ) < i)
				{
					throw new InvalidOperationException( "Collection cannot contain duplicate elements." );
				}
			}
		}

		/// <summary>
		/// Checks a value about to be added: any equal element already present is a conflict.
		/// </summary>
		private void CheckUnique( ViewMan value )
		{
			if (this.IndexOf( value ) >= 0)
			{
				throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
			}
		}

		private void CheckUnique( ViewMan value, int index )
		{
			int foundIndex = this.IndexOf( value );
			if (foundIndex >= 0 && foundIndex != index)
			{
				throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
			}
		}

		#endregion

		#region Other Classes

		/// <summary>
		/// Walks the shared Data starting from index -1. Only a change in Count is detected;
		/// replacing, sorting or reversing items keeps Count the same and goes unnoticed.
		/// </summary>
		[ Serializable ]
		private sealed class Enumerator : IViewManEnumerator, IEnumerator
		{
			#region Private fields

			private readonly ViewManCollList.Data _data;
			private int _endIndex;
			private int _index;

			#endregion

			#region Constructors / Destructor

			internal Enumerator( ViewManCollList.Data value )
			{
				_data = value;
				_endIndex = value.Count;
				_index = -1;
			}

			#endregion

			#region Methods

			public bool MoveNext()
			{
				if (_endIndex != _data.Count)
				{
					throw new InvalidOperationException( "Enumerator invalidated by modification to collection." );
				}
				// Pre-increment moves to the next slot before comparing it with the Count captured
				// at construction or Reset.
				return ++_index < _endIndex;
			}

			public void Reset()
			{
				// Recaptures Count, so the enumerator can be reused after the list has changed.
				_endIndex = _data.Count;
				_index = -1;
			}

			#endregion

			#region Properties

			public ViewMan Current
			{
				get
				{
					// Throws before the first MoveNext and after the last one.
					if (_index < 0 || _index >= _data.Count)
					{
						throw new InvalidOperationException( "Enumerator is not on a collection element." );
					}
					return _data.Items[ _index ];
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			#endregion
		}

		/// <summary>
		/// Read-only view over a shared Data. Reads go to the base class, while the mutators and
		/// the Capacity, IsUnique and indexer setters throw NotSupportedException. Remove is not
		/// overridden but calls the overridden RemoveAt when it finds a match, so it throws only if
		/// the value is present.
		/// </summary>
		private sealed class ReadOnlyList : ViewManCollList
		{
			public ReadOnlyList(Data data)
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

			public override ViewMan this[ int index ]
			{
				get
				{
					return base[ index ];
				}
				set
				{
					throw new NotSupportedException( "Read-only collections cannot be modified." );
				}
			}

			public override int Add(ViewMan value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(ViewManCollList collection)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(ViewMan[] array)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override object Clone()
			{
				// Copies the items into a separate Data and wraps that in a new read-only list, so
				// the clone no longer sees changes to the original.
				ViewManCollList collection = (ViewManCollList)base.Clone();
				return new ViewManCollList.ReadOnlyList(collection._data);
			}

			public override void Insert(int index, ViewMan value)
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

			public override void Sort(System.Collections.IComparer comparer)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(int index, int count, System.Collections.IComparer comparer)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
			
			public override void TrimToSize()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
		}

		#endregion
	}
}
