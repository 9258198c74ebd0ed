/*
 * Draws the full-view backgrounds for a SceneRenderer and sets up its shadow-map framebuffer.
 * Three flat modes show the background image stretched to the view, centered at its own size, or
 * repeated from an offset. Two sky modes build a camera ray basis for a shader: one samples the
 * image, the other blends four colours. Every background method follows the same sequence: get the
 * texture and program, turn off depth writes and culling, set a top-left pixel projection, draw
 * QuadDisplayList, then pop the matrices and restore culling and depth writes.
 */
using System;

using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Tao.OpenGl;

namespace App.Rendering
{
	internal partial class SceneRenderer : DefaultRenderer
	{
		/// <summary>
		/// Turns a glCheckFramebufferStatusEXT code into readable text and logs it under the
		/// caller's location label. result starts as the complete message, which the
		/// GL_FRAMEBUFFER_COMPLETE_EXT case keeps. Each listed incomplete code swaps in its own
		/// text, and any other value gets the unknown-error text. CreateShadowFramebuffer calls it
		/// only after its status check has failed.
		/// </summary>
		private void ReportFramebufferStatus(string where, int status)
		{
			string result = "GL_FRAMEBUFFER_COMPLETE_EXT - FBO is ok!";

			switch (status)
			{
				case Gl.GL_FRAMEBUFFER_INCOMPLETE_ATTACHMENT_EXT:
					result = "GL_FRAMEBUFFER_INCOMPLETE_ATTACHMENT_EXT - FBO missing a required image/buffer attachment!";
					break;

				case Gl.GL_FRAMEBUFFER_INCOMPLETE_MISSING_ATTACHMENT_EXT:
					result = "GL_FRAMEBUFFER_INCOMPLETE_MISSING_ATTACHMENT_EXT - FBO has no images/buffers attached!";
					break;

				case Gl.GL_FRAMEBUFFER_INCOMPLETE_DIMENSIONS_EXT:
					result = "GL_FRAMEBUFFER_INCOMPLETE_DIMENSIONS_EXT - FBO has mismatched image/buffer dimensions!";
					break;

				case Gl.GL_FRAMEBUFFER_INCOMPLETE_FORMATS_EXT:
					result = "GL_FRAMEBUFFER_INCOMPLETE_FORMATS_EXT - FBO colorbuffer attachments have different types!";
					break;

				case Gl.GL_FRAMEBUFFER_INCOMPLETE_DRAW_BUFFER_EXT:
					result = "GL_FRAMEBUFFER_INCOMPLETE_DRAW_BUFFER_EXT - FBO trying to draw to non-attached color buffer!";
					break;

				case Gl.GL_FRAMEBUFFER_INCOMPLETE_READ_BUFFER_EXT:
					result = "GL_FRAMEBUFFER_INCOMPLETE_READ_BUFFER_EXT - FBO trying to read from a non-attached color buffer!";
					break;

				case Gl.GL_FRAMEBUFFER_UNSUPPORTED_EXT:
					result = "GL_FRAMEBUFFER_UNSUPPORTED_EXT - FBO format is not supported by current graphics card/driver!";
					break;
			
				case Gl.GL_FRAMEBUFFER_COMPLETE_EXT:
					break;

				default:
					result = "UNKNOWN ERROR reported from glCheckFramebufferStatusEXT();";
					break;
			}

			LogMessage(where, "glCheckFramebufferStatusEXT() failed!: " + result);
		}

		private void ReleaseResources2()
		{
		}

		/// <summary>
		/// Covers the whole view with the background image, whatever the image's own size. Draws
		/// nothing if there is no BackgroundImage or if textureBinder returns a negative id.
		/// </summary>
		private void DrawBackgroundStretched()
		{
			ITexture texture = BackgroundImage;

			if (texture == null)
				return;

			int texID = textureBinder.TextureToGL(texture);

			if (texID < 0)
				return; // texture loading failed

			// All three flat background modes pass these same slot fields, so they share one
			// textured program.
			int prog = GetOrBuildProgram(ref glObjectSlot49, TexturedVertexShader, textureFragmentSource, ref glObjectSlot06, ref glObjectSlot25); // Use simple shader

			Gl.glUseProgram(prog);
			SetUniform(prog, "tex", 0);

			Gl.glBindTexture(Gl.GL_TEXTURE_2D, texID);

			// Blending is turned on only for images with alpha, and the matching check at the end
			// turns it off again.
			if (texture.AlphaChannel)
			{
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_ONE_MINUS_SRC_ALPHA, Gl.GL_SRC_ALPHA);
			}

			// With depth writes off, the background cannot hide geometry drawn after it. Culling
			// is off because the y-flipped projection below reverses the quad's winding.
			Gl.glDepthMask(0);
			Gl.glDisable(Gl.GL_CULL_FACE);

			double w = this.Width;
			double h = this.Height;

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			// Sets pixel coordinates with the origin at the top-left and y growing downward. The
			// -1 to 1 depth range keeps a quad at z = 0 inside the clip volume.
			Gl.glOrtho(0, this.Width, this.Height, 0, -1, 1);

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			// Scaling by the view size turns a quad spanning 0 to 1 into one that covers every
			// pixel; for example, an 800×600 view gives 0..800 by 0..600.
			Gl.glScaled(w, h, 1.0);

			DrawVertexBuffers(QuadDisplayList, true);

			// Each matrix mode keeps its own stack, so each pushed matrix is popped in its own
			// mode. Ending in modelview leaves that mode current.
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPopMatrix();

			// Culling and depth writes are switched back on no matter what their state was before
			// the call.
			Gl.glEnable(Gl.GL_CULL_FACE);
			Gl.glDepthMask(1);

			if (texture.AlphaChannel)
			{
				Gl.glDisable(Gl.GL_BLEND);
			}
		}

		/// <summary>
		/// Draws the image at its native pixel size, centered in the view, and crops it evenly when
		/// it is larger than the view.
		/// </summary>
		private void DrawBackgroundCentered()
		{
			ITexture texture = BackgroundImage;

			if (texture == null)
				return;

			int texID = textureBinder.TextureToGL(texture);

			if (texID < 0)
				return; // texture loading failed

			int prog = GetOrBuildProgram(ref glObjectSlot49, TexturedVertexShader, textureFragmentSource, ref glObjectSlot06, ref glObjectSlot25); // Use simple shader

			Gl.glUseProgram(prog);
			SetUniform(prog, "tex", 0);

			Gl.glBindTexture(Gl.GL_TEXTURE_2D, texID);

			if (texture.AlphaChannel)
			{
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_ONE_MINUS_SRC_ALPHA, Gl.GL_SRC_ALPHA);
			}

			Gl.glDepthMask(0);
			Gl.glDisable(Gl.GL_CULL_FACE);

			// The >> 1 halves with rounding toward negative infinity. A view of 800 with an image
			// of 512 gives 144. A view of 300 with an image of 512 gives -106, so the image
			// overhangs both edges by the same amount.
			double x0 = (this.Width - texture.Width) >> 1; // start x
			double y0 = (this.Height - texture.Height) >> 1; // start y
			double w = texture.Width; // width
			double h = texture.Height; // height

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glOrtho(0, this.Width, this.Height, 0, -1, 1);

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			// The translate comes before the scale, so the offset stays in pixels and only the
			// quad's size is scaled.
			Gl.glTranslated(x0, y0, 0);
			Gl.glScaled(w, h, 1.0);

			DrawVertexBuffers(QuadDisplayList, true);

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPopMatrix();

			Gl.glEnable(Gl.GL_CULL_FACE);
			Gl.glDepthMask(1);

			if (texture.AlphaChannel)
			{
				Gl.glDisable(Gl.GL_BLEND);
			}
		}

		/// <summary>
		/// Draws the image at its native texel size across a quad shifted up and left by
		/// ImageOffsetX and ImageOffsetY.
		/// </summary>
		private void DrawBackgroundOffset()
		{
			ITexture texture = BackgroundImage;

			if (texture == null)
				return;

			int texID = textureBinder.TextureToGL(texture);

			if (texID < 0)
				return; // texture loading failed

			int prog = GetOrBuildProgram(ref glObjectSlot49, TexturedVertexShader, textureFragmentSource, ref glObjectSlot06, ref glObjectSlot25); // Use simple shader

			Gl.glUseProgram(prog);
			SetUniform(prog, "tex", 0);

			Gl.glBindTexture(Gl.GL_TEXTURE_2D, texID);

			if (texture.AlphaChannel)
			{
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_ONE_MINUS_SRC_ALPHA, Gl.GL_SRC_ALPHA);
			}

			Gl.glDepthMask(0);
			Gl.glDisable(Gl.GL_CULL_FACE);

			int x0 = -ImageOffsetX; // start x
			int y0 = -ImageOffsetY; // start y
			double w = Width; // screen width
			double h = Height;// screen height

			// When either offset is nonzero, the quad is doubled so it still reaches past the far
			// edges after the shift. For example, width 800 with offset 100 spans -100 to 1500.
			if (x0 != 0 || y0 != 0)
			{
				w *= 2;
				h *= 2;
			}

			// Texture coordinate scale for tiling
			double u = w / texture.Width;
			// Dividing the quad size by the image size keeps one texel per pixel; a 1600-wide quad
			// over a 256-wide image gives u = 6.25.
			double v = h / texture.Height;

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glOrtho(0, this.Width, this.Height, 0, -1, 1);

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			if (x0 != 0 || y0 != 0)
				Gl.glTranslated(x0, y0, 0);
			Gl.glScaled(w, h, 1.0);

			// Setup texture matrix
			Gl.glMatrixMode(Gl.GL_TEXTURE);
			// The texture matrix is pushed so the u, v scale applies to this draw only. It is
			// popped first, while texture mode is still current.
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glScaled(u, v, 1.0);

			DrawVertexBuffers(QuadDisplayList, true);

			Gl.glMatrixMode(Gl.GL_TEXTURE);
			Gl.glPopMatrix();

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPopMatrix();

			Gl.glEnable(Gl.GL_CULL_FACE);
			Gl.glDepthMask(1);

			if (texture.AlphaChannel)
			{
				Gl.glDisable(Gl.GL_BLEND);
			}
		}

		/// <summary>
		/// Fills the view with the background image, sampled along a per-pixel view ray built from
		/// the camera basis. It uses the ray vertex shader with the texture fragment shader.
		/// </summary>
		private void DrawSkyTexture(ICameraNode camera)
		{
			ITexture texture = BackgroundImage;

			if (texture== null)
				return;

			int texID = textureBinder.TextureToGL(texture);

			if (texID < 0)
				return; // texture loading failed

			int prog = GetOrBuildProgram(ref glObjectSlot64, SkyRayVertexShader, SkyTextureFragmentShader, ref glObjectSlot20, ref glObjectSlot41); // Use sphere map shader

			Gl.glUseProgram(prog);

			Vector3 direction = new Vector3(camera.Direction);
			Vector3 up = new Vector3(camera.Up);
			// Sets left = up × direction and normalizes it. up is then rebuilt as left ×
			// direction, so it is perpendicular to both even if camera.Up was not.
			Vector3 left = Vector3.CrossProduct(up, direction);
			left.Normalize();

			// Recompute up vector
			up = Vector3.CrossProduct(left, direction);

            // These are the sizes of one pixel in a -1 to 1 span; a width of 800 gives 0.0025.
            double ws = 2.0 / this.Width;
            double hs = 2.0 / this.Height;

			// Takes half the field of view as an angle in radians for Math.Sin and Math.Cos. right
			// is its tangent, the half-extent of the image plane at unit distance along direction.
			double fovRad = camera.FieldOfView / 2;
            double aspectRatio = (double)Height / Width;
            double right = Math.Sin(fovRad) / Math.Cos(fovRad);
            
            // Dividing by H/W widens the horizontal extent by the aspect ratio. A 90° view on an
            // 800×600 view gives right = 1 and restrictedRight ≈ 1.333, so left has length 1.333
            // and up has length 1.
            double restrictedRight = right / aspectRatio;
        
			left *= restrictedRight;
			up *= right;

			// Re-map texture coordinates to avoid out of bounds fetch
			// Accomplished by adjusting the direction vectors
			double xmax = 1.0 - 1.0 / texture.Width;
			// A 512-wide image gives xmax = 0.998046875, one texel short of 1.
			double ymax = 1.0 - 1.0 / texture.Height;

			SetUniform(prog, "eyeDir", direction);
			SetUniform(prog, "upDir", up);
			SetUniform(prog, "leftDir", left);
			SetUniform(prog, "ws", ws);
			SetUniform(prog, "hs", hs);
			SetUniform(prog, "height", Height);
			SetUniform(prog, "xmax", xmax);
			SetUniform(prog, "ymax", ymax);
			SetUniform(prog, "tex", 0); // texture unit

			Gl.glBindTexture(Gl.GL_TEXTURE_2D, texID);
			// Clamp-to-edge stops lookups at the image border from wrapping to the opposite side.
			// This setting stays on the bound texture object.
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP_TO_EDGE);
			Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP_TO_EDGE);

			if (texture.AlphaChannel)
			{
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_ONE_MINUS_SRC_ALPHA, Gl.GL_SRC_ALPHA);
			}

			Gl.glDepthMask(0);
			Gl.glDisable(Gl.GL_CULL_FACE);

			double w = this.Width;
			double h = this.Height;

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glOrtho(0, w, h, 0, -1, 1);

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glScaled(w, h, 1.0);

			DrawVertexBuffers(QuadDisplayList, false);

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPopMatrix();

			Gl.glEnable(Gl.GL_CULL_FACE);
			Gl.glDepthMask(1);

			if (texture.AlphaChannel)
			{
				Gl.glDisable(Gl.GL_BLEND);
			}
		}

		/// <summary>
		/// Uses the same ray basis as DrawSkyTexture but no texture, passing four colour uniforms
		/// to the gradient fragment shader instead. glObjectSlot20 is shared with the sky texture
		/// program because both use SkyRayVertexShader. There is no blending here.
		/// </summary>
		private void DrawGradientSky(ICameraNode camera)
		{
            int prog = GetOrBuildProgram(ref glObjectSlot65, SkyRayVertexShader, SkyGradientFragmentShader, ref glObjectSlot20, ref glObjectSlot42); // Use sky shader 

            Vector3 direction = new Vector3(camera.Direction);
			Vector3 up = new Vector3(camera.Up);
			Vector3 left = Vector3.CrossProduct(up, direction);
			left.Normalize();

			// Recompute up vector
			up = Vector3.CrossProduct(left, direction);

            double ws = 2.0 / this.Width;
            double hs = 2.0 / this.Height;

            double fovRad = camera.FieldOfView / 2;
            double aspectRatio = (double)Height / Width;
            double right = Math.Sin(fovRad) / Math.Cos(fovRad);

            double restrictedRight = right / aspectRatio;

			left *= restrictedRight;
			up *= right;

			Gl.glUseProgram(prog);

			SetUniform(prog, "eyeDir", direction);
			SetUniform(prog, "upDir", up);
			SetUniform(prog, "leftDir", left);
			SetUniform(prog, "ws", ws);
			SetUniform(prog, "hs", hs);
			SetUniform(prog, "height", Height);
			SetUniform(prog, "highColor", HighColor);
			SetUniform(prog, "topColor", TopColor);
			SetUniform(prog, "lowColor", LowColor);
			SetUniform(prog, "bottomColor", BottomColor);

			Gl.glDepthMask(0);
			Gl.glDisable(Gl.GL_CULL_FACE);

			double w = Width;
			double h = Height;

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glOrtho(0, w, h, 0, -1, 1);

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glScaled(w, h, 1.0);

			DrawVertexBuffers(QuadDisplayList, false);

			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();

			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPopMatrix();

			Gl.glEnable(Gl.GL_CULL_FACE);
			Gl.glDepthMask(1);
		}

		private void CreateShadowFramebuffer()
		{
			// Create our shadow map and associated frame buffer object
			int[] temp = new int[1];

			// Check that shadow map resolution is within supported limits
			if (shadowMapSize > openGlProperties.MaxTexSize)
				shadowMapSize = openGlProperties.MaxTexSize;

			// Generate FBO for shadow map
			Gl.glGenFramebuffersEXT(1, temp);
			// depthAttachment receives the framebuffer object's name. Binding it makes the attach
			// calls below apply to this framebuffer.
			depthAttachment = temp[0];
			Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, depthAttachment);

			// Create colour renderbuffer (our shadow map)
			Gl.glGenRenderbuffersEXT(1, temp);
			colorRenderbuffer = temp[0];
			Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, colorRenderbuffer);
			// Allocates colour storage in FBOColorMode, at shadowMapSize by shadowMapSize.
			Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, openGlProperties.FBOColorMode, shadowMapSize, shadowMapSize);

			// Attach colour renderbuffer
			Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, Gl.GL_RENDERBUFFER_EXT, colorRenderbuffer);

			// Generate renderbuffer for depth
			Gl.glGenRenderbuffersEXT(1, temp);
			// colorAttachment receives the depth renderbuffer, allocated in FBODepthMode at the
			// same size.
			colorAttachment = temp[0];
			Gl.glBindRenderbufferEXT(Gl.GL_RENDERBUFFER_EXT, colorAttachment);
			Gl.glRenderbufferStorageEXT(Gl.GL_RENDERBUFFER_EXT, openGlProperties.FBODepthMode, shadowMapSize, shadowMapSize);

			// Attach renderbuffer
			Gl.glFramebufferRenderbufferEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_RENDERBUFFER_EXT, colorAttachment);

			// Check depth frame buffer
			int status = Gl.glCheckFramebufferStatusEXT(Gl.GL_FRAMEBUFFER_EXT);

			// Verify it
			if (status != Gl.GL_FRAMEBUFFER_COMPLETE_EXT)
			{
				// On failure, shadow mapping is marked unavailable and previousFramebuffer is
				// bound again before logging. The generated names stay in their fields.
				openGlProperties.CanDoShadowMapping = false;
				Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, previousFramebuffer);
				Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);
				ReportFramebufferStatus("RenderShadowMap()", status);
				return;
			}

			// If it's ok, then unbind framebuffer for now
			Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, previousFramebuffer);
		}
	}
}
