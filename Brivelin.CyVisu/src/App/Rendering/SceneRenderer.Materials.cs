/*
 * Sets up OpenGL state for one material at a time and gathers scene nodes for drawing.
 * ApplyMaterial works out blending and depth writes from transparency, texture alpha and ghost. It
 * then picks and binds a texture by display and background mode, loads the texture matrix, and
 * sets the ambient, diffuse, specular and emissive colours and face culling. The last applied
 * material is kept in currentMaterial so a repeat call can return early. CollectSceneNode adds
 * nodes to a lazily created sceneNodes list, and SortSceneNodes orders that list with a comparer
 * built from the camera.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu;
using Brivelin.CyMath;

using Tao.OpenGl;

namespace App.Rendering
{

	// Render engine.
	internal partial class SceneRenderer : DefaultRenderer
	{
		/// <summary>
		/// Sets blend, depth-write, texture, texgen, material colours and culling for one material;
		/// ghost forces the see-through path and a full re-apply, textureMatrix is the texture matrix used when no
		/// reflection map applies.
		/// </summary>
		private void ApplyMaterial(IMaterial material, bool ghost, Matrix4 textureMatrix)
		{
			// Skips all state changes only when the same material was applied last without ghost or a
			// texture matrix, and ghost is false.
			if (currentMaterial == material && !ghost)
			{
				return;
			}
			// One buffer is reused for every glMaterialfv call; each stage overwrites the RGB
			// entries and sets entry 3 to alpha again.
			float[] color = new float[4];
			Color4 sourceColor;
			float alpha = 1f;
			bool textureHasAlpha = false;
			ITexture baseTexture;
			if (material.HasTexture)
			{
				baseTexture = material.BaseTexture;
				if (baseTexture != null)
				{
					textureHasAlpha = baseTexture.AlphaChannel;
				}
			}
			if (material.HasTransparency || textureHasAlpha || ghost)
			{
				// alpha holds the material's transparency, not its opacity, which suits the
				// reversed blend factors below.
				alpha = (float)material.Transparency;
				if (ghost)
				{
					// With ghost set, transparency is raised by 0.35, so 0.0 becomes 0.35 and blending
					// is always switched on.
					alpha += 0.35f;
				}
				if (alpha > 0.01f || textureHasAlpha)
				{
					Gl.glEnable(Gl.GL_BLEND);
					// With these factors the fragment is weighted by 1 - alpha and the existing
					// pixel by alpha, so alpha 0.3 keeps 70% of the new colour and 30% of the old.
					Gl.glBlendFunc(Gl.GL_ONE_MINUS_SRC_ALPHA, Gl.GL_SRC_ALPHA);
					// Depth writes are off while blending, so a see-through surface does not hide
					// surfaces drawn after it.
					Gl.glDepthMask(0);
					if (alpha <= 0.01)
					{
						if (textureHasAlpha)
						{
							// Near-zero transparency on a texture with alpha falls back to 1,
							// leaving the vertex alpha at 1 while blending stays on.
							alpha = 1f;
						}
					}
				}
				else
				{
					alpha = 1f;
					Gl.glDisable(Gl.GL_BLEND);
					Gl.glDepthMask(1);
				}
			}
			else
			{
				alpha = 1f;
				Gl.glDisable(Gl.GL_BLEND);
				Gl.glDepthMask(1);
			}
			ITexture texture = null;
			if (material.HasTexture || material.ReflectionMap)
			{
				// Texturing is set up only in these four display modes; any other mode takes the
				// else branch and turns texturing off.
				if (DisplayMode == DisplayMode.GouraudTextured || DisplayMode == DisplayMode.FlatTextured || DisplayMode == DisplayMode.Inklined || DisplayMode == DisplayMode.FullFeatured)
				{
					// Only with an environment-map background does a reflection-mapped material
					// take the background image, and it falls back to its own base texture when
					// that image is null.
					if (BackgroundMode == BackgroundMode.ImageEnvMap)
					{
						if (material.ReflectionMap)
						{
							texture = BackgroundImage;
							if (texture == null)
							{
								texture = material.BaseTexture;
							}
						}
						else
						{
							texture = material.BaseTexture;
						}
					}
					else
					{
						texture = material.BaseTexture;
					}
					if (texture != null)
					{
						int textureId = textureBinder.TextureToGL(texture);
						// A negative id means no GL texture is available, so texturing is off and
						// texture is cleared for the colour choices below.
						if (textureId >= 0)
						{
							Gl.glEnable(Gl.GL_TEXTURE_2D);
							Gl.glBindTexture(Gl.GL_TEXTURE_2D, textureId);
						}
						else
						{
							texture = null;
							Gl.glDisable(Gl.GL_TEXTURE_2D);
						}
					}
					else
					{
						Gl.glDisable(Gl.GL_TEXTURE_2D);
					}
					if (texture != null && material.ReflectionMap)
					{
						// Reflection mapping turns on coordinate generation and loads a texture
						// matrix that is identity except for a -1 at [1, 1], flipping the second
						// texture axis.
						Gl.glTexGeni(8192, 9472, 9218);
						Gl.glTexGeni(8193, 9472, 9218);
						Gl.glEnable(3168);
						Gl.glEnable(3169);
						Gl.glMatrixMode(Gl.GL_TEXTURE);
						Matrix4 reflectionMatrix = new Matrix4();
						reflectionMatrix.InitIdentity();
						reflectionMatrix[1, 1] = -1;
						matrixBuffer = reflectionMatrix.AsArray;
						Gl.glLoadMatrixd(matrixBuffer);
						Gl.glMatrixMode(Gl.GL_MODELVIEW);
					}
					else
					{
						// Undoes each enable and generation mode the reflection branch sets, so
						// state from an earlier material does not carry over.
						Gl.glDisable(3168);
						Gl.glDisable(3169);
						Gl.glTexGeni(8192, 9472, 9216);
						Gl.glTexGeni(8193, 9472, 9216);
						Gl.glMatrixMode(Gl.GL_TEXTURE);
						// The caller's texture matrix is used when one is given; otherwise the
						// texture matrix is reset to identity.
						if (textureMatrix != (Matrix4)null)
						{
							matrixBuffer = textureMatrix.AsArray;
							Gl.glLoadMatrixd(matrixBuffer);
						}
						else
						{
							Gl.glLoadIdentity();
						}
						Gl.glMatrixMode(Gl.GL_MODELVIEW);
					}
				}
				else
				{
					Gl.glDisable(Gl.GL_TEXTURE_2D);
					Gl.glDisable(3168);
					Gl.glDisable(3169);
					Gl.glTexGeni(8192, 9472, 9216);
					Gl.glTexGeni(8193, 9472, 9216);
					Gl.glMatrixMode(Gl.GL_TEXTURE);
					Gl.glLoadIdentity();
					Gl.glMatrixMode(Gl.GL_MODELVIEW);
				}
			}
			else
			{
				Gl.glDisable(Gl.GL_TEXTURE_2D);
				Gl.glDisable(3168);
				Gl.glDisable(3169);
				Gl.glTexGeni(8192, 9472, 9216);
				Gl.glTexGeni(8193, 9472, 9216);
				Gl.glMatrixMode(Gl.GL_TEXTURE);
				Gl.glLoadIdentity();
				Gl.glMatrixMode(Gl.GL_MODELVIEW);
			}
			// An unmodulated texture gets a grey material, so DiffuseIntensity 0.8 gives (0.8,
			// 0.8, 0.8) and the texture supplies the hue.
			if (texture != null && !material.TextureModulation)
			{
				color[0] = (float)material.DiffuseIntensity;
				color[1] = (float)material.DiffuseIntensity;
				color[2] = (float)material.DiffuseIntensity;
			}
			else
			{
				sourceColor = material.BaseColor;
				color[0] = (float)(sourceColor.r * material.DiffuseIntensity);
				color[1] = (float)(sourceColor.g * material.DiffuseIntensity);
				color[2] = (float)(sourceColor.b * material.DiffuseIntensity);
			}
			color[3] = alpha;
			Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_AMBIENT, color);
			// For ambient, a modulated texture takes the plain base colour; only diffuse blends in
			// TextureMix.
			if (texture != null && !material.TextureModulation)
			{
				color[0] = (float)material.DiffuseIntensity;
				color[1] = (float)material.DiffuseIntensity;
				color[2] = (float)material.DiffuseIntensity;
			}
			else if (texture != null && material.TextureModulation)
			{
				// Mixes the base colour toward white by 1 - TextureMix: r 0.2, mix 0.5 and
				// intensity 1 give 0.2 * 0.5 + 0.5 = 0.6.
				sourceColor = material.BaseColor;
				color[0] = (float)((sourceColor.r * (1.0 * material.TextureMix) + (1.0 - material.TextureMix)) * material.DiffuseIntensity);
				color[1] = (float)((sourceColor.g * (1.0 * material.TextureMix) + (1.0 - material.TextureMix)) * material.DiffuseIntensity);
				color[2] = (float)((sourceColor.b * (1.0 * material.TextureMix) + (1.0 - material.TextureMix)) * material.DiffuseIntensity);
			}
			else
			{
				sourceColor = material.BaseColor;
				color[0] = (float)(sourceColor.r * material.DiffuseIntensity);
				color[1] = (float)(sourceColor.g * material.DiffuseIntensity);
				color[2] = (float)(sourceColor.b * material.DiffuseIntensity);
			}
			color[3] = alpha;
			Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_DIFFUSE, color);
			if (!material.HasSpecular)
			{
				color[0] = color[1] = color[2] = 0f;
				color[3] = alpha;
				Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_SPECULAR, color);
				// Shininess is scaled by 128, so 0.5 becomes 64.
				Gl.glMaterialf(Gl.GL_FRONT_AND_BACK, 5633, (float)material.Shininess * 128f);
				Gl.glLightModeli(33272, 33273);
			}
			else
			{
				sourceColor = material.SpecularColor;
				// Specular intensity is capped at 1, so 1.5 is used as 1.0.
				color[0] = (float)(sourceColor.r * System.Math.Min(1.0, material.SpecularIntensity));
				color[1] = (float)(sourceColor.g * System.Math.Min(1.0, material.SpecularIntensity));
				color[2] = (float)(sourceColor.b * System.Math.Min(1.0, material.SpecularIntensity));
				color[3] = alpha;
				Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_SPECULAR, color);
				Gl.glMaterialf(Gl.GL_FRONT_AND_BACK, 5633, (float)material.Shininess * 128f);
				// The light-model setting differs from the no-texture case only when a texture is
				// bound and the material has specular.
				if (texture != null)
				{
					Gl.glLightModeli(33272, 33274);
				}
				else
				{
					Gl.glLightModeli(33272, 33273);
				}
			}
			if (!material.HasEmissive)
			{
				color[0] = color[1] = color[2] = 0f;
			}
			else
			{
				sourceColor = material.EmissiveColor;
				color[0] = (float)(sourceColor.r * material.EmissiveIntensity);
				color[1] = (float)(sourceColor.g * material.EmissiveIntensity);
				color[2] = (float)(sourceColor.b * material.EmissiveIntensity);
			}
			color[3] = alpha;
			Gl.glMaterialfv(Gl.GL_FRONT_AND_BACK, Gl.GL_EMISSION, color);
			// Two-sided materials turn culling off so back faces are drawn.
			if (material.TwoSided)
			{
				Gl.glDisable(Gl.GL_CULL_FACE);
			}
			else
			{
				Gl.glEnable(Gl.GL_CULL_FACE);
			}
			// Clearing the cache after a ghost pass or a custom texture matrix makes the next call
			// with the same material re-apply everything.
			currentMaterial = (ghost || textureMatrix != (Matrix4)null) ? null : material;
		}

		private void CollectSceneNode(ISceneNode node)
		{
			// Nodes without a display list are not collected, since there is nothing to draw for
			// them.
			IDisplayList displayList = node.DisplayList;
			if (displayList == null)
			{
				return;
			}
			if (sceneNodes == null)
			{
				sceneNodes = new SceneNodeList();
			}
			sceneNodes.Add(node);
		}

		private void SortSceneNodes(ICameraNode camera)
		{
			// Sorting is skipped for a null, empty or single-node list, where order cannot change.
			if (sceneNodes == null || sceneNodes.Count <= 1)
			{
				return;
			}
			sceneNodes.Sort(new DistanceToCameraComparer(camera));
		}
	}

}
