/*
 * Typed collection, enumerator and list contracts for V2DBoundingBox items. The list interface is
 * named IV2DBoundingBoxCollList and builds on IV2DBoundingBoxCollection. It adds indexed get and
 * set, Add, Insert and removal by value or by index to the count, synchronization root and CopyTo.
 */
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Collections
{
	public interface IV2DBoundingBoxCollection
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
		void CopyTo(V2DBoundingBox[] array, int arrayIndex);

		IV2DBoundingBoxEnumerator GetEnumerator();
	}

	public interface IV2DBoundingBoxEnumerator
	{
		V2DBoundingBox Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}
	public interface IV2DBoundingBoxCollList : IV2DBoundingBoxCollection
	{
		bool IsFixedSize
		{
			get;
		}
		bool IsReadOnly
		{
			get;
		}
		V2DBoundingBox this[int index]
		{
			get;
			set;
		}
		int Add(V2DBoundingBox value);
		void Clear();
		bool Contains(V2DBoundingBox value);
		int IndexOf(V2DBoundingBox value);
		void Insert(int index, V2DBoundingBox value);
		void Remove(V2DBoundingBox value);
		void RemoveAt(int index);
	}
}
