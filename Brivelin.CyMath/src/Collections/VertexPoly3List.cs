namespace Brivelin.CyMath.Collections
{
	using System;
	using System.Collections;
	using Brivelin.CyMath.Geo3D;
	using Brivelin.PrilaZo;

	[Serializable]
#if CY_OBFUSCATE
	[NineRays.Obfuscator.NotObfuscate]
#endif
	public class VertexPoly3List:IVertexPoly3List,IVertexPoly3Collection,IList,ICollection,IEnumerable,ICloneable
	{
#if CY_OBFUSCATE
		[NineRays.Obfuscator.NotObfuscate]
#endif
		private readonly Data _data;

		private VertexPoly3List(Data a)
		{
			_data = a;
		}

		public VertexPoly3List()
		{
			_data = new Data();
			_data.Items = new VertexPoly3[16];
		}

		public VertexPoly3List(int capacity)
		{
			if (capacity < 0)
			{
				throw new BaseArgumentOutOfRangeException("capacity",capacity, "Argument cannot be negative.");
			}
			_data = new Data();
			_data.Items = new VertexPoly3[capacity];
		}

		public VertexPoly3List(VertexPoly3List collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			_data = new Data();
			_data.Items = new VertexPoly3[collection.Count];
			AddRange(collection._data.Items, collection.Count);
		}

		public VertexPoly3List(VertexPoly3[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}
			_data = new Data();
			_data.Items = new VertexPoly3[array.Length];
			AddRange(array, array.Length);
		}

		public virtual Int32 Capacity
		{
			get
			{
				return _data.Items.Length;
			}
			set
			{
				if (value < _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("Capacity",value,"Value cannot be less than Count.");
				}
				_data.SetCapacity(value);
			}
		}

		public Int32 Count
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
				if (value)
				{
					EnsureUnique();
				}
				_data.IsUnique = value;
			}
		}

		public virtual VertexPoly3 this[Int32 index]
		{
			get
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");
				}
				if (index >= _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index",index,"Argument must be less than Count.");
				}
				return _data.Items[index];
			}
			set
			{
				if (index < 0)
				{
					throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");
				}
				if (index >= _data.Count)
				{
					throw new BaseArgumentOutOfRangeException("index",index,"Argument must be less than Count.");
				}
				if (_data.IsUnique)
				{
					EnsureUnique(value,index);
				}
				_data.Items[index] = value;
			}
		}

		Object IList.this[Int32 index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = (VertexPoly3)value;
			}
		}

		public Object SyncRoot
		{
			get
			{
				return _data;
			}
		}

		public virtual Int32 Add(VertexPoly3 value)
		{
			if (_data.IsUnique)
			{
				EnsureUnique(value);
			}
			Int32 count = _data.Count;
			if (count == _data.Items.Length)
			{
				_data.EnsureCapacity(count + 1);
			}
			_data.Items[count] = value;
			return _data.Count++;
		}

		Int32 IList.Add(Object value)
		{
			return Add((VertexPoly3)value);
		}

		public virtual void AddRange(VertexPoly3List collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			AddRange(collection._data.Items,collection.Count);
		}

		public virtual void AddRange(VertexPoly3[] array)
		{
			if (array == null)
			{
				throw new BaseArgumentNullException("array");
			}
			AddRange(array,array.Length);
		}

		private void AddRange(VertexPoly3[] array, Int32 length)
		{
			if (length == 0)
			{
				return;
			}
			if (_data.IsUnique)
			{
				for (int i = 0; i < length; i++)
				{
					EnsureUnique(array[i]);
					for (int j = 0; j < i; j++)
					{
						if ((Object)array[j] == (Object)array[i])
						{
							throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
						}
					}
				}
			}
			if (_data.Count + length > _data.Items.Length)
			{
				_data.EnsureCapacity(_data.Count + length);
			}
			Array.Copy(array,0,_data.Items,_data.Count,length);
			_data.Count += length;
		}

		public Int32 BinarySearch(VertexPoly3 value, IComparer comparer)
		{
			return Array.BinarySearch(_data.Items,0,_data.Count,value,comparer);
		}

		public Int32 BinarySearch(Int32 index, Int32 count, VertexPoly3 value,
			IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",index, "Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count",count, "Argument cannot be negative.");
			}
			if (index + count > _data.Count)
			{
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			return Array.BinarySearch(_data.Items,index,count,value,comparer);
		}

		public virtual void Clear()
		{
			if (_data.Count == 0)
			{
				return;
			}
			Array.Clear(_data.Items,0,_data.Count);
			_data.Count = 0;
		}

		public virtual Object Clone()
		{
			VertexPoly3List collection = new VertexPoly3List(_data.Count);
			Array.Copy(_data.Items,0,collection._data.Items,0,_data.Count);
			collection._data.Count = _data.Count;
			collection._data.IsUnique = _data.IsUnique;
			return collection;
		}

		public Boolean Contains(VertexPoly3 value)
		{
			return IndexOf(value) >= 0;
		}

		Boolean IList.Contains(Object value)
		{
			return Contains((VertexPoly3)value);
		}

		public VertexPoly3List Copy()
		{
			Int32 count = _data.Count;
			VertexPoly3List collection = new VertexPoly3List(count);
			VertexPoly3[] items1 = _data.Items;
			VertexPoly3[] items2 = collection._data.Items;
			for (Int32 i = 0; i < count; i++)
			{
				if (items1[i] != null)
				{
					items2[i] = (VertexPoly3)items1[i].Clone();
				}
			}
			collection._data.Count = count;
			return collection;
		}

		public void CopyTo(VertexPoly3[] array)
		{
			((ICollection)this).CopyTo(array,0);
		}

		public void CopyTo(VertexPoly3[] array, Int32 arrayIndex)
		{
			((ICollection)this).CopyTo(array,arrayIndex);
		}

		void ICollection.CopyTo(Array array, Int32 arrayIndex)
		{
			_data.CheckTargetArray(array,arrayIndex);
			Array.Copy(_data.Items,0,array,arrayIndex,_data.Count);
		}

		public IVertexPoly3Enumerator GetEnumerator()
		{
			return new VertexPoly3ListEnumerator(_data);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (IEnumerator)GetEnumerator();
		}

		public Int32 IndexOf(VertexPoly3 value)
		{
			Int32 count = _data.Count;
			VertexPoly3[] items = _data.Items;
			if (value == null)
			{
				for (Int32 i = 0; i < count; i++)
				{
					if (items[i] == null)
					{
						return i;
					}
				}
				return -1;
			}
			for (Int32 i = 0; i < count; i++)
			{
				if ((Object)value == (Object)items[i])
				{
					return i;
				}
			}
			return -1;
		}

		Int32 IList.IndexOf(Object value)
		{
			return IndexOf((VertexPoly3)value);
		}

		public virtual void Insert(Int32 index, VertexPoly3 value)
		{
			Int32 count = _data.Count;
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");
			}
			if (index > count)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot exceed Count.");
			}
			if (_data.IsUnique)
			{
				EnsureUnique(value);
			}
			if (count == _data.Items.Length)
			{
				_data.EnsureCapacity(count + 1);
			}
			if (index < count)
			{
				Array.Copy(_data.Items,index,_data.Items,index + 1,count - index);
			}
			_data.Items[index] = value;
			_data.Count++;
		}

		void IList.Insert(Int32 index, Object value)
		{
			Insert(index,(VertexPoly3)value);
		}

		public static VertexPoly3List ReadOnly(VertexPoly3List collection)
		{
			if (collection == null)
			{
				throw new BaseArgumentNullException("collection");
			}
			return new ReadOnlyVertexPoly3List(collection._data);
		}

		public void Remove(VertexPoly3 value)
		{
			Int32 index = IndexOf(value);
			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		void IList.Remove(Object value)
		{
			Remove((VertexPoly3)value);
		}

		public virtual void RemoveAt(Int32 index)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");
			}
			if (index >= _data.Count)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument must be less than Count.");
			}
			Int32 lastIndex = --_data.Count;
			VertexPoly3[] items = _data.Items;
			if (index < lastIndex)
			{
				Array.Copy(items,index + 1,items,index,lastIndex - index);
			}
			items[lastIndex] = null;
		}

		public virtual void RemoveRange(Int32 index, Int32 count)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count",count, "Argument cannot be negative.");
			}
			if (index + count > _data.Count)
			{
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			if (count == 0)
			{
				return;
			}
			_data.Count -= count;
			if (index < _data.Count)
			{
				Array.Copy(_data.Items,index + count,_data.Items,index,_data.Count - index);
			}
			Array.Clear(_data.Items,_data.Count,count);
		}

		public virtual void Reverse()
		{
			if (_data.Count > 1)
			{
				Array.Reverse(_data.Items,0,_data.Count);
			}
		}

		public virtual void Reverse(Int32 index, Int32 count)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count",count, "Argument cannot be negative.");
			}
			if (index + count > _data.Count)
			{
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			if (count > 1 && _data.Count > 1)
			{
				Array.Reverse(_data.Items,index,count);
			}
		}

		public virtual void Sort()
		{
			if (_data.Count > 1)
			{
				Array.Sort(_data.Items,0,_data.Count);
			}
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_data.Count > 1)
			{
				Array.Sort(_data.Items,0,_data.Count,comparer);
			}
		}

		public virtual void Sort(Int32 index, Int32 count, IComparer comparer)
		{
			if (index < 0)
			{
				throw new BaseArgumentOutOfRangeException("index",index,"Argument cannot be negative.");
			}
			if (count < 0)
			{
				throw new BaseArgumentOutOfRangeException("count",count, "Argument cannot be negative.");
			}
			if (index + count > _data.Count)
			{
				throw new BaseArgumentException("Arguments denote invalid range of elements.");
			}
			if (count > 1 && _data.Count > 1)
			{
				Array.Sort(_data.Items,index,count,comparer);
			}
		}

		public VertexPoly3[] ToArray()
		{
			VertexPoly3[] array = new VertexPoly3[_data.Count];
			Array.Copy(_data.Items,array,_data.Count);
			return array;
		}

		public virtual void TrimToSize()
		{
			_data.SetCapacity(_data.Count);
		}

		private void EnsureUnique()
		{
			VertexPoly3[] items = _data.Items;
			for (Int32 i = _data.Count - 1; i > 0; i--)
			{
				if (IndexOf(items[i]) < i)
				{
					throw new InvalidOperationException("Collection cannot contain duplicate elements.");
				}
			}
		}

		private void EnsureUnique(VertexPoly3 value)
		{
			if (IndexOf(value) >= 0)
			{
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		private void EnsureUnique(VertexPoly3 value, Int32 index)
		{
			Int32 found = IndexOf(value);
			if (found >= 0 && found != index)
			{
				throw new BaseNotSupportedException("Unique collections cannot contain duplicate elements.");
			}
		}

		[Serializable]
#if CY_OBFUSCATE
		[NineRays.Obfuscator.NotObfuscate]
#endif
		private sealed class Data
		{
#if CY_OBFUSCATE
			[NineRays.Obfuscator.NotObfuscate]
#endif
			public const Int32 DefaultCapacity = 16;
#if CY_OBFUSCATE
			[NineRays.Obfuscator.NotObfuscate]
#endif
			public VertexPoly3[] Items;
#if CY_OBFUSCATE
			[NineRays.Obfuscator.NotObfuscate]
#endif
			public Int32 Count;
#if CY_OBFUSCATE
			[NineRays.Obfuscator.NotObfuscate]
#endif
			public bool IsUnique;

			public void CheckTargetArray(Array array, Int32 arrayIndex)
			{
				if (array == null)
				{
					throw new BaseArgumentNullException("array");
				}
				if (array.Rank > 1)
				{
					throw new BaseArgumentException("Argument cannot be multidimensional.","array");
				}
				if (arrayIndex == 0 && Count == 0)
				{
					return;
				}
				if (arrayIndex < 0)
				{
					throw new BaseArgumentOutOfRangeException("arrayIndex",arrayIndex,"Argument cannot be negative.");
				}
				if (arrayIndex >= array.Length)
				{
					throw new BaseArgumentException("Argument must be less than array length.","arrayIndex");
				}
				if (this.Count > array.Length - arrayIndex)
				{
					throw new BaseArgumentException("Argument section must be large enough for collection.","array");
				}
			}

			public void EnsureCapacity(Int32 minimum)
			{
				Int32 capacity = this.Items.Length == 0?DefaultCapacity:
					this.Items.Length * 2;
				if (capacity < minimum)
				{
					capacity = minimum;
				}
				SetCapacity(capacity);
			}

			public void SetCapacity(Int32 capacity)
			{
				if (capacity == this.Items.Length)
				{
					return;
				}
				if (capacity == 0)
				{
					this.Items = new VertexPoly3[DefaultCapacity];
					return;
				}
				VertexPoly3[] items = new VertexPoly3[capacity];
				Array.Copy(this.Items,items,this.Count);
				this.Items = items;
			}
		}

		[Serializable]
		private sealed class VertexPoly3ListEnumerator:IVertexPoly3Enumerator,IEnumerator
		{
			private readonly Data _data;

			private Int32 _count;

			private Int32 _index;

			internal VertexPoly3ListEnumerator(Data a)
			{
				_data = a;
				_count = a.Count;
				_index = -1;
			}

			public VertexPoly3 Current
			{
				get
				{
					if (_index < 0 || _index >= _data.Count)
					{
						throw new InvalidOperationException("Enumerator is not on a collection element.");
					}
					return _data.Items[_index];
				}
			}

			Object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			public bool MoveNext()
			{
				if (_count != _data.Count)
				{
					throw new InvalidOperationException(
						"Enumerator invalidated by modification to collection.");
				}
				return ++_index < _count;
			}

			public void Reset()
			{
				_count = _data.Count;
				_index = -1;
			}
		}

		private sealed class ReadOnlyVertexPoly3List:VertexPoly3List
		{
			public ReadOnlyVertexPoly3List(Data data):base(data)
			{
			}

			public override Int32 Capacity
			{
				get
				{
					return base.Capacity;
				}
				set
				{
					throw new BaseNotSupportedException("Read-only collections cannot be modified.");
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
					throw new BaseNotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override VertexPoly3 this[Int32 index]
			{
				get
				{
					return base[index];
				}
				set
				{
					throw new BaseNotSupportedException("Read-only collections cannot be modified.");
				}
			}

			public override Int32 Add(VertexPoly3 value)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(VertexPoly3List collection)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void AddRange(VertexPoly3[] array)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Clear()
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override Object Clone()
			{
				VertexPoly3List c = (VertexPoly3List)base.Clone();
				return new ReadOnlyVertexPoly3List(c._data);
			}

			public override void Insert(Int32 index, VertexPoly3 value)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveAt(Int32 index)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void RemoveRange(Int32 index, Int32 count)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Reverse()
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Reverse(Int32 index, Int32 count)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort()
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(IComparer comparer)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void Sort(Int32 index, Int32 count, IComparer comparer)
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}

			public override void TrimToSize()
			{
				throw new BaseNotSupportedException("Read-only collections cannot be modified.");
			}
		}
	}
}
