using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// A triangle strip in 2D space.
    /// The points are list in triangle strip style. That means that 
    /// the triangle formed by the indexes [i, i+1, i+2] has always the
    /// same winding rule. In one same triangle strip, all the consecutives 
    /// triangles have the same winding rule.
    /// </summary>
    [Serializable]
    public class Tristrip2 : IGeo2D
    {
        /*
         * Clockwisetriangle [i, i+2, i+1]
         * Counterclockwise triangle [i, i+1, i+2]
         */

        private Vector2List points;

        #region Constructors

        /// <summary>
        /// Initializes a new 'Tristrip2' object.
        /// </summary>
        public Tristrip2()
        {
            this.points = new Vector2List();
        }

        /// <summary>
        /// Initializes a new 'Tristrip2' object.
        /// </summary>
        public Tristrip2(Vector2List points)
        {
            if (points == null)
            {
                throw new BaseArgumentNullException("points");
            }
            // The list is copied so the strip does not share its list with the caller. Whether the
            // points themselves are copied depends on Vector2List.Copy.
            this.points = points.Copy();
        }

        /// <summary>
        /// Initializes a new 'Tristrip2' object.
        /// </summary>
        public Tristrip2(Tristrip2 tristrip)
        {
            if (tristrip == null)
            {
                throw new BaseArgumentNullException("tristrip");
            }
            this.points = tristrip.points.Copy();
        }

        /// <summary>
        /// Initializes a new 'Tristrip2' object.
        /// </summary>
        protected Tristrip2(SerializationInfo info, StreamingContext context)
        {
            this.points = (Vector2List)info.GetValue("Points", typeof(Vector2List));
        }

        #endregion

        #region IGeo2D Members

        /// <summary>
        /// Transforms this geometry by a matrix.
        /// </summary>
        public void Transform(Matrix4 matrix)
        {
            foreach (Vector2 v in this.points)
            {
                v.Transform(matrix);
            }
        }

        /// <summary>
        /// Returns the bounding box of this geometry.
        /// </summary>
        public BBox2 GetBBox()
        {
            // A strip with fewer than three points throws here rather than returning the inverted
            // sentinel box.
            this.CheckPointCount();
            // The starting values are the opposite extremes, so the first point replaces them on
            // every axis.
            Vector2 minv2 = new Vector2(double.MaxValue, double.MaxValue);
            Vector2 maxv2 = new Vector2(double.MinValue, double.MinValue);
            foreach (Vector2 v in this.points)
            {
                minv2.x = Util.Min(minv2.x, v.x);
                minv2.y = Util.Min(minv2.y, v.y);
                maxv2.x = Util.Max(maxv2.x, v.x);
                maxv2.y = Util.Max(maxv2.y, v.y);
            }
            return new BBox2(minv2, maxv2);
        }

        /// <summary>
        /// Translates this geometry.
        /// </summary>
        public void Translate(double dx, double dy)
        {
            foreach (Vector2 v in this.points)
            {
                v.Translate(dx, dy);
            }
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
            double sin = Util.Sin(angle);
            double cos = Util.Cos(angle);
            foreach (Vector2 v in this.points)
            {
                v.Rotate(center, sin, cos);
            }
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
            foreach (Vector2 v in this.points)
            {
                v.Scale(sx, sy);
            }
        }

        /// <summary>
        /// Copies the values of this geometry to another.
        /// </summary>
        /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">
        /// destination == null.
        /// destination is not of type Tristrip2.
        /// </exception>
        public void CopyValuesTo(IGeo2D destination)
        {
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            Tristrip2 other = destination as Tristrip2;
            if (other == null)
            {
                throw new BaseArgumentNullException("destination", "Parameter has not the type 'Tristrip2'.");
            }
            // When the counts match, the existing point objects of the destination are updated in
            // place. Otherwise the destination gets a new list, and references it gave out earlier
            // no longer track it.
            if (other.points.Count == this.points.Count)
            {
                for (int i = 0; i < this.points.Count; ++i)
                {
                    this.points[i].CopyValuesTo(other.points[i]);
                }
            }
            else
            {
                other.points = this.points.Copy();
            }
        }

        /// <summary>
        /// Copies the values of another geometry to this.
        /// </summary>
        /// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">
        /// source == null.
        /// </exception>
        public void CopyValuesFrom(IGeo2D source)
        {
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
        public object Clone()
        {
            return new Tristrip2(this);
        }

        /// <summary>
        /// <see cref="ISerializable" />
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Points", this.points);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the vertices.
        /// </summary>
        public Vector2List Points
        {
            get
            {
                // The live list is returned, so changes made by callers alter this strip directly.
                return points;
            }
        }

        /// <summary>
        /// Gets the number of vertices.
        /// </summary>
        public int PointCount
        {
            get
            {
                return this.points.Count;
            }
        }

        #endregion

        #region TRISTRIP METHODS

        /// <summary>
        /// Returns the 'Tristrip2' object as 'GraphicsPath' object that can be drawn with GDI+.
        /// Handles for each triangle [i, i+1, i+2] from [0] to [Points.Count - 2].
        /// </summary>
        public GraphicsPath ToGraphicsPath()
        {
            GraphicsPath path = new GraphicsPath();
            // Triangle i uses points i, i+1 and i+2, so n points give n-2 triangles. Fewer than
            // three points produce an empty path.
            for (int i = 0; i < (PointCount - 2); ++i)
            {
                // The coordinates are narrowed to float for GDI+, so very large or very precise
                // values lose precision.
                path.AddPolygon(new PointF[]{ 
                    new PointF((float)Points[i].x, (float)Points[i].y),
                    new PointF((float)Points[i + 1].x, (float)Points[i + 1].y),
                    new PointF((float)Points[i + 2].x, (float)Points[i + 2].y)});
            }
            return path;
        }
        #endregion

        /// <summary>
        /// Gets/Sets one vertex.
        /// </summary>
        public Vector2 this[int index]
        {
            get
            {
                this.CheckIndex(index);
                return this.points[index];
            }
            set
            {
                this.CheckIndex(index);
                // The setter stores the given reference without cloning it, so the caller and the
                // strip share that point.
                this.points[index] = value;
            }
        }

        private void CheckPointCount()
        {
            if (PointCount < 3)
            {
                throw new System.InvalidOperationException("Operation on a tristrip with less than 3 points.");
            }
        }

        private void CheckIndex(int i)
        {
            if (i < 0)
            {
                throw new BaseArgumentOutOfRangeException("index", i, "Argument must not be negative.");
            }
            if (i >= PointCount)
            {
                throw new BaseArgumentOutOfRangeException("index", i, "Argument must not exceed PointCount.");
            }
        }
    }
}
