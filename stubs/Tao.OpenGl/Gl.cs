// Stand-in for Tao.OpenGl (the Tao Framework's OpenGL binding, class Gl): no OpenGL driver is
// called. Calls that only change driver state do nothing; object names (lists, textures, buffers,
// shaders) are handed out in sequence; the matrix stacks (glMatrixMode, glLoadIdentity,
// glLoadMatrixd, glMultMatrixd, glTranslated, glScaled, glOrtho, push/pop) are kept so that
// glGetDoublev reads back what the code set, as picking and projection code expects. Queries
// answer as a driver without extensions and shaders would.
using System;
using System.Collections.Generic;
using System.Text;

namespace Tao.OpenGl
{
	public static class Gl
	{
		public const int GL_ALWAYS = 0x207;
		public const int GL_AMBIENT = 0x1200;
		public const int GL_ARRAY_BUFFER_ARB = 0x8892;
		public const int GL_BACK = 0x405;
		public const int GL_BGRA = 0x80E1;
		public const int GL_BLEND = 0xBE2;
		public const int GL_CLAMP_TO_EDGE = 0x812F;
		public const int GL_COLOR_ATTACHMENT0_EXT = 0x8CE0;
		public const int GL_COLOR_BUFFER_BIT = 0x4000;
		public const int GL_COMPARE_R_TO_TEXTURE = 0x884E;
		public const int GL_COMPILE_STATUS = 0x8B81;
		public const int GL_CONSTANT_ATTENUATION = 0x1207;
		public const int GL_CULL_FACE = 0xB44;
		public const int GL_DECR_WRAP_EXT = 0x8508;
		public const int GL_DEPTH_ATTACHMENT_EXT = 0x8D00;
		public const int GL_DEPTH_BUFFER_BIT = 0x100;
		public const int GL_DEPTH_COMPONENT = 0x1902;
		public const int GL_DEPTH_COMPONENT16 = 0x81A5;
		public const int GL_DEPTH_COMPONENT24 = 0x81A6;
		public const int GL_DEPTH_COMPONENT32 = 0x81A7;
		public const int GL_DEPTH_TEST = 0xB71;
		public const int GL_DEPTH_TEXTURE_MODE = 0x884B;
		public const int GL_DIFFUSE = 0x1201;
		public const int GL_ELEMENT_ARRAY_BUFFER_ARB = 0x8893;
		public const int GL_EMISSION = 0x1600;
		public const int GL_EQUAL = 0x202;
		public const int GL_EXTENSIONS = 0x1F03;
		public const int GL_FALSE = 0x0;
		public const int GL_FILL = 0x1B02;
		public const int GL_FLAT = 0x1D00;
		public const int GL_FLOAT = 0x1406;
		public const int GL_FRAGMENT_SHADER = 0x8B30;
		public const int GL_FRAMEBUFFER_COMPLETE_EXT = 0x8CD5;
		public const int GL_FRAMEBUFFER_EXT = 0x8D40;
		public const int GL_FRAMEBUFFER_INCOMPLETE_ATTACHMENT_EXT = 0x8CD6;
		public const int GL_FRAMEBUFFER_INCOMPLETE_DIMENSIONS_EXT = 0x8CD9;
		public const int GL_FRAMEBUFFER_INCOMPLETE_DRAW_BUFFER_EXT = 0x8CDB;
		public const int GL_FRAMEBUFFER_INCOMPLETE_FORMATS_EXT = 0x8CDA;
		public const int GL_FRAMEBUFFER_INCOMPLETE_MISSING_ATTACHMENT_EXT = 0x8CD7;
		public const int GL_FRAMEBUFFER_INCOMPLETE_READ_BUFFER_EXT = 0x8CDC;
		public const int GL_FRAMEBUFFER_UNSUPPORTED_EXT = 0x8CDD;
		public const int GL_FRONT = 0x404;
		public const int GL_FRONT_AND_BACK = 0x408;
		public const int GL_INCR_WRAP_EXT = 0x8507;
		public const int GL_INFO_LOG_LENGTH = 0x8B84;
		public const int GL_INTENSITY = 0x8049;
		public const int GL_KEEP = 0x1E00;
		public const int GL_LEQUAL = 0x203;
		public const int GL_LESS = 0x201;
		public const int GL_LIGHT0 = 0x4000;
		public const int GL_LIGHTING = 0xB50;
		public const int GL_LIGHT_MODEL_AMBIENT = 0xB53;
		public const int GL_LIGHT_MODEL_LOCAL_VIEWER = 0xB51;
		public const int GL_LINE = 0x1B01;
		public const int GL_LINEAR = 0x2601;
		public const int GL_LINEAR_ATTENUATION = 0x1208;
		public const int GL_LINEAR_MIPMAP_LINEAR = 0x2703;
		public const int GL_LINES = 0x1;
		public const int GL_LINE_SMOOTH = 0xB20;
		public const int GL_LINE_SMOOTH_HINT = 0xC52;
		public const int GL_LINK_STATUS = 0x8B82;
		public const int GL_LIST_BIT = 0x20000;
		public const int GL_MAX_LIGHTS = 0xD31;
		public const int GL_MAX_MODELVIEW_STACK_DEPTH = 0xD36;
		public const int GL_MAX_PROJECTION_STACK_DEPTH = 0xD38;
		public const int GL_MAX_TEXTURE_SIZE = 0xD33;
		public const int GL_MAX_TEXTURE_STACK_DEPTH = 0xD39;
		public const int GL_MODELVIEW = 0x1700;
		public const int GL_MODELVIEW_MATRIX = 0xBA6;
		public const int GL_NEAREST = 0x2600;
		public const int GL_NICEST = 0x1102;
		public const int GL_NONE = 0x0;
		public const int GL_NORMALIZE = 0xBA1;
		public const int GL_NORMAL_ARRAY = 0x8075;
		public const int GL_ONE = 0x1;
		public const int GL_ONE_MINUS_SRC_ALPHA = 0x303;
		public const int GL_PERSPECTIVE_CORRECTION_HINT = 0xC50;
		public const int GL_POLYGON = 0x9;
		public const int GL_POLYGON_BIT = 0x8;
		public const int GL_POLYGON_OFFSET_FILL = 0x8037;
		public const int GL_POLYGON_SMOOTH = 0xB41;
		public const int GL_POSITION = 0x1203;
		public const int GL_PROJECTION = 0x1701;
		public const int GL_PROJECTION_MATRIX = 0xBA7;
		public const int GL_QUADRATIC_ATTENUATION = 0x1209;
		public const int GL_QUADS = 0x7;
		public const int GL_RENDERBUFFER_EXT = 0x8D41;
		public const int GL_RENDERER = 0x1F01;
		public const int GL_REPEAT = 0x2901;
		public const int GL_RGBA = 0x1908;
		public const int GL_RGBA8 = 0x8058;
		public const int GL_SMOOTH = 0x1D01;
		public const int GL_SPECULAR = 0x1202;
		public const int GL_SPOT_CUTOFF = 0x1206;
		public const int GL_SPOT_DIRECTION = 0x1204;
		public const int GL_SPOT_EXPONENT = 0x1205;
		public const int GL_SRC_ALPHA = 0x302;
		public const int GL_STATIC_DRAW_ARB = 0x88E4;
		public const int GL_STENCIL_BITS = 0xD57;
		public const int GL_STENCIL_BUFFER_BIT = 0x400;
		public const int GL_STENCIL_TEST = 0xB90;
		public const int GL_TEXTURE = 0x1702;
		public const int GL_TEXTURE0 = 0x84C0;
		public const int GL_TEXTURE0_ARB = 0x84C0;
		public const int GL_TEXTURE1_ARB = 0x84C1;
		public const int GL_TEXTURE2_ARB = 0x84C2;
		public const int GL_TEXTURE_2D = 0xDE1;
		public const int GL_TEXTURE_COMPARE_FUNC = 0x884D;
		public const int GL_TEXTURE_COMPARE_MODE = 0x884C;
		public const int GL_TEXTURE_COORD_ARRAY = 0x8078;
		public const int GL_TEXTURE_CUBE_MAP = 0x8513;
		public const int GL_TEXTURE_CUBE_MAP_NEGATIVE_X = 0x8516;
		public const int GL_TEXTURE_CUBE_MAP_NEGATIVE_Y = 0x8518;
		public const int GL_TEXTURE_CUBE_MAP_NEGATIVE_Z = 0x851A;
		public const int GL_TEXTURE_CUBE_MAP_POSITIVE_X = 0x8515;
		public const int GL_TEXTURE_CUBE_MAP_POSITIVE_Y = 0x8517;
		public const int GL_TEXTURE_CUBE_MAP_POSITIVE_Z = 0x8519;
		public const int GL_TEXTURE_MAG_FILTER = 0x2800;
		public const int GL_TEXTURE_MIN_FILTER = 0x2801;
		public const int GL_TEXTURE_WRAP_S = 0x2802;
		public const int GL_TEXTURE_WRAP_T = 0x2803;
		public const int GL_TRIANGLES = 0x4;
		public const int GL_TRIANGLE_FAN = 0x6;
		public const int GL_TRIANGLE_STRIP = 0x5;
		public const int GL_TRUE = 0x1;
		public const int GL_UNSIGNED_BYTE = 0x1401;
		public const int GL_UNSIGNED_INT = 0x1405;
		public const int GL_VENDOR = 0x1F00;
		public const int GL_VERSION = 0x1F02;
		public const int GL_VERTEX_ARRAY = 0x8074;
		public const int GL_VERTEX_SHADER = 0x8B31;
		public const int GL_VIEWPORT_BIT = 0x800;

		private static int nextName = 1;
		private static int matrixMode = GL_MODELVIEW;
		private static readonly Dictionary<int, Stack<double[]>> stacks = new Dictionary<int, Stack<double[]>>();

		/// <summary>
		/// All object kinds (lists, textures, frame and render buffers, buffers, shaders, programs)
		/// draw from this one counter, whereas OpenGL keeps a separate name space for each kind. No
		/// name is ever handed out twice, because the delete calls here do nothing.
		/// </summary>
		private static int NewName() { return nextName++; }

		private static void NewNames(int n, int[] names)
		{
			for(int i = 0; i < n && names != null && i < names.Length; i++) names[i] = NewName();
		}

		private static Stack<double[]> Stack()
		{
			Stack<double[]> s;
			// Any mode value gets its own stack, including ones OpenGL rejects with
			// GL_INVALID_ENUM. GL_TEXTURE has a single stack here, not one per texture unit as in
			// OpenGL, since glActiveTextureARB does nothing.
			if(!stacks.TryGetValue(matrixMode, out s))
			{
				s = new Stack<double[]>();
				s.Push(Identity());
				stacks[matrixMode] = s;
			}
			return s;
		}

		private static double[] Identity() { return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }; }

		private static double[] Current { get { return Stack().Peek(); } }

		/// <summary>Multiplies the current matrix by m (column-major, as OpenGL: C = C * m).</summary>
		internal static void Multiply(double[] m)
		{
			double[] c = Current, r = new double[16];
			for(int col = 0; col < 4; col++)
				for(int row = 0; row < 4; row++)
				{
					double sum = 0;
					for(int k = 0; k < 4; k++) sum += c[k * 4 + row] * m[col * 4 + k];
					r[col * 4 + row] = sum;
				}
			Array.Copy(r, c, 16);
		}

		// Library management.
		public static bool IsExtensionSupported(string extension) { return false; }
		public static bool Load(string function) { return false; }
		public static void ReloadFunctions() { }

		// Queries.
		public static string glGetString(int name)
		{
			switch(name)
			{
				case GL_VERSION: return "1.1";
				case GL_VENDOR: return "None";
				case GL_RENDERER: return "Stand-in";
				default: return string.Empty;
			}
		}

		public static void glGetIntegerv(int pname, int[] values)
		{
			int v = 0;
			switch(pname)
			{
				// These depths are only reported. glPushMatrix below never checks them.
				case GL_MAX_MODELVIEW_STACK_DEPTH: v = 32; break;
				case GL_MAX_PROJECTION_STACK_DEPTH: case GL_MAX_TEXTURE_STACK_DEPTH: v = 2; break;
				case GL_MAX_LIGHTS: v = 8; break;
				case GL_MAX_TEXTURE_SIZE: v = 2048; break;
				case GL_STENCIL_BITS: v = 8; break;
			}
			// A pname not listed above writes 0 here. OpenGL instead raises GL_INVALID_ENUM and
			// leaves the array unchanged.
			if(values != null && values.Length > 0) values[0] = v;
		}

		public static void glGetIntegerv(int pname, out int value)
		{
			int[] v = new int[1];
			glGetIntegerv(pname, v);
			value = v[0];
		}

		public static void glGetDoublev(int pname, double[] values)
		{
			// Only the two matrix queries are answered. Any other pname returns without writing,
			// so the array keeps whatever the caller put in it.
			int mode = pname == GL_PROJECTION_MATRIX ? GL_PROJECTION : pname == GL_MODELVIEW_MATRIX ? GL_MODELVIEW : -1;
			if(mode < 0 || values == null) return;
			int saved = matrixMode;
			matrixMode = mode;
			Array.Copy(Current, values, Math.Min(16, values.Length));
			matrixMode = saved;
		}

		// Matrices.
		public static void glMatrixMode(int mode) { matrixMode = mode; }
		public static void glLoadIdentity() { Array.Copy(Identity(), Current, 16); }
		public static void glLoadMatrixd(double[] m) { Array.Copy(m, Current, 16); }
		public static void glMultMatrixd(double[] m) { Multiply(m); }
		/// <summary>
		/// The push is not limited. OpenGL raises GL_STACK_OVERFLOW and leaves the stack unchanged
		/// once it reaches the maximum depth.
		/// </summary>
		public static void glPushMatrix() { Stack().Push((double[])Current.Clone()); }
		/// <summary>
		/// At depth one the pop is skipped silently. OpenGL also keeps the matrix in that case but
		/// raises GL_STACK_UNDERFLOW.
		/// </summary>
		public static void glPopMatrix() { if(Stack().Count > 1) Stack().Pop(); }
		public static void glTranslated(double x, double y, double z) { Multiply(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1 }); }
		public static void glScaled(double x, double y, double z) { Multiply(new double[] { x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1 }); }
		public static void glOrtho(double l, double r, double b, double t, double n, double f)
		{
			// If l equals r, b equals t or n equals f, the division fills the current matrix with
			// infinite or NaN entries. OpenGL instead raises GL_INVALID_VALUE and leaves the
			// matrix unchanged.
			Multiply(new double[] { 2 / (r - l), 0, 0, 0, 0, 2 / (t - b), 0, 0, 0, 0, -2 / (f - n), 0, -(r + l) / (r - l), -(t + b) / (t - b), -(f + n) / (f - n), 1 });
		}

		// Names of lists, textures, frame and render buffers, shaders, programs.
		public static int glGenLists(int range) { int first = nextName; nextName += range; return first; }
		public static void glDeleteLists(int list, int range) { }
		public static void glGenTextures(int n, int[] textures) { NewNames(n, textures); }
		public static void glGenTextures(int n, out int texture) { texture = NewName(); }
		public static void glDeleteTextures(int n, int[] textures) { }
		public static void glDeleteTextures(int n, ref int texture) { }
		public static void glGenFramebuffersEXT(int n, int[] buffers) { NewNames(n, buffers); }
		public static void glGenFramebuffersEXT(int n, out int buffer) { buffer = NewName(); }
		public static void glDeleteFramebuffersEXT(int n, int[] buffers) { }
		public static void glDeleteFramebuffersEXT(int n, ref int buffer) { }
		public static void glGenRenderbuffersEXT(int n, int[] buffers) { NewNames(n, buffers); }
		public static void glGenRenderbuffersEXT(int n, out int buffer) { buffer = NewName(); }
		public static void glDeleteRenderbuffersEXT(int n, int[] buffers) { }
		public static void glDeleteRenderbuffersEXT(int n, ref int buffer) { }
		public static void glGenBuffersARB(int n, int[] buffers) { NewNames(n, buffers); }
		public static void glGenBuffersARB(int n, out int buffer) { buffer = NewName(); }
		public static void glDeleteBuffersARB(int n, int[] buffers) { }
		public static void glBufferDataARB(int target, IntPtr size, float[] data, int usage) { }
		/// <summary>
		/// The status is always GL_FRAMEBUFFER_UNSUPPORTED_EXT, whatever was attached. A real
		/// driver reports the actual completeness of the bound framebuffer.
		/// </summary>
		public static int glCheckFramebufferStatusEXT(int target) { return GL_FRAMEBUFFER_UNSUPPORTED_EXT; }
		public static int glCreateShader(int type) { return NewName(); }
		public static int glCreateProgram() { return NewName(); }

		/// <summary>Shaders never compile or link here: the status asked for is 0 (GL_FALSE).</summary>
		public static void glGetShaderiv(int shader, int pname, int[] values) { if(values != null && values.Length > 0) values[0] = 0; }
		/// <summary>
		/// Every pname reads 0 here, including GL_INFO_LOG_LENGTH. The info log calls below also
		/// leave the StringBuilder unchanged, so no compile or link message ever comes back.
		/// </summary>
		public static void glGetProgramiv(int program, int pname, int[] values) { if(values != null && values.Length > 0) values[0] = 0; }
		public static void glGetShaderInfoLog(int shader, int bufSize, int[] length, StringBuilder infoLog) { }
		public static void glGetProgramInfoLog(int program, int bufSize, int[] length, StringBuilder infoLog) { }
		public static int glGetUniformLocation(int program, string name) { return -1; }
		public static int glGetAttribLocation(int program, string name) { return -1; }

		// Calls that only set driver state or draw.
		public static void glActiveTextureARB(int texture) { }
		public static void glAttachShader(int program, int shader) { }
		public static void glBegin(int mode) { }
		public static void glEnd() { }
		public static void glBindBufferARB(int target, int buffer) { }
		public static void glBindFramebufferEXT(int target, int buffer) { }
		public static void glBindRenderbufferEXT(int target, int buffer) { }
		public static void glBindTexture(int target, int texture) { }
		public static void glBlendFunc(int sfactor, int dfactor) { }
		public static void glCallLists(int n, int type, object lists) { }
		public static void glClear(int mask) { }
		public static void glClearColor(float r, float g, float b, float a) { }
		public static void glClearDepth(double depth) { }
		public static void glClearStencil(int s) { }
		public static void glColor3d(double r, double g, double b) { }
		public static void glColor4d(double r, double g, double b, double a) { }
		public static void glColorMask(int r, int g, int b, int a) { }
		public static void glCompileShader(int shader) { }
		public static void glCullFace(int mode) { }
		public static void glDeleteProgram(int program) { }
		public static void glDeleteShader(int shader) { }
		public static void glDepthFunc(int func) { }
		public static void glDepthMask(int flag) { }
		public static void glDisable(int cap) { }
		public static void glEnable(int cap) { }
		public static void glDisableClientState(int array) { }
		public static void glEnableClientState(int array) { }
		public static void glDisableVertexAttribArray(int index) { }
		public static void glEnableVertexAttribArray(int index) { }
		public static void glDrawArrays(int mode, int first, int count) { }
		public static void glDrawBuffer(int mode) { }
		public static void glDrawElements(int mode, int count, int type, object indices) { }
		public static void glFramebufferRenderbufferEXT(int target, int attachment, int rbTarget, int buffer) { }
		public static void glFramebufferTexture2DEXT(int target, int attachment, int texTarget, int texture, int level) { }
		public static void glHint(int target, int mode) { }
		public static void glLightModelfv(int pname, float[] values) { }
		public static void glLightModeli(int pname, int value) { }
		public static void glLightf(int light, int pname, float value) { }
		public static void glLightfv(int light, int pname, float[] values) { }
		public static void glLineWidth(float width) { }
		public static void glLinkProgram(int program) { }
		public static void glListBase(int b) { }
		public static void glMaterialf(int face, int pname, float value) { }
		public static void glMaterialfv(int face, int pname, float[] values) { }
		public static void glNormal3f(float x, float y, float z) { }
		public static void glNormalPointer(int type, int stride, IntPtr pointer) { }
		public static void glNormalPointer(int type, int stride, object pointer) { }
		public static void glPolygonMode(int face, int mode) { }
		public static void glPolygonOffset(float factor, float units) { }
		public static void glPopAttrib() { }
		public static void glPushAttrib(int mask) { }
		public static void glReadBuffer(int mode) { }
		/// <summary>
		/// Nothing is read: the pixels buffer keeps its previous contents, where OpenGL would fill
		/// it from the frame buffer.
		/// </summary>
		public static void glReadPixels(int x, int y, int width, int height, int format, int type, object pixels) { }
		public static void glRenderbufferStorageEXT(int target, int format, int width, int height) { }
		public static void glShadeModel(int mode) { }
		public static void glShaderSource(int shader, int count, string[] source, int[] length) { }
		public static void glStencilFunc(int func, int reference, int mask) { }
		public static void glStencilMask(int mask) { }
		public static void glStencilOp(int fail, int zfail, int zpass) { }
		public static void glTexCoord2d(double s, double t) { }
		public static void glTexCoord2f(float s, float t) { }
		public static void glTexCoordPointer(int size, int type, int stride, IntPtr pointer) { }
		public static void glTexCoordPointer(int size, int type, int stride, object pointer) { }
		public static void glTexGeni(int coord, int pname, int param) { }
		public static void glTexImage2D(int target, int level, int internalFormat, int width, int height, int border, int format, int type, IntPtr pixels) { }
		public static void glTexImage2D(int target, int level, int internalFormat, int width, int height, int border, int format, int type, object pixels) { }
		public static void glTexParameterf(int target, int pname, float param) { }
		public static void glTexParameteri(int target, int pname, int param) { }
		public static void glUniform1f(int location, float v0) { }
		public static void glUniform1i(int location, int v0) { }
		public static void glUniform3f(int location, float v0, float v1, float v2) { }
		public static void glUseProgram(int program) { }
		public static void glVertex3d(double x, double y, double z) { }
		public static void glVertex3f(float x, float y, float z) { }
		public static void glVertex4d(double x, double y, double z, double w) { }
		public static void glVertexAttribPointer(int index, int size, int type, int normalized, int stride, object pointer) { }
		public static void glVertexPointer(int size, int type, int stride, IntPtr pointer) { }
		public static void glVertexPointer(int size, int type, int stride, object pointer) { }
		public static void glViewport(int x, int y, int width, int height) { }
	}
}
