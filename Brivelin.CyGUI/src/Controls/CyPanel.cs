/*
 * Paints a panel's background as a linear gradient from ForeColor to BackColor, in the direction
 * given by GradientMode or at the angle given by GradientAngle. None leaves the ordinary
 * background. Changing either property or resizing the panel invalidates it, so the brush is
 * rebuilt from the current client rectangle on the next paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    public class CyPanel : Panel
    {
        /// <summary>
        /// The first four values equal LinearGradientMode values 0 to 3, so GetPanelBrush can cast
        /// them straight across; None (4) and GradientAngle (5) lie outside that range and are
        /// handled before any cast.
        /// </summary>
        public enum PanelGradientMode
        {
            Horizontal = (int)LinearGradientMode.Horizontal,
            Vertical = (int)LinearGradientMode.Vertical,
            ForwardDiagonal = (int)LinearGradientMode.ForwardDiagonal,
            BackwardDiagonal = (int)LinearGradientMode.BackwardDiagonal,
            None = 4,
            GradientAngle = 5
        }

        float gradientAngle;
        PanelGradientMode gradientMode = PanelGradientMode.None;

        [System.ComponentModel.DesignerSerializationVisibilityAttribute(
            System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [
        System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue(PanelGradientMode.None),
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Description("The PanelGradientMode to draw this control with.")
        ]
        public PanelGradientMode GradientMode
        {
            get { return gradientMode; }
            set { gradientMode = value; this.Invalidate(); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(float), "0")]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The angle for GradientMode 'GradientAngle'.")]
        public float GradientAngle
        {
            get { return gradientAngle; }
            // The value is read only when GradientMode is GradientAngle.
            set { gradientAngle = value; this.Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The base call fills BackColor first, which is all that shows when the mode is None.
            base.OnPaintBackground(pevent);
            if (gradientMode == PanelGradientMode.None) return;
            var rect = this.ClientRectangle;
            // A zero-width or zero-height rectangle is skipped because a LinearGradientBrush
            // cannot be built on an empty rectangle, as happens with a minimised or collapsed
            // panel.
            if ((rect.Height == 0) || (this.ClientRectangle.Width == 0)) return;
            // A new brush is created for each paint and disposed right after it, since it depends
            // on the current size.
            using (var brush = GetPanelBrush())
            {
                pevent.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Repainting on resize keeps the gradient stretched across the new client rectangle
            // instead of leaving stale bands.
            this.Invalidate();
        }

        private Brush GetPanelBrush()
        {
            if (gradientMode == PanelGradientMode.None) return null;
            // In this mode the angle is in degrees, and the true argument scales it with the
            // rectangle's aspect ratio.
            if (gradientMode == PanelGradientMode.GradientAngle)
                return new LinearGradientBrush(this.ClientRectangle, this.ForeColor, this.BackColor, gradientAngle, true);
            else return new LinearGradientBrush(this.ClientRectangle, this.ForeColor, this.BackColor, (LinearGradientMode)gradientMode);
        }
    }
}
