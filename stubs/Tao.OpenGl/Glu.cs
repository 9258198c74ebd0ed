// Stand-in for Tao.OpenGl's Glu class (the OpenGL utility library binding). gluPerspective and
// gluLookAt multiply the current matrix of the Gl stand-in as GLU does; the tessellator calls
// produce no triangles (no GLU is there to run them); mipmaps are not built.
using System;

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

		/// <summary>Handle of a tessellator object.</summary>
		public struct GLUtesselator
		{
			public IntPtr Data;
		}

		public delegate void TessBeginCallback(int type);
		public delegate void TessEndCallback();
		public delegate void TessErrorCallback(int errorCode);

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
		public static GLUtesselator gluNewTess() { return new GLUtesselator(); }
		public static void gluDeleteTess(GLUtesselator tess) { }
		public static void gluTessBeginPolygon(GLUtesselator tess, IntPtr data) { }
		public static void gluTessEndPolygon(GLUtesselator tess) { }
		public static void gluTessBeginContour(GLUtesselator tess) { }
		public static void gluTessEndContour(GLUtesselator tess) { }
		public static void gluTessVertex(GLUtesselator tess, double[] location, double[] data) { }
		public static void gluTessProperty(GLUtesselator tess, int which, double value) { }
		public static void gluTessCallback(GLUtesselator tess, int which, TessBeginCallback callback) { }
		public static void gluTessCallback(GLUtesselator tess, int which, TessEndCallback callback) { }
		public static void gluTessCallback(GLUtesselator tess, int which, TessErrorCallback callback) { }
	}
}
