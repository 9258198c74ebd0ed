namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Typed counterpart of ICollection for double values, so CopyTo and enumeration need no casts.
	/// </summary>
	public interface IdoubleCollection
	{
		int Count { get; }
		bool IsSynchronized { get; }
		object SyncRoot { get; }
		void CopyTo (double[] array, int arrayIndex);
		IdoubleEnumerator GetEnumerator ();
	}
}
