/*
 * Typed Vertex3 list contract built only on IVertex3Collection, not IList; Add still returns an
 * int.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVertex3List : IVertex3Collection
	{
		bool IsFixedSize { get; }
		bool IsReadOnly { get; }
		new Vertex3 this [int index] { get; set; }
		int Add (Vertex3 value);
		void Clear ();
		bool Contains (Vertex3 value);
		int IndexOf (Vertex3 value);
		void Insert (int index, Vertex3 value);
		void Remove (Vertex3 value);
		void RemoveAt (int index);
	}
}
