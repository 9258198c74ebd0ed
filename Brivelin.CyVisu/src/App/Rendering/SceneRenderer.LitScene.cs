/*
 * Renders the lit scene in passes, plus debug overlays for normals and snap point markers.
 * DrawLitScene first draws every opaque display list once with an ambient and emissive program
 * that writes depth. Then, for each enabled light with a position or direction, it redraws all
 * lists with additive blending, an equal-depth test and depth writes off, so each light's
 * contribution adds onto the ambient pass. Locals such as lastMaterial, activeProgram and
 * boundTexture make GL state, programs and uniforms change only when the material or program
 * changes. DrawDisplayListNormals and DrawSnapPoints2 share a fixed-color program through the
 * shaderReady flag passed by ref, so callers that thread one flag through both calls build and
 * bind it once.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Tao.OpenGl;

namespace App.Rendering {
	internal partial class SceneRenderer : DefaultRenderer {
		/// <summary>
		/// Draws the vertex normals and/or the face normals of all display lists.
		/// </summary>
		/// <param name="drawVertexNormals">True = Draw the vertex normals.</param>
		/// <param name="drawFaceNormals">True = Draw the face normals.</param>
		/// <param name="shaderReady">False = Compile required shaders, true =
		/// Assume already compiled.</param>
		private void DrawDisplayListNormals(bool drawVertexNormals, bool drawFaceNormals, ref bool shaderReady) {
			// When shaderReady is already true, the caller is assumed to have bound this program,
			// and the id is needed only for the color uniforms below.
			int programId = defaultProgramId;
			if (!shaderReady) {
				programId = GetOrBuildProgram(ref defaultProgramId, BasicVertexShader, FixedColorFragmentShader, ref fixedColorCacheA, ref fixedColorCacheB);
				Gl.glUseProgram(programId);
				shaderReady = true;
			}
			foreach (IDisplayList displayList in displayLists) {
				IBounds bounds = displayList.SceneNode.WorldBounds;
				// Normal lines scale with object size: the world bounding box diagonal divided by
				// 60. A box from (0,0,0) to (30,40,0) has diagonal 50, so each line is about 0.83
				// units long.
				double length = bounds.BoxMax.GetDistanceTo(bounds.BoxMin) / 60;
				Matrix4 world = displayList.SceneNode.WorldTransform.Matrix;
				// The copy has entries [3,0] to [3,2] zeroed, the same entries cleared on
				// ghostMatrix below. The inverse transpose of this matrix keeps normals
				// perpendicular to surfaces under non-uniform scale.
				Matrix4 rotation = new Matrix4(world);
				rotation [3, 0] = 0;
				rotation [3, 1] = 0;
				rotation [3, 2] = 0;
				Matrix4 normalMatrix = rotation.Inverse().Transposed();
				// Scratch vectors are reused for every vertex and face and overwritten by
				// GetVertex, GetNormal and GetFaceNormal, so the loops allocate nothing.
				Vector3 point = new Vector3();
				Vector3 normal = new Vector3();
				Vector3 corner = new Vector3();
				if (drawVertexNormals) {
					// Vertex normals are drawn green and face normals red.
					SetUniform(programId, "fixedColor", new Color4(0, 1, 0));
					Gl.glBegin(Gl.GL_LINES);
					for (int vertex = 0; vertex < displayList.VertexCount; vertex++) {
						displayList.GetVertex(vertex, point);
						displayList.GetNormal(vertex, normal);
						point.Transform(world);
						normal.Transform(normalMatrix);
						// The normal matrix can change vector length under scale, so normalizing
						// after the transform makes every line exactly `length` long.
						normal.Normalize();
						Gl.glVertex3d(point.x, point.y, point.z);
						// Under GL_LINES, each pair of vertices is one segment, from the world
						// point to point + normal * length.
						Gl.glVertex3d(point.x + normal.x * length, point.y + normal.y * length, point.z + normal.z * length);
					}
					Gl.glEnd();
				}
				if (drawFaceNormals) {
					SetUniform(programId, "fixedColor", new Color4(1, 0, 0));
					Gl.glBegin(Gl.GL_LINES);
					for (int face = 0; face < displayList.FaceCount; face++) {
						int first = 0;
						int second = 0;
						int third = 0;
						// GetFace writes the face's three vertex indices into the ref arguments.
						displayList.GetFace(face, ref first, ref second, ref third);
						displayList.GetVertex(first, point);
						displayList.GetVertex(second, corner);
						// Translate adds corner into point, so after two additions point holds the
						// sum of the three corners. Dividing by 3 gives the centroid: (0,0,0),
						// (3,0,0) and (0,3,0) sum to (3,3,0), giving (1,1,0).
						point.Translate(corner);
						displayList.GetVertex(third, corner);
						point.Translate(corner);
						point.x /= 3;
						point.y /= 3;
						point.z /= 3;
						// The centroid is found in object space and then moved to world space.
						// This gives the same point as transforming the corners first, because the
						// world transform is affine.
						point.Transform(world);
						displayList.GetFaceNormal(face, normal);
						normal.Transform(normalMatrix);
						normal.Normalize();
						Gl.glVertex3d(point.x, point.y, point.z);
						Gl.glVertex3d(point.x + normal.x * length, point.y + normal.y * length, point.z + normal.z * length);
					}
					Gl.glEnd();
				}
			}
		}

		/// <summary>
		/// Draws all snap points on the graph using the simple shader.
		/// </summary>
		/// <param name="sceneGraph">The scene graph.</param>
		/// <param name="shaderReady">False = Compile required shaders, true =
		/// Assume already compiled.</param>
		private void DrawSnapPoints2(ISceneGraph sceneGraph, ref bool shaderReady) {
			// Snap points are taken through the node world transform, then GetWc2Vrc, then this
			// projection, ending in homogeneous clip coordinates.
			Matrix4 projection = GetVrc2Npc();
			// The list is rebuilt on every call. hilitedSnapPointIndex stays -1 unless some point
			// equals HilitedSnapPoint.
			snapPointList.Clear();
			hilitedSnapPointIndex = -1;
			int index = 0;
			foreach (ISceneNode node in sceneGraph.ObjectsWithSnapPoints) {
				foreach (Vector3 snapPoint in (IVector3Collection)node.SnapPoints) {
					// The comparison uses the untransformed object-space snap point. index counts
					// across all nodes, so it is a flat position in snapPointList.
					if (snapPoint == HilitedSnapPoint) {
						hilitedSnapPointIndex = index;
					}
					index++;
					Vector3 point = new Vector3(snapPoint);
					point.Transform(node.WorldTransform.Matrix);
					point.Transform(GetWc2Vrc());
					// TransformHomogeneous returns w and the point keeps x, y and z. Storing all
					// four leaves the perspective divide to GL.
					double homogeneousW = TransformHomogeneous(point, projection);
					Vector4 clipPoint = new Vector4(point.x, point.y, point.z, homogeneousW);
					snapPointList.Add(clipPoint);
				}
			}
			// Returning before shader setup leaves shaderReady unchanged when there is nothing to
			// draw.
			if (snapPointList.Count == 0) {
				return;
			}
			int programId = defaultProgramId;
			if (!shaderReady) {
				programId = GetOrBuildProgram(ref defaultProgramId, BasicVertexShader, FixedColorFragmentShader, ref fixedColorCacheA, ref fixedColorCacheB);
				Gl.glUseProgram(programId);
				shaderReady = true;
			}
			// The uniform alpha is one minus the color's alpha, so that alpha acts as
			// transparency: an alpha of 0.3 is sent as 0.7.
			if (hilitedSnapPointIndex == 0) {
				Color4 hiliteColor = new Color4(SnapPointHiliteColor);
				hiliteColor.a = 1 - hiliteColor.a;
				SetUniform(programId, "fixedColor", hiliteColor);
			}
			else {
				Color4 pointColor = new Color4(SnapPointColor);
				pointColor.a = 1 - pointColor.a;
				SetUniform(programId, "fixedColor", pointColor);
			}
			// Identity modelview and projection are loaded because the markers are already in clip
			// space. Both matrices are pushed so the caller's matrices are restored at the end.
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			// Blending is enabled only above 0.05 transparency. The matching test near the end
			// disables it again, so the two thresholds must stay equal.
			if (this.SnapPointTransparency > 0.05) {
				Gl.glEnable(Gl.GL_BLEND);
				Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
			}
			// The radius is divided by the viewport height, and radiusX is scaled by Height/Width
			// so markers stay round. With Height 600, Width 800 and radius 6, radiusY is 0.01 and
			// radiusX is 0.0075.
			double radiusY = 1.0 / Height * SnapPointRadius;
			double radiusX = radiusY * ((double)Height / (double)Width);
			int current = 0;
			bool colorChanged = false;
			foreach (Vector4 marker in snapPointList) {
				// After the highlighted marker switches the color, colorChanged stays true, so
				// every later marker re-sends the normal color.
				if (current == hilitedSnapPointIndex) {
					Color4 hiliteColor = new Color4(this.SnapPointHiliteColor);
					hiliteColor.a = 1 - hiliteColor.a;
					SetUniform(programId, "fixedColor", hiliteColor);
					colorChanged = true;
				}
				else if (colorChanged) {
					Color4 pointColor = new Color4(this.SnapPointColor);
					pointColor.a = 1 - pointColor.a;
					SetUniform(programId, "fixedColor", pointColor);
				}
				current++;
				// The offsets are multiplied by w so that, after GL divides by w, the marker keeps
				// the same screen size at any depth.
				double scaledX = marker.w * radiusX;
				double scaledY = marker.w * radiusY;
				Gl.glBegin(Gl.GL_TRIANGLE_FAN);
				Gl.glVertex4d(marker.x, marker.y, marker.z, marker.w);
				// Integer division gives half as many segments as the radius: radius 6 gives 3.
				// Looping to step <= segments emits segments + 1 rim vertices, and the last angle
				// is 2π, which closes the fan.
				int segments = SnapPointRadius / 2;
				for (int step = 0; step <= segments; step++) {
					double angle = (double)step * 2.0 * Math.PI / segments;
					double cos = Math.Cos(angle);
					double sin = Math.Sin(angle);
					Gl.glVertex4d(marker.x + scaledX * cos, marker.y + scaledY * sin, marker.z, marker.w);
				}
				Gl.glEnd();
			}
			if (this.SnapPointTransparency > 0.05) {
				Gl.glDisable(Gl.GL_BLEND);
			}
			// The matrices are popped in reverse order of the pushes above, restoring the caller's
			// projection and modelview.
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPopMatrix();
		}

		/// <summary>
		/// Draws the triangles of all display lists.
		/// </summary>
		/// <param name="sceneGraph">The scene graph.</param>
		/// <param name="camera">The camera.</param>
		/// <param name="smoothShading">True = Use smooth shading, False = use flat
		/// shading.</param>
		/// <param name="useTextures">True = Use textures if possible, False = Do
		/// not use textures.</param>
		/// <param name="useNormalMaps">True = Use normal mapping for objects that
		/// have a normal map.</param>
		/// <param name="useShadows">True = Use shadow mapping for lights that
		/// can cast shadows.</param>
		private void DrawLitScene(ISceneGraph sceneGraph, ICameraNode camera, bool smoothShading, bool useTextures, bool useNormalMaps, bool useShadows) {
			// enable backface culling
			Gl.glEnable(Gl.GL_CULL_FACE);
			Gl.glCullFace(Gl.GL_BACK);
			// twoSided records whether face culling is currently disabled, so culling is toggled
			// only when a material's TwoSided differs.
			bool twoSided = false;
			// set shade model
			Gl.glDisable(Gl.GL_BLEND);
			// This blend function has no effect while blending is off; the light passes set their
			// own additive function later.
			Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
			if (smoothShading) {
				Gl.glShadeModel(Gl.GL_FLAT);
			}
			else {
				Gl.glShadeModel(Gl.GL_SMOOTH);
			}
			ITexture boundTexture = null;
			Color4 ambientLight = new Color4(0, 0, 0, 0);
			// Ambient is summed over enabled, visible lights that have ambient, as LightColor *
			// AmbientIntensity per channel. The cast throws for a node that is not an ILightNode;
			// the null test catches only null entries.
			foreach (ISceneNode node in sceneGraph.Lights) {
				ILightNode ambientSource = (ILightNode)node;
				if (ambientSource == null) {
					continue;
				}
				if (!ambientSource.Enabled || !ambientSource.Visible || !ambientSource.HasAmbient) {
					continue;
				}
				ambientLight.r += ambientSource.LightColor.r * ambientSource.AmbientIntensity;
				ambientLight.g += ambientSource.LightColor.g * ambientSource.AmbientIntensity;
				ambientLight.b += ambientSource.LightColor.b * ambientSource.AmbientIntensity;
			}
			ambientLight.Normalize();
			IMaterial lastMaterial = null;
			int activeProgram = -1;
			Color4 ambientColor = null;
			foreach (IDisplayList displayList in displayLists) {
				// Override order is: selected (only in SelectionMode.Material), then transparent,
				// highlighted, customized, and finally the list's own or the default material. The
				// per-light loop repeats this chain, and the two must stay in step.
				IMaterial material = displayList.Material;
				if (material == null) {
					material = SceneManager.DefaultMaterial;
				}
				if (this.SelectionMethod == SelectionMode.Material && displayList.SceneNode.IsSelected) {
					// SelectionMaterial is shared. Its TwoSided is overwritten with the replaced
					// material's value so culling follows the underlying object.
					SceneManager.SelectionMaterial.TwoSided = material.TwoSided;
					material = SceneManager.SelectionMaterial;
				}
				else if (displayList.SceneNode.IsTransparent) {
					material = SceneManager.TransparentMaterial;
				}
				else if (displayList.SceneNode.IsHighlighted) {
					material = SceneManager.HighlightMaterial;
				}
				else if (displayList.SceneNode.IsCustomized) {
					material = SceneManager.CustomMaterial;
				}
				// Materials with transparency above 0.02 are skipped here and leave no depth. The
				// light passes switch to GL_LEQUAL for materials with transparency so they are not
				// rejected by the equal-depth test.
				if (material.Transparency > 0.02) {
					continue;
				}
				// Material state is re-sent only when the material reference changes. Consecutive
				// lists sharing a material skip this block.
				if (!object.ReferenceEquals(lastMaterial, material)) {
					Color4 baseColor = material.BaseColor;
					if (material.HasTexture && !material.TextureModulation) {
						// A textured material without modulation uses clearColor in place of
						// BaseColor.
						baseColor = this.clearColor;
					}
					ambientColor = baseColor * material.DiffuseIntensity;
					if (material.TwoSided != twoSided) {
						if (material.TwoSided) {
							Gl.glDisable(Gl.GL_CULL_FACE);
						}
						else {
							Gl.glEnable(Gl.GL_CULL_FACE);
						}
						twoSided = material.TwoSided;
					}
					// set texture
					ITexture texture = material.BaseTexture;
					// WhiteTexture is substituted so the programs always have a texture to sample
					// on unit 0.
					if (!useTextures || texture == null) {
						texture = this.WhiteTexture;
					}
					if (!object.ReferenceEquals(texture, boundTexture)) {
						int textureId = textureBinder.TextureToGL(texture);
						// boundTexture is updated only when TextureToGL returns a non-negative id,
						// so a failed bind is attempted again for the next material.
						if (textureId >= 0) {
							Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
							Gl.glBindTexture(Gl.GL_TEXTURE_2D, textureId);
							boundTexture = texture;
						}
					}
					int programId = -1;
					if (texture.AlphaChannel) {
						programId = GetOrBuildProgram(ref this.alphaTexturedProgramId, PassThroughVertexShader, AlphaTestFragmentShader, ref glObjectSlot19, ref alphaTexturedCacheB);
					}
					else {
						programId = GetOrBuildProgram(ref this.glObjectSlot62, PassThroughVertexShader, TexturedFragmentShader, ref glObjectSlot19, ref glObjectSlot27);
					}
					// tex and lt_color are the same for the whole ambient pass, so they are set
					// only when the program changes. The ambient and emissive colors are set for
					// every material.
					if (programId != activeProgram) {
						Gl.glUseProgram(programId);
						SetUniform(programId, "tex", (int)0);
						SetUniform(programId, "lt_color", ambientLight);
						activeProgram = programId;
					}
					SetUniform(programId, "ambient_color", ambientColor);
					SetUniform(programId, "emissive_color", (material.EmissiveColor * material.EmissiveIntensity));
					lastMaterial = material;
				}
				// setup texture matrix
				Gl.glMatrixMode(Gl.GL_TEXTURE);
				// Each list's texture transform replaces the texture matrix before drawing.
				Gl.glLoadIdentity();
				matrixBuffer = displayList.SceneNode.TextureTransform.Matrix.AsArray;
				Gl.glLoadMatrixd(matrixBuffer);
				Gl.glMatrixMode(Gl.GL_MODELVIEW);
				// render object
				Gl.glPushMatrix();
				// Push, multiply and pop compose the list's world matrix with the view matrix
				// already on the modelview stack, without disturbing it for the next list.
				matrixBuffer = displayList.SceneNode.WorldTransform.Matrix.AsArray;
				Gl.glMultMatrixd(matrixBuffer);
				DrawVertexBuffers(displayList, smoothShading);
				Gl.glPopMatrix();
			}
			// From here, each light adds its contribution with ONE, ONE blending. Depth writes are
			// off and the depth test is GL_EQUAL, so only the surfaces that won the ambient pass
			// are lit.
			Gl.glEnable(Gl.GL_BLEND);
			Gl.glBlendFunc(Gl.GL_ONE, Gl.GL_ONE);
			Gl.glDepthMask(Gl.GL_FALSE);
			Gl.glDepthFunc(Gl.GL_EQUAL);
			bool transparentDepth = false;
			// Texture tracking is reset so the first material of the light passes binds its
			// textures again.
			boundTexture = null;
			ITexture boundNormalMap = null;
			Matrix4 viewToWorld = null;
			// viewToWorld is needed only to build the shadow texture matrix, and is computed only
			// when shadows are requested.
			if (useShadows) {
				viewToWorld = GetWc2Vrc().Inverse();
			}
			foreach (ISceneNode node in sceneGraph.Lights) {
				ILightNode light = (ILightNode)node;
				if (light == null || !light.Enabled || !light.Visible) {
					continue;
				}
				// Lights with neither position nor direction contribute only ambient, which the
				// first pass already added.
				if (!light.HasPosition && !light.HasDirection) {
					continue;
				}
				int diffuseLocation = -1;
				int colorTextureLocation = -1;
				int specularLocation = -1;
				int shininessLocation = -1;
				int transparencyLocation = -1;
				int normalTextureLocation = -1;
				int tangentLocation = -1;
				int normalGainLocation = -1;
				bool shadowActive = false;
				int shadowMapId = -1;
				// lastMaterial and activeProgram are reset for each light, so the first list drawn
				// for a light re-uploads every uniform.
				lastMaterial = null;
				Color4 diffuseColor = null;
				Color4 specularColor = null;
				double shininess = 0;
				ITexture baseTexture = null;
				ITexture normalMap = null;
				double opacity = 1;
				double normalGain = 1;
				bool uniformsDirty = false;
				float zFar = -1;
				activeProgram = -1;
				if (useShadows && this.openGlProperties.CanDoShadowMapping && light.CastsShadows) {
					Matrix4 lightProjection = null;
					Matrix4 lightView = null;
					// PrepareShadowMap fills the light projection, view and zFar. A negative id
					// means this light is drawn without shadows.
					shadowMapId = PrepareShadowMap(light, sceneGraph, ref lightProjection, ref lightView, ref zFar);
					if (shadowMapId >= 0) {
						Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
						Gl.glMatrixMode(Gl.GL_TEXTURE);
						Gl.glLoadIdentity();
						// For directional and spot lights, texture unit 2 gets bias *
						// lightProjection * lightView * viewToWorld. The 0.5 translate and scale
						// map clip range -1..1 to 0..1, so x = -1 becomes 0. Point lights skip the
						// projection and bias and use the light-view direction for the cube map
						// lookup.
						if (!light.HasPosition || light.HasDirection) {
							// moving to projected space is different for cubemaps
							Gl.glTranslated(0.5, 0.5, 0.5);
							Gl.glScaled(0.5, 0.5, 0.5);
							matrixBuffer = lightProjection.AsArray;
							Gl.glMultMatrixd(matrixBuffer);
						}
						matrixBuffer = lightView.AsArray;
						Gl.glMultMatrixd(matrixBuffer);
						matrixBuffer = viewToWorld.AsArray;
						Gl.glMultMatrixd(matrixBuffer);

						Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
						Gl.glMatrixMode(Gl.GL_MODELVIEW);
						shadowActive = true;
						twoSided = false;
					}
				}
				Vector3 lightDirection = null;
				Vector3 lightPosition = null;
				Color4 lightColor = null;
				// These defaults apply to non-spot lights, which never upload a_min or a_max.
				double cosInner = 0;
				double cosOuter = 1;
				if (light.HasPosition && light.HasDirection) {
					lightDirection = new Vector3(light.Direction);
					lightDirection.TransformDirection(light.WorldTransform.Matrix);
					lightDirection.TransformDirection(GetWc2Vrc());
					lightDirection.Normalize();
					// The direction is taken to view space as a direction (TransformDirection),
					// normalized, and then negated before being sent to the shader.
					lightDirection.Invert();
					lightPosition = light.Position.Transformed(light.WorldTransform.Matrix);
					lightPosition.Transform(GetWc2Vrc());
					// Cone angles are halved and passed to Math.Cos in radians. With CutoffAngle
					// π/2 and CutoffExponent 0.5, a_min is cos(π/8) ≈ 0.924 and a_max is cos(π/4)
					// ≈ 0.707.
					cosInner = Math.Cos((light.CutoffAngle * (1 - light.CutoffExponent)) / 2);
					cosOuter = Math.Cos(light.CutoffAngle / 2);
				}
				else if (light.HasDirection) {
					lightDirection = new Vector3(light.Direction);
					lightDirection.TransformDirection(light.WorldTransform.Matrix);
					lightDirection.TransformDirection(GetWc2Vrc());
					lightDirection.Normalize();
					lightDirection.Invert();
				}
				else {
					lightPosition = new Vector3(light.Position);
					lightPosition.Transform(light.WorldTransform.Matrix);
					lightPosition.Transform(GetWc2Vrc());
				}
				// The light color is scaled by Intensity; alpha is not set here.
				lightColor = new Color4((light.LightColor.r * light.Intensity), (light.LightColor.g * light.Intensity), (light.LightColor.b * light.Intensity));
				foreach (IDisplayList item in displayLists) {
					IMaterial itemMaterial = item.Material;
					if (itemMaterial == null) {
						itemMaterial = SceneManager.DefaultMaterial;
					}
					if (this.SelectionMethod == SelectionMode.Material && item.SceneNode.IsSelected) {
						SceneManager.SelectionMaterial.TwoSided = itemMaterial.TwoSided;
						itemMaterial = SceneManager.SelectionMaterial;
					}
					else if (item.SceneNode.IsTransparent) {
						itemMaterial = SceneManager.TransparentMaterial;
					}
					else if (item.SceneNode.IsHighlighted) {
						itemMaterial = SceneManager.HighlightMaterial;
					}
					else if (item.SceneNode.IsCustomized) {
						itemMaterial = SceneManager.CustomMaterial;
					}
					if (!object.ReferenceEquals(lastMaterial, itemMaterial)) {
						Color4 itemColor = itemMaterial.BaseColor;
						if (itemMaterial.HasTexture && !itemMaterial.TextureModulation) {
							itemColor = this.clearColor;
						}
						diffuseColor = itemColor * itemMaterial.DiffuseIntensity;
						// Shininess is scaled by 128, so 0.25 becomes 32. Specular intensity is
						// capped at 1 before scaling the specular color.
						shininess = itemMaterial.Shininess * 128;
						specularColor = itemMaterial.SpecularColor * Math.Min(1, itemMaterial.SpecularIntensity);
						baseTexture = itemMaterial.BaseTexture;
						if (!useTextures || baseTexture == null) {
							baseTexture = this.WhiteTexture;
						}
						if (!object.ReferenceEquals(baseTexture, boundTexture)) {
							int textureId = textureBinder.TextureToGL(baseTexture);
							if (textureId >= 0) {
								Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
								Gl.glBindTexture(Gl.GL_TEXTURE_2D, textureId);
								boundTexture = baseTexture;
							}
						}
						// normalMap is reset to null for every light and assigned only here. With
						// useNormalMaps off it stays null, and the non-bump programs are chosen.
						if (useNormalMaps) {
							normalMap = itemMaterial.NormalMap;
							if (normalMap != null && !object.ReferenceEquals(normalMap, boundNormalMap)) {
								Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
								int normalMapId = textureBinder.NormalMapToGL(normalMap);
								if (normalMapId >= 0) {
									Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
									Gl.glBindTexture(Gl.GL_TEXTURE_2D, normalMapId);
								}
								Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
							}
							normalGain = itemMaterial.NormalMapGain;
							boundNormalMap = normalMap;
						}
						else {
							boundNormalMap = null;
						}
						// transparentDepth is not reset between lights, so the depth function is
						// switched only when transparency actually changes.
						bool flag = itemMaterial.HasTransparency;
						opacity = 1;
						if (flag) {
							opacity = 1 - itemMaterial.Transparency;
						}
						if (flag != transparentDepth) {
							if (flag) {
								Gl.glDepthFunc(Gl.GL_LEQUAL);
							}
							else {
								Gl.glDepthFunc(Gl.GL_EQUAL);
							}
							transparentDepth = flag;
						}
						flag = itemMaterial.TwoSided;
						if (flag != twoSided) {
							if (flag) {
								Gl.glDisable(Gl.GL_CULL_FACE);
							}
							else {
								Gl.glEnable(Gl.GL_CULL_FACE);
							}
							twoSided = flag;
						}
						lastMaterial = itemMaterial;
						uniformsDirty = true;
					}
					// The program is chosen from light kind (spot has both direction and position,
					// directional has direction only, point has position only), shadow use and
					// normal map: twelve combinations.
					int program = -1;
					if (lightDirection != null && lightPosition != null) {
						if (shadowActive) {
							if (normalMap != null) {
								program = GetOrBuildProgram(ref this.glObjectSlot61, SpotLightShadowVertexShader, BumpSpotLightShadowFragmentShader, ref this.glObjectSlot18, ref this.glObjectSlot40);
							}
							else {
								program = GetOrBuildProgram(ref this.glObjectSlot59, PositionNormalShadowPassVertexShader, SpotLightShadowFragmentShader, ref this.glObjectSlot16, ref this.glObjectSlot38);
							}
						}
						else if (normalMap != null) {
							program = GetOrBuildProgram(ref this.glObjectSlot60, SpotLightVertexShader, BumpSpotLightFragmentShader, ref this.glObjectSlot17, ref this.glObjectSlot39);
						}
						else {
							program = GetOrBuildProgram(ref this.glObjectSlot58, PositionNormalPassVertexShader, SpotLightFragmentShader, ref this.glObjectSlot15, ref this.glObjectSlot37);
						}
					}
					else if (lightDirection != null) {
						if (shadowActive) {
							if (normalMap != null) {
								program = GetOrBuildProgram(ref this.directionalShadowNormalProgramId, BumpShadowVertexShader, BumpShadowFragmentShader, ref this.directionalShadowNormalCacheA, ref this.directionalShadowNormalCacheB);
							}
							else {
								program = GetOrBuildProgram(ref this.directionalShadowProgramId, EyeSpaceShadowVertexShader, DirectionalShadowFragmentShader, ref this.directionalShadowCacheA, ref this.directionalShadowCacheB);
							}
						}
						else if (normalMap != null) {
							program = GetOrBuildProgram(ref this.directionalNormalProgramId, BumpVertexShader, BumpFragmentShader, ref this.directionalNormalCacheA, ref this.directionalNormalCacheB);
						}
						else {
							program = GetOrBuildProgram(ref this.directionalProgramId, EyeSpaceVertexShader, DirectionalLightFragmentShader, ref this.directionalCacheA, ref this.directionalCacheB);
						}
					}
					else if (shadowActive) {
						if (normalMap != null) {
							program = GetOrBuildProgram(ref this.glObjectSlot57, PointLightShadowVertexShader, BumpPointLightShadowFragmentShader, ref this.glObjectSlot14, ref this.glObjectSlot36);
						}
						else {
							program = GetOrBuildProgram(ref this.glObjectSlot56, PositionNormalShadowVertexShader, PointLightShadowFragmentShader, ref this.glObjectSlot12, ref this.glObjectSlot34);
						}
					}
					else if (normalMap != null) {
						program = GetOrBuildProgram(ref this.glObjectSlot55, PointLightVertexShader, BumpPointLightFragmentShader, ref this.glObjectSlot13, ref this.glObjectSlot35);
					}
					else {
						program = GetOrBuildProgram(ref this.glObjectSlot54, PositionNormalVertexShader, PointLightFragmentShader, ref this.glObjectSlot11, ref this.glObjectSlot33);
					}
					// Light uniforms and the uniform locations for the material values are
					// refreshed only when the program changes. The shadow map goes on unit 2 when
					// a normal map occupies unit 1, and on unit 1 otherwise.
					if (activeProgram != program) {
						Gl.glUseProgram(program);
						if (lightDirection != null && lightPosition != null) {
							SetUniform(program, "beam_dir", lightDirection);
							SetUniform(program, "lt_pos", lightPosition);
							SetUniform(program, "c_att", light.ConstantAttenuation);
							SetUniform(program, "l_att", light.LinearAttenuation);
							SetUniform(program, "q_att", light.QuadraticAttenuation);
							SetUniform(program, "a_min", cosInner);
							SetUniform(program, "a_max", cosOuter);
							if (shadowActive) {
								if (normalMap != null) {
									Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
									Gl.glBindTexture(Gl.GL_TEXTURE_2D, shadowMapId);
									SetUniform(program, "shadowMap", 2);
								}
								else {
									Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
									Gl.glBindTexture(Gl.GL_TEXTURE_2D, shadowMapId);
									SetUniform(program, "shadowMap", 1);
								}
								Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
								// pcfBias is half a shadow-map texel: with shadowMapSize 1024 it
								// is about 0.00049.
								SetUniform(program, "pcfBias", 0.5 / (double)shadowMapSize);
							}
						}
						else if (lightDirection != null) {
							SetUniform(program, "lt_dir", lightDirection);
							if (shadowActive) {
								if (normalMap != null) {
									Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
									Gl.glBindTexture(Gl.GL_TEXTURE_2D, shadowMapId);
									SetUniform(program, "shadowMap", 2);
								}
								else {
									Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
									Gl.glBindTexture(Gl.GL_TEXTURE_2D, shadowMapId);
									SetUniform(program, "shadowMap", 1);
								}
								Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
								SetUniform(program, "pcfBias", 0.5 / (double)shadowMapSize);
							}
						}
						else {
							SetUniform(program, "lt_pos", lightPosition);
							SetUniform(program, "c_att", light.ConstantAttenuation);
							SetUniform(program, "l_att", light.LinearAttenuation);
							SetUniform(program, "q_att", light.QuadraticAttenuation);
							if (shadowActive) {
								// Point-light shadows use a cube map and receive zFar instead of
								// pcfBias.
								Gl.glEnable(Gl.GL_TEXTURE_CUBE_MAP);
								if (normalMap != null) {
									Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
									Gl.glBindTexture(Gl.GL_TEXTURE_CUBE_MAP, shadowMapId);
									SetUniform(program, "shadowMap", 2);
								}
								else {
									Gl.glActiveTextureARB(Gl.GL_TEXTURE1_ARB);
									Gl.glBindTexture(Gl.GL_TEXTURE_CUBE_MAP, shadowMapId);
									SetUniform(program, "shadowMap", 1);
								}
								Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
								SetUniform(program, "zFar", zFar);
							}
						}
						SetUniform(program, "lt_color", lightColor);
						diffuseLocation = Gl.glGetUniformLocation(program, "diffuse_color");
						colorTextureLocation = Gl.glGetUniformLocation(program, "colorTexture");
						specularLocation = Gl.glGetUniformLocation(program, "specular_color");
						shininessLocation = Gl.glGetUniformLocation(program, "shininess");
						transparencyLocation = Gl.glGetUniformLocation(program, "transparency");
						if (normalMap != null) {
							normalTextureLocation = Gl.glGetUniformLocation(program, "normalTexture");
							tangentLocation = Gl.glGetAttribLocation(program, "tangent");
							normalGainLocation = Gl.glGetUniformLocation(program, "normalGain");
						}
						activeProgram = program;
						uniformsDirty = true;
					}
					// Material values are uploaded through the cached locations whenever the
					// material or the program changed. The color texture is always unit 0 and the
					// normal texture unit 1.
					if (uniformsDirty) {
						Gl.glUniform3f(diffuseLocation, (float)diffuseColor.r, (float)diffuseColor.g, (float)diffuseColor.b);
						Gl.glUniform1i(colorTextureLocation, 0);
						Gl.glUniform3f(specularLocation, (float)specularColor.r, (float)specularColor.g, (float)specularColor.b);
						Gl.glUniform1f(shininessLocation, (float)shininess);
						Gl.glUniform1f(transparencyLocation, (float)opacity);
						if (normalMap != null) {
							Gl.glUniform1i(normalTextureLocation, 1);
							Gl.glUniform1f(normalGainLocation, (float)normalGain);
						}
						uniformsDirty = false;
					}
					// setup texture matrix
					Gl.glMatrixMode(Gl.GL_TEXTURE);
					matrixBuffer = item.SceneNode.TextureTransform.Matrix.AsArray;
					Gl.glLoadMatrixd(matrixBuffer);
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
					// render object
					Gl.glPushMatrix();
					matrixBuffer = item.SceneNode.WorldTransform.Matrix.AsArray;
					Gl.glMultMatrixd(matrixBuffer);
					// The bump path binds position, texture coordinate and normal buffers
					// directly. Binding buffer 0 makes the tangent pointer read from the client
					// array. If TryCreateBuffers fails, the list is not drawn for this light.
					if (useNormalMaps && normalMap != null) {
						int vertexBuffer, flatNormalBuffer, texCoordBuffer, smoothNormalBuffer;
						if (TryCreateBuffers(item, out vertexBuffer, out flatNormalBuffer, out texCoordBuffer, out smoothNormalBuffer)) {
							Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, vertexBuffer);
							Gl.glVertexPointer(3, Gl.GL_FLOAT, 0, IntPtr.Zero);
							Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, texCoordBuffer);
							Gl.glTexCoordPointer(2, Gl.GL_FLOAT, 0, IntPtr.Zero);
							Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, smoothShading ? smoothNormalBuffer : flatNormalBuffer);
							Gl.glNormalPointer(Gl.GL_FLOAT, 0, IntPtr.Zero);
							float [] tangents = GetTangents(item);
							if (tangents != null) {
								Gl.glEnableVertexAttribArray(tangentLocation);
								Gl.glBindBufferARB(Gl.GL_ARRAY_BUFFER_ARB, 0);
								Gl.glVertexAttribPointer(tangentLocation, 3, Gl.GL_FLOAT, 0, 0, tangents);
							}
							// Geometry is drawn unindexed, three vertices per face.
							Gl.glDrawArrays(Gl.GL_TRIANGLES, 0, item.FaceCount * 3);
							if (tangents != null) {
								Gl.glDisableVertexAttribArray(tangentLocation);
							}
						}
					}
					else {
						DrawVertexBuffers(item, smoothShading);
					}
					// The ghost offset is taken into object space using the inverse world matrix
					// with those entries zeroed. The list is then redrawn with the vertex arrays
					// left bound by the draw above, shifted back by the offset at half opacity,
					// and the opacity uniform is restored afterwards.
					if (item.SceneNode.HasGhost) {
						Matrix4 ghostMatrix = new Matrix4(item.SceneNode.WorldTransform.InverseMatrix);
						ghostMatrix [3, 0] = ghostMatrix [3, 1] = ghostMatrix [3, 2] = 0;
						Vector3 ghostOffset = item.SceneNode.GhostOffset.Transformed(ghostMatrix);
						Gl.glTranslated(-ghostOffset.x, -ghostOffset.y, -ghostOffset.z);
						SetUniform(program, "transparency", opacity * 0.5);
						Gl.glDrawArrays(Gl.GL_TRIANGLES, 0, item.FaceCount * 3);
						SetUniform(program, "transparency", opacity);
					}
					Gl.glPopMatrix();
				}
				// The shadow state is undone: cube maps are disabled and unit 2 is unbound, so the
				// next light starts clean.
				if (shadowActive) {
					Gl.glDisable(Gl.GL_TEXTURE_CUBE_MAP);
					Gl.glActiveTextureARB(Gl.GL_TEXTURE2_ARB);
					Gl.glBindTexture(Gl.GL_TEXTURE_2D, 0);
					Gl.glActiveTextureARB(Gl.GL_TEXTURE0_ARB);
				}
			}
			// The usual depth, culling, blending and program state is restored for whatever draws
			// next.
			Gl.glDepthFunc(Gl.GL_LEQUAL);
			Gl.glDepthMask(Gl.GL_TRUE);
			Gl.glEnable(Gl.GL_CULL_FACE);
			Gl.glCullFace(Gl.GL_BACK);
			Gl.glDisable(Gl.GL_BLEND);
			Gl.glUseProgram(0);
			// The shade model is set to smooth only when smoothShading is true; otherwise it stays
			// as set at the start.
			if (smoothShading) {
				Gl.glShadeModel(Gl.GL_SMOOTH);
			}
		}
	}
}
