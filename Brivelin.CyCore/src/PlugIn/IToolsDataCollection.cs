/*
 * Typed collection, enumerator and list contracts for ToolsData in the plug-in namespace.
 * IToolsDataList extends IToolsDataCollection with indexing, Add, Insert, Contains, IndexOf and
 * removal. GetEnumerator returns IToolsDataEnumerator, so foreach yields ToolsData without a cast.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Export;

namespace Brivelin.CyCore.PlugIn
{
	public interface IToolsDataCollection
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

		void CopyTo(ToolsData[] array, int arrayIndex);

		IToolsDataEnumerator GetEnumerator();
	}

	public interface IToolsDataEnumerator
	{
		ToolsData Current
		{
			get;
		}
        
		bool MoveNext();
        
		void Reset();
	}
		
	public interface IToolsDataList : IToolsDataCollection
	{
		bool IsFixedSize
		{
			get;
		}

		bool IsReadOnly
		{
			get;
		}
        
		ToolsData this[int index]
		{
			get;
			set;
		}
        
		int Add(ToolsData value);

		void Clear();

		bool Contains(ToolsData value);

		int IndexOf(ToolsData value);

		void Insert(int index, ToolsData value);

		void Remove(ToolsData value);
		
		void RemoveAt(int index);
	}
}
