/*
 * Typed collection, enumerator and list contracts for ViewMan items, following the non-generic
 * ICollection, IEnumerator and IList shape. IViewManCollList extends IViewManCollection with the
 * indexer, Add, Insert, Contains, IndexOf and the removal members.
 */
using Brivelin.CyCore;


namespace Brivelin.CyCore.Collections
{
	public interface IViewManCollection
	{
		int Count
		{
			get;
		}

		bool IsSynchronized
		{
			get;
		}

		object SyncRoot
		{
			get;
		}


		void CopyTo(ViewMan[] array, int arrayIndex);

		IViewManEnumerator GetEnumerator();
	}

	public interface IViewManEnumerator
	{
		ViewMan Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}

	public interface IViewManCollList : IViewManCollection
	{
		bool IsFixedSize
		{
			get;
		}

		bool IsReadOnly
		{
			get;
		}
        
		ViewMan this[int index]
		{
			get;
			set;
		}
        
		int Add(ViewMan value);

		void Clear();

		bool Contains(ViewMan value);

		int IndexOf(ViewMan value);

		void Insert(int index, ViewMan value);

		void Remove(ViewMan value);
		
		void RemoveAt(int index);
	}

}
