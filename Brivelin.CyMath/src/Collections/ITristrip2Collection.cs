/*
 * Typed collection contract for Tristrip2: count, lock object, array copy and typed enumerator.
 */
namespace Brivelin.CyMath.Collections
{
	public interface ITristrip2Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Geo2D.Tristrip2 [] array, int arrayIndex);
		ITristrip2Enumerator GetEnumerator ();
	}
}
