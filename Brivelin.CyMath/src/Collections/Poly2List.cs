/*
 * Holds an ordered, growable list of Poly2 polygons in an array that doubles on demand, and adds
 * bulk geometry operations over the whole list. Storage lives in a nested Data object that the
 * list, its enumerators and any read-only view share, so a change made through one is seen by all.
 * An optional uniqueness mode compares by reference and is checked on adds, inserts and
 * assignments. The geometry helpers that delete polygons build a removal list first and delete
 * afterwards, because the enumerator throws once Count changes; CombinePolygons likewise stages
 * its merged results and applies them only after both scans finish.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing.Drawing2D;
using NineRays.Obfuscator;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Math = System.Math;
namespace Brivelin.CyMath.Collections {
/// <summary>
/// Typed contract for the polygon list, redeclaring the IList indexer, Clear and RemoveAt with
/// Poly2 in place of object; Poly2List keeps the object-typed IList members as explicit casts onto
/// these.
/// </summary>
public interface IPoly2List : IPoly2Collection, IList {
		new Poly2 this[int index] {get; set;}
		int Add(Poly2 value);
		void AddRange(Poly2List collection);
		void AddRange(Poly2[] array);
		int BinarySearch(Poly2 value, IComparer comparer);
		int BinarySearch(int index, int count, Poly2 value, IComparer comparer);
		new void Clear();
		bool Contains(Poly2 value);
		Poly2List Copy();
		void CopyTo(Poly2[] array);
		void CopyTo(Poly2[] array, int arrayIndex);
		int IndexOf(Poly2 value);
		void Insert(int index, Poly2 value);
		void Remove(Poly2 value);
		new void RemoveAt(int index);
		void RemoveRange(int index, int count);
		void Reverse();
		void Reverse(int index, int count);
		void Sort();
		void Sort(IComparer comparer);
		void Sort(int index, int count, IComparer comparer);
		Poly2[] ToArray();
		void TrimToSize();
	}
[Serializable]
	public class Poly2List : IPoly2List, ICloneable {
		#region Inner Types
		/// <summary>
		/// Reads the shared Data directly and records Count when created or reset; MoveNext throws
		/// once Count differs, so adds and removes are caught but in-place replacement, Sort or
		/// Reverse are not. Current throws before the first MoveNext and after the end.
		/// </summary>
		[Serializable] private sealed class Enumerator : IPoly2Enumerator, IEnumerator {
			private readonly Poly2List.Data _data; private int _end; private int _index;
			internal Enumerator(Poly2List.Data data) {_data = data; _end = data.Count; _index = -1;}
			public Poly2 Current {get {if ((_index < 0) || (_index >= _data.Count))
						throw new InvalidOperationException("Enumerator is not on a collection element."); return _data.Items[_index];}}
			object IEnumerator.Current {get {return Current;}}
			public bool MoveNext() {if (_end != _data.Count) throw new InvalidOperationException("Enumerator invalidated by modification to collection.");
				return ++_index < _end;}
			public void Reset() {_end = _data.Count; _index = -1;}}
		/// <summary>
		/// Backing store shared by reference: Items may be longer than Count, and only the first
		/// Count slots hold elements; Clear, RemoveAt and RemoveRange set vacated slots to null.
		/// </summary>
		[Serializable, NotObfuscate] private sealed class Data {
			[NotObfuscate] public const int DefaultCapacity = 16;
			[NotObfuscate] public Poly2[] Items;
			[NotObfuscate] public int Count;
			[NotObfuscate] public bool IsUnique;
			/// <summary>
			/// Validates a CopyTo target. An empty list with arrayIndex 0 returns early, so copying
			/// nothing into a zero-length array passes. Otherwise, with Count 5 and an array of
			/// length 8, arrayIndex 3 fits exactly and 4 throws.
			/// </summary>
			public void CheckTargetArray(Array array, int arrayIndex) {if (array == null) throw new BaseArgumentNullException("array");
				if (array.Rank > 1) throw new BaseArgumentException("Argument cannot be multidimensional.", "array");
				if ((arrayIndex == 0) && (Count == 0)) return;
				if (arrayIndex < 0) throw new BaseArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.");
				if (arrayIndex >= array.Length) throw new BaseArgumentException("Argument must be less than array length.", "arrayIndex");
				if (Count > (array.Length - arrayIndex)) throw new BaseArgumentException("Argument section must be large enough for collection.", "array");}
			/// <summary>
			/// Grows to double the current length, or to DefaultCapacity from a zero-length array,
			/// but never below minimum: with 16 slots and 17 needed the array becomes 32; with 16
			/// slots, Count 10 and 40 items added at once it becomes 50.
			/// </summary>
			public void EnsureCapacity(int minimum) {var capacity = Items.Length == 0 ? DefaultCapacity : Items.Length * 2;
				if (capacity < minimum) {capacity = minimum;} SetCapacity(capacity);}
			/// <summary>
			/// Copies the first Count items into a new array of exactly capacity, so callers must
			/// pass at least Count. A request for zero allocates DefaultCapacity slots instead, so
			/// trimming an empty list leaves 16 slots.
			/// </summary>
			public void SetCapacity(int capacity) {if (capacity == Items.Length) {return;}
				if (capacity == 0) {Items = new Poly2[Data.DefaultCapacity]; return;}
				var destinationArray = new Poly2[capacity]; Array.Copy(Items, destinationArray, Count); Items = destinationArray;}}
		/// <summary>
		/// Read-only view over the same Data as the list it wraps: mutating members throw, but
		/// changes made through the original list stay visible here. Remove is not overridden but
		/// reaches RemoveAt, which throws when the value is found.
		/// </summary>
		private sealed class ReadOnlyPoly2List : Poly2List {
			public ReadOnlyPoly2List(Data data) : base(data) {}
			public override int Capacity {get {return base.Capacity;} set {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}}
			public override bool IsFixedSize {get {return true;}}
			public override bool IsReadOnly {get {return true;}}
			public override bool IsUnique {get {return base.IsUnique;} set {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}}
			public override Poly2 this[int index] {get {return base[index];} set {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}}
			public override int Add(Poly2 value) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void AddRange(Poly2List collection) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void AddRange(Poly2[] array) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void Clear() {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			/// <summary>
			/// The base Clone makes an independent shallow copy; wrapping that copy's Data keeps
			/// the clone read-only while detaching it from the source.
			/// </summary>
			public override object Clone() {var clone = (Poly2List) base.Clone(); return new ReadOnlyPoly2List(clone._data);}
			public override void Insert(int index, Poly2 value) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void RemoveAt(int index) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void RemoveRange(int index, int count) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void Reverse() {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void Reverse(int index, int count) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void Sort() {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void Sort(IComparer comparer) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void Sort(int index, int count, IComparer comparer) {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}
			public override void TrimToSize() {throw new BaseNotSupportedException("Read-only collections cannot be modified.");}}
		#endregion
		#region Private stuff
		/// <summary>
		/// Caller-owned value; it is not serialized, and neither Clone nor Copy carries it over.
		/// </summary>
		[NonSerialized] private object _tag;
		[NotObfuscate] private readonly Data _data;
		/// <summary>
		/// Lets the read-only view share an existing Data instead of allocating its own.
		/// </summary>
		private Poly2List(Data data) {_data = data;}
		/// <summary>
		/// Appends the first count entries of items. In unique mode, each new item is checked
		/// against the existing elements and against earlier items of the same batch before
		/// anything is copied, so a duplicate throws and leaves the list unchanged. Capacity grows
		/// at most once per batch.
		/// </summary>
		private void AddItems(Poly2[] items, int count) {if (count == 0) return;
			if (_data.IsUnique) {for (int i = 0; i < count; i++) {CheckUnique(items[i]);
					for (int j = 0; j < i; j++) {if (ReferenceEquals(items[j], items[i])) throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");}}}
			if((_data.Count + count) > _data.Items.Length) {_data.EnsureCapacity(_data.Count + count);}
			Array.Copy(items, 0, _data.Items, _data.Count, count); _data.Count += count;}
		/// <summary>
		/// Scans from the end down to index 1: IndexOf returns the first reference match, so a
		/// result below i means an earlier slot holds the same instance. Index 0 needs no check,
		/// because any duplicate of it is found at the later position.
		/// </summary>
		private void CheckUnique() {var items = _data.Items;
			for (var i = _data.Count - 1; i > 0; i--) {
				if (IndexOf(items[i]) < i) {
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");}}}
		private void CheckUnique(Poly2 value) {if (IndexOf(value) >= 0)throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");}
		/// <summary>
		/// Used when replacing a slot: finding the value at index itself is allowed, so writing the
		/// same instance back to its own position does not throw.
		/// </summary>
		private void CheckUnique(Poly2 value, int index) {var found = IndexOf(value);
			if ((found >= 0) && (found != index)) {throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");}}
		#endregion

		#region Properties
		/// <summary>
		/// Setting below Count throws; setting to Count trims, and setting zero on an empty list
		/// still yields DefaultCapacity slots through SetCapacity.
		/// </summary>
		public virtual int Capacity {get {return _data.Items.Length;} set {if (value < _data.Count) {throw new BaseArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count.");} _data.SetCapacity(value);}}
		public int Count {get {return _data.Count;}}
		public virtual bool IsFixedSize {get {return false;}}
		public virtual bool IsReadOnly {get {return false;}}
		public bool IsSynchronized {get {return false;}}
		/// <summary>
		/// Turning the mode on first verifies the current contents, and a duplicate throws before
		/// the flag changes; turning it off needs no check.
		/// </summary>
		public virtual bool IsUnique {get {return _data.IsUnique;} set {if (value == _data.IsUnique) {return;} if (value) {CheckUnique();} _data.IsUnique = value;}}
		public virtual Poly2 this[int index] {get {if (index < 0) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");}
				if (index >= _data.Count) {throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");} return _data.Items[index];}
			set {if (index < 0) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");}
				if (index >= _data.Count) {throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");}
				if (_data.IsUnique) {CheckUnique(value, index);} _data.Items[index] = value;}}
		object IList.this[int index] {get {return this[index];} set {this[index] = (Poly2) value;}}
		/// <summary>
		/// Returns the shared Data, so the list and any read-only view over it lock the same
		/// object; the list itself takes no locks.
		/// </summary>
		public object SyncRoot {get {return _data;}}
		public object Tag { get { return _tag; } set { _tag = value; } }
		#endregion

		#region Construction and destruction
		/// <summary>
		/// Starts with DefaultCapacity slots and uniqueness off.
		/// </summary>
		public Poly2List() {_data = new Data(); _data.Items = new Poly2[Data.DefaultCapacity];}
		public Poly2List(int capacity) {if (capacity < 0) {throw new BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");} _data = new Data(); _data.Items = new Poly2[capacity];}
		/// <summary>
		/// Sizes the new array to exactly the source Count. Uniqueness starts off, so AddItems
		/// copies without checks and the source's IsUnique is not inherited. An empty source gives
		/// a zero-length array, which first grows to DefaultCapacity.
		/// </summary>
		public Poly2List(Poly2List collection) {if (collection == null) {throw new BaseArgumentNullException("collection");}
			_data = new Data(); _data.Items = new Poly2[collection.Count]; AddItems(collection._data.Items, collection.Count);}
		public Poly2List(Poly2[] array) {if (array == null) {throw new BaseArgumentNullException("array");}
			_data = new Data(); _data.Items = new Poly2[array.Length]; AddItems(array, array.Length);}
		public Poly2List(Poly3List poly3List) {
			if (poly3List == null) { throw new BaseArgumentNullException("poly3List"); }
			_data = new Data(); _data.Items = new Poly2[poly3List.Count];
			// Each Poly3 becomes a new Poly2 through its converting constructor; Items is presized
			// to the source Count, so these adds do not regrow the array.
			foreach (var poly3 in poly3List) {Add(new Poly2(poly3));}
		}
		/// <summary>
		/// Returns a view, not a copy: it shares the collection's Data.
		/// </summary>
		public static Poly2List ReadOnly(Poly2List collection) {if (collection == null) {throw new BaseArgumentNullException("collection");} return new ReadOnlyPoly2List(collection._data);}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the old Count as the new element's index. A full array grows through
		/// EnsureCapacity, so the sixteenth add to a default list fits and the seventeenth doubles
		/// it to 32.
		/// </summary>
		public virtual int Add(Poly2 value) {
			if (_data.IsUnique) {CheckUnique(value);} var count = _data.Count;
			if (count == _data.Items.Length) {_data.EnsureCapacity(count + 1);}
			_data.Items[count] = value;
			return _data.Count++;}
		int IList.Add(object value) {return Add((Poly2) value);}

		public virtual void AddRange(Poly2List collection) {if (collection == null) 
			{throw new BaseArgumentNullException("collection");}  AddItems(collection._data.Items, collection.Count);}
		public virtual void AddRange(Poly2[] array) {if (array == null) {throw new BaseArgumentNullException("array");} AddItems(array, array.Length);}
		/// <summary>
		/// Searches only the first Count slots; the list must already be sorted with the same
		/// comparer. A miss returns the bitwise complement of the insertion point, as
		/// Array.BinarySearch does.
		/// </summary>
		public int BinarySearch(Poly2 value, IComparer comparer) {return Array.BinarySearch(_data.Items, 0, _data.Count, value, comparer);}
		public int BinarySearch(int index, int count, Poly2 value, IComparer comparer) {
			if (index < 0) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");}
			if (count < 0) {throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");}
			if ((index + count) > _data.Count) {throw new BaseArgumentException("Arguments denote invalid range of elements.");}
			return Array.BinarySearch(_data.Items, index, count, value, comparer);}
		/// <summary>
		/// Nulls the used slots so the array drops its references but keeps its capacity.
		/// </summary>
		public virtual void Clear() {if (_data.Count == 0) return;
			Array.Clear(_data.Items, 0, _data.Count); _data.Count = 0;}
		/// <summary>
		/// Shallow copy: the new list holds the same Poly2 instances, keeps the uniqueness flag,
		/// and has capacity equal to Count.
		/// </summary>
		public virtual object Clone() {var clone = new Poly2List(_data.Count);
			Array.Copy(_data.Items, 0, clone._data.Items, 0, _data.Count);
			clone._data.Count = _data.Count; clone._data.IsUnique = _data.IsUnique; return clone;}
		public bool Contains(Poly2 value) {return IndexOf(value) >= 0;}
		bool IList.Contains(object value) {return Contains((Poly2) value);}
		/// <summary>
		/// Deep copy: each non-null element is replaced by its Clone, and null entries stay null.
		/// The new list starts with uniqueness off, whatever the source had.
		/// </summary>
		public Poly2List Copy() {var count = _data.Count; var copy = new Poly2List(count);
			var sourceItems = _data.Items ; var targetItems = copy._data.Items ;
			for (var n=0; n<count; n++) {if (sourceItems[n] != null) {targetItems[n] = (Poly2)sourceItems[n].Clone();}}
			copy._data.Count = count; return copy;}
		public void CopyTo(Poly2[] array) {((ICollection) this).CopyTo(array, 0);}
		public void CopyTo(Poly2[] array, int arrayIndex) {((ICollection) this).CopyTo(array, arrayIndex);}
		/// <summary>
		/// Shared path for both typed CopyTo overloads and ICollection; only the first Count items
		/// are written.
		/// </summary>
		void ICollection.CopyTo(Array array, int arrayIndex) {_data.CheckTargetArray(array, arrayIndex);
			Array.Copy(_data.Items, 0, array, arrayIndex, _data.Count);}
		public IPoly2Enumerator GetEnumerator() {return new Enumerator(_data);}
		IEnumerator IEnumerable.GetEnumerator() {return (IEnumerator) GetEnumerator();}
		/// <summary>
		/// Matches by reference only, so two polygons with identical points are distinct here; a
		/// null value finds the first null slot.
		/// </summary>
		public int IndexOf(Poly2 value) {var count = _data.Count; var items = _data.Items;
			if ((object) value == null) {for (var i = 0; i < count; i++) {if ((object) items[i] == null) {return i;}} return -1;}
			for (var j = 0; j < count; j++) {if (ReferenceEquals(value, items[j])) {return j;}} return -1;}
		int IList.IndexOf(object value) {return IndexOf((Poly2) value);}
		/// <summary>
		/// Unique mode rejects any existing occurrence of value. Items from index onward shift up
		/// one slot; index equal to Count appends, so inserting at 3 into a list of 3 moves
		/// nothing.
		/// </summary>
		public virtual void Insert(int index, Poly2 value) {var count = _data.Count;
			if (index < 0) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");}
			if (index > count) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot exceed Count.");}
			if (_data.IsUnique) {CheckUnique(value);}
			if (count == _data.Items.Length) {_data.EnsureCapacity(count + 1);}
			if (index < count) {Array.Copy(_data.Items, index, _data.Items, index + 1, count - index);}
			_data.Items[index] = value; _data.Count++;}
		void IList.Insert(int index, object value) {Insert(index, (Poly2) value);}
		/// <summary>
		/// Removes only the first reference match and does nothing when value is absent.
		/// </summary>
		public void Remove(Poly2 value) {var index = IndexOf(value); if (index >= 0) {RemoveAt(index);}}
		void IList.Remove(object value) {Remove((Poly2) value);}
		public virtual void RemoveAt(int index) {
			if (index < 0) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");}
			if (index >= _data.Count) {throw new BaseArgumentOutOfRangeException("index", index, "Argument must be less than Count.");}
			// Count is decremented first, so sB is the old last index; the tail shifts down one
			// and that freed last slot is set to null.
			var sB = --_data.Count; var items = _data.Items; 
			if (index < sB) {Array.Copy(items, index + 1, items, index, sB - index);}
			items[sB] = null;}
		public virtual void RemoveRange(int index, int count) {
			if (index < 0) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");}
			if (count < 0) {throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");}
			if ((index + count) > _data.Count) {throw new BaseArgumentException("Arguments denote invalid range of elements.");}
			if (count == 0) {return;}
			// With Count 10, index 2 and count 3, Count becomes 7, items 5 to 9 move to 2 to 6,
			// and slots 7 to 9 are cleared.
			_data.Count -= count;
			if (index < _data.Count) {Array.Copy(_data.Items, index + count, _data.Items, index, _data.Count - index);}
			Array.Clear(_data.Items, _data.Count, count);}
		public virtual void Reverse() {if (_data.Count > 1) {Array.Reverse(_data.Items, 0, _data.Count);}}
		public virtual void Reverse(int index, int count) {
			if (index < 0) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");}
			if (count < 0) {throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");}
			if ((index + count) > _data.Count) {throw new BaseArgumentException("Arguments denote invalid range of elements.");}
			if ((count > 1) && (_data.Count > 1)) {Array.Reverse(_data.Items, index, count);}}
		/// <summary>
		/// Without a comparer, Array.Sort relies on the elements' own IComparable implementation.
		/// </summary>
		public virtual void Sort() {if (_data.Count > 1) {Array.Sort(_data.Items, 0, _data.Count);}}
		public virtual void Sort(IComparer comparer) {if (_data.Count > 1) {Array.Sort(_data.Items, 0, _data.Count, comparer);}}
		public virtual void Sort(int index, int count, IComparer comparer) {
			if (index < 0) {throw new BaseArgumentOutOfRangeException("index", index, "Argument cannot be negative.");}
			if (count < 0) {throw new BaseArgumentOutOfRangeException("count", count, "Argument cannot be negative.");}
			if ((index + count) > _data.Count) {throw new BaseArgumentException("Arguments denote invalid range of elements.");}
			if ((count > 1) && (_data.Count > 1)) {Array.Sort(_data.Items, index, count, comparer);}}
		public Poly2[] ToArray() {var destinationArray = new Poly2[_data.Count];
			Array.Copy(_data.Items, destinationArray, _data.Count); return destinationArray;}
		public virtual void TrimToSize() {_data.SetCapacity(_data.Count);}
		
		/// <summary>
		/// Folds every point of every polygon into running minimum and maximum corners. On an empty
		/// list, or one whose polygons have no points, min stays at double.MaxValue and max at
		/// double.MinValue.
		/// </summary>
		public BBox2 GetBBox() {
			Vector2 min = new Vector2(double.MaxValue, double.MaxValue);
			Vector2 max = new Vector2(double.MinValue, double.MinValue);
			foreach (var poly2 in this) {
				foreach (var point in poly2.Points) {
					min.x = Util.Min(min.x, point.x);
					min.y = Util.Min(min.y, point.y);
					max.x = Util.Max(max.x, point.x);
					max.y = Util.Max(max.y, point.y);
				}
			}
			return new BBox2(min, max);
		}
		public void Rotate(Vector2 center, double angle) {
			foreach (var poly2 in this) { poly2.Rotate(center, angle); }
		}
		public void Translate(Vector2 translation) {
			foreach (var poly2 in this) { poly2.Translate(translation); }
		}
		public void Transform(Matrix4 matrix) {
			foreach (var poly2 in this) { poly2.Transform(matrix); }
		}

		/// <summary>
		/// Pools the points of all polygons into one Vector2List and hands it to Poly2.ConvexHull,
		/// so the result covers the whole list.
		/// </summary>
		public Poly2 ConvexHull() {
			var list = new Vector2List();
			foreach (var poly2 in this) { list.AddRange(poly2.Points); }
			return Poly2.ConvexHull(list);
		}
		/// <summary>
		/// Collects the polygons to drop first and removes them afterwards, since removing inside a
		/// foreach would change Count and make the enumerator throw.
		/// </summary>
		public void RemoveInvalidPolygons() {
			var list = new Poly2List();
			for (int i = 0; i < this.Count; i++) {
				if (!this[i].IsValid)
					list.Add(this[i]);
			}
			foreach (var poly2 in list) { this.Remove(poly2); }
		}
		/// <summary>
		/// Skips open polygons when onlyIfClosed is set, and drops those whose Area Util.NearZero
		/// accepts.
		/// </summary>
		public void RemoveEmptyPolygons(bool onlyIfClosed) {
			var list = new Poly2List();
			for (int i = 0; i < this.Count; i++) {
				if (onlyIfClosed && !this[i].Closed) { continue; }
				if (Util.NearZero(this[i].Area))
					list.Add(this[i]);
			}
			foreach (var poly2 in list) { this.Remove(poly2); }
		}
		/// <summary>
		/// Drops polygons whose Area is strictly below minArea; a polygon with exactly minArea
		/// stays.
		/// </summary>
		public void RemoveSmallPolygons(bool onlyIfClosed, double minArea) {
			var list = new Poly2List();
			for (int i = 0; i < this.Count; i++) {
				if (onlyIfClosed && !this[i].Closed) { continue; }
				if (this[i].Area < minArea)
					list.Add(this[i]);
			}
			foreach (var poly2 in list) { this.Remove(poly2); }
		}
		public void RemoveUnnecessaryPoints() {
			foreach (var poly2 in this) { poly2.RemoveUnnecessaryPoints(); }
		}
		/// <summary>
		/// Merges pairs of polygons that share an edge into one closed polygon. Every polygon first
		/// takes the winding of the first one and caches its edge list in Tag, overwriting any
		/// earlier Tag. Each polygon A pairs with the first other unconsumed polygon B that has an
		/// edge NearEqual to one of A's; both are marked for removal and the merged result is
		/// staged. Each polygon joins at most one merge per call, and merged results can only merge
		/// again in a later call.
		/// </summary>
		public void CombinePolygons() {
			if (this.Count == 0) {return;}
			var rule = this[0].Winding;
			foreach (var poly2 in this) { poly2.Winding = rule; poly2.Tag = poly2.GetEdges(); }
			Poly2List polysToRemove = null;
			Poly2List polysToAdd = null;
			foreach (var poly2A in this) {
				// A polygon already consumed by an earlier merge is not used again as either
				// partner.
				if (polysToRemove != null && polysToRemove.Contains(poly2A)) {continue;}
				foreach (var poly2B in this) {
					if(ReferenceEquals(poly2A, poly2B)) {continue;}//same
					if (polysToRemove != null && polysToRemove.Contains(poly2B)) {continue;}
					var edgesA = poly2A.Tag as Line2List; var edgesB = poly2B.Tag as Line2List;
					if (edgesA == null || edgesB == null) {continue;} Line2 edge = null;
					foreach (var edgeA in edgesA) { 
						foreach (var edgeB in edgesB) { 
							if (edgeA.NearEqual(edgeB, true)) {
								edge = edgeA; break;
							}
						}
						if (edge != null) { break; }
					}
					if (edge == null) {continue;}
					
					var poly2C = new Poly2(); poly2C.Closed = true;
					// Locate the shared edge's endpoints in both polygons; these indexes decide
					// where each point sequence is read from.
					var A1 = poly2A.Points.IndexOf(edge.p1, true); 
					var A2 = poly2A.Points.IndexOf(edge.p2, true); 
					var B1 = poly2B.Points.IndexOf(edge.p1, true); 
					var B2 = poly2B.Points.IndexOf(edge.p2, true); 
					// A's start index is the edge's second endpoint when it follows the first, or
					// when the edge wraps from the last point back to index 0; otherwise it is the
					// first endpoint. For a four-point A with p1 at 3 and p2 at 0, the wrap case
					// picks 0; with p1 at 2 and p2 at 1, it picks 2.
					if (A2 > A1 || A2 == 0 && A1 == poly2A.Points.Count - 1) {poly2C.Points.AddRange(poly2A.Points, A2); } 
					else {
						poly2C.Points.AddRange(poly2A.Points, A1); 
					}
					if (B2 > B1 || B2 == 0 && B1 == poly2B.Points.Count - 1) {poly2C.Points.AddRange(poly2B.Points, B2); } 
					else {
						poly2C.Points.AddRange(poly2B.Points, B1); 
					}
					// Tidies the joined point sequence and restores the shared winding before the
					// result is staged.
					poly2C.RemoveUnnecessaryPoints();
					poly2C.Winding = rule;
					if (polysToAdd == null) {polysToAdd = new Poly2List();}
					polysToAdd.Add(poly2C);
					
					if (polysToRemove == null) {polysToRemove = new Poly2List();}
					polysToRemove.Add(poly2A);
					polysToRemove.Add(poly2B);
					break;
					
				}
			}
			// Applies the staged changes: each consumed polygon is removed by reference, and the
			// merged polygons are appended at the end.
			if (polysToRemove != null && polysToAdd != null) {
				foreach (var poly2 in polysToRemove) { this.Remove(poly2); }
				this.AddRange(polysToAdd);
			}
		}
		
		/// <summary>
		/// Makes this list match source element by element while keeping existing Poly2 instances
		/// where counts overlap. Extra items are removed from the end, overlapping polygons take
		/// their values in place, and further source polygons are appended as new copies. With 5
		/// here and 3 in source, items 3 and 4 are removed and 0 to 2 are overwritten.
		/// </summary>
		public void CopyValuesFrom(Poly2List source) {
			if (source == null) { throw new BaseArgumentNullException("source"); }
			if (this.Count > source.Count) {
				this.RemoveRange(source.Count, this.Count - source.Count);
			}
			for (int i = 0; i < source.Count; i++) {
				if (i < this.Count) {
					this[i].CopyValuesFrom(source[i]);
				} else {
					this.Add(new Poly2(source[i]));
				}
			}
		}
		/// <summary>
		/// Runs the copy from the target's side, so the target keeps its own instances where counts
		/// overlap.
		/// </summary>
		public void CopyValuesTo(Poly2List target) {
			if (target == null) { throw new BaseArgumentNullException("target"); }
			target.CopyValuesFrom(this);
		}
		#endregion
	}
}
