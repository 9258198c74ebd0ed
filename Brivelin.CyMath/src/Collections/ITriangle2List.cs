/*
 * List contract for Triangle2 that joins the typed collection interface with the non-generic
 * IList.
 */
namespace Brivelin.CyMath.Collections
{
	public interface ITriangle2List : ITriangle2Collection, System.Collections.IList
	{
		bool IsFixedSize { get; }
		bool IsReadOnly { get; }
		/// <summary>
		/// This typed indexer hides IList's object indexer, so implementers must also supply that
		/// one.
		/// </summary>
		new Brivelin.CyMath.Geo2D.Triangle2 this [int index] { get; set; }
		int Add (Brivelin.CyMath.Geo2D.Triangle2 value);
		void Clear ();
		bool Contains (Brivelin.CyMath.Geo2D.Triangle2 value);
		int IndexOf (Brivelin.CyMath.Geo2D.Triangle2 value);
		void Insert (int index, Brivelin.CyMath.Geo2D.Triangle2 value);
		void Remove (Brivelin.CyMath.Geo2D.Triangle2 value);
		void RemoveAt (int index);
	}
}
