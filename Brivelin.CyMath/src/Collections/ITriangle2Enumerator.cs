/*
 * Enumerator yielding Triangle2; its typed Current hides IEnumerator's object Current.
 */
using Brivelin.CyMath.Geo2D;
namespace Brivelin.CyMath.Collections
{
	public interface ITriangle2Enumerator : System.Collections.IEnumerator
	{
		Triangle2 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
