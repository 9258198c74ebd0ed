/*
 * Two parallel sets of typed collection contracts, one for Tool and one for ToolConstraint. Each
 * set is made of a collection, an enumerator and a list that extends the collection. They mirror
 * the non-generic ICollection, IEnumerator and IList members with the item type in place of
 * object, so implementers return Tool or ToolConstraint from Current and the indexer without
 * casts.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Drawing;


namespace Brivelin.CyCore.Collections
{
	public interface IToolCollection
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

		void CopyTo(Tool[] array, int arrayIndex);

		IToolEnumerator GetEnumerator();
	}
    
	/// <summary>
	/// The ToolConstraint set repeats the Tool set member for member; a change to the shape of one
	/// family is not carried over to the other.
	/// </summary>
	public interface IToolConstraintCollection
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
        
		void CopyTo(ToolConstraint[] array, int arrayIndex);

		IToolConstraintEnumerator GetEnumerator();
	}
    
	public interface IToolConstraintEnumerator
	{
		ToolConstraint Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}

	public interface IToolConstraintList : IToolConstraintCollection
	{
		bool IsFixedSize
		{
			get;
		}
        
		bool IsReadOnly
		{
			get;
		}
        
		ToolConstraint this[int index]
		{
			get;
			set;
		}
        
		int Add(ToolConstraint value);

		void Clear();

		bool Contains(ToolConstraint value);

		int IndexOf(ToolConstraint value);

		void Insert(int index, ToolConstraint value);

		void Remove(ToolConstraint value);
		
		void RemoveAt(int index);
	}
    
	public interface IToolEnumerator
	{
		Tool Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}
    
	public interface IToolList : IToolCollection
	{
		bool IsFixedSize
		{
			get;
		}
        
		bool IsReadOnly
		{
			get;
		}
        
		Tool this[int index]
		{
			get;
			set;
		}
        
		int Add(Tool value);

		void Clear();

		bool Contains(Tool value);

		int IndexOf(Tool value);

		void Insert(int index, Tool value);

		void Remove(Tool value);
		
		void RemoveAt(int index);
	}
}
