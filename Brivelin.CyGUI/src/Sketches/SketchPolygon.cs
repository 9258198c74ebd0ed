/*
 * Draws a filled polygon that can also act as the parent's base sketch, the one whose extent
 * defines the drawing transformation. Points are kept as a Poly3, with 2D input given z = 0.
 * SetPolyProbs keeps pMin and pMax as the x/y extent, and SetTransformation maps that extent onto
 * a pixel rectangle. Draw converts the points to device coordinates and then fills them. With a
 * fill image, it paints a rotated and shifted image grid clipped to the polygon, either one image
 * or tiled. Without one, it fills with the brush from the fill settings. It then outlines the
 * polygon and copies the device points into selectPoly.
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
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;


namespace Brivelin.CyGUI.Sketches
{
    public class SketchPolygon : SketchPrimitive
    {
        #region Variables
        private Poly3 points;

        /// <summary>
        /// The x/y extent is refreshed by SetPolyProbs; its start values leave pMin above pMax when
        /// there are no points.
        /// </summary>
        private readonly Vector2 pMax = new Vector2();
        private readonly Vector2 pMin = new Vector2();

        private bool disposed = false;

        //template
        private readonly FillProperties filling = new FillProperties(FillStyle.Hatch, Color.Black);
        private bool tiled = false;
        /// <summary>
        /// Image rotation in radians; Draw converts it to degrees.
        /// </summary>
        private double rotation = 0;
        /// <summary>
        /// offsetX is set through ImageOffsetY, and offsetY through ImageOffsetX.
        /// </summary>
        private double offsetX = 0;
        private double offsetY = 0;
        #endregion

        #region Constructors

        public SketchPolygon(ISketchDynamic parentSketch, Brivelin.CyMath.Geo2D.Poly2 poly2) : base(parentSketch)
        {
            points = new Poly3(poly2, 0);
            SetPolyProbs();
        }

        public SketchPolygon(ISketchDynamic parentSketch, Poly3 poly3) : base(parentSketch)
        {
            // A clone of the Poly3 is stored here, whereas the Polygon3 setter stores the instance
            // it is given.
            points = poly3.Clone() as Poly3;
            SetPolyProbs();
        }
        #endregion Constructors


        #region Methods

        public override object Clone()
        {
            // The constructor takes the points; CopyValues then adds the fill and image settings.
            SketchPolygon temp = new SketchPolygon(parent, points);
            CopyValues(temp);
            return temp;
        }

        /// <summary>
        /// The fill settings are disposed once, and only on an explicit dispose; the base cleanup
        /// runs even if that throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if(!disposed)
                {
                    if (disposing && filling != null)
                        this.filling.Dispose();
                }
                this.disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }


        #region Bounding Box Computation

        public override BBox2 GetBox()
        {
            try
            {
                // Only x and y of the 3D box are used; on an exception the error is logged and
                // null is returned.
                BBox3 temp = points.GetBBox();
                return new BBox2(temp.min.x, temp.min.y, temp.max.x, temp.max.y);
            }
            catch (Exception ex)
            {
                Logging.Log(this, "GetBBox", ex, LoggingType.Error);
                return null;
            }
        }
        #endregion Bounding Box Computation


        #region Drawing Operations

        public override void Draw(Graphics g, SketchTransformation trans)
        {
            Point[] t_points = new Point[points.PointCount];
            for (int i = 0; i < points.Points.Count; i++)
            {
                t_points[i] = trans.ViewManCtoDC(new Vector2(points.Points[i]));
            }


            // Either the pen or the brush may be null; a missing one skips its outline or fill.
            Pen line = lineProps.CreatePen(g);
            if (line != null && selected)
                line.Color = Color.Red;

            Brush brush = filling.CreateBrush(DrawUtil.ComputeBounds(t_points));
            if (filling.Image != null)
            {
                // The first point starts the figure and every other point gets path type 1 (line),
                // so the clip path is built from straight edges only.
                byte[] t_bytes = new byte[points.PointCount];
                t_bytes[0] = (byte)0;
                for (int i = 1; i < t_bytes.Length; i++)
                    t_bytes[i] = (byte)1;

                // Saving the state lets Restore undo both the clip and the rotated transform set
                // below.
                GraphicsState oldState = g.Save();
                GraphicsPath path = new GraphicsPath(t_points, t_bytes);
                g.SetClip(path);

                Poly2 t_poly = new Poly2();
                foreach (var p in t_points)
                    t_poly.Points.Add(new Vector2(p.X, p.Y));

                // Extent of the device points; width and height are trimmed by 2 and 1 pixels.
                BBox2 mm = t_poly.GetBBox();
                int width = (int)(mm.max.x - mm.min.x) - 2;
                int height = (int)(mm.max.y - mm.min.y - 1);

                // The image grid's origin is the bottom-left of the extent, turned by the image
                // rotation.
                Matrix m = new Matrix();
                m.Translate((float)mm.min.x, (float)mm.max.y);
                m.Rotate((float)Util.RadiansToDegrees(rotation));
                g.Transform = m;

                int dist;
                // dist is the larger extent rounded up to whole images, e.g. width 95 with a 40 px
                // image gives (2 + 1) * 40 = 120; the grid starts dist before the origin and runs
                // dist past the extent.
                if (mm.Width > mm.Height)
                {
                  dist = width / filling.Image.Width + 1;
                  dist *= filling.Image.Width;
                }
                else
                {
                    dist = height / filling.Image.Height + 1;
                    dist *= filling.Image.Height;
                }

                // Columns start at -dist plus offsetY. Rows start at -dist minus the next multiple
                // of the image height above max.y, then minus offsetX.
                int xPos = -dist + (int)offsetY;
                int yPos = (int)(mm.max.y / filling.Image.Height);
                yPos = (yPos + 1)*filling.Image.Height;
                yPos = -dist - yPos ;
                yPos -= (int)offsetX;
                while (xPos < mm.max.x + dist)
                {
                    height = yPos;                    
                    g.DrawImage(filling.Image, new Point(xPos, height));
                    // Untiled, only one image is drawn, in the first column, and the loop ends.
                    if (!tiled)
                        break;

                    // Tiled, each column is filled downward in image-height steps until height
                    // reaches max.y * 2 + dist.
                    while (height < mm.max.y*2 + dist)
                    {
                        g.DrawImage(filling.Image, new Point(xPos, height));
                        height += filling.Image.Height;                        
                    }
                    xPos += filling.Image.Width;
                }

                g.Restore(oldState);
                path.Dispose();
                m.Dispose();

            }
            else if (brush != null)
                g.FillPolygon(brush, t_points);
            
            if (line != null)
                g.DrawPolygon(line, t_points);



            // selectPoly receives the device points.
            selectPoly.Points.Clear();
            for (int i = 0; i < t_points.Length; i++)
            {
                selectPoly.Points.Add(new Vector2(t_points[i].X, t_points[i].Y));
            }

            if (line != null)
                line.Dispose();
            if (brush != null)
                brush.Dispose();
        }
        #endregion Drawing Operations

        protected override void CopyValues(SketchPrimitive clone)
        {
            base.CopyValues(clone);

            SketchPolygon a = clone as SketchPolygon;
            if (a == null)
                return;

            a.filling.CopyValuesFrom(filling);
            a.tiled = tiled;
            a.rotation = rotation;
            a.offsetX = offsetX;
            a.offsetY = offsetY;
        }


        /// <summary>
        /// Undistorted mapping.
        /// </summary>
        public SketchTransformation SetTransformation(Size size)
        {
            return SetTransformation(size, false);
        }
        /// <summary>
        /// Rebuilds the extent, then maps it onto a rectangle of the given size at the origin; the
        /// result is stored as this sketch's transformation and returned.
        /// </summary>
        public SketchTransformation SetTransformation(Size size ,bool distorted)
        {
            SetPolyProbs();
            int width = size.Width;
            int height = size.Height;
            return this.transformation = new SketchTransformation(new Rectangle(0, 0, width, height), this.pMin,
                this.pMax, distorted);
        }

        /// <summary>
        /// Walks every point into pMin and pMax; with no points the 1E+99 sentinels remain, so pMin
        /// exceeds pMax.
        /// </summary>
        private void SetPolyProbs()
        {
            pMin.SetValues(1E+99, 1E+99);
            pMax.SetValues(-1E+99, -1E+99);
            for (int i = 0; i < points.PointCount; i++)
            {
                this.pMin.x = Util.Min(this.pMin.x, this.points.Points[i].x);
                this.pMin.y = Util.Min(this.pMin.y, this.points.Points[i].y);
                this.pMax.x = Util.Max(this.pMax.x, this.points.Points[i].x);
                this.pMax.y = Util.Max(this.pMax.y, this.points.Points[i].y);
            }
        }


        #endregion

        #region Properties

        public FillProperties Filling
        {
            get { return filling; }
        }

        #region concerns to Transformation

        public Poly2 Polygon
        {
            get { return new Poly2(points);}
            set
            {
                points = new Poly3(value, 0);

                // The transformation is rebuilt for the parent's virtual size only when this
                // polygon is the parent's base sketch; otherwise pMin and pMax keep the old extent
                // until SetTransformation runs.
                if (ReferenceEquals(this.parent.BaseSketch, this))
                    SetTransformation(parent.VirtualSize);
            }
        }

        public Poly3 Polygon3
        {
            get { return points; }
            set
            {
                // Stores the given instance; the same base-sketch rule as Polygon applies.
                points = value;

                if (ReferenceEquals(this.parent.BaseSketch, this))
                    SetTransformation(parent.VirtualSize);
            }
        }
        #endregion

        //template
        public bool ImageTiled
        {
            get { return tiled; }
            set { tiled = value; }
        }

        public double ImageRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// Stored in offsetY, which Draw adds to the starting column, so it moves the image grid
        /// along x.
        /// </summary>
        public double ImageOffsetX
        {
            get { return offsetY; }
            set { offsetY = value; }
        }

        /// <summary>
        /// Stored in offsetX, which Draw subtracts from the starting row.
        /// </summary>
        public double ImageOffsetY
        {
            get { return offsetX; }
            set { offsetX = value; }
        }
        #endregion
    }
}
