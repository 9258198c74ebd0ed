/*
 * Hosts a 2-D drawing view inside a Windows Forms user control. On load it builds a hidden
 * ViewHost form, a Document, a ViewMan2D, a BView2D foil and a ViewMap2D, wires them to each other
 * and fits the map to the initial world box. Objects arrive in two ways: Insert puts a BaseObject
 * into the document, and the Add overloads either insert a BaseObject's representation directly or
 * collect loose V2D objects into one shared symbol, which is removed and re-inserted on each call.
 * Painting and resizing are forwarded to the ViewMap2D, and so are mouse and timer events when
 * UserInteraction is set before EndInit. DisableUpdate and EnableUpdate suspend repainting and
 * symbol re-insertion around batches of additions.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyCore.Collections; 
using Brivelin.CyCore.Views;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Sections;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.V2D
{
    /// <summary>
	/// This class defines a user control that can be used as a base class
	/// in order to build specific 2-D api applications.
	/// </summary>
	public class View2DControl : System.Windows.Forms.UserControl, System.ComponentModel.ISupportInitialize
	{
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Raised at the end of OnLoad, after SetUpView, so handlers can already call Insert and
        /// Add on a built view.
        /// </summary>
        public event EventHandler Loaded;

        /// <summary>
        /// The View form is the form hanging the view.
        /// </summary>
        protected View2DControl.ViewHost viewHost = null;           
        /// <summary>
        /// Created in SetUpView during OnLoad. Until then the public methods that check it return
        /// early without doing anything.
        /// </summary>
        protected Document viewDocument = null;
        /// <summary>
        /// Receives painting, resizing and input forwarding. It is also dereferenced without a
        /// check by GetImage, which therefore needs OnLoad to have run.
        /// </summary>
        protected ViewMap2D viewMap = null;

		/// <summary>
		/// The BView2D built in SetUpView. Insert requires it to be non-null, and ClearView empties
		/// its BaseObjectList.
		/// </summary>
		protected BFoil viewFoil     = null;
        private  ViewMan2D viewMan    = null;
		/// <summary>
		/// Created lazily by the first Add of V2D objects under the name "Dummy.cys". Later Add
		/// calls append to this same symbol, and ClearView empties it without discarding it.
		/// </summary>
		private  BSymbol symbol      = null;
        /// <summary>
        /// Holds the min and max corners passed to InitViewMap in SetUpView. The parameterless
        /// constructor uses (-2,-2,0) to (+2,+2,0), a 4 by 4 square centred on the origin.
        /// </summary>
        private readonly BBox3 initialWorldSize = null;
        /// <summary>
        /// When true, suppresses the Invalidate and Update after each change and the re-insertion
        /// of the symbol's representation in the V2D Add overloads. EnableUpdate catches up on
        /// both.
        /// </summary>
        private bool disableUpdate = false;
        /// <summary>
        /// Read only in EndInit, so it must be set before EndInit runs. Changing it afterwards
        /// attaches or detaches no handlers.
        /// </summary>
        private bool bUserInteraction = false;
        /// <summary>
        /// Created only when user interaction is enabled in EndInit. Its Tick is forwarded to the
        /// view map, and ViewHost.FormTimer hands it to the view framework.
        /// </summary>
        private Timer formTimer = null;

        /// <summary>
        /// Makes EndInit run its work once, so a repeated EndInit does not attach the mouse
        /// handlers a second time.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Constructor for View2DControl
        /// </summary>
        /// <summary>
        /// The control the view is shown in (this control).
        /// </summary>
        public Control HostingControl
        {
            get { return this; }
        }

        /// <summary>
        /// Chains to the main constructor with the default 4 by 4 world box.
        /// </summary>
        public View2DControl()
            : this(new BBox3(new Vector3(-2d, -2d, 0), new Vector3(+2d, +2d, 0)))
        {
        }

        /// <summary>
        /// Constructor for View2DControl
        /// </summary>
        /// <param name="initialWorldSize">Gives the initial view coordinates</param>
        public View2DControl(BBox3 initialWorldSize)
            : base()
        {
            InitializeComponent();

            // Makes a resize repaint the whole client area, so OnDraw receives the full new
            // rectangle.
            ResizeRedraw = true;
            // Only stored here. The view objects that use it are built later in SetUpView during
            // OnLoad.
            this.initialWorldSize = initialWorldSize;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// The finally block makes base.Dispose run even if disposing the document throws.
			try
			{			
                if (disposing)
                {
                    if (components != null)
					    components.Dispose();

                    if (viewDocument != null)
                    {
                        viewDocument.Dispose();
                        // Clearing the field keeps a second Dispose call from disposing the
                        // document again.
                        viewDocument = null;
                    }
                }
			}
			finally
			{
				base.Dispose( disposing );
			}
		}

		#region Designer generated code

		/// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // View2DControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Name = "View2DControl";
            this.Resize += new System.EventHandler(this.OnResize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ResumeLayout(false);

		}
		#endregion

        #region ISupportInitialize Members

        /// <summary>
        /// Initializes View2DControl on its last Load
        /// </summary>
        public void BeginInit()
        {
            if (isInitialized)
                return;
        }

        /// <summary>
        /// Initializes View2DControl on its last Load
        /// </summary>
        public void EndInit()
        {
            if (isInitialized)
                return;

            // Input handlers are attached only if UserInteraction was true at this moment.
            // Otherwise no mouse, double-click or timer events reach the view map.
            if (bUserInteraction)
            {
                formTimer = new Timer();
                formTimer.Tick += OnFormTimer;

                DoubleClick += OnDoubleClick;
                MouseUp += OnMouseUp;
                MouseMove += OnMouseMove;
                MouseDown += OnMouseDown;
            }
            isInitialized = true;
        }

        #endregion

        /// <summary>
        /// Gets/Sets the associated view scale
        /// </summary>
        [System.ComponentModel.DefaultValue(50.0),
        System.ComponentModel.Browsable(true)]
        public double ViewManScale
        {
            get
            {
                if (viewMan != null)
                    return viewMan.Scale;
                // Returns the same 50 as the DefaultValue attribute while no view manager exists,
                // which is before OnLoad.
                return 50d;
            }
            set
            {
                // Before OnLoad there is no view manager, so the assigned scale is dropped rather
                // than stored for later.
                if (viewMan != null)
                    viewMan.Scale = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether user IO events should be processed or not
        /// </summary>
        [System.ComponentModel.DefaultValue(false),
        System.ComponentModel.Browsable(true)]
        public bool UserInteraction
        {
            get { return bUserInteraction; }
            set { bUserInteraction = value; }
        }

        #region Public Methods

        /// <summary>
        /// Exclusively inserts a BaseObject
        /// </summary>
        /// <param name="baseObject">The BaseObject to be inserted</param>
        /// <remarks>
        /// From 4.0.1, the supplied BaseObject gets owned by a BView2D instance
        /// </remarks>
        public void Insert(BaseObject baseObject)
        {
            // The null check comes before the state check, so a null argument throws even before
            // the view is built.
            if (baseObject == null)
                throw new BaseArgumentNullException("baseObject");

            // Before OnLoad, or if SetUpView failed early, the call returns silently and no
            // repaint happens.
            if (null == viewDocument ||
                null == viewFoil) return;

            try
            {
                // Inserted with UndoMode.None, so the insertion is not recorded for undo.
                viewDocument.InsertExclusively(baseObject, viewMap, Document.UndoMode.None);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller is not told that the
                // insertion failed.
                Logging.Log(this, "Insert", ex, LoggingType.ERROR);
            }
            finally
            {
                // Runs after success or failure alike. Invalidate marks the control dirty, and
                // Update forces the paint to happen synchronously before returning.
                if (disableUpdate == false)
                {
                    Invalidate();
                    Update();
                }
            }
        }

        /// <summary>
        /// Clears the associated view instance
        /// </summary>
        public void ClearView()
        {
            // Empties three stores: the foil's object list, the manager's object-to-representation
            // dictionary and the shared symbol's contents. The symbol itself is kept, so a later
            // Add appends to it.
            if (viewMan == null || viewFoil == null) return;

            try
            {
                viewFoil.BaseObjectList.Clear();

                viewMan.ObjectV2DDictionary.Clear();

                if (symbol != null)
                    symbol.V2DObjects.Clear();
            }
            catch (Exception ex)
            {
                Logging.Log(this, "ClearView", ex, LoggingType.ERROR);
            }
            finally
            {
                if (disableUpdate == false)
                {
                    Invalidate();
                    Update();
                }
            }
        }

        /// <summary>
        /// Zooms the view to allow the complete current symbol cluster to be shown inside the client rectangle
        /// of the view.
        /// </summary>
        public void ZoomAll()
        {
            // Does nothing before OnLoad, when no view map exists yet.
            if (viewMap != null)
                viewMap.ZoomAll();
        }

        /// <summary>
        /// Adds the specified BaseObject to the view.
        /// </summary>
        /// <param name="baseObject">The BaseObject to add.</param>
        /// <param name="autoZoomAll">Instructs the view <see cref="ZoomAll()">to zoom all</see> </param>
        public void Add(BaseObject baseObject, bool autoZoomAll)
        {
            if (baseObject == null)
                throw new BaseArgumentNullException("baseObject");

            if (viewMan == null) return;

            try
            {
                // The ContainsKey guard makes adding an already represented object a no-op, with
                // no zoom either, although the repaint in finally still runs.
                if (viewMan.ObjectV2DDictionary.ContainsKey(baseObject) == false)
                {
                    viewMan.InsertRepresentation(baseObject);
                    if (autoZoomAll)
                        viewMap.ZoomAll();
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "Add", ex, LoggingType.ERROR);
            }
            finally
            {
                if (disableUpdate == false)
                {
                    Invalidate();
                    Update();
                }
            }
        }

        /// <summary>
        /// Adds the specified V2DObjectCollList to the view.
        /// </summary>
        /// <param name="v2dObjects">The V2DObjectCollList to add.</param>
        /// <param name="autoZoomAll">Instructs the view <see cref="ZoomAll()">to zoom all</see> </param>
        /// <remarks>Alternates the Dummy symbol to have BViewMan2D render it as representation.</remarks>
        public void Add(V2DObjectCollList v2dObjects, bool autoZoomAll)
        {
            if (v2dObjects == null)
                throw new BaseArgumentNullException("v2dObjects");

            // An empty list returns before anything else, including the repaint.
            if (v2dObjects.Count == 0) return;

            if (viewMan == null) return;

            try
            {
                V2DObjectCollList objects = v2dObjects;
                bool dummy = false;
                // On the first call the symbol is built from the given list and inserted into the
                // document. The dummy flag records that it has no representation yet, so the
                // removal below is skipped.
                if (symbol == null)
                {
                    symbol = new BSymbol(viewDocument, objects, "Dummy.cys");
                    viewDocument.InsertExclusively(symbol, viewMap, Document.UndoMode.None);
                    dummy = true;
                }
                else
                {
                    // On later calls the new items are appended to the existing symbol, and
                    // PromoteOwner is then called with the symbol over the whole collection,
                    // earlier items included.
                    foreach (V2DObject v2dObject in objects)
                    {
                        symbol.V2DObjects.Add(v2dObject);
                    }
                    symbol.V2DObjects.PromoteOwner(symbol);
                }

                // Removes the existing symbol's current representation before it is re-inserted,
                // so the grown symbol is not shown twice. For example, Add(a) builds symbol {a}
                // and inserts it; Add(b) makes {a, b}, removes the old representation and inserts
                // the new one.
                if (!dummy) viewMan.RemoveBaseObject(symbol, false);

                // While updates are disabled the symbol stays without a representation after the
                // removal above. EnableUpdate inserts it once, which covers any number of batched
                // adds.
                if (disableUpdate == false)
                    viewMan.InsertRepresentation(symbol);

                if (autoZoomAll)
                    viewMap.ZoomAll();
            }
            catch (Exception ex)
            {
                Logging.Log(this, "Add", ex, LoggingType.ERROR);
            }
            finally
            {
                if (disableUpdate == false)
                {
                    Invalidate();
                    Update();
                }
            }
        }

        /// <summary>
        /// Adds the specified V2DObject to the view.
        /// </summary>
        /// <param name="v2dObject">The V2DObject to add.</param>
        /// <param name="autoZoomAll">Instructs the view <see cref="ZoomAll()">to zoom all</see> </param>
        /// <remarks>Alternates the Dummy symbol to have BViewMan2D render it as representation.</remarks>
        public void Add(V2DObject v2dObject, bool autoZoomAll)
        {
            if (v2dObject == null)
                throw new BaseArgumentNullException("v2dObject");

            if (viewMan == null) return;

            try
            {
                // Wraps the single object in a one-element list and then follows the same symbol
                // path as the collection overload.
                V2DObjectList objects = new V2DObjectList();
                objects.Add(v2dObject);
                bool dummy = false;
                if (symbol == null)
                {
                    symbol = new BSymbol(viewDocument, objects, "Dummy.cys");
                    viewDocument.InsertExclusively(symbol, viewMap, Document.UndoMode.None);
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

                if (disableUpdate == false)
                    viewMan.InsertRepresentation(symbol);

                if (autoZoomAll)
                    viewMap.ZoomAll();

            }
            catch (Exception ex)
            {
                Logging.Log(this, "Add", ex, LoggingType.ERROR);
            }
            finally
            {
                if (disableUpdate == false)
                {
                    Invalidate();
                    Update();
                }
            }
        }

        /// <summary>
        /// Globally disables updates of internal components.
        /// </summary>
        public void DisableUpdate()
        {
            disableUpdate = true;
        }

        /// <summary>
        /// Globally enables updates of internal components.
        /// </summary>
        /// <param name="immediateUpdate">Optionally instructs the control to immediately update itself and
        /// all of its children</param>
        public void EnableUpdate(bool immediateUpdate)
        {
            // Returns early when updates were not disabled, so in that case immediateUpdate causes
            // no repaint.
            if (!disableUpdate) return;

            disableUpdate = false;

            // Restores the symbol representation that the V2D Add overloads skip while updates are
            // disabled.
            if (viewMan != null && symbol != null)
                    viewMan.InsertRepresentation(symbol);

            if (immediateUpdate)
            {
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Creates an image of what is drawn in the current viewport.
        /// </summary>
        /// <returns>The created image</returns>
        public Image GetImage()
        {
            // The bitmap takes the hidden host's client size, which OnResize keeps in step with
            // this control.
            Rectangle viewportPx = viewMap.ViewForm.ClientRectangle;

            Bitmap bitmap = new Bitmap(viewportPx.Width, viewMap.ViewForm.ClientRectangle.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The background is cleared to white whatever the control's BackColor is.
                graphics.Clear(Color.White);
                OnDraw(graphics, viewMap.ViewForm.ClientRectangle);
                graphics.Flush();
            }
            // The caller owns the returned bitmap and must dispose it.
            return bitmap;
        }

        /// <summary>
        /// Creates an image of what is drawn in the current viewport with the specified width and height.
        /// </summary>
        /// <returns>The created image</returns>
        public Image GetImage(int width, int height)
        {
            // The full-size image is disposed after scaling. GetThumbnailImage stretches to
            // exactly width by height, so an 800x600 viewport requested at 100x100 is squashed
            // vertically.
            using (Image bitmapOut = GetImage())
            {
                return bitmapOut.GetThumbnailImage(width, height, AbortRetrieve, IntPtr.Zero);
            }
        }
        #endregion // Public Methods

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            // The view is built here rather than in the constructor, so the hidden host copies the
            // control's Location and ClientSize as they are at load time.
            SetUpView();

            // Handlers receive null instead of an EventArgs instance.
            if (Loaded != null)
                Loaded(this, null);
        }

        #endregion // Protected Methods

        #region Private Methods

        private void OnResize(Object sender, EventArgs e)
        {
            if (viewHost != null)
            {
                // Keeps the hidden host the same size as the control. ZoomAll then refits the
                // content on every resize, so any zoom the user set is replaced.
                viewHost.Width = ClientRectangle.Width;
                viewHost.Height = ClientRectangle.Height;

                if (viewMap != null)
                    viewMap.ZoomAll();
            }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
           if (e == null) return;

            // The clip rectangle is passed on, so DrawAll can restrict drawing to the invalidated
            // region.
            OnDraw(e.Graphics, e.ClipRectangle);
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (viewMap != null)
                viewMap.OnDoubleClick(sender, e);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (viewMap != null)
                viewMap.OnMouseDown(sender, e);
        }

        private Point mouseMovePoint = new Point(-1, -1);
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Mouse moves reported at an unchanged position are dropped. The initial (-1,-1) lies
            // outside the client area, so the first real move always passes.
            if (e.Location == mouseMovePoint)
                return;

            mouseMovePoint = e.Location;

            if (viewMap != null)
                viewMap.OnMouseMove(sender, e);
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A fresh context menu is built on each right-button release, and the view map may
                // fill it. The menu is shown at the click point only if at least one item was
                // added. Other buttons pass null instead of a menu.
                ContextMenu viewContextMenu = new ContextMenu();
                if (viewMap != null)
                    viewMap.OnMouseUp(sender, e, viewContextMenu);

                if (viewContextMenu.MenuItems.Count > 0)
                {
                    viewContextMenu.Show(this, new Point(e.X, e.Y));
                    return;
                }
            }
            else
            {
                if (viewMap != null)
                    viewMap.OnMouseUp(sender, e, null);
            }
        }

        private void OnFormTimer(object sender, EventArgs e)
        {
            if (viewMap != null)
                viewMap.OnFormTimer(sender, e);
        }

        private void OnDraw(Graphics graphics, Rectangle clipRect)
        {
            if (graphics == null)
                return;

            // Draws through the view map only when both the host and the map exist. A failure
            // while drawing clears to the back colour and draws a red cross over the client area,
            // while an unbuilt view shows a blue cross.
            if (viewHost != null && viewMap != null)
            {
                try
                {
                    viewMap.DrawAll(graphics, clipRect);
                }
                catch
                {
                    graphics.Clear(BackColor);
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

        private void SetUpView()
        {
            try
            {
                // Creation follows dependencies: the host is passed to the foil and the view map,
                // the manager is passed to the foil's default properties and to the view map, and
                // InitViewMap runs after all links are set. Finally the manager and the foil are
                // registered with the document.
                viewHost = new ViewHost(this);

                viewDocument = new Document(true);
                viewHost.Document = viewDocument;

                viewMan = new ViewMan2D(viewDocument, Matrix4.identityMatrix);
                viewFoil = new BView2D(viewHost, viewDocument, "View2DControl", new WorkingPlane("Dummy"),
                    View2DProperties.CreateDefaultPropertiesList("View2DControl", viewMan));

                viewHost.ActiveFoil = viewFoil;
                viewMap = new ViewMap2D(viewHost, viewMan);
                viewMap.ActiveFoil = viewFoil;
                viewMap.ViewFoil = viewFoil as BView;
                viewHost.ViewMap = viewMap;
                // Fits the map to the world box given at construction, or to the default 4 by 4
                // square.
                viewMap.InitViewMap(initialWorldSize.min, initialWorldSize.max);

                viewDocument.AddViewMan(viewMan);
                viewDocument.AddFoil(viewFoil, true);

                viewMap.ZoomThresholdPermissive = true;
            }
            catch
            {
                if (viewHost != null)
                {
                    try
                    { DisposeView(); }
                    catch (Exception ex)
                    { Logging.Log(this, "SetUpView", ex, LoggingType.ERROR); }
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

        private static bool AbortRetrieve() { return false; }
        #endregion // Private Methods

        #region ViewHost
        /// <summary>
        /// This class defines a specific Form that is capable of
        /// acting as a Host for this view class.
        /// </summary>
        protected internal class ViewHost : Form, IView
		{
            /// <summary>
            /// A new Guid per host instance, exposed as ViewGuid.
            /// </summary>
            readonly Guid guid = Guid.NewGuid();
            string viewName = "View2DControl";
            Document document = null;
            BFoil activeFoil = null;
            ViewMap2D viewMap = null;
            /// <summary>
            /// Kept so that FormTimer can reach the owning control's timer.
            /// </summary>
            readonly Control hostingControl = null;

			/// <summary>
            /// Constructor for ViewHost
			/// </summary>
			public ViewHost(Control hostingControl)
                : base()
            {
                this.hostingControl = hostingControl;

				// Location and client size are copied once, at construction. OnResize later
				// adjusts Width and Height.
				Location = hostingControl.Location;
				ClientSize = hostingControl.ClientSize;
				// The form is never shown. It exists to supply the IView members that the view map
				// and the foil are built against.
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
                // The cast with as turns any map that is not a ViewMap2D into null.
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
                    // Returns the control's timer, which is null unless UserInteraction was true
                    // when EndInit ran, or null if the host belongs to another kind of control.
                    View2DControl view = hostingControl as View2DControl;

                    if (view != null) return view.formTimer; 
                    return null;
                }
            }

            public ViewMapHookDelegate ViewMapHook
            {
                // The assigned hook is discarded.
                set{}
            }

            public System.Windows.Forms.Control HostingControl
            {
                get { return hostingControl; }
            }

            #endregion //IView Members
        }
		#endregion //ViewHost
	}
}
