/*
 * Keeps scene-graph references in a growable array with a separate count, and offers list
 * operations, optional uniqueness, sorting, binary search and a read-only view. All state (items,
 * count, uniqueness flag) lives in a nested Data object. Every mutating path checks its arguments
 * and, when uniqueness is on, rejects duplicates before it changes that state. Growth goes through
 * EnsureCapacity, which doubles the array or starts at sixteen slots. Enumerators and the
 * read-only wrapper hold the same Data object rather than a copy, so they see later changes made
 * through the original list.
 */
using System;
using System.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
using NineRays.Obfuscator;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>
	/// Slots at and beyond Count are set back to null by Clear, RemoveAt and RemoveRange, so
	/// removed scene graphs are not kept alive by the backing array.
	/// </summary>
	[Serializable()]
	public class SceneGraphList:
		ISceneGraphList, IList, ICloneable
	{
		/// <summary>
		/// Wraps an existing Data without copying it; ReadOnly uses this so that the wrapper and
		/// its source share one storage object.
		/// </summary>
		private SceneGraphList(
			Data data)
		{
			_data = data;
		}

		public SceneGraphList()
		{
			_data = new Data();
			_data.Items = new ISceneGraph[16];
		}

		public SceneGraphList(
			int capacity)
		{
			if (capacity < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"capacity",
					capacity,
					"Argument cannot be negative.");
			}

			_data = new Data();
			// A capacity of zero gives an empty array; the first Add then grows it to
			// DefaultCapacity (16) through EnsureCapacity.
			_data.Items = new ISceneGraph[capacity];
		}

		public SceneGraphList(
			SceneGraphList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			_data = new Data();
			// Sized to exactly the source count, so addRange copies without growing; only the
			// first Count slots of the source's backing array are read, not its spare capacity.
			_data.Items = new ISceneGraph[collection.Count];

			addRange(collection._data.Items, collection.Count);
		}

		public SceneGraphList(
			ISceneGraph[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}

			_data = new Data();
			_data.Items = new ISceneGraph[array.Length];

			addRange(array, array.Length);
		}


		public virtual int Capacity
		{
			get 
			{
				return _data.Items.Length;
			}

			set 
			{
				// A value below Count would drop items, so it is refused; zero on an empty list
				// ends up as sixteen slots because SetCapacity replaces zero with DefaultCapacity.
				if (value < _data.Count)
				{
					throw new BaseArgumentOutOfRangeException(
						"Capacity",
						value,
						"Value cannot be less than Count.");
				}

				_data.SetCapacity(value);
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
				if (value == _data.IsUnique)
				{
					return;
				}

				// Turning uniqueness on first scans the existing items; if a duplicate is found
				// the exception leaves the flag false. Turning it off needs no check.
				if (value)
				{
					enforceUnique();
				}

				_data.IsUnique = value;
			}
		}

		public virtual ISceneGraph this[int index]
		{
			get 
			{
				if (index < 0)
				{
					// NOTE: BaseArgumentOutOfRangeException message is generated 
					//		 here and not on import to avoid a generation of
					//		 different messages on different languages.

					throw new BaseArgumentOutOfRangeException(
						"index",
						index,
						"SceneGraphCollection.get[]: Argument cannot be negative.");
				}

				if (index >= _data.Count)
				{
					throw new BaseArgumentOutOfRangeException(
						"index",
						index,
						"SceneGraphCollection.get[]: Argument must be less than Count.");
				}

				return _data.Items[index];
			}

			set 
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException(
						"index",
						index,
						"SceneGraphCollection.set[]: Argument cannot be negative.");
				}

				if (index >= _data.Count)
				{
					throw new BaseArgumentOutOfRangeException(
						"index",
						index,
						"SceneGraphCollection.set[]: Argument must be less than Count.");
				}

				// Passing index lets a value be assigned back to the slot it already occupies;
				// only a match at another slot throws.
				if (_data.IsUnique)
				{
					enforceUnique(
						value,
						index);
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
				// The cast throws InvalidCastException for objects that are not ISceneGraph, while
				// null passes through.
				this[index] = (ISceneGraph)value;
			}
		}

		public object SyncRoot
		{
			get 
			{
				// The read-only wrapper shares this Data object, so locking on SyncRoot covers
				// both views of the same items.
				return _data;
			}
		}


		public virtual int Add(
			ISceneGraph value)
		{
			// Duplicates are rejected before any state changes, so a refused Add leaves the list
			// untouched.
			if (_data.IsUnique)
			{
				enforceUnique(value);
			}

			int count = _data.Count;

			// Grows only when full; for example, 16 items in 16 slots doubles the array to 32.
			if (count == _data.Items.Length)
			{
				_data.EnsureCapacity(count + 1);
			}

			_data.Items[count] = value;

			// Post-increment returns the old count, which is the index the value was just stored
			// at.
			return _data.Count++;
		}

		int IList.Add(
			object value)
		{
			return Add(
				(ISceneGraph)value);
		}

		public virtual void AddRange(
			SceneGraphList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			addRange(
				collection._data.Items,
				collection.Count);
		}

		public virtual void AddRange(
			ISceneGraph[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}

			addRange(
				array,
				array.Length);
		}

		public int BinarySearch(
			ISceneGraph value,
			IComparer comparer)
		{
			// Array.BinarySearch expects the first Count items to be sorted in the order the
			// comparer defines; it returns the found index or the bitwise complement of the
			// insertion point.
			return Array.BinarySearch(
				_data.Items,
				0,
				_data.Count,
				value,
				comparer);
		}

		public int BinarySearch(
			int index,
			int count,
			ISceneGraph value,
			IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"index",
					index,
					"Argument cannot be negative.");
			}

			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"count",
					count,
					"Argument cannot be negative.");
			}

			// For index 3 and count 5 on a list of 7 items, 3 + 5 = 8 exceeds 7 and the range is
			// refused.
			if (index + count > _data.Count)
			{
				throw new ArgumentException(
					"Arguments denote invalid range of elements.");
			}

			return Array.BinarySearch(
				_data.Items,
				index,
				count,
				value,
				comparer);
		}

		public virtual void Clear()
		{
			if (_data.Count == 0)
			{
				return;
			}

			// Only the used slots are cleared; the array keeps its capacity.
			Array.Clear(
				_data.Items,
				0,
				_data.Count);

			_data.Count = 0;
		}

		public virtual object Clone()
		{
			SceneGraphList list = new SceneGraphList(
				_data.Count);

			// Elements are copied by reference, so the clone has its own array but shares the
			// scene-graph objects; an empty source gives a zero-length array.
			Array.Copy(
				_data.Items,
				0,
				list._data.Items,
				0,
				_data.Count);

			list._data.Count = _data.Count;
			list._data.IsUnique = _data.IsUnique;

			return list;
		}

		public bool Contains(
			ISceneGraph value)
		{
			return IndexOf(value) >= 0;
		}

		bool IList.Contains(
			object value)
		{
			return Contains(
				(ISceneGraph)value);
		}

		public void CopyTo(
			ISceneGraph[] array)
		{
			((ICollection)this).CopyTo(
				array,
				0);
		}

		public void CopyTo(
			ISceneGraph[] array,
			int arrayIndex)
		{
			((ICollection)this).CopyTo(
				array,
				arrayIndex);
		}

		void ICollection.CopyTo(
			Array array,
			int arrayIndex)
		{
			// Validation runs before the copy, so a target that is too small or multidimensional
			// gets nothing written.
			_data.CheckTargetArray(
				array,
				arrayIndex);

			Array.Copy(
				_data.Items,
				0,
				array,
				arrayIndex,
				_data.Count);
		}

		public ISceneGraphEnumerator GetEnumerator()
		{
			// The enumerator reads the live Data rather than a snapshot.
			return new ListEnumerator(
				_data);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		/// <summary>
		/// Matches by reference identity, since == on an interface type compares references; Equals
		/// overrides on scene graphs are not consulted.
		/// </summary>
		public int IndexOf(
			ISceneGraph value)
		{
			int count = _data.Count;
			ISceneGraph[] list = _data.Items;

			if (value == null)
			{
				for (int i = 0; i < count; i++)
				{
					if (list[i] == null)
					{
						return i;
					}
				}
				return -1;
			}

			for (int i = 0; i < count; i++)
			{
				if (value == list[i])
				{
					return i;
				}
			}

			return -1;
		}

		int IList.IndexOf(
			object value)
		{
			return IndexOf(
				(ISceneGraph)value);
		}

		public virtual void Insert(
			int index,
			ISceneGraph value)
		{
			int count = _data.Count;

			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"index",
					index,
					"Argument cannot be negative.");
			}

			// An index equal to Count is allowed and appends at the end.
			if (index > count)
			{
				throw new BaseArgumentOutOfRangeException(
					"index",
					index,
					"Argument cannot exceed Count.");
			}

			if (_data.IsUnique)
			{
				enforceUnique(value);
			}

			if (count == _data.Items.Length)
			{
				_data.EnsureCapacity(count + 1);
			}

			// Shifts the tail one slot right; with Count 5 and index 2, items 2 to 4 move to 3 to
			// 5 before the value is written at 2.
			if (index < count)
			{
				Array.Copy(
					_data.Items,
					index,
					_data.Items,
					index + 1,
					count - index);
			}

			_data.Items[index] = value;
			_data.Count++;
		}

		void IList.Insert(
			int index,
			object value)
		{
			Insert(
				index,
				(ISceneGraph)value);
		}

		public static SceneGraphList ReadOnly(
			SceneGraphList collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}

			// The wrapper shares _data, so later changes to the original list are visible through
			// it.
			return new ReadOnlySceneGraphList(
				collection._data);
		}

		public void Remove(
			ISceneGraph value)
		{
			int index = IndexOf(value);

			if (index >= 0)
			{
				RemoveAt(
					index);
			}
		}

		void IList.Remove(
			object value)
		{
			Remove(
				(ISceneGraph)value);
		}

		public virtual void RemoveAt(
			int index)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"index",
					index,
					"Argument cannot be negative.");
			}

			if (index >= _data.Count)
			{
				throw new BaseArgumentOutOfRangeException(
					"index",
					index,
					"Argument must be less than Count.");
			}

			// Count is decremented first, so last is the index of the final item; after the shift
			// that slot is nulled.
			int last = --_data.Count;
			ISceneGraph[] list = _data.Items;

			if (index < last)
			{
				Array.Copy(
					list,
					index + 1,
					list,
					index,
					last - index);
			}

			list[last] = null;
		}

		public virtual void RemoveRange(
			int index,
			int count)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"index",
					index,
					"Argument cannot be negative.");
			}

			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"count",
					count,
					"Argument cannot be negative.");
			}

			if (index + count > _data.Count)
			{
				throw new ArgumentException(
					"Arguments denote invalid range of elements.");
			}

			if (count == 0)
			{
				return;
			}

			// With Count 10, index 2 and count 3: Count becomes 7, items 5 to 9 move to 2 to 6,
			// and slots 7 to 9 are cleared.
			_data.Count -= count;

			if (index < _data.Count)
			{
				Array.Copy(
					_data.Items,
					index + count,
					_data.Items,
					index,
					_data.Count - index);
			}

			Array.Clear(
				_data.Items,
				_data.Count,
				count);
		}

		public virtual void Reverse()
		{
			if (_data.Count > 1)
			{
				Array.Reverse(
					_data.Items,
					0,
					_data.Count);
			}
		}

		public virtual void Reverse(
			int index,
			int count)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"index",
					index,
					"Argument cannot be negative.");
			}

			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"count",
					count,
					"Argument cannot be negative.");
			}

			if (index + count > _data.Count)
			{
				throw new ArgumentException(
					"Arguments denote invalid range of elements.");
			}

			// Reversing a range of zero or one items changes nothing, so the call is skipped.
			if (count > 1 && _data.Count > 1)
			{
				Array.Reverse(
					_data.Items,
					index,
					count);
			}
		}

		public virtual void Sort()
		{
			if (_data.Count > 1)
			{
				// Without a comparer the default comparer is used, so the elements must implement
				// IComparable or the sort throws InvalidOperationException.
				Array.Sort<ISceneGraph>(
					_data.Items,
					0,
					_data.Count);
			}
		}

		public virtual void Sort(
			IComparer comparer)
		{
			if (_data.Count > 1)
			{
				Array.Sort(
					_data.Items,
					0,
					_data.Count,
					comparer);
			}
		}

		public virtual void Sort(
			int index,
			int count,
			IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"index",
					index,
					"Argument cannot be negative.");
			}

			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException(
					"count",
					count,
					"Argument cannot be negative.");
			}

			if (index + count > _data.Count)
			{
				throw new ArgumentException(
					"Arguments denote invalid range of elements.");
			}

			if (count > 1 && _data.Count > 1)
			{
				Array.Sort(
					_data.Items,
					index,
					count,
					comparer);
			}
		}

		public ISceneGraph[] ToArray()
		{
			ISceneGraph[] list = new ISceneGraph[_data.Count];

			Array.Copy(
				_data.Items,
				list,
				_data.Count);

			return list;
		}

		public virtual void TrimToSize()
		{
			// On an empty list this leaves sixteen slots, not zero, because SetCapacity
			// substitutes DefaultCapacity for zero.
			_data.SetCapacity(_data.Count);
		}


		private void addRange(
			ISceneGraph[] array,
			int count)
		{
			if (count == 0)
			{
				return;
			}

			if (_data.IsUnique)
			{
				// Each value is checked against existing items and against the earlier values in
				// the same batch. The loop covers only the first count values of the array.
				for (int i = 0; i < count; i++)
				{
					enforceUnique(array[i]);
					for (int j = 0; j < i; j++)
					{
						if (array[j] == array[i])
						{
							throw new NotSupportedException(
								"Unique collections cannot contain duplicate elements.");
						}
					}
				}
			}

			// All uniqueness checks have finished by this point, so a duplicate anywhere in the
			// batch leaves the list unchanged. With Count 10 in 16 slots and 30 new items, 40 are
			// needed; doubling gives 32, so EnsureCapacity uses 40.
			if (_data.Count + count > _data.Items.Length)
			{
				_data.EnsureCapacity(_data.Count + count);
			}

			Array.Copy(
				array,
				0,
				_data.Items,
				_data.Count,
				count);

			_data.Count += count;
		}

		private void enforceUnique()
		{
			ISceneGraph[] items = _data.Items;

			// An item is a duplicate when its first match from the start lies at an earlier index.
			// Index 0 has nothing before it, so the loop stops at 1.
			for (int i = _data.Count - 1; i > 0; i--)
			{
				if (IndexOf(items[i]) < i)
				{
					throw new InvalidOperationException(
						"Collection cannot contain duplicate elements.");
				}
			}
		}

		private void enforceUnique(
			ISceneGraph value)
		{
			if (IndexOf(value) >= 0)
			{
				throw new NotSupportedException(
					"Unique collections cannot contain duplicate elements.");
			}
		}

		private void enforceUnique(
			ISceneGraph value,
			int index)
		{
			int i = IndexOf(value);

			if (i >= 0 && i != index)
			{
				throw new NotSupportedException(
					"Unique collections cannot contain duplicate elements.");
			}
		}


		/// <summary>
		/// Holds all list state so that several SceneGraphList instances and enumerators can share
		/// it; Count is the length of the used prefix of Items.
		/// </summary>
		[Serializable()]
		[NotObfuscate()]
		private sealed class Data
		{
			[NotObfuscate()]
			public int Count;
			[NotObfuscate()]
			public ISceneGraph[] Items;
			[NotObfuscate()]
			public bool IsUnique;
			[NotObfuscate()]
			public const int DefaultCapacity = 16;

			public void CheckTargetArray(
				Array array,
				int arrayIndex)
			{
				if (array == null)
				{
					throw new BaseArgumentNullException("array");
				}

				if (array.Rank > 1)
				{
					throw new ArgumentException(
						"Argument cannot be multidimensional.",
						"array");
				}

				// An empty collection copied at index 0 is accepted for any one-dimensional array,
				// including an empty one, which the arrayIndex check below would otherwise refuse.
				if (arrayIndex == 0 && Count == 0)
				{
					return;
				}

				if (arrayIndex < 0)
				{
					throw new BaseArgumentOutOfRangeException(
						"arrayIndex",
						arrayIndex,
						"Argument cannot be negative.");
				}

				if (arrayIndex >= array.Length)
				{
					throw new ArgumentException(
						"Argument must be less than array length.",
						"arrayIndex");
				}

				// With 5 items, an array of length 8 and arrayIndex 4, only 4 slots remain, so
				// this throws.
				if (Count > array.Length - arrayIndex)
				{
					throw new ArgumentException(
						"Argument section must be large enough for collection.",
						"array");
				}
			}

			public void EnsureCapacity(
				int minimum)
			{
				// Doubles the current length, or starts at DefaultCapacity when the array is
				// empty; a larger minimum wins.
				int capacity = Items.Length == 0 ?
					DefaultCapacity : Items.Length * 2;

				if (capacity < minimum)
				{
					capacity = minimum;
				}

				SetCapacity(
					capacity);
			}

			public void SetCapacity(
				int capacity)
			{
				if (capacity == Items.Length)
				{
					return;
				}

				// Callers never request less than Count, so a zero request means the list is empty
				// and no items need copying.
				if (capacity == 0)
				{
					Items = new ISceneGraph[DefaultCapacity];
					return;
				}

				ISceneGraph[] list = new ISceneGraph[capacity];

				Array.Copy(
					Items,
					list,
					Count);

				Items = list;
			}
		}

		[Serializable()]
		private sealed class ListEnumerator:
			ISceneGraphEnumerator, IEnumerator
		{
			private readonly Data data;
			private int count;
			private int index;

			internal ListEnumerator(
				Data data)
			{
				this.data = data;
				// Records Count at creation so that MoveNext can compare it with the live Count.
				count = data.Count;
				index = -1;
			}

			public ISceneGraph Current
			{
				get 
				{
					// Bounds are checked against the live Count, so Current throws before the
					// first MoveNext and after the end.
					if (index < 0 || index >= data.Count)
					{
						throw new InvalidOperationException(
							"Enumerator is not on a collection element.");
					}

					return data.Items[index];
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
				if (count != data.Count)
				{
					throw new InvalidOperationException(
						"Enumerator invalidated by modification to collection.");
				}

				// Only a change in Count is detected; an indexer assignment, Sort or Reverse keeps
				// Count the same and is not reported.
				return ++index < count;
			}

			public void Reset()
			{
				// Re-reads Count, so changes made before Reset no longer invalidate the
				// enumerator.
				count = data.Count;
				index = -1;
			}
		}


		/// <summary>
		/// Each mutator is overridden to throw NotSupportedException, while reads go to the shared
		/// Data. Remove is not overridden, but it ends in RemoveAt, which throws here; when the
		/// value is absent it returns without error.
		/// </summary>
		private sealed class ReadOnlySceneGraphList:
			SceneGraphList
		{
			public ReadOnlySceneGraphList(
				Data data):
				base(
					data)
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
					throw new NotSupportedException(
						"Read-only collections cannot be modified.");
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
					throw new NotSupportedException(
						"Read-only collections cannot be modified.");
				}
			}

			public override ISceneGraph this[int index]
			{
				get 
				{
					return base[index];
				}

				set 
				{
					throw new NotSupportedException(
						"Read-only collections cannot be modified.");
				}
			}

			public override int Add(
				ISceneGraph value)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void AddRange(
				SceneGraphList collection)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void AddRange(
				ISceneGraph[] array)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override object Clone()
			{
				// Copies into a fresh list and wraps it, so the result is read-only but detached
				// from the original Data.
				SceneGraphList collection = (SceneGraphList)base.Clone();

				return new ReadOnlySceneGraphList(
					collection._data);
			}

			public override void Insert(
				int index,
				ISceneGraph value)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void RemoveAt(
				int index)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void RemoveRange(
				int index,
				int count)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Reverse()
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Reverse(
				int index,
				int count)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Sort()
			{
               throw new NotSupportedException(
                    "Read-only collections cannot be modified.");
			}

			public override void Sort(
				IComparer comparer)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void Sort(
				int index,
				int count,
				IComparer comparer)
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}

			public override void TrimToSize()
			{
				throw new NotSupportedException(
					"Read-only collections cannot be modified.");
			}
		}


		[NotObfuscate()]
		private readonly Data _data;
	}
}
