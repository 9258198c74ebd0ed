/*
 * Draws the live preview of a polygon measurement. The tool's points plus the mouse point are
 * turned into 3D lines that the base Cursor draws. In 2D views it adds blue arrowheads at both
 * ends of the path and dots at the inner vertices. It also shows the total length rotated along
 * the last segment and, once more than two points are stored, the polygon's area. Nothing is drawn
 * unless the view shares its ViewMan with the view where the polygon started.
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
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Measuring
{
    public class CursorMeasuringPolygon : Brivelin.CyCore.Cursors.Cursor
    {
        private bool boIsDisposed = false;
        /// <summary>
        /// Label font, disposed in Dispose.
        /// </summary>
        private readonly Font foFont;

        public CursorMeasuringPolygon(Brivelin.CyCore.Tools.Tool tool)
            : base(tool)
        {
            this.foFont = new Font("Arial", 12);
        }
        /// <summary>
        /// The font is released only on an explicit dispose, and base.Dispose still runs if that
        /// throws.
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

        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // Lines3D is cleared before any return, so lines from an earlier frame are never drawn
            // again.
            this.Lines3D.Clear();
            var polygon = this.Tool as Brivelin.CyCore.Tools.ToolPolygon;
            if (polygon != null && polygon.Poly.PointCount > 0)
            {
                if (!ReferenceEquals(viewMap.ViewMan, polygon.StartViewMap.ViewMan)) return;
                this.Lines3D.Clear();
                // The tool's points with the mouse point appended, so the last line always ends at
                // the mouse.
                Poly3 poly3 = new Poly3(polygon.Poly);
                poly3.Points.Add(point);
                this.Lines3DAddPoly(poly3);
                // The positions travel in Lines3D, so the point passed to the base is only an
                // empty vector.
                base.Draw(graphics, viewMap, new Vector3());
            }
            else
            {
                return;
            }
            ViewMap2D viewMap2D = viewMap as ViewMap2D;
            // The overlay needs a 2D map and an existing start point; otherwise only the base
            // lines stay drawn.
            if (viewMap2D == null || polygon.StartPoint == null) return;
            ViewMan2D viewMan2D = viewMap2D.ViewMan as ViewMan2D;
            if (viewMan2D == null) return;
            Line3 line = this.Lines3D[this.Lines3D.Count - 1];
            // lengthpx is 12 device pixels expressed in view coordinates, and dist2 is 0.4 of
            // that, so arrowheads keep one screen size at any zoom.
            Vector2 tPointDC = viewMap2D.DCtoViewManC(new Point(0, 0));
            Vector2 tPointNull = viewMap2D.DCtoViewManC(new Point(12, 0));
            double lengthpx = tPointNull.x - tPointDC.x;
            double dist2 = 0.4 * lengthpx;
            // Arrowhead at the mouse end of the last line: the tip is p2, and the base lies 12
            // pixels back along the line.
            Vector2 p12 = viewMap2D.VD(line.p1);
            Vector2 p23 = viewMap2D.VD(line.p2);
            Vector2 g1 = p23.SubtractNormalized(p12);
            Vector2 y1 = p23.AddedToPoint(lengthpx, g1.Inverted());
            Vector2 pg21 = y1.AddedToPoint(dist2, g1.Perpendiculared());
            Vector2 pg22 = y1.AddedToPoint(dist2, g1.PerpendicularedRight());
            Point py1 = viewMap2D.ViewManCtoDC(p23);
            Point py21 = viewMap2D.ViewManCtoDC(pg21);
            Point py22 = viewMap2D.ViewManCtoDC(pg22);
            Point[] softTriangle = { py1, py21, py22 };
            graphics.FillPolygon(Brushes.Blue, softTriangle);

            // The first line is kept for the arrowhead at the path's start, built below with its
            // ends swapped so the tip points at the first point.
            line = this.Lines3D[0];
            // Each line but the last ends at a stored vertex, which gets an 8×8-pixel dot;
            // subtracting 4,4 centres the dot on it.
            for (var i = 0; i < this.Lines3D.Count - 1; i++)
            {
                Line3 lineK = this.Lines3D[i];
                Vector2 coor = viewMap2D.VD(lineK.p2);
                Point p = viewMap2D.ViewManCtoDC(coor) - new Size(4, 4);
                Rectangle rect = new Rectangle(p, new Size(8, 8));
                graphics.FillEllipse(Brushes.Blue, rect);
            }
            p12 = viewMap2D.VD(line.p2);
            p23 = viewMap2D.VD(line.p1);
            g1 = p23.SubtractNormalized(p12);
            y1 = p23.AddedToPoint(lengthpx, g1.Inverted());
            pg21 = y1.AddedToPoint(dist2, g1.Perpendiculared());
            pg22 = y1.AddedToPoint(dist2, g1.PerpendicularedRight());
            py1 = viewMap2D.ViewManCtoDC(p23);
            py21 = viewMap2D.ViewManCtoDC(pg21);
            py22 = viewMap2D.ViewManCtoDC(pg22);
            softTriangle = new Point[] { py1, py21, py22 };
            graphics.FillPolygon(Brushes.Blue, softTriangle);
            // The current transform's offset is saved so that it can be added back after the text
            // rotation replaces the transform.
            Matrix current = graphics.Transform;
            int offX = (int)current.OffsetX;
            int offY = (int)current.OffsetY;
            current.Dispose();
            Line3 lineN = this.Lines3D[this.Lines3D.Count - 1];

            Vector2 poInt = viewMap2D.VD(lineN.p1);
            Vector2 p1 = viewMap2D.VD(lineN.p2);
            Vector2 p12middleConture = poInt.MidPoint(p1);
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = StringAlignment.Center;

            double a = 0;
            // The length sums the world-space lengths of all lines, including the open segment to
            // the mouse.
            foreach (Line3 lin in this.Lines3D)
            {
                a += lin.p1.GetDistanceTo(lin.p2);

            }

            // The default text has three decimals and a metre sign; a configured length unit
            // replaces it.
            string s = String.Format("{0:F3} {1}", a, "m");
            U.Unit lengthUnit = Application.Settings.Unit.Units[(int)U.GlobalUnits.Length];
            if (lengthUnit != null) s = lengthUnit.FormatValue(a, true);
            Point dispPoint = viewMap2D.ViewManCtoDC(p12middleConture);

            // The text is rotated about the midpoint of the last segment. Segments pointing left
            // get a rotation half a turn different from those pointing right, so the text runs
            // along the segment without turning upside down.
            Matrix m = new Matrix();
            PointF org = new PointF(dispPoint.X, dispPoint.Y);
            Vector3 transP = viewMan2D.WCtoViewManC(lineN.p1), transP2 = viewMan2D.WCtoViewManC(lineN.p2), result = transP2 - transP;
            poInt = viewMap2D.VD(lineN.p1);
            p1 = viewMap2D.VD(lineN.p2);
            Vector2 segmentDirection = p1.SubtractNormalized(poInt);
            if (segmentDirection.x < 0)
            {
                m.RotateAt((float)Util.RadiansToDegrees(Math.PI - result.Angle), org);
            }
            else
            {
                m.RotateAt((float)Util.RadiansToDegrees((Math.PI * 2) - result.Angle), org);
            }
            // Appending the saved offset keeps the rotated text in the same place as it would be
            // without rotation.
            m.Translate(offX, offY, MatrixOrder.Append);
            graphics.Transform = m;
            m.Dispose();
            // Far alignment puts the length above the anchor, and the area text below it uses
            // Near.
            format.LineAlignment = StringAlignment.Far;
            graphics.DrawString(s, foFont, Brushes.Black, dispPoint.X, dispPoint.Y, format);
            // The area uses only the stored points, not the mouse, and needs at least three of
            // them. It is drawn under the same rotated transform as the length.
            if (polygon.Poly.PointCount > 2)
            {
                p12middleConture = poInt.MidPoint(p1);
                // The area is formatted with the area unit.
                a = polygon.Poly.Area;

                s = String.Format("{0:F1} {1}", a, "m²");
                U.Unit areaUnit = Application.Settings.Unit.Units[(int)U.GlobalUnits.Area];
                if (areaUnit != null) s = areaUnit.FormatValue(a, true);
                dispPoint = viewMap2D.ViewManCtoDC(p12middleConture);

                format.LineAlignment = StringAlignment.Near;
                graphics.DrawString(s, foFont, Brushes.Black, dispPoint.X, dispPoint.Y, format);
            }
            format.Dispose();
        }
    }
}
