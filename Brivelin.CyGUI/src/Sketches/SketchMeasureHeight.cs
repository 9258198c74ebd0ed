/*
 * Draws a height dimension. Unless Detailed is set, it falls back to the ordinary length
 * dimension. With Detailed set it draws a level marker at the endpoint with the larger y: a short
 * horizontal base line, a filled red triangle standing on it, a line leading off its top corner,
 * and the measured length in blue above. The integer value of direction sets the marker's size and
 * which side it extends to.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Sketches
{
    public class SketchMeasureHeight : SketchMeasureLength
    {
        #region Properties

        public bool Detailed
        {
            get { return detailed; }
            set { detailed = value; }
        }
        #endregion

        #region Variables
        //template
        private bool detailed;
        #endregion

        #region Constructors

        /// <summary>
        /// The line is copied into the inherited field; distance stays 0, so the fallback drawing
        /// has no offset.
        /// </summary>
        public SketchMeasureHeight(ISketchDynamic parentSketch, Line2 line2, MoveDirection direction)
            : base(parentSketch)
        {
            line.CopyValuesFrom(line2);
            this.direction = direction;
        }
        #endregion


        #region Methods

        public override object Clone()
        {
            SketchMeasureHeight temp = new SketchMeasureHeight(parent, line, direction);
            CopyValues(temp);
            return temp;
        }


        #region Drawing Operations

        public override void Draw(Graphics g, SketchTransformation trans)
        {
            if (!detailed)
            {
                base.Draw(g, trans);
                return;
            }

            // Same text as the base: length times the parent's unit factor, rounded to its decimal
            // places, with the unit name appended when drawText is set.
            text = Util.Round(line.Length * parent.UnitFactor, parent.DecimalPlaces).ToString();
            if (drawText)
                text += " " + parent.UnitName;


            Pen pen = new Pen(lineProps.LineColor);
            lineProps.SetPenStyle(pen);

            // Example with a direction value of 1 and o at (100, 50): end is (120, 50), the
            // triangle tip is (110, 50) with top corners (105, 40) and (115, 40), and the top line
            // runs to (125, 40). A negative value mirrors all of this to the left.
            int length = 10 * (int)direction;
            Vector2 o1 = line.p1.y > line.p2.y ? line.p1 : line.p2;
            Point o = trans.ViewManCtoDC(o1);
            Point end = new Point(o.X + length * 2, o.Y);

            g.DrawLine(pen, o, end);

            Point[] poly = new Point[3];
            poly[0] = new Point(o.X + length, o.Y);
            poly[1] = new Point(poly[0].X - length / 2, o.Y - 10);
            poly[2] = new Point(poly[0].X + length / 2, o.Y - 10);
            g.FillPolygon(Brushes.Red, poly);
            g.DrawPolygon(pen, poly);

            g.DrawLine(pen, poly[2], new Point(poly[2].X + length, poly[2].Y));

            //Draw Text
            SizeF textSize = g.MeasureString(text, font);
            // The text's bottom sits on the triangle's top edge; when length is negative the text
            // ends at poly[1].X, otherwise it starts there.
            Point textOffset = new Point(0, poly[1].Y - Util.RoundToInt(textSize.Height));
            if (length < 0)
                textOffset.X = poly[1].X - Util.RoundToInt(textSize.Width);
            else
                textOffset.X = poly[1].X;
            g.DrawString(text, font, Brushes.Blue, textOffset);

            // Fill Select Poly 
            selectPoly.Points.Clear();
            // The selection rectangle spans the base line and the triangle's height, not the
            // label.
            selectPoly.Points.Add(new Vector2(o.X, o.Y));
            selectPoly.Points.Add(new Vector2(end.X, end.Y));
            selectPoly.Points.Add(new Vector2(end.X, poly[2].Y));
            selectPoly.Points.Add(new Vector2(o.X, poly[2].Y));

            pen.Dispose();
        }

        #endregion Drawing Operations

        protected override void CopyValues(SketchPrimitive clone)
        {
            base.CopyValues(clone);

            SketchMeasureHeight a = clone as SketchMeasureHeight;
            if (a == null)
                return;
            a.detailed = detailed;
        }
        #endregion
    }
}
