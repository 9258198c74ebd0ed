/*
 * Enumerator yielding double values; its typed Current returns them without boxing.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IdoubleEnumerator : System.Collections.IEnumerator
	{
		double Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
