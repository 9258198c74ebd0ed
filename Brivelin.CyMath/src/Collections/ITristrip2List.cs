/*
 * Declares a non-generic, cloneable list contract for Tristrip2 items, with typed indexer, Add,
 * Clear, CopyTo and IndexOf members.
 */
namespace Brivelin.CyMath.Collections
{
    using Geo2D;

    public partial interface ITristrip2List : ITristrip2Collection, System.Collections.IList, System.ICloneable
    {
        new Tristrip2 this[int index] { get; set; }

        new int Add(Tristrip2 value);

        new void Clear();

        void CopyTo(Tristrip2[] array, int arrayIndex);

        int IndexOf(Tristrip2 value);
    }
}
