/*
 * Typed cursor over Solid items, shaped like IEnumerator: read Current, advance, or rewind.
 */
namespace Brivelin.CySolid.Collections
{
    public interface ISolidEnumerator
    {
        Solid Current { get; }

        bool MoveNext();

        void Reset();
    }
}
