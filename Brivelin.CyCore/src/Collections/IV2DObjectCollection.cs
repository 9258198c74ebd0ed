/*
 * Collection, enumerator and list contracts for V2DObject items. Here the base collection carries
 * the name IV2DObjectCollList, and IV2DObjectList extends it with indexing, Add, Insert and
 * removal. Enumeration yields V2DObject through IV2DObjectEnumerator.
 */
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Collections
{
	public interface IV2DObjectCollList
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
		void CopyTo(V2DObject[] array, int arrayIndex);

		IV2DObjectEnumerator GetEnumerator();
	}

	public interface IV2DObjectEnumerator
	{
		V2DObject Current
		{
			get;
		}
		bool MoveNext();
		void Reset();
	}

	public interface IV2DObjectList : IV2DObjectCollList
	{
		bool IsFixedSize
		{
			get;
		}
		bool IsReadOnly
		{
			get;
		}
		V2DObject this[int index]
		{
			get;
			set;
		}
		int Add(V2DObject value);
		void Clear();
		bool Contains(V2DObject value);
		int IndexOf(V2DObject value);
		void Insert(int index, V2DObject value);
		void Remove(V2DObject value);
		void RemoveAt(int index);
	}
}
