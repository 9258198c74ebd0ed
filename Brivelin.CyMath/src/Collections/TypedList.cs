using System;
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.CyMath.Collections
{
    /// <summary>
    /// Common base of the smaller strongly typed lists (Vector3List, Line3List, Poly3ExList,
    /// Transform3DList, IntegerList): the IList members, typed.
    /// </summary>
    [Serializable]
    public abstract class TypedList<T> : IList, ICloneable
    {
        protected List<T> items;

        protected TypedList()
        {
            items = new List<T>();
        }

        protected TypedList(int capacity)
        {
            items = new List<T>(capacity);
        }

        protected TypedList(IEnumerable source)
        {
            items = new List<T>();
            if (source != null)
            {
                foreach (T item in source)
                {
                    items.Add(item);
                }
            }
        }

        public int Count { get { return items.Count; } }

        public int Capacity
        {
            get { return items.Capacity; }
            set { items.Capacity = value; }
        }

        public virtual T this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public object Tag { get; set; }

        public bool IsFixedSize { get { return false; } }

        public bool IsReadOnly { get { return false; } }

        public bool IsSynchronized { get { return false; } }

        public object SyncRoot { get { return this; } }

        public virtual int Add(T value)
        {
            items.Add(value);
            return items.Count - 1;
        }

        public void AddRange(IEnumerable values)
        {
            foreach (T item in values)
            {
                items.Add(item);
            }
        }

        public void Insert(int index, T value) { items.Insert(index, value); }

        public void Remove(T value) { items.Remove(value); }

        public void RemoveAt(int index) { items.RemoveAt(index); }

        public void RemoveRange(int index, int count) { items.RemoveRange(index, count); }

        public int IndexOf(T value) { return items.IndexOf(value); }

        public bool Contains(T value) { return items.Contains(value); }

        public void Clear() { items.Clear(); }

        public void Reverse() { items.Reverse(); }

        public void Sort() { items.Sort(); }

        public void Sort(IComparer comparer) { items.Sort((a, b) => comparer.Compare(a, b)); }

        public int BinarySearch(T value) { return items.BinarySearch(value); }

        public int BinarySearch(T value, IComparer comparer) { return items.BinarySearch(value, Comparer<T>.Create((a, b) => comparer.Compare(a, b))); }

        public T[] ToArray() { return items.ToArray(); }

        public void CopyTo(T[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }

        public List<T>.Enumerator GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }

        /// <summary>A shallow copy: the new list holds the same items.</summary>
        public virtual object Clone()
        {
            TypedList<T> copy = (TypedList<T>)MemberwiseClone();
            copy.items = new List<T>(items);
            return copy;
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (T)value; }
        }

        int IList.Add(object value) { return Add((T)value); }
        bool IList.Contains(object value) { return value is T && Contains((T)value); }
        int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }
        void IList.Insert(int index, object value) { Insert(index, (T)value); }
        void IList.Remove(object value) { if (value is T) Remove((T)value); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
    }
}
