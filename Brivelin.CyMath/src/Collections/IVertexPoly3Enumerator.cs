/*
 * Enumerator yielding VertexPoly3; its typed Current hides IEnumerator's object Current.
 */
using Brivelin.CyMath.Geo3D;
namespace Brivelin.CyMath.Collections
{
	public interface IVertexPoly3Enumerator : System.Collections.IEnumerator
	{
		VertexPoly3 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
