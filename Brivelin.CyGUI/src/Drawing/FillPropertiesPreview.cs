namespace Brivelin.CyGUI.Drawing 
{
    using Base;
    using Brivelin.CyGUI.Controls;
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;

    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Preview that paints a FillProperties brush and opens FillPropertiesDialog when clicked.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="")]
    public class FillPropertiesPreview : PropertiesPreview
    {
        /// <summary>
        /// Creates a new instance of the <c>FillPropertiesPreview</c> class.
        /// </summary>
        public FillPropertiesPreview()
        {
            /* configure control styles */
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.Click += new EventHandler(this.OnFillPropertiesPreviewClick);
        }

        /// <summary>
        /// Gets or sets the <c>FillProperties</c> used to draw in the preview window.
        /// </summary>
        public FillProperties FillProperties
        {
            get
            {
                // Returns null when data holds another CyDialogData type, instead of throwing.
                if (data is FillProperties) {
                    return (FillProperties)data;
                }

                return null;
            }
            set
            {
                // Uses reference comparison, so assigning the same instance after editing it does
                // not repaint.
                if (value != (FillProperties)data)
                {
                    data = value;
                    this.Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            FillProperties fillProperties = data as FillProperties;

            // With no FillProperties, a fixed diagonal gradient is drawn as a placeholder.
            if (fillProperties == null)
            {
                /* draw a dummy linear gradient brush in the clip rectangle of the Graphics object
                 * comming from the paint event args */
                using(var brush = new LinearGradientBrush(e.ClipRectangle, Color.AliceBlue, Color.YellowGreen, LinearGradientMode.ForwardDiagonal))
                {
                    e.Graphics.FillRectangle(brush, e.ClipRectangle);
                }
            }
            else
            {
                /* create the brush respecting the fill properties and the passed rectangle
                 * and call the fill method from the Graphics object. */
                using (Brush brush = fillProperties.CreateBrush(e.ClipRectangle))
                {
                    // CreateBrush may return null, for example for an empty fill; the area is then
                    // left unpainted before the border is drawn.
                    if (brush != null)
                    {
                        e.Graphics.FillRectangle(brush, e.ClipRectangle);
                    }
                }
            }

            /* form control should paint itself last */
            base.OnPaint(e);
        }

        /// <summary>
        /// The dialog edits the same data instance in place, so listeners get that instance back.
        /// </summary>
        private void OnFillPropertiesPreviewClick(object sender, EventArgs e)
        {
            FillPropertiesDialog fillProperties = new FillPropertiesDialog();

            if (fillProperties.ShowDialog(this, this.data) == DialogResult.OK)
            {
                this.OnPropertiesChanged(new PropertiesPreviewEventArgs(data));
            }

            // Repaints even on cancel, because the dialog may already have changed the image path
            // in the shared data.
            this.Invalidate();
        }
    }
}
