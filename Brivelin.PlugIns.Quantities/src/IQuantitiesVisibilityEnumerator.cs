/*
 * Walks QuantitiesVisibility items one at a time without casting.
 */
namespace Brivelin.PlugIns.Quantities
{
    public interface IQuantitiesVisibilityEnumerator
    {
        QuantitiesVisibility Current
        {
            get;
        }
        bool MoveNext();
        void Reset();
    }
}
