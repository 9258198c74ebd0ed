/*
 * Typed collection contract for Tristrip3: count, lock object, array copy and typed enumerator.
 */
namespace Brivelin.CyMath.Collections
{
	public interface ITristrip3Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Geo3D.Tristrip3 [] array, int arrayIndex);
		ITristrip3Enumerator GetEnumerator ();
	}
}
