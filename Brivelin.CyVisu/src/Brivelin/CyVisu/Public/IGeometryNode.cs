/*
 * Builds a scene node's geometry step by step. It takes vertices with optional normals and texture
 * coordinates, hole vertices keyed by a hole index, single polygons or polygon lists, or the
 * contents of a display list. ClearGeometry empties the node so it can start over. The interface
 * is COM-visible and cloneable.
 */
using System;
using System.Runtime.InteropServices;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyVisu.Public;

[Guid("E1C97F06-EA00-49AA-AC8F-1EBA013F44C9")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[ComVisible(true)]
public interface IGeometryNode : ISceneNode, ICloneable
{
	void ClearGeometry();

	void AddVertex(Vertex3 vtx);

	void AddVertex(Vector3 vtx, Vector2 tex);

	void AddVertex(Vector3 vtx, Vector3 nrm, Vector2 tex);

	void AddVertex(double x, double y, double z, double u, double v);

	void AddVertex(double x, double y, double z, double nx, double ny, double nz, double u, double v);

	/// <summary>
	/// Takes the same parameters as the eight-double AddVertex overload, so callers tell the two
	/// apart only by their names.
	/// </summary>
	void AddVertex2(double x, double y, double z, double nx, double ny, double nz, double u, double v);

	void AddHoleVertex(int HoleIdx, Vector3 vtx, Vector2 tex);

	void AddHoleVertex(int HoleIdx, Vector3 vtx, Vector3 nrm, Vector2 tex);

	void AddHoleVertex(int HoleIdx, double x, double y, double z, double u, double v);

	void AddHoleVertex(int HoleIdx, double x, double y, double z, double nx, double ny, double nz, double u, double v);

	void AddHoleVertex2(int HoleIdx, double x, double y, double z, double nx, double ny, double nz, double u, double v);

	void AddPolygon(Poly3 poly);

	void AddPolygons(Poly3List polys);

	void AddPolygon(Poly3Ex poly);

	void AddPolygons(Poly3ExList polys);

	/// <summary>
	/// Takes no arguments, so it acts only on state the node already holds.
	/// </summary>
	void AddFace();

	void AddDisplayList(IDisplayList list);
}
