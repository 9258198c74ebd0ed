using System;

using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Represents a polygonal shape.
    /// </summary>
    [Serializable]
    public class ShapePoly : Shape2
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapePoly"/> class.
        /// </summary>
        public ShapePoly()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapePoly"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <exception cref="BaseArgumentNullException">source is null.</exception>
        public ShapePoly(ShapePoly source)
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapePoly"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected ShapePoly(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            return new ShapePoly(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes the updated contour.
        /// </summary>
        /// <param name="leftBottom">The left bottom.</param>
        /// <param name="rightTop">The right top.</param>
        public override void Compute(Vector2 leftBottom, Vector2 rightTop)
        {
            double width = rightTop.x - leftBottom.x;
            double height = rightTop.y - leftBottom.y;

            // Unlike the other shapes, the existing contour is kept and only fitted into the new
            // extent, so its outline must already be set before Compute is called.
            BBox2 bb = contour.GetBBox();
            if (!Util.NearEqual(bb.Width, width) || !Util.NearEqual(bb.Height, height))
            {
                // The steps run in order: move the minimum corner to the origin, scale about the
                // origin, then move to leftBottom; any other order would shift the result.
                contour.Translate(-bb.min);
                // A contour with zero width or height keeps a factor of one on that axis.
                contour.Scale(Util.NearEqual(bb.Width, 0.0) ? 1.0 : width / bb.Width,
                    Util.NearEqual(bb.Height, 0.0) ? 1.0 : height / bb.Height);
                contour.Translate(leftBottom);
            }
            else if (!leftBottom.NearEqual(bb.min))
            {
                // When the size already matches, only a translation is applied, so the scaling
                // error is not accumulated on repeated calls.
                contour.Translate(leftBottom - bb.min);
            }
        }

        #endregion
    }
}
