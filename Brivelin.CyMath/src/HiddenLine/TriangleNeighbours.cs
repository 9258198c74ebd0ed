using System;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.HiddenLine {
	/// <summary>
	/// TriangleNeighbours finds the neighbours of a Triangle3List.
	/// </summary>
	public sealed class TriangleNeighbours {
		#region Private Constructor
		TriangleNeighbours() {
		}
		#endregion
		#region Toggle Edge Flags
		/// <summary>
		/// TriangleSetFlag sets an given edge in a triangle's flag to a specific value.
		/// </summary>
		/// <param name="t">Controlling triangle</param>
		/// <param name="edge">Edge to toggle</param>
		/// <param name="flag">Flag to toggle to</param>
		public static void TriangleSetFlag(Triangle3 t, int edge, bool flag) {
			// Edge i's flag is stored in the Tag of corner i, the edge's start point; this
			// overwrites any other Tag on that point.
			if (edge == 0) {
				t.p1.Tag = flag;
			}
			if (edge == 1) {
				t.p2.Tag = flag;
			}
			if (edge == 2) {
				t.p3.Tag = flag;
			}
		}
		#endregion

		/// <summary>The edges of a triangle by their corners: Ab is edge 0 (p1-p2), Bc 1, Ca 2.</summary>
		public enum NeighbourEdge { Ab = 0, Bc = 1, Ca = 2 }

		/// <summary>Same as TriangleGetFlag(t, (int)edge).</summary>
		public static bool TriangleGetFlag(Triangle3 t, NeighbourEdge edge) {
			return TriangleGetFlag(t, (int)edge);
		}

		#region GetFlag
		/// <summary>
		/// Gets the flag of a given edge in a triangle.
		/// </summary>
		/// <param name="t">Controlling triangle</param>
		/// <param name="edge">Edge to read</param>
		public static bool TriangleGetFlag(Triangle3 t, int edge) {
			object flag = t.p1.Tag;
			if (edge == 1) {
				flag = t.p2.Tag;
			}
			if (edge == 2) {
				flag = t.p3.Tag;
			}
			// A Tag that isn't a bool reads as false, so the edge counts as unshared.
			if (flag is bool) {
				return (bool)flag;
			}
			return false;
		}
		#endregion

		#region Neighbour edge detection
		/// <summary>
		/// Determines whether lines are same (with a tolerance)
		/// </summary>
		/// <param name="p1">Start-point of line #1</param>
		/// <param name="p2">End-point of line #1</param>
		/// <param name="p3">Start-point of line #2</param>
		/// <param name="p4">End-point of line #2</param>
		/// <param name="dTol">Distance tolerance value</param>
		public static bool LinePointsNearEqual(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, double dTol) {
			// Matches in either direction, so shared edges walked opposite ways by neighbouring
			// triangles still match.
			if (p1.GetDistanceTo(p3) < dTol && p2.GetDistanceTo(p4) < dTol) {
				return true;
			}
			if (p2.GetDistanceTo(p3) < dTol && p1.GetDistanceTo(p4) < dTol) {
				return true;
			}
			return false;
		}
		#endregion

		#region Vector Selection from Triangle3
		/// <summary>
		/// Returns the corner of a triangle with the given index.
		/// </summary>
		/// <param name="t">Controlling triangle</param>
		/// <param name="index">Corner index</param>
		/// <returns>The corner vector</returns>
		public static Vector3 TriangleGetVectorRef(Triangle3 t, int index) {
			if (index == 0) {
				return t.p1;
			}
			if (index == 1) {
				return t.p2;
			}
			return t.p3;
		}
		#endregion

		#region Find neighbour edges
		/// <summary>
		/// Finds and toggles neighbour edges
		/// </summary>
		/// <param name="T1">First triangle</param>
		/// <param name="T2">Second triangle</param>
		/// <param name="dTol">Distance tolerance value</param>
		public static void TriangleSetNeighbourEdges(Triangle3 T1, Triangle3 T2, double dTol) {
			try {
				for (int e1 = 0; e1 < 3; e1++) {
					// Only unflagged edges are compared, and the method returns after the first
					// match, so each call marks at most one shared edge per pair.
					if (!TriangleGetFlag(T1, e1)) {
						for (int e2 = 0; e2 < 3; e2++) {
							if (!TriangleGetFlag(T2, e2)) {
								int i = e1 + 1;
								if (i > 2) {
									i = 0;
								}
								int j = e2 + 1;
								if (j > 2) {
									j = 0;
								}

								if (LinePointsNearEqual(TriangleGetVectorRef(T1, e1),
									TriangleGetVectorRef(T1, i),
									TriangleGetVectorRef(T2, e2),
									TriangleGetVectorRef(T2, j), dTol)) {
									TriangleSetFlag(T1, e1, true);
									TriangleSetFlag(T2, e2, true);
									return;
								}
							}
						}
					}
				}
			} catch (Exception e) {
				Logging.Log(null, e);
			}
		}


		/// <summary>
		/// Resets the edge flags of all triangles and marks the shared edges.
		/// </summary>
		/// <param name="tList">Triangles to examine</param>
		public static void FindNeighbours(Triangle3List tList) {
			// Fixed absolute tolerance independent of units; all Tags are reset first so earlier
			// runs leave no flags, and the pair loop is quadratic in the triangle count.
			double dTol = 1E-05;
			int iTotal = tList.Count;
			bool toggle = false;
			foreach (Triangle3 t in tList) {
				t.p1.Tag = toggle;
				t.p2.Tag = toggle;
				t.p3.Tag = toggle;
			}

			for (int i = 0; i < iTotal; i++) {
				for (int j = i + 1; j < iTotal; j++) {
					TriangleSetNeighbourEdges(tList[i], tList[j], dTol);
				}
			}
		}
		#endregion
	}
}
