namespace Brivelin.CyMath.Interpolation
{
    /// <summary>
    /// Calculations for 3 dimensional vectors.
    /// </summary>
    public struct Vector3Calculator : IInterpolationCalculator<Vector3>
    {
        /// <summary>
        /// Computes a + b
        /// </summary>
        public Vector3 Add(Vector3 a, Vector3 b)
        {
            // Uses Vector3's static helpers.
            return Vector3.Add(a, b);
        }

        /// <summary>
        /// Computes a - b
        /// </summary>
        public Vector3 Subtract(Vector3 a, Vector3 b)
        {
            return Vector3.Subtract(a, b);
        }

        /// <summary>
        /// Computes b * a
        /// </summary>
        public Vector3 Scale(Vector3 a, double b)
        {
            // The factor is cast to float, so weights lose precision below float range in Bezier
            // and Hermite sums.
            return Vector3.Multiply(a, (float)b);
        }

        /// <summary>
        /// Gets the distance between two vectors.
        /// </summary>
        public double IntervalSize(Vector3 a, Vector3 b)
        {
            // Straight-line distance, so arc length sums chord lengths between points.
            return a.GetDistanceTo(b);
        }

        /// <summary>
        /// Determines whether two values are equal.
        /// </summary>
        public bool Equals(Vector3 a, Vector3 b)
        {
            // Near-equality lets a loop count as closed despite small rounding differences.
            return a.NearEqual(b);
        }
    }
}
