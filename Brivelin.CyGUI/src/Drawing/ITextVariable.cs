/*
 * Typed counterparts of ICollection, IList and IEnumerator from System.Collections, with
 * TextVariable in place of object; the list interface extends the collection interface.
 * GetEnumerator returns ITextVariableEnumerator, which has Current and MoveNext. So foreach over
 * an ITextVariableCollection compiles through the enumerator pattern, even though none of these
 * interfaces derives from IEnumerable.
 */
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Drawing
{
    public interface ITextVariableCollection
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

        void CopyTo(TextVariable[] array, int arrayIndex);

        ITextVariableEnumerator GetEnumerator();
    }

    public interface ITextVariableList : ITextVariableCollection
    {
        bool IsFixedSize
        {
            get;
        }

        bool IsReadOnly
        {
            get;
        }

        TextVariable this[int index]
        {
            get;
            set;
        }

        int Add(TextVariable value);

        void Clear();

        bool Contains(TextVariable value);

        int IndexOf(TextVariable value);

        void Insert(int index, TextVariable value);

        void Remove(TextVariable value);

        void RemoveAt(int index);
    }

    public interface ITextVariableEnumerator
    {
        TextVariable Current
        {
            get;
        }

        bool MoveNext();

        void Reset();
    }
}
