/*
 * Enumerator yielding Vector2; its typed Current hides IEnumerator's object Current.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVector2Enumerator : System.Collections.IEnumerator
	{
		Vector2 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
