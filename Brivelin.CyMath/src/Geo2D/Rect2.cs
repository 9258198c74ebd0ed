using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;

using Brivelin.CyMath.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Class that describes a planar rectangle.
    /// </summary>
    [Serializable]
    public class Rect2 : IGeo2D
    {
        /// <summary>
        /// Left bottom corner
        /// </summary>
        public Vector2 leftBottom;
        /// <summary>
        /// Left top corner
        /// </summary>
        public Vector2 leftTop;
        /// <summary>
        /// Right top corner
        /// </summary>
        public Vector2 rightTop;

        private Object tag;

        #region Constructors

        /// <summary>
        /// Initializes a new empty 'Rect2' object.
        /// </summary>
        public Rect2()
        {
            // The three stored corners fully define the shape; the fourth corner is always derived
            // in RightBottom, so there is no field to keep in sync.
            this.leftBottom = new Vector2();
            this.leftTop = new Vector2();
            this.rightTop = new Vector2();
        }

        /// <summary>
        /// Initializes a new 'Rect2' object.
        /// </summary>
        public Rect2(Vector2 p1, Vector2 p2, Vector2 p3)
            : this(p1.x, p1.y, p2.x, p2.y, p3.x, p3.y)
        {
        }

        /// <summary>	
        /// Initializes a new 'Rect2' object.
        /// </summary>
        public Rect2(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            // Points are taken in the order left bottom, left top, right top; no check is made
            // that they form a right angle, so a skewed triple yields a parallelogram.
            this.leftBottom = new Vector2(x1, y1);
            this.leftTop = new Vector2(x2, y2);
            this.rightTop = new Vector2(x3, y3);
        }

        /// <summary>
        /// Initializes a new 'Rect2' object.
        /// </summary>
        public Rect2(Vector2 leftBottom, double width, double height)
            : this(leftBottom.x, leftBottom.y, width, height)
        {
        }

        /// <summary>
        /// Initializes a new 'Rect2' object.
        /// </summary>
        public Rect2(double x1, double y1, double width, double height)
        {
            // Width and height are not checked for sign; a negative width puts rightTop to the
            // left of leftBottom, for example (0,0,-2,3) gives rightTop (-2,3).
            this.leftBottom = new Vector2(x1, y1);
            this.leftTop = new Vector2(x1, y1 + height);
            this.rightTop = new Vector2(x1 + width, y1 + height);
        }

        /// <summary>
        /// Initializes a new 'Rect2' object.
        /// </summary>
        public Rect2(Poly2 poly)
        {
            // Only an axis-aligned rectangle survives this conversion, because the corners are
            // rebuilt from the bounding box rather than from the polygon points.
            if (poly == null)
            {
                throw new BaseArgumentNullException("poly");
            }
            if (!poly.Closed || poly.PointCount != 4)
            {
                throw new BaseInvalidOperationException("Expecting a closed four-point-polygon to initialize a quadrangle.");
            }

            // A rotated square with corners (1,0),(2,1),(1,2),(0,1) becomes the box from (0,0) to
            // (2,2), so rotation is lost and the area doubles.
            BBox2 box = poly.GetBBox();
            this.leftBottom = new Vector2(box.min.x, box.min.y);
            this.leftTop = new Vector2(box.min.x, (box.min.y + box.Height));
            this.rightTop = new Vector2(box.min.x + box.Width, box.min.y + box.Height);
        }

        /// <summary>
        /// Initializes a new 'Rect2' object.
        /// </summary>
        public Rect2(Rect2 source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
            // Each corner is copied into a new Vector2, so later changes to the source corners do
            // not move this rectangle.
            this.leftBottom = new Vector2(source.leftBottom);
            this.leftTop = new Vector2(source.leftTop);
            this.rightTop = new Vector2(source.rightTop);
            // The tag is shared by reference, not copied.
            this.tag = source.tag;
        }

        /// <summary>
        /// Initializes a new 'Rect2' object.
        /// </summary>
        protected Rect2(SerializationInfo info, StreamingContext context)
        {
            // The tag is not part of the serialized data, so a deserialized rectangle always
            // starts with a null tag.
            this.leftBottom = (Vector2)info.GetValue("leftBottom", typeof(Vector2));
            this.leftTop = (Vector2)info.GetValue("leftTop", typeof(Vector2));
            this.rightTop = (Vector2)info.GetValue("rightTop", typeof(Vector2));
        }

        #endregion

        #region IGeo2D Members

        /// <summary>
        /// Transforms this geometry by a matrix.
        /// </summary>
        public void Transform(Matrix4 matrix)
        {
            // All three stored corners go through the same transform; RightBottom follows because
            // it is computed from them.
            this.leftBottom.Transform(matrix);
            this.leftTop.Transform(matrix);
            this.rightTop.Transform(matrix);
        }

        /// <summary>
        /// Returns the bounding box of this geometry.
        /// </summary>
        public BBox2 GetBBox()
        {
            // The derived fourth corner must be included, since after a rotation it can be the
            // extreme point on either axis.
            Vector2 rb = RightBottom;
            double minX = Util.Min(rb.x, Util.Min(rightTop.x, Util.Min(leftBottom.x, leftTop.x)));
            double maxX = Util.Max(rb.x, Util.Max(rightTop.x, Util.Max(leftBottom.x, leftTop.x)));
            double minY = Util.Min(rb.y, Util.Min(rightTop.y, Util.Min(leftBottom.y, leftTop.y)));
            double maxY = Util.Max(rb.y, Util.Max(rightTop.y, Util.Max(leftBottom.y, leftTop.y)));
            return new BBox2(minX, minY, maxX, maxY);
        }

        /// <summary>
        /// Translates this geometry.
        /// </summary>
        public void Translate(double dx, double dy)
        {
            this.leftBottom.Translate(dx, dy);
            this.leftTop.Translate(dx, dy);
            this.rightTop.Translate(dx, dy);
        }

        /// <summary>
        /// Translates this geometry.
        /// </summary>
        public void Translate(Vector2 translation)
        {
            this.Translate(translation.x, translation.y);
        }

        /// <summary>
        /// Rotates this geometry around the z-axis defined by 'center'. 
        /// Positive angles are counter clockwise when looking 
        /// upon the plane z=1 in a right hand coordinate system.
        /// </summary>
        /// <param name="angle">Rotation angle in radians.</param>
        public void Rotate(double angle)
        {
            this.Rotate(Vector2.zeroVector, angle);
        }

        /// <summary>
        /// Rotates this geometry around the z-axis defined by 'center'. 
        /// Positive angles are counter clockwise when looking 
        /// upon the plane z=1 in a right hand coordinate system.
        /// </summary>
        /// <param name="center">Center of rotation. Only the x- and y-coordinates are used.</param>
        /// <param name="angle">Rotation angle in radians.</param>
        public void Rotate(Vector2 center, double angle)
        {
            // Sine and cosine are computed once and shared by all corners, so every corner turns
            // by exactly the same angle.
            double sin = Util.Sin(angle);
            double cos = Util.Cos(angle);

            this.leftBottom.Rotate(center, sin, cos);
            this.leftTop.Rotate(center, sin, cos);
            this.rightTop.Rotate(center, sin, cos);
        }

        /// <summary>
        /// Scales this geometry.
        /// </summary>
        public void Scale(Vector2 v)
        {
            this.Scale(v.x, v.y);
        }

        /// <summary>
        /// Scales this geometry.
        /// </summary>
        public void Scale(double sx, double sy)
        {
            this.leftBottom.Scale(sx, sy);
            this.leftTop.Scale(sx, sy);
            this.rightTop.Scale(sx, sy);
        }

        /// <summary>
        /// Copies the values of this geometry to another.
        /// </summary>
        /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">
        /// destination == null.
        /// destination is not of type Rect2.
        /// </exception>
        public void CopyValuesTo(IGeo2D destination)
        {
            // Copying to itself returns early so the corners are not overwritten with their own
            // values.
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            Rect2 other = destination as Rect2;
            if (other == null)
            {
                throw new BaseArgumentNullException("destination", "Parameter has not the type 'Rect2'.");
            }
            // Values are written into the existing corner objects of the destination, so
            // references that callers hold to those corners stay valid.
            this.leftBottom.CopyValuesTo(other.leftBottom);
            this.leftTop.CopyValuesTo(other.leftTop);
            this.rightTop.CopyValuesTo(other.rightTop);
            other.tag = this.tag;
        }

        /// <summary>
        /// Copies the values of another geometry to this.
        /// </summary>
        /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">
        /// source == null.
        /// </exception>
        public void CopyValuesFrom(IGeo2D source)
        {
            // The work is delegated to source.CopyValuesTo, so the source type decides whether the
            // copy succeeds; a non-Rect2 source throws there.
            if (object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }
            if (object.ReferenceEquals(source, this))
            {
                return;
            }

            source.CopyValuesTo(this);
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this object.</returns>
        public Object Clone()
        {
            return new Rect2(this);
        }

        /// <summary>
        /// <see cref="ISerializable" />
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The keys must match the ones read by the serialization constructor; the tag is not
            // written.
            info.AddValue("leftBottom", this.leftBottom);
            info.AddValue("leftTop", this.leftTop);
            info.AddValue("rightTop", this.rightTop);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the right bottom corner.
        /// </summary>
        public Vector2 RightBottom
        {
            get
            {
                // The fourth corner of the parallelogram: leftBottom plus the top edge vector. For
                // leftBottom (0,0), leftTop (0,3), rightTop (2,3) this gives (2,0).
                return this.leftBottom + (this.rightTop - this.leftTop);
            }
        }

        /// <summary>
        /// Gets the width of the quadrangle.
        /// </summary>
        public double Width
        {
            get
            {
                // The distance is measured along the top edge, so the value stays correct after a
                // rotation, unlike a bounding box width.
                return this.leftTop.GetDistanceTo(rightTop);
            }
        }

        /// <summary>
        /// Gets the height of the quadrangle.
        /// </summary>
        public double Height
        {
            get
            {
                // Measured along the left edge, so it is never negative, even when the corners
                // were built with a negative height.
                return this.leftBottom.GetDistanceTo(leftTop);
            }
        }

        /// <summary>
        /// Gets the area of this rectangle.
        /// </summary>
        public double Area
        {
            get
            {
                // Width times height is only the true area when the corners form a right angle;
                // for a skewed parallelogram it overstates the area.
                return Width * Height;
            }
        }

        #region Accessors

        /// <see cref="ITag" />
        public object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns the center of mass.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Return")]
        public Vector2 GetCenter()
        {
            // The center is the middle of the diagonals
            Vector2 leftBottomToRightTop = 0.5 * (this.rightTop - this.leftTop);
            // Half of the top edge plus half of the left edge, added to leftBottom, reaches the
            // middle of the diagonal. For (0,0),(0,3),(2,3) the center is (1,1.5).
            Vector2 rightBottomToLeftTop = 0.5 * (this.leftTop - this.leftBottom);

            return this.leftBottom + leftBottomToRightTop + rightBottomToLeftTop;
        }

        /// <summary>
        /// Gets a polygon representa of this rectangle.
        /// The polygon is closed and has four points.
        /// 
        /// The vertexlist is (left down, right down, right top, left top).
        /// </summary>
        public Poly2 CreatePolygon()
        {
            // The corners are cloned so the polygon does not share point objects with this
            // rectangle, while RightBottom is already a new vector on each read.
            Poly2 p = new Poly2();
            p.Points.Add(this.leftBottom.Clone() as Vector2);
            p.Points.Add(this.RightBottom);
            p.Points.Add(this.rightTop.Clone() as Vector2);
            p.Points.Add(this.leftTop.Clone() as Vector2);
            p.Closed = true;
            p.Tag = this.Tag;
            return p;
        }

        #region QUADRANGLE OPERATIONS
        /// <summary>
        /// Joins two rectangles that share exactly one full edge. Returns null when fewer or more
        /// than two corners of this rectangle lie on the other one.
        /// </summary>
        internal Rect2 MergeWith(Rect2 rect)
        {
            Poly2 p1 = this.CreatePolygon();
            Poly2 p2 = rect.CreatePolygon();
            Vector2List vertices = new Vector2List(p1.PointCount);
            for (int i = 0; i < p1.PointCount; i++)
            {
                Vector2 v = p1.Points[i];
                // Passing true makes points on the other polygon's border count, so corners that
                // lie on a shared edge are included in the match.
                if (p2.IsPointOfPoly(v, true))
                {
                    vertices.Add(v);
                }
            }
            if (vertices.Count == 2)
            {
                foreach (Vector2 v1 in vertices)
                {
                    // The shared corners are removed from both polygons, leaving the two far
                    // corners of each, which together span the merged rectangle.
                    p1.Points.RemoveNearEqual(v1);
                    p2.Points.RemoveNearEqual(v1);
                }
                Poly2 p = new Poly2(p1);
                p.Points.AddRange(p2.Points);
                // The Rect2(Poly2) constructor takes the bounding box of these four points, so the
                // result is axis-aligned even if the inputs were not.
                return new Rect2(p);
            }
            return null;
        }
        #endregion
    }
}
