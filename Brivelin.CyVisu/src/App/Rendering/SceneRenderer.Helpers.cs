/*
 * Helpers for SceneRenderer: a per-Guid record of geometry buffer ids, tangents and a frame
 * counter, and a comparer that orders scene nodes by the distance of their world positions from
 * the camera position read at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Vector3 = Brivelin.CyMath.Vector3;

namespace App.Rendering
{
	internal partial class SceneRenderer : DefaultRenderer
	{
		#region Misc
		private class GeometryBuffers
		{
			public int vertexID;
			public int normalID;
			public int texcoordID;
			public int faceNormalID;
			public float[] tangents;
			public int lastFrame;
		}
		private class GeometryBufferMap : Dictionary<Guid, GeometryBuffers>
		{
		}
		private class DistanceToCameraComparer : IComparer
		{
			private Vector3 cameraPosition;
			public DistanceToCameraComparer(ICameraNode camera)
			{
				cameraPosition = camera.Position;
			}

			public int Compare(object x, object y)
			{
				ISceneNode n1 = (ISceneNode)x;
				ISceneNode n2 = (ISceneNode)y;

				double d1 = cameraPosition.GetDistanceTo(n1.GetWorldPosition());
				double d2 = cameraPosition.GetDistanceTo(n2.GetWorldPosition());

				if (Util.NearEqual(d1, d2, 0.00001))
				{
					return 0;
				}
				else if (!(d2 < d1))
				{
					// A nearer x returns 1, so sorting puts farther nodes first: d1=2, d2=5 gives
					// 1, placing x after y; distances within 0.00001 count as equal.
					return 1;
				}
				return -1;
			}
		}
		#endregion
	}
}
