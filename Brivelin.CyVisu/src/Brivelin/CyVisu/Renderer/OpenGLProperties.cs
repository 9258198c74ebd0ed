/*
 * Probes an OpenGL implementation and records its vendor strings, limits and which optional
 * features can be used: non power of two and depth textures, stencil wrapping, vertex and frame
 * buffer objects, GLSL and shadow mapping. It can also build a readable text report of what it
 * found. AquireProperties(IntPtr) creates a temporary pixel format and rendering context on a
 * window, makes it current, runs the parameterless AquireProperties and then tears the context
 * down; the parameterless overload works on whatever context is already current. Each
 * Aquire...Props step resets its own fields, queries GL and logs through AppendReport. Later steps
 * read flags set by earlier ones, so their call order matters.
 */
using System;
using System.Collections.Specialized;
using System.Text;

namespace Brivelin.CyVisu.Renderer
{
	public class OpenGLProperties
	{
		/// <summary>
		/// doReport decides whether report lines are collected at all; with false every report
		/// helper returns at once and Report yields an empty string, while the probed values are
		/// still filled in.
		/// </summary>
		public OpenGLProperties(bool doReport)
		{
			this.doReport = doReport;
		}

		/// <summary>
		/// On any failure it appends a reason and returns early, so the property fields keep
		/// whatever they held before the call. On success the temporary context is made current on
		/// the calling thread and unbound at the end, so no context is current on that thread
		/// afterwards.
		/// </summary>
		public void AquireProperties(System.IntPtr windowHandle)
		{
			// initialize members
			ClearReport();

			// sanity check
			if (windowHandle == System.IntPtr.Zero)
			{
				AppendReport("Invalid window handle passed(!)");
				return;
			}

			// get device context
			System.IntPtr windowDC = Brivelin.PrilaZo.Win32.User32Api.GetDC(windowHandle);
			Brivelin.PrilaZo.Win32.Gdi32Api.SwapBuffers(windowDC);
			
			// initialize pixel format descriptor
			Brivelin.PrilaZo.Win32.Gdi32Api.PIXELFORMATDESCRIPTOR pfdPFD = new Brivelin.PrilaZo.Win32.Gdi32Api.PIXELFORMATDESCRIPTOR();
			// Requests a double-buffered RGBA window format with 32 color bits, 32 depth bits and
			// 8 stencil bits; the zeroed per-channel fields leave those choices to the driver.
			pfdPFD.nVersion = 1;
			pfdPFD.dwFlags = Brivelin.PrilaZo.Win32.Gdi32Api.Flags.PFD_DRAW_TO_WINDOW | Brivelin.PrilaZo.Win32.Gdi32Api.Flags.PFD_SUPPORT_OPENGL | Brivelin.PrilaZo.Win32.Gdi32Api.Flags.PFD_DOUBLEBUFFER;
			pfdPFD.iPixelType = Brivelin.PrilaZo.Win32.Gdi32Api.PFD_TYPE_RGBA;
			pfdPFD.cColorBits = 32;
			pfdPFD.cRedBits = 0;
			pfdPFD.cRedShift = 0;
			pfdPFD.cGreenBits = 0;
			pfdPFD.cGreenShift = 0;
			pfdPFD.cBlueBits = 0;
			pfdPFD.cBlueShift = 0;
			pfdPFD.cAlphaBits = 0;
			pfdPFD.cAlphaShift = 0;
			pfdPFD.cAccumBits = 0;
			pfdPFD.cAccumRedBits = 0;
			pfdPFD.cAccumGreenBits = 0;
			pfdPFD.cAccumBlueBits = 0;
			pfdPFD.cAccumAlphaBits = 0;
			pfdPFD.cDepthBits = 32;
			pfdPFD.cStencilBits = 8;
			pfdPFD.cAuxBuffers = 0;
			pfdPFD.iLayerType = 0;
			pfdPFD.bReserved = 0;
			pfdPFD.dwLayerMask = 0;
			pfdPFD.dwVisibleMask = 0;
			pfdPFD.dwDamageMask = 0;

			// check if there is a matching pixel format
			int pfdID = 0;
			// ChoosePixelFormat returns the index of the closest available format, not necessarily
			// an exact match, and 0 when none fits; the stencil depth actually obtained is read
			// later by AquireStecilProps.
			pfdID = Brivelin.PrilaZo.Win32.Gdi32Api.ChoosePixelFormat(windowDC, ref pfdPFD);
			if (pfdID == 0)
			{
				// From here on each failure path undoes only what has been acquired so far: the
				// device context here, and also the rendering context once it exists.
				Brivelin.PrilaZo.Win32.User32Api.ReleaseDC(windowHandle, windowDC);

				AppendReport("Failed to choose a matching pixel format(!)");
				return;
			}

			// set the pixel format
			if (!Brivelin.PrilaZo.Win32.Gdi32Api.SetPixelFormat(windowDC, pfdID, ref pfdPFD))
			{
				Brivelin.PrilaZo.Win32.User32Api.ReleaseDC(windowHandle, windowDC);

				AppendReport("Failed to set pixel format(!)");
				return;
			}

			// create rendering context
			System.IntPtr glContext = Brivelin.CyVisu.Windows.Wgl.CreateContext(windowDC);
			if (glContext == System.IntPtr.Zero)
			{
				Brivelin.PrilaZo.Win32.User32Api.ReleaseDC(windowHandle, windowDC);

				AppendReport("Failed to create a rendering context(!)");
				return;
			}

			//make rendering context current
			if (!Brivelin.CyVisu.Windows.Wgl.MakeCurrent(windowDC, glContext))
			{
				// The context exists but never became current, so it is deleted before the device
				// context is released.
				Brivelin.CyVisu.Windows.Wgl.DeleteContext(glContext);
				Brivelin.PrilaZo.Win32.User32Api.ReleaseDC(windowHandle, windowDC);

				AppendReport("Failed to make rendering context current(!)");
				return;
			}

			// continue with acquiring general OpenGL properties
			AquireProperties();

			// cleanup...
			Brivelin.CyVisu.Windows.Wgl.MakeCurrent(System.IntPtr.Zero, System.IntPtr.Zero);
			// The context was unbound just above so that it is not current when deleted; the
			// device context is released last because the context was created from it.
			Brivelin.CyVisu.Windows.Wgl.DeleteContext(glContext);
			Brivelin.PrilaZo.Win32.User32Api.ReleaseDC(windowHandle, windowDC);
		}

		/// <summary>
		/// Fills every property field from the current context. The order is required: vendor
		/// strings are read first, and function pointers are reloaded before any extension check.
		/// Running AquireShadingProps ahead of AquireVertexBufferProps or AquireFBOProps would make
		/// it read stale or default false flags.
		/// </summary>
		public void AquireProperties()
		{
			// initialize report
			ClearReport();

			// retrieve basic OpenGL properties
			AquireVendorProps();

			// reload OpenGL functions to make the extensions available
			Tao.OpenGl.Gl.ReloadFunctions();

			// retrieve OpenGL stack depth
			AquireMatrixProps();

			// retrieve OpenGL feature sets
			AquireFeatureProps();
			AquireTextureProps();
			AquireStecilProps();
			AquireVertexBufferProps();
			AquireFBOProps();
			AquireShadingProps();
			// Runs last because it reads canDoGLSL, canDoDepthTextures, canDoVBO and canDoFBO as
			// set by the calls above.
			AquireShadowProps();
		}

		#region Vendor Properties

		/// <summary>
		/// Clears the four vendor fields first, so a failed query leaves them empty, or null for
		/// the extension list, instead of holding values from a previous run. Each glGetString
		/// result is accepted only when non-empty; a null or empty answer is logged as a failure.
		/// </summary>
		private void AquireVendorProps()
		{
			// initialize hardware vendor info
			openGLVersion = "";
			openGLVendor = "";
            openGLRenderer = "";
            openGLExtensions = null;

			AppendReportHeadline("General");

			// retrieve OpenGL version
            string openGLInfo = Tao.OpenGl.Gl.glGetString(Tao.OpenGl.Gl.GL_VERSION);
            if (!String.IsNullOrEmpty(openGLInfo))
            {
                openGLVersion = openGLInfo;
                AppendReport("OpenGL version: " + openGLVersion);
            }
            else
            {
                AppendReport("Failed to retrieve OpenGL version(!!!!)");
            }

            // retrieve OpenGL vendor
            openGLInfo = Tao.OpenGl.Gl.glGetString(Tao.OpenGl.Gl.GL_VENDOR);
            if (!String.IsNullOrEmpty(openGLInfo))
            {
                openGLVendor = openGLInfo;
                AppendReport("Hardware vendor: " + openGLVendor);
            }
            else
            {
                AppendReport("Failed to retrieve hardware vendor(!!!!)");
            }

            // retrieve OpenGL renderer
            openGLInfo = Tao.OpenGl.Gl.glGetString(Tao.OpenGl.Gl.GL_RENDERER);
            if (!String.IsNullOrEmpty(openGLInfo))
            {
                openGLRenderer = openGLInfo;
                AppendReport("Hardware platform: " + openGLRenderer);
            }
            else
            {
                AppendReport("Failed to retrieve hardware platform(!!!!)");
            }

            // retrieve OpenGL extensions
            openGLInfo = Tao.OpenGl.Gl.glGetString(Tao.OpenGl.Gl.GL_EXTENSIONS);
            if (!String.IsNullOrEmpty(openGLInfo))
            {
                // The extension string is separated by spaces, and RemoveEmptyEntries drops
                // doubled or trailing spaces, so "GL_A  GL_B " yields two entries. The None branch
                // is reached only when the string held nothing but spaces.
                openGLExtensions = openGLInfo.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                AppendReport("Supported extensions:");
                if (openGLExtensions.Length == 0)
                {
                    AppendReport("  None.");
                }
                else
                {
                    for (int i = 0; i < openGLExtensions.Length; i++)
                        AppendReport("  " + openGLExtensions[i]);
                }
            }
            else
            {
                AppendReport("Failed to retrieve extensions(!!!!)");
            }
        }

		public string OpenGLVersion
		{
			get { return openGLVersion; }
		}

		public string OpenGLVendor
		{
			get { return openGLVendor; }
		}

		public string OpenGLRenderer
		{
			get { return openGLRenderer; }
		}

		/// <summary>
		/// Null before a successful AquireVendorProps and again null when the extension query
		/// returned nothing.
		/// </summary>
		public string[] OpenGLExtensions
		{
			get { return openGLExtensions; }
		}

		#endregion

		#region Matrix Properties
		/// <summary>
		/// Logs the three matrix stack depth limits only; unlike the other steps it stores nothing,
		/// so no property exposes them. One single-element array is reused for all three queries
		/// because glGetIntegerv writes the value into its first slot.
		/// </summary>
		private void AquireMatrixProps()
		{
			AppendReportHeadline("Matrix Stacks");
			try
			{
				int[] maxDepth = new int[1];
				Tao.OpenGl.Gl.glGetIntegerv(Tao.OpenGl.Gl.GL_MAX_MODELVIEW_STACK_DEPTH, maxDepth);
				AppendReport("Maximum depth of modelview matrix stack: " + maxDepth[0].ToString());

				Tao.OpenGl.Gl.glGetIntegerv(Tao.OpenGl.Gl.GL_MAX_PROJECTION_STACK_DEPTH, maxDepth);
				AppendReport("Maximum depth of projection matrix stack: " + maxDepth[0].ToString());

				Tao.OpenGl.Gl.glGetIntegerv(Tao.OpenGl.Gl.GL_MAX_TEXTURE_STACK_DEPTH, maxDepth);
				AppendReport("Maximum depth of texture matrix stack: " + maxDepth[0].ToString());
			}
			catch (Exception ex)
			{
				AppendReport("An exception occured while retrieving matrix properties: " + ex.Message);
			}
		}
		#endregion

		#region Feature Properties
		/// <summary>
		/// The local array hides the field of the same name, which is why the result is copied
		/// through this.maxLights. On an exception the count goes back to 0, the same value it held
		/// before the query.
		/// </summary>
		private void AquireFeatureProps()
		{
			maxLights = 0;

			AppendReportHeadline("Light Sources");

			try
			{
				int[] maxLights = new int[1];
				Tao.OpenGl.Gl.glGetIntegerv(Tao.OpenGl.Gl.GL_MAX_LIGHTS, maxLights);
				this.maxLights = maxLights[0];
				AppendReport("Maximum number of light sources: " + this.maxLights.ToString());
			}
			catch (Exception ex)
			{
				AppendReport("An exception occured while retrieving light source properties: " + ex.Message);
				this.maxLights = 0;
			}
		}

		/// <summary>
		/// 0 until probed, and also 0 when the query threw.
		/// </summary>
		public int MaxLights
		{
			get { return maxLights; }
		}
		#endregion

		#region Texture Properties
		/// <summary>
		/// Non power of two support is inferred from either texture rectangle extension, and depth
		/// texture support from the ARB depth texture extension; the depth texture flag later
		/// decides whether shadow mapping can be enabled.
		/// </summary>
		private void AquireTextureProps()
		{
			maxTexSize = 0;
			canDoNonPow2Textures = false;
			canDoDepthTextures = false;

			AppendReportHeadline("Textures");

			try
			{
				int[] maxTexSize = new int[1];
				Tao.OpenGl.Gl.glGetIntegerv(Tao.OpenGl.Gl.GL_MAX_TEXTURE_SIZE, maxTexSize);
				this.maxTexSize = maxTexSize[0];
				AppendReport("Maximum size: " + this.maxTexSize.ToString());

				canDoNonPow2Textures = Tao.OpenGl.Gl.IsExtensionSupported("GL_ARB_texture_rectangle") || Tao.OpenGl.Gl.IsExtensionSupported("GL_EXT_texture_rectangle");
				AppendReport("Supports non power of two texture dimensions: " + (canDoNonPow2Textures ? "Yes" : "No"));

				canDoDepthTextures = Tao.OpenGl.Gl.IsExtensionSupported("GL_ARB_depth_texture");
				AppendReport("Native support for depth textures: " + (canDoDepthTextures? "Yes" : "No"));
			}
			catch (Exception ex)
			{
				AppendReport("An exception occured while retrieving texture properties: " + ex.Message);
				// All three values are reset, so results obtained before the exception are not
				// kept.
				maxTexSize = 0;
				canDoNonPow2Textures = false;
				canDoDepthTextures = false;
			}
		}

		public int MaxTexSize
		{
			get { return maxTexSize; }
		}

		public bool CanDoNonPow2Textures
		{
			get { return canDoNonPow2Textures; }
		}

		public bool CanDoDepthTextures
		{
			get { return canDoDepthTextures; }
		}
		#endregion

		#region Stencil Buffer Properties
		/// <summary>
		/// Reads the stencil depth of the current framebuffer, and a depth of 0 is reported as no
		/// usable stencil buffer. The wrap flag is stored from the extension check even in that
		/// case.
		/// </summary>
		private void AquireStecilProps()
		{
			bits = 0;
			canDoStencilWrap = false;

			AppendReportHeadline("Stencil Buffer");

			try
			{
				int[] maxBits = new int[1];
				Tao.OpenGl.Gl.glGetIntegerv(Tao.OpenGl.Gl.GL_STENCIL_BITS, maxBits);
				bits = maxBits[0];
				canDoStencilWrap = Tao.OpenGl.Gl.IsExtensionSupported("GL_EXT_stencil_wrap");

				if (bits != 0)
				{
					AppendReport("Found a working stencil buffer.");
					AppendReport("Bit depth: " + bits.ToString());
					AppendReport("Supports wrapping: " + (canDoStencilWrap ? "Yes" : "No"));
				}
				else
				{
					AppendReport("No usable stencil buffer found.");
				}
			}
			catch (Exception ex)
			{
				AppendReport("An exception occured while retrieving stencil buffer properties: " + ex.Message);
				bits = 0;
				canDoStencilWrap = false;
			}
		}

		public int StencilBits
		{
			get { return bits; }
		}

		/// <summary>
		/// Can be true while StencilBits is 0, because the wrap flag does not depend on the bit
		/// depth.
		/// </summary>
		public bool StencilWraps
		{
			get { return canDoStencilWrap; }
		}
		#endregion

		#region VBO Properties
		/// <summary>
		/// Sets canDoVBO from the extension string, then loads the four buffer entry points; the
		/// flag stays true only if every one of them loads. The final value gates GLSL and shadow
		/// mapping later.
		/// </summary>
		private void AquireVertexBufferProps()
		{
			canDoVBO = false;

			AppendReportHeadline("Vertex Buffer Objects");

			try
			{
				// check for availability of the required VBO entry points
				canDoVBO = Tao.OpenGl.Gl.IsExtensionSupported("GL_ARB_vertex_buffer_object");

				AppendReport("Extension available: " + (canDoVBO ? "Yes" : "No"));

				if (canDoVBO)
				{
					LoadFunction("glGenBuffersARB", ref canDoVBO);
					LoadFunction("glBindBufferARB", ref canDoVBO);
					LoadFunction("glBufferDataARB", ref canDoVBO);
					LoadFunction("glDeleteBuffersARB", ref canDoVBO);

					if (canDoVBO)
						AppendReport("All required entry points found.");
					else
						AppendReport("An error occured while loading the required functions.");
				}

				if (canDoVBO)
					AppendReport("Enabling vertex buffer objects.");
			}
			catch (Exception ex)
			{
				AppendReport("An exception occured while checking for the extension: " + ex.Message);
				canDoVBO = false;
			}
		}

		/// <summary>
		/// The setter lets a caller switch vertex buffers off after probing; it does not rerun the
		/// shading or shadow checks that were derived from the old value.
		/// </summary>
		public bool CanDoVertexBufferObjects
		{
			get { return canDoVBO; }
			set { canDoVBO = value; }
		}
		#endregion

		#region FBO Properties
		/// <summary>
		/// Besides checking the extension and loading entry points, this creates a throwaway
		/// framebuffer to find a pair of color and depth formats that the driver accepts as
		/// complete. colorMode and depthMode stay -1 unless such a pair is found, and canDoFBO is
		/// cleared when none is.
		/// </summary>
		private void AquireFBOProps()
		{
			canDoFBO = false;
			colorMode = -1;
			depthMode = -1;

			AppendReportHeadline("Frame Buffer Objects");

			try
			{
				// check for availability of the required FBO entry points
				canDoFBO = Tao.OpenGl.Gl.IsExtensionSupported("GL_EXT_framebuffer_object");

				AppendReport("Extension available: " + (canDoFBO ? "Yes" : "No"));

				// now load them
				if (canDoFBO)
				{
					LoadFunction("glGenFramebuffersEXT", ref canDoFBO);
					LoadFunction("glBindFramebufferEXT", ref canDoFBO);
					LoadFunction("glFramebufferTexture2DEXT", ref canDoFBO);
					LoadFunction("glCheckFramebufferStatusEXT", ref canDoFBO);

					LoadFunction("glGenRenderbuffersEXT", ref canDoFBO);
					LoadFunction("glBindRenderbufferEXT", ref canDoFBO);
					LoadFunction("glRenderbufferStorageEXT", ref canDoFBO);
					LoadFunction("glFramebufferRenderbufferEXT", ref canDoFBO);
					LoadFunction("glBindFramebufferEXT", ref canDoFBO);
					LoadFunction("glDeleteFramebuffersEXT", ref canDoFBO);
					LoadFunction("glDeleteRenderbuffersEXT", ref canDoFBO);

					if (canDoFBO)
						AppendReport("All required entry points found.");
					else
						AppendReport("An error occured while loading the required functions.");
				}

				// select a valid pixel format
				if (canDoFBO)
				{
					// Formats are tested on a small 256 by 256 buffer. The handles start at -1 so
					// that DeleteFBO skips any that were never generated.
					int texSize = 256;
					int fboHandle = -1;
					int texHandle = -1;
					int depthHandle = -1;

					int[] handle = new int[1];
					Tao.OpenGl.Gl.glGenFramebuffersEXT(1, handle);
					fboHandle = handle[0];
					Tao.OpenGl.Gl.glBindFramebufferEXT(Tao.OpenGl.Gl.GL_FRAMEBUFFER_EXT, fboHandle);

					try
					{
						// try different offscreen rendering modes
						Tao.OpenGl.Gl.glGenRenderbuffersEXT(1, handle);
						depthHandle = handle[0];
						Tao.OpenGl.Gl.glGenRenderbuffersEXT(1, handle);
						texHandle = handle[0];

						// Two color formats times four depth formats gives at most eight attempts,
						// tried in the listed order; the first complete combination wins.
						int[] pixModes = new int[] { Tao.OpenGl.Gl.GL_RGBA8, Tao.OpenGl.Gl.GL_RGBA };
						int[] depthModes = new int[] { Tao.OpenGl.Gl.GL_DEPTH_COMPONENT32, Tao.OpenGl.Gl.GL_DEPTH_COMPONENT24, Tao.OpenGl.Gl.GL_DEPTH_COMPONENT16, Tao.OpenGl.Gl.GL_DEPTH_COMPONENT };

						for (int i = 0; i < pixModes.Length; i++)
						{
							// use the format for the depth buffer storage
							Tao.OpenGl.Gl.glBindRenderbufferEXT(Tao.OpenGl.Gl.GL_RENDERBUFFER_EXT, depthHandle);
							// The renderbuffer held in depthHandle receives the color format and
							// is attached as color attachment 0, while the depth formats below go
							// into the one held in texHandle.
							Tao.OpenGl.Gl.glRenderbufferStorageEXT(Tao.OpenGl.Gl.GL_RENDERBUFFER_EXT, pixModes[i], texSize, texSize);
							Tao.OpenGl.Gl.glFramebufferRenderbufferEXT(Tao.OpenGl.Gl.GL_FRAMEBUFFER_EXT, Tao.OpenGl.Gl.GL_COLOR_ATTACHMENT0_EXT, Tao.OpenGl.Gl.GL_RENDERBUFFER_EXT, depthHandle);

							// try the depth modes
							Tao.OpenGl.Gl.glBindRenderbufferEXT(Tao.OpenGl.Gl.GL_RENDERBUFFER_EXT, texHandle);
							for (int j = 0; j < depthModes.Length; j++)
							{
								Tao.OpenGl.Gl.glRenderbufferStorageEXT(Tao.OpenGl.Gl.GL_RENDERBUFFER_EXT, depthModes[j], texSize, texSize);
								Tao.OpenGl.Gl.glFramebufferRenderbufferEXT(Tao.OpenGl.Gl.GL_FRAMEBUFFER_EXT, Tao.OpenGl.Gl.GL_DEPTH_ATTACHMENT_EXT, Tao.OpenGl.Gl.GL_RENDERBUFFER_EXT, texHandle);

								// Completeness is checked after each depth attachment. For
								// example, if RGBA8 with DEPTH_COMPONENT32 is incomplete but
								// DEPTH_COMPONENT24 completes, colorMode becomes GL_RGBA8,
								// depthMode becomes GL_DEPTH_COMPONENT24 and the remaining
								// combinations are skipped.
								int retValue = Tao.OpenGl.Gl.glCheckFramebufferStatusEXT(Tao.OpenGl.Gl.GL_FRAMEBUFFER_EXT);
								if (retValue == Tao.OpenGl.Gl.GL_FRAMEBUFFER_COMPLETE_EXT)
								{
									this.colorMode = pixModes[i];
									this.depthMode = depthModes[j];

									break;
								}
							}

							// The inner break leaves only the depth loop, so this test stops the
							// color loop as well. GL format enums are positive, so values of 0 or
							// more mean both formats were chosen.
							if (this.colorMode >= 0 && this.depthMode >= 0)
								break;
						}

						if (this.colorMode >= 0 && this.depthMode >= 0)
						{
							switch (this.colorMode)
							{
								case Tao.OpenGl.Gl.GL_RGBA:
									AppendReport("Selected RGBA color format.");
									break;
								case Tao.OpenGl.Gl.GL_RGBA8:
									AppendReport("Selected RGBA8 color format.");
									break;
							}

							switch (this.depthMode)
							{
								case Tao.OpenGl.Gl.GL_DEPTH_COMPONENT32:
									AppendReport("Selected 32 bits for the depth buffer.");
									break;
								case Tao.OpenGl.Gl.GL_DEPTH_COMPONENT24:
									AppendReport("Selected 24 bits for the depth buffer.");
									break;
								case Tao.OpenGl.Gl.GL_DEPTH_COMPONENT16:
									AppendReport("Selected 16 bits for the depth buffer.");
									break;
								case Tao.OpenGl.Gl.GL_DEPTH_COMPONENT:
									AppendReport("Selected default number of bits for the depth buffer.");
									break;
							}
						}
						else
						{
							AppendReport("Failed to select a suitable frame buffer format.");
							canDoFBO = false;
						}
					}
					finally
					{
						// Rebinding framebuffer 0 puts rendering back on the window even when a GL
						// call above throws.
						Tao.OpenGl.Gl.glBindFramebufferEXT(Tao.OpenGl.Gl.GL_FRAMEBUFFER_EXT, 0);
					}

					// Deletes the two renderbuffers and the framebuffer and sets the three locals
					// back to -1.
					DeleteFBO(ref depthHandle, ref texHandle, ref fboHandle);
				}

				if (canDoFBO)
					AppendReport("Enabling frame buffer objects.");
			}
			catch (Exception ex)
			{
				AppendReport("An exception occured while checking for the extension: " + ex.Message);
				canDoFBO = false;
			}
		}

		/// <summary>
		/// Deletes each renderbuffer or framebuffer name that is 0 or greater and sets the caller's
		/// variable to -1, so a second call with the same variables deletes nothing.
		/// </summary>
		public static void DeleteFBO(ref int colorRbo, ref int depthRbo, ref int theFbo)
		{
			int[] handle = new int[1];

			if (colorRbo >= 0)
			{
				handle[0] = colorRbo;
				Tao.OpenGl.Gl.glDeleteRenderbuffersEXT(1, handle);
				colorRbo = -1;
			}

			if (depthRbo >= 0)
			{
				handle[0] = depthRbo;
				Tao.OpenGl.Gl.glDeleteRenderbuffersEXT(1, handle);
				depthRbo = -1;
			}

			if (theFbo >= 0)
			{
				handle[0] = theFbo;
				Tao.OpenGl.Gl.glDeleteFramebuffersEXT(1, handle);
				theFbo = -1;
			}
		}

		/// <summary>
		/// The setter lets a caller disable frame buffers after probing; colorMode and depthMode
		/// keep their values and dependent flags are not recomputed.
		/// </summary>
		public bool CanDoFrameBufferObjects
		{
			get { return canDoFBO; }
			set { canDoFBO = value; }
		}

		/// <summary>
		/// Holds the chosen GL color format enum, or -1 when FBOs are unsupported or no complete
		/// pair was found; FBODepthMode follows the same rule for the depth format.
		/// </summary>
		public int FBOColorMode
		{
			get { return colorMode; }
		}

		public int FBODepthMode
		{
			get { return depthMode; }
		}
		#endregion

		#region Shading Properties
		/// <summary>
		/// GLSL support requires all four ARB shader extensions, all listed entry points, a test
		/// vertex shader and fragment shader that compile and link, and working vertex and frame
		/// buffer objects from the earlier steps. Every failure clears canDoGLSL and logs the
		/// reason, and once compilation has started it also returns early.
		/// </summary>
		private void AquireShadingProps()
		{
			canDoGLSL = false;

			AppendReportHeadline("GLSL");

			try
			{
				// check for availability of the required Shader entry points
				canDoGLSL = Tao.OpenGl.Gl.IsExtensionSupported("GL_ARB_shader_objects");
				canDoGLSL = canDoGLSL && Tao.OpenGl.Gl.IsExtensionSupported("GL_ARB_shading_language_100");
				canDoGLSL = canDoGLSL && Tao.OpenGl.Gl.IsExtensionSupported("GL_ARB_vertex_shader");
				canDoGLSL = canDoGLSL && Tao.OpenGl.Gl.IsExtensionSupported("GL_ARB_fragment_shader");

				AppendReport("Extension available: " + (canDoGLSL ? "Yes" : "No"));

				// now load them
				if (canDoGLSL)
				{
					// Because LoadFunction does nothing once the flag is false, only the first
					// entry point that fails to load is named in the report.
					LoadFunction("glGetShaderiv", ref canDoGLSL);
					LoadFunction("glGetShaderInfoLog", ref canDoGLSL);
					LoadFunction("glGetProgramiv", ref canDoGLSL);
					LoadFunction("glGetProgramInfoLog", ref canDoGLSL);

					LoadFunction("glCreateShader", ref canDoGLSL);
					LoadFunction("glShaderSource", ref canDoGLSL);
					LoadFunction("glCompileShader", ref canDoGLSL);
					LoadFunction("glCreateProgram", ref canDoGLSL);
					LoadFunction("glAttachShader", ref canDoGLSL);
					LoadFunction("glLinkProgram", ref canDoGLSL);
					LoadFunction("glDeleteShader", ref canDoGLSL);
					LoadFunction("glDeleteProgram", ref canDoGLSL);
					LoadFunction("glUseProgram", ref canDoGLSL);
					LoadFunction("glActiveTexture", ref canDoGLSL);
					LoadFunction("glGetUniformLocation", ref canDoGLSL);
					LoadFunction("glUniform1i", ref canDoGLSL);
					LoadFunction("glUniform1f", ref canDoGLSL);
					LoadFunction("glUniform2f", ref canDoGLSL);
					LoadFunction("glUniform3f", ref canDoGLSL);
					LoadFunction("glUniform4f", ref canDoGLSL);
					LoadFunction("glEnableVertexAttribArray", ref canDoGLSL);
					LoadFunction("glVertexAttribPointer", ref canDoGLSL);
					LoadFunction("glDisableVertexAttribArray", ref canDoGLSL);
					LoadFunction("glActiveTextureARB", ref canDoGLSL);
					LoadFunction("glClientActiveTextureARB", ref canDoGLSL);
					LoadFunction("glGetAttribLocation", ref canDoGLSL);

					if (canDoGLSL)
						AppendReport("All required entry points found.");
					else
						AppendReport("An error occured while loading the required functions.");
				}

				// validate compilation
				if (canDoGLSL)
				{
					// glShaderSource takes an array of source strings; passing null for the
					// lengths makes GL treat each string as null-terminated.
					string[] source = new string[1];
					int[] success = new int[1];

					string shTestVShader =
						"void main()                   \n" + 
						"{                             \n" + 
						"  gl_Position = ftransform(); \n" + 
						"}                             \n";

					// compile the test vertex shader
					source[0] = shTestVShader;
					int vtxHandle = Tao.OpenGl.Gl.glCreateShader(Tao.OpenGl.Gl.GL_VERTEX_SHADER);
					Tao.OpenGl.Gl.glShaderSource(vtxHandle, 1, source, (int[])null);
					try
					{
						Tao.OpenGl.Gl.glCompileShader(vtxHandle);
					}
					catch (Exception ex)
					{
						AppendReport("An Exception occured while compiling the test vertex shader:" + ex.Message);
						AppendReport("Disabling shader support.");

						this.canDoGLSL = false;
						return;
					}

					// success is zeroed first, so a query that leaves the array unwritten still
					// counts as a failed compile.
					success[0] = 0;
					Tao.OpenGl.Gl.glGetShaderiv(vtxHandle, Tao.OpenGl.Gl.GL_COMPILE_STATUS, success);
					if (success[0] == 0)
					{
						AppendReport("An error occured while compiling the test vertex shader. Compiler log:");
						AppendReport(GetCompilerLog(vtxHandle));
						AppendReport("Disabling shader support.");

						this.canDoGLSL = false;
						Tao.OpenGl.Gl.glDeleteShader(vtxHandle);
						return;
					}
					else
					{
						AppendReport("Test vertex shader compiled successfully.");
					}

					string shTestFShader =
						"uniform vec3 fixedColor;                \n" + 
						"void main()                             \n" + 
						"{                                       \n" + 
						"  gl_FragColor = vec4(fixedColor, 1.0); \n" + 
						"}                                       \n";

					// compile the test fragment shader
					source[0] = shTestFShader;
					int frgHandle = Tao.OpenGl.Gl.glCreateShader(Tao.OpenGl.Gl.GL_FRAGMENT_SHADER);
					Tao.OpenGl.Gl.glShaderSource(frgHandle, 1, source, (int[])null);
					try
					{
						Tao.OpenGl.Gl.glCompileShader(frgHandle);
					}
					catch (Exception ex)
					{
						AppendReport("An Exception occured while compiling the test fragment shader:" + ex.Message);
						AppendReport("Disabling shader support.");

						Tao.OpenGl.Gl.glDeleteShader(vtxHandle);
						this.canDoGLSL = false;
						return;
					}

					success[0] = 0;
					Tao.OpenGl.Gl.glGetShaderiv(frgHandle, Tao.OpenGl.Gl.GL_COMPILE_STATUS, success);
					if (success[0] == 0)
					{
						AppendReport("An error occured while compiling the test fragment shader. Compiler log:");
						AppendReport(GetCompilerLog(frgHandle));
						AppendReport("Disabling shader support.");

						this.canDoGLSL = false;
						// Failure branches delete the objects created so far, so here both shaders
						// are removed, and the link failure branch below also removes the program.
						Tao.OpenGl.Gl.glDeleteShader(vtxHandle);
						Tao.OpenGl.Gl.glDeleteShader(frgHandle);
						return;
					}
					else
					{
						AppendReport("Test fragment shader compiled successfully.");
					}

					// link the shader
					int shtTestHandle = Tao.OpenGl.Gl.glCreateProgram();
					Tao.OpenGl.Gl.glAttachShader(shtTestHandle, vtxHandle);
					Tao.OpenGl.Gl.glAttachShader(shtTestHandle, frgHandle);
					try
					{
						Tao.OpenGl.Gl.glLinkProgram(shtTestHandle);
					}
					catch (Exception ex)
					{
						AppendReport("An Exception occured while linking the test shaders:" + ex.Message);
						AppendReport("Disabling shader support.");

						Tao.OpenGl.Gl.glDeleteShader(vtxHandle);
						Tao.OpenGl.Gl.glDeleteShader(frgHandle);
						this.canDoGLSL = false;
						return;
					}

					success[0] = 0;
					Tao.OpenGl.Gl.glGetProgramiv(shtTestHandle, Tao.OpenGl.Gl.GL_LINK_STATUS, success);
					if (success[0] == 0)
					{
						AppendReport("An error occured while linking the test shader. Linker log:");
						AppendReport(GetLinkerLog(shtTestHandle));
						AppendReport("Disabling shader support.");

						Tao.OpenGl.Gl.glDeleteShader(vtxHandle);
						Tao.OpenGl.Gl.glDeleteShader(frgHandle);
						Tao.OpenGl.Gl.glDeleteProgram(shtTestHandle);
						this.canDoGLSL = false;
						return;
					}

					// cleanup
					Tao.OpenGl.Gl.glDeleteShader(vtxHandle);
					// The test objects are only needed to prove that compiling and linking work,
					// so they are deleted before support is declared.
					Tao.OpenGl.Gl.glDeleteShader(frgHandle);
					Tao.OpenGl.Gl.glDeleteProgram(shtTestHandle);

					AppendReport("Test program linked successfully.");
				}

				// check for VBO and FBO
				if (canDoGLSL)
				{
					// Both checks run even if the first has already cleared the flag, so the
					// report names every missing prerequisite.
					if (!canDoVBO)
					{
						AppendReport("Extension is available but vertex buffers are not, disabling shader support");
						canDoGLSL = false;
					}
					if (!canDoFBO)
					{
						AppendReport("Extension is available but frame buffers are not, disabling shader support");
						canDoGLSL = false;
					}
				}

				if (canDoGLSL)
					AppendReport("Enabling shader support.");
			}
			catch (Exception ex)
			{
				AppendReport("An exception occured while checking for the extension: " + ex.Message);
				canDoGLSL = false;
			}
		}

		/// <summary>
		/// Setting this does not change canDoShadows, which was computed from the value held at
		/// probe time.
		/// </summary>
		public bool CanDoGLSL
		{
			get { return canDoGLSL; }
			set { canDoGLSL = value; }
		}
		#endregion

		#region Shadow Properties
		/// <summary>
		/// Shadow mapping needs the ARB shadow extension plus GLSL, depth textures, vertex buffers
		/// and frame buffers, all decided earlier; each missing prerequisite is logged separately
		/// and clears the flag.
		/// </summary>
		private void AquireShadowProps()
		{
			canDoShadows = false;

			AppendReportHeadline("Shadow Mapping");

			try
			{
				// check for availability of the required Shadow prerequisites
				canDoShadows = Tao.OpenGl.Gl.IsExtensionSupported("GL_ARB_shadow");

				AppendReport("Extension available: " + (canDoShadows ? "Yes" : "No"));

				// check the prerequisites
				if (canDoShadows)
				{
					if (!canDoGLSL)
					{
						AppendReport("Extension is available but shaders are not, disabling shadows");
						canDoShadows = false;
					}
					if (!canDoDepthTextures)
					{
						AppendReport("Extension is available but depth textures are not, disabling shadows");
						canDoShadows = false;
					}
					if (!canDoVBO)
					{
						AppendReport("Extension is available but vertex buffers are not, disabling shadows");
						canDoShadows = false;
					}
					if (!canDoFBO)
					{
						AppendReport("Extension is available but frame buffers are not, disabling shadows");
						canDoShadows = false;
					}
				}

				if (canDoShadows)
					AppendReport("Enabling shadow mapping.");
			}
			catch (Exception ex)
			{
				AppendReport("An exception occured while retrieving shadow mapping properties: " + ex.Message);
				canDoShadows = false;
			}
		}

		/// <summary>
		/// A caller can override this; nothing checks it again against the prerequisites tested in
		/// AquireShadowProps.
		/// </summary>
		public bool CanDoShadowMapping
		{
			get { return canDoShadows; }
			set { canDoShadows = value; }
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Does nothing once supported is false; otherwise it asks Tao to load fn, stores the
		/// outcome and logs the name if loading failed. Chained calls therefore act as a logical
		/// AND over all names: if the second of four fails, the third and fourth are never
		/// attempted.
		/// </summary>
		private void LoadFunction(string fn, ref bool supported)
		{
			if (supported)
			{
				supported = Tao.OpenGl.Gl.Load(fn);
				if (!supported)
				{
					AppendReport("Failed to load function: " + fn);
				}
			}
		}

		/// <summary>
		/// GL_INFO_LOG_LENGTH counts the terminating null, so a length of 0 or 1 means there is no
		/// text and the fallback message is returned. For a length of 40 the builder gets capacity
		/// 42 and GL may write up to 41 characters.
		/// </summary>
		private string GetCompilerLog(int aShader)
		{
			int[] maxLength = new int[1];
			maxLength[0] = 0;
			Tao.OpenGl.Gl.glGetShaderiv(aShader, Tao.OpenGl.Gl.GL_INFO_LOG_LENGTH, maxLength);

			if (maxLength[0] > 1)
			{
				StringBuilder shCompileLog = new StringBuilder(maxLength[0]+2);
				Tao.OpenGl.Gl.glGetShaderInfoLog(aShader, maxLength[0]+1, (int[])null, shCompileLog);

				return shCompileLog.ToString();
			}

			return "Empty compiler log(?!?)";
		}

		/// <summary>
		/// Reads a program object's link log the same way GetCompilerLog reads a shader log, and
		/// returns the same fallback text when the log is empty.
		/// </summary>
		private string GetLinkerLog(int aProgram)
		{
			int[] maxLength = new int[1];
			maxLength[0] = 0;
			Tao.OpenGl.Gl.glGetProgramiv(aProgram, Tao.OpenGl.Gl.GL_INFO_LOG_LENGTH, maxLength);

			if (maxLength[0] > 1)
			{
				StringBuilder shLinkLog = new StringBuilder(maxLength[0]+2);
				Tao.OpenGl.Gl.glGetProgramInfoLog(aProgram, maxLength[0]+1, (int[])null, shLinkLog);

				return shLinkLog.ToString();
			}

			return "Empty compiler log(?!?)";
		}
		#endregion

		#region Report

		/// <summary>
		/// Empties the collected lines only while reporting is on; with reporting off the
		/// collection is left as it was.
		/// </summary>
		private void ClearReport()
		{
			if (!doReport)
				return;

			report.Clear();
		}

		/// <summary>
		/// Null or empty strings are dropped, so a blank line needs at least a newline character,
		/// as AppendReportHeadline uses.
		/// </summary>
		private void AppendReport(string txt)
		{
			if (!doReport)
				return;

			if (!string.IsNullOrEmpty(txt))
				report.Add(txt);
		}

		/// <summary>Appends a separation line with a headline</summary>
		private void AppendReportHeadline(string title)
		{
			if (!doReport)
				return;

			// The leading newline makes Report emit an empty line before each section's separator.
			AppendReport("\n--------------------------------------------------------------------------------");
			AppendReport("- " + title);
			AppendReport("--------------------------------------------------------------------------------");
		}

		/// <summary>
		/// Joins the collected lines with AppendLine, one per entry; an entry that contains
		/// newlines, such as a compiler log, spans several lines.
		/// </summary>
		public string Report
		{
			get
			{
				if (!doReport)
					return "";

				StringBuilder str = new StringBuilder();

				for (int i = 0; i < report.Count; i++)
					str.AppendLine((string)report[i]);

				return str.ToString();
			}
		}

		/// <summary>
		/// Turning reporting on after probing does not recover lines skipped while it was off.
		/// Turning it off hides lines already collected, and turning it back on shows them again.
		/// </summary>
		public bool ReportEnabled
		{
			get { return doReport; }
			set { doReport = value; }
		}
		#endregion

		#region Members

		private bool doReport = false;

		/// <summary>
		/// Filled only while doReport is true, and cleared at the start of each probe.
		/// </summary>
		private StringCollection report = new StringCollection();

		// vendor properties
		private string openGLVersion = "";
		private string openGLVendor = "";
		private string openGLRenderer = "";
		private string[] openGLExtensions = null;

		// feature properties
		private int maxLights = 0;

		// texture map properties
		private int maxTexSize = 0;
		private bool canDoNonPow2Textures = false;
		private bool canDoDepthTextures = false;

		// stencil buffer properties
		private int bits = 0;
		private bool canDoStencilWrap = false;

		// vbo
		private bool canDoVBO = false;

		// fbo
		private bool canDoFBO = false;
		/// <summary>
		/// -1 means that no color or depth format has been chosen.
		/// </summary>
		private int colorMode = -1;
		private int depthMode = -1;

		// shading
		private bool canDoGLSL = false;

		// shadows
		private bool canDoShadows = false;

		#endregion
	}
}
