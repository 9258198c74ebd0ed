namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Typed counterpart of IList for Vector2 values.
	/// </summary>
	public interface IVector2List : IVector2Collection
	{
		bool IsFixedSize { get; }
		bool IsReadOnly { get; }
		Vector2 this [int index] { get; set; }
		int Add (Vector2 value);
		void Clear ();
		bool Contains (Vector2 value);
		int IndexOf (Vector2 value);
		void Insert (int index, Vector2 value);
		void Remove (Vector2 value);
		void RemoveAt (int index);
	}
}
