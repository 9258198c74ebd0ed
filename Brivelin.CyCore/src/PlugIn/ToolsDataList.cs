/*
 * Typed, growable list of ToolsData backed by an array in the nested Data object, which holds the
 * items, the live count and the uniqueness flag. Every public operation works on that Data, which
 * grows by doubling when full and clears slots vacated by removals. When IsUnique is set,
 * additions and replacements are checked through IndexOf, so equality means ToolsData.Equals.
 * Items can also be looked up by their ToolID Guid. ReadOnly wraps the same Data in a subclass
 * whose mutators throw, so the wrapper reflects later changes to the source list.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using NineRays.Obfuscator;

namespace Brivelin.CyCore.PlugIn
{
	[Serializable()]
	public class ToolsDataList : IToolsDataList, IList, ICollection, IEnumerable
	{
		#region Variables
		
		/// <summary>
		/// All list state lives here, so a read-only wrapper and its source list can share one
		/// instance.
		/// </summary>
		[NotObfuscateAttribute]
		private readonly Data _data;

		#endregion

		#region Constructor(s)
		
		/// <summary>
		/// Called by the read-only wrapper to share an existing Data instead of copying it.
		/// </summary>
		private ToolsDataList(Data data) 
		{ 
			this._data = data; 
		}

		public ToolsDataList() 
		{
			this._data = new Data();
			this._data.Items = new ToolsData[Data.DefaultCapacity];
		}

		/// <summary>
		/// A capacity of 0 gives an empty backing array, and the first Add then grows it to
		/// Data.DefaultCapacity.
		/// </summary>
		public ToolsDataList(int capacity) 
		{
			if (capacity < 0)
				throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");

			this._data = new Data();
			this._data.Items = new ToolsData[capacity];
		}

		/// <summary>
		/// Copies only the source's first Count slots. IsUnique is not carried over, so the new
		/// list accepts duplicates.
		/// </summary>
		public ToolsDataList(ToolsDataList collection) 
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			this._data = new Data();
			this._data.Items = new ToolsData[collection.Count];
			this.AddRangeInternal(collection._data.Items, collection.Count);
		}

		/// <summary>
		/// Null elements in the array are copied as they are.
		/// </summary>
		public ToolsDataList(ToolsData[] array) 
		{
			if (array == null)
				throw new ArgumentNullException("array");

			this._data = new Data();
			this._data.Items = new ToolsData[array.Length];
			this.AddRangeInternal(array, array.Length);
		}

		#endregion

		#region Public Properties

	    public virtual int Capacity 
		{
            get { return this._data.Items.Length; }

            set 
			{
                // Capacity cannot drop below Count. Setting 0 on an empty list with a non-empty
                // array allocates DefaultCapacity slots instead of none.
                if (value < this._data.Count)
                    throw new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");

                this._data.SetCapacity(value);
            }
        }

		public int Count 
		{ 
			get 
			{ 
				return this._data.Count; 
			}
		}

		public virtual bool IsFixedSize 
		{ 
			get { return false; }
		}

		public virtual bool IsReadOnly 
		{ 
			get { return false; }
		}

		public bool IsSynchronized 
		{ 
			get { return false; }
		}

		public virtual bool IsUnique 
		{
			get 
			{ 
				return this._data.IsUnique; 
			}

			set 
			{
				if (value == this._data.IsUnique) 
					return;

				// Turning uniqueness on first scans the existing items and throws
				// InvalidOperationException on a duplicate, leaving the flag off. Turning it off
				// never fails.
				if (value)
					this.CheckUnique();

				this._data.IsUnique = value;
			}
		}
		
		[SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")]
		public ToolsData this[Guid key]
		{
			// Returns null when no item has the given ToolID, rather than throwing.
			get { return this.GetByKey(key); }
		}

		[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
		public virtual ToolsData this[int index] 
		{
			get 
			{
				if (index < 0)
					throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");

				if (index >= this._data.Count)
					throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

				return this._data.Items[index];
			}

			set 
			{
				if (index < 0)
					throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
				
				if (index >= this._data.Count)
					throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

				// The slot being replaced is excluded from the duplicate check, so writing an item
				// back to its own index is allowed.
				if (this._data.IsUnique) 
					this.CheckUnique(value, index);

				this._data.Items[index] = value;
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1720:AvoidTypeNamesInParameters", MessageId="0")]
		object IList.this[int index] 
		{
			get { return this[index]; }
			// The cast throws InvalidCastException for values that are not ToolsData, while null
			// passes through.
			set { this[index] = (ToolsData)value; }
		}

		public object SyncRoot 
		{
			// A wrapper from ReadOnly returns the same Data, so it and its source lock on one
			// object.
			get { return this._data; }
		}

		#endregion

		#region Public Methods

		public virtual int Add(ToolsData value) 
		{
			if (this._data.IsUnique) 
				this.CheckUnique(value);

			// Count is both the next free slot and the value returned. For example, with 3 items
			// the new one goes to slot 3, 3 is returned and Count becomes 4.
			int index = this._data.Count;
			
			// The array grows only when full, and EnsureCapacity doubles it, so 16 slots become
			// 32.
			if (index == this._data.Items.Length) 
				this._data.EnsureCapacity(index + 1);
			
			this._data.Items[index] = value;
			
			return this._data.Count++;
		}
        
		int IList.Add(object value) 
		{
			return this.Add((ToolsData)value);
		}

		public virtual void AddRange(ToolsDataList collection) 
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			// Reads the source's backing array only up to its Count, so slots past Count are never
			// copied.
			this.AddRangeInternal(collection._data.Items, collection.Count);
		}

		public virtual void AddRange(ToolsData[] array) 
		{
			if (array == null)
				throw new ArgumentNullException("array");

			this.AddRangeInternal(array, array.Length);
		}

		/// <summary>
		/// Array.BinarySearch needs the first Count items sorted by the same comparer. A miss
		/// returns the bitwise complement of the insertion index, which is negative.
		/// </summary>
		public int BinarySearch(ToolsData value, IComparer comparer) 
		{
			return Array.BinarySearch(this._data.Items, 0, this._data.Count, value, comparer);
		}

		public int BinarySearch(
			int index, 
			int count, 
			ToolsData value, 
			IComparer comparer) 
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."); 

			if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."); 

			// index + count must stay within Count, not within Capacity.
			if (index + count > this._data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");

			return Array.BinarySearch(this._data.Items, index, count, value, comparer);
		}

		public virtual void Clear() 
		{
			if (this._data.Count == 0)
				return;

			// Clearing drops the item references held in the array, while Capacity is kept.
			Array.Clear(this._data.Items, 0, this._data.Count);
			this._data.Count = 0;
		}

		public virtual object Clone() 
		{
			// The clone gets an array exactly Count long and the same uniqueness flag. The items
			// are shared references.
			ToolsDataList clone = new ToolsDataList(this._data.Count);
			Array.Copy(this._data.Items, 0, clone._data.Items, 0, this._data.Count);
			clone._data.Count = this._data.Count;
			clone._data.IsUnique = this._data.IsUnique;

			return clone;
		}

		public bool Contains(ToolsData value) 
		{
			return this.IndexOf(value) >= 0;
		}

		bool IList.Contains(object value) 
		{
			return this.Contains((ToolsData)value);		
		}

		public bool ContainsKey(Guid key)
		{
			return this.IndexOfKey(key) >= 0;
		}

		public void CopyTo(ToolsData[] array) 
		{
			((ICollection)this).CopyTo(array, 0);
		}

		public void CopyTo(ToolsData[] array, int arrayIndex) 
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		void ICollection.CopyTo(Array array, int arrayIndex) 
		{
			// Rank, start index and room are all validated before any element is copied.
			this._data.CheckTargetArray(array, arrayIndex);
			Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
		}

        public ToolsData GetByKey(Guid key)
        {
            int index = this.IndexOfKey(key);
            if (index >= 0)
            {
                return this._data.Items[index];
            }
            return null;
		}
		
		public IToolsDataEnumerator GetEnumerator() 
		{
			// The enumerator reads the shared Data directly, so it sees items replaced in place.
			return new Enumerator(this._data);
		}

		IEnumerator IEnumerable.GetEnumerator() 
		{
			return (IEnumerator)this.GetEnumerator();
		}

		public int IndexOf(ToolsData value) 
		{
			int count = this._data.Count;
			ToolsData[] items = this._data.Items;

			// Nulls are matched by reference, so Equals is never called on a null value.
			if (value == null) 
			{
				for (int i = 0; i < count; i++) 
					if (items[i] == null) 
						return i;

				return -1;
			}
			
			// Linear scan using value.Equals, where the first match wins.
			for (int i = 0; i < count; i++) 
				if (value.Equals(items[i])) 
					return i;

			return -1;
		}
		
		int IList.IndexOf(object value) 
		{
			return this.IndexOf((ToolsData)value);
		}

		public int IndexOfKey(Guid key)
		{
			int count = this._data.Count;
			ToolsData[] items = this._data.Items;
			for (int i = 0; i < count; i++)
			{
				// Null slots are skipped, and when several items share a ToolID the lowest index
				// is returned.
				if ((items[i] != null) && (key == items[i].ToolID))
				{
					return i;
				}
			}
			return -1;
		}

		public virtual void Insert(int index, ToolsData value) 
		{
			int count = this._data.Count;

			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");

			if (index > count)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");

			if (this._data.IsUnique) 
				this.CheckUnique(value);

			// The array grows before the shift so that moving the tail one slot right has room.
			if (count == this._data.Items.Length)
				this._data.EnsureCapacity(count + 1);

			// Shifts the tail right. Inserting at 1 with Count 3 moves items 1..2 to 2..3, while
			// inserting at Count appends with no copy.
			if (index < count)
				Array.Copy(this._data.Items, index, this._data.Items, index + 1, count - index);

			this._data.Items[index] = value;
			this._data.Count++;
		}

		void IList.Insert(int index, object value) 
		{
			this.Insert(index, (ToolsData)value);
		}

		public static ToolsDataList ReadOnly(ToolsDataList collection) 
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			// The wrapper shares this list's Data, so later edits to the source show through it.
			return new ReadOnlyToolsDataList(collection._data);
		}
		
		public void Remove(ToolsData value) 
		{
			int index = this.IndexOf(value);
			// Only the first equal item is removed, and a value that is not found is ignored.
			if (index >= 0)
				this.RemoveAt(index);
		}

		void IList.Remove(object value) 
		{
			this.Remove((ToolsData)value);
		}

		public virtual void RemoveAt(int index) 
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");

			if (index >= this._data.Count)
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");

			ToolsData[] items = this._data.Items;
			// Count is decremented first so that it names the last occupied slot. For example,
			// removing index 1 of 4 sets Count to 3, shifts items 2..3 to 1..2 and clears slot 3.
			int count = --this._data.Count;

			if (index < count)
				Array.Copy(items, index + 1, items, index, count - index);
			
			// Cleared so the array no longer holds a reference in the vacated slot.
			items[count] = null;
		}

		public virtual void RemoveRange(int index, int count) 
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");

			if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");

			if (index + count > this._data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");
			
			if (count == 0)
				return;

			// For example, removing 3 items from index 2 with Count 10 sets Count to 7, moves
			// items 5..9 to 2..6 and clears slots 7..9.
			this._data.Count -= count;

			if (index < this._data.Count)
				Array.Copy(this._data.Items, index + count, this._data.Items, index, this._data.Count - index);

			Array.Clear(this._data.Items, this._data.Count, count);
		}

		[SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
		public virtual void Reverse() 
		{
			// Fewer than two items need no work.
			if (this._data.Count > 1)
				Array.Reverse(this._data.Items, 0, this._data.Count);
		}

		[SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
		public virtual void Reverse(int index, int count) 
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");

			if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");

			if (index + count > this._data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");

			if (count > 1 && this._data.Count > 1)
				Array.Reverse(this._data.Items, index, count);
		}

		public virtual void Sort() 
		{
			// Without a comparer, Array.Sort uses each item's IComparable implementation.
			if (this._data.Count > 1)
				Array.Sort(this._data.Items, 0, this._data.Count);
		}

		public virtual void Sort(IComparer comparer) 
		{
			if (this._data.Count > 1)
				Array.Sort(this._data.Items, 0, this._data.Count, comparer);
		}

		public virtual void Sort(int index, int count, IComparer comparer) 
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");

			if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");

			if (index + count > this._data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");

			if (count > 1 && this._data.Count > 1)
				Array.Sort(this._data.Items, index, count, comparer);
		}

		public ToolsData[] ToArray() 
		{
			ToolsData[] array = new ToolsData[this._data.Count];
			Array.Copy(this._data.Items, array, this._data.Count);

			return array;
		}

		public virtual void TrimToSize() 
		{
			// On an empty list whose array is not already empty, SetCapacity(0) leaves
			// DefaultCapacity slots rather than zero.
			this._data.SetCapacity(this._data.Count);
		}
		#endregion

		#region Private Methods
		
		private void AddRangeInternal(ToolsData[] array, int count) 
		{
			if (count == 0)
				return;

			// In a unique list, no incoming item may already be present or come twice.
			if (this._data.IsUnique) 
				for (int i = 0; i < count; i++)
				{
					// All checks run before anything is copied, so a rejected batch leaves the
					// list unchanged.
					this.CheckUnique(array[i]);
					for (int j = 0; j < i; j++)
						if (Equals(array[i], array[j]))
							throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
				}

			// For example, with Count 10 in 16 slots, adding 40 needs 50. Doubling gives only 32,
			// so EnsureCapacity uses 50.
			if (this._data.Count + count > this._data.Items.Length) 
				this._data.EnsureCapacity(this._data.Count + count);

			Array.Copy(array, 0, this._data.Items, this._data.Count, count);
			this._data.Count += count;
		}

		private void CheckUnique() 
		{
			ToolsData[] items = this._data.Items;

			// Walks back from the last item. IndexOf finds the first equal item, so a result below
			// i means an earlier duplicate exists.
			for (int i = this._data.Count - 1; i > 0; i--)
				if (this.IndexOf(items[i]) < i)
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
		}

		private void CheckUnique(ToolsData value) 
		{
			if (this.IndexOf(value) >= 0)
				throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
		}

		private void CheckUnique(ToolsData value, int index) 
		{
			int i = this.IndexOf(value);
			if (i >= 0 && i != index)
				throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
		}
		#endregion

		#region Nested Types

		/// <summary>
		/// Holds the shared state. Only the first Count slots of Items are in use, and IsUnique
		/// turns on duplicate checks in the owning list.
		/// </summary>
		[Serializable()]
		[NotObfuscateAttribute]
		private sealed class Data 
		{
			[NotObfuscateAttribute]
			public const int DefaultCapacity = 16;
			
			[NotObfuscateAttribute]
			public ToolsData[] Items;
			
			[NotObfuscateAttribute]
			public int Count;
			
			[NotObfuscateAttribute]
			public bool IsUnique;

			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null)
					throw new ArgumentNullException("array");
				
				if (array.Rank > 1)
					throw new ArgumentException("Argument cannot be multidimensional.", "array");
				
				// Copying an empty list to index 0 is allowed, even into a zero-length array.
				if (arrayIndex == 0 && this.Count == 0)
					return;
				
				if (arrayIndex < 0)
					throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");

				if (arrayIndex >= array.Length)
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");

				// The target must have room for all Count items from arrayIndex onward.
				if (this.Count > array.Length - arrayIndex)
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
			}
			
			public void EnsureCapacity(int minimum) 
			{
				// An empty array grows to 16 and any other array doubles, but a larger minimum
				// takes precedence.
				int capacity = this.Items.Length == 0 ? DefaultCapacity : this.Items.Length * 2;
				if (capacity < minimum) 
					capacity = minimum;

				this.SetCapacity(capacity);
			}

			public void SetCapacity(int capacity) 
			{
				if (capacity == this.Items.Length)
					return;

				if (capacity == 0) 
				{
					this.Items = new ToolsData[DefaultCapacity];
					return;
				}

				ToolsData[] values = new ToolsData[capacity];
				// Only the first Count items are carried over. Every caller passes a capacity of
				// at least Count.
				Array.Copy(this.Items, values, this.Count);
				this.Items = values;
			}
		}
		
		/// <summary>
		/// Walks the shared Data starting from index -1.
		/// </summary>
		[Serializable()]
		private sealed class Enumerator : IToolsDataEnumerator, IEnumerator 
		{
			#region Variables
			
			private readonly Data _data;
			private int _index;
			private int _version;

			#endregion

			#region Constructor
	
			internal Enumerator(Data data) 
			{
				this._data = data;
				// _version holds Count at creation, and MoveNext throws if Count differs from it,
				// as after an Add or RemoveAt.
				this._version = data.Count;
				this._index = -1;
			}

			#endregion
			#region Public Properties
			
			public ToolsData Current 
			{
				get 
				{
					// Current is valid only after MoveNext has returned true and before it has run
					// past the end.
					if (this._index < 0 || this._index >= this._data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");

					return this._data.Items[this._index];
				}
			}
			
			object IEnumerator.Current 
			{
				get { return this.Current; }
			}
			#endregion
			#region Public Methods
			
			public bool MoveNext() 
			{
				if (this._version != this._data.Count)
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");

				// The pre-increment moves the first call from -1 to 0, so an empty list returns
				// false at once.
				return ++this._index < this._version;
			}

			public void Reset() 
			{
				// Reset re-reads Count, so it also accepts changes made since creation.
				this._version = this._data.Count;
				this._index = -1;
			}
			#endregion
		}

		/// <summary>
		/// Shares the wrapped list's Data, and reads pass through to the base class. The members
		/// that would change items, order, capacity or the uniqueness flag are overridden to throw
		/// NotSupportedException.
		/// </summary>
		private sealed class ReadOnlyToolsDataList : ToolsDataList
        {
			#region Constructor
			
			[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
            public ReadOnlyToolsDataList(Data data) : base(data) 
			{
			}
			#endregion
			#region Public Properties
			
			public override int Capacity 
			{
				get { return base.Capacity; }
				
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

			[SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")]
			public override ToolsData this[int index] 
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
			#region Public Methods
			
			public override int Add(ToolsData value) 
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(ToolsDataList collection) 
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(ToolsData[] array) 
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear() 
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
			
			[SuppressMessage("Microsoft.Security", "CA2103:ReviewImperativeSecurity")]
			public override object Clone() 
			{
				// base.Clone builds an ordinary list with its own copied array, which is then
				// wrapped, so this clone does not follow later changes to the original.
				ToolsDataList clone = (ToolsDataList)base.Clone();
				return new ReadOnlyToolsDataList(clone._data);
			}

			public override void Insert(int index, ToolsData value) 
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
}
