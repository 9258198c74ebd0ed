/*
 * Keeps an ordered, growable list of BaseProperties in an array held by a nested Data object, and
 * keeps each stored item's Parent and DataIndex in step with the list's owner and the item's slot.
 * All list state lives in Data: the read-only wrapper, the enumerator and SyncRoot share it with
 * the list that made them. When the uniqueness flag is on, each insertion path checks for
 * duplicates before it changes the array. Data serializes every item into its own byte array, so
 * entries that fail to deserialize are kept as raw bytes and written back out on the next save.
 * There are also helpers to look items up by runtime type, copy values between lists and show the
 * list in a page dialog.
 */
namespace Brivelin.CyCore.Collections {
	using System;
	using System.Collections;
	using System.IO;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using NineRays.Obfuscator;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Serialization;
    using Brivelin.CyCore;
    using Brivelin.CyGUI.Base;
	
	
	/// <summary>
	/// An array-backed list of BaseProperties in the shape of ArrayList; Count marks how many slots
	/// of the array are in use, and the slots past it are kept null.
	/// </summary>
	[Serializable]
	public class BasePropertiesCollList : IBasePropertiesList, IBasePropertiesCollection, IList, ICollection, IEnumerable, ICloneable
	{
		/// <summary>
		/// Not serialized, so a list read back from a stream has no parent until SetParent or
		/// SetBaseObject is called.
		/// </summary>
		[NonSerialized]
		private BaseObject mParent;

		/// <summary>
		/// Holds all mutable state. It is readonly because ReadOnly and the wrapper's constructor
		/// hand the same Data instance to another list object, and both must keep seeing each
		/// other's changes.
		/// </summary>
		[NotObfuscate]
		private readonly Data _data;

		/// <summary>
		/// Serializes with a Count, an IsUnique flag and one byte-array entry per item, named by
		/// its index as a string.
		/// </summary>
		[Serializable]
		[NotObfuscate]
		private sealed class Data : ISerializable
		{
			/// <summary>
			/// Used when an array is created with no items, and as the first size EnsureCapacity
			/// grows to from an empty array.
			/// </summary>
			public const int DefaultCapacity = 16;

			/// <summary>
			/// Raw bytes of entries that failed to deserialize as BaseProperties. They are not part
			/// of Count or Items, but GetObjectData writes them after the live items, so a load
			/// followed by a save keeps them.
			/// </summary>
			public ArrayList propertiesBlackBox;

			public BaseProperties[] Items;

			/// <summary>
			/// Number of used slots in Items; slots from Count to the end of the array are free.
			/// </summary>
			public int Count;

			public bool IsUnique;

			public Data()
			{
			}

			#region ISerializable Members

			/// <summary>
			/// Rebuilds the items one by one from their byte arrays, so a broken entry costs only
			/// that entry and not the whole list.
			/// </summary>
			private Data(SerializationInfo info, StreamingContext context)
			{
				Count = (int)info.GetValue("Count", typeof(int));
				IsUnique = (bool)info.GetValue("IsUnique", typeof(bool));

				// Sizes the array to the stored count, which includes earlier black-box entries.
				// When the stored count is zero, the DefaultCapacity of 16 is used so that the
				// first Add does not have to grow it.
				this.Items = new BaseProperties[Count == 0 ? DefaultCapacity : Count];
				// j counts the entries that were read successfully and is their next free slot, so
				// the good items stay packed at the front even when entries fail.
				int j = 0;

				for (int i = 0; i < Count; i++)
				{
					byte[] dataBytes = (byte[])info.GetValue(i.ToString(), typeof(byte[]));
					MemoryStream myStream = null;

					try
					{
						myStream = new MemoryStream(dataBytes);
						// A cast failure means the bytes held some other type. A
						// SerializationException means the bytes could not be read. In both cases
						// the original bytes go to the black box.
						BaseProperties item = (BaseProperties)Util.DefaultFormatter.Deserialize(myStream);

						this.Items[j] = item;
						j += 1;
					}
					catch (InvalidCastException castEx)
					{
						if (GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
							Logging.Log(this, castEx);

						if (propertiesBlackBox == null)
							propertiesBlackBox = new ArrayList();

						propertiesBlackBox.Add(dataBytes);
					}
					catch (SerializationException binExc)
					{
						if (GlobalConfig.LoggingLevel == LoggingLevelType.Debug)
							Logging.Log(this, "Deserializer", binExc.ToString(), LoggingType.Warning);

						if (propertiesBlackBox == null)
							propertiesBlackBox = new ArrayList();

						propertiesBlackBox.Add(dataBytes);
					}
					catch (Exception ex)
					{
						// Any other exception is logged at warning level; the entry is not counted
						// in j and its bytes are not added to the black box.
						Logging.Log(this, "BasePropertiesCollList.Data deserialization", ex, LoggingType.Warning);
					}
					finally
					{
						if (myStream != null)
							myStream.Close();
					}
				}

				// Count becomes the number of good items. For example, 5 stored entries with 2
				// failures give Count 3 and 2 black-box entries in a 5-slot array.
				this.Count = j;
			}

			#endregion
			
			/// <summary>
			/// Checks arguments for ICollection.CopyTo before Array.Copy runs, so callers get
			/// argument exceptions named in collection terms.
			/// </summary>
			public void CheckTargetArray(Array array, int arrayIndex)
			{
			    if (array == null) {
			        throw new ArgumentNullException("array");
			    }
			    if (array.Rank > 1) {
					throw new ArgumentException("Argument cannot be multidimensional.", "array");
			    }
				
				// An empty list copied to index 0 passes even into a zero-length array, because
				// otherwise the arrayIndex >= Length test would reject it.
				if (arrayIndex == 0 && Count == 0)
					return;
			
			    if (arrayIndex < 0) {
			        throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
			    }
			    if (arrayIndex >= array.Length) {
					throw new ArgumentException("Argument must be less than array length.", "arrayIndex");
			    }
			    // The target must have room for every item after arrayIndex. For example, Count 3
			    // into an array of length 5 at index 3 leaves 2 slots and throws.
			    if (Count > array.Length - arrayIndex) {
					throw new ArgumentException("Argument section must be large enough for collection.", "array");
			    }
			}
			
			/// <summary>
			/// Grows to at least minimum, and at least doubles. Length 16 with minimum 17 gives 32;
			/// length 16 with minimum 40 gives 40; length 0 gives 16.
			/// </summary>
			public void EnsureCapacity(int minimum)
			{
			    int capacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
			    
			    if (capacity < minimum) {
			        capacity = minimum;
			    }
			    
			    SetCapacity(capacity);
			}
			
			/// <summary>
			/// Replaces Items with an array of the given length and copies the first Count items
			/// into it. Callers must not pass a capacity below Count; the Capacity setter checks
			/// this.
			/// </summary>
			public void SetCapacity(int capacity)
			{
			    if (capacity == Items.Length) {
			        return;
			    }
			
			    // A request for zero still allocates DefaultCapacity slots, so TrimToSize on an
			    // empty list leaves 16 slots.
			    if (capacity == 0) {
			        Items = new BaseProperties[DefaultCapacity];
			        return;
			    }
			
			    BaseProperties[] newItems = new BaseProperties[capacity];
			    Array.Copy(Items, newItems, Count);
			    Items = newItems;
			}

			#region ISerializable Members

			/// <summary>
			/// Writes each live item as its own formatted byte array under keys "0" to Count-1,
			/// then the black-box bytes under the keys that follow. The written Count is the sum of
			/// both, which is what the reading constructor expects.
			/// </summary>
			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				int blackBoxCount = 0;
				if (propertiesBlackBox != null)
					blackBoxCount = propertiesBlackBox.Count;

				info.AddValue("Count", Count + blackBoxCount);
				info.AddValue("IsUnique", IsUnique);

				for (int i = 0; i < Count; i++)
				{
					MemoryStream myStream = new MemoryStream();
					Util.DefaultFormatter.Serialize(myStream, Items[i]);
					info.AddValue(i.ToString(), myStream.ToArray());
					myStream.Close();
				}

				// Black-box bytes are written as they are, without formatting them again, so a
				// later load can try each one a second time.
				for (int i = 0; i < blackBoxCount; i++)
				{
					info.AddValue((Count + i).ToString(), propertiesBlackBox[i]);
				}
			}

			#endregion
		}

		/// <summary>
		/// Wraps an existing Data without copying it; ReadOnly and the wrapper's Clone use it so
		/// that two list objects share one storage.
		/// </summary>
		private BasePropertiesCollList(BaseObject parent, Data data)
		{
			mParent = parent;
			_data = data;
		}
		
		/// <summary>
		/// Starts with 16 free slots and no parent.
		/// </summary>
		public BasePropertiesCollList()
		{
			mParent = null;
			_data = new Data();
			_data.Items = new BaseProperties[Data.DefaultCapacity];
		}
		
		/// <summary>
		/// A capacity of zero gives a zero-length array; the first Add then grows it to 16 through
		/// EnsureCapacity.
		/// </summary>
		public BasePropertiesCollList(BaseObject parent, int capacity)
		{
			if (capacity < 0) {
				throw new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}

			mParent = parent;
			_data = new Data();
			_data.Items = new BaseProperties[capacity];
		}
		
		/// <summary>
		/// Copies the source's item references, not clones. AddRangeInternal then reassigns each
		/// item's Parent and DataIndex, which here come out as the same parent and the same indices
		/// as in the source.
		/// </summary>
		public BasePropertiesCollList(BasePropertiesCollList collection)
		{
			if (collection == null) {
				throw new ArgumentNullException("collection");
			}

			mParent = collection.mParent;
			_data = new Data();
			_data.Items = new BaseProperties[collection.Count];
			AddRangeInternal(collection._data.Items, collection.Count);
		}
		
		/// <summary>
		/// Items go through AddRangeInternal, so each one gets this parent and its array index as
		/// DataIndex.
		/// </summary>
		public BasePropertiesCollList(BaseObject parent, BaseProperties[] array)
		{
			if (array == null) {
				throw new ArgumentNullException("array");
			}
			
			mParent = parent;
			_data = new Data();
			_data.Items = new BaseProperties[array.Length];
			AddRangeInternal(array, array.Length);
		}

        /// <summary>Gets the parent object assigned to the contained properties.</summary>
        /// <value>The Parent object for backref</value>
	    public BaseObject Parent {
	        get {
	            return mParent;
	        }
	    }

        /// <summary>
        /// Makes <paramref name="parent"/> the owner of the list and of every properties object in
        /// it (e.g. after the list was copied for a new object).
        /// </summary>
        public void SetParent(BaseObject parent) {
            // Unlike SetBaseObject, leaves each item's DataIndex as it is.
            mParent = parent;
            for (int i = 0; i < _data.Count; i++) {
                if (_data.Items[i] != null) {
                    _data.Items[i].Parent = parent;
                }
            }
        }

        /// <summary>
        /// Exposes the shared list of raw undeserialized entries; it is null when every entry
        /// loaded.
        /// </summary>
        public ArrayList PropertiesBlackBox {
			get {
				return _data.propertiesBlackBox;
			}
		}
		
		/// <summary>
		/// Capacity is the array length, not Count. The setter rejects values below Count so that
		/// no live item is cut off.
		/// </summary>
		public virtual int Capacity {
		    get {
		        return _data.Items.Length;
		    }
		    set {
		        if (value < _data.Count) {
		            throw new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");
		        }
		        _data.SetCapacity(value);
		    }
		}
		
		public int Count {
		    get {
		        return _data.Count;
		    }
		}
		
		public virtual bool IsFixedSize {
		    get {
		        return false;
		    }
		}
		
		public virtual bool IsReadOnly {
		    get {
		        return false;
		    }
		}
		
		public bool IsSynchronized {
		    get {
		        return false;
		    }
		}
		
		/// <summary>
		/// Switching uniqueness on first scans the current items and throws if any two are equal,
		/// so the flag is only set once the contents satisfy it.
		/// </summary>
		public virtual bool IsUnique {
		    get {
		        return _data.IsUnique;
		    }
		    set {
		        if (value == _data.IsUnique) {
		            return;
		        }
		
		        if (value) {
		            CheckUnique();
		        }
		        _data.IsUnique = value;
		    }
		}
		
		/// <summary>
		/// Bounds are checked against Count, not the array length, so free slots past Count cannot
		/// be read or written.
		/// </summary>
		public virtual BaseProperties this[int index]
		{
		    get {
		        if (index < 0) {
		            throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
		        }
		        if (index >= _data.Count) {
		            throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
		        }
		        return _data.Items[index];
		    }
		    set {
		        if (index < 0) {
		            throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
		        }
		        if (index >= _data.Count) {
		            throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
		        }
		        // The existing slot at index is excluded, so writing an equal value back into its
		        // own slot does not count as a duplicate.
		        if (_data.IsUnique) {
		            CheckUnique(value, index);
		        }
		        _data.Items[index] = value;
		    }
		}
		
		object IList.this[int index]
		{
		    get {
		        return this[index];
		    }
		    set {
		        this[index] = (BaseProperties)value;
		    }
		}
		
		/// <summary>
		/// Returns the shared Data, so a list and a read-only wrapper made from it lock on the same
		/// object.
		/// </summary>
		public Object SyncRoot
		{
		    get {
		        return _data;
		    }
		}
		
		/// <summary>
		/// Appends the value, growing the array when it is full. A non-null value is given this
		/// list's parent and its slot number as DataIndex.
		/// </summary>
		public virtual int Add(BaseProperties value)
		{
		    if (_data.IsUnique) {
		        CheckUnique(value);
		    }
		
		    int index = _data.Count;
		
		    if (index == _data.Items.Length) {
		        _data.EnsureCapacity(index + 1);
		    }
		
		    _data.Items[index] = value;
			
			if(_data.Items[index] != null)
			{
				_data.Items[index].Parent = this.mParent;
				_data.Items[index].DataIndex = index;
			}

		    // The post-increment returns the old Count, which is the index the value was stored
		    // at. For example, adding to a list of 3 stores at 2… rather, at 3, returns 3 and
		    // leaves Count 4.
		    return _data.Count++;
		}
		
		int IList.Add(Object value)
		{
		    return Add((BaseProperties)value);
		}
		
		/// <summary>
		/// Appends the other list's used items, not its free slots, by passing its Count along with
		/// its array.
		/// </summary>
		public virtual void AddRange(BasePropertiesCollList collection)
		{
		    if (collection == null) {
		        throw new ArgumentNullException("collection");
		    }
		
		    AddRangeInternal(collection._data.Items, collection.Count);
		}
		
		public virtual void AddRange(BaseProperties[] array)
		{
		    if (array == null) {
		        throw new ArgumentNullException("array");
		    }
		
		    AddRangeInternal(array, array.Length);
		}
		
		/// <summary>
		/// Searches only the used slots. The list must already be sorted by the same comparer,
		/// otherwise the result means nothing.
		/// </summary>
		public int BinarySearch(BaseProperties value,
		                        IComparer comparer)
		{
		    return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}
		
		public int BinarySearch(int index,
		                        int count,
		                        BaseProperties value,
		                        IComparer comparer)
		{
		    if (index < 0) {
		        throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
		    }
		    if (count < 0) {
		        throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
		    }
		    if (index + count > _data.Count) {
		        throw new ArgumentException("Arguments denote invalid range of elements.");
		    }
		
		    return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}
		
		/// <summary>
		/// Nulls only the used slots and keeps the array, so Capacity stays the same.
		/// </summary>
		public virtual void Clear()
		{
		    if (_data.Count == 0) {
		        return;
		    }
		
		    Array.Clear(_data.Items, 0, _data.Count);
		    _data.Count = 0;
		}
		
		/// <summary>
		/// Shallow copy: the new list holds the same item references and the same parent, and the
		/// black-box ArrayList is duplicated, but the byte arrays inside it are shared.
		/// </summary>
		public virtual object Clone()
		{
		    BasePropertiesCollList copy = new BasePropertiesCollList(mParent, _data.Count);
		    
			Array.Copy(_data.Items, 0, copy._data.Items, 0, _data.Count);
		    copy._data.Count = _data.Count;			
		    copy._data.IsUnique = _data.IsUnique;
			
			if (_data.propertiesBlackBox != null)
				copy._data.propertiesBlackBox = (ArrayList)_data.propertiesBlackBox.Clone();

		    return copy;
		}

		public bool Contains(BaseProperties value)
		{
		    return IndexOf(value) >= 0;
		}
		
		bool IList.Contains(object value)
		{
		    return this.Contains((BaseProperties)value);
		}
		
		/// <summary>
		/// Deep copy: each non-null item is replaced by its Clone() and each black-box byte array
		/// is cloned. IsUnique is not copied, so the copy's flag stays at its default of false.
		/// </summary>
		public BasePropertiesCollList Copy()
		{
		    int length = _data.Count;
		    
			BasePropertiesCollList temp = new BasePropertiesCollList(mParent, length);
		
		    BaseProperties[] items = _data.Items;
		    BaseProperties[] tempItems = temp._data.Items;
		
		   	for (int i = 0; i < length; i++) {
				// clone all objects
		        if (items[i] != null) {
		            tempItems[i] = (BaseProperties)items[i].Clone();
		        }
		    }
			
			if (_data.propertiesBlackBox != null) {
				temp._data.propertiesBlackBox = new ArrayList(_data.propertiesBlackBox.Count);
				foreach (byte[] v in _data.propertiesBlackBox)
					temp._data.propertiesBlackBox.Add(v.Clone());
			}

		    temp._data.Count = length;
		    return temp;
		}
		
		/// <summary>
		/// Both overloads go through ICollection.CopyTo, so the argument checks in CheckTargetArray
		/// apply.
		/// </summary>
		public void CopyTo(BaseProperties[] array)
		{
		    ((ICollection)this).CopyTo(array, 0);
		}
		
		public void CopyTo(BaseProperties[] array, int arrayIndex)
		{
		    ((ICollection)this).CopyTo(array, arrayIndex);
		}
		
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
		    _data.CheckTargetArray(array, arrayIndex);
		    Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}
		
		/// <summary>
		/// The enumerator reads the shared Data directly and records Count when it is created.
		/// </summary>
		public IBasePropertiesEnumerator GetEnumerator()
		{
		    return new Enumerator(_data);
		}
	
		IEnumerator IEnumerable.GetEnumerator()
		{
		    return (IEnumerator)GetEnumerator();
		}
		
		/// <summary>
		/// A null value matches the first null slot. Otherwise value.Equals decides, so an override
		/// of Equals on BaseProperties changes what counts as present or duplicate.
		/// </summary>
		public int IndexOf(BaseProperties value)
		{
		    int count = _data.Count;
		    BaseProperties[] items = _data.Items;
		
		    if (value == null) {
		        for (int i = 0; i < count; i++) {
		            if (items[i] == null) {
		                return i;
		            }
		        }
		        return -1;
		    }
		
		    for (int i = 0; i < count; i++) {
		        if (value.Equals(items[i])) {
		            return i;
		        }
		    }
		    return -1;
		}
		
		int IList.IndexOf(object value)
		{
		    return IndexOf((BaseProperties)value);
		}
		
		/// <summary>
		/// An index equal to Count appends. Otherwise the items from index onward move up one slot.
		/// </summary>
		public virtual void Insert(int index, BaseProperties value)
		{
		    int count = _data.Count;
		
		    if (index < 0) {
		        throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
		    }
		    if (index > count) {
		        throw new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");
		    }
		    if (_data.IsUnique) {
		        CheckUnique(value);
		    }
		
		    if (count == _data.Items.Length) {
		        _data.EnsureCapacity(count + 1);
		    }
		
		    if (index < count) {
		        Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);

		        // The shifted items now sit one slot higher, so their DataIndex is renumbered. For
		        // example, inserting at 1 into 3 items moves slots 1 and 2 to 2 and 3 and
		        // renumbers those two.
		        for(int i = index +1; i < (count +1); i++)
		            if (_data.Items[i] != null)
		                _data.Items[i].DataIndex = i;
		    }

		    _data.Items[index] = value;

			if (_data.Items[index] != null) {
				_data.Items[index].Parent = this.mParent;
				_data.Items[index].DataIndex = index;
			}

		    _data.Count++;
		}
		
		void IList.Insert(int index, object value)
		{
		    Insert(index, (BaseProperties)value);
		}
		
		/// <summary>
		/// Returns a wrapper over the same Data, not a copy; changes made through the original list
		/// still show through it.
		/// </summary>
		public static BasePropertiesCollList ReadOnly(BasePropertiesCollList collection)
		{
		    if (collection == null) {
		        throw new ArgumentNullException("collection");
		    }
		
		    return new ReadOnlyBasePropertiesList(collection.mParent, collection._data);
		}
		
		public void Remove(BaseProperties value)
		{
		    int index = IndexOf(value);
		    if (index >= 0) {
		        RemoveAt(index);
		    }
		}
		
		void IList.Remove(object value)
		{
		    Remove((BaseProperties)value);
		}
		
		/// <summary>
		/// Shifts the later items down one slot and renumbers their DataIndex. For example,
		/// removing index 1 from 4 items moves slots 2 and 3 to 1 and 2.
		/// </summary>
		public virtual void RemoveAt(int index)
		{
		    if (index < 0) {
		        throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
		    }
		    if (index >= _data.Count) {
		        throw new ArgumentOutOfRangeException("index", index, "Argument must be less than Count.");
		    }
		
		    int newCount = --_data.Count;
		    BaseProperties[] items = _data.Items;
		
		    if (index < newCount) {
		        Array.Copy(items, index + 1, items, index, newCount - index);

		        for (int i = index; i < newCount; i++)
		            if (items[i] != null)
		                items[i].DataIndex = i;
		    }
		    
		    // Clears the vacated last slot so that the slots past Count stay null.
		    items[newCount] = null;
		}
		
		/// <summary>
		/// Removes count items starting at index. For example, removing 2 at index 1 from 5 items
		/// leaves Count 3, moves slots 3 and 4 down to 1 and 2, and renumbers them.
		/// </summary>
		public virtual void RemoveRange(int index, int count)
		{
		    if (index < 0) {
		        throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
		    }
		    if (count < 0) {
		        throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
		    }
		    if (index + count > _data.Count) {
		        throw new ArgumentException("Arguments denote invalid range of elements.");
		    }
		
		    if (count == 0) {
		        return;
		    }
		
		    _data.Count -= count;
		    
		    if (index < _data.Count) {
		        Array.Copy(_data.Items,
		                   index + count,
		                   _data.Items,
		                   index,
		                   _data.Count - index);

		        for (int i = index; i < _data.Count; i++)
		            if (_data.Items[i] != null)
		                _data.Items[i].DataIndex = i;
		    }
		    
		    // Nulls the count slots that were freed at the old tail.
		    Array.Clear(_data.Items, _data.Count, count);
		}
		
		/// <summary>
		/// Reverses only the used slots; DataIndex values are not renumbered here.
		/// </summary>
		public virtual void Reverse()
		{
		    if (_data.Count > 1) {
		        Array.Reverse(_data.Items, 0, _data.Count);
		    }
		}
		
		public virtual void Reverse(int index, int count)
		{
		    if (index < 0) {
		        throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
		    }
		    if (count < 0) {
		        throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
		    }
		    if (index + count > _data.Count) {
		        throw new ArgumentException("Arguments denote invalid range of elements.");
		    }
		
		    if (count > 1 && _data.Count > 1) {
		        Array.Reverse(_data.Items, index, count);
		    }
		}
		
		/// <summary>
		/// Without a comparer, Array.Sort relies on the items implementing IComparable.
		/// </summary>
		public virtual void Sort()
		{
		    if (_data.Count > 1) {
		        Array.Sort(_data.Items, 0, _data.Count);
		    }
		}
		
		public virtual void Sort(IComparer comparer)
		{
		    if (_data.Count > 1) {
		        Array.Sort(_data.Items, 0, _data.Count, comparer);
		    }
		}
		
		public virtual void Sort(int index, int count, IComparer comparer)
		{
		    if (index < 0) {
		        throw new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.");
		    }
		    if (count < 0) {
		        throw new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.");
		    }
		    if (index + count > _data.Count) {
		        throw new ArgumentException("Arguments denote invalid range of elements.");
		    }
		
		    if (count > 1 && _data.Count > 1) {
		        Array.Sort(_data.Items, index, count, comparer);
		    }
		}
		
		/// <summary>
		/// The returned array has exactly Count elements and holds the same item references.
		/// </summary>
		public BaseProperties[] ToArray()
		{
		    BaseProperties[] array = new BaseProperties[_data.Count];
		    Array.Copy(_data.Items, array, _data.Count);
            return array;
		}
		
		/// <summary>
		/// Shrinks the array to Count, but SetCapacity turns a zero count into 16 slots.
		/// </summary>
		public virtual void TrimToSize()
		{
		    _data.SetCapacity(_data.Count);
		}
		
		//Returns the first object witch type-Attribute is the given Type
		public BaseProperties GetTypedObject(Type type)
		{
			return GetTypedObject(type, false);
		}

		//Returns the first object witch type-Attribute is the given Type or either derived from the given type
		public BaseProperties GetTypedObject(Type type, bool checkBaseType)
		{
			// Returns the first used item whose runtime type equals type, or, when checkBaseType
			// is set, one that also derives from it. It returns null when nothing matches or the
			// list is empty.
			if (_data.Count > 0)
			{
				if (IsType(_data.Items[0].GetType(), type, checkBaseType))
					return _data.Items[0];
				
				for (int i = 1; i < _data.Count; i++)
				{
					if (IsType(_data.Items[i].GetType(), type, checkBaseType))
						return _data.Items[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// The first item's PreferedPageDialog picks the dialog. An empty list uses the list
		/// dialog, and a value other than ListLayout or TreeLayout returns Abort without showing
		/// anything.
		/// </summary>
		public DialogResult ShowDialog(IWin32Window owner)
		{
			CyPageDialog dlg = null;
			if (Count > 0)
			{
				if (this[0].PreferedPageDialog == PageDialogType.ListLayout)
					dlg = new CyListDialog();
				if (this[0].PreferedPageDialog == PageDialogType.TreeLayout)
					dlg = new CyTreeDialog();
			}
			else
				dlg = new CyListDialog();

			if (dlg != null)
				return dlg.ShowDialog(owner, this);
			else
				return DialogResult.Abort;
		}
		
		/// <summary>
		/// Copies values pairwise for the indices both lists share, then appends clones of any
		/// extra source items; Add gives those clones this parent and their index. Items beyond the
		/// source's count are kept. For example, 2 items here and 4 in the source copy into slots 0
		/// and 1 and add clones of source items 2 and 3.
		/// </summary>
		public void CopyValuesFrom(BasePropertiesCollList sourceList)
		{
			int i, len;

			len = Brivelin.CyMath.Util.Min(_data.Count, sourceList.Count);

			for (i = 0; i < len; i++)
			{
				_data.Items[i].CopyValuesFrom(sourceList[i]);
			}

			if (sourceList.Count > len)
			{
				for (i = len; i < sourceList.Count; i++)
				{
					Add((BaseProperties) sourceList[i].Clone());
				}
			}
		}
		
        /// <summary>
        /// Like SetParent, but also renumbers each item's DataIndex to its slot. It is the variant
        /// to use after the items' positions may have changed.
        /// </summary>
        internal void SetBaseObject(BaseObject parent) {
            mParent = parent;
            for (int i = 0; i < _data.Count; i++) {
   				if (_data.Items[i] != null) {
   					_data.Items[i].Parent = mParent;
   					_data.Items[i].DataIndex = i;
   				}
            }
        }
       
		/// <summary>
		/// With checkBaseType, a type matches itself or any subclass; IsSubclassOf alone would
		/// leave out the type itself.
		/// </summary>
		private static bool IsType(Type receivedType, Type checkType, bool checkBaseType)
		{
			if (checkBaseType)
				return ((receivedType == checkType) || receivedType.IsSubclassOf(checkType));
			else
				return (receivedType == checkType);
		}
       
		// AddRangeInternal
        private void AddRangeInternal(BaseProperties[] array, int arrayCount)
        {
		    // Nothing is checked or changed for an empty range.
		    if (arrayCount == 0) {
		        return;
		    }
		
		    // In unique mode, each incoming item must be absent from the list and unequal to the
		    // items before it in the same batch, so the whole batch is checked before anything is
		    // copied.
		    if (_data.IsUnique) {
		        for (int i = 0; i < arrayCount; i++) {
		            CheckUnique(array[i]);
		            for (int j = 0; j < i; j++) {
		                if (Equals(array[i], array[j])) {
		                    throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
		                }
		            }
		        }
		    }
		
		    // Grows once for the whole batch instead of once per item.
		    if (_data.Count + arrayCount > _data.Items.Length) {
		        _data.EnsureCapacity(_data.Count + arrayCount);
		    }
		
		    Array.Copy(array, 0, _data.Items, _data.Count, arrayCount);
			
			// The loop runs from the old Count because Count is only raised afterwards; each new
			// non-null item gets this parent and its final slot index.
			for (int i = _data.Count; i < _data.Count + arrayCount; i++)
			{
				if (_data.Items[i] != null)
				{
					_data.Items[i].Parent = this.mParent;
					_data.Items[i].DataIndex = i;
				}
			}
		    _data.Count += arrayCount;
		}

		// CheckUnique
        private void CheckUnique()
        {
		    BaseProperties[] items = _data.Items;
		
		    // Scans from the last item down to index 1. IndexOf finds the first equal item, so a
		    // result below i means an earlier duplicate; index 0 has nothing before it.
		    for (int i = _data.Count - 1; i > 0; i--) {
		        if (IndexOf(items[i]) < i) {
		            throw new InvalidOperationException("Collection cannot contain duplicate elements.");
		        }
		    }
		}
 
        private void CheckUnique(BaseProperties value)
        {
		    // Used before Add, Insert and AddRangeInternal, where any existing equal item is a
		    // conflict.
		    if (IndexOf(value) >= 0) {
		        throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
		    }
        }
 
        private void CheckUnique(BaseProperties value, int index)
        {
		    // Used by the indexer setter, where the slot being replaced may itself hold the equal
		    // value.
		    int existingIndex = IndexOf(value);
		    if (existingIndex >= 0 && existingIndex != index) {
		        throw new NotSupportedException("Unique collections cannot contain duplicate elements.");
		    }
        }
			
		/// <summary>
		/// Iterates the shared Data. It fails on MoveNext once Count differs from the Count
		/// recorded at creation or on the last Reset.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : IBasePropertiesEnumerator, IEnumerator
		{
		    private readonly Data data;
		    private int count;
		    private int index;

		    internal Enumerator(Data data)
		    {
		        this.data = data;
		        // Starts before the first item, so Current throws until MoveNext has returned
		        // true.
		        count = data.Count;
		        index = -1;
		    }
		
		    public BaseProperties Current {
		        get {
		            if (index < 0 || index >= data.Count) {
		                throw new InvalidOperationException("Enumerator is not on a collection element.");
		            }
		            return data.Items[index];
		        }
		    }
		    
		    object IEnumerator.Current {
		        get {
		            return Current;
		        }
		    }
		
		    public bool MoveNext()
		    {
		        if (count != data.Count) {
		            throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
		        }
		        // The first test keeps index from moving past count, so MoveNext keeps returning
		        // false after the end instead of incrementing further.
		        return (index < count && ++index < count);
		    }
		
		    public void Reset()
		    {
		        count = data.Count;
		        index = -1;
		    }
		}
		
		/// <summary>
		/// Shares the source's Data and overrides the writing members to throw
		/// NotSupportedException. Remove and IList members reach these overrides through RemoveAt,
		/// Add, Insert and the indexer.
		/// </summary>
		private sealed class ReadOnlyBasePropertiesList : BasePropertiesCollList
		{
		    public ReadOnlyBasePropertiesList(BaseObject parent, Data data) : base(parent, data)
		    {
		    }
		
		    public override int Capacity {
		        get {
		            return base.Capacity;
		        }
		        set {
		            throw new NotSupportedException("Read-only collections cannot be modified.");
		        }
		    }
		    
		    public override bool IsFixedSize {
		        get {
		            return true;
		        }
		    }
 
		    public override bool IsReadOnly {
		        get {
		            return true;
		        }
		    }
		
		    public override bool IsUnique {
		        get {
		            return base.IsUnique;
		        }
		        set {
		            throw new NotSupportedException("Read-only collections cannot be modified.");
		        }
		    }
		
		    public override BaseProperties this[int index]
		    {
		        get {
		            return base[index];
		        }
		        set {
		            throw new NotSupportedException("Read-only collections cannot be modified.");
		        }
		    }

		    public override int Add(BaseProperties value)
		    {
		        throw new NotSupportedException("Read-only collections cannot be modified.");
		    }
		
		    public override void AddRange(BasePropertiesCollList collection)
		    {
		        throw new NotSupportedException("Read-only collections cannot be modified.");
		    }
		
		    public override void AddRange(BaseProperties[] array)
		    {
		        throw new NotSupportedException("Read-only collections cannot be modified.");
		    }
		
		    public override void Clear()
		    {
		        throw new NotSupportedException("Read-only collections cannot be modified.");
		    }
		    
		    /// <summary>
		    /// The base Clone builds a writable copy with its own Data, and the copy is then
		    /// wrapped, so the read-only clone no longer follows changes to the original list.
		    /// </summary>
		    public override object Clone()
		    {
			    BasePropertiesCollList collection = (BasePropertiesCollList)base.Clone();
			    return new ReadOnlyBasePropertiesList(collection.mParent, collection._data);
		    }
		    
		    public override void Insert(int index, BaseProperties value)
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
		}
	}
}
