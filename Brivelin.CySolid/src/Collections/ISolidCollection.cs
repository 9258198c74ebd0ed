/*
 * Typed form of the non-generic ICollection contract, fixed to Solid items and a Solid-typed
 * enumerator.
 */
#region using


#endregion

namespace Brivelin.CySolid.Collections
{
    public interface ISolidCollection
    {
        void CopyTo(Solid[] array, int arrayIndex);

        int Count { get; }

        ISolidEnumerator GetEnumerator();

        bool IsSynchronized { get; }

        object SyncRoot { get; }
    }
}
