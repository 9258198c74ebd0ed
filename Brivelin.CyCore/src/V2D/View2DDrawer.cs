/*
 * Renders 2-D representations off-screen into bitmaps, without any visible control. The
 * constructor builds a hidden 512x512 ViewHost form, a Document, a BView2D foil, a ViewMan2D and a
 * ViewMap2D, and fits the map to the initial world box. Add inserts a BaseObject's representation,
 * or gathers loose V2D objects into one shared symbol whose representation is removed and
 * re-inserted on each call. GetImage draws the map into a bitmap the size of the hidden host and
 * scales it to the requested size. Unlike View2DControl, exceptions from Add reach the caller, and
 * there is no repainting and no update suspension.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyCore.Sections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Views;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.V2D
{
    /// <summary>
    /// Provides representation drawing methods without tying up output
    /// to any GUI control.
    /// </summary>
    public class View2DDrawer
    {
        ViewHost viewHost = null;
        Document viewDocument = null;
        BFoil viewFoil = null;
        ViewMap2D viewMap = null;
        ViewMan2D viewMan = null;
        /// <summary>
        /// Created by the first V2D Add under the name "Dummy.cys" and reused afterwards. ClearView
        /// empties it but keeps it.
        /// </summary>
        BSymbol symbol = null;
        /// <summary>
        /// Used only to clear the bitmap after a drawing failure. GetImage itself clears to
        /// Color.White.
        /// </summary>
        readonly Color backgroundColor = Color.White;
        /// <summary>
        /// Fixed at 512x512. It sizes the hidden host and is passed to DrawAll as the drawing
        /// rectangle, and nothing in this class changes it.
        /// </summary>
        Rectangle ClientRectangle = new Rectangle(0, 0, 512, 512);

        /// <summary>
        /// Constructs a <see cref="View2DDrawer"/> instance.
        /// </summary>
        public View2DDrawer()
            : this(new BBox3(new Vector3(-2d, -2d, 0), new Vector3(+2d, +2d, 0)))
        {
        }

        /// <summary>
        /// Constructs a <see cref="View2DDrawer"/> instance at the specified size.
        /// </summary>
        /// <param name="initialWorldSize">Gives the initial view coordinates</param>
        public View2DDrawer(BBox3 initialWorldSize)
        {
            // The whole view is built at construction, so Add and GetImage can be used right away.
            SetUpView(initialWorldSize);
        }

        /// <summary>
        /// Adds the specified BaseObject to the view.
        /// </summary>
        /// <param name="baseObject">The BaseObject to add.</param>
        /// <param name="autoZoomAll">Instructs the internal view instance to zoom all</param>
        public void Add(BaseObject baseObject, bool autoZoomAll)
        {
            if (baseObject == null)
                throw new BaseArgumentNullException("baseObject");

            if (viewMan == null) return;

            try
            {
                // An object that already has a representation is skipped, so a duplicate Add
                // neither inserts nor zooms.
                if (viewMan.ObjectV2DDictionary.ContainsKey(baseObject) == false)
                {
                    viewMan.InsertRepresentation(baseObject);

                    if (autoZoomAll)
                        viewMap.ZoomAll();
                }
            }
            catch
            {
                // Rethrows the exception with its original stack trace, so callers see every
                // failure.
                throw;
            }
        }

        /// <summary>
        /// Adds the specified V2DObjectList to the internal view instance.
        /// </summary>
        /// <param name="v2dObjects">The V2DObjectList to add.</param>
        /// <param name="autoZoomAll">Instructs the internal view instance to zoom all</param>
        /// <remarks>Alternates the Dummy symbol to have BViewMan2D render it as representation.</remarks>
        public void Add(V2DObjectList v2dObjects, bool autoZoomAll)
        {
            if (v2dObjects == null)
                throw new BaseArgumentNullException("v2dObjects");

            if (viewMan == null) return;

            try
            {
                V2DObjectList objects = v2dObjects;
                bool dummy = false;
                // On the first call the symbol is built from the given list. The dummy flag marks
                // it as unrepresented, so the removal below is skipped.
                if (symbol == null)
                {
                    symbol = new BSymbol(viewDocument, objects, "Dummy.cys");
                    dummy = true;
                }
                else
                {
                    // Later calls append the items to the existing symbol, and PromoteOwner is
                    // called with the symbol over the whole collection.
                    foreach (V2DObject v2dObject in objects)
                    {
                        symbol.V2DObjects.Add(v2dObject);
                    }
                    symbol.V2DObjects.PromoteOwner(symbol);
                }

                // Removes the symbol's previous representation before re-inserting it. For
                // example, adding a and then b yields one representation of {a, b}, not two
                // overlapping ones.
                if (!dummy) viewMan.RemoveBaseObject(symbol, false);

                // Always re-inserts, because this class has no update suspension.
                viewMan.InsertRepresentation(symbol);

                if (autoZoomAll)
                    viewMap.ZoomAll();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Adds the specified V2DObject to the internal view instance.
        /// </summary>
        /// <param name="v2dObject">The V2DObject to add.</param>
        /// <param name="autoZoomAll">Instructs the internal view instance to zoom all</param>
        /// <remarks>Alternates the Dummy symbol to have BViewMan2D render it as representation.</remarks>
        public void Add(V2DObject v2dObject, bool autoZoomAll)
        {
            if (v2dObject == null)
                throw new BaseArgumentNullException("v2dObject");

            if (viewMan == null) return;

            try
            {
                // A single object is wrapped in a one-element list and then follows the same path
                // as the list overload.
                V2DObjectList objects = new V2DObjectList();
                objects.Add(v2dObject);
                bool dummy = false;
                if (symbol == null)
                {
                    symbol = new BSymbol(viewDocument, objects, "Dummy.cys");
                    dummy = true;
                }
                else
                {
                    foreach (V2DObject v2dObj in objects)
                    {
                        symbol.V2DObjects.Add(v2dObj);
                    }
                    symbol.V2DObjects.PromoteOwner(symbol);
                }

                if (!dummy) viewMan.RemoveBaseObject(symbol, false);

                viewMan.InsertRepresentation(symbol);

                if (autoZoomAll)
                    viewMap.ZoomAll();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the entire view instance
        /// </summary>
        public void ClearView()
        {
            if (viewMan == null) return;

            try
            {
                // Clears the representation dictionary and the symbol's contents. Any exception is
                // swallowed, so a failed clear is silent.
                viewMan.ObjectV2DDictionary.Clear();

                if (symbol != null)
                    symbol.V2DObjects.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates an image of what is drawn in the current viewport with the specified width and height.
        /// </summary>
        /// <returns>The created image</returns>
        public Image GetImage(int width, int height)
        {
            // Uses the host's client size, which is 512x512 from construction. GetImage(128, 128)
            // therefore gives a quarter-scale image, and GetImage(256, 128) halves the width while
            // quartering the height.
            Rectangle viewportPx = viewMap.ViewForm.ClientRectangle;

            Bitmap bitmapOut;
            using (Bitmap bitmap = new Bitmap(viewportPx.Width, viewMap.ViewForm.ClientRectangle.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    // Draws the full fixed ClientRectangle, not a clip region.
                    OnDraw(graphics);
                    graphics.Flush();
                }
                // The full-size bitmap is disposed by the using block, and only the scaled copy
                // survives. The caller owns it and must dispose it.
                bitmapOut = (Bitmap)bitmap.GetThumbnailImage(width, height, AbortRetrieve, IntPtr.Zero);
            }
            return bitmapOut;
        }

        private void OnDraw(Graphics graphics)
        {
            if (graphics == null)
                return;

            // Only the host is checked. SetUpView clears the host on failure, which sends drawing
            // to the blue-cross branch.
            if (viewHost != null)
            {
                try
                {
                    viewMap.DrawAll(graphics, ClientRectangle);
                }
                catch
                {
                    graphics.Clear(backgroundColor);
                    graphics.DrawLine(Pens.Red, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
                    graphics.DrawLine(Pens.Red, 0, ClientRectangle.Height, ClientRectangle.Width, 0);
                }
            }
            else
            {
                graphics.DrawLine(Pens.Blue, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
                graphics.DrawLine(Pens.Blue, 0, ClientRectangle.Height, ClientRectangle.Width, 0);
            }
        }

        private void SetUpView(BBox3 initialWorldSize)
        {
            try
            {
                // Sizes the hidden host from the fixed 512x512 rectangle.
                viewHost = new ViewHost(ClientRectangle);

                viewDocument = new Document(true);
                viewHost.Document = viewDocument;

                viewFoil = new BView2D(viewHost, viewDocument, "View2DDrawer", new WorkingPlane("Dummy"),
                    new BasePropertiesCollList());

                viewHost.ActiveFoil = viewFoil;

                viewMan = new ViewMan2D(viewDocument, Matrix4.identityMatrix);
                viewMap = new ViewMap2D(viewHost, viewMan);

                viewHost.ViewMap = viewMap;
                viewMap.InitViewMap(initialWorldSize.min, initialWorldSize.max);

                viewMap.ZoomThresholdPermissive = true;
            }
            catch
            {
                if (viewHost != null)
                {
                    try
                    { DisposeView(); }
                    catch
                    { }
                    finally
                    { viewHost = null; }
                }
            }
        }

        private void DisposeView()
        {
            viewHost.Dispose();
            viewHost = null;
        }

        /// <summary>
        /// Required by GetThumbnailImage and always returns false, so scaling is never aborted.
        /// </summary>
        private bool AbortRetrieve() { return false; }

        /// <summary>
        /// This class defines a specific Form that is capable of
        /// acting as a Host for this view class.
        /// </summary>
        private class ViewHost : Form, IView
        {
            readonly Guid guid = Guid.NewGuid();
            string viewName = "View2DDrawer";
            Document document = null;
            BFoil activeFoil = null;
            ViewMap2D viewMap = null;

            /// <summary>
            /// Constructor for ViewHost
            /// </summary>
            public ViewHost(Rectangle clientRectangle)
                : base()
            {
                // Takes position and size from the rectangle passed in. The form stays hidden and
                // exists only to supply the IView members.
                this.Location = clientRectangle.Location;
                ClientSize = clientRectangle.Size;
                Visible = false;
            }

            #region IView Members

            public Guid ViewGuid
            {
                get { return guid; }
            }

            public bool IsGraphicView
            {
                get { return true; }
            }

            public Document Document
            {
                get { return document; }
                set { document = value; }
            }

            public BFoil ActiveFoil
            {
                get { return activeFoil; }
                set { activeFoil = value; }
            }

            public IViewMap ViewMap
            {
                get { return viewMap; }
                // A map that is not a ViewMap2D is stored as null.
                set { viewMap = value as ViewMap2D; }
            }

            public string ViewName
            {
                get { return viewName; }
                set { viewName = value; }
            }

            public Brivelin.CyGUI.Base.ICyPersistFormProps FormProps
            {
                get { return null; }
            }

            public System.Windows.Forms.Timer FormTimer
            {
                get
                {
                    // There is no timer, so nothing timer-driven reaches the view map from this
                    // host.
                    return null;
                }
            }

            public ViewMapHookDelegate ViewMapHook
            {
                set { }
            }

            #endregion //IView Members
        }
    }

}
