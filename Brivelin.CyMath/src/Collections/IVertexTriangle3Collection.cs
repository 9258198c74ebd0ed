/*
 * Typed collection contract for VertexTriangle3: count, lock object, array copy and typed
 * enumerator.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVertexTriangle3Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Brivelin.CyMath.Geo3D.VertexTriangle3 [] array, int arrayIndex);
		IVertexTriangle3Enumerator GetEnumerator ();
	}
}
