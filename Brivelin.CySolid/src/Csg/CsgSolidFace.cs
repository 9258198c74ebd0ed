using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

namespace Brivelin.CySolid.Csg
{
	/// <summary>
	/// Solid Face information.
	/// </summary>
	public class CsgSolidFace
	{
		private readonly CsgSolidInfo myParentInfo;
		private CyOpenSolid.Face myFace;
		private readonly Poly3Ex myPoly;
		private readonly Plane myPlane;

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="face">The associated OpenSolid face object.</param>
		/// <param name="parentSolidInfo">The parent solid info object.</param>
		public CsgSolidFace(CyOpenSolid.Face face, CsgSolidInfo parentSolidInfo)
		{
			myParentInfo = parentSolidInfo;
			myFace = face;
			// PolyExFromExternalFace may return null. The face is then kept without a plane, and IsValid reports
			// false.
			myPoly = Solid.PolyExFromExternalFace(face);
			if (!ReferenceEquals(myPoly, null))
			{
				myPlane = myPoly.GetPolygonPlane();
				// The plane tag holds the inverted normal, which PlaneNormalInverted and IsValid
				// read.
				myPlane.Tag = myPlane.Normal.Inverted();
			}
		}

		/// <summary>
		/// Associated OpenSolid face object.
		/// </summary>
		public CyOpenSolid.Face Face
		{
			get { return myFace; }
		}

		/// <summary>
		/// The polygon of the face.
		/// </summary>
		public Poly3Ex Poly
		{
			get { return myPoly; }
		}

		/// <summary>
		/// The plane of the polygon.
		/// </summary>
		public Plane Plane
		{
			get { return myPlane; }
		}

		/// <summary>
		/// The inverted surface normal.
		/// </summary>
		public Vector3 PlaneNormalInverted
		{
			get
			{
				if(ReferenceEquals(myPlane, null))
				{
					return null;
				}
				return myPlane.Tag as Vector3;
			}
		}

		/// <summary>
		/// The parent solid information.
		/// </summary>
		public CsgSolidInfo ParentInfo
		{
			get { return myParentInfo; }
		}

		/// <summary>
		/// Determines whether this instance contains valid and consistent polygon and plane definitions.
		/// </summary>
		public bool IsValid
		{
			get
			{
				// A face is valid only when it has a plane whose tag has been set to a Vector3.
				return !ReferenceEquals(myPlane, null) && myPlane.Tag is Vector3;
			}
		}

		/// <summary>
		/// Copies the face parameter values of another instance to this instance.
		/// </summary>
		/// <param name="sourceFace">The source face.</param>
		public void CopyFaceParameters(CsgSolidFace sourceFace)
		{
			if (sourceFace == null)
			{
				return;
			}
			try
			{
				// Only loops present in both faces and with equal vertex counts of at least three
				// are copied; all other loops are skipped.
				myFace.SurfaceNb = sourceFace.myFace.SurfaceNb;
				for (int i = 0; i < Util.Min(myFace.loopCount, sourceFace.myFace.loopCount); i++)
				{
					if (myFace.loops[i].vertexCount != sourceFace.myFace.loops[i].vertexCount || myFace.loops[i].vertexCount <= 2)
					{
						continue;
					}
					// The source's first two vertices are located in this loop by position, to
					// find where the copy starts and in which direction it runs. A reversed
					// winding copies backwards.
					int dstIndex = GetVertexIndex(myFace.loops[i], sourceFace.myFace.loops[i].vertices[0]);
					int srcProceedingVertexIndex = GetVertexIndex(myFace.loops[i], sourceFace.myFace.loops[i].vertices[1]);
					bool forward = srcProceedingVertexIndex == (dstIndex + 1) % myFace.loops[i].vertexCount;
					if (dstIndex < 0 || srcProceedingVertexIndex < 0)
					{
						continue;
					}
					for (int k = 0; k < sourceFace.myFace.loops[i].vertexCount; k++)
					{
						myFace.loops[i].vertices[dstIndex].nx = sourceFace.myFace.loops[i].vertices[k].nx;
						myFace.loops[i].vertices[dstIndex].ny = sourceFace.myFace.loops[i].vertices[k].ny;
						myFace.loops[i].vertices[dstIndex].nz = sourceFace.myFace.loops[i].vertices[k].nz;
						myFace.loops[i].vertices[dstIndex].u = sourceFace.myFace.loops[i].vertices[k].u;
						myFace.loops[i].vertices[dstIndex].v = sourceFace.myFace.loops[i].vertices[k].v;
						if (forward)
						{
							dstIndex = (dstIndex + 1) % sourceFace.myFace.loops[i].vertexCount;
						}
						else
						{
							// In C# the remainder keeps the sign of the dividend, so the count is
							// added first to wrap from index 0 to the last index.
							dstIndex = (dstIndex - 1 + sourceFace.myFace.loops[i].vertexCount) % sourceFace.myFace.loops[i].vertexCount;
						}
					}
				}
			}
			catch (Exception exception)
			{
				// A failure partway through is logged, so some vertices may already have been
				// updated.
				Logging.Log(this, exception);
			}
		}

		/// <summary>
		/// Creates the face parameters with reference to another instance.
		/// </summary>
		/// <param name="sourceFace">The source face.</param>
		public void CreateFaceParameters(CsgSolidFace sourceFace)
		{
			if (sourceFace == null)
			{
				return;
			}
			myFace.SurfaceNb = sourceFace.myFace.SurfaceNb;
			int texMode = 0;
			CsgNodeSolid srcNode = sourceFace.myParentInfo.Node as CsgNodeSolid;
			if (srcNode != null)
			{
				texMode = CsgSolidInfo.TextureGenerationMode(srcNode.TextureModeParams);
			}
			for (int i = 0; i < myFace.loopCount; i++)
			{
				for (int k = 0; k < myFace.loops[i].vertexCount; k++)
				{
					// Each vertex is moved into the source node's local space, its UV is computed
					// there with the source's texture mode, and it is then moved back out.
					myFace.loops[i].vertices[k].Transform(sourceFace.myParentInfo.FinalTransformationInverse,
						sourceFace.myParentInfo.FinalTransformation);
					myFace.loops[i].vertices[k].CalculateUV(texMode);
					myFace.loops[i].vertices[k].Transform(sourceFace.myParentInfo.FinalTransformation,
						sourceFace.myParentInfo.FinalTransformationInverse);
				}
			}
		}

		/// <summary>
		/// Transforms the geometry of the face.
		/// </summary>
		/// <param name="transformation">The transformation.</param>
		public virtual void Transform(Matrix4 transformation)
		{
			try
			{
				myPoly.Transform(transformation);
				// The plane and its inverted-normal tag are refreshed from the transformed
				// polygon, which keeps IsValid consistent.
				myPlane.CopyValuesFrom(myPoly.GetPolygonPlane());
				myPlane.Tag = myPlane.Normal.Inverted();
				for (int i = 0; i < myFace.loopCount; i++)
				{
					for (int k = 0; k < myFace.loops[i].vertexCount; k++)
					{
						myFace.loops[i].vertices[k].Transform(transformation);
					}
				}
			}
			catch (Exception exception)
			{
				Logging.Log(this, exception);
			}
		}

		internal void cj()
		{
			foreach (CyOpenSolid.Vertex vertex in myFace.loops[0].vertices)
			{
			}
		}

		/// <summary>
		/// Finds the index corresponding to a vertex in a loop,.
		/// </summary>
		/// <param name="loop">The loop object to search in.</param>
		/// <param name="vertex">The vertex object to find.</param>
		/// <returns>The index of the vertex or -1 in case of failure.</returns>
		/// <remarks>
		/// The vertex is sought only by comparing x/y/z coordinate values.
		/// </remarks>
		private static int GetVertexIndex(CyOpenSolid.Loop loop, CyOpenSolid.Vertex vertex)
		{
			for (int v = 0; v < loop.vertexCount; v++)
			{
				// Matching uses only positions within NearEqual tolerance; the first loop vertex
				// that matches is returned.
				if (!Util.NearEqual(loop.vertices[v].x, vertex.x) ||
					!Util.NearEqual(loop.vertices[v].y, vertex.y) ||
					!Util.NearEqual(loop.vertices[v].z, vertex.z))
				{
					continue;
				}
				return v;
			}
			return -1;
		}
	}
}
