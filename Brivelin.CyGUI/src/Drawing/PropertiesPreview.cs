namespace Brivelin.CyGUI.Drawing 
{
    using Brivelin.CyGUI.Base;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Base for clickable previews of a CyDialogData object; derived classes paint the content and
    /// raise PropertiesChanged after editing.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="")]
    public abstract class PropertiesPreview : Control
    {
        protected CyDialogData data;

        private Border3DStyle borderStyle;

        /// <summary>
        /// Occurs when the attached properties have been changed.
        /// </summary>
        [System.ComponentModel.Description("Occurs when the attached properties have been changed.")]
        public event PropertiesChangedEventHandler PropertiesChanged;

        /// <summary>
        /// Creates a new instance of the <c>PropertiesPreview</c> class.
        /// </summary>
        public PropertiesPreview()
        {
            // Full user painting with double buffering avoids flicker, and redrawing on resize
            // keeps the border matched to the control size.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.Cursor = Cursors.Hand;

            this.borderStyle = Border3DStyle.Bump;
        }

        /// <summary>
        /// Gets or sets the 3d border style used to render the preview.
        /// </summary>
        /// <value>
        /// One of <c>Border3DStyle</c>. Default is <c>Bump</c>.
        /// </value>
        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("BorderStyle"), System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(typeof(Border3DStyle), "Bump")]
        public Border3DStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                this.borderStyle = value;
                // The border is drawn only in OnPaint, so a new style needs a repaint.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Fires the <c>PropertiesChanged</c> event.
        /// Override when deriving to implement additional functionallity when the event is fired.
        /// </summary>
        /// <param name="e">Contains event data.</param>
        protected virtual void OnPropertiesChanged(PropertiesPreviewEventArgs e)
        {
            if (this.PropertiesChanged != null)
            {
                this.PropertiesChanged(this, e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Uses the client rectangle, so a partial repaint draws the border around the
            // control bounds, not around the invalidated region.
            ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle, this.borderStyle);
        }
    }
}
