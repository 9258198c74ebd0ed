namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Typed counterpart of IList for Vector3 values.
	/// </summary>
	public interface IVector3List : IVector3Collection
	{
		bool IsFixedSize { get; }
		bool IsReadOnly { get; }
		Vector3 this [int index] { get; set; }
		int Add (Vector3 value);
		void Clear ();
		bool Contains (Vector3 value);
		int IndexOf (Vector3 value);
		void Insert (int index, Vector3 value);
		void Remove (Vector3 value);
		void RemoveAt (int index);
	}
}
