namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Typed counterpart of ICollection for Vector3 values, so CopyTo and enumeration need no casts.
	/// </summary>
	public interface IVector3Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Vector3[] array, int arrayIndex);
		IVector3Enumerator GetEnumerator ();
	}
}
