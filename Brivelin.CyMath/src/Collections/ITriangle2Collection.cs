/*
 * Typed collection contract for Triangle2: count, lock object, array copy and typed enumerator.
 */
namespace Brivelin.CyMath.Collections
{
	public interface ITriangle2Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Geo2D.Triangle2 [] array, int arrayIndex);
		ITriangle2Enumerator GetEnumerator ();
	}
}
