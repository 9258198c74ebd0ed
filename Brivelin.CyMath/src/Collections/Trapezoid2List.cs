/*
 * A growable list of Trapezoid2 references backed by an array that doubles when full. All state
 * (array, count, uniqueness flag) sits in one Data object, so a read-only view made by ReadOnly
 * shares storage with its source and sees its later changes. Lookups, Remove and the uniqueness
 * checks compare by reference identity, not Equals. When IsUnique is on, every insertion path
 * checks before it writes, so a rejected item leaves the list unchanged. Enumerators read the
 * shared Data and compare its count with the count they captured.
 */
using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo2D;
using NineRays.Obfuscator;

namespace Brivelin.CyMath.Collections
{
	[ Serializable ]
	[ NotObfuscateAttribute ]
	public class Trapezoid2List : ITrapezoid2List, System.Collections.IList, ICloneable
	{
		/// <summary>
		/// The only instance state. Keeping it in a separate object lets several list instances,
		/// such as a list and its read-only views, share one backing store.
		/// </summary>
		[ NotObfuscateAttribute ]
		private readonly Data data;

		/// <summary>
		/// Wraps an existing Data without copying it, so the new instance and the owner of that
		/// Data see the same items.
		/// </summary>
		private Trapezoid2List( Data data )
		{
			this.data = data;
		}

		public Trapezoid2List()
		{
			data = new Data();
			data.Items = new Trapezoid2[ Data.DefaultCapacity ];
		}

		/// <summary>
		/// A capacity of 0 is allowed: the array starts empty and the first Add grows it to
		/// DefaultCapacity, because EnsureCapacity treats length 0 specially.
		/// </summary>
		public Trapezoid2List( int capacity )
		{
			if ( capacity < 0 ) throw new BaseArgumentOutOfRangeException( "capacity", capacity, "Argument cannot be negative." );
			data = new Data();
			data.Items = new Trapezoid2[ capacity ];
		}

		/// <summary>
		/// Copies the element references, not clones. The new list starts with IsUnique false, so
		/// duplicates in the source are accepted.
		/// </summary>
		public Trapezoid2List( Trapezoid2List collection )
		{
			if ( collection == null ) throw new BaseArgumentNullException( "collection" );
			data = new Data();
			data.Items = new Trapezoid2[ collection.Count ];
			AddRange( collection.data.Items, collection.Count );
		}

		public Trapezoid2List( Trapezoid2[] array )
		{
			if ( array == null ) throw new BaseArgumentNullException( "array" );
			data = new Data();
			data.Items = new Trapezoid2[ array.Length ];
			AddRange( array, array.Length );
		}

		/// <summary>
		/// Setting 0 on an empty list yields a 16-slot array through SetCapacity, so reading
		/// Capacity afterwards gives 16, not 0.
		/// </summary>
		public virtual int Capacity { get { return data.Items.Length; } set { if ( value < data.Count ) throw new BaseArgumentOutOfRangeException( "Capacity", value, "Value cannot be less than Count." ); data.SetCapacity( value ); } }
		public int Count { get { return data.Count; } }
		public virtual bool IsFixedSize { get { return false; } }
		public virtual bool IsReadOnly { get { return false; } }
		public bool IsSynchronized { get { return false; } }

		/// <summary>
		/// Turning the flag on first scans the current contents and throws if there are duplicates,
		/// leaving the flag false. Turning it off does no check.
		/// </summary>
		public virtual bool IsUnique
		{
			get
			{
				return data.IsUnique;
			}
			set
			{
				if ( value == data.IsUnique ) return;
				if ( value ) CheckUnique();
				data.IsUnique = value;
			}
		}

		public virtual Trapezoid2 this[ int index ]
		{
			get
			{
				if ( index < 0 ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
				if ( index >= data.Count ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
				return data.Items[ index ];
			}
			set
			{
				if ( index < 0 ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
				if ( index >= data.Count ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
				// The own index is passed so that storing the same reference back into its own
				// slot is not reported as a duplicate.
				if ( data.IsUnique ) CheckUnique( value, index );
				data.Items[ index ] = value;
			}
		}

		/// <summary>
		/// A value that is not a Trapezoid2 fails the cast with InvalidCastException, while null
		/// passes through.
		/// </summary>
		object System.Collections.IList.this[ int index ] { get { return this[ index ]; } set { this[ index ] = (Trapezoid2)value; } }
		/// <summary>
		/// Returns the shared Data, so a list and its read-only views lock on the same object.
		/// </summary>
		public object SyncRoot { get { return data; } }

		/// <summary>
		/// Sums each element's Area through the enumerator. An empty list gives 0.0.
		/// </summary>
		public double Area
		{
			get
			{
				double area = 0.0;
				foreach ( Trapezoid2 item in this ) area += item.Area;
				return area;
			}
		}

		/// <summary>
		/// The post-increment returns the old Count, which is the new item's index. With Count 3
		/// the item goes to slot 3, 3 is returned and Count becomes 4. A full 16-slot array grows
		/// to 32.
		/// </summary>
		public virtual int Add( Trapezoid2 value )
		{
			if ( data.IsUnique ) CheckUnique( value );
			var index = data.Count;
			if ( index == data.Items.Length ) data.EnsureCapacity( index + 1 );
			data.Items[ index ] = value;
			return data.Count++;
		}

		int System.Collections.IList.Add( object value )
		{
			return Add( (Trapezoid2)value );
		}

		public virtual void AddRange( Trapezoid2List collection )
		{
			if ( collection == null ) throw new BaseArgumentNullException( "collection" );
			AddRange( collection.data.Items, collection.Count );
		}

		public virtual void AddRange( Trapezoid2[] array )
		{
			if ( array == null ) throw new BaseArgumentNullException( "array" );
			AddRange( array, array.Length );
		}

		/// <summary>
		/// The first Count items must already be sorted by the same comparer. When the value is not
		/// found, Array.BinarySearch returns the bitwise complement of the insertion point.
		/// </summary>
		public int BinarySearch( Trapezoid2 value, System.Collections.IComparer comparer )
		{
			return Array.BinarySearch( data.Items, 0, data.Count, value, comparer );
		}

		/// <summary>
		/// With Count 4, index 2 and count 3 give 5 &gt; 4, so the range is rejected before
		/// searching.
		/// </summary>
		public int BinarySearch( int index, int count, Trapezoid2 value, System.Collections.IComparer comparer )
		{
			if ( index < 0 ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 ) throw new BaseArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			if ( index + count > data.Count ) throw new BaseArgumentException( "Arguments denote invalid range of elements." );
			return Array.BinarySearch( data.Items, index, count, value, comparer );
		}

		/// <summary>
		/// Nulls the used slots so the list no longer holds references to the items. Capacity is
		/// kept.
		/// </summary>
		public virtual void Clear()
		{
			if ( data.Count == 0 ) return;
			Array.Clear( data.Items, 0, data.Count );
			data.Count = 0;
		}

		/// <summary>
		/// A shallow copy: it holds the same Trapezoid2 references and keeps IsUnique. Its capacity
		/// equals Count, so an empty source gives a zero-length array.
		/// </summary>
		public virtual object Clone()
		{
			var clone = new Trapezoid2List( data.Count );
			Array.Copy( data.Items, 0, clone.data.Items, 0, data.Count );
			clone.data.Count = data.Count;
			clone.data.IsUnique = data.IsUnique;
			return clone;
		}

		public bool Contains( Trapezoid2 value )
		{
			return IndexOf( value ) >= 0;
		}

		bool System.Collections.IList.Contains( object value )
		{
			return Contains( (Trapezoid2)value );
		}

		/// <summary>
		/// A deep copy that clones each non-null element and keeps null slots as null. IsUnique is
		/// not carried over.
		/// </summary>
		public Trapezoid2List Copy()
		{
			int count = data.Count;
			var clone = new Trapezoid2List( count );
			Trapezoid2[] items = data.Items, cloneItems = clone.data.Items;
			for ( int i = 0; i < count; i++ )
			{
				if ( items[ i ] != null ) cloneItems[ i ] = (Trapezoid2)items[ i ].Clone();
			}
			clone.data.Count = count;
			return clone;
		}

		public void CopyTo( Trapezoid2[] array )
		{
			( (System.Collections.ICollection)this ).CopyTo( array, 0 );
		}

		public void CopyTo( Trapezoid2[] array, int arrayIndex )
		{
			( (System.Collections.ICollection)this ).CopyTo( array, arrayIndex );
		}

		/// <summary>
		/// Validates the target first. An element-type mismatch in the target is then left to
		/// Array.Copy to report.
		/// </summary>
		void System.Collections.ICollection.CopyTo( Array array, int arrayIndex )
		{
			data.CheckTargetArray( array, arrayIndex );
			Array.Copy( data.Items, 0, array, arrayIndex, data.Count );
		}

		public ITrapezoid2Enumerator GetEnumerator()
		{
			return new Enumerator( data );
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// A linear scan by reference. A distinct trapezoid with equal values is not found, and
		/// null matches the first null slot.
		/// </summary>
		public int IndexOf( Trapezoid2 value )
		{
			int count = data.Count;
			Trapezoid2[] items = data.Items;
			if ( value == null )
			{
				for ( int i = 0; i < count; i++ ) if ( items[ i ] == null ) return i;
				return -1;
			}
			for ( int i = 0; i < count; i++ ) if ( ReferenceEquals( value, items[ i ] ) ) return i;
			return -1;
		}

		int System.Collections.IList.IndexOf( object value )
		{
			return IndexOf( (Trapezoid2)value );
		}

		/// <summary>
		/// index == Count appends. Uniqueness is checked before growing or shifting. Example: with
		/// Count 3 and index 1, items 1..2 move to 2..3 and the value goes into slot 1.
		/// </summary>
		public virtual void Insert( int index, Trapezoid2 value )
		{
			var count = data.Count;
			if ( index < 0 ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( index > count ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot exceed Count." );
			if ( data.IsUnique ) CheckUnique( value );
			if ( count == data.Items.Length ) data.EnsureCapacity( count + 1 );
			if ( index < count ) Array.Copy( data.Items, index, data.Items, index + 1, count - index );
			data.Items[ index ] = value;
			data.Count++;
		}

		void System.Collections.IList.Insert( int index, object value )
		{
			Insert( index, (Trapezoid2)value );
		}

		/// <summary>
		/// The result is a view over the same Data, not a snapshot. Changes made through the
		/// original list show through it.
		/// </summary>
		public static Trapezoid2List ReadOnly( Trapezoid2List collection )
		{
			if ( collection == null ) throw new BaseArgumentNullException( "collection" );
			return new ReadOnlyTrapezoid2List( collection.data );
		}

		/// <summary>
		/// Removes only the first slot holding that reference. Nothing happens if it is absent,
		/// even on a read-only view.
		/// </summary>
		public void Remove( Trapezoid2 value )
		{
			int index = IndexOf( value );
			if ( index >= 0 ) RemoveAt( index );
		}

		void System.Collections.IList.Remove( object value )
		{
			Remove( (Trapezoid2)value );
		}

		/// <summary>
		/// Count is decremented first, so shifted is the old last index. With Count 5 and index 1:
		/// shifted is 4, items 2..4 move to 1..3 and slot 4 is nulled.
		/// </summary>
		public virtual void RemoveAt( int index )
		{
			if ( index < 0 ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( index >= data.Count ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
			int shifted = --data.Count;
			Trapezoid2[] items = data.Items;
			if ( index < shifted ) Array.Copy( items, index + 1, items, index, shifted - index );
			items[ shifted ] = null;
		}

		/// <summary>
		/// With Count 6, index 1 and count 2: Count becomes 4, the 3 items from slot 3 move to slot
		/// 1, and slots 4..5 are cleared.
		/// </summary>
		public virtual void RemoveRange( int index, int count )
		{
			if ( index < 0 ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 ) throw new BaseArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			if ( index + count > data.Count ) throw new BaseArgumentException( "Arguments denote invalid range of elements." );
			if ( count == 0 ) return;
			data.Count -= count;
			if ( index < data.Count ) Array.Copy( data.Items, index + count, data.Items, index, data.Count - index );
			Array.Clear( data.Items, data.Count, count );
		}

		public virtual void Reverse()
		{
			if ( data.Count > 1 ) Array.Reverse( data.Items, 0, data.Count );
		}

		public virtual void Reverse( int index, int count )
		{
			if ( index < 0 ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 ) throw new BaseArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			if ( index + count > data.Count ) throw new BaseArgumentException( "Arguments denote invalid range of elements." );
			if ( count > 1 && data.Count > 1 ) Array.Reverse( data.Items, index, count );
		}

		/// <summary>
		/// Without a comparer the elements must implement IComparable, or Array.Sort throws
		/// InvalidOperationException. Array.Sort is not stable, so equal items may change order.
		/// </summary>
		public virtual void Sort()
		{
			if ( data.Count > 1 ) Array.Sort( data.Items, 0, data.Count );
		}

		public virtual void Sort( System.Collections.IComparer comparer )
		{
			if ( data.Count > 1 ) Array.Sort( data.Items, 0, data.Count, comparer );
		}

		public virtual void Sort( int index, int count, System.Collections.IComparer comparer )
		{
			if ( index < 0 ) throw new BaseArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 ) throw new BaseArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			if ( index + count > data.Count ) throw new BaseArgumentException( "Arguments denote invalid range of elements." );
			if ( count > 1 && data.Count > 1 ) Array.Sort( data.Items, index, count, comparer );
		}

		public Trapezoid2[] ToArray()
		{
			var array = new Trapezoid2[ data.Count ];
			Array.Copy( data.Items, array, data.Count );
			return array;
		}

		/// <summary>
		/// On an empty list this gives a 16-slot array, because of the zero case in SetCapacity.
		/// </summary>
		public virtual void TrimToSize()
		{
			data.SetCapacity( data.Count );
		}

		/// <summary>
		/// Holds the backing array, the number of used slots and the uniqueness flag. Clear,
		/// RemoveAt and RemoveRange null out the slots they vacate.
		/// </summary>
		[ Serializable ]
		private sealed class Data
		{
			[ NotObfuscateAttribute ]
			public const int DefaultCapacity = 16;

			[ NotObfuscateAttribute ]
			public Trapezoid2[] Items;

			[ NotObfuscateAttribute ]
			public int Count;

			[ NotObfuscateAttribute ]
			public bool IsUnique;

			/// <summary>
			/// An empty collection copied at index 0 returns early, so even a zero-length target is
			/// accepted. Example: target length 5, arrayIndex 3 and Count 3 give 3 &gt; 2, which
			/// throws.
			/// </summary>
			public void CheckTargetArray( Array array, int arrayIndex )
			{
				if ( array == null ) throw new BaseArgumentNullException( "array" );
				if ( array.Rank > 1 ) throw new BaseArgumentException( "Argument cannot be multidimensional.", "array" );
				if ( arrayIndex == 0 && Count == 0 ) return;
				if ( arrayIndex < 0 ) throw new BaseArgumentOutOfRangeException( "arrayIndex", arrayIndex, "Argument cannot be negative." );
				if ( arrayIndex >= array.Length ) throw new BaseArgumentException( "Argument must be less than array length.", "arrayIndex" );
				if ( Count > array.Length - arrayIndex ) throw new BaseArgumentException( "Argument section must be large enough for collection.", "array" );
			}

			/// <summary>
			/// Doubles the length, or starts at DefaultCapacity for a zero-length array, and raises
			/// to minimum if that is not enough. From 16, a minimum of 17 gives 32, while AddRange
			/// needing 50 gives 50.
			/// </summary>
			public void EnsureCapacity( int minimum )
			{
				int capacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
				if ( capacity < minimum ) capacity = minimum;
				SetCapacity( capacity );
			}

			/// <summary>
			/// The zero branch drops the contents without copying. The Capacity setter and
			/// TrimToSize reach it only when Count is 0.
			/// </summary>
			public void SetCapacity( int capacity )
			{
				if ( capacity == Items.Length ) return;
				if ( capacity == 0 )
					Items = new Trapezoid2[ DefaultCapacity ];
				else
				{
					var temp = new Trapezoid2[ capacity ];
					Array.Copy( Items, temp, Count );
					Items = temp;
				}
			}
		}

		/// <summary>
		/// Captures Count when created or reset. Changes that keep Count the same, such as the
		/// indexer setter, Sort or Reverse, are not detected.
		/// </summary>
		[ Serializable ]
		private sealed class Enumerator : ITrapezoid2Enumerator, System.Collections.IEnumerator
		{
			private readonly Data data;
			private int count, index;

			internal Enumerator( Data data )
			{
				this.data = data;
				this.count = data.Count;
				this.index = -1;
			}

			public Trapezoid2 Current
			{
				get
				{
					// Checks against the live Count rather than the captured one, so a removal
					// after MoveNext can make Current throw.
					if ( index < 0 || index >= data.Count ) throw new InvalidOperationException( "Enumerator is not on a collection element." );
					return data.Items[ index ];
				}
			}

			object System.Collections.IEnumerator.Current { get { return Current; } }

			public bool MoveNext()
			{
				// Any Add, Insert or removal between steps changes Count, and the next call
				// throws.
				if ( count != data.Count ) throw new InvalidOperationException( "Enumerator invalidated by modification to collection." );
				return ++index < count;
			}

			/// <summary>
			/// Recaptures Count, so the enumerator can be used again after the list changes.
			/// </summary>
			public void Reset()
			{
				count = data.Count;
				index = -1;
			}
		}

		/// <summary>
		/// Overrides every virtual mutator to throw. The non-virtual Remove still works because it
		/// routes through RemoveAt, which throws when the item is found.
		/// </summary>
		private sealed class ReadOnlyTrapezoid2List : Trapezoid2List
		{
			public ReadOnlyTrapezoid2List( Data data ) : base( data )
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
					throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
				}
			}

			public override bool IsFixedSize { get { return true; } }
			public override bool IsReadOnly { get { return true; } }

			public override bool IsUnique
			{
				get
				{
					return base.IsUnique;
				}
				set
				{
					throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
				}
			}

			public override Trapezoid2 this[ int index ]
			{
				get
				{
					return base[ index ];
				}
				set
				{
					throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
				}
			}

			public override int Add( Trapezoid2 value )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void AddRange( Trapezoid2List collection )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void AddRange( Trapezoid2[] array )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Clear()
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			/// <summary>
			/// Returns a read-only wrapper over a copied Data, so the clone no longer follows the
			/// source list.
			/// </summary>
			public override object Clone()
			{
				var clone = (Trapezoid2List)base.Clone();
				return new ReadOnlyTrapezoid2List( clone.data );
			}

			public override void Insert( int index, Trapezoid2 value )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void RemoveAt( int index )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void RemoveRange( int index, int count )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Reverse()
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Reverse( int index, int count )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Sort()
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Sort( System.Collections.IComparer comparer )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Sort( int index, int count, System.Collections.IComparer comparer )
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void TrimToSize()
			{
				throw new BaseNotSupportedException( "Read-only collections cannot be modified." );
			}
		}

		/// <summary>
		/// Takes an explicit count because a list's Items array can be longer than its Count. Every
		/// uniqueness check runs before anything is copied, so a duplicate leaves the list
		/// untouched.
		/// </summary>
		private void AddRange( Trapezoid2[] array, int count )
		{
			if ( count == 0 ) return;
			// Each incoming item is checked against the existing contents and against the earlier
			// items of the incoming array.
			if ( data.IsUnique ) { for ( int i = 0; i < count; i++ ) { CheckUnique( array[i] );
				for ( int j = 0; j < i; j++ ) if ( ReferenceEquals( array[ j ], array[ i ] ) ) throw new BaseNotSupportedException( "Unique collections cannot contain duplicate elements." ); } }
			if ( data.Count + count > data.Items.Length ) data.EnsureCapacity( data.Count + count );
			Array.Copy( array, 0, data.Items, data.Count, count );
			data.Count += count;
		}

		/// <summary>
		/// Walks backwards. IndexOf finds the first occurrence, so a smaller index means an earlier
		/// copy exists. For [a, b, a], index 2 gives IndexOf(a) = 0 and the check throws. Two null
		/// slots also count as duplicates.
		/// </summary>
		private void CheckUnique()
		{
			Trapezoid2[] items = data.Items;
			for ( int index = data.Count - 1; index > 0; index-- ) if ( IndexOf( items[ index ] ) < index ) throw new InvalidOperationException( "Collection cannot contain duplicate elements." );
		}

		private void CheckUnique( Trapezoid2 value )
		{
			if ( IndexOf( value ) >= 0 ) throw new BaseNotSupportedException( "Unique collections cannot contain duplicate elements." );
		}

		/// <summary>
		/// A match at index is the slot being overwritten, so it is not treated as a duplicate.
		/// </summary>
		private void CheckUnique( Trapezoid2 value, int index )
		{
			int found = IndexOf( value );
			if ( found >= 0 && found != index ) throw new BaseNotSupportedException( "Unique collections cannot contain duplicate elements." );
		}
	}
}
