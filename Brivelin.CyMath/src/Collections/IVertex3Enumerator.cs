/*
 * Enumerator yielding Vertex3; its typed Current hides IEnumerator's object Current.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVertex3Enumerator : System.Collections.IEnumerator
	{
		Vertex3 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
