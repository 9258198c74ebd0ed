using System;
using System.Collections.Generic;
using System.Text;
using Tao.OpenGl;
using App.Cameras;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace App.Rendering
{
	// GLSL programs, uniforms, vertex buffer objects and the shared helper geometry of the
	// scene renderer.
	internal partial class SceneRenderer : DefaultRenderer
	{
		/// <summary>Buffers not drawn for this many frames are deleted by PruneStaleBuffers.</summary>
		private const int StaleBufferFrames = 200;

		/// <summary>Programs and shaders made in the current GL context.</summary>
		private readonly HashSet<int> liveShaderObjects = new HashSet<int>();

		private MeshGeometryNode quadDisplayList;
		private ITexture whiteTexture;

		/// <summary>The unit square (0,0)-(1,1) in the xy plane, texture coordinates equal to x and y.</summary>
		private IDisplayList QuadDisplayList
		{
			get
			{
				if (quadDisplayList == null)
				{
					MeshGeometryNode quad = new MeshGeometryNode(null);
					quad.AddVertex(0, 0, 0, 0, 0, 1, 0, 0);
					quad.AddVertex(1, 0, 0, 0, 0, 1, 1, 0);
					quad.AddVertex(1, 1, 0, 0, 0, 1, 1, 1);
					quad.AddVertex(0, 1, 0, 0, 0, 1, 0, 1);
					quad.AddFace();
					quadDisplayList = quad;
				}
				return quadDisplayList;
			}
		}

		/// <summary>A 1 x 1 white texture, bound where a material has none.</summary>
		private ITexture WhiteTexture
		{
			get
			{
				if (whiteTexture == null)
				{
					ITexture tex = SceneManager.CreateBaseTexture();
					tex.CreateNew(1, 1);
					tex.Pixels[0] = 0xFFFFFFFF;
					whiteTexture = tex;
				}
				return whiteTexture;
			}
		}

		/// <summary>
		/// Returns the program in <paramref name="programId"/>, building and linking it first when
		/// it was not built in this context. Vertex and fragment shaders are kept in their own
		/// slots, so programs sharing a shader compile it once. Throws when a shader does not
		/// compile or the program does not link.
		/// </summary>
		private int GetOrBuildProgram(ref int programId, string vertexSource, string fragmentSource, ref int vertexShaderId, ref int fragmentShaderId)
		{
			if (programId > 0 && liveShaderObjects.Contains(programId))
				return programId;

			if (vertexShaderId <= 0 || !liveShaderObjects.Contains(vertexShaderId))
				vertexShaderId = CompileShader(Gl.GL_VERTEX_SHADER, vertexSource);
			if (fragmentShaderId <= 0 || !liveShaderObjects.Contains(fragmentShaderId))
				fragmentShaderId = CompileShader(Gl.GL_FRAGMENT_SHADER, fragmentSource);

			int program = Gl.glCreateProgram();
			Gl.glAttachShader(program, vertexShaderId);
			Gl.glAttachShader(program, fragmentShaderId);
			Gl.glLinkProgram(program);
			int[] status = new int[1];
			Gl.glGetProgramiv(program, Gl.GL_LINK_STATUS, status);
			if (status[0] == Gl.GL_FALSE)
			{
				StringBuilder log = new StringBuilder(1024);
				Gl.glGetProgramInfoLog(program, log.Capacity, (int[])null, log);
				Gl.glDeleteProgram(program);
				throw new InvalidOperationException("Shader program failed to link: " + log);
			}
			liveShaderObjects.Add(program);
			programId = program;
			return program;
		}

		private int CompileShader(int type, string source)
		{
			int shader = Gl.glCreateShader(type);
			Gl.glShaderSource(shader, 1, new string[] { source }, (int[])null);
			Gl.glCompileShader(shader);
			int[] status = new int[1];
			Gl.glGetShaderiv(shader, Gl.GL_COMPILE_STATUS, status);
			if (status[0] == Gl.GL_FALSE)
			{
				StringBuilder log = new StringBuilder(1024);
				Gl.glGetShaderInfoLog(shader, log.Capacity, (int[])null, log);
				Gl.glDeleteShader(shader);
				throw new InvalidOperationException("Shader failed to compile: " + log);
			}
			liveShaderObjects.Add(shader);
			return shader;
		}

		// Uniforms the program does not have (location -1) are skipped.
		private void SetUniform(int program, string name, int value)
		{
			int location = Gl.glGetUniformLocation(program, name);
			if (location >= 0) Gl.glUniform1i(location, value);
		}

		private void SetUniform(int program, string name, double value)
		{
			int location = Gl.glGetUniformLocation(program, name);
			if (location >= 0) Gl.glUniform1f(location, (float)value);
		}

		private void SetUniform(int program, string name, Color4 value)
		{
			int location = Gl.glGetUniformLocation(program, name);
			if (location >= 0) Gl.glUniform3f(location, (float)value.r, (float)value.g, (float)value.b);
		}

		private void SetUniform(int program, string name, Vector3 value)
		{
			int location = Gl.glGetUniformLocation(program, name);
			if (location >= 0) Gl.glUniform3f(location, (float)value.x, (float)value.y, (float)value.z);
		}

		/// <summary>
		/// Draws the faces of a display list as triangles, from buffer objects where these can be
		/// made, else vertex by vertex. <paramref name="smoothNormals"/> picks the vertex normals,
		/// else every corner gets its face normal.
		/// </summary>
		private void DrawVertexBuffers(IDisplayList displayList, bool smoothNormals)
		{
			if (displayList == null || displayList.FaceCount == 0)
				return;

			int vertexBuffer, flatNormalBuffer, texCoordBuffer, smoothNormalBuffer;
			if (openGlProperties.CanDoVertexBufferObjects &&
				TryCreateBuffers(displayList, out vertexBuffer, out flatNormalBuffer, out texCoordBuffer, out smoothNormalBuffer))
			{
				Gl.glEnableClientState(Gl.GL_VERTEX_ARRAY);
				Gl.glEnableClientState(Gl.GL_NORMAL_ARRAY);
				Gl.glEnableClientState(Gl.GL_TEXTURE_COORD_ARRAY);
				Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, vertexBuffer);
				Gl.glVertexPointer(3, Gl.GL_FLOAT, 0, IntPtr.Zero);
				Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, smoothNormals ? smoothNormalBuffer : flatNormalBuffer);
				Gl.glNormalPointer(Gl.GL_FLOAT, 0, IntPtr.Zero);
				Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, texCoordBuffer);
				Gl.glTexCoordPointer(2, Gl.GL_FLOAT, 0, IntPtr.Zero);
				Gl.glDrawArrays(Gl.GL_TRIANGLES, 0, displayList.FaceCount * 3);
				Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, 0);
				Gl.glDisableClientState(Gl.GL_VERTEX_ARRAY);
				Gl.glDisableClientState(Gl.GL_NORMAL_ARRAY);
				Gl.glDisableClientState(Gl.GL_TEXTURE_COORD_ARRAY);
				return;
			}

			float[] positions, flatNormals, texCoords, normals;
			ExpandCorners(displayList, out positions, out flatNormals, out texCoords, out normals);
			float[] n = smoothNormals ? normals : flatNormals;
			Gl.glBegin(Gl.GL_TRIANGLES);
			for (int corner = 0; corner < displayList.FaceCount * 3; corner++)
			{
				Gl.glNormal3f(n[corner * 3], n[corner * 3 + 1], n[corner * 3 + 2]);
				Gl.glTexCoord2f(texCoords[corner * 2], texCoords[corner * 2 + 1]);
				Gl.glVertex3f(positions[corner * 3], positions[corner * 3 + 1], positions[corner * 3 + 2]);
			}
			Gl.glEnd();
		}

		/// <summary>
		/// Per-corner arrays of a display list (three corners per face): positions, face
		/// normals, texture coordinates and vertex normals.
		/// </summary>
		private static void ExpandCorners(IDisplayList dl, out float[] positions, out float[] flatNormals, out float[] texCoords, out float[] normals)
		{
			int corners = dl.FaceCount * 3;
			positions = new float[corners * 3];
			flatNormals = new float[corners * 3];
			normals = new float[corners * 3];
			texCoords = new float[corners * 2];
			Vector3 v = new Vector3();
			Vector3 fn = new Vector3();
			Vector2 t = new Vector2();
			int[] idx = new int[3];
			for (int f = 0; f < dl.FaceCount; f++)
			{
				dl.GetFace(f, ref idx[0], ref idx[1], ref idx[2]);
				dl.GetFaceNormal(f, fn);
				for (int k = 0; k < 3; k++)
				{
					int c = f * 3 + k;
					dl.GetVertex(idx[k], v);
					positions[c * 3] = (float)v.x; positions[c * 3 + 1] = (float)v.y; positions[c * 3 + 2] = (float)v.z;
					flatNormals[c * 3] = (float)fn.x; flatNormals[c * 3 + 1] = (float)fn.y; flatNormals[c * 3 + 2] = (float)fn.z;
					dl.GetNormal(idx[k], v);
					normals[c * 3] = (float)v.x; normals[c * 3 + 1] = (float)v.y; normals[c * 3 + 2] = (float)v.z;
					dl.GetTexcoord(idx[k], t);
					texCoords[c * 2] = (float)t.x; texCoords[c * 2 + 1] = (float)t.y;
				}
			}
		}

		private static Guid BufferKey(IDisplayList dl)
		{
			return dl.SceneNode != null ? dl.SceneNode.GUID : Guid.Empty;
		}

		/// <summary>
		/// Gets the buffer objects of a display list (positions, face normals, texture
		/// coordinates and vertex normals, all per corner), making them on first use. False for
		/// a list without faces or a node without GUID.
		/// </summary>
		private bool TryCreateBuffers(IDisplayList dl, out int vertexBuffer, out int flatNormalBuffer, out int texCoordBuffer, out int smoothNormalBuffer)
		{
			vertexBuffer = flatNormalBuffer = texCoordBuffer = smoothNormalBuffer = 0;
			Guid key = BufferKey(dl);
			if (dl.FaceCount == 0 || key == Guid.Empty)
				return false;

			GeometryBuffers buffers;
			if (!bufferCache.TryGetValue(key, out buffers))
			{
				float[] positions, flatNormals, texCoords, normals;
				ExpandCorners(dl, out positions, out flatNormals, out texCoords, out normals);
				buffers = new GeometryBuffers();
				buffers.vertexID = Upload(positions);
				buffers.faceNormalID = Upload(flatNormals);
				buffers.texcoordID = Upload(texCoords);
				buffers.normalID = Upload(normals);
				bufferCache[key] = buffers;
			}
			buffers.lastFrame = frameCounter;
			vertexBuffer = buffers.vertexID;
			flatNormalBuffer = buffers.faceNormalID;
			texCoordBuffer = buffers.texcoordID;
			smoothNormalBuffer = buffers.normalID;
			return true;
		}

		private static int Upload(float[] data)
		{
			int id;
			Gl.glGenBuffersARB(1, out id);
			Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, id);
			Gl.glBufferDataARB(Gl.GL_ARRAY_BUFFER_ARB, new IntPtr(data.Length * sizeof(float)), data, Gl.GL_STATIC_DRAW_ARB);
			Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, 0);
			return id;
		}

		private static void DeleteBuffers(GeometryBuffers buffers)
		{
			int[] ids = { buffers.vertexID, buffers.normalID, buffers.texcoordID, buffers.faceNormalID };
			Gl.glDeleteBuffersARB(ids.Length, ids);
		}

		/// <summary>
		/// Per-corner tangents (x, y, z) of a display list for normal mapping: the direction of
		/// growing u in each face's plane. Kept with the list's buffers.
		/// </summary>
		private float[] GetTangents(IDisplayList dl)
		{
			GeometryBuffers buffers;
			bufferCache.TryGetValue(BufferKey(dl), out buffers);
			if (buffers != null && buffers.tangents != null)
				return buffers.tangents;

			float[] p, fn, t, n;
			ExpandCorners(dl, out p, out fn, out t, out n);
			float[] tangents = new float[p.Length];
			for (int f = 0; f < dl.FaceCount; f++)
			{
				int a = f * 9, ta = f * 6;
				double e1x = p[a + 3] - p[a], e1y = p[a + 4] - p[a + 1], e1z = p[a + 5] - p[a + 2];
				double e2x = p[a + 6] - p[a], e2y = p[a + 7] - p[a + 1], e2z = p[a + 8] - p[a + 2];
				double du1 = t[ta + 2] - t[ta], dv1 = t[ta + 3] - t[ta + 1];
				double du2 = t[ta + 4] - t[ta], dv2 = t[ta + 5] - t[ta + 1];
				double det = du1 * dv2 - du2 * dv1;
				double r = Math.Abs(det) < 1e-12 ? 0.0 : 1.0 / det;
				Vector3 tangent = new Vector3((e1x * dv2 - e2x * dv1) * r, (e1y * dv2 - e2y * dv1) * r, (e1z * dv2 - e2z * dv1) * r);
				tangent.Normalize();
				for (int k = 0; k < 3; k++)
				{
					tangents[a + k * 3] = (float)tangent.x;
					tangents[a + k * 3 + 1] = (float)tangent.y;
					tangents[a + k * 3 + 2] = (float)tangent.z;
				}
			}
			if (buffers != null)
				buffers.tangents = tangents;
			return tangents;
		}

		private void ReleaseBuffers(IDisplayList dl)
		{
			GeometryBuffers buffers;
			Guid key = BufferKey(dl);
			if (bufferCache.TryGetValue(key, out buffers))
			{
				DeleteBuffers(buffers);
				bufferCache.Remove(key);
			}
		}

		private void ReleaseAllBuffers()
		{
			foreach (GeometryBuffers buffers in bufferCache.Values)
				DeleteBuffers(buffers);
			bufferCache.Clear();
		}

		/// <summary>Counts a frame and deletes the buffers not drawn for StaleBufferFrames frames.</summary>
		private void PruneStaleBuffers()
		{
			++frameCounter;
			List<Guid> stale = new List<Guid>();
			foreach (KeyValuePair<Guid, GeometryBuffers> kvp in bufferCache)
			{
				if (frameCounter - kvp.Value.lastFrame > StaleBufferFrames)
					stale.Add(kvp.Key);
			}
			foreach (Guid key in stale)
			{
				DeleteBuffers(bufferCache[key]);
				bufferCache.Remove(key);
			}
		}

		/// <summary>
		/// Deletes the programs, shaders, frame buffer attachments and background texture of
		/// this context; they are made again on next use.
		/// </summary>
		private void ReleaseResources()
		{
			foreach (int id in liveShaderObjects)
			{
				Gl.glDeleteProgram(id);
				Gl.glDeleteShader(id);
			}
			liveShaderObjects.Clear();
			if (depthAttachment > 0) Gl.glDeleteRenderbuffersEXT(1, new int[] { depthAttachment });
			if (colorRenderbuffer > 0) Gl.glDeleteRenderbuffersEXT(1, new int[] { colorRenderbuffer });
			if (colorAttachment > 0) Gl.glDeleteTextures(1, new int[] { colorAttachment });
			if (backgroundTexture > 0) Gl.glDeleteTextures(1, new int[] { backgroundTexture });
			depthAttachment = colorAttachment = colorRenderbuffer = backgroundTexture = -1;
			ReleaseResources2();
		}

		/// <summary>
		/// Draws the background of the chosen mode behind the scene; a single colour is the
		/// clear colour and needs no drawing.
		/// </summary>
		private void DrawBackground(ICameraNode camera)
		{
			if (!openGlProperties.CanDoGLSL)
				return;
			switch (BackgroundMode)
			{
				case BackgroundMode.ImageStretch: DrawBackgroundStretched(); break;
				case BackgroundMode.ImageCenter: DrawBackgroundCentered(); break;
				case BackgroundMode.ImageTile: DrawBackgroundOffset(); break;
				case BackgroundMode.ImageEnvMap: DrawSkyTexture(camera); break;
				case BackgroundMode.GradientColors: DrawGradientSky(camera); break;
			}
		}
	}
}
