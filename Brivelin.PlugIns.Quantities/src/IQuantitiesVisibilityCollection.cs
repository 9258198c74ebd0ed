/*
 * Defines a typed, read-only view of a collection of QuantitiesVisibility items: its count, its
 * synchronization object, copying to an array and typed enumeration.
 */
namespace Brivelin.PlugIns.Quantities
{
    public interface IQuantitiesVisibilityCollection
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
        void CopyTo(QuantitiesVisibility[] array, int arrayIndex);
        IQuantitiesVisibilityEnumerator GetEnumerator();
    }
}
