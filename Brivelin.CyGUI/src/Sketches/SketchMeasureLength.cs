/*
 * Draws a linear dimension for a model line: the measured length as text, a dimension line
 * parallel to it offset by distance pixels, and ticks at both ends. Draw lays the dimension out
 * flat in device pixels from the screen position of line.p1, then rotates it about that point by
 * the line's direction angle. When the label would read upside down, it is flipped. The
 * constructors record the base sketch's transformation as a reference zoom; the offset and font
 * size grow with the ratio of the current ScaleX to that one, but never shrink below their base
 * values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Sketches
{
    public class SketchMeasureLength : SketchPrimitive
    {
        #region Properties

        /// <summary>
        /// Half-length in pixels of the end ticks; it also shifts a label that is wider than the
        /// line.
        /// </summary>
        public int BorderLength
        {
            get { return border; }
            set { border = value; }
        }


        public bool ResizeText
        {
            get { return resizeText; }
            set { resizeText = value; }
        }


        public bool AdjustDistance
        {
            get { return adjustDistance; }
            set { adjustDistance = value; }
        }


        public bool DrawText
        {
            get { return drawText; }
            set { drawText = value; }
        }


        public bool DrawLabel
        {
            get { return drawLabel; }
            set { drawLabel = value; }
        }


        public MoveDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }
        #endregion

        #region Class Members

        // template parameters
        private const int DefaultBorderLength = 5;
        /// <summary>
        /// Pixels the selection area extends past each tick end.
        /// </summary>
        private const int InitialSelectionSize = 3;
        private const float DefaultFontSize = 7f;

        // attributes
        private int border = DefaultBorderLength;
        protected Line2 line = new Line2();
        /// <summary>
        /// Offset of the dimension line in device pixels at the reference zoom; it is kept
        /// non-negative, and its side is held in direction.
        /// </summary>
        protected int distance = 0;

        private bool drawLabel = true;
        private bool disposed = false;

        protected Font font = new Font(FontFamily.GenericSansSerif, DefaultFontSize);
        protected Brush brush = Brushes.Black;
        protected bool resizeText = true;
        protected bool adjustDistance = true;
        protected MoveDirection direction = MoveDirection.Right;
        protected string text = string.Empty;
        protected bool drawText = true;
        #endregion

        #region Constructors

        public SketchMeasureLength(ISketchDynamic parentSketch)
            : base(parentSketch)
        {
            // Records the base sketch's transformation as the reference zoom for Draw's scaling.
            transformation = parent.BaseSketch.Transformation;
        }

        public SketchMeasureLength(ISketchDynamic parentSketch, Line2 line2, int distance)
            : base(parentSketch)
        {
            line.CopyValuesFrom(line2);
            if (distance < 0)
                direction = MoveDirection.Left;
            // A negative distance selects the Left side; only the magnitude is stored, taken as
            // pixels.
            this.distance = Util.Abs(distance);
            transformation = parent.BaseSketch.Transformation;
        }


        public SketchMeasureLength(ISketchDynamic parentSketch, Line2 line2, double distance)
            : base(parentSketch)
        {
            line.CopyValuesFrom(line2);
            if (distance < 0)
                direction = MoveDirection.Left;
            // Here distance is in model units and is converted to pixels: -2.5 at ScaleX 4 gives
            // direction Left and distance 10.
            this.distance = Util.RoundToInt(Util.Abs(distance) * parentSketch.BaseSketch.Transformation.ScaleX);
            transformation = parent.BaseSketch.Transformation;
        }
        #endregion


        #region Methods

        public override object Clone()
        {
            // distance is already in pixels and non-negative, so the int overload keeps it, and
            // direction comes back through CopyValues.
            SketchMeasureLength temp = new SketchMeasureLength(parent, line, distance);
            CopyValues(temp);
            return temp;
        }


        /// <summary>
        /// The font is disposed once, and only on an explicit dispose; the base cleanup runs even
        /// if that throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    if (disposing && this.font != null)
                        this.font.Dispose();
                }
                disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }


        #region Bounding Box Computation

        /// <summary>
        /// Box of the two endpoints in model coordinates; on any exception the error is logged and
        /// null is returned, so callers must handle null.
        /// </summary>
        public override BBox2 GetBox()
        {
            try
            {
                return new BBox2(line.p1, line.p2);

            }
            catch (Exception ex)
            {
                Logging.Log(this, "GetBox", ex, LoggingType.Error);
                return null;
            }
        }
        #endregion Bounding Box Computation


        #region Drawing Operations

        public override void Draw(Graphics g, SketchTransformation trans)
        {
            // A zero-length line is skipped; otherwise h below would be zero and the angle
            // calculation would divide by it.
            if (Util.NearZero(line.Length))
                return;


            Pen pen = new Pen(selected ? Color.Red : lineProps.LineColor);
            lineProps.SetPenStyle(pen);



            Point[] borderP1 = new Point[2];
            Point[] borderP2 = new Point[2];
            Point[] nrmL = new Point[2];

            // Example: distance 10 at twice the reference ScaleX becomes 20; at half the scale it
            // would be 5 and is raised back to 10.
            double t_distance = (double)distance;
            if (adjustDistance)
                t_distance *= trans.ScaleX / transformation.ScaleX;
            if (t_distance < distance)
                t_distance = distance;

            // Signed pixel offset; the integer value of direction is the factor that picks the
            // side.
            int t_dist = Util.RoundToInt(t_distance * (int)direction);

            borderP1[0] = trans.ViewManCtoDC(line.p1);
            borderP1[1] = trans.ViewManCtoDC(line.p2);

            // The font size follows the same zoom ratio, with the 7-point default as its floor.
            float size = font.Size;
            if (resizeText)
                size *= (float)(trans.ScaleX / transformation.ScaleX);
            if (size < font.Size)
                size = font.Size;

            text = Util.Round(line.Length * parent.UnitFactor, parent.DecimalPlaces).ToString();

            if (drawText)
                text += " " + parent.UnitName;


            Font t_font = new Font(font.FontFamily, size);
            SizeF sizeF = g.MeasureString(text, t_font);

            // The dimension is laid out flat: the end is placed the line's true length in pixels
            // to the right of the start, and both ends move by t_dist before the rotation below
            // turns them into place.
            borderP1[1].X = (int)(borderP1[0].X + line.Length * trans.ScaleX);
            borderP1[1].X = (int)(borderP1[0].X + line.Length * trans.ScaleX);
            borderP1[0].Y += t_dist;
            borderP1[1].Y = borderP1[0].Y;

            // alpha is the line's direction in degrees. For p1 (0,0) and p2 (10,0): a = h = 10,
            // asin 1 gives 90, and alpha = 360 wraps to 0. For p2 (0,10): m1 is infinite, a = 0,
            // and alpha = 270. A negative slope uses 90 minus the angle, and a line running toward
            // smaller x gets a further 180.
            double m1 = (line.p2.y - line.p1.y) / (line.p2.x - line.p1.x);
            double a = Util.Abs(line.p2.x - line.p1.x);
            double b = Util.Abs(line.p2.y - line.p1.y);
            double h = Util.Sqrt(a * a + b * b);
            double temp1 = Util.ASin(a / h);
            double alpha = 270f + temp1 * 180 / Math.PI;
            if (m1 < 0)
                alpha = 90 - (temp1 * 180 / Math.PI);
            if (line.p1.x > line.p2.x)
                alpha += 180f;
            if (alpha >= 360)
                alpha -= 360;

            // End ticks reach border pixels either side of the flat line, at the start (borderP2)
            // and at the end (nrmL).
            borderP2[0] = new Point(borderP1[0].X, borderP1[0].Y + border);
            borderP2[1] = new Point(borderP1[0].X, borderP1[0].Y - border);
            nrmL[0] = new Point(borderP1[1].X, borderP1[1].Y + border);
            nrmL[1] = new Point(borderP1[1].X, borderP1[1].Y - border);


            //calculate new center of text
            int textCenter = Util.Abs(borderP1[0].X - borderP1[1].X) / 2;
            textCenter -= (int)sizeF.Width / 2;
            textCenter += borderP1[0].X > borderP1[1].X ? borderP1[1].X : borderP1[0].X;

            int yDist;
            double finalAlpha = alpha;
            // Between 90 and 270 degrees the text would read upside down, so it is turned by alpha
            // - 180 instead and placed on the other side of the line.
            if (alpha < 270 && alpha > 90)
            {
                yDist = (int)(borderP2[1].Y + 2 + sizeF.Height);
                finalAlpha = alpha - 180;
            }
            else
            {
                yDist = (int)(borderP2[1].Y - 2 - sizeF.Height);
            }


            // The pivot is the start point before the t_dist shift, i.e. the screen position of
            // line.p1. The new matrix replaces the current transform, and orig keeps it for
            // restoring.
            Matrix orig = g.Transform;
            Matrix t_matrix = new Matrix();
            t_matrix.Translate(-borderP1[0].X, -(borderP1[0].Y - t_dist), MatrixOrder.Append);

            //transform Graphics object
            t_matrix.Rotate((float)alpha, MatrixOrder.Append);
            t_matrix.Translate(borderP1[0].X, borderP1[0].Y - t_dist, MatrixOrder.Append);
            g.Transform = t_matrix;

            // Under 5 px there is no room between the ends, so arrowheads are drawn outside,
            // pointing inward, each with a 10 px leader line.
            if (Util.Abs(borderP1[0].X - borderP1[1].X) < 5)
            {
                Point temp1p = new Point(borderP1[0].X - 10, borderP1[0].Y);
                Point temp2p = new Point(borderP1[1].X + 10, borderP1[0].Y);

                Point[] poly = new Point[3];
                poly[0] = new Point(borderP1[0].X - 3, borderP1[0].Y + 3);
                poly[1] = new Point(borderP1[0].X - 3, borderP1[0].Y - 3);
                poly[2] = borderP1[0];

                g.FillPolygon(pen.Brush, poly);
                g.DrawPolygon(pen, poly);

                poly = new Point[3];
                poly[0] = new Point(borderP1[1].X + 3, borderP1[0].Y + 3);
                poly[1] = new Point(borderP1[1].X + 3, borderP1[0].Y - 3);
                poly[2] = borderP1[1];

                g.FillPolygon(pen.Brush, poly);
                g.DrawPolygon(pen, poly);

                g.DrawLine(pen, temp1p, borderP1[0]);
                g.DrawLine(pen, borderP1[1], temp2p);
            }
            else
                g.DrawLine(pen, borderP1[0], borderP1[1]);

            g.DrawLine(pen, borderP2[0], borderP2[1]);
            g.DrawLine(pen, nrmL[0], nrmL[1]);

            Vector2 transPoint = new Vector2(borderP1[0].X, (borderP1[0].Y - t_dist));

            if (drawLabel)
            {
                double tempy, tempx;
                Vector2 newFPoint;

                // The label anchor is found in the flat layout, then turned with alpha into plain
                // device coordinates, because the label gets its own transform rotating by
                // finalAlpha about that anchor. When flipped, the anchor moves to the text's far
                // end, since the text is then drawn turned 180 degrees.
                tempy = yDist + 0.5f * sizeF.Height;
                // Text wider than the line moves a further border pixels: down in the flat layout
                // when flipped, up otherwise.
                if (sizeF.Width > Util.Abs(borderP1[0].X - borderP1[1].X))
                    tempy += alpha != finalAlpha ? border : -border;

                tempx = alpha != finalAlpha ? textCenter + sizeF.Width : textCenter;
                newFPoint = new Vector2(tempx, tempy);

                newFPoint.Rotate(transPoint, Util.DegreesToRadians(alpha));
                textCenter = (int)newFPoint.x;
                yDist = (int)newFPoint.y;

                Matrix newM = new Matrix();
                newM.Translate(-textCenter, -yDist, MatrixOrder.Append);

                //transform Graphics object
                newM.Rotate((float)finalAlpha, MatrixOrder.Append);
                newM.Translate(textCenter, yDist, MatrixOrder.Append);
                g.Transform = newM;

                if (selected)
                    g.DrawString(text, t_font, Brushes.Red, textCenter, yDist);
                else
                    g.DrawString(text, t_font, brush, textCenter, yDist);

                newM.Dispose();
            }

            // The original transform is restored whether or not the label was drawn.
            g.Transform = orig;
            orig.Dispose();
            t_matrix.Dispose();
            t_font.Dispose();

            // Fill Select Poly 
            selectPoly.Points.Clear();
            // Corners come from the tick ends, extended by InitialSelectionSize, and are turned
            // with alpha so the area matches the drawing.
            selectPoly.Points.Add(new Vector2(borderP2[0].X, borderP2[0].Y + InitialSelectionSize));
            selectPoly.Points.Add(new Vector2(borderP2[1].X, borderP2[1].Y - InitialSelectionSize));
            selectPoly.Points.Add(new Vector2(nrmL[0].X, nrmL[0].Y + InitialSelectionSize));
            selectPoly.Points.Add(new Vector2(nrmL[1].X, nrmL[1].Y - InitialSelectionSize));

            selectPoly.Rotate(transPoint, Util.DegreesToRadians(alpha));

            pen.Dispose();
        }
        #endregion Drawing Operations

        /// <summary>
        /// Copies the drawing options; line and distance arrive through the clone's constructor.
        /// </summary>
        protected override void CopyValues(SketchPrimitive clone)
        {
            base.CopyValues(clone);

            SketchMeasureLength a = clone as SketchMeasureLength;
            if (a == null)
                return;

            a.border = border;
            a.resizeText = resizeText;
            a.adjustDistance = adjustDistance;
            a.direction = direction;
            a.drawLabel = drawLabel;
            a.drawText = drawText;
        }
        #endregion Methods

        /// <summary>
        /// Where the label stands along the dimension line.
        /// </summary>
        public enum TextPosition
        {
            /// <summary>In the middle of the line, as Draw places it.</summary>
            Middle
        }

        /// <summary>
        /// A dimension drawn on the line itself (the caller has already offset the line), with the
        /// label at the given position.
        /// </summary>
        public SketchMeasureLength(ISketchDynamic parentSketch, Line2 line2, TextPosition textPosition)
            : this(parentSketch, line2, 0)
        {
        }
    }
}
