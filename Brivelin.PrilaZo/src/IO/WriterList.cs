/*
 * Keeps IWriter items in a List in insertion order and forwards each list operation to it;
 * IsSynchronized is false and SyncRoot is the inner list. The typed GetEnumerator walks the live
 * list, while the IEnumerable version returns the list's own enumerator.
 */
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// The writers registered for a file type.
	/// </summary>
	public class WriterList : IWriterList, IEnumerable
	{
		private readonly List<IWriter> items = new List<IWriter>();

		public int Count
		{
			get { return items.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return items; }
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public IWriter this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public int Add(IWriter value)
		{
			items.Add(value);
			// The new item's index, Count - 1 after the append.
			return items.Count - 1;
		}

		public void Clear()
		{
			items.Clear();
		}

		public bool Contains(IWriter value)
		{
			return items.Contains(value);
		}

		public int IndexOf(IWriter value)
		{
			return items.IndexOf(value);
		}

		public void Insert(int index, IWriter value)
		{
			items.Insert(index, value);
		}

		public void Remove(IWriter value)
		{
			items.Remove(value);
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void CopyTo(IWriter[] array, int arrayIndex)
		{
			items.CopyTo(array, arrayIndex);
		}

		public IWriterEnumerator GetEnumerator()
		{
			return new Enumerator(items);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		private sealed class Enumerator : IWriterEnumerator
		{
			private readonly List<IWriter> items;
			/// <summary>
			/// Starts before the first item; Current throws from the list indexer until MoveNext
			/// has returned true and again once it returns false.
			/// </summary>
			private int index = -1;

			public Enumerator(List<IWriter> items)
			{
				this.items = items;
			}

			public IWriter Current
			{
				get { return items[index]; }
			}

			public bool MoveNext()
			{
				return ++index < items.Count;
			}

			public void Reset()
			{
				index = -1;
			}
		}
	}
}
