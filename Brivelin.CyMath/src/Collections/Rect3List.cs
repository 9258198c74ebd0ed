/*
 * Keeps a growable list of Rect3 references in an array whose first Count slots hold the elements,
 * and offers both typed members and the non-generic IList ones, which cast and forward to the
 * typed ones. All storage lives in a nested Data object. The list, its enumerators and any
 * read-only wrapper made by ReadOnly hold the same Data, so changes made through the list show up
 * in all of them. An optional IsUnique mode rejects elements already present, comparing by
 * reference. The array doubles when it fills, and an enumerator fails once Count changes after it
 * was created or reset.
 */
using System;
using System.Collections;
using NineRays.Obfuscator;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Collections {
	[Serializable]
	public class Rect3List: IRect3List, IRect3Collection, IList, ICollection, IEnumerable, ICloneable {
		/// <summary>
		/// Holds the array, the count and the uniqueness flag; every member reads and writes state
		/// only through this object, which is what lets a wrapper share it.
		/// </summary>
		[NotObfuscate] private readonly Data _data;
		/// <summary>
		/// Adopts an existing Data without copying, so the new list and the creator of that Data
		/// see the same elements; _ReadOnly relies on this.
		/// </summary>
		private Rect3List(Data a) { _data = a; }
		public Rect3List() {
			_data = new Data();
			_data.Items = new Rect3[Data.DefaultCapacity];
		}
		/// <summary>
		/// A capacity of zero gives an empty array, which the first Add then grows to
		/// DefaultCapacity through EnsureCapacity.
		/// </summary>
		public Rect3List(int capacity) {
			if (capacity < 0) { throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."); }
			_data = new Data();
			_data.Items = new Rect3[capacity];
		}
		/// <summary>
		/// Only the first Count slots of the source array are copied, and the new Data starts with
		/// IsUnique false, so no duplicate check runs here.
		/// </summary>
		public Rect3List(Rect3List collection) {
			if (collection == null) { throw new BaseArgumentNullException("collection"); }
			_data = new Data();
			_data.Items = new Rect3[collection.Count];
			__AddItems(collection._data.Items, collection.Count);
		}
		public Rect3List(Rect3[] array) {
			if (array == null) { throw new BaseArgumentNullException("array"); }
			_data = new Data();
			_data.Items = new Rect3[array.Length];
			__AddItems(array, array.Length);
		}
		public virtual Int32 Capacity {
			get { return _data.Items.Length; }
			set {
				// Values below Count are refused so that SetCapacity never drops filled slots.
				if (value < _data.Count) { throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."); }
				_data.SetCapacity(value);
			}
		}
		public Int32 Count { get { return _data.Count; } }
		public virtual Boolean IsFixedSize { get { return false; } }
		public virtual Boolean IsReadOnly { get { return false; } }
		public Boolean IsSynchronized { get { return false; } }
		public virtual Boolean IsUnique {
			get { return _data.IsUnique; }
			set {
				if (value == _data.IsUnique) { return; }
				// The whole list is checked before the flag is set, so when duplicates exist this
				// throws and IsUnique stays false.
				if (value) { __CheckDuplicate(); }
				_data.IsUnique = value;
			}
		}
		public virtual Rect3 this[Int32 index] {
			get {
				if (index < 0) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative."); }
				if (index >= _data.Count) { throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count."); }
				return _data.Items[index];
			}
			set {
				if (index < 0) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative."); }
				if (index >= _data.Count) { throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count."); }
				// The match at the same index is allowed, so writing back the element already
				// stored there does not throw.
				if (_data.IsUnique) { __CheckDuplicate(value, index); }
				_data.Items[index] = value;
			}
		}
		Object IList.this[Int32 index] {
			get { return this[index]; }
			set { this[index] = (Rect3)value; }
		}
		/// <summary>
		/// Returns the shared Data, so a list and a read-only wrapper over it give the same lock
		/// object.
		/// </summary>
		public Object SyncRoot { get { return _data; } }
		/// <summary>
		/// Sums the Area of each element in enumeration order; an empty list gives 0.
		/// </summary>
		public Double Area {
			get {
				Double area = 0;
				foreach(var i in this) { area += i.Area; }
				return area;
			}
		}
		public virtual Int32 Add(Rect3 value) {
			if (_data.IsUnique) { __CheckDuplicate(value); }
			Int32 index = _data.Count;
			if (index == _data.Items.Length) { _data.EnsureCapacity(index + 1); }
			_data.Items[index] = value;
			// The post-increment returns the old Count, which is the slot just filled; with Count
			// 3 the item goes to slot 3, Count becomes 4 and 3 is returned.
			return _data.Count++;
		}
		Int32 IList.Add(Object value) {
			return Add((Rect3)value);
		}
		public virtual void AddRange(Rect3List collection) {
			if (collection == null) { throw new BaseArgumentNullException("collection"); }
			__AddItems(collection._data.Items, collection.Count);
		}
		public virtual void AddRange(Rect3[] array) {
			if (array == null) { throw new BaseArgumentNullException("array"); }
			__AddItems(array, array.Length);
		}
		/// <summary>
		/// Searches only the filled prefix; the result is meaningful only when that range is sorted
		/// by the same comparer.
		/// </summary>
		public Int32 BinarySearch(Rect3 value, IComparer comparer) {
			return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);
		}
		public Int32 BinarySearch(Int32 index, Int32 count, Rect3 value, IComparer comparer) {
			if (index < 0) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative."); }
			if (count < 0) { throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative."); }
			if (index + count > _data.Count) { throw new BaseArgumentException("Arguments denote invalid range of elements."); }
			return Array.BinarySearch(_data.Items, index, count, value, comparer);
		}
		public virtual void Clear() {
			if (_data.Count == 0) { return; }
			// Nulls the used slots so the list drops its references, while the array and its
			// capacity are kept.
			Array.Clear(_data.Items, 0, _data.Count);
			_data.Count = 0;
		}
		/// <summary>
		/// Shallow copy: the clone's array is sized to Count and holds the same references, and
		/// IsUnique is carried over.
		/// </summary>
		public virtual Object Clone() {
			Rect3List clone = new Rect3List(_data.Count);
			Array.Copy(_data.Items, 0, clone._data.Items, 0, _data.Count);
			clone._data.Count = _data.Count;
			clone._data.IsUnique = _data.IsUnique;
			return clone;
		}
		public Boolean Contains(Rect3 value) {
			return IndexOf(value) >= 0;
		}
		Boolean IList.Contains(Object value) {
			return Contains((Rect3)value);
		}
		/// <summary>
		/// Unlike Clone, each non-null element is replaced by the result of its own Clone, null
		/// slots stay null, and IsUnique is left at its default.
		/// </summary>
		public Rect3List Copy() {
			Int32 count = _data.Count;
			Rect3List copy = new Rect3List(count);
			Rect3[] srcItems = _data.Items, dstItems = copy._data.Items;
			for(Int32 i = 0; i < count; ++i) {
				if (srcItems[i] != null) { dstItems[i] = (Rect3)srcItems[i].Clone(); }
			}
			copy._data.Count = count;
			return copy;
		}
		public void CopyTo(Rect3[] array) {
			((ICollection)this).CopyTo(array, 0);
		}
		public void CopyTo(Rect3[] array, Int32 arrayIndex) {
			((ICollection)this).CopyTo(array, arrayIndex);
		}
		/// <summary>
		/// Copies only the filled prefix; CheckTargetArray enforces the bounds first, so nothing is
		/// written when the target is too small.
		/// </summary>
		void ICollection.CopyTo(Array array, Int32 arrayIndex) {
			_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);
		}
		public IRect3Enumerator GetEnumerator() {
			return new _Enumerator(_data);
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return (IEnumerator)GetEnumerator();
		}
		/// <summary>
		/// Matches by reference, not by any equality the element type might define, and returns the
		/// first match; a null value finds the first null slot.
		/// </summary>
		public Int32 IndexOf(Rect3 value) {
			Int32 count = _data.Count;
			var items = _data.Items;
			if (value == null) {
				for(Int32 i = 0; i < count; ++i) {
					if (items[i] == null) { return i; }
				}
				return -1;
			}
			for(Int32 i = 0; i < count; ++i) {
				if ((Object)value == (Object)items[i]) { return i; }
			}
			return -1;
		}
		Int32 IList.IndexOf(Object value) {
			return IndexOf((Rect3)value);
		}
		/// <summary>
		/// Index may equal Count, which appends.
		/// </summary>
		public virtual void Insert(Int32 index, Rect3 value) {
			Int32 count = _data.Count;
			if (index < 0) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative."); }
			if (index > count) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."); }
			if (_data.IsUnique) { __CheckDuplicate(value); }
			if (count == _data.Items.Length) { _data.EnsureCapacity(count + 1); }
			// Shifts the tail right by one before writing; with Count 5 and index 2, slots 2 to 4
			// move to 3 to 5, then slot 2 takes the value.
			if (index < count) { Array.Copy(_data.Items, index, _data.Items, index + 1, count - index); }
			_data.Items[index] = value;
			_data.Count++;
		}
		void IList.Insert(Int32 index, Object value) {
			Insert(index, (Rect3)value);
		}
		/// <summary>
		/// The wrapper shares the source's Data, so later changes to the source show through it,
		/// while its own mutators throw.
		/// </summary>
		public static Rect3List ReadOnly(Rect3List collection) {
			if (collection == null) { throw new BaseArgumentNullException("collection"); }
			return new _ReadOnly(collection._data);
		}
		/// <summary>
		/// Finds the first reference match and goes through the virtual RemoveAt, so on a read-only
		/// wrapper this throws only when the value is present.
		/// </summary>
		public void Remove(Rect3 value) {
			var index = IndexOf(value);
			if (index >= 0) { RemoveAt(index); }
		}
		void IList.Remove(Object value) {
			Remove((Rect3)value);
		}
		public virtual void RemoveAt(Int32 index) {
			if (index < 0) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative."); }
			if (index >= _data.Count) { throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count."); }
			// Count is lowered first so index2 is the last used slot; with Count 5 and index 1,
			// slots 2 to 4 move down to 1 to 3 and slot 4 is nulled.
			Int32 index2 = --_data.Count;
			Rect3[] items = _data.Items;
			if (index < index2) { Array.Copy(items, index + 1, items, index, index2 - index); }
			items[index2] = null;
		}
		public virtual void RemoveRange(Int32 index, Int32 count) {
			if (index < 0) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative."); }
			if (count < 0) { throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative."); }
			if (index + count > _data.Count) { throw new BaseArgumentException("Arguments denote invalid range of elements."); }
			if (count == 0) { return; }
			// With Count 10, index 2 and count 3, Count becomes 7, slots 5 to 9 move to 2 to 6,
			// and slots 7 to 9 are cleared.
			_data.Count -= count;
			if (index < _data.Count) { Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index); }
			Array.Clear(_data.Items, _data.Count, count);
		}
		public virtual void Reverse() {
			if (_data.Count > 1) { Array.Reverse(_data.Items, 0, _data.Count); }
		}
		public virtual void Reverse(Int32 index, Int32 count) {
			if (index < 0) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative."); }
			if (count < 0) { throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative."); }
			if (index + count > _data.Count) { throw new BaseArgumentException("Arguments denote invalid range of elements."); }
			// A range of zero or one element needs no work, so the array call is skipped.
			if (count > 1 && _data.Count > 1) { Array.Reverse(_data.Items, index, count); }
		}
		public virtual void Sort() {
			// Sorts only the filled prefix with the default comparer for Rect3.
			if (_data.Count > 1) { Array.Sort<Rect3>(_data.Items, 0, _data.Count); }
		}
		public virtual void Sort(IComparer comparer) {
			if (_data.Count > 1) { Array.Sort(_data.Items, 0, _data.Count, comparer); }
		}
		public virtual void Sort(Int32 index, Int32 count, IComparer comparer) {
			if (index < 0) { throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative."); }
			if (count < 0) { throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative."); }
			if (index + count > _data.Count) { throw new BaseArgumentException("Arguments denote invalid range of elements."); }
			if (count > 1 && _data.Count > 1) { Array.Sort(_data.Items, index, count, comparer); }
		}
		/// <summary>
		/// The result has exactly Count slots, and later changes to the list do not touch it.
		/// </summary>
		public Rect3[] ToArray() {
			Rect3[] array = new Rect3[_data.Count];
			Array.Copy(_data.Items, array, _data.Count);
			return array;
		}
		public virtual void TrimToSize() {
			_data.SetCapacity(_data.Count);
		}
		/// <summary>
		/// Shared by the copying constructors and both AddRange overloads; only the first
		/// givenCount slots of a are used, since a may be another list's backing array with unused
		/// slots.
		/// </summary>
		private void __AddItems(Rect3[] a, Int32 givenCount) {
			if (givenCount == 0) { return; }
			// Each incoming item is checked against the items already in the list and against the
			// earlier incoming items before anything is copied, so a duplicate throws and leaves the
			// list unchanged.
			if (_data.IsUnique) { for(int i = 0; i < givenCount; i++) { __CheckDuplicate(a[i]);
				for(int j = 0; j < i; j++) { if ((Object)a[j] == (Object)a[i]) { throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements."); } } } }
			// Grows once for the whole batch instead of once per item.
			if (_data.Count + givenCount > _data.Items.Length) { _data.EnsureCapacity(_data.Count + givenCount); }
			Array.Copy(a, 0, _data.Items, _data.Count, givenCount);
			_data.Count += givenCount;
		}
		/// <summary>
		/// Works backward from the last element and compares each one's first reference match with
		/// its own position; an earlier match means a duplicate. The first element needs no check.
		/// </summary>
		private void __CheckDuplicate() {
			Rect3[] items = _data.Items;
			for(Int32 i = _data.Count - 1; i > 0; --i) {
				if (IndexOf(items[i]) < i) { throw new InvalidOperationException("Collection cannot contain duplicate elements."); }
			}
		}
		private void __CheckDuplicate(Rect3 item) {
			if (IndexOf(item) >= 0) { throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements."); }
		}
		/// <summary>
		/// Used for indexer writes, where finding the item at the slot being replaced is not a
		/// duplicate.
		/// </summary>
		private void __CheckDuplicate(Rect3 item, Int32 index) {
			Int32 itemIndex = IndexOf(item);
			if (itemIndex >= 0 && itemIndex != index) { throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements."); }
		}
		[Serializable]
		[NotObfuscate] private sealed class Data {
			[NotObfuscate] public const Int32 DefaultCapacity = 16;
			[NotObfuscate] public Rect3[] Items;
			[NotObfuscate] public Int32 Count;
			[NotObfuscate] public Boolean IsUnique;
			/// <summary>
			/// An empty list copied to index 0 returns early, so even a zero-length array is
			/// accepted in that case before the index-versus-length check.
			/// </summary>
			public void CheckTargetArray(Array array, Int32 arrayIndex) {
				if (array == null) { throw new BaseArgumentNullException("array"); }
				if (array.Rank > 1) { throw new BaseArgumentException("Argument cannot be multidimensional.", "array"); }
				if (arrayIndex == 0 && Count == 0) { return; }
				if (arrayIndex < 0) { throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."); }
				if (arrayIndex >= array.Length) { throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex"); }
				if (Count > array.Length - arrayIndex) { throw new BaseArgumentException("Argument section must be large enough for collection.", "array"); }
			}
			public void EnsureCapacity(Int32 minimum) {
				// Doubles the current length, or starts at DefaultCapacity from an empty array,
				// and takes the requested minimum when doubling is not enough; length 16 with
				// Count 10 and 40 more items needs 50, doubling gives 32, so 50 is used.
				Int32 capacity = (Items.Length == 0) ? DefaultCapacity : Items.Length * 2;
				if (capacity < minimum) { capacity = minimum; }
				SetCapacity(capacity);
			}
			public void SetCapacity(Int32 capacity) {
				if (capacity == Items.Length) { return; }
				// A request for zero gives a fresh DefaultCapacity array rather than an empty one,
				// so Capacity then reads 16; Count must already be 0 here, since Capacity and
				// TrimToSize only reach this with Count 0.
				if (capacity == 0) {
					Items = new Rect3[DefaultCapacity];
					return;
				}
				Rect3[] temp = new Rect3[capacity];
				// Copies only the filled prefix into the new array.
				Array.Copy(Items, temp, Count);
				Items = temp;
			}
		}
		[Serializable]
		private sealed class _Enumerator: IRect3Enumerator, IEnumerator {
			private readonly Data _data;
			private Int32 _count;
			private Int32 _pos;
			internal _Enumerator(Data data) {
				_data = data;
				// Snapshots Count so MoveNext can tell that items were added or removed; replacing
				// an element through the indexer leaves Count unchanged and is not noticed.
				_count = data.Count;
				_pos = -1;
			}
			public Rect3 Current {
				get {
					// Before the first MoveNext, _pos is -1, so reading Current throws.
					if (_pos < 0 || _pos >= _data.Count) { throw new InvalidOperationException("Enumerator is not on a collection element."); }
					return _data.Items[_pos];
				}
			}
			Object IEnumerator.Current { get { return Current; } }
			public Boolean MoveNext() {
				if (_count != _data.Count) { throw new InvalidOperationException("Enumerator invalidated by modification to collection."); }
				return (++_pos < _count);
			}
			/// <summary>
			/// Takes a fresh Count snapshot, so an enumerator invalidated by a change can be used
			/// again after Reset.
			/// </summary>
			public void Reset() {
				_count = _data.Count;
				_pos = -1;
			}
		}
		/// <summary>
		/// Blocks every virtual mutator with an exception; reads go to the base class and work on
		/// the shared Data.
		/// </summary>
		private sealed class _ReadOnly: Rect3List {
			public _ReadOnly(Data data) : base(data) { }
			public override Int32 Capacity {
				get { return base.Capacity; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}
			public override Boolean IsFixedSize { get { return true; } }
			public override Boolean IsReadOnly { get { return true; } }
			public override Boolean IsUnique {
				get { return base.IsUnique; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}
			public override Rect3 this[Int32 index] {
				get { return base[index]; }
				set { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			}
			public override Int32 Add(Rect3 value) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void AddRange(Rect3List collection) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void AddRange(Rect3[] array) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void Clear() { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			/// <summary>
			/// Builds a read-only wrapper over a new shallow copy instead of over the same Data, so
			/// later changes to the source do not show in the clone.
			/// </summary>
			public override Object Clone() {
				Rect3List clone = (Rect3List)base.Clone();
				return new _ReadOnly(clone._data);
			}
			public override void Insert(Int32 index, Rect3 value) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void RemoveAt(Int32 index) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void RemoveRange(Int32 index, Int32 count) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void Reverse() { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void Reverse(Int32 index, Int32 count) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void Sort() { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void Sort(IComparer comparer) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void Sort(Int32 index, Int32 count, IComparer comparer) { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
			public override void TrimToSize() { throw new BaseNotSupportedException("Read-only collections cannot be modified."); }
		}
	}
}
