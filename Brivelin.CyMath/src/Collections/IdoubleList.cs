namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Typed counterpart of IList for double values.
	/// </summary>
	public interface IdoubleList : IdoubleCollection
	{
		bool IsFixedSize { get; }
		bool IsReadOnly { get; }
		double this [int index] { get; set; }
		int Add (double value);
		void Clear ();
		bool Contains (double value);
		int IndexOf (double value);
		void Insert (int index, double value);
		void Remove (double value);
		void RemoveAt (int index);
	}
}
