/*
 * Typed PlugInData contracts following the ICollection, IEnumerator and IList shapes, but without
 * object casts. The collection gives Count, synchronization info and CopyTo. GetEnumerator hands
 * back a typed enumerator. The list adds indexed access and editing.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Collections
{
    public interface IPlugInDataCollection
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

        /// <summary>
        /// arrayIndex is the position in array that receives the first copied item.
        /// </summary>
        void CopyTo(PlugInData[] array, int arrayIndex);

        IPlugInDataEnumerator GetEnumerator();
    }
    
    public interface IPlugInDataEnumerator
    {
        PlugInData Current
        {
            get;
        }
        
        /// <summary>
        /// In the IEnumerator shape, false means no further item can be read through Current.
        /// </summary>
        bool MoveNext();
        
        void Reset();
    }
    
    /// <summary>
    /// Typed list over PlugInData; Add returns the index the value was stored at, in the manner of
    /// IList.Add.
    /// </summary>
    public interface IPlugInDataList : IPlugInDataCollection
    {
        bool IsFixedSize
        {
            get;
        }
		
        bool IsReadOnly
        {
            get;
        }
        
        PlugInData this[int index]
        {
            get;
            set;
        }
		
        int Add(PlugInData value);

        void Clear();

        bool Contains(PlugInData value);

        int IndexOf(PlugInData value);

        void Insert(int index, PlugInData value);

        void Remove(PlugInData value);
		
        void RemoveAt(int index);
    }

}
