/*
 * Enumerator yielding Triangle3; its typed Current hides IEnumerator's object Current.
 */
using Brivelin.CyMath.Geo3D;
namespace Brivelin.CyMath.Collections
{
	public interface ITriangle3Enumerator : System.Collections.IEnumerator
	{
		Triangle3 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
