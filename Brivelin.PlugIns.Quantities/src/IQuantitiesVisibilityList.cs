/*
 * Adds typed list operations to IQuantitiesVisibilityCollection: indexed get and set, adding,
 * inserting, searching and removing QuantitiesVisibility items. IsFixedSize and IsReadOnly let
 * callers check whether changes are allowed.
 */
namespace Brivelin.PlugIns.Quantities
{
    public interface IQuantitiesVisibilityList : IQuantitiesVisibilityCollection
    {
        bool IsFixedSize
        {
            get;
        }
        bool IsReadOnly
        {
            get;
        }
        QuantitiesVisibility this[int index]
        {
            get;
            set;
        }
        int Add(QuantitiesVisibility value);
        void Clear();
        bool Contains(QuantitiesVisibility value);
        int IndexOf(QuantitiesVisibility value);
        void Insert(int index, QuantitiesVisibility value);
        void Remove(QuantitiesVisibility value);
        void RemoveAt(int index);
    }
}
