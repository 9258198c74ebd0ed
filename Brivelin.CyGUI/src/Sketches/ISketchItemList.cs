/*
 * Typed counterparts of ICollection, IList and IEnumerator for SketchItem, with ISketchItemList
 * extending ISketchItemCollection. None of them derives from IEnumerable, yet foreach over an
 * ISketchItemCollection compiles through the enumerator pattern. GetEnumerator returns
 * ISketchItemEnumerator, which supplies Current and MoveNext.
 */
namespace Brivelin.CyGUI.Sketches
{
    public interface ISketchItemCollection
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

        void CopyTo(SketchItem[] array, int arrayIndex);

        ISketchItemEnumerator GetEnumerator();
    }

    public interface ISketchItemList : ISketchItemCollection
    {
        bool IsFixedSize
        {
            get;
        }

        bool IsReadOnly
        {
            get;
        }

        SketchItem this[int index]
        {
            get;
            set;
        }

        /// <summary>
        /// Add returns an int, as IList.Add does.
        /// </summary>
        int Add(SketchItem value);

        void Clear();

        bool Contains(SketchItem value);

        int IndexOf(SketchItem value);

        void Insert(int index, SketchItem value);

        void Remove(SketchItem value);

        void RemoveAt(int index);
    }

    public interface ISketchItemEnumerator
    {
        SketchItem Current
        {
            get;
        }

        bool MoveNext();

        void Reset();
    }
}
