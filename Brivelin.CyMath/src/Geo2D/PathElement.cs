using System;

using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo2D
{
    /// <summary>
    /// Serves as a base class for all types that generate additional data used to render a cartographic path.
    /// </summary>
    [Serializable]
    public abstract class PathElement : ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PathElement"/> class.
        /// </summary>
        public PathElement()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PathElement"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public PathElement(PathElement source)
        {
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a copy of the current instance.
        /// </summary>
        /// <returns>The copy.</returns>
        public abstract object Clone();

        #endregion

        #region Methods

        /// <summary>
        /// Adds the points of the element.
        /// </summary>
        /// <param name="points">The list of points to receive the additional points.</param>
        /// <returns>
        /// true, if the additional points have been added; otherwise false.
        /// </returns>
        public abstract bool AddPoints(Vector2List points);

        /// <summary>
        /// Adds the bounds of the element.
        /// </summary>
        /// <param name="pathContour">The path contour.</param>
        /// <param name="points">The list of points to receive the additional points.</param>
        /// <returns>
        /// true, if the additional points have been added; otherwise false.
        /// </returns>
        public abstract bool AddBounds(Poly2 pathContour, Vector2List points);

        /// <summary>
        /// Implementations scale their own geometry in place by sx horizontally and sy vertically.
        /// </summary>
        public abstract void Scale(double sx, double sy);

        #endregion
    }
}
