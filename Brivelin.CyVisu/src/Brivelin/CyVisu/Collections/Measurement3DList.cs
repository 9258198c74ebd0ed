using System;
using System.Collections;
using NineRays.Obfuscator;

using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>
	/// Measurement3D collection.
	/// </summary>
	[Serializable]
	public class Measurement3DList : IMeasurement3DList, IMeasurement3DCollection, IList, ICollection, IEnumerable, ICloneable
	{

        /// <summary>
        /// Collection data.
        /// </summary>
        [NotObfuscate]
        private readonly Data _data;


    #region Данные коллекции

        /// <summary>
        /// Private data container used by the list.
        /// </summary>
        /// <remarks>
        /// Implemented as a seperate class to separate the externally "public" list from 
        /// the data that it contains.  This allows read-only lists that share the same
        /// data as their (possibly read-write) source.
        /// </remarks>
        [Serializable]
        [NotObfuscate]
        sealed class Data
        {

            /// <summary>
            /// The default capacity of the list; used when not specified in the constructor.
            /// </summary>
            [NotObfuscate]
            public const int DefaultCapacity = 16;


            /// <summary>
            /// Collection items.
            /// </summary>
            [NotObfuscate]
            public Measurement3D[] Items;


            /// <summary>
            /// Number of items in the collection.
            /// </summary>
            [NotObfuscate]
            public int Count;


            /// <summary>
            /// Whether duplicated elements are allowed.
            /// </summary>
            [NotObfuscate]
            public bool IsUnique;


            /// <summary>
            /// Verifies that the Array has room to contain remaining elements from the collection.
            /// </summary>
            public void CheckTargetArray( Array array, int arrayIndex )
            {
                if ( array == null )
                {
                    throw new BaseArgumentNullException("array");
                }
                if ( array.Rank > 1 )
                {
                    throw new ArgumentException( "Argument cannot be multidimensional.", "array" );
                }
                // An empty collection copied at index 0 is accepted even into a zero-length array,
                // which the later length check would otherwise reject.
                if ( arrayIndex == 0 && Count == 0 )
                {
                    return;
                }
                if ( arrayIndex < 0 )
                {
                    throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
                }
                if ( arrayIndex >= array.Length )
                {
                    throw new ArgumentException( "Argument must be less than array length.", "arrayIndex" );
                }
                // Example: copying 5 items into an array of length 8 works from index 3 (8 - 3 =
                // 5) but fails from index 4.
                if ( Count > array.Length - arrayIndex )
                {
                    throw new ArgumentException( "Argument section must be large enough for collection.", "array" );
                }
            }


            /// <summary>
            /// Ensures sufficient capacity to receive the specified an item count.
            /// Capacity will double until number is reached.
            /// </summary>
            /// <param name="minimum">Minimum number of elements that must to be supported.</param>
            public void EnsureCapacity( int minimum )
            {
                // Growth doubles the current length, or jumps to 16 from an empty array, and is
                // raised to the requested minimum if that is larger; for example 16 slots with 30
                // needed grows to 32, but 16 slots with 40 needed grows to 40.
                int capacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
                if (capacity < minimum)
                {
                    capacity = minimum;
                }
                SetCapacity(capacity);
            }


            /// <summary>
            /// Sets the collection capacity to the specified value reallocating and
            /// copying the items if necessary.
            /// </summary>
            /// <param name="capacity">Capacity to be set.</param>
            public void SetCapacity( int capacity )
            {
                if (capacity == Items.Length)
                {
                    return;
                }
                // A request for zero capacity, as TrimToSize on an empty list, allocates 16 slots
                // instead, so Capacity never ends at 0 through this path.
                if (capacity == 0)
                {
                    Items = new Measurement3D[DefaultCapacity];
                    return;
                }
                Measurement3D[] objArray = new Measurement3D[capacity];
                // Only the first Count items are copied, so shrinking below Count would lose
                // items; the Capacity setter rejects such values before calling here.
                Array.Copy(Items, objArray, Count);
                Items = objArray;
            }
        }

		#endregion Данные коллекции


		#region Конструкторы

        /// <summary>
        /// Private constructor used for read-only lists that reference existing source data.
        /// </summary>
        Measurement3DList( Data data )
        {
            // The data object is shared, not copied, so a read-only list sees every later change
            // made through its source.
            _data = data;
            return;
        }


		/// <summary>
		/// Default constructor with initial capacity of 16.
		/// </summary>
        public Measurement3DList()
		{
			_data = new Data();
            _data.Items = new Measurement3D[Data.DefaultCapacity];
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="capacity">Initial number of items to allocate.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">
		/// Thrown if the capacity is negative.
		/// </exception>
		public Measurement3DList( int capacity )
		{
			if (capacity < 0)
			{
                throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}
			_data = new Data();
			_data.Items = new Measurement3D[capacity];
		}


		/// <summary>
		/// Copy Constructor. 
		/// </summary>
		/// <param name="collection">
		///	Collection to copy values from.
		/// </param>
		/// <exception cref="BaseArgumentNullException">
		///	Thrown if the supplied collection is null.
		/// </exception>
		public Measurement3DList( Measurement3DList collection )
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			_data = new Data();
			_data.Items = new Measurement3D[collection.Count];
			// The copy constructor goes through AddArr with IsUnique still false, so the copy
			// never inherits uniqueness and no duplicate check runs.
			AddArr(collection._data.Items, collection.Count);
		}


		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="array">
		///	Array to copy values from.
		/// </param>
		/// <exception cref="BaseArgumentNullException">
		///	Thrown if the supplied array is null.
		/// </exception>
		public Measurement3DList( Measurement3D[] array )
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}
			_data = new Data();
			_data.Items = new Measurement3D[array.Length];
			AddArr(array, array.Length);
		}

		#endregion Конструкторы


		#region "IMeasurement3DList" implementation


        /// <summary>
        /// List capacity (number of allocated elements).
        /// </summary>
        public virtual int Capacity
        {

            get { return _data.Items.Length; }

            /// <exception cref="BaseArgumentOutOfRangeException">
			/// Thrown if the assigned value is less than Count.
			/// </exception>
            set
            {
                if (value < _data.Count)
                {
                    throw new BaseArgumentOutOfRangeException( "Capacity", value, "Value cannot be less than Count." );
                }
                _data.SetCapacity(value);
            }
        }


        /// <summary>
		/// Number of elements in the list.
		/// </summary>
        public int Count
		{
			get { return _data.Count; }
		}


		/// <summary>
		/// Type of the array.
		/// </summary>
		public virtual bool IsFixedSize { get { return false; } }


		/// <summary>
		/// Whether the collection is read-only.
		/// </summary>
		public virtual bool IsReadOnly { get { return false; } }


		/// <summary>
		/// Whether the collection is thread safe.
		/// </summary>
		public bool IsSynchronized { get { return false; } }


        /// <summary>
        /// Get or set whether the collection allows only
        /// unique elements.
        /// </summary>
        public virtual bool IsUnique
        {

            get { return _data.IsUnique; }

            set
            {

                if ( value == _data.IsUnique )
                    return;

                // Uniqueness is verified only when switching it on; if the check throws, IsUnique
                // stays false and the items are unchanged.
                if ( value )
                    CheckItemsAreUnique();

                _data.IsUnique = value;
            }
        }


		/// <summary>
		/// Gets or sets an item at a specified index.
		/// </summary>
		/// <value>The Measurement3D at the desired index.</value>
		/// <exception cref="BaseArgumentOutOfRangeException">Thrown if the index is outside of extents of the list.</exception>
		public virtual Measurement3D this[ int index ]
		{

			get
			{

				if (index < 0)
				{
                    throw new BaseArgumentOutOfRangeException("index", index, "Measurement3DCollection.get[]: " + "Argument cannot be negative.");
				}

				if (index >= _data.Count)
				{
                    throw new BaseArgumentOutOfRangeException( "index", index, "Measurement3DCollection.get[]: " + "Argument must be less than Count." );
				}

				return _data.Items[index];
			}

			set
			{

				if (index < 0)
				{
                    throw new BaseArgumentOutOfRangeException("index", index, "Measurement3DCollection.set[]: " + "Argument cannot be negative.");
				}

				if (index >= _data.Count)
				{
                    throw new BaseArgumentOutOfRangeException( "index", index, "Measurement3DCollection.set[]: " + "Argument must be less than Count." );
				}

				// The index overload lets an item be assigned back to its own slot without
				// tripping the duplicate check.
				if ( _data.IsUnique )
                    CheckItemDuplication(value, index);

				_data.Items[index] = value;
			}
		}


		/// <summary>
		/// IList implementation.
		/// </summary>
		object IList.this[ int index ]
		{
			get { return this[index]; }
			// The casts throw InvalidCastException for objects of another type; null passes
			// through as a null item.
			set { this[index] = (Measurement3D)value; }
		}


		/// <summary>
		/// Return a SyncRoot object used to synchronize the collection
		/// in a thread safe manner.
		/// </summary>
		public object SyncRoot { get { return _data; } }

		#endregion "IMeasurement3DList" implementation


		#region Методы

        /// <summary>
		/// Добавить элемент в коллекцию.
		/// </summary>
		/// <param name="value">Добавляемое значение.</param>
		/// <returns>Index of the newly added item.</returns>
		public virtual int Add( Measurement3D value )
		{
			if ( _data.IsUnique )
                CheckItemDuplication(value);

			int count = _data.Count;
			if ( count == _data.Items.Length )
			{
				_data.EnsureCapacity(count + 1);
			}
			_data.Items[count] = value;
			// The post-increment returns the slot the value was written to, which is the new
			// item's index.
			return _data.Count++;
		}


		/// <summary>
		/// IList implementation.
		/// </summary>
		int IList.Add( object value ) 
		{
            return this.Add( (Measurement3D)value );
		}


		/// <summary>
		/// Common handler for 'AddRange' overloads.
		/// </summary>
		void AddArr( Measurement3D[] collArray, int collCount )
		{
			if ( collCount == 0 )
				return;

            if ( _data.IsUnique )
            {
                // This walks only the first collCount items of the source array, so for a list
                // source the unused slots beyond its Count are not checked. Each item is also
                // checked against the earlier items of the source.
                for ( int i = 0; i < collCount; i++ )
                {
                    CheckItemDuplication(collArray[i]);
                    for ( int j = 0; j < i; j++ )
                        if ( (object)collArray[j] == (object)collArray[i] )
                            throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
                }
            }

            // Capacity is grown once to cover the whole range rather than item by item.
            if ( _data.Count + collCount > _data.Items.Length )
			{
                _data.EnsureCapacity( _data.Count + collCount );
			}

			Array.Copy(collArray, 0, _data.Items, _data.Count, collCount);
			_data.Count += collCount;
		}


        /// <summary>
		/// Добавить список значений в коллекцию.
		/// </summary>
		/// <param name="collection">Массив значений, добавляемых в коллекцию.</param>
		/// <exception cref="BaseArgumentNullException">Thrown if the supplied collection is null.</exception>
		public virtual void AddRange( Measurement3DList collection )
		{
			if ( collection == null )
			{
				throw new BaseArgumentNullException("collection");
			}
			AddArr( collection._data.Items, collection.Count );
		}


        /// <summary>
		/// Добавить массив значений в коллекцию.
		/// </summary>
		/// <param name="array">Массив значений, добавляемых в коллекцию.</param>
		/// <exception cref="BaseArgumentNullException">Thrown if the supplied array is <see langword="null"/>.</exception>
		public virtual void AddRange( Measurement3D[] array )
		{
			if ( array == null )
			{
                throw new BaseArgumentNullException("array");
			}
			AddArr( array, array.Length );
		}


		/// <summary>
		/// Binary search for a specified value using a specified comparer.
		/// </summary>
		/// <param name="value">The value to locate.</param>
		/// <param name="comparer">The comparer to use when comparing value to elements of the array.</param>
		/// <returns>The index of item if found; otherwise, a negative number (~index) if the value is not found.</returns>
		public int BinarySearch( Measurement3D value, IComparer comparer )
		{
			// The result is only meaningful if the first Count items are sorted by the same
			// comparer.
			return Array.BinarySearch( _data.Items, 0, _data.Count, value, comparer );
		}


		/// <summary>
		/// Binary search for a specified value using a specified comparer.
		/// </summary>
		/// <param name="index">The index to start searching.</param>
		/// <param name="count">The number of elements to be included in the search.</param>
		/// <param name="value">The value to locate.</param>
		/// <param name="comparer">The comparer to use when comparing value to elements of the array.</param>
		/// <returns>The index of item if found; otherwise, a negative number (~index) if the value is not found.</returns>
		/// <exception cref="BaseArgumentOutOfRangeException">Thrown if the range for search is invalid.</exception>
		public int BinarySearch( Int32 index, Int32 count, Measurement3D value, IComparer comparer )
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}

			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			}

			// Together with the two non-negative checks this keeps the range inside the used
			// items, e.g. index 3 with count 2 requires Count of at least 5.
			if (index + count > _data.Count)
			{
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			}

			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}


		/// <summary>
		/// Clears the collection of all Measurement3D.
		/// </summary>
		public virtual void Clear()
		{
			if (_data.Count == 0)
			{
				return;
			}

			// Only the used slots are cleared; Capacity is kept.
			Array.Clear( _data.Items, 0, _data.Count );
			_data.Count = 0;
			return;
		}


		/// <summary>
		/// Virtual method to return a copy the this list.
		/// </summary>
		/// <returns>An Object copy of this list.</returns>
		public virtual object Clone()
		{
			// Clone copies references only (the items are shared), whereas Copy clones each item;
			// Clone keeps IsUnique while Copy does not.
			Measurement3DList list = new Measurement3DList( _data.Count );
			Array.Copy( _data.Items, 0, list._data.Items, 0, _data.Count );
			list._data.Count = _data.Count;
            list._data.IsUnique = _data.IsUnique;
			return list;
		}


		/// <summary>
		/// Virtual method to check the list contains a specified value.
		/// </summary>
		/// <param name="value">The value to find.</param>
		/// <returns>True if the item is contained in the collection; otherwise, false.</returns>
		public bool Contains( Measurement3D value )
		{
			return ( IndexOf( value ) >= 0 );
		}


		/// <summary>
		/// IList implementation.
		/// </summary>
		bool IList.Contains( object value ) 
		{
			return this.Contains( (Measurement3D)value );
		}


		/// <summary>
		/// Return a new <see langword="Measurement3DList"/> with a copy of this list.
		/// The new list (and new elements) are all equal to, but independent of the 
		/// originals.  All elements are recursively copied.
		/// </summary>
		public Measurement3DList Copy()
		{

			int count = _data.Count;

			Measurement3DList coll = new Measurement3DList( count );
			Measurement3D[] srcItems = _data.Items;
			Measurement3D[] dstItems = coll._data.Items;
			for ( int i=0; i<count; i++ )
			{
				// Null entries stay null in the copy instead of being cloned.
				if ( srcItems[i] != null )
					dstItems[i] = (Measurement3D)srcItems[i].Clone();
			}
			coll._data.Count = count;
			return coll;
		}


        /// <summary>
		/// CopyTo the specified array.
		/// </summary>
		public void CopyTo( Measurement3D[] array )
		{
			((ICollection)this).CopyTo( array, 0 );
		}
		

        /// <summary>
		/// CopyTo the specifed array, starting the copy at the arrayIndex.
		/// </summary>
        public void CopyTo( Measurement3D[] array, Int32 arrayIndex )
		{
			((ICollection)this).CopyTo( array, arrayIndex );
		}


        /// <summary>
		/// CopyTo the specified array.
		/// </summary>
		void ICollection.CopyTo( Array array, Int32 arrayIndex )
		{
			_data.CheckTargetArray( array, arrayIndex );
			Array.Copy( _data.Items, 0, array, arrayIndex, _data.Count );
		}


        /// <summary>
        /// Get enumerator for this collection.
        /// </summary>
        /// <returns>Strongly-typed enumerator.</returns>
		public IMeasurement3DEnumerator GetEnumerator()
		{
			return (IMeasurement3DEnumerator)(new MeasurementListEnumerator( _data ));
		}


		/// <summary>
		/// IEnumerable implementation.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}


		/// <summary>
		/// Virtual method to return the index of the first occurance of the supplied value.
		/// </summary>
        /// <param name="value">The value to find.</param>
		/// <returns>Returns the index of the item, or -1 if not found.</returns>
        public int IndexOf( Measurement3D value )
		{

			int count = _data.Count;
			Measurement3D[] items = _data.Items;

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

            for (int i = 0; i < count; i++)
            {
                // Matching is by reference, not by Equals, so two distinct but equal measurements
                // are treated as different items; this also governs Contains, Remove and every
                // uniqueness check.
                if ((object)value == (object)items[i])
                {
                    return i;
                }
            }
            return -1;
        }


		/// <summary>
		/// IList implementation.
		/// </summary>
		Int32 IList.IndexOf( object value )
		{
			return this.IndexOf( (Measurement3D)value );
		}


		/// <summary>
		/// Virtual method to insert an item into the list.
		/// </summary>
		/// <param name="index">The index to insert at.</param>
		/// <param name="value">The Measurement3D to insert at the desired index.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Thrown if the index is outside of extents of the list.</exception>
		public virtual void Insert( Int32 index, Measurement3D value )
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

			if ( _data.IsUnique )
                CheckItemDuplication(value);

			if ( count == _data.Items.Length)
			{
				_data.EnsureCapacity( count + 1 );
			}

			if (index < count)
			{
				// Items from index onward are shifted up one slot to open the gap; Array.Copy
				// handles the overlapping source and destination correctly.
				Array.Copy( _data.Items, index, _data.Items, index + 1, count - index);
			}

			_data.Items[index] = value;
			_data.Count++;
		}


		/// <summary>
		/// IList implementation.
		/// </summary>
		void IList.Insert( Int32 index, object value )
		{
			this.Insert( index, (Measurement3D)value );
		}


		/// <summary>
		/// List factory that creates a read-only list from an existing list.
		/// </summary>
        /// <param name="collection">Existing list of type <see langword="Measurement3DList"/>.</param>
        /// <returns>Read-only collection of type <see langword="Measurement3DList"/>.</returns>
		/// <exception cref="BaseArgumentNullException">Thrown if the supplied list is <see langword="null"/>.</exception>
		public static Measurement3DList ReadOnly( Measurement3DList collection )
		{

			if ( collection == null )
			{
				throw new BaseArgumentNullException("collection");
			}

            // The view shares the source's data, so changes through the source show in the view
            // and its enumerators.
            return new ReadOnlyMeasurement3DList( collection._data );
        }


		/// <summary>
		/// Virtual method to remove the first occurance of a specific value in the list.
		/// </summary>
        /// <param name="value">Measurement3D to remove from the list.</param>
        public void Remove( Measurement3D value )
		{
            int index = IndexOf(value);
            if (index >= 0)
            {
				RemoveAt( index );
			}
		}


		/// <summary>
		/// IList implementation.
		/// </summary>
		void IList.Remove( object value )
		{
			this.Remove( (Measurement3D)value );
		}


		/// <summary>
		/// Virtual method to remove a series of items from the list.
		/// </summary>
		/// <param name="index">The index to remove from the list.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">
		/// Thrown if the index is outside of extents of the list.
		/// </exception>
		public virtual void RemoveAt( Int32 index )
		{

			if ( index < 0 )
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}

            if (index >= _data.Count)
			{
				throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}

            // Count is lowered first, so newCount is also the index of the last slot now vacated.
            int newCount = --_data.Count;
            Measurement3D[] items = _data.Items;

			if (index < newCount)
			{
				Array.Copy( items, index + 1, items, index, newCount - index );
			}

			// The vacated last slot is cleared so the array no longer holds a reference to the
			// moved item.
			items[newCount] = null;
		}


		/// <summary>
		/// Virtual method to remove a series of items from the list.
		/// </summary>
		/// <param name="index">The index to start removing items from.</param>
		/// <param name="count">The number of items to remove from the list.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">
		/// Thrown if the index or count is outside of extents of the list.
		/// </exception>
		public virtual void RemoveRange(Int32 index, Int32 count)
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
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			}

			if (count == 0)
			{
				return;
			}

			_data.Count -= count;
			if (index < _data.Count)
			{
				Array.Copy( _data.Items, index + count, _data.Items, index, _data.Count - index );
			}
			// The count slots past the new end held items that were moved down or removed;
			// clearing them drops those references.
			Array.Clear(_data.Items, _data.Count, count);
		}


		/// <summary>
		/// Virtual method to reverse the order of the items in the list.
		/// </summary>
		public virtual void Reverse()
		{
			if (_data.Count > 1)
			{
				Array.Reverse( _data.Items, 0, _data.Count );
			}
		}


		/// <summary>
		/// Virtual method to reverse the order of the items in the list.
		/// </summary>
		/// <param name="index">The index to start reversing items from.</param>
		/// <param name="count">The number of items to reverse from the list.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Thrown if the index and count are out of range.</exception>
		public virtual void Reverse(Int32 index, Int32 count)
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
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			}

			// The check on _data.Count is redundant once count is above 1 and the range is valid,
			// since that already needs at least two items.
			if ( count > 1 && _data.Count > 1)
			{
				Array.Reverse( _data.Items, index, count );
			}
		}


		/// <summary>
		/// Virtual method to sort the items in the collection.
		/// </summary>
		public virtual void Sort()
		{
			if (_data.Count > 1)
			{
				// The generic sort uses the items' default comparison, which Measurement3D must
				// supply or the sort throws.
				Array.Sort<Measurement3D>( _data.Items, 0, _data.Count );
			}
		}


		/// <summary>
		/// Virtual method to sort the items in the collection.
		/// </summary>
		/// <param name="comparer">A <see cref="IComparer"/> derived class to use for sorting.</param>
		public virtual void Sort( IComparer comparer )
		{
			if (_data.Count > 1)
			{
				Array.Sort( _data.Items, 0, _data.Count, comparer );
			}
		}


		/// <summary>
		/// Virtual method to sort the items in the collection.
		/// </summary>
		/// <param name="index">The index to start sorting items from.</param>
		/// <param name="count">The number of items to sort.</param>
		/// <param name="comparer">A <see cref="IComparer"/> derived class to use for sorting.</param>
		/// <exception cref="BaseArgumentOutOfRangeException">Thrown if the index and count are out of range.</exception>
		public virtual void Sort(Int32 index, Int32 count, IComparer comparer)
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
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			}

			if ( count > 1 && _data.Count > 1)
			{
				Array.Sort( _data.Items, index, count, comparer );
			}
		}


        /// <summary>
		/// Virtual method to copy the items in the list to a new array.
		/// </summary>
		/// <returns>An array of the contents of the list.</returns>
		public Measurement3D[] ToArray()
		{
			Measurement3D[] array = new Measurement3D[_data.Count];
			Array.Copy( _data.Items, array, _data.Count );
			return array;
		}


		/// <summary>
		/// Virtual method to set the Capacity to the Count.
		/// </summary>
		public virtual void TrimToSize()
		{
			_data.SetCapacity( _data.Count );
		}

		#endregion Методы


		#region Методы, специфические для коллекции Measurement3DList

        void CheckItemsAreUnique()
        {
            Measurement3D[] items = _data.Items;
            for ( int i=_data.Count-1; i > 0; i-- )
            {
                // IndexOf returns the first match, so a result below i means an earlier slot holds
                // the same reference; walking down to index 1 compares every item against all
                // items before it, which is quadratic in Count.
                if ( IndexOf(items[i]) < i )
                    throw new InvalidOperationException( "Collection cannot contain duplicate elements." );
            }
        }


        /// <summary>
        /// Checks whether the specified value already
        /// exists in the collection.
        /// </summary>
        void CheckItemDuplication( Measurement3D value )
        {
            // Under uniqueness a null can be added only once, because IndexOf also finds nulls.
            if ( IndexOf(value) >= 0 )
            throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
        }


        /// <summary>
        /// Checks whether the specified value already
        /// exists in the collection for any item other
        /// than the specified index.
        /// </summary>
        void CheckItemDuplication( Measurement3D value, int index )
        {
             int prevIndex = IndexOf(value);
             if ( prevIndex >= 0 && prevIndex != index )
             throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
        }
		#endregion Методы, специфические для коллекции Measurement3DList



        #region Закрытые классы

        /// <summary>
        /// Enumerator of <see cref="Measurement3DList"/> class.
        /// </summary>
        [Serializable]
        sealed class MeasurementListEnumerator : IMeasurement3DEnumerator, IEnumerator
        {

            /// <summary>
            /// Collection data.
            /// </summary>
            private readonly Data _cs;


            /// <summary>
            /// Number of collection elements at the time of enumerator creation.
            /// </summary>
            private int _version;


            /// <summary>
            /// Current element index.
            /// </summary>
            private int _index;


            /// <summary>
            /// Construct enumerator.
            /// </summary>
            internal MeasurementListEnumerator(
                    Data cs
                    )
            {
                _cs = cs;
                _version = cs.Count;
                _index = -1;
            }


            /// <summary>
            /// Current enumerator element.
            /// </summary>
            public Measurement3D Current
            {
                get
                {
                    // Current checks the live Count, not the captured one, so it throws if the
                    // list has shrunk below the position even before MoveNext notices.
                    if (_index < 0 || _index >= _cs.Count)
                    {
                        throw new InvalidOperationException("Enumerator is not on a collection element.");
                    }
                    return _cs.Items[_index];
                }
            }


            /// <summary>
            /// Current enumerator element.
            /// </summary>
            object IEnumerator.Current
            {
                get { return this.Current; }
            }


            /// <summary>
            /// Move to the next collection element.
            /// </summary>
            public Boolean MoveNext()
            {
                // The check runs before advancing, so a Count change made after the last
                // successful MoveNext still throws on the next call instead of returning false.
                if (_version != _cs.Count)
                {
                    throw new InvalidOperationException( "Enumerator invalidated by modification to collection." );
                }
                // The enumerator's version is the item count captured at creation or Reset, so
                // only changes that alter Count invalidate it; replacing, sorting or reversing
                // items in place goes unnoticed, and so does removing one item and adding another.
                return ++_index < _version;
            }


            /// <summary>
            /// Reset the enumerator, so that it points behind
            /// the first element again.
            /// </summary>
            public void Reset()
            {
                _version = _cs.Count;
                _index = -1;
            }
        }



		/// <summary>
        /// Makes a wrapper for a Measurement3DList that makes it read-only.
		/// </summary>
        sealed class ReadOnlyMeasurement3DList : Measurement3DList
        {
			//------------------------------------------------------
			// Конструкторы
			//------------------------------------------------------

			#region Конструкторы

			/// <summary>
			/// Constructor, called by the static ReadOnly method.
			/// </summary>
            public ReadOnlyMeasurement3DList( Data data ) : base( data )
			{
			}

			#endregion Конструкторы



			//------------------------------------------------------
			// Методы
			//------------------------------------------------------

			#region IMeasurement3DList implementation

			/// <summary>
			/// List capacity.
			/// </summary>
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


			/// <summary>
			/// Type of the array.
			/// </summary>
			public override bool IsFixedSize
			{
				get { return true; }
			}


			/// <summary>
			/// Whether the collection is read-only.
			/// </summary>
			public override bool IsReadOnly
			{
				get { return true; }
			}

            
            /// <summary>
			/// Whether the collection allows only unique elements.
			/// </summary>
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


			/// <summary>
			/// Gets or sets an item at a specified index.
			/// </summary>
			/// <value>The Measurement3D at the desired index.</value>
			/// <exception cref="BaseArgumentOutOfRangeException">Thrown if the index is outside of extents of the list.</exception>
			/// <exception cref="NotSupportedException">Thrown on invocations of the 'set' property.</exception>
			public override Measurement3D this[ int index ]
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

			#endregion IMeasurement3DList implementation



			#region Методы

			/// <summary>
			/// Add operation not supported in read-only wrapper.
			/// </summary>
			/// <param name="value">Measurement3D to be added.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override int Add( Measurement3D value )
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// AddRange operation not supported in read-only wrapper.
			/// </summary>
			/// <param name="collection">Collection to add to collection.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void AddRange( Measurement3DList collection )
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// AddRange operation not supported in read-only wrapper.
			/// </summary>
			/// <param name="array">Array to add to collection.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void AddRange( Measurement3D[] array )
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// Clear operation not supported in read-only wrapper.
			/// </summary>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void Clear()
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// Makes a shallow-copy of the read-only object; the copy is read-only as well.
			/// </summary>
			/// <returns>A shallow-copy of the current instance.</returns>
			public override object Clone()
			{
                // The clone gets its own copied data, so unlike ReadOnly it no longer tracks the
                // source list.
                Measurement3DList list = (Measurement3DList)base.Clone();
				return new ReadOnlyMeasurement3DList( list._data );
			}


			/// <summary>
			/// Insert operation not supported in read-only wrapper.
			/// </summary>
			/// <param name="index">Insert index.</param>
			/// <param name="value">Measurement3D to insert.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void Insert( Int32 index, Measurement3D value )
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
            }


			/// <summary>
			/// RemoveAt not supported in read-only wrapper.
			/// </summary>
			/// <param name="index">Remove index.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void RemoveAt( Int32 index )
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// RemoveRange operation not supported in read-only wrapper.
			/// </summary>
			/// <param name="index">Remove index.</param>
			/// <param name="count">Number of elements to remove.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void RemoveRange(Int32 index, Int32 count)
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// Reverse operation not supported in read-only wrapper.
			/// </summary>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void Reverse()
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// Reverse operation not supported in read-only wrapper.
			/// </summary>
			/// <param name="index">Reverse index.</param>
			/// <param name="count">Number of elements to reverse.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void Reverse(Int32 index, Int32 count)
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// Sort operation not supported in read-only wrapper.
			/// </summary>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void Sort()
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// Sort operation not supported in read-only wrapper.
			/// </summary>
			/// <param name="comparer">IComparer to use in sorting.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void Sort( IComparer comparer )
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// Sort operation not supported in read-only wrapper.
			/// </summary>
			/// <param name="index">Sort index.</param>
			/// <param name="count">Number of elements to sort.</param>
			/// <param name="comparer">IComparer to use in sorting.</param>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void Sort(Int32 index, Int32 count, IComparer comparer)
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}


			/// <summary>
			/// TrimToSize operation not supported in read-only wrapper.
			/// </summary>
			/// <exception cref="NotSupportedException">Always thrown.</exception>
			public override void TrimToSize()
			{
                throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			#endregion Методы
		}

        #endregion Закрытые классы
    }
}
