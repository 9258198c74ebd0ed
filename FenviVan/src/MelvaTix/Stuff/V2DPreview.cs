/*
 * Draws 2D representations of objects into a hidden form so that they can be painted into any
 * Graphics or captured as a bitmap. Init builds the pieces in order: the hidden iForm acting as
 * IView, a Document with a BView2D foil, a ViewManGraphics registered with that document, and a
 * ViewMap2DPreview that ties form and view manager together and is zoomed to the initial world
 * box. The Add overloads feed objects into the view manager and can zoom to fit. Paint and
 * GetImage render through the view map, sized by the hidden form's client area. If Init fails,
 * viewForm stays null and Paint draws a blue cross instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.DortaRo.V2D;

namespace FenviVan.MelvaTix.Stuff
{
    /// <summary>
    /// Preview control.
    /// </summary>
    class V2DPreview
    {
        #region Private Attributes

        // The window that hosts this new created ctrl.
        private Control hostingControl;

        // The hidden form the view is drawn on.
        private iForm viewForm;

        // Inner ViewMan.
        private ViewMan2D viewMan;

        // Inner ViewMap.
        private ViewMap2DPreview viewMap;

        /// <summary>
        /// Collects every V2D object added through the list and single-object Add overloads. It
        /// stays null until the first such call, and ClearView empties it without setting it back
        /// to null.
        /// </summary>
        private BSymbol symbol = null;

        /// <summary>
        /// Created in Init. It owns the foil and the view manager, and it is passed to the BSymbol
        /// constructor.
        /// </summary>
        private Document doc;
        private BFoil viewFoil;
        #endregion Private Attributes


        /// <summary>
        /// Hidden form that stands in as the IView for the foil and the view map. It is never
        /// shown, so drawing happens only through the Graphics objects that callers hand in.
        /// </summary>
        private class iForm : System.Windows.Forms.Form, IView
        {
            // The document for this form.
            private Document document;

            // The active foil for this form.
            private BFoil activeFoil;

            // The BView for this form.
            private ViewMap2DPreview viewMap;

            // The name of this new view.
            private string viewName = "View2DPsiImage";

            /// <summary>
            /// A new identifier is generated for each instance, so two previews never share a view
            /// GUID.
            /// </summary>
            private Guid viewGuid = Guid.NewGuid();

            private Control hostingControl;

            /// <summary>
            /// When a host control is given, the form copies its client size, its location and its
            /// back color and starts invisible. With a null host control the form keeps the default
            /// Form settings.
            /// </summary>
            public iForm(Control hostingControl)
            {
                if (hostingControl != null)
                {
                    this.hostingControl = hostingControl;
                    Location = hostingControl.ClientRectangle.Location;
                    ClientSize = hostingControl.ClientRectangle.Size;
                    Visible = false;
                    this.BackColor = hostingControl.BackColor;
                }
            }
            #region IView Members

            public Guid ViewGuid
            {
                get { return viewGuid; }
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
                // Any IViewMap that is not a ViewMap2DPreview is stored as null because of the
                // 'as' cast.
                set { viewMap = value as ViewMap2DPreview; }
            }

            public string ViewName
            {
                get { return viewName; }
                set { viewName = value; }
            }

            /// <summary>
            /// This view has no persisted form properties and no timer, so both getters return
            /// null.
            /// </summary>
            public ICyPersistFormProps FormProps
            {
                get { return null; }
            }

            public System.Windows.Forms.Timer FormTimer
            {
                get { return null; }
            }

            /// <summary>
            /// The assigned hook is discarded.
            /// </summary>
            public ViewMapHookDelegate ViewMapHook
            {
                set {;}
            }
            #endregion
        }

        #region Public Properties

        public BFoil ViewFoil
        {
            get { return viewFoil; }
            set { viewFoil = value; }
        }

        /// <summary>
        /// Gets or sets the control's Viewmap.
        /// </summary>
        public ViewMap2DPreview ViewMap
        {
            get { return viewMap; }
            set { viewMap = value; }
        }

        public ViewMan2D ViewMan
        {
            get { return viewMan; }
            set { viewMan = value; }
        }

        #endregion Public Properties

        #region Constructors


        /// <summary>
        /// Uses a default world box from (-2,-2) to (2,2) at z = 0, and through the chained
        /// constructor a 100 by 50 device rectangle.
        /// </summary>
        public V2DPreview(Control hostingControl)
            : this(hostingControl, new BBox3(new Vector3(-2.0, -2.0, 0.0), new Vector3(2.0, 2.0, 0.0)))
        {
            this.hostingControl = hostingControl;
        }

        /// <summary>
        /// Fill color used only by Paint when drawing through the view map throws.
        /// </summary>
        private Color backgroundColor = Color.White;

        public V2DPreview(Control hostingControl, BBox3 initialWorldSize)
        {
            this.hostingControl = hostingControl;
            // Every constructor goes through Init, so on return either the whole view chain exists
            // or viewForm is null.
            Init(initialWorldSize, new Rectangle(0, 0, 100, 50), hostingControl);
        }

        public V2DPreview(Control hostingControl, BBox3 initialWorldSize, Rectangle deviceSize)
        {
            this.hostingControl = hostingControl;
            Init(initialWorldSize, deviceSize, hostingControl);
        }

        #endregion Constructors

        #region Public Methods... *************************************************************


        /// <summary>
        /// Inserts a representation of the object unless the view manager already maps it, so
        /// adding the same object twice draws it once. When viewMan is null nothing happens, and
        /// any exception from the insert or the zoom is swallowed. Only a null argument throws.
        /// </summary>
        public void Add(BaseObject baseObject, bool autoZoomAll)
        {
            if (baseObject == null)
                throw new Brivelin.PrilaZo.BaseArgumentNullException("baseObject");


            if (viewMan != null)
            {
                try
                {
                    if (!viewMan.ObjectV2DDictionary.ContainsKey(baseObject))
                    {
                        viewMan.InsertRepresentation(baseObject);
                        if (autoZoomAll)
                            this.viewMap.ZoomAll();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// All objects in the list are merged into the shared symbol. If no symbol exists yet, it
        /// is created from the given list under a fixed file name. Failures after the null check
        /// are swallowed, so a caller cannot tell whether the objects appear.
        /// </summary>
        public void Add(V2DObjectList v2dObjects, bool autoZoomAll)
        {
            if (v2dObjects == null)
                throw new Brivelin.PrilaZo.BaseArgumentNullException("v2dObjects");

            if (viewMan != null)
            {
                try
                {
                    V2DObjectList v2dList = v2dObjects;
                    bool newSymbol = false;
                    // All added V2D objects collect in a single symbol. On later adds the old
                    // representation is removed and inserted again, so the view picks up the new
                    // content.
                    if (symbol == null)
                    {
                        this.symbol = new BSymbol(doc, v2dList, "Dummy.c1sym");
                        newSymbol = true;
                    }
                    else
                    {
                        foreach (V2DObject v2dObj in v2dList)
                        {
                            symbol.V2DObjects.Add(v2dObj);
                        }
                        // Ownership is reassigned to the symbol after the append, so the newly added
                        // objects are owned by the symbol as well.
                        symbol.V2DObjects.PromoteOwner(symbol);
                    }
                    // On the first call the symbol was only just created and is not in the view
                    // manager yet, so there is nothing to remove.
                    if (!newSymbol)
                        viewMan.RemoveBaseObject(symbol, false);
                    viewMan.InsertRepresentation(symbol);
                    if (autoZoomAll)
                        this.viewMap.ZoomAll();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Works like the list overload, with the single object wrapped in a one-element list
        /// first.
        /// </summary>
        public void Add(V2DObject v2dObject, bool autoZoomAll)
        {
            if (v2dObject == null)
                throw new Brivelin.PrilaZo.BaseArgumentNullException("v2dObject");


            if (viewMan != null)
            {
                try
                {
                    V2DObjectList v2dList = new V2DObjectList();
                    v2dList.Add(v2dObject);
                    bool newSymbol = false;
                    if (symbol == null)
                    {
                        this.symbol = new BSymbol(doc, v2dList, "Dummy.c1sym");
                        newSymbol = true;
                    }
                    else
                    {
                        foreach (V2DObject v2dObj in v2dList)
                        {
                            symbol.V2DObjects.Add(v2dObj);
                        }
                        symbol.V2DObjects.PromoteOwner(symbol);
                    }
                    if (!newSymbol)
                        viewMan.RemoveBaseObject(symbol, false);
                    viewMan.InsertRepresentation(symbol);
                    if (autoZoomAll)
                        this.viewMap.ZoomAll();
                }
                catch
                {
                }
            }
        }
        

        /// <summary>
        /// Clears the view by making the inner ViewMan forget about
        /// all the V2D and Base objects it holds.
        /// </summary>
        public void ClearView()
        {
            if (viewMan != null)
            {
                try
                {
                    // The symbol object itself is kept. The next V2D Add therefore appends to the
                    // emptied symbol, removes it and inserts it again, rather than creating a new
                    // one.
                    viewMan.ObjectV2DDictionary.Clear();
                    if (symbol != null)
                        symbol.V2DObjects.Clear();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns a new bitmap that is the size of the hidden form's client area, with a white
        /// background and the full drawing on it. The caller owns the bitmap, while the Graphics
        /// made for drawing is disposed in the finally block.
        /// </summary>
        public Image GetImage()
        {
            Image image;
            Graphics grx;

            Rectangle rect = viewMap.ViewForm.ClientRectangle;
            image = new Bitmap(rect.Width, viewMap.ViewForm.ClientRectangle.Height);
            grx = Graphics.FromImage(image);
            try
            {
                grx.Clear(Color.White);
                this.Paint(grx);
                grx.Flush();
            }
            finally
            {
                if (grx != null)
                    grx.Dispose();
            }
            return image;
        }

        /// <summary>
        /// Renders at the hidden form's size and then scales the result down (or up) to width by
        /// height with GetThumbnailImage. The full-size bitmap is disposed before returning, and
        /// only the scaled image goes back to the caller.
        /// </summary>
        public Image GetImage(int width, int height)
        {
            Image biggerImage;
            Graphics grx;
            Image smallImage;

            Rectangle rect = viewMap.ViewForm.ClientRectangle;
            biggerImage = new Bitmap(rect.Width, viewMap.ViewForm.ClientRectangle.Height);

            try
            {
                grx = Graphics.FromImage(biggerImage);
                try
                {
                    grx.Clear(Color.White);
                    this.Paint(grx);
                    grx.Flush();
                }
                finally
                {
                    if (grx != null)
                        grx.Dispose();
                }

                // The abort callback always answers false, so thumbnail creation never stops
                // early.
                smallImage = biggerImage.GetThumbnailImage(width, height, 
                    new System.Drawing.Image.GetThumbnailImageAbort(this.ThumbnailCallback), 
                    IntPtr.Zero);
            }
            finally
            {
                if (biggerImage != null)
                    biggerImage.Dispose();
            }
            return smallImage;
        }


        /// <summary>
        /// Paints the Document into the given graphics context.
        /// </summary>
        /// <param name="g">The graphics context to use for painting.</param>
        public void Paint(Graphics g)
        {
            // A null Graphics is ignored and nothing is drawn.
            if (g == null)
                return;
            if (viewForm != null)
            {
                try
                {
                    // Draws the whole view, using the hidden form's client rectangle as the device
                    // area.
                    viewMap.DrawAll(g, viewForm.ClientRectangle);
                }
                catch
                {
                    // On a drawing error the area is cleared and a red cross is drawn, corner to
                    // corner, sized from the form's client rectangle. For a 100 by 50 client area
                    // the lines run from (0,0) to (100,50) and from (0,50) to (100,0).
                    g.Clear(backgroundColor);
                    g.DrawLine(System.Drawing.Pens.Red, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
                    g.DrawLine(System.Drawing.Pens.Red, 0, ClientRectangle.Height, ClientRectangle.Width, 0);
                }
            }
            else
            {
                // No view form exists because Init failed, and a blue cross is drawn over whatever
                // the caller already painted. The cross is sized from the graphics clip bounds.
                RectangleF bounds = g.VisibleClipBounds;
                g.DrawLine(System.Drawing.Pens.Blue, 0, 0, bounds.Width, bounds.Height);
                g.DrawLine(System.Drawing.Pens.Blue, 0, bounds.Height, bounds.Width, 0);
            }
        }

        #endregion Public Methods



        #region Private methods

        /// <summary>
        /// The order of steps matters: the foil needs the form and the document, the view map needs
        /// the form and the view manager, and the view map is handed back to the form only after
        /// InitViewMap has set the world box. Any exception disposes the form and leaves viewForm
        /// null. Fields assigned before the failure keep their values.
        /// </summary>
        private void Init(BBox3 initialBox, 
            Rectangle clientRect, Control hostingCtrl)
        {
            try
            {
                viewForm = new iForm(hostingCtrl);
                doc = new Document();
                viewForm.Document = doc;
                WorkingPlane wp = new WorkingPlane("Dummy");
                BasePropertiesCollList pl = new BasePropertiesCollList();
                viewFoil = new BView2D(viewForm, doc, "View2DPsiImage", wp, pl);
                doc.AddFoil(viewFoil, true);
                viewMan = new ViewManGraphics(doc, null);
                doc.AddViewMan(viewMan);
                viewMap = new ViewMap2DPreview(viewForm, viewMan, hostingCtrl);
                viewMap.ViewFoil = viewFoil as BView;
                viewMap.ActiveFoil = viewFoil;
                // Makes sure the view's control stays hidden, in case the view map's View is a
                // Control.
                System.Windows.Forms.Control viewControl = viewMap.View as System.Windows.Forms.Control;
                if (viewControl != null)
                    viewControl.Visible = false;
                viewForm.ActiveFoil = viewFoil;
                // Sets the starting world extents from the corners of the given box.
                viewMap.InitViewMap(initialBox.min, initialBox.max);
                viewForm.ViewMap = viewMap;
            }
            catch
            {
                // Cleanup errors are ignored, and viewForm ends up null in every case, which Paint
                // later uses to detect the failed setup.
                if (viewForm != null)
                {
                    try
                    {
                        DestroyWindow();
                    }
                    catch
                    { }
                    finally
                    {
                        viewForm = null;
                    }
                }
            }
        }


        /// <summary>
        /// Requires viewForm to be non-null. It disposes the hidden form and clears the reference.
        /// </summary>
        private void DestroyWindow()
        {
            viewForm.Dispose();
            viewForm = null;
        }

        private bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Write-only. The value takes effect only when the view manager is a ViewManSection;
        /// otherwise it is dropped.
        /// </summary>
        public bool HiddenLineRemoval
        {
            set 
            {
                ViewManSection vm = viewMan as ViewManSection;
                if (vm!=null)
                    vm.HiddenLineRemoval = value;
            }
        }

        /// <summary>
        /// Reads and writes the hidden form's client area, which sets the size of the images
        /// GetImage produces. It requires viewForm to be non-null, meaning Init succeeded.
        /// </summary>
        public Rectangle ClientRectangle
        {
            get { return viewForm.ClientRectangle; }
            // The form's client size is set, so the client area matches the given size.
            set { viewForm.ClientSize = new System.Drawing.Size(value.Width, value.Height); }
        }

        public System.Windows.Forms.Form ViewForm
        {
            get { return viewForm; }
        }

        #endregion
    }
}
