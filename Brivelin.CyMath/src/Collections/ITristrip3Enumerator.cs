/*
 * Enumerator yielding Tristrip3; its typed Current hides IEnumerator's object Current.
 */
using Brivelin.CyMath.Geo3D;
namespace Brivelin.CyMath.Collections
{
	public interface ITristrip3Enumerator : System.Collections.IEnumerator
	{
		Tristrip3 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
