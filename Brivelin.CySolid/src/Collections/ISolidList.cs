/*
 * Indexed, editable list of Solid items layered on ISolidCollection, shaped like the non-generic
 * IList but typed; Add returns an int position, as IList.Add does.
 */
#region using

using Brivelin.CySolid.Collections;

#endregion

namespace Brivelin.CySolid.Collections
{
    public interface ISolidList : ISolidCollection
    {
        int Add(Solid value);

        void Clear();

        bool Contains(Solid value);

        int IndexOf(Solid value);

        void Insert(int index, Solid value);

        bool IsFixedSize { get; }

        bool IsReadOnly { get; }

        Solid this[int index] { get; set; }

        void Remove(Solid value);

        void RemoveAt(int index);
    }
}
