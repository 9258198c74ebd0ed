/*
 * Enumerator yielding VertexPoly3Ex; its typed Current hides IEnumerator's object Current.
 */
using Brivelin.CyMath.Geo3D;
namespace Brivelin.CyMath.Collections
{
	public interface IVertexPoly3ExEnumerator : System.Collections.IEnumerator
	{
		VertexPoly3Ex Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
