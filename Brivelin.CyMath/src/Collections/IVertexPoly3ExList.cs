/*
 * Typed list contract for VertexPoly3Ex built on its collection interface alone, without the
 * non-generic IList.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVertexPoly3ExList : IVertexPoly3ExCollection
	{
		bool IsFixedSize { get; }
		bool IsReadOnly { get; }
		new Brivelin.CyMath.Geo3D.VertexPoly3Ex this [int index] { get; set; }
		/// <summary>
		/// Add returns an int in the style of IList.Add, though IList is not extended here.
		/// </summary>
		int Add (Brivelin.CyMath.Geo3D.VertexPoly3Ex value);
		void Clear ();
		bool Contains (Brivelin.CyMath.Geo3D.VertexPoly3Ex value);
		int IndexOf (Brivelin.CyMath.Geo3D.VertexPoly3Ex value);
		void Insert (int index, Brivelin.CyMath.Geo3D.VertexPoly3Ex value);
		void Remove (Brivelin.CyMath.Geo3D.VertexPoly3Ex value);
		void RemoveAt (int index);
	}
}
