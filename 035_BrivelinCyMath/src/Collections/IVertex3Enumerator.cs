namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Typed enumerator yielding Vertex3 values in place of object.
	/// </summary>
	public interface IVertex3Enumerator
	{
		Vertex3 Current { get; }
		bool MoveNext ();
		void Reset ();
	}
}
