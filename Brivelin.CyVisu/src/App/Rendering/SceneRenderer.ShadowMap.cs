using System;
using System.Drawing;
using System.Drawing.Imaging;
using Tao.OpenGl;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.PrilaZo.Win32;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;

namespace App.Rendering
{
	internal partial class SceneRenderer : DefaultRenderer
	{
		/// <summary>
		/// Creates a shadow map for the given light node.
		/// </summary>
		/// <param name="light">Light node. Must have either a position or a direction or both.</param>
		/// <param name="graph">Currently scene graph.</param>
		/// <param name="lightProjection">Returns the light projection matrix.</param>
		/// <param name="lightView">Returns the light view matrix.</param>
		/// <param name="lightFarPlane">Returns the light far plane.</param>
		/// <returns>OpenGL texture id (a cube map for point lights).</returns>
		private int PrepareShadowMap(ILightNode light, ISceneGraph graph, ref Matrix4 lightProjection, ref Matrix4 lightView, ref float lightFarPlane)
		{
			int texNr = -1;
			
			// Test if shadow map exists in cache
			ShadowMapEntry map = this.shadowMapCache.FindShadowMap(light);
			if (map != null)
			{
				// We need a new mapping only if the light has moved
				if (!map.needsUpdate)
				{
					if (light.HasPosition)
					{
						// The comparison uses the world-space light values, because those are
						// what the map stores. A change in the light's world transform
						// therefore marks the map for update.
						if (!light.Position.Transformed(light.WorldTransform.Matrix).NearEqual(map.position)) map.needsUpdate = true;
					}
					if (light.HasDirection)
					{
						if (!WorldLightDirection(light).NearEqual(map.direction)) map.needsUpdate = true;
					}
				}
				// If nothing has changed just return the cached data
				if (!map.needsUpdate)
				{
					lightView = map.lightView;
					lightProjection = map.lightProjection;
					lightFarPlane = (float)map.lightFarPlane;

					return map.id;
				}
				else texNr = map.id;
			}
			else
			{
				// Create new shadow map
				int[] ts = new int[1];

				// Create the shadow map texture
				Gl.glGenTextures(1, ts);
				texNr = ts[0];

				// A point light has a position but no direction. It stores distance in a color
				// cube map and relies on a depth buffer shared between all point lights.
				if (light.HasPosition && !light.HasDirection)
				{
					// Point light: Create the shadow map texture as a cube map
					Gl.glBindTexture(Gl.GL_TEXTURE_CUBE_MAP, texNr);
					for (int i = 0; i < 6; i++)
					{
						int face = Gl.GL_TEXTURE_CUBE_MAP_POSITIVE_X + i;
						Gl.glTexImage2D(face, 0, this.openGlProperties.FBOColorMode, shadowMapSize, shadowMapSize, 0, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, new IntPtr());
					}
					Gl.glTexParameteri(Gl.GL_TEXTURE_CUBE_MAP, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
					Gl.glTexParameterf(Gl.GL_TEXTURE_CUBE_MAP, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
					Gl.glTexParameteri(Gl.GL_TEXTURE_CUBE_MAP, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP_TO_EDGE);
					Gl.glTexParameteri(Gl.GL_TEXTURE_CUBE_MAP, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP_TO_EDGE);

					/* Create the depth map texture: For point lights we manually iterate over all six sides.
					   The shadow map is assembled in a single 2D depth buffer which is reset for every light
				       direction. For all other lights we use a fragment shader to determine visibility */
					if (backgroundTexture < 0)
					{
						Gl.glGenTextures(1, ts);
						backgroundTexture = ts[0];
						Gl.glBindTexture(Gl.GL_TEXTURE_2D, backgroundTexture);
						Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, this.openGlProperties.FBODepthMode, shadowMapSize, shadowMapSize, 0, Gl.GL_DEPTH_COMPONENT, Gl.GL_UNSIGNED_BYTE, new IntPtr());
						Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_DEPTH_TEXTURE_MODE, Gl.GL_INTENSITY);
						Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
						Gl.glTexParameterf(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
						Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP_TO_EDGE);
						Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP_TO_EDGE);
					}
				}
				else
				{
					// Setup the shadow map texture
					Gl.glBindTexture(Tao.OpenGl.Gl.GL_TEXTURE_2D, texNr);
					Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, this.openGlProperties.FBODepthMode, shadowMapSize, shadowMapSize, 0, Gl.GL_DEPTH_COMPONENT, Gl.GL_UNSIGNED_BYTE, new IntPtr());
					Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_DEPTH_TEXTURE_MODE, Gl.GL_INTENSITY);
					Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
					Gl.glTexParameterf(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
					Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP_TO_EDGE);
					Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP_TO_EDGE);
					// Compare mode lets the shader sample this texture as a shadow sampler, which
					// returns the result of the depth test instead of the raw depth.
					Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_COMPARE_MODE, Gl.GL_COMPARE_R_TO_TEXTURE);
					Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_COMPARE_FUNC, Gl.GL_LEQUAL);
				}

				// Initialize the new shadow map structure
				map = new ShadowMapEntry();
				map.id = texNr;
				// The new map is registered before anything is rendered. The finally block writes
				// its parameters even when rendering fails.
				map.lastFrame = this.shadowMapCache.CurrentFrame;
				this.shadowMapCache.Add(light.GUID, map);

				// Unbind shadow map texture again
				Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);
				Gl.glBindTexture(Gl.GL_TEXTURE_CUBE_MAP, 0);
			}

			// Create the frame buffer objects for caching the shadow maps
			if (depthAttachment < 0)
			{
				CreateShadowFramebuffer();
				if (!openGlProperties.CanDoShadowMapping) return -1;
			}

			bool rendered = false;
			try
			{
				// Prepare the FBO for rendering the light's depth map.
				// The current depth map texture will be attached later on.
				Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);
				Gl.glBindTexture(Gl.GL_TEXTURE_CUBE_MAP, 0);
				Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, depthAttachment);
				// Depth writes have to be on for the depth pass. The finally block turns them back
				// off and sets GL_EQUAL for the following scene passes.
				Gl.glDepthMask(Gl.GL_TRUE);
				Gl.glDepthFunc(Gl.GL_LEQUAL);
				Gl.glEnable(Gl.GL_DEPTH_TEST);
				Gl.glDisable(Gl.GL_BLEND);
				Gl.glDisable(Gl.GL_CULL_FACE);
				// Culling is disabled, so this setting only takes effect if a later pass enables
				// culling.
				Gl.glCullFace(Gl.GL_FRONT);
				// The viewport is saved because it is changed to the shadow map size. The finally
				// block's glPopAttrib depends on this push having happened.
				Gl.glPushAttrib(Gl.GL_VIEWPORT_BIT);
				Gl.glViewport(0, 0, shadowMapSize, shadowMapSize);
				Gl.glClearDepth(1.0);
				Gl.glClearColor(0, 0, 0, 0);
				// The polygon offset pushes the stored depths back, which reduces self-shadowing
				// acne when the map is compared against the surfaces that produced it.
				Gl.glPolygonOffset(2, 2);
				Gl.glEnable(Gl.GL_POLYGON_OFFSET_FILL);

				double vsRadius = graph.WorldBounds.SphereRadius;
				Vector3 vsCenter = graph.WorldBounds.SphereCenter;

				// An empty or point-sized scene would give a zero-length frustum. Note that this
				// return still runs the finally block, which stores the current output values in
				// the cache entry.
				if (vsRadius < 1e-8)
				{
					return -1;
				}

				// The directional and spot paths render depth only, and a framebuffer with no
				// color attachment needs the draw and read buffers set to none to be complete.
				Gl.glDrawBuffer(Gl.GL_NONE);
				Gl.glReadBuffer(Gl.GL_NONE);

				// Light represents a point light?
				if ((!light.HasDirection) && (light.HasPosition))
				{
					// Choose light positions for the cube map renderings
					Vector3 eye = light.Position.Transformed(light.WorldTransform.Matrix);
					// The far plane is a little more than the scene diameter, so every object is
					// inside the frustum even when the light sits on the bounding sphere. A radius
					// of 10, for example, gives zFar = 20.01.
					double zFar = vsRadius * 2.001;
					double zNear = 0.001;
					lightFarPlane = (float)zFar;

					// Set up the view
					lightView = new Matrix4();
					// For point lights, the returned view is only a translation to the light and
					// the projection is identity. The shader is expected to look up the cube map
					// by direction and compare against zFar.
					lightView.InitTranslated(-eye.x, -eye.y, -eye.z);
					lightProjection = new Matrix4();
					lightProjection.InitIdentity();

					Gl.glMatrixMode(Gl.GL_PROJECTION);
					Gl.glPushMatrix();
					Gl.glLoadIdentity();
					// A 90-degree field of view with aspect 1 makes each of the six frustums cover
					// exactly one cube face.
					Glu.gluPerspective(90, 1.0, zNear, zFar);
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
					Gl.glPushMatrix();
					Gl.glLoadIdentity();

					// Enable rendering into the shadow map cube
					Gl.glEnable(Gl.GL_TEXTURE_CUBE_MAP);
					Gl.glDrawBuffer(Gl.GL_COLOR_ATTACHMENT0_EXT);

					for (int i = 0; i < 6; i++)
					{
						// Adjust the light view according to the cube face and attach it accordingly for rendering
						int face = Gl.GL_TEXTURE_CUBE_MAP_POSITIVE_X + i;
						Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_COLOR_ATTACHMENT0_EXT, face, texNr, 0);
						Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_TEXTURE_2D, backgroundTexture, 0);
						// Clearing to 0.99 rather than 1 encodes empty space as "far" in the
						// packed-distance color map.
						Gl.glClearColor(0.99f, 0.99f, 0.99f, 1);
						Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
						Gl.glLoadIdentity();
						// The up vectors follow the usual cube map face orientation convention. If
						// they change, the faces no longer line up when the shader samples them.
						switch (face)
						{
							case Gl.GL_TEXTURE_CUBE_MAP_POSITIVE_X: Glu.gluLookAt(eye.x, eye.y, eye.z, eye.x + 1, eye.y, eye.z, 0, -1, 0); break;
							case Gl.GL_TEXTURE_CUBE_MAP_NEGATIVE_X: Glu.gluLookAt(eye.x, eye.y, eye.z, eye.x - 1, eye.y, eye.z, 0, -1, 0); break;
							case Gl.GL_TEXTURE_CUBE_MAP_POSITIVE_Y: Glu.gluLookAt(eye.x, eye.y, eye.z, eye.x, eye.y + 1, eye.z, 0, 0, 1); break;
							case Gl.GL_TEXTURE_CUBE_MAP_NEGATIVE_Y: Glu.gluLookAt(eye.x, eye.y, eye.z, eye.x, eye.y - 1, eye.z, 0, 0, -1); break;
							case Gl.GL_TEXTURE_CUBE_MAP_POSITIVE_Z: Glu.gluLookAt(eye.x, eye.y, eye.z, eye.x, eye.y, eye.z + 1, 0, -1, 0); break;
							case Gl.GL_TEXTURE_CUBE_MAP_NEGATIVE_Z: Glu.gluLookAt(eye.x, eye.y, eye.z, eye.x, eye.y, eye.z - 1, 0, -1, 0); break;
						}

						/* Render all objects in the current light view. Skip transparent images whose
						   alpha value indicates almost full transparency and write the depth to the depth texture.
						   Objects with transparency values above a certain value are also skipped for performance. */
						int curPrg = -1;
						IMaterial curMat = null;
						ITexture curTex = null;
						foreach (IDisplayList displayList in graph.DrawableObjects)
						{
							if (displayList.SceneNode.Visible)
							{
								IMaterial material = displayList.Material;
								if (material == null) material = SceneManager.DefaultMaterial;
								if (displayList.SceneNode.IsTransparent) material = SceneManager.TransparentMaterial;
								else if (displayList.SceneNode.IsHighlighted) material = SceneManager.HighlightMaterial;
								else if (displayList.SceneNode.IsCustomized) material = SceneManager.CustomMaterial;

								// Only nearly opaque materials (transparency up to 0.02) cast
								// shadows. Everything more transparent is skipped.
								if (material.Transparency <= 0.02)
								{
									// curMat is never assigned, so this branch runs for every
									// object; program switches are still avoided by the curPrg
									// check.
									if (!object.ReferenceEquals(curMat, material))
									{
										int prg = -1;
										// Textures with an alpha channel use an alpha-test
										// program, so that cut-out pixels do not cast shadows.
										if (material.BaseTexture != null && material.BaseTexture.AlphaChannel)
										{
											if (!object.ReferenceEquals(material.BaseTexture, curTex))
											{
												int gl = this.textureBinder.TextureToGL(material.BaseTexture);
												if (gl >= 0)
												{
													Gl.glActiveTextureARB(Gl.GL_TEXTURE0);
													Gl.glBindTexture(Gl.GL_TEXTURE_2D, gl);
													curTex = material.BaseTexture;
												}
											}
											prg = GetOrBuildProgram(ref depthTexturedProgram, PositionTexCoordVertexShader, AlphaTestDepthPackFragmentShader, ref depthTexturedUniformsA, ref depthTexturedUniformsB);
										}
										else
										{
											prg = GetOrBuildProgram(ref depthProgram, PositionVertexShader, DepthPackFragmentShader, ref depthUniformsA, ref depthUniformsB);
										}
										if (prg != curPrg)
										{
											Gl.glUseProgram(prg);
											if (prg == depthTexturedProgram) SetUniform(prg, "tex", 0);
											// zFar is passed to the shader so it can normalize
											// distance into the packed color range.
											SetUniform(prg, "zFar", zFar);
											curPrg = prg;
										}
									}

									// Setup combined texture transformation
									if (curPrg == depthTexturedProgram)
									{
										Gl.glMatrixMode(Gl.GL_TEXTURE);
										Gl.glLoadIdentity();
										matrixBuffer = displayList.SceneNode.TextureTransform.Matrix.AsArray;
										Gl.glLoadMatrixd(matrixBuffer);
										Gl.glMatrixMode(Gl.GL_MODELVIEW);
									}

									// Push the object's transformation and draw.
									Gl.glPushMatrix();
									matrixBuffer = displayList.SceneNode.WorldTransform.Matrix.AsArray;
									Gl.glMultMatrixd(matrixBuffer);
									DrawVertexBuffers(displayList, true);
									Gl.glPopMatrix();
								}
							}
						}
					}
					Gl.glDisable(Gl.GL_TEXTURE_CUBE_MAP);
					Gl.glMatrixMode(Gl.GL_PROJECTION);
					Gl.glPopMatrix();
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
					Gl.glPopMatrix();
				}
				// Light represents a directional light? (no position => directional)
				else if ((light.HasDirection) && (!light.HasPosition))
				{
					// Attach the current shadow map texture target for rendering
					Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_TEXTURE_2D, texNr, 0);
					Gl.glClear(Gl.GL_DEPTH_BUFFER_BIT);
					Vector3 lightDir = new Vector3(light.Direction);
					lightDir.TransformDirection(light.WorldTransform.Matrix);
					// gluLookAt below uses +Z as the up vector, and a view direction parallel to
					// it gives a degenerate basis. The direction is therefore tilted slightly in Y
					// and renormalized.
					if (lightDir.NearEqual(Vector3.unitZ))
					{
						lightDir = new Vector3(0, (double)0.01, (double)0.99);
						lightDir.Normalize();
					}
					else if (lightDir.NearEqual(Vector3.negativeUnitZ))
					{
						lightDir = new Vector3(0, (double)0.01, (double)-0.99);
						lightDir.Normalize();
					}
					// The eye sits one radius back along the light direction, so the whole
					// bounding sphere lies between zNear and zFar.
					Vector3 cc = vsCenter - lightDir * vsRadius;

					// This one is slightly larger than the point and spot factor of 2.001, because
					// the eye is placed exactly one radius in front of the center.
					double zFar = vsRadius * 2.002;
					double zNear = 0.001;
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
					Gl.glPushMatrix();
					Gl.glLoadIdentity();
					Glu.gluLookAt(cc.x, cc.y, cc.z,
												vsCenter.x, vsCenter.y, vsCenter.z,
												0.0, 0.0, 1.0);

					double[] modelview = new double[16];
					Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelview);
					lightView = new Matrix4(modelview);
					IBounds boundingBox = (IBounds)graph.WorldBounds.Clone();
					boundingBox.Transform(lightView);
					Gl.glMatrixMode(Gl.GL_PROJECTION);
					Gl.glPushMatrix();
					Gl.glLoadIdentity();
					// Half the light-space box extent plus about 2.5% margin (dividing by 1.95
					// instead of 2). A 10-unit-wide box gives xProj of about 5.13.
					double xProj = (boundingBox.BoxMax.x - boundingBox.BoxMin.x) / 1.95;
					double yProj = (boundingBox.BoxMax.y - boundingBox.BoxMin.y) / 1.95;
					// Bottom and top are swapped (yProj, -yProj), which flips Y in the light
					// projection. lightProjection is read back from this matrix, so the shadow
					// lookup has to use the same convention.
					Gl.glOrtho(-xProj, xProj, yProj, -yProj, zNear, zFar);
					double[] projMat = new double[16];
					Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projMat);
					lightProjection = new Matrix4(projMat);
					Gl.glMatrixMode(Gl.GL_MODELVIEW);

					/* Render all objects in the current light view. Skip transparent images whose
						alpha value indicates almost full transparency and write the depth to the depth texture.
						Objects with transparency values above a certain value are also skipped for performance. */
					int curPrg = -1;
					IMaterial curMat = null;
					ITexture curTex = null;
					foreach (IDisplayList displayList in graph.DrawableObjects)
					{
						if (displayList.SceneNode.Visible)
						{
							IMaterial material = displayList.Material;
							if (material == null) material = SceneManager.DefaultMaterial;
							if (displayList.SceneNode.IsTransparent) material = SceneManager.TransparentMaterial;
							else if (displayList.SceneNode.IsHighlighted) material = SceneManager.HighlightMaterial;
							else if (displayList.SceneNode.IsCustomized) material = SceneManager.CustomMaterial;

							if (material.Transparency <= 0.02)
							{
								if (!object.ReferenceEquals(curMat, material))
								{
									int prg = -1;
									if (material.BaseTexture != null && material.BaseTexture.AlphaChannel)
									{
										if (!object.ReferenceEquals(material.BaseTexture, curTex))
										{
											int gl = this.textureBinder.TextureToGL(material.BaseTexture);
											if (gl >= 0)
											{
												Gl.glActiveTextureARB(Gl.GL_TEXTURE0);
												Gl.glBindTexture(Gl.GL_TEXTURE_2D, gl);
												curTex = material.BaseTexture;
											}
										}
										prg = GetOrBuildProgram(ref glObjectSlot46, TexturedVertexShader, alphaTestShaderSource, ref glObjectSlot06, ref glObjectSlot26);
									}
									else
									{
										prg = GetOrBuildProgram(ref glObjectSlot45, BasicVertexShader, EmptyFragmentShader, ref fixedColorCacheA, ref glObjectSlot23);
									}
									if (prg != curPrg)
									{
										Gl.glUseProgram(prg);
										if (prg == glObjectSlot46) SetUniform(prg, "tex", 0);
										curPrg = prg;
									}
								}

								// Setup combined texture transformation
								if (curPrg == glObjectSlot46)
								{
									Gl.glMatrixMode(Gl.GL_TEXTURE);
									Gl.glLoadIdentity();
									matrixBuffer = displayList.SceneNode.TextureTransform.Matrix.AsArray;
									Gl.glLoadMatrixd(matrixBuffer);
									Gl.glMatrixMode(Gl.GL_MODELVIEW);
								}

								// Push the object's transformation and draw.
								Gl.glPushMatrix();
								matrixBuffer = displayList.SceneNode.WorldTransform.Matrix.AsArray;
								Gl.glMultMatrixd(matrixBuffer);
								DrawVertexBuffers(displayList, true);
								Gl.glPopMatrix();
							}
						}
					}

					Gl.glMatrixMode(Gl.GL_PROJECTION);
					Gl.glPopMatrix();
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
					Gl.glPopMatrix();
				}
				// Light represents a spot light?
				else if ((light.HasDirection) && (light.HasPosition))
				{
					// Attach the current shadow map texture target for rendering
					Gl.glFramebufferTexture2DEXT(Gl.GL_FRAMEBUFFER_EXT, Gl.GL_DEPTH_ATTACHMENT_EXT, Gl.GL_TEXTURE_2D, texNr, 0);
					// Spot lights cull back faces. This is reset to the default by the finally
					// block.
					Gl.glCullFace(Gl.GL_BACK);

					Vector3 lightDir = new Vector3(light.Direction);
					lightDir.TransformDirection(light.WorldTransform.Matrix);
					// The same tilt is applied for the spot light because it also uses +Z as up.
					if (lightDir.NearEqual(Vector3.unitZ))
					{
						lightDir = new Vector3(0, (double)0.01, (double)0.99);
						lightDir.Normalize();
					}
					else if (lightDir.NearEqual(Vector3.negativeUnitZ))
					{
						lightDir = new Vector3(0, (double)0.01, (double)-0.99);
						lightDir.Normalize();
					}
					Vector3 eye = light.Position.Transformed(light.WorldTransform.Matrix);
					double zFar = vsRadius * 2.001;
					double zNear = 0.001;

					Gl.glClear(Gl.GL_DEPTH_BUFFER_BIT);
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
					Gl.glPushMatrix();
					Gl.glLoadIdentity();
					Glu.gluLookAt(eye.x, eye.y, eye.z,
												eye.x + lightDir.x, eye.y + lightDir.y, eye.z + lightDir.z,
												0.0, 0.0, 1.0);

					double[] modelview = new double[16];
					Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelview);
					lightView = new Matrix4(modelview);
					Gl.glMatrixMode(Gl.GL_PROJECTION);
					Gl.glPushMatrix();
					Gl.glLoadIdentity();
					// The spot light's frustum angle comes directly from CutoffAngle, which is in
					// radians and converted here to degrees.
					double fov = Util.RadiansToDegrees(light.CutoffAngle);
					Glu.gluPerspective(fov, 1.0, zNear, zFar);
					double[] projMat = new double[16];
					Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projMat);
					lightProjection = new Matrix4(projMat);
					Gl.glMatrixMode(Gl.GL_MODELVIEW);

					/* Render all objects in the current light view. Skip transparent images whose
						alpha value indicates almost full transparency and write the depth to the depth texture.
						Objects with transparency values above a certain value are also skipped for performance. */
					int curPrg = -1;
					IMaterial curMat = null;
					ITexture curTex = null;
					foreach (IDisplayList displayList in graph.DrawableObjects)
					{
						if (displayList.SceneNode.Visible)
						{
							IMaterial material = displayList.Material;
							if (material == null) material = SceneManager.DefaultMaterial;
							if (displayList.SceneNode.IsTransparent) material = SceneManager.TransparentMaterial;
							else if (displayList.SceneNode.IsHighlighted) material = SceneManager.HighlightMaterial;
							else if (displayList.SceneNode.IsCustomized) material = SceneManager.CustomMaterial;

							if (material.Transparency <= 0.02)
							{
								if (!object.ReferenceEquals(curMat, material))
								{
									int prg = -1;
									if (material.BaseTexture != null && material.BaseTexture.AlphaChannel)
									{
										if (!object.ReferenceEquals(material.BaseTexture, curTex))
										{
											int gl = this.textureBinder.TextureToGL(material.BaseTexture);
											if (gl >= 0)
											{
												Gl.glActiveTextureARB(Gl.GL_TEXTURE0);
												Gl.glBindTexture(Gl.GL_TEXTURE_2D, gl);
												curTex = material.BaseTexture;
											}
										}
										prg = GetOrBuildProgram(ref glObjectSlot46, TexturedVertexShader, alphaTestShaderSource, ref glObjectSlot06, ref glObjectSlot26);
									}
									else
									{
										prg = GetOrBuildProgram(ref glObjectSlot45, BasicVertexShader, EmptyFragmentShader, ref fixedColorCacheA, ref glObjectSlot23);
									}
									if (prg != curPrg)
									{
										Gl.glUseProgram(prg);
										if (prg == glObjectSlot46) SetUniform(prg, "tex", 0);
										curPrg = prg;
									}
								}

								// Setup combined texture transformation
								if (curPrg == glObjectSlot46)
								{
									Gl.glMatrixMode(Gl.GL_TEXTURE);
									Gl.glLoadIdentity();
									matrixBuffer = displayList.SceneNode.TextureTransform.Matrix.AsArray;
									Gl.glLoadMatrixd(matrixBuffer);
									Gl.glMatrixMode(Gl.GL_MODELVIEW);
								}

								// Push the object's transformation and draw.
								Gl.glPushMatrix();
								matrixBuffer = displayList.SceneNode.WorldTransform.Matrix.AsArray;
								Gl.glMultMatrixd(matrixBuffer);
								DrawVertexBuffers(displayList, true);
								Gl.glPopMatrix();
							}
						}
					}

					Gl.glMatrixMode(Gl.GL_PROJECTION);
					Gl.glPopMatrix();
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
					Gl.glPopMatrix();
				}
				rendered = true;
			}
			catch
			{
				return -1;
			}
			finally
			{
				// Restore default OpenGL state
				Gl.glDisable(Gl.GL_POLYGON_OFFSET_FILL);
				Gl.glPopAttrib();
				Gl.glDepthMask(Gl.GL_FALSE);
				Gl.glDepthFunc(Gl.GL_EQUAL);
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glCullFace(Gl.GL_BACK);

				// Restore the previous frame buffer
				Gl.glBindFramebufferEXT(Gl.GL_FRAMEBUFFER_EXT, previousFramebuffer);

				// Update the parameters of the light's shadow map
				if (light.HasDirection) map.direction = WorldLightDirection(light);
				if (light.HasPosition) map.position = light.Position.Transformed(light.WorldTransform.Matrix);
				map.lightView = lightView;
				map.lightProjection = lightProjection;
				map.lightFarPlane = lightFarPlane;
				map.needsUpdate = !rendered;
			}

			return texNr;
		}

		/// <summary>
		/// Returns the light direction transformed into world space.
		/// </summary>
		private static Vector3 WorldLightDirection(ILightNode light)
		{
			Vector3 dir = new Vector3(light.Direction);
			dir.TransformDirection(light.WorldTransform.Matrix);
			return dir;
		}

		/// <summary>
		/// Draws the given text on the current rasterization position.
		/// </summary>
		/// <param name="text">Text to draw.</param>
		private void DrawText(string text)
		{
			double width = 0;
			// Starting at -1 means an empty string gives a height of -1, which shifts the text up
			// by 0.5.
			double height = -1.0;
			byte[] strbytes = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
			{
				strbytes[i] = (byte)text[i];
				width += glyphMetrics[strbytes[i]].gmfCellIncX;
				if (glyphMetrics[strbytes[i]].gmfBlackBoxY > height) height = glyphMetrics[strbytes[i]].gmfBlackBoxY;
			}
			Gl.glTranslated(-width / 2, -height / 2, 0);
			Gl.glPushAttrib(Gl.GL_LIST_BIT | Gl.GL_POLYGON_BIT);
			Gl.glListBase(fontDisplayListBase);
			Gl.glCallLists(text.Length, Gl.GL_UNSIGNED_BYTE, strbytes);
			Gl.glPopAttrib();
		}

		/// <summary>
		/// Renders all measurements.
		/// </summary>
		/// <param name="graph">Currently active scene graph.</param>
		/// <param name="validShader">Indicates if a valid fixed color shader is currently
		/// active for rendering.</param>
		private void DrawSnapPoints(ISceneGraph graph, ref bool validShader)
		{
			// Above 0.95 the points would be practically invisible, so nothing is drawn.
			if (SnapPointTransparency > 0.95) return;

			IMeasurement3DList measures = graph.Measures;
			if (measures.Count == 0) return;

			int prg = defaultProgramId;
			if (!validShader)
			{
				prg = GetOrBuildProgram(ref defaultProgramId, BasicVertexShader, FixedColorFragmentShader, ref fixedColorCacheA, ref fixedColorCacheB);
				Gl.glUseProgram(prg);
				validShader = true;
			}

			// Setup match matrices
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();

			// Blending is enabled only when the transparency is noticeable. Small values render
			// opaque.
			if (SnapPointTransparency > 0.05)
			{
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
			}

			// Get world to normalized projection coordinate transformations
			Matrix4 wc2Npc = this.GetWc2Vrc();
			Matrix4 vrc2Npc = this.GetVrc2Npc();
			// This is the radius in normalized units for SnapPointRadius pixels. Multiplying by w
			// later cancels the perspective divide, so disks keep a constant screen size.
			double radius = (1.0 / (double)this.Height) * (double)SnapPointRadius;

			// The number of fan segments grows with the pixel radius. At least one segment is
			// used, so the angle never divides by zero.
			int sampling = Math.Max(SnapPointRadius / 2, 1);

			// Starting from the opposite of the first item's selection state forces the color to
			// be set on the first iteration.
			bool tiny = !measures[0].Selected;
			foreach (Measurement3D m in measures)
			{
				Vector3 p1 = null, p2 = null;
				Vector3 wp1 = null, wp2 = null;
				double z1 = 1.0, z2 = 1.0;

				// Test if point's rendering properties change
				if (m.Selected != tiny)
				{
					Color4 color = m.Selected ? new Color4(SnapPointHiliteColor) : new Color4(SnapPointColor);
					// Alpha is inverted here, so the color's alpha acts as transparency.
					color.a = 1.0 - color.a;
					SetUniform(prg, "fixedColor", color);
					tiny = m.Selected;
				}

				if ((m.Node1 != null) && m.Node1.Visible)
				{
					p1 = new Vector3(m.Position1);
					p1.Transform(m.Node1.WorldTransform.Matrix);
					wp1 = new Vector3(p1);

					// Transform the world space 3D points into clip space coordinates
					p1.Transform(wc2Npc);

					// Get the distance to the current point
					z1 = TransformHomogeneous(p1, vrc2Npc);

					// Setup the vertex radius
					double radiusX = z1 * ((double)Height / (double)Width) * radius;
					double radiusY = z1 * radius;

					// Draw a disk instead of a sphere (fast but not perfect)
					Gl.glBegin(Gl.GL_TRIANGLE_FAN);
					Gl.glVertex4d(p1.x, p1.y, p1.z, z1);
					for (int j = 0; j <= sampling; j++)
					{
						double a2 = j * (2.0 * Math.PI) / sampling;
						double cosa2 = Math.Cos(a2);
						double sina2 = Math.Sin(a2);
						Gl.glVertex4d(p1.x + radiusX * cosa2, p1.y + radiusY * sina2, p1.z, z1);
					}
					Gl.glEnd();
				}

				if ((m.Node2 != null) && m.Node2.Visible)
				{
					p2 = new Vector3(m.Position2);
					p2.Transform(m.Node2.WorldTransform.Matrix);
					wp2 = new Vector3(p2);

					// Transform the world space 3D points into clip space coordinates
					p2.Transform(wc2Npc);

					// Get the distance to the current point
					z2 = TransformHomogeneous(p2, vrc2Npc);

					// Setup the vertex radius
					double radiusX = z2 * ((double)Height / (double)Width) * radius;
					double radiusY = z2 * radius;

					// Draw a disk instead of a sphere (fast but not perfect)
					Gl.glBegin(Gl.GL_TRIANGLE_FAN);
					Gl.glVertex4d(p2.x, p2.y, p2.z, z2);
					for (int j = 0; j <= sampling; j++)
					{
						double a2 = j * (2.0 * Math.PI) / sampling;
						double cosa2 = Math.Cos(a2);
						double sina2 = Math.Sin(a2);
						Gl.glVertex4d(p2.x + radiusX * cosa2, p2.y + radiusY * sina2, p2.z, z2);
					}
					Gl.glEnd();
				}

				if ((p1 != null) && (p2 != null) && (!p1.NearEqual(p2)))
				{
					// Add enough bias to the line so it won't get eaten by the z-Buffer
					Gl.glBegin(Gl.GL_LINES);
					// The lines are drawn 0.025 closer in normalized depth, scaled back by w so
					// that the offset holds after the divide.
					Gl.glVertex4d(p1.x, p1.y, (p1.z / z1 - 0.025) * z1, z1);
					Gl.glVertex4d(p2.x, p2.y, (p2.z / z2 - 0.025) * z2, z2);
					Gl.glEnd();

					// The label shows the world-space distance multiplied by m.Factor, formatted
					// with two decimals ("F") and followed by the unit label.
					double dist = (m.Position1).Transformed(m.Node1.WorldTransform.Matrix).GetDistanceTo(
						m.Position2.Transformed(m.Node2.WorldTransform.Matrix)) * m.Factor;
					string s = dist.ToString("F") + " " + m.Label;
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
					Gl.glPushMatrix();

					Vector3 avg = (wp1 + wp2) / 2;
					avg.Transform(wc2Npc);
					double avgz = TransformHomogeneous(avg, vrc2Npc);
					// The midpoint is divided explicitly here because text is drawn with plain
					// translation and not homogeneous vertices.
					avg = avg * (1.0 / avgz);
					// This scales the text to about 24 pixels in normalized screen units.
					double fz = (1.0 / (double)this.Height) * 24.0;
					Gl.glTranslated(avg.x, avg.y, avg.z - 0.05);
					Gl.glScaled(fz, fz, 1);
					DrawBitmapText(s);

					Gl.glPopMatrix();
				}
			}

			if (SnapPointTransparency > 0.05)
			{
				Gl.glDisable(Gl.GL_BLEND);
			}
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPopMatrix();
		}

		/// <summary>
		/// Renders all enhanced lines.
		/// </summary>
		/// <param name="graph">Currently active scene graph.</param>
		/// <param name="validShader">Indicates if a valid fixed color shader is currently
		/// active for rendering.</param>
		private void DrawLines3D(ISceneGraph graph, ref bool validShader)
		{
			int prg = defaultProgramId;
			if (!validShader)
			{
				prg = GetOrBuildProgram(ref defaultProgramId, BasicVertexShader, FixedColorFragmentShader, ref fixedColorCacheA, ref fixedColorCacheB);
				Gl.glUseProgram(prg);
				validShader = true;
			}

			bool onTop = false;
			float lastLineWidth = 1;
			Color lastColor = Color.FromArgb(255, 255, 255, 255);

			// The line batch is closed and reopened whenever the width, on-top state or color
			// changes, because these states cannot change inside glBegin/glEnd.
			Gl.glLineWidth(lastLineWidth);
			SetUniform(prg, "fixedColor", new Color4(lastColor));
			Gl.glBegin(Gl.GL_LINES);
			foreach (ColoredLine3 line in graph.Lines3D)
			{
				// The first line is compared against onTop false and width 1, so matching lines
				// need no state change.
				if ((onTop != line.StayOnTop) || (Math.Abs(line.Width - lastLineWidth) > 0.00001f))
				{
					Gl.glEnd();
					onTop = line.StayOnTop;
					lastLineWidth = line.Width;
					if (onTop) Gl.glDisable(Gl.GL_DEPTH_TEST);
					else Gl.glEnable(Gl.GL_DEPTH_TEST);
					Gl.glLineWidth(line.Width);
					Gl.glBegin(Gl.GL_LINES);
				}

				Color color;
				if (line.Selected) line.SelectedColor.CopyValuesTo(out color);
				else line.Color.CopyValuesTo(out color);
				// The initial lastColor is opaque white, which is set as the color uniform before
				// the first batch.
				if (color != lastColor)
				{
					Gl.glEnd();
					SetUniform(prg, "fixedColor", new Color4(color));
					lastColor = color;
					Gl.glBegin(Gl.GL_LINES);
				}

				Vector3 p1 = line.Line.p1.Transformed(line.ParentNode.WorldTransform.Matrix);
				Vector3 p2 = line.Line.p2.Transformed(line.ParentNode.WorldTransform.Matrix);

				if (line.Endless)
				{
					// Endless lines are approximated by extending 10000 times the segment length
					// in both directions from p1.
					Vector3 d = (p2 - p1) * 10000;
					Vector3 np1 = p1 + d;
					Vector3 np2 = p1 - d;
					Gl.glVertex3d(np1.x, np1.y, np1.z);
					Gl.glVertex3d(np2.x, np2.y, np2.z);
				}
				else
				{
					Gl.glVertex3d(p1.x, p1.y, p1.z);
					Gl.glVertex3d(p2.x, p2.y, p2.z);
				}
			}
			Gl.glEnd();

			// This restores depth testing if the last batch had it disabled.
			if (onTop) Gl.glEnable(Gl.GL_DEPTH_TEST);
		}
	}
}
