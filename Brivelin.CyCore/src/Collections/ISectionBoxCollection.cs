/*
 * Typed collection, enumerator and list contracts for SectionBox items, shaped like the
 * non-generic ICollection, IEnumerator and IList but with SectionBox in place of object.
 * ISectionBoxList builds on ISectionBoxCollection, and GetEnumerator hands back
 * ISectionBoxEnumerator, so items are walked through its MoveNext and Current.
 */
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Sections;
using Brivelin.CyMath.Geo3D;


namespace Brivelin.CyCore.Collections
{
	public interface ISectionBoxCollection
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

		void CopyTo(SectionBox[] array, int arrayIndex);

		ISectionBoxEnumerator GetEnumerator();
	}

	public interface ISectionBoxEnumerator 
	{	 
		SectionBox Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}

	public interface ISectionBoxList : ISectionBoxCollection
	{
		bool IsFixedSize
		{
			get;
		}

		bool IsReadOnly
		{
			get;
		}

		SectionBox this[int index]
		{
			get;
			set;
		}

		int Add(SectionBox value);

		void Clear();

		bool Contains(SectionBox value);

		int IndexOf(SectionBox value);

		void Insert(int index, SectionBox value);

		void Remove(SectionBox value);
		
		void RemoveAt(int index);
	}
}
