/*
 * Contracts for a collection whose items are V2DObjectList instances, with a typed enumerator and
 * an indexed IV2DObjectListList on top. V2DObjectList is also the type that IGraphics2DLoader.Load
 * returns and that IV2DObjectContainer exposes.
 */
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Collections
{
	public interface IV2DObjectListCollection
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
		void CopyTo(V2DObjectList[] array, int arrayIndex);

		IV2DObjectListEnumerator GetEnumerator();
	}

	public interface IV2DObjectListEnumerator
	{
		V2DObjectList Current
		{
			get;
		}
		bool MoveNext();
		void Reset();
	}

	public interface IV2DObjectListList : IV2DObjectListCollection
	{
		bool IsFixedSize
		{
			get;
		}
		bool IsReadOnly
		{
			get;
		}
		V2DObjectList this[int index]
		{
			get;
			set;
		}
		int Add(V2DObjectList value);
		void Clear();
		bool Contains(V2DObjectList value);
		int IndexOf(V2DObjectList value);
		void Insert(int index, V2DObjectList value);
		void Remove(V2DObjectList value);
		void RemoveAt(int index);
	}
}
