using System;
using System.Collections.Generic;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.CySolid.Csg
{
	/// <summary>
	/// The faces of the solid a CSG node computed, with the node's final transformation (its own
	/// and all its parents'), so that the faces of a result solid can find the leaf faces they
	/// come from and take over their normals and texture coordinates.
	/// </summary>
	public class CsgSolidInfo
	{
		/// <summary>Tolerance of the plane comparison of faces.</summary>
		private const double PlaneTolerance = 1e-6;

		private readonly Solid solid;
		private readonly CsgTreeNode node;
		private readonly List<CsgSolidFace> faces = new List<CsgSolidFace>();
		private readonly HashSet<CsgSolidFace> facesWithParameters = new HashSet<CsgSolidFace>();
		private readonly Matrix4 finalTransformation;
		private readonly Matrix4 finalTransformationInverse;
		private readonly BoundingBox bounds = new BoundingBox();

		/// <summary>
		/// Reads the faces of <paramref name="solid"/>, which must be in the space of
		/// <paramref name="node"/> (before the node's own transformation is applied).
		/// </summary>
		public CsgSolidInfo(Solid solid, CsgTreeNode node)
		{
			if (solid == null)
				throw new BaseArgumentNullException("solid");
			if (node == null)
				throw new BaseArgumentNullException("node");
			this.solid = solid;
			this.node = node;
			finalTransformation = node.GetFinalTransformation();
			finalTransformationInverse = finalTransformation.Inverse();
			foreach (CyOpenSolid.Face face in solid.GetExternalFaces())
			{
				if (face.loops != null && face.loopCount > 0)
					faces.Add(new CsgSolidFace(face, this));
			}
			UpdateBBox();
		}

		public CsgTreeNode Node
		{
			get { return node; }
		}

		public Solid Solid
		{
			get { return solid; }
		}

		public List<CsgSolidFace> Faces
		{
			get { return faces; }
		}

		public Matrix4 FinalTransformation
		{
			get { return finalTransformation; }
		}

		public Matrix4 FinalTransformationInverse
		{
			get { return finalTransformationInverse; }
		}

		/// <summary>Bounds of the faces, in the space they are in now (final after TransformToFinal).</summary>
		public IBounds Bounds
		{
			get { return bounds; }
		}

		/// <summary>
		/// The texture generation mode handed to the kernel's vertices (CalculateUV): the texture
		/// mode in the low byte, the texture flags above it.
		/// </summary>
		public static int TextureGenerationMode(TextureModeParams parameters)
		{
			return ((int)parameters.Mode & 0xFF) | ((int)parameters.Flags << 8);
		}

		/// <summary>
		/// Texture coordinates of every vertex from the node's texture mode, in the node's own
		/// space; call before TransformToFinal. Nodes other than solids (operations) have none.
		/// </summary>
		public void RecalcTexcoords()
		{
			CsgNodeSolid solidNode = node as CsgNodeSolid;
			if (solidNode == null)
				return;
			int mode = TextureGenerationMode(solidNode.TextureModeParams);
			foreach (CsgSolidFace face in faces)
			{
				ForEachVertex(face, delegate (CyOpenSolid.Vertex[] vertices, int k) { vertices[k].CalculateUV(mode); });
				facesWithParameters.Add(face);
			}
		}

		/// <summary>One flat normal per face, from its outer loop.</summary>
		public void RecalcNormals()
		{
			foreach (CsgSolidFace face in faces)
				face.Face.CalculateNormals();
		}

		/// <summary>Moves the faces into the final (world) space of the node.</summary>
		public void TransformToFinal()
		{
			foreach (CsgSolidFace face in faces)
				face.Transform(finalTransformation);
			UpdateBBox();
		}

		/// <summary>Drops the faces that have no valid plane, so no edge of them is matched.</summary>
		public void RecalcFaceEdgeFlags()
		{
			faces.RemoveAll(face => !face.IsValid);
		}

		public void UpdateBBox()
		{
			bounds.Reset();
			foreach (CsgSolidFace face in faces)
				ForEachVertex(face, delegate (CyOpenSolid.Vertex[] vertices, int k) { bounds.AddPoint(vertices[k].x, vertices[k].y, vertices[k].z); });
		}

		/// <summary>
		/// Gives every face of this solid the normals and texture coordinates of the face it comes
		/// from: the face of a source (leaf) solid in the same plane, facing the same way, that
		/// holds the face's first point. A face equal to its source copies the source's vertex
		/// data; a face cut out of a larger one gets them computed with the source node's texture
		/// mode. Both solids must be in final space (TransformToFinal).
		/// </summary>
		/// <param name="sourceInfos">Infos of the source solids; null entries are skipped.</param>
		/// <param name="texTransformList">Not needed here; the source nodes hold their modes.</param>
		public void ComputeFaceParameters(List<CsgSolidInfo> sourceInfos, Transform3DList texTransformList)
		{
			if (sourceInfos == null)
				return;
			foreach (CsgSolidFace face in faces)
			{
				if (!face.IsValid)
					continue;
				CsgSolidFace source = FindSourceFace(face, sourceInfos);
				if (source == null)
					continue;
				if (SameOutline(face, source))
					face.CopyFaceParameters(source);
				else
					face.CreateFaceParameters(source);
				facesWithParameters.Add(face);
			}
		}

		/// <summary>
		/// Gives the faces that got no parameters from a source face texture coordinates of this
		/// node's own mode, then updates the bounds.
		/// </summary>
		public void PrepareTexGen_UpdateTexCoords()
		{
			foreach (CsgSolidFace face in faces)
			{
				if (face.IsValid && !facesWithParameters.Contains(face))
				{
					face.CreateFaceParameters(face);
					facesWithParameters.Add(face);
				}
			}
			UpdateBBox();
		}

		private static CsgSolidFace FindSourceFace(CsgSolidFace face, List<CsgSolidInfo> sourceInfos)
		{
			Vector3 point = face.Poly.Contours[0].Points[0];
			foreach (CsgSolidInfo info in sourceInfos)
			{
				if (info == null)
					continue;
				foreach (CsgSolidFace candidate in info.faces)
				{
					if (!candidate.IsValid)
						continue;
					if (Vector3.DotProduct(face.Plane.Normal, candidate.Plane.Normal) < 1.0 - PlaneTolerance)
						continue;
					if (Math.Abs(candidate.Plane.GetDistance(point)) > PlaneTolerance * Math.Max(1.0, info.bounds.SphereRadius))
						continue;
					if (candidate.Poly.Contours[0].IsPointInside(point) || OnOutline(candidate, point))
						return candidate;
				}
			}
			return null;
		}

		private static bool OnOutline(CsgSolidFace face, Vector3 point)
		{
			foreach (Vector3 p in face.Poly.Contours[0].Points)
			{
				if (p.GetDistanceTo(point) < PlaneTolerance)
					return true;
			}
			return false;
		}

		private static bool SameOutline(CsgSolidFace a, CsgSolidFace b)
		{
			Poly3 pa = a.Poly.Contours[0], pb = b.Poly.Contours[0];
			if (pa.PointCount != pb.PointCount)
				return false;
			foreach (Vector3 p in pa.Points)
			{
				if (!OnOutline(b, p))
					return false;
			}
			return true;
		}

		private static void ForEachVertex(CsgSolidFace face, Action<CyOpenSolid.Vertex[], int> action)
		{
			CyOpenSolid.Face f = face.Face;
			for (int i = 0; i < f.loopCount; i++)
			{
				for (int k = 0; k < f.loops[i].vertexCount; k++)
					action(f.loops[i].vertices, k);
			}
		}
	}
}
