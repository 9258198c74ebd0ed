namespace Brivelin.CyVisu.Collections
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Common storage of the CyVisu typed lists (SceneNodeList, TextureList, RendererList, ...):
	/// an IList of T whose read-only wrapper (see ReadOnly of each list) shares the items of the
	/// list it was made from, so changes of the original show through the wrapper.
	/// </summary>
	[Serializable]
	public abstract class TypedListBase<T> : IList, ICloneable
	{
		private readonly List<T> items;
		private readonly bool readOnly;

		protected TypedListBase() : this(4) { }

		protected TypedListBase(int capacity)
		{
			if(capacity < 0)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.");
			}
			this.items = new List<T>(capacity);
		}

		/// <summary>A wrapper that shares the items of <paramref name="source"/>.</summary>
		protected TypedListBase(TypedListBase<T> source, bool readOnly)
		{
			if(source == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("collection");
			}
			this.items = source.items;
			this.readOnly = readOnly;
		}

		public int Count { get { return items.Count; } }

		public virtual bool IsFixedSize { get { return readOnly; } }

		public virtual bool IsReadOnly { get { return readOnly; } }

		public bool IsSynchronized { get { return false; } }

		public object SyncRoot { get { return items; } }

		public virtual T this[int index]
		{
			get
			{
				CheckIndex(index);
				return items[index];
			}
			set
			{
				CheckWritable();
				CheckIndex(index);
				items[index] = value;
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (T)value; }
		}

		public virtual int Add(T value)
		{
			CheckWritable();
			items.Add(value);
			return items.Count - 1;
		}

		public virtual void AddRange(IEnumerable<T> values)
		{
			if(values == null)
			{
				throw new Brivelin.PrilaZo.BaseArgumentNullException("collection");
			}
			CheckWritable();
			items.AddRange(values);
		}

		public virtual void Clear()
		{
			CheckWritable();
			items.Clear();
		}

		public bool Contains(T value) { return items.Contains(value); }

		public int IndexOf(T value) { return items.IndexOf(value); }

		public virtual void Insert(int index, T value)
		{
			CheckWritable();
			if(index < 0 || index > items.Count)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument must be between 0 and Count.");
			}
			items.Insert(index, value);
		}

		/// <summary>Removes the first occurrence; a value not in the list is ignored.</summary>
		public virtual void Remove(T value)
		{
			CheckWritable();
			items.Remove(value);
		}

		public virtual void RemoveAt(int index)
		{
			CheckWritable();
			CheckIndex(index);
			items.RemoveAt(index);
		}

		public void CopyTo(T[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }

		public virtual void Sort(IComparer comparer)
		{
			CheckWritable();
			items.Sort((a, b) => comparer.Compare(a, b));
		}

		public T[] ToArray() { return items.ToArray(); }

		/// <summary>A shallow copy: a new, writable list holding the same items.</summary>
		public virtual object Clone()
		{
			TypedListBase<T> copy = (TypedListBase<T>)Activator.CreateInstance(GetType());
			copy.items.AddRange(items);
			return copy;
		}

		int IList.Add(object value) { return Add((T)value); }

		bool IList.Contains(object value) { return value is T && Contains((T)value); }

		int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }

		void IList.Insert(int index, object value) { Insert(index, (T)value); }

		void IList.Remove(object value)
		{
			if(value is T)
			{
				Remove((T)value);
			}
		}

		void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }

		IEnumerator IEnumerable.GetEnumerator() { return new Enumerator(this); }

		private void CheckIndex(int index)
		{
			if(index < 0 || index >= items.Count)
			{
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "Argument must be between 0 and Count - 1.");
			}
		}

		private void CheckWritable()
		{
			if(readOnly)
			{
				throw new NotSupportedException("The list is read-only.");
			}
		}

		/// <summary>
		/// Enumerator of a typed list; each list's typed enumerator interface is met by the
		/// members here. The list must not change while it is enumerated.
		/// </summary>
		protected class Enumerator : IEnumerator
		{
			private readonly TypedListBase<T> list;
			private int index = -1;

			public Enumerator(TypedListBase<T> list)
			{
				this.list = list;
			}

			public T Current
			{
				get
				{
					if(index < 0 || index >= list.items.Count)
					{
						throw new InvalidOperationException("The enumerator is not positioned on an element.");
					}
					return list.items[index];
				}
			}

			object IEnumerator.Current { get { return Current; } }

			public bool MoveNext()
			{
				return ++index < list.items.Count;
			}

			public void Reset()
			{
				index = -1;
			}
		}
	}
}
