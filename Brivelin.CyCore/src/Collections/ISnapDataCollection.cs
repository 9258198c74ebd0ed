/*
 * Typed collection, enumerator and list contracts for SnapData. ISnapDataList adds indexing,
 * insertion and removal to ISnapDataCollection's count, synchronization root and CopyTo, and
 * enumeration goes through ISnapDataEnumerator's MoveNext, Current and Reset.
 */
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Drawing;


namespace Brivelin.CyCore.Collections
{
	public interface ISnapDataCollection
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

		void CopyTo(SnapData[] array, int arrayIndex);

		ISnapDataEnumerator GetEnumerator();
	}

	public interface ISnapDataEnumerator
	{
		SnapData Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}
    
	public interface ISnapDataList : ISnapDataCollection
	{
		bool IsFixedSize
		{
			get;
		}

		bool IsReadOnly
		{
			get;
		}
        
		SnapData this[int index]
		{
			get;
			set;
		}
        
		int Add(SnapData value);

		void Clear();

		bool Contains(SnapData value);

		int IndexOf(SnapData value);

		void Insert(int index, SnapData value);

		void Remove(SnapData value);
		
		void RemoveAt(int index);
	}
}
