/*
 * Typed collection contract for VertexPoly3Ex: count, lock object, array copy and typed
 * enumerator.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVertexPoly3ExCollection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Brivelin.CyMath.Geo3D.VertexPoly3Ex [] array, int arrayIndex);
		IVertexPoly3ExEnumerator GetEnumerator ();
	}
}
