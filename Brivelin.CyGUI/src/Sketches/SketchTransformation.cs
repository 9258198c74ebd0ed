using System;
using System.Drawing;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyGUI.Sketches
{
    /// <summary>
    /// Berechnung der Transformation zwischen dem virtuellen Fenster und der Zeichenfläche.
    /// </summary>
    public class SketchTransformation
    {
        private double scaleX, scaleY;
        private double offsetX, offsetY;

        //  --------------- Construct  -----------------------------------------

        /// <summary>
        /// Creates a new instance of the coordinate system transformation class using default values.
        /// </summary>
        public SketchTransformation()
        {
            // A negative y scale by default flips the y axis, since device y grows downward and
            // view y grows upward.
            scaleX = 1;
            scaleY = -1;
            offsetX = 0;
            offsetY = 0;
        }

        /// <summary>
        /// Creates a new instance of the coordinate system transformation class using the parameters submitted.
        /// </summary>
        /// <param name='viewRect'>The drawing rectangle that contains the position and size information.</param>
        /// <param name='ocMin'>The minimum values of the object coordinate in world coordinate system of viewport.</param>
        /// <param name='ocMax'>The maximum values of the object coordinate in world coordinate system of viewport.</param>
        /// <param name='distorted'>Flag indicating if the object is distorted.</param>
        public SketchTransformation(Rectangle viewRect, Vector2 ocMin, Vector2 ocMax, bool distorted)
        {
            scaleX = 1;
            scaleY = -1;
            offsetX = 0;
            offsetY = 0;
            Construct(viewRect, ocMin, ocMax, distorted);
        }

        /// <summary>
        /// Creates a new instance of the <see cref='SketchTransformation'/> class
        /// as a copy of the parameter submitted.
        /// </summary>
        /// <param name='copy'>An instance of the class used as template.</param>
        public SketchTransformation(SketchTransformation copy)
        {
            scaleX = copy.scaleX;
            scaleY = copy.scaleY;
            offsetX = copy.offsetX;
            offsetY = copy.offsetY;
        }

        //  --------------- Operations  ----------------------------------------

        /// <summary>
        /// Calculates the transformation between the two coordinate systems.
        /// </summary>
        /// <remarks>The values of the object control's minimum and maximum
        /// are used as defining geometry.  The device has to know the size of
        /// the viewport which it is drawing on and must submit them as parameters.
        /// </remarks>
        /// <param name='viewRect'>Aus PaintEventArgs ermitteltes Rechteck. Wird zum Übertragen des Viewports (Position und Größe)
        /// der Zeichenfläche benutzt.</param>
        /// <param name='ocMin'>Die minimalen Objektkoordinaten.</param>
        /// <param name='ocMax'>Die maximalen Objektkoordinaten.</param>
        /// <param name='distorted'>Gibt an, ob verzerrt dargestellt werden darf (derzeit ohne Wirkung).</param>
        public void Construct(Rectangle viewRect, Vector2 ocMin, Vector2 ocMax, bool distorted)
        {
            // Berechnung des Maßstabs
            double viewWidth = viewRect.Width;
            double viewHeight = viewRect.Height;
            // Equal min and max in x give a range of 0 and an infinite scale; callers need a
            // non-degenerate range.
            double rangeX = Math.Abs(ocMax.x - ocMin.x);
            double rangeY = Math.Abs(ocMax.y - ocMin.y);
            // One uniform scale for both axes keeps the aspect ratio; the distorted flag has no
            // effect.
            double scalex = viewWidth / rangeX;

            // Passt die Höhe nicht, bestimmt sie den Maßstab
            if (scalex * rangeY > viewHeight)
            {
                scalex = viewHeight / rangeY;
            }

            // Berechnung der Mittelpunkte
            double mitteX = ocMin.x + (ocMax.x - ocMin.x) / 2.0;
            double mitteY = ocMin.y + (ocMax.y - ocMin.y) / 2.0;
            double viewMitteX = viewRect.Width / 2.0;
            double viewMitteY = viewRect.Height / 2.0;


            scaleX = scalex;
            scaleY = -scalex;
            // Offsets put the range centre at the view centre; with scale 10 and centre (5, 5) in
            // a 200 by 100 view, offsetX = 50 and offsetY = 100.
            offsetX = -mitteX * scalex + viewMitteX;
            // The plus sign on mitteY comes from the flipped y axis (scaleY = -scalex).
            offsetY = mitteY * scalex + viewMitteY;
        }

        /// <summary>
        /// Calculates the transformation between the two coordinate systems with a zoomfactor.
        /// </summary>
        /// <param name='zoomFactor'>The factor applied to the current scale.</param>
        /// <param name='viewRect'>The drawing rectangle whose center stays fixed.</param>
        public void ZoomFactor(double zoomFactor, Rectangle viewRect)
        {
            // The view point under the window centre is found with the old scale so the zoom keeps
            // that point fixed.
            Vector2 centerView = DCtoViewManC(new Vector2(viewRect.Width / 2.0d, viewRect.Height / 2.0d));

            scaleX *= zoomFactor;
            scaleY *= zoomFactor;
            offsetX = -centerView.x * scaleX + viewRect.Width / 2.0d;
            // Since scaleY is negative, -scaleY is the positive magnitude, mirroring the offsetY
            // formula in Construct.
            offsetY = centerView.y * (-scaleY) + viewRect.Height / 2.0d;
        }

        public void SetZoomFactor(Vector2 offset, double scaleFactor)
        {
            scaleX *= scaleFactor;
            scaleY *= scaleFactor;

            // Scales the existing offsets with the scale, then moves them by the given offset in
            // scaled units.
            offsetX *= scaleFactor;
            offsetY *= scaleFactor;
            offsetX -= offset.x * scaleFactor;
            offsetY -= offset.y * scaleFactor;
        }

        /// <summary>
        /// Das Ansichsfenster um panStep in Reellekoordinaten nach rechts verschieben.
        /// </summary>
        /// <param name='panStep'>Der zu verschiebende x-Wert.</param>
        public void PanStepX(int panStep)
        {
            // Panning moves the pixel offset directly, so the step is in device pixels whatever
            // the current scale.
            offsetX -= panStep;
        }

        /// <summary>
        /// Das Ansichsfenster um panStep in Reellekoordinaten nach oben verschieben.
        /// </summary>
        /// <param name='panStep'>Der zu verschiebende y-Wert.</param>
        public void PanStepY(int panStep)
        {
            offsetY -= panStep;
        }

        /// <summary>
        /// Transformiert einen Gerätepunkt in Ansichtskoordinaten.
        /// </summary>
        /// <param name='pixPoint'>Der zu transformierende Punkt.</param>
        public Vector2 DCtoViewManC(Point pixPoint)
        {
            double x1 = 1 / scaleX;
            double y1 = 1 / scaleY;
            // This inverts ViewManCtoDC: view = (pixel - offset) / scale; a zero scale gives
            // infinities.
            double fxdisp = pixPoint.X * x1 + (-x1 * offsetX);
            double fydisp = pixPoint.Y * y1 + (-y1 * offsetY);

            return new Vector2(fxdisp, fydisp);
        }

        /// <summary>
        /// Transformiert einen Gerätepunkt in Ansichtskoordinaten.
        /// </summary>
        /// <param name='pixPoint'>Der zu transformierende Punkt.</param>
        public Vector2 DCtoViewManC(Vector2 pixPoint)
        {
            double scalex = 1.0 / scaleX;
            double scaley = 1.0 / scaleY;

            double fxdisp = pixPoint.x * scalex + (-scalex * offsetX);
            double fydisp = pixPoint.y * scaley + (-scaley * offsetY);

            return new Vector2(fxdisp, fydisp);
        }

        /// <summary>
        /// Transformiert einen Punkt in Ansichtskoordinaten in einen Gerätepunkt.
        /// </summary>
        /// <param name='ocPoint'>Der zu transformierende Punkt in Ansichtskoordinaten.</param>
        public Point ViewManCtoDC(Vector2 ocPoint)
        {
            double x = ocPoint.x * scaleX + offsetX;
            double y = ocPoint.y * scaleY + offsetY;

            // Device points are rounded to whole pixels, so a round trip through DCtoViewManC is
            // accurate only to half a pixel.
            return new Point(Util.RoundToInt(x), Util.RoundToInt(y));
        }

        /// <summary>
        /// Copies the values of this class to the specified class.
        /// </summary>
        /// <param name='destination'>The class to copy data to.</param>
        public void CopyValues(SketchTransformation destination)
        {
            destination.scaleX = scaleX;
            destination.scaleY = scaleY;
            destination.offsetX = offsetX;
            destination.offsetY = offsetY;
        }

        //  --------------- Public Properties  ---------------------------------

        /// <summary>
        /// Gets the scale in the x-direction.
        /// </summary>
        public double ScaleX
        {
            get { return scaleX; }
        }

        /// <summary>
        /// Gets the scale in the y-direction.
        /// </summary>
        public double ScaleY
        {
            get { return scaleY; }
        }

        /// <summary>
        /// Gets or sets the offset in the x-direction.
        /// </summary>
        public int OffsetX
        {
            // Offsets are kept as doubles internally; these properties round on read, and set
            // takes whole pixels only.
            get { return Util.RoundToInt(offsetX); }
            set { offsetX = value; }
        }

        /// <summary>
        /// Gets or sets the offset in the y-direction.
        /// </summary>
        public int OffsetY
        {
            get { return Util.RoundToInt(offsetY); }
            set { offsetY = value; }
        }

        //  --------------- End Transformations  -------------------------------
    }
}
