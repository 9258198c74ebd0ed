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
		/// g forces the see-through path and a full re-apply, i is the texture matrix used when no
		/// reflection map applies.
		/// </summary>
		private void ApplyMaterial(IMaterial a, bool g, Matrix4 i)
		{
			// Skips all state changes only when the same material was applied last without g or a
			// texture matrix, and g is false.
			if (currentMaterial == a && !g)
			{
				return;
			}
			float[] j = new float[4];
			Color4 k;
			float l = 1f;
			bool m = false;
			ITexture n;
			if (a.HasTexture)
			{
				n = a.BaseTexture;
				if (n != null)
				{
					m = n.AlphaChannel;
				}
			}
			if (a.HasTransparency || m || g)
			{
				l = (float)a.Transparency;
				if (g)
				{
					// With g set, transparency is raised by 0.35, so 0.0 becomes 0.35 and blending
					// is always switched on.
					l += 0.35f;
				}
				// Values at or below 0.01 count as opaque unless the texture carries its own alpha
				// channel.
				if (l > 0.01f || m)
				{
					Gl.glEnable(3042);
					Gl.glBlendFunc(771, 770);
					// Depth writes are turned off while blending so later see-through items behind
					// this one are still drawn.
					Gl.glDepthMask(0);
					if (l <= 0.01)
					{
						if (m)
						{
							// A texture with alpha but no material transparency keeps alpha 1 so
							// only the texture alpha shows through.
							l = 1f;
						}
					}
				}
				else
				{
					l = 1f;
					Gl.glDisable(3042);
					Gl.glDepthMask(1);
				}
			}
			else
			{
				l = 1f;
				Gl.glDisable(3042);
				Gl.glDepthMask(1);
			}
			ITexture o = null;
			if (a.HasTexture || a.ReflectionMap)
			{
				if (DisplayMode == DisplayMode.GouraudTextured || DisplayMode == DisplayMode.FlatTextured || DisplayMode == DisplayMode.Inklined || DisplayMode == DisplayMode.FullFeatured)
				{
					if (BackgroundMode == BackgroundMode.ImageEnvMap)
					{
						if (a.ReflectionMap)
						{
							// With an image environment map the background image is the reflection
							// source; the base texture is the fallback when there is none.
							o = BackgroundImage;
							if (o == null)
							{
								o = a.BaseTexture;
							}
						}
						else
						{
							o = a.BaseTexture;
						}
					}
					else
					{
						o = a.BaseTexture;
					}
					if (o != null)
					{
						int p = textureBinder.TextureToGL(o);
						// A negative id means no GL texture is available, so texturing is off and
						// o is cleared for the colour choices below.
						if (p >= 0)
						{
							Gl.glEnable(3553);
							Gl.glBindTexture(3553, p);
						}
						else
						{
							o = null;
							Gl.glDisable(3553);
						}
					}
					else
					{
						Gl.glDisable(3553);
					}
					if (o != null && a.ReflectionMap)
					{
						Gl.glTexGeni(8192, 9472, 9218);
						Gl.glTexGeni(8193, 9472, 9218);
						Gl.glEnable(3168);
						Gl.glEnable(3169);
						Gl.glMatrixMode(5890);
						Matrix4 q = new Matrix4();
						q.InitIdentity();
						// Negating the second axis flips the texture's vertical direction for the
						// generated coordinates.
						q[1, 1] = -1;
						matrixBuffer = q.AsArray;
						Gl.glLoadMatrixd(matrixBuffer);
						Gl.glMatrixMode(5888);
					}
					else
					{
						Gl.glDisable(3168);
						Gl.glDisable(3169);
						Gl.glTexGeni(8192, 9472, 9216);
						Gl.glTexGeni(8193, 9472, 9216);
						Gl.glMatrixMode(5890);
						if (i != (Matrix4)null)
						{
							matrixBuffer = i.AsArray;
							Gl.glLoadMatrixd(matrixBuffer);
						}
						else
						{
							Gl.glLoadIdentity();
						}
						Gl.glMatrixMode(5888);
					}
				}
				else
				{
					Gl.glDisable(3553);
					Gl.glDisable(3168);
					Gl.glDisable(3169);
					Gl.glTexGeni(8192, 9472, 9216);
					Gl.glTexGeni(8193, 9472, 9216);
					Gl.glMatrixMode(5890);
					Gl.glLoadIdentity();
					Gl.glMatrixMode(5888);
				}
			}
			else
			{
				Gl.glDisable(3553);
				Gl.glDisable(3168);
				Gl.glDisable(3169);
				Gl.glTexGeni(8192, 9472, 9216);
				Gl.glTexGeni(8193, 9472, 9216);
				Gl.glMatrixMode(5890);
				Gl.glLoadIdentity();
				Gl.glMatrixMode(5888);
			}
			// Without modulation the texture supplies the colour, so only grey at the diffuse
			// intensity is used.
			if (o != null && !a.TextureModulation)
			{
				j[0] = (float)a.DiffuseIntensity;
				j[1] = (float)a.DiffuseIntensity;
				j[2] = (float)a.DiffuseIntensity;
			}
			else
			{
				k = a.BaseColor;
				j[0] = (float)((double)k.r * a.DiffuseIntensity);
				j[1] = (float)((double)k.g * a.DiffuseIntensity);
				j[2] = (float)((double)k.b * a.DiffuseIntensity);
			}
			j[3] = l;
			Gl.glMaterialfv(1032, 4608, j);
			if (o != null && !a.TextureModulation)
			{
				j[0] = (float)a.DiffuseIntensity;
				j[1] = (float)a.DiffuseIntensity;
				j[2] = (float)a.DiffuseIntensity;
			}
			else if (o != null && a.TextureModulation)
			{
				k = a.BaseColor;
				// Mixes base colour toward white by TextureMix: r 0.5 with mix 0.4 gives
				// 0.5*0.4+0.6 = 0.8, then times intensity.
				j[0] = (float)(((double)k.r * (1.0 * (double)a.TextureMix) + (1.0 - (double)a.TextureMix)) * a.DiffuseIntensity);
				j[1] = (float)(((double)k.g * (1.0 * (double)a.TextureMix) + (1.0 - (double)a.TextureMix)) * a.DiffuseIntensity);
				j[2] = (float)(((double)k.b * (1.0 * (double)a.TextureMix) + (1.0 - (double)a.TextureMix)) * a.DiffuseIntensity);
			}
			else
			{
				k = a.BaseColor;
				j[0] = (float)((double)k.r * a.DiffuseIntensity);
				j[1] = (float)((double)k.g * a.DiffuseIntensity);
				j[2] = (float)((double)k.b * a.DiffuseIntensity);
			}
			j[3] = l;
			Gl.glMaterialfv(1032, 4609, j);
			if (!a.HasSpecular)
			{
				j[0] = j[1] = j[2] = 0f;
				j[3] = l;
				Gl.glMaterialfv(1032, 4610, j);
				// Shininess is scaled to the 0–128 exponent range, so 0.5 gives 64.
				Gl.glMaterialf(1032, 5633, (float)a.Shininess * 128f);
				Gl.glLightModeli(33272, 33273);
			}
			else
			{
				k = a.SpecularColor;
				// Specular intensity is capped at 1 so the colour is never brightened.
				j[0] = (float)((double)k.r * System.Math.Min(1.0, a.SpecularIntensity));
				j[1] = (float)((double)k.g * System.Math.Min(1.0, a.SpecularIntensity));
				j[2] = (float)((double)k.b * System.Math.Min(1.0, a.SpecularIntensity));
				j[3] = l;
				Gl.glMaterialfv(1032, 4610, j);
				Gl.glMaterialf(1032, 5633, (float)a.Shininess * 128f);
				if (o != null)
				{
					// With a texture, the light-model setting chosen here differs from the
					// untextured and non-specular cases.
					Gl.glLightModeli(33272, 33274);
				}
				else
				{
					Gl.glLightModeli(33272, 33273);
				}
			}
			if (!a.HasEmissive)
			{
				j[0] = j[1] = j[2] = 0f;
			}
			else
			{
				k = a.EmissiveColor;
				j[0] = (float)((double)k.r * a.EmissiveIntensity);
				j[1] = (float)((double)k.g * a.EmissiveIntensity);
				j[2] = (float)((double)k.b * a.EmissiveIntensity);
			}
			j[3] = l;
			Gl.glMaterialfv(1032, 5632, j);
			if (a.TwoSided)
			{
				Gl.glDisable(2884);
			}
			else
			{
				Gl.glEnable(2884);
			}
			currentMaterial = (g || i != (Matrix4)null) ? null : a;
		}

		private void CollectSceneNode(ISceneNode a)
		{
			IDisplayList f = a.DisplayList;
			if (f == null)
			{
				return;
			}
			if (sceneNodes == null)
			{
				sceneNodes = new SceneNodeList();
			}
			sceneNodes.Add(a);
		}

		private void SortSceneNodes(ICameraNode a)
		{
			if (sceneNodes == null || sceneNodes.Count <= 1)
			{
				return;
			}
			// Sorting by camera distance lets see-through items draw in a correct order; zero or
			// one item needs no sort.
			sceneNodes.Sort(new DistanceToCameraComparer(a));
		}
	}

}
