using System;

using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Represents a rectangular shape.
    /// </summary>
    [Serializable]
    public class ShapeRect : Shape2
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeRect"/> class.
        /// </summary>
        public ShapeRect()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeRect"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <exception cref="BaseArgumentNullException">source is null.</exception>
        public ShapeRect(ShapeRect source)
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeRect"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected ShapeRect(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            return new ShapeRect(this);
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
            // The four corners run counter-clockwise from leftBottom when rightTop lies above and
            // to the right; swapped corners reverse the winding.
            contour.Points.Clear();
            contour.Closed = true;
            // Each corner is a new Vector2, so later changes to the arguments do not move the
            // contour.
            contour.Points.Add(new Vector2(leftBottom));
            contour.Points.Add(new Vector2(rightTop.x, leftBottom.y));
            contour.Points.Add(new Vector2(rightTop));
            contour.Points.Add(new Vector2(leftBottom.x, rightTop.y));
        }

        #endregion
    }
}
