using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Brivelin.CyMath;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Sketches
{
    /// <summary>
    /// Kreisförmige Lupe, die einen Ausschnitt eines Bitmaps darstellt.
    /// </summary>
    public class SketchZoom : SketchPrimitive
    {
        private readonly FillProperties fillProps = new FillProperties(
            FillStyle.Hatch, Color.Black, HatchStyle.Percent30);
        private bool disposed;

        private readonly int xPos;
        private readonly int yPos;
        private readonly int diameter;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name='parentSketch'>The sketch containing the zoom.</param>
        /// <param name='xPos'>The x-value of the zoom center.</param>
        /// <param name='yPos'>The y-value of the zoom center.</param>
        /// <param name='radius'>The size of the zoom.</param>
        public SketchZoom(ISketchDynamic parentSketch, double xPos, double yPos, double radius)
            : base(parentSketch)
        {
            // The double constructor moves the centre by half of radius and then uses radius as
            // the diameter, so the circle is centred on the given point.
            xPos = xPos - 0.5 * radius;
            yPos = yPos - 0.5 * radius;

            // Positions are only scaled, offsets are not applied, so the result is not the same as
            // ViewManCtoDC.
            this.xPos = (int)Util.Round(xPos * parentSketch.BaseSketch.Transformation.ScaleX, 0);
            // ScaleY is normally negative, so negating it gives a positive pixel scale.
            this.yPos = (int)Util.Round(yPos * -parentSketch.BaseSketch.Transformation.ScaleY, 0);
            this.diameter = Util.RoundToInt(radius * parentSketch.BaseSketch.Transformation.ScaleX);
        }

        public SketchZoom(ISketchDynamic parentSketch, int xPos, int yPos, int radius) : base(parentSketch)
        {
            // The int constructor treats radius as the diameter but shifts by a whole radius, so
            // xPos and yPos are the centre minus that value.
            this.xPos = xPos - radius;
            this.yPos = yPos - radius;
            this.diameter = radius;
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>Created clone of this instance.</returns>
        public override Object Clone()
        {
            // Clone adds diameter to xPos and yPos before calling the int constructor, which shifts
            // them back by diameter.
            SketchZoom clone = new SketchZoom(parent, xPos + diameter, yPos + diameter, diameter);
            CopyValues(clone);

            //Erstellung einer Kopie
            return clone;
        }

        /// <summary>
        /// Releases the resources used by the zoom.
        /// </summary>
        /// <param name='disposing'>Flags indicating if the object is called by Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!disposed)
                {
                    // fillProps is disposed once, and only during an explicit Dispose, not
                    // finalization; the base class is always disposed through the finally block.
                    if (disposing && fillProps != null)
                    {
                        fillProps.Dispose();
                    }
                }
                disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Draws the primitive using the parameters submitted.
        /// </summary>
        /// <param name='g'>The graphics context to use for drawing.</param>
        /// <param name='trans'>The transformation object used to convert from primitive
        /// coordinate system to viewport coordinate system.</param>
        public override void Draw(Graphics g, SketchTransformation trans)
        {
            Pen p = new Pen(lineProps.LineColor);
            lineProps.SetPenStyle(p);

            // Outline is drawn before the fill, so the hatch is painted over the border;
            // CreateBrush may return null, which the null check below allows for.
            Brush brush = fillProps.CreateBrush();
            g.DrawEllipse(p, xPos, yPos, diameter, diameter);
            if (brush != null)
            {
                g.FillEllipse(brush, xPos, yPos, diameter, diameter);
            }
            p.Dispose();

            if (brush != null)
            {
                brush.Dispose();
            }
        }

        /// <summary>
        /// Copies the values of this class to the specified object.
        /// </summary>
        /// <param name='clone'>The clone used to hold the values.</param>
        protected override void CopyValues(SketchPrimitive clone)
        {
            base.CopyValues(clone);

            SketchZoom cloneZoom = clone as SketchZoom;
            if (cloneZoom == null)
            {
                return;
            }

            cloneZoom.fillProps.CopyValuesFrom(fillProps);
        }

        /// <summary>
        /// Zeichnen des Randes des Zooms
        /// </summary>
        /// <param name='g'>The graphics context to use for drawing.</param>
        /// <param name='trans'>The transformation object used to convert from primitive
        /// coordinate system to viewport coordinate system.</param>
        public void DrawBorder(Graphics g, SketchTransformation trans)
        {
            Pen p = new Pen(lineProps.LineColor);
            lineProps.SetPenStyle(p);

            //Rahmen
            g.DrawEllipse(p, xPos, yPos, diameter, diameter);
            p.Dispose();
        }

        /// <summary>
        /// Kopiert den Ausschnitt des Zooms aus dem Quellbitmap in ein neues Bitmap.
        /// </summary>
        public Image DrawBitmap(Bitmap sourceBitmap)
        {
            // A zero or negative diameter gives a 1 by 1 bitmap because Bitmap rejects zero sizes.
            if (diameter <= 0)
            {
                return new Bitmap(1, 1);
            }

            Bitmap zoomBitmap = new Bitmap(diameter, diameter);
            for (int x = 0; x < diameter; x++)
            {
                for (int y = 0; y < diameter; y++)
                {
                    Size size = sourceBitmap.Size;
                    // Source pixels outside the bitmap become Color.Empty.
                    if (size.Width > x + xPos && 
                        size.Height > y + yPos &&
                        y + yPos >= 0 && x + xPos >= 0)
                    {
                        // GetPixel and SetPixel on each pixel are slow; the cost grows with
                        // diameter squared.
                        zoomBitmap.SetPixel(x, y, sourceBitmap.GetPixel(x + xPos, y + yPos));
                    }
                    else
                    {
                        zoomBitmap.SetPixel(x, y, Color.Empty);
                    }
                }
            }
            return zoomBitmap;
        }
        
        public void Select()
        {
        }

        //  --------------- Public Properties  ---------------------------------

        public FillProperties Filling
        {
            get { return fillProps; }
        }

        /// <summary>
        /// Returns the diameter, not a radius.
        /// </summary>
        public float Radius
        {
            get { return diameter; }
        }

        public Point Position
        {
            get { return new Point(xPos, yPos); }
        }

        //  --------------- End Properties  ------------------------------------
    }
}
