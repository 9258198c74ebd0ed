/*
 * Enumerator yielding Tristrip2; its typed Current hides IEnumerator's object Current.
 */
using Brivelin.CyMath.Geo2D;
namespace Brivelin.CyMath.Collections
{
	public interface ITristrip2Enumerator : System.Collections.IEnumerator
	{
		Tristrip2 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
