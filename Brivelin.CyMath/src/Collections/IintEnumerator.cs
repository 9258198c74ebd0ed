/*
 * Enumerator yielding int values; its typed Current returns them without boxing.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IintEnumerator : System.Collections.IEnumerator
	{
		int Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
