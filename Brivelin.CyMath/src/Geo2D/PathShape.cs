using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Represents a path based on shaped points.
    /// </summary>
    [Serializable]
    public class PathShape : PathElement, ISerializable
    {
        #region Member Variables

        private readonly Poly2 polygon;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PathShape"/> class.
        /// </summary>
        /// <param name="polygon">The source polygon.</param>
        public PathShape(Poly2 polygon)
        {
            // The polygon is cloned so the caller's instance is never modified by closing or
            // translating.
            this.polygon = (Poly2) polygon.Clone();
            this.polygon.Closed = true;

            BBox2 bb = this.polygon.GetBBox();
            // With the left-bottom corner at 0,0, each polygon point is an offset from the anchor
            // point in AddPoints, and the bounding box size in AddBounds is measured from that
            // same anchor.
            this.polygon.Translate(-bb.min.x, -bb.min.y); // left-bottom should be 0,0
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PathShape"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <exception cref="BaseArgumentNullException">source is null.</exception>
        public PathShape(PathShape source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
            // This copy is not translated again, because the source polygon was already moved to
            // the origin when it was built.
            polygon = (Poly2) source.polygon.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PathShape"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected PathShape(SerializationInfo info, StreamingContext context)
        {
            polygon = (Poly2) info.GetValue("Polygon", typeof (Poly2));
        }

        #endregion

        #region ISerializable Members

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Polygon", polygon);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        /// <remarks>
        /// When data is copied, only relevant, bindable/updateable properties are considered. 
        /// </remarks>
        public override object Clone()
        {
            return new PathShape(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the points of the element.
        /// </summary>
        /// <param name="points">The list of points to receive the additional points.</param>
        /// <returns>true, if the additional points have been added; otherwise false.</returns>
        public override bool AddPoints(Vector2List points)
        {
            // Exactly one anchor point is expected; any other count leaves the list untouched and
            // returns false.
            if (points.Count != 1)
            {
                return false;
            }

            // The anchor is copied before removal because the list entry is removed on the next
            // line.
            Vector2 point = new Vector2(points[0]);
            points.RemoveAt(0); // remove the extended point

            for (int l = 0; l < polygon.PointCount; l++)
            {
                // For example, anchor (10, 20) and polygon point (3, 4) give (13, 24).
                points.Add(new Vector2(point.x + polygon[l].x, point.y + polygon[l].y));
            }

            return true;
        }

        /// <summary>
        /// Adds the bounds of the element.
        /// </summary>
        /// <param name="pathContour">The path contour.</param>
        /// <param name="points">The list of points to receive the additional points.</param>
        /// <returns>true, if the additional points have been added; otherwise false.</returns>
        public override bool AddBounds(Poly2 pathContour, Vector2List points)
        {
            if (pathContour == null || points.Count < 1)
            {
                return false;
            }

            // The last point is taken as the bottom-left corner, and three corners are added
            // counter-clockwise to form the box.
            Vector2 point = new Vector2(points[points.Count - 1]);
            BBox2 bb = this.polygon.GetBBox();

            points.Add(new Vector2(point.x + bb.Width, point.y));
            points.Add(new Vector2(point.x + bb.Width, point.y + bb.Height));
            points.Add(new Vector2(point.x, point.y + bb.Height));

            return true;
        }

        public override void Scale(double sx, double sy)
        {
            // Scaling about the origin keeps the left-bottom corner at 0,0, which AddPoints and
            // AddBounds rely on.
            foreach (Vector2 p in polygon.Points)
            {
                p.x *= sx;
                p.y *= sy;
            }
        }

        #endregion
    }
}
