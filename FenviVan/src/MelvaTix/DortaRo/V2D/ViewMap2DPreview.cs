using System;
using FenviVan.MelvaTix.Stuff;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;


namespace FenviVan.MelvaTix.DortaRo.V2D
{
    public class ViewMap2DPreview : ViewMap2D
    {
        #region private attributes

        Control hostingControl;

        #endregion


        #region Constructor ...

        /// <summary>
        /// Creates a ViewMap2DPreview on the given window.
        /// </summary>
        /// <param name="view">the view window.</param>
        /// <param name="viewMan">Manages the graphical representation and
        /// computes distances.</param>
        /// <param name="hostingControl">The control in which the view is shown.</param>
        public ViewMap2DPreview(IView view, ViewMan2D viewMan, Control hostingControl)
            : base(view, viewMan)
        {
            this.hostingControl = hostingControl;
        }
        #endregion

        public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap, System.Drawing.Graphics graphics)
        {
            base.UpdateView(reason, viewMap, graphics);
        }


        #region public methods

        public override void ZoomRect(BBox2 zoomBox)
        {
            base.ZoomRect(zoomBox);
            // The view is drawn onto a hidden form. Only a View2DPreviewCrtl host is refreshed
            // after zooming, and other hosts are left to repaint themselves.
            View2DPreviewCrtl v = hostingControl as View2DPreviewCrtl;
            if (v != null)
                v.Refresh();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Returns the control in which the view is shown.
        /// </summary>
        public override Control ViewControl
        {
            // Returns the host control rather than the hidden form that the view draws onto.
            get { return hostingControl; }
        }

        #endregion

        #region Window events

        /// <summary>
        /// Updates the coordinate matrix and redraws the view contents.
        /// </summary>
        /// <param name="sender">The control that triggered the event.</param>
        /// <param name="e">The event parameter.</param>
        public override void OnSizeChanged(object sender, System.EventArgs e)
        {
            base.OnSizeChanged(sender, e);
        }

        /// <summary>
        /// Invalidates the view window, which causes a complete redraw after the
        /// next message pump.
        /// </summary>
        /// <param name="sender">The control that triggered the event.</param>
        /// <param name="e">The event parameter</param>
        public override void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(sender, e);
        }

        public override void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu)
        {
            base.OnMouseUp(sender, e, contextMenu);
        }
 
        #endregion region Window events

        public void UpdateDrawing()
        {
            // backGraphics is null until the base view has built its back buffer, and nothing is
            // drawn before that.
            if (backGraphics != null)
            {
                backGraphics.Clear(System.Drawing.Color.White);
                // The size comes from the host's client area, not the hidden form's, so the two
                // sizes are expected to match.
                this.DrawAll(backGraphics, hostingControl.ClientRectangle);
            }
        }
    }
}
