/*
 * Keeps BaseObject keys and their ISceneNode values in two parallel arrays inside one shared Data
 * object, sorted by key so that lookups, adds and removals all go through a binary search. The
 * dictionary, its read-only wrapper, its key and value list views and its enumerators each hold a
 * reference to the same Data instance rather than a copy, so a change made through the dictionary
 * is seen by every view. Writes find a slot with BinarySearch and then either overwrite the value
 * or call Insert, which grows the arrays and shifts later entries. Enumerators capture Count when
 * created and throw from MoveNext if Count has changed since.
 */
using System;
using System.Collections;
using NineRays.Obfuscator;

namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// Sorted dictionary with mutators that are virtual so ReadOnlyDictionary can override them to
	/// throw; entries at indices 0 to Count - 1 are always in ascending key order under Comparer.
	/// </summary>
	[Serializable()]
	public class BaseObjectISceneNodeDictionary : IBaseObjectISceneNodeDictionary, IDictionary, ICollection, IEnumerable
	{
		#region Data

		/// <summary>
		/// Holds all state behind the dictionary in one object so that wrappers, list views and
		/// enumerators built on it observe the same arrays and Count.
		/// </summary>
		[Serializable()]
		[NotObfuscateAttribute]
		private sealed class Data
		{
			#region Fields

			[NotObfuscateAttribute]
			public const int DefaultCapacity = 16;

			/// <summary>
			/// Slots at Count and above are unused and are kept null by Clear and RemoveAt; the
			/// array length is the capacity.
			/// </summary>
			[NotObfuscateAttribute]
			public BaseObject[] Keys;

			/// <summary>
			/// Parallel to Keys: Values[i] belongs to Keys[i], so every shift or copy must move
			/// both arrays by the same amount.
			/// </summary>
			[NotObfuscateAttribute]
			public Brivelin.CyVisu.Public.ISceneNode[] Values;

			/// <summary>
			/// Defines the sort order; it must match the order the arrays were sorted in, or
			/// BinarySearch returns wrong slots.
			/// </summary>
			[NotObfuscateAttribute]
			public IComparer Comparer;

			/// <summary>
			/// Number of live entries; the enumerators also use it as their change marker.
			/// </summary>
			[NotObfuscateAttribute]
			public int Count;

			/// <summary>
			/// Cached views created lazily by GetKeyList and GetValueList; they are not serialized
			/// and are rebuilt on first use after deserialization.
			/// </summary>
			[NonSerialized()]
			public KeyList KeyList;
			[NonSerialized()]
			public ValueList ValueList;

			#endregion

			#region Methods

			/// <summary>
			/// Returns the index of key when found, otherwise the bitwise complement of the
			/// position where it would be inserted. For Keys A, C, E and key D: mid 1 (C &lt; D)
			/// sets beg 2, mid 2 (E &gt; D) sets end 1, the loop ends and ~2 = -3 is returned, so
			/// the caller inserts at ~(-3) = 2.
			/// </summary>
			public int BinarySearch(BaseObject key)
			{
				if (Count == 0)
				{
					return -1;
				}

				// Binary search
				int beg = 0;
				int end = Count - 1;
				int mid;
				// With the default comparer the key's own CompareTo is called directly; any other
				// comparer goes through IComparer.Compare. Both branches run the same search.
				if (Comparer == System.Collections.Comparer.Default)
				{
					do
					{
						mid = (beg + end) / 2;
						int comparison = key.CompareTo(Keys[mid]);
						if (comparison == 0)
						{
							return mid;
						}
						if (comparison < 0)
						{
							end = mid - 1;
						}
						else
						{
							beg = mid + 1;
						}
					}
					while (beg <= end);
				}
				else
				{
					do
					{
						mid = (beg + end) / 2;
						int comparison = Comparer.Compare(key, Keys[mid]);
						if (comparison == 0)
						{
							return mid;
						}
						if (comparison < 0)
						{
							end = mid - 1;
						}
						else
						{
							beg = mid + 1;
						}
					}
					while (beg <= end);
				}
				// A negative result always means not found, since ~beg is negative for any beg of
				// zero or more.
				return ~beg;
			}

			/// <summary>
			/// Validates a copy target for the CopyTo methods of the dictionary and both list
			/// views, throwing before anything is written.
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
				// Lets an empty collection copy into an empty array at index 0, which the
				// arrayIndex >= array.Length check below would otherwise reject.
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
				// Example: array length 5, arrayIndex 3 and Count 3 leave room for only 2 items,
				// so this throws.
				if (Count > array.Length - arrayIndex)
				{
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
				}
			}

			/// <summary>
			/// Doubles the capacity, or uses DefaultCapacity when the arrays have length 0, and
			/// never grows to less than minimum. With 16 slots and minimum 17 the new capacity is
			/// 32.
			/// </summary>
			public void EnsureCapacity(int minimum)
			{
				int newCapacity = (Keys.Length == 0) ? DefaultCapacity : Keys.Length * 2;
				if (newCapacity < minimum)
				{
					newCapacity = minimum;
				}
				SetCapacity(newCapacity);
			}

			/// <summary>
			/// Linear scan using the argument's Equals, so the order of values plays no part;
			/// returns the first matching index or -1.
			/// </summary>
			public int IndexOfValue(Brivelin.CyVisu.Public.ISceneNode value)
			{
				// A null value cannot call Equals, so nulls are matched by a separate reference
				// check.
				if (((Brivelin.CyVisu.Public.ISceneNode)value) == null)
				{
					for (int i = 0; i < Count; i++)
					{
						if (((Brivelin.CyVisu.Public.ISceneNode)Values[i]) == null)
						{
							return i;
						}
					}
					return -1;
				}
				for (int i = 0; i < Count; i++)
				{
					if (((Brivelin.CyVisu.Public.ISceneNode)value).Equals(Values[i]))
					{
						return i;
					}
				}
				return -1;
			}

			/// <summary>
			/// Caller must pass the complement of a failed BinarySearch so that sorted order is
			/// kept; Insert itself does not compare keys.
			/// </summary>
			public void Insert(int index, BaseObject key, Brivelin.CyVisu.Public.ISceneNode value)
			{
				// Grows only when full; after a 0-capacity construction, the first insert grows
				// the arrays to DefaultCapacity.
				if (Count == Keys.Length)
				{
					EnsureCapacity(Count + 1);
				}
				// Opens a gap at index by moving the tail up one slot. With Count 3 and index 1,
				// entries 1 and 2 move to 2 and 3.
				if (index < Count)
				{
					int amount = Count - index;
					Array.Copy(Keys, index, Keys, index + 1, amount);
					Array.Copy(Values, index, Values, index + 1, amount);
				}
				Keys[index] = key;
				Values[index] = value;
				Count++;
			}

			/// <summary>
			/// Reallocates both arrays and copies the first Count entries into them; a request for
			/// 0 allocates DefaultCapacity slots instead, so TrimToSize on an empty dictionary
			/// leaves 16 slots.
			/// </summary>
			public void SetCapacity(int capacity)
			{
				if (capacity == Keys.Length)
				{
					return;
				}
				if (capacity == 0)
				{
					Keys = new BaseObject[DefaultCapacity];
					Values = new Brivelin.CyVisu.Public.ISceneNode[DefaultCapacity];
					return;
				}
				BaseObject[] newKeys = new BaseObject[capacity];
				Brivelin.CyVisu.Public.ISceneNode[] newValues = new Brivelin.CyVisu.Public.ISceneNode[capacity];
				// Only the live entries are copied, so callers must ensure capacity is at least
				// Count, which the Capacity setter checks.
				Array.Copy(Keys, newKeys, Count);
				Keys = newKeys;
				Array.Copy(Values, newValues, Count);
				Values = newValues;
			}
			#endregion
		}
		#endregion

		#region Dictionary

		[NotObfuscateAttribute]
		private readonly Data _data;
		
		/// <summary>
		/// Wraps an existing Data without copying it; ReadOnlyDictionary uses this to share storage
		/// with the dictionary it wraps.
		/// </summary>
		private BaseObjectISceneNodeDictionary(Data data)
		{
			_data = data;
		}

		/// <summary>
		/// Starts with DefaultCapacity slots and Comparer.Default.
		/// </summary>
		public BaseObjectISceneNodeDictionary()
		{
			_data = new Data();
			_data.Keys = new BaseObject[Data.DefaultCapacity];
			_data.Values = new Brivelin.CyVisu.Public.ISceneNode[Data.DefaultCapacity];
			_data.Comparer = Comparer.Default;
		}

		/// <summary>
		/// A null comparer keeps Comparer.Default rather than failing.
		/// </summary>
		public BaseObjectISceneNodeDictionary(IComparer comparer)
			: this()
		{
			if (comparer != null)
			{
				_data.Comparer = comparer;
			}
		}

		public BaseObjectISceneNodeDictionary(IDictionary dictionary)
			: this(dictionary, null)
		{
		}

		/// <summary>
		/// Capacity 0 is allowed; the arrays then grow on the first insert.
		/// </summary>
		public BaseObjectISceneNodeDictionary(int capacity)
		{
			if (capacity < 0)
			{
				throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}
			_data = new Data();
			_data.Keys = new BaseObject[capacity];
			_data.Values = new Brivelin.CyVisu.Public.ISceneNode[capacity];
			_data.Comparer = Comparer.Default;
		}

		public BaseObjectISceneNodeDictionary(IComparer comparer, int capacity)
			: this(capacity)
		{
			if (comparer != null)
			{
				_data.Comparer = comparer;
			}
		}

		/// <summary>
		/// The capacity argument is computed as 0 for a null dictionary so that the null check
		/// below throws ArgumentNullException instead of failing in the constructor chain.
		/// </summary>
		public BaseObjectISceneNodeDictionary(IDictionary dictionary, IComparer comparer)
			: this(comparer, (dictionary == null) ? (0) : (dictionary.Count))
		{
			if (dictionary == null)
			{
				throw new ArgumentNullException("dictionary");
			}
			// Keys and values are copied into the arrays in the source's own enumeration order,
			// then sorted together below.
			dictionary.Keys.CopyTo(_data.Keys, 0);
			dictionary.Values.CopyTo(_data.Values, 0);
			// The keys-and-items overload of Array.Sort reorders Values alongside Keys, keeping
			// each pair aligned.
			Array.Sort(_data.Keys, _data.Values, _data.Comparer);
			// Count is set last; the arrays were sized to the source's Count, so no slot is left
			// unused.
			_data.Count = dictionary.Count;
		}

		public virtual int Capacity
		{
			get
			{
				return _data.Keys.Length;
			}
			// Rejects a capacity below Count because SetCapacity copies exactly Count entries into
			// the new arrays.
			set
			{
				if (value < _data.Count)
				{
					throw new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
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

		/// <summary>
		/// Non-generic access casts its arguments, so a key or value of the wrong type throws
		/// InvalidCastException.
		/// </summary>
		object IDictionary.this[object key]
		{
			get
			{
				return this[(BaseObject)key];
			}
			set
			{
				this[(BaseObject)key] = (Brivelin.CyVisu.Public.ISceneNode)value;
			}
		}

		/// <summary>
		/// Lookup and insertion both go through BinarySearch, so a null key is rejected before any
		/// comparison.
		/// </summary>
		public virtual Brivelin.CyVisu.Public.ISceneNode this[BaseObject key]
		{
			get
			{
				if (key == null)
				{
					throw new ArgumentNullException("key");
				}
				int index = _data.BinarySearch(key);
				if (index >= 0)
				{
					return _data.Values[index];
				}
				// A missing key yields null rather than an exception, so a stored null value and
				// an absent key look the same here; use ContainsKey to tell them apart.
				return null;
			}
			set
			{
				if (key == null)
				{
					throw new ArgumentNullException("key");
				}
				int index = _data.BinarySearch(key);
				if (index >= 0)
				{
					_data.Values[index] = value;
					return;
				}
				// An unknown key is inserted at its sorted position, whereas Add throws for an
				// existing key.
				_data.Insert(~index, key, value);
			}
		}

		public IBaseObjectCollection Keys
		{
			get
			{
				return GetKeyList();
			}
		}

		ICollection IDictionary.Keys
		{
			get
			{
				return (ICollection)Keys;
			}
		}

		/// <summary>
		/// Returns the shared Data object, so the dictionary, its read-only wrapper and its list
		/// views all lock on the same object.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return _data;
			}
		}

		public IISceneNodeCollection Values
		{
			get
			{
				return GetValueList();
			}
		}

		ICollection IDictionary.Values
		{
			get
			{
				return (ICollection)Values;
			}
		}

		/// <summary>
		/// Throws if the key is already present, so keys stay unique.
		/// </summary>
		public virtual void Add(BaseObject key, Brivelin.CyVisu.Public.ISceneNode value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			int index = _data.BinarySearch(key);
			if (index >= 0)
			{
				throw new ArgumentException("Argument already exists in collection.", "key");
			}
			_data.Insert(~index, key, value);
		}

		void IDictionary.Add(object key, object value)
		{
			Add((BaseObject)key, (Brivelin.CyVisu.Public.ISceneNode)value);
		}

		/// <summary>
		/// Clears only the used range to drop references; the capacity is kept.
		/// </summary>
		public virtual void Clear()
		{
			if (_data.Count == 0)
			{
				return;
			}
			Array.Clear(_data.Keys, 0, _data.Count);
			Array.Clear(_data.Values, 0, _data.Count);
			_data.Count = 0;
		}

		/// <summary>
		/// Copies the arrays into a new Data object, so later changes to either dictionary do not
		/// affect the other; the keys and values themselves are shared.
		/// </summary>
		public virtual object Clone()
		{
			BaseObjectISceneNodeDictionary clone = new BaseObjectISceneNodeDictionary(_data.Count);
			Array.Copy(_data.Keys, clone._data.Keys, _data.Count);
			Array.Copy(_data.Values, clone._data.Values, _data.Count);
			clone._data.Count = _data.Count;
			// The comparer is copied after construction because the capacity constructor installs
			// Comparer.Default.
			clone._data.Comparer = _data.Comparer;
			return clone;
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

		public bool ContainsValue(Brivelin.CyVisu.Public.ISceneNode value)
		{
			return (IndexOfValue(value) >= 0);
		}

		public void CopyTo(BaseObjectISceneNodePair[] array, int arrayIndex)
		{
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Fills the target with one BaseObjectISceneNodePair per entry in key order;
		/// Array.SetValue throws if the array's element type cannot hold them.
		/// </summary>
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			_data.CheckTargetArray(array, arrayIndex);
			int count = _data.Count;
			BaseObject[] keys = _data.Keys;
			Brivelin.CyVisu.Public.ISceneNode[] values = _data.Values;
			for (int i = 0; i < count; i++)
			{
				array.SetValue(new BaseObjectISceneNodePair(keys[i], values[i]), arrayIndex + i);
			}
		}

		public Brivelin.CyVisu.Public.ISceneNode GetByIndex(int index)
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index >= _data.Count)
			{
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}
			return _data.Values[index];
		}

		/// <summary>
		/// The enumerator reads the live arrays, so any insert or removal before the loop ends
		/// makes MoveNext throw.
		/// </summary>
		public IBaseObjectISceneNodeEnumerator GetEnumerator()
		{
			return new Enumerator(_data);
		}

		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			return (IDictionaryEnumerator)GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		public BaseObject GetKey(int index)
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index >= _data.Count)
			{
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}
			return _data.Keys[index];
		}
		
		/// <summary>
		/// Both list views are created once and cached on Data, so repeated calls return the same
		/// instance.
		/// </summary>
		public IBaseObjectList GetKeyList()
		{
			if (_data.KeyList == null)
			{
				_data.KeyList = new KeyList(_data);
			}
			return _data.KeyList;
		}

		public IISceneNodeList GetValueList()
		{
			if (_data.ValueList == null)
			{
				_data.ValueList = new ValueList(_data);
			}
			return _data.ValueList;
		}

		/// <summary>
		/// Turns any negative BinarySearch result into -1, hiding the insertion point.
		/// </summary>
		public int IndexOfKey(BaseObject key)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			int index = _data.BinarySearch(key);
			if (index < 0)
			{
				return -1;
			}
			return index;
		}

		public int IndexOfValue(Brivelin.CyVisu.Public.ISceneNode value)
		{
			return _data.IndexOfValue(value);
		}

		/// <summary>
		/// The wrapper shares this dictionary's Data, so later changes to the original are visible
		/// through it.
		/// </summary>
		public static BaseObjectISceneNodeDictionary ReadOnly(BaseObjectISceneNodeDictionary dictionary)
		{
			if (dictionary == null)
			{
				throw new ArgumentNullException("dictionary");
			}
			return new ReadOnlyDictionary(dictionary._data);
		}

		/// <summary>
		/// A missing key is silently ignored. Removal goes through the virtual RemoveAt, so on a
		/// read-only wrapper a present key throws NotSupportedException.
		/// </summary>
		public void Remove(BaseObject key)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}
			int index = _data.BinarySearch(key);
			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		void IDictionary.Remove(object key)
		{
			Remove((BaseObject)key);
		}

		/// <summary>
		/// Removes by position and closes the gap, keeping keys sorted without any comparison.
		/// </summary>
		public virtual void RemoveAt(int index)
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index >= _data.Count)
			{
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}
			// Count is decremented first so it equals the index of the last live slot. With Count
			// 4 and index 1, count becomes 3 and entries 2 and 3 move down to 1 and 2.
			int count = --_data.Count;
			BaseObject[] keys = _data.Keys;
			Brivelin.CyVisu.Public.ISceneNode[] values = _data.Values;
			if (index < count)
			{
				Array.Copy(keys, index + 1, keys, index, count - index);
				Array.Copy(values, index + 1, values, index, count - index);
			}
			// Clears the vacated last slot so it holds no stale reference.
			keys[count] = null;
			values[count] = null;
		}

		public virtual void SetByIndex(int index, Brivelin.CyVisu.Public.ISceneNode value)
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
			}
			if (index >= _data.Count)
			{
				throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
			}
			_data.Values[index] = value;
		}

		/// <summary>
		/// Shrinks the arrays to Count, or to DefaultCapacity when empty.
		/// </summary>
		public virtual void TrimToSize()
		{
			_data.SetCapacity(_data.Count);
		}
		#endregion
		#region Enumerator

		/// <summary>
		/// Walks keys and values together by index over the shared Data.
		/// </summary>
		[Serializable()]
		private sealed class Enumerator : IBaseObjectISceneNodeEnumerator, IDictionaryEnumerator, IEnumerator
		{
			#region Fields
			
			private readonly Data _data;
			/// <summary>
			/// Holds the Count seen at creation or Reset rather than a separate version number;
			/// MoveNext throws once Count differs.
			/// </summary>
			private int _version;
			private int _key = -1;
			#endregion

			#region Methods

			internal Enumerator(Data data)
			{
				_data = data;
				_version = data.Count;
				_key = -1;
			}

			public BaseObjectISceneNodePair Current
			{
				get
				{
					return Entry;
				}
			}
			
			/// <summary>
			/// Non-generic foreach over an IDictionary expects DictionaryEntry items, so the pair
			/// is converted.
			/// </summary>
			object IEnumerator.Current
			{
				get
				{
					return (DictionaryEntry)Entry;
				}
			}

			/// <summary>
			/// Valid only after a MoveNext that returned true; before the first MoveNext or past
			/// the end it throws.
			/// </summary>
			public BaseObjectISceneNodePair Entry
			{
				get
				{
					if (_key < 0 || _key >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return new BaseObjectISceneNodePair(_data.Keys[_key], _data.Values[_key]);
				}
			}

			DictionaryEntry IDictionaryEnumerator.Entry
			{
				get
				{
					return (DictionaryEntry)Entry;
				}
			}

			public BaseObject Key
			{
				get
				{
					if (_key < 0 || _key >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return _data.Keys[_key];
				}
			}

			object IDictionaryEnumerator.Key
			{
				get
				{
					return Key;
				}
			}
			
			public Brivelin.CyVisu.Public.ISceneNode Value
			{
				get
				{
					if (_key < 0 || _key >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return _data.Values[_key];
				}
			}

			object IDictionaryEnumerator.Value
			{
				get
				{
					return Value;
				}
			}
			
			/// <summary>
			/// Checks for a changed Count before advancing, then reports whether the new index is
			/// below the captured count.
			/// </summary>
			public Boolean MoveNext()
			{
				if (_version != _data.Count)
				{
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}
				return (++_key < _version);
			}

			/// <summary>
			/// Recaptures Count, so an enumerator reset after a change works again.
			/// </summary>
			public void Reset()
			{
				_version = _data.Count;
				_key = -1;
			}
			#endregion
		}
		#endregion

		#region Builtin read-only dictionary

		/// <summary>
		/// Overrides every virtual mutator to throw NotSupportedException while reads go through
		/// the shared Data; Remove is not virtual but fails through RemoveAt.
		/// </summary>
		[Serializable()]
		private sealed class ReadOnlyDictionary : BaseObjectISceneNodeDictionary
		{
			#region ReadOnlyDictionary implementation

			internal ReadOnlyDictionary(Data data)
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

			public override Brivelin.CyVisu.Public.ISceneNode this[BaseObject key]
			{
				get
				{
					return base[key];
				}
				set
				{
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override void Add(BaseObject key, Brivelin.CyVisu.Public.ISceneNode value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}
			
			public override void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			/// <summary>
			/// Clones the shared data and wraps the copy, so the clone stays read-only and is
			/// detached from the original.
			/// </summary>
			public override object Clone()
			{
				BaseObjectISceneNodeDictionary clone = (BaseObjectISceneNodeDictionary)base.Clone();
				return new ReadOnlyDictionary(clone._data);
			}

			public override void RemoveAt(int index)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public override void SetByIndex(int index, Brivelin.CyVisu.Public.ISceneNode value)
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

		#region KeyList

		/// <summary>
		/// Read-only list view of the live keys in sorted order; it reflects later changes made
		/// through the dictionary.
		/// </summary>
		[Serializable()]
		private sealed class KeyList : IBaseObjectList, IList, ICollection, IEnumerable
		{
			#region Data members

			private readonly Data _data =null;
			#endregion

			#region KeyList implementation

			internal KeyList(Data data)
			{
				_data = data;
			}

			public int Count
			{
				get
				{
					return _data.Count;
				}
			}

			public bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public bool IsFixedSize
			{
				get
				{
					return true;
				}
			}

			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Read works by index; every mutating member of this view throws.
			/// </summary>
			object IList.this[int index]
			{
				get
				{
					return this[index];
				}
				set
				{
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public BaseObject this[int index]
			{
				get
				{
					if (index < 0)
					{
						throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
					}
					if (index >= _data.Count)
					{
						throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
					}
					return _data.Keys[index];
				}
				set
				{
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public object SyncRoot
			{
				get
				{
					return _data;
				}
			}

			int IList.Add(object key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public int Add(BaseObject key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			bool IList.Contains(object key)
			{
				return Contains((BaseObject)key);
			}

			public bool Contains(BaseObject key)
			{
				return (IndexOf(key) >= 0);
			}

			public void CopyTo(BaseObject[] array, int arrayIndex)
			{
				((ICollection)this).CopyTo(array, arrayIndex);
			}

			/// <summary>
			/// Copies keys straight from the shared array after the common bounds checks.
			/// </summary>
			void ICollection.CopyTo(Array array, int arrayIndex)
			{
				_data.CheckTargetArray(array, arrayIndex);
				Array.Copy(_data.Keys, 0, array, arrayIndex, _data.Count);
			}

			public IBaseObjectEnumerator GetEnumerator()
			{
				return new ListEnumerator(_data);
			}
			
			IEnumerator IEnumerable.GetEnumerator()
			{
				return (IEnumerator)GetEnumerator();
			}

			int IList.IndexOf(object key)
			{
				return IndexOf((BaseObject)key);
			}

			/// <summary>
			/// Uses the binary search, so this is fast, unlike ValueList.IndexOf.
			/// </summary>
			public int IndexOf(BaseObject key)
			{
				int index = _data.BinarySearch(key);
				if (index < 0)
				{
					return -1;
				}
				return index;
			}

			void IList.Insert(int index, object key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Insert(int index, BaseObject key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			void IList.Remove(object key)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Remove(BaseObject key)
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
		/// Same Count-based change check as the dictionary enumerator, yielding keys only.
		/// </summary>
		[Serializable()]
		private sealed class ListEnumerator : IBaseObjectEnumerator, IEnumerator
		{
			#region Fields

			private readonly Data _data;
			private int _version;
			private int _index = -1;
			#endregion

			#region Methods

			internal ListEnumerator(Data data)
			{
				_data = data;
				_version = data.Count;
				_index = -1;
			}
			
			public BaseObject Current
			{
				get
				{
					if (_index < 0 || _index >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return _data.Keys[_index];
				}
			}


			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			/// <summary>
			/// Returns false once the index reaches the captured count; Current then throws.
			/// </summary>
			public Boolean MoveNext()
			{
				if (_version != _data.Count)
				{
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}
				return (++_index < _version);
			}

			public void Reset()
			{
				_version = _data.Count;
				_index = -1;
			}
			#endregion
		}
		#endregion

		#region ValueList

		/// <summary>
		/// Read-only list view of the values in key order; it reflects later changes made through
		/// the dictionary.
		/// </summary>
		[Serializable()]
		private sealed class ValueList : IISceneNodeList, IList, ICollection, IEnumerable
		{
			#region Data members

			private readonly Data _data =null;
			#endregion

			#region ValueList implementation

			internal ValueList(Data data)
			{
				_data = data;
			}

			public int Count
			{
				get
				{
					return _data.Count;
				}
			}

			public bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public bool IsFixedSize
			{
				get
				{
					return true;
				}
			}

			public bool IsSynchronized
			{
				get
				{
					return false;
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
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public Brivelin.CyVisu.Public.ISceneNode this[int index]
			{
				get
				{
					if (index < 0)
					{
						throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
					}
					if (index >= _data.Count)
					{
						throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
					}
					return _data.Values[index];
				}
				set
				{
					throw new NotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public object SyncRoot
			{
				get
				{
					return _data;
				}
			}

			int IList.Add(object value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public int Add(Brivelin.CyVisu.Public.ISceneNode value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Clear()
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			bool IList.Contains(object value)
			{
				return Contains((Brivelin.CyVisu.Public.ISceneNode)value);
			}

			public bool Contains(Brivelin.CyVisu.Public.ISceneNode value)
			{
				return (IndexOf(value) >= 0);
			}

			public void CopyTo(Brivelin.CyVisu.Public.ISceneNode[] array, int arrayIndex)
			{
				((ICollection)this).CopyTo(array, arrayIndex);
			}

			void ICollection.CopyTo(Array array, int arrayIndex)
			{
				_data.CheckTargetArray(array, arrayIndex);
				Array.Copy(_data.Values, 0, array, arrayIndex, _data.Count);
			}

			public IISceneNodeEnumerator GetEnumerator()
			{
				return new ValueEnumerator(_data);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return (IEnumerator)GetEnumerator();
			}

			int IList.IndexOf(object value)
			{
				return IndexOf((Brivelin.CyVisu.Public.ISceneNode)value);
			}

			/// <summary>
			/// Values are not sorted, so this is the linear scan from Data.IndexOfValue.
			/// </summary>
			public int IndexOf(Brivelin.CyVisu.Public.ISceneNode value)
			{
				return _data.IndexOfValue(value);
			}

			void IList.Insert(int index, object value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Insert(int index, Brivelin.CyVisu.Public.ISceneNode value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			void IList.Remove(object value)
			{
				throw new NotSupportedException("Read-only collections cannot be modified.");
			}

			public void Remove(Brivelin.CyVisu.Public.ISceneNode value)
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
		/// Same Count-based change check as the other enumerators, yielding values only.
		/// </summary>
		[Serializable()]
		private sealed class ValueEnumerator : IISceneNodeEnumerator, IEnumerator
		{
			#region Fields

			private readonly Data _data;
			private int _version;
			private int _index = -1;
			#endregion

			#region Methods

			internal ValueEnumerator(Data data)
			{
				_data = data;
				_version = data.Count;
				_index = -1;
			}

			public Brivelin.CyVisu.Public.ISceneNode Current
			{
				get
				{
					if (_index < 0 || _index >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return _data.Values[_index];
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			/// <summary>
			/// Throws if Count changed since creation or Reset; otherwise advances and reports
			/// whether the index is still below the captured count.
			/// </summary>
			public Boolean MoveNext()
			{
				if (_version != _data.Count)
				{
					throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				}
				return (++_index < _version);
			}

			public void Reset()
			{
				_version = _data.Count;
				_index = -1;
			}
			#endregion
		}
		#endregion
	}
}
