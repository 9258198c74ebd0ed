using System;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyGUI.Sketches
{
    /// <summary>
    /// This is a label drawn onto the sketch dynamic.
    /// </summary>
	public class SketchControl : SketchPrimitive
    {
        #region Constructors and Dispose

        /// <summary>
        /// Initializes a new instance of the <see cref="SketchControl"/> class.
        /// </summary>
        /// <param name="parentSketch">The parent sketch.</param>
        /// <param name="control">The control.</param>
        /// <param name="text">The text.</param>
        /// <param name="position">The position in view manager coordinates.</param>
        public SketchControl(ISketchDynamic parentSketch, Control control, string text, Vector2 position)
            : base(parentSketch)
        {
            // The base constructor already sets the parent; this repeats it.
            this.parent = parentSketch;
            this.control = control;
            this.text = text;
            this.position = new Vector2(position);
            // Builds a separate font from the control's family and size, so disposing this label
            // never disposes the control's font; style is not carried over.
            this.font = new Font(control.Font.FontFamily, control.Font.Size);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SketchControl"/> class.
        /// </summary>
        /// <param name="parentSketch">The parent sketch.</param>
        /// <param name="control">The control.</param>
        /// <param name="text">The text.</param>
        /// <param name="position">The position in client coordinates (pixels).</param>
        public SketchControl(ISketchDynamic parentSketch, Control control, string text, Point position)
            : base(parentSketch)
        {
            this.parent = parentSketch;
            this.control = control;
            this.text = text;

            // take the position from the base sketch.
            this.position = parentSketch.BaseSketch.Transformation.DCtoViewManC(position);
            
            // clone the font
            this.font = (Font)control.Font.Clone();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Calls the view manager overload with the stored position, so no pixel conversion
            // happens again.
            SketchControl copy = new SketchControl(this.parent, this.control, this.text, position);
            this.CopyValues(copy);
            return copy;
        }

        /// <summary>
		/// Releases the font and the resources of the base class.
		/// </summary>
		/// <param name="disposing">if set to <c>true</c> [disposing].</param>
		protected override void Dispose(bool disposing)
		{
            try
            {
                if (!this._isDisposed)
                {
                    if (disposing)
                    {
						if(this.font != null)
							this.font.Dispose();
                    }
                }
                // This flag belongs to SketchControl and is separate from the base class flag; the
                // base still runs its own check.
                this._isDisposed = true;
            }
			finally
			{
				// In finally so the line properties are still released if disposing the font
				// throws.
				base.Dispose(disposing);
			}
		}
		#endregion


        #region Fields and Properties

        /// <summary>
        /// The control the primitive is connected to.
        /// </summary>
        private Control control;

        /// <summary>
        /// The text to display near the control.
        /// </summary>
        private string text;

        /// <summary>
        /// The font to be drawn in.
        /// </summary>
        private Font font;

        /// <summary>
        /// The position of the label in view manager coordinates.
        /// </summary>
        private Vector2 position;

        /// <summary>
        /// Boolean for disposing.
        /// </summary>
        private bool _isDisposed = false;

        /// <summary>
        /// The brush to be drawn with. This is the color the label is drawn if enabled.
        /// </summary>
		protected Brush brush = Brushes.Blue;
        #endregion


        #region Override methods

        /// <summary>
        /// Draws the elements in the graphics device.
        /// </summary>
        /// <param name="g">The graphics device to draw in.</param>
        /// <param name="trans">The transformation object.</param>
		public override void Draw(Graphics g, SketchTransformation trans)
		{
            // convert the position to device coordinates
            Point pos = trans.ViewManCtoDC(this.position);

            // convert from Point to Vector2
            Vector2 posf = new Vector2(pos.X, pos.Y);

            // A disabled control always draws grey, even when selected.
            if (this.control.Enabled)
            {
                if (this.selected)
                {
                    g.DrawString(this.text, this.font, Brushes.Red, (float)posf.x, (float)posf.y);
                }
                else
                {
                    g.DrawString(this.text, this.font, brush, (float)posf.x, (float)posf.y);
                }
            }
            else
            {
                g.DrawString(this.text, this.font, Brushes.Gray, (float)posf.x, (float)posf.y);
            }

            // The measured size comes from the same graphics and font, so the hit box matches the
            // drawn text.
            SizeF size = g.MeasureString(this.text, this.font);

            // remember the select points
            this.selectPoly.Points.Clear();

            // Corners go clockwise from the top left in device pixels: at (10, 20) with size 40 by
            // 12 they are (10, 20), (50, 20), (50, 32), (10, 32).
            this.selectPoly.Points.Add(new Vector2(posf.x, posf.y));
            this.selectPoly.Points.Add(new Vector2(posf.x + size.Width, posf.y));
            this.selectPoly.Points.Add(new Vector2(this.selectPoly.Points[1].x, this.selectPoly.Points[1].y + size.Height));
            this.selectPoly.Points.Add(new Vector2(this.selectPoly.Points[0].x, this.selectPoly.Points[2].y));
		}
		#endregion
	}
}
