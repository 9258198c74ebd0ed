/*
 * Contracts for a Selection collection, its enumerator and an indexed list, which mirror the
 * non-generic collection interfaces with Selection items. Because GetEnumerator returns a type
 * with Current and MoveNext, foreach over an ISelectionCollection works by pattern and yields
 * Selection without a cast.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Collections
{
	public interface ISelectionCollection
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

		void CopyTo(Selection[] array, int arrayIndex);

		ISelectionEnumerator GetEnumerator();
	}

	public interface ISelectionEnumerator
	{
		Selection Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}
		
	public interface ISelectionList : ISelectionCollection
	{
		bool IsFixedSize
		{
			get;
		}

		bool IsReadOnly
		{
			get;
		}
        
		Selection this[int index]
		{
			get;
			set;
		}
        
		int Add(Selection value);

		void Clear();

		bool Contains(Selection value);

		int IndexOf(Selection value);

		void Insert(int index, Selection value);

		void Remove(Selection value);
		
		void RemoveAt(int index);
	}
}
