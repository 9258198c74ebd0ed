/*
 * Typed collection contract for VertexPoly3: count, lock object, array copy and typed enumerator.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVertexPoly3Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Brivelin.CyMath.Geo3D.VertexPoly3 [] array, int arrayIndex);
		IVertexPoly3Enumerator GetEnumerator ();
	}
}
