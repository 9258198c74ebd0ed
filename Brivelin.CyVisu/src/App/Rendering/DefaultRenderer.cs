/*
 * Keeps the display settings and does the camera mathematics of an IRenderer, while drawing is
 * left to overrides: Render only calls SetCamera, and the transform, node and cache hooks are
 * empty. SetCamera is also reached through PanBy, Pan, ZoomFactor and ZoomRect. It turns a camera
 * node and the scene's bounding sphere into view and projection matrices, near and far clip
 * distances and six frustum planes, all held in fields. The projection helpers, CullMe, GetRay and
 * the picking and snapping methods read that state to turn cursor pixels into hits and snap
 * positions. Resize must run first, because the viewport size is a divisor throughout, and
 * SetCamera must run before anything that reads the matrices or the frustum.
 */
using System;
using System.Drawing;

using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;

namespace App.Rendering
{
    /// <summary>
    /// Every member is virtual, so a subclass can replace drawing and still reuse the projection,
    /// picking and snapping logic. Shared state, such as the matrices, the clip distances, the
    /// frustum and the viewport size, passes between methods through private fields rather than
    /// through parameters.
    /// </summary>
    internal class DefaultRenderer : IRenderer
    {
        public virtual string Name
        {
            get
            {
                return myName;
            }
            set
            {
                myName = value;
            }
        }

        public virtual Guid GUID
        {
            get
            {
                return myGuid;
            }
            set
            {
                myGuid = value;
            }
        }

        public virtual IRendererFactory Factory
        {
            get
            {
                return myFactory;
            }
        }

        public virtual int Width
        {
            get
            {
                return myWidth;
            }
        }

        public virtual int Height
        {
            get
            {
                return myHeight;
            }
        }

        public virtual nint Window
        {
            get
            {
                return myWindow;
            }
        }

        public virtual DisplayMode DisplayMode
        {
            get
            {
                return myDisplayMode;
            }
            set
            {
                myDisplayMode = value;
            }
        }

        public virtual BackgroundMode BackgroundMode
        {
            get
            {
                return myBackgroundMode;
            }
            set
            {
                myBackgroundMode = value;
            }
        }

        public virtual Color4 BackgroundColor
        {
            get
            {
                return myBackgroundColor;
            }
            set
            {
                // Writes the incoming components into the colour object the renderer already holds
                // instead of storing the argument, then calls Clip on it. TopColor, HighColor,
                // LowColor, BottomColor, FixedLineColor and the snap-point colours follow the same
                // pattern.
                myBackgroundColor.CopyValuesFrom(value);
                myBackgroundColor.Clip();
            }
        }

        public virtual ITexture BackgroundImage
        {
            get
            {
                return myBackgroundImage;
            }
            set
            {
                // Maintains ReferenceCount on the textures. The outgoing image is remembered first
                // so that it can be released after the new one is taken.
                ITexture oldImage = myBackgroundImage;
                // Assigning the image already held returns here, so a repeated assignment neither
                // increments nor decrements its count.
                if (myBackgroundImage == value)
                {
                    return;
                }
                myBackgroundImage = value;
                if (myBackgroundImage != null)
                {
                    // The new image is counted before the old one is released. A null on either
                    // side skips that step, so clearing the image only decrements the previous
                    // one.
                    myBackgroundImage.ReferenceCount++;
                }
                if (oldImage != null)
                {
                    oldImage.ReferenceCount--;
                }
            }
        }

        public virtual int ImageOffsetX
        {
            get
            {
                return myImageOffsetX;
            }
            set
            {
                myImageOffsetX = value;
            }
        }

        public virtual int ImageOffsetY
        {
            get
            {
                return myImageOffsetY;
            }
            set
            {
                myImageOffsetY = value;
            }
        }

        public virtual Color4 TopColor
        {
            get
            {
                return myTopColor;
            }
            set
            {
                myTopColor.CopyValuesFrom(value);
                myTopColor.Clip();
            }
        }

        public virtual Color4 HighColor
        {
            get
            {
                return myHighColor;
            }
            set
            {
                myHighColor.CopyValuesFrom(value);
                myHighColor.Clip();
            }
        }

        public virtual Color4 LowColor
        {
            get
            {
                return myLowColor;
            }
            set
            {
                myLowColor.CopyValuesFrom(value);
                myLowColor.Clip();
            }
        }

        public virtual Color4 BottomColor
        {
            get
            {
                return myBottomColor;
            }
            set
            {
                myBottomColor.CopyValuesFrom(value);
                myBottomColor.Clip();
            }
        }

        public virtual bool FixedLines
        {
            get
            {
                return myFixedLines;
            }
            set
            {
                myFixedLines = value;
            }
        }

        public virtual Color4 FixedLineColor
        {
            get
            {
                return myFixedLineColor;
            }
            set
            {
                myFixedLineColor.CopyValuesFrom(value);
                myFixedLineColor.Clip();
            }
        }

        public virtual bool SnapPointsVisible
        {
            get
            {
                return mySnapPointsVisible;
            }
            set
            {
                mySnapPointsVisible = value;
            }
        }

        public virtual int SnapPointRadius
        {
            get
            {
                return mySnapPointRadius;
            }
            set
            {
                // Zero or negative values are ignored and the previous radius (16 by default)
                // stays in place; no exception is thrown.
                if (value > 0)
                {
                    mySnapPointRadius = value;
                }
            }
        }

        public virtual Color4 SnapPointColor
        {
            get
            {
                return mySnapPointColor;
            }
            set
            {
                mySnapPointColor.CopyValuesFrom(value);
                mySnapPointColor.Clip();
            }
        }

        public virtual double SnapPointTransparency
        {
            get
            {
                return mySnapPointTransparency;
            }
            set
            {
                // Clamps the value to the range 0 to 1: -0.2 stores 0, 1.5 stores 1, and 0.6 is
                // kept as given.
                if (value < 0)
                {
                    mySnapPointTransparency = 0;
                    return;
                }
                if (value > 1)
                {
                    mySnapPointTransparency = 1;
                    return;
                }
                mySnapPointTransparency = value;
            }
        }

        public virtual Color4 SnapPointHiliteColor
        {
            get
            {
                return mySnapPointHiliteColor;
            }
            set
            {
                mySnapPointHiliteColor.CopyValuesFrom(value);
                mySnapPointHiliteColor.Clip();
            }
        }

        public virtual Vector3 HilitedSnapPoint
        {
            get
            {
                return myHilitedSnapPoint;
            }
            set
            {
                myHilitedSnapPoint = value;
            }
        }

        public virtual bool ShowMeasurements
        {
            get
            {
                return myShowMeasurements;
            }
            set
            {
                myShowMeasurements = value;
            }
        }

        public virtual SelectionMode SelectionMethod
        {
            get
            {
                return mySelectionMethod;
            }
            set
            {
                mySelectionMethod = value;
            }
        }

        public virtual bool ShowFaceNormals
        {
            get
            {
                return myShowFaceNormals;
            }
            set
            {
                myShowFaceNormals = value;
            }
        }

        public virtual bool ShowVertexNormals
        {
            get
            {
                return myShowVertexNormals;
            }
            set
            {
                myShowVertexNormals = value;
            }
        }

        public virtual void GotWindow(nint hWnd)
        {
            // Only records the handle. Apart from the Window property, nothing in this class reads
            // myWindow.
            myWindow = hWnd;
        }

        public virtual void LostWindow()
        {
            // Resets the stored handle to IntPtr.Zero, the same value the field starts with.
            myWindow = IntPtr.Zero;
        }

        /// <summary>
        /// Sets the viewport size in pixels. SetCamera, GetRay, ShowAll, ZoomRect and the
        /// device-coordinate conversions divide by it, and both values are 0 until this runs, so it
        /// must come before them.
        /// </summary>
        public virtual void Resize(int width, int height)
        {
            // Both arguments are checked before either field changes, so a rejected call leaves
            // the previous size intact.
            if (width <= 0)
            {
                throw new BaseArgumentOutOfRangeException("width");
            }
            if (height <= 0)
            {
                throw new BaseArgumentOutOfRangeException("height");
            }
            myWidth = width;
            myHeight = height;
        }

        /// <summary>
        /// Returns myWc2Vrc, the view matrix that SetCamera fills from the camera and that WCtoDC3
        /// applies first.
        /// </summary>
        public virtual Matrix4 GetWc2Vrc()
        {
            return myWc2Vrc;
        }

        /// <summary>
        /// Returns myVrc2Npc, the projection that SetCamera fills in and that WCtoDC3 applies after
        /// the view matrix.
        /// </summary>
        public virtual Matrix4 GetVrc2Npc()
        {
            return myVrc2Npc;
        }

        /// <summary>
        /// Only the factory is taken here. Size, matrices and frustum stay at their defaults until
        /// Resize and SetCamera run.
        /// </summary>
        public DefaultRenderer(IRendererFactory creator)
        {
            myFactory = creator;
        }

        /// <summary>
        /// Releases the background image's ReferenceCount when the renderer is finalized, matching
        /// the increment made by the BackgroundImage setter.
        /// </summary>
        ~DefaultRenderer()
        {
            if (myBackgroundImage != null)
            {
                myBackgroundImage.ReferenceCount--;
            }
            myBackgroundImage = null;
        }

        private string myName = "";

        /// <summary>
        /// Each instance gets a fresh identifier unless GUID is assigned.
        /// </summary>
        private Guid myGuid = System.Guid.NewGuid();

        private IRendererFactory myFactory;

        /// <summary>
        /// Viewport size in pixels. It is zero until Resize runs, and the projection and ray code
        /// use it as a divisor.
        /// </summary>
        private int myWidth;
        private int myHeight;

        private nint myWindow = IntPtr.Zero;

        private DisplayMode myDisplayMode = DisplayMode.GouraudTextured;

        private BackgroundMode myBackgroundMode;

        private Color4 myBackgroundColor = new Color4();

        private ITexture myBackgroundImage;

        private int myImageOffsetX;

        private int myImageOffsetY;

        /// <summary>
        /// Matrix from world to view coordinates. SetCamera resets it to identity and fills it from
        /// the camera.
        /// </summary>
        private Matrix4 myWc2Vrc = new Matrix4();

        /// <summary>
        /// Matrix from view to normalized coordinates. SetCamera rebuilds it in either the
        /// orthographic or the perspective form.
        /// </summary>
        private Matrix4 myVrc2Npc = new Matrix4();

        /// <summary>
        /// Near clip distance. SetCamera overwrites this initial value whenever it gets past its
        /// early checks, and GetRay reads it for orthographic rays.
        /// </summary>
        private double myClipNear = 0.1f;

        /// <summary>
        /// Far clip distance, recomputed by SetCamera together with myClipNear.
        /// </summary>
        private double myClipFar = 100;

        private bool myFixedLines;

        private Color4 myFixedLineColor = new Color4(0, 0, 0, 0);

        private Color4 myTopColor = new Color4(0.0, 0.0, 0.4, 0.0);

        private Color4 myHighColor = new Color4(0.5f, 0.5f, 1, 0);

        private Color4 myLowColor = new Color4(0, 0.4, 0.0, 0.0);

        private Color4 myBottomColor = new Color4(0.5f, 1, 0.5, 0);

        private bool mySnapPointsVisible;

        private int mySnapPointRadius = 16;

        private Color4 mySnapPointColor = new Color4(0.5f, 0, 0);

        /// <summary>
        /// The SnapPointTransparency setter keeps this within 0 to 1.
        /// </summary>
        private double mySnapPointTransparency = 0.25;

        private Color4 mySnapPointHiliteColor = new Color4(1, 1, 0);

        private Vector3 myHilitedSnapPoint;

        private bool myShowMeasurements = true;

        /// <summary>
        /// Six clipping planes that SetCamera derives from the combined matrix. The array is null
        /// until SetCamera first reaches its frustum step, and CullMe and Pan index it directly.
        /// </summary>
        private Plane[] myFrustum;

        private SelectionMode mySelectionMethod = SelectionMode.Material;

        private bool myShowFaceNormals;

        private bool myShowVertexNormals;

        // Matrices set in SetCamera
        private void SetCamera(
     ISceneGraph theScene,
     ICameraNode theCamera
    )
        {
            Matrix4 wc2Vrc = myWc2Vrc;
            Matrix4 vrc2Npc = myVrc2Npc;
            // Both matrices start from identity on every call. The early returns below leave them
            // that way and skip the clip and frustum updates, so myClipNear, myClipFar and
            // myFrustum keep whatever they held before.
            wc2Vrc.InitIdentity();
            vrc2Npc.InitIdentity();

            // A missing scene or camera stops the method right after the identity reset.
            if ((theScene == null) || (theCamera == null))
            {
                return;
            }

            Vector3 eye = new Vector3(theCamera.Position);
            eye.Transform(theCamera.WorldTransform.Matrix);
            Vector3 lookAt = new Vector3(theCamera.Target);
            lookAt.Transform(theCamera.WorldTransform.Matrix);
            // diff runs from the target to the eye and, once normalized, becomes the third axis of
            // the view matrix. A Normalize result below Double.Epsilon ends the method here, and a
            // zero Up vector does the same just below.
            Vector3 diff = eye - lookAt;
            if (diff.Normalize() < Double.Epsilon)
                return;
            Vector3 worldUp = new Vector3(theCamera.Up);
            if (worldUp.Normalize() < Double.Epsilon)
                return;

            // cross, the sideways axis, is Up × diff. If Up is parallel to diff the cross product
            // is zero and the method returns.
            Vector3 cross = Vector3.CrossProduct(worldUp, diff);
            if (cross.Normalize() < Double.Epsilon)
                return;
            // Recomputes Up as diff × cross so that the three axes are mutually perpendicular,
            // even when the camera's Up was not perpendicular to the viewing direction.
            worldUp = Vector3.CrossProduct(diff, cross);
            if (worldUp.Normalize() < Double.Epsilon)
                return;

            Vector3 idiff = eye.Inverted();

            // The next lines basically set the view matrix. As this statement sequence was
            // taken from OpenGL: The Redbook v1.1 2/E, somewhere in appendix G, this has to
            // be 'correct'.

            wc2Vrc[0, 0] = cross.x;
            // The first three columns hold cross, worldUp and diff, one axis per column, and the
            // fourth column is zero. Because row 3 below carries the translation, this layout
            // multiplies points as row vectors.
            wc2Vrc[0, 1] = worldUp.x;
            wc2Vrc[0, 2] = diff.x;
            wc2Vrc[0, 3] = 0;

            wc2Vrc[1, 0] = cross.y;
            wc2Vrc[1, 1] = worldUp.y;
            wc2Vrc[1, 2] = diff.y;
            wc2Vrc[1, 3] = 0;

            wc2Vrc[2, 0] = cross.z;
            wc2Vrc[2, 1] = worldUp.z;
            wc2Vrc[2, 2] = diff.z;
            wc2Vrc[2, 3] = 0;

            // Row 3 is the translation. Each entry is the dot product of one axis with idiff,
            // which Inverted derives from the eye position.
            wc2Vrc[3, 0] = Vector3.DotProduct(cross, idiff);
            wc2Vrc[3, 1] = Vector3.DotProduct(worldUp, idiff);
            wc2Vrc[3, 2] = Vector3.DotProduct(diff, idiff);
            wc2Vrc[3, 3] = 1;

            // the projection transform
            myClipNear = 0.05;
            // These are the values used when the scene has no bounds or a zero radius: near 0.05
            // and far 100.
            myClipFar = 100;
            // add the more or less correct bounding box size to the correct clip values
            IBounds b = theScene.WorldBounds;
            if (b != null)
            {
                // boundRadius starts as the bounding-sphere radius and grows by the target's
                // distance from the sphere centre, so a target away from the centre widens the
                // depth range.
                double boundRadius = b.SphereRadius;
                if (boundRadius > 0)
                {
                    Vector3 center = b.SphereCenter;
                    Vector3 centerDiff = center - eye;
                    Vector3 centerDiff2 = center - lookAt;
                    double camdist = centerDiff.Length;
                    boundRadius += centerDiff2.Length;
                    // Example: an eye 10 units from the centre, radius 2 and the target on the
                    // centre give boundRadius 2, far 10 + 2 × 4 = 18 and near 10 − 2 = 8.
                    myClipFar = camdist + boundRadius * 4;
                    // leave only a little space between near clip and camera so we dont clip
                    // the model
                    myClipNear = camdist - boundRadius;

                    // When the eye is inside the enlarged sphere the subtraction above is
                    // negative, so near becomes boundRadius / 50. With camdist 1 and boundRadius
                    // 2, near is 0.04.
                    if (camdist < boundRadius)
                    {
                        // clip the near clipping plane
                        myClipNear = boundRadius / 50;
                    }
                }
            }
            // Orthographic cameras get a symmetric box projection. Its half-height scales with the
            // near distance and with FieldOfView through tan, and its half-width follows the
            // viewport aspect ratio.
            if (theCamera.Ortho)
            {
                double fov = theCamera.FieldOfView;
                // get a more realistic FOV
                double tileSize = 21.6333 / System.Math.Tan(fov);
                double Top = 24 * myClipNear / (2 * tileSize);
                double Right = Top * ((double)myWidth / (double)myHeight);
                double Left = -Right;
                double Bottom = -Top;

                double Far = myClipFar;
                double Near = myClipNear;

                // Because Left = −Right and Bottom = −Top, the x and y offsets in row 3 come out
                // 0. Only depth is remapped: view depths −Near and −Far go to −1 and 1.
                vrc2Npc[0, 0] = 2 / (Right - Left);
                vrc2Npc[1, 1] = 2 / (Top - Bottom);
                vrc2Npc[2, 2] = -2 / (Far - Near);
                vrc2Npc[3, 0] = -(Right + Left) / (Right - Left);
                vrc2Npc[3, 1] = -(Top + Bottom) / (Top - Bottom);
                vrc2Npc[3, 2] = -(Far + Near) / (Far - Near);
            }
            else
            {
                // This branch uses the names top and bottom for the far and near distances. The
                // entries form an OpenGL-style perspective frustum laid out for row vectors, where
                // [2,3] = −1 moves −z into w.
                double fov = theCamera.FieldOfView;
                double aspect = (double)myWidth / (double)myHeight;
                double top = myClipFar;
                double bottom = myClipNear;
                double nmf = top - bottom;

                double f = System.Math.Sin(fov * 0.5);

                // w is cos(fov/2)/sin(fov/2), the cotangent of half the field of view, so
                // FieldOfView is taken in radians. For example, fov = π/3 gives f = 0.5 and w ≈
                // 1.732.
                double w = System.Math.Cos(fov * 0.5) / f;
                double h = w;

                // Example: 800 × 600 gives an aspect of 1.333, so [0,0] ≈ 1.299 and [1,1] ≈ 1.732.
                // With near 8 and far 18, [2,2] = −26/10 = −2.6 and [3,2] = −2·8·18/10 = −28.8.
                vrc2Npc[0, 0] = h / aspect;
                vrc2Npc[1, 1] = h;
                vrc2Npc[2, 2] = -(top + bottom) / nmf;
                vrc2Npc[2, 3] = -1;
                vrc2Npc[3, 2] = -2 * bottom * top / nmf;
                vrc2Npc[3, 3] = 0;
            }

            // Multiplies the view matrix by the projection in the AsArray layout: resultData[4r +
            // c] is the sum over k of vrcData[4r + k] · npcData[4k + c]. The view is applied first
            // and the projection second, for row vectors.
            double[] vrcData = wc2Vrc.AsArray;
            double[] npcData = vrc2Npc.AsArray;
            double[] resultData = new double[16];

            resultData[0] = vrcData[0] * npcData[0] + vrcData[1] * npcData[4] + vrcData[2] * npcData[8] + vrcData[3] * npcData[12];
            resultData[1] = vrcData[0] * npcData[1] + vrcData[1] * npcData[5] + vrcData[2] * npcData[9] + vrcData[3] * npcData[13];
            resultData[2] = vrcData[0] * npcData[2] + vrcData[1] * npcData[6] + vrcData[2] * npcData[10] + vrcData[3] * npcData[14];
            resultData[3] = vrcData[0] * npcData[3] + vrcData[1] * npcData[7] + vrcData[2] * npcData[11] + vrcData[3] * npcData[15];

            resultData[4] = vrcData[4] * npcData[0] + vrcData[5] * npcData[4] + vrcData[6] * npcData[8] + vrcData[7] * npcData[12];
            resultData[5] = vrcData[4] * npcData[1] + vrcData[5] * npcData[5] + vrcData[6] * npcData[9] + vrcData[7] * npcData[13];
            resultData[6] = vrcData[4] * npcData[2] + vrcData[5] * npcData[6] + vrcData[6] * npcData[10] + vrcData[7] * npcData[14];
            resultData[7] = vrcData[4] * npcData[3] + vrcData[5] * npcData[7] + vrcData[6] * npcData[11] + vrcData[7] * npcData[15];

            resultData[8] = vrcData[8] * npcData[0] + vrcData[9] * npcData[4] + vrcData[10] * npcData[8] + vrcData[11] * npcData[12];
            resultData[9] = vrcData[8] * npcData[1] + vrcData[9] * npcData[5] + vrcData[10] * npcData[9] + vrcData[11] * npcData[13];
            resultData[10] = vrcData[8] * npcData[2] + vrcData[9] * npcData[6] + vrcData[10] * npcData[10] + vrcData[11] * npcData[14];
            resultData[11] = vrcData[8] * npcData[3] + vrcData[9] * npcData[7] + vrcData[10] * npcData[11] + vrcData[11] * npcData[15];

            resultData[12] = vrcData[12] * npcData[0] + vrcData[13] * npcData[4] + vrcData[14] * npcData[8] + vrcData[15] * npcData[12];
            resultData[13] = vrcData[12] * npcData[1] + vrcData[13] * npcData[5] + vrcData[14] * npcData[9] + vrcData[15] * npcData[13];
            resultData[14] = vrcData[12] * npcData[2] + vrcData[13] * npcData[6] + vrcData[14] * npcData[10] + vrcData[15] * npcData[14];
            resultData[15] = vrcData[12] * npcData[3] + vrcData[13] * npcData[7] + vrcData[14] * npcData[11] + vrcData[15] * npcData[15];

            // frustum
            if (myFrustum == null)
            {
                // The planes are allocated once and refilled in place on later calls.
                myFrustum = new Plane[6];
                for (int i = 0; i < 6; i++)
                {
                    myFrustum[i] = new Plane();
                }
            }
            // Each plane combines column 3 of the product with another column. This one is column
            // 3 minus column 0, the side where clip x ≤ w. Normalize is applied so that CullMe can
            // compare the plane value against a sphere radius.
            myFrustum[0].A = resultData[3] - resultData[0];
            myFrustum[0].B = resultData[7] - resultData[4];
            myFrustum[0].C = resultData[11] - resultData[8];
            myFrustum[0].D = resultData[15] - resultData[12];
            myFrustum[0].Normalize();
            // Column 3 plus column 0 bounds the side where x ≥ −w.
            myFrustum[1].A = resultData[3] + resultData[0];
            myFrustum[1].B = resultData[7] + resultData[4];
            myFrustum[1].C = resultData[11] + resultData[8];
            myFrustum[1].D = resultData[15] + resultData[12];
            myFrustum[1].Normalize();
            // Column 3 plus column 1 bounds the side where y ≥ −w.
            myFrustum[2].A = resultData[3] + resultData[1];
            myFrustum[2].B = resultData[7] + resultData[5];
            myFrustum[2].C = resultData[11] + resultData[9];
            myFrustum[2].D = resultData[15] + resultData[13];
            myFrustum[2].Normalize();
            // Column 3 minus column 1 bounds the side where y ≤ w.
            myFrustum[3].A = resultData[3] - resultData[1];
            myFrustum[3].B = resultData[7] - resultData[5];
            myFrustum[3].C = resultData[11] - resultData[9];
            myFrustum[3].D = resultData[15] - resultData[13];
            myFrustum[3].Normalize();
            // Column 3 minus column 2 bounds z ≤ w, the far side.
            myFrustum[4].A = resultData[3] - resultData[2];
            myFrustum[4].B = resultData[7] - resultData[6];
            myFrustum[4].C = resultData[11] - resultData[10];
            myFrustum[4].D = resultData[15] - resultData[14];
            myFrustum[4].Normalize();
            // Column 3 plus column 2 bounds z ≥ −w, the near side. Pan intersects its rays with
            // this plane at index 5.
            myFrustum[5].A = resultData[3] + resultData[2];
            myFrustum[5].B = resultData[7] + resultData[6];
            myFrustum[5].C = resultData[11] + resultData[10];
            myFrustum[5].D = resultData[15] + resultData[14];
            myFrustum[5].Normalize();
        }

        protected static Floating87.Control87Clr m_Control87 = new Floating87.Control87Clr();


        public virtual void Render(ISceneGraph theScene,
              ICameraNode theCamera)
        {
            // Only rebuilds the matrices, clip distances and frustum through SetCamera; no drawing
            // happens at this level.
            SetCamera(theScene, theCamera);
        }

        public virtual Bitmap RenderToImage(ISceneGraph theScene,
              ICameraNode theCamera, int imageWidth, int imageHeight)
        {
            // Returns null; no image is produced at this level.
            return null;
        }

        /// <summary>
        /// PushTransform, SetTransform, PopTransform and RenderMe have empty bodies here.
        /// </summary>
        public virtual void PushTransform()
        {
        }

        public virtual void SetTransform(Transform3D trans)
        {
        }

        public virtual void PopTransform()
        {
        }

        public virtual void RenderMe(ISceneNode node)
        {
        }

        /// <summary>
        /// Returns true when the node's world bounding sphere lies completely outside any one
        /// frustum plane, so the node can be skipped. It needs myFrustum to have been built by
        /// SetCamera.
        /// </summary>
        public virtual bool CullMe(ISceneNode node)
        {
            // Lights and nodes that carry 3D lines or snap points are never culled.
            if ((node is ILightNode) || node.HasLines3D || (node.HasSnapPoints))
                return false; // always render since object is not very big
            Vector3 center = node.WorldBounds.SphereCenter;
            double radius = node.WorldBounds.SphereRadius;
            // near, far, left, right, up, down
            for (int i = 0; i < 6; i++)
            {
                // Signed distance of the sphere centre from plane i. Given how SetCamera built and
                // normalized the planes, the inside is positive.
                double planeDistance = myFrustum[i].A * center.x + myFrustum[i].B * center.y + myFrustum[i].C * center.z + myFrustum[i].D;
                // A node is culled only when the whole sphere is outside. With radius 3, a
                // distance of −5 culls and −2 does not, and a sphere just touching the plane at −3
                // also culls.
                if (planeDistance <= -radius)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void TextureDeleted(ITexture theTexture)
        {
        }

        public virtual void TextureChanged(ITexture theTexture)
        {
        }

        /// <summary>
        /// Aims the camera at the scene's bounding-sphere centre and moves it straight above along
        /// +y. The distance grows with the sphere and with the viewport's stretch, and SetCamera is
        /// not called.
        /// </summary>
        public virtual void ShowAll(ISceneGraph theScene, ICameraNode theCamera)
        {
            if ((theCamera == null) || (theScene == null))
            {
                return;
            }
            double sceneRadius = theScene.WorldBounds.SphereRadius;
            Vector3 sceneCenter = theScene.WorldBounds.SphereCenter;
            // A scene with a radius of 1e-8 or less leaves the camera untouched.
            if (sceneRadius > 0.00000001)
            {
                theCamera.Target = sceneCenter;

                // adjust position
                // calculate height of our box (minimum size is 1.0)
                double ext = (double)myWidth / (double)myHeight;
                // ext is the long side over the short side, never below 1, so both 600 × 800 and
                // 800 × 600 give 1.333.
                if (ext < 1)
                {
                    ext = 1 / ext;
                }
                // The square root of 4r² is 2r, so radius 3 at 800 × 600 gives posDist = 1.333 × 6
                // = 8.
                double posDist = ext * System.Math.Sqrt(sceneRadius * sceneRadius * 4);
                // The position is set first, then SetPhiPsi is called with the fixed angles 310
                // and −30.
                theCamera.Position = new Vector3(sceneCenter.x, sceneCenter.y + posDist, sceneCenter.z);
                theCamera.SetPhiPsi(310, -30);
            }
        }

        /// <summary>
        /// Builds the world-space ray through pixel (x, y), with y counted downward from the top
        /// row. The ray length is double.MaxValue, and callers shorten it.
        /// </summary>
        public virtual Ray GetRay(double x, double y, ICameraNode theCamera)
        {
            Ray ret = new Ray();

            double nearClip = myClipNear;

            if (theCamera == null)
            {
                throw new BaseArgumentNullException("theCamera");
            }

            // Orthographic rays all share the camera direction and start at points spread across
            // the view plane. Perspective rays all start at the camera position and fan out.
            if (theCamera.Ortho)
            {
                Vector3 d = new Vector3(theCamera.Direction);
                Vector3 u = new Vector3(theCamera.Up);

                // right and u are rebuilt from Direction and Up so that both are perpendicular to
                // the viewing direction. right is normalized here and later scaled to the
                // half-width of the view plane.
                Vector3 right = Vector3.CrossProduct(u, d);
                right.Normalize();
                u = Vector3.CrossProduct(right, d);

                // iw and ih turn a pixel into the range −1..1. x·iw − 1 maps pixel 0 to −1 and
                // pixel 400 of 800 to 0, and (height − y − 1)·ih − 1 flips the rows so that the
                // top row gives nearly +1.
                double iw = 2.0 / myWidth;
                double ih = 2.0 / myHeight;

                double fov = theCamera.FieldOfView;
                // The half-height here comes from the diagonal pixel size, FieldOfView and
                // myClipNear, and myClipNear is whatever the last SetCamera call left.
                double startN = System.Math.Sqrt(myWidth * myWidth + myHeight * myHeight);
                double tileSize = startN / (2 * System.Math.Tan(fov));


                double camdist = tileSize;
                double top = myHeight * nearClip / (2 * camdist);
                double rightSide = top * (((double)myWidth) / (double)myHeight);
                right *= rightSide;
                u *= top;

                ret.direction.CopyValuesFrom(d);
                ret.origin.CopyValuesFrom(theCamera.Position);

                // The origin is offset along right and u by the normalized pixel position, so
                // pixel (400, 299) of 800 × 600 starts exactly at the camera position.
                ret.origin -= right * (x * iw - 1);
                ret.origin -= u * (((myHeight - y - 1) * ih) - 1);

                ret.length = double.MaxValue;


            }
            else
            {
                Vector3 d = new Vector3(theCamera.Direction);
                Vector3 u = new Vector3(theCamera.Up);

                Vector3 right = Vector3.CrossProduct(u, d);
                right.Normalize();
                u = Vector3.CrossProduct(right, d);

                double iw = 2.0 / myWidth;
                double ih = 2.0 / myHeight;

                // fov here is half the field of view. xf is tan(fov) and yf = xf / (height/width),
                // so a field of view of π/2 at 800 × 600 gives xf = 1 and yf = 1.333. right is
                // scaled by yf and u by xf.
                double fov = theCamera.FieldOfView / 2;
                double ratio = ((double)myHeight) / (double)myWidth;

                double xf = System.Math.Sin(fov) / System.Math.Cos(fov);
                double yf = xf / ratio;
                right *= yf;
                u *= xf;

                ret.origin.CopyValuesFrom(theCamera.Position);
                ret.direction.CopyValuesFrom(d);
                // Tilts the direction by the same normalized pixel offsets, then normalizes it.
                // The centre pixel keeps the camera direction.
                ret.direction -= right * (x * iw - 1);
                ret.direction -= u * (((myHeight - y - 1) * ih) - 1);
                ret.direction.Normalize();
                ret.length = double.MaxValue;
            }

            return ret;
        }

        public virtual bool PickObject(
            double x, double y,
            ISceneGraph theScene,
            ICameraNode theCamera,
            ref ISceneNode node,
            Vector3 pos, SnapFlags snapsOn, double pickRadius
        )
        {
            // Convenience overload that ignores no node.
            return PickObject(x, y, null, theScene, theCamera, ref node, pos, snapsOn, pickRadius);
        }

        public virtual bool PickObject(
            double x, double y,
            ISceneNode ignoreNode,
            ISceneGraph theScene,
            ICameraNode theCamera,
            ref ISceneNode node,
            Vector3 pos, SnapFlags snapsOn, double pickRadius
        )
        {
            Ray r = GetRay(x, y, theCamera);
            // Caps the ray at the distance to the scene's bounding-sphere centre plus the sphere's
            // diameter. An origin 10 units from a centre with radius 3 gives a length of 16.
            r.length = r.origin.GetDistanceTo(theScene.WorldBounds.SphereCenter) +
                theScene.WorldBounds.SphereRadius * 2;
            return PickObject(new Vector2(x, y), r, ignoreNode, theScene, theCamera,
                ref node, pos, snapsOn, pickRadius);
        }

        /// <summary>
        /// Snaps a cursor to measurements, 3D lines, triangle vertices, triangle edges or faces,
        /// according to the flags. node receives the hit and pos its position. pickRadius is in
        /// pixels and shrinks with each accepted candidate, so later candidates must be closer on
        /// screen.
        /// </summary>
        public virtual bool PickObject(
             Vector2 pixelPos,
             Ray r,
             ISceneNode ignoreNode,
             ISceneGraph theScene,
             ICameraNode theCamera,
             ref ISceneNode node,
             Vector3 pos, SnapFlags snapsOn, double pickRadius
         )
        {
            // SnapOnNothing returns before node is cleared, so the caller's node keeps its
            // previous value. Every other path sets node to null first.
            if (snapsOn == SnapFlags.SnapOnNothing)
            {
                return false;
            }
            node = null;
            Vector2 pixpos = pixelPos;
            // for saving the face index
            int faceIndex = -1;
            // Line phase: measurement segments between the world positions of their two nodes are
            // tested against the ray first, then the scene's Lines3D.
            if ((snapsOn & SnapFlags.SnapOnLines) == SnapFlags.SnapOnLines)
            {
                // measurements point snapping
                foreach (Measurement3D m in theScene.Measures)
                {
                    // Measurements with either node missing, or attached to ignoreNode, are
                    // skipped.
                    if (m.Node1 == null || m.Node2 == null)
                    {
                        continue;
                    }
                    if (m.Node1 == ignoreNode || m.Node2 == ignoreNode)
                    {
                        continue;
                    }
                    Vector3 mPos1 = m.Position1.Transformed(m.Node1.WorldTransform.Matrix);
                    Vector3 mPos2 = m.Position2.Transformed(m.Node2.WorldTransform.Matrix);
                    Vector3 v1 = new Vector3();
                    Vector3 v2 = new Vector3();
                    // Only positive results are used. The v1 and v2 that IntersectsLine filled are
                    // then projected, and their separation in pixels is compared with pickRadius
                    // using ≤, so a tie replaces an earlier hit.
                    double lineResult = r.IntersectsLine(mPos1, mPos2, false, v1, v2);
                    // we´re looking from -inf (behind camera) to x, so 3D is more important
                    if (lineResult > 0)
                    {
                        Vector2 vtemp1 = WCtoDC(v1);
                        Vector2 vtemp2 = WCtoDC(v2);
                        lineResult = vtemp1.GetDistanceTo(vtemp2);
                        if (lineResult <= pickRadius)
                        {
                            pickRadius = lineResult;
                            if (pos != null)
                            {
                                pos.CopyValuesFrom(v1);
                            }
                            node = m.Node1;
                            // Shortening the ray to the accepted point also shortens the ray that
                            // is later passed to GetRayIntersection.
                            r.length = r.origin.GetDistanceTo(v1);
                        }
                    }
                }
                foreach (ColoredLine3 a in theScene.Lines3D)
                {
                    if (a.ParentNode == ignoreNode)
                    {
                        continue;
                    }
                    Vector3 a3 = a.Line.p1;
                    Vector3 a4 = a.Line.p2;
                    Vector3 dc3 = new Vector3();
                    Vector3 dc4 = new Vector3();
                    // Endless lines are passed to IntersectsLine through a.Endless. Otherwise the
                    // test mirrors the measurement one and reports the line's ParentNode.
                    double lineResult = r.IntersectsLine(a3, a4, a.Endless, dc3, dc4);
                    // we´re looking from -inf (behind camera) to x, so 3D is more important
                    if (lineResult > 0)
                    {
                        Vector2 vtemp1 = WCtoDC(dc3);
                        Vector2 vtemp2 = WCtoDC(dc4);
                        lineResult = vtemp1.GetDistanceTo(vtemp2);
                        if (lineResult <= pickRadius)
                        {
                            pickRadius = lineResult;
                            if (pos != null)
                            {
                                pos.CopyValuesFrom(dc3);
                            }
                            node = a.ParentNode;
                            r.length = r.origin.GetDistanceTo(dc3);
                        }
                    }
                }
                // When only SnapOnLines is set the method ends here. Combined flags fall through
                // to the face test with the shortened ray and the reduced pickRadius.
                if (snapsOn == SnapFlags.SnapOnLines)
                {
                    return (node != null);
                }
            }
            if (
                 ((snapsOn & SnapFlags.SnapOnFaces) == SnapFlags.SnapOnFaces) ||
                 ((snapsOn & SnapFlags.SnapOnPoints) == SnapFlags.SnapOnPoints) ||
                 ((snapsOn & SnapFlags.SnapOnEdges) == SnapFlags.SnapOnEdges)
            )
            {
                ISceneNode Node = null;
                Vector3 wpoint = new Vector3();
                // Intersects the ray with the scene, skipping ignoreNode. Only a hit with
                // faceIndex ≥ 0 is used below.
                if (theScene.GetRayIntersection(r, ignoreNode, ref Node, wpoint, null, null, out faceIndex))
                {
                    // gotten an intersection
                    if (faceIndex >= 0)
                    {
                        // With faces alone, the ray hit point is accepted without any radius
                        // check. pos must not be null on this path and the ones below, unlike in
                        // the line phase.
                        if (snapsOn == SnapFlags.SnapOnFaces)
                        {
                            pos.CopyValuesFrom(wpoint);
                            node = Node;
                            return true;
                        }
                        else
                        {
                            int v1 = 0;
                            int v2 = 0;
                            int v3 = 0;
                            Vector3 p1 = new Vector3();
                            Vector3 p2 = new Vector3();
                            Vector3 p3 = new Vector3();
                            // Reads the hit triangle's three vertex indices and positions from the
                            // node's display list, moves them into world space, then projects them
                            // to pixels.
                            Node.DisplayList.GetFace(faceIndex, ref v1, ref v2, ref v3);
                            Node.DisplayList.GetVertex(v1, p1);
                            Node.DisplayList.GetVertex(v2, p2);
                            Node.DisplayList.GetVertex(v3, p3);
                            p1.Transform(Node.WorldTransform.Matrix);
                            p2.Transform(Node.WorldTransform.Matrix);
                            p3.Transform(Node.WorldTransform.Matrix);

                            // get screenpositions
                            Vector2 pd1 = WCtoDC(p1);
                            Vector2 pd2 = WCtoDC(p2);
                            Vector2 pd3 = WCtoDC(p3);
                            // check points
                            if ((snapsOn & SnapFlags.SnapOnPoints) == SnapFlags.SnapOnPoints)
                            {
                                double d1 = System.Math.Sqrt((pd1.x - pixpos.x) * (pd1.x - pixpos.x) +
                                                    (pd1.y - pixpos.y) * (pd1.y - pixpos.y));
                                double d2 = System.Math.Sqrt((pd2.x - pixpos.x) * (pd2.x - pixpos.x) +
                                                    (pd2.y - pixpos.y) * (pd2.y - pixpos.y));
                                double d3 = System.Math.Sqrt((pd3.x - pixpos.x) * (pd3.x - pixpos.x) +
                                                    (pd3.y - pixpos.y) * (pd3.y - pixpos.y));
                                // Only the vertex nearest the cursor on screen is tried, and only
                                // if it beats pickRadius. If d1 ties with another distance, the
                                // choice falls to the later branches, so equal d1 and d2 select
                                // vertex 2 or vertex 3.
                                if (d1 < d2 && d1 < d3)
                                {
                                    if (d1 < pickRadius)
                                    {
                                        pickRadius = d1;
                                        pos.CopyValuesFrom(p1);
                                        node = Node;
                                    }
                                }
                                else if (d2 < d3)
                                {
                                    if (d2 < pickRadius)
                                    {
                                        pickRadius = d2;
                                        pos.CopyValuesFrom(p2);
                                        node = Node;
                                    }
                                }
                                else if (d3 < pickRadius)
                                {
                                    pickRadius = d3;
                                    pos.CopyValuesFrom(p3);
                                    node = Node;
                                }
                            }
                            // check edges
                            if ((snapsOn & SnapFlags.SnapOnEdges) == SnapFlags.SnapOnEdges)
                            {
                                // Edge candidates are the points that Line3.PerpendicularPoint
                                // returns for each triangle edge together with the ray hit point.
                                // The nearest one on screen is chosen as for the vertices, and it
                                // can replace a vertex snap because pickRadius carries over.
                                Vector3 point1 = Line3.PerpendicularPoint(p1, p2, wpoint);
                                Vector3 point2 = Line3.PerpendicularPoint(p2, p3, wpoint);
                                Vector3 point3 = Line3.PerpendicularPoint(p3, p1, wpoint);

                                pd1 = WCtoDC(point1);
                                pd2 = WCtoDC(point2);
                                pd3 = WCtoDC(point3);

                                double d1 = System.Math.Sqrt((pd1.x - pixpos.x) * (pd1.x - pixpos.x) +
                                                    (pd1.y - pixpos.y) * (pd1.y - pixpos.y));
                                double d2 = System.Math.Sqrt((pd2.x - pixpos.x) * (pd2.x - pixpos.x) +
                                                    (pd2.y - pixpos.y) * (pd2.y - pixpos.y));
                                double d3 = System.Math.Sqrt((pd3.x - pixpos.x) * (pd3.x - pixpos.x) +
                                                    (pd3.y - pixpos.y) * (pd3.y - pixpos.y));
                                if (d1 < d2 && d1 < d3)
                                {
                                    if (d1 < pickRadius)
                                    {
                                        pickRadius = d1;
                                        pos.CopyValuesFrom(point1);
                                        node = Node;
                                    }
                                }
                                else if (d2 < d3)
                                {
                                    if (d2 < pickRadius)
                                    {
                                        pickRadius = d2;
                                        pos.CopyValuesFrom(point2);
                                        node = Node;
                                    }
                                }
                                else if (d3 < pickRadius)
                                {
                                    pickRadius = d3;
                                    pos.CopyValuesFrom(point3);
                                    node = Node;
                                }
                            } // if SnapOnEdges
                            // Falls back to the raw hit point only when no vertex, edge or earlier
                            // line candidate has set node, so a line snap found above wins over
                            // this fallback.
                            if ((snapsOn & SnapFlags.SnapOnFaces) == SnapFlags.SnapOnFaces
                                && node == null)
                            {
                                pickRadius = 0;
                                pos.CopyValuesFrom(wpoint);
                                node = Node;
                            }
                        }
                    }
                }
                return (node != null);
            }
            return node != null;
        }

        public virtual bool SnapCursor(
            double x, double y,
            ISceneGraph theScene,
            ICameraNode theCamera,
            ISceneNode ignoreNode,
            SnapFlags snapsOn,
            double pickRadius,
            out SnapResult result
         )
        {
            // Wraps a single ignored node in a one-element list, or passes null when there is
            // none.
            ISceneNodeList il = null;
            if (ignoreNode != null)
            {
                il = new SceneNodeList(1);
                il.Add(ignoreNode);
            }
            return SnapCursor(x, y, theScene, theCamera,
                il, snapsOn, pickRadius, out result);
        }

        /// <summary>
        /// Fills result with the best snap for pixel (x, y): the face hit first, then measurement
        /// and line snaps, then the vertices and edges of the hit triangle. pickRadius is in pixels
        /// and narrows with each accepted candidate.
        /// </summary>
        public virtual bool SnapCursor(
            double x, double y,
            ISceneGraph theScene,
            ICameraNode theCamera,
            ISceneNodeList ignoreNodes,
            SnapFlags snapsOn,
            double pickRadius,
            out SnapResult result
        )
        {
            // result is fully reset before any early return, so a false return still leaves hit =
            // false, FaceHit −1 and SnappedOn = SnapOnNothing.
            result.hit = false;
            result.FaceHit = -1;
            result.LineHit = null;
            result.NodeHit = null;
            result.PointHit = new Vector3();
            result.PlaneHit = null;
            result.SnappedOn = SnapFlags.SnapOnNothing;
            if (snapsOn == SnapFlags.SnapOnNothing)
            {
                return false;
            }
            // Uses the same length cap as PickObject: the distance to the scene's bounding-sphere
            // centre plus its diameter.
            Ray r = GetRay(x, y, theCamera);
            r.length = r.origin.GetDistanceTo(theScene.WorldBounds.SphereCenter) +
                theScene.WorldBounds.SphereRadius * 2;
            // The face intersection is computed for every flag combination except SnapOnNothing.
            // Its NodeHit, PointHit and FaceHit later supply the triangle for vertex and edge
            // snapping, even when faces themselves are not wanted.
            result.hit = theScene.GetRayIntersection(r, ignoreNodes, ref result.NodeHit,
                result.PointHit, null, null, out result.FaceHit);
            // With faces alone, the method reports the hit and, for a triangle, also the plane
            // through its three world-space vertices.
            if (snapsOn == SnapFlags.SnapOnFaces)
            {
                if (result.hit)
                {
                    result.SnappedOn = SnapFlags.SnapOnFaces;
                }
                if (result.hit && result.FaceHit >= 0)
                {
                    int v1 = 0;
                    int v2 = 0;
                    int v3 = 0;
                    Vector3 p1 = new Vector3();
                    Vector3 p2 = new Vector3();
                    Vector3 p3 = new Vector3();
                    result.NodeHit.DisplayList.GetFace(result.FaceHit, ref v1, ref v2, ref v3);
                    result.NodeHit.DisplayList.GetVertex(v1, p1);
                    result.NodeHit.DisplayList.GetVertex(v2, p2);
                    result.NodeHit.DisplayList.GetVertex(v3, p3);
                    p1.Transform(result.NodeHit.WorldTransform.Matrix);
                    p2.Transform(result.NodeHit.WorldTransform.Matrix);
                    p3.Transform(result.NodeHit.WorldTransform.Matrix);
                    result.PlaneHit = new Plane(p1, p2, p3);
                }
                return result.hit;
            }
            // Without SnapOnFaces the face hit does not count as a result, although NodeHit and
            // FaceHit still hold it for the vertex and edge stages.
            if ((snapsOn & SnapFlags.SnapOnFaces) != SnapFlags.SnapOnFaces)
            {
                result.hit = false;
            }
            else if (result.hit)
            {
                result.SnappedOn = SnapFlags.SnapOnFaces;
            }
            // check for point/edge snapping on measurements
            if ((snapsOn & SnapFlags.SnapOnLines) == SnapFlags.SnapOnLines)
            {
                // measurements point snapping
                foreach (Measurement3D m in theScene.Measures)
                {
                    if (m.Node1 == null || m.Node2 == null)
                    {
                        continue;
                    }
                    // A measurement is dropped if either of its nodes is in ignoreNodes.
                    if (ignoreNodes != null)
                    {
                        if ((ignoreNodes.IndexOf(m.Node1) >= 0) ||
                            (ignoreNodes.IndexOf(m.Node2) >= 0))
                        {
                            //ignore this one since a node is (at least partly) ignored
                            continue;
                        }
                    }
                    Vector3 mPos1 = m.Position1.Transformed(m.Node1.WorldTransform.Matrix);
                    Vector3 mPos2 = m.Position2.Transformed(m.Node2.WorldTransform.Matrix);
                    Vector3 v1 = new Vector3();
                    Vector3 v2 = new Vector3();
                    double lineResult = r.IntersectsLine(mPos1, mPos2, false, v1, v2);
                    // we´re looking from -inf (behind camera) to x, so 3D is more important
                    if (lineResult > 0)
                    {
                        // Admits only candidates nearer along the ray than r.length. Each accepted
                        // measurement or line lowers r.length to its own distance.
                        double dist = v1.GetDistanceTo(r.origin);
                        if (dist < r.length)
                        {
                            Vector2 vpoint1 = WCtoDC(mPos1);
                            Vector2 vpoint2 = WCtoDC(mPos2);
                            Vector2 vpoint3 = WCtoDC(v1);
                            Vector2 vpoint4 = WCtoDC(v2);
                            // Both measurement endpoints are preferred over the nearest line
                            // point. Each endpoint is compared on screen with the projection of
                            // v2, and the first one within pickRadius wins as a point snap.
                            if (vpoint1.GetDistanceTo(vpoint4) <= pickRadius)
                            {
                                r.length = dist;
                                pickRadius = vpoint1.GetDistanceTo(vpoint4);
                                // FaceHit −1 marks a hit that is not a face, which also makes the
                                // triangle stage below return early.
                                result.FaceHit = -1;
                                result.PointHit = mPos1;
                                result.NodeHit = m.Node1;
                                result.LineHit = null;
                                result.SnappedOn = SnapFlags.SnapOnPoints;
                                result.hit = true;
                            }
                            else if (vpoint2.GetDistanceTo(vpoint4) <= pickRadius)
                            {
                                r.length = dist;
                                pickRadius = vpoint2.GetDistanceTo(vpoint4);
                                result.FaceHit = -1;
                                result.PointHit = mPos2;
                                result.NodeHit = m.Node2;
                                result.LineHit = null;
                                result.SnappedOn = SnapFlags.SnapOnPoints;
                                result.hit = true;
                            }
                            else if (vpoint3.GetDistanceTo(vpoint4) <= pickRadius)
                            {
                                // Otherwise the point on the measurement line is snapped, with
                                // LineHit spanning both endpoints.
                                r.length = dist;
                                pickRadius = vpoint3.GetDistanceTo(vpoint4);
                                result.FaceHit = -1;
                                result.PointHit = v1;
                                result.NodeHit = m.Node1;
                                result.LineHit = new Line3(mPos1, mPos2);
                                result.SnappedOn = SnapFlags.SnapOnLines;
                                result.hit = true;
                            }
                        }
                    }
                }
                // Scene lines whose ParentNode is in ignoreNodes are skipped. The rest are tested
                // like measurements, but without the endpoint preference.
                foreach (ColoredLine3 a in theScene.Lines3D)
                {
                    if (ignoreNodes != null)
                    {
                        if (ignoreNodes.IndexOf(a.ParentNode) >= 0)
                        {
                            // ignore this node
                            continue;
                        }
                    }
                    Vector3 a3 = a.Line.p1;
                    Vector3 a4 = a.Line.p2;
                    Vector3 dc3 = new Vector3();
                    Vector3 dc4 = new Vector3();
                    double lineResult = r.IntersectsLine(a3, a4, a.Endless, dc3, dc4);
                    // we´re looking from -inf (behind camera) to x, so 3D is more important
                    if (lineResult > 0)
                    {
                        double dist = dc3.GetDistanceTo(r.origin);
                        if (dist < r.length)
                        {
                            Vector2 vpoint1 = WCtoDC(dc3);
                            Vector2 vpoint2 = WCtoDC(dc4);
                            if (vpoint1.GetDistanceTo(vpoint2) <= pickRadius)
                            {
                                r.length = dist;
                                pickRadius = vpoint1.GetDistanceTo(vpoint2);
                                result.FaceHit = -1;
                                result.PointHit = dc3;
                                result.NodeHit = a.ParentNode;
                                result.LineHit = new Line3(a3, a4);
                                result.SnappedOn = SnapFlags.SnapOnLines;
                                result.hit = true;
                            }
                        }
                    }
                }
            } // SnapOnLines
            // Vertex and edge snapping need a triangle. No node, a hit that is not a triangle, or
            // any accepted line snap returns here.
            if (result.NodeHit == null || result.FaceHit < 0)
            {
                return result.hit;
            }
            // if we got one point on the node then snap
            int vert1 = 0;
            int vert2 = 0;
            int vert3 = 0;
            Vector3 point1 = new Vector3();
            Vector3 point2 = new Vector3();
            Vector3 point3 = new Vector3();
            result.NodeHit.DisplayList.GetFace(result.FaceHit, ref vert1, ref vert2, ref vert3);
            result.NodeHit.DisplayList.GetVertex(vert1, point1);
            result.NodeHit.DisplayList.GetVertex(vert2, point2);
            result.NodeHit.DisplayList.GetVertex(vert3, point3);
            point1.Transform(result.NodeHit.WorldTransform.Matrix);
            point2.Transform(result.NodeHit.WorldTransform.Matrix);
            point3.Transform(result.NodeHit.WorldTransform.Matrix);
            Vector2 pd1 = WCtoDC(point1);
            Vector2 pd2 = WCtoDC(point2);
            Vector2 pd3 = WCtoDC(point3);

            // PlaneHit is set from the triangle even when no later check changes PointHit.
            result.PlaneHit = new Plane(point1, point2, point3);

            // check for border edges (of face)
            bool b1;
            bool b2;
            bool b3;
            // The code pairs b1 with edge point1–point2, b2 with point2–point3 and b3 with
            // point3–point1, matching the edge checks below.
            result.NodeHit.GetFaceBorderInfo(result.FaceHit, out b1, out b2, out b3);
            // find out which points we want to connect to

            // points!
            if ((snapsOn & SnapFlags.SnapOnPoints) == SnapFlags.SnapOnPoints)
            {
                // A vertex is considered only when one of its two adjacent edges is flagged:
                // point1 needs b1 or b3, point2 needs b1 or b2, and point3 needs b2 or b3. Each
                // passing vertex replaces the previous one if it is closer in pixels.
                if (b1 || b3)
                {
                    double d1 = System.Math.Sqrt((pd1.x - x) * (pd1.x - x) +
                                        (pd1.y - y) * (pd1.y - y));
                    if (d1 < pickRadius)
                    {
                        pickRadius = d1;
                        result.PointHit = point1;
                        result.SnappedOn = SnapFlags.SnapOnPoints;
                        result.hit = true;
                    }
                }
                if (b1 || b2)
                {
                    double d2 = System.Math.Sqrt((pd2.x - x) * (pd2.x - x) +
                                        (pd2.y - y) * (pd2.y - y));
                    if (d2 < pickRadius)
                    {
                        pickRadius = d2;
                        result.PointHit = point2;
                        result.SnappedOn = SnapFlags.SnapOnPoints;
                        result.hit = true;
                    }
                }
                if (b2 || b3)
                {
                    double d3 = System.Math.Sqrt((pd3.x - x) * (pd3.x - x) +
                                        (pd3.y - y) * (pd3.y - y));
                    if (d3 < pickRadius)
                    {
                        pickRadius = d3;
                        result.PointHit = point3;
                        result.SnappedOn = SnapFlags.SnapOnPoints;
                        result.hit = true;
                    }
                }
            }

            // edges...
            if ((snapsOn & SnapFlags.SnapOnEdges) == SnapFlags.SnapOnEdges)
            {
                // Edges are tried only when no point snap was accepted. Each flagged edge
                // contributes the PerpendicularPoint for that edge and the current PointHit, which
                // an earlier accepted edge may already have moved, and it is kept when its pixel
                // distance beats pickRadius.
                if (result.SnappedOn != SnapFlags.SnapOnPoints)
                {
                    if (b1)
                    {
                        Vector3 npoint1 = Line3.PerpendicularPoint(point1, point2, result.PointHit);
                        Vector2 pd4 = WCtoDC(npoint1);
                        double d4 = System.Math.Sqrt((pd4.x - x) * (pd4.x - x) +
                                            (pd4.y - y) * (pd4.y - y));
                        if (d4 < pickRadius)
                        {
                            pickRadius = d4;
                            result.LineHit = new Line3(point1, point2);
                            result.PointHit = npoint1;
                            result.SnappedOn = SnapFlags.SnapOnEdges;
                            result.hit = true;
                        }
                    }
                    if (b2)
                    {
                        Vector3 npoint2 = Line3.PerpendicularPoint(point2, point3, result.PointHit);
                        Vector2 pd5 = WCtoDC(npoint2);
                        double d5 = System.Math.Sqrt((pd5.x - x) * (pd5.x - x) +
                                            (pd5.y - y) * (pd5.y - y));
                        if (d5 < pickRadius)
                        {
                            pickRadius = d5;
                            result.LineHit = new Line3(point2, point3);
                            result.PointHit = npoint2;
                            result.SnappedOn = SnapFlags.SnapOnEdges;
                            result.hit = true;
                        }
                    }
                    if (b3)
                    {
                        Vector3 npoint3 = Line3.PerpendicularPoint(point3, point1, result.PointHit);
                        Vector2 pd6 = WCtoDC(npoint3);
                        double d6 = System.Math.Sqrt((pd6.x - x) * (pd6.x - x) +
                                            (pd6.y - y) * (pd6.y - y));
                        if (d6 < pickRadius)
                        {
                            pickRadius = d6;
                            result.LineHit = new Line3(point3, point1);
                            result.PointHit = npoint3;
                            result.SnappedOn = SnapFlags.SnapOnEdges;
                            result.hit = true;
                        }
                    }
                }
            }
            return result.hit;
        }

        /// <summary>
        /// Pans by a pixel offset. The target is projected to device coordinates, shifted by dx and
        /// dy, and unprojected; the camera position and target both move by the resulting world
        /// offset, and then SetCamera refreshes the matrices.
        /// </summary>
        public virtual void PanBy(int dx, int dy, ISceneGraph theScene, ICameraNode theCamera)
        {
            Vector3 position = theCamera.Position;
            Vector3 target = theCamera.Target;

            // The projection here uses the matrices left by the previous SetCamera call.
            Vector3 ccam = WCtoDC3(target);
            ccam.x += dx;
            ccam.y += dy;

            Vector3 ldest = DCtoWC3(ccam);
            Vector3 t = ldest - target;
            theCamera.Target = theCamera.Target + t;
            theCamera.Position = theCamera.Position + t;
            SetCamera(theScene, theCamera);
        }

        /// <summary>
        /// Drag-style pan. Rays through the from and to pixels are intersected with frustum plane 5
        /// from SetCamera, and the camera and target shift by the from point minus the to point, so
        /// the scene follows the cursor.
        /// </summary>
        public virtual void Pan(Point from, Point to, ISceneGraph theScene, ICameraNode theCamera)
        {
            Ray r0 = GetRay(from.X, from.Y, theCamera);
            Ray r1 = GetRay(to.X, to.Y, theCamera);

            // The Distance values are used as returned. myFrustum must already exist from
            // SetCamera.
            IntersectResult i1 = r0.IntersectsPlane(myFrustum[5]);
            IntersectResult i2 = r1.IntersectsPlane(myFrustum[5]);

            Vector3 p1 = r0.origin + r0.direction * i1.Distance;
            Vector3 p2 = r1.origin + r1.direction * i2.Distance;

            Vector3 c = p1 - p2;

            theCamera.Target = theCamera.Target + c;
            theCamera.Position = theCamera.Position + c;
            SetCamera(theScene, theCamera);
        }

        /// <summary>
        /// Scales the distance from camera to target by factor while the target stays fixed. The
        /// result is clamped between 0.0005 and 1000 times the scene's bounding radius.
        /// </summary>
        public virtual void ZoomFactor(double factor, ISceneGraph theScene, ICameraNode theCamera)
        {
            // calculate new camera->target vector
            Vector3 camVector = theCamera.Target - theCamera.Position;
            double camDistance = camVector.Length;

            // get the bounding sphere radius - this is used to calculate
            // the new camera pos and hte clipping planes
            double boundsRadius = theScene.WorldBounds.SphereRadius;

            // Nothing happens when the scene radius is 1e-8 or less, or when the camera is within
            // 0.001 of its target.
            if ((boundsRadius > 0.00000001) && (camDistance > 0.001))
            {
                camVector = camVector / camDistance;
                camDistance *= (double)factor;
                // Example with radius 2 and distance 10: factor 0.5 gives 5; factor 0.00001 gives
                // 0.0001, which is raised to 0.001; factor 500 gives 5000, which is lowered to
                // 2000.
                if (camDistance < (0.0005d * boundsRadius))
                {
                    camDistance = 0.0005d * boundsRadius;
                }
                else if (camDistance > (1000d * boundsRadius))
                {
                    camDistance = 1000d * boundsRadius;
                }
                // camVector was normalized above, so the position lands exactly camDistance behind
                // the target along the old viewing line.
                theCamera.Position = theCamera.Target - camVector * camDistance;
                SetCamera(theScene, theCamera);
            }
        }

        /// <summary>
        /// Zooms to a device-space rectangle. The target is moved along the ray through the box
        /// centre at the old camera distance, then camera and target advance together along
        /// Direction by a box-to-viewport ratio.
        /// </summary>
        public virtual void ZoomRect(BBox2 zoomBox, ISceneGraph theScene, ICameraNode theCamera)
        {
            double c_Height = myHeight;
            double c_Width = myWidth;
            Vector2 center = zoomBox.GetCenter();

            // calculate distance to new view
            double cameraDist = theCamera.Position.GetDistanceTo(theCamera.Target);


            // set new center
            Ray vpDir = GetRay(center.x, center.y, theCamera);
            // For perspective cameras the ray starts at the camera, so this re-aims without moving
            // the camera. SetCamera then refreshes the matrices.
            theCamera.Target = vpDir.origin + vpDir.direction * cameraDist;
            SetCamera(theScene, theCamera);

            // zoom
            // to look nice there must be not any distortion,
            // use smaller factor to fit width or height
            double hdiff = c_Height - zoomBox.Height;
            double wdiff = c_Width - zoomBox.Width;
            double t = 1.0;
            Vector3 vec = new Vector3(theCamera.Direction);
            // The axis with the smaller leftover decides t. A 200 × 100 box in 800 × 600 leaves
            // 500 vertically and 600 horizontally, so t = 100 / 600 ≈ 0.167.
            if (hdiff < wdiff)
            {
                t = zoomBox.Height / c_Height;
            }
            else
            {
                t = zoomBox.Width / c_Width;
            }
            // set camera position forward by that distance
            theCamera.Position = theCamera.Position + vec * t;
            theCamera.Target = theCamera.Target + vec * t;
        }

        /// <summary>
        /// Finds the closest pair of snap points between two node lists by world distance. If that
        /// pair lies within SnapRadius, the move from the source point to the target point goes
        /// into MoveDir.
        /// </summary>
        public virtual bool SnapObjects(
             double SnapRadius,
             ISceneNodeList SnapSources,
             ISceneNodeList SnapTargets,
             Vector3 MoveDir
         )
        {
            // reset
            MoveDir.SetValues(0, 0, 0);
            // MoveDir is zeroed first, so every false return leaves it at (0, 0, 0).
            if ((SnapSources.Count == 0) || (SnapTargets.Count == 0))
            {
                return false;
            }
            // collect the points
            Vector3List snaps1 = new Vector3List();
            Vector3List snaps2 = new Vector3List();
            foreach (ISceneNode l in SnapSources)
            {
                l.ExtractSnapPoints(snaps1, true);
            }
            foreach (ISceneNode l in SnapTargets)
            {
                l.ExtractSnapPoints(snaps2, true);
            }
            double minDist = double.MaxValue;
            Vector3 p1 = null;
            Vector3 p2 = null;
            // Every source point is tested against every target point, so the cost is the product
            // of the two counts. The strict < keeps the first pair found among equal distances.
            foreach (Vector3 q in snaps1)
            {
                foreach (Vector3 r in snaps2)
                {
                    double t = q.GetDistanceTo(r);
                    if (t < minDist)
                    {
                        p1 = q;
                        p2 = r;
                        minDist = t;
                    }
                }
            }
            // If either list is empty after extraction, p1 stays null. A pair farther than
            // SnapRadius is rejected, while a pair at exactly SnapRadius passes.
            if ((p1 == null) || (p2 == null) || (minDist > SnapRadius))
            {
                return false;
            }
            // Example: source (0, 0, 0) and target (0.3, 0, 0) with SnapRadius 0.5 give MoveDir
            // (0.3, 0, 0).
            Vector3 z = p2 - p1;
            MoveDir.CopyValuesFrom(z);
            return true;
        }

        /// <summary>
        /// Snaps one node to the scene's SnapTargets. Candidate pairs must be within snapRadius
        /// pixels on screen, and among those the pair nearest in world space wins.
        /// </summary>
        public virtual bool SnapToSnapPoints(
            ISceneNode sourceNode, ISceneNodeList ignoreNodes, int snapRadius,
            Vector3 snapDir, ISceneGraph theScene, ICameraNode theCamera
        )
        {
            // reset
            snapDir.SetValues(0, 0, 0);
            if (theScene.SnapTargets.Count == 0)
            {
                return false;
            }
            // collect the points
            Vector3List snaps1 = new Vector3List(); // from node
            Vector3List snaps2 = new Vector3List(); // from all other snapnodes
            sourceNode.ExtractSnapPoints(snaps1, true);
            // The source node itself and any node in ignoreNodes are excluded. ignoreNodes must
            // not be null, since Contains is called on it.
            foreach (ISceneNode o in theScene.SnapTargets)
            {
                if (o != sourceNode)
                {
                    if (!ignoreNodes.Contains(o))
                    {
                        o.ExtractSnapPoints(snaps2, true);
                    }
                }
            }
            double minDist = double.MaxValue;
            Vector3 p1 = null;
            Vector3 p2 = null;

            foreach (Vector3 p in snaps1)
            {
                // Each source point is projected once per outer pass, and the target points are
                // projected again for every source point.
                Vector2 v1 = WCtoDC(p);
                foreach (Vector3 q in snaps2)
                {
                    Vector2 v2 = WCtoDC(q);
                    double d = v1.GetDistanceTo(v2);
                    // The screen filter passes pairs within snapRadius inclusive. Passing pairs
                    // are then ranked by world distance, not by pixel distance.
                    if (d > snapRadius)
                    {
                        continue;
                    }
                    double t = p.GetDistanceTo(q);
                    if (t < minDist)
                    {
                        p1 = p;
                        p2 = q;
                        minDist = t;
                    }
                }
            }
            if ((p1 == null) || (p2 == null))
            {
                return false;
            }
            // snapDir points from the target point to the source point, the opposite sense of
            // MoveDir in SnapObjects. Source (1, 0, 0) and target (0, 0, 0) give (1, 0, 0).
            Vector3 z = p1 - p2;
            snapDir.CopyValuesFrom(z);
            return true;
        }

        public virtual Vector2 WCtoDC(Vector3 worldPoint)
        {
            // Drops the depth component of WCtoDC3.
            return new Vector2(WCtoDC3(worldPoint));
        }

        /// <summary>
        /// Applies the view matrix, then the projection, then scales normalized x and y to pixels
        /// with y flipped. At 800 × 600 the point (0.5, 0.5) maps to (600, 150).
        /// </summary>
        public virtual Vector3 WCtoDC3(Vector3 worldPoint)
        {
            Vector3 ret = new Vector3(worldPoint);
            ret.Transform(myWc2Vrc);
            ret.Transform(myVrc2Npc);
            // myWidth / 2 and myHeight / −2 are integer divisions, so an odd width of 801 scales
            // by 400.
            ret.x *= (myWidth / 2);
            ret.y *= (myHeight / -2);
            ret.x += (myWidth / 2);
            ret.y += (myHeight / 2);
            return ret;
        }

        /// <summary>
        /// Reverses WCtoDC3 step by step: pixel to normalized coordinates, then through the
        /// inverted projection and the inverted view matrix, both inverted anew on every call. z
        /// passes through as given.
        /// </summary>
        public virtual Vector3 DCtoWC3(Vector3 devicePoint)
        {
            Vector3 ret = new Vector3(devicePoint);
            // Flips rows with height − y − 1, so at 800 × 600 the pixel (400, 299) maps to
            // normalized (0, 0).
            ret.y = myHeight - ret.y - 1;
            ret.x -= (myWidth / 2);
            ret.y -= (myHeight / 2);
            ret.x /= (myWidth / 2);
            ret.y /= (myHeight / 2);

            ret.Transform(myVrc2Npc.Inverse());
            ret.Transform(myWc2Vrc.Inverse());
            return ret;
        }

        /// <summary>
        /// InvalidateTextureCache, InvalidateObjectCache and ObjectRemovedFromSceneGraph have empty
        /// bodies here, as do TextureDeleted and TextureChanged.
        /// </summary>
        public virtual void InvalidateTextureCache()
        {
        }

        public virtual void InvalidateObjectCache()
        {
        }

        public virtual void ObjectRemovedFromSceneGraph(IDisplayListList nodes)
        {
        }

        public virtual void ObjectAddedToSceneGraph(IDisplayListList nodes)
        {
            // empty since lists are created automatically
        }

        public virtual void ObjectTransformed(IDisplayListList nodes)
        {
            // again empty, since we do not support moving single transforms
        }

        /// <summary>
        /// Copies the background mode, colour and image and the four gradient colours through the
        /// property setters, so colours are copied and clipped and the image's ReferenceCount is
        /// adjusted. Image offsets are not copied.
        /// </summary>
        public virtual void CopyBackgroundSettingsFrom(IRenderer source)
        {
            // A null source throws before any setting changes.
            if (source == null)
            {
                throw new BaseArgumentNullException();
            }
            BackgroundColor = source.BackgroundColor;
            BackgroundImage = source.BackgroundImage;
            BackgroundMode = source.BackgroundMode;
            TopColor = source.TopColor;
            HighColor = source.HighColor;
            LowColor = source.LowColor;
            BottomColor = source.BottomColor;
        }

    }

}
