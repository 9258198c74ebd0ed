using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath
{
    using System;

    /// <summary>
    /// Stores the results of an intersection
    /// </summary>
    [Serializable]
    public class IntersectionResult : ICloneable
    {
        /// <summary>
        /// TRUE if two elements intersect each other exactly on the boundary or
        /// along a face or in the volume between them, FALSE otherwise.
        /// </summary>
        private readonly bool isIntersecting;

        /// <summary>
        /// A value between 0 and 1 that describes at which point relative
        /// to the first element intersecting with the second element.
        /// </summary>
        private readonly double lambdaA;

        /// <summary>
        /// A value between 0 and 1 that describes at which point relative
        /// to the second element intersecting with the first element.
        /// </summary>
        private readonly double lambdaB;

        /// <summary>
        /// Exact vector of intersection for non colinear 2 dimensional elements.
        /// Null for all other cases.
        /// </summary>
        /// <seealso cref="Vector2"/>
        private readonly Vector2 intersection2;

        /// <summary>
        /// Exact vector of intersection for non colinear 3 dimensional elements.
        /// </summary>
        /// <seealso cref="Vector3"/>
        private readonly Vector3 intersection3;

        /// <summary>
        /// Exact value of intersection for 3 dimensional colinear or parallel
        /// elements.
        /// </summary>
        private readonly Line3 intersectionLine;

        /// <summary>
        /// User defined result
        /// </summary>
        private object tag;

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionResult"/> class.
        /// </summary>
        public IntersectionResult()
        {
            // All results carry no point or line until a constructor sets one.
            this.isIntersecting = false;
            this.lambdaA = 0;
            this.lambdaB = 0;
            this.intersection2 = null;
            this.intersection3 = null;
            this.intersectionLine = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionResult"/> class.
        /// </summary>
        /// <param name="isIntersecting">if set to <c>true</c> [is intersecting].</param>
        /// <param name="lambdaA">The lambda A.</param>
        /// <param name="lambdaB">The lambda B.</param>
        /// <param name="intersection">The intersection vector.</param>
        public IntersectionResult(bool isIntersecting, double lambdaA, double lambdaB, Vector2 intersection)
        {
            // Only the 2D point is set; intersection3 and intersectionLine stay null.
            this.isIntersecting = isIntersecting;
            this.lambdaA = lambdaA;
            this.lambdaB = lambdaB;
            this.intersection2 = intersection;
            this.intersection3 = null;
            this.intersectionLine = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionResult"/> class.
        /// </summary>
        /// <param name="isIntersecting">if set to <c>true</c> [is intersecting].</param>
        /// <param name="lambdaA">The lambda A.</param>
        /// <param name="lambdaB">The lambda B.</param>
        /// <param name="intersection">The intersection vector.</param>
        public IntersectionResult(bool isIntersecting, double lambdaA, double lambdaB, Vector3 intersection)
        {
            // Only the 3D point is set; intersection2 and intersectionLine stay null.
            this.isIntersecting = isIntersecting;
            this.lambdaA = lambdaA;
            this.lambdaB = lambdaB;
            this.intersection2 = null;
            this.intersection3 = intersection;
            this.intersectionLine = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionResult"/> class.
        /// </summary>
        /// <param name="isIntersecting">if set to <c>true</c> [is intersecting].</param>
        /// <param name="lambda">The lambda.</param>
        /// <param name="intersection">The intersection vector.</param>
        public IntersectionResult(bool isIntersecting, double lambda, Vector3 intersection)
        {
            // Single-parameter form: lambdaB stays 0, which still counts as inside the second
            // element.
            this.isIntersecting = isIntersecting;
            this.lambdaA = lambda;
            this.lambdaB = 0;
            this.intersection2 = null;
            this.intersection3 = intersection;
            this.intersectionLine = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionResult"/> class.
        /// </summary>
        /// <param name="isIntersecting">if set to <c>true</c> [is intersecting].</param>
        /// <param name="intersectionLine">The intersection line.</param>
        public IntersectionResult(bool isIntersecting, Line3 intersectionLine)
        {
            // Both lambdas are 0, so IsIntersectingAndOnBothElements follows isIntersecting alone.
            this.isIntersecting = isIntersecting;
            this.lambdaA = 0;
            this.lambdaB = 0;
            this.intersection2 = null;
            this.intersection3 = null;
            this.intersectionLine = intersectionLine;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntersectionResult"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public IntersectionResult(IntersectionResult source)
        {
            // Deep copy of points and line so the clone shares no mutable geometry; tag is copied
            // by reference.
            this.isIntersecting = source.isIntersecting;
            this.lambdaA = source.lambdaA;
            this.lambdaB = source.lambdaB;
            this.intersection2 = source.intersection2 != null ? new Vector2(source.intersection2) : null;
            this.intersection3 = source.intersection3 != null ? new Vector3(source.intersection3) : null;
            this.intersectionLine = source.intersectionLine != null ? new Line3(source.intersectionLine) : null;
            this.tag = source.tag;
        }

        /// <summary>
        /// Gets a value indicating whether the two elements intersect.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance intersects; otherwise, <c>false</c>.
        /// </value>
        public bool IsIntersecting
        {
            get
            {
                return this.isIntersecting;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is intersecting inside both elements.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is intersecting; otherwise, <c>false</c>.
        /// </value>
        public bool IsIntersectingAndOnBothElements
        {
            get
            {
                // Both lambdas must lie in [0,1] inclusive, so a hit exactly on an end point
                // counts.
                return this.isIntersecting && this.lambdaA >= 0 && this.lambdaA <= 1 && this.lambdaB >= 0 && this.lambdaB <= 1;
            }
        }

        /// <summary>
        /// Gets the first lambda.
        /// </summary>
        /// <value>The lambda with respecting to the first element.</value>
        public double LambdaA
        {
            get
            {
                return this.lambdaA;
            }
        }

        /// <summary>
        /// Gets the second lambda.
        /// </summary>
        /// <value>The lambda with respecting to the second element.</value>
        public double LambdaB
        {
            get
            {
                return this.lambdaB;
            }
        }

        /// <summary>
        /// Gets the 2 dimensional intersection.
        /// </summary>
        /// <value>The exact point of intersection for elements in 2 dimensions.</value>
        /// <seealso cref="Vector2"/>
        public Vector2 Intersection2
        {
            get
            {
                return this.intersection2;
            }
        }

        /// <summary>
        /// Gets the 3 dimensional intersection.
        /// </summary>
        /// <value>The exact point of intersection for elements in 3 dimensions.</value>
        /// <seealso cref="Vector3"/>
        public Vector3 Intersection3
        {
            get
            {
                return this.intersection3;
            }
        }

        /// <summary>
        /// Gets the 3 dimensional intersection for parallel elements.
        /// </summary>
        /// <value>
        /// The exact line of intersection for paralle objects in 3 dimensions.
        /// </value>
        public Line3 IntersectionLine
        {
            get
            {
                return intersectionLine;
            }
        }

        /// <summary>
        /// Gets or sets a user defined tag for storing additional data along with the result.
        /// </summary>
        /// <value>The user defined object to store along with this result.</value>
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

        /// <summary>
        /// Determines whether the specified <see cref="IntersectionResult"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="IntersectionResult"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="IntersectionResult"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            //// check for null object
            if (obj == null)
            {
                return false;
            }

            //// check for object type to perform equals on
            var result = obj as IntersectionResult;
            if (result != null)
            {
                bool re = true;
                if (this.intersection2 != null && result.intersection2 != null)
                {
                    // Points are compared only when both sides have one; if one side lacks a
                    // point, only isIntersecting decides.
                    re = this.intersection2.NearEqual(result.intersection2);
                }

                if (this.intersection3 != null && result.intersection3 != null)
                {
                    // A 3D comparison overwrites the 2D outcome, so a 2D mismatch can be masked
                    // when both kinds are set.
                    re = this.intersection3.NearEqual(result.intersection3);
                }

                // Lambdas, line and tag are not compared.
                return this.isIntersecting == result.isIntersecting && re;
            }

            //// else must bail
            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Points are compared by near-equality and may be absent on one side, so only
            // isIntersecting gives the hash code.
            return this.isIntersecting.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The 2D point wins when both kinds are set; lambdas and line are not shown.
            if (this.intersection2 != null)
            {
                return string.Format("IsIntersecting: {0}, Intersection: {1}", this.isIntersecting, this.intersection2);
            }

            if (this.intersection3 != null)
            {
                return string.Format("IsIntersecting: {0}, Intersection: {1}", this.isIntersecting, this.intersection3);
            }

            return string.Format("IsIntersecting: {0}", this.isIntersecting);
        }

        /// <summary>
        /// Determines whether the specified IntersectionResults are equal.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        ///   <c>true</c> if the specified IntersectionResults are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==(IntersectionResult left, IntersectionResult right)
        {
            // Covers both sides null, which counts as equal.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return false;
            }

            // Delegates to Equals, so the same near-equality rules apply.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the specified IntersectionResults are not equal.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        ///   <c>true</c> if the specified IntersectionResults are not equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=(IntersectionResult left, IntersectionResult right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns> A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // Uses the copy constructor, so the clone gets deep copies of the geometry.
            return new IntersectionResult(this);
        }
    }
}
