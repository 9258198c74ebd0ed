/*
 * Renders a scene graph into a 32-bit ARGB pixel buffer by ray tracing, splitting the requested
 * rectangle into 32-pixel tiles that worker threads pull from a mutex-guarded counter. Render
 * first precomputes camera vectors and anti-aliasing offsets (PrepareCamera), flattens the scene's
 * lights into RenderLight records (PrepareScene) and compiles the triangle accelerator. It then
 * starts one worker per processor and polls progress on the calling thread until all tiles are
 * handed out. Each worker traces its pixels through RenderPixel and the recursive RenderRecursive,
 * which handles refraction, reflection, emission, ambient occlusion and per-light shading with
 * shadow rays, reusing per-thread buffers indexed by recursion level. Workers share the pixel
 * buffer, the light and camera data and the per-thread random generators; each GetNextTile call
 * also copies the whole buffer to the window when one is set, and Target turns the finished buffer
 * into a Bitmap on first access.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Renderer;
using Brivelin.Preview;

namespace App.Rendering
{
    /// <summary>
    /// Multi-threaded ray tracing implementation of the IRendererImage interface.
    /// </summary>
    internal class RayTraceRenderer : DefaultRenderer, IRendererImage, IRenderer
    {
        #region Nested types

        /// <summary>
        /// Simple struct containing texel positions of
        /// a render tile.
        /// </summary>
        private struct RenderTile
        {
            /// <summary>
            /// Screen position of the leftmost texel of
            /// this tile.
            /// </summary>
            public int x1;
            /// <summary>
            /// Screen position of the topmost texel of
            /// this tile.
            /// </summary>
            public int y1;
            /// <summary>
            /// Screen position of the rightmost texel of
            /// this tile.
            /// </summary>
            public int x2;
            /// <summary>
            /// Screen position of the bottommost texel of
            /// this tile.
            /// </summary>
            public int y2;
        }

        /// <summary>
        /// A simple struct to speed up light access
        /// during rendering.
        /// </summary>
        private struct RenderLight
        {
            /// <summary>
            /// The number of samples to be taken for
            /// this light's influence. For point/spot lights,
            /// this will be one.
            /// </summary>
            public int samples;
            /// <summary>
            /// The world space position of this light.
            /// </summary>
            public Vector3 position;
            /// <summary>
            /// The world space direction of this light.
            /// </summary>
            public Vector3 direction;
            /// <summary>
            /// The color of this light, premultiplied with
            /// its intensity value.
            /// </summary>
            public Color4 color;
            /// <summary>
            /// Set to true if this light casts shadows.
            /// </summary>
            public bool castsShadows;
            /// <summary>
            /// The constant attenuation value of this light,
            /// can be 0 if the light doesn't have a position.
            /// </summary>
            public double constantAttenuation;
            /// <summary>
            /// The linear attenuation value of this light,
            /// can be 0 if the light doesn't have a position.
            /// </summary>
            public double linearAttenuation;
            /// <summary>
            /// The quadratic attenuation value of this light,
            /// can be 0 if the light doesn't have a position.
            /// </summary>
            public double quadraticAttenuation;
            /// <summary>
            /// Spot light minimum cutoff angle value, can be 0
            /// if this light doesn't have a direction.
            /// </summary>
            public double amin;
            /// <summary>
            /// Spot light maximum cutoff angle value, can be 0
            /// if this light doesn't have a direction.
            /// </summary>
            public double amax;
            /// <summary>
            /// Spot light fast cutoff angle factor value, can be 0
            /// if this light doesn't have a direction.
            /// </summary>
            public double adiv;
            /// <summary>
            /// True if the light should have smooth shadows.
            /// </summary>
            public bool castsSmoothShadows;
            /// <summary>
            /// Only used when smooth shadows are enabled, the radius
            /// of the light used for soft shadow sampling.
            /// </summary>
            public double radius;
            /// <summary>
            /// Only used when smooth shadows are enabled, the shadow
            /// sample count for soft shadows of this light.
            /// </summary>
            public int shadowSamples;
        }

        /// <summary>
        /// A helper class to track transparent objects inside other
        /// transparent or reflective objects.
        /// </summary>
        private class RefractionStack
        {
            /// <summary>
            /// Object IDs of the media the ray is currently inside; slot 0 holds the sentinel -1
            /// for the surrounding space, and real entries occupy slots 1 through maxIndex.
            /// </summary>
            private int[] objIDs;
            /// <summary>
            /// Refraction indices parallel to objIDs; slot 0 holds 1.0, the index GetTop returns
            /// when the ray is inside no recorded object.
            /// </summary>
            private double[] iors;
            /// <summary>
            /// Index of the innermost entry; 0 means only the sentinel is present.
            /// </summary>
            private int maxIndex;

            /// <summary>
            /// The arrays are fixed at 512 slots. RenderPixel resets the stack before every sample
            /// and RenderRecursive pushes at most once per level, stopping at MaxTraceLevel, so one
            /// sample adds no more than six entries.
            /// </summary>
            public RefractionStack()
            {
                objIDs = new int[512];
                iors = new double[512];

                objIDs[0] = -1;
                iors[0] = 1.0;
                maxIndex = 0;
            }

            /// <summary>
            /// Only the count is rewound; Push pre-increments and so never writes slot 0, which
            /// keeps the sentinel intact across every reset.
            /// </summary>
            public void Reset()
            {
                maxIndex = 0;
            }

            /// <summary>
            /// Scans from slot 0, so the sentinel is checked but never matches a real object ID.
            /// The entry at maxIndex itself is included, so the innermost medium is reported as
            /// containing the ray too.
            /// </summary>
            public bool Contains(int objID)
            {
                for (int i = 0; i <= maxIndex; i++)
                    if (objIDs[i] == objID)
                        return true;
                return false;
            }

            /// <summary>
            /// Returns the refraction index of the innermost medium, or 1.0 from the sentinel when
            /// no object is recorded.
            /// </summary>
            public double GetTop()
            {
                return iors[maxIndex];
            }

            /// <summary>
            /// Pre-increments so slot 0 stays the sentinel; capacity relies on the per-sample limit
            /// described at the constructor.
            /// </summary>
            public void Push(int objID, double ior)
            {
                ++maxIndex;
                objIDs[maxIndex] = objID;
                iors[maxIndex] = ior;
            }

            /// <summary>
            /// The common case pops the innermost entry. Otherwise the entry is searched among the
            /// inner slots and the entries above it slide down one place, keeping nesting order; an
            /// ID that isn't found leaves the stack unchanged.
            /// </summary>
            public void Remove(int objID)
            {
                if (objIDs[maxIndex] == objID)
                {
                    --maxIndex;
                }
                else
                {

                    int index = -1;
                    // Starts at 1 to skip the sentinel and stops before maxIndex because the top
                    // was already compared above.
                    for (int i = 1; i < maxIndex; i++)
                    {
                        if (objIDs[i] == objID)
                        {
                            index = i;
                            break;
                        }
                    }

                    if (index < 0)
                        return;

                    // Example: IDs [-1, 7, 9, 12] with maxIndex 3, removing 9: index is 2, slot 2
                    // takes 12, maxIndex becomes 2, leaving [-1, 7, 12].
                    for (int i = index; i < maxIndex; i++)
                    {
                        objIDs[i] = objIDs[i + 1];
                        iors[i] = iors[i + 1];
                    }

                    --maxIndex;
                }
            }
        }

        /// <summary>
        /// Rendering thread state class.
        /// </summary>
        private class RenderWorker
        {
            /// <summary>
            /// Each worker owns its temporaries, so threads never share rays, colors, shadow caches
            /// or refraction stacks while tracing.
            /// </summary>
            private RayTraceRenderer renderer;
            /// <summary>
            /// Passed through to the accelerator queries and used to pick
            /// randomGenerators[threadID].
            /// </summary>
            private int threadID = -1;
            private Ray tempRay = new Ray();
            private Color4 tempColor = new Color4();
            private Color4[] tempColorBuf;
            private Ray[] tempRayBuf;
            private int[] smoothBuffer;
            private RefractionStack refStack;
            /// <summary>
            /// Class constructor.
            /// </summary>
            /// <param name="renderer">The renderer this worker renders for.</param>
            /// <param name="threadID">The index of this worker.</param>
            public RenderWorker(RayTraceRenderer renderer, int threadID)
            {
                this.threadID = threadID;
                this.renderer = renderer;
                // Seven entries: RenderRecursive uses index level for levels 0 through 5 and
                // returns at level 6 before touching its buffers, which leaves index 6 free for
                // RenderPixel's per-sample color.
                tempColorBuf = new Color4[7];
                tempRayBuf = new Ray[7];
                for (int i = 0; i <= 6; i++)
                {
                    tempColorBuf[i] = new Color4();
                    tempRayBuf[i] = new Ray();
                }
                // Holds, per render light, the index of the triangle that last blocked a shadow
                // ray in this thread, or -1. It is sized from renderLightCount, so workers must be
                // built after PrepareScene has run.
                smoothBuffer = new int[renderer.renderLightCount];
                for (int i = 0; i < renderer.renderLightCount; i++)
                    smoothBuffer[i] = -1;
                refStack = new RefractionStack();
            }

            /// <summary>
            /// The thread's main function.
            /// </summary>
            public void ThreadProc()
            {
                int renderTileIndex;
                int x, y;

                // GetNextTile hands out tiles under the mutex, so each tile is rendered by exactly
                // one worker; the loop ends when none remain or when the wait loop in Render
                // pushes the index to the end.
                while (renderer.GetNextTile(out renderTileIndex))
                {
                    RenderTile currentTile = renderer.resultTiles[renderTileIndex];

                    // Tile bounds are exclusive at x2 and y2, matching how Render builds them.
                    for (y = currentTile.y1; y < currentTile.y2; y++)
                    {
                        for (x = currentTile.x1; x < currentTile.x2; x++)
                        {
                            renderer.RenderPixel(x, y, tempRay, tempColor, tempColorBuf, tempRayBuf, smoothBuffer, threadID, refStack);
                            // Abort is checked after every pixel, so a request stops the worker
                            // within one pixel rather than at the end of its tile.
                            if (renderer.renderAbort == true)
                                return;
                        }
                    }
                }
            }
        }

        #endregion
        #region Constants

        /// <summary>
        /// Minimum differential between a rendered
        /// sample's position and the rendering point.
        /// </summary>
        private const double DifferentialMin = 0.0005;
        /// <summary>
        /// Maximum ray recursion depth.
        /// </summary>
        private const int MaxTraceLevel = 6;
        /// <summary>
        /// Edge length of a single render tile in pixels.
        /// </summary>
        private const int tileSize = 32;
        /// <summary>
        /// Raster operation used to copy the pixel buffer to the window.
        /// </summary>
        private const int SrcCopy = 0x00CC0020;

        #endregion
        #region Variables

        /// <summary>
        /// The latest progress event callback. Used when
        /// accessing is thread safe.
        /// </summary>
        private ProgressEventFunc progressFunc;

        /// <summary>
        /// Internal rendering abort flag.
        /// </summary>
        private bool renderAbort;
        /// <summary>
        /// Internal rendering state flag.
        /// Used when the render is in progress.
        /// </summary>
        private bool rendering;
        /// <summary>
        /// Priority of the rendering threads.
        /// </summary>
        private ThreadPriority threadPriority = ThreadPriority.Normal;
        /// <summary>
        /// The rendering mutex used to synchronize access
        /// to the shared rendering state variables.
        /// </summary>
        private Mutex renderMutex;

        //Configuration and optional rendering algorithm variables.
        /// <summary>
        /// The number of ambient occlusion samples.
        /// More is better, but slower.
        /// </summary>
        private int ambOccSamples = 10;
        /// <summary>
        /// Ambient occlusion intensity.
        /// </summary>
        private double ambOccIntensity = 1.0;
        /// <summary>
        /// Max distance for shadowing rays when
        /// ambient occlusion shadowing is used.
        /// </summary>
        private double ambOccMaxDistance = 1e30;
        /// <summary>
        /// Number of gradient samples when using environment lighting.
        /// </summary>
        private int envLightSamples = 20;
        /// <summary>
        /// Environment light intensity factor.
        /// </summary>
        private double envLightIntensity = 3.0;
        /// <summary>
        /// Copied into the environment light's castsShadows field by PrepareScene.
        /// </summary>
        private bool envLightShadows = true;
        /// <summary>
        /// Environment lighting flag as set by the caller.
        /// </summary>
        private bool envLighting;
        /// <summary>
        /// The current anti-aliasing mode.
        /// </summary>
        private AntialiasMode aaMode = AntialiasMode.None;
        /// <summary>
        /// The anti-aliasing mode captured for the current rendering.
        /// </summary>
        private int aaLevel;
        /// <summary>
        /// The current RGB32 render target that will be saved
        /// and accessible as a GDI bitmap once
        /// the render process is complete.
        /// </summary>
        private Bitmap resultImage;

        /// <summary>
        /// Random number generators, one per rendering thread.
        /// </summary>
        private MersenneRandom[] randomGenerators;
        /// <summary>
        /// The current number of render tiles this rendering
        /// is divided into.
        /// </summary>
        private int renderTileCount;
        /// <summary>
        /// The render tile data for this rendering.
        /// </summary>
        private RenderTile[] resultTiles;
        /// <summary>
        /// The current current index into
        /// the render tile data array.
        /// </summary>
        private int renderTileIndex;

        /// <summary>
        /// Pixel buffer of the current rendering.
        /// </summary>
        private int[] imageDataInt;
        /// <summary>
        /// Row length of the pixel buffer.
        /// </summary>
        private int imageWidth;

        /// <summary>
        /// Renders a spherical panorama instead of a perspective view.
        /// </summary>
        private bool panorama;

        //Rendering factors.
        /// <summary>
        /// These vector are used to calculate a
        /// sample position in 3D space.
        /// </summary>
        private Vector3 renderOrigin, renderRight, renderUp, renderDirection;

        /// <summary>
        /// Angle per pixel used for panorama rendering.
        /// </summary>
        private double panFovUp, panFovHor;

        /// <summary>
        /// Determines the x/y offsets into the pixel
        /// used to calculate anti-aliased results.
        /// </summary>
        private Vector2[] aaOffsets;

        //Information about single scene objects:
        /// <summary>
        /// Max ambient light contribution
        /// shared by lights and envmaps.
        /// </summary>
        private double ambientMax;
        /// <summary>
        /// Flattened lights built by PrepareScene; when environment lighting is active the
        /// environment light sits at index 0 with neither position nor direction set.
        /// </summary>
        private RenderLight[] renderLights;
        /// <summary>
        /// Length of renderLights, including the environment light slot; it also sizes each
        /// worker's smoothBuffer.
        /// </summary>
        private int renderLightCount;
        /// <summary>
        /// Sum of LightColor times AmbientIntensity over enabled lights that have ambient;
        /// multiplied with the diffuse color in the ambient step.
        /// </summary>
        private Color4 globalAmbient;
        /// <summary>
        /// True only when environment lighting is switched on, the background mode is ImageEnvMap
        /// and a background image exists; it adds the environment light and turns off the early
        /// anti-aliasing exit.
        /// </summary>
        private bool envRendering;

        //Acceleration structures:
        private TriRayAccelerator theAccel;

        /// <summary>
        /// Bitmap header used to copy the pixel buffer to the window.
        /// </summary>
        private Gdi32Api.BITMAPINFO bitmapIDT;

        /// <summary>
        /// Overrides the smooth shadow sample count of the lights
        /// when positive.
        /// </summary>
        private int shadowSampleCount = -1;

        /// <summary>
        /// Randomized Mersenne Twister implementation.
        /// </summary>
        private class MersenneRandom
        {
            #region Constants
            private const int SIZE = 624;
            private const int PERIOD = 397;
            private const int DIFF = SIZE - PERIOD;
            private const uint TOP_BIT = 0x80000000;
            private const uint LOW_MASK = 0x7fffffff;
            private const uint MATRIX_A = 0x9908b0df;
            private const uint TEMPERING_MASK_B = 0x9d2c5680;
            private const uint TEMPERING_MASK_C = 0xefc60000;

            /// <summary>
            /// Holds the two XOR terms selected by a value's lowest bit, so the twist step picks
            /// one by indexing instead of branching.
            /// </summary>
            private uint[] magic01;
            private uint[] mt;
            /// <summary>
            /// Next table entry to temper; reaching SIZE makes rand regenerate the whole table
            /// first.
            /// </summary>
            private int mt_index;
            #endregion
            #region Constructors
            /// <summary>
            /// The table is filled from the seed with a multiply-by-69069 sequence, then every
            /// entry but the first is XORed with values of a second evolving sequence started at
            /// 373737. The while loop ends with mt_index equal to SIZE, so the first rand call
            /// regenerates the table before returning a value.
            /// </summary>
            public MersenneRandom(uint seed)
            {
                mt = new uint[SIZE];
                magic01 = new uint[2];
                magic01[1] = MATRIX_A;

                uint set1 = 373737;
                mt[0] = seed & 0xFFFFFFFF;

                for (mt_index = 1; mt_index < SIZE; mt_index++)
                {
                    mt[mt_index] = (69069 * mt[mt_index - 1]) & 0xFFFFFFFF;
                }

                mt_index = 1;
                while (mt_index < SIZE)
                {
                    mt[mt_index] ^= set1;
                    set1 = (set1 * 5531) + 81547;
                    set1 ^= (set1 >> 9) ^ (set1 << 19);
                    mt_index += 1;
                }
            }
            #endregion
            #region Utility functions
            /// <summary>
            /// Each call consumes one table entry; after SIZE calls the table is regenerated in
            /// place, and the result lies from 0 up to just below 1.
            /// </summary>
            public double rand()
            {
                uint y;
                int i;

                if (mt_index >= SIZE)
                {

                    // The first loop combines entry i with i + 1 and mixes in the entry PERIOD
                    // ahead; the second wraps that reference back to the start through PERIOD -
                    // SIZE; the last entry pairs with entry 0.
                    for (i = 0; i < DIFF; i++)
                    {
                        y = (mt[i] & TOP_BIT) | (mt[i + 1] & LOW_MASK);
                        mt[i] = mt[i + PERIOD] ^ (y >> 1) ^ magic01[y & 0x1];
                    }
                    for (; i < SIZE - 1; i++)
                    {
                        y = (mt[i] & TOP_BIT) | (mt[i + 1] & LOW_MASK);
                        mt[i] = mt[i + (PERIOD - SIZE)] ^ (y >> 1) ^ magic01[y & 0x1];
                    }
                    y = (mt[SIZE - 1] & TOP_BIT) | (mt[0] & LOW_MASK);
                    mt[SIZE - 1] = mt[PERIOD - 1] ^ (y >> 1) ^ magic01[y & 0x1];

                    mt_index = 0;
                }

                // Tempering shifts and masks spread the bits of the stored entry before it is
                // scaled.
                y = mt[mt_index++];
                y ^= (y >> 11);
                y ^= (y << 7) & TEMPERING_MASK_B;
                y ^= (y << 15) & TEMPERING_MASK_C;
                y ^= (y >> 18);
                // The factor scales the tempered 32-bit value into a fraction below 1; a stored 0
                // maps to 0.
                return (double)y * 2.3283064370807974e-10;
            }

            /// <summary>
            /// Maps rand's 0..1 range onto -1..1, e.g. 0.25 becomes -0.5; used for rejection
            /// sampling of directions and disk points.
            /// </summary>
            public double rand2()
            {
                return (rand() - 0.5) * 2.0;
            }
            #endregion
        }

        /// <summary>
        /// Read per hit in RenderRecursive and in RenderPixel, where it also turns off the early
        /// anti-aliasing exit.
        /// </summary>
        private bool aoEnabled;
        /// <summary>
        /// Backing field of SmoothShadows; PrepareScene gives lights smooth shadows only while it
        /// is true.
        /// </summary>
        private bool customShadowQuality;
        /// <summary>
        /// Chooses between darkening the diffuse color by occlusion before adding ambient and
        /// adding an unoccluded-fraction term instead.
        /// </summary>
        private bool aoShadowing;
        #endregion
        #region Constructors
        public RayTraceRenderer(IRendererFactory creator)
            : base(creator)
        {
        }
        #endregion
        #region System overrides

        /// <summary>
        /// Resize the render worker resources.
        /// </summary>
        /// <param name="width">New width value.</param>
        /// <param name="height">New height value.</param>
        public override void Resize(int width, int height)
        {
            // Ignored while rendering because the workers write into a pixel buffer sized from
            // Width and Height when Render started.
            if (rendering == true)
                return;
            base.Resize(width, height);
        }

        #endregion
        #region Public overrides
        /// <summary>
        /// Renders the full viewport. Exceptions from the render are swallowed and only clear the
        /// rendering flag, so later renders are not blocked.
        /// </summary>
        public override void Render(ISceneGraph theScene, ICameraNode theCamera)
        {
            try
            {
                Render(theScene, theCamera, 0, 0, Width, Height, null);
            }
            catch
            {
                rendering = false;
            }
            finally
            {
                // Runs after every render, successful or not.
                m_Control87.Set64();
            }
        }

        /// <summary>
        /// Synchronous: returns after all workers have joined. The rendering flag blocks re-entry
        /// and Resize while it runs, which matters because Application.DoEvents in the wait loop
        /// can dispatch UI events that call back in.
        /// </summary>
        public unsafe void Render(ISceneGraph theScene, ICameraNode theCamera, int x1, int y1, int x2, int y2, Bitmap initImage)
        {
            if (rendering == true)
                return;
            rendering = true;

            // An empty or inverted rectangle ends the call before any other state is touched,
            // clearing the flag it just set.
            if (x2 <= x1 || y2 <= y1)
            {
                rendering = false;
                return;
            }

            // Clamping follows the emptiness check and limits the rectangle to the viewport.
            if (x1 < 0)
                x1 = 0;
            if (x2 > Width)
                x2 = Width;
            if (y1 < 0)
                y1 = 0;
            if (y2 > Height)
                y2 = Height;

            //Prepare scene.
            base.Render(theScene, theCamera);

            // Row stride for the buffer index in RenderPixel, fixed for this render.
            imageWidth = Width;
            // One worker thread and one random generator per logical processor.
            int numProcs = System.Environment.ProcessorCount;

            // Drops the bitmap cached by Target so the next access rebuilds it from the new
            // buffer.
            if (resultImage != null)
                resultImage.Dispose();
            resultImage = null;

            //Prepare bitmap structs.
            bitmapIDT.biSize = 40;
            // Header describing imageDataInt to StretchDIBits in GetNextTile: 32 bits per pixel,
            // uncompressed.
            bitmapIDT.biWidth = Width;
            // A negative height makes the bitmap top-down, so row 0 of imageDataInt is drawn at
            // the top of the window.
            bitmapIDT.biHeight = -Height;
            bitmapIDT.biPlanes = 1;
            bitmapIDT.biBitCount = 32;
            bitmapIDT.biCompression = 0;
            bitmapIDT.biSizeImage = 0;
            bitmapIDT.biXPelsPerMeter = 0;
            bitmapIDT.biYPelsPerMeter = 0;
            bitmapIDT.biClrUsed = 0;
            bitmapIDT.biClrImportant = 0;
            bitmapIDT.colors = 0;
            // A fresh buffer for every render; pixels outside the rectangle stay zero unless
            // initImage supplies them.
            imageDataInt = new int[Width * Height];

            //Extract initial values from initImage.
            if (initImage != null && initImage.Width == Width && initImage.Height == Height)
            {
                // Only an image of exactly matching size is copied, read as 32-bit ARGB in row
                // order, the same layout RenderPixel writes, so a partial render keeps the
                // surrounding pixels of that image.
                Rectangle rect = new Rectangle(0, 0, Width, Height);
                BitmapData bitmapData = initImage.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                int t = bitmapData.Height * bitmapData.Width;
                IntPtr src0 = bitmapData.Scan0;
                int* src = (int*)src0;
                for (int i = 0; i < t; i++, src += 1)
                    imageDataInt[i] = *src;
                initImage.UnlockBits(bitmapData);
            }

            // The argument object is allocated only when a progress handler exists and is reused
            // for every callback of this render.
            RenderProgressEventArgs args = null;
            if (progressFunc != null)
                args = new RenderProgressEventArgs();

            //Prepare the random generators of the rendering threads.
            randomGenerators = new MersenneRandom[numProcs];
            // Every generator gets the same seed 4711, so all threads draw identical random
            // sequences.
            for (int i = 0; i < numProcs; i++)
                randomGenerators[i] = new MersenneRandom(4711);

            // Camera vectors and anti-aliasing offsets must be ready before workers start, and
            // PrepareScene must run before the workers are built because each sizes its
            // smoothBuffer from renderLightCount.
            PrepareCamera(theCamera);
            PrepareScene(theScene);

            // A new accelerator is compiled from the drawable objects for every render and cleared
            // at the end; numProcs is passed along, matching the number of thread IDs used in its
            // queries.
            theAccel = new TriRayAccelerator();
            theAccel.Compile(theScene.DrawableObjects, numProcs);

            // Shared counter of the next tile to hand out, advanced in GetNextTile and by the
            // abort path below.
            renderTileIndex = 0;
            /**
            * Divide the image into tiles for threading,
            * this allows multi-processor machines to render
            * faster.
            */
            int xterm = (x2 - x1) / tileSize;
            // Rounds the column count up. Example: a 100-pixel-wide rectangle gives 100 / 32 = 3,
            // and 3 * 32 = 96 < 100, so four columns, the last spanning 96..100 relative to x1.
            if (xterm * tileSize < (x2 - x1))
                xterm++;
            int yterm = (y2 - y1) / tileSize;
            if (yterm * tileSize < (y2 - y1))
                yterm++;
            // Example: a 640 by 480 rectangle gives 20 columns by 15 rows, 300 tiles.
            renderTileCount = xterm * yterm;
            resultTiles = new RenderTile[renderTileCount];
            int ry = y1;
            int index = 0;
            // Tiles are laid out row by row from the top-left, so workers consume them in reading
            // order and the window fills from the top.
            for (; ry < y2; ry += tileSize)
            {
                for (int rx = x1; rx < x2; rx += tileSize)
                {
                    //subdivide current tile
                    resultTiles[index] = new RenderTile();
                    resultTiles[index].x1 = rx;
                    resultTiles[index].y1 = ry;
                    resultTiles[index].x2 = rx + tileSize;
                    resultTiles[index].y2 = ry + tileSize;
                    // Edge tiles are clipped to the rectangle, so their width and height can be
                    // below tileSize.
                    if (resultTiles[index].x2 > x2)
                        resultTiles[index].x2 = x2;
                    if (resultTiles[index].y2 > y2)
                        resultTiles[index].y2 = y2;
                    index++;
                }
            }

            // Cleared before workers start so a request left from a previous render doesn't stop
            // this one at its first pixel.
            renderAbort = false;
            // Created once and reused by later renders.
            if (renderMutex == null)
                renderMutex = new Mutex(false);

            //Start rendering threads.
            RenderWorker[] workers = new RenderWorker[numProcs];
            Thread[] threadList = new Thread[numProcs];
            for (int i = 0; i < numProcs; i++)
            {
                workers[i] = new RenderWorker(this, i);
                threadList[i] = new Thread(new ThreadStart(workers[i].ThreadProc));
                threadList[i].Priority = threadPriority;
                // Priority is read here, so a change to Priority during a render affects only the
                // next one.
                threadList[i].Start();
            }

            //Wait for rendering threads.
            while (renderTileIndex < renderTileCount && renderAbort == false)
            {
                // Keeps the calling thread's UI responsive and lets it take an abort request,
                // since this thread stays here until all tiles are handed out.
                Application.DoEvents();
                if (progressFunc != null)
                {
                    args.Abort = false;
                    // Progress counts tiles handed out, not finished: with 300 tiles and the index
                    // at 150 it reports 50, while up to one tile per worker may still be in
                    // flight.
                    args.Progress = (((double)renderTileIndex / (double)renderTileCount) * 100.0);
                    progressFunc(this, args);
                    // An abort from the handler or from AbortRendering pushes the tile index to
                    // the end so GetNextTile returns false to every worker; the flag also makes
                    // workers leave their current tile after the next pixel.
                    if (args.Abort == true || renderAbort == true)
                    {
                        renderTileIndex = renderTileCount;
                        renderAbort = true;
                        break;
                    }
                }
                // Polls five times a second, sleeping in between instead of waiting on the
                // workers.
                Thread.Sleep(200);
            }

            //Wait for threads to terminate.
            for (int i = 0; i < numProcs; i++)
            {
                // Waits for workers to finish or abandon their in-flight tiles, so no thread
                // writes the buffer after Render returns.
                threadList[i].Join();
            }

            // Final report after all workers have stopped; on a completed render the index equals
            // the tile count, so it reports 100.
            if (progressFunc != null)
            {
                args.Abort = false;
                args.Progress = (((double)renderTileIndex / (double)renderTileCount) * 100.0);
                progressFunc(this, args);
            }

            // Cleared before the accelerator is released, so Resize and a new Render are accepted
            // from here on.
            rendering = false;

            //Release internal resources.
            theAccel.Clear();
        }

        /// <summary>
        /// Returns null for a missing scene or camera or a zero size instead of throwing.
        /// </summary>
        public override Bitmap RenderToImage(ISceneGraph theScene, ICameraNode theCamera, int imageWidth, int imageHeight)
        {
            if (theScene == null || theCamera == null || imageWidth == 0 || imageHeight == 0)
                return null;

            // The viewport is resized to the requested image, rendered and restored; Target is
            // read in between because its bitmap is built with the current Width and Height.
            int oldWidth = Width;
            int oldHeight = Height;
            Resize(imageWidth, imageHeight);
            Render(theScene, theCamera);
            // Copies the bitmap so the returned image stays valid after the next render disposes
            // resultImage.
            Bitmap image = new Bitmap(Target);
            Resize(oldWidth, oldHeight);
            return image;
        }

        #endregion
        #region Rendering internals

        /// <summary>
        /// Interface function to the antialiasing trigger. Can be set at any
        /// time.
        /// </summary>
        public virtual AntialiasMode AAMode
        {
            get
            {
                return aaMode;
            }
            set
            {
                aaMode = value;
            }
        }

        /// <summary>
        /// Output bitmap interface.
        /// </summary>
        public virtual unsafe Bitmap Target
        {
            get
            {

                // Built lazily on first access after a render and cached until Render disposes it.
                if (resultImage == null)
                {
                    // Thrown when no render has produced a buffer yet.
                    if (imageDataInt == null)
                        throw new BaseInvalidOperationException("Trying to access the bitmap without rendering");

                    resultImage = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
                    Rectangle rect = new Rectangle(0, 0, Width, Height);
                    BitmapData bitmapData = resultImage.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                    int t = bitmapData.Height * bitmapData.Width;
                    IntPtr src0 = bitmapData.Scan0;
                    uint* src = (uint*)src0;
                    // Copies word by word; at 32 bits per pixel the locked rows are packed without
                    // padding, so one flat index covers both buffers.
                    for (int i = 0; i < t; i++, src += 1)
                        *src = (uint)imageDataInt[i];
                    resultImage.UnlockBits(bitmapData);
                }
                return resultImage;
            }
        }



        /// <summary>
        /// Ambient occlusion flag.
        /// </summary>
        public virtual bool AmbientOcclusion
        {
            get
            {
                return aoEnabled;
            }
            set
            {
                aoEnabled = value;
            }
        }

        /// <summary>
        /// Ambient occlusion intensity factor.
        /// </summary>
        public virtual double AmbientOcclusionIntensity
        {
            get
            {
                return ambOccIntensity;
            }
            set
            {
                ambOccIntensity = value;
            }
        }

        /// <summary>
        /// Ambient occlusion shadowing flag.
        /// </summary>
        public virtual bool AmbientOcclusionShadowing
        {
            get
            {
                return aoShadowing;
            }
            set
            {
                aoShadowing = value;
            }
        }
        /// <summary>
        /// Maximum ray distance for ambient occlusion shadowing.
        /// </summary>
        public virtual double AmbientOcclusionDistance
        {
            get
            {
                return ambOccMaxDistance;
            }
            set
            {
                ambOccMaxDistance = value;
            }
        }

        /// <summary>
        /// Ambient ocllusion sample count.
        /// </summary>
        public virtual int AmbientOcclusionSamples
        {
            get
            {
                return ambOccSamples;
            }
            set
            {
                ambOccSamples = value;
            }
        }

        /// <summary>
        /// Environment light flag.
        /// </summary>
        public virtual bool EnvironmentLighting
        {
            get
            {
                return envLighting;
            }
            set
            {
                envLighting = value;
            }
        }

        /// <summary>
        /// Environment light sample count.
        /// </summary>
        public virtual int EnvironmentLightingSamples
        {
            get
            {
                return envLightSamples;
            }
            set
            {
                envLightSamples = value;
            }
        }

        /// <summary>
        /// Environment light intensity factor.
        /// </summary>
        public virtual double EnvironmentLightingIntensity
        {
            get
            {
                return envLightIntensity;
            }
            set
            {
                envLightIntensity = value;
            }
        }

        /// <summary>
        /// Environment light shadow flag.
        /// </summary>
        public virtual bool EnvironmentLightingShadows
        {
            get
            {
                return envLightShadows;
            }
            set
            {
                envLightShadows = value;
            }
        }

        /// <summary>
        /// Priority given to worker threads when the next Render starts them.
        /// </summary>
        public virtual ThreadPriority Priority
        {
            get
            {
                return threadPriority;
            }
            set
            {
                threadPriority = value;
            }
        }

        /// <summary>
        /// Read by PrepareCamera at the start of a render and by shotTexel for every sample;
        /// switches from the perspective grid to a full sphere of directions.
        /// </summary>
        public virtual bool Panorama
        {
            get
            {
                return panorama;
            }
            set
            {
                panorama = value;
            }
        }

        /// <summary>
        /// Read in PrepareScene: while false, no light gets smooth shadows regardless of its own
        /// settings.
        /// </summary>
        public virtual bool SmoothShadows
        {
            get
            {
                return customShadowQuality;
            }
            set
            {
                customShadowQuality = value;
            }
        }

        /// <summary>
        /// Positive values override every light's ShadowSamples in PrepareScene; zero or negative
        /// leave each light's own count.
        /// </summary>
        public virtual int ShadowSampleCount
        {
            get
            {
                return shadowSampleCount;
            }
            set
            {
                shadowSampleCount = value;
            }
        }

        /// <summary>
        /// Requests the current rendering to stop.
        /// </summary>
        public virtual void AbortRendering()
        {
            // Only sets the flag; workers stop after their current pixel and the wait loop in
            // Render exits on its next poll.
            renderAbort = true;
        }

        /// <summary>
        /// Progress notification event.
        /// </summary>
        public event ProgressEventFunc ProgressAbort
        {
            add
            {
                // Lock-free subscription: the combined delegate is stored only if progressFunc
                // still holds the snapshot; otherwise the loop retries with the value another
                // thread stored meanwhile.
                ProgressEventFunc current = progressFunc;
                ProgressEventFunc snapshot;

                do
                {
                    snapshot = current;
                    ProgressEventFunc comparand = (ProgressEventFunc)Delegate.Combine(snapshot, value);
                    current = Interlocked.CompareExchange(ref progressFunc, comparand, snapshot);
                }
                while (current != snapshot);
            }
            remove
            {
                // Same retry pattern as add, removing the handler from the latest delegate.
                ProgressEventFunc current = progressFunc;
                ProgressEventFunc snapshot;

                do
                {
                    snapshot = current;
                    ProgressEventFunc comparand = (ProgressEventFunc)Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange(ref progressFunc, comparand, snapshot);
                }
                while (current != snapshot);
            }
        }

        /// <summary>
        /// Get a new render tile that has not been rendered yet, will
        /// return false when all tiles are complete.
        /// </summary>
        /// <param name="index">The new tile index (if available).</param>
        /// <returns>True on success, false otherwise.</returns>
        private bool GetNextTile(out int index)
        {
            // Left at -1 when no tile remains.
            index = -1;
            // The mutex serializes both the tile counter and the window copy.
            renderMutex.WaitOne();

            if (Window != IntPtr.Zero)
            {
                IntPtr windowDC = User32Api.GetDC(Window);
                // Copies the whole pixel buffer to the window on each tile request, so the picture
                // updates progressively as tiles complete.
                Gdi32Api.StretchDIBits(windowDC, 0, 0, Width, Height, 0, 0, Width, Height, imageDataInt, ref bitmapIDT, 0, SrcCopy);
                User32Api.ReleaseDC(Window, windowDC);
            }

            // Example: with 300 tiles, index 299 is handed out and the counter becomes 300; the
            // next call returns false.
            if (renderTileIndex < renderTileCount)
            {
                index = renderTileIndex;
                renderTileIndex += 1;
                renderMutex.ReleaseMutex();
                return true;
            }

            // The mutex is released on both paths before returning.
            renderMutex.ReleaseMutex();
            return false;
        }

        /// <summary>
        /// Writes the color seen along a ray that hits nothing. While singlePass is true, as for
        /// camera rays and rays continuing by refraction or pass-through, image backgrounds are
        /// placed by screen position dx, dy; other rays derive coordinates from their direction,
        /// first by projecting it onto a cube face.
        /// </summary>
        private void RenderBackground(Ray ray, double dx, double dy, bool singlePass, Color4 C)
        {
            BackgroundMode bm;
            bm = BackgroundMode;

            if (bm == BackgroundMode.ColorSolid)
            {
                C.CopyValuesFrom(BackgroundColor);
                return;
            }

            double blend;
            // Gradient by the ray's z component. Above the horizon the blend goes from HighColor
            // at z = 0 to TopColor at z = 1; below it from BottomColor at z = -1 to LowColor at z
            // = 0. Example: z = 0.5 gives the midpoint of High and Top; z = -0.25 gives blend
            // 0.75, three quarters of the way from Bottom to Low.
            if (bm == BackgroundMode.GradientColors)
            {
                if (ray.direction.z > 0)
                {
                    blend = ray.direction.z;
                    C.r = HighColor.r + (TopColor.r - HighColor.r) * blend;
                    C.g = HighColor.g + (TopColor.g - HighColor.g) * blend;
                    C.b = HighColor.b + (TopColor.b - HighColor.b) * blend;
                }
                else
                {
                    blend = 1.0 + ray.direction.z;
                    C.r = BottomColor.r + (LowColor.r - BottomColor.r) * blend;
                    C.g = BottomColor.g + (LowColor.g - BottomColor.g) * blend;
                    C.b = BottomColor.b + (LowColor.b - BottomColor.b) * blend;
                }
                return;
            }

            ITexture bi;
            bi = BackgroundImage;
            // Image modes without an image fall back to the solid color.
            if (bi == null)
            {
                C.CopyValuesFrom(BackgroundColor);
                return;
            }

            double nx, ny;
            if (bm == BackgroundMode.ImageEnvMap)
            {
                // Spherical mapping. ny is the polar angle scaled to 0..1, and nx is the azimuth
                // scaled to 0..0.5, mirrored to the other half when y >= 0. This follows the
                // formula of the environment light sampling further down, so both read the same
                // texel for the same direction.
                ny = Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, ray.direction.z))) / System.Math.PI;
                nx = Math.Sin(ny * System.Math.PI);
                if (nx > 0.0)
                {
                    nx = Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, ray.direction.x / nx))) / (2.0 * System.Math.PI);
                }
                if (ray.direction.y >= 0.0)
                    nx = 1.0 - nx;

                double x1, y1;
                // Clamps to the start of the last texel; for a 512-texel-wide image the limit is 1
                // - 1/512 = 0.998046875.
                x1 = 1.0 - 1.0 / bi.Width;
                y1 = 1.0 - 1.0 / bi.Height;

                if (nx < 0)
                    nx = 0;
                if (nx > x1)
                    nx = x1;
                if (ny < 0)
                    ny = 0;
                if (ny > y1)
                    ny = y1;

                bi.GetTexel(nx, ny, true, C);
                return;
            }

            // ortho records which cube face the direction reaches; below, only whether a face was
            // found is read.
            int ortho = -1;
            double t1, t2, t;
            t1 = 0;
            t2 = 0;
            if (singlePass == false)
            {
                // Projects onto the plane at distance 100 along z; the 100 cancels, so t1 = (dy /
                // |dz| + 1) / 2, which lies in 0..1 when |dy| <= |dz|. Example: direction (0, 0,
                // 1) gives t1 = t2 = 0.5. When dz is 0 the division yields infinity, the range
                // checks fail and the next axis is tried.
                t = Math.Abs((100.0 / ray.direction.z));
                t1 = (t * ray.direction.y / 100.0 + 1.0) / 2.0;
                t2 = (t * ray.direction.x / 100.0 + 1.0) / 2.0;
                // Each face flips one or both coordinates, so the image is oriented differently
                // per face.
                if (ray.direction.z > 0 && t1 >= 0 && t1 <= 1 && t2 >= 0 && t2 <= 1)
                {
                    ortho = 4;
                    t1 = 1 - t1;
                }
                else if (ray.direction.z < 0 && t1 >= 0 && t1 <= 1 && t2 >= 0 && t2 <= 1)
                {
                    ortho = 5;
                    t1 = 1 - t1;
                    t2 = 1 - t2;
                }
                // Faces along y are tried only when the direction is not mostly along z, and faces
                // along x last.
                if (ortho < 0)
                {
                    t = Math.Abs((100.0 / ray.direction.y));
                    t1 = (t * ray.direction.x / 100.0 + 1.0) / 2.0;
                    t2 = (t * ray.direction.z / 100.0 + 1.0) / 2.0;
                    if (ray.direction.y > 0 && t1 >= 0 && t1 <= 1 && t2 >= 0 && t2 <= 1)
                    {
                        ortho = 0;
                        t2 = 1 - t2;
                    }
                    else if (ray.direction.y < 0 && t1 >= 0 && t1 <= 1 && t2 >= 0 && t2 <= 1)
                    {
                        ortho = 2;
                        t1 = 1 - t1;
                        t2 = 1 - t2;
                    }
                }
                if (ortho < 0)
                {
                    t = Math.Abs((100.0 / ray.direction.x));
                    t1 = (t * ray.direction.y / 100.0 + 1.0) / 2.0;
                    t2 = (t * ray.direction.z / 100.0 + 1.0) / 2.0;
                    if (ray.direction.x > 0 && t1 >= 0 && t1 <= 1 && t2 >= 0 && t2 <= 1)
                    {
                        ortho = 1;
                        t1 = 1 - t1;
                        t2 = 1 - t2;
                    }
                    else if (ray.direction.x < 0 && t1 >= 0 && t1 <= 1 && t2 >= 0 && t2 <= 1)
                    {
                        ortho = 3;
                        t2 = 1 - t2;
                    }
                }
            }

            // Stretch maps screen position directly: pixel 200 of an 800-wide view reads u = 0.25.
            // Rays that aren't singlePass keep the cube-face coordinates.
            if (bm == BackgroundMode.ImageStretch)
            {
                if (singlePass == true)
                {
                    t1 = dx / Width;
                    t2 = dy / Height;
                }
            }
            else if (bm == BackgroundMode.ImageCenter)
            {
                // Offset of the centered image; in an 800-wide view a 400-wide image starts at cx
                // = 200, so dx = 300 reads u = 0.25 and dx = 100 gets BackgroundColor.
                double cx = (Width - bi.Width) / 2.0,
                       cy = (Height - bi.Height) / 2.0;
                if (singlePass == true)
                {
                    if (dx < cx || dx >= cx + bi.Width)
                    {
                        C.CopyValuesFrom(BackgroundColor);
                        return;
                    }
                    else if (dy < cy || dy >= cy + bi.Height)
                    {
                        C.CopyValuesFrom(BackgroundColor);
                        return;
                    }

                    t1 = (dx - cx) / bi.Width;
                    t2 = (dy - cy) / bi.Height;
                }
                else
                {
                    // Cube-face coordinates are turned back into screen positions so the same
                    // centering applies.
                    dx = Width * t1;
                    dy = Height * t2;
                    if (dx < cx || dx >= cx + bi.Width)
                    {
                        C.CopyValuesFrom(BackgroundColor);
                        return;
                    }
                    else if (dy < cy || dy >= cy + bi.Height)
                    {
                        C.CopyValuesFrom(BackgroundColor);
                        return;
                    }

                    t1 = (dx - cx) / bi.Width;
                    t2 = (dy - cy) / bi.Height;
                }
            }
            else if (bm == BackgroundMode.ImageTile)
            {
                // Wraps the position into one tile period by adding or subtracting whole image
                // sizes. Example with offset 0 and a 100-wide image: dx = 250 becomes 150 and then
                // 50, giving u = 0.5.
                double imageOffsetX = ImageOffsetX, imageOffsetY = ImageOffsetY;
                if (singlePass == true)
                {
                    while (dx < imageOffsetX)
                        dx += bi.Width;
                    while (dx > bi.Width)
                        dx -= bi.Width;
                    while (dy < imageOffsetY)
                        dy += bi.Height;
                    while (dy > bi.Height)
                        dy -= bi.Height;

                    t1 = dx / bi.Width;
                    t2 = dy / bi.Height;
                }
                else
                {

                    dx = Width * t1;
                    dy = Height * t2;

                    while (dx < imageOffsetX)
                        dx += bi.Width;
                    while (dx > bi.Width)
                        dx -= bi.Width;
                    while (dy < imageOffsetY)
                        dy += bi.Height;
                    while (dy > bi.Height)
                        dy -= bi.Height;

                    t1 = dx / bi.Width;
                    t2 = dy / bi.Height;
                }
            }

            // All non-envmap image modes end here with the chosen t1, t2.
            bi.GetTexel(t1, t2, true, C);
        }

        /// <summary>
        /// Recursive ray tracing function.
        /// </summary>
        /// <param name="I">The incoming ray.</param>
        /// <param name="dx">Screen space x value of the sample.</param>
        /// <param name="dy">Screen space y value of the sample.</param>
        /// <param name="level">The current recursion trace level.</param>
        /// <param name="singlePass">True while the ray comes straight from the camera.</param>
        /// <param name="C">The resulting color.</param>
        /// <param name="tempColorBuf">Per level color buffers of the thread.</param>
        /// <param name="tempRayBuf">Per level ray buffers of the thread.</param>
        /// <param name="smoothBuffer">Last occluding triangle per light.</param>
        /// <param name="threadID">Index of the rendering thread.</param>
        /// <param name="current_med">The transparent objects the ray is inside of.</param>
        private void RenderRecursive(Ray I, double dx, double dy, int level, bool singlePass, Color4 C, Color4[] tempColorBuf, Ray[] tempRayBuf, int[] smoothBuffer, int threadID, RefractionStack current_med)
        {
            #region Initial setup
            /**
             * Initialize the result color.
             */
            C.Set(0, 0, 0, 1);

            /**
             * Limit the ray recursion depth.
             */
            if (level == MaxTraceLevel)
                return;

            // Per-level scratch: B receives texels and the results of recursive calls made from
            // this level, and R carries rays spawned here. Those calls run at level + 1 and so
            // never overwrite them.
            Color4 B = tempColorBuf[level];
            Ray R = tempRayBuf[level];

            TriRayAccelerator.IntersectionResult result = new TriRayAccelerator.IntersectionResult();
            bool frontfacing;
            double lnx, lny, lnz, tx, ty, tz;
            double xx, yy, zz;

            #endregion
            #region Intersection with scene
            /**
             * Intersect with scene objects.
             */
            if (theAccel.Intersection(I, ref result, threadID) == false)
            {
                // A miss returns the background, with the screen position passed through for
                // screen-mapped modes.
                RenderBackground(I, dx, dy, singlePass, C);
                return;
            }
            #endregion
            #region Intersection extra information
            /**
             * Initial intersection was found so we should compute
             * the shading normal.
             */
            frontfacing = (((result.fnrm_x * I.direction.x +
                             result.fnrm_y * I.direction.y +
                             result.fnrm_z * I.direction.z) > 0.0));

            /**
             * Invert directions correctly
             */
            if (frontfacing == true)
            {
                // frontfacing is true when the ray runs along the face normal (positive dot
                // product); the shading normal is then flipped to point back toward the ray.
                result.nrm_x = -result.nrm_x;
                result.nrm_y = -result.nrm_y;
                result.nrm_z = -result.nrm_z;
            }

            /**
             * Normal mapping.
             */
            if (result.mat.NormalMap != null)
            {
                // Texel channels 0..1 become -1..1 and are negated; x and y are scaled by
                // NormalMapGain and z is not, so a larger gain tilts the normal further.
                result.mat.NormalMap.GetTexel(result.tex_x, result.tex_y, level == 0, B);
                tx = -((B.r - 0.5) * 2.0) * result.mat.NormalMapGain;
                ty = -((B.g - 0.5) * 2.0) * result.mat.NormalMapGain;
                tz = -((B.b - 0.5) * 2.0);

                lnz = Math.Sqrt(tx * tx + ty * ty + tz * tz);

                if (lnz > double.MinValue)
                {
                    lnz = 1.0 / lnz;
                    tx *= lnz;
                    ty *= lnz;
                    tz *= lnz;

                    //Rotate the tangent space normal onto the surface normal.
                    double sinTheta = Math.Sin(Math.Acos(result.nrm_z));
                    // Rotation taking the z axis onto the shading normal. Example: with normal (0,
                    // 0, 1), sinTheta and oneMinusCos are 0, the matrix is the identity and the
                    // tangent-space normal is used unchanged.
                    double oneMinusCos = 1.0 - result.nrm_z;
                    double m00 = oneMinusCos * (result.nrm_y * result.nrm_y - 1.0) + 1.0;
                    double m01 = -(oneMinusCos * (result.nrm_y * result.nrm_x));
                    double m02 = -result.nrm_x * sinTheta;
                    double m10 = -(oneMinusCos * (result.nrm_y * result.nrm_x));
                    double m11 = oneMinusCos * (result.nrm_x * result.nrm_x - 1.0) + 1.0;
                    double m12 = -result.nrm_y * sinTheta;
                    double m20 = result.nrm_x * sinTheta;
                    double m21 = result.nrm_y * sinTheta;
                    double m22 = result.nrm_z;
                    xx = tx * m00 + ty * m10 + tz * m20;
                    yy = tx * m01 + ty * m11 + tz * m21;
                    zz = tx * m02 + ty * m12 + tz * m22;
                    // Renormalizes after the rotation.
                    lny = 1.0 / Math.Sqrt(xx * xx + yy * yy + zz * zz);
                    tx = xx * lny;
                    ty = yy * lny;
                    tz = zz * lny;

                    // The mapped normal is oriented so its dot product with the face normal is not
                    // negative.
                    if (tx * result.fnrm_x + ty * result.fnrm_y + tz * result.fnrm_z < 0)
                    {
                        result.nrm_x = -(float)tx;
                        result.nrm_y = -(float)ty;
                        result.nrm_z = -(float)tz;
                    }
                    else
                    {
                        result.nrm_x = (float)tx;
                        result.nrm_y = (float)ty;
                        result.nrm_z = (float)tz;
                    }
                }
            }
            #endregion
            #region Base/Texure colors

            // The diffuse color starts from the base color and may be replaced or modulated by the
            // texture; later steps scale it for transparency and occlusion before the ambient and
            // light terms read it.
            double diffuseR = result.mat.BaseColor.r;
            double diffuseG = result.mat.BaseColor.g;
            double diffuseB = result.mat.BaseColor.b;
            double texA = 1.0;
            if (result.mat.BaseTexture != null)
            {
                if (result.mat.ReflectionMap == true)
                {
                    // Reflection mapping ignores the surface coordinates and looks up by ray
                    // direction, mapping z and x from -1..1 to 0..1.
                    result.tex_x = (float)I.direction.z / 2.0f + 0.5f;
                    result.tex_y = (float)I.direction.x / 2.0f + 0.5f;
                }
                result.mat.BaseTexture.GetTexel(result.tex_x, result.tex_y, true, B);
                if (result.mat.TextureModulation == true)
                {
                    // Blends between pure texture and base color times texture. Example:
                    // TextureMix 0 gives the texel color alone; TextureMix 1 gives base times
                    // texel; 0.5 with base 0.8 gives (0.4 + 0.5) times texel, 0.9 times texel.
                    diffuseR = (diffuseR * (1.0 * result.mat.TextureMix) + (1.0 - result.mat.TextureMix)) * B.r;
                    diffuseG = (diffuseG * (1.0 * result.mat.TextureMix) + (1.0 - result.mat.TextureMix)) * B.g;
                    diffuseB = (diffuseB * (1.0 * result.mat.TextureMix) + (1.0 - result.mat.TextureMix)) * B.b;
                    texA = B.a;
                }
                else
                {
                    // Without modulation the texel replaces the base color; its alpha feeds
                    // transparency either way.
                    diffuseR = B.r;
                    diffuseG = B.g;
                    diffuseB = B.b;
                    texA = B.a;
                }
            }
            #endregion
            #region Refractive materials
            if (result.mat.HasTransparency == true)
            {
                // Texture alpha and material transparency add: texA 1 with Transparency 0.3 gives
                // 0.3; texA 0.5 with Transparency 0.3 gives 0.8. The result is clamped to 0..1.
                double alpha = (1 - texA + result.mat.Transparency);
                if (alpha > 1)
                    alpha = 1;
                else if (alpha < 0)
                    alpha = 0;

                // Whether this object is already on the stack decides whether the ray is entering
                // or leaving it, and so which way the index ratio is taken.
                bool inside = current_med.Contains((int)result.objID);
                // Below 0.01 the surface is treated as opaque and no refraction ray is traced.
                if (alpha > 0.01)
                {
                    // lny is the cosine of the incidence angle, since the shading normal faces the
                    // incoming ray; lnz is the angle itself.
                    lny = -I.direction.x * (result.nrm_x) +
                           -I.direction.y * (result.nrm_y) +
                           -I.direction.z * (result.nrm_z);
                    lnz = Math.Acos(lny);

                    /**
                     * Reflection coefficient.
                     */
                    xx = (inside == false ? current_med.GetTop() / result.mat.Refraction : result.mat.Refraction / current_med.GetTop());
                    // xx is the ratio of refraction indices from the current medium into the next;
                    // yy is the reflectance at normal incidence, ((n - 1) / (n + 1))^2.
                    yy = (xx - 1.0) * (xx - 1.0) / ((xx + 1.0) * (xx + 1.0));
                    zz = 1.0 - lny;
                    // Fresnel-style reflectance with a cubic falloff term, clamped to 0.01..0.99
                    // and removed from the transmitted share. Example: air into index 1.5 gives xx
                    // = 0.667 and yy = 0.04; at normal incidence g = 0.04 and alpha keeps 96
                    // percent.
                    double g = yy + zz * zz * zz * (1 - yy);
                    if (g < 0.01)
                        g = 0.01;
                    else if (g > 0.99)
                        g = 0.99;
                    alpha *= (1 - g);

                    /**
                     * Refraction coefficient.
                     */
                    double sinTx = xx * Math.Sin(lnz);
                    // By Snell's law the sine of the refracted angle is the ratio times the sine
                    // of the incidence angle; outside -1..1 the light is totally reflected and no
                    // refracted ray or transmitted color is added.
                    if (sinTx >= -1 && sinTx <= 1)
                    {
                        double cosTx = Math.Cos(Math.Asin(sinTx));
                        // h is the normal crossed with the ray direction, and p is the normalized
                        // h crossed with the normal: a unit vector in the plane of incidence
                        // perpendicular to the normal.
                        double hx = result.nrm_y * I.direction.z - result.nrm_z * I.direction.y;
                        double hy = result.nrm_z * I.direction.x - result.nrm_x * I.direction.z;
                        double hz = result.nrm_x * I.direction.y - result.nrm_y * I.direction.x;
                        double lnw = 1.0 / Math.Sqrt(hx * hx + hy * hy + hz * hz);
                        double p1 = hy * lnw * result.nrm_z - hz * lnw * result.nrm_y;
                        double p2 = hz * lnw * result.nrm_x - hx * lnw * result.nrm_z;
                        double p3 = hx * lnw * result.nrm_y - hy * lnw * result.nrm_x;
                        // Refracted direction: the tangent part scaled by the sine plus the inward
                        // normal part scaled by the cosine.
                        R.direction.x = p1 * sinTx - result.nrm_x * cosTx;
                        R.direction.y = p2 * sinTx - result.nrm_y * cosTx;
                        R.direction.z = p3 * sinTx - result.nrm_z * cosTx;
                        R.direction.Normalize();

                        // The origin is nudged by DifferentialMin along the new ray so it does not
                        // hit the surface it leaves.
                        R.origin.x = result.pos_x + R.direction.x * DifferentialMin;
                        R.origin.y = result.pos_y + R.direction.y * DifferentialMin;
                        R.origin.z = result.pos_z + R.direction.z * DifferentialMin;

                        // Entering pushes the object with its index; the entry is not popped when
                        // the call returns, only when a later hit on the same object removes it or
                        // the next sample resets the stack.
                        if (inside == false)
                            current_med.Push((int)result.objID, result.mat.Refraction);
                        // Keeps singlePass as it was, so a refracted miss from a camera ray still
                        // uses screen-mapped backgrounds.
                        RenderRecursive(R, dx, dy, level + 1, singlePass, B, tempColorBuf, tempRayBuf, smoothBuffer, threadID, current_med);

                        // Transmitted light weighted by alpha is added, and the diffuse colors
                        // keep only the opaque share, 1 - alpha, for the shading below.
                        if (alpha < 1.1)
                        {
                            C.r += B.r * alpha;
                            C.g += B.g * alpha;
                            C.b += B.b * alpha;
                            C.a *= B.a;
                            diffuseR *= 1.0 - alpha;
                            diffuseG *= 1.0 - alpha;
                            diffuseB *= 1.0 - alpha;
                        }
                        else
                        {
                            C.r += B.r;
                            C.g += B.g;
                            C.b += B.b;
                            C.a *= B.a;
                            diffuseR = 0;
                            diffuseG = 0;
                            diffuseB = 0;
                        }
                    }
                }
                // Leaving the object removes it; one-sided materials stop here, so the inner side
                // of an exit surface gets no further shading.
                if (inside == true)
                {
                    current_med.Remove((int)result.objID);
                    if (result.mat.TwoSided == false)
                        return;
                }
            }
            #endregion
            #region Back face pass-through
            // A back-facing hit on a one-sided material is skipped by continuing the same ray
            // slightly past the surface, with the larger offset 0.005.
            if (frontfacing == true && result.mat.TwoSided == false)
            {
                R.direction.CopyValuesFrom(I.direction);

                R.origin.x = result.pos_x + R.direction.x * 0.005;
                R.origin.y = result.pos_y + R.direction.y * 0.005;
                R.origin.z = result.pos_z + R.direction.z * 0.005;
                // The call clears C before tracing, so the pass-through result replaces any color
                // gathered above.
                RenderRecursive(R, dx, dy, level + 1, singlePass, C, tempColorBuf, tempRayBuf, smoothBuffer, threadID, current_med);

                //Don't make any other calculation
                //for a back face.
                return;
            }
            #endregion
            #region Reflective materials
            if (result.mat.IsReflective)
            {
                // Mirror reflection R = I - 2 (I.n) n using the shading normal.
                double k = (I.direction.x * result.nrm_x +
                                     I.direction.y * result.nrm_y +
                                     I.direction.z * result.nrm_z) * 2.0;
                R.direction.x = I.direction.x - result.nrm_x * k;
                R.direction.y = I.direction.y - result.nrm_y * k;
                R.direction.z = I.direction.z - result.nrm_z * k;
                R.direction.Normalize();
                R.origin.x = result.pos_x + R.direction.x * DifferentialMin;
                R.origin.y = result.pos_y + R.direction.y * DifferentialMin;
                R.origin.z = result.pos_z + R.direction.z * DifferentialMin;
                // Reflected rays are never singlePass, so backgrounds they reach use
                // direction-based mapping.
                RenderRecursive(R, dx, dy, level + 1, false, B, tempColorBuf, tempRayBuf, smoothBuffer, threadID, current_med);
                // Reflection is tinted by the specular color and scaled by SpecularIntensity.
                double spf = result.mat.SpecularIntensity;
                C.r += B.r * result.mat.SpecularColor.r * spf;
                C.g += B.g * result.mat.SpecularColor.g * spf;
                C.b += B.b * result.mat.SpecularColor.b * spf;
            }
            #endregion
            #region Light emmiting materials
            // Emission is added as is, without lighting; intensities at or below 0.004 are
            // skipped.
            if (result.mat.EmissiveIntensity > 0.004)
            {
                C.r += result.mat.EmissiveColor.r * result.mat.EmissiveIntensity;
                C.g += result.mat.EmissiveColor.g * result.mat.EmissiveIntensity;
                C.b += result.mat.EmissiveColor.b * result.mat.EmissiveIntensity;
            }
            #endregion
            #region Ambient occlusion/global illumination
            // Ambient occlusion casts ambOccSamples random rays from the surface and counts those
            // blocked within ambOccMaxDistance.
            if (aoEnabled == true)
            {
                double seed;
                double p;
                int aoSamples = ambOccSamples;
                int vno = 0;
                for (int vi = 0; vi < aoSamples; vi++)
                {
                    // Rejection sampling: points inside the unit ball, not too close to its
                    // center, and with a dot product of at least 0.1 with the normal, so rays
                    // leave on the outer side.
                    do
                    {
                        lnx = randomGenerators[threadID].rand2();
                        lny = randomGenerators[threadID].rand2();
                        lnz = randomGenerators[threadID].rand2();

                        seed = lnx * lnx + lny * lny + lnz * lnz;
                        if (seed < 0.005 || seed > 1.0)
                            continue;

                        p = lnx * result.nrm_x + lny * result.nrm_y + lnz * result.nrm_z;
                        if (p < 0.1)
                            continue;
                        break;
                    }
                    while (true);
                    // Normalized only after acceptance; the squared length kept in seed gives the
                    // scale.
                    seed = 1.0 / Math.Sqrt(seed);
                    lnx *= seed;
                    lny *= seed;
                    lnz *= seed;

                    // Offset along the normal rather than the ray, so each sample starts just
                    // above the surface.
                    R.origin.x = result.pos_x + result.nrm_x * DifferentialMin;
                    R.origin.y = result.pos_y + result.nrm_y * DifferentialMin;
                    R.origin.z = result.pos_z + result.nrm_z * DifferentialMin;
                    R.direction.x = lnx;
                    R.direction.y = lny;
                    R.direction.z = lnz;

                    // A result of 0 or more means something was hit within range and counts as
                    // occluded.
                    if (theAccel.Intersects(R, (float)ambOccMaxDistance, ref lnx, ref lny, ref lnz, B, threadID) >= 0)
                    {
                        ++vno;
                    }
                }
                // Example with 10 samples, 4 blocked and intensity 1: shadowing darkens diffuse by
                // 0.4 to 60 percent and then adds ambient; otherwise 0.6 times DiffuseIntensity
                // times diffuse is added directly, without globalAmbient.
                if (aoShadowing)
                {
                    double shd = (double)vno / (double)aoSamples * ambOccIntensity;
                    if (shd > 1.0)
                        shd = 1.0;
                    else if (shd < 0)
                        shd = 0;
                    // Darkening diffuse here also reduces every light contribution below, since
                    // the light loop reads the same values.
                    diffuseR *= 1.0 - shd;
                    diffuseG *= 1.0 - shd;
                    diffuseB *= 1.0 - shd;
                    C.r += globalAmbient.r * (diffuseR * result.mat.DiffuseIntensity);
                    C.g += globalAmbient.g * (diffuseG * result.mat.DiffuseIntensity);
                    C.b += globalAmbient.b * (diffuseB * result.mat.DiffuseIntensity);
                }
                else
                {
                    double shd = (1.0 - (double)vno / (double)aoSamples) * ambOccIntensity * result.mat.DiffuseIntensity;
                    C.r += diffuseR * shd;
                    C.g += diffuseG * shd;
                    C.b += diffuseB * shd;
                }
            }
            else if (ambientMax * result.mat.DiffuseIntensity > 0.004)
            {
                // Without occlusion, ambient is added only when the largest ambient channel times
                // DiffuseIntensity exceeds 0.004.
                C.r += globalAmbient.r * (diffuseR * result.mat.DiffuseIntensity);
                C.g += globalAmbient.g * (diffuseG * result.mat.DiffuseIntensity);
                C.b += globalAmbient.b * (diffuseB * result.mat.DiffuseIntensity);
            }

            #endregion
            #region Lighting
            // Unit vector from the hit point back toward the ray origin, the view direction used
            // for specular half vectors.
            double lx = I.origin.x - result.pos_x,
                   ly = I.origin.y - result.pos_y,
                   lz = I.origin.z - result.pos_z;
            double pseed = 1.0 / Math.Sqrt(lx * lx + ly * ly + lz * lz);
            lx *= pseed;
            ly *= pseed;
            lz *= pseed;

            // Each light adds mergeR, mergeG, mergeB averaged over its samples; a continue at this
            // level skips the light entirely.
            for (int mainLoop = 0; mainLoop < renderLightCount; mainLoop++)
            {
                // temppos is the distance to the light; it stays 1e10 for directional and
                // environment lights, so their shadow rays are effectively unbounded.
                double temppos = 1e10;
                double distance = 1.0;
                double attenuation = 1.0;
                double cone = 1.0;
                double dirX = 0, dirY = 0, dirZ = 0;
                double lri = 0, lrg = 0, lrb = 0;
                double mergeR = 0, mergeG = 0, mergeB = 0;
                // Lights are classified by which of position and direction are set; the
                // environment light has neither and gets its direction and color per sample
                // further down.
                if (renderLights[mainLoop].direction != null && renderLights[mainLoop].position == null)
                {
                    /*
                     * Directional lights.
                     */
                    dirX = -renderLights[mainLoop].direction.x;
                    // Directional light: the vector toward the light is its direction reversed,
                    // with no attenuation.
                    dirY = -renderLights[mainLoop].direction.y;
                    dirZ = -renderLights[mainLoop].direction.z;
                    lri = renderLights[mainLoop].color.r;
                    lrg = renderLights[mainLoop].color.g;
                    lrb = renderLights[mainLoop].color.b;
                }
                else if (renderLights[mainLoop].direction == null && renderLights[mainLoop].position != null)
                {
                    /*
                     * Point lights.
                     */
                    dirX = result.pos_x - renderLights[mainLoop].position.x;
                    dirY = result.pos_y - renderLights[mainLoop].position.y;
                    dirZ = result.pos_z - renderLights[mainLoop].position.z;
                    // Point light: dir is normalized toward the light by dividing by minus the
                    // distance; a light sitting on the point is skipped.
                    temppos = Math.Sqrt(dirX * dirX + dirY * dirY + dirZ * dirZ);
                    if (temppos < DifferentialMin)
                        continue;
                    pseed = 1.0 / -temppos;
                    dirX *= pseed;
                    dirY *= pseed;
                    dirZ *= pseed;
                    distance = temppos;
                    // The attenuation factor is 1 / (c + l d + q d^2). Example: c = 1, l = 0, q =
                    // 0.01 at d = 10 gives 1 / 2 = 0.5. A near-zero denominator or a factor under
                    // 0.004 skips the light.
                    attenuation = renderLights[mainLoop].constantAttenuation;
                    attenuation += temppos * renderLights[mainLoop].linearAttenuation;
                    attenuation += temppos * temppos * renderLights[mainLoop].quadraticAttenuation;
                    if (attenuation < DifferentialMin)
                        continue;
                    attenuation = 1.0 / attenuation;
                    if (attenuation < 0.004)
                        continue;
                    lri = renderLights[mainLoop].color.r;
                    lrg = renderLights[mainLoop].color.g;
                    lrb = renderLights[mainLoop].color.b;
                }
                else if (renderLights[mainLoop].direction != null && renderLights[mainLoop].position != null)
                {
                    /**
                     * Spot lights.
                     */
                    dirX = result.pos_x - renderLights[mainLoop].position.x;
                    dirY = result.pos_y - renderLights[mainLoop].position.y;
                    dirZ = result.pos_z - renderLights[mainLoop].position.z;
                    temppos = Math.Sqrt(dirX * dirX + dirY * dirY + dirZ * dirZ);
                    if (temppos < DifferentialMin)
                        continue;
                    pseed = 1.0 / -temppos;
                    dirX *= pseed;
                    dirY *= pseed;
                    dirZ *= pseed;
                    distance = temppos;
                    attenuation = renderLights[mainLoop].constantAttenuation;
                    attenuation += temppos * renderLights[mainLoop].linearAttenuation;
                    attenuation += temppos * temppos * renderLights[mainLoop].quadraticAttenuation;

                    if (attenuation < DifferentialMin)
                        continue;
                    attenuation = 1.0 / attenuation;

                    if (attenuation < 0.004)
                        continue;

                    // Angle between the spot axis and the vector from the light to the point.
                    double angle = renderLights[mainLoop].direction.x * -dirX +
                           renderLights[mainLoop].direction.y * -dirY +
                           renderLights[mainLoop].direction.z * -dirZ;
                    angle = Math.Acos(angle);

                    // Beyond amax the point is outside the cone; inside amin it is fully lit;
                    // between them the cone factor falls linearly to 0 at amax. Example: amin
                    // 0.25, amax 0.5, adiv 4 and angle 0.4 give cone 0.4.
                    if (angle > renderLights[mainLoop].amax)
                        continue;
                    if (angle < renderLights[mainLoop].amin)
                    {
                        cone = 1.0;
                    }
                    else
                    {
                        /********* linear interpolation **********/
                        cone = (renderLights[mainLoop].amax - angle) * renderLights[mainLoop].adiv;
                        if (cone < 0.004)
                            continue;
                    }

                    // Skips the light when attenuation and cone together fall below 0.004.
                    if (attenuation * cone < 0.004)
                        continue;
                    lri = renderLights[mainLoop].color.r;
                    lrg = renderLights[mainLoop].color.g;
                    lrb = renderLights[mainLoop].color.b;
                }

                /**
                 * Shadow test.
                 */
                if (renderLights[mainLoop].castsShadows == true)
                {
                    // Directional, point and spot lights are tested here once per shading point;
                    // the environment light, having neither, is tested per sample in the loop
                    // below.
                    if (renderLights[mainLoop].direction != null ||
                        renderLights[mainLoop].position != null)
                    {
                        // Shadow rays start just off the surface along the normal.
                        R.origin.x = result.pos_x + result.nrm_x * DifferentialMin;
                        R.origin.y = result.pos_y + result.nrm_y * DifferentialMin;
                        R.origin.z = result.pos_z + result.nrm_z * DifferentialMin;
                        // Limits the shadow ray to just short of the light's distance.
                        float lightShadowDist = (float)(temppos - 0.0025);

                        // Soft shadows: shadowSamples rays are aimed at random points on a disk of
                        // the light's radius facing the surface, and the light color is averaged
                        // over them.
                        if (renderLights[mainLoop].castsSmoothShadows == true)
                        {
                            double resLightR = 0, resLightG = 0, resLightB = 0;
                            bool visColor = false;
                            for (int q = 0; q < renderLights[mainLoop].shadowSamples; q++)
                            {
                                double lsx, lsy, lsz;
                                double lsl;

                                do
                                {
                                    // Rejects points outside the unit disk and too close to its
                                    // center.
                                    do
                                    {
                                        lsx = randomGenerators[threadID].rand2();
                                        lsy = randomGenerators[threadID].rand2();
                                        lsl = lsx * lsx + lsy * lsy;
                                    }
                                    while (lsl < 0.005 || lsl > 1.0);

                                    // Scaled to the light radius at the light's distance; the
                                    // normalized vector is the sample direction in a frame whose z
                                    // axis points at the light. For a directional light distance
                                    // stays 1.0, so the radius acts as an angular spread.
                                    lsx *= renderLights[mainLoop].radius;
                                    lsy *= renderLights[mainLoop].radius;
                                    lsz = distance;
                                    lsl = 1.0 / Math.Sqrt(lsx * lsx + lsy * lsy + lsz * lsz);
                                    lsx *= lsl;
                                    lsy *= lsl;
                                    lsz *= lsl;

                                    // Builds a basis around dir to rotate the disk sample onto it.
                                    // When dir lies exactly along x (lsk is 0), the y and z axes
                                    // serve as the basis instead.
                                    double lsk = Math.Sqrt(dirY * dirY + dirZ * dirZ);
                                    if (lsk > 0.0)
                                    {
                                        R.direction.x = lsk * lsx + dirX * lsz;
                                        R.direction.y = -dirX * dirY * lsx / lsk + dirZ * lsy / lsk + dirY * lsz;
                                        R.direction.z = -dirX * dirZ * lsx / lsk - dirY * lsy / lsk + dirZ * lsz;
                                    }
                                    else
                                    {
                                        R.direction.x = dirX * lsz;
                                        R.direction.y = lsx;
                                        R.direction.z = lsy;
                                    }
                                }
                                while (!(R.direction.Normalize() > double.Epsilon));

                                // The cached triangle that last blocked this light in this thread
                                // is retested first, which avoids a full query when nearby samples
                                // share an occluder; a sample it still blocks counts as shadowed.
                                if (smoothBuffer[mainLoop] >= 0)
                                {
                                    if (theAccel.IntersectsTriangle(R, lightShadowDist, smoothBuffer[mainLoop]))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        // The cached triangle no longer blocks, so it is dropped
                                        // before the full query.
                                        smoothBuffer[mainLoop] = -1;
                                    }
                                }

                                // Intersects takes the light color by reference; the values it
                                // leaves are summed when nothing blocks. It returns the blocking
                                // triangle index, or a negative value for none, which becomes the
                                // new cache entry.
                                xx = lri;
                                yy = lrg;
                                zz = lrb;
                                smoothBuffer[mainLoop] = theAccel.Intersects(R, lightShadowDist, ref xx, ref yy, ref zz, B, threadID);
                                if (smoothBuffer[mainLoop] < 0)
                                {
                                    visColor = true;
                                    resLightR += xx;
                                    resLightG += yy;
                                    resLightB += zz;
                                }
                            }

                            // If every sample was blocked the light contributes nothing. Otherwise
                            // the sum is divided by all samples, blocked ones included: with 16
                            // samples and 4 clear, a quarter of the light color remains.
                            if (visColor == false)
                                continue;
                            lri = resLightR / renderLights[mainLoop].shadowSamples;
                            lrg = resLightG / renderLights[mainLoop].shadowSamples;
                            lrb = resLightB / renderLights[mainLoop].shadowSamples;
                        }
                        else
                        {
                            // Hard shadows use a single ray along dir, with the same cache.
                            R.direction.x = dirX;
                            R.direction.y = dirY;
                            R.direction.z = dirZ;
                            if (smoothBuffer[mainLoop] >= 0)
                            {
                                if (theAccel.IntersectsTriangle(R, lightShadowDist, smoothBuffer[mainLoop]))
                                {
                                    continue;
                                }
                                else
                                {
                                    smoothBuffer[mainLoop] = -1;
                                }
                            }
                            // A blocked ray skips the light; a clear one keeps whatever light
                            // color Intersects leaves.
                            smoothBuffer[mainLoop] = theAccel.Intersects(R, lightShadowDist, ref lri, ref lrg, ref lrb, B, threadID);
                            if (smoothBuffer[mainLoop] >= 0)
                                continue;
                        }
                    }
                }

                // Real lights have one sample; the environment light has envLightSamples, each a
                // fresh random direction.
                for (int shadow_loop = 0; shadow_loop < renderLights[mainLoop].samples; shadow_loop++)
                {
                    if (renderLights[mainLoop].direction == null && renderLights[mainLoop].position == null)
                    {
                        /**
                         * Environment light: pick a random direction
                         * in the hemisphere of the normal.
                         */
                        do
                        {
                            // Rejection sampling in the unit ball, keeping directions whose dot
                            // product with the normal is at least 0.005.
                            dirX = randomGenerators[threadID].rand2();
                            dirY = randomGenerators[threadID].rand2();
                            dirZ = randomGenerators[threadID].rand2();
                            pseed = dirX * dirX + dirY * dirY + dirZ * dirZ;
                            if (pseed < 0.005)
                                continue;
                            if (pseed > 1.0)
                                continue;
                            if (dirX * result.nrm_x + dirY * result.nrm_y + dirZ * result.nrm_z < 0.005)
                                continue;
                            break;
                        }
                        while (true);
                        pseed = 1.0 / Math.Sqrt(pseed);
                        dirX *= pseed;
                        dirY *= pseed;
                        dirZ *= pseed;

                        /**
                         * Calculate current direction in spherical coordinates.
                         */
                        xx = Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, dirZ))) / System.Math.PI;
                        // Same spherical mapping as ImageEnvMap in RenderBackground: xx is the
                        // polar angle over pi and zz the azimuth over 2 pi, mirrored when y >= 0.
                        zz = Math.Sin(xx * System.Math.PI);
                        if (zz > 0.0)
                        {
                            zz = Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, dirX / zz))) / (2.0 * System.Math.PI);
                        }
                        if (dirY >= 0)
                            zz = 1.0 - zz;

                        //Bound values to valid range.
                        double x1 = 1.0 - 1.0 / BackgroundImage.Width;
                        // Bounded like the background lookup so the coordinates stay within the
                        // last texel.
                        double y1 = 1.0 - 1.0 / BackgroundImage.Height;
                        if (zz < 0)
                            zz = 0;
                        if (zz > x1)
                            zz = x1;
                        if (xx < 0)
                            xx = 0;
                        if (xx > y1)
                            xx = y1;
                        // The texel scaled by envLightIntensity becomes this sample's light color.
                        BackgroundImage.GetTexel(zz, xx, false, B);
                        lri = B.r * envLightIntensity;
                        lrg = B.g * envLightIntensity;
                        lrb = B.b * envLightIntensity;

                        // Each environment sample casts its own shadow ray; temppos is still 1e10,
                        // so the ray is unbounded. A blocked sample adds nothing but still counts
                        // toward the divisor.
                        if (renderLights[mainLoop].castsShadows == true)
                        {
                            R.origin.x = result.pos_x + result.nrm_x * DifferentialMin;
                            R.origin.y = result.pos_y + result.nrm_y * DifferentialMin;
                            R.origin.z = result.pos_z + result.nrm_z * DifferentialMin;

                            R.direction.x = dirX;
                            R.direction.y = dirY;
                            R.direction.z = dirZ;
                            float lightShadowDist = (float)(temppos - 0.0025);

                            // The environment light's cache slot is shared across its random
                            // directions.
                            if (smoothBuffer[mainLoop] >= 0)
                            {
                                if (theAccel.IntersectsTriangle(R, lightShadowDist, smoothBuffer[mainLoop]))
                                {
                                    continue;
                                }
                                else
                                {
                                    smoothBuffer[mainLoop] = -1;
                                }
                            }
                            smoothBuffer[mainLoop] = theAccel.Intersects(R, lightShadowDist, ref lri, ref lrg, ref lrb, B, threadID);
                            if (smoothBuffer[mainLoop] >= 0)
                                continue;
                        }
                    }

                    // Lambert term: cosine between the normal and the direction toward the light.
                    double L = dirX * result.nrm_x + dirY * result.nrm_y + dirZ * result.nrm_z;

                    /**
                     * Diffuse and specular contribution of the light sample.
                     */
                    if (L > 0.004)
                    {
                        // Scaled by attenuation, cone and DiffuseIntensity; it must still exceed
                        // 0.004 after scaling.
                        L = L * attenuation * cone * result.mat.DiffuseIntensity;
                        if (L > 0.004)
                        {
                            mergeR += lri * (diffuseR * L);
                            mergeG += lrg * (diffuseG * L);
                            mergeB += lrb * (diffuseB * L);

                            // Blinn half vector between the light and view directions.
                            double qx = dirX + lx;
                            double qy = dirY + ly;
                            double qz = dirZ + lz;
                            pseed = 1.0 / Math.Sqrt(qx * qx + qy * qy + qz * qz);
                            double qA = (result.nrm_x * qx * pseed +
                                                  result.nrm_y * qy * pseed +
                                                  result.nrm_z * qz * pseed);
                            // A half vector below the surface skips only the specular part of this
                            // sample; the diffuse part was already added.
                            if (qA < 0)
                                continue;
                            // The exponent is Shininess times 128; Shininess 0.5 gives 64, and
                            // higher values tighten the highlight.
                            qA = Math.Pow(qA, (double)result.mat.Shininess * 128.0);
                            qA = qA * attenuation * cone * result.mat.SpecularIntensity;
                            if (qA > 0.004)
                            {
                                mergeR += lri * result.mat.SpecularColor.r * qA;
                                mergeG += lrg * result.mat.SpecularColor.g * qA;
                                mergeB += lrb * result.mat.SpecularColor.b * qA;
                            }
                        }
                    }
                }
                // Divides by the sample count: 1 for real lights, so the environment light's
                // samples average to one light's worth.
                C.r += mergeR / (double)renderLights[mainLoop].samples;
                C.g += mergeG / (double)renderLights[mainLoop].samples;
                C.b += mergeB / (double)renderLights[mainLoop].samples;
            }
            #endregion
        }

        /// <summary>
        /// Main per-shot render function.
        /// Takes a screen sample, rendering it to the output
        /// image.
        /// </summary>
        /// <param name="x">Screen space x value.</param>
        /// <param name="y">Screen space y value.</param>
        private void RenderPixel(int x, int y, Ray tempRay, Color4 outputColor, Color4[] tempColorBuf, Ray[] tempRayBuf, int[] smoothBuffer, int threadID, RefractionStack refStack)
        {
            // aaLevel comes from AAMode in PrepareCamera; above 1 the pixel averages the jittered
            // offsets in aaOffsets, otherwise one ray goes through the pixel center.
            if (aaLevel > 1)
            {
                // Index 6 of the per-thread color buffers is free because RenderRecursive returns
                // at level 6 before using its buffers.
                Color4 eColor = tempColorBuf[6];
                outputColor.Set(0, 0, 0, 0);
                // Counts samples actually traced, which can be fewer than sampleCount when the
                // early exit fires.
                int resultDivider = 0;

                int sampleCount = aaOffsets.Length;
                double minR = 1e30;
                double minG = 1e30;
                double minB = 1e30;
                double maxR = -1e30;
                double maxG = -1e30;
                double maxB = -1e30;
                for (int i = 0; i < sampleCount; i++)
                {
                    double ux = x + aaOffsets[i].x;
                    double uy = y + aaOffsets[i].y;

                    shotTexel(ux, uy, tempRay);
                    // Each sample starts outside every transparent object.
                    refStack.Reset();
                    RenderRecursive(tempRay, ux, uy, 0, true, eColor, tempColorBuf, tempRayBuf, smoothBuffer, threadID, refStack);

                    outputColor.r += eColor.r;
                    outputColor.g += eColor.g;
                    outputColor.b += eColor.b;
                    outputColor.a += eColor.a;

                    // Early exit: the first five samples, which PrepareCamera places nearest the
                    // center and corners when the grid is larger than 3 by 3, are compared per
                    // channel. If after the fifth each channel spans less than 0.075, the
                    // remaining samples are skipped. With occlusion or environment lighting every
                    // sample is always taken.
                    if (i < 5 && aoEnabled == false && envRendering == false)
                    {
                        if (eColor.r < minR)
                            minR = eColor.r;
                        if (eColor.g < minG)
                            minG = eColor.g;
                        if (eColor.b < minB)
                            minB = eColor.b;

                        if (eColor.r > maxR)
                            maxR = eColor.r;
                        if (eColor.g > maxG)
                            maxG = eColor.g;
                        if (eColor.b > maxB)
                            maxB = eColor.b;
                        if (i == 4)
                        {
                            double rangeR = maxR - minR;
                            double rangeG = maxG - minG;
                            double rangeB = maxB - minB;
                            double maxRange = 0.075;
                            if (rangeR < maxRange && rangeG < maxRange && rangeB < maxRange)
                            {
                                // break skips the increment at the loop's end, so this one counts
                                // the fifth sample: five samples, divider 5.
                                resultDivider++;
                                break;
                            }
                        }
                    }

                    resultDivider++;
                }

                // Alpha is averaged too, since its sum started at 0.
                outputColor.r /= resultDivider;
                outputColor.g /= resultDivider;
                outputColor.b /= resultDivider;
                outputColor.a /= resultDivider;
            }
            else
            {
                // A single ray through the pixel center.
                shotTexel(x + 0.5, y + 0.5, tempRay);
                refStack.Reset();
                RenderRecursive(tempRay, x + 0.5, y + 0.5, 0, true, outputColor, tempColorBuf, tempRayBuf, smoothBuffer, threadID, refStack);
            }
            // Normalize runs before the channels are scaled to bytes.
            outputColor.Normalize();

            // Packs alpha, red, green and blue into 8-bit fields of one ARGB word. Example: r 1, g
            // 0.5, b 0, a 1 give 255, 127, 0, 255, stored as 0xFFFF7F00. Tiles are disjoint, so
            // each slot is written by one thread.
            imageDataInt[y * imageWidth + x] = (int)(((uint)(outputColor.a * 255.0)) << 24 | ((uint)(outputColor.r * 255.0)) << 16 | ((uint)(outputColor.g * 255.0)) << 8 | (uint)(outputColor.b * 255.0));
        }

        /**
         * Initialiezes a shot texel by determining the
         * ray direction resulting from the current pixel position.
         * @param x The x-coordinate of the current texel.
         * @param y The y-coordinate of the current texel.
         * @param ray The ray to initialize.
         */
        private void shotTexel(double x, double y, Ray ray)
        {
            // x and y are screen positions including subpixel offsets.
            double xk, yk, zk;
            double m;
            // Panorama: rows span latitude 0..pi from +z downward and columns span longitude 0..2
            // pi, giving a unit direction with z up. Example: in a 200-row view y = 100 gives
            // latitude pi/2, the horizon.
            if (panorama == true)
            {
                double latitude = panFovUp * y;
                double longitude = panFovHor * x;
                double norm = Math.Sin(latitude);

                xk = norm * Math.Cos(longitude);
                yk = norm * Math.Sin(longitude);
                zk = Math.Cos(latitude);
            }
            else
            {
                // Perspective: renderOrigin is the direction through pixel (0, 0); each pixel step
                // adds renderRight and subtracts renderUp, both pre-scaled in PrepareCamera.
                xk = renderOrigin.x + renderRight.x * x - renderUp.x * y;
                yk = renderOrigin.y + renderRight.y * x - renderUp.y * y;
                zk = renderOrigin.z + renderRight.z * x - renderUp.z * y;
            }
            // Normalizing keeps ray directions unit length for the dot products in
            // RenderRecursive.
            m = Math.Sqrt(xk * xk + yk * yk + zk * zk);
            // renderDirection holds the camera position, copied as the ray origin.
            ray.origin.CopyValuesFrom(renderDirection);
            ray.direction.SetValues(xk / m, yk / m, zk / m);
        }

        /**
         * This function precomputes a few screen/camera
         * based values that are later used to determine
         * current ray direction, and the anti-aliasing
         * sample offsets.
         */
        private void PrepareCamera(ICameraNode camera)
        {
            // Stored in renderDirection and used as the ray origin in shotTexel.
            renderDirection = new Vector3(camera.Position);
            double w3 = Width;
            double h3 = Height;

            if (panorama == true)
            {
                // Angle per row and per column, pi over the height and 2 pi over the width, so the
                // image covers the whole sphere.
                panFovUp = System.Math.PI / h3;
                panFovHor = (System.Math.PI * 2.0) / w3;
            }
            else
            {
                // Right is up crossed with the view direction, and the screen up vector is right
                // crossed with the view direction.
                renderOrigin = new Vector3(camera.Direction);
                renderRight = Vector3.CrossProduct(camera.Up, renderOrigin);
                renderRight.Normalize();
                renderUp = Vector3.CrossProduct(renderRight, renderOrigin);

                //Camera/View/Screen specific setup
                double ih = 2.0 / w3;
                // Scales the vectors so pixel steps span the view. For a unit view direction the
                // vertical half extent is tan(FieldOfView / 2) and the horizontal one is that
                // times width over height; both are negated, which sets the direction x and y move
                // in.
                double iv = 2.0 / h3;
                double fov = camera.FieldOfView / 2;
                double ratio = h3 / w3;
                // Tangent computed as sine over cosine.
                double tanOfFov = Math.Sin(fov) / Math.Cos(fov);
                double tanOfFovRatio = tanOfFov / ratio;
                renderRight.Scale(-tanOfFovRatio * ih, -tanOfFovRatio * ih, -tanOfFovRatio * ih);
                renderUp.Scale(-tanOfFov * iv, -tanOfFov * iv, -tanOfFov * iv);

                // Shifts the origin by half a width and half a height, so pixel (0, 0) is the
                // corner and pixel (w / 2, h / 2) looks straight along the camera direction.
                renderOrigin -= renderRight * (w3 * 0.5);
                renderOrigin -= renderUp * (h3 * -0.5);
            }

            //MULTI-/ANTI-ALIAS SETUP.
            aaLevel = (int)AAMode;
            // aaType is the grid edge length: level 5 gives a 4 by 4 grid of 16 offsets, level 2 a
            // single jittered offset.
            int aaType = aaLevel - 1;

            // A fixed seed, so the jitter pattern is the same on every render and shared by all
            // pixels.
            MersenneRandom T = new MersenneRandom(4711);

            if (aaType > 0)
            {
                int aaSteps = aaType;
                // Example for 4 steps: stepFrac 0.25 and offsets starting at 0.125, so rows and
                // columns sit at 0.125, 0.375, 0.625 and 0.875, each jittered by up to 1/32.
                double stepFrac = 1.0 / aaSteps;
                double stepOffset = 0.5 / aaSteps;

                aaOffsets = new Vector2[aaSteps * aaSteps];

                int index = 0;
                // The 0.99 bound ends the loop after aaSteps positions; for 4 steps the next value
                // would be 1.125.
                for (double y = stepOffset; y < 0.99; y += stepFrac)
                {
                    for (double x = stepOffset; x < 0.99; x += stepFrac)
                    {
                        double tox = x + (T.rand() - 0.5) * (stepOffset / 2);
                        double toy = y + (T.rand() - 0.5) * (stepOffset / 2);
                        aaOffsets[index] = new Vector2(tox, toy);
                        index += 1;
                    }
                }

                //Move five pixels in the center to the first
                //five pixels (for terminating render loop
                //when too little noise is found in that block).
                if (aaSteps > 3)
                {
                    // For each of the five reference points, indexList ends at the offset nearest
                    // to it, starting from entry 0.
                    int[] indexList = new int[5];
                    Vector2[] centerPoints = new Vector2[5];
                    centerPoints[0] = new Vector2(0.5, 0.5);
                    centerPoints[1] = new Vector2(0, 0);
                    centerPoints[2] = new Vector2(1.0, 0);
                    centerPoints[3] = new Vector2(0, 1.0);
                    centerPoints[4] = new Vector2(1.0, 1.0);

                    for (int i = 0; i < (aaSteps * aaSteps); i++)
                    {
                        for (int test = 0; test < 5; test++)
                        {
                            // The strict comparison keeps the earliest offset among equally near
                            // ones.
                            if (centerPoints[test].GetDistanceTo(aaOffsets[i]) < centerPoints[test].GetDistanceTo(aaOffsets[indexList[test]]))
                                indexList[test] = i;
                        }
                    }

                    // Swaps the found offsets into slots 0 to 4 in reference order, so the
                    // five-sample early exit in RenderPixel tests the center and the four corners
                    // first.
                    for (int i = 0; i < 5; i++)
                    {
                        Vector2 temp = aaOffsets[i];
                        aaOffsets[i] = aaOffsets[indexList[i]];
                        aaOffsets[indexList[i]] = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Scene related routine routine.
        /// Basically extracts the lights, their attenuation, and
        /// computes ambient.
        /// </summary>
        /// <param name="scene">The scene to render.</param>
        private void PrepareScene(ISceneGraph scene)
        {
            ILightNode light;
            List<ILightNode> realLights = new List<ILightNode>();

            // Ambient is summed over enabled lights; lights that only contribute ambient get no
            // RenderLight entry.
            globalAmbient = new Color4();
            globalAmbient.Set(0, 0, 0);
            foreach (ISceneNode n in scene.Lights)
            {
                light = n as ILightNode;
                if (light != null && light.Enabled == true)
                {
                    if (light.HasAmbient == true)
                    {
                        globalAmbient += light.LightColor * light.AmbientIntensity;
                    }

                    // Only lights with a direction or a position get a shading entry.
                    if (light.HasDirection == true ||
                        light.HasPosition == true)
                    {
                        realLights.Add(light);
                    }
                }
            }

            envRendering = envLighting &&
                           BackgroundMode == BackgroundMode.ImageEnvMap &&
                           BackgroundImage != null;

            // Example: three real lights with environment lighting active give four entries, the
            // environment light at index 0.
            renderLightCount = realLights.Count + (envRendering ? 1 : 0);
            if (renderLightCount > 0)
            {
                renderLights = new RenderLight[renderLightCount];
                int index2 = 0;
                if (envRendering)
                {
                    renderLights[index2] = new RenderLight();
                    // The environment light keeps null position and direction, which is how
                    // RenderRecursive recognizes it; its color field is not set because its color
                    // is read from the background per sample.
                    renderLights[index2].samples = envLightSamples;
                    renderLights[index2].castsShadows = envLightShadows;
                    index2++;
                }
                foreach (ILightNode temp in realLights)
                {
                    renderLights[index2] = new RenderLight();
                    renderLights[index2].samples = 1;
                    // Intensity is folded into the color here, so the lighting loop multiplies
                    // only once.
                    renderLights[index2].color = temp.LightColor * temp.Intensity;
                    renderLights[index2].castsShadows = temp.CastsShadows;

                    // Smooth shadows need the SmoothShadows switch, the light's own flag and
                    // shadow casting, plus a radius above 0.01 and more than one sample; otherwise
                    // the light keeps hard shadows.
                    if (customShadowQuality == true && temp.CastsSmoothShadows == true &&
                        renderLights[index2].castsShadows == true)
                    {
                        if (temp.HasPosition == true || temp.HasDirection == true)
                        {
                            // Example: ShadowSampleCount -1 and a light with 16 samples gives 16;
                            // ShadowSampleCount 8 gives 8 for every qualifying light.
                            int shadSamples = shadowSampleCount <= 0 ? temp.ShadowSamples :
                                                               shadowSampleCount;
                            if (temp.Radius > 1e-2 && shadSamples > 1)
                            {
                                renderLights[index2].shadowSamples = shadSamples;
                                renderLights[index2].radius = temp.Radius;
                                renderLights[index2].castsSmoothShadows = true;
                            }
                        }
                    }
                    if (temp.HasPosition == true)
                    {
                        // Position and direction are taken to world space by the light's world
                        // transform.
                        renderLights[index2].position = temp.Position.Transformed(temp.WorldTransform.Matrix);
                        renderLights[index2].constantAttenuation = temp.ConstantAttenuation;
                        renderLights[index2].linearAttenuation = temp.LinearAttenuation;
                        renderLights[index2].quadraticAttenuation = temp.QuadraticAttenuation;
                    }
                    if (temp.HasDirection == true)
                    {
                        renderLights[index2].direction = new Vector3(temp.Direction);
                        renderLights[index2].direction.TransformDirection(temp.WorldTransform.Matrix);
                        renderLights[index2].direction.Normalize();

                        // A direction within 0.999 of straight up or down is replaced by a
                        // slightly tilted one, so no light direction lies exactly on the z axis.
                        if (renderLights[index2].direction.z > 0.999)
                        {
                            renderLights[index2].direction.SetValues(0.001, 0.001, 0.999998);
                            renderLights[index2].direction.Normalize();
                        }
                        else if (renderLights[index2].direction.z < -0.999)
                        {
                            renderLights[index2].direction.SetValues(0.001, 0.001, -0.999998);
                            renderLights[index2].direction.Normalize();
                        }

                        // Spot cone: amax is half of CutoffAngle and amin shrinks from it as
                        // CutoffExponent grows. Example: angle 1.0 and exponent 0.5 give amin
                        // 0.25, amax 0.5 and adiv 4.
                        if (temp.HasCone == true)
                        {
                            renderLights[index2].amin = temp.CutoffAngle * (1.0 - temp.CutoffExponent) / 2.0;
                            renderLights[index2].amax = temp.CutoffAngle / 2.0;
                            renderLights[index2].adiv = 1.0 / (renderLights[index2].amax - renderLights[index2].amin);
                        }
                    }
                    index2++;
                }
            }
            // Largest ambient channel, tested against 0.004 in RenderRecursive to skip a
            // negligible ambient term.
            ambientMax = globalAmbient.r;
            if (globalAmbient.g > ambientMax)
                ambientMax = globalAmbient.g;
            if (globalAmbient.b > ambientMax)
                ambientMax = globalAmbient.b;
        }
        #endregion
    }
}
