namespace Brivelin.CyMath.Interpolation
{
    /// <summary>
    /// Calculations for 2 dimensional vectors.
    /// </summary>
    public struct Vector2Calculator : IInterpolationCalculator<Vector2>
    {
        /// <summary>
        /// Computes a + b
        /// </summary>
        public Vector2 Add(Vector2 a, Vector2 b)
        {
            // Uses the Vector2 operator overloads.
            return a + b;
        }

        /// <summary>
        /// Computes a - b
        /// </summary>
        public Vector2 Subtract(Vector2 a, Vector2 b)
        {
            return a - b;
        }

        /// <summary>
        /// Computes b * a
        /// </summary>
        public Vector2 Scale(Vector2 a, double b)
        {
            return a * b;
        }

        /// <summary>
        /// Gets the distance between two vectors.
        /// </summary>
        public double IntervalSize(Vector2 a, Vector2 b)
        {
            // Straight-line distance, so arc length sums chord lengths between points.
            return a.GetDistanceTo(b);
        }

        /// <summary>
        /// Determines whether two values are equal.
        /// </summary>
        public bool Equals(Vector2 a, Vector2 b)
        {
            // Near-equality lets a loop count as closed despite small rounding differences.
            return a.NearEqual(b);
        }
    }
}
