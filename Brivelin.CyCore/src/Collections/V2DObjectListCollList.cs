/*
 * Keeps V2DObjectList references in a growable array with a separate count, as a typed list with
 * an optional no-duplicates mode. All list state sits in one private Data object, so a read-only
 * view made by ReadOnly shares storage with its source and sees later changes to it, and
 * enumerators read the same state. Growth goes through EnsureCapacity and SetCapacity, which copy
 * only the first Count slots. Equality throughout is by reference, so IndexOf, Contains, Remove
 * and the uniqueness checks ignore any Equals override. Slots from Count up to the array length
 * are kept null by Clear, RemoveAt and RemoveRange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;

using NineRays.Obfuscator;

using Brivelin.CyMath;

using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Collections
{
	[Serializable]
	public class V2DObjectListCollList : IV2DObjectListList, IV2DObjectListCollection, IList, ICollection, IEnumerable, ICloneable
	{
		[NotObfuscate]
		private readonly Data _data;
		/// <summary>
		/// Wraps existing state without copying it; ReadOnlyImpl uses this so the view and its
		/// source work on one shared Data.
		/// </summary>
		private V2DObjectListCollList( Data a ) { this._data = a; }
		public V2DObjectListCollList()
		{
			this._data = new Data();
			// A new list holds 16 empty slots before anything is added.
			this._data.Items = new V2DObjectList[Data.DefaultCapacity];
		}
		public V2DObjectListCollList( int capacity )
		{
			if ( capacity < 0 )
				throw new ArgumentOutOfRangeException( "capacity", capacity, "Argument cannot be negative." );
			this._data = new Data();
			this._data.Items = new V2DObjectList[capacity];
		}
		public V2DObjectListCollList( V2DObjectListCollList collection )
		{
			if ( collection == null )
				throw new ArgumentNullException( "collection" );
			this._data = new Data();
			this._data.Items = new V2DObjectList[collection.Count];
			// The new list starts with IsUnique false, so AppendItems runs no duplicate checks
			// here even if the source list is unique.
			this.AppendItems( collection._data.Items, collection.Count );
		}
		public V2DObjectListCollList( V2DObjectList[] array )
		{
			if ( array == null )
				throw new ArgumentNullException( "array" );
			this._data = new Data();
			// The array is copied into fresh storage, so later changes to the caller's array do
			// not reach the list.
			this._data.Items = new V2DObjectList[array.Length];
			this.AppendItems( array, array.Length );
		}


		#region IList Members

		public virtual int Capacity
		{
			get { return this._data.Items.Length; }
			set
			{
				// Setting a value equal to the current length does nothing, and setting 0 on an
				// empty list leaves 16 slots, as SetCapacity shows.
				if ( value < this._data.Count )
					throw new ArgumentOutOfRangeException( "Capacity", value,  "Value cannot be less than Count." );
				this._data.SetCapacity( value );
			}
		}

		int IList.Add( object value )
		{
			// The cast throws InvalidCastException for a value of another type; null passes
			// through.
			return this.Add( (V2DObjectList)value );
		}

		public virtual void AddRange( V2DObjectListCollList collection )
		{
			if ( collection == null )
				throw new ArgumentNullException( "collection" );
			this.AppendItems( collection._data.Items, collection.Count );
		}

		public virtual void AddRange( V2DObjectList[] array )
		{
			if ( array == null )
				throw new ArgumentNullException( "array" );
			this.AppendItems( array, array.Length );
		}

		public int BinarySearch( V2DObjectList value, IComparer comparer )
		{
			// Only the first Count slots are searched. The list must already be sorted by the same
			// comparer; with a null comparer the elements' own IComparable is used, and a miss
			// returns the bitwise complement of the insertion point.
			return Array.BinarySearch( this._data.Items, 0, this._data.Count, value, comparer );
		}

		public int BinarySearch( int index, int count, V2DObjectList value, IComparer comparer )
		{
			if ( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			// Example: Count 5, index 3, count 3 ends past the last item and throws.
			if ( index + count > this._data.Count )
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			return Array.BinarySearch( this._data.Items, index, count, value, comparer );
		}

		public virtual void Clear()
		{
			if ( this._data.Count == 0 )
				return;
			// Nulling the used slots releases the references; the array keeps its length.
			Array.Clear( this._data.Items, 0, this._data.Count );
			this._data.Count = 0;
		}

		public virtual object Clone()
		{
			// Shallow copy: both lists then hold the same element objects, and the uniqueness flag
			// carries over.
			V2DObjectListCollList clone = new V2DObjectListCollList( this._data.Count );
			Array.Copy( this._data.Items, 0, clone._data.Items, 0, this._data.Count );
			clone._data.Count = this._data.Count;
			clone._data.IsUnique = this._data.IsUnique;
			return clone;
		}

		bool IList.Contains( object value )
		{
			return this.Contains( (V2DObjectList)value );
		}

		public V2DObjectListCollList Copy()
		{
			int count = this._data.Count;
			// Deep copy: each non-null element is replaced by its own Clone result, null slots
			// stay null, and the new list starts with IsUnique false.
			V2DObjectListCollList clone = new V2DObjectListCollList( count );
			V2DObjectList[] source = this._data.Items;
			V2DObjectList[] target = clone._data.Items;
			for ( int i=0; i < count; i++ )
				if ( source[i] != null )
					target[i] = (V2DObjectList)source[i].Clone();
			clone._data.Count = count;
			return clone;
		}

		void ICollection.CopyTo( Array array, int arrayIndex )
		{
			// Validation happens before any copy, so a target that is too small leaves it
			// untouched.
			this._data.CheckTargetArray( array, arrayIndex );
			Array.Copy( this._data.Items, 0, array, arrayIndex, this._data.Count );
		}

		int IList.IndexOf( object value )
		{
			return this.IndexOf( (V2DObjectList)value );
		}

		public virtual void Insert( int index, V2DObjectList value )
		{
			int count = this._data.Count;
			if ( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( index > count )
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot exceed Count." );
			// The duplicate check comes before any shifting, so a rejected value leaves the list
			// unchanged.
			if ( this._data.IsUnique )
				this.CheckUnique( value );
			if ( count == this._data.Items.Length )
				this._data.EnsureCapacity( count + 1 );
			// Opens a gap by shifting the tail one slot right; Array.Copy handles the overlap.
			// Example: Count 3, index 1 moves items 1 and 2 to slots 2 and 3.
			if ( index < count )
				Array.Copy( this._data.Items, index, this._data.Items, index + 1, count - index );
			this._data.Items[index] = value;
			this._data.Count++;
		}

		void IList.Insert( int index, object value )
		{
			this.Insert( index, (V2DObjectList)value );
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (V2DObjectList)value; }
		}

		public static V2DObjectListCollList ReadOnly( V2DObjectListCollList collection )
		{
			if ( collection == null )
				throw new ArgumentNullException( "collection" );
			// The view shares this list's Data, so items added later through the original are
			// visible through it.
			return new ReadOnlyImpl( collection._data );
		}

		void IList.Remove( object value )
		{
			this.Remove( (V2DObjectList)value );
		}

		public virtual void RemoveAt( int index )
		{
			if ( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( index >= this._data.Count )
				throw new ArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
			// Count drops first so it names the slot that becomes free. Example: Count 4, index 1
			// gives count 3, shifts items 2 and 3 down, then nulls slot 3.
			int count = --this._data.Count;
			V2DObjectList[] items = this._data.Items;
			if ( index < count )
				Array.Copy( items, index + 1, items, index, count - index );
			items[count] = null;
		}

		public virtual void RemoveRange( int index, int count )
		{
			if ( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			if ( index + count > this._data.Count )
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			if ( count == 0 )
				return;
			// Example: Count 5, index 1, count 2 gives Count 3; items 3 and 4 move to slots 1 and
			// 2, and slots 3 and 4 are nulled.
			this._data.Count -= count;
			if ( index < this._data.Count )
				Array.Copy( this._data.Items, index + count, this._data.Items, index, this._data.Count - index );
			Array.Clear( this._data.Items, this._data.Count, count );
		}

		public virtual void Reverse()
		{
			if ( this._data.Count > 1 )
				Array.Reverse( this._data.Items, 0, this._data.Count );
		}

		public virtual void Reverse( int index, int count )
		{
			if ( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			if ( index + count > this._data.Count )
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			// Counts of 0 or 1 leave the order unchanged, so the array is not touched.
			if ( count > 1 && this._data.Count > 1 )
				Array.Reverse( this._data.Items, index, count );
		}

		public virtual void Sort()
		{
			// Without a comparer each element's IComparable decides the order; the sort is not
			// stable.
			if ( this._data.Count > 1 )
				Array.Sort( this._data.Items, 0, this._data.Count );
		}

		public virtual void Sort( IComparer comparer )
		{
			if ( this._data.Count > 1 )
				Array.Sort( this._data.Items, 0, this._data.Count, comparer );
		}

		public virtual void Sort( int index, int count, IComparer comparer )
		{
			if ( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
			if ( count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." );
			if ( index + count > this._data.Count )
				throw new ArgumentException( "Arguments denote invalid range of elements." );
			if ( count > 1 && this._data.Count > 1 )
				Array.Sort( this._data.Items, index, count, comparer );
		}

		public virtual void TrimToSize()
		{
			// On an empty list this ends with 16 slots, not 0, because SetCapacity replaces a zero
			// capacity with the default.
			this._data.SetCapacity( this._data.Count );
		}

		#endregion


		#region IV2DObjectListList Members

		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		public virtual int Add( V2DObjectList value )
		{
			// With IsUnique on, adding a reference already present throws NotSupportedException
			// before any change.
			if ( this._data.IsUnique )
				CheckUnique( value );
			int index = this._data.Count;
			// Storage grows only when full; EnsureCapacity doubles it, so repeated Add calls
			// rarely copy.
			if ( index == this._data.Items.Length )
				this._data.EnsureCapacity( index + 1 );
			this._data.Items[index] = value;
			// Returns the index the value was stored at, then raises Count.
			return this._data.Count++;
		}

		public bool Contains( V2DObjectList value )
		{
			return this.IndexOf( value ) >= 0;
		}

		/// <summary>
		/// Both overloads go through the explicit ICollection.CopyTo, so the same range checks
		/// apply.
		/// </summary>
		public void CopyTo( V2DObjectList[] array ) { ((System.Collections.ICollection)this).CopyTo( array, 0 ); }
		public void CopyTo( V2DObjectList[] array, int arrayIndex ) { ((System.Collections.ICollection)this).CopyTo( array, arrayIndex ); }

		public IV2DObjectListEnumerator GetEnumerator()
		{
			return new Enumerator( this._data );
		}
		IEnumerator IEnumerable.GetEnumerator() { return (IEnumerator)this.GetEnumerator(); }

		public bool IsSynchronized
		{
			get { return false; }
		}

		public virtual bool IsUnique
		{
			get { return this._data.IsUnique; }
			set
			{
				// Turning the flag on scans the current items first and throws
				// InvalidOperationException on a duplicate, leaving the flag off; turning it off
				// needs no check.
				if ( value == this._data.IsUnique )
					return;
				if ( value )
					this.CheckUnique();
				this._data.IsUnique = value;
			}
		}

		public virtual V2DObjectList this[int index]
		{
			get
			{
				if ( index < 0 )
					throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
				if ( index >= this._data.Count )
					throw new ArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
				return this._data.Items[index];
			}
			set
			{
				if ( index < 0 )
					throw new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." );
				if ( index >= this._data.Count )
					throw new ArgumentOutOfRangeException( "index", index, "Argument must be less than Count." );
				// The index is passed so that storing the same reference back into its own slot is
				// allowed.
				if ( this._data.IsUnique )
					this.CheckUnique( value, index );
				this._data.Items[index] = value;
			}
		}

		public object SyncRoot
		{
			// Returns the shared Data, so a read-only view and its source give the same lock
			// object.
			get { return this._data; }
		}

		public int Count
		{
			get { return this._data.Count; }
		}

		#endregion


		#region IList Members

		public V2DObjectList[] ToArray()
		{
			V2DObjectList[] array = new V2DObjectList[this._data.Count];
			Array.Copy( this._data.Items, array, this._data.Count );
			return array;
		}

		public int IndexOf( V2DObjectList value )
		{
			int count = this._data.Count;
			V2DObjectList[] items = this._data.Items;
			// Null is matched by a separate scan so a null slot can be found; non-null values are
			// compared only by reference.
			if ( value == null )
			{
				for( int i=0; i < count; i++ )
					if ( items[i] == null )
						return i;
				return -1;
			}
			for( int i=0; i < count; i++ )
				if ( (object)value == (object)items[i] )
					return i;
			return -1;
		}

		public void Remove( V2DObjectList value )
		{
			int index = this.IndexOf( value );
			if ( index >= 0 )
				this.RemoveAt( index );
		}

		#endregion
		#region Private Methods

		private void AppendItems( V2DObjectList[] array, int count )
		{
			if ( count == 0 )
				return;
			// All checks run before anything is copied, so a rejected batch adds nothing. Each
			// element is tested against the existing items and against earlier elements of the
			// batch; example: a batch of a, b, a throws at its third element.
			if ( this._data.IsUnique )
				for( int i = 0; i < count; i++ )
				{
					this.CheckUnique( array[i] );
					for( int j = 0; j < i; j++ )
						if ( (object)array[j] == (object)array[i] )
							throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
				}
			// Grows to at least Count plus the batch size. Example: 10 items in 16 slots plus 40
			// more asks for 50, and since doubling gives only 32, 50 is used.
			if ( this._data.Count + count > this._data.Items.Length )
				this._data.EnsureCapacity( this._data.Count + count );
			Array.Copy( array, 0, this._data.Items, this._data.Count, count );
			this._data.Count += count;
		}

		private void CheckUnique()
		{
			V2DObjectList[] items = this._data.Items;
			// Walks from the end; any item whose first occurrence lies before its own position is
			// a duplicate. The loop stops at 1 because slot 0 has nothing before it.
			for( int i = this._data.Count-1; i > 0; i-- )
				if ( this.IndexOf( items[i] ) < i )
					throw new InvalidOperationException( "Collection cannot contain duplicate elements." );
		}
		private void CheckUnique( V2DObjectList value )
		{
			if ( this.IndexOf( value ) >= 0 )
				throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
		}
		private void CheckUnique( V2DObjectList value, int index )
		{
			int i = this.IndexOf( value );
			if ( i >= 0 && i != index )
				throw new NotSupportedException( "Unique collections cannot contain duplicate elements." );
		}

		#endregion
		#region Data

		/// <summary>
		/// Holds the whole list state so that a list and its read-only views can share it by
		/// reference.
		/// </summary>
		[Serializable]
		[NotObfuscate]
		private sealed class Data
		{
			[NotObfuscate]
			public const int DefaultCapacity = 16;
			[NotObfuscate]
			public V2DObjectList[] Items;
			[NotObfuscate]
			public int Count;
			[NotObfuscate]
			public bool IsUnique;

			public void CheckTargetArray( Array array, int arrayIndex )
			{
				if ( array == null )
					throw new ArgumentNullException( "array" );
				if ( array.Rank > 1 )
					throw new ArgumentException( "Argument cannot be multidimensional.", "array" );
				// An empty list may be copied to index 0 of any one-dimensional array, even one of
				// length 0, which the index check below would reject.
				if ( arrayIndex == 0 && this.Count == 0 )
					return;
				if ( arrayIndex < 0 )
					throw new ArgumentOutOfRangeException( "arrayIndex", arrayIndex,  "Argument cannot be negative." );
				if ( arrayIndex >= array.Length )
					throw new ArgumentException( "Argument must be less than array length.", "arrayIndex" );
				// Example: array length 5, arrayIndex 3 leaves 2 slots, so Count 3 throws.
				if ( this.Count > array.Length - arrayIndex )
					throw new ArgumentException( "Argument section must be large enough for collection.", "array" );
			}

			public void EnsureCapacity( int minimum )
			{
				// Doubles the current length, starting at 16 from an empty array, and takes the
				// requested minimum when doubling is not enough. Example: length 16, minimum 17
				// gives 32.
				int capacity = this.Items.Length == 0 ? DefaultCapacity : this.Items.Length * 2;
				if ( capacity < minimum )
					capacity = minimum;
				this.SetCapacity( capacity );
			}

			public void SetCapacity( int capacity )
			{
				if ( capacity == this.Items.Length )
					return;
				// A zero capacity becomes 16 slots, so the array is never left empty by this
				// method.
				if ( capacity == 0 )
				{
					this.Items = new V2DObjectList[DefaultCapacity];
					return;
				}
				V2DObjectList[] target = new V2DObjectList[capacity];
				// Only the used slots are copied; callers keep capacity at or above Count before
				// calling.
				Array.Copy( this.Items, target, this.Count );
				this.Items = target;
			}
		}

		#endregion
		#region Enumerator

		/// <summary>
		/// Walks the shared Data by index, starting before the first item.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : IV2DObjectListEnumerator, IEnumerator
		{
			#region Fields

			private readonly Data target;
			private int version;
			private int index;

			#endregion
			#region Constructors

			internal Enumerator( Data a )
			{
				this.target = a;
				// The field named version holds the Count at creation and is the only change
				// detector: MoveNext throws once Count differs from it.
				this.version = a.Count;
				this.index = -1;
			}

			#endregion

			#region IV2DObjectListEnumerator Members

			public V2DObjectList Current
			{
				get
				{
					// Reading Current before the first MoveNext or after the end throws instead of
					// returning a stale or empty slot.
					if ( this.index < 0 || this.index >= this.target.Count )
						throw new InvalidOperationException( "Enumerator is not on a collection element." );
					return this.target.Items[this.index];
				}
			}

			object IEnumerator.Current
			{
				get { return this.Current; }
			}

			public bool MoveNext()
			{
				if ( this.version != this.target.Count )
					throw new InvalidOperationException( "Enumerator invalidated by modification to collection." );
				// Advances first, then compares with the captured Count. Example: with 2 items,
				// calls return true, true, then false with index 2.
				return ++this.index < this.version;
			}

			public void Reset()
			{
				// Takes a new Count snapshot, so an enumerator that has thrown can be used again
				// after Reset.
				this.version = this.target.Count;
				this.index = -1;
			}
			#endregion
		}

		#endregion
		#region ReadOnlyImpl

		/// <summary>
		/// Read-only view over another list's Data. Every member that would modify the list throws
		/// NotSupportedException, while reads go to the base implementation against the shared
		/// state.
		/// </summary>
		private sealed class ReadOnlyImpl : V2DObjectListCollList
		{
			public ReadOnlyImpl( Data data )
				: base( data )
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
					throw new NotSupportedException( "Read-only collections cannot be modified." );
				}
			}

			/// <summary>
			/// Reports a fixed size because Add, Insert and the remove methods all throw here.
			/// </summary>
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
					throw new NotSupportedException( "Read-only collections cannot be modified." );
				}
			}

			public override V2DObjectList this[int index]
			{
				get
				{
					return base[index];
				}
				set
				{
					throw new NotSupportedException( "Read-only collections cannot be modified." );
				}
			}

			public override int Add( V2DObjectList value )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void AddRange( V2DObjectListCollList collection )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void AddRange( V2DObjectList[] array )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Clear()
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override object Clone()
			{
				// base.Clone builds an ordinary list with its own copy of the items; wrapping its
				// Data gives an independent read-only snapshot that no longer follows the source
				// list.
				V2DObjectListCollList list = (V2DObjectListCollList)base.Clone();
				return new ReadOnlyImpl( list._data );
			}

			public override void Insert( int index, V2DObjectList value )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void RemoveAt( int index )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void RemoveRange( int index, int count )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Reverse()
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Reverse( int index, int count )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Sort()
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Sort( IComparer comparer )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void Sort( int index, int count, IComparer comparer )
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}

			public override void TrimToSize()
			{
				throw new NotSupportedException( "Read-only collections cannot be modified." );
			}
		}

		#endregion
	}
}
