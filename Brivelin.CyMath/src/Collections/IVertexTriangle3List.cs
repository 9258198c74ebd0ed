/*
 * List contract for VertexTriangle3 that joins the typed collection interface with the non-generic
 * IList.
 */
namespace Brivelin.CyMath.Collections
{
	public interface IVertexTriangle3List : IVertexTriangle3Collection, System.Collections.IList
	{
		bool IsFixedSize { get; }
		bool IsReadOnly { get; }
		/// <summary>
		/// This typed indexer hides IList's object indexer, so implementers must also supply that
		/// one, converting to and from object.
		/// </summary>
		new Brivelin.CyMath.Geo3D.VertexTriangle3 this [int index] { get; set; }
		int Add (Brivelin.CyMath.Geo3D.VertexTriangle3 value);
		void Clear ();
		bool Contains (Brivelin.CyMath.Geo3D.VertexTriangle3 value);
		int IndexOf (Brivelin.CyMath.Geo3D.VertexTriangle3 value);
		void Insert (int index, Brivelin.CyMath.Geo3D.VertexTriangle3 value);
		void Remove (Brivelin.CyMath.Geo3D.VertexTriangle3 value);
		void RemoveAt (int index);
	}
}
