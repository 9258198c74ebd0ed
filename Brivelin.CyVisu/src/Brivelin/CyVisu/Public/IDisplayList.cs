/*
 * Exposes mesh data for reading: vertices, faces with face normals, edges, a settable material and
 * a scene node, plus ray hit tests against the mesh.
 */
using Brivelin.CyMath;
using Brivelin.CyVisu.Geometry;

namespace Brivelin.CyVisu.Public;

public interface IDisplayList
{
	int VertexCount { get; }

	VertexArray Vertices { get; }

	int FaceCount { get; }

	int[] Faces { get; }

	float[] FaceNormals { get; }

	int EdgeCount { get; }

	VertexEdge[] Edges { get; }

	IMaterial Material { get; set; }

	ISceneNode SceneNode { get; }

	void GetVertex(int index, Vector3 vtx);

	void GetNormal(int index, Vector3 nrm);

	void GetTexcoord(int index, Vector2 tex);

	/// <summary>
	/// Returns the three vertex indices of one face through the ref parameters, so each face here
	/// has three corners.
	/// </summary>
	void GetFace(int index, ref int vtx0, ref int vtx1, ref int vtx2);

	void GetEdge(int index, ref VertexEdge edge);

	void GetFaceNormal(int index, Vector3 fnrm);

	/// <summary>
	/// Returns whether the ray hits, and gives the index of the face that was hit through the out
	/// parameter face.
	/// </summary>
	bool Intersection(Ray ray, Vector3 pos, Vector3 nrm, Vector2 tex, out int face);

	bool Intersects(Ray ray);

	int FindEdge(int v1, int v2);
}
