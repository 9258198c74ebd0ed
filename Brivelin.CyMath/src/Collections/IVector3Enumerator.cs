/*
 * Enumerator yielding Vector3; its typed Current hides IEnumerator's object Current.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVector3Enumerator : System.Collections.IEnumerator
	{
		Vector3 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
