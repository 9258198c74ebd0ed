namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// A vertex edge is an edge of a triangle, defined by two vertices with 
	/// indices v1 and v2. With the indices of the triangle (f1, f2).
	/// The dot stores the dot product of the normal vectors
	/// of the adjecent triangles.
	/// </summary>
	public struct VertexEdge {
		public int v1;
		public int v2;
		/// <summary>
		/// f1 and f2 are the two triangles that share the edge from v1 to v2.
		/// </summary>
		public int f1;
		public int f2;
		/// <summary>
		/// With unit normals, dot is 1 for coplanar faces and 0 for faces at a right angle. A lower
		/// dot means a sharper edge.
		/// </summary>
		public double dot;
	}
}
