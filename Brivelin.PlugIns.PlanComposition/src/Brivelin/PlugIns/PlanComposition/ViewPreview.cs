using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.PlanComposition
{
    /// <summary>
    /// A control for drawing a preview of a graphic view.
    /// </summary>
    public class ViewPreview : UserControl
    {
        public ViewPreview()
        {
            this.InitializeComponent();
        }

        //--------------------------------------------------------------------
        public Guid ViewGuid { get { return this._viewGuid; } }
        /// <summary>
        /// ViewGuid associated with the control.
        /// </summary>
        private Guid _viewGuid = Guid.NewGuid();

        /// <summary>
        /// Is the view a graphic view?
        /// </summary>
        public Boolean IsGraphicView { get { return true; } }

        /// <summary>
        /// The document who's view is being previewed.
        /// </summary>
        public Document Document { get { return this.m_doc; } set { this.m_doc = value; } }
        private Document m_doc = null;
        
        /// <summary>
        /// The foil being displayed by the surface.
        /// </summary>
        public BFoil ActiveFoil { get { return this.m_foil; } set { this.m_foil = value; } }
        private BFoil m_foil = null;

        /// <summary>
        /// The view map associated with the view.
        /// </summary>
        public IViewMap ViewMap
        {
            get { return this.m_viewMap; }
            set
            {
                // Any map that is not a ViewMapGeo is stored as null, so the preview then shows
                // the blue cross and its Document is cleared.
                this.m_viewMap = value as ViewMapGeo;
                if (this.m_viewMap != null)
                {
                    // Setting the view map replaces any Document set earlier with the document of
                    // the map's view manager.
                    this.Document = this.m_viewMap.ViewMan.ViewManDoc;
                }
                else
                {
                    this.Document = null;
                }
            }
        }
        private ViewMapGeo m_viewMap = null;

        /// <summary>
        /// The name associated with the view.
        /// </summary>
        public String ViewName { get { return _viewName; } set { _viewName = value; } }

        /// <summary>
        /// The name associated with the view.
        /// </summary>
        private String _viewName = "ViewPreview";

        //--------------------------------------------------------------------
        // IPersistForm
        // We are already part of a form and may not take on the responsibility of persisting it.
        public ICyPersistFormProps FormProps { get { return null; } }
        /// <summary>
        /// Returning null for FormProps and FormTimer tells the caller that this view holds no form
        /// state and no timer of its own.
        /// </summary>
        public System.Windows.Forms.Timer FormTimer { get { return null; } }
        //--------------------------------------------------------------------

        /// <summary>
        /// Gets the low-level <c>Control</c> from which the view is derived.
        /// </summary>
        public IView View
        {
            get { return this.m_hostForm; }
        }

        /// <summary>
        /// The hidden form acting as the view.
        /// </summary>
        private ViewHostForm m_hostForm = null;

        /// <summary>
        /// This control has been created.
        /// </summary>
        private void CyView_Load(object sender, EventArgs e)
        {
            // The host form exists only after Load. Until then View returns null, painting draws
            // the blue cross and resizes are not passed on.
            this.m_hostForm = new ViewHostForm(this);
        }

        /// <summary>
        /// Repaints this control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CyView_Paint(object sender, PaintEventArgs e)
        {
            
            // Painting is skipped entirely when there are no arguments or no Graphics to draw
            // with.
            if (e == null)
            {
                return;
            }

            Graphics graphics = e.Graphics;
            if (graphics == null)
            {
                return;
            }

            // If we have a host form, let it do the drawing
            if (this.m_hostForm != null)
            {
                // Any exception thrown while drawing ends in the red cross below, so one failed
                // draw does not take down the surrounding form.
                try
                {
                    if (this.m_viewMap != null)
                    {
                        // A 2D map draws straight into this control's Graphics, limited to the
                        // clip rectangle. A 3D map paints through the hidden host form, using this
                        // control's paint arguments.
                        if (this.m_viewMap is ViewMap2D)
                        {
                            ((ViewMap2D)this.m_viewMap).DrawAll(graphics, e.ClipRectangle);
                        }
                        else if (this.m_viewMap is ViewMap3D)
                        {
                            ((ViewMap3D)this.m_viewMap).OnPaint(this.m_hostForm, e);
                        }
                    }
                    else
                    {
                        // With a host form but no usable view map, a blue diagonal cross spans the
                        // client area, for example from (0,0) to (142,142) at the default size.
                        graphics.DrawLine(Pens.Blue, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
                        graphics.DrawLine(Pens.Blue, 0, ClientRectangle.Height, ClientRectangle.Width, 0);
                    }
                }
                catch (Exception)
                {
                    // Failed trying to draw so bug out
                    graphics.Clear(this.BackColor);
                    // The background is cleared first so the red cross is not drawn over a
                    // half-finished picture.
                    graphics.DrawLine(Pens.Red, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
                    graphics.DrawLine(Pens.Red, 0, ClientRectangle.Height, ClientRectangle.Width, 0);
                }
            }
            else
            {
                // We don't have a host form so just draw a cross
                graphics.DrawLine(Pens.Blue, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
                graphics.DrawLine(Pens.Blue, 0, ClientRectangle.Height, ClientRectangle.Width, 0);
            }
        }

        /// <summary>
        /// The control has been resized.
        /// </summary>
        private void CyView_SizeChanged(object sender, EventArgs e)
        {
            if (this.m_hostForm != null)
            {
                // The hidden form is kept the same size as this control so that the view map,
                // which works against the form, sees the visible area.
                this.m_hostForm.Width = this.ClientRectangle.Width;
                this.m_hostForm.Height = this.ClientRectangle.Height;
                if (this.m_viewMap != null)
                {
                    // The original sender and arguments are passed on, so the view map receives
                    // this control as the sender, not the host form.
                    this.m_viewMap.OnSizeChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// This control has been disposed
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(Boolean disposing)
        {
            // The designer container and the host form created in Load are disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (this.m_hostForm != null))
            {
                this.m_hostForm.Dispose();
                this.m_hostForm = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ViewPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Name = "ViewPreview";
            this.Size = new System.Drawing.Size(142, 142);
            this.Load += new System.EventHandler(this.CyView_Load);
            this.Paint += new PaintEventHandler(this.CyView_Paint);
            this.SizeChanged += new System.EventHandler(this.CyView_SizeChanged);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Required for designer support
        /// </summary>
        private IContainer components = null;
        #endregion
        #region ViewHostForm

        /// <summary>
        /// The private <c>Form</c> hosted by this <c>Control</c>.
        /// </summary>
        private class ViewHostForm : Form, IView
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="hostingControl">The <c>Control</c> hosting this <c>Form</c></param>
            public ViewHostForm(ViewPreview hostingControl)
            {
                // These window class styles make the window redraw fully on horizontal and
                // vertical resizes and give it its own device context.
                this.CreateParams.ClassStyle |= (int)(CS.CS_HREDRAW | CS.CS_VREDRAW | CS.CS_OWNDC);
                // Opaque together with AllPaintingInWmPaint stops the background from being erased
                // before painting, so the view map has to fill the whole area itself.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.Opaque | ControlStyles.ResizeRedraw |
                        ControlStyles.UserPaint | ControlStyles.Selectable, true);
                this.UpdateStyles();

                // Initialize local data
                this.m_hostingControl = hostingControl;
                // Location and size are copied only once here. Later size changes come from
                // CyView_SizeChanged.
                this.Location = hostingControl.Location;
                this.ClientSize = hostingControl.ClientSize;

                // Control must not be visible
                this.Visible = false;
            }

            /// <summary>
            /// Adds the window class styles used by the view.
            /// </summary>
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.ClassStyle |= (int)(CS.CS_HREDRAW | CS.CS_VREDRAW | CS.CS_OWNDC);
                    return cp;
                }
            }

            //---------------------------------------------------------------------
            // IView interface
            public Guid ViewGuid { get { return this.m_hostingControl._viewGuid; } }
            public Boolean IsGraphicView { get { return true; } }

            /// <summary>
            /// These members read and write the hosting control's fields, so the form and the
            /// control always share one document, foil, map, name and Guid.
            /// </summary>
            public Document Document { get { return this.m_hostingControl.m_doc; } set { this.m_hostingControl.m_doc = value; } }

            public BFoil ActiveFoil { get { return this.m_hostingControl.m_foil; } set { this.m_hostingControl.m_foil = value; } }

            public IViewMap ViewMap { get { return this.m_hostingControl.m_viewMap; } set { this.m_hostingControl.m_viewMap = value as ViewMapGeo; } }

            public String ViewName { get { return this.m_hostingControl._viewName; } set { this.m_hostingControl._viewName = value; } }
            //---------------------------------------------------------------------
            // IPersistForm
            // We are already part of a form and may not take on the responsibility of persisting it.
            public ICyPersistFormProps FormProps { get { return null; } }
            public System.Windows.Forms.Timer FormTimer { get { return null; } }
            //---------------------------------------------------------------------
            // IView extension
            public ViewMapHookDelegate ViewMapHook { set { } }
            //---------------------------------------------------------------------

            /// <summary>
            /// I will inherit most features from my hosting control
            /// </summary>
            private ViewPreview m_hostingControl;
        }

        #endregion
    }
}
