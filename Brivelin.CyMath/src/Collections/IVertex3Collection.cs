/*
 * Typed collection contract for Vertex3: count, lock object, copy, enumerator.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVertex3Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Vertex3 [] array, int arrayIndex);
		IVertex3Enumerator GetEnumerator ();
	}
}
