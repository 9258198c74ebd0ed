/*
 * Typed collection contract for Triangle3: count, lock object, array copy and typed enumerator.
 */
namespace Brivelin.CyMath.Collections
{
	public interface ITriangle3Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Geo3D.Triangle3 [] array, int arrayIndex);
		ITriangle3Enumerator GetEnumerator ();
	}
}
