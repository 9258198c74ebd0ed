/*
 * Draws an angle annotation: two legs of fixed pixel length from a model point, an arc between
 * them, and a label showing the angle in degrees or radians. The constructor takes the angle in
 * radians and stores it in degrees. Draw maps the anchor to device pixels and does all layout
 * there. It then turns the whole figure about that anchor by rotation degrees. Draw also fills
 * selectPoly with the label's rectangle, so the selection area covers the text rather than the
 * legs.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Sketches
{
    public class SketchMeasureAngle : SketchMeasureLength
    {
        #region Properties


        /// <summary>
        /// Length in device pixels of each leg; the arc radius is 80 percent of it.
        /// </summary>
        public int LineLength
        {
            get { return line_length; }
            set { line_length = value; }
        }

        /// <summary>
        /// Angle in degrees by which Draw turns the whole figure about its anchor.
        /// </summary>
        public double Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        #region Write-Only-Properties

        /// <summary>
        /// Write-only; the enum's integer value is stored directly as rotation in degrees.
        /// </summary>
        public AngleAlignment Alignment
        {
            set { rotation = (int)value; }
        }

        #endregion


        /// <summary>
        /// Device-pixel shift, rounded, added to the anchor's screen position before anything is
        /// drawn.
        /// </summary>
        public Vector2 Offset
        {
            get { return offset; }
            set { offset = value; }
        }
        #endregion

        #region Class Members

        // template
        private int line_length = 20;

        // attributes
        private readonly Vector2 pos = new Vector2();
        private Vector2 offset = new Vector2();
        private double angle;
        private double rotation = 0;

        /// <summary>
        /// Private clone of the global angle unit settings; Draw reads its decimal places and
        /// presentation name.
        /// </summary>
        private readonly Unit angleProps;
        #endregion

        #region Constructors

        public SketchMeasureAngle(ISketchDynamic parentSketch, Vector2 position, double angle)
            : base(parentSketch)
        {
            this.angle = Util.RadiansToDegrees(angle);

            pos = position.Clone() as Vector2;
            lineProps.LineColor = Color.Red;
            brush = Brushes.Black;

            angleProps = GlobalConfig.Units[(int)UnitType.Angle].Clone() as Unit;
        }
        #endregion


        #region Methods

        public override object Clone()
        {
            // The constructor converts its angle argument from radians, but angle is already in
            // degrees, so CopyValues must run afterwards to overwrite it with the stored value.
            SketchMeasureAngle temp = new SketchMeasureAngle(parent, pos, angle);
            CopyValues(temp);
            return temp;
        }


        #region Drawing Operations

        public override void Draw(Graphics g, SketchTransformation trans)
        {
            Pen pen = new Pen(lineProps.LineColor);
            lineProps.SetPenStyle(pen);

            Point o = trans.ViewManCtoDC(pos);

            o.X += Util.RoundToInt(offset.x);
            o.Y += Util.RoundToInt(offset.y);


            // p ends the reference leg, line_length pixels to the right of the anchor; v_p is p
            // turned about the anchor by the angle, with the sign chosen by direction.
            Point p = new Point(o.X + line_length, o.Y);
            Vector2 v_p = new Vector2(p.X, p.Y);

            v_p.Rotate(new Vector2(o.X, o.Y), Util.DegreesToRadians(direction == MoveDirection.Left ? angle : -angle));

            this.line = new Line2(pos, v_p);
            Point pAngValue = new Point(Util.RoundToInt(v_p.x), Util.RoundToInt(v_p.y));

            Matrix orig = g.Transform;

            // Translate, rotate, translate back with Append order, so the rotation pivots on o.
            // The matrix replaces the current transform rather than composing with it; orig keeps
            // the old one for restoring after the arc.
            Matrix t_matrix = new Matrix();
            t_matrix.Translate(-o.X, -o.Y, MatrixOrder.Append);
            t_matrix.Rotate((float)rotation, MatrixOrder.Append);
            t_matrix.Translate(o.X, o.Y, MatrixOrder.Append);
            g.Transform = t_matrix;

            //Draw Lines
            g.DrawLine(pen, o, p);
            g.DrawLine(pen, o, pAngValue);

            // Example: line_length 20 gives r = 16, so the arc's bounding square is 32 by 32,
            // centred on o.
            int r = Util.RoundToInt(line_length * 0.8);
            int x = o.X - r, y = o.Y - r;
            int dir = 1;
            if (angle < 0)
                dir = -1;

            // Each branch spans the gap between the legs plus 10 degrees past one leg and 5 past
            // the other. For Right with angle 30 (dir 1), the arc starts at -40 and sweeps 45,
            // ending at 5. For Left it starts at 40 and sweeps -45. dir flips the overshoots for
            // negative angles so they stay outside the legs.
            if (direction == MoveDirection.Left)
                g.DrawArc(pen, x, y, r * 2, r * 2, (int)angle - 10 * -dir, -(int)angle + 15 * -dir);
            else
                g.DrawArc(pen, x, y, r * 2, r * 2, -(int)angle - 10 * dir, (int)angle + 15 * dir);
            
            //Draw Angle Value
            g.Transform = orig;
            orig.Dispose();
            t_matrix.Dispose();
            // The label uses the unit's decimal places; the degree text shows only the magnitude.
            double angleVal = Util.Abs(Util.Round(angle, angleProps.PresentationDescription.DecimalPlaces));
            string angleString;
            if (angleProps.PresentationDescription.Name == "Radian")
            {
                angleVal = Util.Round(Util.DegreesToRadians(angle), angleProps.PresentationDescription.DecimalPlaces);
                angleString = angleVal.ToString() + " arc";
            }
            else
                angleString = angleVal.ToString() + "°";


            SizeF textSize = g.MeasureString(angleString, font);

            // line and line2 are the two legs turned by rotation, so the placement below sees them
            // as they were drawn.
            Line2 line = new Line2(new Vector2(o.X, o.Y), new Vector2(p.X, p.Y));
            line.Rotate(new Vector2(o.X, o.Y), Util.DegreesToRadians(rotation));

            Line2 line2 = new Line2(new Vector2(o.X, o.Y), new Vector2(pAngValue.X, pAngValue.Y));
            line2.Rotate(new Vector2(o.X, o.Y), Util.DegreesToRadians(rotation));

            //Estimate Rotation text position
            Vector2 point = new Vector2();
            // If the turned reference leg points left, the label goes left of its end, clear of
            // the text width, 5 px and distance, but never left of x = 0.
            if (line.p1.x > line.p2.x)
            {
                if ((point.x = line.p2.x - Util.RoundToInt(textSize.Width) - 5 - distance) < 0)
                    point.x = 0;
            }
            else
            {
                // For Left the label ends line_length left of o, for Right it starts line_length
                // right of o. For Left, distance is subtracted when the turned angle leg points
                // left, and in either case it is added when that leg points right.
                if (direction == MoveDirection.Left)
                {
                    point.x = o.X - line_length - textSize.Width;
                    if (line2.p2.x < line2.p1.x)
                        point.x -= distance;
                }
                else
                    point.x = o.X + line_length;

                if (line2.p2.x > line2.p1.x)
                    point.x += distance;
            }

            // This is the chord between the two leg ends, turned like the legs, with its end
            // pulled back by half its length; that end's y becomes the label's vertical centre.
            line = new Line2(new Vector2(p.X, p.Y), new Vector2(pAngValue.X, pAngValue.Y));
            line.Rotate(new Vector2(o.X, o.Y), Util.DegreesToRadians(rotation));
            line.Extend(0, -line.Length / 2);

            int centerY = Util.RoundToInt(line.p2.y);
            point.y = (centerY - Util.RoundToInt(textSize.Height / 2));


            if (selected)
                g.DrawString(angleString, font, Brushes.Red, (int)point.x, (int)point.y);
            else
                g.DrawString(angleString, font, brush, (int)point.x, (int)point.y);

            // Fill Select Poly 
            selectPoly.Points.Clear();
            // The selection rectangle is the label's measured box, made 5 px wider.
            selectPoly.Points.Add(new Vector2(point.x, point.y));
            selectPoly.Points.Add(new Vector2(point.x + textSize.Width + 5, point.y));
            selectPoly.Points.Add(new Vector2(selectPoly.Points[1].x, point.y + textSize.Height));
            selectPoly.Points.Add(new Vector2(selectPoly.Points[0].x, selectPoly.Points[2].y));


            // free pens
            pen.Dispose();
        }

        #endregion Drawing Operations

        /// <summary>
        /// Adds the angle-specific fields to what the base copies; pos and the angle unit settings
        /// come from the constructor instead.
        /// </summary>
        protected override void CopyValues(SketchPrimitive clone)
        {
            base.CopyValues(clone);

            SketchMeasureAngle a = clone as SketchMeasureAngle;
            if (a == null)
                return;

            a.rotation = rotation;
            a.offset = offset.Clone() as Vector2;
            a.angle = angle;
            a.line_length = line_length;

        }
        #endregion Methods
    }
}
