/*
 * Draws the live preview of an angle measurement in a 2D view. Before the first point it shows a
 * cross-wire, and with one stored point a rubber line to the mouse. Once two points exist it draws
 * both legs, an arc between them, the angle as text and a blue arrowhead at the end of each leg.
 * While the mouse moves, the first leg is stretched to the length of the second, and its new end
 * is written back into the MeasuringToolAngle's second point. The preview is drawn only in the
 * view map the tool started in.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using w = System.Windows.Forms;
using U = Brivelin.PrilaZo;
using Brivelin.CyGUI;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Measuring
{
    public class CursorMeasuringAngle : CursorStandard
    {
        /// <summary>
        /// Font for the angle label, disposed in Dispose and recreated in Draw only when the field
        /// is null.
        /// </summary>
        private Font foFont;
        /// <summary>
        /// Keeps a second Dispose call from disposing the font again.
        /// </summary>
        private bool boIsDisposed = false;

        /// <summary>
        /// Starts with CursorType.None; Draw sets the type to cross-wire or rubber line before each
        /// base call.
        /// </summary>
        public CursorMeasuringAngle(Tool tool)
            : base(tool, CursorType.None)
        {
            foFont = new Font("Arial", 12);
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            if (graphics == null || viewMap == null || point == null) return;
            // Other views of the same document skip the preview; only the view where the
            // measurement started draws it.
            if (!ReferenceEquals(viewMap, this.tool.StartViewMap)) return;
            // Device position of the mouse, used for the small cross drawn over the cursor.
            Point pD = viewMap.WCtoDC(point);

            ViewMap2D viewMap2D = viewMap as ViewMap2D;
            // Every later step needs the ViewMap2D projections VD, ViewManCtoDC and DCtoWC, so
            // other map types draw nothing.
            if (viewMap2D == null) return;
            ViewMan2D viewMan2D = viewMap2D.ViewMan2D;
            if (viewMan2D == null) return;

            MeasuringToolAngle angle = this.tool as MeasuringToolAngle;
            if (angle != null)
            {
                // Before the first point the standard cross-wire is drawn, but the switch below
                // still runs on the point count.
                if (angle.StartPoint == null)
                {
                    this.cursorType = CursorStandard.CursorType.CrossWire;
                    base.Draw(graphics, viewMap, point);
                }
                // One stored point gives a rubber line from it to the mouse, two points go on to
                // the full angle preview, and any other count ends drawing here.
                switch (angle.Points.Count)
                {
                    case 1:
                        this.cursorType = CursorStandard.CursorType.RubberLine;
                        base.Draw(graphics, viewMap, point);
                        return;
                    case 2:
                        break;
                    default:
                        return;
                }

                Point p1, p2;
                Line2 line1, line2;
                // Lines in this block use the cursor's line width and colour, and the drawing
                // helper is disposed when the block ends.
                using (Brivelin.CyCore.Cursors.Cursor.GdiXorDrawing gdiXorDrawing = new Cursors.Cursor.GdiXorDrawing(graphics, this.lineWidth, this.lineColor))
                {
                    // Draw cursor symbol at mouse point (cross wire cursor symbol should be overwritten by mouse cursor) 
                    p1 = new Point(pD.X, pD.Y - 10);
                    // The cross arms run from 10 pixels before to 10 pixels past the mouse, so
                    // each arm is 20 pixels long.
                    p2 = new Point(pD.X, pD.Y + 10);
                    gdiXorDrawing.DrawLine(p1, p2);
                    p1.X = pD.X - 10; p1.Y = pD.Y;
                    p2.X = pD.X + 10; p2.Y = pD.Y;
                    gdiXorDrawing.DrawLine(p1, p2);

                    // Angle line 1
                    Vector2 sVM = viewMap2D.VD(angle.StartPoint);
                    Vector2 pointVM = viewMap2D.VD(point);
                    Point p1VM = viewMap2D.ViewManCtoDC(sVM);
                    // The stored second point is projected through VD like the start point.
                    Point p2VM = viewMap2D.ViewManCtoDC(viewMap2D.VD(angle.Points[1]));
                    // First leg, in device pixels, from the vertex to the stored second point.
                    line1 = new Line2(new Vector2(p1VM.X, p1VM.Y), new Vector2(p2VM.X, p2VM.Y));

                    Point pointDC = viewMap2D.ViewManCtoDC(pointVM);
                    // Second leg, from the vertex to the mouse.
                    line2 = new Line2(new Vector2(p1VM.X, p1VM.Y), new Vector2(pointDC.X, pointDC.Y));
                    // Both legs are made equally long by stretching the first leg's end by the
                    // length difference: for legs of 50 and 80 pixels the first grows by 30. A
                    // zero-length first leg has no direction, so it is left as it is.
                    if (line1.Length > 0) line1.Extend(0, line2.Length - line1.Length);
                    // The stretched end is written back into the tool's second point, so each
                    // mouse move changes the stored point that TransferPoint later uses, unless the
                    // end would fall onto the start point.
                    if (new Point((int)line1.p2.x, (int)line1.p2.y) != p1VM) angle.Points[1] = viewMap2D.DCtoWC(new Point((int)line1.p2.x, (int)line1.p2.y));

                    // Rounded device points of the stretched leg, reused for the line and as the
                    // arc's end.
                    p1VM = new Point((int)line1.p1.x, (int)line1.p1.y);
                    p2VM = new Point((int)line1.p2.x, (int)line1.p2.y);

                    gdiXorDrawing.DrawLine(p1VM, p2VM);

                    // angle line 2
                    double dist = sVM.GetDistanceTo(pointVM);
                    gdiXorDrawing.DrawLine(p1VM, pointDC);

                    // draw arc
                    Circle2 circle2 = new Circle2(sVM, dist * 0.75);
                    // The arc's circle is centred on the vertex in view coordinates, with a radius
                    // of three quarters of the mouse distance: a mouse 40 units away gives a
                    // radius of 30.
                    Vector2 co1 = new Vector2(), co2 = new Vector2();
                    circle2.GetCorners(ref co1, ref co2);
                    Point cp1 = viewMap2D.ViewManCtoDC(co1);
                    Point cp2 = viewMap2D.ViewManCtoDC(co2);
                    Point sp = pointDC, ep = p2VM;
                    // The arc is bounded by the circle's corner box and runs between the end of
                    // the stretched first leg and the mouse.
                    gdiXorDrawing.DrawArc(cp1, cp2, ep, sp);
                }

                // display angle
                double angleRAD = line1.Angle - line2.Angle;
                // The label anchor is the chord between the two leg ends, shortened by half so
                // that its second end lies at the chord's midpoint.
                Line2 line3 = new Line2(line1.p2, line2.p2);
                line3.Extend(0, -line3.Length / 2);
                // A negative difference is wrapped into a full turn: -π/2 becomes 3π/2, which is
                // shown as 270.0.
                if (angleRAD < 0) angleRAD = angleRAD + (Math.PI * 2);
                // Without a configured angle unit the value is shown in degrees.
                double quot = (Application.Settings.Unit.Units[(int)U.GlobalUnits.Angle] as U.Unit) != null ? (Application.Settings.Unit.Units[(int)U.GlobalUnits.Angle] as U.Unit).GetPresentationValue(Util.RadiansToDegrees(angleRAD)) : Util.RadiansToDegrees(angleRAD);
                // The value always gets one decimal and a degree sign, whichever unit converted
                // it.
                string s = String.Format("{0:F1} {1}", quot, "°");

                Point displayPoint = new Point((int)line3.p2.x, (int)line3.p2.y);
                // The text is centred horizontally on the anchor and hangs below it.
                StringFormat format = new StringFormat(StringFormat.GenericTypographic);
                format.Alignment = StringAlignment.Center;
                if (foFont == null) foFont = new Font("Arial", 12);
                format.LineAlignment = StringAlignment.Near;

                // draw string
                graphics.DrawString(s, foFont, Brushes.Black, displayPoint.X, displayPoint.Y, format);

                // lengthpx is the width of 12 device pixels in view coordinates, so the arrowheads
                // keep the same screen size at any zoom. dist2 is 0.4 of that, half the
                // arrowhead's base, which gives a base 9.6 pixels wide.
                Vector2 tPointDC = viewMap2D.DCtoViewManC(new Point(0, 0));
                Vector2 tPointNull = viewMap2D.DCtoViewManC(new Point(12, 0));

                double lengthpx = tPointNull.x - tPointDC.x;
                double dist2 = 0.4 * lengthpx;

                // Arrowhead at the end of the first leg: its tip is the leg end, and its base lies
                // 12 pixels back along the leg.
                Vector2 p12 = viewMap2D.DCtoViewManC(new Point((int)line1.p1.x, (int)line1.p1.y));
                Vector2 p23 = viewMap2D.DCtoViewManC(new Point((int)line1.p2.x, (int)line1.p2.y));

                // g1 points along the leg toward its end. Inverted steps back from the tip, and
                // the two perpendiculars give the base corners.
                Vector2 g1 = p23.SubtractNormalized(p12);

                Vector2 y1 = p23.AddedToPoint(lengthpx, g1.Inverted());
                Vector2 pg21 = y1.AddedToPoint(dist2, g1.Perpendiculared());
                Vector2 pg22 = y1.AddedToPoint(dist2, g1.PerpendicularedRight());
                Point py1 = viewMap2D.ViewManCtoDC(p23);
                Point py21 = viewMap2D.ViewManCtoDC(pg21);
                Point py22 = viewMap2D.ViewManCtoDC(pg22);
                Point[] softTriangle = { py1, py21, py22 };
                graphics.FillPolygon(Brushes.Blue, softTriangle);

                format.LineAlignment = StringAlignment.Near;
                graphics.DrawString(s, foFont, Brushes.Black, displayPoint.X, displayPoint.Y, format);
                // The format is disposed only after both text draws have used it.
                format.Dispose();

                tPointDC = viewMap2D.DCtoViewManC(new Point(0, 0));
                tPointNull = viewMap2D.DCtoViewManC(new Point(12, 0));

                lengthpx = tPointNull.x - tPointDC.x;
                dist2 = 0.4 * lengthpx;

                // The same arrowhead is built for the second leg, so its tip sits at the mouse.
                p12 = viewMap2D.DCtoViewManC(new Point((int)line2.p1.x, (int)line2.p1.y));
                p23 = viewMap2D.DCtoViewManC(new Point((int)line2.p2.x, (int)line2.p2.y));

                g1 = p23.SubtractNormalized(p12);

                y1 = p23.AddedToPoint(lengthpx, g1.Inverted());
                pg21 = y1.AddedToPoint(dist2, g1.Perpendiculared());
                pg22 = y1.AddedToPoint(dist2, g1.PerpendicularedRight());
                py1 = viewMap2D.ViewManCtoDC(p23);
                py21 = viewMap2D.ViewManCtoDC(pg21);
                py22 = viewMap2D.ViewManCtoDC(pg22);
                softTriangle = new Point[] { py1, py21, py22 };
                graphics.FillPolygon(Brushes.Blue, softTriangle);
            }
        }

        /// <summary>
        /// Nothing is drawn in 3D views.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
        }

        /// <summary>
        /// The font is released only on an explicit dispose, and base.Dispose runs even if
        /// releasing the font throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!this.boIsDisposed)
                {
                    if (disposing)
                    {
                        if (this.foFont != null) this.foFont.Dispose();
                    }
                }
                this.boIsDisposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
