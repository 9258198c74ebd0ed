/*
 * Enumerator yielding VertexTriangle3; its typed Current hides IEnumerator's object Current.
 */
using Brivelin.CyMath.Geo3D;
namespace Brivelin.CyMath.Collections
{
	public interface IVertexTriangle3Enumerator : System.Collections.IEnumerator
	{
		VertexTriangle3 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
