using System;
using System.Collections;
using Brivelin.CyCore.Tools;
using Obfuscator = NineRays.Obfuscator;

#region ToolCollStack

namespace Brivelin.CyCore.Collections
{
    /// <summary>
    /// Provides common stack operations (FILO, Peek, Pop, and Push). 
    /// The stack can grow up to <see cref="System.Int32.MaxValue"/> elements. 
    /// The collection is initialized to support up to 10 elements.
    /// Initial capacity can be modified via the constructor.
    /// The stack expands its capacity by a factor of 2 if 
    /// insufficient to accommodate new elements. 
    /// </summary>
    [Serializable()]
	public class ToolCollStack: IToolCollection, ICollection, ICloneable
	{
		[Serializable()]	
		private sealed class Enumerator: IToolEnumerator, IEnumerator
		{
			/// <summary>
			/// The enumerator shares the stack's storage object, not a copy, so it sees live Items
			/// and Count.
			/// </summary>
			private readonly Data _data;
			private int _version;
			private int _index;
			
			internal Enumerator(Data data)
			{
				this._data = data;
				// The index starts one past the top slot. Current throws until the first MoveNext
				// has moved it onto a slot.
				this._version = this._index = data.Count;
			}
			
			public Tool Current
			{
				get
				{
					// This rejects both the before-first position (index equals Count) and the
					// after-last position (-1). It also rejects an index left stale after the
					// stack shrank.
					if(this._index < 0 || this._index >= this._data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return this._data.Items[this._index];
				}
			}
			object IEnumerator.Current{get{return this.Current;}}
			public bool MoveNext()
			{
				// The stored version is the Count at creation or Reset, so any Push, Pop or Clear
				// that changes Count makes this throw on the next step.
				if(this._version != this._data.Count)throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				// Post-decrement: the test uses the old index and the cursor then moves down one
				// slot. With Count 3 the calls return true at slots 2, 1 and 0, then false with
				// the index at -1. Enumeration therefore runs top-first, in pop order.
				return (this._index--) > 0;
			}
			public void Reset()
			{
				// This rewinds to the current top and adopts the current Count as the new version,
				// so an enumerator invalidated by a change becomes usable again.
				this._version = this._index = this._data.Count;
			}
		}
		
		/// <summary>
		/// The storage lives in a separate object so the enumerators and SyncRoot can share it with
		/// the stack.
		/// </summary>
		[Obfuscator.NotObfuscate]
		private readonly Data _data;
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolCollStack"/> class that is empty 
        /// and has the default initial capacity.
        /// </summary>
		public ToolCollStack()
		{
			this._data = new Data();
			this._data.Items = new Tool[Data.DefaultCapacity];
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolCollStack"/> class that is empty 
        /// and has the specified initial capacity.
        /// </summary>
        /// <param name="capacity"> The initial number of elements that the collection can contain.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">capacity is less than 0.</exception>
		public ToolCollStack(int capacity)
		{
			if(capacity < 0)
				throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			// Requests below 10 are raised to the default, so this constructor never allocates
			// fewer than 10 slots. For example, 3 becomes 10 and 25 stays 25.
			if(capacity < Data.DefaultCapacity)
                capacity = Data.DefaultCapacity;
			this._data = new Data();
			this._data.Items = new Tool[capacity];
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolCollStack"/> class
		/// with the elements copied from the specified collection.
        /// </summary>
		/// <param name="collection">A collection implementing <see cref="IToolCollection"/> that contains the elements to be copied into the current instance.</param>
        /// <exception cref="System.ArgumentNullException">collection is a <see langword="null"/> reference.</exception>
        public ToolCollStack(IToolCollection collection)
		{
			if(collection == null)
				throw new ArgumentNullException("collection");
			this._data = new Data();
			// The array is sized exactly to the source count, which may be 0. In that case the
			// first Push goes through GrowCapacity, which turns a zero-length array into 10 slots.
			this._data.Items = new Tool[collection.Count];
			// Items are pushed in the source's enumeration order, so the last item enumerated ends
			// up on top. A source that enumerates top-first, like this stack, comes out in
			// reversed stack order.
			foreach (Tool value in collection)
				this.Push(value);
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolCollStack"/> class
		/// with the elements copied from the specified array.
        /// </summary>
		/// <param name="array">A one-dimensional array of <see cref="Tool"/> objects that contains the elements to be copied into the current instance.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="array"/> is a <see langword="null"/> reference.</exception>
		public ToolCollStack(Tool[] array)
		{
			if(array == null)
				throw new ArgumentNullException("array");
			this._data = new Data();
			// An empty array gives zero capacity. The first Push then grows the storage to the
			// default of 10.
			this._data.Items = new Tool[array.Length];
			// array[0] goes in first and ends at the bottom, so the last array element is the top.
			foreach (Tool value in array)
				this.Push(value);
		}
        #region IToolCollection specific 
        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        /// <value>The number of elements actually contained in the collection.</value>
        /// <returns>The number of elements actually contained in the collection.</returns>
		public int Count
		{
			get { return this._data.Count; }
		}
        #endregion
        /// <summary>
        /// Gets a value indicating whether access to the <see cref="ToolCollStack"/>
        /// is synchronized (thread-safe).
        /// </summary>
        /// <value>This implementation always returns <see langword="false"/>.</value>
        /// <returns>This implementation always returns <see langword="false"/>.</returns>
        public bool IsSynchronized { get { return false; } }
        /// <summary>
        /// Gets an object that can be used to synchronize access to the <see cref="ToolCollStack"/>.
        /// </summary>
        /// <value>An object that can be used to synchronize access to the <see cref="ToolCollStack"/>.</value>
        /// <returns>An object that can be used to synchronize access to the <see cref="ToolCollStack"/>.</returns>
        public object SyncRoot { get { return this._data; } }
        /// <summary>
        /// Removes all objects from the <see cref="ToolCollStack"/>.
        /// </summary>
        public void Clear()
		{
			// An empty stack returns at once without touching storage, and Count stays 0.
			if (this._data.Count == 0)
				return;
			// Only the used range is cleared, because Pop already nulls each slot above Count.
			// Clearing drops references so the removed tools can be collected. Capacity is kept.
			Array.Clear(this._data.Items, 0, this._data.Count);
			this._data.Count = 0;
		}
        /// <summary>
        /// Creates a shallow copy of the <see cref="ToolCollStack"/>.
        /// </summary>
		/// <returns>A new <see cref="ToolCollStack"/> containing the elements of
		/// the source <see cref="ToolCollStack"/>.</returns>
		public object Clone()
		{
			// The capacity is the current Count, raised to at least 10 by the constructor, so the
			// copy below always fits. The items themselves are shared with the source, not copied.
			ToolCollStack c = new ToolCollStack(this._data.Count);
			Array.Copy(this._data.Items, c._data.Items, this._data.Count);
			// Count is set directly because the elements were copied into place, bypassing Push.
			c._data.Count = this._data.Count;
			return c;
		}
        /// <summary>
        /// Determines whether an element is in the <see cref="ToolCollStack"/>.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="ToolCollStack"/>. 
        /// The value can be <see langword="null"/> for reference types.</param>
        /// <returns><see langword="true"/> if item is found in the <see cref="ToolCollStack"/>;
		/// otherwise, <see langword="false"/>.</returns>
        public bool Contains(Tool value)
		{
			int count = this._data.Count;
			Tool[] items = this._data.Items;
			// Null is tested by reference so that a null argument never calls Equals on null.
			// Stored null entries are valid because Push accepts null.
			if (value == null)
			{
				for (int i = 0; i < count; i++)
					if (items[i] == null)
						return true;
				return false;
			}
			else
			{
				for (int i = 0; i < count; i++)	
					if (value.Equals(items[i]))
						return true;
				return false;
			}
		}
        /// <summary>
        /// Copies the <see cref="ToolCollStack"/> elements to an existing one-dimensional 
        /// <see cref="Tool"/> array, 
		/// starting at the first index of the target array.
        /// </summary>
		/// <param name="array">The one-dimensional <see cref="Tool"/> array that is the destination 
		/// of the elements copied from <see cref="ToolCollStack"/>. The array must have 
		/// zero-based indexing.</param>
        /// <exception cref="ArgumentNullException">
		/// 	<para><paramref name="array"/> is a <see langword="null"/> reference.</para>
		/// </exception>
        /// <exception cref="ArgumentException">
        /// 	<para>array is multidimensional. -or-</para>
        /// 	<para><see cref="ToolCollStack.Count"/> is greater than the available space from index to the end of the destination array.</para>
        /// </exception>
        /// <exception cref="InvalidCastException">Any element in <see cref="ToolCollStack"/> cannot be cast automatically
        /// to the type of the destination array.</exception>
        public void CopyTo(Tool[] array)
		{
			((ICollection)this).CopyTo(array, 0);
		}
        /// <summary>
        /// Copies the <see cref="ToolCollStack"/> elements to an existing one-dimensional 
        /// <see cref="Tool"/> array, 
		/// starting at the specified array index.
        /// </summary>
		/// <param name="array">The one-dimensional <see cref="Tool"/> array that is the destination 
		/// of the elements copied from <see cref="ToolCollStack"/>. The array must have 
		/// zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"/>
		/// at which copying begins.</param>
        /// <exception cref="ArgumentNullException">
		/// 	<para><paramref name="array"/> is a <see langword="null"/> reference.</para>
		/// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// 	<para><paramref name="arrayIndex"/> is less than zero.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// 	<para><paramref name="array"/> is multidimensional. -or-</para>
		///     <para><paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>. -or-</para>
        /// 	<para>The number of elements in the source <see cref="ToolCollStack"/> is greater than the 
		///     available space from <paramref name="arrayIndex"/> to the end of the destination array.</para>
        /// </exception>
        /// <exception cref="InvalidCastException">Any element in <see cref="ToolCollStack"/> cannot be cast automatically
        /// to the type of the destination array.</exception>
        public void CopyTo(Tool[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}
        /// <summary>
        /// Copies the elements of the <see cref="ToolCollStack"/> to an <see cref="Array"/>, 
        /// starting at a particular <see cref="Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination 
        /// of the elements copied from <see cref="ToolCollStack"/>. The <see cref="Array"/> must have 
        /// zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array"/>
        /// at which copying begins.</param>
        /// <exception cref="ArgumentNullException">array is a <see langword="null"/> reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">arrayIndex is less than zero.</exception>
        /// <exception cref="ArgumentException">
        /// 	<para>array is multidimensional. -or-</para>
        /// 	<para>array is of a different type than the source <see cref="ToolCollStack"/>. -or-</para>
		///     <para>arrayIndex is equal to or greater than the length of array. -or-</para>
        /// 	<para>The number of elements in the source <see cref="ToolCollStack"/> is greater than the 
        /// available space from arrayIndex to the end of the destination array.</para>
        /// </exception>
        void ICollection.CopyTo(Array array, int arrayIndex) 
		{
			// Validation runs before anything is written, so a rejected target array is left
			// unchanged.
			this._data.CheckTargetArray(array, arrayIndex);
			// The storage holds the bottom at slot 0, so this copies bottom-first.
			Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
			// Reversing only the written range makes the output top-first, the same order as Pop
			// and the enumerator. For example, stored [a, b, c] with c on top are written as c, b,
			// a from arrayIndex onward.
			Array.Reverse(array, arrayIndex, this._data.Count);
		}
        /// <summary>
        /// Returns an enumerator for the <see cref="ToolCollStack"/>.
        /// </summary>
        /// <returns>An <see cref="IToolEnumerator"/> for the <see cref="ToolCollStack"/>.</returns>
        public IToolEnumerator GetEnumerator()
		{
			return new Enumerator(this._data);
		}
        /// <summary>
        /// Returns an enumerator for the <see cref="ToolCollStack"/>.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> for the <see cref="ToolCollStack"/>.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			// The nested enumerator implements IToolEnumerator, which this cast treats as an
			// IEnumerator.
			return (IEnumerator)GetEnumerator();
		}
        /// <summary>
        /// Returns the object at the top of the <see cref="ToolCollStack"/> without removing it.
        /// </summary>
        /// <returns>The <see cref="Tool"/> at the top of the <see cref="ToolCollStack"/>.</returns>
        /// <exception cref="InvalidOperationException">The <see cref="ToolCollStack"/> is empty.</exception>
        public Tool Peek()
		{
			// The top is the last used slot, Count - 1. An empty stack throws rather than
			// returning null, because null is a valid stored value.
			if(this._data.Count == 0)
				throw new InvalidOperationException("Collection is empty.");
			return this._data.Items[this._data.Count - 1];
		}
        /// <summary>
        /// Removes and returns the object at the top of the <see cref="ToolCollStack"/>.
        /// </summary>
        /// <returns>The <see cref="Tool"/> removed from the top of the <see cref="ToolCollStack"/>.</returns>
        /// <exception cref="InvalidOperationException">The <see cref="ToolCollStack"/> is empty.</exception>
        public Tool Pop()
		{
			if(this._data.Count == 0)
				throw new InvalidOperationException("Collection is empty.");
			Tool[] items = this._data.Items;
			// Count is lowered first, and the new Count is the index of the element being removed.
			int top = --this._data.Count;
			Tool value = items[top];
			// The vacated slot is nulled so the stack holds no reference to a popped tool. Clear
			// relies on slots above Count being null.
			items[top] = null;
			return value;
		}
        /// <summary>
        /// Inserts an object at the top of the <see cref="ToolCollStack"/>.
        /// </summary>
        /// <param name="value">The <see cref="Tool"/> to push onto the <see cref="ToolCollStack"/>.
        /// The value can be <see langword="null"/> for reference types.</param>
        public void Push(Tool value)
		{
			// Storage grows only when every slot is in use. It goes from 10 to 20 to 40, keeping
			// the existing items in place at the bottom.
			if (this._data.Count == this._data.Items.Length)
				this._data.GrowCapacity();
			// The write lands at the old Count and then Count is raised, so the new item becomes
			// the top.
			this._data.Items[this._data.Count++] = value;
		}
        /// <summary>
        /// Copies the <see cref="ToolCollStack"/> to a new array.
        /// </summary>
        /// <returns>An array containing copies of the elements of the <see cref="ToolCollStack"/>.</returns>
        public Tool[] ToArray()
		{
			// The result array length equals Count exactly, so an empty stack gives a zero-length
			// array.
			Tool[] result = new Tool[this._data.Count];
			Array.Copy(this._data.Items, result, this._data.Count);
			// Reversing makes the result top-first, so result[0] is what Peek would return.
			Array.Reverse(result);
			return result;
		}
		#region Internal type Data
		/// <summary>Storage for <see cref="ToolCollStack"/>.</summary>
		[Serializable()]
        [Obfuscator.NotObfuscate]
		private sealed class Data
		{
            /// <summary>Default capacity. (10)</summary>
			[Obfuscator.NotObfuscate]
			public const int DefaultCapacity = 10;

            /// <summary>ToolCollStack items.</summary>
            [Obfuscator.NotObfuscate]
			public Tool[] Items;
            /// <summary>Number of items currently contained in ToolCollStack.</summary>
            [Obfuscator.NotObfuscate]
			public int Count;
			
            /// <summary>Check the supplied array for accepting captured ToolCollStack items.</summary>
            /// <param name="array">Array supplied by user.</param>
            /// <param name="arrayIndex">The zero-based relative index in <c>array</c> at which copying begins.</param>
			/// <exception cref="ArgumentNullException"><paramref name="array"/> is a <see langword="null"/> reference.</exception>
			/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than zero.</exception>
			/// <exception cref="ArgumentException">
			/// 	<para><paramref name="array"/> is multidimensional. -or-</para>
			/// 	<para><paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>. -or-</para>
			/// 	<para>The number of elements in the source <see cref="ToolCollStack"/> is greater than the 
			/// available space from <paramref name="arrayIndex"/> to the end of the destination array.</para>
			/// </exception>
            public void CheckTargetArray(Array array, int arrayIndex)
			{
				// The checks run in this order: null, then rank, then the empty case, then the
				// index and space checks.
				if (array == null)
					throw new ArgumentNullException("array");
				if (array.Rank > 1)
					throw new ArgumentException("Argument cannot be multidimensional.", "array");
				// When nothing is copied to index 0, the index and length checks are skipped. This
				// lets a zero-length array accept an empty stack, where the check below would
				// otherwise reject index 0.
				if(arrayIndex == 0 && this.Count == 0)
					return;
				if (arrayIndex < 0)
					throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				// Index equal to the length is rejected even when enough room would otherwise be
				// needed, unless the early return above applied.
				if (arrayIndex >= array.Length)
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
				// The space is measured from arrayIndex to the end. For example, with length 8 and
				// index 5, at most 3 items fit.
				if (this.Count > array.Length - arrayIndex)
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
			}
			
            /// <summary>Double current capacity (if initial is 0 assigns DefaultCapacity).</summary>
			public void GrowCapacity()
			{
				// Zero-length storage, produced by the copy constructors from empty sources, grows
				// to 10. Any other length doubles.
				Tool[] items = new Tool[this.Items.Length == 0 ? DefaultCapacity : 2 * this.Items.Length];
				// Only the used range is copied. The slots above Count are null in both arrays.
				Array.Copy(this.Items, items, this.Count);
				this.Items = items;
			}
		}
    #endregion
    }
}
#endregion

#region ToolConstraintCollStack

namespace Brivelin.CyCore.Collections
{
    /// <summary>
    /// Provides common stack operations (FILO, Peek, Pop, and Push). 
    /// The stack can grow up to <see cref="System.Int32.MaxValue"/> elements. 
    /// The collection is initialized to support up to 10 elements.
    /// Initial capacity can be modified via the constructor.
    /// The stack expands its capacity by a factor of 2 if 
    /// insufficient to accommodate new elements. 
    /// </summary>
    [Serializable()]
	public sealed class ToolConstraintCollStack: IToolConstraintCollection, ICollection, ICloneable
	{
		[Serializable()]	
		private sealed class Enumerator: IToolConstraintEnumerator, IEnumerator
		{
			private readonly Data _data;
			private int _version;
			private int _index;
			
			internal Enumerator(Data data)
			{
				this._data = data;
				// The index starts one past the top, so Current throws until the first MoveNext.
				this._version = this._index = data.Count;
			}
			
			public ToolConstraint Current
			{
				get
				{
					// This covers both the before-first position and the after-last position of
					// -1.
					if(this._index < 0 || this._index >= this._data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return this._data.Items[this._index];
				}
			}
			object IEnumerator.Current{get{return this.Current;}}
			public bool MoveNext()
			{
				// The version is the Count captured at creation or Reset, so only changes that
				// alter Count are detected.
				if(this._version != this._data.Count)throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				// Post-decrement: with Count n this returns true for slots n-1 down to 0, then
				// false, so enumeration is top-first.
				return (this._index--) > 0;
			}
			public void Reset()
			{
				// This rewinds to the current top and accepts the current Count as the version.
				this._version = this._index = this._data.Count;
			}
		}
		
		/// <summary>
		/// The storage object is shared with the enumerators and serves as SyncRoot.
		/// </summary>
		[Obfuscator.NotObfuscate]
		private readonly Data _data;
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolConstraintCollStack"/> class that is empty 
        /// and has the default initial capacity.
        /// </summary>
		public ToolConstraintCollStack()
		{
			this._data = new Data();
			this._data.Items = new ToolConstraint[Data.DefaultCapacity];
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolConstraintCollStack"/> class that is empty 
        /// and has the specified initial capacity.
        /// </summary>
        /// <param name="capacity"> The initial number of elements that the collection can contain.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">capacity is less than 0.</exception>
		public ToolConstraintCollStack(int capacity)
		{
			if(capacity < 0)
				throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			// Requests below 10 are raised to 10. For example, 0 becomes 10.
			if(capacity < Data.DefaultCapacity)
                capacity = Data.DefaultCapacity;
			this._data = new Data();
			this._data.Items = new ToolConstraint[capacity];
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolConstraintCollStack"/> class
		/// with the elements copied from the specified collection.
        /// </summary>
		/// <param name="collection">A collection implementing <see cref="IToolConstraintCollection"/> that contains the elements to be copied into the current instance.</param>
        /// <exception cref="System.ArgumentNullException">collection is a <see langword="null"/> reference.</exception>
        public ToolConstraintCollStack(IToolConstraintCollection collection)
		{
			if(collection == null)
				throw new ArgumentNullException("collection");
			this._data = new Data();
			// The array is sized exactly to the source count. A count of 0 is handled by
			// GrowCapacity on the first Push.
			this._data.Items = new ToolConstraint[collection.Count];
			// Items are pushed in the source's enumeration order, so the last item enumerated ends
			// on top.
			foreach (ToolConstraint value in collection)
				this.Push(value);
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolConstraintCollStack"/> class
		/// with the elements copied from the specified array.
        /// </summary>
		/// <param name="array">A one-dimensional array of <see cref="ToolConstraint"/> objects that contains the elements to be copied into the current instance.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="array"/> is a <see langword="null"/> reference.</exception>
		public ToolConstraintCollStack(ToolConstraint[] array)
		{
			if(array == null)
				throw new ArgumentNullException("array");
			this._data = new Data();
			this._data.Items = new ToolConstraint[array.Length];
			// array[0] ends at the bottom and the last element is the top.
			foreach (ToolConstraint value in array)
				this.Push(value);
		}
        #region IToolConstraintCollection specific 
        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        /// <value>The number of elements actually contained in the collection.</value>
        /// <returns>The number of elements actually contained in the collection.</returns>
		public int Count
		{
			get { return this._data.Count; }
		}
        #endregion
        /// <summary>
        /// Gets a value indicating whether access to the <see cref="ToolConstraintCollStack"/>
        /// is synchronized (thread-safe).
        /// </summary>
        /// <value>This implementation always returns <see langword="false"/>.</value>
        /// <returns>This implementation always returns <see langword="false"/>.</returns>
        public bool IsSynchronized { get { return false; } }
        /// <summary>
        /// Gets an object that can be used to synchronize access to the <see cref="ToolConstraintCollStack"/>.
        /// </summary>
        /// <value>An object that can be used to synchronize access to the <see cref="ToolConstraintCollStack"/>.</value>
        /// <returns>An object that can be used to synchronize access to the <see cref="ToolConstraintCollStack"/>.</returns>
        public object SyncRoot { get { return this._data; } }
        /// <summary>
        /// Removes all objects from the <see cref="ToolConstraintCollStack"/>.
        /// </summary>
        public void Clear()
		{
			// An empty stack returns without touching storage.
			if (this._data.Count == 0)
				return;
			// Only the used range needs clearing because Pop nulls vacated slots. Capacity is
			// kept.
			Array.Clear(this._data.Items, 0, this._data.Count);
			this._data.Count = 0;
		}
        /// <summary>
        /// Creates a shallow copy of the <see cref="ToolConstraintCollStack"/>.
        /// </summary>
		/// <returns>A new <see cref="ToolConstraintCollStack"/> containing the elements of
		/// the source <see cref="ToolConstraintCollStack"/>.</returns>
		public object Clone()
		{
			// The capacity is at least max(Count, 10), so the copy fits. The elements are shared,
			// not copied.
			ToolConstraintCollStack c = new ToolConstraintCollStack(this._data.Count);
			Array.Copy(this._data.Items, c._data.Items, this._data.Count);
			c._data.Count = this._data.Count;
			return c;
		}
        /// <summary>
        /// Determines whether an element is in the <see cref="ToolConstraintCollStack"/>.
        /// </summary>
        /// <param name="value">The object to locate in the <see cref="ToolConstraintCollStack"/>. 
        /// The value can be <see langword="null"/> for reference types.</param>
        /// <returns><see langword="true"/> if item is found in the <see cref="ToolConstraintCollStack"/>;
		/// otherwise, <see langword="false"/>.</returns>
        public bool Contains(ToolConstraint value)
		{
			int count = this._data.Count;
			ToolConstraint[] items = this._data.Items;
			// Null is matched by reference, so Equals is never called on a null argument.
			if (value == null)
			{
				for (int i = 0; i < count; i++)
					if (items[i] == null)
						return true;
				return false;
			}
			else
			{
				// This uses the argument's Equals, so null slots compare without error.
				for (int i = 0; i < count; i++)	
					if (value.Equals(items[i]))
						return true;
				return false;
			}
		}
        /// <summary>
        /// Copies the <see cref="ToolConstraintCollStack"/> elements to an existing one-dimensional 
        /// <see cref="ToolConstraint"/> array, 
		/// starting at the first index of the target array.
        /// </summary>
		/// <param name="array">The one-dimensional <see cref="ToolConstraint"/> array that is the destination 
		/// of the elements copied from <see cref="ToolConstraintCollStack"/>. The array must have 
		/// zero-based indexing.</param>
        /// <exception cref="ArgumentNullException">
		/// 	<para><paramref name="array"/> is a <see langword="null"/> reference.</para>
		/// </exception>
        /// <exception cref="ArgumentException">
        /// 	<para>array is multidimensional. -or-</para>
        /// 	<para><see cref="ToolConstraintCollStack.Count"/> is greater than the available space from index to the end of the destination array.</para>
        /// </exception>
        /// <exception cref="InvalidCastException">Any element in <see cref="ToolConstraintCollStack"/> cannot be cast automatically
        /// to the type of the destination array.</exception>
        public void CopyTo(ToolConstraint[] array)
		{
			((ICollection)this).CopyTo(array, 0);
		}
        /// <summary>
        /// Copies the <see cref="ToolConstraintCollStack"/> elements to an existing one-dimensional 
        /// <see cref="ToolConstraint"/> array, 
		/// starting at the specified array index.
        /// </summary>
		/// <param name="array">The one-dimensional <see cref="ToolConstraint"/> array that is the destination 
		/// of the elements copied from <see cref="ToolConstraintCollStack"/>. The array must have 
		/// zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"/>
		/// at which copying begins.</param>
        /// <exception cref="ArgumentNullException">
		/// 	<para><paramref name="array"/> is a <see langword="null"/> reference.</para>
		/// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// 	<para><paramref name="arrayIndex"/> is less than zero.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// 	<para><paramref name="array"/> is multidimensional. -or-</para>
		///     <para><paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>. -or-</para>
        /// 	<para>The number of elements in the source <see cref="ToolConstraintCollStack"/> is greater than the 
		///     available space from <paramref name="arrayIndex"/> to the end of the destination array.</para>
        /// </exception>
        /// <exception cref="InvalidCastException">Any element in <see cref="ToolConstraintCollStack"/> cannot be cast automatically
        /// to the type of the destination array.</exception>
        public void CopyTo(ToolConstraint[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}
        /// <summary>
        /// Copies the elements of the <see cref="ToolConstraintCollStack"/> to an <see cref="Array"/>, 
        /// starting at a particular <see cref="Array"/> index.
        /// </summary>
        /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination 
        /// of the elements copied from <see cref="ToolConstraintCollStack"/>. The <see cref="Array"/> must have 
        /// zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array"/>
        /// at which copying begins.</param>
        /// <exception cref="ArgumentNullException">array is a <see langword="null"/> reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">arrayIndex is less than zero.</exception>
        /// <exception cref="ArgumentException">
        /// 	<para>array is multidimensional. -or-</para>
        /// 	<para>array is of a different type than the source <see cref="ToolConstraintCollStack"/>. -or-</para>
		///     <para>arrayIndex is equal to or greater than the length of array. -or-</para>
        /// 	<para>The number of elements in the source <see cref="ToolConstraintCollStack"/> is greater than the 
        /// available space from arrayIndex to the end of the destination array.</para>
        /// </exception>
        void ICollection.CopyTo(Array array, int arrayIndex) 
		{
			// Validation happens before any write to the target.
			this._data.CheckTargetArray(array, arrayIndex);
			Array.Copy(this._data.Items, 0, array, arrayIndex, this._data.Count);
			// Storage is bottom-first, so reversing the written range gives top-first output. For
			// example, [a, b, c] is written as c, b, a.
			Array.Reverse(array, arrayIndex, this._data.Count);
		}
        /// <summary>
        /// Returns an enumerator for the <see cref="ToolConstraintCollStack"/>.
        /// </summary>
        /// <returns>An <see cref="IToolConstraintEnumerator"/> for the <see cref="ToolConstraintCollStack"/>.</returns>
        public IToolConstraintEnumerator GetEnumerator()
		{
			return new Enumerator(this._data);
		}
        /// <summary>
        /// Returns an enumerator for the <see cref="ToolConstraintCollStack"/>.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> for the <see cref="ToolConstraintCollStack"/>.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			// The nested enumerator implements IToolConstraintEnumerator, which this cast treats
			// as an IEnumerator.
			return (IEnumerator)GetEnumerator();
		}
        /// <summary>
        /// Returns the object at the top of the <see cref="ToolConstraintCollStack"/> without removing it.
        /// </summary>
        /// <returns>The <see cref="ToolConstraint"/> at the top of the <see cref="ToolConstraintCollStack"/>.</returns>
        /// <exception cref="InvalidOperationException">The <see cref="ToolConstraintCollStack"/> is empty.</exception>
        public ToolConstraint Peek()
		{
			// An empty stack throws here because a stored null is a valid top value.
			if(this._data.Count == 0)
				throw new InvalidOperationException("Collection is empty.");
			return this._data.Items[this._data.Count - 1];
		}
        /// <summary>
        /// Removes and returns the object at the top of the <see cref="ToolConstraintCollStack"/>.
        /// </summary>
        /// <returns>The <see cref="ToolConstraint"/> removed from the top of the <see cref="ToolConstraintCollStack"/>.</returns>
        /// <exception cref="InvalidOperationException">The <see cref="ToolConstraintCollStack"/> is empty.</exception>
        public ToolConstraint Pop()
		{
			if(this._data.Count == 0)
				throw new InvalidOperationException("Collection is empty.");
			ToolConstraint[] items = this._data.Items;
			// The decremented Count is the index of the top element.
			int top = --this._data.Count;
			ToolConstraint value = items[top];
			// The freed slot is nulled to drop the reference, and Clear relies on these slots
			// being null.
			items[top] = null;
			return value;
		}
        /// <summary>
        /// Inserts an object at the top of the <see cref="ToolConstraintCollStack"/>.
        /// </summary>
        /// <param name="value">The <see cref="ToolConstraint"/> to push onto the <see cref="ToolConstraintCollStack"/>.
        /// The value can be <see langword="null"/> for reference types.</param>
        public void Push(ToolConstraint value)
		{
			// Storage grows only when full, doubling from 10 to 20 to 40.
			if (this._data.Count == this._data.Items.Length)
				this._data.GrowCapacity();
			this._data.Items[this._data.Count++] = value;
		}
        /// <summary>
        /// Copies the <see cref="ToolConstraintCollStack"/> to a new array.
        /// </summary>
        /// <returns>An array containing copies of the elements of the <see cref="ToolConstraintCollStack"/>.</returns>
        public ToolConstraint[] ToArray()
		{
			// The result length equals Count, so an empty stack gives an empty array.
			ToolConstraint[] result = new ToolConstraint[this._data.Count];
			Array.Copy(this._data.Items, result, this._data.Count);
			// After the reverse, result[0] is the top element.
			Array.Reverse(result);
			return result;
		}
		#region Internal type Data
		/// <summary>Storage for <see cref="ToolConstraintCollStack"/>.</summary>
		[Serializable()]
        [Obfuscator.NotObfuscate]
		private sealed class Data
		{
            /// <summary>Default capacity. (10)</summary>
			[Obfuscator.NotObfuscate]
			public const int DefaultCapacity = 10;

            /// <summary>ToolConstraintCollStack items.</summary>
            [Obfuscator.NotObfuscate]
			public ToolConstraint[] Items;
            /// <summary>Number of items currently contained in ToolConstraintCollStack.</summary>
            [Obfuscator.NotObfuscate]
			public int Count;
			
            /// <summary>Check the supplied array for accepting captured ToolConstraintCollStack items.</summary>
            /// <param name="array">Array supplied by user.</param>
            /// <param name="arrayIndex">The zero-based relative index in <c>array</c> at which copying begins.</param>
			/// <exception cref="ArgumentNullException"><paramref name="array"/> is a <see langword="null"/> reference.</exception>
			/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than zero.</exception>
			/// <exception cref="ArgumentException">
			/// 	<para><paramref name="array"/> is multidimensional. -or-</para>
			/// 	<para><paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>. -or-</para>
			/// 	<para>The number of elements in the source <see cref="ToolConstraintCollStack"/> is greater than the 
			/// available space from <paramref name="arrayIndex"/> to the end of the destination array.</para>
			/// </exception>
            public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null)
					throw new ArgumentNullException("array");
				if (array.Rank > 1)
					throw new ArgumentException("Argument cannot be multidimensional.", "array");
				// An empty copy at index 0 skips the index checks, so a zero-length target is
				// accepted.
				if(arrayIndex == 0 && this.Count == 0)
					return;
				if (arrayIndex < 0)
					throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				if (arrayIndex >= array.Length)
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
				// For example, with length 8 and index 5, at most 3 items fit.
				if (this.Count > array.Length - arrayIndex)
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
			}
			
            /// <summary>Double current capacity (if initial is 0 assigns DefaultCapacity).</summary>
			public void GrowCapacity()
			{
				// A zero length, which comes from an empty source in a copy constructor, becomes
				// 10. Any other length doubles.
				ToolConstraint[] items = new ToolConstraint[this.Items.Length == 0 ? DefaultCapacity : 2 * this.Items.Length];
				Array.Copy(this.Items, items, this.Count);
				this.Items = items;
			}
		}
    #endregion
    }
}
#endregion
