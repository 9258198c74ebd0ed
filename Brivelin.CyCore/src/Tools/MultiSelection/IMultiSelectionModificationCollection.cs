/*
 * Typed collection, enumerator and list contracts for MultiSelectionModification items.
 * IMultiSelectionModificationList extends the collection with indexing, Add, Insert and removal.
 * IMultiSelectionTool exposes a MultiSelectionModificationList, and its GetCurrentPoint takes one
 * such item.
 */
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools.MultiSelection
{
	public interface IMultiSelectionModificationCollection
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

		void CopyTo(MultiSelectionModification[] array, int arrayIndex);

		IMultiSelectionModificationEnumerator GetEnumerator();
	}

	public interface IMultiSelectionModificationEnumerator
	{
		MultiSelectionModification Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}

	public interface IMultiSelectionModificationList : IMultiSelectionModificationCollection
	{
		bool IsFixedSize
		{
			get;
		}

		bool IsReadOnly
		{
			get;
		}
        
		MultiSelectionModification this[int index]
		{
			get;
			set;
		}
        
		int Add(MultiSelectionModification value);

		void Clear();

		bool Contains(MultiSelectionModification value);

		int IndexOf(MultiSelectionModification value);

		void Insert(int index, MultiSelectionModification value);

		void Remove(MultiSelectionModification value);
		
		void RemoveAt(int index);
	}
}
