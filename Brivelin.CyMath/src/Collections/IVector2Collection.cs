namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Typed counterpart of ICollection for Vector2 values, so CopyTo and enumeration need no casts.
	/// </summary>
	public interface IVector2Collection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (Vector2[] array, int arrayIndex);
		IVector2Enumerator GetEnumerator ();
	}
}
