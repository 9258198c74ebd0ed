namespace Brivelin.CyVisu.Collections
{
	using System;
	using System.Collections;
	using NineRays.Obfuscator;
	using Brivelin.CyVisu.Public;

	/// <summary> MaterialList is a type-safe alternative to ArrayList for collections of
	/// CyVisu objects. </summary>
	[Serializable]
	public class MaterialList : IMaterialList, IMaterialCollection, IList, ICollection, IEnumerable, ICloneable
	{
		/// <summary>
		/// All state lives in Data so a read-only wrapper made by ReadOnly shares the same items,
		/// count and uniqueness flag; changes made through the original list show through the
		/// wrapper.
		/// </summary>
		[NotObfuscate] private readonly Data _data;

		private MaterialList(Data data) {
			this._data = data;
		}

		/// <summary> Initializes a new instance of the CyVisu.Collections.MaterialList
		/// class that is empty and has the default initial capacity. </summary>
		public MaterialList() {
			_data = new Data();
			_data.Items = new IMaterial[Data.DefaultCapacity];
		}

		/// <summary> Initializes a new instance of the CyVisu.Collections.MaterialList
		/// class that is empty and has the specified initial capacity. </summary>
		public MaterialList(int capacity) {
			if(capacity < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("capacity", capacity, "Argument cannot be negative.");
			}
			_data = new Data();
			_data.Items = new IMaterial[capacity];
		}

		/// <summary> Initializes a new instance of the CyVisu.Collections.MaterialList
		/// class with the same objects as the specified CyVisu.Collections.MaterialList
		/// instance. </summary>
		public MaterialList(MaterialList collection) {
			if(collection == null) {
				throw new Brivelin.PrilaZo.BaseArgumentNullException("collection");
			}
			_data = new Data();
			_data.Items = new IMaterial[collection.Count];
			// The new array is sized to the source count, so AddRange fits without growing; an
			// empty source yields a zero-length array that grows to DefaultCapacity on first Add.
			AddRange(collection._data.Items, collection.Count);
		}

		/// <summary> Initializes a new instance of the CyVisu.Collections.MaterialList
		/// class with the same objects as the specified array. </summary>
		public MaterialList(IMaterial[] array) {
			if(array == null) {
				throw new Brivelin.PrilaZo.BaseArgumentNullException("array");
			}
			_data = new Data();
			_data.Items = new IMaterial[array.Length];
			AddRange(array, array.Length);
		}

		/// <summary> Gets or sets the number of elements that the CyVisu.Collections.
		/// MaterialList can contain. </summary>
		public virtual int Capacity {
			get {
				return _data.Items.Length;
			}
			set {
				if(value < _data.Count) {
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
						("Capacity", value, "Value cannot be less than Count.");
				}
				_data.SetCapacity(value);
			}
		}

		/// <summary> Gets the number of objects in the CyVisu.Collections.MaterialList. </summary>
		public int Count {
			get {
				return _data.Count;
			}
		}

		/// <summary> Gets whether the CyVisu.Collections.MaterialList has a fixed size. </summary>
		public virtual bool IsFixedSize {
			get {
				return false;
			}
		}

		/// <summary> Gets whether the CyVisu.Collections.MaterialList is read-only. </summary>
		public virtual bool IsReadOnly {
			get {
				return false;
			}
		}

		/// <summary> Gets whether access to the CyVisu.Collections.MaterialList is synchronized
		/// (thread-safe). </summary>
		public bool IsSynchronized {
			get {
				return false;
			}
		}

		/// <summary> Gets or sets whether the CyVisu.Collections.MaterialList allows
		/// duplicate objects. </summary>
		public virtual bool IsUnique {
			get {
				return _data.IsUnique;
			}
			set {
				if(value == _data.IsUnique) {
					return;
				}
				if(value == true) {
					// Turning uniqueness on first checks the existing contents and throws
					// InvalidOperationException if they already repeat, leaving the flag
					// unchanged.
					EnsureUnique();
				}
				_data.IsUnique = value;
			}
		}

		/// <summary> Gets or sets the CyVisu object at the specified index. </summary>
		public virtual IMaterial this[int index] {
			get {
				if(index < 0) {
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
						("index", index, "MaterialCollection.get[]: Argument cannot be negative.");
				}
				if(index >= _data.Count) {
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
						("index", index, "MaterialCollection.get[]: Argument must be less than Count.");
				}
				return _data.Items[index];
			}
			set {
				if(index < 0) {
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
						("index", index, "MaterialCollection.set[]: Argument cannot be negative.");
				}
				if(index >= _data.Count) {
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
						("index", index, "MaterialCollection.set[]: Argument must be less than Count.");
				}
				if(_data.IsUnique == true) {
					EnsureUnique(value, index);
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
				// A value of another type throws InvalidCastException through this non-generic
				// path.
				this[index] = (IMaterial)value;
			}
		}
		/// <summary> Gets an object that can be used to synchronize access to the
		/// CyVisu.Collections.MaterialList. </summary>
		public object SyncRoot {
			get {
				return _data;
			}
		}

		/// <summary> Adds an object to the end of the CyVisu.Collections.MaterialList. </summary>
		/// <returns> The CyVisu.Collections.MaterialList index at which the value has been added. </returns>
		public virtual int Add(IMaterial value) {
			if(_data.IsUnique == true) {
				EnsureUnique(value);
			}
			int index = _data.Count;
			if(index == _data.Items.Length) {
				_data.EnsureCapacity(index + 1);
			}
			_data.Items[index] = value;
			// Post-increment returns the index the value was stored at, then grows Count by one.
			return _data.Count++;
		}

		int IList.Add(object value) {
			return Add((IMaterial)value);
		}

		/// <summary> Copies the objects of a CyVisu.Collections.MaterialList to the end of the
		/// CyVisu.Collections.MaterialList. </summary>
		public virtual void AddRange(MaterialList collection) {
			if(collection == null) {
				throw new Brivelin.PrilaZo.BaseArgumentNullException("collection");
			}
			AddRange(collection._data.Items, collection.Count);
		}

		/// <summary> Copies the objects of an array to the end of the CyVisu.Collections.
		/// MaterialList. </summary>
		public virtual void AddRange(IMaterial[] array) {
			if(array == null) {
				throw new Brivelin.PrilaZo.BaseArgumentNullException("array");
			}
			AddRange(array, array.Length);
		}

		/// <summary> Searches the entire, sorted CyVisu.Collections.MaterialList for an object
		/// using the specified comparer and returns the zero-based index of the object. </summary>
		public int BinarySearch(IMaterial value, IComparer comparer) {
			// The list must already be sorted by the same comparer; the result follows
			// Array.BinarySearch, negative when not found.
			return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}

		/// <summary> Searches a range of elements in the sorted CyVisu.Collections.MaterialList
		/// for an object using the specified comparer and returns the zero-based index of the
		/// object. </summary>
		public int BinarySearch(int index, int count, IMaterial value, IComparer comparer) {
			if(index < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("index", index, "Argument cannot be negative.");
			}
			if(count < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("count", count, "Argument cannot be negative.");
			}
			if(index + count > _data.Count) {
				throw new System.ArgumentException("Arguments denote invalid range of elements.");
			}
			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}

		/// <summary> Removes all objects from the CyVisu.Collections.MaterialList. </summary>
		public virtual void Clear() {
			if(_data.Count == 0) {
				return;
			}
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}

		/// <summary> Creates a shallow copy of the CyVisu.Collections.MaterialList. </summary>
		public virtual object Clone() {
			// Clone allocates exactly Count slots, except that a count of 0 yields an empty
			// backing array that grows to DefaultCapacity on the first Add.
			MaterialList collection = new MaterialList(_data.Count);
			Array.Copy(_data.Items, 0, collection._data.Items, 0, _data.Count);
			collection._data.Count = _data.Count;
			collection._data.IsUnique = _data.IsUnique;
			return collection;
		}

		/// <summary> Determines whether an CyVisu object is in the CyVisu.Collections.MaterialList. </summary>
		public bool Contains(IMaterial value) {
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value) {
			return Contains((IMaterial)value);
		}

		/// <summary> Creates a natural duplicate of the CyVisu.Collections.MaterialList. Each
		/// element is cloned. </summary>
		public MaterialList Copy() {
			int i, n = _data.Count;
			MaterialList list = new MaterialList(n);
			IMaterial[] items = _data.Items;
			IMaterial[] copy = list._data.Items;
			for(i = 0; i < n; i++) { 
				if(items[i] != null) {
					// Every other element is cloned through ICloneable.Clone (IMaterial is an
					// ICloneable); null slots stay null in the copy.
					copy[i] = (IMaterial)items[i].Clone();
				}
			}
			// Unlike Clone, Copy does not carry over IsUnique, so the new list allows duplicates.
			list._data.Count = n;
			return list;
		}

		/// <summary> Copies the entire CyVisu.Collections.MaterialList to a compatible
		/// one-dimensional array, starting at the beginning of the target array. </summary>
		public void CopyTo(IMaterial[] array) {
			this.CopyTo(array, 0);
		}

		/// <summary> Copies the entire CyVisu.Collections.MaterialList to a compatible
		/// one-dimensional array, starting at the specified index of the target array. </summary>
		public void CopyTo(IMaterial[] array, int arrayIndex) {
			((ICollection)this).CopyTo(array, arrayIndex);
		}

		void ICollection.CopyTo(Array array, int arrayIndex) {
			_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}

		/// <summary> Returns an enumerator that can iterate through the CyVisu.Collections.
		/// MaterialList. </summary>
		public IMaterialEnumerator GetEnumerator() {
			return new MaterialListEnumerator(this._data);
		}

		[Serializable]
		private sealed class MaterialListEnumerator : IMaterialEnumerator, IEnumerator
		{
			private readonly Data _data;
			private int _version, _index;

			internal MaterialListEnumerator(Data data) {
				_data = data;
				// The enumerator's "version" is the element count at creation, so only adds and
				// removes that change Count invalidate it; replacing an element through the
				// indexer, sorting or reversing leaves a live enumerator running over the changed
				// order.
				_version = data.Count;
				_index = -1;
			}

			public IMaterial Current {
				get {
					if(_index < 0 || _index >= _data.Count) {
						throw new InvalidOperationException
							("Enumerator is not on a collection element.");
					}
					return _data.Items[_index];
				}
			}

			object IEnumerator.Current {
				get {
					return this.Current;
				}
			}

			public bool MoveNext() {
				if(_version != _data.Count) {
					throw new InvalidOperationException
						("Enumerator invalidated by modification to collection.");
				}
				// Iteration stops at the count captured in _version, and MoveNext throws first if
				// Count has moved, so an enumerator never reads past the elements that existed
				// when it started.
				return (++_index < _version);
			}

			public void Reset() {
				_version = _data.Count;
				_index = -1;
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return (IEnumerator)this.GetEnumerator();
		}

		/// <summary> Searches for the specified CyVisu object and returns the zero-based index 
		/// of the first occurrence within the entire CyVisu.Collections.MaterialList. </summary>
		public int IndexOf(IMaterial value) {
			int size = _data.Count;
			IMaterial[] items = _data.Items;
			if(value == null) {
				for(int i = 0; i < size; i++) {
					if(items[i] == null) {
						return i;
					}
				}
				return -1;
			}
			for(int i = 0; i < size; i++) {
				// Matching is by reference identity, not Equals, so two distinct material objects
				// with equal content are both accepted in a unique list and are not found by
				// Contains or Remove.
				if((object)value == (object)items[i]) {
					return i;
				}
			}
			return -1;
		}

		int IList.IndexOf(object value) {
			return IndexOf((IMaterial)value);
		}

		/// <summary> Inserts an element into the CyVisu.Collections.MaterialList at the specified index. </summary>
		public virtual void Insert(int index, IMaterial value) {
			int size = _data.Count;
			if(index < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("index", index, "Argument cannot be negative.");
			}
			if(index > size) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("index", index, "Argument cannot exceed Count.");
			}
			if(_data.IsUnique == true) {
				EnsureUnique(value);
			}
			if(size == _data.Items.Length) {
				_data.EnsureCapacity(size + 1);
			}
			if(index < size) {
				// Elements from index onward shift up by one before the new value is written; when
				// index equals Count it is appended and nothing moves.
				Array.Copy(_data.Items, index, _data.Items, index + 1, size - index);
			}
			_data.Items[index] = value;
			_data.Count++;
		}

		void IList.Insert(int index, object value) {
			Insert(index, (IMaterial)value);
		}

		/// <summary> Returns a thread-safe, read-only CyVisu.Collections.MaterialList. </summary>
		public static MaterialList ReadOnly(MaterialList collection) {
			if(collection == null) {
				throw new Brivelin.PrilaZo.BaseArgumentNullException("collection");
			}
			// The wrapper shares the caller's Data, so it is a read-only view rather than a
			// snapshot; it reads the same elements as the source and holds no lock of its own.
			return new ReadOnlyMaterialList(collection._data);
		}

		/// <summary> Removes the first occurrence of an CyVisu object from a CyVisu.Collections.
		/// MaterialList. </summary>
		public void Remove(IMaterial value) {
			int index = IndexOf(value);
			if(index >= 0) {
				RemoveAt(index);
			}
		}

		void IList.Remove(object value) {
			Remove((IMaterial)value);
		}

		/// <summary> Removes the element at the specified index of the CyVisu.Collections.
		/// MaterialList. </summary>
		public virtual void RemoveAt(int index) {
			if(index < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("index", index, "Argument cannot be negative.");
			}
			if(index >= _data.Count) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("index", index, "Argument must be less than Count.");
			}
			// Count is decremented before the shift so size becomes both the new length and the
			// index of the now-vacated last slot, which is nulled to drop the reference.
			int size = --_data.Count;
			IMaterial[] items = _data.Items;
			if(index < size) {
				Array.Copy(items, index + 1, items, index, size - index);
			}
			items[size] = null;
		}

		/// <summary> Removes a range of elements from the CyVisu.Collections.MaterialList. </summary>
		public virtual void RemoveRange(int index, int count) {
			if(index < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("index", index, "Argument cannot be negative.");
			}
			if(count < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("count", count, "Argument cannot be negative.");
			}
			if(index + count > _data.Count) {
				throw new System.ArgumentException("Arguments denote invalid range of elements.");
			}
			if(count == 0) {
				return;
			}
			// After Count is reduced, the tail from index + count is moved down, and the count
			// freed slots past the new end are cleared; e.g. removing 2 at index 1 from 5 moves
			// items 3..4 to 1..2 and clears slots 3..4.
			_data.Count -= count;
			if(index < _data.Count) {
				Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);
			}
			Array.Clear(_data.Items, _data.Count, count);
		}

		/// <summary> Reverses the order of the elements in the entire CyVisu.Collections.
		/// MaterialList. </summary>
		public virtual void Reverse() {
			if(_data.Count > 1) {
				Array.Reverse(_data.Items, 0, _data.Count);
			}
		}

		/// <summary> Reverses the order of the elements in the specified range. </summary>
		public virtual void Reverse(int index, int count) {
			if(index < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("index", index, "Argument cannot be negative.");
			}
			if(count < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("count", count, "Argument cannot be negative.");
			}
			if(index + count > _data.Count) {
				throw new System.ArgumentException("Arguments denote invalid range of elements.");
			}
			if((count > 1) && (_data.Count > 1)) {
				Array.Reverse(_data.Items, index, count);
			}
		}

		/// <summary> Sorts the elements in the entire CyVisu.Collections.MaterialList using the
		/// System.IComparable interface. </summary>
		public virtual void Sort() {
			if(_data.Count > 1) {
				Array.Sort(_data.Items, 0, _data.Count);
			}
		}

		/// <summary> Sorts the elements in the entire CyVisu.Collections.MaterialList using the
		/// specified comparer. </summary>
		public virtual void Sort(IComparer comparer) { 
			if(_data.Count > 1) {
				Array.Sort(_data.Items, 0, _data.Count, comparer);
			}
		}

		/// <summary> Sorts the elements in a range of elements in CyVisu.Collections.MaterialList
		/// using the specified comparer. </summary>
		public virtual void Sort(int index, int count, IComparer comparer) {
			if(index < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("index", index, "Argument cannot be negative.");
			}
			if(count < 0) {
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
					("count", count, "Argument cannot be negative.");
			}
			if(index + count > _data.Count) {
				throw new System.ArgumentException("Arguments denote invalid range of elements.");
			}
			if((count > 1) && (_data.Count > 1)) {
				Array.Sort(_data.Items, index, count, comparer);
			}
		}

		/// <summary> Copies the elements of the CyVisu.Collections.
		/// MaterialList to a new CyVisu object array. </summary>
		public IMaterial[] ToArray() {
			IMaterial[] array = new IMaterial[_data.Count];
			Array.Copy(_data.Items, array, _data.Count);
			return array;
		}

		/// <summary> Sets the capacity to the actual number of elements in the CyVisu.Collections.
		/// MaterialList. </summary>
		public virtual void TrimToSize() {
			_data.SetCapacity(_data.Count);
		}

		/// <summary> Find the first materials that matches the name </summary>
		/// <param name="materialName">The name to find</param>
		/// <returns>The found material, or null if not found</returns>
		public IMaterial FindMaterial(string materialName) {
			int size = _data.Count;
			IMaterial[] items = _data.Items;
			for(int i = 0; i < size; i++) {
				// The name comparison ignores case, and null entries are skipped so they never
				// match.
				if((items[i] != null) && (String.Compare(items[i].Name, materialName, true) == 0)) {
					return items[i];
				}
			}
			return null;
		}

		/// <summary> Find the first materials that matches the guid </summary>
		/// <param name="materialGuid">The guid to find</param>
		/// <returns>The found material, or null if not found</returns>
		public IMaterial FindMaterial(Guid materialGuid) {
			int size = _data.Count;
			IMaterial[] items = _data.Items;
			for(int i = 0; i < size; i++) {
				if((items[i] != null) && (items[i].GUID == materialGuid)) {
					return items[i];
				}
			}
			return null;
		}

		/// <summary> Clears the list then releases the associated materials.  When the list is cleared
		/// it can no longer control the disposal of the associated object.  In this function, the
		/// lock dispose property is cleared before the clear step then each of the materials is
		/// released. </summary>
		public void ClearAndDispose() {
			// Every element must be non-null here: a null slot makes this loop throw before Clear
			// runs, leaving earlier materials already unlocked and decremented while the list
			// still holds them all.
			foreach(IMaterial m in this) { m.LockDispose = false; m.ReferenceCount--; }
			Clear();
		}

		private void AddRange(IMaterial[] array, int count) {
			if(count == 0) {
				return;
			}
			if(_data.IsUnique == true) {
				// Each incoming value is checked against the current list and against the earlier
				// values in the same array, so a batch holding the same material twice is refused
				// while IsUnique is set.
				for(int i = 0; i < count; i++) {
					EnsureUnique(array[i]);
					for(int j = 0; j < i; j++) {
						if((object)array[j] == (object)array[i]) {
							throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
						}
					}
				}
			}
			if(_data.Count + count > _data.Items.Length) {
				_data.EnsureCapacity(_data.Count + count);
			}
			Array.Copy(array, 0, _data.Items, _data.Count, count);
			_data.Count += count;
		}

		private void EnsureUnique() {
			IMaterial[] items = _data.Items;
			for(int i = _data.Count - 1; i > 0; i--) {
				// IndexOf returns the first match, so any position i whose value is also found at
				// an earlier index is a duplicate; walking down to 1 is enough because index 0 has
				// nothing before it.
				if(IndexOf(items[i]) < i) {
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}

		private void EnsureUnique(IMaterial value) {
			if(IndexOf(value) >= 0) {
				throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		private void EnsureUnique(IMaterial value, int index) {
			int existing = IndexOf(value);
			// A value may be written back into its own slot; only a match at some other position
			// counts as a duplicate.
			if((existing >= 0) && (existing != index)) {
				throw new System.NotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		private sealed class ReadOnlyMaterialList : MaterialList
		{
			public ReadOnlyMaterialList(Data data) : base(data) {
			}
			public override int Capacity {
				get {
					return base.Capacity;
				}
				set {
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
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
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
				}
			}
			public override IMaterial this[int index] {
				get {
					return base[index];
				}
				set {
					throw new System.NotSupportedException("Read-only collections cannot be modified.");
				}
			}
			public override int Add(IMaterial value) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void AddRange(MaterialList collection) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void AddRange(IMaterial[] array) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Clear() {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			/// <summary>
			/// Cloning a read-only view gives a new read-only list over its own copied Data, no
			/// longer tied to the source.
			/// </summary>
			public override object Clone() {
				MaterialList collection = (MaterialList)base.Clone();
				return new ReadOnlyMaterialList(collection._data);
			}
			public override void Insert(int index, IMaterial value) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void RemoveAt(int index) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void RemoveRange(int index, int count) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Reverse() {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Reverse(int index, int count) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort() {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort(IComparer comparer) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void Sort(int index, int count, IComparer comparer) {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
			public override void TrimToSize() {
				throw new System.NotSupportedException("Read-only collections cannot be modified.");
			}
		}

		[NotObfuscate] [Serializable] private sealed class Data
		{
			[NotObfuscate] public const int DefaultCapacity = 16;
			[NotObfuscate] public IMaterial[] Items;
			[NotObfuscate] public int Count;
			[NotObfuscate] public bool IsUnique = false;

			public void CheckTargetArray(Array array, int arrayIndex) {
				if(array == null) {
					throw new Brivelin.PrilaZo.BaseArgumentNullException("array");
				}
				if(array.Rank > 1) {
					throw new System.ArgumentException("Argument cannot be multidimensional.", "array");
				}
				// An empty list may be copied at index 0 into any single-dimension array,
				// including a zero-length one, which the later bounds checks would otherwise
				// reject.
				if((arrayIndex == 0) && (this.Count == 0)) {
					return;
				}
				if(arrayIndex < 0) {
					throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException
						("arrayIndex", arrayIndex, "Argument cannot be negative.");
				}
				if(arrayIndex >= array.Length) {
					throw new System.ArgumentException
						("Argument must be less than array length.", "arrayIndex");
				}
				// Example: a list of 3 copied into an array of length 5 fits at arrayIndex 2 (5 -
				// 2 = 3) but throws at arrayIndex 3.
				if(this.Count > array.Length - arrayIndex) {
					throw new System.ArgumentException
						("Argument section must be large enough for collection.", "array");
				}
			}

			public void EnsureCapacity(int minimum) {
				// Growth doubles the array, or starts at DefaultCapacity from an empty one, unless
				// the request needs more; with 16 slots, adding the 17th element grows the array
				// to 32.
				int capacity = (Items.Length == 0) ? DefaultCapacity : Items.Length * 2;
				if(capacity < minimum) {
					capacity = minimum;
				}
				SetCapacity(capacity);
			}

			public void SetCapacity(int capacity) {
				if(capacity == Items.Length) {
					return;
				}
				// Setting capacity to zero, as TrimToSize does on an empty list, allocates
				// DefaultCapacity slots rather than an empty array, so Capacity then reads 16, not
				// 0.
				if(capacity == 0) {
					Items = new IMaterial[DefaultCapacity];
					return;
				}
				IMaterial[] newItems = new IMaterial[capacity];
				// Only the first Count slots are copied; callers must never ask for less than
				// Count, which the Capacity setter enforces.
				Array.Copy(Items, newItems, Count);
				Items = newItems;
			}
		}
	}
}
