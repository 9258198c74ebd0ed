/*
 * Keeps OpenGL texture names in caches keyed by GUID: one cache for light shadow maps and one for
 * scene textures, so each GUID is uploaded once and its GL texture is freed when it is removed or
 * left unused. Each cache counts frames on its own. NextFrame advances the count and calls
 * Validate, while each lookup stamps the entry with the current frame to keep it alive.
 * TextureCache also uploads ITexture pixels, as mipmapped colour textures or as single-level
 * normal maps, and records the new name. The deleting and uploading calls act on the current
 * OpenGL context.
 */
using System;
using System.Collections.Generic;
using Tao.OpenGl;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace App.Rendering
{
    /// <summary>
    /// State for one light's shadow map. id is its GL texture name, and the cache deletes only ids
    /// of zero or more.
    /// </summary>
    class ShadowMapEntry
    {
        public int id;
        public Vector3 position;
        public Vector3 direction;
        public bool needsUpdate;
        public double lightFarPlane = -1.0;
        public Matrix4 lightProjection;
        public Matrix4 lightView;
        /// <summary>
        /// Frame of the last FindShadowMap hit, which Validate compares with the cache's current
        /// frame.
        /// </summary>
        public int lastFrame;
    }

    class ShadowMapCache : Dictionary<Guid, ShadowMapEntry>
    {
        /// <summary>
        /// Validate scans only on every 25th call made while the cache is non-empty, and frees
        /// entries not used for more than 200 frames.
        /// </summary>
        private const int validteCounter = 25;
        private const int invalidateAfterFrames = 200;

        private int currentFrame;
        private int validateCounter;

        /// <summary>
        /// Returns null for a null light or an unknown GUID. A hit stamps lastFrame so that
        /// Validate keeps the entry.
        /// </summary>
        public ShadowMapEntry FindShadowMap(ILightNode lt)
        {
            if (lt == null)
                return null;

            if (this.ContainsKey(lt.GUID))
            {
                ShadowMapEntry sm = this[lt.GUID];
                sm.lastFrame = currentFrame;
                return sm;
            }

            return null;
        }


        public void RemoveShadowMap(ILightNode lt)
        {
            if (lt == null)
                return;
            if (this.ContainsKey(lt.GUID))
            {
                ShadowMapEntry sm = this[lt.GUID];
                // The entry leaves the dictionary before its GL name is freed. A negative id means
                // there is no GL texture to delete.
                this.Remove(lt.GUID);

                if (sm.id >= 0)
                {
                    int[] texs = new int[1];
                    texs[0] = sm.id;

                    Gl.glDeleteTextures(1, texs);
                }
            }
        }

        public void RemoveAllShadowMaps()
        {
            foreach (KeyValuePair<Guid, ShadowMapEntry> kvp in this)
            {
                ShadowMapEntry sm = kvp.Value;
                if (sm != null)
                {
                    if (sm.id >= 0)
                    {
                        int[] texs = new int[1];
                        texs[0] = sm.id;
                        
                        Gl.glDeleteTextures(1, texs);
                    }
                }

            }

            // Clear runs after the loop because changing a Dictionary while enumerating it throws.
            this.Clear();
        }

        public void Validate()
        {
            if (this.Count <= 0)
                return;

            // For example, with entries present, calls 1 to 24 only count and the 25th resets the
            // counter and scans. An entry last seen at frame 10 is freed at the first scan made
            // once currentFrame is 211 or more.
            ++validateCounter;

            if (validateCounter < validteCounter)
                return;

            validateCounter = 0;

            List<Guid> toDelete = null;

            foreach (KeyValuePair<Guid, ShadowMapEntry> kvp in this)
            {
                ShadowMapEntry sm = kvp.Value;
                if (sm != null)
                {
                    // Entries with a negative id never expire here.
                    if (sm.id >= 0 && (currentFrame - sm.lastFrame) > invalidateAfterFrames)
                    {
                        int[] texs = new int[1];
                        texs[0] = sm.id;

                        Gl.glDeleteTextures(1, texs);

                        if (toDelete == null)
                            toDelete = new List<Guid>();

                        toDelete.Add(kvp.Key);
                    }
                }

            }

            // Keys are removed after the enumeration, since removing them inside it would throw.
            if (toDelete != null)
            {
                foreach (Guid g in toDelete)
                {
                    Remove(g);
                }
            }

        }

        /// <summary>
        /// Only sets needsUpdate on each entry. Nothing is freed or removed.
        /// </summary>
        public void InvalidateShadowMaps()
        {
            foreach (KeyValuePair<Guid, ShadowMapEntry> kvp in this)
            {
                ShadowMapEntry sm = kvp.Value;
                if (sm != null)
                {
                    sm.needsUpdate = true;
                }
            }

        }


        /// <summary>
        /// Call this once per rendered frame, because the frame count drives both the lastFrame
        /// stamps and expiry.
        /// </summary>
        public void NextFrame()
        {
            ++currentFrame;
            Validate();
        }


        public int CurrentFrame
        {
            get { return currentFrame; }
        }
    }


    /// <summary>
    /// A GL texture name and the frame in which it was last found or added.
    /// </summary>
    class TextureEntry
    {
        public int id;
        public int lastFrame;
    }

    /// <summary>
    /// Follows the same expiry rules as ShadowMapCache, with its own frame and validate counters,
    /// keyed by ITexture GUID.
    /// </summary>
    class TextureCache : Dictionary<Guid, TextureEntry>
    {
        private const int validteCounter = 25;
        private const int invalidateAfterFrames = 200;

        private int validateCounter;
        private int currentFrame;

        /// <summary>
        /// Returns -1 for a null or unknown texture. Otherwise it stamps the current frame and
        /// returns the GL name.
        /// </summary>
        public int FindTexture(ITexture tex)
        {
            if (tex == null)
                return -1;

            if (this.ContainsKey(tex.GUID))
            {
                TextureEntry t = this[tex.GUID];
                t.lastFrame = currentFrame;
                return t.id;
            }

            return -1;
        }

        public void RemoveTexture(ITexture tex)
        {
            if (tex == null)
                return;
            if (this.ContainsKey(tex.GUID))
            {
                TextureEntry t = this[tex.GUID];
                this.Remove(tex.GUID);

                if (t.id >= 0)
                {
                    int[] texs = new int[1];
                    texs[0] = t.id;

                    Gl.glDeleteTextures(1, texs);
                }
            }
        }

        public void RemoveAllTextures()
        {
            foreach (KeyValuePair<Guid, TextureEntry> kvp in this)
            {
                TextureEntry t = kvp.Value;
                if (t != null)
                {
                    if (t.id >= 0)
                    {
                        int[] texs = new int[1];
                        texs[0] = t.id;

                        Gl.glDeleteTextures(1, texs);
                    }
                }

            }

            this.Clear();
        }

        /// <summary>
        /// Dictionary.Add throws if the GUID is already present, so the upload methods call
        /// FindTexture before adding.
        /// </summary>
        public void AddTexture(ITexture theTex, int id)
        {
            if (theTex == null)
                return;

            TextureEntry t = new TextureEntry();
            t.id = id;
            t.lastFrame = currentFrame;

            this.Add(theTex.GUID, t);
        }

        public void Validate()
        {
            if (Count <= 0)
                return;

            ++validateCounter;

            if (validateCounter < validteCounter)
                return;

            validateCounter = 0;

            List<Guid> toDelete = null;
            foreach (KeyValuePair<Guid, TextureEntry> kvp in this)
            {
                TextureEntry t = kvp.Value;
                if (t != null)
                {
                    // The same expiry test as in ShadowMapCache: a negative id never expires, and
                    // anything else expires once it has gone unused for more than 200 frames.
                    if (t.id >= 0 && (currentFrame - t.lastFrame) > invalidateAfterFrames)
                    {
                        int[] texs = new int[1];
                        texs[0] = t.id;

                        Gl.glDeleteTextures(1, texs);

                        if (toDelete == null)
                            toDelete = new List<Guid>();

                        toDelete.Add(kvp.Key);
                    }
                }

            }

            if (toDelete != null)
            {
                foreach (Guid g in toDelete)
                {
                    Remove(g);
                }
            }

        }

        /// <summary>
        /// Returns the cached name if there is one. Otherwise it uploads Pixels as a 4-component
        /// BGRA byte texture with mipmaps, caches it and returns the new name. It returns -1 for a
        /// null texture or null pixels, or when a GL call throws, and in that case nothing is
        /// cached.
        /// </summary>
        public int TextureToGL(ITexture tex)
        {
            if (tex == null)
                return -1;

            if (tex.Pixels == null)
                return -1;

            int texID = FindTexture(tex);
            if (texID >= 0)
                return texID;

            int[] texs = new int[1];
            texs[0] = 0;

            bool success = true;

            try
            {
                Gl.glEnable(Gl.GL_TEXTURE_2D);

                // create a new texture id
                Gl.glGenTextures(1, texs);
                Gl.glBindTexture(Gl.GL_TEXTURE_2D, texs[0]);

                //create a mip map
                Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D, 4,
                                            tex.Width, tex.Height,
                                            Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE,
                                            tex.Pixels);

                // Small images keep hard texels. A 32x256 image gets nearest filtering both ways,
                // while 64x64 gets linear magnification and trilinear mipmap minification.
                if (tex.Width <= 32 || tex.Height <= 32)
                {
                    Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_NEAREST);
                    Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_NEAREST);
                }
                else
                {
                    Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
                    Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_LINEAR);
                }

                // Repeat wrapping tiles the image for texture coordinates outside 0 to 1.
                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_REPEAT);
                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_REPEAT);

            }
            catch
            {
                success = false;

            }

            if (!success)
                return -1;

            AddTexture(tex, texs[0]);

            return texs[0];
        }

        /// <summary>
        /// Works like TextureToGL but uploads level 0 only and always samples nearest. It shares
        /// the same cache, so a texture already cached by either method returns that existing name.
        /// </summary>
        public int NormalMapToGL(ITexture tex)
        {
            if (tex == null)
                return -1;

            if (tex.Pixels == null)
                return -1;

            int texID = FindTexture(tex);
            if (texID >= 0)
                return texID;

            int[] texs = new int[1];
            texs[0] = 0;

            bool success = true;

            try
            {
                Gl.glEnable(Gl.GL_TEXTURE_2D);

                // create a new texture id
                Gl.glGenTextures(1, texs);
                Gl.glBindTexture(Gl.GL_TEXTURE_2D, texs[0]);

                // Only level 0 is uploaded. Because the min filter below is GL_NEAREST, the
                // texture is complete without mipmap levels.
                Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, 4, tex.Width, tex.Height, 0, Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE, (object)tex.Pixels);

                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_NEAREST);
                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_NEAREST);

                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_REPEAT);
                Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_REPEAT);

            }
            catch
            {
                success = false;

            }

            if (!success)
                return -1;

            AddTexture(tex, texs[0]);

            return texs[0];
        }

        /// <summary>
        /// Advance this once per frame so the lastFrame stamps and the 200-frame expiry count real
        /// frames.
        /// </summary>
        public void NextFrame()
        {
            ++currentFrame;
            Validate();
        }

    }
}
