using System;

using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Represents a circular shape.
    /// </summary>
    [Serializable]
    public class ShapeCircle : Shape2
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeCircle"/> class.
        /// </summary>
        public ShapeCircle()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeCircle"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <exception cref="BaseArgumentNullException">source is null.</exception>
        public ShapeCircle(ShapeCircle source)
            : base(source)
        {
            // The base constructor runs before this check, so a null source is handled by the base
            // class first; this throw only fires if the base accepts null.
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeCircle"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected ShapeCircle(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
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
            return new ShapeCircle(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes the updated contour.
        /// </summary>
        /// <param name="leftBottom">The left bottom.</param>
        /// <param name="rightTop">The right top.</param>
        /// <overloads>Computes the updated contour.</overloads>
        /// <exception cref="InvalidShapeException">The shape's extent is too small.</exception>
        public override void Compute(Vector2 leftBottom, Vector2 rightTop)
        {
            // Any previous outline is discarded, so the contour always reflects only the latest
            // extent.
            contour.Points.Clear();
            contour.Closed = true;

            double width = rightTop.x - leftBottom.x;
            double height = rightTop.y - leftBottom.y;
            // Both sides must be at least 1e-5, which also rejects inverted extents where rightTop
            // lies left of or below leftBottom.
            if (width < 1e-5 || height < 1e-5)
            {
                throw new InvalidShapeException("The shape's extent is too small.");
            }
            Poly2 poly;
            Vector2 center = new Vector2(leftBottom.x + (0.5 * width), leftBottom.y + (0.5 * height));

            DiscretizationParams dp = new DiscretizationParams(false);
            // Nearly equal sides give a true circle; for example a 10 by 10 extent yields radius 5
            // around the centre.
            if (Util.NearEqual(width, height))
            {
                Circle2 circle = new Circle2(center, 0.5 * width);
                poly = circle.Discretize(dp);
            }
            else
            {
                Ellipse2 ellipse = new Ellipse2(center, 0.5 * width, 0.5 * height);
                poly = ellipse.Discretize(dp);
            }

            // A null or invalid discretization leaves the contour cleared but closed, so callers
            // can see an empty outline instead of an exception.
            if (poly != null && poly.IsValid)
            {
                contour.Points.AddRange(poly.Points);
            }
        }

        #endregion
    }
}
