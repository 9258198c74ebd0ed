/*
 * A sorted dictionary from BaseObject keys to V2DObjectList values, stored as two parallel arrays
 * that are kept in comparer order so that lookups use binary search and inserts and removals shift
 * array tails. All state lives in one nested Data object. The dictionary, its key and value list
 * views, its enumerators and any read-only wrapper all hold a reference to that same Data, so each
 * of them sees every change. Mutations go through the dictionary, and each one finds its slot with
 * Data.BinarySearch before calling Data.Insert or shifting the arrays itself.
 */
using System;
using System.Collections;
using Brivelin.CyCore.V2D;
using NineRays.Obfuscator;

namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// Keys[0..Count) stays sorted by _data.Comparer and holds no duplicate under it, because every
	/// insert path except the index-based Insert places a key at the position that BinarySearch
	/// reports.
	/// </summary>
	[Serializable]
	public class BaseObjectV2DObjectListDictionary : IBaseObjectV2DObjectListDictionary, IBaseObjectV2DObjectListCollection, IDictionary, ICollection, IEnumerable, ICloneable
	{
		#region Data

		/// <summary>
		/// Holds the shared storage. Keys[i] pairs with Values[i] for every i below Count, and
		/// slots at or above Count are either never written or cleared to null.
		/// </summary>
		[Serializable]
		[NotObfuscate]
		private sealed class Data
		{
			/// <summary>
			/// These views are created lazily by GetKeyList and GetValueList and then reused. They
			/// are not serialized, so a deserialized instance rebuilds them on first use.
			/// </summary>
			[NonSerialized] public BaseObjectV2DObjectListDictionary.KeyList KeyList;
			[NonSerialized] public BaseObjectV2DObjectListDictionary.ValueList ValueList;
			[NotObfuscate] public const int DefaultCapacity = 16;
			/// <summary>
			/// Keys and Values always have the same length, which is the capacity. Only the first
			/// Count entries are meaningful.
			/// </summary>
			[NotObfuscate] public BaseObject[] Keys;
			[NotObfuscate] public int Count;
			[NotObfuscate] public V2DObjectList[] Values;
			/// <summary>
			/// This is never null once a public constructor has run, because a null comparer
			/// argument leaves Comparer.Default in place.
			/// </summary>
			[NotObfuscate] public IComparer Comparer;

			/// <summary>
			/// Modified version of Array.BinarySearch() to support our own mechanism.
			/// </summary>
			/// <param name="key"></param>
			/// <returns>Index of 'key', if found, else negative of index to insert at, minus 1, e.g. ~(index)</returns>
			public int BinarySearch(BaseObject key)
			{
				// With no keys the method returns -1, which is ~0 and so marks index 0 as the
				// insert position.
				if (Count == 0) return -1;
				int lo = 0, hi = Count - 1, index;
				// NOTE: Special treatment for default comparer:
				if (Comparer == System.Collections.Comparer.Default)
				{
					// When the comparer is the default instance, the key's own CompareTo is used
					// instead of going through the comparer. The search logic is the same in both
					// branches.
					do
					{
						index = (lo + hi) / 2;

						// A negative result means the key sorts before Keys[index], so the upper
						// half is dropped. A positive result drops the lower half.
						var cmpr = key.CompareTo(Keys[index]);
						if (cmpr == 0)
							return index;
						if (cmpr < 0)
							hi = index - 1;
						else
							lo = index + 1;
					} while (lo <= hi);
				}
				else
				{
					do
					{
						index = (lo + hi) / 2;

						// A custom comparer is handed the key first, so it decides the order
						// against the stored keys.
						var cmpr = Comparer.Compare(key, Keys[index]);
						if (cmpr == 0)
							return index;
						if (cmpr < 0)
							hi = index - 1;
						else
							lo = index + 1;
					} while (lo <= hi);
				}

				// At loop exit lo is where the key would be inserted. For example, with Keys [a,
				// c, e] and key d: index 1 gives c < d, so lo becomes 2; index 2 gives e > d, so
				// hi becomes 1 and the loop ends; the method returns ~2 = -3, and callers recover
				// 2 with ~.
				return (~lo);
			}

			/// <summary>
			/// Validates a one-dimensional destination for the CopyTo methods of the dictionary and
			/// its two views before any element is written.
			/// </summary>
			public void CheckTargetArray(Array array, int arrayIndex)
			{
				if (array == null)
					throw new ArgumentNullException("array");
				else if (array.Rank > 1)
					throw new ArgumentException("Argument cannot be multidimensional.", "array");
				// An empty collection copied to index 0 is accepted even into a zero-length array,
				// which the arrayIndex >= array.Length test below would otherwise reject.
				if (arrayIndex == 0 && Count == 0)
					return;
				// The last test requires room for all Count items. For example, with Count 3,
				// length 5 and arrayIndex 3, only 2 slots remain, so it throws.
				if (arrayIndex < 0)
					throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				else if (arrayIndex >= array.Length)
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
				else if (Count > array.Length - arrayIndex)
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
			}

			public void EnsureCapacity(int minimum)
			{
				// Capacity doubles, or starts at 16 from an empty array, and grows further if the
				// doubled value is still below minimum. For example, a 16-slot array that is full
				// and needs 17 grows to 32.
				var capacity = (Keys.Length == 0 ? DefaultCapacity : (Keys.Length * 2));
				if (capacity < minimum)
					capacity = minimum;
				SetCapacity(capacity);
			}

			/// <summary>
			/// This is a linear scan, because Values are not sorted. A null argument matches the
			/// first null slot, and otherwise value.Equals decides. The method returns the first
			/// matching index or -1.
			/// </summary>
			public int IndexOfValue(V2DObjectList value)
			{
				if (value == null)
				{
					for (int i = 0; i < Count; i++)
						if (Values[i] == null)
							return i;
					return -1;
				}
				else
				{
					for (int i = 0; i < Count; i++)
						if (value.Equals(Values[i]))
							return i;
					return -1;
				}
			}

			/// <summary>
			/// The caller must pass an index from 0 to Count. Nothing here checks whether the key
			/// order still holds.
			/// </summary>
			public void Insert(int index, BaseObject key, V2DObjectList value)
			{
				// Growth happens only when the arrays are full. This keeps room for the shift
				// below, which writes one slot past the current last element.
				if (Count == Keys.Length)
					EnsureCapacity(Count + 1);
				if (index < Count)
				{
					// The tail from index onward moves right by one in both arrays, so keys and
					// values stay paired. For example, with Count 4 and index 1, three elements
					// move to slots 2 to 4.
					int moveCount = Count - index;
					Array.Copy(this.Keys, index, this.Keys, index + 1, moveCount);
					Array.Copy(this.Values, index, this.Values, index + 1, moveCount);
				}
				Keys[index] = key;
				Values[index] = value;
				Count++;
			}

			public void SetCapacity(int capacity)
			{
				// Reallocation is skipped when the size is unchanged, so TrimToSize on a
				// collection that is already tight makes no new arrays.
				if (capacity == Keys.Length)
					return;
				// A request for zero capacity allocates 16 slots instead. With Count 0 nothing
				// needs copying, so TrimToSize on an empty collection leaves 16 slots.
				if (capacity == 0)
				{
					Keys = new BaseObject[DefaultCapacity];
					Values = new V2DObjectList[DefaultCapacity];
				}
				else
				{
					var keys = new BaseObject[capacity];
					var values = new V2DObjectList[capacity];
					// Only the live Count entries are copied. Callers must not pass a capacity
					// below Count, and the Capacity setter enforces this.
					Array.Copy(Keys, keys, Count);
					Keys = keys;
					Array.Copy(Values, values, Count);
					Values = values;
				}
			}
		}

		#endregion

		#region Enumerator

		/// <summary>
		/// Yields key/value pairs in sorted key order, reading straight from the shared Data
		/// instead of from a copy.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : IBaseObjectV2DObjectListEnumerator, IDictionaryEnumerator, IEnumerator
		{
			private readonly Data _data;
			private int _len;
			private int _pos;

			internal Enumerator(Data aData)
			{
				_data = aData;
				// The count at creation is remembered so that MoveNext can detect a later change
				// in size. The position starts before the first element.
				_len = aData.Count;
				_pos = -1;
			}

			#region IBaseObjectV2DObjectListEnumerator Members

			public BaseObjectV2DObjectListPair Current
			{
				get => Entry;
			}

			object IEnumerator.Current
			{
				// The non-generic Current converts the pair to a DictionaryEntry, so foreach over
				// IEnumerable sees DictionaryEntry items.
				get => (DictionaryEntry)Entry;
			}

			public BaseObjectV2DObjectListPair Entry
			{
				get
				{
					// Reading is refused before the first MoveNext and after the last element,
					// including when the collection has since shrunk below the position.
					if (_pos < 0 || _pos >= _data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return new BaseObjectV2DObjectListPair(_data.Keys[_pos], _data.Values[_pos]);
				}
			}

			DictionaryEntry IDictionaryEnumerator.Entry
			{
				get => (DictionaryEntry)Entry;
			}

			public BaseObject Key
			{
				get
				{
					if (_pos < 0 || _pos >= _data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return _data.Keys[_pos];
				}
			}

			object IDictionaryEnumerator.Key => Key;

			public V2DObjectList Value
			{
				get
				{
					if (_pos < 0 || _pos >= _data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return _data.Values[_pos];
				}
			}

			object IDictionaryEnumerator.Value => Value;

			public bool MoveNext()
			{
				// Only a change in Count is detected. Replacing a value through the indexer or
				// SetByIndex keeps Count and does not invalidate the enumerator.
				if (_len != _data.Count)
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				return ++_pos < _len;
			}

			public void Reset()
			{
				// Reset takes a fresh count snapshot, so an enumerator invalidated by an add or
				// remove can be reused from the start.
				_len = _data.Count;
				_pos = -1;
			}

			#endregion
		}

		#endregion

		#region KeyList & ValueList

		/// <summary>
		/// A live read-only list view over the sorted keys. Every member that would modify it
		/// throws NotSupportedException.
		/// </summary>
		[Serializable]
		private sealed class KeyList : IBaseObjectCollList, IBaseObjectCollection, IList, ICollection, IEnumerable
		{
			private readonly Data _data;

			internal KeyList(Data aData)
			{
				_data = aData;
			}

			#region IBaseObjectCollList Members

			public int Count
			{
				get => _data.Count;
			}

			public bool IsReadOnly
			{
				get => true;
			}

			public bool IsFixedSize
			{
				get => true;
			}

			public bool IsSynchronized
			{
				get => false;
			}

			public BaseObject this[int index]
			{
				get
				{
					if (index < 0)
						throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
					else if (index >= _data.Count)
						throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
					return _data.Keys[index];
				}
				set => throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			object IList.this[int index]
			{
				get => this[index];
				set => throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public object SyncRoot
			{
				// The shared Data is returned, so the view and its dictionary lock on the same
				// object.
				get => _data;
			}


			public int Add(BaseObject key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			int IList.Add(object key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public bool Contains(BaseObject key)
			{
				return IndexOf(key) >= 0;
			}

			bool IList.Contains(object key)
			{
				return Contains((BaseObject)key);
			}

			/// <summary>
			/// This forwards to the Array-based CopyTo, which carries the argument checks.
			/// </summary>
			public void CopyTo(BaseObject[] array, int arrayIndex)
			{
				((ICollection)this).CopyTo(array, arrayIndex);
			}

			void ICollection.CopyTo(Array array, int arrayIndex)
			{
				_data.CheckTargetArray(array, arrayIndex);
				// Keys are copied in sorted order. The references are copied, not the objects.
				Array.Copy(_data.Keys, 0, array, arrayIndex, _data.Count);
			}

			public IBaseObjectEnumerator GetEnumerator()
			{
				return new KeyEnumerator(_data);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return (IEnumerator)GetEnumerator();
			}

			public int IndexOf(BaseObject key)
			{
				// A negative insert hint from BinarySearch is turned into -1, so callers never see
				// an insert position.
				int index = _data.BinarySearch(key);
				if (index < 0) return -1;
				else return index;
			}

			int IList.IndexOf(object key)
			{
				return IndexOf((BaseObject)key);
			}

			public void Insert(int index, BaseObject key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			void IList.Insert(int index, object key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Remove(BaseObject key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			void IList.Remove(object key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void RemoveAt(int index)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			#endregion
		}

		/// <summary>
		/// A live read-only list view over the values in key order. Lookups here scan linearly
		/// through Data.IndexOfValue.
		/// </summary>
		[Serializable]
		private sealed class ValueList : IV2DObjectListList, IV2DObjectListCollection, IList, ICollection, IEnumerable
		{
			private readonly Data _data;

			internal ValueList(Data aData)
			{
				_data = aData;
			}

			#region IV2DObjectListList Members

			public int Count
			{
				get => _data.Count;
			}

			public bool IsReadOnly
			{
				get => true;
			}

			public bool IsFixedSize
			{
				get => true;
			}

			public bool IsSynchronized
			{
				get => false;
			}

			public V2DObjectList this[int index]
			{
				get
				{
					if (index < 0)
						throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
					else if (index >= _data.Count)
						throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
					return _data.Values[index];
				}
				set => throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			object IList.this[int index]
			{
				get => this[index];
				set => throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public object SyncRoot
			{
				get => _data;
			}

			public int Add(V2DObjectList value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			int IList.Add(object value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public bool Contains(V2DObjectList value)
			{
				return IndexOf(value) >= 0;
			}

			bool IList.Contains(object value)
			{
				return Contains((V2DObjectList)value);
			}

			public void CopyTo(V2DObjectList[] array, int arrayIndex)
			{
				((ICollection)this).CopyTo(array, arrayIndex);
			}

			void ICollection.CopyTo(Array array, int arrayIndex)
			{
				_data.CheckTargetArray(array, arrayIndex);
				Array.Copy(_data.Values, 0, array, arrayIndex, _data.Count);
			}

			public IV2DObjectListEnumerator GetEnumerator()
			{
				return new ValueEnumerator(_data);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return (IEnumerator)GetEnumerator();
			}

			public int IndexOf(V2DObjectList value)
			{
				return _data.IndexOfValue(value);
			}

			int IList.IndexOf(object value)
			{
				return IndexOf((V2DObjectList)value);
			}

			public void Insert(int index, V2DObjectList value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			void IList.Insert(int index, object value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Remove(V2DObjectList value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			void IList.Remove(object value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void RemoveAt(int index)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			#endregion
		}

		#endregion

		#region KeyEnumerator & ValueEnumerator

		/// <summary>
		/// Enumerates keys only, with the same count-snapshot invalidation as Enumerator.
		/// </summary>
		[Serializable]
		private sealed class KeyEnumerator : IBaseObjectEnumerator, IEnumerator
		{
			private readonly Data _data;
			private int _len1;
			private int _pos1;

			internal KeyEnumerator(Data aData)
			{
				_data = aData;
				_len1 = aData.Count;
				_pos1 = -1;
			}

			#region IBaseObjectEnumerator Members

			public BaseObject Current
			{
				get
				{
					if (_pos1 < 0 || _pos1 >= _data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return _data.Keys[_pos1];
				}
			}

			object IEnumerator.Current

			{
				get => Current;
			}

			public bool MoveNext()
			{
				if (_len1 != _data.Count)
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				return ++_pos1 < _len1;
			}

			public void Reset()
			{
				_len1 = _data.Count;
				_pos1 = -1;
			}

			#endregion
		}

		/// <summary>
		/// Enumerates values only, in key order, with the same count-snapshot invalidation as
		/// Enumerator.
		/// </summary>
		[Serializable]
		private sealed class ValueEnumerator : IV2DObjectListEnumerator, IEnumerator
		{
			private readonly Data _data;
			private int _len1;
			private int _pos1;

			internal ValueEnumerator(Data aData)
			{
				_data = aData;
				_len1 = aData.Count;
				_pos1 = -1;
			}

			#region IV2DObjectListEnumerator Members

			public V2DObjectList Current
			{
				get
				{
					if (_pos1 < 0 || _pos1 >= _data.Count)
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					return _data.Values[_pos1];
				}
			}

			object IEnumerator.Current
			{
				get => Current;
			}

			public bool MoveNext()
			{
				if (_len1 != _data.Count)
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				return ++_pos1 < _len1;
			}

			public void Reset()
			{
				_len1 = _data.Count;
				_pos1 = -1;
			}

			#endregion
		}

		#endregion

		#region BaseObjectV2DObjectListDictionary

		/// <summary>
		/// Several objects can share this, including the read-only wrapper made by ReadOnly, so a
		/// change through any one of them is visible through the others.
		/// </summary>
		[NotObfuscate]
		private readonly Data _data;

		/// <summary>
		/// Used only by the read-only wrapper, so that it wraps existing storage instead of copying
		/// it.
		/// </summary>
		private BaseObjectV2DObjectListDictionary(Data aData)
		{
			_data = aData;
		}

		/// <summary>
		/// Starts with 16 slots and the default comparer.
		/// </summary>
		public BaseObjectV2DObjectListDictionary()
		{
			_data = new Data();
			_data.Keys = new BaseObject[Data.DefaultCapacity];
			_data.Values = new V2DObjectList[Data.DefaultCapacity];
			_data.Comparer = Comparer.Default;
		}

		public BaseObjectV2DObjectListDictionary(IComparer comparer) : this()
		{
			if (comparer != null)
				_data.Comparer = comparer;
		}

		public BaseObjectV2DObjectListDictionary(IDictionary dictionary) : this(dictionary, null)
		{
		}

		/// <summary>
		/// A capacity of 0 gives zero-length arrays. The first insert then grows them to 16 through
		/// EnsureCapacity.
		/// </summary>
		public BaseObjectV2DObjectListDictionary(int capacity)
		{
			if (capacity < 0)
				throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			_data = new Data();
			_data.Keys = new BaseObject[capacity];
			_data.Values = new V2DObjectList[capacity];
			_data.Comparer = Comparer.Default;
		}

		public BaseObjectV2DObjectListDictionary(IComparer comparer, int capacity) : this(capacity)
		{
			if (comparer != null)
				_data.Comparer = comparer;
		}

		/// <summary>
		/// The chained constructor runs first and sizes the arrays to dictionary.Count, using 0
		/// when dictionary is null, and only then is null rejected.
		/// </summary>
		public BaseObjectV2DObjectListDictionary(IDictionary dictionary, IComparer comparer)
			: this(comparer, (dictionary == null ? 0 : dictionary.Count))
		{
			if (dictionary == null)
				throw new ArgumentNullException("dictionary");

			// Keys and values are copied in the source dictionary's enumeration order. Array.Sort
			// with two arrays then reorders both together by key, which restores the pairing in
			// sorted order.
			dictionary.Keys.CopyTo(_data.Keys, 0);
			dictionary.Values.CopyTo(_data.Values, 0);
			Array.Sort(_data.Keys, _data.Values, _data.Comparer);
			// Count is set only after the copy and sort, because until then the arrays are not yet
			// in the state the search relies on.
			_data.Count = dictionary.Count;
		}

		public virtual int Capacity
		{
			get => _data.Keys.Length;
			set
			{
				// Shrinking below Count would drop live entries, so it is refused. Setting exactly
				// Count trims the arrays, and setting 0 on an empty collection ends up with 16
				// slots.
				if (value < _data.Count)
					throw new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
				_data.SetCapacity(value);
			}
		}

		public int Count
		{
			get => _data.Count;
		}

		public virtual bool IsFixedSize
		{
			get => false;
		}

		public virtual bool IsReadOnly
		{
			get => false;
		}

		public bool IsSynchronized
		{
			get => false;
		}

		public virtual V2DObjectList this[BaseObject key]
		{
			get
			{
				// A missing key returns null, which cannot be told apart from a key stored with a
				// null value. ContainsKey separates the two cases.
				if (key == null)
					throw new ArgumentNullException("key");
				int i = _data.BinarySearch(key);
				if (i >= 0)
					return _data.Values[i];
				return null;
			}
			set
			{
				if (key == null)
					throw new ArgumentNullException("key");

				// An existing key has its value replaced in place. A new key is inserted at its
				// sorted position, so this setter can either update or add.
				int i = _data.BinarySearch(key);
				if (i >= 0)
				{
					_data.Values[i] = value;
				}
				else
				{
					_data.Insert(~i, key, value);
				}
			}
		}

		/// <summary>
		/// Non-generic callers pass object, and the casts throw InvalidCastException for other
		/// types.
		/// </summary>
		object IDictionary.this[object key]
		{
			get => this[(BaseObject)key];
			set => this[(BaseObject)key] = (V2DObjectList)value;
		}

		public IBaseObjectCollection Keys
		{
			get => GetKeyList();
		}

		ICollection IDictionary.Keys
		{
			get => (ICollection)Keys;
		}

		/// <summary>
		/// This is the shared Data, the same object the key and value views return.
		/// </summary>
		public object SyncRoot
		{
			get => _data;
		}

		public IV2DObjectListCollection Values
		{
			get => GetValueList();
		}

		ICollection IDictionary.Values
		{
			get => (ICollection)Values;
		}

		public virtual void Add(BaseObject key, V2DObjectList value)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			// Duplicate keys are rejected, where the indexer setter would overwrite them.
			int index = _data.BinarySearch(key);
			if (index >= 0)
				throw new ArgumentException("Argument already exists in collection.", "key");
			_data.Insert(~index, key, value);
		}

		void IDictionary.Add(object key, object value)
		{
			Add((BaseObject)key, (V2DObjectList)value);
		}

		public int BinarySearch(BaseObject value, IComparer comparer)
		{
			// Array.BinarySearch is called with the comparer supplied by the caller, not the
			// stored one, over the live Count keys only. A miss yields the bitwise complement of
			// the insert position, as with Data.BinarySearch.
			return Array.BinarySearch(_data.Keys, 0, _data.Count, value, comparer);
		}

		public int BinarySearch(int index, int count, BaseObject value, IComparer comparer)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
			// The range must fit inside the live keys. For example, with Count 5, index 3 and
			// count 3, it throws.
			if (index + count > _data.Count)
				throw new ArgumentException("Arguments denote invalid range of elements.");

			return Array.BinarySearch(_data.Keys, index, count, value, comparer);
		}

		public virtual void Clear()
		{
			// Only the live slots are cleared, so released entries no longer hold their
			// references. The capacity is kept.
			if (_data.Count == 0) return;
			Array.Clear(_data.Keys, 0, _data.Count);
			Array.Clear(_data.Values, 0, _data.Count);
			_data.Count = 0;
		}

		public virtual object Clone()
		{
			// The clone is sized exactly to Count, or to zero-length arrays when empty. Keys and
			// values are copied by reference, so the two dictionaries share the same key and list
			// objects.
			var oClone = new BaseObjectV2DObjectListDictionary(_data.Count);
			Array.Copy(_data.Keys, oClone._data.Keys, _data.Count);
			Array.Copy(_data.Values, oClone._data.Values, _data.Count);
			oClone._data.Count = _data.Count;
			// The comparer is carried over so the clone keeps the same ordering and lookup
			// behavior.
			oClone._data.Comparer = _data.Comparer;
			return oClone;
		}

		public bool Contains(BaseObject key)
		{
			return (IndexOfKey(key) >= 0);
		}

		bool IDictionary.Contains(object key)
		{
			return (IndexOfKey((BaseObject)key) >= 0);
		}

		public bool ContainsKey(BaseObject key)
		{
			return (IndexOfKey(key) >= 0);
		}

		public bool ContainsValue(V2DObjectList value)
		{
			return IndexOfValue(value) >= 0;
		}

		public void CopyTo(BaseObjectV2DObjectListPair[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			_data.CheckTargetArray(array, arrayIndex);
			int len = _data.Count;
			var oData = _data.Keys;
			var oData1 = _data.Values;
			// Each pair is built fresh and stored with SetValue, so the target array must accept
			// BaseObjectV2DObjectListPair elements.
			for (int i = 0; i < len; i++)
				array.SetValue(new BaseObjectV2DObjectListPair(oData[i], oData1[i]), arrayIndex + i);
		}

		public V2DObjectList GetByIndex(int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			else if (index >= _data.Count)
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			return _data.Values[index];
		}

		public IBaseObjectV2DObjectListEnumerator GetEnumerator()
		{
			return new Enumerator(_data);
		}

		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			// The cast always succeeds, because the enumerator returned here is the nested
			// Enumerator, which implements IDictionaryEnumerator.
			return (IDictionaryEnumerator)GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		public BaseObject GetKey(int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			else if (index >= _data.Count)
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			return _data.Keys[index];
		}

		public IBaseObjectCollList GetKeyList()
		{
			// The view is created once and cached on the shared Data, so a read-only wrapper over
			// the same Data hands out the same view.
			if (_data.KeyList == null)
				_data.KeyList = new KeyList(_data);
			return _data.KeyList;
		}

		public IV2DObjectListList GetValueList()
		{
			if (_data.ValueList == null)
				_data.ValueList = new ValueList(_data);
			return _data.ValueList;
		}

		public int IndexOfKey(BaseObject key)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			// Lookup goes through the stored comparer. A miss is reported as -1, and the insert
			// hint is discarded.
			int index = _data.BinarySearch(key);
			if (index < 0)
				return -1;
			return index;
		}

		public int IndexOfValue(V2DObjectList value)
		{
			return _data.IndexOfValue(value);
		}

		/// <summary>
		/// Unlike Add, this places the pair at the caller's index, not at the searched position.
		/// Lookups assume sorted keys, so the index given should be the key's sorted position.
		/// </summary>
		public virtual void Insert(int index, BaseObject key, V2DObjectList value)
		{
			int count = _data.Count;
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			else if (index > count)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
			int index1 = _data.BinarySearch(key);
			if (index1 >= 0)
				throw new ArgumentException("Argument already exists in collection.", "key");
			// Growth happens here and again inside Data.Insert. When the arrays are full, this
			// call grows them first, and the inner check then finds room.
			if (count == (_data.Keys.Length))
				_data.EnsureCapacity(count + 1);
			_data.Insert(index, key, value);
		}

		/// <summary>
		/// Returns a wrapper that shares this dictionary's storage and does not copy it. Later
		/// changes to the original show through the wrapper.
		/// </summary>
		public static BaseObjectV2DObjectListDictionary ReadOnly(BaseObjectV2DObjectListDictionary dictionary)
		{
			if (dictionary == null)
				throw new ArgumentNullException("dictionary");
			return new ReadOnlyBaseObjectV2DObjectListDictionary(dictionary._data);
		}

		public void Remove(BaseObject key)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			int index = _data.BinarySearch(key);
			// A missing key is ignored and does not throw.
			if (index >= 0)
				RemoveAt(index);
		}

		void IDictionary.Remove(object key)
		{
			Remove((BaseObject)key);
		}

		public virtual void RemoveAt(int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			else if (index >= _data.Count)
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			// Count drops first, so len is the index of the last live slot after removal. For
			// example, with Count 4 and index 1, len is 3 and two elements shift left from slot 2.
			int len = --_data.Count;
			var oData = _data.Keys;
			var oData1 = _data.Values;
			if (index < len)
			{
				Array.Copy(oData, index + 1, oData, index, len - index);
				Array.Copy(oData1, index + 1, oData1, index, len - index);
			}
			// The vacated last slot is cleared so that it no longer holds a reference to the moved
			// or removed item.
			oData[len] = null;
			oData1[len] = null;
		}

		public virtual void SetByIndex(int index, V2DObjectList value)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			else if (index >= _data.Count)
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			_data.Values[index] = value;
		}

		/// <summary>
		/// This shrinks the arrays to Count. When Count is 0, Data.SetCapacity allocates 16 slots
		/// instead.
		/// </summary>
		public virtual void TrimToSize()
		{
			_data.SetCapacity(_data.Count);
		}

		#endregion

		#region Read-only collection

		/// <summary>
		/// A view over shared Data that overrides each virtual mutator to throw. Remove is not
		/// overridden but reaches the overridden RemoveAt, so it throws when the key exists and
		/// does nothing when it is absent.
		/// </summary>
		[Serializable]
		private sealed class ReadOnlyBaseObjectV2DObjectListDictionary : BaseObjectV2DObjectListDictionary
		{
			internal ReadOnlyBaseObjectV2DObjectListDictionary(BaseObjectV2DObjectListDictionary.Data aData) : base(aData)
			{
			}

			public override int Capacity
			{
				get => base.Capacity;
				set => throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override bool IsFixedSize
			{
				get => true;
			}

			public override bool IsReadOnly
			{
				get => true;
			}

			public override V2DObjectList this[BaseObject key]
			{
				get => base[key];
				set => throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Add(BaseObject key, V2DObjectList value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override object Clone()
			{
				// base.Clone makes an independent, writable copy. Its storage is then wrapped, so
				// the result is read-only and no longer tied to the original.
				var obj = (BaseObjectV2DObjectListDictionary)base.Clone();
				return new ReadOnlyBaseObjectV2DObjectListDictionary(obj._data);
			}

			public override void Insert(int index, BaseObject key, V2DObjectList value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveAt(int index)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void SetByIndex(int index, V2DObjectList value)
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
