// Stand-in for Tao.OpenGl's Glu class (the OpenGL utility library binding). gluPerspective and
// gluLookAt multiply the current matrix of the Gl stand-in as GLU does; the tessellator splits the
// contours it is given into triangles with CyMath's Tesselator (the first contour is the outline,
// the others are its holes; the properties stay at GLU's defaults) and hands them to the begin,
// vertex and end callbacks as GL_TRIANGLES, merging vertices at one place through the combine
// callback as GLU does; mipmaps are not built.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Tao.OpenGl
{
	public static class Glu
	{
		public const int GLU_TESS_BEGIN = 100100;
		public const int GLU_TESS_VERTEX = 100101;
		public const int GLU_TESS_END = 100102;
		public const int GLU_TESS_ERROR = 100103;
		public const int GLU_TESS_COMBINE = 100105;
		public const int GLU_TESS_WINDING_RULE = 100140;
		public const int GLU_TESS_WINDING_ODD = 100130;
		public const int GLU_TESS_COORD_TOO_LARGE = 100155;
		private const double GLU_TESS_MAX_COORD = 1.0e150;

		/// <summary>
		/// Handle of a tessellator object. Data points to its callback slots, one for each of
		/// GLU_TESS_BEGIN ... GLU_TESS_COMBINE_DATA, which the glu32 stand-in fills as well.
		/// </summary>
		public struct GLUtesselator
		{
			public IntPtr Data;
		}

		public delegate void TessBeginCallback(int type);
		public delegate void TessEndCallback();
		public delegate void TessErrorCallback(int errorCode);
		private delegate void TessVertexCallback(IntPtr vertexData);
		private delegate void TessCombineCallback(IntPtr coordinates, IntPtr vertexData, IntPtr weight, IntPtr[] outData);

		private const int CallbackSlots = 12;

		/// <summary>The contours given since gluTessBeginPolygon, and the callbacks kept alive.</summary>
		private sealed class TessObject
		{
			public readonly Delegate[] Callbacks = new Delegate[CallbackSlots];
			public readonly List<List<double[]>> Contours = new List<List<double[]>>();
			public readonly List<GCHandle> Data = new List<GCHandle>();
		}

		private static readonly Dictionary<IntPtr, TessObject> tesselators = new Dictionary<IntPtr, TessObject>();

		public static void gluPerspective(double fovy, double aspect, double zNear, double zFar)
		{
			double f = 1.0 / Math.Tan(fovy * Math.PI / 360.0);
			Gl.Multiply(new double[] { f / aspect, 0, 0, 0, 0, f, 0, 0, 0, 0, (zFar + zNear) / (zNear - zFar), -1, 0, 0, 2 * zFar * zNear / (zNear - zFar), 0 });
		}

		public static void gluLookAt(double eyeX, double eyeY, double eyeZ, double centerX, double centerY, double centerZ, double upX, double upY, double upZ)
		{
			double[] f = Normalize(centerX - eyeX, centerY - eyeY, centerZ - eyeZ);
			double[] s = Normalize(f[1] * upZ - f[2] * upY, f[2] * upX - f[0] * upZ, f[0] * upY - f[1] * upX);
			double[] u = { s[1] * f[2] - s[2] * f[1], s[2] * f[0] - s[0] * f[2], s[0] * f[1] - s[1] * f[0] };
			Gl.Multiply(new double[] { s[0], u[0], -f[0], 0, s[1], u[1], -f[1], 0, s[2], u[2], -f[2], 0, 0, 0, 0, 1 });
			Gl.glTranslated(-eyeX, -eyeY, -eyeZ);
		}

		private static double[] Normalize(double x, double y, double z)
		{
			double l = Math.Sqrt(x * x + y * y + z * z);
			return l > 0 ? new[] { x / l, y / l, z / l } : new[] { x, y, z };
		}

		public static int gluBuild2DMipmaps(int target, int internalFormat, int width, int height, int format, int type, IntPtr data) { return 0; }
		public static int gluBuild2DMipmaps(int target, int internalFormat, int width, int height, int format, int type, object data) { return 0; }
		public static string gluErrorString(int errorCode) { return "GLU error " + errorCode; }
		public static GLUtesselator gluNewTess()
		{
			GLUtesselator tess;
			tess.Data = Marshal.AllocHGlobal(CallbackSlots * IntPtr.Size);
			for (int i = 0; i < CallbackSlots; i++)
			{
				Marshal.WriteIntPtr(tess.Data, i * IntPtr.Size, IntPtr.Zero);
			}
			tesselators[tess.Data] = new TessObject();
			return tess;
		}

		public static void gluDeleteTess(GLUtesselator tess)
		{
			Release(tesselators[tess.Data]);
			tesselators.Remove(tess.Data);
			Marshal.FreeHGlobal(tess.Data);
		}

		public static void gluTessBeginPolygon(GLUtesselator tess, IntPtr data)
		{
			Release(tesselators[tess.Data]);
		}

		public static void gluTessBeginContour(GLUtesselator tess)
		{
			tesselators[tess.Data].Contours.Add(new List<double[]>());
		}

		public static void gluTessEndContour(GLUtesselator tess) { }

		/// <summary>
		/// Adds a vertex to the current contour. Its data stays pinned until the polygon ends, as the
		/// callbacks read it through a pointer.
		/// </summary>
		public static void gluTessVertex(GLUtesselator tess, double[] location, double[] data)
		{
			TessObject t = tesselators[tess.Data];
			double[] vertex = new double[3];
			bool tooLarge = false;
			for (int i = 0; i < 3; i++)
			{
				vertex[i] = Math.Max(-GLU_TESS_MAX_COORD, Math.Min(GLU_TESS_MAX_COORD, location[i]));
				tooLarge |= vertex[i] != location[i];
			}
			if (tooLarge)
			{
				Call(tess, GLU_TESS_ERROR, typeof(TessErrorCallback), GLU_TESS_COORD_TOO_LARGE);
			}
			t.Data.Add(GCHandle.Alloc(data, GCHandleType.Pinned));
			t.Contours[t.Contours.Count - 1].Add(vertex);
		}

		/// <summary>Triangulates the contours and hands the triangles to the callbacks.</summary>
		public static void gluTessEndPolygon(GLUtesselator tess)
		{
			TessObject t = tesselators[tess.Data];
			try
			{
				Poly3Ex poly = new Poly3Ex();
				List<Vector3> places = new List<Vector3>();
				List<IntPtr> data = new List<IntPtr>();
				int n = 0;
				foreach (List<double[]> contour in t.Contours)
				{
					Poly3 p = new Poly3();
					foreach (double[] v in contour)
					{
						Vector3 place = new Vector3(v[0], v[1], v[2]);
						p.Points.Add(place);
						IntPtr vertexData = t.Data[n++].AddrOfPinnedObject();
						int same = places.FindIndex(q => q.x == place.x && q.y == place.y && q.z == place.z);
						if (same < 0)
						{
							places.Add(place);
							data.Add(vertexData);
						}
						else
						{
							data[same] = Combine(tess, place, data[same], vertexData);
						}
					}
					poly.AddPoly(p);
				}

				Triangle3List triangles = Tesselator.Tesselate(poly);
				if (triangles.Count > 0)
				{
					Call(tess, GLU_TESS_BEGIN, typeof(TessBeginCallback), Gl.GL_TRIANGLES);
					foreach (Triangle3 triangle in triangles)
					{
						// The triangles hold copies of the points: each corner is found again by its place.
						foreach (Vector3 corner in new[] { triangle.p1, triangle.p2, triangle.p3 })
						{
							int k = places.FindIndex(q => q.x == corner.x && q.y == corner.y && q.z == corner.z);
							Call(tess, GLU_TESS_VERTEX, typeof(TessVertexCallback), data[k]);
						}
					}
					Call(tess, GLU_TESS_END, typeof(TessEndCallback));
				}
			}
			finally
			{
				Release(t);
			}
		}

		/// <summary>
		/// Two vertices at one place become one: the combine callback makes its data with half the
		/// weight of each, as GLU does; without a combine callback the first vertex's data stands.
		/// </summary>
		private static IntPtr Combine(GLUtesselator tess, Vector3 place, IntPtr first, IntPtr second)
		{
			if (Marshal.ReadIntPtr(tess.Data, (GLU_TESS_COMBINE - GLU_TESS_BEGIN) * IntPtr.Size) == IntPtr.Zero)
			{
				return first;
			}
			GCHandle coordinates = GCHandle.Alloc(new double[] { place.x, place.y, place.z }, GCHandleType.Pinned);
			GCHandle vertexData = GCHandle.Alloc(new IntPtr[] { first, second, IntPtr.Zero, IntPtr.Zero }, GCHandleType.Pinned);
			GCHandle weight = GCHandle.Alloc(new float[] { 0.5f, 0.5f, 0, 0 }, GCHandleType.Pinned);
			IntPtr[] outData = new IntPtr[1];
			try
			{
				Call(tess, GLU_TESS_COMBINE, typeof(TessCombineCallback), coordinates.AddrOfPinnedObject(), vertexData.AddrOfPinnedObject(), weight.AddrOfPinnedObject(), outData);
			}
			finally
			{
				coordinates.Free();
				vertexData.Free();
				weight.Free();
			}
			return outData[0];
		}

		/// <summary>Calls the callback in the slot of <paramref name="which"/>, if one is set.</summary>
		private static void Call(GLUtesselator tess, int which, Type type, params object[] args)
		{
			IntPtr function = Marshal.ReadIntPtr(tess.Data, (which - GLU_TESS_BEGIN) * IntPtr.Size);
			if (function == IntPtr.Zero)
			{
				return;
			}
			try
			{
				Marshal.GetDelegateForFunctionPointer(function, type).DynamicInvoke(args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static void Release(TessObject t)
		{
			foreach (GCHandle handle in t.Data)
			{
				handle.Free();
			}
			t.Data.Clear();
			t.Contours.Clear();
		}

		/// <summary>Properties stay at GLU's defaults (odd winding rule, triangles out).</summary>
		public static void gluTessProperty(GLUtesselator tess, int which, double value) { }

		public static void gluTessCallback(GLUtesselator tess, int which, TessBeginCallback callback) { SetCallback(tess, which, callback); }
		public static void gluTessCallback(GLUtesselator tess, int which, TessEndCallback callback) { SetCallback(tess, which, callback); }
		public static void gluTessCallback(GLUtesselator tess, int which, TessErrorCallback callback) { SetCallback(tess, which, callback); }

		private static void SetCallback(GLUtesselator tess, int which, Delegate callback)
		{
			tesselators[tess.Data].Callbacks[which - GLU_TESS_BEGIN] = callback;
			Marshal.WriteIntPtr(tess.Data, (which - GLU_TESS_BEGIN) * IntPtr.Size, callback == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(callback));
		}
	}
}
